using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Unwraps Druid's MV_TO_ARRAY(x) into its single argument. The function is Druid's
///   explicit expression-to-array conversion; Snowflake has no equivalent and the
///   expression typically already produces an array.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrMvToArrayReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object SelectionKey => "MV_TO_ARRAY";

    /// <summary>
    /// The replacement is the single argument; no conversion is applied around it.
    /// </summary>
    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx) =>
        DrSqlHelper.UnwrapUnaryFunction(node, "MV_TO_ARRAY");
}
