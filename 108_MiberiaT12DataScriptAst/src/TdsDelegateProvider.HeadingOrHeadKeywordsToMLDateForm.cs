/*
 * Routes visitor callbacks for a group of script AST node types to the handlers of broader node
 * categories, so each specific type gets default behaviour without logic of its own. Most node
 * types here have five protected virtual hooks, one for each VisitorRequest kind: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook is tagged with a
 * DelegateRequest attribute. It passes the same node and context, unchanged, to the hook of the
 * same kind for its category: keyword, statement, statement with point, compound, or the
 * MLBeginOption hooks. Overriding a specific hook changes only that node type, and the type stops
 * following its category unless the override calls base.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
    {
		/// <summary>
		/// The first attribute argument is 2 on every hook shown, while the second is shared by the
		/// five hooks of one node type and differs between types. Within a type, only the
		/// VisitorRequest kind tells the hooks apart, so a copied method must have its kind and its
		/// number changed together with its name.
		/// </summary>
		[DelegateRequest(2, 488, VisitorRequest.Visit)]
		protected virtual void VisitHeadingOrHeadKeywords(TdsHeadingOrHeadKeywords node, TContext ctx)
		{
			// Heading-or-head keywords get plain keyword behaviour. Because the call goes to
			// VisitKeyword with the same node, any override of VisitKeyword also reaches this
			// type, unless a subclass overrides this method and does not call base.
			VisitKeyword(node, ctx);
		}

		/// <summary>
		/// Each hook forwards only to the category hook of the same kind. A keyword handler
		/// therefore sees this node's BeforeChildren request only through BeforeChildrenKeyword,
		/// never through another kind.
		/// </summary>
		[DelegateRequest(2, 488, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenHeadingOrHeadKeywords(TdsHeadingOrHeadKeywords node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(2, 488, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenHeadingOrHeadKeywords(TdsHeadingOrHeadKeywords node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(2, 488, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeHeadingOrHeadKeywords(TdsHeadingOrHeadKeywords node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(2, 488, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeHeadingOrHeadKeywords(TdsHeadingOrHeadKeywords node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Second keyword type in this file, tagged 489 on all five hooks. Reusing 488 here would
		/// give it the same tags as the heading-or-head keywords above.
		/// </summary>
		[DelegateRequest(2, 489, VisitorRequest.Visit)]
		protected virtual void VisitOutDirOrSSystemKeywords(TdsOutDirOrSSystemKeywords node, TContext ctx)
		{
			// Same forwarding as the heading-or-head keywords: the keyword handler receives this
			// node typed by its own parameter, so it cannot tell the two keyword types apart by
			// overload.
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(2, 489, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOutDirOrSSystemKeywords(TdsOutDirOrSSystemKeywords node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(2, 489, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOutDirOrSSystemKeywords(TdsOutDirOrSSystemKeywords node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(2, 489, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOutDirOrSSystemKeywords(TdsOutDirOrSSystemKeywords node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(2, 489, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOutDirOrSSystemKeywords(TdsOutDirOrSSystemKeywords node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// MLElse falls back to the plain statement handlers, while MLElseCommand below falls back
		/// to the statement-with-point handlers. For example, a Visit request on an MLElse node
		/// ends in VisitStat, but the same request on an MLElseCommand ends in VisitStatWithPoint.
		/// An override of one category does not reach the other type.
		/// </summary>
		[DelegateRequest(2, 224, VisitorRequest.Visit)]
		protected virtual void VisitMLElse(TdsMLElse node, TContext ctx)
		{
			VisitStat(node, ctx);
		}

		[DelegateRequest(2, 224, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLElse(TdsMLElse node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		[DelegateRequest(2, 224, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLElse(TdsMLElse node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		[DelegateRequest(2, 224, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLElse(TdsMLElse node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		[DelegateRequest(2, 224, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLElse(TdsMLElse node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Command form of the else branch. Like MLEndIfCommand and MLIfCommand, it is routed to
		/// the statement-with-point hooks, so all three change together when those hooks are
		/// overridden.
		/// </summary>
		[DelegateRequest(2, 225, VisitorRequest.Visit)]
		protected virtual void VisitMLElseCommand(TdsMLElseCommand node, TContext ctx)
		{
			VisitStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 225, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLElseCommand(TdsMLElseCommand node, TContext ctx)
		{
			BeforeChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 225, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLElseCommand(TdsMLElseCommand node, TContext ctx)
		{
			AfterChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 225, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLElseCommand(TdsMLElseCommand node, TContext ctx)
		{
			EnterNodeStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 225, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLElseCommand(TdsMLElseCommand node, TContext ctx)
		{
			ExitNodeStatWithPoint(node, ctx);
		}

		/// <summary>
		/// The end-if command has no plain-statement counterpart in this file. All five of its
		/// hooks go to the statement-with-point category.
		/// </summary>
		[DelegateRequest(2, 226, VisitorRequest.Visit)]
		protected virtual void VisitMLEndIfCommand(TdsMLEndIfCommand node, TContext ctx)
		{
			VisitStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 226, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLEndIfCommand(TdsMLEndIfCommand node, TContext ctx)
		{
			BeforeChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 226, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLEndIfCommand(TdsMLEndIfCommand node, TContext ctx)
		{
			AfterChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 226, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLEndIfCommand(TdsMLEndIfCommand node, TContext ctx)
		{
			EnterNodeStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 226, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLEndIfCommand(TdsMLEndIfCommand node, TContext ctx)
		{
			ExitNodeStatWithPoint(node, ctx);
		}

		/// <summary>
		/// MLIf and MLIfCommand repeat the MLElse pattern. The non-command node uses the Stat hooks
		/// (tag 227), and the command node uses the StatWithPoint hooks (tag 228).
		/// </summary>
		[DelegateRequest(2, 227, VisitorRequest.Visit)]
		protected virtual void VisitMLIf(TdsMLIf node, TContext ctx)
		{
			VisitStat(node, ctx);
		}

		[DelegateRequest(2, 227, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLIf(TdsMLIf node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		[DelegateRequest(2, 227, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLIf(TdsMLIf node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		[DelegateRequest(2, 227, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLIf(TdsMLIf node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		[DelegateRequest(2, 227, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLIf(TdsMLIf node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Forwarded the same way as the other command nodes, so code written for StatWithPoint
		/// handles if, else and end-if commands uniformly.
		/// </summary>
		[DelegateRequest(2, 228, VisitorRequest.Visit)]
		protected virtual void VisitMLIfCommand(TdsMLIfCommand node, TContext ctx)
		{
			VisitStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 228, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLIfCommand(TdsMLIfCommand node, TContext ctx)
		{
			BeforeChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 228, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLIfCommand(TdsMLIfCommand node, TContext ctx)
		{
			AfterChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 228, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLIfCommand(TdsMLIfCommand node, TContext ctx)
		{
			EnterNodeStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 228, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLIfCommand(TdsMLIfCommand node, TContext ctx)
		{
			ExitNodeStatWithPoint(node, ctx);
		}

		/// <summary>
		/// A statement sequence is handled as a compound node, as are MLAcceptEnvironment and
		/// MLAcceptFile further down. Compound-wide behaviour in the BeforeChildren and
		/// AfterChildren hooks therefore applies to all three.
		/// </summary>
		[DelegateRequest(2, 229, VisitorRequest.Visit)]
		protected virtual void VisitMLStatementSequence(TdsMLStatementSequence node, TContext ctx)
		{
			// The Visit request goes straight to VisitCompound with no extra work, so any
			// per-sequence handling has to be added by overriding this method.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(2, 229, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLStatementSequence(TdsMLStatementSequence node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(2, 229, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLStatementSequence(TdsMLStatementSequence node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(2, 229, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLStatementSequence(TdsMLStatementSequence node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(2, 229, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLStatementSequence(TdsMLStatementSequence node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The accept node itself is a statement with point. Its environment and file variants,
		/// tagged 231 and 232, are compound nodes, so the three do not share a category handler.
		/// </summary>
		[DelegateRequest(2, 230, VisitorRequest.Visit)]
		protected virtual void VisitMLAccept(TdsMLAccept node, TContext ctx)
		{
			VisitStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 230, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLAccept(TdsMLAccept node, TContext ctx)
		{
			BeforeChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 230, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLAccept(TdsMLAccept node, TContext ctx)
		{
			AfterChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 230, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLAccept(TdsMLAccept node, TContext ctx)
		{
			EnterNodeStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 230, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLAccept(TdsMLAccept node, TContext ctx)
		{
			ExitNodeStatWithPoint(node, ctx);
		}

		/// <summary>
		/// Accept-environment nodes fall back to the compound hooks and do not fall back to
		/// MLAccept's hooks. Overriding VisitMLAccept leaves this type unchanged.
		/// </summary>
		[DelegateRequest(2, 231, VisitorRequest.Visit)]
		protected virtual void VisitMLAcceptEnvironment(TdsMLAcceptEnvironment node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(2, 231, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLAcceptEnvironment(TdsMLAcceptEnvironment node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(2, 231, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLAcceptEnvironment(TdsMLAcceptEnvironment node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(2, 231, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLAcceptEnvironment(TdsMLAcceptEnvironment node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(2, 231, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLAcceptEnvironment(TdsMLAcceptEnvironment node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Same compound fallback as the accept environment, under its own tag 232.
		/// </summary>
		[DelegateRequest(2, 232, VisitorRequest.Visit)]
		protected virtual void VisitMLAcceptFile(TdsMLAcceptFile node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(2, 232, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLAcceptFile(TdsMLAcceptFile node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(2, 232, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLAcceptFile(TdsMLAcceptFile node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(2, 232, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLAcceptFile(TdsMLAcceptFile node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(2, 232, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLAcceptFile(TdsMLAcceptFile node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// MLAmpCheck forwards to the MLBeginOption hooks rather than to a base category, as
		/// MLCheckpoint and MLDataEncryption also do. Overriding VisitMLBeginOption changes all
		/// three at once, as long as their own hooks are not overridden.
		/// </summary>
		[DelegateRequest(2, 233, VisitorRequest.Visit)]
		protected virtual void VisitMLAmpCheck(TdsMLAmpCheck node, TContext ctx)
		{
			// The node is passed to VisitMLBeginOption as is, so it must be accepted by that
			// method's parameter type.
			VisitMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 233, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLAmpCheck(TdsMLAmpCheck node, TContext ctx)
		{
			BeforeChildrenMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 233, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLAmpCheck(TdsMLAmpCheck node, TContext ctx)
		{
			AfterChildrenMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 233, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLAmpCheck(TdsMLAmpCheck node, TContext ctx)
		{
			EnterNodeMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 233, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLAmpCheck(TdsMLAmpCheck node, TContext ctx)
		{
			ExitNodeMLBeginOption(node, ctx);
		}

		/// <summary>
		/// A separate type from MLAmpCheck that shares its name stem. It is tagged 490 and routed
		/// to the keyword hooks, not the MLBeginOption ones. The keyword types here use 488, 489
		/// and 490, while the statement-like types use 224 to 239.
		/// </summary>
		[DelegateRequest(2, 490, VisitorRequest.Visit)]
		protected virtual void VisitMLAmpCheckKeyword(TdsMLAmpCheckKeyword node, TContext ctx)
		{
			// Keyword-wide handling applies here, so this node behaves like the heading-or-head
			// and out-dir keyword nodes unless it is overridden.
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(2, 490, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLAmpCheckKeyword(TdsMLAmpCheckKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(2, 490, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLAmpCheckKeyword(TdsMLAmpCheckKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(2, 490, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLAmpCheckKeyword(TdsMLAmpCheckKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(2, 490, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLAmpCheckKeyword(TdsMLAmpCheckKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Axsmod nodes use the plain statement hooks, like MLElse and MLIf, and not the
		/// statement-with-point hooks.
		/// </summary>
		[DelegateRequest(2, 234, VisitorRequest.Visit)]
		protected virtual void VisitMLAxsmod(TdsMLAxsmod node, TContext ctx)
		{
			VisitStat(node, ctx);
		}

		[DelegateRequest(2, 234, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLAxsmod(TdsMLAxsmod node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		[DelegateRequest(2, 234, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLAxsmod(TdsMLAxsmod node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		[DelegateRequest(2, 234, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLAxsmod(TdsMLAxsmod node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		[DelegateRequest(2, 234, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLAxsmod(TdsMLAxsmod node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Both begin-load variants, the delete form tagged 235 and the plain form tagged 236, go
		/// to the statement-with-point hooks. They behave alike unless one is overridden.
		/// </summary>
		[DelegateRequest(2, 235, VisitorRequest.Visit)]
		protected virtual void VisitMLBeginDeleteMLoad(TdsMLBeginDeleteMLoad node, TContext ctx)
		{
			VisitStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 235, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLBeginDeleteMLoad(TdsMLBeginDeleteMLoad node, TContext ctx)
		{
			BeforeChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 235, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLBeginDeleteMLoad(TdsMLBeginDeleteMLoad node, TContext ctx)
		{
			AfterChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 235, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLBeginDeleteMLoad(TdsMLBeginDeleteMLoad node, TContext ctx)
		{
			EnterNodeStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 235, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLBeginDeleteMLoad(TdsMLBeginDeleteMLoad node, TContext ctx)
		{
			ExitNodeStatWithPoint(node, ctx);
		}

		/// <summary>
		/// Same routing as MLBeginDeleteMLoad. Only the node type and the tag number differ between
		/// the two.
		/// </summary>
		[DelegateRequest(2, 236, VisitorRequest.Visit)]
		protected virtual void VisitMLBeginMLoad(TdsMLBeginMLoad node, TContext ctx)
		{
			VisitStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 236, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLBeginMLoad(TdsMLBeginMLoad node, TContext ctx)
		{
			BeforeChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 236, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLBeginMLoad(TdsMLBeginMLoad node, TContext ctx)
		{
			AfterChildrenStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 236, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLBeginMLoad(TdsMLBeginMLoad node, TContext ctx)
		{
			EnterNodeStatWithPoint(node, ctx);
		}

		[DelegateRequest(2, 236, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLBeginMLoad(TdsMLBeginMLoad node, TContext ctx)
		{
			ExitNodeStatWithPoint(node, ctx);
		}

		/// <summary>
		/// The checkpoint option follows MLAmpCheck's routing through the MLBeginOption hooks,
		/// under tag 237.
		/// </summary>
		[DelegateRequest(2, 237, VisitorRequest.Visit)]
		protected virtual void VisitMLCheckpoint(TdsMLCheckpoint node, TContext ctx)
		{
			// An override here that skips base stops checkpoint nodes from reaching
			// VisitMLBeginOption. MLAmpCheck and MLDataEncryption are not affected.
			VisitMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 237, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLCheckpoint(TdsMLCheckpoint node, TContext ctx)
		{
			BeforeChildrenMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 237, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLCheckpoint(TdsMLCheckpoint node, TContext ctx)
		{
			AfterChildrenMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 237, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLCheckpoint(TdsMLCheckpoint node, TContext ctx)
		{
			EnterNodeMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 237, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLCheckpoint(TdsMLCheckpoint node, TContext ctx)
		{
			ExitNodeMLBeginOption(node, ctx);
		}

		/// <summary>
		/// Third type routed through the MLBeginOption hooks, under tag 238. All five kinds forward
		/// to the matching MLBeginOption hook.
		/// </summary>
		[DelegateRequest(2, 238, VisitorRequest.Visit)]
		protected virtual void VisitMLDataEncryption(TdsMLDataEncryption node, TContext ctx)
		{
			VisitMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 238, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLDataEncryption(TdsMLDataEncryption node, TContext ctx)
		{
			BeforeChildrenMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 238, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLDataEncryption(TdsMLDataEncryption node, TContext ctx)
		{
			AfterChildrenMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 238, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLDataEncryption(TdsMLDataEncryption node, TContext ctx)
		{
			EnterNodeMLBeginOption(node, ctx);
		}

		[DelegateRequest(2, 238, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLDataEncryption(TdsMLDataEncryption node, TContext ctx)
		{
			ExitNodeMLBeginOption(node, ctx);
		}

		/// <summary>
		/// The date-form node uses the statement-with-point category and is tagged 239. Only its
		/// Visit and BeforeChildren hooks appear here.
		/// </summary>
		[DelegateRequest(2, 239, VisitorRequest.Visit)]
		protected virtual void VisitMLDateForm(TdsMLDateForm node, TContext ctx)
		{
			// A Visit request on a date-form node ends in VisitStatWithPoint, the same category as
			// the command nodes above.
			VisitStatWithPoint(node, ctx);
		}

		/// <summary>
		/// The BeforeChildren request goes to BeforeChildrenStatWithPoint with the same node and
		/// context.
		/// </summary>
		[DelegateRequest(2, 239, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLDateForm(TdsMLDateForm node, TContext ctx)
		{
			BeforeChildrenStatWithPoint(node, ctx);
		}
	}
}
