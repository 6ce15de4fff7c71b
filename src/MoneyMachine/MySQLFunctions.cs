/*
 * Wraps one MySqlConnection, built from the TradingDbNET connection string, and offers raw SQL
 * calls plus typed inserts and updates for the match, market, selection, price and trade tables. A
 * caller must call OpenConnection first, because each query method except updateObchod checks that
 * the connection is open and otherwise returns false, -1 or null. When dryRun is set, each public
 * method returns a fixed value without touching the database. Most methods log database errors
 * through Logger and report them as false or -1 instead of throwing. The insert methods for
 * markets, selections and trades first run a SELECT to reject duplicates, then a separate INSERT.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Configuration;
using System.Net.Configuration;
using System.Collections.Generic;

using MySql.Data.MySqlClient;

using System.Text;

namespace MoneyMachine
{
    public class MySQLFunctions
    {

        /// <summary>
        /// The single connection reused by every method; it is assigned only in the constructor.
        /// </summary>
        private MySqlConnection _connection;
        /// <summary>
        /// When true, every public method returns at once with a fixed value and sends nothing to
        /// the database. The constructor still reads the connection string, so the config entry
        /// must exist even in a dry run.
        /// </summary>
        public bool dryRun { get; set; }

        public MySQLFunctions()
        {

            _connection = new MySqlConnection();
            // A missing TradingDbNET entry makes the indexer return null, and reading
            // ConnectionString then throws NullReferenceException.
            _connection.ConnectionString = ConfigurationManager.ConnectionStrings["TradingDbNET"].ConnectionString;

        }


      /// <summary>
      /// Calling this on an already open connection returns true without reopening it. Exceptions
      /// from Open are not caught here and reach the caller.
      /// </summary>
      public bool OpenConnection()
        {
            if (this.dryRun) return true;

            if (_connection == null) { Logger.Log("OPEN Connection: Connection is null!", LogLevel.INFO); return false; }
            if (_connection.State == ConnectionState.Open) { return true; }

            _connection.Open();
            return _connection.State == ConnectionState.Open;

            
        }


        /// <summary>
        /// Errors from Close are logged at DEBUG and reported as false rather than thrown.
        /// </summary>
        public bool CloseConnection()
        {

            if (this.dryRun) return true;

            if (_connection == null) { Logger.Log("OPEN Connection: Connection is null!", LogLevel.INFO); return false; }
            try
            {
                _connection.Close();

            }
            catch (Exception e)
            {
                Logger.Log("CLOSE Connection: " + e.ToString(), LogLevel.DEBUG);
                return false;
            }

            return true;
        }


        /// <summary>
        /// provede nonquery
        /// </summary>
        /// <param name="command">SQL prikaz</param>
        /// <returns>-1 pro chybu</returns>
        public int executeRawSQLNonQuery(string command)
        {
            // A dry run reports 0 affected rows, which callers can tell apart from the -1 error
            // value.
            if (this.dryRun) return 0;

            // The connection is not opened here; without an earlier OpenConnection the method
            // returns -1.
            if (_connection.State != System.Data.ConnectionState.Open)
            {
                Logger.Log("OPEN Connection: Connection is null!", LogLevel.DEBUG);
                return -1;
            }
            else
            {

                try
                {
                    // The text runs exactly as given, with no parameters, so any values must
                    // already be part of command.
                    MySqlCommand cmd = new MySqlCommand(command, this._connection);
                    return cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    Logger.Log("Execute Raw NonQuery: " + e.ToString(), LogLevel.DEBUG);
                    return -1;
                }

            }

        }



        /// <summary>
        /// Returns a DataSet with one table per result set of the command, or null on a dry run or
        /// a closed connection. It has no try/catch, so SQL and connection errors propagate to the
        /// caller.
        /// </summary>
        public DataSet executeRawSQLCommand(string command)
        {
            if (this.dryRun) return null;


            DataSet dataSet = new DataSet();
            if (_connection.State != System.Data.ConnectionState.Open)
            {
                Logger.Log("OPEN Connection: Connection is null!", LogLevel.DEBUG);
                return null;
            }
            else
            {
                MySqlCommand cmd = this._connection.CreateCommand();
                cmd.CommandText = command;

                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                da.Fill(dataSet);

                return dataSet;
            }
        }





        /// <summary>
        /// Inserts one open, close, low, high and volume row for a selection into a table for the
        /// month of openDate. It returns true only when exactly one row was inserted.
        /// </summary>
        public bool addKurz(long marketID, druhSazkyEnum druhSazky, string selectionID, DateTime openDate, double openPrice, double closePrice, double lowPrice, double highPrice, double volume, int duration)
        {
            if (this.dryRun) return true;

            if (_connection.State != System.Data.ConnectionState.Open)
            {
                Logger.Log("addKurz: Connection is not open!", LogLevel.DEBUG);
                return false;
            }


            try
            {
                // The month is zero-padded, so month 3 gives "03" and the table name becomes
                // kurzy_ followed by the year and 03. That monthly table must already exist;
                // otherwise the insert throws and the method returns false.
                string month = openDate.Month.ToString().PadLeft(2, '0');
                string year = openDate.Year.ToString();

                MySqlCommand cmd = new MySqlCommand("INSERT INTO `kurzy_" + year + month + "` (marketID, selectionID, typ, dateOpen, openPrice, closePrice, lowPrice, highPrice, volume, minutes) VALUES (@marketID, @selectionID, @typ, @dateOpen, @openPrice, @closePrice, @lowPrice, @highPrice, @volume, @duration)", this._connection);
                cmd.Parameters.AddWithValue("marketID", marketID);
                cmd.Parameters.AddWithValue("@selectionID", selectionID);
                cmd.Parameters.AddWithValue("typ", druhSazky);
                cmd.Parameters.AddWithValue("dateOpen", openDate);
                cmd.Parameters.AddWithValue("openPrice", openPrice);
                cmd.Parameters.AddWithValue("closePrice", closePrice);
                cmd.Parameters.AddWithValue("lowPrice", lowPrice);
                cmd.Parameters.AddWithValue("highPrice", highPrice);
                cmd.Parameters.AddWithValue("volume", volume);
                cmd.Parameters.AddWithValue("duration", duration);

                // Logs the SQL text with its placeholders, not the bound values.
                Logger.Log("addKurz: Execution query: " + cmd.CommandText, LogLevel.DEBUG);

                return cmd.ExecuteNonQuery() == 1;

            }
            catch (Exception e)
            {
                Logger.Log(e.ToString(), LogLevel.DEBUG);
                return false;
            }

        }



        /// <summary>
        /// Adds a market row for a match unless the same match id, market id and name already
        /// exist; a duplicate is logged as an error and gives false.
        /// </summary>
        public bool addTrh(long idZapasu, long marketID, string nazev)
        {
            if (this.dryRun) return true;

            if (_connection.State != System.Data.ConnectionState.Open)
            {
                Logger.Log("addTrh: Connection is not open!", LogLevel.DEBUG);
                return false;
            }

           

            try
            {
                MySqlCommand cmd = new MySqlCommand("SELECT id FROM `trhy` WHERE idzapasu=@iz AND marketid=@mi AND nazev=@nazev", this._connection);
                cmd.Parameters.AddWithValue("@nazev", nazev);
                cmd.Parameters.AddWithValue("@mi", marketID);
                cmd.Parameters.AddWithValue("@iz", idZapasu);

                MySqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    // The reader must be closed before the INSERT runs, because a MySqlConnection
                    // allows only one open data reader at a time.
                    reader.Close();
                    cmd.Dispose();
                    Logger.Log("addTrh: Duplicitni zaznam!", LogLevel.ERROR);
                    Logger.Log("addTrh: marketId: " + marketID + " Selection: " + nazev, LogLevel.DEBUG);
                    return false;
                }
                reader.Close();
                cmd.Dispose();



                cmd = new MySqlCommand("INSERT INTO `trhy` (idZapasu, marketID, nazev) VALUES (@idZapasu, @marketID, @nazev)", this._connection);
                cmd.Parameters.AddWithValue("@idZapasu", idZapasu);
                cmd.Parameters.AddWithValue("@marketID", marketID);
                cmd.Parameters.AddWithValue("@nazev", nazev);

                Logger.Log("addTrh: Execution query: " + cmd.CommandText, LogLevel.DEBUG);

                    // True only when the insert affected exactly one row.
                    return cmd.ExecuteNonQuery() == 1;


            }
            catch (Exception e)
            {
                Logger.Log(e.ToString(), LogLevel.DEBUG);
                return false;
            }
        }


        /// <summary>
        /// Zapas se podle jmena a casu. Pokud zapas neexistuje, vytvori jej.
        /// </summary>
        /// <param name="nazev">Nazev zapasu. V pripade tenisu tak, ze nejdriv je uvedeno jmeno domaciho - protihrac.</param>
        /// <param name="zacatek">Kdy se ma zapas hrat / hraje. V pripade zapasu, ktere nemaji vyhlaseny cas konani tak se pouziva cas vkladani zapasu do trhu.</param>
        /// <param name="typZapasu"></param>
        /// <returns>ID zapasu</returns>
        public Int64 getOrAddZapas(string nazev, DateTime zacatek, TypZapasuEnum typZapasu)
        {

            // -1 means no id. A dry run, a closed connection and any database error all return it,
            // so callers cannot tell these cases apart.
            if (this.dryRun) return -1;

            if (_connection.State != System.Data.ConnectionState.Open)
            {
                Logger.Log("getOrAddZapas: Connection is not open!", LogLevel.ERROR);
                return -1;
            }

            long id = -1;
            try
            {
                // A match is found only when both the name and the start time are equal; the same
                // name with another start time creates a new row.
                MySqlCommand cmd = new MySqlCommand("SELECT id FROM `zapasy` WHERE name=@n AND dateStart=@s", this._connection);
                cmd.Parameters.AddWithValue("@n", nazev);
                cmd.Parameters.AddWithValue("@s", zacatek);

                MySqlDataReader reader = cmd.ExecuteReader();
                // If several rows match, the id of the first row read is returned.
                if (reader.HasRows) { Logger.Log("addZapas: Already exist, returning ID", LogLevel.DEBUG); reader.Read(); id = reader.GetInt64("id"); reader.Close(); cmd.Dispose(); return id; }
                reader.Close();
                cmd.Dispose();



                cmd = new MySqlCommand("INSERT INTO `zapasy` (name, dateStart, typTrhu) VALUES (@nazev, @datum, @typ)", this._connection);
                cmd.Parameters.AddWithValue("@nazev", nazev);
                cmd.Parameters.AddWithValue("@datum", zacatek);
                cmd.Parameters.AddWithValue("@typ", typZapasu);

                Logger.Log("addZapas: Execution query: " + cmd.CommandText, LogLevel.DEBUG);
                cmd.ExecuteNonQuery();
                // LastInsertedId is the auto-increment id that this INSERT produced on this
                // connection.
                id = cmd.LastInsertedId;
                cmd.Dispose();
                return id;
            }
            catch (Exception e)
            {
                Logger.Log(e.ToString(), LogLevel.DEBUG);
                return -1;
            }
        }

        /// <summary>
        /// Podle id trhu a nazvu selection - selection se prida, pokud neexistuje
        /// </summary>
        /// <param name="marketId"></param>
        /// <param name="nazev"></param>
        /// <returns></returns>
        public bool addSelection(long marketId, string nazev)
        {

            if (this.dryRun) return true;

            if (_connection.State != System.Data.ConnectionState.Open)
            {
                Logger.Log("addSelection: Connection is not open!", LogLevel.ERROR);
                return false;
            }

            try
            {
                // A duplicate market id and name pair is logged as an error and returns false; new
                // selections start with isWin set to false.
                MySqlCommand cmd = new MySqlCommand("SELECT * FROM `selections` WHERE marketID=@m AND nazev=@n", this._connection);
                cmd.Parameters.AddWithValue("@n", nazev);
                cmd.Parameters.AddWithValue("@m", marketId);

                MySqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows) { reader.Close(); Logger.Log("addSelection: Duplicitni zaznam - marketId: " + marketId + " Selection:" + nazev, LogLevel.ERROR); return false; }
                reader.Close();
                cmd.Dispose();



                cmd = new MySqlCommand("INSERT INTO `selections` (marketId, nazev, isWin) VALUES (@m, @n, false)", this._connection);
                cmd.Parameters.AddWithValue("@n", nazev);
                cmd.Parameters.AddWithValue("@m", marketId);

                Logger.Log("addSelection: Execution query: " + cmd.CommandText, LogLevel.DEBUG);
                return cmd.ExecuteNonQuery() == 1;


            }
            catch (Exception e)
            {
                Logger.Log(e.ToString(), LogLevel.DEBUG);
                return false;
            }


        }




        /// <summary>
        /// Marks a selection as the winner. If no row exists for that market and name, it creates
        /// one with isWin already true, so the call succeeds in both cases unless the database
        /// fails.
        /// </summary>
        public bool updateWinSelection(long marketId, string nazev)
        {
            if (this.dryRun) return true;

            if (_connection.State != System.Data.ConnectionState.Open)
            {
                Logger.Log("updateWinSelection: Connection is not open!", LogLevel.ERROR);
                return false;
            }

            try
            {
                MySqlCommand cmd = new MySqlCommand("SELECT * FROM `selections` WHERE marketID=@m AND nazev=@n", this._connection);
                cmd.Parameters.AddWithValue("@n", nazev);
                cmd.Parameters.AddWithValue("@m", marketId);

                MySqlDataReader reader = cmd.ExecuteReader();

                // Both branches bind the same three parameters; only the statement text differs.
                if (reader.HasRows)
                {
                    Logger.Log("addSelection: updatuji selection: ", LogLevel.DEBUG);
                    cmd = new MySqlCommand("UPDATE `selections` SET isWin=@b WHERE marketID=@m AND nazev=@n", this._connection);
                    cmd.Parameters.AddWithValue("@n", nazev);
                    cmd.Parameters.AddWithValue("@m", marketId);
                    cmd.Parameters.AddWithValue("@b", true);
                }
                else
                {
                    Logger.Log("addSelection: Selection pro dane marketId neexistuje, vytvarim nove: " + marketId.ToString(), LogLevel.WARNING);
                    cmd = new MySqlCommand("INSERT INTO `selections` (marketId, nazev, isWin) VALUES (@m, @n, @b)", this._connection);
                    cmd.Parameters.AddWithValue("@n", nazev);
                    cmd.Parameters.AddWithValue("@m", marketId);
                    cmd.Parameters.AddWithValue("@b", true);
                }
                // The reader is closed before the write executes, because the connection cannot
                // run another command while a reader is open.
                reader.Close();
                cmd.Dispose();

                Logger.Log("addSelection: Execution query: " + cmd.CommandText, LogLevel.DEBUG);
                return cmd.ExecuteNonQuery() == 1;

            }
            catch (Exception e)
            {
                Logger.Log(e.ToString(), LogLevel.DEBUG);
                return false;
            }
        }

        /// <summary>
        /// Records a trade when it is entered. Volume and closing odds are passed as -1, the
        /// closing date as default(DateTime), userParametr as empty and isWin as false, and these
        /// are stored as given. updateObchod treats exactly these values as "leave unchanged", so
        /// the closing fields can be filled in later.
        /// </summary>
        public bool addObchod(long marketID, string strategie, string nazevZapasu, long likviditaStart, double kurzStart, DateTime datumSazky, double kurzSazky, druhSazkyEnum druhSazky, bool testMode)
        {
            return addObchod(marketID, strategie, nazevZapasu, likviditaStart, kurzStart, datumSazky, kurzSazky, -1, default(DateTime), -1, druhSazky, string.Empty, testMode, false) ;
        }

        /// <summary>
        /// Pridani obchodu do DB
        /// </summary>
        /// <param name="marketID"></param>
        /// <param name="nazevZapasu"></param>
        /// <param name="likviditaStart"></param>
        /// <param name="kurzStart"></param>
        /// <param name="datumSazky"></param>
        /// <param name="kurzSazky"></param>
        /// <param name="datumKonec"></param>
        /// <param name="kurzKonec"></param>
        /// <param name="druhSazky"></param>
        /// <returns></returns>
        public bool addObchod(long marketID, string strategie, string nazevZapasu, long likviditaStart, double kurzStart, DateTime datumSazky, double kurzSazky, double volume, DateTime datumKonec, double kurzKonec, druhSazkyEnum druhSazky, string userParametr, bool testMode, bool isWin)
        {

            if (this.dryRun) return true;

            if (_connection.State != System.Data.ConnectionState.Open)
            {
                Logger.Log("addObchod: Connection is not open!", LogLevel.ERROR);
                return false;
            }


            try
            {
                // A trade is keyed by market id plus strategy id, and a second trade for the same
                // pair is rejected as a duplicate with false.
                MySqlCommand cmd = new MySqlCommand("SELECT * FROM `obchody` WHERE marketId=@mid AND strategyId=@sid", this._connection);
                cmd.Parameters.AddWithValue("@mid", marketID);
                cmd.Parameters.AddWithValue("@sid", strategie);

                MySqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows) { reader.Close(); Logger.Log("addObchod: Duplicitni zaznam!", LogLevel.ERROR); Logger.Log("addObchod: marketID: "+marketID + " strategie:" + strategie, LogLevel.DEBUG); return false; }
                reader.Close();
                cmd.Dispose();



                // Every column is written, including the placeholder values passed by the short
                // overload.
                cmd = new MySqlCommand("INSERT INTO `obchody` (marketID, strategyId, matchName, likvidita_start, kurzStart, datumSazky, kurzSazky, volume, kurzKonec, datumKonec, druhSazky, userParametr, testMode, isWin) VALUES (@marketID, @strategyId, @matchName, @likvStart, @kurzStart, @datumSazky, @kurzSazky, @volume, @kurzKonec, @datumKonec, @druhSazky, @userParametr, @testMode, @isWin)", this._connection);
                cmd.Parameters.AddWithValue("@marketID", marketID);
                cmd.Parameters.AddWithValue("@strategyId", strategie);
                cmd.Parameters.AddWithValue("@matchName", nazevZapasu);
                cmd.Parameters.AddWithValue("@likvStart", likviditaStart);
                cmd.Parameters.AddWithValue("@kurzStart", kurzStart);
                cmd.Parameters.AddWithValue("@datumSazky", datumSazky);
                cmd.Parameters.AddWithValue("@kurzSazky", kurzSazky);
                cmd.Parameters.AddWithValue("@volume", volume);
                cmd.Parameters.AddWithValue("@kurzKonec", kurzKonec);
                cmd.Parameters.AddWithValue("@datumKonec", datumKonec);
                cmd.Parameters.AddWithValue("@druhSazky", druhSazky);
                cmd.Parameters.AddWithValue("@userParametr", userParametr);
                cmd.Parameters.AddWithValue("@testMode", testMode);
                cmd.Parameters.AddWithValue("@isWin", isWin);
                
                Logger.Log("addObchod: Execution query: " + cmd.CommandText, LogLevel.DEBUG);
                return cmd.ExecuteNonQuery() == 1;


            }
            catch (Exception e)
            {
                Logger.Log("Error in addObchod!", LogLevel.ERROR);
                Logger.Log(e.ToString(), LogLevel.DEBUG);
                return false;
            }

        }

        /// <summary>
        /// Update existujiciho obchodu. Pro kazdy parametr, ktery chci aktualizovat, musi byl zadan tak, aby nezustal null/empty/-1<para/>
        /// MarketID a Strategie je klic pro dany zaznam, ktery se bude updatovat
        /// </summary>
        /// <param name="marketID"></param>
        /// <param name="nazevZapasu"></param>
        /// <param name="likviditaStart"></param>
        /// <param name="kurzStart"></param>
        /// <param name="datumSazky"></param>
        /// <param name="kurzSazky"></param>
        /// <param name="datumKonec"></param>
        /// <param name="kurzKonec"></param>
        /// <param name="druhSazky"></param>
        /// <returns></returns>
        public bool updateObchod(long marketID, string strategie, string nazevZapasu, long likviditaStart, double kurzStart, DateTime datumSazky, double kurzSazky, double volume, DateTime datumKonec, double kurzKonec, druhSazkyEnum druhSazky, string userParametr, bool updateTestMode, bool testMode, bool updateIsWin, bool isWin)
        {
            // The dry-run return comes before validation, so even an invalid key reports true.
            if (this.dryRun) return true;

            // marketID and strategie form the WHERE key, so a negative id or an empty strategy is
            // refused before any SQL is built.
            if ( marketID < 0 || string.IsNullOrEmpty(strategie))
            {
                Logger.Log("Market ID nebo Strategie musi byt uvedena!", LogLevel.ERROR);
                Logger.Log("updateObchod: marketID: " + marketID, LogLevel.DEBUG);
                return false;
            }

            StringBuilder query = new StringBuilder("UPDATE `obchody` SET ");
            MySqlCommand cmd = new MySqlCommand();

            try
            {
                // A field is added only if it carries a value: a non-empty string, a non-negative
                // number, a non-default DateTime, a non-zero druhSazky, or its update flag set.
                // Zero counts as a value and is written; pass -1 to leave a number unchanged.
                if (!string.IsNullOrEmpty(nazevZapasu)) { query.Append("matchName=@matchName,"); cmd.Parameters.AddWithValue("@matchName", nazevZapasu); }
                if (likviditaStart >= 0) { query.Append("likvidita_start=@likvStart,"); cmd.Parameters.AddWithValue("@likvStart", likviditaStart); }
                if (kurzStart >= 0) { query.Append("kurzStart=@kurzStart,"); cmd.Parameters.AddWithValue("@kurzStart", kurzStart); }
                if (datumSazky != default(DateTime)) { query.Append("datumSazky=@datumSazky,"); cmd.Parameters.AddWithValue("@datumSazky", datumSazky); }
                if (kurzSazky >= 0) { query.Append("kurzSazky=@kurzSazky,"); cmd.Parameters.AddWithValue("@kurzSazky", kurzSazky); }
                if (volume >= 0) { query.Append("volume=@volume,"); cmd.Parameters.AddWithValue("@volume", volume); }
                if (datumKonec != default(DateTime)) { query.Append("datumKonec=@datKon,"); cmd.Parameters.AddWithValue("@datKon", datumKonec); }
                if (kurzKonec >= 0) { query.Append("kurzKonec=@kurKon,"); cmd.Parameters.AddWithValue("@kurKon", kurzKonec); }
                if (druhSazky != 0) { query.Append("druhSazky=@dz,"); cmd.Parameters.AddWithValue("@dz", druhSazky); }
                if (!string.IsNullOrEmpty(userParametr)) { query.Append("userParametr=@up,"); cmd.Parameters.AddWithValue("@up", userParametr); }
                if (updateTestMode) { query.Append("testMode=@tm,"); cmd.Parameters.AddWithValue("@tm", testMode); }
                if (updateIsWin) { query.Append("isWin=@iw,"); cmd.Parameters.AddWithValue("@iw", isWin); }
                
                // Odmaze posledni carku
                query = query.Remove(query.Length - 1, 1);

                // Example: with only kurzKonec 1.5 and updateIsWin set, the text is now "UPDATE
                // `obchody` SET kurzKonec=@kurKon,isWin=@iw". If no field qualified, the Remove
                // above deleted the space after SET instead, the statement is invalid, and the
                // catch returns false.
                query.Append(" WHERE marketID=@marketID AND strategyId=@strategie");
                cmd.Parameters.AddWithValue("@marketID", marketID);
                cmd.Parameters.AddWithValue("@strategie", strategie);
                
                cmd.CommandText = query.ToString();
                // The connection is attached only here and its state is not checked first, so a
                // closed connection shows up as an exception that the catch turns into false.
                cmd.Connection = this._connection;
                Logger.Log("updateObchod: Execution query: "+query.ToString(), LogLevel.DEBUG);
                // True only when ExecuteNonQuery reports exactly one row for the market and
                // strategy key.
                return cmd.ExecuteNonQuery() == 1;


            }
            catch (Exception e)
            {
                Logger.Log("Error in updateObchod!", LogLevel.ERROR);
                Logger.Log(e.ToString(), LogLevel.DEBUG);
                return false;
            }
        }
        
    }

}
