namespace Mobile.Views.ViewPages.Registration
{
    public partial class RegistrationPage2
    {
        /// <summary>
        /// The text of the code entry.
        /// </summary>
        public string code => codeEntry.Text;
    }
}
