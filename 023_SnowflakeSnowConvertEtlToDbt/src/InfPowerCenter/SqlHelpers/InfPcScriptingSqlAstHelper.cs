/*
 * Unwraps a converted SQL AST to its single inner statement, checks selects for table names that
 * carry placeholders, renders placeholder SQL, and rewrites value placeholders in place.
 * TryExtractStatement is the shared unwrapping step behind both public extractors.
 * ReplaceValuePlaceholders pairs each variable token's position with a generated placeholder name,
 * then swaps matching name or literal expressions for the bind expressions that
 * BuildBindExpression produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

public static class InfPcScriptingSqlAstHelper
{
    /// <summary>
    /// Returns null when there is no root, or when a script unit holds anything but exactly one
    /// statement, so both zero and two statements give null.
    /// </summary>
    private static ICompound? TryExtractStatement(AstSourceBuilder? convertedAst)
    {
        if (convertedAst?.Root == null)
        {
            return null;
        }

        ICompound statement = convertedAst.Root;

        if (statement is IScriptUnit scriptUnit)
        {
            var statements = scriptUnit.GetStatements().ToList();
            if (statements.Count != 1)
            {
                return null;
            }

            statement = statements[0];
        }

        // The script-level termination wrapper is removed before the SQL-level one, so a statement
        // wrapped in both comes out bare.
        if (statement is IScriptStatWithTermination statWithTermination)
        {
            statement = statWithTermination.GetStat();
        }

        if (statement is SqlStatementWithTermination termination)
        {
            statement = termination.Statement;
        }

        return statement;
    }

    public static SqlSelect? TryExtractSingleSelect(AstSourceBuilder? convertedAst)
    {
        return TryExtractStatement(convertedAst) as SqlSelect;
    }

    public static ISqlQuery? TryExtractQuery(AstSourceBuilder? convertedAst)
    {
        return TryExtractStatement(convertedAst) as ISqlQuery;
    }

    public static bool HasDynamicTableIdentifier(SqlSelect select)
    {
        // True when any table reference at any depth, rendered as a simple-qualified quoted name,
        // matches the placeholder split pattern.
        return select
            .DescendentCompounds()
            .OfType<SqlTableOrQueryFactor>()
            .Select(table => table.TableOrQuery.GetName(NameFormat.SimpleQualified | NameFormat.Quoted))
            .Any(name => SqlPlaceholderUtils.PlaceholderSplitRegex.IsMatch(name));
    }

    public static string ToPlaceholderSql(AstSourceBuilder convertedAst)
    {
        // TrimEnd strips every trailing semicolon, not just one.
        return SqlPlaceholderUtils.AstToString(convertedAst).TrimEnd(';');
    }

    public static void ReplaceValuePlaceholders(
        AstSourceBuilder convertedAst,
        IReadOnlyList<(string Token, string VariableName)> variableTokens,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions
    )
    {
        // A null root or an empty token list leaves the AST untouched.
        if (convertedAst?.Root == null || variableTokens.Count == 0)
        {
            return;
        }

        // Keys come from the token's position, not its text: the entry at index 2 maps to
        // "SCPLACEHOLDER2VAR". Matching ignores case.
        var replacements = Enumerable
            .Range(0, variableTokens.Count)
            .ToDictionary(
                index => $"SCPLACEHOLDER{index}VAR",
                index => BuildBindExpression(variableTokens[index].VariableName, variableDefinitions),
                StringComparer.OrdinalIgnoreCase
            );

        var compound = convertedAst.Root;

        new ReplaceSearcher
        {
            Spec =
                RSpec<ReplaceState>.New<SqlExprName, SqlExpr>(nameExpr =>
                {
                    // Identifiers that are not in the map are returned unchanged, so the rest of
                    // the tree is kept.
                    var identifier = nameExpr.GetName(NameFormat.PlainName);
                    return replacements.TryGetValue(identifier, out var replacement)
                        ? replacement
                        : nameExpr;
                })
                | RSpec<ReplaceState>.New<SqlLiteralExpr, SqlExpr>(literalExpr =>
                {
                    // A placeholder that appears as a string literal is matched on its unquoted
                    // text; a null literal is kept.
                    var literal = literalExpr.GetLiteral(LiteralFormat.Unquoted);
                    return literal != null && replacements.TryGetValue(literal, out var replacement)
                        ? replacement
                        : literalExpr;
                })
        }.Execute(ref compound, Traversal.Default);

        // Execute may replace the root node itself, so the result is written back.
        convertedAst.Root = compound;
    }

    private static SqlExpr BuildBindExpression(
        string variableName,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions
    )
    {
        var (normalizedName, defaultValue) =
            SqlPlaceholderUtils.ResolveScriptingVariable(variableName, variableDefinitions);
        var parameter = SqlEmit.Instance.HostParameterName(
            SqlEmit.Instance.SingleNameExpr(normalizedName)
        );

        // With an empty default, the bare host parameter is used; otherwise it is concatenated
        // with an NlString literal holding the default.
        if (defaultValue.Length == 0)
        {
            return parameter;
        }

        return SqlEmit.Instance.Concatenation(
            parameter,
            SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.NlString(defaultValue))
        );
    }
}
