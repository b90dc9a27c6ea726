using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

public static class TSqlSystemObjectKindIdentityOperand
{
    public static bool IsAliasedObjectIdReference(TSqlQualifiedNameExpr node)
    {
        // Only a one-level alias qualifier counts, as in r.OBJECT_ID; the leaf is compared with
        // its delimiters stripped and without regard to case.
        return node.Left.Names.Count() == 1
            && "OBJECT_ID".Equals(
                CommonUtils.StripIdentifierDelimiters(node.Right.GetName(NameFormat.Internal)),
                StringComparison.OrdinalIgnoreCase);
    }

    public static bool HasDelimitedQualifier(TSqlQualifiedNameExpr node)
    {
        return IsDelimitedIdentifier(node.Left.GetName(NameFormat.Internal));
    }

    /// <summary>
    /// True when <paramref name="identifier"/> is a delimiter-quoted name such as <c>[e]</c>
    /// or <c>"x"</c>, that is, when stripping its delimiters changes it.
    /// </summary>
    public static bool IsDelimitedIdentifier(string identifier)
    {
        // Ordinal comparison, so a change of case alone never makes a name count as delimited.
        return CommonUtils.StripIdentifierDelimiters(identifier)
            .Equals(identifier, StringComparison.Ordinal) is false;
    }

    /// <summary>
    /// Resolves an <c>OBJECT_ID</c> one-level-alias identity operand: its comparand, the
    /// comparand's catalog key and the select body that declares the comparand.
    /// </summary>
    public static bool TryGetIdentity(
        TSqlQualifiedNameExpr node,
        IReadOnlyList<Compound> parents,
        ISystemCatalogMapper mapper,
        [NotNullWhen(true)] out ObjectIdIdentity? identity)
    {
        identity = null;

        // Each step needs the one before it: the comparand, then its two-part catalog key and
        // body, then exactly one mapped OBJECT_ID column, then the body that declares the
        // reference's own alias.
        if (!TryGetComparand(node, parents, out var comparand, out var comparandParents, out var startIndex)
            || !TryGetCatalogKey(comparand, comparandParents, startIndex, out var catalog, out var body)
            || !mapper.TryToMapColumn(catalog, "OBJECT_ID", out var objectIdColumns)
            || objectIdColumns.Count != 1
            || !TryGetDeclaringSource(parents, 0, node.Left.GetName(NameFormat.Internal), out var referenceBody, out _))
        {
            return false;
        }

        // An equality whose both sides are declared by the same select body is not an
        // identity comparison.
        if (parents[0] is SqlEql && ReferenceEquals(referenceBody, body))
        {
            return false;
        }

        // parents[startIndex] is the comparison the reference belongs to: the equality or IN
        // predicate at index 0, or the enclosing IN predicate found above a projecting body.
        identity = new ObjectIdIdentity(catalog, parents[startIndex], body!);
        return true;
    }

    /// <summary>
    /// Resolves the catalog and declaring body of <paramref name="comparand"/> against its own
    /// parent chain, requiring a body other than <paramref name="referenceBody"/> and a
    /// catalog that maps a single <c>OBJECT_ID</c> column.
    /// </summary>
    public static bool TryGetCorrelatedComparand(
        TSqlQualifiedNameExpr comparand,
        IReadOnlyList<Compound> parents,
        SqlSelectBody referenceBody,
        ISystemCatalogMapper mapper,
        out string comparandCatalog,
        [NotNullWhen(true)] out SqlSelectBody? comparandBody)
    {
        if (TryGetCatalogKey(comparand, parents, 0, out comparandCatalog, out comparandBody)
            && !ReferenceEquals(comparandBody, referenceBody)
            && mapper.TryToMapColumn(comparandCatalog, "OBJECT_ID", out var objectIdColumns)
            && objectIdColumns.Count == 1)
        {
            return true;
        }

        // Clears a body the catalog lookup may have set when a later check then fails.
        comparandBody = null;
        return false;
    }

    /// <summary>
    /// True when the node being converted, or its original node, is marked as an object_id
    /// identity comparison.
    /// </summary>
    public static bool IsMarkedComparison(ICompound node, TSqlToSnowContext ctx)
    {
        if (TSqlSystemObjectKindIdentityDecorations.IsObjectIdIdentityComparison(node, ctx.ItemInstance))
        {
            return true;
        }

        // The node being converted may be a new node, so the mark is also looked up on the
        // original.
        return ctx.OriginalNode is ICompound original
            && TSqlSystemObjectKindIdentityDecorations.IsObjectIdIdentityComparison(original, ctx.ItemInstance);
    }

