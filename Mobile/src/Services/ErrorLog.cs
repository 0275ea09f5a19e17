using System;
using System.Diagnostics;

namespace Mobile.Services
{
    /// <summary>
    /// Records an exception that the app caught, with the code of the place that caught it.
    /// </summary>
    public class ErrorLog
    {
        public ErrorLog(Exception ex, string code)
        {
            Debug.WriteLine($"Error {code}: {ex}");
        }
    }
}
