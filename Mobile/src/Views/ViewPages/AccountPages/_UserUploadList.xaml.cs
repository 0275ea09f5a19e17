using Mobile.Services;
using Models;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Mobile.Services.Functions;
using Color = Xamarin.Forms.Color;
using Xamarin.Forms.Shapes;


namespace Mobile.Views.ViewPages.AccountPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _UserUploadList : ContentView
    {
        private OBJA_USER_UPLOAD_REPORT report;
        /// <summary>
        /// KONSTRUKTOR
        /// </summary>
        /// <param name="rootPage"></param>
        /// <param name="url"></param>
        /// <param name="report">the upload the page's redirect opens</param>
        public _UserUploadList(UserUploadPage rootPage, string url, OBJA_USER_UPLOAD_REPORT report = null)
        {
            this.InitializeComponent();
            this.report = report;
            onNavigate = (s, e) => rootPage.Navigation.PopAsync();
            brwUser.Source = url;
        }

        /// <summary>
        /// BUTTON CLOSE
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Close(object sender, EventArgs e)
        {
            onNavigate(null, null);
        }
        /// <summary>
        /// BUTTON REFRESH
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Refresh(object sender, EventArgs e)
        {
            brwUser.Reload();
        }
        /// <summary>
        /// OnNavigate
        /// </summary>
        private EventHandler<WebNavigatedEventArgs> onNavigate;
        /// <summary>
        /// OnNavigate Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnCustomWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            HandleNavigating(sender, e);
        }

        void HandleNavigating(object sender, WebNavigatingEventArgs e)
        {
            var source = e.Url;
            if (String.IsNullOrEmpty(source))
                return;

            if (source == "http://xamarin.com/")
                e.Cancel = true;

            if (source.StartsWith("xamarin:"))
            {
                e.Cancel = true;
                var result = source.Remove(0, "xamarin:".Length);
                HandleWebCommand(result);
            }
        }

        private async void HandleWebCommand(String data)
        {
            switch (data)
            {
                case "redirect":
                    try
                    {
                        OnNavigate(2, report.idDeclaration, 0);
                    }
                    catch (Exception ex)
                    {
                        new ErrorLog(ex, "f20-1");
                    }
                    break;

                default:
                    break;
            }
        }

        #region INITIALIZECOMPONENT
        [System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(Mobile.Views.ViewPages.AccountPages._UserUploadList));
            __InitComponentRuntime();
        }
        #endregion

        private void __InitComponentRuntime()
        {
        }
    }
}
