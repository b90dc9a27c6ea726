/*
 * Connects visitor callbacks for a range of script AST node types to handlers shared by each
 * node's broader category. Each node type has up to five virtual hooks, and each hook carries a
 * DelegateRequest attribute with the value 2, a per-type key and a VisitorRequest kind (Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode). Each hook body only passes the node and
 * the context on to the same-kind hook of one category: Compound, Keyword, Stat, StatWithPoint,
 * TptAttributeDeclarationType or TptOperatorTypeOption. No state is held here, so any effect of a
 * visit comes from those category hooks and from the TContext passed through.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Script.Ast {
	public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext> {
		/// <summary>
		/// TptUpdateStandalone forwards to the TptOperatorTypeOption hooks rather than to Compound,
		/// so its enter and exit handling is exactly that category's. Both of its hooks use the
		/// literal key 399, one below the 400 that the next type starts with.
		/// </summary>
		[DelegateRequest(2, 399, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTptUpdateStandalone(TdsTptUpdateStandalone node, TContext ctx){
			// The node is passed on unchanged, so this call compiles only while
			// TdsTptUpdateStandalone converts implicitly to the parameter type of
			// EnterNodeTptOperatorTypeOption.
			EnterNodeTptOperatorTypeOption(node, ctx);
		}
		/// <summary>
		/// Uses the same key 399 and the same category as the EnterNode hook above. If the category
		/// of one changes, change the other as well, so that a node never enters through one
		/// category and exits through another.
		/// </summary>
		[DelegateRequest(2, 399, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTptUpdateStandalone(TdsTptUpdateStandalone node, TContext ctx){
			ExitNodeTptOperatorTypeOption(node, ctx);
		}
		/// <summary>
		/// The Visit hook is keyed by the named constant TdsConstants._TptUseColumnNames, while the
		/// four hooks below use the literal 400. The global:: qualified names here refer to the
		/// same DelegateRequest and VisitorRequest that the using directives make available in
		/// short form.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUseColumnNames, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTptUseColumnNames(TdsTptUseColumnNames node, TContext ctx){
			// Compound is the category for this type, as it is for most types in the file. An
			// override that skips VisitCompound drops the shared compound handling for this node
			// type alone.
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 400, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTptUseColumnNames(TdsTptUseColumnNames node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 400, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTptUseColumnNames(TdsTptUseColumnNames node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Key 400 repeats across this type's BeforeChildren, AfterChildren, EnterNode and ExitNode
		/// hooks, so only the VisitorRequest argument tells those four attributes apart.
		/// </summary>
		[DelegateRequest(2, 400, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTptUseColumnNames(TdsTptUseColumnNames node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 400, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTptUseColumnNames(TdsTptUseColumnNames node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TptUsingCharacter follows the same five-hook pattern under key 401. It has one Visit
		/// hook keyed by its TdsConstants member and four literal-key hooks, and all five forward
		/// to Compound.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUsingCharacter, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTptUsingCharacter(TdsTptUsingCharacter node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 401, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTptUsingCharacter(TdsTptUsingCharacter node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 401, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTptUsingCharacter(TdsTptUsingCharacter node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 401, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTptUsingCharacter(TdsTptUsingCharacter node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 401, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTptUsingCharacter(TdsTptUsingCharacter node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TptUsingExtension takes key 402 and the Compound category. Each literal key in this run
		/// is one above the previous type's, here 401 to 402.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUsingExtension, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTptUsingExtension(TdsTptUsingExtension node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 402, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTptUsingExtension(TdsTptUsingExtension node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 402, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTptUsingExtension(TdsTptUsingExtension node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 402, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTptUsingExtension(TdsTptUsingExtension node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 402, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTptUsingExtension(TdsTptUsingExtension node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TptValueExpressionAs, key 403, also goes to Compound. Each hook's name is its visit kind
		/// followed by the type name, which lets all five hooks of one type be found and overridden
		/// together.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptValueExpressionAs, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTptValueExpressionAs(TdsTptValueExpressionAs node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 403, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTptValueExpressionAs(TdsTptValueExpressionAs node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 403, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTptValueExpressionAs(TdsTptValueExpressionAs node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 403, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTptValueExpressionAs(TdsTptValueExpressionAs node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 403, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTptValueExpressionAs(TdsTptValueExpressionAs node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TptVarcharAttributeDeclaration, key 404, is the only type here routed to the
		/// TptAttributeDeclarationType hooks. Its handling is therefore shared with that category
		/// instead of Compound.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptVarcharAttributeDeclaration, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTptVarcharAttributeDeclaration(TdsTptVarcharAttributeDeclaration node, TContext ctx){
			// Node and context pass through unchanged. An override needing extra work for this
			// type can do it before or after this call and still reach the category hook.
			VisitTptAttributeDeclarationType(node, ctx);
		}
		[DelegateRequest(2, 404, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTptVarcharAttributeDeclaration(TdsTptVarcharAttributeDeclaration node, TContext ctx){
			BeforeChildrenTptAttributeDeclarationType(node, ctx);
		}
		[DelegateRequest(2, 404, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTptVarcharAttributeDeclaration(TdsTptVarcharAttributeDeclaration node, TContext ctx){
			AfterChildrenTptAttributeDeclarationType(node, ctx);
		}
		[DelegateRequest(2, 404, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTptVarcharAttributeDeclaration(TdsTptVarcharAttributeDeclaration node, TContext ctx){
			EnterNodeTptAttributeDeclarationType(node, ctx);
		}
		[DelegateRequest(2, 404, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTptVarcharAttributeDeclaration(TdsTptVarcharAttributeDeclaration node, TContext ctx){
			ExitNodeTptAttributeDeclarationType(node, ctx);
		}
		/// <summary>
		/// TptViaOperator uses key 405 and forwards each of its five hooks to the matching Compound
		/// hook.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptViaOperator, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTptViaOperator(TdsTptViaOperator node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 405, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTptViaOperator(TdsTptViaOperator node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 405, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTptViaOperator(TdsTptViaOperator node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 405, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTptViaOperator(TdsTptViaOperator node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 405, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTptViaOperator(TdsTptViaOperator node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TPumpExit, key 406, is the first of the TPump node types in this run. Like most of them
		/// it uses the Compound category.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpExit, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpExit(TdsTPumpExit node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 406, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpExit(TdsTPumpExit node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 406, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpExit(TdsTPumpExit node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 406, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpExit(TdsTPumpExit node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 406, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpExit(TdsTPumpExit node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TPumpMsg, key 407, forwards all five visit kinds to Compound, with the Visit hook again
		/// keyed by its TdsConstants member instead of the literal.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpMsg, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpMsg(TdsTPumpMsg node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 407, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpMsg(TdsTPumpMsg node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 407, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpMsg(TdsTPumpMsg node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 407, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpMsg(TdsTPumpMsg node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 407, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpMsg(TdsTPumpMsg node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TPumpName, key 408, goes to the StatWithPoint hooks instead of Compound. TPumpBeginLoad
		/// and TPumpDmlLabel below share that category, so a change to StatWithPoint handling
		/// reaches all three.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpName, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpName(TdsTPumpName node, TContext ctx){
			VisitStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 408, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpName(TdsTPumpName node, TContext ctx){
			BeforeChildrenStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 408, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpName(TdsTPumpName node, TContext ctx){
			AfterChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// As with every pair in the file, EnterNode and ExitNode forward to the category hooks of
		/// the same kind. Reversing them in an edit would run enter logic on exit.
		/// </summary>
		[DelegateRequest(2, 408, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpName(TdsTPumpName node, TContext ctx){
			EnterNodeStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 408, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpName(TdsTPumpName node, TContext ctx){
			ExitNodeStatWithPoint(node, ctx);
		}
		/// <summary>
		/// TPumpNotify, key 409, forwards to Compound. Its keyword child type below has a separate
		/// set of hooks and a different category.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpNotify, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpNotify(TdsTPumpNotify node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 409, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpNotify(TdsTPumpNotify node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 409, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpNotify(TdsTPumpNotify node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 409, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpNotify(TdsTPumpNotify node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 409, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpNotify(TdsTPumpNotify node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TPumpNotifyKeyword is the only type here forwarded to the Keyword hooks, so it gets
		/// keyword handling rather than compound handling.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpNotifyKeyword, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpNotifyKeyword(TdsTPumpNotifyKeyword node, TContext ctx){
			VisitKeyword(node, ctx);
		}
		/// <summary>
		/// The key 497 does not continue the 399 to 416 run used by the other literal keys here. It
		/// cannot be worked out from a neighbour, so it has to be copied from this hook when the
		/// type's hooks are added to or moved.
		/// </summary>
		[DelegateRequest(2, 497, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpNotifyKeyword(TdsTPumpNotifyKeyword node, TContext ctx){
			BeforeChildrenKeyword(node, ctx);
		}
		[DelegateRequest(2, 497, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpNotifyKeyword(TdsTPumpNotifyKeyword node, TContext ctx){
			AfterChildrenKeyword(node, ctx);
		}
		[DelegateRequest(2, 497, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpNotifyKeyword(TdsTPumpNotifyKeyword node, TContext ctx){
			EnterNodeKeyword(node, ctx);
		}
		[DelegateRequest(2, 497, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpNotifyKeyword(TdsTPumpNotifyKeyword node, TContext ctx){
			ExitNodeKeyword(node, ctx);
		}
		/// <summary>
		/// TPumpNotifyMode takes key 410, directly after TPumpNotify's 409, because the keyword's
		/// 497 sits outside the run.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpNotifyMode, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpNotifyMode(TdsTPumpNotifyMode node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 410, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpNotifyMode(TdsTPumpNotifyMode node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 410, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpNotifyMode(TdsTPumpNotifyMode node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 410, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpNotifyMode(TdsTPumpNotifyMode node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 410, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpNotifyMode(TdsTPumpNotifyMode node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TPumpText, key 411, forwards to Compound like most of its TPump neighbours.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpText, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpText(TdsTPumpText node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 411, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpText(TdsTPumpText node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 411, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpText(TdsTPumpText node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 411, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpText(TdsTPumpText node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 411, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpText(TdsTPumpText node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TPImport, key 412, is the only type here forwarded to the Stat hooks. These are separate
		/// from the StatWithPoint hooks used by TPumpName, TPumpBeginLoad and TPumpDmlLabel.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPImport, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPImport(TdsTPImport node, TContext ctx){
			// Because Stat and StatWithPoint are distinct methods, moving this type to the other
			// category means editing all five of its calls, not just this one.
			VisitStat(node, ctx);
		}
		[DelegateRequest(2, 412, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPImport(TdsTPImport node, TContext ctx){
			BeforeChildrenStat(node, ctx);
		}
		[DelegateRequest(2, 412, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPImport(TdsTPImport node, TContext ctx){
			AfterChildrenStat(node, ctx);
		}
		[DelegateRequest(2, 412, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPImport(TdsTPImport node, TContext ctx){
			EnterNodeStat(node, ctx);
		}
		[DelegateRequest(2, 412, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPImport(TdsTPImport node, TContext ctx){
			ExitNodeStat(node, ctx);
		}
		/// <summary>
		/// TPumpArraySupport, key 413, goes back to the Compound category used by most types in the
		/// file.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpArraySupport, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpArraySupport(TdsTPumpArraySupport node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 413, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpArraySupport(TdsTPumpArraySupport node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 413, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpArraySupport(TdsTPumpArraySupport node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 413, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpArraySupport(TdsTPumpArraySupport node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 413, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpArraySupport(TdsTPumpArraySupport node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TPumpBeginLoad, key 414, shares the StatWithPoint category with TPumpName. Its five
		/// hooks mirror TPumpName's exactly apart from the key.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpBeginLoad, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpBeginLoad(TdsTPumpBeginLoad node, TContext ctx){
			VisitStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 414, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpBeginLoad(TdsTPumpBeginLoad node, TContext ctx){
			BeforeChildrenStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 414, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpBeginLoad(TdsTPumpBeginLoad node, TContext ctx){
			AfterChildrenStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 414, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpBeginLoad(TdsTPumpBeginLoad node, TContext ctx){
			EnterNodeStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 414, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpBeginLoad(TdsTPumpBeginLoad node, TContext ctx){
			ExitNodeStatWithPoint(node, ctx);
		}
		/// <summary>
		/// TPumpCheckpoint uses key 415 and forwards every visit kind to Compound.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpCheckpoint, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpCheckpoint(TdsTPumpCheckpoint node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 415, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpCheckpoint(TdsTPumpCheckpoint node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 415, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpCheckpoint(TdsTPumpCheckpoint node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 415, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpCheckpoint(TdsTPumpCheckpoint node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 415, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpCheckpoint(TdsTPumpCheckpoint node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TPumpDataEncryption carries key 416, the highest literal key among these hooks.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpDataEncryption, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpDataEncryption(TdsTPumpDataEncryption node, TContext ctx){
			VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 416, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpDataEncryption(TdsTPumpDataEncryption node, TContext ctx){
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 416, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpDataEncryption(TdsTPumpDataEncryption node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 416, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpDataEncryption(TdsTPumpDataEncryption node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 416, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpDataEncryption(TdsTPumpDataEncryption node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// TPumpDmlLabel has only its Visit hook here. It is keyed by TdsConstants._TPumpDmlLabel
		/// and forwards to VisitStatWithPoint, the same category as TPumpName and TPumpBeginLoad.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TPumpDmlLabel, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTPumpDmlLabel(TdsTPumpDmlLabel node, TContext ctx){
			VisitStatWithPoint(node, ctx);
		}
	}
}
