using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSAutonomousTransactionReplacer : BaseCommentOutEwiReplacer<SqlDeclarationItemWithSemiColon, OraToSnowContext>
    {
        public override PriorityLevel SCPriority { get => PriorityLevel.VeryHigh; }

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        {
            // Declarations that failed to parse are skipped so they are not commented twice.
            return node.Item is OraPlPragmaAutonomousTransaction && !node.Item.IsError;
        }

        protected override IssueName IssueToApply(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            if (OraAutonomousScopedTransactionHelper.IsPairableAutonomousRoutine(ctx))
            {
                return PragmaAutonomousTransactionCommentedOut;
            }

            return PragmaAutonomousTransactionCommentedOutUnpaired;
        }

        protected override string[] EwiArguments(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            // Both issues name the package and the subprogram (<%package%>.<%subprogram%>).
            return [ctx.CurrentPackageName, ctx.ProcedureOrFunctionName];
        }
    }
}
