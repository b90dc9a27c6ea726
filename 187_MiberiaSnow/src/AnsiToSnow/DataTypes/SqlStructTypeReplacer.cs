using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

/// <summary>
/// Replacer that handles SQL struct types in column definitions.
/// Single responsibility: Transform struct types into Snowflake VARIANT types.
/// </summary>
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
public class SqlStructTypeReplacer : SingleReplaceAstDelegate<SqlStructType, SqlVariantType, ToSnowContext>
{
    private const string Variant = "VARIANT";
    private readonly IMigrationDataService MigrationDataService;

    /// <summary>
    /// MEF passes null when no IMigrationDataService is exported, so every use of the service must
    /// tolerate null.
    /// </summary>
    [ImportingConstructor]
    public SqlStructTypeReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    protected override bool IsApplicable(SqlStructType node, ToSnowContext context)
    {
        // Only struct types that are column types are replaced; structs elsewhere, such as nested
        // inside another struct, stay as they are.
        return context.Parent is SqlColumnDefinition;
    }

    protected override SqlVariantType NewNode(SqlStructType node, ToSnowContext ctx)
    {
        SqlVariantType varTypeNode = Sql.VariantType();

        // The warning records the source type text, for example STRUCT<INT, VARCHAR(10)>, next to
        // the VARIANT it became.
        EwiProcessor.AddEwiDecoration(varTypeNode, ctx, IssueName.DataTypeConvertedToAnotherDataType, CommentPos.Right,
            $"{node.Struct.Text}<{GetDataType(node)}>",
            Variant);

        // A null service means no migration data, so the interval check is skipped and only the
        // conversion warning is attached.
        IMigrationDataService dataService = MigrationDataService;
        // Only check struct contents for IntervalType when the service explicitly enables it  
        if (dataService != null && dataService.UseIntervalDatatype && ContainsIntervalType(node))
        {
            // Snowflake does not support the Interval data type. Consider using a supported data type for temporal/time-based representation.
            EwiProcessor.AddEwiDecoration(varTypeNode, ctx, IssueName.InvalidSnowflakeDatatypeUsed, CommentPos.Right);
        }
        return varTypeNode;
    }
    /// <summary>
    /// Checks if a struct type or any of its nested struct fields contain an IntervalType.
    /// </summary>
    private bool ContainsIntervalType(SqlStructType node)
    {
        Stack<SqlStructType> structDataTypes = new();
        structDataTypes.Push(node);

        // Instead of using recursion it's used this approach that handles a stack 
        // This avoids StackOverflowException if the struct type (from table file) is incorrect and it has embedded itself as a field       
        while (structDataTypes.Count > 0)
        {
            // The stack has no visited set, so a struct that contains itself would keep being
            // pushed; the early return on an interval is the only other way out.
            SqlStructDefinition structDefinition = structDataTypes.Pop().StructDefinition.Value;
            foreach (SqlStructBody item in structDefinition.Expressions)
            {
                if (IsIntervalType(item.DataType))
                {
                    return true;
                }
                if (item.DataType is SqlStructType structFieldType)
                {
                    structDataTypes.Push(structFieldType);
                }
            }
        }

        return false;
    }

    protected virtual bool IsIntervalType(SqlDataType type)
    {
        return type is SqlIntervalType;
    }

    /// <summary>
    /// Builds the comma-separated field type list shown in the warning, recursing into nested
    /// structs, so deep self-nesting is bounded by the call stack here.
    /// </summary>
    protected virtual string GetDataType(SqlStructType node)
    {
        string structDataType = string.Empty;
        string aux = string.Empty;
        foreach (SqlStructBody item in node.StructDefinition.Value.Expressions)
        {
            // Field types outside these three cases add nothing to the list, so the text can be
            // shorter than the real struct, or empty.
            switch (item.DataType)
            {
                case SqlSimpleDataType basicDataType:
                    structDataType += (structDataType == string.Empty ? GetValue(basicDataType) : ", " + GetValue(basicDataType));
                    break;
                case SqlStructType structType:
                    aux = GetDataType(structType);
                    structDataType += (structDataType == string.Empty ? string.Empty : ", ") + structType.Struct.Text + "<" + aux + ">";
                    break;
                case SqlIntervalType intervalType:
                    string intervalTypeName = intervalType.GetTypeName();
                    structDataType += (structDataType == string.Empty ? intervalTypeName : ", " + intervalTypeName);
                    break;
            }
        }

        return structDataType;
    }
    protected string GetValue(SqlSimpleDataType sdt)
    {
        if (!sdt.DataTypeSize.HasValue)
        {
            return sdt.GetTypeName();
        }
        else
        {
            // If precision is null the output keeps empty parentheses, as in DECIMAL().
            return sdt.GetTypeName() + "(" + sdt.DataTypeSize.Value.TypePrecision?.GetPrecisionValue() + ")";
        }
    }
}
