/*
 * Collects betting-market prices from BetfairAPI and stores aggregated price windows through
 * MySQLFunctions. The constructor logs in first. In save mode it fetches all events, writes them
 * as binary to standard output and stops there. Otherwise it opens the database helper and loads
 * the market list from "markety.dat". runUpdateThread then starts updater, a loop of roughly
 * 30-second passes: it refreshes results every hour, merges new markets from "markety-new.dat" and
 * prunes stale ones every ten minutes, then samples prices of started markets into cache and
 * writes open/close/min/max rows once a window is old enough. _markets and cache are shared
 * between updater and the dump and search methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace MoneyMachine
{
    public class Kurzy
    {
        /// <summary>
        /// Only created by the non-save constructor; updater, addEvent and updaterWinZapasy all
        /// dereference it, so the update thread needs an instance built with saveMode false.
        /// </summary>
        private MySQLFunctions _connection;
        /// <summary>
        /// The constructor creates this thread but does not start it; runUpdateThread replaces it
        /// with a fresh thread before starting.
        /// </summary>
        private Thread _updatingThread;
        /// <summary>
        /// Minutes a price window collects snapshots before its aggregated rows are written; also
        /// passed to addKurz with each row.
        /// </summary>
        private int _storeAfterMin;
        /// <summary>
        /// Minutes after EventDate (UTC) that a market counts as stale: new markets past it are not
        /// added, and listed markets past it are removed.
        /// </summary>
        private int _deleteOldMatchesMin;
        /// <summary>
        /// Minutes between result refreshes through updaterWinZapasy.
        /// </summary>
        private int _updateWinAfterMin;
        /// <summary>
        /// Minutes between merges of "markety-new.dat" into _markets.
        /// </summary>
        private int _updateMarketsAfter;
        private BetfairAPI _bAPI;
        /// <summary>
        /// Every known market; loaded at start, grown and pruned by updater, and read by the dump
        /// and search methods on the caller's thread.
        /// </summary>
        private List<MarketData> _markets;
        /// <summary>
        /// Set to true for the duration of updater's price pass and back to false after it.
        /// </summary>
        private bool _marketsLock;

        /// <summary>
        /// Per-market state of the current price window: openDate is when the window started,
        /// openVolume is the matched amount at that moment (-1 while unknown), and runners holds
        /// every price snapshot taken since then.
        /// </summary>
        private class cacheEntry
        {
            public DateTime openDate;
            public double openVolume;
            public List<Runner> runners;
            public long openValue;
            public long closeValue;
        }

        /// <summary>
        /// Keyed by MarketID; updater replaces it with an empty dictionary on each start, so all
        /// windows restart when the thread is restarted.
        /// </summary>
        private Dictionary<long,cacheEntry> cache = new Dictionary<long, cacheEntry>();

        /// <summary>
        /// Returns null when the file is missing or any read fails (logged at DEBUG), otherwise the
        /// stored markets with EventDate converted by ToUniversalTime, which updater relies on
        /// because it compares against DateTime.UtcNow.
        /// </summary>
        public List<MarketData> loadMarkets(string filename)
        {
            Stream inputStream = null;
            try
            {
                if (!File.Exists(filename)) return null;
                IFormatter formatter = new BinaryFormatter();
                // binarne nacteme nabidky
                inputStream = File.Open(filename, FileMode.Open);
                List<MarketData> retVal = new List<MarketData>();
                // The file must hold a serialized List<MarketData>; any other content makes the
                // cast or deserialization throw, which ends in the catch and a null result.
                foreach (var market in (List<MarketData>)formatter.Deserialize(inputStream))
                {
                    market.EventDate = market.EventDate.ToUniversalTime();
                    retVal.Add(market);
                }
                return retVal;
            }
            catch (Exception e)
            {
                Logger.Log("Chyba pri nacitani kurzu: " + e.ToString(), LogLevel.DEBUG);
                return null;
            }
            finally
            {
                // Runs on both the success and the error path, so the file handle is released even
                // when null is returned.
                if (inputStream != null) inputStream.Close();
            }
        }

        /// <summary>
        /// Binary counterpart of loadMarkets: overwrites the file with the serialized list; errors
        /// propagate to the caller after the stream is closed.
        /// </summary>
        private void saveMarkets(string filename,List<MarketData> markety)
        {
            Stream outputStream = null;
            try
            {
                IFormatter formatter = new BinaryFormatter();
                outputStream = File.Create(filename);
                formatter.Serialize(outputStream, markety);
                
            }
            finally
            {
                if (outputStream != null) outputStream.Close();
            }
            return;
        }

        /// <summary>
        /// The filename argument is not used; the list goes to standard output as binary, through a
        /// StreamWriter with AutoFlush that is also installed as Console.Out.
        /// </summary>
        public void saveMarketsStdout(string filename, List<MarketData> markety)
        {
            Stream outputStream = null;
            try
            {
                IFormatter formatter = new BinaryFormatter();
                StreamWriter sw = new StreamWriter(Console.OpenStandardOutput());
                sw.AutoFlush = true;
                Console.SetOut(sw);
                // Serializes straight into the writer's base stream, bypassing its text encoding,
                // so the output is the raw BinaryFormatter bytes.
                formatter.Serialize(sw.BaseStream, markety);

            }
            finally
            {
                if (outputStream != null) outputStream.Close();
            }
            return;
        }

        

        /// <summary>
        /// Interval defaults are 3 minutes per price window, 10 between market merges, 100 until a
        /// market is stale and 60 between result refreshes. The login happens before the mode split
        /// because both modes call the API.
        /// </summary>
        public Kurzy(bool saveMode)
        {
            Logger.Log(this, "Inicializovana trida Kurzy", LogLevel.DEBUG);
            _storeAfterMin = 3;
            _updateMarketsAfter = 10;
            _deleteOldMatchesMin = 100;
            _updateWinAfterMin = 60;
            _updatingThread = new Thread(updater);
            _bAPI = new BetfairAPI();
            Logger.Log(this, "Vytvoreno betfair API", LogLevel.DEBUG);
            _bAPI.Connect("demo_user", "YOUR_PASSWORD");
            Logger.Log(this, "betfairAPI: Login", LogLevel.DEBUG);

            if (saveMode)
            {
                // The cast requires GetAllEvents to return something usable as List<MarketData>;
                // otherwise it throws out of the constructor.
                _markets = (List<MarketData>)_bAPI.GetAllEvents();
                saveMarketsStdout("", _markets);
                // Returns before _connection and the market file are set up, so a save-mode
                // instance has no database access.
                return;
            }

            _connection = new MySQLFunctions();

            Logger.Log(this, "Vytvorena MySql Instance",LogLevel.DEBUG);
            // The ?? fallback keeps _markets non-null when the file is missing or unreadable,
            // since later code calls Count and Where on it.
            _markets = loadMarkets("markety.dat") ?? new List<MarketData>();
            Logger.Log(this, "Inicializovana trida Kurzy", LogLevel.DEBUG); 
        }

        /// <summary>
        /// A new Thread is made for each start because a finished Thread cannot be started again;
        /// IsBackground lets the process exit without waiting for the endless updater loop.
        /// </summary>
        public void runUpdateThread()
        {
            if (_updatingThread != null && _updatingThread.IsAlive)
            {
                Logger.Log(this, "Vlakno uz bezi!", LogLevel.WARNING);
                return;
            }
            Logger.Log(this, "Kurzy: Spoustim nacitani kurzu.", LogLevel.INFO);
            _updatingThread = new Thread(updater);
            _updatingThread.IsBackground = true;
            _updatingThread.Start();

        }

        /// <summary>
        /// Abort raises ThreadAbortException inside updater at whatever step it is executing.
        /// </summary>
        public void stopUpdateThread()
        {
            if (_updatingThread == null || !_updatingThread.IsAlive)
            {
                Logger.Log(this, "Vlakno nebezi!", LogLevel.ERROR);
                return;
            }
            Logger.Log(this, "Zastavuji nacitani kurzu.", LogLevel.INFO);
            _updatingThread.Abort();
        }

        /// <summary>
        /// Classifies by a case-insensitive substring of MenuPath, checking soccer before ice
        /// hockey, so a path containing both is stored as Soccer. Everything else becomes Unknown.
        /// </summary>
        private void addEvent(MarketData market)
        {
            long idZapas = 0;
            // pokud je to soccer
            if (market.MenuPath.ToLower().Contains("soccer"))
            {
                // The event name is the last backslash segment: "\Soccer\League\Team A v Team B"
                // gives "Team A v Team B". getOrAddZapas returns the row id that addTrh links the
                // market to. Both calls need the connection that updater opened beforehand.
                idZapas = _connection.getOrAddZapas(market.MenuPath.Split('\\').LastOrDefault(), market.EventDate, TypZapasuEnum.Soccer);
                _connection.addTrh(idZapas, market.MarketID, market.MarketName);
                return;
            }

            // pokud je to iceHockey
            if (market.MenuPath.ToLower().Contains("ice hockey"))
            {
                idZapas = _connection.getOrAddZapas(market.MenuPath.Split('\\').LastOrDefault(), market.EventDate, TypZapasuEnum.Hockey);
                _connection.addTrh(idZapas, market.MarketID, market.MarketName);
                return;
            }
            
            idZapas = _connection.getOrAddZapas(market.MenuPath.Split('\\').LastOrDefault(), market.EventDate, TypZapasuEnum.Unknown);
            _connection.addTrh(idZapas, market.MarketID, market.MarketName);
        }

        /// <summary>
        /// When fetching results fails it returns before opening the connection. Otherwise it
        /// writes every result inside one open connection. Exceptions from the database calls are
        /// not caught here and propagate to updater.
        /// </summary>
        private void updaterWinZapasy()
        {
            Logger.Log("Ukladam vysledky z RSS",LogLevel.INFO);
            IDictionary<int, string> results;
            // nacteme vysledky
            try
            {
                results = _bAPI.GetLastResults();
            }
            catch (Exception e)
            {
                Logger.Log("updaterWinZapasy: Chyba pri nacitani vysledku! - " + e.Message, LogLevel.ERROR);
                Logger.Log("updaterWinZapasy: Chyba pri nacitani vysledku - " + e.ToString(), LogLevel.DEBUG);
                return;
            }
            _connection.OpenConnection();
            // updatujeme jednoltive vysledky
            foreach (KeyValuePair<int,string> row in results)
            {
                _connection.updateWinSelection(row.Key,row.Value);
            }
            _connection.CloseConnection();
        }

        // vypise veskery obsah do souboru .cvs
        public void DumpCacheToCSV(string filename)
        {
            // Writes two header lines, a column line and one row per cached market. The count is
            // the number of snapshots in the current window, not distinct runners. Errors are only
            // printed to the console.
            try
            {
                System.IO.StreamWriter sw = System.IO.File.CreateText(filename);
                sw.Write("Dump cache: ");
                sw.WriteLine(DateTime.Now.ToString());
                sw.Write("Pocet dat v cachi: ");
                sw.WriteLine(cache.Count.ToString());
                sw.WriteLine("Market ID,Pocet Runneru");

                foreach (KeyValuePair<long, cacheEntry> entry in cache)
                {
                    sw.Write(entry.Key.ToString());
                    sw.Write(',');
                    sw.Write(entry.Value.runners.Count.ToString());
                    sw.WriteLine();
                }

                sw.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Chyba pri DUMPu Cache: " + e.Message);
            }
        }
        
        /// <summary>
        /// Same layout as DumpCacheToCSV, but one row per entry in _markets, with the fields
        /// written as they are between commas.
        /// </summary>
        public void DumpAllLoadedMarketsToCSV(string filename)
        {

            try
            {
                System.IO.StreamWriter sw = System.IO.File.CreateText(filename);
                sw.Write("Dump datum: ");
                sw.WriteLine(DateTime.Now.ToString());
                sw.Write("Pocet marketu: ");
                sw.WriteLine(_markets.Count.ToString());
                sw.WriteLine("Market ID,Market Name,Market Status,Menu Path,Number of Runners,Total Amount Matched,Number of Winners,Ever Date");

                foreach (MarketData market in _markets)
                {
                    sw.Write(market.MarketID.ToString());
                    sw.Write(',');
                    sw.Write(market.MarketName);
                    sw.Write(',');
                    sw.Write(market.MarketStatus);
                    sw.Write(',');
                    sw.Write(market.MenuPath);
                    sw.Write(',');
                    sw.Write(market.NumberOfRunners.ToString());
                    sw.Write(',');
                    sw.Write(market.TotalAmountMatched.ToString());
                    sw.Write(',');
                    sw.Write(market.NumberOfWinners.ToString());
                    sw.Write(',');
                    sw.Write(market.EventDate.ToString());
                    

                    sw.WriteLine();
                }

                sw.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Chyba pri DUMPu do CVS: " + e.Message);
            }
           
        }

        /// <summary>
        /// Matches eventName as a case-sensitive substring of MenuPath (unlike addEvent, which
        /// lowercases). ToList takes a copy before printing name, start time, ID and market name.
        /// </summary>
        public void GetMarketInfoByEventName(string eventName)
        {
            if (String.IsNullOrEmpty(eventName))
            {
                Console.WriteLine("Chybne zadani!");
                return;
            }

            try
            {
                Console.WriteLine("Nalezene markety: ");
                foreach (var market in _markets.Where(x => x.MenuPath.Contains(eventName)).ToList())
                {
                    Console.Write(market.MenuPath.Split('\\').LastOrDefault());
                    Console.Write(" (");
                    Console.Write(market.EventDate);
                    Console.Write(" )");
                    Console.Write(" - ");
                    Console.Write(market.MarketID.ToString());
                    Console.Write(" (");
                    Console.Write(market.MarketName);
                    Console.WriteLine(" )");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Chyba v GetMarketInfoByName: " + e.Message);
            }
            
        }

        private void updater()
        {
            // A fresh cache at thread start means windows never carry over from an earlier run of
            // the thread.
            cache = new Dictionary<long, cacheEntry>();
            // Both timestamps start one full interval in the past, so the first pass does both
            // jobs: with _updateMarketsAfter 10 the difference is exactly 10 minutes, which meets
            // the >= test.
            DateTime marketsLastUpdated = DateTime.Now.AddMinutes(-1 * _updateMarketsAfter);
            DateTime winnerLastUpdated = DateTime.Now.AddMinutes(-1*_updateWinAfterMin);
            Logger.Log("Nacteno zapasu: " + _markets.Count,LogLevel.INFO);

            while (true)  // cyklicka cast, volana kazdych 30 sec
            {
                // The start of this pass, used at the end to pad the loop out to 30 seconds.
                DateTime timeToSleepFrom = DateTime.Now;

                // pro zisk vysledku z RSS feedu
                if ((DateTime.Now - winnerLastUpdated).TotalMinutes >= _updateWinAfterMin)
                {
                    updaterWinZapasy();
                    // Set even when updaterWinZapasy returned early after a failed fetch, so the
                    // next attempt waits a full interval.
                    winnerLastUpdated = DateTime.Now;
                }

                // najdeme si nove markety...
                if ((DateTime.Now - marketsLastUpdated).TotalMinutes >= _updateMarketsAfter)
                {
                    // One connection covers the whole merge, used by addEvent and addSelection and
                    // closed after the catch.
                    _connection.OpenConnection();
                    try
                    {
                        // A missing or unreadable file makes loadMarkets return null, and GroupBy
                        // on null throws. The catch below then logs it and skips the merge for
                        // this interval. Duplicate MarketIDs in the file keep their first entry.
                        List<MarketData> marketyNew = loadMarkets("markety-new.dat").GroupBy(m => m.MarketID).Select(g => g.First()).ToList();
                        // musime se prochazet cylkus pres vsechny "nove a stare" markety
                        foreach (var market in marketyNew)
                        {
                            // Only IDs not yet in _markets are processed; already known markets
                            // are never updated from the file.
                            if (_markets.Where(x => x.MarketID == market.MarketID).Count() == 0)
                            {
                                DateTime marketTime = market.EventDate;
                                // Example: an event at 12:00 UTC with the 100-minute limit is
                                // still added at 13:39 UTC but skipped at 13:41 UTC.
                                if ( marketTime.AddMinutes(_deleteOldMatchesMin)  < DateTime.UtcNow)
                                {
                                    Logger.Log("UPDATE: Nepridavam market, bo je proslej jak mliko ve vesnickem buffetu! (" + market.EventDate + ")", LogLevel.ERROR);
                                    continue;
                                }
                                Logger.Log("UPDATE: Pridavam novy market: " + market.MarketID + " (" + market.EventDate.ToString() + ")", LogLevel.DEBUG);
                                // The market joins _markets before its database rows exist. If
                                // addEvent throws, the outer catch ends the merge for the
                                // remaining new markets, while this one stays listed.
                                _markets.Add(market);
                                
                                addEvent(market);

                                try
                                {
                                    // Selections are registered from the current price list; a
                                    // failure here is only logged and does not undo the market
                                    // just added.
                                    foreach (var selection in _bAPI.GetMarketPrices(market.MarketID))
                                    {
                                        _connection.addSelection(market.MarketID, selection.SelectionName);
                                    }
                                }
                                catch
                                {
                                    Logger.Log("Chyba pri zakladani Selection, preskakuji, treba se prida priste", LogLevel.WARNING);
                                }
                                
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log("UPDATE: Chyba pri nacitani novych kurzu! - " + e.Message,LogLevel.ERROR);
                        Logger.Log("BACKTRACE: " + e.ToString(), LogLevel.DEBUG);
                    }
                    _connection.CloseConnection();
      
                    // Stale markets are collected first and removed afterwards, because removing
                    // from _markets inside its own foreach would throw InvalidOperationException.
                    List<MarketData> zastaraleMarkety = new List<MarketData>();
                    foreach (MarketData market in _markets)
                    {
                        DateTime marketTime = market.EventDate;
                        // Uses <= where the add check uses <, so a market exactly at the limit is
                        // removed.
                        if ( marketTime.AddMinutes(_deleteOldMatchesMin) <= DateTime.UtcNow)
                        {
                            Logger.Log("UPDATE: Pridavam ke smazani zastaraly market: " + market.MarketID + " (" + market.EventDate.ToString() + ")", LogLevel.DEBUG);
                            zastaraleMarkety.Add(market);
                        }
                    }

                    foreach (var market in zastaraleMarkety)
                    {
                        Logger.Log(string.Format("UPDATE: Mazu zastaraly market: {0} ({1})",market.MarketID,market.EventDate), LogLevel.INFO);
                        // Dropping the cache entry as well discards any unfinished window for that
                        // market without writing it.
                        _markets.Remove(_markets.Where(x => x.MarketID == market.MarketID).FirstOrDefault());
                        if (cache.ContainsKey(market.MarketID))
                        {
                            cache.Remove(market.MarketID);
                        }
                        
                    }
                    Logger.Log("Nacteno zapasu: " + _markets.Count, LogLevel.INFO);
                    // Set after the pass regardless of success, so a failed merge is retried only
                    // after the next full interval.
                    marketsLastUpdated = DateTime.Now;

                }

                _marketsLock = true;
                int marketID = 0;
                
                // One connection serves the entire price pass and is closed after the loop.
                _connection.OpenConnection();
                foreach (var market in _markets)
                {
                    marketID = market.MarketID;
                    // Only markets whose start time has passed are sampled; future events are
                    // skipped on every pass until they begin.
                    if (market.EventDate > DateTime.UtcNow)
                    {
                        Logger.Log(string.Format("Skipping market (not started yet): {0} ({1})", marketID, market.EventDate.ToString()), LogLevel.DEBUG);
                        continue;
                    }

                    // A new window starts now, with openVolume at the -1 sentinel until the
                    // matched amount is fetched.
                    if (!cache.ContainsKey(marketID))
                    {
                        cacheEntry newCacheEntry = new cacheEntry();
                        newCacheEntry.runners = new List<Runner>();

                        newCacheEntry.openDate = DateTime.Now;
                        newCacheEntry.openVolume = -1;
                        cache.Add(marketID, newCacheEntry);
                    }

                    // The sentinel makes each pass retry the fetch until it succeeds; a failure
                    // leaves -1 in place.
                    if (cache[marketID].openVolume == -1)
                    {
                        try
                        {
                            cache[marketID].openVolume = _bAPI.GetTotalAmountMatched(marketID);
                        }
                        catch (Exception e)
                        {
                            cache[marketID].openVolume = -1;
                            Logger.Log(LogLevel.ERROR, "Chyba nacitani openVolume pro market {0}", new string[] { marketID.ToString() });
                            Logger.Log(LogLevel.DEBUG, "Chyba nacitani openVolume pro market {0} - {1}", new string[] { marketID.ToString(), e.Message });
                        }
                    }

                    IList<Runner> runnersList;
                    try
                    {
                        // Each successful pass appends one Runner snapshot per selection to the
                        // window. With 30-second passes and a 3-minute window that is about six or
                        // seven snapshots per selection.
                        runnersList = _bAPI.GetMarketPrices(marketID);
                        Logger.Log(string.Format("Kontroluji kurzy pro {0} - {1} Start: {2} ({3})",
                            market.MenuPath.Split('\\').LastOrDefault(),marketID,market.EventDate.ToString(),runnersList.Count.ToString()), LogLevel.INFO);

                        foreach (var r in runnersList)
                        {
                            if (cache.ContainsKey(marketID))
                            {
                                cache[marketID].runners.Add(r);
                                // The log shows the lowest lay price and the highest back price as
                                // the best offers; the null-conditional gives an empty value when
                                // a price list is empty.
                                Logger.Log("Nacteny kurzy pro market: " + marketID + " a Selection: " + r.SelectionName + " - Lay: " + r.LayPrices.OrderBy(x => x.Price).FirstOrDefault()?.Price + "(" + r.LayPrices.OrderBy(x => x.Price).FirstOrDefault()?.AmountAvaible + ") Back: " + r.BackPrices.OrderByDescending(x => x.Price).FirstOrDefault()?.Price + "(" + r.BackPrices.OrderByDescending(x => x.Price).FirstOrDefault()?.AmountAvaible + ")", LogLevel.INFO);
                            }
                            else
                            {

                                Logger.Log(LogLevel.ERROR, "Market {0} neni v cachi!", new string[] { marketID.ToString() });
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log("Chyba pri nacitani kurzu!", LogLevel.ERROR);
                        Logger.Log("Chyba pri nacitani kurzu - " + e.Message, LogLevel.DEBUG);
                        // A failed price fetch skips storage for this market on this pass; the
                        // window keeps its snapshots and its openDate.
                        continue;
                    }
                    

                    // ulozeni do databaze
                    if ((DateTime.Now - cache[marketID].openDate).TotalMinutes >= _storeAfterMin)
                    {
                        Logger.Log("Zahajuji upload dat do databaze... "+ marketID,LogLevel.INFO);
                        // nejdrive seskupime runnery (z trvajcicho episod) podle selectionu
                        Dictionary<string, List<Runner>> selKurzy = cache[marketID].runners.GroupBy(r => r.SelectionName).Select(g => new { Key = g.Key, Value = g.ToList() }).ToDictionary(x => x.Key, x => x.Value);

                        // pro kazdy selection v "selKurzy" provedeme agregaci a ulozeni do DB
                        foreach (var sel in selKurzy.Keys)
                        {
                            double closeVolume;
                            try
                            {
                                // The matched amount is fetched again for each selection; if it
                                // fails, only that selection's Lay and Back rows are skipped.
                                closeVolume = _bAPI.GetTotalAmountMatched(marketID);
                            }
                            catch (Exception e)
                            {
                                Logger.Log("Chyba nacitani closeVolume pro: " + sel + " v marketu: " + marketID, LogLevel.ERROR);
                                Logger.Log("  " + e.Message, LogLevel.DEBUG);
                                continue;
                            }
                            // Lay
                            try
                            {
                                // Each snapshot's best lay is its lowest positive price. max and
                                // min range over those best prices, open uses the first snapshot
                                // and close the last. Best lays 2.10, 2.04, 2.20 give open 2.10,
                                // close 2.20, min 2.04, max 2.20. A snapshot without a positive
                                // lay price makes Min throw, so no Lay row is written.
                                double maxLay = selKurzy[sel].Max(x => x.LayPrices.Where(z => z.Price > 0).Min(y => y.Price));
                                double minLay = selKurzy[sel].Min(x => x.LayPrices.Where(z => z.Price > 0).Min(y => y.Price));
                                double openLay = selKurzy[sel].First().LayPrices.Where(x => x.Price > 0).Min(x => x.Price);
                                double closeLay = selKurzy[sel].Last().LayPrices.Where(x => x.Price > 0).Min(x => x.Price);
                                Console.WriteLine("Max / Min / open / close Lay: " + maxLay + " - " + minLay + " - " + openLay + " - " + closeLay);
                                // The volume stored is closeVolume minus the openVolume at the
                                // window's start, i.e. the amount matched during this window.
                                _connection.addKurz(marketID, druhSazkyEnum.Lay, sel, cache[marketID].openDate, openLay, closeLay, minLay, maxLay, (closeVolume - cache[marketID].openVolume), _storeAfterMin);
                            }
                            catch (Exception e)
                            {
                                Logger.Log("Chyba v ukladani Lay obchodu pro: " + sel + " v marketu: " + marketID,LogLevel.ERROR);
                                Logger.Log("  " + e.Message, LogLevel.DEBUG);
                            }
                            

                            // Back
                            
                            try
                            {
                                // Back mirrors Lay but takes each snapshot's highest positive
                                // price as its best. Best backs 1.95, 2.00, 1.90 give open 1.95,
                                // close 1.90, min 1.90, max 2.00.
                                double maxBack = selKurzy[sel].Max(x => x.BackPrices.Where(z => z.Price > 0).Max(y => y.Price));
                                double minBack = selKurzy[sel].Min(x => x.BackPrices.Where(z => z.Price > 0).Max(y => y.Price));
                                double openBack = selKurzy[sel].First().BackPrices.Where(z => z.Price > 0).Max(y => y.Price);
                                double closeBack = selKurzy[sel].Last().BackPrices.Where(z => z.Price > 0).Max(y => y.Price);
                                Console.WriteLine("Max / Min / open / close Back: " + maxBack + " - " + minBack + " - " + openBack + " - " + closeBack);
                                _connection.addKurz(marketID, druhSazkyEnum.Back, sel, cache[marketID].openDate, openBack, closeBack, minBack, maxBack, (closeVolume - cache[marketID].openVolume), _storeAfterMin);
                            }
                            catch (Exception e)
                            {
                                Logger.Log("Chyba v ukladani Back obchodu pro: " + sel + " v marketu: " + marketID, LogLevel.ERROR);
                                Logger.Log("  " + e.Message, LogLevel.DEBUG);
                            }
                            
                        }
                        // nastavime openDate na aktualni datum
                        cache[marketID].openDate = DateTime.Now;
                        // nastavime openVolume na aktualni hodnotu
                        try
                        {
                            // The new window's opening volume; on failure it returns to -1 and the
                            // retry at the top of the next pass picks it up.
                            cache[marketID].openVolume = _bAPI.GetTotalAmountMatched(marketID);
                        }
                        catch (Exception e)
                        {
                            cache[marketID].openVolume = -1;
                            Logger.Log("Chyba nacitani openVolume pro market " + marketID + " - " + e.Message, LogLevel.ERROR);
                        }
                        // promazeme cache odpovidajici market ID
                        cache[marketID].runners.Clear();

                    }

                }
                // Marks the end of the price pass, before the shared connection is closed.
                _marketsLock = false;
                _connection.CloseConnection();
               

                // The logged wait can be negative after a pass longer than 30 seconds. In that
                // case no sleep happens and the next pass starts at once.
                Logger.Log(string.Format("Cekam {0} sec",30 - (DateTime.Now - timeToSleepFrom).TotalSeconds), LogLevel.INFO);
                if ((DateTime.Now - timeToSleepFrom).TotalSeconds < 30)
                {
                    // Convert.ToInt32 rounds to the nearest whole second: a 12.4-second pass
                    // leaves 17.6, which becomes 18 and a sleep of 18000 ms.
                    Thread.Sleep(Convert.ToInt32(30 - (DateTime.Now - timeToSleepFrom).TotalSeconds) * 1000);
                }

            }
 
        }
    }
}
