using System;

namespace Mobile.Helpers
{
    public static class Functions
    {
        /// <summary>
        /// Offers the app's update; isMandatory holds "1" for a required update, "0" otherwise.
        /// </summary>
        public static void VersionUpdate(Value isMandatory)
        {
            throw new NotImplementedException("Web portal: the hybrid web view bridge, its routing, and the web pages");
        }
    }
}
