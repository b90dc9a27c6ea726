/*
 * Configures the base foreign-key row replacer for OBJECT_NAME calls. The base uses
 * parent_object_id as the id column and TABLE_NAME as the row column it produces.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Converts OBJECT_NAME over a foreign key's parent_object_id into the
    /// parent table's TABLE_NAME.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public sealed class TSqlObjectNameForeignKeyParentReplacer : TSqlForeignKeyRowFunctionReplacer
    {
        [ImportingConstructor]
        public TSqlObjectNameForeignKeyParentReplacer(ISystemCatalogMapper systemCatalogMapper)
            : base(systemCatalogMapper)
        {
        }

        protected override object SelectionKey => "OBJECT_NAME";

        /// <summary>
        /// This is the foreign-key column whose OBJECT_NAME is converted to the parent table's
        /// TABLE_NAME.
        /// </summary>
        protected override string IdColumn => "parent_object_id";

        protected override string RowColumn => "TABLE_NAME";
    }
}