    /// <summary>
    /// True when either operand is a marked identity reference.
    /// </summary>
    public static bool IsAdmitted(SqlExpr first, SqlExpr second, TSqlToSnowContext ctx)
    {
        return TSqlSystemObjectKindIdentityDecorations.IsObjectIdIdentityAdmitted(first, ctx.ItemInstance)
            || TSqlSystemObjectKindIdentityDecorations.IsObjectIdIdentityAdmitted(second, ctx.ItemInstance);
    }

    /// <summary>
    /// Builds the schema expression that goes with a converted name column: for a single
    /// name, the identity schema column; for a one-level qualified name, the same qualifier
    /// with the identity schema column as its leaf. Other shapes are not handled.
    /// </summary>
    public static bool TryGetSchemaAndName(
        SqlExpr converted,
        TSqlToSnowContext ctx,
        [NotNullWhen(true)] out SqlExpr? schema,
        [NotNullWhen(true)] out SqlExpr? name)
    {
        schema = null;
        name = null;

        if (converted is TSqlSingleNameExpr single)
        {
            // A single name with no identity schema column gives no pair.
            if (TSqlSystemObjectKindColumns.TryGetIdentitySchemaColumn(single.GetName(NameFormat.Internal), out var schemaColumn))
            {
                schema = TSqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(schemaColumn));
                name = single;
                return true;
            }

            return false;
        }

        if (converted is not TSqlQualifiedNameExpr { Left.Names: { } qualifiedNames } qualified
            || qualifiedNames.Count() != 1
            || !TSqlSystemObjectKindColumns.TryGetIdentitySchemaColumn(qualified.Right.GetName(NameFormat.Internal), out var qualifiedSchemaColumn))
        {
            return false;
        }

