/*
 * Builds the node for a name that may be either a cast or a function call, holding the name
 * expression and an argument list.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //TdAmbiguousCastOrFunction:AnsiSQL.SqlClassOrPrefixPropertyAccess:
    //    Name! (ArgumentList!)?!;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAmbiguousCastOrFunction AmbiguousCastOrFunction(SqlExpr name, SqlArgumentList argumentList = default)
        {
            // A null argumentList is replaced by SqlEmit's ArgumentList() called with no
            // arguments, so the node always holds a list. The name is a general SqlExpr and is
            // passed through unchanged.
            return CreateAmbiguousCastOrFunction(name,argumentList ?? SqlEmit.Instance.ArgumentList());
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAmbiguousCastOrFunction CreateAmbiguousCastOrFunction(SqlExpr name, SqlArgumentList argumentList)
        {
            return new TdAmbiguousCastOrFunction(name,argumentList);
        }
    }
}
