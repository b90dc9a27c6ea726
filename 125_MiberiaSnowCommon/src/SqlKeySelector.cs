/*
 * Supplies lookup keys for SQL function-call nodes and returns null for any other node. The first
 * key is the upper-cased last name part, with quotes removed, or UNDEFINED for an unrecognized
 * name shape. The next key is the lower-cased name in simple or simple-qualified form.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
namespace Miberia.Snow.Common
{
    public class SqlKeySelector : KeySelector
    {
        protected override object GetFirstKey(ICompound node, out object nextKeyContext)
        {
            nextKeyContext = null;
            if (node is SqlFunctionExpr sqlFunctionExpr)
            {
                switch (sqlFunctionExpr.Name)
                {
                    case SqlSingleNameExpr sqlSingleNameExpr:
                        return LiteralEmitterUtils.RemoveQuotes(sqlSingleNameExpr.Name.Text.ToUpperInvariant());
                    case SqlQualifiedNameExpr sqlQualifiedNameExpr:
                        return LiteralEmitterUtils.RemoveQuotes(sqlQualifiedNameExpr.GetEnd().Text.ToUpperInvariant());
                    case SqlMemberAccessExpr sqlMemberAccessExpr:
                        // Member-access names are upper-cased but, unlike the other cases, keep
                        // their quotes.
                        return sqlMemberAccessExpr.GetEnd().Text.ToUpperInvariant();
                    case SqlExprName sqlExprName:
                        return LiteralEmitterUtils.RemoveQuotes(sqlExprName.GetName(NameFormat.Simple).ToUpperInvariant());
                    default:
                        return "UNDEFINED";
                }
            }

            return nextKeyContext;
        }

        protected override object GetNextKey(ICompound node, ref object nextKeyContext)
        {
            // Both methods reset nextKeyContext to null, so no context is carried from one key to
            // the next.
            nextKeyContext = null;
            if (node is not SqlFunctionExpr sqlFunctionExpr)
                return nextKeyContext;

            return sqlFunctionExpr.GetName().GetName(NameFormat.Simple | NameFormat.SimpleQualified).ToLowerInvariant();
        }
    }
}
