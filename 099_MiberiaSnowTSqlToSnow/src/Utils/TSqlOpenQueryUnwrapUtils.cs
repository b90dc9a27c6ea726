using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Parser;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// <span class="brief-description">Core utilities for OPENQUERY pass-through unwrapping.</span>
/// <para>
/// Exposes the pure helpers the OPENQUERY unwrap fix needs: detecting an OPENQUERY read,
/// extracting and parsing its pass-through query literal, proving the inner query is
/// self-contained, and clearing the now-unneeded table-valued function missing-object
/// membership.
/// </para>
/// </summary>
public static class TSqlOpenQueryUnwrapUtils
{
    private const int PassThroughArgumentCount = 2;

    private const string OpenQueryFunctionName = "OPENQUERY";

    /// <summary>
    /// Whether the table-valued function call is an OPENQUERY( read.
    /// </summary>
    /// <param name="node">The table-valued function call</param>
    public static bool IsOpenQueryCall(SqlTableValuedFunctionCall node) =>
        node.Name.GetName(NameFormat.TableVariableMemberColumn)
            .Equals(OpenQueryFunctionName, System.StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Whether the OPENQUERY pass-through query argument can be extracted from the call.
    /// </summary>
    /// <param name="node">The OPENQUERY call</param>
    /// <param name="query">On success, the pass-through query text</param>
    public static bool TryGetPassThroughQuery(SqlTableValuedFunctionCall node, out string query)
    {
        query = string.Empty;
        var arguments = node.ArgumentList.Arguments;
        if (Enumerable.Count(arguments) != PassThroughArgumentCount)
        {
            return false;
        }

        // The pass-through query is the second argument, a string literal.
        var argumentExpression = arguments.ElementAt(1).GetExpr();
        switch (argumentExpression)
        {
            case SqlNLiteralExpr national:
                // The national literal atom keeps its leading N prefix, so one character is
                // dropped to leave the quoted text starting at the quote.
                query = national.LiteralValue.Text[1..];
                break;
            case SqlLiteralExpr literal:
                query = literal.Literal.Text;
                break;
            default:
                return false;
        }

        return !string.IsNullOrWhiteSpace(query);
    }

    /// <summary>
    /// Whether the pass-through query text parses to a self contained read.
    /// </summary>
    /// <param name="query">The pass-through query text</param>
    /// <param name="errorMessageCustomizer">The parser error message customizer to use</param>
    /// <param name="root">On success, the parsed root</param>
    public static bool TryParsePassThroughQuery(
        string query,
        ISqlParsingErrorMessageCustomizer errorMessageCustomizer,
        out Zenletia.Common.AST.IAst? root)
    {
        root = null;
        // Strips the enclosing quotes, collapses doubled quotes to one, then drops trailing
        // whitespace and semicolons so a terminated inner statement still parses as one query.
        var innerSql = Common.LiteralEmitterUtils.SingleTrim(query, '\'').Replace("''", "'").TrimEnd().TrimEnd(';');
        if (string.IsNullOrWhiteSpace(innerSql))
        {
            return false;
        }

        try
        {
            // Any parse error or exception below rejects the query, so unparseable text falls back
            // to leaving the call as written.
            var parser = new TSqlScriptParser(errorMessageCustomizer, false) { DropNestedCommentCloses = true };
            var source = parser.Parse(
                "openquery.sql",
                new Zenletia.Parsers.Coco.Buffers.StringBuffer(innerSql),
                default(System.Threading.CancellationToken));
            if (source == null || source.Errors.Count != 0)
            {
                return false;
            }

            root = source.Root;
            return root != null;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Whether the parsed pass-through query is safe to inline as a derived table.
    /// </summary>
    /// <param name="root">The parsed root of the pass-through query</param>
    public static bool IsSelfContainedQuery(Zenletia.Common.AST.IAst? root)
    {
        if (root is not Zenletia.Common.AST.ICompound compound)
        {
            return false;
        }

        var nodes = SelfAndDescendants(compound);
        if (!nodes.OfType<SqlStat>().Any())
        {
            return false;
        }

        // The pass-through must be a lone SELECT, never a writable statement.
        if (nodes.OfType<SqlStat>().Any(statement => statement is not (SqlSelect or SqlWithCte or SqlSetOperation)))
        {
            return false;
        }

        // Constructs that cannot survive inlining into a derived table or project cleanly.
        if (nodes.OfType<SqlInto>().Any()
            || nodes.Any(node => node is Miberia.Transact.Sql.Ast.TSqlAtNameExpr or Miberia.Transact.Sql.Ast.TSqlAtName)
            || nodes.OfType<SqlComparisonOperation>().Any()
            || nodes.OfType<SqlName>().Any(name => Enumerable.Count(name.Names) > 1))
        {
            return false;
        }

        // CTE names compare case insensitively, so a reference spelled with different case still
        // counts as local.
        HashSet<string> cteNames = new(
            nodes.OfType<SqlWithElement>()
                .Select(element => element.GetName())
                .Where(name => !string.IsNullOrEmpty(name)),
            System.StringComparer.OrdinalIgnoreCase);

        // With no table factors at all, All returns true, so a FROM-less SELECT counts as self
        // contained.
        return nodes.OfType<SqlTableFactor>().All(factor => IsSelfContainedFactor(factor, cteNames));
    }

    /// <summary>
    /// Gets the first query of the pass-through root.
    /// </summary>
    /// <param name="root">The parsed root of the pass-through query</param>
    public static ISqlQuery? GetFirstQuery(Zenletia.Common.AST.IAst? root)
    {
        return root is Zenletia.Common.AST.ICompound compound
            ? SelfAndDescendants(compound).OfType<ISqlQuery>().FirstOrDefault()
            : null;
    }

    /// <summary>
    /// Removes the OPENQUERY table-valued function missing-object record, since the call is
    /// unwrapped out of the output.
    /// </summary>
    /// <param name="node">The table-valued function call</param>
    /// <param name="ctx">The migration context</param>
    public static void RemoveOpenQueryMissingObject(Zenletia.Common.AST.ICompound node, TSqlToSnowContext ctx)
    {
        TSqlMissingObjectNameRemover.RemoveFromMissingObjects(node, ctx, OpenQueryFunctionName);
    }

    // Descendants never yields the root node itself, so the checks are evaluated over
    // the compound and its descendants combined.
    internal static System.Collections.Generic.List<Zenletia.Common.AST.IAst> SelfAndDescendants(Zenletia.Common.AST.ICompound compound)
    {
        // The root is listed first, so a root that is itself a statement is seen by the statement
        // checks.
        List<Zenletia.Common.AST.IAst> nodes = [compound];
        nodes.AddRange(compound.Descendants());
        return nodes;
    }

    private static bool IsSelfContainedFactor(SqlTableFactor factor, System.Collections.Generic.ICollection<string> cteNames)
    {
        // Derived tables, VALUES constructors and parenthesized joins pass here; their inner table
        // references are separate factors checked on their own.
        if (factor is SqlDerivedTableFactor or SqlFromValues or Miberia.Transact.Sql.Ast.TSqlTableValueConstructorTableFactor or SqlParenthesizedJoinedTable)
        {
            return true;
        }

        // A single part table reference is self contained when it resolves to a CTE
        // supplied by the pass-through query itself; multi part references are rejected.
        return factor is SqlTableOrQueryFactor tableOrQuery
            && Enumerable.Count(tableOrQuery.TableOrQuery.Names) == 1
            && cteNames.Contains(tableOrQuery.TableOrQuery.GetName(NameFormat.GIdentifier));
    }
}
