using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

// Base class for delegates that replace BigQuery EXECUTE IMMEDIATE with lower-level constructs.
public abstract class BQExecuteImmediateReplacerBase : SingleReplaceAstDelegate<SqlExecute, SqlStat, BQToSnowContext>
{
    protected static bool TryGetExecuteImmediateBodyExpr(
        SqlExecute execute,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlExecuteBodyExpr? bodyExpr)
    {
        bodyExpr = null;

        if (execute.ExecuteStart is not SqlExecuteImmediate)
            return false;

        if (execute.ExecuteBody is not SqlExecuteBodyExpr be)
            return false;

        bodyExpr = be;
        return true;
    }

    // Returns true if the USING clause contains at least one named binding (EXPR AS name).
    protected static bool HasNamedUsingBindings(SqlExecuteBodyExpr bodyExpr)
    {
        var usingClause = bodyExpr.UsingClause;
        if (usingClause is null)
            return false;

        // One named item is enough for this to return true, even if other items are positional.
        foreach (var item in usingClause.UsingClause.Arguments)
        {
            if (item is SqlUsingItem sqlUsingItem &&
                TryGetNamedUsingBinding(sqlUsingItem.Argument, out _, out _))
                return true;
        }

        return false;
    }

    // Extracts (valueExpr, aliasName) from a named using expression.
    // Handles both SqlExprAlias (@a AS "b") and SqlCompositeArgument with SqlAsNamePostArgument (@a "b").
    // Returns false if the expression is not a named binding.
    protected static bool TryGetNamedUsingBinding(
        SqlExpr argument,
        out SqlExpr valueExpr,
        out string aliasName)
    {
        valueExpr = null!;
        aliasName = string.Empty;

        if (argument is SqlExprAlias exprAlias)
        {
            aliasName = exprAlias.GetAliasName();
            valueExpr = exprAlias.Expr;
            // An alias that resolves to an empty name does not count as a named binding.
            return !string.IsNullOrEmpty(aliasName);
        }

        if (argument is SqlCompositeArgument comp &&
            TryGetAsNamePostArgument(comp, out var asName))
        {
            aliasName = asName.Name.GetName(NameFormat.SimpleQualified);
            if (string.IsNullOrEmpty(aliasName) ||
                !comp.Argument.HasValue)
                return false;
            // The value is read only when the argument is present; a name given without a value
            // does not count as a binding.
            valueExpr = UnwrapArgumentBaseToExpr(comp.Argument.Value);
            return valueExpr is not null;
        }

        return false;
    }

    protected static bool TryGetAsNamePostArgument(
        SqlCompositeArgument comp,
        out SqlAsNamePostArgument? asName)
    {
        foreach (var post in comp.PostArguments)
        {
            // Only the first SqlAsNamePostArgument is used, even if there are more.
            if (post is SqlAsNamePostArgument found)
            {
                asName = found;
                return true;
            }
        }
        asName = null;
        return false;
    }

    protected static SqlExpr UnwrapArgumentBaseToExpr(SqlArgumentBase arg)
    {
        // SqlArgument is the common case; fall back to the wrapper itself for other types.
        return arg is SqlArgument sqlArg ? sqlArg.Expr : arg;
    }

    // Extracts the dynamic SQL string from a SqlLiteralExpr for placeholder scanning.
    // String literals are stored with surrounding single quotes; strip them.
    protected static string GetDynamicSqlTextForPlaceholderScan(SqlLiteralExpr literal)
    {
        string raw = literal.GetValue();
        // This strips quotes only when the value both starts and ends with one. For "'ab'" the
        // result is "ab"; a one-character "'" is left as it is.
        return raw.Length >= 2 && raw[0] == '\'' && raw[^1] == '\''
            ? raw[1..^1]
            : raw;
    }

    // Builds a case-insensitive map from parameter name -> SqlExpr for all named using bindings
    // in the body. Returns false if no named bindings are present.
    protected static bool TryBuildBindingMap(
        SqlExecuteBodyExpr bodyExpr,
        out Dictionary<string, SqlExpr> bindings)
    {
        bindings = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);

        // UsingClause is not null-checked here; callers reach this only after
        // HasNamedUsingBindings has confirmed a USING clause exists.
        foreach (var item in bodyExpr.UsingClause.UsingClause.Arguments)
        {
            if (item is SqlUsingItem sqlUsingItem &&
                TryGetNamedUsingBinding(sqlUsingItem.Argument, out var valueExpr, out var aliasName))
            {
                // If two bindings share a name, ignoring case, the later one wins, so only one
                // value remains for that name.
                bindings[aliasName] = valueExpr;
            }
        }

