/*
 * Asks the device once for its current position through Xamarin.Essentials and returns the
 * Location, or null when the lookup fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobile.Helpers
{
    public class GpsLocation
    {
        public async Task<Location> GetLocation()
        {
            try
            {

                // Uses default accuracy and waits at most ten seconds for a fix.
                var request = new GeolocationRequest(GeolocationAccuracy.Default, TimeSpan.FromSeconds(10));

                using (var cts = new CancellationTokenSource())
                {
                    return await Geolocation.GetLocationAsync(request, cts.Token);
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
            }
            catch (FeatureNotEnabledException fneEx)
            {
            }
            catch (PermissionException pEx)
            {
            }
            catch (Exception ex)
            {
            }

            // Reached only after an exception: an unsupported feature, location turned off, a
            // denied permission or any other failure all yield null.
            return null;
        }
    }
}
