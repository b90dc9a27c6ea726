/*
 * Decides whether a SELECT body's row generator may be rewritten. The body must be decorated as
 * rewritable, and the rewrite is declined only inside a lifted SQL function when the generator
 * rejoins its source.
 */
using Zenletia.Common.AST;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public static class OraRowGeneratorLiftExtensions
    {
        public static bool AdmitsRowGeneratorRewrite(this ICompound selectBody, OraToSnowContext ctx)
            => OraDecorations.IsRewritableRowGenerator(selectBody, ctx.ItemInstance) &&
               !IsRowGeneratorRewriteDeclinedByLift(selectBody, ctx);

        public static bool IsRowGeneratorRewriteDeclinedByLift(this ICompound selectBody, OraToSnowContext ctx)
            => ctx.IsInsideLiftedSqlFunction &&
               OraDecorations.RowGeneratorRejoinsSource(selectBody, ctx.ItemInstance);
    }
}
