/*
 * Decides when a value assigned to an XML-typed target must be wrapped in PARSE_XML during
 * translation. In preprocessing, MarkWhenImplicitConversionNeeded decorates the value for the
 * current item instance unless it is already XML. At emit time, WrapTransformedValue wraps the
 * transformed expression when that decoration is present, or when a named target local variable
 * resolves to the Xml type and the source is not already XML. A value counts as already XML if it
 * is a CAST to XML, a function whose arguments name the XML type, a null expression, or an
 * expression whose solved type is Xml.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// T-SQL implicit XML conversion support for values assigned to XML-typed targets.
/// </summary>
public static class TSqlXmlImplicitConversion
{
    public static bool IsVariableXmlTyped(string variableName, TSqlPreProcessContext ctx)
    {
        // Variables recorded here during preprocessing count as XML even when the symbol resolver
        // has no Xml-typed symbol for them.
        if (ctx.XmlTypedLocalVariableNames.Contains(variableName))
        {
            return true;
        }

        // A missing symbol yields null, which is unequal to SqlType.Xml, so unknown variables are
        // not treated as XML.
        return ctx.SymbolResolver
            .GetSymbol<ILocalVariableSymbol>(variableName)?.Type == SqlType.Xml;
    }

    /// <summary>
    /// Flag an assignment's value (not the LHS) — XML is not a real Snowflake
    /// type, so <see cref="WrapTransformedValue"/> applies <c>PARSE_XML</c> when the
    /// transformed value emits.
    /// </summary>
    public static void MarkWhenImplicitConversionNeeded(
        SqlExpr? value,
        bool targetIsXml,
        TSqlPreProcessContext ctx)
    {
        if (!targetIsXml || IsAlreadyXml(value, ctx))
        {
            return;
        }

        // The decoration is keyed by ItemInstance, and NeedsImplicitXmlConversionWrap reads it
        // back with the emit context's ItemInstance.
        TSqlDecorations.SetXmlImplicitConversionTarget(value, ctx.ItemInstance);
    }

    public static bool IsAlreadyXml(SqlExpr? value, TSqlPreProcessContext ctx)
    {
        return IsAlreadyXml(value, ctx.SymbolResolver);
    }

    /// <summary>
    /// Resolves the declared type of a <c>table.column</c> indexed column reference
    /// (empty schema) through the symbol resolver; null if it cannot be resolved.
    /// </summary>
    public static SqlSymbolType? ResolveColumnType(string tableName, string? columnName, TSqlPreProcessContext ctx)
    {
        // Null is returned for an unusable table name or an empty column name before any lookup is
        // attempted.
        SqlName? sqlName = TSqlDotNameUtilities.CreateNewTableName(tableName);
        if (sqlName is null || string.IsNullOrEmpty(columnName))
        {
            return null;
        }
        SqlDotName columnDotName = SqlEmit.Instance.DotName(
            sqlName, SqlEmit.Instance.SimpleName(TSqlEmit.Instance.Ident(columnName!)));
        return TSqlTypeSolver.Instance.GetTypeByName(
            columnDotName,
            key => ctx.SymbolResolver.GetSymbol(key),
            null,
            false);
    }

    public static SqlExpr WrapTransformedValue(
        SqlExpr transformed,
        SqlExpr source,
        TSqlToSnowContext ctx,
        string? xmlTargetVariableName = null)
    {
        if (!NeedsImplicitXmlConversionWrap(source, xmlTargetVariableName, ctx))
        {
            return transformed;
        }
        return TSqlXmlValueEmit.ParseXml(transformed);
    }

    private static bool NeedsImplicitXmlConversionWrap(
        SqlExpr source,
        string? xmlTargetVariableName,
        TSqlToSnowContext ctx)
    {
        // A value marked during preprocessing is wrapped without further checks, even when no
        // target variable name is passed.
        if (TSqlDecorations.IsXmlImplicitConversionTarget(source, ctx.ItemInstance))
        {
            return true;
        }
        if (string.IsNullOrEmpty(xmlTargetVariableName))
        {
            return false;
        }
        var targetVariableSymbol = ctx.SymbolResolver
            .GetSymbol<ILocalVariableSymbol>(xmlTargetVariableName);
        // This also returns false when no symbol is found for the name.
        if (targetVariableSymbol?.Type != SqlType.Xml)
        {
            return false;
        }
        return !IsAlreadyXml(source, ctx.SymbolResolver);
    }

    private static bool IsAlreadyXml(SqlExpr value, IAnsiSymbolResolver symbolResolver)
    {
        // An assigned NULL stays bare rather than becoming PARSE_XML(NULL).
        if (NamesXmlTypeTarget(value) || value.IsNullExpression())
        {
            return true;
        }
        SqlSymbolType? type = TSqlTypeSolver.Instance.GetType(
            value,
            key => symbolResolver.GetSymbol(key),
            null,
            true);
        // An expression whose type cannot be solved counts as not XML, so it will be wrapped.
        return type is not null && type == SqlType.Xml;
    }

    private static bool NamesXmlTypeTarget(SqlExpr value)
    {
        if (value is SqlCastSpecification cast
            && cast.Target is SqlCastTargetType { TypeTarget: { } dataType }
            && dataType.Value is SqlType.Xml)
        {
            return true;
        }
        // This covers function calls whose argument list names the XML type, as judged by
        // TSqlXmlConvertTarget.NamesXmlType.
        if (value is SqlFunctionExpr { ArgumentList: { } args }
            && TSqlXmlConvertTarget.NamesXmlType(args))
        {
            return true;
        }
        return false;
    }
}
