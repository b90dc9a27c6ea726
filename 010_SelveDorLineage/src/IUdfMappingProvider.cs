/*
 * Defines a lookup from a name and language to a mapped name.
 */
namespace SelveDor.Lineage
{
    public interface IUdfMappingProvider
    {
        /// <summary>
        /// Returns whether a mapping exists, giving it through mappedName.
        /// </summary>
        bool HasMapping(string name, string language, out string mappedName);
    }
}
