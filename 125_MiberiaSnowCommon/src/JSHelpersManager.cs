/*
 * Collects named callbacks that produce helper statements, runs them all into one statement
 * sequence, and copies that sequence into a target builder. Callbacks are registered through
 * AddHelperAdderMethod or AddHelperEmitterMethod. A repeated name is ignored because TryAdd keeps
 * the first registration. AddHelpersToTarget runs every callback, puts the caller's comments and a
 * region-start comment above the first statement and a region-end comment below the last, then
 * copies each statement to the target.
 */
using Zenletia.JavaScript.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using IBuilder = Zenletia.Common.AST.IBuilderSlot;
using static Zenletia.JavaScript.AST.JSEmit;
namespace Miberia.Snow.Common;
public class JSHelpersManager
{
    private const string FirstHelpersComment = @" REGION SnowConvert Helpers Code";
    private static readonly IComment RegionCommentAbove = Instance.LineComment(FirstHelpersComment);
    private static readonly IComment RegionCommentBelow = Instance.LineComment(" END REGION");
    private readonly Dictionary<string, Action<IBuilder, ToJsContext>> helperAdders = new Dictionary<string, Action<IBuilder, ToJsContext>>();
    public SequenceBuilder<JSStat> HelpersBuilderSlot { get; set; } = new SequenceBuilder<JSStat>(null);
    public void AddHelpersToTarget(IBuilder target, ToJsContext ctx, List<IComment> comments = default)
    {
        BuildHelpers(ctx, comments ?? new List<IComment>());
        foreach (var pair in HelpersBuilderSlot)
        {
            TargetUtils.Add(target, pair);
        }
    }

    /// <summary>
    /// The context is cast to T only when the callback runs, so a context of another type fails
    /// with an InvalidCastException at that point.
    /// </summary>
    public void AddHelperAdderMethod<T>(string helperName, Action<IBuilder, T> actionInsert) where T : ToJsContext
    {
        helperAdders.TryAdd(helperName, (newBuilder, context) =>
        {
            actionInsert(newBuilder, (T)context);
        });
    }

    public void AddHelperAdderMethod(string helperName, Action<IBuilder> actionInsert)
    {
        helperAdders.TryAdd(helperName, (newBuilder, _) =>
        {
            actionInsert(newBuilder);
        });
    }

    /// <summary>
    /// The builder argument is ignored here: the emitted statement is always appended to
    /// HelpersBuilderSlot.
    /// </summary>
    public void AddHelperEmitterMethod(string helperName, Func<JSStat> functionEmitHelper)
    {
        helperAdders.TryAdd(helperName, (_, __) =>
        {
            HelpersBuilderSlot.Add(functionEmitHelper());
        });
    }

    void BuildHelpers(ToJsContext ctx, List<IComment> comments)
    {
        AddRequiredHelpers(ctx);
        // index points at the last statement. When the sequence holds exactly one statement, that
        // statement receives both the above and the below comments.
        int index = HelpersBuilderSlot.Count - 1;

        if (HelpersBuilderSlot.Count > 0)
        {
            HelpersBuilderSlot[0] = CommentsManager.ApplyToComments(HelpersBuilderSlot[0],
                above =>
                {
                    above.Add(comments);
                    above.Add(RegionCommentAbove);
                });
            HelpersBuilderSlot[index] = CommentsManager.ApplyToComments(HelpersBuilderSlot[index],
                null, null, null, below => below.Add(RegionCommentBelow));
        }
    }

    private void AddRequiredHelpers(ToJsContext ctx)
    {
        foreach (var adder in helperAdders.Values)
        {
            adder(HelpersBuilderSlot, ctx);
        }
    }
}
