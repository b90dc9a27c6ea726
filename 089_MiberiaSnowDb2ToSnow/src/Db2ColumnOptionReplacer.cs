/*
 * A "Db2->Snow" translation rule that removes six DB2-only column options from column definitions.
 * These are query optimization, scope, LOB, hidden, inline length and system compression.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2ColumnOptionReplacer : BaseRemoveNodeReplacer<ISqlColumnDefinitionOption, Db2ToSnowContext>
    {
        protected override bool IsApplicable(ISqlColumnDefinitionOption node, Db2ToSnowContext context)
        {
            // An option whose parent is not a column definition is left in place, even if it is
            // one of the six types below.
            if(context.Parent is not SqlColumnDefinition)
            {
                return false;
            }

            return node is Db2EnableDisableQueryOptimization ||
                node is Db2ColumnOptionScope ||
                node is Db2LobOption ||
                node is Db2ColumnOptionHidden ||
                node is Db2ColumnOptionInlineLength ||
                node is Db2ColumnOptionCompressSystem;
        }
    }
}
