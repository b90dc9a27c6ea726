/*
 * Gives a CASE statement that has no ELSE branch an ELSE that raises the exception named
 * case_not_found. This happens only when RSDecorations flags the enclosing procedure as having
 * such a CASE, so a value matching no WHEN branch reaches that RAISE.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// A <see cref="RSToSnow"/> replacer that matches a case statement that is missing an else clause.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCaseWithoutElseReplacer : SingleReplaceAstDelegate<SqlCaseStatement, SqlCaseStatement, RSToSnowContext>
    {
        private const string ExceptionName = "case_not_found";

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlCaseStatement node, RSToSnowContext context) => RSDecorations.IsProcedureHasCaseWithoutElseClause(node, context.ItemInstance);

        protected override SqlCaseStatement NewNode(SqlCaseStatement node, RSToSnowContext ctx)
        {
            // The generated ELSE branch holds exactly one statement: a RAISE of the simple name
            // case_not_found.
            var elseClause = Sql.CaseElseStatement(Sequence.Create<ISqlStatement>(Sf.Stat(Sf.Raise(Sql.SimpleName(Sql.Ident(ExceptionName))))));
            // The new ELSE is wrapped in Option.New because the copy expects an optional ELSE
            // part.
            return node.Copy(elseCase: Option.New(elseClause), trackerTokenSource: ctx);
        }
    }
}
