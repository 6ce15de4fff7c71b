namespace MoneyMachine
{
    class Program
    {
        static void Main(string[] args)
        {
            // Logging is turned off before the first message, so the start message below is never
            // printed.
            Logger.disableLog = true;
            Logger.Log(LogLevel.INFO, "Spoustim kurzy");
            Kurzy k = new Kurzy(true);             
        }
    }
}
