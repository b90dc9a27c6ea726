/*
 * Decorates each bare name expression spelled FOUND, compared case-insensitively, with the
 * statement category current in the context, recording which kind of statement is in effect where
 * FOUND is read.
 */
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{


    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgFoundExpressionPreProcess : BaseSearchAstDelegate<SqlSingleNameExpr, PgToSnowPreProcessContext>
    {
        protected override void Visit(SqlSingleNameExpr node, PgToSnowPreProcessContext ctx)
        {
            if (node.Name.Text.Equals("FOUND", StringComparison.OrdinalIgnoreCase))
            {
                PgDecorations.SetDecorationFoundExpression(node, ctx.ItemInstance, ctx.StatementCategory);
            }
        }
    }
}
