/*
 * Static helpers for migrating checksum calls: recognising CHECKSUM and BINARY_CHECKSUM, sorting
 * argument types into comparable, ignored-by-binary-checksum or unsupported, comparing source and
 * target types, checking wildcard exclusion names, and testing whether names can be written
 * unquoted in the target. ClassifyScalarAggregateArgument and ClassifyScalarAggregate together
 * accept one exact shape of subquery argument, and report TargetIdentical only when every part
 * fits and every name involved passes the unquoted-identifier checks. No state is kept beyond two
 * fixed type-code sets.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Functions;

internal static class TSqlChecksumFunctionSupport
{
    /// <summary>
    /// ClassifyType checks this set first, so a code found here is Comparable even if it were also
    /// in the ignored set.
    /// </summary>
    private static readonly HashSet<Miberia.AnsiSql.AST.SqlType> ComparableTypes = new()
    {
        (Miberia.AnsiSql.AST.SqlType)17, (Miberia.AnsiSql.AST.SqlType)40, (Miberia.AnsiSql.AST.SqlType)41,
        (Miberia.AnsiSql.AST.SqlType)43, (Miberia.AnsiSql.AST.SqlType)44, (Miberia.AnsiSql.AST.SqlType)54,
        (Miberia.AnsiSql.AST.SqlType)67, (Miberia.AnsiSql.AST.SqlType)74, (Miberia.AnsiSql.AST.SqlType)70,
        (Miberia.AnsiSql.AST.SqlType)73, (Miberia.AnsiSql.AST.SqlType)138, (Miberia.AnsiSql.AST.SqlType)139,
        (Miberia.AnsiSql.AST.SqlType)143, (Miberia.AnsiSql.AST.SqlType)144, (Miberia.AnsiSql.AST.SqlType)145,
        (Miberia.AnsiSql.AST.SqlType)172, (Miberia.AnsiSql.AST.SqlType)173, (Miberia.AnsiSql.AST.SqlType)192,
        (Miberia.AnsiSql.AST.SqlType)213, (Miberia.AnsiSql.AST.SqlType)214, (Miberia.AnsiSql.AST.SqlType)215,
        (Miberia.AnsiSql.AST.SqlType)269, (Miberia.AnsiSql.AST.SqlType)275, (Miberia.AnsiSql.AST.SqlType)270,
        (Miberia.AnsiSql.AST.SqlType)353, (Miberia.AnsiSql.AST.SqlType)355, (Miberia.AnsiSql.AST.SqlType)381,
        (Miberia.AnsiSql.AST.SqlType)349, (Miberia.AnsiSql.AST.SqlType)351, (Miberia.AnsiSql.AST.SqlType)379,
        (Miberia.AnsiSql.AST.SqlType)380, (Miberia.AnsiSql.AST.SqlType)451, (Miberia.AnsiSql.AST.SqlType)516,
        (Miberia.AnsiSql.AST.SqlType)536, (Miberia.AnsiSql.AST.SqlType)559, (Miberia.AnsiSql.AST.SqlType)560,
        (Miberia.AnsiSql.AST.SqlType)568, (Miberia.AnsiSql.AST.SqlType)615, (Miberia.AnsiSql.AST.SqlType)617,
        (Miberia.AnsiSql.AST.SqlType)703, (Miberia.AnsiSql.AST.SqlType)704, (Miberia.AnsiSql.AST.SqlType)759,
        (Miberia.AnsiSql.AST.SqlType)799, (Miberia.AnsiSql.AST.SqlType)376, (Miberia.AnsiSql.AST.SqlType)887,
        (Miberia.AnsiSql.AST.SqlType)908, (Miberia.AnsiSql.AST.SqlType)909, (Miberia.AnsiSql.AST.SqlType)913,
        (Miberia.AnsiSql.AST.SqlType)926, (Miberia.AnsiSql.AST.SqlType)948
    };
    /// <summary>
    /// Codes reported as IgnoredByBinaryChecksum when absent from ComparableTypes.
    /// </summary>
    private static readonly HashSet<Miberia.AnsiSql.AST.SqlType> IgnoredByBinaryChecksumTypes = new()
    { (Miberia.AnsiSql.AST.SqlType)134, (Miberia.AnsiSql.AST.SqlType)769, (Miberia.AnsiSql.AST.SqlType)824,
      (Miberia.AnsiSql.AST.SqlType)556, (Miberia.AnsiSql.AST.SqlType)637 };

    /// <summary>
    /// Names that are not single-name expressions are rejected before any name comparison; the
    /// comparison ignores case, so checksum(x) matches.
    /// </summary>
    internal static bool IsChecksumFunction(SqlFunctionExpr function) =>
        function.Name is ISqlSingleNameExpr &&
        (FunctionArgumentUtils.CompareFunctionName(
             function,
             "BINARY_CHECKSUM",
             StringComparison.OrdinalIgnoreCase) ||
         FunctionArgumentUtils.CompareFunctionName(
             function,
             "CHECKSUM",
             StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Unlike IsChecksumFunction, this does not check the shape of the name.
    /// </summary>
    internal static bool IsBinaryChecksum(SqlFunctionExpr function) =>
        FunctionArgumentUtils.CompareFunctionName(
            function,
            "BINARY_CHECKSUM",
            StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// A null type and any code in neither set both give Unsupported.
    /// </summary>
    internal static TSqlChecksumArgumentKind ClassifyType(SqlSymbolType? type) =>
        type == null ? TSqlChecksumArgumentKind.Unsupported :
        ComparableTypes.Contains(type.Value) ? TSqlChecksumArgumentKind.Comparable :
        IgnoredByBinaryChecksumTypes.Contains(type.Value)
            ? TSqlChecksumArgumentKind.IgnoredByBinaryChecksum
            : TSqlChecksumArgumentKind.Unsupported;

    /// <summary>
    /// Accepts a bare asterisk given either as the name expression * or as a select-all node with
    /// an asterisk and an empty referenced table, so t.* is rejected; a null expression gives
    /// false.
    /// </summary>
    internal static bool IsUnqualifiedAsterisk(SqlArgumentBase argument)
    {
        var expr = FunctionArgumentUtils.GetExpression(argument);
        return expr?.IsSingleNameExpr("*", true) == true ||
               expr is ISqlSelectAllColumns { HasAsterisk: true, ReferencedTable: "" };
    }

    /// <summary>
    /// Returns true when any excluded name matches no column or more than one column.
    /// </summary>
    internal static bool HasAmbiguousExcludedName(
        IEnumerable<TSqlChecksumWildcardColumn> columns,
        IEnumerable<string> excludedColumns)
    {
        // With columns Id and Name, excluding Id counts one match and passes, while excluding
        // Missing counts zero and makes the result true; an empty exclusion list gives false.
        var allNames = columns.Select(column => column.Name).ToList();
        return excludedColumns.Any(excluded =>
            allNames.Count(name => SnowflakeIdentifierComparer.Instance.Equals(name, excluded)) != 1);
    }

    /// <summary>
    /// Column names must also avoid every reserved keyword known to the name transformer, whereas
    /// IsTargetUnquotedTableAlias only avoids the Snowflake reserved keyword list.
    /// </summary>
    internal static bool IsTargetUnquotedColumnIdentifier(string name) =>
        IsTargetUnquotedIdentifier(name) &&
        !TSqlToSnowNameTransformer.IsAnyReservedKeyword(name);
    private static bool IsTargetUnquotedTableAlias(string name) =>
        IsTargetUnquotedIdentifier(name) &&
        !SnowflakeReservedKeywords.Instance.IsReservedKeyword(name);

    /// <summary>
    /// First character must be an ASCII letter or underscore and the rest letters, digits, $ or _:
    /// _col$1 passes, 1col and my-col fail, and null or empty fails.
    /// </summary>
    private static bool IsTargetUnquotedIdentifier(string name) =>
        !string.IsNullOrEmpty(name) &&
        (char.IsAsciiLetter(name[0]) || name[0] == '_') &&
        name.All(character =>
            char.IsAsciiLetterOrDigit(character) ||
            character is '$' or '_');

    internal static bool AreEquivalentTypes(IType sourceType, IType targetType)
    {
        // Different type values are never equivalent, whatever their sizes.
        if (sourceType.Value != targetType.Value)
        {
            return false;
        }

        var sourceSize = sourceType.GetSize();
        var targetSize = targetType.GetSize();
        // Two sizeless types are equivalent, one sized and one sizeless are not; otherwise all
        // four precision and scale fields must match, so precision 10 with scale 2 fails against
        // precision 10 with scale 3.
        return sourceSize == null || targetSize == null
            ? sourceSize == null && targetSize == null
            : sourceSize.HasPrecision == targetSize.HasPrecision &&
              sourceSize.Precision == targetSize.Precision &&
              sourceSize.HasScale == targetSize.HasScale &&
              sourceSize.Scale == targetSize.Scale;
    }

    internal static TSqlChecksumScalarAggregateKind ClassifyScalarAggregateArgument(
        SqlFunctionExpr function,
        bool hasSubqueryArgument)
    {
        var arguments = function.ArgumentList.Arguments;
        // Without a subquery argument the argument list is not inspected at all.
        if (!hasSubqueryArgument)
        {
            return TSqlChecksumScalarAggregateKind.NoSubqueryArgument;
        }

        // Needs exactly one argument with no colon part whose expression is a subquery over a
        // plain SELECT; any other form is Unsupported.
        return arguments.Count != 1 ||
               arguments.First is not SqlArgument { Colon.HasValue: false, Expr: SqlSubQuery { QueryExpression: SqlSelect select } }
            ? TSqlChecksumScalarAggregateKind.Unsupported
            : ClassifyScalarAggregate(select);
    }

    private static TSqlChecksumScalarAggregateKind ClassifyScalarAggregate(SqlSelect select)
    {
        var selectBody = select.SelectBody;
        // Outer query: no start options, one column that is SUM with one plain name argument,
        // exactly one body clause, and a FROM with a single derived table carrying exactly one AS
        // correlation name.
        if (selectBody.StartOptions.Any() ||
            selectBody.Columns.Count != 1 ||
            selectBody.SelectBodyClauses.Count != 1 ||
            selectBody.Columns.First is not SqlFunctionExpr { Name: ISqlSingleNameExpr } outer ||
            !FunctionArgumentUtils.CompareFunctionName(outer, "SUM", StringComparison.OrdinalIgnoreCase) ||
            outer.ArgumentList.Arguments is not { Count: 1 } outerArguments ||
            outerArguments[0] is not SqlArgument { Colon.HasValue: false, Expr: SqlExprName outerValue } ||
            selectBody.FromClause?.Tables is not { Count: 1 } tables ||
            tables[0] is not SqlDerivedTableFactor
            {
                DerivedTable: SqlSubQuery { QueryExpression: SqlSelect inner },
                Options: { Count: 1 } factorOptions
            } ||
            factorOptions[0] is not SqlAsCorrelationName { CorrelationName.HasValue: true } correlation)
        {
            return TSqlChecksumScalarAggregateKind.Unsupported;
        }

        var innerBody = inner.SelectBody;
        // A missing alias becomes an empty string, which later fails IsTargetUnquotedTableAlias.
        var innerAlias = correlation.CorrelationName.Value?.GetName(AnsiSql.AST.NameFormat.AsNameIdent) ?? string.Empty;
        // Inner query: no start options, one aliased column whose expression is a literal of one
        // fixed kind, and one clause that is a WHERE comparing two literals of that same kind for
        // equality; then the aggregate name, the SUM argument, the alias and the inner column name
        // must each be writable unquoted, and the SUM argument must equal the inner column under
        // Snowflake identifier comparison, so SUM(v) over an inner column aliased v passes while
        // SUM(w) fails.
        if (innerBody.StartOptions.Any() ||
            innerBody.Columns is not { Count: 1 } innerColumns ||
            innerColumns[0] is not SqlExprAlias { Alias.HasValue: true } projection ||
            projection.GetExpression() is not SqlLiteralExpr { Literal.Kind: (LiteralKind)25 } ||
            projection.GetAliasName() is not { } column ||
            innerBody.SelectBodyClauses is not { Count: 1 } innerClauses ||
            innerClauses[0] is not SqlWhereClause
            {
                Condition: SqlEql
                {
                    Left: SqlLiteralExpr { Literal.Kind: (LiteralKind)25 },
                    Right: SqlLiteralExpr { Literal.Kind: (LiteralKind)25 }
                }
            } ||
            FunctionArgumentUtils.GetFunctionName(
                outer,
                AnsiSql.AST.NameFormat.AsIs) is not { } aggregate ||
            outerValue.GetName(AnsiSql.AST.NameFormat.AsNameIdent) is not { } value ||
            innerAlias is not { } subqueryAlias ||
            !IsTargetUnquotedIdentifier(aggregate) ||
            !IsTargetUnquotedColumnIdentifier(value) ||
            !IsTargetUnquotedTableAlias(subqueryAlias) ||
            !IsTargetUnquotedColumnIdentifier(column) ||
            !SnowflakeIdentifierComparer.Instance.Equals(value, column))
        {
            return TSqlChecksumScalarAggregateKind.Unsupported;
        }

        // Reached only after every shape and name check above has passed.
        return TSqlChecksumScalarAggregateKind.TargetIdentical;
    }
}
