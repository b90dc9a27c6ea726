using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer for TSQL <c>COLUMNPROPERTY(t.object_id, t.name, 'IsIdentity')</c>. The original evaluates to 1 when the column is an identity column
    /// and to 0 otherwise; the replacement yields 1 when the matched catalog row's <c>IS_IDENTITY</c> is <c>YES</c> and 0 otherwise.
    /// The result may differ for view columns, so the replacement is decorated with a warning.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public sealed class TSqlColumnPropertyIsIdentityFunctionReplacer : TSqlColumnPropertyFlagFunctionReplacerBase
    {
        /// <summary>
        /// A single condition, so the result is IFF(IS_IDENTITY = 'YES', 1, 0) with no AND.
        /// </summary>
        private static readonly IReadOnlyList<(string Column, string Value)> FlagConditions =
        [
            ("IS_IDENTITY", "YES")
        ];

        [ImportingConstructor]
        public TSqlColumnPropertyIsIdentityFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
            : base(systemCatalogMapper)
        {
        }

        /// <summary>
        /// Makes NewNode attach the COLUMN_PROPERTY_VIEW_COLUMNS warning to every IsIdentity
        /// replacement.
        /// </summary>
        protected override bool DiffersForViewColumns => true;

        protected override string Property => IsIdentityProperty;

        protected override IReadOnlyList<(string Column, string Value)> Conditions => FlagConditions;
    }
}