        // The copy keeps the qualifier and takes the schema column as its leaf; the name stays the
        // converted expression itself.
        schema = qualified.Copy(
            right: TSqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(qualifiedSchemaColumn)),
            trackerTokenSource: ctx);
        name = qualified;
        return true;
    }

    /// <summary>
    /// Finds the nearest SqlSelectBody whose FROM directly declares this alias. Bodies
    /// without a FROM clause or with an erroneous one are skipped; a FROM factor that is
    /// not a table reference ends the search unresolved.
    /// </summary>
    public static bool TryGetDeclaringSource(
        IReadOnlyList<Compound> parents,
        int startIndex,
        string? alias,
        [NotNullWhen(true)] out SqlSelectBody? body,
        [NotNullWhen(true)] out SqlTableFactor? source)
    {
        body = null;
        source = null;

        // Parents run from nearest to farthest, so the innermost declaring body wins when an alias
        // is reused at several levels.
        foreach (var parent in parents.Skip(startIndex))
        {
            if (parent is not SqlSelectBody selectBody)
            {
                continue;
            }

            var fromClause = selectBody.FromClause;
            if (fromClause is null || fromClause.IsError)
            {
                continue;
            }

            foreach (var factor in fromClause.Tables.OfType<SqlTableReference>().SelectMany(DirectFactors))
            {
                // A direct factor that is not a table reference, such as a derived table, cannot
                // be matched by alias, and the search fails rather than looking in outer bodies.
                if (factor is not ISqlTableReference reference)
                {
                    return false;
                }

                if (SystemCatalogSourceAlias.Matches(reference, alias))
                {
                    body = selectBody;
                    source = factor;
                    return true;
                }
            }
        }

        return false;
    }

    private static bool TryGetComparand(
        TSqlQualifiedNameExpr node,
        IReadOnlyList<Compound> parents,
        [NotNullWhen(true)] out TSqlQualifiedNameExpr? comparand,
        out IReadOnlyList<Compound> comparandParents,
        out int startIndex)
    {
        comparand = null;
        comparandParents = parents;
        startIndex = 0;

        // With no parent there is no comparison to inspect.
        if (parents.Count <= 0)
        {
            return false;
        }

        // `r.OBJECT_ID = x.object_id` — binary equality is symmetric.
        if (parents[0] is SqlEql eq)
        {
            if (ReferenceEquals(eq.Left, node))
            {
                return IsComparandReference(eq.Right, out comparand);
            }

            return ReferenceEquals(eq.Right, node) && IsComparandReference(eq.Left, out comparand);
        }

        // `r.OBJECT_ID IN (SELECT x.object_id ...)` — the projecting body heads the
        // comparand's parent chain.
        if (parents[0] is SqlInPredicate inPredicate)
        {
            if (!ReferenceEquals(inPredicate.RowValuePredicand, node)
                || !TryGetProjectedReference(inPredicate, out comparand, out var projectingBody))
            {
                return false;
            }

            // The subquery's projecting body goes first so that alias resolution for the comparand
            // starts inside the subquery before climbing the outer chain.
            Compound[] reorderedParents =
            [
                projectingBody,
                .. comparandParents,
            ];
            comparandParents = reorderedParents;
            return true;
        }

        // `x.object_id IN (SELECT r.OBJECT_ID ...)` — the reference is the single projection
        // of the subquery of the nearest enclosing IN predicate.
        if (parents[0] is not SqlSelectBody selectBody)
        {
            return false;
        }

        // Climbing stops at the first enclosing IN predicate; crossing another select body first
        // means the reference is not that subquery's projection.
        for (var index = 1; index < parents.Count; index += 1)
        {
            if (parents[index] is SqlSelectBody)
            {
                return false;
            }

            if (parents[index] is SqlInPredicate wherePredicate)
            {
                if (!TryGetProjectedReference(wherePredicate, out var projected, out var projectingBody)
                    || !ReferenceEquals(projected, node)
                    || !ReferenceEquals(projectingBody, selectBody)
                    || !IsComparandReference(wherePredicate.RowValuePredicand, out comparand))
                {
                    return false;
                }

                // Resolution of the comparand starts at the IN predicate, which lies outside the
                // subquery, so the projecting body itself is not searched for its alias.
                startIndex = index;
                return true;
            }
        }

        return false;
    }

    private static bool TryGetProjectedReference(
        SqlInPredicate inPredicate,
        [NotNullWhen(true)] out TSqlQualifiedNameExpr? projected,
        [NotNullWhen(true)] out SqlSelectBody? projectingBody)
    {
        projected = null;
        projectingBody = null;

        if (inPredicate.InPredicateValue is SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } selectBody } }
            && selectBody.Columns.Count == 1
            && IsComparandReference(selectBody.Columns.First, out var comparandReference))
        {
            projected = comparandReference;
            projectingBody = selectBody;
            return true;
        }

        return false;
    }

    private static bool IsComparandReference(object? candidate, [NotNullWhen(true)] out TSqlQualifiedNameExpr? reference)
    {
        if (candidate is TSqlQualifiedNameExpr qualified && IsAliasedObjectIdReference(qualified))
        {
            reference = qualified;
            return true;
        }

        reference = null;
        return false;
    }

    private static bool TryGetCatalogKey(
        TSqlQualifiedNameExpr comparand,
        IReadOnlyList<Compound> parents,
        int startIndex,
        out string catalogKey,
        [NotNullWhen(true)] out SqlSelectBody? body)
    {
        catalogKey = string.Empty;

        if (!TryGetDeclaringSource(parents, startIndex, comparand.Left.GetName(NameFormat.Internal), out body, out var source)
            || source is not SqlTableOrQueryFactor sourceFactor
            || sourceFactor.TableOrQuery.GetExprName() is not { } sourceName)
        {
            return false;
        }

        // Empty parts are dropped before undelimiting, so a name written with a skipped level,
        // such as db..table, keeps only its non-empty parts.
        var names = sourceName.Names
            .Where(part => !string.IsNullOrEmpty(part))
            .Select(part => TSqlIdentifierName.Undelimit(part))
            .ToList();

        // Only a schema.table source qualifies; a one-part or three-part name, after empty parts
        // are dropped, yields no catalog key.
        if (names.Count != 2)
        {
            return false;
        }

        // The catalog key is the two-part source name, schema.table.
        catalogKey = names[0] + "." + names[1];
        return true;
    }

    /// <summary>
    /// Every direct FROM factor that can be declared by this body, including those wrapped
    /// by parentheses or introduced by either side of a join. Subquery internals are not
    /// returned; callers cross subquery boundaries only through SqlSelectBody ancestors.
    /// </summary>
    private static IEnumerable<SqlTableFactor> DirectFactors(SqlTableReference tableReference)
    {
        var pending = new Stack<SqlTableReference>();
        pending.Push(tableReference);

        while (pending.Count > 0)
        {
            var current = pending.Pop();
            switch (current)
            {
                case SqlParenthesizedJoinedTable parenthesized:
                    pending.Push(parenthesized.Element);
                    break;
                case SqlJoinedTable joined:
                    // The right side of the join is pushed before the left, so the left side is
                    // popped and yielded first.
                    if (joined.Join is { } join)
                    {
                        if (join.TableReference2.HasValue)
                        {
                            pending.Push(join.TableReference2.Value);
                        }
                    }

                    pending.Push(joined.TableReference);
                    break;
                case SqlTableFactor factor:
                    yield return factor;
                    break;
            }
        }
    }

    /// <summary>
    /// The resolved answer of <see cref="TryGetIdentity"/>: the comparand's mapper catalog
    /// key, the comparison the reference belongs to, and the comparand body.
    /// </summary>
    public readonly record struct ObjectIdIdentity(
        string ComparandCatalog,
        Compound Comparison,
        SqlSelectBody ComparandBody);
}
