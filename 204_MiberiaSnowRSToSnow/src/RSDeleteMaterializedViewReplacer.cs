using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Flags DELETE statements whose target is a materialized view (<see cref="IMaterializedViewSymbol"/>) with an EWI.
    /// The statement itself is kept as the result; the top-level handling is inherited from
    /// <see cref="RSTopLevelQueryReplaceAstDelegate{TNode, TResult}"/>.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDeleteMaterializedViewReplacer : RSTopLevelQueryReplaceAstDelegate<SqlDeleteStatement, SqlDeleteStatement>
    {
        protected override bool IsApplicable(SqlDeleteStatement node, RSToSnowContext context)
        {
            // An empty target name (no FROM clause, or a first table that is not a plain table
            // factor) is looked up like any other name; the replacer applies only when the
            // resolver returns a materialized view symbol.
            return context.SymbolResolver.GetSymbol<IMaterializedViewSymbol>(GetTargetName(node)) != null;
        }

        protected override bool ReplaceTopLevel(SqlDeleteStatement node, RSToSnowContext ctx, out SqlDeleteStatement result)
        {
            // The node is returned unchanged; only the EWI decoration is added, so the DELETE text
            // still reaches the output.
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DeleteOnMaterializedView);
            return true;
        }

        // FromClause is an Option<> — Option holds HasValue and Value. The first table is pattern-matched as
        // SqlTableOrQueryFactor and its TableOrQuery is read via GetName.
        private static string GetTargetName(SqlDeleteStatement node)
        {
            // Only the first table is checked, so a materialized view named later in the FROM list
            // is not flagged.
            if (node.FromClause.HasValue && node.FromClause.Value.Tables.FirstOrDefault() is SqlTableOrQueryFactor factor)
            {
                return factor.TableOrQuery.GetName(NameFormat.SimpleQualified);
            }

            return string.Empty;
        }
    }
}
