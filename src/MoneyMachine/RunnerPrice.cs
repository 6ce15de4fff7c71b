/*
 * Holds one price level: its price, amount available and depth.
 */
namespace MoneyMachine
{
    public class RunnerPrice
    {
        public double Price { get; set; }
        public double AmountAvaible { get; set; }
        public int Depth { get; set; }
    }
}
