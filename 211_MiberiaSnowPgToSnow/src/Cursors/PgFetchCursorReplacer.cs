/*
 * Rewrites FETCH statements: one that only moves to the next row loses its orientation and target,
 * while one with no action or with any other orientation keeps its form and gets an issue
 * decoration. IsApplicable lets through only statements that name an orientation or lack an
 * action; NewNode tests them in that order, and IsFetchNextEquivalent with its helper decides what
 * counts as next.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.Cursors;

[Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class PgFetchCursorReplacer : SingleReplaceAstDelegate<SqlFetchStatement, SqlFetchStatement, PgToSnowContext>
{
    private const int NextKeywordKind = 712;

    protected override bool IsApplicable(SqlFetchStatement node, PgToSnowContext context)
    {
        return node.OrientationFrom.Value?.Orientation.HasValue == true
            || !node.Action.HasValue;
    }

    protected override SqlFetchStatement NewNode(SqlFetchStatement node, PgToSnowContext ctx)
    {
        //First Base Case
        if (!node.Action.HasValue)
        {
            // The decoration is attached to the incoming node itself, since no copy is made.
            var copy = node;
            EwiProcessor.AddEwiDecoration(copy, ctx, IssueName.FetchOrientationNotSupported);
            return copy;
        }

        //Second Base Case
        var fetchDirectionNextCase = (node.Action.HasValue && IsFetchNextEquivalent(node.OrientationFrom));
        if (fetchDirectionNextCase)
        {
            var copy = node.Copy(orientationFrom: Option<SqlCursorFetchOrientation>.Empty, fetchTarget: null!);
            return copy;
        }

        //Last Case
        var copy1 = node;
        EwiProcessor.AddEwiDecoration(copy1, ctx, IssueName.FetchActionNotSupported);
        return copy1;
    }

    private bool IsFetchNextEquivalent(Option<SqlCursorFetchOrientation> orientation)
    {
        // A missing orientation counts as fetching the next row.
        if (!orientation.HasValue || !orientation.Value.Orientation.HasValue)
            return true;

        return orientation.Value.Orientation.Value switch
        {
            SqlFetchNext => true,
            SqlFetchReference reference => FetchReferenceIsNextRow(reference),
            _ => false
        };
    }

    private bool FetchReferenceIsNextRow(SqlFetchReference reference)
    {
        // A relative reference counts only with a literal that parses as the integer 1; a
        // non-numeric literal or a 2 gives false.
        if (reference?.Reference is SqlRelativeReference && reference.SimpleValueSpecification.HasValue
            && reference.SimpleValueSpecification.Value is SqlSimpleValueSpecificationLiteral literal)
        {
            return int.TryParse(literal.Literal.GetValue(), out int parsedValue)
            && parsedValue == 1;
        }

        // A Pg reference counts when its alias kind equals the constant above and no value follows
        // it.
        if (reference?.Reference is PgReference pgReference && (int)pgReference.Alias.Kind == NextKeywordKind)
        {
            return !reference.SimpleValueSpecification.HasValue;
        }

        return false;
    }

}
