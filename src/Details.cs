/*
 * Holds Area and Volume as unparsed strings, with no behavior.
 */
namespace SpaceClaim.Api.V22.Examples
{
   public class Details
    {
        public string Area { get; set; }
        public string Volume { get; set; }
    }
}
