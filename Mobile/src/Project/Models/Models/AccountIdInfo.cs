namespace Project.Models.Models
{
    /// <summary>
    /// The account id of the user; reads as its id string, and holds whether it is a linked
    /// account with its e-mail and mobile.
    /// </summary>
    public class AccountIdInfo
    {
        public string Id { get; set; }
        public bool REGEX_LINKED { get; set; }
        public ValueHolder Email { get; set; }
        public ValueHolder Mobile { get; set; }

        public static implicit operator string(AccountIdInfo id)
        {
            return id?.Id;
        }
    }

    /// <summary>
    /// A single string value.
    /// </summary>
    public class ValueHolder
    {
        public string Value { get; set; }
    }
}
