using System.Diagnostics;

namespace Mobile
{
    public static class LogHelpers
    {
        /// <summary>
        /// Writes the message (a text, an exception or any object) to the debug log.
        /// </summary>
        public static void Log(object message)
        {
            Debug.WriteLine(message);
        }
    }
}
