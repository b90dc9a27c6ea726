using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Marks value rows and their ancestor value containers when the Transact parser produced
/// ERROR nodes below them. This is intentionally kind-based instead of text-based so valid
/// SqlName("ERROR") identifiers or string/comment payloads cannot be refused by accident.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlTableValueConstructorParseErrorPreProcess :
        BaseSearchAstDelegate<TSqlTableValueConstructor, TSqlPreProcessContext>
{
    /// <summary>
    /// The constructor is always decorated, with true or false, so later rules never meet an unset
    /// flag.
    /// </summary>
    protected override void Visit(TSqlTableValueConstructor node, TSqlPreProcessContext ctx)
    {
        var hasParseError = ContainsParseError(node);
        TSqlDecorations.SetValuesConstructorHasParseError(node, ctx.ItemInstance, hasParseError);

        if (node.ExpressionList == null)
            return;

        foreach (var row in node.ExpressionList)
        {
            if (row == null)
                continue;

            // A row is checked only when the whole constructor has an error, which skips a second
            // descent for valid lists.
            var rowHasParseError = hasParseError && ContainsParseError(row);
            TSqlDecorations.SetValuesRowHasParseError(row, ctx.ItemInstance, rowHasParseError);
        }
    }

    /// <summary>
    /// Only strict descendants count; an ERROR flag on the node itself is ignored.
    /// </summary>
    private static bool ContainsParseError(ICompound node)
    {
        foreach (var descendant in node.Descendants(includeSelf: false))
        {
            // Tests the node kind flag rather than its text, so an identifier or literal that
            // reads ERROR does not count.
            if (descendant is ICompound { IsError: true })
                return true;
        }

        return false;
    }
}
