/*
 * Holds public, writable option fields whose defaults apply until callers overwrite them.
 */
namespace CommonQILibrary
{
    public class GageRnROptions
    {
        public double removeInteraction = 0.05;
        public double studyVariation = 6;
        public double tolerance = 6;
    }
}
