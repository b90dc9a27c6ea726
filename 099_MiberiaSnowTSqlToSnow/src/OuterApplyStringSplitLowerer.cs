/*
 * Decides whether a T-SQL STRING_SPLIT table-valued call can be rewritten, then builds its
 * Snowflake replacement. IsClaimedCall gates the rewrite by checking the arguments, the options
 * and the ordinal flag. BuildFlattenRowSource turns the call into a lateral FLATTEN row source and
 * keeps the call's options. BuildColumnRead rewrites each read of a column through the call's
 * alias. ExposesColumn and the third-argument flag decide whether ordinal is readable at all, and
 * ReadsRebindingName spots bare names that FLATTEN's own output columns could capture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Lowers a T-SQL <c>STRING_SPLIT</c> call so it runs on Snowflake.
/// <c>STRING_SPLIT(a, b, [ordinal])</c> becomes the lateral Snowflake table function
/// <c>FLATTEN (INPUT =&gt; SPLIT (a, b), OUTER =&gt; TRUE)</c>; a read of the projected
/// column becomes a string cast of <c>value</c>, and a read of <c>ordinal</c> becomes
/// <c>index + 1</c> -- SQL Server's <c>ordinal</c> is 1-based while Snowflake's
/// <c>INDEX</c> is 0-based.
/// </summary>
public static class OuterApplyStringSplitLowerer
{
    public const string ValueColumn = "value";
    public const string OrdinalColumn = "ordinal";
    private const string IndexColumn = "index";
    private const string InputArgument = "INPUT";
    private const string OuterArgument = "OUTER";
    private const string TrueKeyword = "TRUE";
    private const string EnableOrdinal = "1";
    private const string DisableOrdinal = "0";
    private const int StringAndSeparatorArguments = 2;
    private const int WithEnableOrdinalArguments = 3;

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    public static bool IsClaimedCall(SqlTableValuedFunctionCall call)
    {
        // The call is rejected if any option is not a correlation alias, because only the options
        // are passed on to the lateral factor built below.
        if (!string.Equals("STRING_SPLIT", call.Name?.GetName(NameFormat.FullDotted), StringComparison.OrdinalIgnoreCase) ||
            call.Options.Any(static option => option is not SqlAsCorrelationName))
        {
            return false;
        }

        var arguments = call.ArgumentList?.Arguments;
        // Each argument must be a plain expression with no subquery or select anywhere inside it,
        // and there must be at least two. The separator must be a quoted literal whose characters
        // have no case, so ',' passes and 'x' fails.
        if (arguments is null ||
            arguments.Any(static argument => argument is not SqlArgument { Expr: { } expr } ||
                expr.Descendants(includeSelf: false).Prepend(expr).Any(static node => node is SqlSubQuery or SqlSelect)) ||
            arguments.Count < 2 ||
            !IsCaselessSeparator(arguments[1].GetExpr()))
        {
            return false;
        }

        // With three arguments the flag must be the literal 1 or 0. A column or variable flag
        // gives an empty string here, so the call is not claimed, and four or more arguments also
        // fail.
        return arguments.Count switch
        {
            StringAndSeparatorArguments => true,
            WithEnableOrdinalArguments => EnableOrdinalFlag(call) is EnableOrdinal or DisableOrdinal,
            _ => false,
        };
    }

    /// <summary>
    /// Since &amp;&amp; binds tighter than ||, value is always exposed, while ordinal is exposed
    /// only when the flag literal is exactly "1".
    /// </summary>
    public static bool ExposesColumn(SqlTableValuedFunctionCall call, string column) =>
        string.Equals(ValueColumn, column, StringComparison.OrdinalIgnoreCase) ||
        string.Equals(OrdinalColumn, column, StringComparison.OrdinalIgnoreCase) && EnableOrdinalFlag(call) == EnableOrdinal;

    public static bool ReadsRebindingName(ICompound node)
    {
        // Reference equality makes only the exact name node objects of function and qualified
        // names count, not other nodes that compare equal.
        var functionNames = new HashSet<object>(ReferenceEqualityComparer.Instance);
        foreach (var descendant in node.Descendants(includeSelf: false))
        {
            switch (descendant)
            {
                case SqlFunctionExpr function:
                    functionNames.Add(function.Name);
                    break;
                case SqlQualifiedNameExprBase qualified:
                    functionNames.Add(qualified.GetLeftPart());
                    functionNames.Add(qualified.GetRightPart());
                    break;
                // A name part is skipped only if its function or qualified parent was added to the
                // set earlier in the walk.
                case SqlExprName name when functionNames.Contains(name):
                    break;
                // A bare name is undelimited before lookup, so [Index] matches index, ignoring
                // case, and this makes the method return true.
                case ISqlSingleNameExpr { } when RebindingNames.Contains(TSqlIdentifierName.Undelimit(((ISqlSingleNameExpr)descendant).GetName(NameFormat.FullDotted))):
                    return true;
            }
        }

        return false;
    }

    public static SqlLateralTableFactor BuildFlattenRowSource(SqlTableValuedFunctionCall call)
    {
        // Only the string and the separator go to SPLIT. The ordinal flag is dropped because
        // FLATTEN yields index regardless.
        var splitArguments = call.ArgumentList.Arguments.Take(2).ToList();
        var split = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"SPLIT"),
            Sql.ArgumentList(splitArguments));
        // OUTER => TRUE makes FLATTEN still emit a row when SPLIT produces an empty array.
        List<SqlArgumentBase> flattenArguments = [
            Sql.NamedArgument(Sql.SimpleName((SqlIdent)InputArgument), split),
            Sql.NamedArgument(Sql.SimpleName((SqlIdent)OuterArgument), Sql.SingleNameExpr((SqlIdent)TrueKeyword))];
        var flatten = Sql.TableValuedFunctionCall(
            Sql.SimpleName((SqlIdent)"FLATTEN"),
            Sql.ArgumentList(flattenArguments));
        // The call's options carry the correlation alias over to the lateral factor.
        return Sql.LateralTableFactor(flatten, lateral: true, call.Options);
    }

    public static SqlExpr BuildColumnRead(string qualifier, string column, bool projectsName)
    {
        SqlExpr read;
        if (string.Equals(OrdinalColumn, column, StringComparison.OrdinalIgnoreCase))
        {
            // ordinal is SQL Server's 1-based position; Snowflake's INDEX is 0-based, so the
            // ordinal is index + 1.
            var ordinal = Sql.Plus(
                Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr((SqlIdent)qualifier),
                    Sql.SingleNameExpr((SqlIdent)IndexColumn)),
                Sql.LiteralExpr((SqlLiteral)1));
            read = ordinal;
            // Without an alias the sum is parenthesized, so an enclosing expression such as
            // s.ordinal * 2 stays (s.index + 1) * 2.
            if (!projectsName)
            {
                read = Sql.ParenthesizedExpr([ordinal]);
            }
        }
        else
        {
            // FLATTEN's value column is a VARIANT, so it is cast to a string type.
            read = Sql.ExplicitCast(
                Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr((SqlIdent)qualifier),
                    Sql.SingleNameExpr((SqlIdent)ValueColumn)),
                Sf.StringType());
        }

        if (!projectsName)
        {
            return read;
        }

        // For example, qualifier s and column ordinal give s.index + 1 AS ordinal, with the alias
        // written as the caller spelled it.
        return Sql.ExprAlias(read, Sql.AsClause(Sql.SimpleName((SqlIdent)column), true));
    }

    private static bool IsCaselessSeparator(SqlExpr separator)
    {
        if (TSqlObjectNameStaticName.TryGetQuotedLiteral(separator, out var value))
        {
            // A character passes when its upper and lower forms agree, so digits, punctuation and
            // spaces pass. A non-literal separator returns false.
            return value.All(character => char.ToUpperInvariant(character) == char.ToLowerInvariant(character));
        }

        return false;
    }

    /// <summary>
    /// Whether the separator literal of the call holds a non-ASCII character.
    /// </summary>
    public static bool HasNonAsciiSeparator(SqlTableValuedFunctionCall call)
    {
        var arguments = call.ArgumentList?.Arguments;
        // This needs at least two arguments and a quoted literal separator, so ';' gives false and
        // a non-literal separator also gives false.
        return arguments is { Count: >= 2 } &&
            TSqlObjectNameStaticName.TryGetQuotedLiteral(arguments[1].GetExpr(), out var value) &&
            value.Any(static character => !char.IsAscii(character));
    }

    private static string EnableOrdinalFlag(SqlTableValuedFunctionCall call)
    {
        var arguments = call.ArgumentList.Arguments;
        // The flag is the raw literal text. Any other argument count, or a third argument that is
        // not a literal, gives an empty string.
        return arguments.Count == 3 && arguments[2].GetExpr() is SqlLiteralExpr { } flag ? flag.GetValue() : string.Empty;
    }

    /// <summary>Column names a FLATTEN rebinding can capture.</summary>
    private static readonly HashSet<string> RebindingNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "value", "ordinal",
        "seq", "key", "path", "index", "this",
    };
}
