/*
 * Rebuilds the RETURNS clause of a function whose symbol resolves to an inline table-valued
 * function into an explicit RETURNS TABLE column list. Column names and types come first from the
 * expanded columns recorded on the SELECT returned by the body, which is found by walking through
 * CTEs, parentheses, nested queries and the left side of set operations. When that is not
 * available, names come from the symbol's columns and types from the context's FunctionColumns.
 * Types are looked up by 1-based column index, and a missing type becomes a string type with a
 * warning. The new clause is flagged as not resolvable when no columns are built, or when symbol
 * columns are used while the SELECT still holds a star.
 */
using System;
using CommentPos = Zenletia.Common.AST.CommentPos;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF;

/// <summary>
/// Replacer for <see cref="SqlReturnsClause" /> node.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlReturnsClauseReplacer : TSqlSingleReplaceAstDelegate<SqlReturnsClause, SqlReturnsClause, TSqlToSnowContext>
{
    private readonly ISqlDataTypeMapper TypeMapper;
    private readonly TSqlToSnowNameTransformer nameTransformer;

    [ImportingConstructor]
    public TSqlReturnsClauseReplacer(
        [Import("TSql->Snow", typeof(ISqlDataTypeMapper))]
        ISqlDataTypeMapper typeMapper,
        TSqlToSnowNameTransformer nameTransformer)
    {
        TypeMapper = typeMapper;
        this.nameTransformer = nameTransformer;
    }
    protected override bool IsApplicable(SqlReturnsClause node, TSqlToSnowContext context)
    {
        // The parent must be both a signature-bearing and a named element, and the resolver must
        // find an inline table-valued function symbol for it; NewNode repeats these casts without
        // checking them again.
        return context.Parent is ISqlNodeWithSignatureDefinition and ISqlNamedElement parentNode
            && context.SymbolResolver.GetSymbol<IInlineTableValuedFunction>(parentNode) is not null;
    }
    protected override SqlReturnsClause NewNode(SqlReturnsClause node, TSqlToSnowContext ctx)
    {
        var function = (ISqlNodeWithSignatureDefinition)ctx.Parent!;
        var symbol = ctx.SymbolResolver.GetSymbol<IInlineTableValuedFunction>((ISqlNamedElement)function);
        var columnDefinitions = new List<ISqlTableElement>();
        // Prefer the expanded column names and types of the body's returned SELECT, so each
        // column definition in the RETURNS TABLE header carries the source column's type.
        var returnedSelectBody = GetColumnDefiningSelectBody(function);
        // If no column-defining SELECT is found, expandedColumnNames stays null, which both
        // selects the symbol branch and enables the star check further down.
        var expandedColumnNames = returnedSelectBody == null
            ? null
            : TSqlDecorations.GetExpandedFunctionColumnNames(returnedSelectBody, ctx.ItemInstance);
        if (returnedSelectBody != null && expandedColumnNames != null)
        {
            // The column types are keyed by 1-based column index.
            var columnTypes = TSqlDecorations.GetExpandedFunctionColumnTypes(returnedSelectBody, ctx.ItemInstance);
            // The index starts at 1 and grows once per name, so the third name looks up key 3 in
            // columnTypes.
            var columnIndex = 1;
            foreach (var originalColumnName in expandedColumnNames)
            {
                var columnName = nameTransformer.TransformNameString(originalColumnName);
                columnDefinitions.Add(Sql.ColumnDefinition(
                    Sql.SimpleName(columnName),
                    ObtainDataType(columnName, columnTypes, ref ctx, columnIndex++)));
            }
        }
        else if (symbol is not null)
        {
            var columnIndex = 1;
            foreach (var column in symbol.Columns)
            {
                // Symbol column names go through TransformColumnName, which can recover a
                // string-literal alias, while expanded names are only passed through the name
                // transformer.
                var columnName = TransformColumnName(column.Name);
                columnDefinitions.Add(Sql.ColumnDefinition(
                    Sql.SimpleName(columnName),
                    ObtainDataType(columnName, ctx.FunctionColumns, ref ctx, columnIndex++)));
            }
        }
        var returnTypeValue = Sql.TableElementList(columnDefinitions);
        var newReturnsTypeValue = TSql.ReturnsTableType(variableName: null, tableElementList: returnTypeValue);
        // Flag the definition when no column list could be built, or when the column list
        // comes from the symbol while the returned SELECT still holds a star.
        if (!columnDefinitions.Any()
            || ((expandedColumnNames is null) && symbol is not null && HasUnexpandedStar(function, symbol)))
        {
            EwiProcessor.AddEwiDecoration(newReturnsTypeValue, ctx!, IssueName.DataDefinitionColumnListNotResolvable);
        }
        return Sql.ReturnsClause(newReturnsTypeValue);
    }

    /// <summary>
    /// Returns the transformed name when it is a valid identifier. Otherwise it tries to decode a
    /// string-literal alias from the raw symbol name, respells that alias as an identifier and
    /// transforms it again. If decoding yields null, the invalid transformed name is returned
    /// unchanged.
    /// </summary>
    private string TransformColumnName(string symbolName)
    {
        var transformed = nameTransformer.TransformNameString(symbolName);
        if (SqlIdent.IsValidIdentifier(transformed))
        {
            return transformed;
        }
        var originalAlias = TSqlStringLiteralAliasIdent.DecodeColumnName(symbolName);
        return originalAlias is not null
            ? nameTransformer.TransformNameString(TSqlStringLiteralAliasIdent.SpellAsIdentifier(originalAlias))
            : transformed;
    }

    /// <summary>
    /// True only when the SELECT has an asterisk item and every symbol column name matches,
    /// ignoring case, an alias or bare column name among the other items. For SELECT *, a AS x with
    /// symbol columns [x] this gives true, and with [x, y] it gives false. A symbol with no columns
    /// makes All true, so any star then gives true.
    /// </summary>
    private static bool HasUnexpandedStar(ISqlNodeWithSignatureDefinition function, IInlineTableValuedFunction symbol)
    {
        var selectBody = GetColumnDefiningSelectBody(function);
        if (selectBody is null)
        {
            return false;
        }

        var namedByItems = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var starred = false;

        foreach (var selectItem in selectBody.Columns)
        {
            if (selectItem is ISqlSelectAllColumns { HasAsterisk: true })
            {
                starred = true;
                continue;
            }

            if (selectItem is ISqlColumnAlias aliased)
            {
                namedByItems.Add(aliased.GetAliasName());
            }
            else if (selectItem is SqlExprName bare)
            {
                namedByItems.Add(bare.GetName());
            }
        }

        return starred && symbol.Columns.All(column => namedByItems.Contains(column.Name));
    }

    /// <summary>
    /// Only a CREATE FUNCTION with a routine body whose first statement is a RETURN of a subquery
    /// is inspected; every other shape yields null.
    /// </summary>
    private static SqlSelectBody? GetColumnDefiningSelectBody(ISqlNodeWithSignatureDefinition function)
    {
        if (function is not SqlCreateFunction { Body.HasValue: true, Body.Value: TSqlRoutineBody body }
            || body.Statements is not { Count: > 0 } statements
            || statements[0] is not TSqlStat { Stat: SqlReturnStatement { ReturnValue.Value: SqlSubQuery subQuery } })
        {
            return null;
        }
        ISqlStatement expression = subQuery.QueryExpression;
        while (true)
        {
            switch (expression)
            {
                case SqlWithCte withCte:
                    expression = withCte.Statement;
                    continue;
                case TSqlParenthesizedSelect parenthesized:
                    expression = parenthesized.SetQuery;
                    continue;
                case SqlNestedQuery nestedQuery:
                    expression = nestedQuery.Select;
                    continue;
                // Only the left operand of a set operation is followed, so its column list stands
                // for the whole operation.
                case SqlSetOperation setOperation:
                    expression = setOperation.Left;
                    continue;
                case SqlSelect selectExpr:
                    return selectExpr.SelectBody;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Resolves the SQL type node to emit for a column in the RETURNS TABLE definition, looking the column up by its
    /// 1-based index.
    /// </summary>
    /// <returns>
    /// The type mapped to Snowflake; a TEXT type for CLR types; otherwise a string type decorated with a warning
    /// naming the column when no type is known.
    /// </returns>
    private SqlDataType ObtainDataType(
        string columnName,
        Dictionary<int, SqlSymbolType>? columnTypes,
        ref TSqlToSnowContext ctx,
        int index)
    {
        // A missing dictionary or a missing index falls through to the warned string type. A CLR
        // type becomes TEXT, and any other type is flattened to an AST type and passed through the
        // type mapper.
        if (columnTypes is not null && columnTypes.TryGetValue(index, out var dataType))
        {
            return dataType.Value == SqlType.CLR_TYPE
                ? Sf.TextType()
                : TypeMapper?.Transform(Utils.TSqlTableValuedParameterFlattenBuilder.AstType(dataType), ctx, false)!;
        }
        var result = Sf.StringType();
        // The warning names the column and is placed to the right of the type.
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.VarcharMaxMigrationWarning, CommentPos.Right, [columnName]);
        return result;
    }
}
