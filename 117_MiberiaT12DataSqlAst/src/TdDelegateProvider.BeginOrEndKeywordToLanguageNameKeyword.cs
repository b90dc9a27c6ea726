/*
 * Routes visitor callbacks for a set of keyword and operator node types to broader shared
 * handlers, purely by delegation. Each method is a protected virtual handler tagged with a
 * DelegateRequest attribute that pairs a number with one VisitorRequest phase, and its body passes
 * the same node and context unchanged to the matching handler for a wider kind. Specific keyword
 * handlers forward to the TdKeyword handlers, which forward to the Atom handlers, while the
 * dot-double-dot operator forwards to the Operator handlers. Because every forwarding call is
 * virtual, a subclass can override one broad handler to change behaviour for every node funnelled
 * into it, or override one specific handler to intercept a single node type. No state is read or
 * written; the context is only carried along.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext>
    : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Entry phase for begin/end keyword nodes defers to the generic keyword entry handler; the
    /// attribute number here matches the one on the exit handler below, so both phases are
    /// registered under the same number.
    /// </summary>
    [DelegateRequest(821, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginOrEndKeyword(TdBeginOrEndKeyword? node, TContext ctx)
    {
        // The node goes through exactly as received, null included; nothing here checks it, so
        // null handling is whatever EnterNodeKeyword, or an override of it, does.
        EnterNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Entry and exit are separate virtual methods, so a subclass that overrides only
    /// EnterNodeKeyword changes entry for this node type while exit still reaches ExitNodeKeyword
    /// untouched.
    /// </summary>
    [DelegateRequest(821, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginOrEndKeyword(TdBeginOrEndKeyword? node, TContext ctx)
    {
        // Through ExitNodeKeyword and then ExitNodeAtom, a begin/end keyword ends up in the same
        // atom-level exit logic as every other keyword handled in this file.
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Five handlers follow for the binary JSON keyword, one per phase (Visit, BeforeChildren,
    /// AfterChildren, EnterNode, ExitNode), all under one attribute number; most node types below
    /// repeat this five-handler layout.
    /// </summary>
    [DelegateRequest(822, VisitorRequest.Visit)]
    protected virtual void VisitBinaryJsonKeyword(TdBinaryJsonKeyword? node, TContext ctx)
    {
        // Trace: VisitBinaryJsonKeyword(node, ctx) calls VisitKeyword(node, ctx), which calls
        // VisitAtom(node, ctx), so the same node object and context reach the atom handler after
        // two virtual hops.
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(822, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBinaryJsonKeyword(TdBinaryJsonKeyword? node, TContext ctx)
    {
        // This call binds to the BeforeChildrenKeyword declared in this class with a TdKeyword?
        // parameter, which requires TdBinaryJsonKeyword to convert implicitly to TdKeyword.
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(822, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBinaryJsonKeyword(TdBinaryJsonKeyword? node, TContext ctx)
    {
        // BeforeChildren and AfterChildren are separate virtual methods, so an override can act on
        // one side of a node's children without affecting the other; both here simply defer to the
        // keyword versions.
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(822, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBinaryJsonKeyword(TdBinaryJsonKeyword? node, TContext ctx)
    {
        // Overriding this method without calling EnterNodeKeyword would stop the chain here, and
        // neither the keyword nor the atom entry handler would run for binary JSON keywords.
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(822, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBinaryJsonKeyword(TdBinaryJsonKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// An override of VisitBlockCompressionValueKeyword that skips this body cuts off both
    /// VisitKeyword and VisitAtom for this node type only; other keyword types keep the full chain.
    /// </summary>
    [DelegateRequest(823, VisitorRequest.Visit)]
    protected virtual void VisitBlockCompressionValueKeyword(TdBlockCompressionValueKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(823, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBlockCompressionValueKeyword(TdBlockCompressionValueKeyword? node, TContext ctx)
    {
        // Delegation keeps block compression value nodes on the same path as other keywords, so a
        // change made in BeforeChildrenKeyword applies here with no edit to this method.
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(823, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBlockCompressionValueKeyword(TdBlockCompressionValueKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(823, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBlockCompressionValueKeyword(TdBlockCompressionValueKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(823, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBlockCompressionValueKeyword(TdBlockCompressionValueKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Calendar value keyword handlers use the shared five-phase pattern under their own attribute
    /// number.
    /// </summary>
    [DelegateRequest(824, VisitorRequest.Visit)]
    protected virtual void VisitCalendarValueKeyword(TdCalendarValueKeyword? node, TContext ctx)
    {
        // Example: a subclass overriding VisitKeyword to count keywords sees calendar value nodes
        // through this call, because the call dispatches virtually to that override.
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(824, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCalendarValueKeyword(TdCalendarValueKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(824, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCalendarValueKeyword(TdCalendarValueKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(824, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCalendarValueKeyword(TdCalendarValueKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(824, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCalendarValueKeyword(TdCalendarValueKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Character set keyword handlers follow the same forwarding pattern; each phase reaches the
    /// matching TdKeyword handler.
    /// </summary>
    [DelegateRequest(825, VisitorRequest.Visit)]
    protected virtual void VisitCharacterSetKeyword(TdCharacterSetKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(825, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCharacterSetKeyword(TdCharacterSetKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(825, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCharacterSetKeyword(TdCharacterSetKeyword? node, TContext ctx)
    {
        // The context argument is forwarded untouched, so any state a caller keeps in TContext is
        // seen by the keyword and atom handlers exactly as given here.
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(825, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCharacterSetKeyword(TdCharacterSetKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(825, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCharacterSetKeyword(TdCharacterSetKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Collation value keyword handlers, registered under one number across all five phases.
    /// </summary>
    [DelegateRequest(826, VisitorRequest.Visit)]
    protected virtual void VisitCollationValueKeyword(TdCollationValueKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(826, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollationValueKeyword(TdCollationValueKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(826, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollationValueKeyword(TdCollationValueKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(826, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollationValueKeyword(TdCollationValueKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(826, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollationValueKeyword(TdCollationValueKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Current sequenced keyword handlers; like the rest, none of them inspects the node before
    /// forwarding.
    /// </summary>
    [DelegateRequest(827, VisitorRequest.Visit)]
    protected virtual void VisitCurrentSequencedKeyword(TdCurrentSequencedKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(827, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCurrentSequencedKeyword(TdCurrentSequencedKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(827, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCurrentSequencedKeyword(TdCurrentSequencedKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(827, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCurrentSequencedKeyword(TdCurrentSequencedKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(827, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCurrentSequencedKeyword(TdCurrentSequencedKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Dataset storage format keyword handlers, forwarding each phase to the generic keyword
    /// handler of the same phase.
    /// </summary>
    [DelegateRequest(828, VisitorRequest.Visit)]
    protected virtual void VisitDatasetStorageFormatKeyword(TdDatasetStorageFormatKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(828, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDatasetStorageFormatKeyword(TdDatasetStorageFormatKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(828, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDatasetStorageFormatKeyword(TdDatasetStorageFormatKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(828, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDatasetStorageFormatKeyword(TdDatasetStorageFormatKeyword? node, TContext ctx)
    {
        // Phases never cross: EnterNode forwards to EnterNodeKeyword and never to a Visit or
        // ExitNode handler, so the phase a caller requests is the one the keyword layer receives.
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(828, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDatasetStorageFormatKeyword(TdDatasetStorageFormatKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Dateform keyword handlers use the same five-phase delegation.
    /// </summary>
    [DelegateRequest(829, VisitorRequest.Visit)]
    protected virtual void VisitDateformKeyword(TdDateformKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(829, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDateformKeyword(TdDateformKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(829, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDateformKeyword(TdDateformKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(829, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDateformKeyword(TdDateformKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(829, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDateformKeyword(TdDateformKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Document content keyword handlers, each forwarding to the keyword handler of the same phase.
    /// </summary>
    [DelegateRequest(830, VisitorRequest.Visit)]
    protected virtual void VisitDocumentContentKeyword(TdDocumentContentKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(830, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDocumentContentKeyword(TdDocumentContentKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(830, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDocumentContentKeyword(TdDocumentContentKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(830, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDocumentContentKeyword(TdDocumentContentKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(830, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDocumentContentKeyword(TdDocumentContentKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Document content sequence keyword handlers carry a number distinct from the document content
    /// keyword handlers above, so the two node types are registered separately even though both end
    /// up in the keyword handlers.
    /// </summary>
    [DelegateRequest(831, VisitorRequest.Visit)]
    protected virtual void VisitDocumentContentSequenceKeyword(TdDocumentContentSequenceKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(831, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDocumentContentSequenceKeyword(TdDocumentContentSequenceKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(831, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDocumentContentSequenceKeyword(TdDocumentContentSequenceKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(831, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDocumentContentSequenceKeyword(TdDocumentContentSequenceKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(831, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDocumentContentSequenceKeyword(TdDocumentContentSequenceKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// The dot-double-dot operator is the single node type in this file whose handlers forward to
    /// the Operator handlers instead of the Keyword ones, so overrides of the keyword handlers do
    /// not reach it.
    /// </summary>
    [DelegateRequest(832, VisitorRequest.Visit)]
    protected virtual void VisitDotDoubleDotOperator(TdDotDoubleDotOperator? node, TContext ctx)
    {
        // Dispatch goes to VisitOperator rather than VisitKeyword, so this node bypasses the
        // TdKeyword handlers entirely.
        VisitOperator(node, ctx);
    }

    [DelegateRequest(832, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDotDoubleDotOperator(TdDotDoubleDotOperator? node, TContext ctx)
    {
        BeforeChildrenOperator(node, ctx);
    }

    [DelegateRequest(832, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDotDoubleDotOperator(TdDotDoubleDotOperator? node, TContext ctx)
    {
        AfterChildrenOperator(node, ctx);
    }

    [DelegateRequest(832, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDotDoubleDotOperator(TdDotDoubleDotOperator? node, TContext ctx)
    {
        // The entry phase likewise goes to the operator chain; a subclass wanting one hook for
        // both keywords and this operator must override handlers on both chains.
        EnterNodeOperator(node, ctx);
    }

    [DelegateRequest(832, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDotDoubleDotOperator(TdDotDoubleDotOperator? node, TContext ctx)
    {
        ExitNodeOperator(node, ctx);
    }

    /// <summary>
    /// Function actions keyword handlers, five phases forwarding to the keyword handlers.
    /// </summary>
    [DelegateRequest(833, VisitorRequest.Visit)]
    protected virtual void VisitFunctionActionsKeyword(TdFunctionActionsKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(833, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunctionActionsKeyword(TdFunctionActionsKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(833, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunctionActionsKeyword(TdFunctionActionsKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(833, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunctionActionsKeyword(TdFunctionActionsKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(833, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunctionActionsKeyword(TdFunctionActionsKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Function values keyword handlers follow the same pattern as the function actions ones just
    /// above, under their own number.
    /// </summary>
    [DelegateRequest(834, VisitorRequest.Visit)]
    protected virtual void VisitFunctionValuesKeyword(TdFunctionValuesKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(834, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunctionValuesKeyword(TdFunctionValuesKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(834, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunctionValuesKeyword(TdFunctionValuesKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(834, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunctionValuesKeyword(TdFunctionValuesKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(834, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunctionValuesKeyword(TdFunctionValuesKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Handlers for TdInExCludingKeyword, forwarding each phase unchanged to the keyword layer.
    /// </summary>
    [DelegateRequest(835, VisitorRequest.Visit)]
    protected virtual void VisitInExCludingKeyword(TdInExCludingKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(835, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInExCludingKeyword(TdInExCludingKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(835, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInExCludingKeyword(TdInExCludingKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(835, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInExCludingKeyword(TdInExCludingKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(835, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInExCludingKeyword(TdInExCludingKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Handlers for TdInsInsertKeyword, forwarding each phase unchanged to the keyword layer.
    /// </summary>
    [DelegateRequest(836, VisitorRequest.Visit)]
    protected virtual void VisitInsInsertKeyword(TdInsInsertKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(836, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsInsertKeyword(TdInsInsertKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(836, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsInsertKeyword(TdInsInsertKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(836, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsInsertKeyword(TdInsInsertKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(836, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsInsertKeyword(TdInsInsertKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Handlers for TdIOUnitsKeyword, forwarding each phase unchanged to the keyword layer.
    /// </summary>
    [DelegateRequest(837, VisitorRequest.Visit)]
    protected virtual void VisitIOUnitsKeyword(TdIOUnitsKeyword? node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(837, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIOUnitsKeyword(TdIOUnitsKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(837, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIOUnitsKeyword(TdIOUnitsKeyword? node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(837, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIOUnitsKeyword(TdIOUnitsKeyword? node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(837, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIOUnitsKeyword(TdIOUnitsKeyword? node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// VisitKeyword is the shared funnel: the Visit handler of every specific keyword type in this
    /// file lands here before moving on to VisitAtom, and it is itself registered under its own
    /// attribute number.
    /// </summary>
    [DelegateRequest(838, VisitorRequest.Visit)]
    protected virtual void VisitKeyword(TdKeyword? node, TContext ctx)
    {
        // Passing a TdKeyword? to VisitAtom requires TdKeyword to convert implicitly to that
        // handler's parameter type; changing this body changes the Visit phase for every keyword
        // type above at once.
        VisitAtom(node, ctx);
    }

    [DelegateRequest(838, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyword(TdKeyword? node, TContext ctx)
    {
        // Overriding BeforeChildrenKeyword without calling base stops every keyword's
        // BeforeChildren phase from reaching BeforeChildrenAtom.
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(838, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyword(TdKeyword? node, TContext ctx)
    {
        // The AfterChildren counterpart of the funnel; the node passes on as received, null
        // included, with no check at this level.
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(838, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyword(TdKeyword? node, TContext ctx)
    {
        // All keyword EnterNode handlers in this file, the begin/end keyword one included, arrive
        // here before the atom entry handler.
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(838, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyword(TdKeyword? node, TContext ctx)
    {
        // Last link on the keyword side of the exit chain; from here control leaves for
        // ExitNodeAtom with the same node and context.
        ExitNodeAtom(node, ctx);
    }

    /// <summary>
    /// Under number 839 this file registers language name keywords for Visit, BeforeChildren and
    /// AfterChildren.
    /// </summary>
    [DelegateRequest(839, VisitorRequest.Visit)]
    protected virtual void VisitLanguageNameKeyword(TdLanguageNameKeyword? node, TContext ctx)
    {
        // Same two-hop path as the other keywords: VisitLanguageNameKeyword to VisitKeyword to
        // VisitAtom.
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(839, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLanguageNameKeyword(TdLanguageNameKeyword? node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(839, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLanguageNameKeyword(TdLanguageNameKeyword? node, TContext ctx)
    {
        // Forwarding keeps the AfterChildren phase for language name keywords consistent with the
        // other keyword types, so overrides of AfterChildrenKeyword apply here too.
        AfterChildrenKeyword(node, ctx);
    }
}
