namespace Mobile.Enums
{
    public static class Enums
    {
        /// <summary>
        /// What the verification code page sends: a new code, or the code typed.
        /// </summary>
        public enum NetworkAction
        {
            Send,
            Verify
        }

        /// <summary>
        /// The legal pages the login screen opens.
        /// </summary>
        public enum PageType
        {
            Terms,
            Privacy
        }

        /// <summary>
        /// Outcome of a request to the backend.
        /// </summary>
        public enum RequestStatus
        {
            OK,
            Failed
        }
    }
}
