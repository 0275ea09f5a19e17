/*
 * Declares StringValidator, a public class with no members, under Mobile.Helpers.Validator.
 */
using Mobile.Resources.Language;

namespace Mobile.Helpers.Validator
{
    public class StringValidator
    {
       
      
    }
}
