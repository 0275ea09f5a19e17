namespace Models
{
    /// <summary>
    /// One row of the user's upload report.
    /// </summary>
    public class OBJA_USER_UPLOAD_REPORT
    {
        public int idDeclaration { get; set; }
    }
}
