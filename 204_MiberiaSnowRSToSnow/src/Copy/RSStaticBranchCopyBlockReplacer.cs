using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow.Copy;

/// <summary>
/// Replaces a whole-statement RS dynamic SQL block whose COPY INTO varies with a static IF/ELSE
/// over its branch variable: the tree holds the COPY once and an execution holder assigns its
/// location in each arm. The holder is moved into the IF/ELSE arms, each arm receiving the COPY
/// INTO translated for its location. When a holder cannot be moved, the compound is marked with
/// an issue instead.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSStaticBranchCopyBlockReplacer : RSProcedureBodyCompoundReplacer
{
    private const string UnmovedHolderReason =
        "the IF arms that assign its static locations could not take the COPY INTO, so the statement that builds the COPY was left in place";

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlCompoundStat node, RSToSnowContext context)
    {
        // Null and an empty list both mean nothing here to replace.
        List<SqlDynamicSqlBlockExpr>? blocks = RSDecorations.GetStaticBranchCopyBlocks(node, context.ItemInstance);
        return blocks is { Count: > 0 };
    }

    protected override SqlCompoundStat NewNode(SqlCompoundStat node, RSToSnowContext ctx)
    {
        SqlCompoundStat baseResult = node;
        // The base replacement runs first so the holders are moved into its output, not into the
        // untouched compound.
        if (base.IsApplicable(node, ctx)
            && base.NewNode(node, ctx) is SqlCompoundStat replaced)
        {
            baseResult = replaced;
        }

        //the blocks and their holders are tracked on the compound as it was
        if (ctx.OriginalNode is not SqlCompoundStat original
            || RSDecorations.GetStaticBranchCopyBlocks(original, ctx.ItemInstance) is not { } blocks)
        {
            return baseResult;
        }
        // A missing holder id list is treated as empty, which leaves every block with holder id 0,
        // so every block then counts as unmoved.
        List<int> holderIds = RSDecorations.GetStaticBranchCopyHolderIds(original, ctx.ItemInstance) ?? [];
        List<ISqlStatement> statements = baseResult.Statements.ToList();
        bool anyMoved = false;
        bool anyHolderStayed = false;
        HashSet<int> movedHolderIds = [];
        for (int i = 0; i < blocks.Count; i++)
        {
            // A block whose arms cannot all be built is skipped without a warning, since its
            // holder was never touched.
            if (!RSStaticBranchCopyLocation.TryBuildArmTexts(blocks[i], ctx, out Dictionary<int, string> texts))
            {
                continue;
            }
            // Holder ids line up with blocks by index, as both lists are filled together when the
            // shapes are marked.
            int holderId = i < holderIds.Count ? holderIds[i] : 0;
            if (RSStaticBranchCopyLocation.TryMoveHolderIntoArms(statements, holderId, texts, movedHolderIds, ctx))
            {
                anyMoved = true;
            }
            else
            {
                anyHolderStayed = true;
            }
        }
        // The compound is only rebuilt when some holder moved, so an unchanged list never forces a
        // copy.
        if (anyMoved)
        {
            baseResult = baseResult.Copy(Sequence.Create<ISqlStatement>(statements), null, null, ctx);
        }
        // One issue covers every unmoved holder; it is attached to the compound and not to each
        // block.
        if (anyHolderStayed)
        {
            EwiProcessor.AddEwiDecoration(baseResult, ctx, IssueName.UntranslatedCopyIntoReason,
                CommentPos.Above, RSCopyIntoConstants.FormatUntranslatedCopyIntoReason(UnmovedHolderReason));
        }

        return baseResult;
    }
}
