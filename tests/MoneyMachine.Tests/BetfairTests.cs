/*
 * Checks the Betfair side of MoneyMachine against a book of markets written to the test folder. It
 * does this twice: once through the executable run with no arguments, whose standard output is
 * read back as a binary-serialized market list, and once through BetfairAPI called in process.
 * Each test writes the book before anything reads it, then disposes the Program to stop the server
 * and delete the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using MoneyMachine;
using Xunit;

namespace MoneyMachine.Tests
{
    public class BetfairTests
    {
        [Fact]
        public void DumpWritesTheBooksMarketsToStdout()
        {
            using (Program program = new Program())
            {
                program.WriteBook(
                    Program.Market(301, "\\Soccer\\English Soccer\\Arsenal v Chelsea", -5, null,
                        Program.Runner(11, "Arsenal", 1000.5, 2.1, 2.2), Program.Runner(12, "Chelsea", 500, 3.5, 3.6)),
                    Program.Market(302, "\\Tennis\\Final\\Nadal v Federer", 60, "Nadal", Program.Runner(21, "Nadal", 10, 1.5, 1.6)));
                // Taken after the book is written; start times of -5 and 60 minutes must land
                // within half a minute of this instant, as checked below.
                DateTime now = DateTime.UtcNow;

                program.Dump("markety.dat");

                MarketData[] markets;
                using (FileStream input = File.OpenRead(Path.Combine(program.Folder, "markety.dat")))
                {
                    // The dump is a serialized List<MarketData>, so the cast fails if the output
                    // holds any other type.
                    markets = ((List<MarketData>)new BinaryFormatter().Deserialize(input)).ToArray();
                }
                Assert.Equal(new[] { 301, 302 }, markets.Select(x => x.MarketID));
                Assert.Equal("Match Odds", markets[0].MarketName);
                Assert.Equal("ACTIVE", markets[0].MarketStatus);
                Assert.Equal("\\Soccer\\English Soccer\\Arsenal v Chelsea", markets[0].MenuPath);
                Assert.Equal(2, markets[0].NumberOfRunners);
                // 1000.5 + 500, the runners' matched amounts summed.
                Assert.Equal(1500.5, markets[0].TotalAmountMatched);
                // A null winner gives 0 winners, and "Nadal" gives 1.
                Assert.Equal(new[] { 0, 1 }, markets.Select(x => x.NumberOfWinners));
                Assert.InRange(markets[0].EventDate, now.AddMinutes(-5.5), now.AddMinutes(-4.5));
                Assert.InRange(markets[1].EventDate, now.AddMinutes(59.5), now.AddMinutes(60.5));
            }
        }

        [Fact]
        public void BetfairAPIThrowsTheErrorCodes()
        {
            using (Program program = new Program())
            {
                program.WriteBook(Program.Market(301, "\\Soccer\\A v B", -5, null, Program.Runner(11, "A", 10, 2, 2.1)));
                Program.InDomainOfItsOwn(() =>
                {
                    BetfairAPI api = new BetfairAPI();
                    Assert.Contains("INVALID_USERNAME_OR_PASSWORD", Assert.Throws<Exception>(() => api.Connect("demo_user", "")).Message);
                    // Connect failed above, so no session exists yet.
                    Assert.Contains("NO_SESSION", Assert.Throws<Exception>(() => api.GetAllEvents()).Message);

                    api.Connect("demo_user", "YOUR_PASSWORD");
                    Assert.Equal("A", api.GetMarketPrices(301).Single().SelectionName);
                    // 999 is not in the book.
                    Assert.Contains("INVALID_MARKET", Assert.Throws<Exception>(() => api.GetMarketPrices(999)).Message);
                });
            }
        }
    }
}
