/*
 * Adapts log4net to the program's ILogger interface. A single static factory wraps, on each call,
 * the log4net logger named logClass in the repository of this assembly.
 */
using log4net;

namespace TALVEVEX.DorsaLin.Log
{
    /// <summary>
    /// 日志客户端：以log4net实现ILogger/ILoggerFactory
    /// </summary>
    public class LoggerClient : ILoggerFactory
    {
        private static readonly LoggerClient factory = new LoggerClient();

        public static ILogger GetLogger(string logClass)
        {
            return factory.Create(logClass);
        }

        public ILogger Create(string logClass)
        {
            // Each call returns a new wrapper, though log4net hands back the same logger for the
            // same name.
            return new Log4netLogger(LogManager.GetLogger(typeof(LoggerClient).Assembly, logClass));
        }

        private class Log4netLogger : ILogger
        {
            private readonly ILog log;

            public Log4netLogger(ILog log)
            {
                this.log = log;
            }

            public void Debug(string message, params object[] args) { log.Debug(Format(message, args)); }
            public void Info(string message, params object[] args) { log.Info(Format(message, args)); }
            public void Warning(string message, params object[] args) { log.Warn(Format(message, args)); }
            public void Error(string message, params object[] args) { log.Error(Format(message, args)); }
            public void Fatal(string message, params object[] args) { log.Fatal(Format(message, args)); }

            private static string Format(string message, object[] args)
            {
                // Without arguments the message is written unformatted, so braces in it are kept;
                // with arguments string.Format applies, and a literal brace must be doubled or the
                // call throws FormatException.
                return args == null || args.Length == 0 ? message : string.Format(message, args);
            }
        }
    }
}
