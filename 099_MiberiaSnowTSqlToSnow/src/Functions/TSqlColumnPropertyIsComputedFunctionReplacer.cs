using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer for TSQL <c>COLUMNPROPERTY(t.object_id, t.name, 'IsComputed')</c>. The original evaluates to 1 when the column is a computed column
    /// and to 0 otherwise; the replacement yields 1 when the matched catalog row's <c>KIND</c> is <c>VIRTUAL_COLUMN</c> and 0 otherwise.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public sealed class TSqlColumnPropertyIsComputedFunctionReplacer : TSqlColumnPropertyFlagFunctionReplacerBase
    {
        /// <summary>
        /// A computed column is recognized only by KIND = 'VIRTUAL_COLUMN', producing IFF(KIND =
        /// 'VIRTUAL_COLUMN', 1, 0).
        /// </summary>
        private static readonly IReadOnlyList<(string Column, string Value)> FlagConditions =
        [
            ("KIND", "VIRTUAL_COLUMN")
        ];

        [ImportingConstructor]
        public TSqlColumnPropertyIsComputedFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
            : base(systemCatalogMapper)
        {
        }

        /// <summary>
        /// No DiffersForViewColumns override, so IsComputed replacements get no view-column
        /// warning.
        /// </summary>
        protected override string Property => IsComputedProperty;

        protected override IReadOnlyList<(string Column, string Value)> Conditions => FlagConditions;
    }
}
