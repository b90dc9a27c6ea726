/*
 * Turns a `.nodes()` shred on a variable factor into a derived shred when every `.value` read of
 * its column in the owning statement is relative to the shredded element. Candidates are dropped
 * in a plain child chain directly in the FROM list, inside a collapsed function, outside any
 * select, delete or update, or when another reference remains. On success the factor and readers
 * are decorated and the readers are ignored. Guid readers used in equality tests are also marked
 * case-insensitive.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Collections;
using SelveDor.Lineage;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlXmlNodesDerivedShredPreprocess
    : BaseSearchAstDelegate<TSqlVariableFactor, TSqlPreProcessContext>
{
    protected override void Visit(
        TSqlVariableFactor node,
        TSqlPreProcessContext ctx)
    {
        if (TSqlXmlNodesDerivedShred.TryRead(node) is not { } candidate)
        {
            return;
        }

        var columnName = candidate.ColumnName;
        var correlationName = candidate.CorrelationName;
        var parents = ctx.GetParents();
        // A plain child path on a factor listed directly in the nearest select's FROM tables is
        // not made a derived shred here.
        if (candidate.Path.IsPlainChildChain && IsFlattenChainPosition(node, parents, ctx))
        {
            return;
        }

        var function = parents.FirstOfType<SqlCreateFunction>(ctx);
        if (function is not null
            && TSqlXmlNodesShredLocalReceiver.IsCollapsedFunction(function))
        {
            return;
        }

        // The first select body, delete or update in parent order bounds the search for readers
        // and other references.
        if (FindOwningStatement(parents) is not { } statement)
        {
            return;
        }

        var readers = TSqlSelectOwnScope.Compounds(statement)
            .OfType<SqlFunctionExpr>()
            .Where(call => TSqlXmlShredReferenceScanner.IsShreddedValueCall(
                call, columnName, correlationName))
            .ToList();

        // Skip the candidate unless every `.value` read is relative to the
        // shredded element.
        if (!readers.TrueForAll(IsElementRelativeRead))
        {
            return;
        }

        // Any use of the column other than the factor and the collected readers cancels the shred;
        // an empty reader list passes TrueForAll above, so this check alone decides that case.
        if (TSqlXmlShredReferenceScanner.HasUnclaimedReference(
            statement, readers.Cast<ICompound>().Append(node),
            columnName, correlationName))
        {
            return;
        }

        TSqlXmlShredDecorations.SetDerivedXmlNodesShred(node, ctx.ItemInstance);

        var comparedGuidReads = ComparedGuidReads(statement, readers);
        foreach (var reader in readers)
        {
            TSqlXmlShredDecorations.SetXmlDerivedShredReader(reader, ctx.ItemInstance);
            reader.Ignore(ctx.ItemInstance);
            if (comparedGuidReads.Contains(reader))
            {
                TSqlXmlShredDecorations.SetXmlCaseInsensitiveGuidRead(reader, ctx.ItemInstance);
            }
        }
    }

    /// <summary>
    /// Compares by reference against the FROM tables of the nearest select body, so a factor nested
    /// inside a join entry does not match.
    /// </summary>
    private static bool IsFlattenChainPosition(
        TSqlVariableFactor node,
        ArrayList<Compound>.Array parents,
        TSqlPreProcessContext ctx)
    {
        var fromClause = parents
            .FirstOfType<TSqlSelectBody>(ctx)
            ?.FromClause;
        return fromClause is not null
            && fromClause.Tables.Any(table => ReferenceEquals(table, node));
    }

    private static ICompound? FindOwningStatement(ArrayList<Compound>.Array parents)
    {
        foreach (var parent in parents)
        {
            if (parent is TSqlSelectBody
                || parent is SqlDeleteStatement
                || parent is SqlUpdateStatement)
            {
                return parent;
            }
        }

        return null;
    }

    private static bool IsElementRelativeRead(SqlFunctionExpr call)
    {
        // A read qualifies only with exactly two literal arguments, the path and the type; a
        // variable path or a one-argument call is rejected.
        if (call.ArgumentList.Arguments.Count != 2
            || TSqlXmlFunctionHandler.TryGetLiteralArgument(call.ArgumentList.Arguments, 0) is not { } valueLiteral
            || TSqlXmlFunctionHandler.TryGetLiteralArgument(call.ArgumentList.Arguments, 1) is null)
        {
            return false;
        }

        // A local-name path is accepted outright; other paths must parse and be neither absolute
        // nor on the descendant axis.
        if (TSqlXmlLocalNameValuePath.TryParse(valueLiteral.Literal.Text) is not null)
        {
            return true;
        }

        var path = TSqlXmlPathParser.Parse(valueLiteral.Literal.Text);
        return path is not null && !path.IsAbsolute && !path.IsDescendantAxis;
    }

    /// <summary>
    /// The uniqueidentifier candidates of the owner feeding a guid
    /// (in)equality comparison.
    /// </summary>
    private static HashSet<SqlFunctionExpr> ComparedGuidReads(
        ICompound owner,
        List<SqlFunctionExpr> readers)
    {
        // The type literal is unquoted before the uniqueidentifier test, and readers with a
        // non-literal type are left out.
        var guidReaders = readers
            .Where(reader => TSqlXmlFunctionHandler.TryGetLiteralArgument(reader.ArgumentList.Arguments, 1) is { } type
                && TSqlXmlShredReferenceScanner.IsUniqueIdentifierType(
                    TSqlXmlPathParser.UnquotePath(type.Literal.Text)))
            .ToHashSet();
        var compared = new HashSet<SqlFunctionExpr>();
        if (guidReaders.Count == 0)
        {
            return compared;
        }

        foreach (var comparison in TSqlSelectOwnScope.Compounds(owner)
            .OfType<SqlComparisonOperation>())
        {
            if (comparison is not (SqlEql or SqlDifferent or SqlNotEq))
            {
                continue;
            }

            // Only a reader that is itself a direct operand counts; one wrapped in another
            // expression is not marked.
            if (comparison.Left is SqlFunctionExpr left
                && guidReaders.Contains(left))
            {
                compared.Add(left);
            }

            if (comparison.Right is SqlFunctionExpr right
                && guidReaders.Contains(right))
            {
                compared.Add(right);
            }
        }

        return compared;
    }
}
