/*
 * Routes visitor callbacks for a set of Oracle SQL syntax-tree node types to the broader handlers
 * those nodes share. Each method carries a DelegateRequest tag made of the constant 1, a
 * per-node-type number from 226 to 245, and one VisitorRequest phase: Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode. Its body passes the node and context unchanged to the same
 * phase of a more general handler. Most types go to Compound, three go to LoaderTransformOption,
 * one goes to FieldDefinitionsItem, and the field range condition goes to Expr. No fields are kept
 * here, so any state travels only in the TContext value handed through every call.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> {

		/// <summary>
		/// Both hooks for OraFieldRangeCondition share the number 226, and every other node type
		/// below gets a different number. The node type is therefore identified by the second tag
		/// argument, and the phase by the VisitorRequest value.
		/// </summary>
		[DelegateRequest(1, 226, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFieldRangeCondition(Miberia.Ora.Sql.Ast.OraFieldRangeCondition node, TContext ctx) {
			// Forwards to the expression-level handler, so a subclass override of EnterNodeExpr
			// also changes range conditions unless this method is overridden too. The call
			// compiles only because OraFieldRangeCondition converts to that handler's parameter
			// type.
			EnterNodeExpr(node, ctx);
		}

		[DelegateRequest(1, 226, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFieldRangeCondition(Miberia.Ora.Sql.Ast.OraFieldRangeCondition node, TContext ctx) {
			// Pairs with the enter hook above: both go to the Expr family, so enter and exit
			// handling for range conditions stay on the same general handler.
			ExitNodeExpr(node, ctx);
		}

		/// <summary>
		/// Number 227 groups the five phase hooks for OraFromDirectoryClause. This set of five,
		/// each forwarding to the Compound handler of the same phase, repeats for most node types
		/// in this file.
		/// </summary>
		[DelegateRequest(1, 227, VisitorRequest.Visit)]
		protected virtual void VisitFromDirectoryClause(Miberia.Ora.Sql.Ast.OraFromDirectoryClause node, TContext ctx) {
			// The directory clause gets exactly the Compound visit behaviour. Override this method
			// rather than VisitCompound to change it for this node alone, since changing
			// VisitCompound affects every type routed there.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 227, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFromDirectoryClause(Miberia.Ora.Sql.Ast.OraFromDirectoryClause node, TContext ctx) {
			// Forwards to the Compound handler of the same phase. If a subclass overrides only one
			// of the BeforeChildren and AfterChildren pair, the other still runs the Compound
			// default, so the two can fall out of step.
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 227, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFromDirectoryClause(Miberia.Ora.Sql.Ast.OraFromDirectoryClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 227, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFromDirectoryClause(Miberia.Ora.Sql.Ast.OraFromDirectoryClause node, TContext ctx) {
			// EnterNode and ExitNode are routed the same way as the children hooks, so all five
			// phases for this type end in the Compound family.
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 227, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFromDirectoryClause(Miberia.Ora.Sql.Ast.OraFromDirectoryClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 228 tags the OraInitSpec hooks. Each one passes the node and context straight
		/// through, so the result of any phase is whatever the matching Compound handler does.
		/// </summary>
		[DelegateRequest(1, 228, VisitorRequest.Visit)]
		protected virtual void VisitInitSpec(Miberia.Ora.Sql.Ast.OraInitSpec node, TContext ctx) {
			// An override here that still wants the shared handling has to call base or
			// VisitCompound itself, because nothing else in this method runs.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 228, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInitSpec(Miberia.Ora.Sql.Ast.OraInitSpec node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 228, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInitSpec(Miberia.Ora.Sql.Ast.OraInitSpec node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 228, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInitSpec(Miberia.Ora.Sql.Ast.OraInitSpec node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 228, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInitSpec(Miberia.Ora.Sql.Ast.OraInitSpec node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 229 covers OraLLSClause, which like the groups above is handled purely as a
		/// compound node.
		/// </summary>
		[DelegateRequest(1, 229, VisitorRequest.Visit)]
		protected virtual void VisitLLSClause(Miberia.Ora.Sql.Ast.OraLLSClause node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 229, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLLSClause(Miberia.Ora.Sql.Ast.OraLLSClause node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 229, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLLSClause(Miberia.Ora.Sql.Ast.OraLLSClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 229, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLLSClause(Miberia.Ora.Sql.Ast.OraLLSClause node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 229, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLLSClause(Miberia.Ora.Sql.Ast.OraLLSClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 230 tags OraLoaderTransform. That type forwards to Compound, not to the
		/// LoaderTransformOption handlers used by the next group, so the two families reach
		/// different shared code.
		/// </summary>
		[DelegateRequest(1, 230, VisitorRequest.Visit)]
		protected virtual void VisitLoaderTransform(Miberia.Ora.Sql.Ast.OraLoaderTransform node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 230, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLoaderTransform(Miberia.Ora.Sql.Ast.OraLoaderTransform node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 230, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLoaderTransform(Miberia.Ora.Sql.Ast.OraLoaderTransform node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 230, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLoaderTransform(Miberia.Ora.Sql.Ast.OraLoaderTransform node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 230, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLoaderTransform(Miberia.Ora.Sql.Ast.OraLoaderTransform node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 231 is the first group here routed to the LoaderTransformOption family instead of
		/// Compound. The same routing is used by OraLobfileDefinition (232) and
		/// OraStartofDefinition (235), so overriding one LoaderTransformOption phase changes all
		/// three types at once.
		/// </summary>
		[DelegateRequest(1, 231, VisitorRequest.Visit)]
		protected virtual void VisitLoaderTransformNull(Miberia.Ora.Sql.Ast.OraLoaderTransformNull node, TContext ctx) {
			// The node must convert to the parameter type of VisitLoaderTransformOption for this
			// call to compile, so this forwarding depends on that type relationship.
			VisitLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 231, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLoaderTransformNull(Miberia.Ora.Sql.Ast.OraLoaderTransformNull node, TContext ctx) {
			// BeforeChildren and AfterChildren both go to the option family, keeping the pair
			// consistent with the Visit hook above.
			BeforeChildrenLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 231, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLoaderTransformNull(Miberia.Ora.Sql.Ast.OraLoaderTransformNull node, TContext ctx) {
			AfterChildrenLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 231, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLoaderTransformNull(Miberia.Ora.Sql.Ast.OraLoaderTransformNull node, TContext ctx) {
			EnterNodeLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 231, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLoaderTransformNull(Miberia.Ora.Sql.Ast.OraLoaderTransformNull node, TContext ctx) {
			ExitNodeLoaderTransformOption(node, ctx);
		}

		/// <summary>
		/// Number 232 for OraLobfileDefinition follows the same LoaderTransformOption routing as
		/// 231, so default handling for both node types is identical.
		/// </summary>
		[DelegateRequest(1, 232, VisitorRequest.Visit)]
		protected virtual void VisitLobfileDefinition(Miberia.Ora.Sql.Ast.OraLobfileDefinition node, TContext ctx) {
			VisitLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 232, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLobfileDefinition(Miberia.Ora.Sql.Ast.OraLobfileDefinition node, TContext ctx) {
			BeforeChildrenLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 232, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLobfileDefinition(Miberia.Ora.Sql.Ast.OraLobfileDefinition node, TContext ctx) {
			AfterChildrenLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 232, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLobfileDefinition(Miberia.Ora.Sql.Ast.OraLobfileDefinition node, TContext ctx) {
			// The enter and exit hooks also use the option family, so all five phases of this type
			// share one set of defaults.
			EnterNodeLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 232, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLobfileDefinition(Miberia.Ora.Sql.Ast.OraLobfileDefinition node, TContext ctx) {
			ExitNodeLoaderTransformOption(node, ctx);
		}

		/// <summary>
		/// Number 233 tags OraPosSpecIncrement, which goes back to the Compound family for every
		/// phase.
		/// </summary>
		[DelegateRequest(1, 233, VisitorRequest.Visit)]
		protected virtual void VisitPosSpecIncrement(Miberia.Ora.Sql.Ast.OraPosSpecIncrement node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 233, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPosSpecIncrement(Miberia.Ora.Sql.Ast.OraPosSpecIncrement node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 233, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPosSpecIncrement(Miberia.Ora.Sql.Ast.OraPosSpecIncrement node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 233, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePosSpecIncrement(Miberia.Ora.Sql.Ast.OraPosSpecIncrement node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 233, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePosSpecIncrement(Miberia.Ora.Sql.Ast.OraPosSpecIncrement node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 234 is the only group in this file routed to the FieldDefinitionsItem family.
		/// OraRejectLimitValueAsFieldListIem is therefore handled like an item of a field
		/// definition list, not like a plain compound node.
		/// </summary>
		[DelegateRequest(1, 234, VisitorRequest.Visit)]
		protected virtual void VisitRejectLimitValueAsFieldListIem(Miberia.Ora.Sql.Ast.OraRejectLimitValueAsFieldListIem node, TContext ctx) {
			// Overriding VisitFieldDefinitionsItem changes this node type too, unless this method
			// is overridden separately.
			VisitFieldDefinitionsItem(node, ctx);
		}

		[DelegateRequest(1, 234, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRejectLimitValueAsFieldListIem(Miberia.Ora.Sql.Ast.OraRejectLimitValueAsFieldListIem node, TContext ctx) {
			BeforeChildrenFieldDefinitionsItem(node, ctx);
		}

		[DelegateRequest(1, 234, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRejectLimitValueAsFieldListIem(Miberia.Ora.Sql.Ast.OraRejectLimitValueAsFieldListIem node, TContext ctx) {
			AfterChildrenFieldDefinitionsItem(node, ctx);
		}

		/// <summary>
		/// Enter and exit also stay in the FieldDefinitionsItem family, matching the Visit and
		/// children hooks for number 234.
		/// </summary>
		[DelegateRequest(1, 234, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRejectLimitValueAsFieldListIem(Miberia.Ora.Sql.Ast.OraRejectLimitValueAsFieldListIem node, TContext ctx) {
			EnterNodeFieldDefinitionsItem(node, ctx);
		}

		[DelegateRequest(1, 234, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRejectLimitValueAsFieldListIem(Miberia.Ora.Sql.Ast.OraRejectLimitValueAsFieldListIem node, TContext ctx) {
			ExitNodeFieldDefinitionsItem(node, ctx);
		}

		/// <summary>
		/// Number 235 for OraStartofDefinition is the third type sharing the LoaderTransformOption
		/// handlers with 231 and 232.
		/// </summary>
		[DelegateRequest(1, 235, VisitorRequest.Visit)]
		protected virtual void VisitStartofDefinition(Miberia.Ora.Sql.Ast.OraStartofDefinition node, TContext ctx) {
			VisitLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 235, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStartofDefinition(Miberia.Ora.Sql.Ast.OraStartofDefinition node, TContext ctx) {
			BeforeChildrenLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 235, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStartofDefinition(Miberia.Ora.Sql.Ast.OraStartofDefinition node, TContext ctx) {
			AfterChildrenLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 235, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStartofDefinition(Miberia.Ora.Sql.Ast.OraStartofDefinition node, TContext ctx) {
			EnterNodeLoaderTransformOption(node, ctx);
		}

		[DelegateRequest(1, 235, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStartofDefinition(Miberia.Ora.Sql.Ast.OraStartofDefinition node, TContext ctx) {
			ExitNodeLoaderTransformOption(node, ctx);
		}

		/// <summary>
		/// Numbers 236 through 245 tag the remaining node types, and each of their phase hooks
		/// forwards to the Compound family. Within this range, only an override changes the
		/// behaviour of a single type.
		/// </summary>
		[DelegateRequest(1, 236, VisitorRequest.Visit)]
		protected virtual void VisitCompatibleLatestOption(Miberia.Ora.Sql.Ast.OraCompatibleLatestOption node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 236, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompatibleLatestOption(Miberia.Ora.Sql.Ast.OraCompatibleLatestOption node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 236, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompatibleLatestOption(Miberia.Ora.Sql.Ast.OraCompatibleLatestOption node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 236, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompatibleLatestOption(Miberia.Ora.Sql.Ast.OraCompatibleLatestOption node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 236, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompatibleLatestOption(Miberia.Ora.Sql.Ast.OraCompatibleLatestOption node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 237 covers OraCompressionClause, handled entirely as a compound node.
		/// </summary>
		[DelegateRequest(1, 237, VisitorRequest.Visit)]
		protected virtual void VisitCompressionClause(Miberia.Ora.Sql.Ast.OraCompressionClause node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 237, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompressionClause(Miberia.Ora.Sql.Ast.OraCompressionClause node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 237, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompressionClause(Miberia.Ora.Sql.Ast.OraCompressionClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 237, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompressionClause(Miberia.Ora.Sql.Ast.OraCompressionClause node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 237, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompressionClause(Miberia.Ora.Sql.Ast.OraCompressionClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 238 tags OraDatapumpAccessParameter, and number 239 below tags OraDatapumpClause.
		/// Both reach the same Compound defaults, so only an override tells them apart.
		/// </summary>
		[DelegateRequest(1, 238, VisitorRequest.Visit)]
		protected virtual void VisitDatapumpAccessParameter(Miberia.Ora.Sql.Ast.OraDatapumpAccessParameter node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 238, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDatapumpAccessParameter(Miberia.Ora.Sql.Ast.OraDatapumpAccessParameter node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 238, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDatapumpAccessParameter(Miberia.Ora.Sql.Ast.OraDatapumpAccessParameter node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 238, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDatapumpAccessParameter(Miberia.Ora.Sql.Ast.OraDatapumpAccessParameter node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 238, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDatapumpAccessParameter(Miberia.Ora.Sql.Ast.OraDatapumpAccessParameter node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 239, VisitorRequest.Visit)]
		protected virtual void VisitDatapumpClause(Miberia.Ora.Sql.Ast.OraDatapumpClause node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 239, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDatapumpClause(Miberia.Ora.Sql.Ast.OraDatapumpClause node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 239, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDatapumpClause(Miberia.Ora.Sql.Ast.OraDatapumpClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 239, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDatapumpClause(Miberia.Ora.Sql.Ast.OraDatapumpClause node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 239, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDatapumpClause(Miberia.Ora.Sql.Ast.OraDatapumpClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 240 covers OraDebugClause with the usual five Compound-forwarding hooks.
		/// </summary>
		[DelegateRequest(1, 240, VisitorRequest.Visit)]
		protected virtual void VisitDebugClause(Miberia.Ora.Sql.Ast.OraDebugClause node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 240, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDebugClause(Miberia.Ora.Sql.Ast.OraDebugClause node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 240, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDebugClause(Miberia.Ora.Sql.Ast.OraDebugClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 240, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDebugClause(Miberia.Ora.Sql.Ast.OraDebugClause node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 240, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDebugClause(Miberia.Ora.Sql.Ast.OraDebugClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 241 tags OraDelimitedBy, number 242 tags OraDetectedNewline and number 243 tags
		/// OraEnclosedBy, and each of these forwards every phase to Compound.
		/// </summary>
		[DelegateRequest(1, 241, VisitorRequest.Visit)]
		protected virtual void VisitDelimitedBy(Miberia.Ora.Sql.Ast.OraDelimitedBy node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 241, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDelimitedBy(Miberia.Ora.Sql.Ast.OraDelimitedBy node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 241, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDelimitedBy(Miberia.Ora.Sql.Ast.OraDelimitedBy node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 241, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDelimitedBy(Miberia.Ora.Sql.Ast.OraDelimitedBy node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 241, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDelimitedBy(Miberia.Ora.Sql.Ast.OraDelimitedBy node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 242, VisitorRequest.Visit)]
		protected virtual void VisitDetectedNewline(Miberia.Ora.Sql.Ast.OraDetectedNewline node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 242, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDetectedNewline(Miberia.Ora.Sql.Ast.OraDetectedNewline node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 242, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDetectedNewline(Miberia.Ora.Sql.Ast.OraDetectedNewline node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 242, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDetectedNewline(Miberia.Ora.Sql.Ast.OraDetectedNewline node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 242, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDetectedNewline(Miberia.Ora.Sql.Ast.OraDetectedNewline node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 243, VisitorRequest.Visit)]
		protected virtual void VisitEnclosedBy(Miberia.Ora.Sql.Ast.OraEnclosedBy node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 243, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEnclosedBy(Miberia.Ora.Sql.Ast.OraEnclosedBy node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 243, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEnclosedBy(Miberia.Ora.Sql.Ast.OraEnclosedBy node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 243, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEnclosedBy(Miberia.Ora.Sql.Ast.OraEnclosedBy node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 243, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEnclosedBy(Miberia.Ora.Sql.Ast.OraEnclosedBy node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 244 covers OraEncryptionClause and keeps the same Compound routing.
		/// </summary>
		[DelegateRequest(1, 244, VisitorRequest.Visit)]
		protected virtual void VisitEncryptionClause(Miberia.Ora.Sql.Ast.OraEncryptionClause node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 244, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEncryptionClause(Miberia.Ora.Sql.Ast.OraEncryptionClause node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 244, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEncryptionClause(Miberia.Ora.Sql.Ast.OraEncryptionClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 244, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEncryptionClause(Miberia.Ora.Sql.Ast.OraEncryptionClause node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 244, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEncryptionClause(Miberia.Ora.Sql.Ast.OraEncryptionClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 245 tags the OraExternalDataProps hooks, and the ones here forward to the
		/// Compound handlers like the other compound-based groups.
		/// </summary>
		[DelegateRequest(1, 245, VisitorRequest.Visit)]
		protected virtual void VisitExternalDataProps(Miberia.Ora.Sql.Ast.OraExternalDataProps node, TContext ctx) {
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 245, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExternalDataProps(Miberia.Ora.Sql.Ast.OraExternalDataProps node, TContext ctx) {
			// As in every group, the BeforeChildren hook passes the same node and context on
			// without changing them, so any state gathered here must be stored through ctx.
			BeforeChildrenCompound(node, ctx);
		}
	}
}
