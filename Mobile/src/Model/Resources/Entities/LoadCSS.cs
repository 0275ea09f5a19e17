namespace Model.Resources.Entities
{
    /// <summary>
    /// The device values sent with the portal's post pages.
    /// </summary>
    public class LoadCSS
    {
        public string Imei { get; set; }
    }
}
