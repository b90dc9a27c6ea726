/*
 * Flags procedure parameters of PERIOD type when the context disables the period data type and
 * asks for period types to be split. The declaration is kept as it is and gets an issue comment
 * placed before it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSSplitPeriodParameterDeclarationReplacer
    : TdSingleReplaceAstDelegate<TdParameterDeclaration, SqlParameterDeclaration, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Text passed into the issue message to name the unsupported construct.
    /// </summary>
    private const string Argument = "PARAMETER WITH PERIOD DATA TYPE";
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override bool IsApplicable(TdParameterDeclaration node, T12ToSnowReplacerContext context)
    {
        return !context.UsePeriodDatatype && context.PeriodDataTypeShouldBeSplitted && node.ColumnType is TdPeriodType;
    }

    protected override void BeforeChildren(TdParameterDeclaration node, T12ToSnowReplacerContext ctx)
    {
        // Passing false means the declaration's nested nodes are not marked to be skipped.
        ctx.Visitor.SkipChildren(false);
    }

    protected override SqlParameterDeclaration NewNode(TdParameterDeclaration node, T12ToSnowReplacerContext ctx)
    {
        TdParameterDeclaration newNode = node;
        
        // The same node is returned, so the output keeps the original declaration with only the
        // decoration added.
        base.EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.BqlsNotValidForSnowflake, CommentPos.Before, Argument);
        
        return newNode;
    }
}
