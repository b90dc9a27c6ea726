using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

/// <summary>
/// Replaces T-SQL "CAST(expr AS xml)" expressions.
/// In Snowflake, this is replaced by the PARSE_XML(expr) function.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCastToXmlReplacer : TSqlSingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override bool IsApplicable(SqlCastSpecification node, TSqlToSnowContext context)
    {
        // search for input pattern: CAST(expr AS xml)
        return node.Target is SqlCastTargetType { TypeTarget.Value: SqlType.Xml } &&

            // we will only handle cases where the left-hand-side target is an expr and not a value specification placeholder
            node.CastOperand.Operand is { HasValue1: true };
    }

    protected override SqlExpr NewNode(SqlCastSpecification node, TSqlToSnowContext ctx)
    {
        // Safe to dereference because IsApplicable required HasValue1.
        var expr = node.CastOperand.Operand.Value1!;
        return TSqlXmlValueEmit.ParseXml(expr);
    }
}
