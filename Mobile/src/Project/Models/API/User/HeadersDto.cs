namespace Project.Models.API.User
{
    /// <summary>
    /// The session and device values sent with a linked-account request.
    /// </summary>
    public class HeadersDto
    {
        public string access_token { get; set; }
        public string Device_Serial_Number { get; set; }
        public string device_application_version { get; set; }
        public string PushNotificationToken { get; set; }
    }
}
