namespace Project.Models.Enums
{
    /// <summary>
    /// Status codes of an API result (ReturnValue&lt;T&gt;.StatusCode).
    /// </summary>
    public enum ApiStatusCodes
    {
        Ok = 200,
        Error = 500
    }
}
