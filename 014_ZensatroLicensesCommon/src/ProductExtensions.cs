/*
 * Maps a Product to its Resource display name; GearNoise reads the GNSeries entry, ONODEFAULT
 * gives an empty string, and any other value gives "Undefined".
 */
using Zensatro.Licenses.Common.Properties;

namespace Zensatro.Licenses.Common
{
    public static class ProductExtensions
    {
        public static string GetName(this Product product)
        {
            return product switch
            {
                Product.ExAngle => Resource.ExAngle,
                Product.GearNoise => Resource.GNSeries,
                Product.ONODEFAULT => string.Empty,
                _ => "Undefined"
            };
        }
    }
}
