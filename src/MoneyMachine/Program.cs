/*
 * Chooses a run mode from the first argument: anything but "update" builds a Kurzy with logging
 * off and exits, while "update" starts its update thread and reads console commands.
 */
namespace MoneyMachine
{
    class Program
    {
        static void Main(string[] args)
        {
            Logger.disableLog = true;
            Logger.Log(LogLevel.INFO, "Spoustim kurzy");
            if (args.Length == 0 || args[0] != "update")
            {
                new Kurzy(true);
                return;
            }

            // Recorder: logging on, typed commands until "quit" or the end of input.
            Logger.disableLog = false;
            Kurzy recorder = new Kurzy(false);
            recorder.runUpdateThread();
            string line;
            while ((line = System.Console.ReadLine()) != null && line.Trim() != "quit")
            {
                // Splits into the command word and the rest, so "find Some Event" gives the
                // argument "Some Event"; unknown words, including an empty line, are ignored.
                string[] command = line.Trim().Split(new[] { ' ' }, 2);
                string argument = command.Length > 1 ? command[1].Trim() : string.Empty;
                switch (command[0])
                {
                    case "stop": recorder.stopUpdateThread(); break;
                    case "cache": recorder.DumpCacheToCSV(argument); break;
                    case "markets": recorder.DumpAllLoadedMarketsToCSV(argument); break;
                    case "find": recorder.GetMarketInfoByEventName(argument); break;
                }
            }
        }
    }
}
