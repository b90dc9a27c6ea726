using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Registers every table named in a script's ALTER TABLE statement so later rewrites
    /// can tell which tables were altered. Derived from the AST only.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdAlterTableRegistrationPreProcess : BaseSearchAstDelegate<SqlAlterTableStatement, T12PreProcessContext>
    {
        private readonly ITdAlteredTableIndex alteredTables;

        [ImportingConstructor]
        public TdAlterTableRegistrationPreProcess(ITdAlteredTableIndex alteredTables)
        {
            this.alteredTables = alteredTables;
        }

        /// <summary>
        /// Every name in the statement is registered; the index drops null or empty names itself.
        /// </summary>
        protected override void Visit(SqlAlterTableStatement node, T12PreProcessContext ctx)
        {
            foreach (SqlName tableName in node.TableName)
            {
                alteredTables.RegisterAlteredTable(tableName);
            }
        }
    }
}
