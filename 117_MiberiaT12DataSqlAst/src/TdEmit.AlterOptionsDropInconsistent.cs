/*
 * Builds the node for the fixed clause DROP INCONSISTENT REFERENCES. The public method has no
 * choices to make and only creates the three keyword tokens for the internal factory.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterOptionsDropInconsistent:AnsiSQL.AltDropConstraintItem:DROP INCONSISTENT REFERENCES;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterOptionsDropInconsistent AlterOptionsDropInconsistent(Comments comments = default)
        {
            // DROP and REFERENCES come from the AnsiSql keyword set through SqlEmit. INCONSISTENT
            // comes from this class's own Instance and the T12Data Keyword enum, so the middle
            // token is a TdKeyword. All three share the same comments object.
            return CreateAlterOptionsDropInconsistent(
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop,comments),
                 Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Inconsistent,comments),
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.References,comments)
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropInconsistent CreateAlterOptionsDropInconsistent(SqlKeyword drop, TdKeyword inconsistent, SqlKeyword references)
        {
            return new TdAlterOptionsDropInconsistent(drop,inconsistent,references);
        }
    }
}
