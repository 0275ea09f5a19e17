// Stand-in for Xamarin.Essentials Launcher, PhoneDialer and Email (handing a link, a phone number or
// a mail to another app on the phone): each prints what it was asked to open.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Stubs;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            PlatformStandIn.Show("open", uri.ToString());
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            PlatformStandIn.Show("open", "tel:" + number);
        }
    }

    public class EmailMessage
    {
        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            PlatformStandIn.Show("open", "mailto:" + string.Join(",", message.To ?? new List<string>()));
            return Task.CompletedTask;
        }
    }
}
