/*
 * Replaces a T-SQL DROP PROCEDURE inside a script being migrated to Snowflake Scripting with one
 * Snowflake DROP PROCEDURE per listed name. Each statement carries the parameter types that the
 * signature resolver returns in emission order, and the original statement is then marked as
 * migrated.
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
    public class TSqlToSSDropProcedureReplacer :
        TSqlStatHandler
    {
        private readonly ITSqlDropSignatureResolver DropSignatureResolver;

        [ImportingConstructor]
        public TSqlToSSDropProcedureReplacer(ITSqlDropSignatureResolver dropSignatureResolver)
        {
            DropSignatureResolver = dropSignatureResolver;
        }

        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            // A null context makes the handler inapplicable instead of throwing.
            return context != null
                && context.ShouldMigrateToSnowScript
                && context.IsInsideScriptNode()
                && node.Stat is SqlDropProcedure;
        }

        public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
        {
            // The out value must be set before the early return; an empty array together with
            // false means nothing was replaced.
            result = [];
            if (node.Stat is not SqlDropProcedure drop)
            {
                return false;
            }

            var res = new List<SqlStat>();
            // DROP PROCEDURE a, b turns into two separate DROP statements, one per name.
            foreach (var name in drop.ProcedureNames)
            {
                // This list is empty when the procedure is unknown or when any of its parameters
                // cannot be classified, and the DROP is then emitted without types.
                var parametersTypes = DropSignatureResolver.GetProcedureParametersType(name, ctx);
                var procedureStart = Sql.DropProcedureStart();

                var flags = Sql.IfNotExists(false);
                var dropStat = Sf.DropProcedure(procedureStart, flags, Sequence.Create<SqlName, SqlComma>(new List<SqlName> { name }, null, false), parametersTypes);

                res.Add(TSql.Stat(dropStat, semicolon: true));
            }

            // If the node before replacement is not a TSqlStat, the assessment marking is skipped.
            var original = ctx.OriginalNode as TSqlStat;
            original?.Stat.MarkTransformation(ctx, AssessmentStatus.Migrated);

            result = [.. res];
            return true;
        }
    }
}
