using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MoneyMachine
{
    /// <summary>
    /// One market of the exchange, as getAllMarkets lists it. Kurzy stores lists of it with
    /// BinaryFormatter (markety.dat).
    /// </summary>
    [Serializable]
    public class MarketData
    {
        public int MarketID { get; set; }
        public string MarketName { get; set; }
        public string MarketStatus { get; set; }
        public string MenuPath { get; set; }
        public int NumberOfRunners { get; set; }
        public double TotalAmountMatched { get; set; }
        public int NumberOfWinners { get; set; }
        public DateTime EventDate { get; set; }

        /// <summary>
        /// Parses the compressed market list. Records are separated by unescaped ':' as in
        /// MarketPrices.Parse; each record is
        /// marketId~marketName~marketStatus~eventDate~menuPath~numberOfRunners~numberOfWinners~totalAmountMatched,
        /// with eventDate in milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static IList<MarketData> Parse(string allMarkets)
        {
            List<MarketData> result = new List<MarketData>();
            string[] marketLines = Regex.Replace(allMarkets, "([^\\\\]):", "$1\n").Replace("\\:", ":").Split(new[] { '\n' });
            foreach (string marketLine in marketLines.Where((x) => x.Trim().Length > 1))
            {
                string[] trimmedParts = Regex.Replace(marketLine.Trim(), "(^:)|(:$)", string.Empty).Split(new[] { '~' }).Select((x) => x.Trim()).ToArray();
                MarketData market = new MarketData();
                market.MarketID = Convert.ToInt32(trimmedParts[0]);
                market.MarketName = trimmedParts[1];
                market.MarketStatus = trimmedParts[2];
                market.EventDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(Convert.ToInt64(trimmedParts[3]));
                market.MenuPath = trimmedParts[4];
                market.NumberOfRunners = Convert.ToInt32(trimmedParts[5]);
                market.NumberOfWinners = Convert.ToInt32(trimmedParts[6]);
                market.TotalAmountMatched = DoubleHelper.Parse(trimmedParts[7]);
                result.Add(market);
            }
            return result;
        }
    }
}
