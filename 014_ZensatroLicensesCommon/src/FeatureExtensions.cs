/*
 * Turns a Feature into a display name read from the Resource class, so the text follows
 * Resource.Culture, or the current UI culture when that is null.
 */
using Zensatro.Licenses.Common.Properties;

namespace Zensatro.Licenses.Common
{
    public static class FeatureExtensions
    {
        public static string GetName(this Feature feature)
        {
            // Each named member maps to the Resource entry of the same name, ONODEFAULT gives an
            // empty string, and any other value, such as an integer cast to Feature, gives the
            // literal "Undefined"; a newly added Feature member falls into that default until it
            // gets its own arm here.
            return feature switch
            {
                Feature.EX4100 => Resource.EX4100,
                Feature.EX0428 => Resource.EX0428,
                Feature.EX0436 => Resource.EX0436,
                Feature.EX0483 => Resource.EX0483,
                Feature.GN1100 => Resource.GN1100,
                Feature.GN0100 => Resource.GN0100,
                Feature.GN0110 => Resource.GN0110,
                Feature.GN0120 => Resource.GN0120,
                Feature.GN0130 => Resource.GN0130,
                Feature.GN0140 => Resource.GN0140,
                Feature.GN0150 => Resource.GN0150,
                Feature.GN0160 => Resource.GN0160,
                Feature.GN0170 => Resource.GN0170,
                Feature.GN0180 => Resource.GN0180,
                Feature.GN0190 => Resource.GN0190,
                Feature.GN0200 => Resource.GN0200,
                Feature.GN0210 => Resource.GN0210,
                Feature.GN0220 => Resource.GN0220,
                Feature.GN0230 => Resource.GN0230,
                Feature.GN0011 => Resource.GN0011,
                Feature.GN0012 => Resource.GN0012,
                Feature.GN0240 => Resource.GN0240,
                Feature.ONODEFAULT => string.Empty,
                _ => "Undefined"
            };
        }
    }
}
