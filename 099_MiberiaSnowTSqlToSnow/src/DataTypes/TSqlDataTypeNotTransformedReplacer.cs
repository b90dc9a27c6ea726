/*
 * Replaces a column's data type when it is DATETIMEOFFSET, SMALLDATETIME, GEOMETRY, TIMESTAMP or
 * CURSOR with VARIANT, and attaches an unsupported-data-type issue that names the original type.
 * IsApplicable limits the replacement to types declared directly in a column definition and skips
 * user-defined types. NewNode checks the set again before it replaces anything.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlDataTypeNotTransformedReplacer
    : TSqlSingleReplaceAstDelegate<SqlDataType, SqlDataType, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    private static HashSet<SqlType> UnsupportedDataTypes { get; } =
        [
            SqlType.DateTimeOffset,
            SqlType.SmallDateTime,
            SqlType.Geometry,
            SqlType.Timestamp,
            SqlType.Cursor
        ];

    protected override bool IsApplicable(SqlDataType node, TSqlToSnowContext context)
    {
        // All three conditions must hold, so a listed type used outside a column definition, or a
        // user-defined type, is not matched.
        return UnsupportedDataTypes.Contains(node.Value)
            && context.Parent is SqlColumnDefinition
            && node is not TSqlUserDefinedType;
    }

    protected override SqlDataType? NewNode(SqlDataType node, TSqlToSnowContext ctx)
    {
        // A type a mapper already transformed (TIMESTAMP_TZ, BINARY, ...) is kept.
        if (!UnsupportedDataTypes.Contains(node.Value)) return node;
        // The issue text uses the upper-cased source name, so a smalldatetime column is reported
        // as SMALLDATETIME.
        var typeName = node.GetName().ToUpper();
        var variantType = Sql.VariantType();
        // The issue decoration goes on the new VARIANT node, which is also the node returned.
        EwiProcessor.AddEwiDecoration(variantType, ctx, IssueName.UnsupportedDataType, args: typeName);
        return variantType;
    }
}
