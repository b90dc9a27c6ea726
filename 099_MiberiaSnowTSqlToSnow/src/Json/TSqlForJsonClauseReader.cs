using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Json;

/// <summary>
/// Reads the complete Transact-SQL FOR JSON clause before legacy source spans are discarded.
/// </summary>
/// <remarks>
/// The clause is accepted only when its lexical structure proves which SQL Server mode, root
/// name and null mode the legacy query requested.
/// </remarks>
public static class TSqlForJsonClauseReader
{
    private const string Json = "JSON";
    private const string Browse = "BROWSE";
    private const string Path = "PATH";
    private const string Auto = "AUTO";
    private const string Root = "ROOT";
    private const string IncludeNullValues = "INCLUDE_NULL_VALUES";

    /// <summary>Proves that a statement-level SELECT uses FOR BROWSE.</summary>
    /// <param name="node">FOR clause attached to a SqlSelect.</param>
    /// <returns><c>true</c> only when the BROWSE marker has no trailing options.</returns>
    public static bool IsForBrowse(TSqlForClause node)
        => node is not null
           && node.Arguments.Browse.Text.Equals(Browse, StringComparison.OrdinalIgnoreCase)
           && !node.Arguments.Arguments.Any();

    /// <summary>
    /// Validates the complete argument list and extracts only the PATH options
    /// supported by this converter.
    /// </summary>
    /// <param name="node">FOR clause attached to a SqlSelect.</param>
    /// <param name="locator">Query-relative locator used to verify source-backed spellings.</param>
    /// <param name="options">PATH options when every argument was recognized.</param>
    /// <returns><c>true</c> when the path option is present and all present options are supported.</returns>
    public static bool TryReadJsonPath(
        TSqlForClause node,
        AstLocatorToken locator,
        out TSqlForJsonPathOptions options)
    {
        options = default;

        // The Browse token holds the FOR keyword that follows, so only FOR JSON is read here.
        if (node is null || !node.Arguments.Browse.Text.Equals(Json, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var sawPath = false;
        var includeNullValues = false;
        string rootName = null;

        // Any unrecognized argument rejects the whole clause, so no option is silently dropped.
        foreach (var argument in node.Arguments.Arguments)
        {
            switch (argument)
            {
                case TSqlForArgumentsCallsOptions option when IsMode(option, Path):
                    // A PATH argument carrying a name is not supported.
                    if (option.Name.HasValue)
                    {
                        return false;
                    }

                    sawPath = true;
                    break;
                // A ROOT whose name cannot be read rejects the clause; a ROOT given twice keeps
                // the last name.
                case TSqlForArgumentsCallsOptions option when IsMode(option, Root):
                    if (!TryReadRootName(option, locator, out rootName))
                    {
                        return false;
                    }
                    break;
                case TSqlForArgumentsOption option when IsIncludeNullValues(option):
                    includeNullValues = true;
                    break;
                default:
                    return false;
            }
        }

        // Options are built even when no PATH was seen, but the false result tells callers not to
        // use them.
        options = new TSqlForJsonPathOptions(includeNullValues, rootName);
        // Without a PATH argument the clause is some other mode, such as AUTO, so false is
        // returned.
        return sawPath;
    }

    /// <summary>Proves a no-option FOR JSON AUTO clause without reading modifiers.</summary>
    /// <param name="node">FOR clause attached to a SqlSelect.</param>
    /// <returns><c>true</c> only when the FOR JSON AUTO clause contains no options.</returns>
    public static bool IsBareJsonAuto(TSqlForClause node)
        => node is not null
           && node.Arguments.Browse.Text.Equals(Json, StringComparison.OrdinalIgnoreCase)
           && node.Arguments.Arguments is
           {
               // Exactly one argument, AUTO, with no name; a second argument such as
               // INCLUDE_NULL_VALUES or ROOT fails the Count check.
               Count: 1,
               First: TSqlForArgumentsCallsOptions { Name.HasValue: false } autoOptions,
           }
           && IsMode(autoOptions, Auto);

    /// <summary>Checks an option for its named JSON mode spelling.</summary>
    /// <param name="option">Parsed FOR ( ... ) option.</param>
    /// <param name="mode">Expected JSON mode spelling.</param>
    /// <returns><c>true</c> when the keyword mode matches without regard to case.</returns>
    private static bool IsMode(TSqlForArgumentsCallsOptions option, string mode)
        => option.Auto.HasValue
           && option.Auto.Value.Text.Equals(mode, StringComparison.OrdinalIgnoreCase);

    /// <summary>Identifies SQL Server's flag syntax, which has no assignment expression.</summary>
    /// <param name="option">Parsed option that may be INCLUDE_NULL_VALUES.</param>
    /// <returns><c>true</c> for INCLUDE_NULL_VALUES without a BINARY marker.</returns>
    private static bool IsIncludeNullValues(TSqlForArgumentsOption option)
        => !option.Binary.HasValue
           && option.Mode.HasValue
           && option.Mode.Value is SqlExprName exprName
           && IncludeNullValues.Equals(exprName.GetName(), StringComparison.OrdinalIgnoreCase);

    /// <summary>Extracts a source-backed spelling for a ROOT name.</summary>
    /// <param name="option">Root option that has an assigned expression.</param>
    /// <param name="locator">Query-relative locator used for source proof.</param>
    /// <param name="rootName">Inner text of the proven source spelling.</param>
    /// <returns><c>true</c> when the name is a source-backed SQL Server literal with renderable text.</returns>
    private static bool TryReadRootName(
        TSqlForArgumentsCallsOptions option,
        AstLocatorToken locator,
        out string rootName)
    {
        rootName = null;

        if (!option.Name.HasValue)
        {
            return false;
        }

        string candidate;

        switch (option.Name.Value)
        {
            // Both N'...' and plain literals are accepted, but only when their text is backed by
            // the source spelling.
            case SqlNLiteralExpr { LiteralValue: var nativeSpelling }
                when TSqlForJsonSourceSpelling.IsIntact(nativeSpelling, locator)
                     && TSqlForJsonQuotedText.TryRead(nativeSpelling.Text, out candidate):
                rootName = candidate;
                break;
            case SqlLiteralExpr { Literal: var literalSpelling }
                when TSqlForJsonSourceSpelling.IsIntact(literalSpelling, locator)
                     && TSqlForJsonQuotedText.TryRead(literalSpelling.Text, out candidate):
                rootName = candidate;
                break;
            default:
                return false;
        }

        // The read name must also pass the renderable-text check before it can be written into the
        // JSON output.
        return rootName is not null && TSqlForJsonRenderableText.IsRenderable(rootName);
    }
}
