/*
 * Splits a truncate statement that names several tables into one terminated truncate statement per
 * table, for the Pg, GP, Sy and TSql to Snow contracts.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.Common
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlMultiTruncateTableStatementReplacer: MultiReplaceAstDelegate<IScriptStatWithTermination,IScriptStatWithTermination, ToSnowContext>
    {
        protected override bool IsApplicable(IScriptStatWithTermination node, ToSnowContext context)
        {
            if(node.GetStat() is not SqlTruncateTableStatement sqlTruncateTableStatement)
            {
                return false;
            }
            // A single-name truncate is not applicable, so only statements with two or more names
            // are split.
            return sqlTruncateTableStatement.Names.Count > 1;
        }

        protected override IScriptStatWithTermination[] NewNodes(IScriptStatWithTermination node, ToSnowContext ctx)
        {
            var sqlTruncateTableStatement = (SqlTruncateTableStatement)node.GetStat();

            // One output slot per name, kept in the original order: TRUNCATE TABLE a, b yields two
            // statements, one for a and one for b.
            var newNodes = new IScriptStatWithTermination[sqlTruncateTableStatement.Names.Count];
            var index = 0;

            foreach (var name in sqlTruncateTableStatement.Names)
            {
                // Each copy gets a one-element name sequence, converted from a list that holds
                // just this name.
                var names = (Sequence<SqlName, SqlComma>)new List<SqlName> { name };
                var newNode = sqlTruncateTableStatement
                    .Copy(default, names, null, ctx);

                newNodes[index++] = Sfs.StatWithTermination(newNode, true);
            }

            return newNodes;
        }
    }
}
