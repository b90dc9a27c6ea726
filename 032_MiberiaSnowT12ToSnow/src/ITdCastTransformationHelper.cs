/*
 * Turns a TdCast node into a general SqlExpr, using the replacer context.
 */
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface ITdCastTransformationHelper
    {
        SqlExpr TransformTdCast(TdCast node, T12ToSnowReplacerContext ctx);
    }
}
