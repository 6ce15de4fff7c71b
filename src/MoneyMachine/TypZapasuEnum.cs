namespace MoneyMachine
{
    /// <summary>
    /// Sport of a match, stored as its number in zapasy.typTrhu.
    /// </summary>
    public enum TypZapasuEnum
    {
        Soccer,
        Hockey,
        Unknown
    }
}
