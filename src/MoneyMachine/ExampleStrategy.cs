using System;
using MySql.Data.MySqlClient;
using System.Data.Odbc;

namespace MoneyMachine
{
    /// <summary>
    /// Example strategy class, inherits Strategy class which is abstract
    /// </summary>
    public class ExampleStrategy : Strategy
    {
        //Constructor - set some of the main fields of Strategy class
        public ExampleStrategy(int marketID) : base(marketID)
        {
            //Set the main strategy name
            StrategyName = "Example Strategy";
        }

        /// <summary>
        /// Declared here rather than in Strategy, so it is reachable only through an
        /// ExampleStrategy reference.
        /// </summary>
        public void Close()
        {
            Console.WriteLine("Strategie ");
        }
    }
}
