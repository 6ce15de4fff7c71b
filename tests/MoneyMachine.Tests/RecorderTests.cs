/*
 * Drives the recorder that "update" runs: as a separate mono process fed typed commands on
 * standard input, and in process through Kurzy. The first test lets the recorder take several
 * passes while the book's prices change, then checks the rows it stored. The second types commands
 * and checks the files and lines they produce, and the third starts and stops the update thread
 * twice. Passes are counted by lines containing "Cekam".
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace MoneyMachine.Tests
{
    public class RecorderTests
    {
        [Fact]
        public void RecorderStoresMatchesMarketsSelectionsWinnersAndCandles()
        {
            // A multiple of ten, so ids id to id+9 belong to this run alone and the BETWEEN
            // queries below see only its rows.
            int id = Program.NewMarketID();
            using (Program program = new Program())
            {
                program.WriteBook(Program.Market(id, "\\Soccer\\Old\\Loaded " + id, -5, null, Program.Runner(1, "Loaded", 10, 2, 2.1)));
                program.Dump("markety.dat");
                // Builds the book from Home's back and lay prices and matched amount, keeping the
                // other markets fixed. The settled market started 150 minutes ago and has a
                // winner, and Draw has only a lay offer.
                Func<double, double, double, double[], System.Xml.Linq.XElement[]> book = (back, lay, matched, other) => new[] {
                    Program.Market(id + 1, "\\Soccer\\German Soccer\\Home v Away " + id, -1, null,
                        Program.Runner(1, "Home", matched, back, lay), Program.Runner(2, "Away", 100, other[0], other[1]),
                        new System.Xml.Linq.XElement("runner", new System.Xml.Linq.XAttribute("id", 3), new System.Xml.Linq.XAttribute("name", "Draw"), new System.Xml.Linq.XAttribute("matched", 0),
                            new System.Xml.Linq.XElement("lay", new System.Xml.Linq.XAttribute("price", 4), new System.Xml.Linq.XAttribute("amount", 5)))),
                    Program.Market(id + 2, "\\Ice Hockey\\NHL\\Ice " + id, -2, null, Program.Runner(1, "Ice", 10, 2, 2.1)),
                    Program.Market(id + 3, "\\Darts\\PDC\\Darts " + id, -2, null, Program.Runner(1, "Darts", 10, 2, 2.1)),
                    Program.Market(id + 4, "\\Soccer\\Old\\Settled " + id, -150, "Winner", Program.Runner(1, "Winner", 10, 2, 2.1)) };
                program.WriteBook(book(2.0, 2.1, 1000, new[] { 3.0, 3.2 }));
                program.Dump("markety-new.dat");

                using (Process recorder = program.Start("update"))
                {
                    StringBuilder output = new StringBuilder();
                    int passes = 0;
                    // Output arrives on another thread, hence the lock; Data is null when the
                    // stream ends, and Interlocked bumps passes because the waits read it from the
                    // test thread.
                    recorder.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); if (e.Data != null && e.Data.Contains("Cekam")) Interlocked.Increment(ref passes); };
                    recorder.BeginOutputReadLine();
                    Func<int, bool> waitFor = n => SpinWait.SpinUntil(() => passes >= n, TimeSpan.FromSeconds(45));

                    // the prices of each pass: the first, a second, then the same until the store
                    Assert.True(waitFor(1));
                    program.WriteBook(book(2.4, 1.9, 1200, new[] { 3.0, 3.2 }));
                    Assert.True(waitFor(2));
                    program.WriteBook(book(2.2, 2.3, 1500, new[] { 3.0, 3.2 }));
                    // Prices stay at these third values until the upload message for market id+1
                    // appears, which may take up to four minutes.
                    Assert.True(SpinWait.SpinUntil(() => { lock (output) return output.ToString().Contains("Zahajuji upload dat do databaze... " + (id + 1)); }, TimeSpan.FromMinutes(4)));
                    int stored = passes;
                    // One more pass after the upload, then closing standard input must end the
                    // process within ten seconds.
                    Assert.True(waitFor(stored + 1));
                    recorder.StandardInput.Close();
                    Assert.True(recorder.WaitForExit(10000));
                }
            }

            // The Loaded market appears only in markety.dat, and gets no trhy row.
            Assert.Empty(Program.Rows("SELECT * FROM trhy WHERE marketID=@v", id));
            // Each name is followed by typTrhu (0 for soccer, 1 for ice hockey, 2 for darts) and
            // the market name; the settled market has no trhy row here.
            Assert.Equal(new[] { "Home v Away " + id + "/0/Match Odds", "Ice " + id + "/1/Match Odds", "Darts " + id + "/2/Match Odds" },
                Program.Rows("SELECT z.name, z.typTrhu, t.nazev FROM trhy t JOIN zapasy z ON z.id = t.idZapasu WHERE t.marketID BETWEEN @v AND @v + 9 ORDER BY t.marketID", id)
                    .Select(r => r[0] + "/" + r[1] + "/" + r[2]));
            // Rows are keyed by offset from id; only the settled market's runner "Winner" is
            // marked as won.
            Assert.Equal(new[] { "1/Home/False", "1/Away/False", "1/Draw/False", "2/Ice/False", "3/Darts/False", "4/Winner/True" },
                Program.Rows("SELECT marketID, nazev, isWin FROM selections WHERE marketID BETWEEN @v AND @v + 9 ORDER BY marketID, id", id)
                    .Select(r => ((long)r[0] - id) + "/" + r[1] + "/" + r[2]));

            // typ, open, close, low, high, volume, minutes of the first candle of Home
            string table = "kurzy_" + DateTime.Now.ToString("yyyyMM");
            // Lay (typ 0) went 2.1, 1.9, 2.3 over the passes: open 2.1, low 1.9, high 2.3, close
            // 2.3. Back (typ 1) went 2, 2.4, 2.2: open 2, low 2, high 2.4, close 2.2. Volume 500
            // is the final 1500 matched minus the first 1000.
            Assert.Equal(new[] { "0/2.1/2.3/1.9/2.3/500/3", "1/2/2.2/2/2.4/500/3" },
                Program.Rows("SELECT typ, openPrice, closePrice, lowPrice, highPrice, volume, minutes FROM " + table + " WHERE marketID=@v AND selectionID='Home' ORDER BY id LIMIT 2", id + 1)
                    .Select(r => string.Join("/", r.ItemArray.Select(x => Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture)))));
            // Away's prices never change, yet it still gets one lay and one back row.
            Assert.Equal(2, Program.Rows("SELECT * FROM " + table + " WHERE marketID=@v AND selectionID='Away'", id + 1).Length);
            // a runner with no back offers: its Lay candle alone
            Assert.Equal(0, Program.Rows("SELECT typ FROM " + table + " WHERE marketID=@v AND selectionID='Draw'", id + 1).Single()[0]);
        }

        [Fact]
        public void TypedCommandsDumpFindAndStop()
        {
            using (Program program = new Program())
            {
                program.WriteBook(
                    Program.Market(501, "\\Soccer\\Cup\\Alpha v Beta", -5, null, Program.Runner(1, "Alpha", 10, 2, 2.1), Program.Runner(2, "Beta", 10, 2, 2.1)),
                    Program.Market(502, "\\Soccer\\Cup\\Gamma v Delta", -150, null, Program.Runner(1, "Gamma", 10, 2, 2.1)));
                program.Dump("markety.dat");

                string output;
                // west of UTC, where the local clock is behind the markets' UTC start times
                using (Process recorder = program.Start("update", "Etc/GMT+5"))
                {
                    StringBuilder lines = new StringBuilder();
                    recorder.OutputDataReceived += (sender, e) => { lock (lines) lines.AppendLine(e.Data); };
                    recorder.BeginOutputReadLine();
                    Assert.True(SpinWait.SpinUntil(() => { lock (lines) return lines.ToString().Contains("Cekam"); }, TimeSpan.FromSeconds(30)));
                    // Asks for a markets CSV and a cache CSV, then a find with a name, a find with
                    // none that must print "Chybne zadani!", then stop and quit.
                    recorder.StandardInput.Write("markets markets.csv\ncache cache.csv\nfind Alpha\nfind\nstop\nquit\n");
                    Assert.True(recorder.WaitForExit(10000));
                    // The overload without a timeout also waits until the asynchronous output
                    // handler has seen the end of the stream, so the output read below is
                    // complete.
                    recorder.WaitForExit();
                    lock (lines) output = lines.ToString();
                }

                string[] markets = File.ReadAllLines(Path.Combine(program.Folder, "markets.csv"));
                // Market 502 started 150 minutes ago and is not counted, leaving one market.
                Assert.Equal("Pocet marketu: 1", markets[1]);
                // Fields after the path: 2 runners, 20 matched (10 + 10), 0 winners.
                Assert.StartsWith("501,Match Odds,ACTIVE,\\Soccer\\Cup\\Alpha v Beta,2,20,0,", markets[3]);
                // After the first line, the cache holds market 501 with its 2 runners.
                Assert.Equal(new[] { "Pocet dat v cachi: 1", "Market ID,Pocet Runneru", "501,2" }, File.ReadAllLines(Path.Combine(program.Folder, "cache.csv")).Skip(1));
                Assert.Contains("Nalezene markety: ", output);
                Assert.Contains("Alpha v Beta (", output);
                Assert.Contains("- 501 (Match Odds )", output);
                Assert.Contains("Chybne zadani!", output);
                Assert.Contains("Zastavuji nacitani kurzu.", output);
            }
        }

        [Fact]
        public void RecorderStartsWithoutMarketsFileAndAgainAfterStop()
        {
            using (Program program = new Program())
            {
                program.WriteBook();
                string directory = Environment.CurrentDirectory;
                // Kurzy resolves files against the current directory, which is process-wide, so it
                // points at the test folder and is restored in finally; no Dump ran, so there is
                // no markety.dat there.
                Environment.CurrentDirectory = program.Folder;
                try
                {
                    Program.InDomainOfItsOwn(() =>
                    {
                        StringWriter output = new StringWriter();
                        // Console.SetOut here redirects output only within the new domain.
                        Console.SetOut(output);
                        Kurzy recorder = new Kurzy(false);
                        recorder.runUpdateThread();
                        Thread.Sleep(2000);
                        recorder.stopUpdateThread();
                        Thread.Sleep(2000);
                        recorder.runUpdateThread();
                        Thread.Sleep(2000);
                        recorder.stopUpdateThread();
                        // Running again after a stop must start and stop too, giving two stop
                        // lines; the empty book yields zero matches.
                        Assert.Equal(2, output.ToString().Split('\n').Count(x => x.Contains("Zastavuji nacitani kurzu.")));
                        Assert.Contains("Nacteno zapasu: 0", output.ToString());
                    });
                }
                finally
                {
                    Environment.CurrentDirectory = directory;
                }
            }
        }
    }
}
