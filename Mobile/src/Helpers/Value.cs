namespace Mobile.Helpers
{
    /// <summary>
    /// A text value passed to Functions.
    /// </summary>
    public class Value
    {
        public string Text { get; }

        public Value(string value)
        {
            Text = value;
        }
    }
}
