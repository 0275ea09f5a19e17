using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile
{
    /// <summary>
    /// Portal addresses, all under the backend base URL, and small shared helpers.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The web portal's home; a link that contains it is a link into the portal.
        /// </summary>
        public static string ExternalAppHomeURL => ApplicationSettings.APIEndpointUrl + "/home";

        /// <summary>
        /// The dashboard the home web view opens on start.
        /// </summary>
        public static string HomeDashboardURL => ExternalAppHomeURL + "/dashboard";

        /// <summary>
        /// Sent to the portal as isFcmApp: the app gets its pushes through Firebase.
        /// </summary>
        public static bool IsAppCenter => true;

        /// <summary>
        /// The values of the enum T in declaration order.
        /// </summary>
        public static List<T> GetStringList<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }
    }
}
