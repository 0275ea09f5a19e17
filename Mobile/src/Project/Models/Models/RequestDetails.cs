namespace Project.Models.Models
{
    /// <summary>
    /// A request to a user-account process (password change) for the user that UPN names.
    /// </summary>
    public class RequestDetails
    {
        public UpnModel UPN { get; set; }
        public string _HUserCode { get; set; }
        public string Action { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
    }

    /// <summary>
    /// A request to a user-account process carrying a value.
    /// </summary>
    public class RequestDetails<T>
    {
        public UpnModel UPN { get; set; }
        public string _HUserCode { get; set; }
        public string Action { get; set; }
        public T Value { get; set; }
    }
}
