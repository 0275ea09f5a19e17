namespace Mobile.Dependencies
{
    /// <summary>
    /// Top starts at 1, so the default value 0 matches no position.
    /// </summary>
    public enum ToastPosition { Top=1, TopLeft, TopRight, Center, BottomRight, BottomLeft, Bottom }
    /// <summary>
    /// Platforms implement this to show a short toast message.
    /// </summary>
    public interface ToastMessageHelper
    {
        void Show(string message, ToastPosition position);
    }
}
