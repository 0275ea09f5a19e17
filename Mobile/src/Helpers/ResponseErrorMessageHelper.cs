/*
 * Declares ResponseErrorMessageHelper, a public class with no members, in Mobile.Helpers.
 */
namespace Mobile.Helpers
{
    public class ResponseErrorMessageHelper
    {
    }
}
