/*
 * Holds one shared UserDialogsInstance, created once and exposed read-only.
 */
using Project.Models.Models;

namespace Mobile.Helpers
{
    public static class UserDialogs
    {
        public static UserDialogsInstance Instance { get; } = new UserDialogsInstance();
    }
}
