/*
 * Extends the shared ANSI struct-type replacer for BigQuery input. It also applies when a STRUCT
 * is the target type of a CAST. It treats an ARRAY of INTERVAL as an interval type. It builds the
 * struct's type text by walking its fields and recursing into nested structs.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Replace a <code>STRUCT</code> type construction, for example:
/// <code>CAST(4 AS STRUCT&lt;INT64,INT32&gt;)</code>
/// <code>CONTRACT STRUCT&lt;INT64,INT32&gt;</code>
/// </summary>
[Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class BQStructTypeReplacer : AnsiToSnow.DataTypes.SqlStructTypeReplacer
{
    [ImportingConstructor]
    public BQStructTypeReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService) : base(migrationDataService)
    {
    }

    protected override bool IsApplicable(SqlStructType node, ToSnowContext context)
    {
        // A cast target is accepted even when the base test rejects the node.
        return base.IsApplicable(node, context) || context.Parent is SqlCastTargetType;
    }

    protected override bool IsIntervalType(SqlDataType type)
    {
        // Only one array level is checked here; every other type goes to the base test.
        if (type is SqlArrayType arrayType && arrayType.DataType is SqlIntervalType)
        {
            return true;
        }

        return base.IsIntervalType(type);
    }

    /// <summary>
    /// Each field adds one entry, and the entries are joined with ", ". A field whose data type
    /// matches none of the four cases adds nothing.
    /// </summary>
    protected override string GetDataType(SqlStructType node)
    {
        List<string> structItemEntries = new();

        // Visit each property/type of the original struct.
        foreach (SqlStructBody structBodyEntry in node.StructDefinition.Value.Expressions)
        {
            switch (structBodyEntry.DataType)
            {
                case SqlSimpleDataType simpleDataTypeNode:
                    // Simple types are converted through GetValue instead of being copied by name.
                    structItemEntries.Add(GetValue(simpleDataTypeNode));
                    break;

                case SqlStructType structTypeNode:
                    // A nested struct recurses, producing its keyword text wrapped around the
                    // inner list, such as `STRUCT<a, b>` at any depth.
                    structItemEntries.Add($"{structTypeNode.Struct.Text}<{GetDataType(structTypeNode)}>");
                    break;

                case SqlArrayType arrayTypeNode:
                    // An array's element type is written by its type name without conversion or
                    // recursion.
                    structItemEntries.Add($"{arrayTypeNode.Array.Text}<{arrayTypeNode.DataType.GetTypeName()}>");
                    break;

                case SqlIntervalType intervalTypeNode:
                    structItemEntries.Add(intervalTypeNode.GetTypeName());
                    break;
            }
        }

        return string.Join(", ", structItemEntries);
    }
}
