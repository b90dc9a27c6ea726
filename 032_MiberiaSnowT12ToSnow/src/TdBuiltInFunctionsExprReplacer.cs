using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Make sure the expression functions are replaced correctly.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdBuiltInFunctionsExprReplacer :
        SqlBuiltInFunctionsExprReplacer
    {
        /// <summary>
        /// Held so the mapping tables come from the exported TdBuiltInFunctionMappings instance
        /// rather than being rebuilt here.
        /// </summary>
        private readonly TdBuiltInFunctionMappings Mappings;

        /// <summary>
        /// Composition supplies the shared mappings export; the base replacer reads both tables
        /// through the overrides below.
        /// </summary>
        [ImportingConstructor]
        public TdBuiltInFunctionsExprReplacer(TdBuiltInFunctionMappings mappings)
        {
            Mappings = mappings;
        }

        /// <summary>
        /// Gets the collection of new function mappings to apply during replacement.
        /// </summary>
        protected override ImmutableDictionary<string, FunctionMapping> NewMappings => Mappings.NewMappings;

        /// <summary>
        /// Gets the collection of function names that are considered invalid for replacement.
        /// </summary>
        protected override IEnumerable<string> InvalidMappings => Mappings.InvalidMappings;
    }
}
