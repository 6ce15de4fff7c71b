namespace MoneyMachine
{
    /// <summary>
    /// Side of a price or trade, stored as its number (kurzy_YYYYMM.typ, obchody.druhSazky).
    /// </summary>
    public enum druhSazkyEnum
    {
        Lay,
        Back
    }
}
