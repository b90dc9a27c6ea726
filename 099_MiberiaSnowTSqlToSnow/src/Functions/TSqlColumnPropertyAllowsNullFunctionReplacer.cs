using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer for TSQL <c>COLUMNPROPERTY(t.object_id, t.name, 'AllowsNull')</c>. The original evaluates to <c>1</c> when the column is nullable
    /// and <c>0</c> otherwise. The replacement yields <c>1</c> when the matched catalog row has <c>IS_NULLABLE = 'YES'</c> and
    /// <c>IS_IDENTITY = 'NO'</c>, and <c>0</c> otherwise.
    ///
    /// The result may differ for view columns, so the replacement is decorated with a warning.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public sealed class TSqlColumnPropertyAllowsNullFunctionReplacer : TSqlColumnPropertyFlagFunctionReplacerBase
    {
        /// <summary>
        /// Both conditions must hold, so an identity column reports 0 even when its row says
        /// IS_NULLABLE = 'YES'; the generated test is IS_NULLABLE = 'YES' AND IS_IDENTITY = 'NO'.
        /// </summary>
        private static readonly IReadOnlyList<(string Column, string Value)> FlagConditions =
        [
            ("IS_NULLABLE", "YES"),
            ("IS_IDENTITY", "NO")
        ];

        [ImportingConstructor]
        public TSqlColumnPropertyAllowsNullFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
            : base(systemCatalogMapper)
        {
        }

        /// <summary>
        /// Turning this off would drop the view-column warning that NewNode attaches to every
        /// AllowsNull replacement.
        /// </summary>
        protected override bool DiffersForViewColumns => true;

        protected override string Property => AllowsNullProperty;

        protected override IReadOnlyList<(string Column, string Value)> Conditions => FlagConditions;
    }
}
