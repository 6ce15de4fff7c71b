/*
 * Exercises MySQLFunctions against the database named by the TradingDbNET connection string,
 * reading results back through Program.Rows on a separate connection. Market ids come from
 * Program.NewMarketID, so rows left by earlier runs don't collide. The tests cover storing and
 * updating rows, calls that must refuse or, in dry-run mode, write nothing, and raw SQL.
 */
using System;
using System.Data;
using MoneyMachine;
using Xunit;

namespace MoneyMachine.Tests
{
    public class MySQLFunctionsTests
    {
        /// <summary>
        /// Fails the test at once if the connection cannot be opened, so no later assert runs on an
        /// unopened object.
        /// </summary>
        private static MySQLFunctions Open()
        {
            MySQLFunctions db = new MySQLFunctions();
            Assert.True(db.OpenConnection());
            return db;
        }

        [Fact]
        public void TradeIsStoredOnceAndUpdatedInTheFieldsGiven()
        {
            long market = Program.NewMarketID();
            DateTime start = new DateTime(2026, 3, 1, 18, 30, 0);
            MySQLFunctions db = Open();

            Assert.True(db.addObchod(market, "Example Strategy", "Arsenal v Chelsea", 1500, 2.1, start, 2.12, druhSazkyEnum.Back, true));
            // Same market and strategy as the row above, so it is refused even with another bet
            // kind.
            Assert.False(db.addObchod(market, "Example Strategy", "Arsenal v Chelsea", 1500, 2.1, start, 2.12, druhSazkyEnum.Lay, true));
            Assert.True(db.addObchod(market, "Other", "Arsenal v Chelsea", 10, 3, start, 3.1, 20, start.AddHours(2), 1.5, druhSazkyEnum.Lay, "x", false, true));

            // Lay (0) and the other sentinels leave their fields as they are
            Assert.True(db.updateObchod(market, "Example Strategy", null, -1, -1, default(DateTime), -1, 75.5, start.AddHours(2), 1.9, druhSazkyEnum.Lay, "closed", false, false, true, true));
            // The checks below read through another connection, so they see only what the calls
            // above wrote to the database.
            db.CloseConnection();

            DataRow trade = Program.Rows("SELECT * FROM obchody WHERE marketID=@v AND strategyId='Example Strategy'", market)[0];
            // Values set at insert survive the update's null and -1 arguments: matchName and
            // kurzSazky are unchanged.
            Assert.Equal("Arsenal v Chelsea", trade["matchName"]);
            Assert.Equal(2.12, trade["kurzSazky"]);
            Assert.Equal(75.5, trade["volume"]);
            Assert.Equal(1.9, trade["kurzKonec"]);
            Assert.Equal(start.AddHours(2), trade["datumKonec"]);
            // Back was stored as 1, and the Lay passed to the update did not overwrite it; the
            // Other row, inserted as Lay, reads 0.
            Assert.Equal(1, trade["druhSazky"]);
            Assert.Equal("closed", trade["userParametr"]);
            Assert.Equal(true, trade["testMode"]);
            Assert.Equal(true, trade["isWin"]);
            Assert.Equal(0, Program.Rows("SELECT druhSazky FROM obchody WHERE marketID=@v AND strategyId='Other'", market)[0][0]);
        }

        [Fact]
        public void RefusalsAndDryRunTouchNothing()
        {
            long market = Program.NewMarketID();
            MySQLFunctions db = Open();

            // A market id of -1 is refused, then an empty strategy name.
            Assert.False(db.updateObchod(-1, "Example Strategy", "x", -1, -1, default(DateTime), -1, -1, default(DateTime), -1, druhSazkyEnum.Lay, null, false, false, false, false));
            Assert.False(db.updateObchod(market, "", "x", -1, -1, default(DateTime), -1, -1, default(DateTime), -1, druhSazkyEnum.Lay, null, false, false, false, false));
            // a month with no kurzy_YYYYMM table
            Assert.False(db.addKurz(market, druhSazkyEnum.Back, "Arsenal", new DateTime(1999, 1, 1), 2, 2, 2, 2, 0, 3));

            // This object is never opened, yet in dry-run mode each call below reports success or
            // its neutral value, and the queries afterwards find no rows.
            MySQLFunctions dry = new MySQLFunctions() { dryRun = true };
            Assert.True(dry.addObchod(market, "Dry", "Arsenal v Chelsea", 1, 2, DateTime.Now, 2, druhSazkyEnum.Back, true));
            Assert.True(dry.addKurz(market, druhSazkyEnum.Back, "Arsenal", DateTime.Now, 2, 2, 2, 2, 0, 3));
            Assert.Equal(-1, dry.getOrAddZapas("Arsenal v Chelsea", DateTime.Now, TypZapasuEnum.Soccer));
            Assert.Null(dry.executeRawSQLCommand("SELECT 1"));
            Assert.Empty(Program.Rows("SELECT * FROM obchody WHERE marketID=@v", market));
            // The table for the current month, e.g. kurzy_202603 in March 2026.
            Assert.Empty(Program.Rows("SELECT * FROM kurzy_" + DateTime.Now.ToString("yyyyMM") + " WHERE marketID=@v", market));
            db.CloseConnection();
        }

        [Fact]
        public void RawSQLRunsStatementsAndReturnsRows()
        {
            MySQLFunctions db = new MySQLFunctions();
            // Before OpenConnection the call returns -1 rather than throwing.
            Assert.Equal(-1, db.executeRawSQLNonQuery("CREATE TEMPORARY TABLE raw_test (v INT)"));
            Assert.True(db.OpenConnection());

            // DDL affects no rows, so 0; the table is temporary and lives only in this
            // connection's session.
            Assert.Equal(0, db.executeRawSQLNonQuery("CREATE TEMPORARY TABLE raw_test (v INT)"));
            Assert.Equal(2, db.executeRawSQLNonQuery("INSERT INTO raw_test VALUES (1), (2)"));
            // A failing statement also yields -1 instead of an exception.
            Assert.Equal(-1, db.executeRawSQLNonQuery("INSERT INTO no_such_table VALUES (1)"));
            DataSet result = db.executeRawSQLCommand("SELECT SUM(v) AS total FROM raw_test");
            // MySQL returns SUM over an INT column as DECIMAL, hence 3m rather than 3.
            Assert.Equal(3m, result.Tables[0].Rows[0]["total"]);
            db.CloseConnection();
        }
    }
}
