/*
 * Routes dialect-specific syntax tree nodes to the handlers of broader node categories, with one
 * virtual method per node type and traversal phase. Every method carries a DelegateRequest
 * attribute that names its phase from VisitorRequest and a number. All handlers that take the same
 * node type share that number. Each body passes the node and context unchanged to the handler of
 * the same phase for a wider category, such as Compound, JsonAccess or LiteralExpr. A derived
 * provider can therefore change behaviour for one node type by overriding its method, or for a
 * whole family by overriding the category handler. No method here reads or changes the context, or
 * keeps state of its own.
 */
using System.Diagnostics.CodeAnalysis;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    [DelegateProviderRoot(1, 871)]
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region GENERATED CODE

        /// <summary>
        /// The grant nodes numbered 236 through 239 are TdUdttypeGrant, TdUdtusageGrant,
        /// TdWithDatasetSchemaGrant and TdZoneOverrideGrant. They all fall back to the Compound
        /// handlers, so an override of BeforeChildrenCompound reaches each of them, unless one of
        /// these specific methods is overridden without calling base.
        /// </summary>
        [DelegateRequest(1, 236, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUdttypeGrant(TdUdttypeGrant node, TContext ctx)
        {
            // Forwarding keeps the phase. A BeforeChildren request for this node becomes a
            // BeforeChildren call on the Compound handler, not a Visit or EnterNode call, so
            // category-level code sees the phase exactly as it was requested.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Overriding only this phase leaves the other handlers for TdUdttypeGrant still forwarding
        /// to Compound, so customising one phase does not require touching the rest of the set.
        /// </summary>
        [DelegateRequest(1, 236, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUdttypeGrant(TdUdttypeGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 236, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUdttypeGrant(TdUdttypeGrant node, TContext ctx)
        {
            // EnterNode and ExitNode are requested separately from BeforeChildren and
            // AfterChildren under the same attribute number. Each goes to its own Compound
            // counterpart, so code that must run in both kinds of phase needs overrides in both.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 236, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUdttypeGrant(TdUdttypeGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visit for TdUdtusageGrant is handed to VisitCompound, so a provider that only overrides
        /// VisitCompound treats this grant like any other compound node. Override this method to
        /// give the grant its own Visit behaviour.
        /// </summary>
        [DelegateRequest(1, 237, VisitorRequest.Visit)]
        protected virtual void VisitUdtusageGrant(TdUdtusageGrant node, TContext ctx)
        {
            // Because ctx is passed through unchanged, whatever the Compound handler records in
            // the context is recorded for this grant too; the method adds nothing before or after
            // the call.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 237, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUdtusageGrant(TdUdtusageGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 237, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUdtusageGrant(TdUdtusageGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 237, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUdtusageGrant(TdUdtusageGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 237, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUdtusageGrant(TdUdtusageGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdWithDatasetSchemaGrant (238) forwards to the same Compound handlers as the other
        /// grants. Nothing in this group distinguishes one grant kind from another, so any
        /// grant-specific behaviour has to come from overriding these methods.
        /// </summary>
        [DelegateRequest(1, 238, VisitorRequest.Visit)]
        protected virtual void VisitWithDatasetSchemaGrant(TdWithDatasetSchemaGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 238, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithDatasetSchemaGrant(TdWithDatasetSchemaGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 238, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithDatasetSchemaGrant(TdWithDatasetSchemaGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 238, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithDatasetSchemaGrant(TdWithDatasetSchemaGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 238, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithDatasetSchemaGrant(TdWithDatasetSchemaGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdZoneOverrideGrant (239) closes the run of grant handlers. Its five phases mirror those
        /// of 237 and 238 one for one, each calling the Compound method of the matching name.
        /// </summary>
        [DelegateRequest(1, 239, VisitorRequest.Visit)]
        protected virtual void VisitZoneOverrideGrant(TdZoneOverrideGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 239, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenZoneOverrideGrant(TdZoneOverrideGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 239, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenZoneOverrideGrant(TdZoneOverrideGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 239, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeZoneOverrideGrant(TdZoneOverrideGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 239, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeZoneOverrideGrant(TdZoneOverrideGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdHelpView is the one type here routed to the DataDefinitionLanguage handlers rather
        /// than Compound. Overriding VisitDataDefinitionLanguage therefore changes how this node is
        /// visited without touching the grant nodes above.
        /// </summary>
        [DelegateRequest(1, 240, VisitorRequest.Visit)]
        protected virtual void VisitHelpView(TdHelpView node, TContext ctx)
        {
            // A derived class that overrides VisitHelpView but still wants the
            // DataDefinitionLanguage behaviour has to call base.VisitHelpView or
            // VisitDataDefinitionLanguage itself. Leaving out that call drops the category
            // handling for this node.
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 240, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpView(TdHelpView node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 240, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpView(TdHelpView node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 240, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpView(TdHelpView node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 240, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpView(TdHelpView node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// The JSON access nodes numbered 241, 249 and 250 (array access, object member access and
        /// wildcard access) share the JsonAccess handlers, so one override of a JsonAccess method
        /// covers all three kinds of access.
        /// </summary>
        [DelegateRequest(1, 241, VisitorRequest.Visit)]
        protected virtual void VisitJsonArrayAccess(TdJsonArrayAccess node, TContext ctx)
        {
            // For example, a Visit request on a TdJsonArrayAccess ends in VisitJsonAccess. That is
            // the same method a TdJsonObjectMemberAccess reaches through
            // VisitJsonObjectMemberAccess further down.
            VisitJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 241, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonArrayAccess(TdJsonArrayAccess node, TContext ctx)
        {
            BeforeChildrenJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 241, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonArrayAccess(TdJsonArrayAccess node, TContext ctx)
        {
            AfterChildrenJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 241, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonArrayAccess(TdJsonArrayAccess node, TContext ctx)
        {
            EnterNodeJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 241, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonArrayAccess(TdJsonArrayAccess node, TContext ctx)
        {
            ExitNodeJsonAccess(node, ctx);
        }

        /// <summary>
        /// TdJsonArrayStep (242) is sent to the Compound handlers, not to JsonArrayStepElement.
        /// Overrides of the JsonArrayStepElement methods are therefore not reached for this node
        /// through these methods, only for the element nodes numbered 243 through 246.
        /// </summary>
        [DelegateRequest(1, 242, VisitorRequest.Visit)]
        protected virtual void VisitJsonArrayStep(TdJsonArrayStep node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 242, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonArrayStep(TdJsonArrayStep node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 242, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonArrayStep(TdJsonArrayStep node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 242, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonArrayStep(TdJsonArrayStep node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 242, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonArrayStep(TdJsonArrayStep node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Index lists, integers, pointers and slices (243 to 246) are the four types that forward
        /// to the JsonArrayStepElement handlers. That handler set is the single place to treat all
        /// four element kinds alike.
        /// </summary>
        [DelegateRequest(1, 243, VisitorRequest.Visit)]
        protected virtual void VisitJsonArrayStepIndexList(TdJsonArrayStepIndexList node, TContext ctx)
        {
            // Trace: a Visit request on a TdJsonArrayStepIndexList lands here and continues in
            // VisitJsonArrayStepElement with the same node and ctx. Integer, pointer and slice
            // steps end up in that same method.
            VisitJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 243, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonArrayStepIndexList(TdJsonArrayStepIndexList node, TContext ctx)
        {
            BeforeChildrenJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 243, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonArrayStepIndexList(TdJsonArrayStepIndexList node, TContext ctx)
        {
            AfterChildrenJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 243, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonArrayStepIndexList(TdJsonArrayStepIndexList node, TContext ctx)
        {
            EnterNodeJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 243, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonArrayStepIndexList(TdJsonArrayStepIndexList node, TContext ctx)
        {
            ExitNodeJsonArrayStepElement(node, ctx);
        }

        /// <summary>
        /// TdJsonArrayStepInteger (244) uses the same five JsonArrayStepElement forwards as the
        /// index list. Overriding one of these lets integer steps behave differently without
        /// altering the other element kinds.
        /// </summary>
        [DelegateRequest(1, 244, VisitorRequest.Visit)]
        protected virtual void VisitJsonArrayStepInteger(TdJsonArrayStepInteger node, TContext ctx)
        {
            VisitJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 244, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonArrayStepInteger(TdJsonArrayStepInteger node, TContext ctx)
        {
            BeforeChildrenJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 244, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonArrayStepInteger(TdJsonArrayStepInteger node, TContext ctx)
        {
            AfterChildrenJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 244, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonArrayStepInteger(TdJsonArrayStepInteger node, TContext ctx)
        {
            EnterNodeJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 244, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonArrayStepInteger(TdJsonArrayStepInteger node, TContext ctx)
        {
            ExitNodeJsonArrayStepElement(node, ctx);
        }

        /// <summary>
        /// TdJsonArrayStepPointer (245) forwards each phase to the JsonArrayStepElement method of
        /// the same name, in the same way as the integer and slice steps.
        /// </summary>
        [DelegateRequest(1, 245, VisitorRequest.Visit)]
        protected virtual void VisitJsonArrayStepPointer(TdJsonArrayStepPointer node, TContext ctx)
        {
            VisitJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 245, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonArrayStepPointer(TdJsonArrayStepPointer node, TContext ctx)
        {
            BeforeChildrenJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 245, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonArrayStepPointer(TdJsonArrayStepPointer node, TContext ctx)
        {
            AfterChildrenJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 245, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonArrayStepPointer(TdJsonArrayStepPointer node, TContext ctx)
        {
            EnterNodeJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 245, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonArrayStepPointer(TdJsonArrayStepPointer node, TContext ctx)
        {
            ExitNodeJsonArrayStepElement(node, ctx);
        }

        /// <summary>
        /// TdJsonArrayStepSlice (246) is handled as a JsonArrayStepElement, but
        /// TdJsonArrayStepSlicePart is not; see the handlers numbered 247.
        /// </summary>
        [DelegateRequest(1, 246, VisitorRequest.Visit)]
        protected virtual void VisitJsonArrayStepSlice(TdJsonArrayStepSlice node, TContext ctx)
        {
            VisitJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 246, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonArrayStepSlice(TdJsonArrayStepSlice node, TContext ctx)
        {
            BeforeChildrenJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 246, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonArrayStepSlice(TdJsonArrayStepSlice node, TContext ctx)
        {
            AfterChildrenJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 246, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonArrayStepSlice(TdJsonArrayStepSlice node, TContext ctx)
        {
            EnterNodeJsonArrayStepElement(node, ctx);
        }

        [DelegateRequest(1, 246, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonArrayStepSlice(TdJsonArrayStepSlice node, TContext ctx)
        {
            ExitNodeJsonArrayStepElement(node, ctx);
        }

        /// <summary>
        /// TdJsonArrayStepSlicePart (247) goes to the Compound handlers, even though
        /// TdJsonArrayStepSlice goes to JsonArrayStepElement. An override meant to act on slices
        /// and slice parts alike must therefore cover both handler sets.
        /// </summary>
        [DelegateRequest(1, 247, VisitorRequest.Visit)]
        protected virtual void VisitJsonArrayStepSlicePart(TdJsonArrayStepSlicePart node, TContext ctx)
        {
            // Because of this routing, a provider that overrides VisitCompound also reaches slice
            // parts, array steps and the grant nodes above, which all share this fallback.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 247, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonArrayStepSlicePart(TdJsonArrayStepSlicePart node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 247, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonArrayStepSlicePart(TdJsonArrayStepSlicePart node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 247, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonArrayStepSlicePart(TdJsonArrayStepSlicePart node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 247, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonArrayStepSlicePart(TdJsonArrayStepSlicePart node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdJsonEntityReference (248) is the only JSON node in this listing routed to the Expr
        /// handlers. Overriding VisitExpr or its sibling phases reaches entity references here, but
        /// not the JsonAccess or array step nodes through these methods.
        /// </summary>
        [DelegateRequest(1, 248, VisitorRequest.Visit)]
        protected virtual void VisitJsonEntityReference(TdJsonEntityReference node, TContext ctx)
        {
            // Only the node reference is passed on. As with every forward here, no conversion or
            // check happens before VisitExpr receives it.
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 248, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonEntityReference(TdJsonEntityReference node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 248, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonEntityReference(TdJsonEntityReference node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 248, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonEntityReference(TdJsonEntityReference node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 248, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonEntityReference(TdJsonEntityReference node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// TdJsonObjectMemberAccess (249) joins the array and wildcard access nodes on the
        /// JsonAccess handlers, phase for phase.
        /// </summary>
        [DelegateRequest(1, 249, VisitorRequest.Visit)]
        protected virtual void VisitJsonObjectMemberAccess(TdJsonObjectMemberAccess node, TContext ctx)
        {
            VisitJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 249, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonObjectMemberAccess(TdJsonObjectMemberAccess node, TContext ctx)
        {
            BeforeChildrenJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 249, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonObjectMemberAccess(TdJsonObjectMemberAccess node, TContext ctx)
        {
            AfterChildrenJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 249, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonObjectMemberAccess(TdJsonObjectMemberAccess node, TContext ctx)
        {
            EnterNodeJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 249, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonObjectMemberAccess(TdJsonObjectMemberAccess node, TContext ctx)
        {
            ExitNodeJsonAccess(node, ctx);
        }

        /// <summary>
        /// TdJsonWildcardAccess (250) also forwards to JsonAccess. If wildcard access needs
        /// handling that member access must not get, override these methods rather than the
        /// JsonAccess ones.
        /// </summary>
        [DelegateRequest(1, 250, VisitorRequest.Visit)]
        protected virtual void VisitJsonWildcardAccess(TdJsonWildcardAccess node, TContext ctx)
        {
            VisitJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 250, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonWildcardAccess(TdJsonWildcardAccess node, TContext ctx)
        {
            BeforeChildrenJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 250, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonWildcardAccess(TdJsonWildcardAccess node, TContext ctx)
        {
            AfterChildrenJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 250, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonWildcardAccess(TdJsonWildcardAccess node, TContext ctx)
        {
            EnterNodeJsonAccess(node, ctx);
        }

        [DelegateRequest(1, 250, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonWildcardAccess(TdJsonWildcardAccess node, TContext ctx)
        {
            ExitNodeJsonAccess(node, ctx);
        }

        /// <summary>
        /// TdApproximateNumericLiteral (251) and TdCurrentTimestampLiteral (253) both go to the
        /// LiteralExpr handlers, so code written against LiteralExpr sees numeric and timestamp
        /// literals through the same entry point.
        /// </summary>
        [DelegateRequest(1, 251, VisitorRequest.Visit)]
        protected virtual void VisitApproximateNumericLiteral(TdApproximateNumericLiteral node, TContext ctx)
        {
            VisitLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 251, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenApproximateNumericLiteral(TdApproximateNumericLiteral node, TContext ctx)
        {
            BeforeChildrenLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 251, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenApproximateNumericLiteral(TdApproximateNumericLiteral node, TContext ctx)
        {
            AfterChildrenLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 251, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeApproximateNumericLiteral(TdApproximateNumericLiteral node, TContext ctx)
        {
            EnterNodeLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 251, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeApproximateNumericLiteral(TdApproximateNumericLiteral node, TContext ctx)
        {
            ExitNodeLiteralExpr(node, ctx);
        }

        /// <summary>
        /// TdCharsetSuffixedCharacterLiteral (252) goes to the CharacterStringLiteral handlers
        /// rather than straight to LiteralExpr. Overrides of the character string methods apply to
        /// it, while overrides of the LiteralExpr methods reach it only if the
        /// CharacterStringLiteral handlers lead there.
        /// </summary>
        [DelegateRequest(1, 252, VisitorRequest.Visit)]
        protected virtual void VisitCharsetSuffixedCharacterLiteral(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            // Trace: a Visit request on this literal calls VisitCharacterStringLiteral with the
            // same node and ctx, and returns when that call returns. No phase is skipped or added
            // on the way.
            VisitCharacterStringLiteral(node, ctx);
        }

        [DelegateRequest(1, 252, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharsetSuffixedCharacterLiteral(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            BeforeChildrenCharacterStringLiteral(node, ctx);
        }

        [DelegateRequest(1, 252, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharsetSuffixedCharacterLiteral(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            AfterChildrenCharacterStringLiteral(node, ctx);
        }

        [DelegateRequest(1, 252, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharsetSuffixedCharacterLiteral(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            EnterNodeCharacterStringLiteral(node, ctx);
        }

        [DelegateRequest(1, 252, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharsetSuffixedCharacterLiteral(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            ExitNodeCharacterStringLiteral(node, ctx);
        }

        /// <summary>
        /// TdCurrentTimestampLiteral (253) is handed to VisitLiteralExpr, the same target as the
        /// approximate numeric literal, not to any timestamp-specific handler.
        /// </summary>
        [DelegateRequest(1, 253, VisitorRequest.Visit)]
        protected virtual void VisitCurrentTimestampLiteral(TdCurrentTimestampLiteral node, TContext ctx)
        {
            VisitLiteralExpr(node, ctx);
        }
        #endregion GENERATED CODE
    }
}
