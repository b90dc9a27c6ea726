#nullable disable
#pragma warning disable CS8669
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System;

namespace Miberia.Vt.Sql.Ast;

	#region Overriden node delegates

	/// <summary>
	/// Base visitor delegate class.
	/// </summary>
	public abstract partial class VtDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		#region Process Event Events delegates

		/// <summary>
		/// Visit Event Events node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 107, VisitorRequest.Visit)]
		protected virtual void VisitEventEvents(VtEventEvents node, TContext ctx)
		{
			// Event Events nodes fall through to the keyword hook. An override of VisitKeyword
			// therefore also runs for them, unless this method is overridden as well.
			this.VisitKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 107, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEventEvents(VtEventEvents node, TContext ctx)
		{
			// This defers to the keyword-level before-children hook, so a subclass that overrides
			// BeforeChildrenKeyword also governs this kind.
			this.BeforeChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Event Events node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 107, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEventEvents(VtEventEvents node, TContext ctx)
		{
			// This defers to AfterChildrenKeyword. Overriding that one method covers every keyword
			// kind that keeps this default.
			this.AfterChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 107, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEventEvents(VtEventEvents node, TContext ctx)
		{
			// This defers to EnterNodeKeyword, which in turn reaches EnterNodeAtom.
			this.EnterNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 107, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEventEvents(VtEventEvents node, TContext ctx)
		{
			// This defers to ExitNodeKeyword, which in turn reaches ExitNodeAtom.
			this.ExitNodeKeyword(node, ctx);
		}
		#endregion

		#region Process Flexible Keyword delegates

		/// <summary>
		/// Visit Flexible Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 108, VisitorRequest.Visit)]
		protected virtual void VisitFlexibleKeyword(VtFlexibleKeyword node, TContext ctx)
		{
			// Flexible keywords reach VisitKeyword and then VisitAtom. An override at either level
			// applies here unless this hook is overridden.
			this.VisitKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 108, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFlexibleKeyword(VtFlexibleKeyword node, TContext ctx)
		{
			// This forwards to BeforeChildrenKeyword.
			this.BeforeChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Flexible Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 108, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFlexibleKeyword(VtFlexibleKeyword node, TContext ctx)
		{
			// This forwards to AfterChildrenKeyword.
			this.AfterChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 108, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFlexibleKeyword(VtFlexibleKeyword node, TContext ctx)
		{
			// This forwards to EnterNodeKeyword.
			this.EnterNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 108, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFlexibleKeyword(VtFlexibleKeyword node, TContext ctx)
		{
			// This forwards to ExitNodeKeyword.
			this.ExitNodeKeyword(node, ctx);
		}
		#endregion

		#region Process Include Exclude Materialize Keyword delegates

		/// <summary>
		/// Visit Include Exclude Materialize Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 109, VisitorRequest.Visit)]
		protected virtual void VisitIncludeExcludeMaterializeKeyword(VtIncludeExcludeMaterializeKeyword node, TContext ctx)
		{
			// This node kind is handled as a plain keyword unless this hook is overridden.
			this.VisitKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 109, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIncludeExcludeMaterializeKeyword(VtIncludeExcludeMaterializeKeyword node, TContext ctx)
		{
			// This forwards to BeforeChildrenKeyword.
			this.BeforeChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Include Exclude Materialize Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 109, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIncludeExcludeMaterializeKeyword(VtIncludeExcludeMaterializeKeyword node, TContext ctx)
		{
			// This forwards to AfterChildrenKeyword.
			this.AfterChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 109, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIncludeExcludeMaterializeKeyword(VtIncludeExcludeMaterializeKeyword node, TContext ctx)
		{
			// This forwards to EnterNodeKeyword.
			this.EnterNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 109, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIncludeExcludeMaterializeKeyword(VtIncludeExcludeMaterializeKeyword node, TContext ctx)
		{
			// This forwards to ExitNodeKeyword.
			this.ExitNodeKeyword(node, ctx);
		}
		#endregion

		#region Process Inherited View Privileges Keyword delegates

		/// <summary>
		/// Visit Inherited View Privileges Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 110, VisitorRequest.Visit)]
		protected virtual void VisitInheritedViewPrivilegesKeyword(VtInheritedViewPrivilegesKeyword node, TContext ctx)
		{
			// This node kind is handled as a plain keyword unless this hook is overridden.
			this.VisitKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 110, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInheritedViewPrivilegesKeyword(VtInheritedViewPrivilegesKeyword node, TContext ctx)
		{
			// This forwards to BeforeChildrenKeyword.
			this.BeforeChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Inherited View Privileges Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 110, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInheritedViewPrivilegesKeyword(VtInheritedViewPrivilegesKeyword node, TContext ctx)
		{
			// This forwards to AfterChildrenKeyword.
			this.AfterChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 110, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInheritedViewPrivilegesKeyword(VtInheritedViewPrivilegesKeyword node, TContext ctx)
		{
			// This forwards to EnterNodeKeyword.
			this.EnterNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 110, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInheritedViewPrivilegesKeyword(VtInheritedViewPrivilegesKeyword node, TContext ctx)
		{
			// This forwards to ExitNodeKeyword.
			this.ExitNodeKeyword(node, ctx);
		}
		#endregion

		#region Process Keyword delegates

		/// <summary>
		/// Visit Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 111, VisitorRequest.Visit)]
		protected virtual void VisitKeyword(VtKeyword node, TContext ctx)
		{
			// Every keyword kind that keeps its default ends here and continues into the AnsiSql
			// atom hook. Overriding this method changes behaviour for all of them at once.
			this.VisitAtom(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 111, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeyword(VtKeyword node, TContext ctx)
		{
			// This is the shared before-children point for keyword kinds. From here control passes
			// on to BeforeChildrenAtom.
			this.BeforeChildrenAtom(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 111, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeyword(VtKeyword node, TContext ctx)
		{
			// This is the shared after-children point for keyword kinds. From here control passes
			// on to AfterChildrenAtom.
			this.AfterChildrenAtom(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 111, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeyword(VtKeyword node, TContext ctx)
		{
			// This is the shared enter point for keyword kinds. From here control passes on to
			// EnterNodeAtom.
			this.EnterNodeAtom(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 111, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeyword(VtKeyword node, TContext ctx)
		{
			// This is the shared exit point for keyword kinds. From here control passes on to
			// ExitNodeAtom.
			this.ExitNodeAtom(node, ctx);
		}
		#endregion

		#region Process Language Name Keyword delegates

		/// <summary>
		/// Visit Language Name Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 112, VisitorRequest.Visit)]
		protected virtual void VisitLanguageNameKeyword(VtLanguageNameKeyword node, TContext ctx)
		{
			// This node kind is handled as a plain keyword unless this hook is overridden.
			this.VisitKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 112, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLanguageNameKeyword(VtLanguageNameKeyword node, TContext ctx)
		{
			// This forwards to BeforeChildrenKeyword.
			this.BeforeChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Language Name Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 112, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLanguageNameKeyword(VtLanguageNameKeyword node, TContext ctx)
		{
			// This forwards to AfterChildrenKeyword.
			this.AfterChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 112, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLanguageNameKeyword(VtLanguageNameKeyword node, TContext ctx)
		{
			// This forwards to EnterNodeKeyword.
			this.EnterNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 112, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLanguageNameKeyword(VtLanguageNameKeyword node, TContext ctx)
		{
			// This forwards to ExitNodeKeyword.
			this.ExitNodeKeyword(node, ctx);
		}
		#endregion

		#region Process Like Operator delegates

		/// <summary>
		/// Visit Like Operator node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 113, VisitorRequest.Visit)]
		protected virtual void VisitLikeOperator(VtLikeOperator node, TContext ctx)
		{
			// Like operators go through VisitOperator before reaching VisitAtom. An override of
			// VisitOperator therefore covers them too.
			this.VisitOperator(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 113, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLikeOperator(VtLikeOperator node, TContext ctx)
		{
			// This forwards to BeforeChildrenOperator.
			this.BeforeChildrenOperator(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Like Operator node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 113, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLikeOperator(VtLikeOperator node, TContext ctx)
		{
			// This forwards to AfterChildrenOperator.
			this.AfterChildrenOperator(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 113, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLikeOperator(VtLikeOperator node, TContext ctx)
		{
			// This forwards to EnterNodeOperator.
			this.EnterNodeOperator(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 113, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLikeOperator(VtLikeOperator node, TContext ctx)
		{
			// This forwards to ExitNodeOperator.
			this.ExitNodeOperator(node, ctx);
		}
		#endregion

		#region Process Local Global Keyword delegates

		/// <summary>
		/// Visit Local Global Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 114, VisitorRequest.Visit)]
		protected virtual void VisitLocalGlobalKeyword(VtLocalGlobalKeyword node, TContext ctx)
		{
			// This node kind is handled as a plain keyword unless this hook is overridden.
			this.VisitKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 114, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLocalGlobalKeyword(VtLocalGlobalKeyword node, TContext ctx)
		{
			// This forwards to BeforeChildrenKeyword.
			this.BeforeChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Local Global Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 114, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLocalGlobalKeyword(VtLocalGlobalKeyword node, TContext ctx)
		{
			// This forwards to AfterChildrenKeyword.
			this.AfterChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 114, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLocalGlobalKeyword(VtLocalGlobalKeyword node, TContext ctx)
		{
			// This forwards to EnterNodeKeyword.
			this.EnterNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 114, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLocalGlobalKeyword(VtLocalGlobalKeyword node, TContext ctx)
		{
			// This forwards to ExitNodeKeyword.
			this.ExitNodeKeyword(node, ctx);
		}
		#endregion

		#region Process Operator delegates

		/// <summary>
		/// Visit Operator node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 115, VisitorRequest.Visit)]
		protected virtual void VisitOperator(VtOperator node, TContext ctx)
		{
			// Both the Like and Regex operator kinds reach this point by default, and then go on
			// to VisitAtom.
			this.VisitAtom(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 115, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOperator(VtOperator node, TContext ctx)
		{
			// This is the shared before-children point for operator kinds.
			this.BeforeChildrenAtom(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Operator node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 115, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOperator(VtOperator node, TContext ctx)
		{
			// This is the shared after-children point for operator kinds.
			this.AfterChildrenAtom(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 115, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOperator(VtOperator node, TContext ctx)
		{
			// This is the shared enter point for operator kinds.
			this.EnterNodeAtom(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 115, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOperator(VtOperator node, TContext ctx)
		{
			// This is the shared exit point for operator kinds.
			this.ExitNodeAtom(node, ctx);
		}
		#endregion

		#region Process Punctuator delegates

		/// <summary>
		/// Visit Punctuator node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 116, VisitorRequest.Visit)]
		protected virtual void VisitPunctuator(VtPunctuator node, TContext ctx)
		{
			// Punctuators skip both the keyword level and the operator level and go straight to
			// the atom hook.
			this.VisitAtom(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 116, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPunctuator(VtPunctuator node, TContext ctx)
		{
			// This forwards directly to BeforeChildrenAtom.
			this.BeforeChildrenAtom(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Punctuator node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 116, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPunctuator(VtPunctuator node, TContext ctx)
		{
			// This forwards directly to AfterChildrenAtom.
			this.AfterChildrenAtom(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 116, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePunctuator(VtPunctuator node, TContext ctx)
		{
			// This forwards directly to EnterNodeAtom.
			this.EnterNodeAtom(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 116, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePunctuator(VtPunctuator node, TContext ctx)
		{
			// This forwards directly to ExitNodeAtom.
			this.ExitNodeAtom(node, ctx);
		}
		#endregion

		#region Process Regex Operator delegates

		/// <summary>
		/// Visit Regex Operator node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 117, VisitorRequest.Visit)]
		protected virtual void VisitRegexOperator(VtRegexOperator node, TContext ctx)
		{
			// Regex operators share the operator-level hooks with Like operators.
			this.VisitOperator(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 117, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRegexOperator(VtRegexOperator node, TContext ctx)
		{
			// This forwards to BeforeChildrenOperator.
			this.BeforeChildrenOperator(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Regex Operator node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 117, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRegexOperator(VtRegexOperator node, TContext ctx)
		{
			// This forwards to AfterChildrenOperator.
			this.AfterChildrenOperator(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 117, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRegexOperator(VtRegexOperator node, TContext ctx)
		{
			// This forwards to EnterNodeOperator.
			this.EnterNodeOperator(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 117, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRegexOperator(VtRegexOperator node, TContext ctx)
		{
			// This forwards to ExitNodeOperator.
			this.ExitNodeOperator(node, ctx);
		}
		#endregion

		#region Process Set Drop Keyword delegates

		/// <summary>
		/// Visit Set Drop Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 118, VisitorRequest.Visit)]
		protected virtual void VisitSetDropKeyword(VtSetDropKeyword node, TContext ctx)
		{
			// This node kind is handled as a plain keyword unless this hook is overridden.
			this.VisitKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 118, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetDropKeyword(VtSetDropKeyword node, TContext ctx)
		{
			// This forwards to BeforeChildrenKeyword.
			this.BeforeChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Set Drop Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 118, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetDropKeyword(VtSetDropKeyword node, TContext ctx)
		{
			// This forwards to AfterChildrenKeyword.
			this.AfterChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 118, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetDropKeyword(VtSetDropKeyword node, TContext ctx)
		{
			// This forwards to EnterNodeKeyword.
			this.EnterNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 118, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetDropKeyword(VtSetDropKeyword node, TContext ctx)
		{
			// This forwards to ExitNodeKeyword.
			this.ExitNodeKeyword(node, ctx);
		}
		#endregion

		#region Process Type Alias Keyword delegates

		/// <summary>
		/// Visit Type Alias Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 119, VisitorRequest.Visit)]
		protected virtual void VisitTypeAliasKeyword(VtTypeAliasKeyword node, TContext ctx)
		{
			// Unlike the other keyword kinds here, a type alias keyword does not go through
			// VisitKeyword. It forwards to the AnsiSql type-alias hook instead, so an override of
			// VisitKeyword never sees these nodes.
			this.VisitTypeAliasKeywordBase(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 119, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTypeAliasKeyword(VtTypeAliasKeyword node, TContext ctx)
		{
			// This goes to the type-alias base hook, not BeforeChildrenKeyword. Keyword-wide
			// overrides therefore do not apply to type alias keywords.
			this.BeforeChildrenTypeAliasKeywordBase(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Type Alias Keyword node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 119, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTypeAliasKeyword(VtTypeAliasKeyword node, TContext ctx)
		{
			// This forwards to the AnsiSql type-alias base hook rather than the Vt keyword chain.
			this.AfterChildrenTypeAliasKeywordBase(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 119, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTypeAliasKeyword(VtTypeAliasKeyword node, TContext ctx)
		{
			// Enter handling for type alias keywords skips EnterNodeKeyword and goes straight to
			// the AnsiSql type-alias hook.
			this.EnterNodeTypeAliasKeywordBase(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 119, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTypeAliasKeyword(VtTypeAliasKeyword node, TContext ctx)
		{
			// Exit handling for type alias keywords skips ExitNodeKeyword and goes to the AnsiSql
			// type-alias hook.
			this.ExitNodeTypeAliasKeywordBase(node, ctx);
		}
		#endregion

		#region Process Using Parameters delegates

		/// <summary>
		/// Visit Using Parameters node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 13, VisitorRequest.Visit)]
		protected virtual void VisitUsingParameters(VtUsingParameters node, TContext ctx)
		{
			// Using Parameters nodes are compounds, not atoms, so they default to the AnsiSql
			// compound hook.
			this.VisitCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 13, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingParameters(VtUsingParameters node, TContext ctx)
		{
			// This forwards to BeforeChildrenCompound.
			this.BeforeChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Using Parameters node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 13, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingParameters(VtUsingParameters node, TContext ctx)
		{
			// This forwards to AfterChildrenCompound.
			this.AfterChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 13, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingParameters(VtUsingParameters node, TContext ctx)
		{
			// This forwards to EnterNodeCompound.
			this.EnterNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 13, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingParameters(VtUsingParameters node, TContext ctx)
		{
			// This forwards to ExitNodeCompound.
			this.ExitNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
		}
		#endregion

		#region Process Create Procedure Start delegates

		/// <summary>
		/// Visit Create Procedure Start node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 14, VisitorRequest.Visit)]
		protected virtual void VisitCreateProcedureStart(VtCreateProcedureStart node, TContext ctx)
		{
			// The cast is what makes this forward to the base-kind overload. Both overloads share
			// the name VisitCreateProcedureStart, so without the cast to SqlCreateProcedureStart,
			// overload resolution would pick this same method again. That would recurse until the
			// stack overflows.
			this.VisitCreateProcedureStart((global::Miberia.AnsiSql.AST.SqlCreateProcedureStart)node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 14, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateProcedureStart(VtCreateProcedureStart node, TContext ctx)
		{
			// As with the visit hook, the cast to SqlCreateProcedureStart selects the inherited
			// overload of the same name. Removing it would make this method call itself endlessly.
			this.BeforeChildrenCreateProcedureStart((global::Miberia.AnsiSql.AST.SqlCreateProcedureStart)node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Create Procedure Start node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 14, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateProcedureStart(VtCreateProcedureStart node, TContext ctx)
		{
			// The cast to SqlCreateProcedureStart must stay. It is the only thing separating this
			// call from a self-call, because both overloads are named
			// AfterChildrenCreateProcedureStart.
			this.AfterChildrenCreateProcedureStart((global::Miberia.AnsiSql.AST.SqlCreateProcedureStart)node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 14, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateProcedureStart(VtCreateProcedureStart node, TContext ctx)
		{
			// The cast selects the SqlCreateProcedureStart overload of
			// EnterNodeCreateProcedureStart. Without it, this override would recurse into itself.
			this.EnterNodeCreateProcedureStart((global::Miberia.AnsiSql.AST.SqlCreateProcedureStart)node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 14, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateProcedureStart(VtCreateProcedureStart node, TContext ctx)
		{
			// The cast selects the SqlCreateProcedureStart overload of
			// ExitNodeCreateProcedureStart. Dropping it would turn this into unbounded recursion.
			this.ExitNodeCreateProcedureStart((global::Miberia.AnsiSql.AST.SqlCreateProcedureStart)node, ctx);
		}
		#endregion

		#region Process External Routine Body delegates

		/// <summary>
		/// Visit External Routine Body node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 15, VisitorRequest.Visit)]
		protected virtual void VisitExternalRoutineBody(VtExternalRoutineBody node, TContext ctx)
		{
			// External routine bodies are handled as routine body options by default.
			this.VisitRoutineBodyOptions(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 15, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExternalRoutineBody(VtExternalRoutineBody node, TContext ctx)
		{
			// This forwards to BeforeChildrenRoutineBodyOptions.
			this.BeforeChildrenRoutineBodyOptions(node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a External Routine Body node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 15, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExternalRoutineBody(VtExternalRoutineBody node, TContext ctx)
		{
			// This forwards to AfterChildrenRoutineBodyOptions.
			this.AfterChildrenRoutineBodyOptions(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 15, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExternalRoutineBody(VtExternalRoutineBody node, TContext ctx)
		{
			// This forwards to EnterNodeRoutineBodyOptions.
			this.EnterNodeRoutineBodyOptions(node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing after iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 15, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExternalRoutineBody(VtExternalRoutineBody node, TContext ctx)
		{
			// This forwards to ExitNodeRoutineBodyOptions.
			this.ExitNodeRoutineBodyOptions(node, ctx);
		}
		#endregion

		#region Process Auto Increment Sequence delegates

		/// <summary>
		/// Visit Auto Increment Sequence node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 16, VisitorRequest.Visit)]
		protected virtual void VisitAutoIncrementSequence(VtAutoIncrementSequence node, TContext ctx)
		{
			// Auto increment sequences are handled as compounds by default.
			this.VisitCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine to determine if processing of node children is required.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 16, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAutoIncrementSequence(VtAutoIncrementSequence node, TContext ctx)
		{
			// This forwards to BeforeChildrenCompound.
			this.BeforeChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
		}

		/// <summary>
		/// Perform additional processing on a Auto Increment Sequence node.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 16, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAutoIncrementSequence(VtAutoIncrementSequence node, TContext ctx)
		{
			// This forwards to AfterChildrenCompound.
			this.AfterChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
		}

		/// <summary>
		/// Request assistance from state machine and perform additional processing before iterating node children.
		/// </summary>
		/// <param name="node">The ast node to process.</param>
		/// <param name="ctx">The visiting context.</param>
		[DelegateRequestAttribute(1, 16, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAutoIncrementSequence(VtAutoIncrementSequence node, TContext ctx)
		{
			// This forwards to EnterNodeCompound.
			this.EnterNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
		}
		#endregion

	#endregion
}
