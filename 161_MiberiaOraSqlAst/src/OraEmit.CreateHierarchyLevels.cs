/*
 * Builds hierarchy-related expression nodes: an ANCESTOR AT LEVEL node that holds a level
 * reference, and a hierarchy function call assembled from its name, parentheses, member expression
 * and hierarchy reference.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        /// <summary>
        /// ANCESTOR comes from this class's keyword set, while AT and LEVEL come from SqlEmit's.
        /// All three share the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAncestorAtLevel AncestorAtLevel(SqlName levelRef, Comments comments = default)
            => CreateAncestorAtLevel(Instance.Keyword(Ast.Keyword.Ancestor, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.At, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Level, comments), levelRef);
        [ExcludeFromCodeCoverage]
        internal OraAncestorAtLevel CreateAncestorAtLevel(OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef)
            => new OraAncestorAtLevel(ancestor, at, level, levelRef);
        /// <summary>
        /// The function name enum becomes a node through Instance.HierFunctionName. The parts are
        /// then passed in this order: name, left parenthesis, member expression, HIERARCHY, OF,
        /// hierarchy reference, right parenthesis. Every keyword and punctuator shares the caller's
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAvHierExpression AvHierExpression(HierFunctionName functionName, OraMemberExpression memberExpression, SqlName hierarchyRef, Comments comments = default)
            => CreateAvHierExpression(Instance.HierFunctionName(functionName, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), memberExpression, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Hierarchy, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Of, comments), hierarchyRef, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }
}
