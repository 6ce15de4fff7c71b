/*
 * Checks parsing and output that need no server: MarketPrices.Parse on a delimited price string,
 * the console lines of ExampleStrategy, and ScrapperData built from JSON text, including text it
 * must reject. The assembly-wide attribute below runs this assembly's tests one at a time. They
 * share the console, the process's current directory, the Betfair port and the database.
 */
using System;
using System.IO;
using System.Linq;
using MoneyMachine;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MoneyMachine.Tests
{
    public class ParsingTests
    {
        [Fact]
        public void MarketPricesParseReadsHeaderRunnersAndPrices()
        {
            // Header fields are split by ~, runners by : and price blocks by |. The escaped colon
            // in \: stays text, so the market information reads "Info: 90 min". Each price entry
            // is four fields, and its B or L sorts it into back or lay prices.
            MarketPrices prices = MarketPrices.Parse("101~GBP~active~0~1~Info\\: 90 min~true~5.0~1000:11~0~1500.5~2.1~0~0~false~0~0~0|2.1~120~B~1~2.14~95~L~1|2.08~300~B~2:12~1~98~3.6~0~0~false~0~0~0|3.7~60~L~1");

            Assert.Equal(101, prices.MarketID);
            Assert.Equal(MarketPrices.MarketStatusEnum.ACTIVE, prices.MarketStatus);
            Assert.Equal("Info: 90 min", prices.MarketInformation);
            Assert.Equal(2, prices.Runners.Count);
            Runner first = prices.Runners[0];
            Assert.Equal(11, first.SelectionID);
            Assert.Equal(1500.5, first.TotalAmountMatched);
            Assert.Equal(new[] { 2.1, 2.08 }, first.BackPrices.Select(x => x.Price));
            Assert.Equal(95, first.LayPrices.Single().AmountAvaible);
            // Runner 12's only entry is marked L, so it has no back prices.
            Assert.Empty(prices.Runners[1].BackPrices);
            Assert.Equal(3.7, prices.Runners[1].LayPrices.Single().Price);
        }

        [Fact]
        public void ExampleStrategyPrintsAsWritten()
        {
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter();
            // Output is captured for the whole block, and Console.Out is restored in finally, so a
            // failing assert doesn't leave later tests writing into this writer.
            Console.SetOut(output);
            try
            {
                ExampleStrategy strategy = new ExampleStrategy(42);
                strategy.Open();
                Assert.Null(strategy.GetBackPrices());
                Assert.Null(strategy.GetLayPrices());
                strategy.Close();
                Assert.Equal("Example Strategy", strategy.StrategyName);
            }
            finally
            {
                Console.SetOut(original);
            }
            // Empty lines are dropped; the last line is "Strategie " with its trailing space.
            Assert.Equal(new[] { "Otviram: 42", "Back ceny pro: 42", "Lay ceny pro: 42", "Strategie " }, output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void ScrapperDataReadsEachSection()
        {
            MyProject.ScrapperData data = new MyProject.ScrapperData(@"{
                ""sysparams"": { ""version"": ""1.2"" },
                ""runnerprices"": [ { ""bestBacks"": [ { ""price"": 2.5, ""size"": 10 }, { ""price"": 2.4, ""size"": 30.5 } ] } ],
                ""marketupdates"": { ""betDelay"": 5, ""bspReconciled"": true, ""id"": 101, ""profitAndLossForSettledBets"": -1.5, ""status"": ""ACTIVE"", ""totalMoneyMatched"": ""1234.5"" },
                ""runners"": [ { ""marketId"": 101, ""name"": ""Arsenal"", ""runnerId"": 7, ""selectionId"": 11, ""vacant"": false } ] }");

            Assert.Equal("1.2", data.Sysparams.Version);
            Assert.Equal(new[] { 2.5, 2.4 }, data.Runnerprices.Single().BestBacks.Select(x => x.Price));
            Assert.Equal(30.5, data.Runnerprices.Single().BestBacks[1].Size);
            Assert.Equal(5, data.Marketupdates.BetDelay);
            Assert.True(data.Marketupdates.BspReconciled);
            Assert.Equal(-1.5, data.Marketupdates.ProfitAndLossForSettledBets);
            // totalMoneyMatched was given as a JSON string and is kept as a string.
            Assert.Equal("1234.5", data.Marketupdates.TotalMoneyMatched);
            Assert.Equal("Arsenal", data.Runners.Single().Name);
            Assert.Equal(11, data.Runners.Single().SelectionId);
            // The JSON has no sportsParameters key, so that section reads as null.
            Assert.Null(data.SportsParameters);
        }

        [Fact]
        public void ScrapperDataRefusesTextThatIsNotAJsonObject()
        {
            // An array is valid JSON but not an object, and is refused like malformed text;
            // ThrowsAny also accepts subclasses of JsonReaderException.
            Assert.ThrowsAny<JsonReaderException>(() => new MyProject.ScrapperData("[1, 2]"));
            Assert.ThrowsAny<JsonReaderException>(() => new MyProject.ScrapperData("not json"));
        }
    }
}
