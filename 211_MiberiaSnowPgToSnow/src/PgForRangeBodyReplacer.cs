/*
 * Converts a PostgreSQL FOR-loop integer range header into the Snowflake form by building a new
 * range body from the same bounds, reverse flag and step.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgForRangeBodyReplacer : SingleReplaceAstDelegate<PgForRangeBody, SfForRangeBody, PgToSnowContext>
    {
        protected override SfForRangeBody NewNode(PgForRangeBody node, PgToSnowContext ctx)
        {
            // The optional REVERSE keyword becomes a plain boolean that is true only when the
            // keyword was present, and a missing BY step is passed as null.
            return Sf.ForRangeBody(node.LeftExpr, node.RightExpr, node.Reverse.HasValue, node.ByExpr.HasValue? node.ByExpr.Value : null);
        }
    }
}
