/*
 * Writes timestamped console log lines, filtered by a global kill switch and one static show flag
 * per level; the two shorter Log overloads both pass a null sender to the main overload.
 */
using System;

namespace MoneyMachine
{
    static class Logger
    {
        #region Flags
        public static bool showERROR = true;
        public static bool showWARNING = true;
        public static bool showINFO = true;
        public static bool showDEBUG = true;
        public static bool disableLog = false;
        #endregion

        public static void Log(object sender, string message, LogLevel level)
        {
            // disableLog overrides every per-level flag.
            if (disableLog) return;

            switch (level)
            {
                case LogLevel.DEBUG:
                    if (showDEBUG == false) return;
                    break;
                case LogLevel.ERROR:
                    if (showERROR == false) return;
                    break;
                case LogLevel.INFO:
                    if (showINFO == false) return;
                    break;
                case LogLevel.WARNING:
                    if (showWARNING == false) return;
                    break;
                // Any other LogLevel value is never filtered.
                default:
                    break;
            }

            // With no sender the line is "time - LEVEL: message"; otherwise the sender's ToString
            // goes between the level and the message.
            if (sender == null)
            {
                Console.WriteLine(DateTime.Now.ToString() +  " - " + level.ToString() + ": " + message);
            }
            else
            {
                Console.WriteLine(DateTime.Now.ToString() + " - " + level.ToString() + " - " + sender.ToString() + ": " + message);
            }

            
        }//Log

        /// <summary>
        /// The message is a String.Format pattern, so a stray brace or a placeholder beyond the
        /// given params throws FormatException.
        /// </summary>
        public static void Log(LogLevel level,string message, params string[] param)
        {
            Log(null, String.Format(message, param), level);
        }

        public static void Log(string message, LogLevel level)
        {
            Log(null, message, level);
        }


    }
}