        return bindings.Count > 0;
    }

    // Scan dynamicSql for @name tokens; replace each known binding with '?'.
    // Skips characters inside single-quoted SQL string literals.
    // Returns false if any @name token has no matching binding.
    protected static bool TryRewriteDynamicSqlForNamedUsing(
        string sql,
        Dictionary<string, SqlExpr> bindings,
        out string newSql,
        out List<SqlExpr> orderedExprs)
    {
        orderedExprs = new List<SqlExpr>();
        var sb = new StringBuilder(sql.Length);

        bool inStr = false;
        int i = 0;

        while (i < sql.Length)
        {
            char ch = sql[i];

            // --- inside a single-quoted SQL string literal ---
            if (inStr)
            {
                sb.Append(ch);
                if (ch == '\'')
                {
                    // '' inside a string is an escaped quote; stay in the string
                    if (i + 1 < sql.Length && sql[i + 1] == '\'')
                    {
                        sb.Append('\'');
                        i += 2;
                        continue;
                    }
                    inStr = false;
                }
                i++;
                continue;
            }

            // --- outside a string literal ---
            if (ch == '\'')
            {
                inStr = true;
                sb.Append(ch);
                i++;
                continue;
            }

            // @name token
            if (ch == '@')
            {
                // Each @name, including any whitespace after the '@', becomes a single '?', and
                // its bound value is appended in order of appearance. A name used twice therefore
                // adds the same expression twice: "@a + @a" gives "? + ?" with two entries.
                int atPos = i;
                i++; // skip '@'

                // skip optional whitespace between '@' and the identifier (e.g. BQ "@ name")
                while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;

                // An '@' without a letter or underscore after it is copied through unchanged,
                // together with any whitespace skipped after it.
                if (i >= sql.Length || (!char.IsLetter(sql[i]) && sql[i] != '_'))
                {
                    // standalone '@' not followed by identifier; preserve as-is
                    sb.Append(sql, atPos, i - atPos);
                    continue;
                }

                int nameStart = i;
                i++; // consume first identifier char
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_'))
                    i++;

                string name = sql[nameStart..i];
                // Lookup ignores case because the map uses OrdinalIgnoreCase, so "@ID" matches a
                // binding named "id". One unmatched name rejects the whole rewrite, leaving both
                // outputs null.
                if (!bindings.TryGetValue(name, out var expr))
                {
                    newSql = null!;
                    orderedExprs = null!;
                    return false;
                }

                orderedExprs.Add(expr);
                sb.Append('?');
                continue;
            }

            sb.Append(ch);
            i++;
        }

        newSql = sb.ToString();
        return true;
    }

    // Returns true and populates newSql/orderedExprs when all named bindings can be
    // converted to positional '?' args. Returns false when no bindings exist or a
    // placeholder has no matching binding (caller should leave AST unchanged).
    protected static bool TryPrepareNamedUsingTransformation(
        SqlExecuteBodyExpr bodyExpr,
        out string newSql,
        out List<SqlExpr> orderedExprs)
    {
        // This cast throws unless the body is a SqlLiteralExpr; ShouldRewriteNamedUsing checks
        // that before calling this.
        string dynamicSql = GetDynamicSqlTextForPlaceholderScan((SqlLiteralExpr)bodyExpr.Expr);

        if (!TryBuildBindingMap(bodyExpr, out var bindings))
        {
            newSql = null!;
            orderedExprs = null!;
            return false;
        }

        return TryRewriteDynamicSqlForNamedUsing(dynamicSql, bindings, out newSql, out orderedExprs);
    }

    internal static bool HasNamedUsing(SqlExecute execute)
    {
        return TryGetExecuteImmediateBodyExpr(execute, out var bodyExpr) &&
               HasNamedUsingBindings(bodyExpr);
    }

    // Returns true only when the full named-USING transformation is possible:
    // NamedUsing present, body is a literal, and every @placeholder has a binding.
    internal static bool ShouldRewriteNamedUsing(SqlExecute execute)
    {
        if (!TryGetExecuteImmediateBodyExpr(execute, out var bodyExpr))
            return false;
        if (!HasNamedUsingBindings(bodyExpr))
            return false;
        // Placeholders can only be scanned in a literal string. A body computed at run time does
        // not take this path.
        if (bodyExpr.Expr is not SqlLiteralExpr)
            return false;
        return TryPrepareNamedUsingTransformation(bodyExpr, out _, out _);
    }

    // Rewrite path: body is a literal SQL string with named using bindings
    //  -> replace @name placeholders with '?', insert ordered positional SqlUsingItem list
    internal static SqlStat RewriteNamedUsingAndLower(SqlExecute execute, BQToSnowContext ctx)
    {
        var bodyExpr = (SqlExecuteBodyExpr)execute.ExecuteBody;

        // Precondition verified by ShouldRewriteNamedUsing before this is called.
        var originalLiteral = (SqlLiteralExpr)bodyExpr.Expr;
        // The result is ignored because ShouldRewriteNamedUsing has already run the same
        // preparation on this node and it returned true.
        TryPrepareNamedUsingTransformation(bodyExpr, out var newSql, out var orderedExprs);

        var newLiteral = originalLiteral.Copy(
            Sql.NlString(newSql),
            ctx);

        // Rebuild USING from the original node, then substitute the new literal.
        var originalUsing = bodyExpr.UsingClause.UsingClause;
        // Each new positional item is copied from the first named item, so every output item takes
        // that node's shape with a different expression. The call throws if the USING list has no
        // SqlUsingItem; ShouldRewriteNamedUsing only passes when at least one named item exists.
        var firstOriginalItem = originalUsing.Arguments.OfType<SqlUsingItem>().First();
        var newItems = new List<ISqlUsingItem>();
        foreach (var expr in orderedExprs)
            newItems.Add(firstOriginalItem.Copy(expr, ctx));

        var newUsing = originalUsing.Copy(true, Zenletia.Common.AST.Sequence.Create<ISqlUsingItem, SqlComma>(newItems), true, ctx);

        var rebuiltBody = BQExecuteImmediateSnowflakeLowering
            .ReplaceUsingClause(bodyExpr, newUsing, ctx);

        // Substitute the transformed literal.
        rebuiltBody = rebuiltBody.Copy(newLiteral, trackerTokenSource: ctx);

        return BQExecuteImmediateSnowflakeLowering
            .NormalizeAndLowerIfNeeded(execute.Copy(executeBody: rebuiltBody, trackerTokenSource: ctx), ctx);
    }
}
