/*
 * Four levels, listed alphabetically, so their numeric values don't follow severity.
 */
namespace MoneyMachine
{
    public enum LogLevel
    {
        DEBUG,
        ERROR,
        INFO,
        WARNING
    }
}
