/*
 * Holds one selection's prices for a market. BetfairAPI.GetMarketPrices fills SelectionName from
 * getMarket, and leaves it null where no runner there has the same SelectionID.
 * GetTotalAmountMatched sums TotalAmountMatched over all of a market's runners.
 */
using System.Collections.Generic;

namespace MoneyMachine
{
    /// <summary>
    /// One selection of a market with its prices, as MarketPrices.Parse reads it.
    /// </summary>
    public class Runner
    {
        public int SelectionID { get; set; }
        public string SelectionName { get; set; }
        public int OrderIndex { get; set; }
        public double TotalAmountMatched { get; set; }
        public double LastPriceMatched { get; set; }
        public double Handicap { get; set; }
        public double ReductionFactor { get; set; }
        public bool Vacant { get; set; }
        public double FarSPPrice { get; set; }
        public double NearSPPrice { get; set; }
        public double ActualSPPrice { get; set; }
        public IList<RunnerPrice> BackPrices { get; set; }
        public IList<RunnerPrice> LayPrices { get; set; }

        /// <summary>
        /// Both price lists start empty, so readers can iterate them without null checks for a
        /// runner that has no prices.
        /// </summary>
        public Runner()
        {
            BackPrices = new List<RunnerPrice>();
            LayPrices = new List<RunnerPrice>();
        }
    }
}
