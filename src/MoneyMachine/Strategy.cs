/*
 * Abstract base for strategies bound to one market ID, which subclasses pass through the
 * constructor before setting StrategyName themselves.
 */
using System;
using Newtonsoft.Json.Linq;
using MySql.Data.MySqlClient;
using System.Data.Odbc;
using System.Collections.Generic;

namespace MoneyMachine
{
    public abstract class Strategy
    {
        public string StrategyName { get; protected set; }
        /// <summary>
        /// Set once by the constructor and used in the console messages below.
        /// </summary>
        protected int MarketID { get; set; }

        public Strategy(int marketID)
        {
            MarketID = marketID;
        }

        /// <summary>
        /// Prints the market ID and returns null; GetLayPrices does the same.
        /// </summary>
        public IList<double[]> GetBackPrices()
        {
            Console.WriteLine("Back ceny pro: {0}", MarketID);
            return null;
        }//GetBackPrices

        public IList<double[]> GetLayPrices()
        {
            Console.WriteLine("Lay ceny pro: {0}", MarketID);
            return null;
        }//GetLayPrices

        public void Log_Open()
        {
        }

        public void Log_Close()
        {
        }

        public void Open()
        {
            Console.WriteLine("Otviram: {0}", MarketID);
        }
                
    }
}
