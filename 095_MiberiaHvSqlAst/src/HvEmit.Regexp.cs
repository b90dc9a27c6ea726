/*
 * Builds a binary expression whose operator is the dialect Regexp operator, made by
 * Instance.Operator with the caller's comments and placed between the left and right operands;
 * CreateRegexp only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvRegexp Regexp(SqlExpr left, SqlExpr right, Comments comments = default)
        {
            return CreateRegexp
            (
                left: left,
                regexp: Instance.Operator(Ast.Operator.Regexp, comments),
                right: right
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvRegexp CreateRegexp(SqlExpr left, HvOperator regexp, SqlExpr right)
        {
            return new HvRegexp
            (
                left: left,
                regexp: regexp,
                right: right
            );
        }
    }
}
