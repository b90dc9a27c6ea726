/*
 * Rewrites T-SQL table-valued parameters into Snowflake array form. The parameter is declared as
 * an ARRAY, and a reference to it as a table source becomes a derived table over
 * TABLE(FLATTEN(INPUT => parameter)). Column lists are looked up through the symbol resolver in
 * several steps, from the declared user type, from the parameter symbol, and finally by adding the
 * catalog database to the type name. Typed columns are cast to a number or string type. Column
 * names that were only inferred are taken out as text. The parameter is referenced as a host
 * parameter only in Snow Scripting procedure contexts.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlTableValuedParameterArrayRewrite
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Name of the named argument passed to FLATTEN, so the call is built as FLATTEN(INPUT =&gt;
    /// reference).
    /// </summary>
    private const string FlattenInputArgument = "INPUT";

    /// <summary>
    /// FLATTEN output column that holds each array element; every projection reads from it.
    /// </summary>
    private const string FlattenValueColumn = "VALUE";

    /// <summary>
    /// Non-table-valued parameters return false at once. Otherwise the declared user type name is
    /// tried first, and then a lookup by parameter name. On failure, columns is left as an empty
    /// list.
    /// </summary>
    public static bool TryGetColumns(
        TSqlProcedureParameter parameter,
        TSqlToSnowContext ctx,
        out IReadOnlyList<TypedFieldInfo> columns)
    {
        columns = Array.Empty<TypedFieldInfo>();
        if (!parameter.IsTableValuedParameter())
        {
            return false;
        }

        if (parameter.DataType is SqlUserDefinedType userType
            && TryGetColumns(userType.TypeName, ctx.SymbolResolver, CatalogDatabase(ctx), out columns))
        {
            return true;
        }

        // Reached when the data type is not a user-defined type or its lookup found no table
        // columns.
        if (parameter.Name.HasValue
            && TryGetColumnsFromParameterName(parameter.Name.Value, ctx.SymbolResolver, CatalogDatabase(ctx), out columns))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Used when only the parameter name is known. It tries the parameter's symbol first, then the
    /// type name recorded as a decoration on ctx.ItemInstance. That second step needs a non-null
    /// resolver and a non-empty type name.
    /// </summary>
    public static bool TryGetColumns(
        ISqlName parameterName,
        TSqlToSnowContext ctx,
        out IReadOnlyList<TypedFieldInfo> columns)
    {
        if (TryGetColumnsFromParameterName(parameterName, ctx.SymbolResolver, CatalogDatabase(ctx), out columns))
        {
            return true;
        }

        var declaredType = TSqlDecorations.GetTableValuedParameterDeclaredTypeName(parameterName, ctx.ItemInstance);
        if (!string.IsNullOrEmpty(declaredType)
            && ctx.SymbolResolver is not null
            && TryGetCustomTypeColumns(declaredType, ctx.SymbolResolver, CatalogDatabase(ctx), out columns))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only a null decoration counts as failure. A non-null empty list returns true, and
    /// ProjectInferredColumns then projects the bare VALUE column.
    /// </summary>
    public static bool TryGetInferredColumnNames(
        ICompound node,
        TSqlToSnowContext ctx,
        out IReadOnlyList<string> columnNames)
    {
        var inferred = TSqlDecorations.GetTableValuedParameterInferredColumnNames(node, ctx.ItemInstance);
        if (inferred is null)
        {
            columnNames = Array.Empty<string>();
            return false;
        }

        columnNames = inferred;
        return true;
    }

    /// <summary>
    /// Produces a parameter declaration whose type is Snowflake ARRAY, which replaces the table
    /// type.
    /// </summary>
    public static SqlParameterDeclaration BuildArrayParameter(string parameterName)
    {
        return Sf.ParameterDeclaration(
            Sf.ArrayType(),
            Sql.SimpleName(parameterName));
    }

    /// <summary>
    /// Builds a subquery that selects the typed projections from TABLE(FLATTEN(INPUT =&gt; ref))
    /// and carries the alias chosen by OuterOptions. The same name reaches both the FLATTEN input
    /// and the fallback alias.
    /// </summary>
    public static SqlFromElement BuildFlattenFactor(
        TSqlVariableFactor node,
        string parameterName,
        IReadOnlyList<TypedFieldInfo> columns,
        TSqlToSnowContext ctx)
    {
        var flattenCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("FLATTEN"),
            Sql.ArgumentList(Sql.NamedArgument(
                Sql.SimpleName(FlattenInputArgument),
                ParameterReference(parameterName, ctx))));
        var tableValuedCall = Sql.TableValuedFunctionCall(
            Sql.SimpleName("TABLE"),
            Sql.ArgumentList(Sql.Argument(flattenCall)));
        var selectBody = Sql.SelectBody(
            null,
            ProjectColumns(columns),
            [Sql.FromClause(true, [tableValuedCall])]);
        var select = Sql.Select(selectBody);

        return Sql.DerivedTableFactor(
            Sql.SubQuery(select, true, true),
            OuterOptions(node, parameterName));
    }

    /// <summary>
    /// Same shape as the typed overload, but the projections come from inferred column names and
    /// are all produced as text.
    /// </summary>
    public static SqlFromElement BuildFlattenFactor(
        TSqlVariableFactor node,
        string parameterName,
        IReadOnlyList<string> columnNames,
        TSqlToSnowContext ctx)
    {
        var flattenCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("FLATTEN"),
            Sql.ArgumentList(Sql.NamedArgument(
                Sql.SimpleName(FlattenInputArgument),
                ParameterReference(parameterName, ctx))));
        var tableValuedCall = Sql.TableValuedFunctionCall(
            Sql.SimpleName("TABLE"),
            Sql.ArgumentList(Sql.Argument(flattenCall)));
        var selectBody = Sql.SelectBody(
            null,
            ProjectInferredColumns(columnNames),
            [Sql.FromClause(true, [tableValuedCall])]);
        var select = Sql.Select(selectBody);

        return Sql.DerivedTableFactor(
            Sql.SubQuery(select, true, true),
            OuterOptions(node, parameterName));
    }

    /// <summary>
    /// A non-empty CustomDatabaseName overrides the resolver's current database. With no custom
    /// name and a null resolver, the result is null, and the qualified retry is skipped.
    /// </summary>
    private static string CatalogDatabase(TSqlToSnowContext ctx)
        => string.IsNullOrEmpty(ctx.CustomDatabaseName)
            ? ctx.SymbolResolver?.CurrentDatabase
            : ctx.CustomDatabaseName;

    /// <summary>
    /// When the parameter symbol's type yields no columns, including a table type with empty
    /// contents, the parameter name itself is tried as a type name.
    /// </summary>
    private static bool TryGetColumnsFromParameterName(
        ISqlName parameterName,
        IAnsiSymbolResolver? resolver,
        string? catalogDatabase,
        out IReadOnlyList<TypedFieldInfo> columns)
    {
        columns = Array.Empty<TypedFieldInfo>();
        if (resolver is null)
        {
            return false;
        }

        var symbol = resolver.GetSymbol<IParameterSymbol>(parameterName);
        if (symbol is not null && TryGetColumnsFromSymbolType(symbol.Type, resolver, catalogDatabase, out columns))
        {
            return true;
        }

        return TryGetColumns(parameterName, resolver, catalogDatabase, out columns);
    }

    /// <summary>
    /// Tries the Source-format name, then the Normalized one, and each of these can also be retried
    /// with the catalog prefix. As a last step, the ISqlName is resolved directly as a custom type.
    /// </summary>
    private static bool TryGetColumns(
        ISqlName typeName,
        IAnsiSymbolResolver? resolver,
        string? catalogDatabase,
        out IReadOnlyList<TypedFieldInfo> columns)
    {
        columns = Array.Empty<TypedFieldInfo>();
        if (resolver is null)
        {
            return false;
        }

        if (TryGetCustomTypeColumns(typeName.GetName(NameFormat.Source), resolver, catalogDatabase, out columns)
            || TryGetCustomTypeColumns(typeName.GetName(NameFormat.Normalized), resolver, catalogDatabase, out columns))
        {
            return true;
        }

        var customType = resolver.GetSymbol<ISqlCustomTypeSymbol>(typeName);
        return TryGetColumnsFromKind(customType, out columns);
    }

    /// <summary>
    /// First resolves the name as given. If that fails and a catalog database is known, it retries
    /// once with the database prepended, for example "dbo.OrderList" with catalog "Sales" becomes
    /// "Sales.dbo.OrderList".
    /// </summary>
    private static bool TryGetCustomTypeColumns(
        string typeName,
        IAnsiSymbolResolver resolver,
        string? catalogDatabase,
        out IReadOnlyList<TypedFieldInfo> columns)
    {
        var customType = resolver.GetSymbol<ISqlCustomTypeSymbol>(typeName);
        if (TryGetColumnsFromKind(customType, out columns))
        {
            return true;
        }

        if (string.IsNullOrEmpty(catalogDatabase))
        {
            return false;
        }

        var qualifiedPrefix = catalogDatabase + ".";
        // A name that already starts with the prefix, compared case-insensitively (for example
        // "sales.dbo.OrderList"), is not prefixed a second time.
        if (typeName.StartsWith(qualifiedPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        customType = resolver.GetSymbol<ISqlCustomTypeSymbol>(qualifiedPrefix + typeName);
        return TryGetColumnsFromKind(customType, out columns);
    }

    /// <summary>
    /// A table type supplies its columns directly. A user-defined type is looked up again by its
    /// custom type name. Any other symbol type fails.
    /// </summary>
    private static bool TryGetColumnsFromSymbolType(
        SqlSymbolType type,
        IAnsiSymbolResolver resolver,
        string? catalogDatabase,
        out IReadOnlyList<TypedFieldInfo> columns)
    {
        if (type is SqlTableTypeSymbolType tableType)
        {
            return TryGetColumnsFromTableType(tableType, out columns);
        }

        if (type is SqlUserDefinedSymbolType userType)
        {
            return TryGetCustomTypeColumns(userType.CustomType, resolver, catalogDatabase, out columns);
        }

        columns = Array.Empty<TypedFieldInfo>();
        return false;
    }

    private static bool TryGetColumnsFromKind(
        ISqlCustomTypeSymbol? customType,
        out IReadOnlyList<TypedFieldInfo> columns)
    {
        // Only custom types whose Kind is a table type count. A null symbol or a scalar alias type
        // gives false.
        if (customType?.Kind is SqlTableTypeSymbolType tableType)
        {
            return TryGetColumnsFromTableType(tableType, out columns);
        }

        columns = Array.Empty<TypedFieldInfo>();
        return false;
    }

    private static bool TryGetColumnsFromTableType(
        SqlTableTypeSymbolType tableType,
        out IReadOnlyList<TypedFieldInfo> columns)
    {
        columns = Array.Empty<TypedFieldInfo>();
        // Null or empty contents are treated as not found, so callers go on to their next lookup
        // strategy instead of emitting a subquery with no columns.
        if (tableType.Contents is null || tableType.Contents.Count == 0)
        {
            return false;
        }

        columns = tableType.Contents;
        return true;
    }

    private static SqlExpr ParameterReference(string parameterName, TSqlToSnowContext ctx)
    {
        var reference = Sql.SingleNameExpr(parameterName);
        if (UsesHostParameterBind(ctx))
        {
            return Sql.HostParameterName(reference);
        }

        return reference;
    }

    /// <summary>
    /// Returns false when the context is not migrating to Snow Scripting, is emitting an inline SQL
    /// UDF body, is inside a table-valued function, or uses the ToSsFunction pattern. Otherwise the
    /// first function or procedure creation met among the parents decides. If neither is found, the
    /// result is true.
    /// </summary>
    private static bool UsesHostParameterBind(TSqlToSnowContext ctx)
    {
        if (!ctx.ShouldMigrateToSnowScript
            || ctx.ShouldEmitInlineSqlUdfBody
            || ctx.IsInTableValuedFunction
            || ctx.FunctionPattern?.Pattern == Common.FunctionTargetTransformation.ToSsFunction)
        {
            return false;
        }

        foreach (var parent in ctx.GetParents())
        {
            if (parent is SqlCreateFunction)
            {
                return false;
            }

            if (parent is SqlCreateProcedure)
            {
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// A single column is read as the whole element, because the array then holds scalars. With
    /// several columns, each is read from VALUE by semi-structured access. For example, Id int and
    /// [Name] nvarchar give CAST(VALUE-field Id AS number) AS Id and CAST(VALUE-field Name AS
    /// string) AS Name.
    /// </summary>
    private static List<SqlExpr> ProjectColumns(IReadOnlyList<TypedFieldInfo> columns)
    {
        var projections = new List<SqlExpr>(columns.Count);
        var valueColumn = Sql.SingleNameExpr(FlattenValueColumn);

        if (columns.Count == 1)
        {
            projections.Add(AliasedCast(valueColumn, columns[0]));
            return projections;
        }

        foreach (var column in columns)
        {
            var childPath = Sf.SemiStructuredAccessExpression(
                valueColumn,
                Sql.SimpleName(SnowflakeColumnName(column.ItemName)));
            projections.Add(AliasedCast(childPath, column));
        }

        return projections;
    }

    private static List<SqlExpr> ProjectInferredColumns(IReadOnlyList<string> columnNames)
    {
        var valueColumn = Sql.SingleNameExpr(FlattenValueColumn);
        // With no names, the untouched element is projected without an alias.
        if (columnNames.Count == 0)
        {
            return [valueColumn];
        }

        var projections = new List<SqlExpr>(columnNames.Count);
        foreach (var columnName in columnNames)
        {
            var outputName = SnowflakeColumnName(columnName);
            var objectCheck = Sql.FunctionExpr(
                Sql.SingleNameExpr("IS_OBJECT"),
                Sql.ArgumentList(Sql.Argument(valueColumn)));
            var childPath = Sf.SemiStructuredAccessExpression(
                valueColumn,
                Sql.SimpleName(outputName));
            var objectChildText = Sql.CastSpecification(
                Sql.CastOperand(childPath),
                Sql.CastTargetType(Sf.StringType()));
            var scalarText = Sql.CastSpecification(
                Sql.CastOperand(valueColumn),
                Sql.CastTargetType(Sf.StringType()));
            // IFF lets one projection handle both element shapes. If VALUE is an object, the named
            // field is cast to text; otherwise the whole scalar VALUE is cast to text, so every
            // column gets that same value.
            var outputValue = Sql.FunctionExpr(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(
                    Sql.Argument(objectCheck),
                    Sql.Argument(objectChildText),
                    Sql.Argument(scalarText)));
            projections.Add(Sql.ExprAlias(
                outputValue,
                Sql.AsClause(Sql.SimpleName(outputName), true)));
        }

        return projections;
    }

    private static SqlExpr AliasedCast(SqlExpr source, TypedFieldInfo column)
    {
        var outputName = SnowflakeColumnName(column.ItemName);
        var cast = Sql.CastSpecification(
            Sql.CastOperand(source),
            Sql.CastTargetType(MapType(column.SymbolType)));
        return Sql.ExprAlias(cast, Sql.AsClause(Sql.SimpleName(outputName), true));
    }

    /// <summary>
    /// A null type falls back to string. The integer, bit, decimal, floating and money types map to
    /// the number type, and every other type, dates included, is emitted as string.
    /// </summary>
    private static SqlDataType MapType(SqlSymbolType? symbolType)
    {
        if (symbolType is null)
        {
            return Sf.StringType();
        }

        return symbolType.Value switch
        {
            SqlType.Int
                or SqlType.Tinyint
                or SqlType.Smallint
                or SqlType.Bigint
                or SqlType.Bit
                or SqlType.Serial
                or SqlType.Decimal
                or SqlType.Numeric
                or SqlType.Float
                or SqlType.Real
                or SqlType.Double
                or SqlType.Money
                or SqlType.SmallMoney => Sf.NumberType(),
            _ => Sf.StringType()
        };
    }

    /// <summary>
    /// Removes exactly one surrounding pair of brackets, for example "[Order Id]" becomes "Order
    /// Id", so Snowflake field names and aliases match the JSON keys. Names shorter than two
    /// characters or without both brackets are returned unchanged.
    /// </summary>
    private static string SnowflakeColumnName(string itemName)
    {
        if (itemName.Length >= 2 && itemName[0] == '[' && itemName[^1] == ']')
        {
            return itemName[1..^1];
        }

        return itemName;
    }

    /// <summary>
    /// An existing AS correlation name on the variable factor is kept. Without one, the parameter
    /// name becomes the derived table's alias.
    /// </summary>
    private static List<ISqlTableFactorOption> OuterOptions(TSqlVariableFactor node, string parameterName)
    {
        var correlationName = node.GetOption<SqlAsCorrelationName>();
        return correlationName is null
            ? [Sql.AsCorrelationName(correlationName: Sql.SimpleName(parameterName))]
            : [correlationName];
    }
}
