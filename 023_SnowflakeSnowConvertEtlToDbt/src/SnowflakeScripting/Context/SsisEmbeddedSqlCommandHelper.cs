/*
 * Makes SSIS embedded SQL with ? markers parseable, then binds the markers to variables.
 * SubstituteParameterMarkers numbers each ? in order as SCPARAM0, SCPARAM1 and so on.
 * BuildPlaceholderToVariableMap gives each binding the placeholder with its list index.
 * ResolveParameterPlaceholders then swaps matching names in the parsed tree for host-parameter
 * references. The shared prefix and zero-based position tie these steps together, so bindings must
 * be listed in marker order.
 */
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;
using Microsoft.CodeAnalysis;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

/// <summary>
/// Provides utility methods for handling <c>?</c> parameter markers in embedded SSIS SQL commands.
/// </summary>
public static class SsisEmbeddedSqlCommandHelper
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Substitution and mapping both build names from this prefix, so a change here renames both
    /// sides together.
    /// </summary>
    public const string ParameterPlaceholderPrefix = "SCPARAM";

    /// <summary>
    /// Replaces <c>?</c> parameter markers with positional placeholders (<c>SCPARAM0</c>, <c>SCPARAM1</c>, …)
    /// so that the string is safe for SQL AST <c>Parse</c> methods.
    /// </summary>
    public static string SubstituteParameterMarkers(string sqlCommand)
    {
        var sb = new StringBuilder(sqlCommand.Length + 16);
        int index = 0;
        foreach (var ch in sqlCommand)
        {
            // Every ? character is replaced, with no look at quoting; for example "a = ? AND b =
            // ?" becomes "a = SCPARAM0 AND b = SCPARAM1".
            if (ch == '?')
                sb.Append(ParameterPlaceholderPrefix).Append(index++);
            else
                sb.Append(ch);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Counts the number of <c>?</c> parameter markers in the given SQL text.
    /// </summary>
    public static int CountParameterMarkers(string sqlCommand)
    {
        int count = 0;
        foreach (var ch in sqlCommand)
        {
            // Uses the same test as substitution, so the result equals the number of placeholders
            // it produces.
            if (ch == '?')
                count++;
        }
        return count;
    }

    public static Dictionary<string, string> BuildPlaceholderToVariableMap(
        IReadOnlyList<EtlParameterBindingReference> parameterBindings)
    {
        // Case-insensitive, so a name that comes back as scparam0 still finds its entry.
        var placeholderMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        for (int index = 0; index < parameterBindings.Count; index++)
        {
            var parameterBinding = parameterBindings[index];

            // Skipped bindings still use up their index, so later ones keep their positions; with
            // bindings [x, none, y], only SCPARAM0 and SCPARAM2 are mapped.
            if (parameterBinding.ReferencedVariable is not { } referencedVariable)
            {
                continue;
            }

            if (string.IsNullOrWhiteSpace(referencedVariable.ConstantReference))
            {
                continue;
            }

            placeholderMap[$"{ParameterPlaceholderPrefix}{index}"] =
                referencedVariable.ConstantReference;
        }

        return placeholderMap;
    }

    public static AstSourceBuilder ResolveParameterPlaceholders(
        AstSourceBuilder query,
        Dictionary<string, string> placeholderMap)
    {
        var resolver = new ReplaceSearcher();
        // Simple, qualified (matched on their last part) and T-SQL names are checked; a name with
        // no map entry returns its own node, so it stays unchanged.
        resolver.Spec =
            RSpec<ReplaceState>.New<SqlSingleNameExpr, SqlExpr>(nameExpr =>
                    BindReferenceFor(nameExpr.Name.Text, placeholderMap) ?? nameExpr)
                | RSpec<ReplaceState>.New<SqlQualifiedNameExpr, SqlExpr>(qualifiedNameExpr =>
                    BindReferenceFor(qualifiedNameExpr.GetEnd().Text, placeholderMap) ?? qualifiedNameExpr)
                | RSpec<ReplaceState>.New<TSqlSingleNameExpr, SqlExpr>(tsqlNameExpr =>
                    BindReferenceFor(tsqlNameExpr.Name.Text, placeholderMap) ?? tsqlNameExpr);

        var root = query.Root;
        // Execute takes the root by ref and may replace it, so the result is written back to the
        // same builder, which is also returned.
        resolver.Execute(ref root, Traversal.Postorder);
        query.Root = root;
        return query;
    }

    public static SqlSelect? ExtractSelect(AstSourceBuilder query)
    {
        var root = query.Root;
        if (root is null)
        {
            return null;
        }

        // Gives null when the unwrapped statement is anything other than a SELECT.
        var statement = Snowflake.SnowConvert.EtlToDbt.DbtGeneration.SqlUtils.UnwrapSingleStatement(root);
        return statement as SqlSelect;
    }

    private static SqlExpr? BindReferenceFor(
        string name, Dictionary<string, string> placeholderMap)
    {
        if (string.IsNullOrEmpty(name) || !placeholderMap.TryGetValue(name, out var constantReference))
        {
            return null;
        }

        // The placeholder becomes a host-parameter reference to the binding's constant name.
        return Sql.HostParameterName(Sql.SingleNameExpr(constantReference));
    }
}
