/*
 * Routes each traversal hook for twelve script-level node kinds to a method on the owning provider
 * named after that hook and node kind. Each nested delegate is typed to one node class and keeps a
 * reference to the provider passed to its constructor. It forwards Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode, passing the node and the caller's context straight
 * through. The delegates keep no state beyond that reference. When and in what order the hooks
 * fire is decided by AstDelegate, and any shared state lives in the provider or in TContext.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Script.Ast
{
	public abstract partial class OrasDelegateProvider<TContext> : OraDelegateProvider<TContext>
	{
		/// <summary>
		/// Adapter for OrasTitleOption nodes, and the template for every delegate below. When a
		/// node kind is added, the type argument and all five owner method names must change
		/// together, each taking the same node-kind suffix.
		/// </summary>
		private class TitleOptionDelegate : AstDelegate<OrasTitleOption, TContext>
		{
			/// <summary>
			/// The provider that every hook is forwarded to. It is readonly, so a delegate stays
			/// bound to one provider for its whole lifetime.
			/// </summary>
			private readonly OrasDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to AstDelegate unchanged; this class reads nothing from it and only
			/// stores the owner.
			/// </summary>
			public TitleOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The call is forwarded with the same node and context and no checks of its own, so
			/// whatever the base passes in reaches the owner's handler as it is.
			/// </summary>
			protected override void Visit(OrasTitleOption node, TContext ctx)
			{
				this.owner.VisitTitleOption(node, ctx);
			}
			/// <summary>
			/// BeforeChildren and AfterChildren map to separate owner methods, so work split across
			/// the pair stays in matching handlers.
			/// </summary>
			protected override void BeforeChildren(OrasTitleOption node, TContext ctx)
			{
				this.owner.BeforeChildrenTitleOption(node, ctx);
			}
			protected override void AfterChildren(OrasTitleOption node, TContext ctx)
			{
				this.owner.AfterChildrenTitleOption(node, ctx);
			}
			/// <summary>
			/// EnterNode and ExitNode also map one-to-one onto owner methods. Nothing here ties
			/// their timing to the children hooks; AstDelegate decides it.
			/// </summary>
			protected override void EnterNode(OrasTitleOption node, TContext ctx)
			{
				this.owner.EnterNodeTitleOption(node, ctx);
			}
			protected override void ExitNode(OrasTitleOption node, TContext ctx)
			{
				this.owner.ExitNodeTitleOption(node, ctx);
			}
		}

		/// <summary>
		/// OrasTemplateReader files this node kind under Compound, Stat and ScriptTopLevelCommand,
		/// and this is its only adapter in the provider.
		/// </summary>
		private class WheneverErrorDelegate : AstDelegate<OrasWheneverError, TContext>
		{
			/// <summary>
			/// Set once in the constructor, like the owner field of every sibling delegate.
			/// </summary>
			private readonly OrasDelegateProvider<TContext> owner;
			public WheneverErrorDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls the owner's WheneverError handler; a mismatched suffix here would send the
			/// hook to the wrong handler or fail to compile.
			/// </summary>
			protected override void Visit(OrasWheneverError node, TContext ctx)
			{
				this.owner.VisitWheneverError(node, ctx);
			}
			protected override void BeforeChildren(OrasWheneverError node, TContext ctx)
			{
				this.owner.BeforeChildrenWheneverError(node, ctx);
			}
			protected override void AfterChildren(OrasWheneverError node, TContext ctx)
			{
				this.owner.AfterChildrenWheneverError(node, ctx);
			}
			protected override void EnterNode(OrasWheneverError node, TContext ctx)
			{
				this.owner.EnterNodeWheneverError(node, ctx);
			}
			protected override void ExitNode(OrasWheneverError node, TContext ctx)
			{
				this.owner.ExitNodeWheneverError(node, ctx);
			}
		}

		/// <summary>
		/// First of six node kinds that OrasTemplateReader groups as ShowErrorOptionArgument. The
		/// others are the attribute-dimension, Java class, package body, single-name and type body
		/// delegates further down.
		/// </summary>
		private class AnalyticViewOptionDelegate : AstDelegate<OrasAnalyticViewOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public AnalyticViewOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasAnalyticViewOption node, TContext ctx)
			{
				this.owner.VisitAnalyticViewOption(node, ctx);
			}
			protected override void BeforeChildren(OrasAnalyticViewOption node, TContext ctx)
			{
				this.owner.BeforeChildrenAnalyticViewOption(node, ctx);
			}
			protected override void AfterChildren(OrasAnalyticViewOption node, TContext ctx)
			{
				this.owner.AfterChildrenAnalyticViewOption(node, ctx);
			}
			protected override void EnterNode(OrasAnalyticViewOption node, TContext ctx)
			{
				this.owner.EnterNodeAnalyticViewOption(node, ctx);
			}
			protected override void ExitNode(OrasAnalyticViewOption node, TContext ctx)
			{
				this.owner.ExitNodeAnalyticViewOption(node, ctx);
			}
		}

		/// <summary>
		/// Second member of the ShowErrorOptionArgument group, with the same five-hook forwarding
		/// as its siblings.
		/// </summary>
		private class AttributeDimensionOptionDelegate : AstDelegate<OrasAttributeDimensionOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public AttributeDimensionOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasAttributeDimensionOption node, TContext ctx)
			{
				this.owner.VisitAttributeDimensionOption(node, ctx);
			}
			protected override void BeforeChildren(OrasAttributeDimensionOption node, TContext ctx)
			{
				this.owner.BeforeChildrenAttributeDimensionOption(node, ctx);
			}
			protected override void AfterChildren(OrasAttributeDimensionOption node, TContext ctx)
			{
				this.owner.AfterChildrenAttributeDimensionOption(node, ctx);
			}
			protected override void EnterNode(OrasAttributeDimensionOption node, TContext ctx)
			{
				this.owner.EnterNodeAttributeDimensionOption(node, ctx);
			}
			protected override void ExitNode(OrasAttributeDimensionOption node, TContext ctx)
			{
				this.owner.ExitNodeAttributeDimensionOption(node, ctx);
			}
		}

		/// <summary>
		/// Third member of the ShowErrorOptionArgument group; its handlers on the owner carry the
		/// JavaClassOption suffix.
		/// </summary>
		private class JavaClassOptionDelegate : AstDelegate<OrasJavaClassOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public JavaClassOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasJavaClassOption node, TContext ctx)
			{
				this.owner.VisitJavaClassOption(node, ctx);
			}
			protected override void BeforeChildren(OrasJavaClassOption node, TContext ctx)
			{
				this.owner.BeforeChildrenJavaClassOption(node, ctx);
			}
			protected override void AfterChildren(OrasJavaClassOption node, TContext ctx)
			{
				this.owner.AfterChildrenJavaClassOption(node, ctx);
			}
			protected override void EnterNode(OrasJavaClassOption node, TContext ctx)
			{
				this.owner.EnterNodeJavaClassOption(node, ctx);
			}
			protected override void ExitNode(OrasJavaClassOption node, TContext ctx)
			{
				this.owner.ExitNodeJavaClassOption(node, ctx);
			}
		}

		/// <summary>
		/// Fourth member of the ShowErrorOptionArgument group.
		/// </summary>
		private class PackageBodyOptionDelegate : AstDelegate<OrasPackageBodyOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public PackageBodyOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasPackageBodyOption node, TContext ctx)
			{
				this.owner.VisitPackageBodyOption(node, ctx);
			}
			protected override void BeforeChildren(OrasPackageBodyOption node, TContext ctx)
			{
				this.owner.BeforeChildrenPackageBodyOption(node, ctx);
			}
			protected override void AfterChildren(OrasPackageBodyOption node, TContext ctx)
			{
				this.owner.AfterChildrenPackageBodyOption(node, ctx);
			}
			protected override void EnterNode(OrasPackageBodyOption node, TContext ctx)
			{
				this.owner.EnterNodePackageBodyOption(node, ctx);
			}
			protected override void ExitNode(OrasPackageBodyOption node, TContext ctx)
			{
				this.owner.ExitNodePackageBodyOption(node, ctx);
			}
		}

		/// <summary>
		/// One of four kinds in the reader's ShowOption group, next to the parameter, recycle bin
		/// and single-option delegates that follow.
		/// </summary>
		private class ShowErrorOptionDelegate : AstDelegate<OrasShowErrorOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ShowErrorOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasShowErrorOption node, TContext ctx)
			{
				this.owner.VisitShowErrorOption(node, ctx);
			}
			protected override void BeforeChildren(OrasShowErrorOption node, TContext ctx)
			{
				this.owner.BeforeChildrenShowErrorOption(node, ctx);
			}
			protected override void AfterChildren(OrasShowErrorOption node, TContext ctx)
			{
				this.owner.AfterChildrenShowErrorOption(node, ctx);
			}
			protected override void EnterNode(OrasShowErrorOption node, TContext ctx)
			{
				this.owner.EnterNodeShowErrorOption(node, ctx);
			}
			protected override void ExitNode(OrasShowErrorOption node, TContext ctx)
			{
				this.owner.ExitNodeShowErrorOption(node, ctx);
			}
		}

		/// <summary>
		/// Second ShowOption adapter; only the node type and owner method names differ from the one
		/// above.
		/// </summary>
		private class ShowParameterOptionDelegate : AstDelegate<OrasShowParameterOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ShowParameterOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasShowParameterOption node, TContext ctx)
			{
				this.owner.VisitShowParameterOption(node, ctx);
			}
			protected override void BeforeChildren(OrasShowParameterOption node, TContext ctx)
			{
				this.owner.BeforeChildrenShowParameterOption(node, ctx);
			}
			protected override void AfterChildren(OrasShowParameterOption node, TContext ctx)
			{
				this.owner.AfterChildrenShowParameterOption(node, ctx);
			}
			protected override void EnterNode(OrasShowParameterOption node, TContext ctx)
			{
				this.owner.EnterNodeShowParameterOption(node, ctx);
			}
			protected override void ExitNode(OrasShowParameterOption node, TContext ctx)
			{
				this.owner.ExitNodeShowParameterOption(node, ctx);
			}
		}

		/// <summary>
		/// Third ShowOption adapter.
		/// </summary>
		private class ShowRecyclebinOptionDelegate : AstDelegate<OrasShowRecyclebinOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ShowRecyclebinOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasShowRecyclebinOption node, TContext ctx)
			{
				this.owner.VisitShowRecyclebinOption(node, ctx);
			}
			protected override void BeforeChildren(OrasShowRecyclebinOption node, TContext ctx)
			{
				this.owner.BeforeChildrenShowRecyclebinOption(node, ctx);
			}
			protected override void AfterChildren(OrasShowRecyclebinOption node, TContext ctx)
			{
				this.owner.AfterChildrenShowRecyclebinOption(node, ctx);
			}
			protected override void EnterNode(OrasShowRecyclebinOption node, TContext ctx)
			{
				this.owner.EnterNodeShowRecyclebinOption(node, ctx);
			}
			protected override void ExitNode(OrasShowRecyclebinOption node, TContext ctx)
			{
				this.owner.ExitNodeShowRecyclebinOption(node, ctx);
			}
		}

		/// <summary>
		/// Fourth and last ShowOption adapter.
		/// </summary>
		private class ShowSingleOptionDelegate : AstDelegate<OrasShowSingleOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ShowSingleOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasShowSingleOption node, TContext ctx)
			{
				this.owner.VisitShowSingleOption(node, ctx);
			}
			/// <summary>
			/// The same context object is handed to every hook of this node, so state written in
			/// BeforeChildren is visible in AfterChildren through TContext.
			/// </summary>
			protected override void BeforeChildren(OrasShowSingleOption node, TContext ctx)
			{
				this.owner.BeforeChildrenShowSingleOption(node, ctx);
			}
			protected override void AfterChildren(OrasShowSingleOption node, TContext ctx)
			{
				this.owner.AfterChildrenShowSingleOption(node, ctx);
			}
			protected override void EnterNode(OrasShowSingleOption node, TContext ctx)
			{
				this.owner.EnterNodeShowSingleOption(node, ctx);
			}
			protected override void ExitNode(OrasShowSingleOption node, TContext ctx)
			{
				this.owner.ExitNodeShowSingleOption(node, ctx);
			}
		}

		/// <summary>
		/// Fifth member of the ShowErrorOptionArgument group.
		/// </summary>
		private class SingleNameErrorArgumentDelegate : AstDelegate<OrasSingleNameErrorArgument, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public SingleNameErrorArgumentDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasSingleNameErrorArgument node, TContext ctx)
			{
				this.owner.VisitSingleNameErrorArgument(node, ctx);
			}
			protected override void BeforeChildren(OrasSingleNameErrorArgument node, TContext ctx)
			{
				this.owner.BeforeChildrenSingleNameErrorArgument(node, ctx);
			}
			protected override void AfterChildren(OrasSingleNameErrorArgument node, TContext ctx)
			{
				this.owner.AfterChildrenSingleNameErrorArgument(node, ctx);
			}
			protected override void EnterNode(OrasSingleNameErrorArgument node, TContext ctx)
			{
				this.owner.EnterNodeSingleNameErrorArgument(node, ctx);
			}
			protected override void ExitNode(OrasSingleNameErrorArgument node, TContext ctx)
			{
				this.owner.ExitNodeSingleNameErrorArgument(node, ctx);
			}
		}

		/// <summary>
		/// Last adapter. The twelve node types here match, in the same order, the last twelve codes
		/// in the reader's Compound list, so both places need editing when a kind is added or
		/// removed.
		/// </summary>
		private class TypeBodyOptionDelegate : AstDelegate<OrasTypeBodyOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public TypeBodyOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasTypeBodyOption node, TContext ctx)
			{
				this.owner.VisitTypeBodyOption(node, ctx);
			}
			protected override void BeforeChildren(OrasTypeBodyOption node, TContext ctx)
			{
				this.owner.BeforeChildrenTypeBodyOption(node, ctx);
			}
			protected override void AfterChildren(OrasTypeBodyOption node, TContext ctx)
			{
				this.owner.AfterChildrenTypeBodyOption(node, ctx);
			}
			protected override void EnterNode(OrasTypeBodyOption node, TContext ctx)
			{
				this.owner.EnterNodeTypeBodyOption(node, ctx);
			}
			protected override void ExitNode(OrasTypeBodyOption node, TContext ctx)
			{
				// Closes the pattern. Like every hook here it returns nothing, so the owner can
				// report results only through TContext or its own state.
				this.owner.ExitNodeTypeBodyOption(node, ctx);
			}
		}
	}
}
