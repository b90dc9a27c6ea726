/*
 * Builds an edition option node holding only the EDITION keyword. The public method creates that
 * keyword from this class's keyword set with the caller's comments, then calls the internal
 * factory.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraEvaluationEditionOption EvaluationEditionOption(Comments comments = default)
            => CreateEvaluationEditionOption(Instance.Keyword(Ast.Keyword.Edition, comments));
        [ExcludeFromCodeCoverage]
        internal OraEvaluationEditionOption CreateEvaluationEditionOption(OraKeyword edition)
            => new OraEvaluationEditionOption(edition);
    }
}
