/*
 * Extends the Forms WebView with a zoom flag, a URI property and a single .NET callback that page
 * script can reach through InvokeAction. RegisterAction stores the callback, InvokeAction runs it
 * on the main thread, and Cleanup drops it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Mobile.Helpers.Renderers
{
    public class HybridWebView : WebView
    {
        Action<string> action;

        /// <summary>
        /// Defaults to false; ZoomableChanged runs when the stored value changes.
        /// </summary>
        public static readonly BindableProperty ZoomableProperty =
            BindableProperty.CreateAttached("Zoomable",
                                typeof(bool),
                                typeof(HybridWebView),
                                false,
                                propertyChanged: ZoomableChanged);

        public bool EnableZoom
        {
            set { base.SetValue(ZoomableProperty, value); }
        }

        public static readonly BindableProperty UriProperty =
            BindableProperty.CreateAttached("Uri",
                                typeof(string),
                                typeof(HybridWebView),
                                default(string));

        public HybridWebView()
        {

            this.Navigating += this.OnNavigating;
        }


        private void OnNavigating(object sender, WebNavigatingEventArgs e)
        {
        }

        public string Uri
        {
            set { base.SetValue(UriProperty, value); }
        }

        /// <summary>
        /// Cross platform function to register a handler for hybridwebview actions
        /// </summary>
        /// <param name="callback"></param>
        public void RegisterAction(Action<string> callback)
        {
            // Replaces any earlier callback rather than adding to it, so only the latest one runs.
            action = callback;
        }

        private static void ZoomableChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Clean up the callback to avoid memory leaks
        /// </summary>
        public void Cleanup()
        {
            action = null;
        }
        /// <summary>
        /// Callback for Javascript to Invoke .Net code
        /// </summary>
        /// <param name="data"></param>
        public void InvokeAction(string data)
        {
            // Copying to a local means a Cleanup that runs between the check and the call cannot
            // make the invoked delegate null.
            var cb = action;
            if (cb == null)
            {
                return;
            }
            // Queues the call to the main thread, so the callback runs later and can touch the UI;
            // data is passed through unchanged.
            Device.BeginInvokeOnMainThread(() => { cb(data); });

        }
    }

}
