/*
 * Supplies default hooks for each SQL syntax-tree node type visited by the delegate-based visitor.
 * Each protected virtual method carries a DelegateRequest attribute with a numeric key and one of
 * five request kinds (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Its body only
 * passes the same node and context to the hook of the same kind for a broader category. A subclass
 * can therefore override one category hook to change every node type that forwards to it, or
 * override a single node hook to separate that node from its category. No state is kept here:
 * whatever a traversal gathers travels in the TContext argument, which is passed on unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    [DelegateProviderRoot(0, 992)]
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// All hooks for SqlMaxValueSequence share the first attribute argument 57, and each
        /// request kind gets its own method. The key and the kind together are what tie the method
        /// to a node and a traversal step, so copying a hook without updating both numbers would
        /// attach it to the wrong node or step.
        /// </summary>
        [DelegateRequest(57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxValueSequence(SqlMaxValueSequence node, TContext ctx)
        {
            // The node is handed over as is, so the call compiles only while SqlMaxValueSequence
            // converts to the parameter type of the max-value-option hook. If that hook is
            // overridden, this node picks up the new behaviour unless this method is overridden as
            // well.
            AfterChildrenSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxValueSequence(SqlMaxValueSequence node, TContext ctx)
        {
            // The enter step defers in the same way, so entering a max-value sequence node and
            // entering any other node routed to the max-value option look identical to a subclass
            // that overrides only the category hook.
            EnterNodeSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxValueSequence(SqlMaxValueSequence node, TContext ctx)
        {
            // An override that does not call base here ends the chain, and the max-value-option
            // exit hook is then never reached for this node type.
            ExitNodeSequenceGeneratorMaxValueOption(node, ctx);
        }

        /// <summary>
        /// SqlMinValueSequence (key 58) shares its category with SqlNoMinValue (64) and
        /// SqlNoMinValueNoSpaces (65). All three reach the same min-value-option hooks by default,
        /// so by default a visitor cannot tell them apart at the category level.
        /// </summary>
        [DelegateRequest(58, VisitorRequest.Visit)]
        protected virtual void VisitMinValueSequence(SqlMinValueSequence node, TContext ctx)
        {
            VisitSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMinValueSequence(SqlMinValueSequence node, TContext ctx)
        {
            // The before-children step is routed like the others. Any preparation done in the
            // min-value-option hook before children are handled applies to this node too.
            BeforeChildrenSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMinValueSequence(SqlMinValueSequence node, TContext ctx)
        {
            AfterChildrenSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMinValueSequence(SqlMinValueSequence node, TContext ctx)
        {
            // Entering forwards to the matching min-value-option hook with no extra work, so the
            // context reaches it exactly as the caller passed it.
            EnterNodeSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMinValueSequence(SqlMinValueSequence node, TContext ctx)
        {
            ExitNodeSequenceGeneratorMinValueOption(node, ctx);
        }

        /// <summary>
        /// SqlNoCache (key 59) and SqlNoCacheNoSpaces (key 60) both default to the
        /// cache-identity-option hooks. Code that should treat one spelling differently from the
        /// other has to override that node's own hook, because the shared target cannot tell which
        /// of the two delegated to it.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.Visit)]
        protected virtual void VisitNoCache(SqlNoCache node, TContext ctx)
        {
            VisitCacheIdentityOption(node, ctx);
        }

        [DelegateRequest(59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoCache(SqlNoCache node, TContext ctx)
        {
            BeforeChildrenCacheIdentityOption(node, ctx);
        }

        [DelegateRequest(59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoCache(SqlNoCache node, TContext ctx)
        {
            // After-children handling goes to the cache-identity category just like the other four
            // request kinds for this node.
            AfterChildrenCacheIdentityOption(node, ctx);
        }

        [DelegateRequest(59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoCache(SqlNoCache node, TContext ctx)
        {
            EnterNodeCacheIdentityOption(node, ctx);
        }

        [DelegateRequest(59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoCache(SqlNoCache node, TContext ctx)
        {
            ExitNodeCacheIdentityOption(node, ctx);
        }

        /// <summary>
        /// The second cache variant keeps a separate key (60) but the same five targets as key 59.
        /// The two spellings therefore stay interchangeable unless a subclass overrides one of
        /// them.
        /// </summary>
        [DelegateRequest(60, VisitorRequest.Visit)]
        protected virtual void VisitNoCacheNoSpaces(SqlNoCacheNoSpaces node, TContext ctx)
        {
            VisitCacheIdentityOption(node, ctx);
        }

        [DelegateRequest(60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoCacheNoSpaces(SqlNoCacheNoSpaces node, TContext ctx)
        {
            BeforeChildrenCacheIdentityOption(node, ctx);
        }

        [DelegateRequest(60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoCacheNoSpaces(SqlNoCacheNoSpaces node, TContext ctx)
        {
            AfterChildrenCacheIdentityOption(node, ctx);
        }

        [DelegateRequest(60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoCacheNoSpaces(SqlNoCacheNoSpaces node, TContext ctx)
        {
            EnterNodeCacheIdentityOption(node, ctx);
        }

        [DelegateRequest(60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoCacheNoSpaces(SqlNoCacheNoSpaces node, TContext ctx)
        {
            ExitNodeCacheIdentityOption(node, ctx);
        }

        /// <summary>
        /// SqlNoCycleNoSpaces (key 61) is the only node type in this part whose hooks feed the
        /// cycle-option category. Overriding the cycle-option hooks affects it through this chain.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.Visit)]
        protected virtual void VisitNoCycleNoSpaces(SqlNoCycleNoSpaces node, TContext ctx)
        {
            VisitSequenceGeneratorCycleOption(node, ctx);
        }

        [DelegateRequest(61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoCycleNoSpaces(SqlNoCycleNoSpaces node, TContext ctx)
        {
            BeforeChildrenSequenceGeneratorCycleOption(node, ctx);
        }

        [DelegateRequest(61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoCycleNoSpaces(SqlNoCycleNoSpaces node, TContext ctx)
        {
            // The same pattern holds for after-children: the node is handed unchanged to the
            // cycle-option category hook.
            AfterChildrenSequenceGeneratorCycleOption(node, ctx);
        }

        [DelegateRequest(61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoCycleNoSpaces(SqlNoCycleNoSpaces node, TContext ctx)
        {
            EnterNodeSequenceGeneratorCycleOption(node, ctx);
        }

        [DelegateRequest(61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoCycleNoSpaces(SqlNoCycleNoSpaces node, TContext ctx)
        {
            ExitNodeSequenceGeneratorCycleOption(node, ctx);
        }

        /// <summary>
        /// SqlNoMaxValue (key 62) joins keys 57 and 63 in the max-value-option category. An
        /// override of that category reaches all three by default.
        /// </summary>
        [DelegateRequest(62, VisitorRequest.Visit)]
        protected virtual void VisitNoMaxValue(SqlNoMaxValue node, TContext ctx)
        {
            VisitSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoMaxValue(SqlNoMaxValue node, TContext ctx)
        {
            BeforeChildrenSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoMaxValue(SqlNoMaxValue node, TContext ctx)
        {
            // After-children handling for this node is the category's after-children handling
            // unless overridden here.
            AfterChildrenSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoMaxValue(SqlNoMaxValue node, TContext ctx)
        {
            EnterNodeSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoMaxValue(SqlNoMaxValue node, TContext ctx)
        {
            ExitNodeSequenceGeneratorMaxValueOption(node, ctx);
        }

        /// <summary>
        /// Key 63 is routed to exactly the same targets as key 62, so the variant behaves
        /// identically by default.
        /// </summary>
        [DelegateRequest(63, VisitorRequest.Visit)]
        protected virtual void VisitNoMaxValueNoSpaces(SqlNoMaxValueNoSpaces node, TContext ctx)
        {
            VisitSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoMaxValueNoSpaces(SqlNoMaxValueNoSpaces node, TContext ctx)
        {
            BeforeChildrenSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoMaxValueNoSpaces(SqlNoMaxValueNoSpaces node, TContext ctx)
        {
            AfterChildrenSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoMaxValueNoSpaces(SqlNoMaxValueNoSpaces node, TContext ctx)
        {
            EnterNodeSequenceGeneratorMaxValueOption(node, ctx);
        }

        [DelegateRequest(63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoMaxValueNoSpaces(SqlNoMaxValueNoSpaces node, TContext ctx)
        {
            ExitNodeSequenceGeneratorMaxValueOption(node, ctx);
        }

        /// <summary>
        /// SqlNoMinValue (key 64) defaults to the min-value-option hooks shared with keys 58 and
        /// 65.
        /// </summary>
        [DelegateRequest(64, VisitorRequest.Visit)]
        protected virtual void VisitNoMinValue(SqlNoMinValue node, TContext ctx)
        {
            VisitSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoMinValue(SqlNoMinValue node, TContext ctx)
        {
            BeforeChildrenSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoMinValue(SqlNoMinValue node, TContext ctx)
        {
            AfterChildrenSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoMinValue(SqlNoMinValue node, TContext ctx)
        {
            EnterNodeSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoMinValue(SqlNoMinValue node, TContext ctx)
        {
            ExitNodeSequenceGeneratorMinValueOption(node, ctx);
        }

        /// <summary>
        /// Key 65 mirrors key 64 step for step, so both variants reach the same min-value-option
        /// hooks.
        /// </summary>
        [DelegateRequest(65, VisitorRequest.Visit)]
        protected virtual void VisitNoMinValueNoSpaces(SqlNoMinValueNoSpaces node, TContext ctx)
        {
            VisitSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(65, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoMinValueNoSpaces(SqlNoMinValueNoSpaces node, TContext ctx)
        {
            BeforeChildrenSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(65, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoMinValueNoSpaces(SqlNoMinValueNoSpaces node, TContext ctx)
        {
            AfterChildrenSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(65, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoMinValueNoSpaces(SqlNoMinValueNoSpaces node, TContext ctx)
        {
            EnterNodeSequenceGeneratorMinValueOption(node, ctx);
        }

        [DelegateRequest(65, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoMinValueNoSpaces(SqlNoMinValueNoSpaces node, TContext ctx)
        {
            ExitNodeSequenceGeneratorMinValueOption(node, ctx);
        }

        /// <summary>
        /// SqlNoOrderNoSpaces (key 66) and SqlOrder (key 67) both fall through to the
        /// order-identity-option hooks. Order and no-order nodes therefore look the same to a
        /// subclass that overrides only that category.
        /// </summary>
        [DelegateRequest(66, VisitorRequest.Visit)]
        protected virtual void VisitNoOrderNoSpaces(SqlNoOrderNoSpaces node, TContext ctx)
        {
            VisitOrderIdentityOption(node, ctx);
        }

        [DelegateRequest(66, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoOrderNoSpaces(SqlNoOrderNoSpaces node, TContext ctx)
        {
            BeforeChildrenOrderIdentityOption(node, ctx);
        }

        [DelegateRequest(66, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoOrderNoSpaces(SqlNoOrderNoSpaces node, TContext ctx)
        {
            AfterChildrenOrderIdentityOption(node, ctx);
        }

        [DelegateRequest(66, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoOrderNoSpaces(SqlNoOrderNoSpaces node, TContext ctx)
        {
            EnterNodeOrderIdentityOption(node, ctx);
        }

        [DelegateRequest(66, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoOrderNoSpaces(SqlNoOrderNoSpaces node, TContext ctx)
        {
            ExitNodeOrderIdentityOption(node, ctx);
        }

        /// <summary>
        /// Giving order nodes their own behaviour means overriding these key-67 hooks, because the
        /// shared order-identity hook receives both kinds of node.
        /// </summary>
        [DelegateRequest(67, VisitorRequest.Visit)]
        protected virtual void VisitOrder(SqlOrder node, TContext ctx)
        {
            VisitOrderIdentityOption(node, ctx);
        }

        [DelegateRequest(67, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrder(SqlOrder node, TContext ctx)
        {
            BeforeChildrenOrderIdentityOption(node, ctx);
        }

        [DelegateRequest(67, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrder(SqlOrder node, TContext ctx)
        {
            AfterChildrenOrderIdentityOption(node, ctx);
        }

        [DelegateRequest(67, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrder(SqlOrder node, TContext ctx)
        {
            EnterNodeOrderIdentityOption(node, ctx);
        }

        [DelegateRequest(67, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrder(SqlOrder node, TContext ctx)
        {
            ExitNodeOrderIdentityOption(node, ctx);
        }

        /// <summary>
        /// SqlSequenceGeneratorIncrement (key 68) forwards straight to the Compound hooks rather
        /// than to a sequence-option category. Compound also serves keys 70, 71, 72 and 73, making
        /// it the widest shared target shown here.
        /// </summary>
        [DelegateRequest(68, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorIncrement(SqlSequenceGeneratorIncrement node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(68, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorIncrement(SqlSequenceGeneratorIncrement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(68, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorIncrement(SqlSequenceGeneratorIncrement node, TContext ctx)
        {
            // An override of AfterChildrenCompound also runs for increment nodes, since this hook
            // goes there unchanged.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(68, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorIncrement(SqlSequenceGeneratorIncrement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(68, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorIncrement(SqlSequenceGeneratorIncrement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlSequenceGeneratorIncrementByOption (key 69) is the only node here routed to the
        /// basic-sequence-generator-option hooks. Overriding that category reaches it without
        /// touching the Compound-routed increment node with key 68.
        /// </summary>
        [DelegateRequest(69, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorIncrementByOption(SqlSequenceGeneratorIncrementByOption node, TContext ctx)
        {
            VisitBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(69, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorIncrementByOption(SqlSequenceGeneratorIncrementByOption node, TContext ctx)
        {
            BeforeChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(69, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorIncrementByOption(SqlSequenceGeneratorIncrementByOption node, TContext ctx)
        {
            AfterChildrenBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(69, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorIncrementByOption(SqlSequenceGeneratorIncrementByOption node, TContext ctx)
        {
            EnterNodeBasicSequenceGeneratorOption(node, ctx);
        }

        [DelegateRequest(69, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorIncrementByOption(SqlSequenceGeneratorIncrementByOption node, TContext ctx)
        {
            // Exit handling for the increment-by option stays inside the
            // basic-sequence-generator-option category, like its other four kinds.
            ExitNodeBasicSequenceGeneratorOption(node, ctx);
        }

        /// <summary>
        /// SqlSequenceGeneratorMaxValue (key 70) goes to Compound, not to the max-value-option
        /// category used by keys 57, 62 and 63. Overriding the max-value-option hooks therefore
        /// does not reach this node.
        /// </summary>
        [DelegateRequest(70, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorMaxValue(SqlSequenceGeneratorMaxValue node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(70, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorMaxValue(SqlSequenceGeneratorMaxValue node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(70, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorMaxValue(SqlSequenceGeneratorMaxValue node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(70, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorMaxValue(SqlSequenceGeneratorMaxValue node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(70, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorMaxValue(SqlSequenceGeneratorMaxValue node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlSequenceGeneratorMinValue (key 71) likewise forwards to Compound. The
        /// min-value-option overrides that apply to keys 58, 64 and 65 skip it.
        /// </summary>
        [DelegateRequest(71, VisitorRequest.Visit)]
        protected virtual void VisitSequenceGeneratorMinValue(SqlSequenceGeneratorMinValue node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(71, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceGeneratorMinValue(SqlSequenceGeneratorMinValue node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(71, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorMinValue(SqlSequenceGeneratorMinValue node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(71, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorMinValue(SqlSequenceGeneratorMinValue node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(71, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorMinValue(SqlSequenceGeneratorMinValue node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlAlwaysOrDefault (key 72) forwards all five request kinds to Compound, so it has no
        /// category of its own between it and Compound.
        /// </summary>
        [DelegateRequest(72, VisitorRequest.Visit)]
        protected virtual void VisitAlwaysOrDefault(SqlAlwaysOrDefault node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(72, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlwaysOrDefault(SqlAlwaysOrDefault node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(72, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlwaysOrDefault(SqlAlwaysOrDefault node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(72, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlwaysOrDefault(SqlAlwaysOrDefault node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(72, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlwaysOrDefault(SqlAlwaysOrDefault node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlCommonSequenceGeneratorOptions (key 73) is also handled by Compound by default. A
        /// change to the Compound hooks alters this node along with the increment, max-value,
        /// min-value and always-or-default nodes.
        /// </summary>
        [DelegateRequest(73, VisitorRequest.Visit)]
        protected virtual void VisitCommonSequenceGeneratorOptions(SqlCommonSequenceGeneratorOptions node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(73, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonSequenceGeneratorOptions(SqlCommonSequenceGeneratorOptions node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(73, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonSequenceGeneratorOptions(SqlCommonSequenceGeneratorOptions node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(73, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonSequenceGeneratorOptions(SqlCommonSequenceGeneratorOptions node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(73, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonSequenceGeneratorOptions(SqlCommonSequenceGeneratorOptions node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlGeneratedAsIdentity (key 74) defers to the generated-clause-value hooks, the only use
        /// of that category in this part.
        /// </summary>
        [DelegateRequest(74, VisitorRequest.Visit)]
        protected virtual void VisitGeneratedAsIdentity(SqlGeneratedAsIdentity node, TContext ctx)
        {
            VisitGeneratedClauseValue(node, ctx);
        }

        [DelegateRequest(74, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneratedAsIdentity(SqlGeneratedAsIdentity node, TContext ctx)
        {
            BeforeChildrenGeneratedClauseValue(node, ctx);
        }

        [DelegateRequest(74, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneratedAsIdentity(SqlGeneratedAsIdentity node, TContext ctx)
        {
            AfterChildrenGeneratedClauseValue(node, ctx);
        }

        /// <summary>
        /// Entering this node forwards like its other hooks, so the generated-clause-value enter
        /// hook runs for it unless this method is overridden.
        /// </summary>
        [DelegateRequest(74, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneratedAsIdentity(SqlGeneratedAsIdentity node, TContext ctx)
        {
            EnterNodeGeneratedClauseValue(node, ctx);
        }
    }
}
