/*
 * Supplies overridable hooks for walking the script-level syntax tree, grouped by node type, with
 * one method per traversal phase: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
 * Each method carries a DelegateRequestAttribute that pairs a node-type number with its phase. By
 * default every hook forwards the node and ctx, unchanged, to the same-phase hook of a broader
 * kind. The specific keyword types go to the Keyword hooks. The Keyword, Ident, Punctuator and
 * StatementTermination hooks go to the Atom hooks inherited from OraDelegateProvider. A subclass
 * overrides at whatever level it cares about and lets everything else fall through this chain.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
namespace Miberia.Ora.Script.Ast
{
	[DelegateProviderRootAttribute(0x02, 0x6D)]
	public abstract partial class OrasDelegateProvider<TContext> : Miberia.Ora.Sql.Ast.OraDelegateProvider<TContext>
	{
		/// <summary>
		/// Passes OrasLanguageServices.Instance up to the OraDelegateProvider base, so a subclass
		/// needs no argument to get this provider's default language services.
		/// </summary>
		protected OrasDelegateProvider() : base(OrasLanguageServices.Instance)
		{
		}
		/// <summary>
		/// Lets a subclass give the base another LanguageServices object in place of
		/// OrasLanguageServices.Instance. The value goes to the base unchanged, and nothing here
		/// checks it for null.
		/// </summary>
		protected OrasDelegateProvider(LanguageServices language) : base(language)
		{
		}
		/// <summary>
		/// Number 85 is shared by all hooks of OrasAcceptDataTypeOption and the phase argument
		/// tells them apart. Across this class each number, from 85 to 103, belongs to exactly one
		/// node type. Unless this method is overridden, forwarding to VisitKeyword handles the node
		/// like any other keyword and then like an atom.
		/// </summary>
		[DelegateRequestAttribute(2, 85, VisitorRequest.Visit)]
		protected virtual void VisitAcceptDataTypeOption(OrasAcceptDataTypeOption node, TContext ctx) { this.VisitKeyword(node, ctx); }
		/// <summary>
		/// Each phase forwards only to the same phase of the broader kind, never across phases.
		/// Overriding BeforeChildrenKeyword therefore leaves the Visit, AfterChildren, EnterNode
		/// and ExitNode paths for this node untouched.
		/// </summary>
		[DelegateRequestAttribute(2, 85, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAcceptDataTypeOption(OrasAcceptDataTypeOption node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 85, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAcceptDataTypeOption(OrasAcceptDataTypeOption node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		/// <summary>
		/// An override that does not call base cuts the chain here. In that case neither
		/// EnterNodeKeyword nor EnterNodeAtom sees this node in the EnterNode phase.
		/// </summary>
		[DelegateRequestAttribute(2, 85, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAcceptDataTypeOption(OrasAcceptDataTypeOption node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 85, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAcceptDataTypeOption(OrasAcceptDataTypeOption node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Worked chain for a break keyword in the Visit phase: VisitBreakKeyword(node, ctx) calls
		/// VisitKeyword(node, ctx), which calls VisitAtom(node, ctx). The same node object and
		/// context travel through all three steps, while the parameter type widens from
		/// OrasBreakKeyword to OrasKeyword to whatever VisitAtom accepts.
		/// </summary>
		[DelegateRequestAttribute(2, 86, VisitorRequest.Visit)]
		protected virtual void VisitBreakKeyword(OrasBreakKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 86, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBreakKeyword(OrasBreakKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 86, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBreakKeyword(OrasBreakKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 86, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBreakKeyword(OrasBreakKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 86, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBreakKeyword(OrasBreakKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 87. OrasClearOption goes through the keyword hooks like the option type above it.
		/// An override of any Keyword hook therefore also reaches clear options, unless this type's
		/// own hook for that phase is overridden without calling base.
		/// </summary>
		[DelegateRequestAttribute(2, 87, VisitorRequest.Visit)]
		protected virtual void VisitClearOption(OrasClearOption node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 87, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenClearOption(OrasClearOption node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 87, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenClearOption(OrasClearOption node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 87, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeClearOption(OrasClearOption node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 87, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeClearOption(OrasClearOption node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 88. None of these hooks looks inside the node. Anything specific to this node
		/// type has to be done in an override that inspects it before or instead of forwarding.
		/// </summary>
		[DelegateRequestAttribute(2, 88, VisitorRequest.Visit)]
		protected virtual void VisitCommitRollbackNone(OrasCommitRollbackNone node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 88, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommitRollbackNone(OrasCommitRollbackNone node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 88, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommitRollbackNone(OrasCommitRollbackNone node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 88, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommitRollbackNone(OrasCommitRollbackNone node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 88, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommitRollbackNone(OrasCommitRollbackNone node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 89. Despite its name, this node type follows the ordinary keyword chain in every
		/// phase. Nothing in this class sends it to separate error handling.
		/// </summary>
		[DelegateRequestAttribute(2, 89, VisitorRequest.Visit)]
		protected virtual void VisitErrorObject(OrasErrorObject node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 89, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenErrorObject(OrasErrorObject node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 89, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenErrorObject(OrasErrorObject node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 89, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeErrorObject(OrasErrorObject node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 89, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeErrorObject(OrasErrorObject node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 90. Its hooks forward straight to the Keyword hooks with the same phase. An
		/// override needs to handle only this type, because the general keyword behaviour stays
		/// reachable through base.
		/// </summary>
		[DelegateRequestAttribute(2, 90, VisitorRequest.Visit)]
		protected virtual void VisitExitQuitKeyword(OrasExitQuitKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 90, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExitQuitKeyword(OrasExitQuitKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 90, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExitQuitKeyword(OrasExitQuitKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 90, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExitQuitKeyword(OrasExitQuitKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 90, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExitQuitKeyword(OrasExitQuitKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 91. Follows the same keyword routing as the types above. Code that treats
		/// function keywords specially must override these hooks, since VisitKeyword receives the
		/// node only as an OrasKeyword.
		/// </summary>
		[DelegateRequestAttribute(2, 91, VisitorRequest.Visit)]
		protected virtual void VisitFunctionKeyword(OrasFunctionKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 91, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFunctionKeyword(OrasFunctionKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 91, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFunctionKeyword(OrasFunctionKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 91, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFunctionKeyword(OrasFunctionKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 91, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFunctionKeyword(OrasFunctionKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Identifiers skip the keyword layer and go straight to the Atom hooks, so overriding a
		/// Keyword hook never affects OrasIdent nodes. To handle identifiers and keywords together,
		/// override the Atom hooks of the base provider.
		/// </summary>
		[DelegateRequestAttribute(2, 92, VisitorRequest.Visit)]
		protected virtual void VisitIdent(OrasIdent node, TContext ctx) { this.VisitAtom(node, ctx); }
		[DelegateRequestAttribute(2, 92, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIdent(OrasIdent node, TContext ctx) { this.BeforeChildrenAtom(node, ctx); }
		[DelegateRequestAttribute(2, 92, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIdent(OrasIdent node, TContext ctx) { this.AfterChildrenAtom(node, ctx); }
		[DelegateRequestAttribute(2, 92, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIdent(OrasIdent node, TContext ctx) { this.EnterNodeAtom(node, ctx); }
		[DelegateRequestAttribute(2, 92, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIdent(OrasIdent node, TContext ctx) { this.ExitNodeAtom(node, ctx); }
		/// <summary>
		/// Every specific keyword hook in this class ends up here for its phase. An override here
		/// changes the handling of all of them at once, except for types whose own hook is
		/// overridden without calling base. For example, overriding VisitKeyword to count calls
		/// would count visits of break, spool, print and the other keyword types. It would not
		/// count identifiers, punctuators or statement terminations, which bypass this layer.
		/// </summary>
		[DelegateRequestAttribute(2, 93, VisitorRequest.Visit)]
		protected virtual void VisitKeyword(OrasKeyword node, TContext ctx) { this.VisitAtom(node, ctx); }
		/// <summary>
		/// Calling base from an override keeps the chain going on to BeforeChildrenAtom. Dropping
		/// that call skips atom-level handling in the base provider for every keyword type in this
		/// phase, not just for one.
		/// </summary>
		[DelegateRequestAttribute(2, 93, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeyword(OrasKeyword node, TContext ctx) { this.BeforeChildrenAtom(node, ctx); }
		[DelegateRequestAttribute(2, 93, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeyword(OrasKeyword node, TContext ctx) { this.AfterChildrenAtom(node, ctx); }
		[DelegateRequestAttribute(2, 93, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeyword(OrasKeyword node, TContext ctx) { this.EnterNodeAtom(node, ctx); }
		[DelegateRequestAttribute(2, 93, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeyword(OrasKeyword node, TContext ctx) { this.ExitNodeAtom(node, ctx); }
		/// <summary>
		/// Number 94. Routed through the keyword hooks, so on/off keyword nodes receive whatever
		/// general keyword handling a subclass defines.
		/// </summary>
		[DelegateRequestAttribute(2, 94, VisitorRequest.Visit)]
		protected virtual void VisitOnOffKeyword(OrasOnOffKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 94, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOnOffKeyword(OrasOnOffKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 94, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOnOffKeyword(OrasOnOffKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 94, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOnOffKeyword(OrasOnOffKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 94, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOnOffKeyword(OrasOnOffKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 95. Forwards phase by phase to the Keyword hooks, like the other specific keyword
		/// types.
		/// </summary>
		[DelegateRequestAttribute(2, 95, VisitorRequest.Visit)]
		protected virtual void VisitParameterKind(OrasParameterKind node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 95, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParameterKind(OrasParameterKind node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 95, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParameterKind(OrasParameterKind node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 95, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParameterKind(OrasParameterKind node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 95, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParameterKind(OrasParameterKind node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 96. Same routing as the keyword types above. Overriding these hooks affects only
		/// OrasPositionKeyword nodes.
		/// </summary>
		[DelegateRequestAttribute(2, 96, VisitorRequest.Visit)]
		protected virtual void VisitPositionKeyword(OrasPositionKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 96, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPositionKeyword(OrasPositionKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 96, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPositionKeyword(OrasPositionKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 96, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePositionKeyword(OrasPositionKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 96, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePositionKeyword(OrasPositionKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 97. OrasPrintKeyword and OrasPrintSpecKeyword forward directly to the Keyword
		/// hooks rather than one through the other. Overriding the print hooks therefore does not
		/// reach print-spec nodes.
		/// </summary>
		[DelegateRequestAttribute(2, 97, VisitorRequest.Visit)]
		protected virtual void VisitPrintKeyword(OrasPrintKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 97, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPrintKeyword(OrasPrintKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 97, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPrintKeyword(OrasPrintKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 97, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePrintKeyword(OrasPrintKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 97, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePrintKeyword(OrasPrintKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// OrasPrintSpecKeyword has its own number, 98, and its own hooks, separate from
		/// OrasPrintKeyword. Handling both needs overrides in both groups, or a single override at
		/// the Keyword level.
		/// </summary>
		[DelegateRequestAttribute(2, 98, VisitorRequest.Visit)]
		protected virtual void VisitPrintSpecKeyword(OrasPrintSpecKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 98, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPrintSpecKeyword(OrasPrintSpecKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 98, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPrintSpecKeyword(OrasPrintSpecKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 98, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePrintSpecKeyword(OrasPrintSpecKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 98, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePrintSpecKeyword(OrasPrintSpecKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 99. Punctuators go straight to the Atom hooks and never pass through the Keyword
		/// hooks, so keyword-level overrides do not see them.
		/// </summary>
		[DelegateRequestAttribute(2, 99, VisitorRequest.Visit)]
		protected virtual void VisitPunctuator(OrasPunctuator node, TContext ctx) { this.VisitAtom(node, ctx); }
		[DelegateRequestAttribute(2, 99, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPunctuator(OrasPunctuator node, TContext ctx) { this.BeforeChildrenAtom(node, ctx); }
		[DelegateRequestAttribute(2, 99, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPunctuator(OrasPunctuator node, TContext ctx) { this.AfterChildrenAtom(node, ctx); }
		[DelegateRequestAttribute(2, 99, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePunctuator(OrasPunctuator node, TContext ctx) { this.EnterNodeAtom(node, ctx); }
		[DelegateRequestAttribute(2, 99, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePunctuator(OrasPunctuator node, TContext ctx) { this.ExitNodeAtom(node, ctx); }
		/// <summary>
		/// Number 100. Forwards to the Keyword hooks in each phase, so show-option keywords share
		/// any keyword-level behaviour a subclass adds.
		/// </summary>
		[DelegateRequestAttribute(2, 100, VisitorRequest.Visit)]
		protected virtual void VisitShowOptionKeyword(OrasShowOptionKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 100, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenShowOptionKeyword(OrasShowOptionKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 100, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenShowOptionKeyword(OrasShowOptionKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 100, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeShowOptionKeyword(OrasShowOptionKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 100, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeShowOptionKeyword(OrasShowOptionKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 101. Same keyword routing. A subclass that needs spool nodes separately overrides
		/// this group and can still call base to keep the keyword and atom handling.
		/// </summary>
		[DelegateRequestAttribute(2, 101, VisitorRequest.Visit)]
		protected virtual void VisitSpoolKeyword(OrasSpoolKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 101, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSpoolKeyword(OrasSpoolKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 101, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSpoolKeyword(OrasSpoolKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 101, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSpoolKeyword(OrasSpoolKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 101, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSpoolKeyword(OrasSpoolKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
		/// <summary>
		/// Number 102. Statement terminations are treated as plain atoms, not keywords. The forward
		/// skips VisitKeyword entirely and reaches VisitAtom in one step.
		/// </summary>
		[DelegateRequestAttribute(2, 102, VisitorRequest.Visit)]
		protected virtual void VisitStatementTermination(OrasStatementTermination node, TContext ctx) { this.VisitAtom(node, ctx); }
		[DelegateRequestAttribute(2, 102, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStatementTermination(OrasStatementTermination node, TContext ctx) { this.BeforeChildrenAtom(node, ctx); }
		[DelegateRequestAttribute(2, 102, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStatementTermination(OrasStatementTermination node, TContext ctx) { this.AfterChildrenAtom(node, ctx); }
		[DelegateRequestAttribute(2, 102, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStatementTermination(OrasStatementTermination node, TContext ctx) { this.EnterNodeAtom(node, ctx); }
		[DelegateRequestAttribute(2, 102, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStatementTermination(OrasStatementTermination node, TContext ctx) { this.ExitNodeAtom(node, ctx); }
		/// <summary>
		/// Number 103. Outcome keywords of this type forward to the Keyword hooks like the other
		/// specific keyword types, so an override of the Keyword hooks also applies here.
		/// </summary>
		[DelegateRequestAttribute(2, 103, VisitorRequest.Visit)]
		protected virtual void VisitSuccessFailureWarning(OrasSuccessFailureWarning node, TContext ctx) { this.VisitKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 103, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSuccessFailureWarning(OrasSuccessFailureWarning node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 103, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSuccessFailureWarning(OrasSuccessFailureWarning node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
		[DelegateRequestAttribute(2, 103, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSuccessFailureWarning(OrasSuccessFailureWarning node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
	}
}
