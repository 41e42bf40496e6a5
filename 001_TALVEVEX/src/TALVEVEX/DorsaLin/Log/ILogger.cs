/*
 * Declares a logger with levels from Debug to Fatal, each taking a message plus params-style
 * format arguments.
 */
namespace TALVEVEX.DorsaLin.Log
{
    public interface ILogger
    {
        void Debug(string message, params object[] args);
        void Info(string message, params object[] args);
        void Warning(string message, params object[] args);
        void Error(string message, params object[] args);
        void Fatal(string message, params object[] args);
    }
}
