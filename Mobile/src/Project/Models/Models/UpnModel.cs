namespace Project.Models.Models
{
    /// <summary>
    /// A user principal name with its user code; reads as the UPN string.
    /// </summary>
    public class UpnModel
    {
        public string Value { get; set; }
        public string UserCode { get; set; }

        public static implicit operator string(UpnModel upn)
        {
            return upn?.Value;
        }
    }
}
