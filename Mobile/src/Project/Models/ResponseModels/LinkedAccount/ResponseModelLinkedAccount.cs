namespace Project.Models.ResponseModels.LinkedAccount
{
    /// <summary>
    /// One linked account in the list the backend returns.
    /// </summary>
    public class ResponseModelLinkedAccount : Project.Models.Models.UserModels.UserLinkedAccountDto
    {
    }
}
