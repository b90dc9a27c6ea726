/*
 * Recognizes a Teradata probe query, a single COALESCE(EnabledFlag, 'N') read from dbc.TriggersV
 * with at most one INTO target, and builds its Snowflake replacements. TryRecognize runs the
 * structural checks and, when an INTO is present, yields the variable name. The replacement
 * builders rely on that name and on the same detail text. One builder returns a SELECT of the
 * literal 'N' with no FROM. The other, for procedures, pairs a commented-out copy of the probe
 * with an assignment of 'N' to the INTO variable. All identifier checks go through symbol keys
 * rather than raw string equality.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Recognizes a query that reads COALESCE(EnabledFlag, 'N') from dbc.TriggersV and swaps it for a
/// stub that always reports 'N', flagged with an NORVEVEX issue.
/// </summary>
public static class TdTriggersVEnabledProbePattern
{
    /// <summary>
    /// Shared by the literal-select path and the commented-out path, so both NORVEVEX markers carry
    /// identical text.
    /// </summary>
    internal const string NorvevexDetail = "DBC.TRIGGERSV HAS NO SNOWFLAKE EQUIVALENT.";
    private const string DbcCatalog = "dbc";
    private const string EnabledFlagColumn = "EnabledFlag";
    private const string TriggersView = "TriggersV";

    /// <summary>
    /// Checks run from cheapest to most specific: clause shape, then the single column, then the
    /// FROM tables, then INTO. It returns true with a null variable when there is no INTO, so the
    /// caller can tell a plain query from a SELECT INTO.
    /// </summary>
    internal static bool TryRecognize(SqlSelect select, out string? intoVariableName)
    {
        intoVariableName = null;

        if (!HasOnlyProbeClauses(select))
        {
            return false;
        }

        // FromClause may be null; FromReferencesTriggersV treats that as no match.
        if (!SelectsEnabledFlagDefault(select) || !FromReferencesTriggersV(select.SelectBody.FromClause))
        {
            return false;
        }

        SqlInto? intoClause = select.SelectBody.IntoClause;
        if (intoClause != null)
        {
            // A null here means the INTO lists several targets or a target that is not a simple
            // name. Such a query is rejected outright instead of being treated as having no INTO.
            intoVariableName = TryGetSingleIntoVariableName(intoClause);
            if (intoVariableName == null)
            {
                return false;
            }
        }

        return true;
    }

    private static bool HasOnlyProbeClauses(SqlSelect select)
    {
        // Any start option, ORDER BY, offset or FETCH FIRST makes the query more than a bare
        // probe.
        if (select.SelectBody.StartOptions.Count != 0 ||
            select.OrderBy.HasValue ||
            select.ResultOffset.HasValue ||
            select.FetchFirstClause.HasValue)
        {
            return false;
        }

        int fromClauses = 0;
        int intoClauses = 0;
        // Any clause kind other than FROM or INTO ends the scan with false immediately.
        foreach (var clause in select.SelectBody.SelectBodyClauses)
        {
            switch (clause)
            {
                case SqlFromClause:
                    fromClauses++;
                    break;
                case SqlInto:
                    intoClauses++;
                    break;
                default:
                    return false;
            }
        }

        // Exactly one FROM and zero or one INTO pass; a body with no FROM, or with two INTO
        // clauses, fails.
        return fromClauses == 1 && intoClauses <= 1;
    }

    /// <summary>
    /// Builds a one-column SELECT of the literal 'N'. It keeps the first original column's alias
    /// when there is one, else uses trigger_ok. Example: COALESCE(EnabledFlag,'N') AS IsOn yields
    /// 'N' AS IsOn.
    /// </summary>
    internal static SqlSelect CreateLiteralNoRowSelect(SqlSelect original, T12ToSnowReplacerContext ctx)
    {
        string aliasName = "trigger_ok";
        if (original.SelectBody.Columns.Count > 0)
        {
            // An unaliased column makes TryGetOutputColumnAlias return null, so the default alias
            // stays.
            aliasName = TryGetOutputColumnAlias(original.SelectBody.Columns[0]) ?? aliasName;
        }

        var emit = SqlEmit.Instance;
        SqlExprAlias stubColumn = emit.ExprAlias(
            emit.LiteralExpr('N'),
            emit.AsClause(emit.SimpleName(emit.Ident(aliasName)), true, default));

        List<SqlExpr> stubColumns = new(capacity: 1) { stubColumn };
        List<SqlSelectBodyClause> clauses = [];
        // The empty clause list drops FROM and INTO, so the stub reads no table at all.
        SqlSelectBody body = emit.SelectBody(null, stubColumns, clauses);

        SqlSelect replacement = original.Copy(body, default, default, default, ctx);
        // The issue marker is built from the original node and placed before the replacement.
        ctx.EwiManager.AddEwiDecoration(replacement, original, ctx, IssueName.NORVEVEX_CHECK_CONSTRAINTS, CommentPos.Before, NorvevexDetail);

        return replacement;
    }

    /// <summary>
    /// The assignment gives the INTO variable the same 'N' that the literal stub would return. The
    /// commented probe keeps the original statement visible next to it.
    /// </summary>
    internal static (ISqlStatement CommentedProbeNode, SfStat Assignment) CreateInProcedureCommentOutAndAssign(
        SqlSelect select,
        T12ToSnowReplacerContext ctx,
        string intoVariableName)
    {
        var sqlEmit = SqlEmit.Instance;
        var sfEmit = SfEmit.Instance;
        ISqlStatement commented = CreateCommentedProbe(select, ctx);
        var assignment = sfEmit.Stat(
            sfEmit.AssignStat(
                sqlEmit.SimpleName(sqlEmit.Ident(intoVariableName)),
                sqlEmit.LiteralExpr('N')),
            true,
            default);
        return (commented, assignment);
    }

    /// <summary>
    /// Uses the same issue name and detail as CreateLiteralNoRowSelect, so both paths report the
    /// probe identically.
    /// </summary>
    internal static ISqlStatement CreateCommentedProbe(SqlSelect select, T12ToSnowReplacerContext ctx)
    {
        return Miberia.Snow.Common.NodeCommentsUtils.CommentOutSqlNodeWithEwiAsQuery(
            select,
            select,
            ctx,
            IssueName.NORVEVEX_CHECK_CONSTRAINTS,
            NorvevexDetail);
    }

    private static bool SelectsEnabledFlagDefault(SqlSelect select)
    {
        // Exactly one output column is required; a probe selecting extra columns is not
        // recognized.
        if (select.SelectBody.Columns.Count != 1)
        {
            return false;
        }

        return ExpressionReferencesEnabledFlagDefault(select.SelectBody.Columns[0]);
    }

    private static bool ExpressionReferencesEnabledFlagDefault(SqlExpr column)
    {
        // Aliases are unwrapped recursively, so COALESCE(...) AS x is judged by its inner
        // expression.
        if (column is SqlExprAlias alias)
        {
            return ExpressionReferencesEnabledFlagDefault(alias.GetExpression());
        }

        if (column is not SqlFunctionExpr functionExpr)
        {
            return false;
        }

        if (!functionExpr.IsNullCoalescing)
        {
            return false;
        }

        // Fewer than two arguments fails; only the first two are inspected, so extra arguments do
        // not block a match.
        if (functionExpr.ArgumentList.Arguments.Count < 2)
        {
            return false;
        }

        SqlExpr? firstArgument = GetArgumentExpression(functionExpr.ArgumentList.Arguments[0]);
        SqlExpr? defaultArgument = GetArgumentExpression(functionExpr.ArgumentList.Arguments[1]);

        if (firstArgument == null || defaultArgument == null)
        {
            return false;
        }

        if (!ReferencesEnabledFlag(firstArgument))
        {
            return false;
        }

        return IsNoDefaultLiteral(defaultArgument);
    }

    /// <summary>
    /// Tries the direct expression first and falls back to the regular argument's Expr; returns
    /// null when neither form applies.
    /// </summary>
    private static SqlExpr? GetArgumentExpression(SqlArgumentBase argument)
    {
        SqlExpr? expression = FunctionArgumentUtils.GetExpression(argument);
        if (expression == null)
        {
            SqlArgument? regularArgument = FunctionArgumentUtils.ToRegularArgument(argument);
            if (regularArgument == null)
            {
                return null;
            }

            expression = regularArgument.Expr;
        }

        return expression;
    }

    /// <summary>
    /// Accepts only string or N literals whose text, stripped of surrounding single or double
    /// quotes, is exactly N. Example: 'N' becomes N and matches, while 'n' or 'No' do not.
    /// </summary>
    private static bool IsNoDefaultLiteral(SqlExpr defaultArgument)
    {
        if (defaultArgument is not SqlLiteralExpr literalExpr)
        {
            return false;
        }

        var kind = literalExpr.Literal.Kind;
        if (kind != LiteralKind.String
            && kind != LiteralKind.NLiteral)
        {
            return false;
        }

        string text = literalExpr.Literal.Text.Trim('\'', '"');
        return text.Equals("N", StringComparison.Ordinal);
    }

    /// <summary>
    /// Matches a bare EnabledFlag or the last part of a qualified name such as t.EnabledFlag; any
    /// other expression kind is false.
    /// </summary>
    private static bool ReferencesEnabledFlag(SqlExpr expr)
    {
        return expr switch
        {
            SqlSingleNameExpr single => SameIdentifier(single.Name.Text, EnabledFlagColumn),
            SqlQualifiedNameExpr qualified => SameIdentifier(qualified.Right.GetName(NameFormat.Unquoted), EnabledFlagColumn),
            _ => false,
        };
    }

    /// <summary>
    /// A single matching element is enough; other tables or joins can sit alongside dbc.TriggersV.
    /// </summary>
    private static bool FromReferencesTriggersV(SqlFromClause? fromClause)
    {
        if (fromClause == null)
        {
            return false;
        }

        foreach (SqlFromElement element in fromClause.Tables)
        {
            if (FromElementReferencesTriggersV(element))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Mutually recursive with TableReferenceReferencesTriggersV. Both sides of a join are checked,
    /// the second only when TableReference2 is present.
    /// </summary>
    private static bool FromElementReferencesTriggersV(SqlFromElement element)
    {
        switch (element)
        {
            case SqlJoinedTable joined:
                return TableReferenceReferencesTriggersV(joined.TableReference) ||
                       (joined.Join.TableReference2.HasValue && TableReferenceReferencesTriggersV(joined.Join.TableReference2.Value));
            case SqlTableReference tableReference:
                return TableReferenceReferencesTriggersV(tableReference);
            default:
                return false;
        }
    }

    private static bool TableReferenceReferencesTriggersV(SqlTableReference tableReference)
    {
        switch (tableReference)
        {
            case SqlJoinedTable joined:
                return FromElementReferencesTriggersV(joined);
            case SqlTableOrQueryFactor factor:
                return IsTriggersVName(factor.TableOrQuery);
            case SqlTableOrQueryFactorExpression factorEx:
                return TableOrQueryExpressionReferencesTriggersV(factorEx.TableOrQuery);
            case SqlParenthesizedJoinedTable parenthesized:
                // Parenthesized joins are unwrapped and walked like ordinary FROM elements.
                return FromElementReferencesTriggersV(parenthesized.Element);
            default:
                return false;
        }
    }

    /// <summary>
    /// In expression form, only a qualified name can name the view.
    /// </summary>
    private static bool TableOrQueryExpressionReferencesTriggersV(SqlExpr tableOrQuery)
    {
        return tableOrQuery is SqlQualifiedNameExpr qualified && IsDbcTriggersView(qualified);
    }

    private static bool IsTriggersVName(SqlName tableOrQuery)
    {
        return IsDbcTriggersView(tableOrQuery);
    }

    /// <summary>
    /// Compares only the first and last name components. So dbc.TriggersV matches, a longer name
    /// starting with dbc and ending with TriggersV matches too, and a bare TriggersV is rejected.
    /// </summary>
    private static bool IsDbcTriggersView(ISqlName name)
    {
        string? left = null;
        string? right = null;
        int count = 0;
        foreach (string component in name.Names)
        {
            if (count == 0)
            {
                left = component;
            }

            right = component;
            count++;
        }

        if (count < 2 || left == null || right == null)
        {
            return false;
        }

        return SameIdentifier(left, DbcCatalog) && SameIdentifier(right, TriggersView);
    }

    /// <summary>
    /// An empty left side, or a name the key factory cannot turn into a key, counts as no match.
    /// </summary>
    private static bool SameIdentifier(string left, string right)
    {
        if (string.IsNullOrEmpty(left))
        {
            return false;
        }

        var leftKey = SqlSymbolKeyFactory.Instance.CreateKey(left);
        var rightKey = SqlSymbolKeyFactory.Instance.CreateKey(right);
        if (leftKey == null || rightKey == null)
        {
            return false;
        }

        return leftKey.Equals(rightKey);
    }

    /// <summary>
    /// Exactly one INTO argument is accepted, and it must be a regular argument.
    /// </summary>
    private static string? TryGetSingleIntoVariableName(SqlInto intoClause)
    {
        if (intoClause.Arguments.Count != 1)
        {
            return null;
        }

        return intoClause.Arguments[0] is SqlArgument argument ? GetIntoVariableName(argument.Expr) : null;
    }

    /// <summary>
    /// A host parameter such as :flag is unwrapped to its identifier, and the name text is returned
    /// as written.
    /// </summary>
    private static string? GetIntoVariableName(SqlExpr argumentExpr)
    {
        return argumentExpr switch
        {
            SqlSingleNameExpr single => single.Name.Text,
            SqlHostParameterName host => GetIntoVariableName(host.Identifier),
            _ => null,
        };
    }

    private static string? TryGetOutputColumnAlias(SqlExpr column)
    {
        if (column is SqlExprAlias alias)
        {
            return alias.GetAliasName();
        }

        return null;
    }
}
