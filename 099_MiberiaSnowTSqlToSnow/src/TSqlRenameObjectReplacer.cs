using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common.Replacers;
using Miberia.SnowFlake.Sql.Ast;

using Zenletia.Common.Tools.Composition;
using Miberia.Transact.Sql.Ast;

using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replacer to migrate the Transact-SQL statement sp_rename. Replaces
    /// the statement by an semantic equivalent Snowflake statement ALTER TABLE
    /// RENAME. The replacer takes into account the rename of tables.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlRenameObjectReplacer : TopLevelUnitReplaceAstDelegate<TSqlRenameObjectStatement, SfAlterTableRename, TSqlToSnowContext>
    {

        /// <summary>
        /// Only the old and new names are carried over. The other two slots stay null, so an
        /// sp_rename object-type argument plays no part in the output.
        /// </summary>
        protected override bool ReplaceTopLevel(TSqlRenameObjectStatement node, TSqlToSnowContext ctx, out SfAlterTableRename result)
        {
            var oldNames = new List<SqlName> { node.OldName };
            // The new name goes first and the old name is wrapped in a one-item list, as the
            // rename node expects.
            result = Sf.AlterTableRename(node.NewName, null, oldNames, null);
            return true;
        }


    }
}
