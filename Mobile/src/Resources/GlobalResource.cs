/*
 * Fixed English status texts, one read-only static property per page, each in the form "Opening
 * <page name>...". Every property is expression-bodied, so each read returns the same literal and
 * nothing can assign it. Changing one string changes what every reader of that property shows.
 */
namespace Mobile.Resources
{
    /// <summary>
    /// Texts the settings screen shows while it opens a page.
    /// </summary>
    public static class GlobalResource
    {
        public static string OpeningSignInPage => "Opening Sign In...";

        public static string OpeningProfilePage => "Opening Profile...";

        public static string OpeningContactUsPage => "Opening Contact Us...";

        public static string OpeningFacilityPOIsPage => "Opening Facility POIs...";

        public static string OpeningAboutUsPage => "Opening About Us...";

        public static string OpeningTermsAndConditionsPage => "Opening Terms and Conditions...";

        public static string OpeningPrivacyPolicyPage => "Opening Privacy Policy...";

        public static string OpeningDirectoryPage => "Opening Directory...";

        public static string OpeningTourGuidePage => "Opening Tour Guide...";

        public static string OpeningDRRMOPage => "Opening DRRMO...";

        public static string OpeningTravelAdvisoryPage => "Opening Travel Advisory...";

        public static string OpeningMyReviewsPage => "Opening My Reviews...";
    }
}
