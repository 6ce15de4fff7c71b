/*
 * Turns a colon-delimited market price string into a MarketPrices object with its list of runners.
 * Parse splits the text into records on unescaped colons. The first record is the market header
 * and each later record is one runner. A runner's '|'-separated tail holds back and lay price
 * quotes in groups of four '~' fields. Parse catches nothing, so a missing field or a malformed
 * number, flag or status throws out of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MoneyMachine
{
    public class MarketPrices
    {
        public int MarketID { get; set; }
        public string Currency { get; set; }
        public MarketStatusEnum MarketStatus { get; set; }
        public int InPlayDelay { get; set; }
        public int NumberOfWinners { get; set; }
        public string MarketInformation { get; set; }
        public bool DiscountAllowed { get; set; }
        public string MarketBaseRate { get; set; }
        public Int64 RefreshTimeInMilliseconds { get; set; }
        public bool BSPMarket { get; set; }
        /// <summary>
        /// Created empty by the constructor so that Parse can Add to it; runners keep the order of
        /// their records in the input.
        /// </summary>
        public IList<Runner> Runners { get; set; }

        public MarketPrices()
        {
            Runners = new List<Runner>();
        }

        public static MarketPrices Parse(string marketPrices)
        {
            MarketPrices result = new MarketPrices();
            // An unescaped colon becomes a line break, and then each "\:" becomes a plain colon,
            // so "a:b\:c" splits into "a" and "b:c". The pattern needs a character before the
            // colon, so a colon at the very start of the input is not a split point.
            string[] marketLines = Regex.Replace(marketPrices, "([^\\\\]):", "$1\n").Replace("\\:", ":").Split(new[] { '\n' });
            // Records with a trimmed length of 0 or 1 are dropped, which removes the empty pieces
            // left by consecutive or trailing colons; a colon still at either end of a record is
            // stripped.
            List<string> marketLinesList = marketLines.Where((x) => x.Trim().Length > 1).Select((x) => Regex.Replace(x.Trim(), "(^:)|(:$)", string.Empty)).ToList();

            // The header needs nine '~' fields in fixed order: id, currency, status, delay,
            // winners, information, discount flag, base rate and refresh time. Fewer fields throw
            // IndexOutOfRangeException, and an input with no usable record throws at
            // marketLinesList[0].
            string[] headerParts = marketLinesList[0].Split(new[] { '~' });
            string[] trimmedHeaderParts = headerParts.Select((x) => x.Trim()).ToArray();
            result.MarketID = Convert.ToInt32(trimmedHeaderParts[0]);
            result.Currency = trimmedHeaderParts[1];
            // The parse ignores case, so "active" maps to ACTIVE; an unknown name throws
            // ArgumentException.
            result.MarketStatus = (MarketStatusEnum)Enum.Parse(typeof(MarketStatusEnum), trimmedHeaderParts[2], true);
            result.InPlayDelay = Convert.ToInt32(trimmedHeaderParts[3]);
            result.NumberOfWinners = Convert.ToInt32(trimmedHeaderParts[4]);
            result.MarketInformation = trimmedHeaderParts[5];
            result.DiscountAllowed = bool.Parse(trimmedHeaderParts[6]);
            result.MarketBaseRate = trimmedHeaderParts[7];
            // Parse does not read a BSP flag, so BSPMarket keeps its default of false.
            result.RefreshTimeInMilliseconds = Convert.ToInt64(trimmedHeaderParts[8]);
            for (int index = 1; index < marketLinesList.Count; index++)
            {
                // Part 0 of a runner record holds the ten '~' fields that describe the runner;
                // every further '|' part is a run of price quotes.
                string[] runnerParts = marketLinesList[index].Split(new[] { '|' });
                string[] trimmedRunnerParts = runnerParts.Select((x) => x.Trim()).ToArray();
                string[] runnerDetails = trimmedRunnerParts[0].Split(new[] { '~' });
                string[] trimmedRunnerDetails = runnerDetails.Select((x) => x.Trim()).ToArray();
                Runner runner = new Runner();
                runner.SelectionID = Convert.ToInt32(trimmedRunnerDetails[0]);
                runner.OrderIndex = Convert.ToInt32(trimmedRunnerDetails[1]);
                runner.TotalAmountMatched = DoubleHelper.Parse(trimmedRunnerDetails[2]);
                runner.LastPriceMatched = DoubleHelper.Parse(trimmedRunnerDetails[3]);
                runner.Handicap = DoubleHelper.Parse(trimmedRunnerDetails[4]);
                runner.ReductionFactor = DoubleHelper.Parse(trimmedRunnerDetails[5]);
                runner.Vacant = bool.Parse(trimmedRunnerDetails[6]);
                runner.FarSPPrice = DoubleHelper.Parse(trimmedRunnerDetails[7]);
                runner.NearSPPrice = DoubleHelper.Parse(trimmedRunnerDetails[8]);
                runner.ActualSPPrice = DoubleHelper.Parse(trimmedRunnerDetails[9]);
                foreach (string runnerPrices in trimmedRunnerParts.Skip(1))
                {
                    string[] runnerPricesDetails = runnerPrices.Split(new[] { '~' });
                    string[] trimmedRunnerPricesDetails = runnerPricesDetails.Select((x) => x.Trim()).ToArray();
                    double price = 0;
                    double amountAvaible = 0;
                    int depth = 0;
                    bool backPrice = false;
                    int partIndex = 0;
                    // Fields are taken four at a time (price, amount, side, depth), and a
                    // RunnerPrice is built only when the fourth field arrives. A trailing
                    // incomplete group is dropped, so "1.5~20~B~1~1.6~10~L~1" gives two quotes and
                    // "1.5~20~B" gives none.
                    foreach (string trimmedRunnerPricesDetail in trimmedRunnerPricesDetails)
                    {
                        switch (partIndex)
                        {
                            case 0:
                                price = DoubleHelper.Parse(trimmedRunnerPricesDetail);
                                break;

                            case 1:
                                amountAvaible = DoubleHelper.Parse(trimmedRunnerPricesDetail);
                                break;

                            case 2:
                                // Only "B", in any case, marks a back quote; every other side
                                // value sends the quote to LayPrices.
                                backPrice = (trimmedRunnerPricesDetail.ToUpper() == "B");
                                break;

                            case 3:
                                depth = Convert.ToInt32(trimmedRunnerPricesDetail);
                                break;
                        }
                        partIndex++;
                        if (partIndex >= 4)
                        {
                            partIndex = 0;
                            RunnerPrice runnerPrice = new RunnerPrice()
                            {
                                Price = price,
                                AmountAvaible = amountAvaible,
                                Depth = depth,
                            };
                            if (backPrice == true)
                            {
                                runner.BackPrices.Add(runnerPrice);
                            }
                            else
                            {
                                runner.LayPrices.Add(runnerPrice);
                            }
                        }
                    }
                }
                result.Runners.Add(runner);
            }
            return result;
        }

        public enum MarketStatusEnum
        {
            ACTIVE = 0,
            CLOSED = 1,
            INACTIVE = 2,
            SUSPENDED = 3,
        }
    }
}
