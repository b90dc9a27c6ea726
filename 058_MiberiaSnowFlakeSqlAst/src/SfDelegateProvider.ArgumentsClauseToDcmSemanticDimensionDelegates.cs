/*
 * Connects a set of Snowflake SQL syntax-tree node types to the provider that handles them,
 * through one small private nested class per node type. Each nested class derives from AstDelegate
 * for its node type and overrides traversal hooks such as Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Each override calls the provider method whose name is the hook name
 * joined to the node type name without its Sf prefix. The node and context are handed on exactly
 * as received, and the delegates shown add no logic of their own. Behaviour for a node type
 * therefore lives in the provider methods, and any state shared across hooks has to live in the
 * provider or in the TContext value.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		private partial class ArgumentsClauseDelegate : AstDelegate<SfArgumentsClause, TContext>
		{
			/// <summary>
			/// Entry into an SfArgumentsClause node is handed to the provider's
			/// EnterNodeArgumentsClause with the same node and context. Nothing else happens here,
			/// so changes to argument-clause handling on entry belong in that provider method.
			/// </summary>
			protected override void EnterNode(SfArgumentsClause node, TContext ctx)
			{
				owner.EnterNodeArgumentsClause(node, ctx);
			}

			/// <summary>
			/// The matching exit hook goes to ExitNodeArgumentsClause. Both provider methods
			/// receive the same node object, so work split between entry and exit of one argument
			/// clause can be correlated through that node.
			/// </summary>
			protected override void ExitNode(SfArgumentsClause node, TContext ctx)
			{
				owner.ExitNodeArgumentsClause(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfCommentClause nodes to the provider. The mapping rule used throughout is hook
		/// name plus node type name minus Sf, so Visit on an SfCommentClause calls
		/// VisitCommentClause. If a provider method is renamed without updating the call here,
		/// compilation fails; the hook is not skipped silently.
		/// </summary>
		private class CommentClauseDelegate : AstDelegate<SfCommentClause, TContext>
		{
			/// <summary>
			/// Readonly and assigned only in the constructor. Every hook dereferences it, so a
			/// delegate built with a null owner throws NullReferenceException on its first hook
			/// call, not at construction.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// The VisitorRequest is passed straight to the AstDelegate base constructor and not
			/// kept here; the owner is the only value this class stores.
			/// </summary>
			public CommentClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			/// <summary>
			/// Because this class is nested inside SfDelegateProvider, it can call the provider's
			/// members whatever their accessibility, so the CommentClause handlers do not have to
			/// be public.
			/// </summary>
			protected override void Visit(SfCommentClause node, TContext ctx) => owner.VisitCommentClause(node, ctx);
			/// <summary>
			/// BeforeChildren and AfterChildren reach two separate provider methods, and the
			/// delegate keeps nothing between the calls. A value needed at both points must be
			/// carried in ctx or in the provider.
			/// </summary>
			protected override void BeforeChildren(SfCommentClause node, TContext ctx) => owner.BeforeChildrenCommentClause(node, ctx);
			protected override void AfterChildren(SfCommentClause node, TContext ctx) => owner.AfterChildrenCommentClause(node, ctx);
			protected override void EnterNode(SfCommentClause node, TContext ctx)
			{
				owner.EnterNodeCommentClause(node, ctx);
			}

			protected override void ExitNode(SfCommentClause node, TContext ctx)
			{
				owner.ExitNodeCommentClause(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfConfigClause nodes. The AstDelegate type argument fixes the node parameter as
		/// SfConfigClause, so the provider's ConfigClause methods get the typed node without any
		/// cast.
		/// </summary>
		private class ConfigClauseDelegate : AstDelegate<SfConfigClause, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public ConfigClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfConfigClause node, TContext ctx) => owner.VisitConfigClause(node, ctx);
			protected override void BeforeChildren(SfConfigClause node, TContext ctx) => owner.BeforeChildrenConfigClause(node, ctx);
			protected override void AfterChildren(SfConfigClause node, TContext ctx) => owner.AfterChildrenConfigClause(node, ctx);
			/// <summary>
			/// Written with a block body instead of an expression body, but it behaves the same as
			/// the one-line hooks above: one call with unchanged arguments and no return value.
			/// </summary>
			protected override void EnterNode(SfConfigClause node, TContext ctx)
			{
				owner.EnterNodeConfigClause(node, ctx);
			}

			protected override void ExitNode(SfConfigClause node, TContext ctx)
			{
				owner.ExitNodeConfigClause(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfFileFormat nodes only. SfFileFormatClause and SfFileFormatName have their own
		/// delegates below, so handling written for one of the three file-format node types does
		/// not cover the other two.
		/// </summary>
		private class FileFormatDelegate : AstDelegate<SfFileFormat, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public FileFormatDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfFileFormat node, TContext ctx) => owner.VisitFileFormat(node, ctx);
			protected override void BeforeChildren(SfFileFormat node, TContext ctx) => owner.BeforeChildrenFileFormat(node, ctx);
			protected override void AfterChildren(SfFileFormat node, TContext ctx) => owner.AfterChildrenFileFormat(node, ctx);
			protected override void EnterNode(SfFileFormat node, TContext ctx)
			{
				owner.EnterNodeFileFormat(node, ctx);
			}

			protected override void ExitNode(SfFileFormat node, TContext ctx)
			{
				owner.ExitNodeFileFormat(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfFileFormatClause nodes. The delegates here differ only in node type and method
		/// names. Supporting another node type means copying one class, changing both, and
		/// providing every provider method its overrides call.
		/// </summary>
		private class FileFormatClauseDelegate : AstDelegate<SfFileFormatClause, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public FileFormatClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfFileFormatClause node, TContext ctx) => owner.VisitFileFormatClause(node, ctx);
			protected override void BeforeChildren(SfFileFormatClause node, TContext ctx) => owner.BeforeChildrenFileFormatClause(node, ctx);
			protected override void AfterChildren(SfFileFormatClause node, TContext ctx) => owner.AfterChildrenFileFormatClause(node, ctx);
			protected override void EnterNode(SfFileFormatClause node, TContext ctx)
			{
				owner.EnterNodeFileFormatClause(node, ctx);
			}

			protected override void ExitNode(SfFileFormatClause node, TContext ctx)
			{
				owner.ExitNodeFileFormatClause(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfFileFormatName nodes. ctx is forwarded as received, so the provider's
		/// FileFormatName methods see whatever context the caller of each hook supplied.
		/// </summary>
		private class FileFormatNameDelegate : AstDelegate<SfFileFormatName, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public FileFormatNameDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfFileFormatName node, TContext ctx) => owner.VisitFileFormatName(node, ctx);
			protected override void BeforeChildren(SfFileFormatName node, TContext ctx) => owner.BeforeChildrenFileFormatName(node, ctx);
			protected override void AfterChildren(SfFileFormatName node, TContext ctx) => owner.AfterChildrenFileFormatName(node, ctx);
			protected override void EnterNode(SfFileFormatName node, TContext ctx)
			{
				owner.EnterNodeFileFormatName(node, ctx);
			}

			protected override void ExitNode(SfFileFormatName node, TContext ctx)
			{
				owner.ExitNodeFileFormatName(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfRetryLastClause nodes to the five RetryLastClause methods of the provider, one
		/// per overridden hook.
		/// </summary>
		private class RetryLastClauseDelegate : AstDelegate<SfRetryLastClause, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public RetryLastClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfRetryLastClause node, TContext ctx) => owner.VisitRetryLastClause(node, ctx);
			protected override void BeforeChildren(SfRetryLastClause node, TContext ctx) => owner.BeforeChildrenRetryLastClause(node, ctx);
			protected override void AfterChildren(SfRetryLastClause node, TContext ctx) => owner.AfterChildrenRetryLastClause(node, ctx);
			protected override void EnterNode(SfRetryLastClause node, TContext ctx)
			{
				owner.EnterNodeRetryLastClause(node, ctx);
			}

			protected override void ExitNode(SfRetryLastClause node, TContext ctx)
			{
				owner.ExitNodeRetryLastClause(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfStageFileFormatOption nodes. Only the Sf prefix is dropped when forming method
		/// names, so the Stage part stays, as in VisitStageFileFormatOption.
		/// </summary>
		private class StageFileFormatOptionDelegate : AstDelegate<SfStageFileFormatOption, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public StageFileFormatOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfStageFileFormatOption node, TContext ctx) => owner.VisitStageFileFormatOption(node, ctx);
			protected override void BeforeChildren(SfStageFileFormatOption node, TContext ctx) => owner.BeforeChildrenStageFileFormatOption(node, ctx);
			protected override void AfterChildren(SfStageFileFormatOption node, TContext ctx) => owner.AfterChildrenStageFileFormatOption(node, ctx);
			protected override void EnterNode(SfStageFileFormatOption node, TContext ctx)
			{
				owner.EnterNodeStageFileFormatOption(node, ctx);
			}

			protected override void ExitNode(SfStageFileFormatOption node, TContext ctx)
			{
				owner.ExitNodeStageFileFormatOption(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfStageQueryOptions nodes. The plural in the type name carries over unchanged,
		/// giving VisitStageQueryOptions rather than a singular form.
		/// </summary>
		private class StageQueryOptionsDelegate : AstDelegate<SfStageQueryOptions, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public StageQueryOptionsDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfStageQueryOptions node, TContext ctx) => owner.VisitStageQueryOptions(node, ctx);
			protected override void BeforeChildren(SfStageQueryOptions node, TContext ctx) => owner.BeforeChildrenStageQueryOptions(node, ctx);
			protected override void AfterChildren(SfStageQueryOptions node, TContext ctx) => owner.AfterChildrenStageQueryOptions(node, ctx);
			protected override void EnterNode(SfStageQueryOptions node, TContext ctx)
			{
				owner.EnterNodeStageQueryOptions(node, ctx);
			}

			protected override void ExitNode(SfStageQueryOptions node, TContext ctx)
			{
				owner.ExitNodeStageQueryOptions(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfWhenClause nodes to the WhenClause handlers of the provider.
		/// </summary>
		private class WhenClauseDelegate : AstDelegate<SfWhenClause, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public WhenClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfWhenClause node, TContext ctx) => owner.VisitWhenClause(node, ctx);
			protected override void BeforeChildren(SfWhenClause node, TContext ctx) => owner.BeforeChildrenWhenClause(node, ctx);
			protected override void AfterChildren(SfWhenClause node, TContext ctx) => owner.AfterChildrenWhenClause(node, ctx);
			protected override void EnterNode(SfWhenClause node, TContext ctx)
			{
				owner.EnterNodeWhenClause(node, ctx);
			}

			protected override void ExitNode(SfWhenClause node, TContext ctx)
			{
				owner.ExitNodeWhenClause(node, ctx);
			}
		}
		/// <summary>
		/// First of the delegates for Dcm node types. The same naming rule applies where Dcm is not
		/// the leading word: SfCreateDcmProject maps to VisitCreateDcmProject,
		/// BeforeChildrenCreateDcmProject and so on.
		/// </summary>
		private class CreateDcmProjectDelegate : AstDelegate<SfCreateDcmProject, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public CreateDcmProjectDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfCreateDcmProject node, TContext ctx) => owner.VisitCreateDcmProject(node, ctx);
			protected override void BeforeChildren(SfCreateDcmProject node, TContext ctx) => owner.BeforeChildrenCreateDcmProject(node, ctx);
			protected override void AfterChildren(SfCreateDcmProject node, TContext ctx) => owner.AfterChildrenCreateDcmProject(node, ctx);
			protected override void EnterNode(SfCreateDcmProject node, TContext ctx)
			{
				owner.EnterNodeCreateDcmProject(node, ctx);
			}

			protected override void ExitNode(SfCreateDcmProject node, TContext ctx)
			{
				owner.ExitNodeCreateDcmProject(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmAfter nodes. The nested class uses the enclosing type parameter, so the
		/// provider's TContext is also the delegate's context type.
		/// </summary>
		private class DcmAfterDelegate : AstDelegate<SfDcmAfter, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmAfterDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmAfter node, TContext ctx) => owner.VisitDcmAfter(node, ctx);
			protected override void BeforeChildren(SfDcmAfter node, TContext ctx) => owner.BeforeChildrenDcmAfter(node, ctx);
			protected override void AfterChildren(SfDcmAfter node, TContext ctx) => owner.AfterChildrenDcmAfter(node, ctx);
			protected override void EnterNode(SfDcmAfter node, TContext ctx)
			{
				owner.EnterNodeDcmAfter(node, ctx);
			}

			protected override void ExitNode(SfDcmAfter node, TContext ctx)
			{
				owner.ExitNodeDcmAfter(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmAllowedValues nodes to the DcmAllowedValues handlers.
		/// </summary>
		private class DcmAllowedValuesDelegate : AstDelegate<SfDcmAllowedValues, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmAllowedValuesDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmAllowedValues node, TContext ctx) => owner.VisitDcmAllowedValues(node, ctx);
			protected override void BeforeChildren(SfDcmAllowedValues node, TContext ctx) => owner.BeforeChildrenDcmAllowedValues(node, ctx);
			protected override void AfterChildren(SfDcmAllowedValues node, TContext ctx) => owner.AfterChildrenDcmAllowedValues(node, ctx);
			protected override void EnterNode(SfDcmAllowedValues node, TContext ctx)
			{
				owner.EnterNodeDcmAllowedValues(node, ctx);
			}

			protected override void ExitNode(SfDcmAllowedValues node, TContext ctx)
			{
				owner.ExitNodeDcmAllowedValues(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmAsCopy nodes. The copy, query and routine forms each have a separate delegate
		/// and separate provider methods, so this class reaches no shared handler.
		/// </summary>
		private class DcmAsCopyDelegate : AstDelegate<SfDcmAsCopy, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmAsCopyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmAsCopy node, TContext ctx) => owner.VisitDcmAsCopy(node, ctx);
			protected override void BeforeChildren(SfDcmAsCopy node, TContext ctx) => owner.BeforeChildrenDcmAsCopy(node, ctx);
			protected override void AfterChildren(SfDcmAsCopy node, TContext ctx) => owner.AfterChildrenDcmAsCopy(node, ctx);
			protected override void EnterNode(SfDcmAsCopy node, TContext ctx)
			{
				owner.EnterNodeDcmAsCopy(node, ctx);
			}

			protected override void ExitNode(SfDcmAsCopy node, TContext ctx)
			{
				owner.ExitNodeDcmAsCopy(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmAsQuery nodes. Visit here calls VisitDcmAsQuery, not a handler shared with
		/// other node types.
		/// </summary>
		private class DcmAsQueryDelegate : AstDelegate<SfDcmAsQuery, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmAsQueryDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmAsQuery node, TContext ctx) => owner.VisitDcmAsQuery(node, ctx);
			protected override void BeforeChildren(SfDcmAsQuery node, TContext ctx) => owner.BeforeChildrenDcmAsQuery(node, ctx);
			protected override void AfterChildren(SfDcmAsQuery node, TContext ctx) => owner.AfterChildrenDcmAsQuery(node, ctx);
			protected override void EnterNode(SfDcmAsQuery node, TContext ctx)
			{
				owner.EnterNodeDcmAsQuery(node, ctx);
			}

			protected override void ExitNode(SfDcmAsQuery node, TContext ctx)
			{
				owner.ExitNodeDcmAsQuery(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmAsRoutine nodes to the DcmAsRoutine handlers.
		/// </summary>
		private class DcmAsRoutineDelegate : AstDelegate<SfDcmAsRoutine, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmAsRoutineDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmAsRoutine node, TContext ctx) => owner.VisitDcmAsRoutine(node, ctx);
			protected override void BeforeChildren(SfDcmAsRoutine node, TContext ctx) => owner.BeforeChildrenDcmAsRoutine(node, ctx);
			protected override void AfterChildren(SfDcmAsRoutine node, TContext ctx) => owner.AfterChildrenDcmAsRoutine(node, ctx);
			protected override void EnterNode(SfDcmAsRoutine node, TContext ctx)
			{
				owner.EnterNodeDcmAsRoutine(node, ctx);
			}

			protected override void ExitNode(SfDcmAsRoutine node, TContext ctx)
			{
				owner.ExitNodeDcmAsRoutine(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmAssignment nodes. The owner is fixed at construction, so every assignment
		/// node this delegate handles goes to the same provider instance.
		/// </summary>
		private class DcmAssignmentDelegate : AstDelegate<SfDcmAssignment, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmAssignmentDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmAssignment node, TContext ctx) => owner.VisitDcmAssignment(node, ctx);
			protected override void BeforeChildren(SfDcmAssignment node, TContext ctx) => owner.BeforeChildrenDcmAssignment(node, ctx);
			protected override void AfterChildren(SfDcmAssignment node, TContext ctx) => owner.AfterChildrenDcmAssignment(node, ctx);
			protected override void EnterNode(SfDcmAssignment node, TContext ctx)
			{
				owner.EnterNodeDcmAssignment(node, ctx);
			}

			protected override void ExitNode(SfDcmAssignment node, TContext ctx)
			{
				owner.ExitNodeDcmAssignment(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmDefine nodes to the DcmDefine handlers.
		/// </summary>
		private class DcmDefineDelegate : AstDelegate<SfDcmDefine, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmDefineDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmDefine node, TContext ctx) => owner.VisitDcmDefine(node, ctx);
			protected override void BeforeChildren(SfDcmDefine node, TContext ctx) => owner.BeforeChildrenDcmDefine(node, ctx);
			protected override void AfterChildren(SfDcmDefine node, TContext ctx) => owner.AfterChildrenDcmDefine(node, ctx);
			protected override void EnterNode(SfDcmDefine node, TContext ctx)
			{
				owner.EnterNodeDcmDefine(node, ctx);
			}

			protected override void ExitNode(SfDcmDefine node, TContext ctx)
			{
				owner.ExitNodeDcmDefine(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmFrom nodes. SfDcmFromClause, just below, is a different node type with its
		/// own DcmFromClause methods, so the two are handled independently.
		/// </summary>
		private class DcmFromDelegate : AstDelegate<SfDcmFrom, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmFromDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmFrom node, TContext ctx) => owner.VisitDcmFrom(node, ctx);
			protected override void BeforeChildren(SfDcmFrom node, TContext ctx) => owner.BeforeChildrenDcmFrom(node, ctx);
			protected override void AfterChildren(SfDcmFrom node, TContext ctx) => owner.AfterChildrenDcmFrom(node, ctx);
			protected override void EnterNode(SfDcmFrom node, TContext ctx)
			{
				owner.EnterNodeDcmFrom(node, ctx);
			}

			protected override void ExitNode(SfDcmFrom node, TContext ctx)
			{
				owner.ExitNodeDcmFrom(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmFromClause nodes. EnterNode and ExitNode go to EnterNodeDcmFromClause and
		/// ExitNodeDcmFromClause.
		/// </summary>
		private class DcmFromClauseDelegate : AstDelegate<SfDcmFromClause, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmFromClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmFromClause node, TContext ctx) => owner.VisitDcmFromClause(node, ctx);
			protected override void BeforeChildren(SfDcmFromClause node, TContext ctx) => owner.BeforeChildrenDcmFromClause(node, ctx);
			protected override void AfterChildren(SfDcmFromClause node, TContext ctx) => owner.AfterChildrenDcmFromClause(node, ctx);
			protected override void EnterNode(SfDcmFromClause node, TContext ctx)
			{
				owner.EnterNodeDcmFromClause(node, ctx);
			}

			protected override void ExitNode(SfDcmFromClause node, TContext ctx)
			{
				owner.ExitNodeDcmFromClause(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmIfAction nodes to the DcmIfAction handlers.
		/// </summary>
		private class DcmIfActionDelegate : AstDelegate<SfDcmIfAction, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmIfActionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmIfAction node, TContext ctx) => owner.VisitDcmIfAction(node, ctx);
			protected override void BeforeChildren(SfDcmIfAction node, TContext ctx) => owner.BeforeChildrenDcmIfAction(node, ctx);
			protected override void AfterChildren(SfDcmIfAction node, TContext ctx) => owner.AfterChildrenDcmIfAction(node, ctx);
			protected override void EnterNode(SfDcmIfAction node, TContext ctx)
			{
				owner.EnterNodeDcmIfAction(node, ctx);
			}

			protected override void ExitNode(SfDcmIfAction node, TContext ctx)
			{
				owner.ExitNodeDcmIfAction(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmLanguage nodes to the DcmLanguage handlers.
		/// </summary>
		private class DcmLanguageDelegate : AstDelegate<SfDcmLanguage, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmLanguageDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmLanguage node, TContext ctx) => owner.VisitDcmLanguage(node, ctx);
			protected override void BeforeChildren(SfDcmLanguage node, TContext ctx) => owner.BeforeChildrenDcmLanguage(node, ctx);
			protected override void AfterChildren(SfDcmLanguage node, TContext ctx) => owner.AfterChildrenDcmLanguage(node, ctx);
			protected override void EnterNode(SfDcmLanguage node, TContext ctx)
			{
				owner.EnterNodeDcmLanguage(node, ctx);
			}

			protected override void ExitNode(SfDcmLanguage node, TContext ctx)
			{
				owner.ExitNodeDcmLanguage(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmMetricParameters nodes. SfDcmParameters has its own delegate further down, so
		/// metric parameters reach only the DcmMetricParameters methods.
		/// </summary>
		private class DcmMetricParametersDelegate : AstDelegate<SfDcmMetricParameters, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmMetricParametersDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmMetricParameters node, TContext ctx) => owner.VisitDcmMetricParameters(node, ctx);
			protected override void BeforeChildren(SfDcmMetricParameters node, TContext ctx) => owner.BeforeChildrenDcmMetricParameters(node, ctx);
			protected override void AfterChildren(SfDcmMetricParameters node, TContext ctx) => owner.AfterChildrenDcmMetricParameters(node, ctx);
			protected override void EnterNode(SfDcmMetricParameters node, TContext ctx)
			{
				owner.EnterNodeDcmMetricParameters(node, ctx);
			}

			protected override void ExitNode(SfDcmMetricParameters node, TContext ctx)
			{
				owner.ExitNodeDcmMetricParameters(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmOnTable nodes to the DcmOnTable handlers.
		/// </summary>
		private class DcmOnTableDelegate : AstDelegate<SfDcmOnTable, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmOnTableDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmOnTable node, TContext ctx) => owner.VisitDcmOnTable(node, ctx);
			protected override void BeforeChildren(SfDcmOnTable node, TContext ctx) => owner.BeforeChildrenDcmOnTable(node, ctx);
			protected override void AfterChildren(SfDcmOnTable node, TContext ctx) => owner.AfterChildrenDcmOnTable(node, ctx);
			protected override void EnterNode(SfDcmOnTable node, TContext ctx)
			{
				owner.EnterNodeDcmOnTable(node, ctx);
			}

			protected override void ExitNode(SfDcmOnTable node, TContext ctx)
			{
				owner.ExitNodeDcmOnTable(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmParameters nodes, separately from the metric-parameter delegate above.
		/// </summary>
		private class DcmParametersDelegate : AstDelegate<SfDcmParameters, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmParametersDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmParameters node, TContext ctx) => owner.VisitDcmParameters(node, ctx);
			protected override void BeforeChildren(SfDcmParameters node, TContext ctx) => owner.BeforeChildrenDcmParameters(node, ctx);
			protected override void AfterChildren(SfDcmParameters node, TContext ctx) => owner.AfterChildrenDcmParameters(node, ctx);
			protected override void EnterNode(SfDcmParameters node, TContext ctx)
			{
				owner.EnterNodeDcmParameters(node, ctx);
			}

			protected override void ExitNode(SfDcmParameters node, TContext ctx)
			{
				owner.ExitNodeDcmParameters(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmRawBlock nodes. The delegate reads nothing from the node, so interpreting its
		/// content is left entirely to the provider.
		/// </summary>
		private class DcmRawBlockDelegate : AstDelegate<SfDcmRawBlock, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmRawBlockDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmRawBlock node, TContext ctx) => owner.VisitDcmRawBlock(node, ctx);
			protected override void BeforeChildren(SfDcmRawBlock node, TContext ctx) => owner.BeforeChildrenDcmRawBlock(node, ctx);
			protected override void AfterChildren(SfDcmRawBlock node, TContext ctx) => owner.AfterChildrenDcmRawBlock(node, ctx);
			protected override void EnterNode(SfDcmRawBlock node, TContext ctx)
			{
				owner.EnterNodeDcmRawBlock(node, ctx);
			}

			protected override void ExitNode(SfDcmRawBlock node, TContext ctx)
			{
				owner.ExitNodeDcmRawBlock(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmReturns nodes to the DcmReturns handlers.
		/// </summary>
		private class DcmReturnsDelegate : AstDelegate<SfDcmReturns, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmReturnsDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmReturns node, TContext ctx) => owner.VisitDcmReturns(node, ctx);
			protected override void BeforeChildren(SfDcmReturns node, TContext ctx) => owner.BeforeChildrenDcmReturns(node, ctx);
			protected override void AfterChildren(SfDcmReturns node, TContext ctx) => owner.AfterChildrenDcmReturns(node, ctx);
			protected override void EnterNode(SfDcmReturns node, TContext ctx)
			{
				owner.EnterNodeDcmReturns(node, ctx);
			}

			protected override void ExitNode(SfDcmReturns node, TContext ctx)
			{
				owner.ExitNodeDcmReturns(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmSelect nodes. SfDcmSelectList has the next delegate, so these two node types
		/// are dispatched to different provider methods.
		/// </summary>
		private class DcmSelectDelegate : AstDelegate<SfDcmSelect, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmSelectDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmSelect node, TContext ctx) => owner.VisitDcmSelect(node, ctx);
			protected override void BeforeChildren(SfDcmSelect node, TContext ctx) => owner.BeforeChildrenDcmSelect(node, ctx);
			protected override void AfterChildren(SfDcmSelect node, TContext ctx) => owner.AfterChildrenDcmSelect(node, ctx);
			protected override void EnterNode(SfDcmSelect node, TContext ctx)
			{
				owner.EnterNodeDcmSelect(node, ctx);
			}

			protected override void ExitNode(SfDcmSelect node, TContext ctx)
			{
				owner.ExitNodeDcmSelect(node, ctx);
			}
		}
		/// <summary>
		/// Binds SfDcmSelectList nodes to the DcmSelectList handlers.
		/// </summary>
		private class DcmSelectListDelegate : AstDelegate<SfDcmSelectList, TContext>
		{
			private readonly SfDelegateProvider<TContext> owner;
			public DcmSelectListDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			protected override void Visit(SfDcmSelectList node, TContext ctx) => owner.VisitDcmSelectList(node, ctx);
			protected override void BeforeChildren(SfDcmSelectList node, TContext ctx) => owner.BeforeChildrenDcmSelectList(node, ctx);
			protected override void AfterChildren(SfDcmSelectList node, TContext ctx) => owner.AfterChildrenDcmSelectList(node, ctx);
			protected override void EnterNode(SfDcmSelectList node, TContext ctx)
			{
				owner.EnterNodeDcmSelectList(node, ctx);
			}

			protected override void ExitNode(SfDcmSelectList node, TContext ctx)
			{
				owner.ExitNodeDcmSelectList(node, ctx);
			}
		}
		private partial class DcmSemanticDimensionDelegate : AstDelegate<SfDcmSemanticDimension, TContext>
		{
			/// <summary>
			/// Owner for the SfDcmSemanticDimension hooks. It is readonly, so it cannot be
			/// redirected to another provider after construction.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Like the other constructors, this one forwards the request to AstDelegate and keeps
			/// only the owner.
			/// </summary>
			public DcmSemanticDimensionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
			/// <summary>
			/// Visit, BeforeChildren and AfterChildren for semantic dimensions go to the
			/// DcmSemanticDimension methods of the provider, following the same naming rule as the
			/// other delegates.
			/// </summary>
			protected override void Visit(SfDcmSemanticDimension node, TContext ctx) => owner.VisitDcmSemanticDimension(node, ctx);
			protected override void BeforeChildren(SfDcmSemanticDimension node, TContext ctx) => owner.BeforeChildrenDcmSemanticDimension(node, ctx);
			protected override void AfterChildren(SfDcmSemanticDimension node, TContext ctx) => owner.AfterChildrenDcmSemanticDimension(node, ctx);
		}
	}
}
