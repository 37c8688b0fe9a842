// 厂商日志库 VALRELIO.Runtime 的替身：只含本项目调用的成员，每条日志写一行到标准错误。
using System;

namespace VALRELIO.Runtime.Common.Logging
{
    /// <summary>
    /// 日志级别
    /// </summary>
    public enum LogLevel
    {
        Debug
    }

    /// <summary>
    /// 写日志内容的方法
    /// </summary>
    public delegate void LogMessage(string format, params object[] args);

    /// <summary>
    /// 日志接口
    /// </summary>
    public interface IGTPLog
    {
        void WriteTraceLog(LogLevel level, Action<LogMessage> message);

        void WriteExceptionLog(Exception ex, string message);
    }

    /// <summary>
    /// 取得日志对象
    /// </summary>
    public static class VALRELIOLogManager
    {
        public static IGTPLog GetLogger(Type type)
        {
            return new ConsoleLog(type.FullName);
        }

        private class ConsoleLog : IGTPLog
        {
            private readonly string name;

            public ConsoleLog(string name)
            {
                this.name = name;
            }

            public void WriteTraceLog(LogLevel level, Action<LogMessage> message)
            {
                message((format, args) => Console.Error.WriteLine("{0} {1}: {2}", level, name, string.Format(format, args)));
            }

            public void WriteExceptionLog(Exception ex, string message)
            {
                Console.Error.WriteLine("Error {0}: {1} {2}", name, message, ex);
            }
        }
    }
}
