/*
 * Builds the AST node for DROP with an optional IDENTITY keyword before a name, as one item of an
 * ALTER options list. The public method turns plain arguments into keyword tokens and passes them
 * to the internal factory, which only calls the node constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterOptionsDropIdentity:AnsiSQL.AltDropConstraintItem:DROP? IDENTITY?
    //    Name;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterOptionsDropIdentity AlterOptionsDropIdentity(SqlName name, bool? identity = default, Comments comments = default)
        {
            // DROP is always emitted. A null identity falls back to the shared default field, and
            // when the result is true an IDENTITY keyword is emitted; otherwise that slot stays
            // empty.
            return CreateAlterOptionsDropIdentity(
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop,comments),
                 name,
                 (identity == null ? alterOptionsDropIdentityIdentityDefaultValue : identity.Value)
                 ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Identity,comments)
                 : Option<SqlKeyword>.Empty
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropIdentity CreateAlterOptionsDropIdentity(SqlKeyword drop, SqlName name, Option<SqlKeyword> identity)
        {
            return new TdAlterOptionsDropIdentity(drop,name,identity);
        }
    }
}
