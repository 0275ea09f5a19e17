namespace Project.Models.Enums
{
    /// <summary>
    /// Status codes of an API result (ReturnValue.StatusCode).
    /// </summary>
    public enum ApiStatusCodes
    {
        Ok = 200,
        Error = 500
    }
}
