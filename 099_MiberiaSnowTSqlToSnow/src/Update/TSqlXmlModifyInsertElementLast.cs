/*
 * Rewrites a T-SQL UPDATE assignment of the form col.modify('insert <e>{sql:column("a.c")}</e> as
 * last into (/p)[1]') into col = PARSE_XML(helper(TO_VARCHAR(target.col), path, element, a.c)).
 * IsConvertible and BuildAssignment both go through TryResolve. TryResolve parses the literal with
 * TryRead, finds the enclosing UPDATE, works out the name the target is exposed under in FROM, and
 * requires an XML column with a character value. Any failed check makes BuildAssignment return the
 * element unchanged.
 */
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using System.Text.RegularExpressions;

namespace Miberia.Snow.TSqlToSnow.Update;

/// <summary>
/// Replaces T-SQL XML <c>modify</c> mutations that append an element as the last child.
/// </summary>
public static class TSqlXmlModifyInsertElementLast
{
    /// <summary>Gets the procedural XML mutation helper name.</summary>
    public const string HelperName = "XML_MODIFY_INSERT_ELEMENT_LAST_UDF";

    /// <summary>
    /// The pattern covers the whole literal body. The closing tag must repeat the element name
    /// through a backreference, and the index must be [1]. Example: insert
    /// &lt;Item&gt;{sql:column("s.Val")}&lt;/Item&gt; as last into (/Root/Items)[1] yields element
    /// Item, alias s, column Val and path /Root/Items.
    /// </summary>
    private static readonly Regex InsertElementLastPattern = new(
        @"^\s*insert\s+<(?<element>[\p{L}_][\p{L}\p{N}_\-.]*)>\{\s*sql:column\s*\(\s*""(?<alias>[A-Za-z_][A-Za-z0-9_]*)\.(?<column>[A-Za-z_][A-Za-z0-9_]*)""\s*\)\s*\}</\k<element>\s*>\s*as\s+last\s+into\s*\(\s*(?<path>(?:/[\p{L}_][\p{L}\p{N}_\-.]*)+)\s*\)\s*\[\s*1\s*\]\s*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// This rejects any name that would need delimiting, such as one containing spaces, dots or
    /// brackets.
    /// </summary>
    private static readonly Regex PlainIdentifierPattern = new(
        @"^[A-Za-z_][A-Za-z0-9_]*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Up to two leading '#' are allowed, so #t and ##t pass, while a qualified name such as dbo.t
    /// fails.
    /// </summary>
    private static readonly Regex UndelimitedTableNamePattern = new(
        @"^#{0,2}[A-Za-z_][A-Za-z0-9_]*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>Determines whether an XML mutation has the supported append-last shape.</summary>
    /// <param name="element">The T-SQL <c>SET</c> argument.</param>
    /// <param name="parents">The traversal parent chain.</param>
    /// <param name="ctx">The conversion context.</param>
    /// <returns><see langword="true"/> when the assignment can be rewritten.</returns>
    public static bool IsConvertible(
        TSqlUpdateSetArgumentElement element,
        ArrayList<Zenletia.Common.AST.Compound>.Array parents,
        TSqlToSnowContext ctx)
    {
        // This runs the same checks as BuildAssignment, so a true result here means
        // BuildAssignment will rewrite the element.
        return TryResolve(element, parents, ctx, out _, out _);
    }

    /// <summary>Builds an equivalent assignment through the scoped XML mutation helper.</summary>
    /// <param name="element">The T-SQL <c>SET</c> argument.</param>
    /// <param name="parents">The traversal parent chain.</param>
    /// <param name="ctx">The conversion context.</param>
    /// <returns>The rewritten assignment, or the original unsupported element.</returns>
    public static SqlUpdateSetElement BuildAssignment(
        TSqlUpdateSetArgumentElement element,
        ArrayList<Zenletia.Common.AST.Compound>.Array parents,
        TSqlToSnowContext ctx)
    {
        if (!TryResolve(element, parents, ctx, out var mutation, out var mutatedColumn))
        {
            return element;
        }

        // The helper UDF is registered only when a UdfManager exists, and the call below is built
        // either way.
        ctx.UdfManager?.AddUDF(HelperName, ctx);
        // Arguments are passed in this order: the XML column serialised to text, the path, the
        // element name, and the value expression.
        var helperCall = TSqlFunctionCallBuilder.Call(
            $"{CommonUtils.PublicSchema}.{HelperName}",
            TSqlFunctionCallBuilder.Call("TO_VARCHAR", mutatedColumn),
            Sql.LiteralExpr(mutation.Path),
            Sql.LiteralExpr(mutation.ElementName),
            mutation.Value);

        // The left side keeps the bare column name, while the helper's text result is parsed back
        // into XML.
        return Sql.UpdateSetExprElement(
            Sql.Eql(
                mutation.Column.ToNameExpr(),
                TSqlFunctionCallBuilder.Call("PARSE_XML", helperCall)));
    }

    private static bool TryResolve(
        TSqlUpdateSetArgumentElement element,
        ArrayList<Zenletia.Common.AST.Compound>.Array parents,
        TSqlToSnowContext ctx,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out Mutation? mutation,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlExpr? mutatedColumn)
    {
        mutatedColumn = null;
        // Resolution requires a readable literal and an enclosing UPDATE whose first target is a
        // name target.
        if (!TryRead(element, out mutation) ||
            parents.FirstOfType<TSqlUpdateStatement>(ctx) is not { TargetTable.First: SqlUpdateTargetName { NameTarget: { } target } } update)
        {
            return false;
        }

        var columnName = mutation.Column.GetName(NameFormat.Destination);
        var names = new IdentifierNameComparer(ctx.SymbolResolver.KeyFactory);
        if (!TryGetExposedTargetName(update, target, names, out var exposedTargetName) ||
            !PlainIdentifierPattern.IsMatch(exposedTargetName) ||
            !PlainIdentifierPattern.IsMatch(columnName))
        {
            return false;
        }

        // The type is looked up on target.column using the written target, not the exposed alias.
        var type = ctx.TypeSolver.GetType(
            Sql.QualifiedNameExpr(target.ToNameExpr(), mutation.Column.ToNameExpr()),
            key => ctx.SymbolResolver.GetSymbol(key));
        // Only an XML column qualifies, and only when the inserted value is classified as a
        // character operand.
        if (type?.Value != SqlType.Xml ||
            TSqlPlusSemantics.ClassifyOperand(null, mutation.Value, ctx) != TSqlPlusOperandKind.Character)
        {
            return false;
        }

        // The helper reads the column through the exposed name so that it resolves against any
        // FROM alias.
        mutatedColumn = Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(exposedTargetName),
            Sql.SingleNameExpr(columnName));
        return true;
    }

    private static bool TryGetExposedTargetName(
        TSqlUpdateStatement update,
        SqlName target,
        IdentifierNameComparer names,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out string? exposedName)
    {
        exposedName = null;
        var targetName = target.GetName(NameFormat.Destination);
        // Without a FROM option, the target is referenced under its own name.
        if (update.UpdateOptions.FirstOrDefault(option => option is SqlUpdateFromOption) is not SqlUpdateFromOption fromOption)
        {
            exposedName = targetName;
            return true;
        }

        var factors = new List<SqlTableOrQueryFactor>();
        // Every FROM element must reduce to table factors, and every factor's name must be
        // undelimited; otherwise the rewrite is refused.
        if (!fromOption.FromClause.Tables.All(table => TryCollectFactors(table, factors)) ||
            !factors.All(factor => UndelimitedTableNamePattern.IsMatch(factor.TableOrQuery.GetName(NameFormat.Destination))))
        {
            return false;
        }

        // These are the factors whose AS alias equals the target name. A factor without an alias
        // gives null here.
        var aliases = factors.Where(factor => names.Equals(GetCorrelationName(factor), targetName)).ToList();

        // A simple target that names an alias must match exactly one alias, and that alias's table
        // must appear once in FROM. Example: UPDATE t SET ... FROM Orders t gives exposed name t.
        if (target is SqlSimpleName && aliases.Count > 0)
        {
            if (aliases.Count != 1 ||
                CountReferences(factors, aliases[0].TableOrQuery.GetName(NameFormat.Destination), names) != 1)
            {
                return false;
            }

            exposedName = targetName;
            return true;
        }

        // When no alias matched, the target is compared with the table names in FROM instead.
        var tableName = factors.Where(factor => IsSameTablePart(factor, targetName, names)).ToList();
        // When no table matches either, the target name is used unchanged.
        if (tableName.Count == 0)
        {
            exposedName = targetName;
            return true;
        }

        // Snowflake accepts t.c only when that table name is unique in FROM.
        if (tableName.Count != 1 ||
            (!fromOption.FromClause.Tables.Any(table => table is SqlJoinedTable) ||
             !names.Equals(tableName[0].TableOrQuery.GetName(NameFormat.Destinarion), target.GetName(NameFormat.Destinarion))))
        {
            // The rewrite is refused unless exactly one factor has that table name, FROM contains
            // a join, and the full names are equal.
            return false;
        }

        // When the matched factor has an alias, that alias becomes the exposed name.
        exposedName = tableName[0].GetOption<SqlAsCorrelationName>()?.CorrelationName.Value.GetName(NameFormat.Destination) ?? targetName;
        return true;
    }

    private static bool TryCollectFactors(SqlFromElement element, List<SqlTableOrQueryFactor> factors)
    {
        switch (element)
        {
            // A plain factor is collected directly.
            case SqlTableOrQueryFactor factor:
                factors.Add(factor);
                return true;
            // Only non-outer qualified joins with a specification and a table factor on the right
            // are accepted. The left side is collected recursively, so a chain of such joins
            // flattens into the list.
            case SqlJoinedTable { Join: SqlNaturalQualifiedJoin { Specification.HasValue: true, Type.Value: not SqlJoinTypeOuter, TableReference2: { HasValue: true, Value: SqlTableOrQueryFactor factor } } } joined:
                factors.Add(factor);
                return TryCollectFactors(joined.TableReference, factors);
            // Any other FROM shape fails collection, which blocks the rewrite.
            default:
                return false;
        }
    }

    private static string? GetCorrelationName(SqlTableOrQueryFactor factor)
    {
        return factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value.GetName(NameFormat.Destinarion);
    }

    private static bool IsSameTablePart(
        SqlTableOrQueryFactor factor,
        string tablePart,
        IdentifierNameComparer names)
    {
        return names.Equals(factor.TableOrQuery.GetName(NameFormat.Destination), tablePart);
    }

    private static int CountReferences(
        List<SqlTableOrQueryFactor> factors,
        string tablePart,
        IdentifierNameComparer names)
    {
        // This counts how often a table name occurs among the factors, for the uniqueness check on
        // an aliased target.
        return factors.Count(factor => IsSameTablePart(factor, tablePart, names));
    }

    private static bool TryRead(TSqlUpdateSetArgumentElement element, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out Mutation? mutation)
    {
        mutation = null;
        // The element must be column.modify(...), with the method matched case-insensitively and a
        // single argument that is a literal starting and ending with a single quote.
        if (element.Name is not SqlDotName { Left: SqlSimpleName column, Right: { } method } ||
            !string.Equals(method.GetName(NameFormat.Destinarion), "modify", StringComparison.OrdinalIgnoreCase) ||
            element.Argument.Arguments.Count != 1 ||
            element.Argument.Arguments[0].ToRegularArgument()?.Expr is not SqlLiteralExpr { Literal: { Text: var literalText } } ||
            literalText.Length < 2 ||
            literalText[0] != '\'' ||
            literalText[^1] != '\'')
        {
            return false;
        }

        // The surrounding quotes are removed by slicing only, so the pattern sees the literal's
        // inner text exactly as written.
        var match = InsertElementLastPattern.Match(literalText[1..^1]);
        if (!match.Success)
        {
            return false;
        }

        // The inserted value becomes the alias.column reference taken from sql:column.
        var value = Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(match.Groups["alias"].Value),
            Sql.SingleNameExpr(match.Groups["column"].Value));

        mutation = new Mutation(
            column,
            match.Groups["path"].Value,
            match.Groups["element"].Value,
            value);
        return true;
    }

    /// <summary>
    /// The record holds the parsed parts of one supported modify call.
    /// </summary>
    private sealed record Mutation(
        SqlSimpleName Column,
        string Path,
        string ElementName,
        SqlExpr Value);
}
