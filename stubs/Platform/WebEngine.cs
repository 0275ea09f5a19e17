// Stand-in for the phone's web engine (the renderer behind every Xamarin.Forms WebView): a new
// Source, or a script that sets window.location, is a navigation of that view: Navigating, then
// the page is fetched over HTTP, then Navigated. A script reading document.body.innerText gets the
// page's text. Nothing is rendered and no page script runs.
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Stubs
{
    public class WebEngine : Behavior<WebView>
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly ConditionalWeakTable<WebView, Page> pages = new ConditionalWeakTable<WebView, Page>();

        /// <summary>
        /// What the engine holds for one view: the page shown and whether the engine itself is setting Source.
        /// </summary>
        class Page
        {
            public string Url;
            public string Content = string.Empty;
            public bool SettingSource;
        }

        protected override void OnAttachedTo(WebView view)
        {
            if (pages.TryGetValue(view, out _))
                return;
            var page = new Page();
            pages.Add(view, page);
            IWebViewController controller = view;
            controller.EvaluateJavaScriptRequested += script => Task.FromResult(Evaluate(view, page, script));
            controller.EvalRequested += (s, e) => Evaluate(view, page, e.Script);
            controller.ReloadRequested += (s, e) => { if (page.Url != null) Navigate(view, page, page.Url); };
            view.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName && !page.SettingSource && view.Source is UrlWebViewSource source)
                    Navigate(view, page, source.Url);
            };
            if (view.Source is UrlWebViewSource first)
                Navigate(view, page, first.Url);
        }

        static string Evaluate(WebView view, Page page, string script)
        {
            var location = Regex.Match(script, @"^\s*window\.location(?:\.href)?\s*=\s*'((?:[^'\\]|\\.)*)'\s*;?\s*$");
            if (location.Success)
            {
                Navigate(view, page, Regex.Unescape(location.Groups[1].Value));
                return null;
            }
            return script.Contains("document.body.innerText") ? page.Content : null;
        }

        static void Navigate(WebView view, Page page, string url)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var source = new UrlWebViewSource { Url = url };
                var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
                ((IWebViewController)view).SendNavigating(navigating);
                if (navigating.Cancel)
                    return;
                var result = WebNavigationResult.Success;
                string content = string.Empty;
                try
                {
                    var response = await http.GetAsync(url);
                    // After a redirect the view is on the address it ended at.
                    url = response.RequestMessage.RequestUri.OriginalString;
                    content = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        result = WebNavigationResult.Failure;
                }
                catch (Exception)
                {
                    result = WebNavigationResult.Failure;
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    source = new UrlWebViewSource { Url = url };
                    page.Url = url;
                    page.Content = content;
                    page.SettingSource = true;
                    view.Source = source;
                    page.SettingSource = false;
                    ((IWebViewController)view).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, result));
                });
            });
        }
    }
}
