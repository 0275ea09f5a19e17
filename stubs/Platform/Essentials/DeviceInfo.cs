// Stand-in for Xamarin.Essentials.DeviceInfo and DevicePlatform (which phone system the app runs on):
// the platform name comes from MOBILE_PLATFORM (default "Android").
using System;
using Stubs;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;

        DevicePlatform(string name)
        {
            this.name = name;
        }

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public static DevicePlatform Create(string platform)
        {
            return new DevicePlatform(platform);
        }

        public bool Equals(DevicePlatform other)
        {
            return string.Equals(name, other.name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return obj is DevicePlatform other && Equals(other);
        }

        public override int GetHashCode()
        {
            return name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(name);
        }

        public override string ToString()
        {
            return name ?? string.Empty;
        }

        public static bool operator ==(DevicePlatform left, DevicePlatform right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DevicePlatform left, DevicePlatform right)
        {
            return !left.Equals(right);
        }
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Unlike Xamarin.Essentials, which reports the system the app runs on, this takes whatever
        /// name the setting holds, unchecked, on every read.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Create(StandInSettings.Get("MOBILE_PLATFORM", "Android"));
    }
}
