/*
 * Builds an EVALUATE USING clause node around an edition option. The internal method passes the
 * EVALUATE and USING keywords and the option to the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        /// <summary>
        /// When no option is given, a default one is built through
        /// Instance.EvaluationEditionOption(), which is called without the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraEvaluationEditionClause EvaluationEditionClause(OraEvaluationEditionOption evaluationEditionOption = default, Comments comments = default)
            => CreateEvaluationEditionClause(Instance.Keyword(Ast.Keyword.Evaluate, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Using, comments), evaluationEditionOption ?? Instance.EvaluationEditionOption());
        [ExcludeFromCodeCoverage]
        internal OraEvaluationEditionClause CreateEvaluationEditionClause(OraKeyword evaluate, SqlKeyword @using, OraEvaluationEditionOption evaluationEditionOption)
            => new OraEvaluationEditionClause(evaluate, @using, evaluationEditionOption);
    }
}
