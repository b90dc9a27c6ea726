/*
 * Keeps ST_ASGEOJSON calls under the same name and arguments. It returns a copy decorated with a
 * ResponseDiffers issue so output differences are reported.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQStAsGeoJsonReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
{
    protected override object SelectionKey => "ST_ASGEOJSON";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        var result = node.Copy(Sql.SingleNameExpr("ST_ASGEOJSON"), null, ctx);
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ResponseDiffers, Zenletia.Common.AST.CommentPos.Right);
        return result;
    }
}
