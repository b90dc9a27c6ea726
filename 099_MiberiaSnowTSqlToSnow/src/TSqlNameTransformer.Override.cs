/*
 * Converts T-SQL identifiers into Snowflake names and is exported for composition under both its
 * class type and the canonical-name interface. Each name passes through the base GetName and then
 * through normalization of reserved column names. Quoted reserved names become either a built-in
 * column identifier or an upper-cased quoted name. Transform methods rebuild the name node and
 * carry trivia over from the original. They return the node unchanged when the result is blank or
 * when an ArgumentException is thrown.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System.ComponentModel.Composition;
using static Miberia.Transact.Sql.Ast.TSqlEmitExt;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(TSqlToSnowNameTransformer)), Export(typeof(ITSqlToSnowCanonicalNameTransformer))]
public class TSqlToSnowNameTransformer : TSqlNameTransformer, ITSqlToSnowCanonicalNameTransformer
{
    /// <summary>
    /// Overrides the base class replacement value with a double quote.
    /// </summary>
    protected override string SquareBracketReplacement => "\"";

    private static SqlEmit Sql => SqlEmit.Instance;
    private static TSqlEmit TSql => TSqlEmit.Instance;

    public SqlSimpleName Transform(SqlSimpleName node)
    {
        try
        {
            // The qualified or the exact name is chosen first, because reserved or quoted names
            // must keep their exact spelling.
            var validName = GetValidName(node);
            var transformedName = TransformAndNormalize(validName);

            // A blank result would produce an empty identifier, so the original node is kept.
            if (string.IsNullOrWhiteSpace(transformedName))
            {
                return node;
            }

            var transformedNode = Sql.SimpleName(TSql.Ident(transformedName));

            return SqlNameProvider.CarryLeafTrivia(node, transformedNode);
        }
        catch (ArgumentException)
        {
            return node;
        }
    }

    public string TransformNameString(string name) => GetName(name);

    public string TransformNameStringWithCanonicalCase(string name) => TransformAndNormalize(name);

    public TSqlSingleNameExpr Transform(TSqlSingleNameExpr node)
    {
        try
        {
            var exactName = node.GetName(NameFormat.Exact);
            var transformedName = TransformAndNormalize(exactName);

            if (string.IsNullOrWhiteSpace(transformedName))
            {
                return node;
            }

            var transformedNode = TSql.SingleNameExpr(TSql.Ident(transformedName));

            return SqlNameProvider.CarryLeafTrivia(node, transformedNode);
        }
        catch (ArgumentException)
        {
            return node;
        }
    }

    public TSqlSingleNameExpr TransformPivotColumnReference(TSqlSingleNameExpr node, string pivotValue)
    {
        // A pivot value ABC becomes the identifier "'ABC'", with the single quotes kept inside the
        // double quotes.
        var transformedName = TSql.SingleNameExpr(TSql.Ident("\"'" + pivotValue + "'\""));
        return SqlNameProvider.CarryLeafTrivia(node, transformedName);
    }

    protected override bool IsReservedWord(string word) => IsAnyReservedKeyword(word);

    internal static bool IsAnyReservedKeyword(string? word) =>
        SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(word)
        || SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(word)
        || SnowflakeReservedKeywords.Instance.IsAReservedColumnReference(word);

    /// <summary>
    /// Strips any outer double quotes and returns names that still contain a quote unchanged. A
    /// reserved column name takes its canonical form, and any other reserved keyword is
    /// double-quoted in its original case.
    /// </summary>
    internal static SqlName WrapReservedNameForColumnDefinition(SqlName name)
    {
        var originalName = name.GetName(NameFormat.Exact);
        var undelimitedName = originalName;

        if (SnowflakeIdentifierComparer.IsDoubleQuoted(originalName))
        {
            undelimitedName = originalName[1..^1];
        }

        if (undelimitedName.Contains('"'))
        {
            return name;
        }

        if (SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(undelimitedName))
        {
            var normalizedColumnName = CanonicalReservedColumnName(undelimitedName);
            return Sql.SimpleName(TSql.Ident(normalizedColumnName));
        }

        if (SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(undelimitedName))
        {
            return Sql.SimpleName(TSql.Ident("\"" + undelimitedName + "\""));
        }

        return name;
    }

    private string TransformAndNormalize(string name)
    {
        var transformed = GetName(name);
        return NormalizeReservedColumnQuotedCase(transformed);
    }

    /// <summary>
    /// Unquoted names that are undelimited identifier names become column identifiers. Quoted names
    /// are rewritten only when their inner text is reserved, and all other names are returned as
    /// given.
    /// </summary>
    private static string NormalizeReservedColumnQuotedCase(string name)
    {
        var isDoubleQuoted = SnowflakeIdentifierComparer.IsDoubleQuoted(name);

        if (!isDoubleQuoted)
        {
            return TSqlReservedColumnNames.IsUndelimitedIdentifierName(name)
                ? TSqlReservedColumnNames.ToColumnIdentifier(name)
                : name;
        }

        var unquoted = name[1..^1];

        if (SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(unquoted)
            || SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(unquoted))
        {
            return CanonicalReservedColumnName(unquoted);
        }

        return name;
    }

    /// <summary>
    /// Built-in bound names map to their column identifier. Other names are upper-cased inside
    /// double quotes, so abc becomes "ABC".
    /// </summary>
    private static string CanonicalReservedColumnName(string unquotedName)
    {
        if (TSqlReservedColumnNames.IsBuiltinBoundName(unquotedName))
        {
            return TSqlReservedColumnNames.ToColumnIdentifier(unquotedName);
        }

        return "\"" + unquotedName.ToUpperInvariant() + "\"";
    }

    private string GetValidName(ISqlName node)
    {
        string qualifiedName = node.GetQualifiedName();

        // A Search result of 0 or more means a match in the qualified name, so the exact spelling
        // is used instead.
        if (IsReservedWord(qualifiedName) || node.Services.EolFinder.Search(qualifiedName, out _) >= 0 || IsBracketedNameWithDoubleQuote(node))
        {
            return node.GetName(NameFormat.Exact);
        }

        return qualifiedName;
    }

    private static bool IsBracketedNameWithDoubleQuote(ISqlName node)
    {
        var name = node.GetName(NameFormat.Exact);
        // A name counts only when it both starts with '[' and ends with ']' and contains a double
        // quote.
        return name.StartsWith('[') && name.EndsWith(']') && name.Contains('"');
    }
}
