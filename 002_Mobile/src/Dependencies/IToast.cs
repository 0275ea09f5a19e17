namespace Mobile.Dependencies
{
    /// <summary>
    /// Shows a toast; position is 1 (top), 2 (center) or 3 (bottom).
    /// </summary>
    public interface IToast
    {
        void ShowMessage(string message, int position, bool isLongDuration);
    }
}
