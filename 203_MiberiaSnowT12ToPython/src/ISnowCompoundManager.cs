using Zenletia.Common.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// Decides whether a top-level element of a converted script is removed or commented out, and comments it out.
    /// Written from its implementer PythonCompoundManager and the members its callers (TdsSqlTransformer,
    /// T12ToPythonBasicStmtHandlers) use; no file of the tree holds it.
    /// </summary>
    public interface ISnowCompoundManager<TCompound, TContext>
    {
        void CommentOut(ICompound node, IBuilderSlot target, TContext ctx, IssueName reason);

        bool HasToBeCommentedOut(TCompound compound, TContext context, out IssueName reason);

        bool HasToBeRemoved(TCompound compound, TContext ctx);
    }
}
