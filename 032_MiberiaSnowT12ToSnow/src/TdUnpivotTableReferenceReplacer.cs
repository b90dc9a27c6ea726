namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

/// <summary>
/// Replaces an UNPIVOT whose IN columns have differing SQL types.
///
/// UNPIVOT requires every IN column to share one data type. When the host table's
/// column types are known and diverge, this replacer pins an explicit (non-star)
/// projection that casts the IN columns to a common target type chosen by a fixed
/// precedence rule; types that cannot be unified get the UNPIVOT_TYPES_NOT_UNIFIED EWI.
///
/// When the host is a name that does not resolve to a table symbol (e.g. a CTE name)
/// or its IN column types are unknown, no column types are available to pin and it
/// emits the UNPIVOT_TYPES_NOT_UNIFIED NORVEVEX instead. When the table columns share one
/// type it leaves the UNPIVOT untouched. String-literal aliases in the IN list are
/// applied by renaming the source columns.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdUnpivotTableReferenceReplacer : TdSingleReplaceAstDelegate<SqlPivotUnpivotTableReference, SqlPivotUnpivotTableReference, T12ToSnowReplacerContext, TdUnpivotTypeUnificationLocalContext>
{
    /// <summary>
    /// Column name passed as the function name of the EXCLUDE argument list built in
    /// BuildExcludeProjection.
    /// </summary>
    private const string ExcludeArgument = "EXCLUDE";
    private const string Asterisk = "*";
    /// <summary>
    /// Widest NUMBER precision; an integer column counts as NUMBER(38, 0), and a mix whose integral
    /// digits plus target scale exceed it goes to DOUBLE instead.
    /// </summary>
    private const int MaxNumberPrecision = 38;
    /// <summary>
    /// Scale assumed for a NUMBER declared without a scale, e.g. NUMBER(10) or bare NUMBER counts
    /// as scale 18.
    /// </summary>
    private const int UnspecifiedExactNumberScale = 18;
    /// <summary>
    /// Fractional-seconds digits assumed for a timestamp declared without precision.
    /// </summary>
    private const int BareTimestampPrecision = 6;
    /// <summary>
    /// Marks a missing precision or scale so it can still be compared; GetIntegralDigits treats any
    /// negative precision as 38 digits.
    /// </summary>
    private const long UndefinedSize = -1L;

    /// <summary>
    /// DECFLOAT is kept out of this set; GetKeywordFamily puts it with the approximate numerics.
    /// </summary>
    private static readonly HashSet<SqlType> ExactNumericTypes = new HashSet<SqlType>
    {
        SqlType.Byteint,
        SqlType.Tinyint,
        SqlType.Smallint,
        SqlType.Int,
        SqlType.Integer,
        SqlType.Int8,
        SqlType.Bigint,
        SqlType.Dec,
        SqlType.Decimal,
        SqlType.Number,
        SqlType.Numeric,
    };

    /// <summary>
    /// Binary floats only; their presence is what picks TO_DOUBLE over DECFLOAT when numerics are
    /// mixed.
    /// </summary>
    private static readonly HashSet<SqlType> BinaryApproximateTypes = new HashSet<SqlType>
    {
        SqlType.Float,
        SqlType.Float4,
        SqlType.Float8,
        SqlType.Real,
        SqlType.Double,
        SqlType.DoublePrecision,
    };

    private static readonly HashSet<SqlType> CharacterTypes = new HashSet<SqlType>
    {
        SqlType.Char,
        SqlType.Character,
        SqlType.CharVarying,
        SqlType.CharacterVarying,
        SqlType.Varchar,
        SqlType.NChar,
        SqlType.NVarchar,
        SqlType.NCharVarying,
        SqlType.NationalCharacter,
        SqlType.String,
        SqlType.LongVarchar,
    };

    private static readonly HashSet<SqlType> TimestampNtzTypes = new HashSet<SqlType>
    {
        SqlType.Timestamp,
        SqlType.Timestampntz,
        SqlType.Timestamp_NTZ,
    };

    private static readonly HashSet<SqlType> TimestampTzTypes = new HashSet<SqlType>
    {
        SqlType.Timestamptz,
    };

    /// <summary>Integral digits of the integer types; their scale is always zero.</summary>
    private static readonly Dictionary<SqlType, int> IntegerDigitWidths = new Dictionary<SqlType, int>
    {
        [SqlType.Byteint] = 3,
        [SqlType.Tinyint] = 3,
        [SqlType.Smallint] = 5,
        [SqlType.Int] = 10,
        [SqlType.Integer] = 10,
        [SqlType.Int8] = 19,
        [SqlType.Bigint] = 19,
    };

    /// <summary>
    /// Compared with SetEquals in Classify, so the DOUBLE/DECFLOAT path is taken only when these
    /// two families and nothing else occur.
    /// </summary>
    private static readonly HashSet<UnpivotTypeFamily> ExactAndApproximateNumeric = new HashSet<UnpivotTypeFamily>
    {
        UnpivotTypeFamily.ExactNumeric,
        UnpivotTypeFamily.ApproximateNumeric,
    };

    /// <summary>
    /// Decides the action once and stores it in localCtx; NewNode only carries it out. Every true
    /// result sets localCtx; every false result leaves it default.
    /// </summary>
    protected override bool IsApplicable(SqlPivotUnpivotTableReference node, T12ToSnowReplacerContext context, out TdUnpivotTypeUnificationLocalContext localCtx)
    {
        localCtx = default;

        if (node.PivotUnpivot is not SqlUnpivotOperation unpivot)
        {
            return false;
        }

        // IN column names in FOR-header order (matched case-insensitively) and the
        // literal renames; any other IN list is left untouched.
        if (!TryGetInColumnNames(unpivot, out var inColumnNames) ||
            !TryCollectRenames(unpivot, out var renamePairs))
        {
            return false;
        }

        var hasRenames = renamePairs.Count > 0;

        // Checked after the rename scan, so a malformed literal alias already made this return
        // false.
        if (IsMultiMeasure(unpivot))
        {
            // A multi-measure UNPIVOT is left untouched.
            return false;
        }

        // A host that is not a direct table (e.g. a subquery) binds to no table
        // symbol: only a rename rewrites it.
        if (node.TableReference is not SqlTableOrQueryFactor tableFactor)
        {
            if (!hasRenames)
            {
                return false;
            }

            // Action None with a null symbol: the rename goes through a pass-through select or the
            // EXCLUDE projection.
            localCtx = CreateLocalContext(TdUnpivotTypeAction.None, 0, inColumnNames, null, renamePairs);
            return true;
        }

        // A host that does not resolve to a table symbol is a CTE: its
        // columns are unknown to the catalog, so report the NORVEVEX by action.
        if (!TryGetTableSymbol(tableFactor, context, out var resolvedTableSymbol))
        {
            // Without renames there is nothing to rewrite, so only the NORVEVEX is attached.
            localCtx = hasRenames
                ? CreateLocalContext(TdUnpivotTypeAction.None, 0, inColumnNames, null, renamePairs)
                : TdUnpivotTypeUnificationLocalContext.UnresolvedNorvevex();
            return true;
        }

        // If the IN columns cannot all be resolved to catalog type symbols the types
        // are not available to pin: a rename still applies, otherwise the NORVEVEX is reported.
        if (!TryResolveInColumnTypes(resolvedTableSymbol, inColumnNames, out var inColumnTypes))
        {
            // The symbol is kept here so the rename projection can list its columns explicitly.
            localCtx = hasRenames
                ? CreateLocalContext(TdUnpivotTypeAction.None, 0, inColumnNames, resolvedTableSymbol, renamePairs)
                : TdUnpivotTypeUnificationLocalContext.UnresolvedNorvevex();
            return true;
        }

        // targetScale is the NUMBER scale for CastNumber and the timestamp precision for the
        // timestamp casts; it is 0 otherwise.
        var (action, targetScale) = Classify(inColumnTypes);

        // Types already coherent: only a rename rewrites; otherwise leave it untouched.
        if (action == TdUnpivotTypeAction.None && !hasRenames)
        {
            return false;
        }

        localCtx = CreateLocalContext(action, targetScale, inColumnNames, resolvedTableSymbol, renamePairs);
        return true;
    }

    protected override SqlPivotUnpivotTableReference NewNode(SqlPivotUnpivotTableReference node, T12ToSnowReplacerContext ctx, ref TdUnpivotTypeUnificationLocalContext localCtx)
    {
        // Types that cannot be unified (or are unknown) are reported; when there is
        // also a rename, keep both the diagnostic and the rewrite.
        if (localCtx.Action == TdUnpivotTypeAction.EmitEwi || localCtx.Action == TdUnpivotTypeAction.EmitUnresolvedNorvevex)
        {
            // The decoration goes on the IN clause of the original node, which is then copied
            // along with the rename.
            MarkTypesNotUnified(node, ctx, localCtx.Action);

            if (localCtx.RenamePairs.Count == 0)
            {
                return node;
            }
        }

        // A rename takes precedence over a cast: BuildRenamedSource itself applies the wrap via
        // BuildProjectionFromSymbol when a symbol is known.
        if (localCtx.RenamePairs.Count > 0)
        {
            var renamedSource = BuildRenamedSource(
                node.TableReference,
                localCtx,
                ctx);
            return node.Copy(renamedSource, null, ctx);
        }

        // Reached only with a cast action, which needs a resolved table symbol; an untouched node
        // is returned otherwise.
        if (node.TableReference is not SqlTableOrQueryFactor originalSource || localCtx.TableSymbol is null)
        {
            // Nothing to wrap without a table symbol.
            return node;
        }

        var wrappedSource = BuildWrappedSource(
            originalSource,
            localCtx.TableSymbol,
            localCtx);

        return node.Copy(wrappedSource, null, ctx);
    }

    private void MarkTypesNotUnified(
        SqlPivotUnpivotTableReference node,
        T12ToSnowReplacerContext ctx,
        TdUnpivotTypeAction action)
    {
        if (node.PivotUnpivot is not SqlUnpivotOperation unpivot)
        {
            return;
        }

        // The NORVEVEX marks types that are unknown; the EWI marks known types that cannot be unified.
        var issueName = action == TdUnpivotTypeAction.EmitUnresolvedNorvevex
            ? IssueName.UnpivotTypesNotUnifiedNorvevex
            : IssueName.UnpivotTypesNotUnifiedEwi;
        base.EwiProcessor.AddEwiDecoration(
            unpivot.For.InClause,
            ctx,
            issueName,
            CommentPos.Start);
    }

    private static TdUnpivotTypeUnificationLocalContext CreateLocalContext(
        TdUnpivotTypeAction action,
        int targetScale,
        ImmutableList<string> inColumnNames,
        ITableSymbol? tableSymbol,
        Dictionary<string, string> renamePairs) =>
        new(action, targetScale, inColumnNames, tableSymbol,
            renamePairs.ToImmutableDictionary(StringComparer.OrdinalIgnoreCase));

    /// <summary>Collects the rename map as (IN column, unquoted literal) pairs. Returns false when an aliased entry has no column name or an empty literal, so the UNPIVOT is left untouched.</summary>
    private static bool TryCollectRenames(
        SqlUnpivotOperation unpivot,
        out Dictionary<string, string> renamePairs)
    {
        renamePairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // Assumes an item list; TryGetInColumnNames has already rejected a subquery before this
        // runs.
        foreach (var item in unpivot.For.InClause.ItemsOrSubquery.Value1.Items)
        {
            if (item is not TdUnpivotInItem t12Item)
            {
                continue;
            }

            if (!t12Item.AsLiteral.HasValue)
            {
                continue;
            }

            if (!TdPivotUnpivotHelper.TryGetInColumnName(t12Item, out var inColumn) || string.IsNullOrEmpty(inColumn))
            {
                return false;
            }

            var literal = t12Item.AsLiteral.Value.Literal.Text;
            // An alias that is empty once its quotes are removed rejects the whole UNPIVOT rather
            // than producing an empty identifier.
            var value = LiteralEmitterUtils.RemoveQuotes(literal);
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // A repeated IN column keeps the last literal.
            renamePairs[inColumn] = value;
        }

        return true;
    }

    private static SqlTableReference BuildRenamedSource(
        SqlTableReference tableReference,
        TdUnpivotTypeUnificationLocalContext localCtx,
        T12ToSnowReplacerContext context)
    {
        // A select subquery host is renamed in place when every renamed column has a named
        // projection; otherwise it is wrapped in an outer select.
        if (tableReference is SqlDerivedTableFactor originalDerived &&
            originalDerived.DerivedTable is SqlSubQuery originalSubQuery &&
            originalSubQuery.QueryExpression is SqlSelect originalSelect &&
            TryRewriteSelectList(originalSelect, localCtx.RenamePairs, context, out var rewrittenSelect))
        {
            return originalDerived.Copy(
                Sql.SubQuery(rewrittenSelect, true, true),
                null,
                context);
        }

        // With no symbol the outer select relies on EXCLUDE, so the column list does not need to
        // be known.
        var projections = localCtx.TableSymbol is null
            ? BuildExcludeProjection(localCtx)
            : BuildProjectionFromSymbol(localCtx.TableSymbol, localCtx);

        var select = Sql.SelectBody(
            null,
            projections,
            Sql.SelectBodySequence(Sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(tableReference))));
        // The new derived table gets no correlation name, unlike the one made by
        // BuildWrappedSource.
        var subQuery = Sql.SubQuery(Sql.Select(select), true, true);

        return Sql.DerivedTableFactor(subQuery);
    }

    private static bool TryRewriteSelectList(
        SqlSelect select,
        ImmutableDictionary<string, string> renamePairs,
        T12ToSnowReplacerContext context,
        out SqlSelect rewrittenSelect)
    {
        rewrittenSelect = select;

        var unmatched = new HashSet<string>(
            renamePairs.Keys,
            StringComparer.OrdinalIgnoreCase);

        var rewrittenColumns = new List<SqlExpr>();

        foreach (var column in select.SelectBody.Columns)
        {
            // A wildcard projection cannot be rewritten column by column.
            if (column is ISqlSelectAllColumns { HasAsterisk: true })
            {
                return false;
            }

            if (TryGetSelectColumnName(column, out var columnName) &&
                renamePairs.TryGetValue(columnName, out var alias))
            {
                // An existing alias is replaced, not nested: only the underlying expression is
                // kept.
                var valueExpr = column is SqlExprAlias columnAlias
                    ? columnAlias.Expr
                    : column;

                rewrittenColumns.Add(
                    Sql.ExprAlias(valueExpr, Sql.AsClause(
                        TdPivotUnpivotHelper.QuotedIdentifier(alias), true)));
                unmatched.Remove(columnName);
                continue;
            }

            rewrittenColumns.Add(column);
        }

        // Skip when some renamed IN column has no matching projection, keeping the
        // derived subquery untouched.
        if (unmatched.Count > 0)
        {
            return false;
        }

        rewrittenSelect = select.Copy(
            select.SelectBody.Copy(null, rewrittenColumns, null, context),
            null,
            null,
            null,
            context);
        return true;
    }

    private static bool TryGetSelectColumnName(SqlExpr column, out string columnName)
    {
        columnName = string.Empty;
        if (column is SqlSingleNameExpr nameExpr)
        {
            // Matching against renamePairs is case-insensitive because of the dictionary's
            // comparer.
            columnName = nameExpr.GetName(NameFormat.MinimumRepresentation);
            return true;
        }

        if (column is SqlExprAlias aliasExpr)
        {
            // An aliased projection is matched by its alias name.
            columnName = aliasExpr.Alias.Value.Name.GetName(NameFormat.MinimumRepresentation);
            return true;
        }

        return false;
    }

    /// <summary>The explicit projection: every column passes through with its own
    /// type; the IN columns are wrapped to the common type when the action needs it.
    /// No star expansion.</summary>
    private static List<SqlExpr> BuildProjectionFromSymbol(
        ITableSymbol tableSymbol,
        TdUnpivotTypeUnificationLocalContext localCtx)
    {
        // Column symbols are emitted in catalog order, so the source column order is kept in the
        // projection.
        var wrapped = new HashSet<string>(localCtx.InColumnNames, StringComparer.OrdinalIgnoreCase);
        var projections = new List<SqlExpr>();

        foreach (var column in tableSymbol.Symbols?.OfType<IColumnSymbol>() ?? Array.Empty<IColumnSymbol>())
        {
            var columnRef = Sql.SingleNameExpr(column.Name);

            // A rename with action None keeps the bare column reference and only aliases it.
            var renderedColumnRef = wrapped.Contains(column.Name) && RequiresValueWrap(localCtx.Action)
                ? WrapValueColumn(columnRef, localCtx)
                : columnRef;

            if (localCtx.RenamePairs.TryGetValue(column.Name, out var alias))
            {
                projections.Add(Sql.ExprAlias(renderedColumnRef,
                    Sql.AsClause(TdPivotUnpivotHelper.QuotedIdentifier(alias), true)));
                continue;
            }

            // A wrapped column keeps its own name through an alias.
            projections.Add(renderedColumnRef is not SqlSingleNameExpr
                ? Sql.ExprAlias(renderedColumnRef, Sql.AsClause(Sql.SimpleName(column.Name), true))
                : renderedColumnRef);
        }

        // A table without column symbols falls back to the EXCLUDE projection.
        return projections.Count > 0
            ? projections
            : BuildExcludeProjection(localCtx);
    }

    /// <summary>Projection for a source without known column symbols: every column
    /// except the renamed IN columns, followed by those columns under their new
    /// names.</summary>
    private static List<SqlExpr> BuildExcludeProjection(TdUnpivotTypeUnificationLocalContext localCtx)
    {
        var arguments = new List<SqlArgumentBase>();
        foreach (var inColumnName in localCtx.InColumnNames)
        {
            if (localCtx.RenamePairs.ContainsKey(inColumnName))
            {
                // Only renamed IN columns are excluded; the unrenamed ones pass through the star
                // unchanged.
                arguments.Add(Sql.Argument(Sql.SingleNameExpr(inColumnName)));
            }
        }

        var excludeList = Sql.FunctionExpr(Sql.SingleNameExpr(ExcludeArgument), Sql.ArgumentList(arguments));
        var projections = new List<SqlExpr> { Sf.SelectAsterisk(Sql.SingleNameExpr(Asterisk), excludeList, null, null) };

        foreach (var inColumnName in localCtx.InColumnNames)
        {
            if (localCtx.RenamePairs.TryGetValue(inColumnName, out var renamedColumn))
            {
                projections.Add(
                    Sql.ExprAlias(
                        Sql.SingleNameExpr(inColumnName),
                        Sql.AsClause(TdPivotUnpivotHelper.QuotedIdentifier(renamedColumn), true)));
            }
        }

        return projections;
    }

    /// <summary>
    /// Only the cast actions change values; None and the diagnostic actions project columns as they
    /// are.
    /// </summary>
    private static bool RequiresValueWrap(TdUnpivotTypeAction action)
        => action is TdUnpivotTypeAction.ToDouble or TdUnpivotTypeAction.CastDecfloat
        or TdUnpivotTypeAction.CastNumber or TdUnpivotTypeAction.CastTimestampNtz
        or TdUnpivotTypeAction.CastTimestampTz;

    private static SqlDerivedTableFactor BuildWrappedSource(
        SqlTableOrQueryFactor originalSource,
        ITableSymbol tableSymbol,
        TdUnpivotTypeUnificationLocalContext localCtx)
    {
        var wrappedColumnNames = new HashSet<string>(localCtx.InColumnNames, StringComparer.OrdinalIgnoreCase);
        var projections = new List<SqlExpr>();

        foreach (var column in tableSymbol.Symbols?.OfType<IColumnSymbol>() ?? Array.Empty<IColumnSymbol>())
        {
            var columnName = column.Name;
            var columnRef = Sql.SingleNameExpr(columnName);

            // Columns outside the IN list pass through bare, so everything but the IN columns
            // keeps its own type.
            if (!wrappedColumnNames.Contains(columnName))
            {
                projections.Add(columnRef);
                continue;
            }

            projections.Add(
                Sql.ExprAlias(
                    WrapValueColumn(columnRef, localCtx),
                    Sql.AsClause(Sql.SimpleName(columnName), true)));
        }

        var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(originalSource));
        var select = Sql.SelectBody(
            null,
            projections,
            Sql.SelectBodySequence(fromClause));
        var subQuery = Sql.SubQuery(Sql.Select(select), true, true);
        // The subquery takes the source's alias or table name so outer references to the table
        // still bind.
        var aliasClause = Sql.AsCorrelationName(null, Sql.SimpleName(GetSourceName(originalSource)));

        return Sql.DerivedTableFactor(subQuery, TableFactorOptionEmitter.CreateSequence(aliasClause));
    }

    private static string GetSourceName(SqlTableOrQueryFactor originalSource)
    {
        if (originalSource.HasOptionType<SqlAsCorrelationName>())
        {
            var aliasClause = originalSource.GetOption<SqlAsCorrelationName>();
            return aliasClause.CorrelationName.Value.GetName(NameFormat.WithoutQuotes | NameFormat.WithoutSchemaName | NameFormat.WithoutDatabaseName);
        }

        return originalSource.TableOrQuery.GetName(NameFormat.Simple);
    }

    private static SqlExpr WrapValueColumn(SqlSingleNameExpr columnRef, TdUnpivotTypeUnificationLocalContext localCtx)
    {
        if (localCtx.Action == TdUnpivotTypeAction.ToDouble)
        {
            var toDoubleArg = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(columnRef) });
            return Sql.FunctionExpr(Sql.SingleNameExpr("TO_DOUBLE"), toDoubleArg);
        }

        if (localCtx.Action == TdUnpivotTypeAction.CastDecfloat)
        {
            // DECFLOAT takes no size clause: no precision/scale.
            return CastTo(columnRef, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Decfloat), null));
        }

        // For the timestamp casts TargetScale carries the smallest declared precision, e.g.
        // TIMESTAMP(3) and TIMESTAMP(6) cast to TIMESTAMP_NTZ(3).
        var precisionArgument = Sql.DataTypeSize(
            Sql.LiteralPrecision((SqlLiteral)localCtx.TargetScale));

        if (localCtx.Action == TdUnpivotTypeAction.CastTimestampNtz)
        {
            return CastTo(columnRef, Sql.DateTimeType(Sql.TimestampNTZ(precisionArgument)));
        }

        if (localCtx.Action == TdUnpivotTypeAction.CastTimestampTz)
        {
            return CastTo(columnRef, Sql.DateTimeType(Sf.TimestampTZ(precisionArgument)));
        }

        // CastNumber: NUMBER(38, scale), e.g. DECIMAL(10,2) with INTEGER gives NUMBER(38, 2).
        var decimalType = Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Number),
            Sql.DataTypeSize(
                Sql.LiteralPrecision((SqlLiteral)MaxNumberPrecision),
                true,
                Sql.LiteralPrecision((SqlLiteral)localCtx.TargetScale)));
        return CastTo(columnRef, decimalType);
    }

    private static SqlExpr CastTo(SqlSingleNameExpr columnRef, SqlDataType targetType)
        => Sql.CastSpecification(Sql.CastOperand(columnRef), Sql.CastTargetType(targetType));

    /// <summary>
    /// Multi-measure UNPIVOT declares more than one value column — either an explicit
    /// multi-column UNPIVOTED COLUMNS list or IN items that all carry multiple columns.
    /// </summary>
    private static bool IsMultiMeasure(SqlUnpivotOperation unpivot)
    {
        if (unpivot.UnpivotedColumns.HasValue2 && unpivot.UnpivotedColumns.Value2.ColumnNames.Count > 1)
        {
            return true;
        }

        if (!unpivot.For.InClause.ItemsOrSubquery.HasValue1)
        {
            return false;
        }

        // Mixed single- and multi-column items are not counted as multi-measure; every item must
        // carry several columns.
        return unpivot.For.InClause.ItemsOrSubquery.Value1.Items.All(item =>
            item is TdUnpivotInItem t12Item
            && t12Item.Columns.HasValue2
            && t12Item.Columns.Value2.ColumnNames.Count > 1);
    }

    /// <summary>
    /// Collects the explicit IN column names in FOR-header order and verifies every
    /// item is a bare column (string-literal aliases allowed). Returns false when the
    /// IN list is a subquery, empty, or any item is not a single named column — those
    /// cases are left untouched.
    /// </summary>
    private static bool TryGetInColumnNames(SqlUnpivotOperation unpivot, out ImmutableList<string> names)
    {
        names = ImmutableList<string>.Empty;

        if (!unpivot.For.InClause.ItemsOrSubquery.HasValue1)
        {
            return false;
        }

        var inColumns = new List<string>();
        foreach (var item in unpivot.For.InClause.ItemsOrSubquery.Value1.Items)
        {
            if (!TdPivotUnpivotHelper.TryGetInColumnName(item, out var name) || string.IsNullOrEmpty(name))
            {
                return false;
            }

            inColumns.Add(name);
        }

        // An empty IN list is left untouched.
        if (!inColumns.Any())
        {
            return false;
        }

        names = inColumns.ToImmutableList();
        return true;
    }

    private static bool TryGetTableSymbol(
        SqlTableOrQueryFactor tableFactor,
        T12ToSnowReplacerContext context,
        [NotNullWhen(true)] out ITableSymbol? tableSymbol)
    {
        var tableName = tableFactor.TableOrQuery.GetName(NameFormat.WithoutQuotes | NameFormat.WithoutSchemaName | NameFormat.WithoutDatabaseName);
        // The lookup uses only the bare table name, without schema or database.
        tableSymbol = context.SymbolResolver.GetSymbol<ITableSymbol>(tableName);
        return tableSymbol is not null;
    }

    /// <summary>
    /// Resolves the host table's IN columns to catalog type symbols, one per IN column
    /// in order. Returns false unless each IN column maps to a known symbol with a
    /// non-null type — matching is case-insensitive.
    /// </summary>
    private static bool TryResolveInColumnTypes(
        ITableSymbol tableSymbol,
        ImmutableList<string> inColumnNames,
        out List<SqlSymbolType> types)
    {
        types = new List<SqlSymbolType>();

        var typesByName = new Dictionary<string, SqlSymbolType>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in tableSymbol.Symbols?.OfType<IColumnSymbol>() ?? Array.Empty<IColumnSymbol>())
        {
            if (column.Type is not null)
            {
                // Columns with a null type are left out, so a reference to one of them makes the
                // resolution fail.
                typesByName[column.Name] = column.Type;
            }
        }

        foreach (var name in inColumnNames)
        {
            if (!typesByName.TryGetValue(name, out var type))
            {
                return false;
            }

            types.Add(type);
        }

        // Always true once the loop finishes, since TryGetInColumnNames has rejected an empty
        // list.
        return types.Any();
    }

    /// <summary>Fixed precedence rule: coherent types need no change; a mix of exact
    /// and approximate numerics goes to DOUBLE when a binary float is present, else to
    /// DECFLOAT; differing exact numerics collapse to NUMBER with the widest scale (or
    /// DOUBLE when that does not fit); differing timestamps take the smallest
    /// precision; any other mix emits the EWI diagnostic.</summary>
    private static (TdUnpivotTypeAction, int) Classify(List<SqlSymbolType> types)
    {
        var families = new HashSet<UnpivotTypeFamily>();
        foreach (var type in types)
        {
            families.Add(GetFamily(type));
        }

        // A mix of exact and approximate numerics; a mix that also has any other family goes to
        // the EWI below.
        if (families.SetEquals(ExactAndApproximateNumeric))
        {
            var hasApproximateNumeric = types.Exists(type => BinaryApproximateTypes.Contains(type.Value));
            return hasApproximateNumeric
                ? (TdUnpivotTypeAction.ToDouble, 0)
                : (TdUnpivotTypeAction.CastDecfloat, 0);
        }

        if (families.Count > 1)
        {
            return (TdUnpivotTypeAction.EmitEwi, 0);
        }

        switch (families.First())
        {
            case UnpivotTypeFamily.Character:
            case UnpivotTypeFamily.Date:
                // Character and date mixes count as coherent whatever their lengths are.
                return (TdUnpivotTypeAction.None, 0);

            case UnpivotTypeFamily.ApproximateNumeric:
                return MixesBinaryApproximateWithDecfloat(types)
                    ? (TdUnpivotTypeAction.ToDouble, 0)
                    : (TdUnpivotTypeAction.None, 0);

            case UnpivotTypeFamily.ExactNumeric:
                return ClassifyExactNumeric(types);

            case UnpivotTypeFamily.TimestampNtz:
                return ClassifyTimestamp(types, TdUnpivotTypeAction.CastTimestampNtz);

            case UnpivotTypeFamily.TimestampTz:
                return ClassifyTimestamp(types, TdUnpivotTypeAction.CastTimestampTz);

            default:
                // Other types must match on keyword, precision and scale to count as coherent.
                return AreOtherTypesIdentical(types)
                    ? (TdUnpivotTypeAction.None, 0)
                    : (TdUnpivotTypeAction.EmitEwi, 0);
        }
    }

    private static (TdUnpivotTypeAction, int) ClassifyExactNumeric(List<SqlSymbolType> types)
    {
        if (AreExactNumericTypesSnowflakeCompatible(types))
        {
            return (TdUnpivotTypeAction.None, 0);
        }

        // Example: DECIMAL(20,4) and BIGINT give scale 4 and integral digits max(16, 19) = 19; 19
        // + 4 = 23 ≤ 38, so the result is NUMBER(38, 4). DECIMAL(38,10) with BIGINT needs 28 + 10
        // = 38 and still fits.
        var targetScale = types.Max(GetExactNumericScale);
        var integralDigits = types.Max(GetIntegralDigits);

        return integralDigits + targetScale > MaxNumberPrecision
            ? (TdUnpivotTypeAction.ToDouble, 0)
            : (TdUnpivotTypeAction.CastNumber, targetScale);
    }

    private static (TdUnpivotTypeAction, int) ClassifyTimestamp(
        List<SqlSymbolType> types,
        TdUnpivotTypeAction castAction)
    {
        // Precision is the declared precision (fractional-seconds digits) carried
        // in the catalog snapshot. When those declared precisions already match,
        // the unpivot is already type-coherent and nothing to do.
        var precisions = types.Select(GetTimestampPrecision).ToList();

        if (precisions.Distinct().Count() == 1)
        {
            return (TdUnpivotTypeAction.None, 0);
        }

        // The smallest precision is chosen, so the cast can truncate fractional seconds on wider
        // columns.
        return (castAction, precisions.Min());
    }

    private static UnpivotTypeFamily GetFamily(SqlSymbolType type)
    {
        // A bare NUMBER is checked before the keyword lookup and is grouped with the approximate
        // numerics.
        if (TdDecfloatLiteral.IsBareNumber(type))
        {
            return UnpivotTypeFamily.ApproximateNumeric;
        }

        return GetKeywordFamily(type.Value);
    }

    /// <summary>True when the types mix a binary FLOAT/REAL/DOUBLE with a
    /// DECFLOAT.</summary>
    private static bool MixesBinaryApproximateWithDecfloat(List<SqlSymbolType> types)
    {
        var hasApproximate = false;
        var hasDecfloat = false;

        foreach (var type in types)
        {
            // A DECFLOAT is recognised from the type's image, not from its SqlType keyword.
            if (TdDecfloatLiteral.IsDecfloatImage(type))
            {
                hasDecfloat = true;
            }

            if (BinaryApproximateTypes.Contains(type.Value))
            {
                hasApproximate = true;
            }

            if (hasApproximate && hasDecfloat)
            {
                return true;
            }
        }

        return false;
    }

    private static UnpivotTypeFamily GetKeywordFamily(SqlType type)
    {
        if (ExactNumericTypes.Contains(type))
        {
            return UnpivotTypeFamily.ExactNumeric;
        }

        if (BinaryApproximateTypes.Contains(type) || type == SqlType.DecFloat)
        {
            return UnpivotTypeFamily.ApproximateNumeric;
        }

        if (CharacterTypes.Contains(type))
        {
            return UnpivotTypeFamily.Character;
        }

        if (TimestampNtzTypes.Contains(type))
        {
            return UnpivotTypeFamily.TimestampNtz;
        }

        if (TimestampTzTypes.Contains(type))
        {
            return UnpivotTypeFamily.TimestampTz;
        }

        if (type == SqlType.Date)
        {
            return UnpivotTypeFamily.Date;
        }

        return UnpivotTypeFamily.Other;
    }

    /// <summary>Exact numerics that all land on the same Snowflake NUMBER(precision, scale).</summary>
    private static bool AreExactNumericTypesSnowflakeCompatible(List<SqlSymbolType> types)
    {
        // types is never empty here, because Classify is only reached with at least one resolved
        // type.
        var first = GetSnowflakeNumberIdentity(types[0]);
        return types.TrueForAll(type =>
        {
            var identity = GetSnowflakeNumberIdentity(type);
            return identity.Item1 == first.Item1 && identity.Item2 == first.Item2;
        });
    }

    private static bool AreOtherTypesIdentical(List<SqlSymbolType> types)
    {
        var first = GetVerbatimIdentity(types[0]);
        return types.TrueForAll(type =>
        {
            var identity = GetVerbatimIdentity(type);
            return identity.Item1 == first.Item1 && identity.Item2 == first.Item2 && identity.Item3 == first.Item3;
        });
    }

    private static (long, int) GetSnowflakeNumberIdentity(SqlSymbolType type)
    {
        if (IntegerDigitWidths.ContainsKey(type.Value))
        {
            // Every integer type counts as NUMBER(38, 0), so INTEGER and BIGINT mix without a
            // cast.
            return (MaxNumberPrecision, 0);
        }

        return (GetExactNumericPrecision(type), GetExactNumericScale(type));
    }

    private static (SqlType, long, long) GetVerbatimIdentity(SqlSymbolType type)
        => (type.Value, type.Size?.Precision ?? UndefinedSize, type.Size?.Scale ?? UndefinedSize);

    private static long GetExactNumericPrecision(SqlSymbolType type)
    {
        // A NUMBER without precision counts as 38, matching an integer's identity when the scale
        // is also 0.
        if (type.Value == SqlType.Number)
        {
            var numberSize = type.Size;
            if (numberSize is null || !numberSize.HasPrecision)
            {
                return MaxNumberPrecision;
            }
        }

        var size = type.Size;
        if (size is not null && size.HasPrecision)
        {
            return size.Precision;
        }

        return UndefinedSize;
    }

    private static int GetExactNumericScale(SqlSymbolType type)
    {
        if (IntegerDigitWidths.ContainsKey(type.Value))
        {
            return 0;
        }

        // A NUMBER without a declared scale gets 18; DECIMAL without a scale gets 0.
        if (type.Value == SqlType.Number)
        {
            var numberSize = type.Size;
            if (numberSize is null || !numberSize.HasScale)
            {
                return UnspecifiedExactNumberScale;
            }
        }

        var size = type.Size;
        if (size is not null && size.HasScale)
        {
            return (int)size.Scale;
        }

        return 0;
    }

    private static int GetIntegralDigits(SqlSymbolType type)
    {
        if (IntegerDigitWidths.TryGetValue(type.Value, out var digits))
        {
            return digits;
        }

        var precision = GetExactNumericPrecision(type);
        if (precision < 0L)
        {
            return MaxNumberPrecision;
        }

        // Example: DECIMAL(12,4) leaves 8 integral digits.
        return (int)precision - GetExactNumericScale(type);
    }

    private static int GetTimestampPrecision(SqlSymbolType type)
    {
        var size = type.Size;
        if (size is not null && size.HasPrecision)
        {
            return (int)size.Precision;
        }

        return BareTimestampPrecision;
    }

    /// <summary>
    /// Type family buckets for the IN column types of an unpivot.
    /// </summary>
    private enum UnpivotTypeFamily
    {
        /// <summary>INTEGER / SMALLINT / BYTEINT / NUMBER family.</summary>
        ExactNumeric,

        /// <summary>FLOAT / REAL / DOUBLE / DECFLOAT family.</summary>
        ApproximateNumeric,

        /// <summary>CHAR / VARCHAR / STRING family.</summary>
        Character,

        /// <summary>TIMESTAMP (WITHOUT TIME ZONE).</summary>
        TimestampNtz,

        /// <summary>TIMESTAMP (WITH TIME ZONE).</summary>
        TimestampTz,

        /// <summary>DATE.</summary>
        Date,

        /// <summary>Any other type.</summary>
        Other,
    }
}
