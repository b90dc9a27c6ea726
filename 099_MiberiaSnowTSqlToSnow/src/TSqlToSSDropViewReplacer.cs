/*
 * Replaces a T-SQL DROP VIEW inside a script being migrated to Snowflake Scripting with one DROP
 * VIEW per listed view name. The original statement is then marked as migrated.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSDropViewReplacer :
        TSqlStatHandler
    {
        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            return context.ShouldMigrateToSnowScript &&
                context.IsInsideScriptNode() &&
                node.Stat is SqlDropViewStatement;
        }

        public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
        {
            // The null-forgiving cast depends on IsApplicable having confirmed the statement type;
            // on any other node, reading ViewNames would throw.
            var drop = (node.Stat as SqlDropViewStatement)!;
            var stats = new List<SqlStat>();

            // DROP VIEW a, b is split into two statements, each holding a one-element name
            // sequence.
            foreach (var name in drop.ViewNames)
            {
                var flags = Sql.IfNotExists(false);
                var stat = Sql.DropViewStatement(flags, Sequence.Create<SqlName, SqlComma>(new List<SqlName> { name }, null, false), null);
                stats.Add(TSql.Stat(stat, semicolon: true));
            }

            ((TSqlStat)ctx.OriginalNode).Stat.MarkTransformation(ctx, AssessmentStatus.Migrated);

            // Every generated statement ends with a semicolon and replaces the single source
            // statement.
            result = stats.ToArray();
            return true;
        }
    }
}
