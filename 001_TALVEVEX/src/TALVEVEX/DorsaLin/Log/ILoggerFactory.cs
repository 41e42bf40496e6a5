/*
 * Declares a factory that creates an ILogger for a named log class.
 */
namespace TALVEVEX.DorsaLin.Log
{
    public interface ILoggerFactory
    {
        ILogger Create(string logClass);
    }
}
