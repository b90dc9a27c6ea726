/*
 * Builds the node for DROP, then a comma-separated list of names, then CONSTRAINT. The public
 * method fills in the keywords and the list, and the internal factory only constructs the node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterOptionsDropSequenceNameConstraint:AnsiSQL.AltDropConstraintItem:DROP Name^, CONSTRAINT;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterOptionsDropSequenceNameConstraint AlterOptionsDropSequenceNameConstraint(Sequence<SqlName, SqlComma> sequenceName = default, Comments comments = default)
        {
            // A null sequenceName, which is also the default, becomes Sequence.Empty, so the node
            // never holds a null list. An empty list still yields DROP CONSTRAINT, with both
            // keywords sharing the comments.
            return CreateAlterOptionsDropSequenceNameConstraint(
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop,comments),
                 sequenceName is null ? Sequence<SqlName, SqlComma>.Empty : sequenceName,
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint,comments)
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropSequenceNameConstraint CreateAlterOptionsDropSequenceNameConstraint(SqlKeyword drop, Sequence<SqlName, SqlComma> sequenceName, SqlKeyword constraint)
        {
            return new TdAlterOptionsDropSequenceNameConstraint(drop,sequenceName,constraint);
        }
    }
}
