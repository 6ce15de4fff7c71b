using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MoneyMachine.betfair.api.exchange;
using MoneyMachine.betfair.api.@global;

namespace MoneyMachine
{
    /// <summary>
    /// Client of the Betfair API: logs in through the global service and keeps the session token
    /// for the exchange service's calls. The addresses are the appSettings BFGlobalService,
    /// BFExchangeService and BFResultsFeed. A failed call throws with its error code.
    /// </summary>
    public class BetfairAPI
    {
        private BFGlobalService _global;
        private BFExchangeService _exchange;
        private string _resultsFeed;
        private string _sessionToken;

        public BetfairAPI()
        {
            // All three are read before a proxy is made: under Mono, making the first SOAP proxy
            // can leave ConfigurationManager reading another configuration file in a host process.
            string globalService = ConfigurationManager.AppSettings["BFGlobalService"];
            string exchangeService = ConfigurationManager.AppSettings["BFExchangeService"];
            _resultsFeed = ConfigurationManager.AppSettings["BFResultsFeed"];
            _global = new BFGlobalService(globalService);
            _exchange = new BFExchangeService(exchangeService);
        }

        public void Connect(string username, string password)
        {
            LoginResp resp = _global.login(new LoginReq() { username = username, password = password });
            CheckErrors("login", resp.header.errorCode, resp.errorCode);
            _sessionToken = resp.header.sessionToken;
        }

        public IList<MarketData> GetAllEvents()
        {
            GetAllMarketsResp resp = _exchange.getAllMarkets(new GetAllMarketsReq() { header = Header() });
            CheckErrors("getAllMarkets", resp.header.errorCode, resp.errorCode);
            return MarketData.Parse(resp.marketData);
        }

        /// <summary>
        /// The runners of a market with their prices, each named after its selection.
        /// </summary>
        public IList<Runner> GetMarketPrices(int marketID)
        {
            GetMarketResp market = _exchange.getMarket(new GetMarketReq() { header = Header(), marketId = marketID });
            CheckErrors("getMarket", market.header.errorCode, market.errorCode);

            IList<Runner> runners = GetCompressedPrices(marketID).Runners;
            foreach (Runner runner in runners)
            {
                runner.SelectionName = market.market.runners.Where(x => x.selectionId == runner.SelectionID).Select(x => x.name).FirstOrDefault();
            }
            return runners;
        }

        public double GetTotalAmountMatched(int marketID)
        {
            return GetCompressedPrices(marketID).Runners.Sum(x => x.TotalAmountMatched);
        }

        private MarketPrices GetCompressedPrices(int marketID)
        {
            GetMarketPricesCompressedResp prices = _exchange.getMarketPricesCompressed(new GetMarketPricesCompressedReq() { header = Header(), marketId = marketID });
            CheckErrors("getMarketPricesCompressed", prices.header.errorCode, prices.errorCode);
            return MarketPrices.Parse(prices.marketPrices);
        }

        /// <summary>
        /// Reads the results RSS feed: each item links to its market (marketID=...) and names the
        /// winner in its description ("Winner(s): ...").
        /// </summary>
        public IDictionary<int, string> GetLastResults()
        {
            Dictionary<int, string> results = new Dictionary<int, string>();
            foreach (XElement item in XDocument.Load(_resultsFeed).Descendants("item"))
            {
                Match marketID = Regex.Match((string)item.Element("link"), "marketID=(\\d+)");
                Match winner = Regex.Match((string)item.Element("description"), "Winner\\(s\\):\\s*(.+)");
                if (marketID.Success && winner.Success)
                {
                    results[Convert.ToInt32(marketID.Groups[1].Value)] = winner.Groups[1].Value.Trim();
                }
            }
            return results;
        }

        private betfair.api.exchange.APIRequestHeader Header()
        {
            return new betfair.api.exchange.APIRequestHeader() { sessionToken = _sessionToken };
        }

        private static void CheckErrors(string call, string headerErrorCode, string errorCode)
        {
            if (headerErrorCode != "OK" || errorCode != "OK")
            {
                throw new Exception(string.Format("{0}: {1} ({2})", call, errorCode, headerErrorCode));
            }
        }
    }
}
