/*
 * Provides the default visitor hooks for a run of T-SQL keyword node types and for punctuators, as
 * one part of a partial generic provider class. Each hook has a DelegateRequest attribute that
 * gives a number and the visitor phase it answers: Visit, BeforeChildren, AfterChildren, EnterNode
 * or ExitNode. All hooks for one node type share the same number. Each specific keyword hook
 * passes its node and ctx, unchanged, to the Keyword hook of the same phase. The Keyword and
 * Punctuator hooks in turn pass them to the matching Atom hook, so by default all of these nodes
 * are handled as atoms. Every hook is virtual, so a subclass can step into the chain at any level.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
namespace Miberia.Transact.Sql.Ast
{
	public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{

		/// <summary>
		/// The hooks for TSqlForArgumentOptionKeyword all use number 563 and differ only by phase.
		/// Within this part, each pair of number and phase appears once. The type must derive from
		/// TSqlKeyword, or the forwarding calls below would not compile.
		/// </summary>
		[DelegateRequest(1, 563, VisitorRequest.Visit)]
		protected virtual void VisitForArgumentOptionKeyword(TSqlForArgumentOptionKeyword node, TContext ctx)
		{
			// Passing the node on keeps its runtime type. A VisitKeyword override can therefore
			// still single out a TSqlForArgumentOptionKeyword with a type check.
			VisitKeyword(node, ctx);
		}

		/// <summary>
		/// Each phase forwards only to the Keyword hook of that same phase, and the chains never
		/// cross. Overriding one phase here leaves the other four phases of this type on their
		/// defaults.
		/// </summary>
		[DelegateRequest(1, 563, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForArgumentOptionKeyword(TSqlForArgumentOptionKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 563, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForArgumentOptionKeyword(TSqlForArgumentOptionKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 563, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForArgumentOptionKeyword(TSqlForArgumentOptionKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 563, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForArgumentOptionKeyword(TSqlForArgumentOptionKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// An override that replaces this hook without calling base cuts the chain for
		/// TSqlForClauseKeyword nodes only. Every other keyword type still reaches VisitKeyword and
		/// then VisitAtom.
		/// </summary>
		[DelegateRequest(1, 564, VisitorRequest.Visit)]
		protected virtual void VisitForClauseKeyword(TSqlForClauseKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 564, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForClauseKeyword(TSqlForClauseKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 564, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForClauseKeyword(TSqlForClauseKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// EnterNode and ExitNode are a separate pair of phases from BeforeChildren and
		/// AfterChildren. Each of the four follows its own path down to the Atom layer.
		/// </summary>
		[DelegateRequest(1, 564, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForClauseKeyword(TSqlForClauseKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 564, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForClauseKeyword(TSqlForClauseKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// This type follows the same five-phase pattern under number 565. Each node type in this
		/// part has its own number, and that number is repeated once for each phase.
		/// </summary>
		[DelegateRequest(1, 565, VisitorRequest.Visit)]
		protected virtual void VisitForOptionsModesKeyword(TSqlForOptionsModesKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 565, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForOptionsModesKeyword(TSqlForOptionsModesKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 565, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForOptionsModesKeyword(TSqlForOptionsModesKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 565, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForOptionsModesKeyword(TSqlForOptionsModesKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 565, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForOptionsModesKeyword(TSqlForOptionsModesKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// A call reaches VisitAtom in two hops. VisitForOrFromKeyword calls VisitKeyword, which
		/// calls VisitAtom with the same node and ctx.
		/// </summary>
		[DelegateRequest(1, 566, VisitorRequest.Visit)]
		protected virtual void VisitForOrFromKeyword(TSqlForOrFromKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 566, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForOrFromKeyword(TSqlForOrFromKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 566, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForOrFromKeyword(TSqlForOrFromKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 566, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForOrFromKeyword(TSqlForOrFromKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 566, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForOrFromKeyword(TSqlForOrFromKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// At every hop ctx is passed on as the same argument. Any state a TContext carries is
		/// therefore seen by the specific, Keyword and Atom handlers of the same node.
		/// </summary>
		[DelegateRequest(1, 567, VisitorRequest.Visit)]
		protected virtual void VisitGeneratedAlwaysKindKeyword(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 567, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGeneratedAlwaysKindKeyword(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 567, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGeneratedAlwaysKindKeyword(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 567, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGeneratedAlwaysKindKeyword(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 567, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGeneratedAlwaysKindKeyword(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Example: if only VisitHashOrderKeyword is overridden, a TSqlHashOrderKeyword node runs
		/// that override alone unless it calls base. A TSqlPercentRowsKeyword node still runs
		/// VisitKeyword and then VisitAtom.
		/// </summary>
		[DelegateRequest(1, 568, VisitorRequest.Visit)]
		protected virtual void VisitHashOrderKeyword(TSqlHashOrderKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 568, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenHashOrderKeyword(TSqlHashOrderKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 568, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenHashOrderKeyword(TSqlHashOrderKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 568, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeHashOrderKeyword(TSqlHashOrderKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 568, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeHashOrderKeyword(TSqlHashOrderKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// This is the shared keyword layer: every specific keyword hook in this part forwards
		/// here. One override of VisitKeyword changes the Visit phase for every keyword type that
		/// does not override its own hook.
		/// </summary>
		[DelegateRequest(1, 569, VisitorRequest.Visit)]
		protected virtual void VisitKeyword(TSqlKeyword node, TContext ctx)
		{
			// Forwarding to the Atom hook is where the chain ends in this part. TSqlKeyword must
			// convert to the node parameter of the Atom hook for this call to compile.
			VisitAtom(node, ctx);
		}

		/// <summary>
		/// Overriding this hook changes the BeforeChildren phase for all keyword types at once.
		/// Punctuators are not affected, because their hooks bypass this layer.
		/// </summary>
		[DelegateRequest(1, 569, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeyword(TSqlKeyword node, TContext ctx)
		{
			BeforeChildrenAtom(node, ctx);
		}

		/// <summary>
		/// The layering is the same as in the other phases: specific keyword, then TSqlKeyword,
		/// then Atom. The two upper levels do no work of their own by default.
		/// </summary>
		[DelegateRequest(1, 569, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeyword(TSqlKeyword node, TContext ctx)
		{
			AfterChildrenAtom(node, ctx);
		}

		/// <summary>
		/// A subclass that needs keyword-wide behavior on EnterNode overrides this hook. One that
		/// needs behavior for every atom, punctuators included, overrides the Atom hook instead.
		/// </summary>
		[DelegateRequest(1, 569, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeyword(TSqlKeyword node, TContext ctx)
		{
			EnterNodeAtom(node, ctx);
		}

		/// <summary>
		/// Work done in an ExitNodeKeyword override runs before the Atom hook only if it comes
		/// before a call to base. Otherwise it runs after that hook, or replaces it.
		/// </summary>
		[DelegateRequest(1, 569, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeyword(TSqlKeyword node, TContext ctx)
		{
			ExitNodeAtom(node, ctx);
		}

		/// <summary>
		/// These hooks sit after the shared Keyword block in the file, but their position does not
		/// matter. The forwarding works through method calls, not through the order of declaration.
		/// </summary>
		[DelegateRequest(1, 570, VisitorRequest.Visit)]
		protected virtual void VisitLockEscalationMethodKeyword(TSqlLockEscalationMethodKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 570, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLockEscalationMethodKeyword(TSqlLockEscalationMethodKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 570, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLockEscalationMethodKeyword(TSqlLockEscalationMethodKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 570, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLockEscalationMethodKeyword(TSqlLockEscalationMethodKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 570, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLockEscalationMethodKeyword(TSqlLockEscalationMethodKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// TSqlLowNormalHighKeyword gets its five phases under number 571. Each phase calls the
		/// Keyword hook with the same name prefix.
		/// </summary>
		[DelegateRequest(1, 571, VisitorRequest.Visit)]
		protected virtual void VisitLowNormalHighKeyword(TSqlLowNormalHighKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 571, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLowNormalHighKeyword(TSqlLowNormalHighKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 571, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLowNormalHighKeyword(TSqlLowNormalHighKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 571, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLowNormalHighKeyword(TSqlLowNormalHighKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 571, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLowNormalHighKeyword(TSqlLowNormalHighKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Number 572 groups the hooks for TSqlMustChangeUnlockKeyword. As with the other keyword
		/// types, each hook forwards to the Keyword hook of its phase.
		/// </summary>
		[DelegateRequest(1, 572, VisitorRequest.Visit)]
		protected virtual void VisitMustChangeUnlockKeyword(TSqlMustChangeUnlockKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 572, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMustChangeUnlockKeyword(TSqlMustChangeUnlockKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 572, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMustChangeUnlockKeyword(TSqlMustChangeUnlockKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 572, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMustChangeUnlockKeyword(TSqlMustChangeUnlockKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 572, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMustChangeUnlockKeyword(TSqlMustChangeUnlockKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// For TSqlNonePartialKeyword, number 573 is shared by all five phases. A hook whose
		/// override leaves out the call to base stops the chain for this type.
		/// </summary>
		[DelegateRequest(1, 573, VisitorRequest.Visit)]
		protected virtual void VisitNonePartialKeyword(TSqlNonePartialKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 573, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNonePartialKeyword(TSqlNonePartialKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 573, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNonePartialKeyword(TSqlNonePartialKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 573, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNonePartialKeyword(TSqlNonePartialKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 573, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNonePartialKeyword(TSqlNonePartialKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// TSqlNonTransactedAccessKeyword nodes, number 574, are handled like every other keyword
		/// by default. They reach the Atom layer through the Keyword layer.
		/// </summary>
		[DelegateRequest(1, 574, VisitorRequest.Visit)]
		protected virtual void VisitNonTransactedAccessKeyword(TSqlNonTransactedAccessKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 574, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNonTransactedAccessKeyword(TSqlNonTransactedAccessKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 574, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNonTransactedAccessKeyword(TSqlNonTransactedAccessKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 574, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNonTransactedAccessKeyword(TSqlNonTransactedAccessKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 574, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNonTransactedAccessKeyword(TSqlNonTransactedAccessKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// This type's name ends in Keywords, unlike the others. Its hooks still follow the same
		/// pattern and forward to the Keyword hooks.
		/// </summary>
		[DelegateRequest(1, 575, VisitorRequest.Visit)]
		protected virtual void VisitOffWithoutDataRecoveryKeywords(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 575, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOffWithoutDataRecoveryKeywords(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 575, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOffWithoutDataRecoveryKeywords(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 575, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOffWithoutDataRecoveryKeywords(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 575, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOffWithoutDataRecoveryKeywords(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Hooks for TSqlPercentRowsKeyword, number 576. By default these nodes run nothing
		/// specific to them, only the shared keyword and atom defaults.
		/// </summary>
		[DelegateRequest(1, 576, VisitorRequest.Visit)]
		protected virtual void VisitPercentRowsKeyword(TSqlPercentRowsKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 576, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPercentRowsKeyword(TSqlPercentRowsKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 576, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPercentRowsKeyword(TSqlPercentRowsKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 576, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePercentRowsKeyword(TSqlPercentRowsKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 576, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePercentRowsKeyword(TSqlPercentRowsKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// For TSqlPermissionsKeyword, number 577, the five hooks mirror each other. Changing
		/// behavior for one phase means overriding only the hook tagged with that phase.
		/// </summary>
		[DelegateRequest(1, 577, VisitorRequest.Visit)]
		protected virtual void VisitPermissionsKeyword(TSqlPermissionsKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 577, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPermissionsKeyword(TSqlPermissionsKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 577, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPermissionsKeyword(TSqlPermissionsKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 577, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePermissionsKeyword(TSqlPermissionsKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 577, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePermissionsKeyword(TSqlPermissionsKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Number 578 groups TSqlProcedureOrProcKeyword. The node object is passed down by
		/// reference, so the Keyword and Atom hooks receive the same instance.
		/// </summary>
		[DelegateRequest(1, 578, VisitorRequest.Visit)]
		protected virtual void VisitProcedureOrProcKeyword(TSqlProcedureOrProcKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 578, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenProcedureOrProcKeyword(TSqlProcedureOrProcKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 578, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenProcedureOrProcKeyword(TSqlProcedureOrProcKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 578, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeProcedureOrProcKeyword(TSqlProcedureOrProcKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 578, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeProcedureOrProcKeyword(TSqlProcedureOrProcKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// TSqlPropertyKeyword completes the keyword types in this part under number 579. Its hooks
		/// call the Keyword hooks of the matching phases.
		/// </summary>
		[DelegateRequest(1, 579, VisitorRequest.Visit)]
		protected virtual void VisitPropertyKeyword(TSqlPropertyKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 579, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPropertyKeyword(TSqlPropertyKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 579, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPropertyKeyword(TSqlPropertyKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 579, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePropertyKeyword(TSqlPropertyKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 579, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePropertyKeyword(TSqlPropertyKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Punctuators skip the keyword layer and go straight to the Atom hooks. Overriding a
		/// Keyword hook therefore has no effect on TSqlPunctuator nodes.
		/// </summary>
		[DelegateRequest(1, 580, VisitorRequest.Visit)]
		protected virtual void VisitPunctuator(TSqlPunctuator node, TContext ctx)
		{
			VisitAtom(node, ctx);
		}

		[DelegateRequest(1, 580, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPunctuator(TSqlPunctuator node, TContext ctx)
		{
			// As with keywords, this phase forwards only to the Atom hook of the same phase.
			// TSqlPunctuator must convert to the node type that hook accepts.
			BeforeChildrenAtom(node, ctx);
		}

		[DelegateRequest(1, 580, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPunctuator(TSqlPunctuator node, TContext ctx)
		{
			// An override of AfterChildrenAtom reaches punctuators through this call and keywords
			// through AfterChildrenKeyword. It covers both kinds of node unless a more specific
			// override intercepts first.
			AfterChildrenAtom(node, ctx);
		}

	}
}
