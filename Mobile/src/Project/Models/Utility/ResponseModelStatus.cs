using static Mobile.Enums.Enums;

namespace Project.Models.Utility
{
    /// <summary>
    /// A backend response: its status and what it carried (bytes, a list...).
    /// </summary>
    public class ResponseModelStatus
    {
        public RequestStatus Status { get; set; }
        public object Message { get; set; }
    }
}
