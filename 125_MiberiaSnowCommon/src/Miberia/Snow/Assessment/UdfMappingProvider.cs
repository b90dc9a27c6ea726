/*
 * Builds a language-keyed table of UDF name mappings from every imported LanguageUdf, then answers
 * whether a given name has a mapped replacement in a given language.
 */
using Miberia.Snow.Common.Utils.UdfsEntities;
using SelveDor.Lineage;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment
{
    [Export(typeof(IUdfMappingProvider))]
    public class UdfMappingProvider : IUdfMappingProvider
    {
        private readonly Dictionary<string, Dictionary<string, Snow.Common.UdfHelper>> mappings;
        [ImportingConstructor]
        public UdfMappingProvider([ImportMany] IEnumerable<LanguageUdf> languageUdfs)
        {
            mappings = new Dictionary<string, Dictionary<string, Common.UdfHelper>>();
            // If two imports share a Language, the last one enumerated replaces the earlier
            // mappings instead of merging with them.
            foreach (var languageUdf in languageUdfs) mappings[languageUdf.Language] = languageUdf.Mappings;
        }

        public bool HasMapping(string name, string language, out string mappedName)
        {
            mappedName = null;
            // An unknown language or an unknown name both return false with mappedName left null;
            // a null language would throw from TryGetValue.
            if (!mappings.TryGetValue(language, out var dictionary) || !dictionary.TryGetValue(name, out var udfHelper))
            {
                return false;
            }
            mappedName = udfHelper.UdfName;
            return true;
        }
    }
}
