/*
 * Replaces a T-SQL DROP FUNCTION inside a script that is being migrated to Snowflake Scripting.
 * Each listed name becomes its own Snowflake DROP FUNCTION, carrying the parameter types from the
 * injected signature resolver, and the original statement is then marked as migrated.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSDropFunctionReplacer :
        TSqlStatHandler
    {
        private readonly ITSqlDropSignatureResolver DropSignatureResolver;

        [ImportingConstructor]
        public TSqlToSSDropFunctionReplacer(ITSqlDropSignatureResolver dropSignatureResolver)
        {
            DropSignatureResolver = dropSignatureResolver;
        }

        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            // A null context makes the handler inapplicable instead of throwing.
            return context != null
                && context.ShouldMigrateToSnowScript
                && context.IsInsideScriptNode()
                && node.Stat is SqlDropFunction;
        }

        public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
        {
            // The out value must be set before the early return; an empty array together with
            // false means nothing was replaced.
            result = [];
            if (node.Stat is not SqlDropFunction drop)
            {
                return false;
            }

            var res = new List<SqlStat>();
            // Each name becomes a separate statement, so DROP FUNCTION a, b yields two DROPs, each
            // with one name and its own signature.
            foreach (var name in drop.FunctionNames)
            {
                var parametersTypes = DropSignatureResolver.GetFunctionParametersType(name, ctx);

                var flags = Sql.IfNotExists(false);
                var dropStat = Sf.DropFunction(flags, Sequence.Create<SqlName, SqlComma>(new List<SqlName> { name }, null, false), parametersTypes);

                res.Add(TSql.Stat(dropStat, semicolon: true));
            }

            // The context is cast to ReplaceState to reach the node as it was before replacement;
            // if that node is not a TSqlStat, the marking is skipped.
            var original = ((ReplaceState)ctx).OriginalNode as TSqlStat;
            original?.Stat.MarkTransformation(ctx, AssessmentStatus.Migrated);

            // All generated statements are returned together and replace the single source
            // statement.
            result = [.. res];
            return true;
        }
    }
}
