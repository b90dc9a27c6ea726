/*
 * Rewrites the default of any column typed TIMESTAMP as an explicit cast to a timestamp type. The
 * default names CURRENT_DATE and CURRENT_TIMESTAMP are first normalised to CURRENT_TIMESTAMP, and
 * any other expression is cast as it stands. The target type keeps the column's precision, falling
 * back to 6. When a time-zone qualifier is present, the injected LocalTimeZoneTransformation
 * builds the type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Tables;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraColumnDefaultTimestampReplacer : OraSingleReplaceAstDelegate<OraDefaultClause, SqlDefaultClause, OraToSnowContext>
{
    private const string CurrentDate = "CURRENT_DATE";
    private const string CurrentTimestamp = "CURRENT_TIMESTAMP";

    /// <summary>
    /// This is supplied through the importing constructor during composition and is used only for
    /// timestamps that carry a time-zone qualifier.
    /// </summary>
    private readonly LocalTimeZoneTransformation localTimeZoneTransformation;

    [ImportingConstructor]
    public OraColumnDefaultTimestampReplacer(LocalTimeZoneTransformation localTimeZoneTransformation)
    {
        this.localTimeZoneTransformation = localTimeZoneTransformation;
    }

    protected override bool IsApplicable(OraDefaultClause node, OraToSnowContext context)
    {
        var oraDataType = OraToSnowTableUtils.GetParentColumnDefinitionType(context);
        // Only the column type is checked, so every default expression on a TIMESTAMP column is
        // rewritten.
        return oraDataType is SqlDateTimeType { DateTime: SqlTimestamp };
    }

    protected override SqlDefaultClause NewNode(OraDefaultClause node, OraToSnowContext ctx)
    {
        // The null-forgiving operator relies on IsApplicable having matched this same type.
        var timestampNode = (SqlDateTimeType)OraToSnowTableUtils.GetParentColumnDefinitionType(ctx)!;
        var inputExpression = ((SqlDefaultOptionExpression)node.DefaultOption.Value).ValueExpression;

        if (inputExpression is SqlSingleNameExpr inputExpressionSingleName)
        {
            var inputExpressionName = inputExpressionSingleName.Name.Text;

            if (inputExpressionName.Equals(CurrentDate, StringComparison.OrdinalIgnoreCase) ||
                inputExpressionName.Equals(CurrentTimestamp, StringComparison.OrdinalIgnoreCase))
            {
                // For example, DEFAULT current_date becomes a cast of CURRENT_TIMESTAMP.
                inputExpression = Sql.SingleNameExpr(Sql.Ident(CurrentTimestamp));
            }

            // Decorations of the original name move onto the replacement. When the name was not
            // replaced, they are copied onto the same node.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(inputExpression, inputExpressionSingleName);
        }

        var sqlDateTime = Sql.DateTimeType(GetDateTimeNode((SqlTimestamp)timestampNode.DateTime));

        return Ora.DefaultClause(defaultOption: Sql.DefaultOptionExpression(Sql.ExplicitCast(inputExpression, sqlDateTime)));
    }

    private SqlDateTime GetDateTimeNode(SqlTimestamp inputTimestampNode)
    {
        // IMPORTANT NOTE: Timestamp default precision in Oracle is 6
        var timePrecision = inputTimestampNode.TimePrecision.Value
            ?? Sql.DataTypeSize(Sql.LiteralPrecision(6));

        // For example, TIMESTAMP(3) WITH TIME ZONE goes to the transformation with precision 3,
        // while plain TIMESTAMP yields TIMESTAMP(6).
        return inputTimestampNode.WithWithoutTimeZone.HasValue
            ? localTimeZoneTransformation.GetTimestampTimezoneNode(inputTimestampNode, timePrecision)
            : Sql.Timestamp(timePrecision);
    }
}
