namespace Mobile.Dependencies
{
    /// <summary>
    /// Top starts at 1, so the default value 0 matches no position.
    /// </summary>
    public enum ToastPosition { Top=1, TopLeft, TopRight, Center, BottomRight, BottomLeft, Bottom }
    /// <summary>
    /// Platforms implement this to show a toast message; position is 1 (top), 2 (center) or 3 (bottom).
    /// </summary>
    public interface IToast
    {
        void ShowMessage(string message, int position, bool isLongDuration);
    }
}
