/*
 * Declares StringValidator, a public class with no members, under Mobile.Helpers.Validator.
 */

namespace Mobile.Helpers.Validator
{
    public class StringValidator
    {
       
      
    }
}
