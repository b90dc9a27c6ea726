/*
 * Supplies private adapter classes that connect the AST visitor to TdDelegateProvider. Each
 * adapter derives from AstDelegate, is fixed to one Td node type and the provider's TContext, and
 * forwards its hooks to the owner method whose name is the hook name followed by the node name.
 * Most adapters override Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
 * AlterTableModifyDelegate overrides only ExitNode here. The adapters keep no state except a
 * reference to the provider, so the node and the context pass straight through and all behaviour
 * lives in the provider's methods. The VisitorRequest given to each constructor goes only to the
 * AstDelegate base, which decides when each hook runs.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

#pragma warning disable M452, CS1591
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class AlterTableModifyDelegate : AstDelegate<TdAlterTableModify, TContext>
    {
        protected override void ExitNode(TdAlterTableModify node, TContext ctx)
        {
            owner.ExitNodeAlterTableModify(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdAlterTableReleaseRows nodes. The AstDelegate type argument fixes the node
    /// type, so each override receives the node already typed as TdAlterTableReleaseRows together
    /// with the provider's TContext. Each override is a single forwarding call to the owner method
    /// named after the hook plus AlterTableReleaseRows. Renaming the node type therefore means
    /// changing the type argument and all five signatures together.
    /// </summary>
    private class AlterTableReleaseRowsDelegate : AstDelegate<TdAlterTableReleaseRows, TContext>
    {
        /// <summary>
        /// The field is set once in the constructor and never reassigned, so every hook on this
        /// adapter reaches the same provider instance. It is the only state the adapter keeps, so
        /// anything that must carry from one hook to the next has to live in ctx or on the
        /// provider.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// The constructor passes request straight to the AstDelegate base and keeps nothing else
        /// from it. owner is not checked for null here, so a null provider only shows up when the
        /// first hook runs and the forwarding call throws a NullReferenceException.
        /// </summary>
        public AlterTableReleaseRowsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        /// <summary>
        /// The node and context are handed over unchanged and nothing is returned. Whatever the
        /// visit computes therefore has to be written into ctx or kept by the provider.
        /// </summary>
        protected override void Visit(TdAlterTableReleaseRows node, TContext ctx)
        {
            owner.VisitAlterTableReleaseRows(node, ctx);
        }

        /// <summary>
        /// BeforeChildren pairs with AfterChildren below. This adapter adds no work around either
        /// call, so the order and timing between them are entirely those of the AstDelegate base
        /// that invokes these overrides.
        /// </summary>
        protected override void BeforeChildren(TdAlterTableReleaseRows node, TContext ctx)
        {
            owner.BeforeChildrenAlterTableReleaseRows(node, ctx);
        }

        protected override void AfterChildren(TdAlterTableReleaseRows node, TContext ctx)
        {
            owner.AfterChildrenAlterTableReleaseRows(node, ctx);
        }
        
        /// <summary>
        /// Like the other hooks, EnterNode adds nothing before or after the owner call. Changing
        /// what happens on entry means changing EnterNodeAlterTableReleaseRows on the provider, not
        /// this adapter.
        /// </summary>
        protected override void EnterNode(TdAlterTableReleaseRows node, TContext ctx)
        {
            owner.EnterNodeAlterTableReleaseRows(node, ctx);
        }

        protected override void ExitNode(TdAlterTableReleaseRows node, TContext ctx)
        {
            owner.ExitNodeAlterTableReleaseRows(node, ctx);
        }
    }

    /// <summary>
    /// Same forwarding shape for TdAlterTableSequenceAlterOptions. Each of its five overrides calls
    /// the owner method whose name is the hook name followed by AlterTableSequenceAlterOptions,
    /// passing node and ctx exactly as received.
    /// </summary>
    private class AlterTableSequenceAlterOptionsDelegate : AstDelegate<TdAlterTableSequenceAlterOptions, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public AlterTableSequenceAlterOptionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdAlterTableSequenceAlterOptions node, TContext ctx)
        {
            owner.VisitAlterTableSequenceAlterOptions(node, ctx);
        }

        protected override void BeforeChildren(TdAlterTableSequenceAlterOptions node, TContext ctx)
        {
            owner.BeforeChildrenAlterTableSequenceAlterOptions(node, ctx);
        }

        protected override void AfterChildren(TdAlterTableSequenceAlterOptions node, TContext ctx)
        {
            owner.AfterChildrenAlterTableSequenceAlterOptions(node, ctx);
        }
        
        protected override void EnterNode(TdAlterTableSequenceAlterOptions node, TContext ctx)
        {
            owner.EnterNodeAlterTableSequenceAlterOptions(node, ctx);
        }

        protected override void ExitNode(TdAlterTableSequenceAlterOptions node, TContext ctx)
        {
            owner.ExitNodeAlterTableSequenceAlterOptions(node, ctx);
        }
    }

    /// <summary>
    /// Routes every hook for TdAlterTableSetResetDown nodes to the provider's
    /// AlterTableSetResetDown methods. The adapter never inspects the node, so a null node would
    /// reach the provider method as null rather than fail here.
    /// </summary>
    private class AlterTableSetResetDownDelegate : AstDelegate<TdAlterTableSetResetDown, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public AlterTableSetResetDownDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdAlterTableSetResetDown node, TContext ctx)
        {
            owner.VisitAlterTableSetResetDown(node, ctx);
        }

        protected override void BeforeChildren(TdAlterTableSetResetDown node, TContext ctx)
        {
            owner.BeforeChildrenAlterTableSetResetDown(node, ctx);
        }

        protected override void AfterChildren(TdAlterTableSetResetDown node, TContext ctx)
        {
            owner.AfterChildrenAlterTableSetResetDown(node, ctx);
        }
        
        protected override void EnterNode(TdAlterTableSetResetDown node, TContext ctx)
        {
            owner.EnterNodeAlterTableSetResetDown(node, ctx);
        }

        protected override void ExitNode(TdAlterTableSetResetDown node, TContext ctx)
        {
            owner.ExitNodeAlterTableSetResetDown(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdAlterTableTableAlterOptions. The doubled Table appears in both the node type
    /// and the owner method names, and they must match exactly, because
    /// VisitAlterTableTableAlterOptions and the other four calls are bound by name at compile time.
    /// </summary>
    private class AlterTableTableAlterOptionsDelegate : AstDelegate<TdAlterTableTableAlterOptions, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public AlterTableTableAlterOptionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdAlterTableTableAlterOptions node, TContext ctx)
        {
            owner.VisitAlterTableTableAlterOptions(node, ctx);
        }

        protected override void BeforeChildren(TdAlterTableTableAlterOptions node, TContext ctx)
        {
            owner.BeforeChildrenAlterTableTableAlterOptions(node, ctx);
        }

        protected override void AfterChildren(TdAlterTableTableAlterOptions node, TContext ctx)
        {
            owner.AfterChildrenAlterTableTableAlterOptions(node, ctx);
        }
        
        protected override void EnterNode(TdAlterTableTableAlterOptions node, TContext ctx)
        {
            owner.EnterNodeAlterTableTableAlterOptions(node, ctx);
        }

        protected override void ExitNode(TdAlterTableTableAlterOptions node, TContext ctx)
        {
            owner.ExitNodeAlterTableTableAlterOptions(node, ctx);
        }
    }

    /// <summary>
    /// From here on the adapters bind node types whose names end in Keyword or Operator, but the
    /// shape does not change. Each has a readonly owner, a constructor that hands request to the
    /// base, and five hooks, here each calling the owner's method for TdAfterJournalValuesKeyword.
    /// </summary>
    private class AfterJournalValuesKeywordDelegate : AstDelegate<TdAfterJournalValuesKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public AfterJournalValuesKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdAfterJournalValuesKeyword node, TContext ctx)
        {
            owner.VisitAfterJournalValuesKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdAfterJournalValuesKeyword node, TContext ctx)
        {
            owner.BeforeChildrenAfterJournalValuesKeyword(node, ctx);
        }

        protected override void AfterChildren(TdAfterJournalValuesKeyword node, TContext ctx)
        {
            owner.AfterChildrenAfterJournalValuesKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdAfterJournalValuesKeyword node, TContext ctx)
        {
            owner.EnterNodeAfterJournalValuesKeyword(node, ctx);
        }

        protected override void ExitNode(TdAfterJournalValuesKeyword node, TContext ctx)
        {
            owner.ExitNodeAfterJournalValuesKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards TdBeginOrEndKeyword nodes. The override parameters already carry that declared
    /// type, so no cast or type test is needed before the owner call.
    /// </summary>
    private class BeginOrEndKeywordDelegate : AstDelegate<TdBeginOrEndKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public BeginOrEndKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdBeginOrEndKeyword node, TContext ctx)
        {
            owner.VisitBeginOrEndKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdBeginOrEndKeyword node, TContext ctx)
        {
            owner.BeforeChildrenBeginOrEndKeyword(node, ctx);
        }

        protected override void AfterChildren(TdBeginOrEndKeyword node, TContext ctx)
        {
            owner.AfterChildrenBeginOrEndKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdBeginOrEndKeyword node, TContext ctx)
        {
            owner.EnterNodeBeginOrEndKeyword(node, ctx);
        }

        protected override void ExitNode(TdBeginOrEndKeyword node, TContext ctx)
        {
            owner.ExitNodeBeginOrEndKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for TdBinaryJsonKeyword to the owner. The adapter neither wraps nor
    /// replaces ctx, so each owner method gets the context argument exactly as the base supplied
    /// it.
    /// </summary>
    private class BinaryJsonKeywordDelegate : AstDelegate<TdBinaryJsonKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public BinaryJsonKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdBinaryJsonKeyword node, TContext ctx)
        {
            owner.VisitBinaryJsonKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdBinaryJsonKeyword node, TContext ctx)
        {
            owner.BeforeChildrenBinaryJsonKeyword(node, ctx);
        }

        protected override void AfterChildren(TdBinaryJsonKeyword node, TContext ctx)
        {
            owner.AfterChildrenBinaryJsonKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdBinaryJsonKeyword node, TContext ctx)
        {
            owner.EnterNodeBinaryJsonKeyword(node, ctx);
        }

        protected override void ExitNode(TdBinaryJsonKeyword node, TContext ctx)
        {
            owner.ExitNodeBinaryJsonKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdBlockCompressionValueKeyword. Like its siblings it is private to the provider,
    /// so only provider code can construct it and supply the owner and request.
    /// </summary>
    private class BlockCompressionValueKeywordDelegate : AstDelegate<TdBlockCompressionValueKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public BlockCompressionValueKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdBlockCompressionValueKeyword node, TContext ctx)
        {
            owner.VisitBlockCompressionValueKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdBlockCompressionValueKeyword node, TContext ctx)
        {
            owner.BeforeChildrenBlockCompressionValueKeyword(node, ctx);
        }

        protected override void AfterChildren(TdBlockCompressionValueKeyword node, TContext ctx)
        {
            owner.AfterChildrenBlockCompressionValueKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdBlockCompressionValueKeyword node, TContext ctx)
        {
            owner.EnterNodeBlockCompressionValueKeyword(node, ctx);
        }

        protected override void ExitNode(TdBlockCompressionValueKeyword node, TContext ctx)
        {
            owner.ExitNodeBlockCompressionValueKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Binds TdCalendarValueKeyword to the provider's CalendarValueKeyword methods. Nothing here
    /// catches exceptions, so anything thrown by one of those methods passes straight out through
    /// the hook to the base class.
    /// </summary>
    private class CalendarValueKeywordDelegate : AstDelegate<TdCalendarValueKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CalendarValueKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdCalendarValueKeyword node, TContext ctx)
        {
            owner.VisitCalendarValueKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdCalendarValueKeyword node, TContext ctx)
        {
            owner.BeforeChildrenCalendarValueKeyword(node, ctx);
        }

        protected override void AfterChildren(TdCalendarValueKeyword node, TContext ctx)
        {
            owner.AfterChildrenCalendarValueKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdCalendarValueKeyword node, TContext ctx)
        {
            owner.EnterNodeCalendarValueKeyword(node, ctx);
        }

        protected override void ExitNode(TdCalendarValueKeyword node, TContext ctx)
        {
            owner.ExitNodeCalendarValueKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwarding adapter for TdCharacterSetKeyword. The overrides are independent: none reads
    /// anything left by another, and the order in which they fire is decided by the AstDelegate
    /// base and the VisitorRequest, not by this class.
    /// </summary>
    private class CharacterSetKeywordDelegate : AstDelegate<TdCharacterSetKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CharacterSetKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdCharacterSetKeyword node, TContext ctx)
        {
            owner.VisitCharacterSetKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdCharacterSetKeyword node, TContext ctx)
        {
            owner.BeforeChildrenCharacterSetKeyword(node, ctx);
        }

        protected override void AfterChildren(TdCharacterSetKeyword node, TContext ctx)
        {
            owner.AfterChildrenCharacterSetKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdCharacterSetKeyword node, TContext ctx)
        {
            owner.EnterNodeCharacterSetKeyword(node, ctx);
        }

        protected override void ExitNode(TdCharacterSetKeyword node, TContext ctx)
        {
            owner.ExitNodeCharacterSetKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Handles TdCollationValueKeyword. The hook signatures are typed to that class, so by C#
    /// typing they can only be given a TdCollationValueKeyword, a type derived from it, or null.
    /// </summary>
    private class CollationValueKeywordDelegate : AstDelegate<TdCollationValueKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CollationValueKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdCollationValueKeyword node, TContext ctx)
        {
            owner.VisitCollationValueKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdCollationValueKeyword node, TContext ctx)
        {
            owner.BeforeChildrenCollationValueKeyword(node, ctx);
        }

        protected override void AfterChildren(TdCollationValueKeyword node, TContext ctx)
        {
            owner.AfterChildrenCollationValueKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdCollationValueKeyword node, TContext ctx)
        {
            owner.EnterNodeCollationValueKeyword(node, ctx);
        }

        protected override void ExitNode(TdCollationValueKeyword node, TContext ctx)
        {
            owner.ExitNodeCollationValueKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdCurrentSequencedKeyword. No hook returns a value, so this class cannot report
    /// anything back to the caller. Its only effect is the owner call, plus whatever that call does
    /// to ctx or the provider.
    /// </summary>
    private class CurrentSequencedKeywordDelegate : AstDelegate<TdCurrentSequencedKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CurrentSequencedKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdCurrentSequencedKeyword node, TContext ctx)
        {
            owner.VisitCurrentSequencedKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdCurrentSequencedKeyword node, TContext ctx)
        {
            owner.BeforeChildrenCurrentSequencedKeyword(node, ctx);
        }

        protected override void AfterChildren(TdCurrentSequencedKeyword node, TContext ctx)
        {
            owner.AfterChildrenCurrentSequencedKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdCurrentSequencedKeyword node, TContext ctx)
        {
            owner.EnterNodeCurrentSequencedKeyword(node, ctx);
        }

        protected override void ExitNode(TdCurrentSequencedKeyword node, TContext ctx)
        {
            owner.ExitNodeCurrentSequencedKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards TdDatasetStorageFormatKeyword hooks to the provider's DatasetStorageFormatKeyword
    /// methods, with node and ctx passed through in the same argument order for all five.
    /// </summary>
    private class DatasetStorageFormatKeywordDelegate : AstDelegate<TdDatasetStorageFormatKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DatasetStorageFormatKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdDatasetStorageFormatKeyword node, TContext ctx)
        {
            owner.VisitDatasetStorageFormatKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdDatasetStorageFormatKeyword node, TContext ctx)
        {
            owner.BeforeChildrenDatasetStorageFormatKeyword(node, ctx);
        }

        protected override void AfterChildren(TdDatasetStorageFormatKeyword node, TContext ctx)
        {
            owner.AfterChildrenDatasetStorageFormatKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdDatasetStorageFormatKeyword node, TContext ctx)
        {
            owner.EnterNodeDatasetStorageFormatKeyword(node, ctx);
        }

        protected override void ExitNode(TdDatasetStorageFormatKeyword node, TContext ctx)
        {
            owner.ExitNodeDatasetStorageFormatKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdDateformKeyword. The name is used exactly as it stands in both the node type
    /// and the owner methods, for example VisitDateformKeyword, so a casing change on either side
    /// breaks compilation.
    /// </summary>
    private class DateformKeywordDelegate : AstDelegate<TdDateformKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DateformKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdDateformKeyword node, TContext ctx)
        {
            owner.VisitDateformKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdDateformKeyword node, TContext ctx)
        {
            owner.BeforeChildrenDateformKeyword(node, ctx);
        }

        protected override void AfterChildren(TdDateformKeyword node, TContext ctx)
        {
            owner.AfterChildrenDateformKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdDateformKeyword node, TContext ctx)
        {
            owner.EnterNodeDateformKeyword(node, ctx);
        }

        protected override void ExitNode(TdDateformKeyword node, TContext ctx)
        {
            owner.ExitNodeDateformKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Handles TdDocumentContentKeyword. This adapter is separate from the DocumentContentSequence
    /// one below, and its hooks reach only the DocumentContentKeyword owner methods, never the
    /// Sequence ones.
    /// </summary>
    private class DocumentContentKeywordDelegate : AstDelegate<TdDocumentContentKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DocumentContentKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdDocumentContentKeyword node, TContext ctx)
        {
            owner.VisitDocumentContentKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdDocumentContentKeyword node, TContext ctx)
        {
            owner.BeforeChildrenDocumentContentKeyword(node, ctx);
        }

        protected override void AfterChildren(TdDocumentContentKeyword node, TContext ctx)
        {
            owner.AfterChildrenDocumentContentKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdDocumentContentKeyword node, TContext ctx)
        {
            owner.EnterNodeDocumentContentKeyword(node, ctx);
        }

        protected override void ExitNode(TdDocumentContentKeyword node, TContext ctx)
        {
            owner.ExitNodeDocumentContentKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdDocumentContentSequenceKeyword, forwarding to owner methods such as
    /// VisitDocumentContentSequenceKeyword. Sharing a name prefix with the adapter above does not
    /// link the two: each has its own owner field and its own node type.
    /// </summary>
    private class DocumentContentSequenceKeywordDelegate : AstDelegate<TdDocumentContentSequenceKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DocumentContentSequenceKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdDocumentContentSequenceKeyword node, TContext ctx)
        {
            owner.VisitDocumentContentSequenceKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdDocumentContentSequenceKeyword node, TContext ctx)
        {
            owner.BeforeChildrenDocumentContentSequenceKeyword(node, ctx);
        }

        protected override void AfterChildren(TdDocumentContentSequenceKeyword node, TContext ctx)
        {
            owner.AfterChildrenDocumentContentSequenceKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdDocumentContentSequenceKeyword node, TContext ctx)
        {
            owner.EnterNodeDocumentContentSequenceKeyword(node, ctx);
        }

        protected override void ExitNode(TdDocumentContentSequenceKeyword node, TContext ctx)
        {
            owner.ExitNodeDocumentContentSequenceKeyword(node, ctx);
        }
    }

    /// <summary>
    /// The only adapter in this set whose node type name ends in Operator, for
    /// TdDotDoubleDotOperator. Apart from the name, its five hooks forward exactly like the keyword
    /// adapters.
    /// </summary>
    private class DotDoubleDotOperatorDelegate : AstDelegate<TdDotDoubleDotOperator, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DotDoubleDotOperatorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdDotDoubleDotOperator node, TContext ctx)
        {
            owner.VisitDotDoubleDotOperator(node, ctx);
        }

        protected override void BeforeChildren(TdDotDoubleDotOperator node, TContext ctx)
        {
            owner.BeforeChildrenDotDoubleDotOperator(node, ctx);
        }

        protected override void AfterChildren(TdDotDoubleDotOperator node, TContext ctx)
        {
            owner.AfterChildrenDotDoubleDotOperator(node, ctx);
        }
        
        protected override void EnterNode(TdDotDoubleDotOperator node, TContext ctx)
        {
            owner.EnterNodeDotDoubleDotOperator(node, ctx);
        }

        protected override void ExitNode(TdDotDoubleDotOperator node, TContext ctx)
        {
            owner.ExitNodeDotDoubleDotOperator(node, ctx);
        }
    }

    /// <summary>
    /// Forwards TdFunctionActionsKeyword hooks. It and FunctionValuesKeywordDelegate below call
    /// disjoint owner methods, so behaviour for the two node types can be changed independently on
    /// the provider.
    /// </summary>
    private class FunctionActionsKeywordDelegate : AstDelegate<TdFunctionActionsKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public FunctionActionsKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdFunctionActionsKeyword node, TContext ctx)
        {
            owner.VisitFunctionActionsKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdFunctionActionsKeyword node, TContext ctx)
        {
            owner.BeforeChildrenFunctionActionsKeyword(node, ctx);
        }

        protected override void AfterChildren(TdFunctionActionsKeyword node, TContext ctx)
        {
            owner.AfterChildrenFunctionActionsKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdFunctionActionsKeyword node, TContext ctx)
        {
            owner.EnterNodeFunctionActionsKeyword(node, ctx);
        }

        protected override void ExitNode(TdFunctionActionsKeyword node, TContext ctx)
        {
            owner.ExitNodeFunctionActionsKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdFunctionValuesKeyword, calling the provider's FunctionValuesKeyword hook
    /// methods with node and ctx unchanged.
    /// </summary>
    private class FunctionValuesKeywordDelegate : AstDelegate<TdFunctionValuesKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public FunctionValuesKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdFunctionValuesKeyword node, TContext ctx)
        {
            owner.VisitFunctionValuesKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdFunctionValuesKeyword node, TContext ctx)
        {
            owner.BeforeChildrenFunctionValuesKeyword(node, ctx);
        }

        protected override void AfterChildren(TdFunctionValuesKeyword node, TContext ctx)
        {
            owner.AfterChildrenFunctionValuesKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdFunctionValuesKeyword node, TContext ctx)
        {
            owner.EnterNodeFunctionValuesKeyword(node, ctx);
        }

        protected override void ExitNode(TdFunctionValuesKeyword node, TContext ctx)
        {
            owner.ExitNodeFunctionValuesKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Handles TdInExCludingKeyword, with the capital C kept as it stands in every owner method
    /// name this class calls.
    /// </summary>
    private class InExCludingKeywordDelegate : AstDelegate<TdInExCludingKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public InExCludingKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdInExCludingKeyword node, TContext ctx)
        {
            owner.VisitInExCludingKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdInExCludingKeyword node, TContext ctx)
        {
            owner.BeforeChildrenInExCludingKeyword(node, ctx);
        }

        protected override void AfterChildren(TdInExCludingKeyword node, TContext ctx)
        {
            owner.AfterChildrenInExCludingKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdInExCludingKeyword node, TContext ctx)
        {
            owner.EnterNodeInExCludingKeyword(node, ctx);
        }

        protected override void ExitNode(TdInExCludingKeyword node, TContext ctx)
        {
            owner.ExitNodeInExCludingKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdInsInsertKeyword, with its five hooks mapped one to one onto the owner's
    /// InsInsertKeyword methods.
    /// </summary>
    private class InsInsertKeywordDelegate : AstDelegate<TdInsInsertKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public InsInsertKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdInsInsertKeyword node, TContext ctx)
        {
            owner.VisitInsInsertKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdInsInsertKeyword node, TContext ctx)
        {
            owner.BeforeChildrenInsInsertKeyword(node, ctx);
        }

        protected override void AfterChildren(TdInsInsertKeyword node, TContext ctx)
        {
            owner.AfterChildrenInsInsertKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdInsInsertKeyword node, TContext ctx)
        {
            owner.EnterNodeInsInsertKeyword(node, ctx);
        }

        protected override void ExitNode(TdInsInsertKeyword node, TContext ctx)
        {
            owner.ExitNodeInsInsertKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards TdIOUnitsKeyword nodes. The owner method names keep the upper-case IO prefix, as in
    /// BeforeChildrenIOUnitsKeyword.
    /// </summary>
    private class IOUnitsKeywordDelegate : AstDelegate<TdIOUnitsKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public IOUnitsKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdIOUnitsKeyword node, TContext ctx)
        {
            owner.VisitIOUnitsKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdIOUnitsKeyword node, TContext ctx)
        {
            owner.BeforeChildrenIOUnitsKeyword(node, ctx);
        }

        protected override void AfterChildren(TdIOUnitsKeyword node, TContext ctx)
        {
            owner.AfterChildrenIOUnitsKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdIOUnitsKeyword node, TContext ctx)
        {
            owner.EnterNodeIOUnitsKeyword(node, ctx);
        }

        protected override void ExitNode(TdIOUnitsKeyword node, TContext ctx)
        {
            owner.ExitNodeIOUnitsKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for the node type named plainly TdKeyword, which calls owner methods like
    /// VisitKeyword. A node of a type derived from TdKeyword would also satisfy these signatures.
    /// Which adapter actually receives such a node is decided by whatever selects the delegate, not
    /// by this class.
    /// </summary>
    private class KeywordDelegate : AstDelegate<TdKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public KeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        /// <summary>
        /// As with every Visit override here, the hook only passes node and ctx to the owner. Any
        /// per-keyword handling belongs in the provider's VisitKeyword.
        /// </summary>
        protected override void Visit(TdKeyword node, TContext ctx)
        {
            owner.VisitKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdKeyword node, TContext ctx)
        {
            owner.BeforeChildrenKeyword(node, ctx);
        }

        protected override void AfterChildren(TdKeyword node, TContext ctx)
        {
            owner.AfterChildrenKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdKeyword node, TContext ctx)
        {
            owner.EnterNodeKeyword(node, ctx);
        }

        protected override void ExitNode(TdKeyword node, TContext ctx)
        {
            owner.ExitNodeKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards TdLanguageNameKeyword hooks to the provider's LanguageNameKeyword methods, holding
    /// only the owner reference between calls.
    /// </summary>
    private class LanguageNameKeywordDelegate : AstDelegate<TdLanguageNameKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LanguageNameKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdLanguageNameKeyword node, TContext ctx)
        {
            owner.VisitLanguageNameKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdLanguageNameKeyword node, TContext ctx)
        {
            owner.BeforeChildrenLanguageNameKeyword(node, ctx);
        }

        protected override void AfterChildren(TdLanguageNameKeyword node, TContext ctx)
        {
            owner.AfterChildrenLanguageNameKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdLanguageNameKeyword node, TContext ctx)
        {
            owner.EnterNodeLanguageNameKeyword(node, ctx);
        }

        protected override void ExitNode(TdLanguageNameKeyword node, TContext ctx)
        {
            owner.ExitNodeLanguageNameKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdLoggingOptionKeyword. Like the others, it passes the VisitorRequest only to
    /// the base constructor and never reads it again.
    /// </summary>
    private class LoggingOptionKeywordDelegate : AstDelegate<TdLoggingOptionKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LoggingOptionKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdLoggingOptionKeyword node, TContext ctx)
        {
            owner.VisitLoggingOptionKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdLoggingOptionKeyword node, TContext ctx)
        {
            owner.BeforeChildrenLoggingOptionKeyword(node, ctx);
        }

        protected override void AfterChildren(TdLoggingOptionKeyword node, TContext ctx)
        {
            owner.AfterChildrenLoggingOptionKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdLoggingOptionKeyword node, TContext ctx)
        {
            owner.EnterNodeLoggingOptionKeyword(node, ctx);
        }

        protected override void ExitNode(TdLoggingOptionKeyword node, TContext ctx)
        {
            owner.ExitNodeLoggingOptionKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Last adapter in the file, for TdNoReadsModifiesKeyword. Its hooks call the owner's
    /// NoReadsModifiesKeyword methods, and changing them follows the same pattern as every class
    /// above.
    /// </summary>
    private class NoReadsModifiesKeywordDelegate : AstDelegate<TdNoReadsModifiesKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NoReadsModifiesKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }



        protected override void Visit(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            owner.VisitNoReadsModifiesKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            owner.BeforeChildrenNoReadsModifiesKeyword(node, ctx);
        }

        protected override void AfterChildren(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            owner.AfterChildrenNoReadsModifiesKeyword(node, ctx);
        }
        
        protected override void EnterNode(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            owner.EnterNodeNoReadsModifiesKeyword(node, ctx);
        }

        /// <summary>
        /// ExitNode forwards the node and ctx to ExitNodeNoReadsModifiesKeyword. Any cleanup for
        /// this node type belongs in that provider method.
        /// </summary>
        protected override void ExitNode(TdNoReadsModifiesKeyword node, TContext ctx)
        {
            owner.ExitNodeNoReadsModifiesKeyword(node, ctx);
        }
    }

}
#pragma warning restore M452, CS1591
