using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MySql.Data.MySqlClient;

namespace MoneyMachine.Tests
{
    /// <summary>
    /// Runs MoneyMachine.exe with mono as a user does, in a folder of its own, against the Betfair
    /// stand-in serving a book that the test writes there.
    /// </summary>
    sealed class Program : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "moneymachine-" + Guid.NewGuid().ToString("N"));
        private readonly BetfairStub.Server _betfair;

        public Program()
        {
            Directory.CreateDirectory(Folder);
            _betfair = new BetfairStub.Server(Path.Combine(Folder, "book.xml"));
            _betfair.Start(new Uri(ConfigurationManager.AppSettings["BFGlobalService"]).Port);
        }

        public void WriteBook(params XElement[] markets)
        {
            new XElement("book", markets).Save(Path.Combine(Folder, "book.xml"));
        }

        public static XElement Market(int id, string menuPath, int startMinutes, string winner, params XElement[] runners)
        {
            return new XElement("market", new XAttribute("id", id), new XAttribute("name", "Match Odds"), new XAttribute("status", "ACTIVE"),
                new XAttribute("menuPath", menuPath), new XAttribute("start", startMinutes), new XAttribute("winner", winner ?? ""), runners);
        }

        public static XElement Runner(int id, string name, double matched, double back, double lay)
        {
            return new XElement("runner", new XAttribute("id", id), new XAttribute("name", name), new XAttribute("matched", matched),
                new XElement("back", new XAttribute("price", back), new XAttribute("amount", 10)),
                new XElement("back", new XAttribute("price", back - 0.5), new XAttribute("amount", 20)),
                new XElement("lay", new XAttribute("price", lay), new XAttribute("amount", 10)),
                new XElement("lay", new XAttribute("price", lay + 0.5), new XAttribute("amount", 20)));
        }

        public Process Start(string arguments, string timeZone = null)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MoneyMachine.exe") + "\" " + arguments)
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            if (timeZone != null) start.EnvironmentVariables["TZ"] = timeZone;
            return Process.Start(start);
        }

        /// <summary>
        /// mono MoneyMachine.exe > file
        /// </summary>
        public void Dump(string file)
        {
            using (Process dump = Start(""))
            using (FileStream output = File.Create(Path.Combine(Folder, file)))
            {
                dump.StandardOutput.BaseStream.CopyTo(output);
                dump.WaitForExit();
            }
        }

        /// <summary>
        /// Rows of a query on the program's database, with @v as its one value.
        /// </summary>
        public static DataRow[] Rows(string sql, object value)
        {
            using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["TradingDbNET"].ConnectionString))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(sql, connection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@v", value);
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table.Rows.Cast<DataRow>().ToArray();
            }
        }

        /// <summary>
        /// Market ids of their own for each run, as the database keeps the rows of earlier runs.
        /// </summary>
        public static int NewMarketID()
        {
            return (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond % 100000000) * 10;
        }

        /// <summary>
        /// Runs code that makes SOAP proxies in an AppDomain of its own: under Mono, the first proxy
        /// switches ConfigurationManager to the web configuration system, which in a test host reads
        /// none of the program's settings. The domain makes that first proxy and switches back.
        /// </summary>
        public static void InDomainOfItsOwn(CrossAppDomainDelegate action)
        {
            AppDomain domain = AppDomain.CreateDomain("BetfairAPI", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(KeepClientConfiguration);
                domain.DoCallBack(action);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void KeepClientConfiguration()
        {
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object clientConfiguration = configSystem.GetValue(null);
            new MoneyMachine.BetfairAPI();
            configSystem.SetValue(null, clientConfiguration);
        }

        public void Dispose()
        {
            _betfair.Stop();
            Directory.Delete(Folder, true);
        }
    }
}
