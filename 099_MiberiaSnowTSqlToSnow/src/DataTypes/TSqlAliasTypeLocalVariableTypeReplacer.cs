/*
 * Rewrites the data type of a T-SQL local variable declared with a user-defined alias type,
 * replacing it with the type the alias resolves to. It matches only when the type node is the
 * DataType of the nearest enclosing variable declaration. Date and time bases go through the
 * date/time replacer's builder. Any other base type is converted to an AST type and passed to the
 * injected data type mapper.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;

using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.Transact.Sql.Ast.TSqlUserDefinedType,
    Miberia.AnsiSql.AST.SqlDataType,
    Miberia.Snow.TSqlToSnow.TSqlToSnowContext
>;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAliasTypeLocalVariableTypeReplacer : TSqlSingleReplaceAstDelegate<TSqlUserDefinedType, SqlDataType, TSqlToSnowContext>
{
    private readonly ISqlDataTypeMapper dataTypeMapper;

    /// <summary>
    /// Links each date/time base type to the keyword that TSqlDateTimeTypeReplacer uses both to
    /// build the target type and to look up its default precision.
    /// </summary>
    private static readonly IReadOnlyDictionary<SqlType, string> DateTimeKeywords =
        new Dictionary<SqlType, string>
        {
            [SqlType.Date] = "Date",
            [SqlType.Datetime] = "Datetime",
            [SqlType.Time] = "Time",
            [SqlType.DateTime2] = "Datetime2",
            [SqlType.DateTimeOffset] = "Datetimeoffset",
            [SqlType.SmallDateTime] = "Smalldatetime",
        };

    [ImportingConstructor]
    public TSqlAliasTypeLocalVariableTypeReplacer([Import("TSql->Snow")] ISqlDataTypeMapper dataTypeMapper)
    {
        this.dataTypeMapper = dataTypeMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Max;

    protected override bool IsApplicable(TSqlUserDefinedType node, TSqlToSnowContext context)
    {
        if (!IsLocalVariableType(context))
        {
            return false;
        }

        // The original node is preferred when it is a user-defined type, so the lookup uses the
        // name as written even if the node was already rewritten.
        return TSqlAliasTypeBase.TryGetBaseType(context.OriginalNode as TSqlUserDefinedType ?? node, context.SymbolResolver, out _);
    }

    protected override SqlDataType NewNode(TSqlUserDefinedType node, TSqlToSnowContext ctx)
    {
        if (!TSqlAliasTypeBase.TryGetBaseType(
                ctx.OriginalNode as TSqlUserDefinedType ?? node,
                ctx.SymbolResolver,
                out var baseType))
        {
            // If the alias cannot be resolved here, the node is returned unchanged.
            return node;
        }

        if (DateTimeKeywords.TryGetValue(baseType.Value, out var keyword))
        {
            var result = TSqlDateTimeTypeReplacer.BuildTargetDataType(
                keyword,
                GetDateTimePrecision(baseType, keyword));
            // A null result from the builder keeps the original node.
            return result ?? node;
        }

        // As on the column path (TSqlSimpleDataTypeReplacer), a base type the mapper holds no mapping for stays as written.
        var astType = Utils.TSqlTableValuedParameterFlattenBuilder.AstType(baseType);
        return dataTypeMapper.ShouldBeTransformed(astType) ? dataTypeMapper.Transform(astType, ctx) : (SqlDataType)astType;
    }

    private static int? GetDateTimePrecision(SqlSymbolType baseType, string keyword)
    {
        var size = baseType.GetSize();
        // For example, a datetime2 base declared with precision 3 yields 3. Without a declared
        // precision, the default stored under "Datetime2" in SupportedTypes is used.
        return size?.HasPrecision == true
            ? (int)size.Precision
            : TSqlDateTimeTypeReplacer.SupportedTypes[keyword];
    }

    private static bool IsLocalVariableType(TSqlToSnowContext ctx)
    {
        // ReferenceEquals requires the attribute to be the declaration's own DataType object, not
        // merely an equal one.
        return ctx.Parent is SqlDataTypeAttribute declaredDataType &&
               ctx.GetParents().FirstOfType<TSqlLocalVariableDeclare>(ctx)?.DataType is { HasValue: true } dataType &&
               ReferenceEquals(dataType.Value, declaredDataType);
    }
}
