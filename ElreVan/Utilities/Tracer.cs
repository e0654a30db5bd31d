/*
 * Diagnostic trace of method entries, exits, messages and exceptions. Tracing is off until
 * InitializeTracing names the log; while it is off every call returns at once and nothing is
 * written. Each line holds the time, the thread, the calling method and the message.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace ElreVan.Utilities
{
    public static class Tracer
    {
        private static readonly object sync = new object();

        /// <summary>
        /// Full path of the log file; null while tracing is off.
        /// </summary>
        private static string logFilePath;

        /// <summary>
        /// Turns tracing on. Lines are appended to &lt;applicationName&gt;.log beside the running
        /// program.
        /// </summary>
        public static void InitializeTracing(string applicationName)
        {
            logFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, applicationName + ".log");
        }

        /// <summary>
        /// Records entry into the calling method, with its arguments when given.
        /// </summary>
        public static void LogEntrace(params object[] args)
        {
            if (logFilePath == null)
                return;
            Write("Enter " + JoinArguments(args));
        }

        /// <summary>
        /// Records exit from the calling method, with its result when given.
        /// </summary>
        public static void LogExit(params object[] args)
        {
            if (logFilePath == null)
                return;
            Write("Exit " + JoinArguments(args));
        }

        /// <summary>
        /// Records a message. With arguments it is a composite format; a format that does not fit
        /// its arguments (no placeholders, or a bad one) is written followed by the arguments.
        /// </summary>
        public static void Log(string format, params object[] args)
        {
            if (logFilePath == null)
                return;

            string message = format ?? string.Empty;
            if (args != null && args.Length > 0)
            {
                if (message.IndexOf('{') < 0)
                    message = message + " " + JoinArguments(args);
                else
                {
                    try
                    {
                        message = string.Format(CultureInfo.InvariantCulture, message, args);
                    }
                    catch (FormatException)
                    {
                        message = message + " " + JoinArguments(args);
                    }
                }
            }
            Write(message);
        }

        /// <summary>
        /// Records an exception with its type, message, inner exceptions and stack trace.
        /// </summary>
        public static void LogException(Exception exception)
        {
            if (logFilePath == null)
                return;
            Write("Exception " + (exception == null ? "null" : exception.ToString()));
        }

        private static string JoinArguments(object[] args)
        {
            if (args == null)
                return "null";

            StringBuilder text = new StringBuilder();
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 0)
                    text.Append(", ");
                text.Append(args[i] == null ? "null" : args[i].ToString());
            }
            return text.ToString();
        }

        /// <summary>
        /// The first method on the stack outside this class, as Type.Method.
        /// </summary>
        private static string CallingMethod()
        {
            StackTrace trace = new StackTrace(false);
            for (int i = 0; i < trace.FrameCount; i++)
            {
                MethodBase method = trace.GetFrame(i).GetMethod();
                if (method != null && method.DeclaringType != typeof(Tracer))
                    return (method.DeclaringType != null ? method.DeclaringType.Name + "." : string.Empty) + method.Name;
            }
            return string.Empty;
        }

        private static void Write(string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                + " [" + System.Threading.Thread.CurrentThread.ManagedThreadId + "] "
                + CallingMethod() + ": " + message + Environment.NewLine;

            // A trace that cannot be written is dropped: tracing never stops the program.
            lock (sync)
            {
                try
                {
                    File.AppendAllText(logFilePath, line, Encoding.UTF8);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
