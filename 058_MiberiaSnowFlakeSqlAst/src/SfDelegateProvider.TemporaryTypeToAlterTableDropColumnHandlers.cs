using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	#region SfTemporaryType Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 138, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTemporaryType(SfTemporaryType node, TContext ctx)
	{
		// The temporary type is handled as a start option on entry. An override that does not call
		// this method replaces the start-option behaviour for this node instead of adding to it.
		EnterNodeStartOption(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 138, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTemporaryType(SfTemporaryType node, TContext ctx)
	{
		// The temporary type is handled as a start option on exit. Keep this in step with the
		// enter hook so that anything begun on entry is also finished on exit.
		ExitNodeStartOption(node, ctx);
	}
	#endregion

	#region SfCreateStream Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 139, VisitorRequest.Visit)]
	protected virtual void VisitCreateStream(SfCreateStream node, TContext ctx)
	{
		// Stream creation is treated as general data definition. Overriding this hook without
		// calling it hides the node from any data-definition handling further up the chain.
		VisitDataDefinitionLanguage(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 139, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateStream(SfCreateStream node, TContext ctx)
	{
		// The node is forwarded to the data-definition hook before its children are walked.
		BeforeChildrenDataDefinitionLanguage(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 139, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateStream(SfCreateStream node, TContext ctx)
	{
		// The node is forwarded to the data-definition hook after its children are walked.
		AfterChildrenDataDefinitionLanguage(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 139, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateStream(SfCreateStream node, TContext ctx)
	{
		// Entry into this node is forwarded to the data-definition hook.
		EnterNodeDataDefinitionLanguage(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 139, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateStream(SfCreateStream node, TContext ctx)
	{
		// Exit from this node is forwarded to the data-definition hook.
		ExitNodeDataDefinitionLanguage(node, ctx);
	}
	#endregion

	#region SfCreateStreamSourceStage Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 140, VisitorRequest.Visit)]
	protected virtual void VisitCreateStreamSourceStage(SfCreateStreamSourceStage node, TContext ctx)
	{
		// Both the stage source and the table source forward to the same stream-source hook, so
		// logic placed there covers both kinds. Logic placed here applies only to stage sources.
		VisitCreateStreamSource(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 140, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateStreamSourceStage(SfCreateStreamSourceStage node, TContext ctx)
	{
		// The node is forwarded to the shared stream-source hook.
		BeforeChildrenCreateStreamSource(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 140, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateStreamSourceStage(SfCreateStreamSourceStage node, TContext ctx)
	{
		// The node is forwarded to the shared stream-source hook.
		AfterChildrenCreateStreamSource(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 140, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateStreamSourceStage(SfCreateStreamSourceStage node, TContext ctx)
	{
		// The node is forwarded to the shared stream-source hook.
		EnterNodeCreateStreamSource(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 140, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateStreamSourceStage(SfCreateStreamSourceStage node, TContext ctx)
	{
		// The node is forwarded to the shared stream-source hook.
		ExitNodeCreateStreamSource(node, ctx);
	}
	#endregion

	#region SfCreateStreamSourceTable Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 141, VisitorRequest.Visit)]
	protected virtual void VisitCreateStreamSourceTable(SfCreateStreamSourceTable node, TContext ctx)
	{
		// The node is forwarded to the same stream-source hook that the stage source uses. Logic
		// specific to table sources belongs here instead.
		VisitCreateStreamSource(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 141, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateStreamSourceTable(SfCreateStreamSourceTable node, TContext ctx)
	{
		// The node is forwarded to the shared stream-source hook.
		BeforeChildrenCreateStreamSource(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 141, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateStreamSourceTable(SfCreateStreamSourceTable node, TContext ctx)
	{
		// The node is forwarded to the shared stream-source hook.
		AfterChildrenCreateStreamSource(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 141, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateStreamSourceTable(SfCreateStreamSourceTable node, TContext ctx)
	{
		// The node is forwarded to the shared stream-source hook.
		EnterNodeCreateStreamSource(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 141, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateStreamSourceTable(SfCreateStreamSourceTable node, TContext ctx)
	{
		// The node is forwarded to the shared stream-source hook.
		ExitNodeCreateStreamSource(node, ctx);
	}
	#endregion

	#region SfCreateSequence Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 142, VisitorRequest.Visit)]
	protected virtual void VisitCreateSequence(SfCreateSequence node, TContext ctx)
	{
		// Sequence creation is handled as a sequence generator definition. That general hook, not
		// this one, is the place for logic common to all sequence definitions.
		VisitSequenceGeneratorDefinition(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 142, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateSequence(SfCreateSequence node, TContext ctx)
	{
		// The node is forwarded to the sequence-generator hook.
		BeforeChildrenSequenceGeneratorDefinition(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 142, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateSequence(SfCreateSequence node, TContext ctx)
	{
		// The node is forwarded to the sequence-generator hook.
		AfterChildrenSequenceGeneratorDefinition(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 142, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateSequence(SfCreateSequence node, TContext ctx)
	{
		// The node is forwarded to the sequence-generator hook.
		EnterNodeSequenceGeneratorDefinition(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 142, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateSequence(SfCreateSequence node, TContext ctx)
	{
		// The node is forwarded to the sequence-generator hook.
		ExitNodeSequenceGeneratorDefinition(node, ctx);
	}
	#endregion

	#region SfSequenceGeneratorIncrementByOption Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 143, VisitorRequest.Visit)]
	protected virtual void VisitSequenceGeneratorIncrementByOption(SfSequenceGeneratorIncrementByOption node, TContext ctx)
	{
		// The base qualifier is required here. This class declares an overload of the same name
		// taking the Sf node type, so an unqualified call would pick this method again and recurse
		// until the stack overflows. With the qualifier, the call goes to the inherited hook.
		base.VisitSequenceGeneratorIncrementByOption(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 143, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSequenceGeneratorIncrementByOption(SfSequenceGeneratorIncrementByOption node, TContext ctx)
	{
		// The base qualifier keeps this call from resolving back to the Sf-typed overload declared
		// here, which would recurse forever. Overrides of this hook that skip the call also skip
		// the inherited before-children handling for this node.
		base.BeforeChildrenSequenceGeneratorIncrementByOption(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 143, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSequenceGeneratorIncrementByOption(SfSequenceGeneratorIncrementByOption node, TContext ctx)
	{
		// The base qualifier is needed for the same reason as in the visit hook: without it the
		// call resolves to this overload and never returns.
		base.AfterChildrenSequenceGeneratorIncrementByOption(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 143, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSequenceGeneratorIncrementByOption(SfSequenceGeneratorIncrementByOption node, TContext ctx)
	{
		// The base qualifier routes to the inherited enter hook. An unqualified call would bind to
		// this method, since it is declared in the most derived class and accepts the node.
		base.EnterNodeSequenceGeneratorIncrementByOption(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 143, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSequenceGeneratorIncrementByOption(SfSequenceGeneratorIncrementByOption node, TContext ctx)
	{
		// The base qualifier prevents self-recursion. Enter and exit should stay paired in
		// overrides, because an override that drops one side leaves only half of the inherited
		// handling for the node.
		base.ExitNodeSequenceGeneratorIncrementByOption(node, ctx);
	}
	#endregion

	#region SfSequenceGeneratorStartWithOption Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 144, VisitorRequest.Visit)]
	protected virtual void VisitSequenceGeneratorStartWithOption(SfSequenceGeneratorStartWithOption node, TContext ctx)
	{
		// The base qualifier matters here as it does for the increment-by option. An unqualified
		// call binds to this Sf-typed overload and recurses.
		base.VisitSequenceGeneratorStartWithOption(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 144, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSequenceGeneratorStartWithOption(SfSequenceGeneratorStartWithOption node, TContext ctx)
	{
		// The base qualifier is required to reach the inherited hook rather than this overload of
		// the same name.
		base.BeforeChildrenSequenceGeneratorStartWithOption(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 144, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSequenceGeneratorStartWithOption(SfSequenceGeneratorStartWithOption node, TContext ctx)
	{
		// The base qualifier is required. Without it, this hook calls itself.
		base.AfterChildrenSequenceGeneratorStartWithOption(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 144, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSequenceGeneratorStartWithOption(SfSequenceGeneratorStartWithOption node, TContext ctx)
	{
		// The base qualifier sends the node to the inherited enter hook. Removing it turns this
		// into unbounded recursion.
		base.EnterNodeSequenceGeneratorStartWithOption(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 144, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSequenceGeneratorStartWithOption(SfSequenceGeneratorStartWithOption node, TContext ctx)
	{
		// The base qualifier sends the node to the inherited exit hook. Removing it turns this
		// into unbounded recursion.
		base.ExitNodeSequenceGeneratorStartWithOption(node, ctx);
	}
	#endregion

	#region SfClusterBy Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 145, VisitorRequest.Visit)]
	protected virtual void VisitClusterBy(SfClusterBy node, TContext ctx)
	{
		// The clustering node reuses the inherited hook of the same name, so the base qualifier is
		// what stops this overload from calling itself.
		base.VisitClusterBy(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 145, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenClusterBy(SfClusterBy node, TContext ctx)
	{
		// The base qualifier is needed because this class declares a same-named overload for the
		// Sf node, and unqualified lookup would choose it.
		base.BeforeChildrenClusterBy(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 145, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenClusterBy(SfClusterBy node, TContext ctx)
	{
		// The base qualifier is needed to avoid recursion into this overload.
		base.AfterChildrenClusterBy(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 145, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeClusterBy(SfClusterBy node, TContext ctx)
	{
		// The base qualifier is needed to avoid recursion into this overload.
		base.EnterNodeClusterBy(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 145, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeClusterBy(SfClusterBy node, TContext ctx)
	{
		// The base qualifier is needed to avoid recursion into this overload.
		base.ExitNodeClusterBy(node, ctx);
	}
	#endregion

	#region SfAddColumnDefinition Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 146, VisitorRequest.Visit)]
	protected virtual void VisitAddColumnDefinition(SfAddColumnDefinition node, TContext ctx)
	{
		// Adding a column and dropping a column both forward to the column-action hook, so a
		// change there affects both.
		VisitColumnAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 146, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAddColumnDefinition(SfAddColumnDefinition node, TContext ctx)
	{
		// The node is forwarded to the shared column-action hook.
		BeforeChildrenColumnAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 146, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAddColumnDefinition(SfAddColumnDefinition node, TContext ctx)
	{
		// The node is forwarded to the shared column-action hook.
		AfterChildrenColumnAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 146, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAddColumnDefinition(SfAddColumnDefinition node, TContext ctx)
	{
		// The node is forwarded to the shared column-action hook.
		EnterNodeColumnAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 146, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAddColumnDefinition(SfAddColumnDefinition node, TContext ctx)
	{
		// The node is forwarded to the shared column-action hook.
		ExitNodeColumnAction(node, ctx);
	}
	#endregion

	#region SfAddOutOfLineConstraint Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 147, VisitorRequest.Visit)]
	protected virtual void VisitAddOutOfLineConstraint(SfAddOutOfLineConstraint node, TContext ctx)
	{
		// An out-of-line constraint is handled as a constraint action rather than as a column
		// action.
		VisitConstraintAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 147, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAddOutOfLineConstraint(SfAddOutOfLineConstraint node, TContext ctx)
	{
		// The node is forwarded to the constraint-action hook.
		BeforeChildrenConstraintAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 147, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAddOutOfLineConstraint(SfAddOutOfLineConstraint node, TContext ctx)
	{
		// The node is forwarded to the constraint-action hook.
		AfterChildrenConstraintAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 147, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAddOutOfLineConstraint(SfAddOutOfLineConstraint node, TContext ctx)
	{
		// The node is forwarded to the constraint-action hook.
		EnterNodeConstraintAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 147, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAddOutOfLineConstraint(SfAddOutOfLineConstraint node, TContext ctx)
	{
		// The node is forwarded to the constraint-action hook.
		ExitNodeConstraintAction(node, ctx);
	}
	#endregion

	#region SfAlterColumnDefinition Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 148, VisitorRequest.Visit)]
	protected virtual void VisitAlterColumnDefinition(SfAlterColumnDefinition node, TContext ctx)
	{
		// Altering a column and swapping tables both forward to the general table-action hook.
		// That hook is not the statement hook that rename nodes use.
		VisitAlterTableAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 148, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterColumnDefinition(SfAlterColumnDefinition node, TContext ctx)
	{
		// The node is forwarded to the table-action hook.
		BeforeChildrenAlterTableAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 148, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterColumnDefinition(SfAlterColumnDefinition node, TContext ctx)
	{
		// The node is forwarded to the table-action hook.
		AfterChildrenAlterTableAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 148, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterColumnDefinition(SfAlterColumnDefinition node, TContext ctx)
	{
		// The node is forwarded to the table-action hook.
		EnterNodeAlterTableAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 148, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterColumnDefinition(SfAlterColumnDefinition node, TContext ctx)
	{
		// The node is forwarded to the table-action hook.
		ExitNodeAlterTableAction(node, ctx);
	}
	#endregion

	#region SfAlterColumnDefinitionElement Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 149, VisitorRequest.Visit)]
	protected virtual void VisitAlterColumnDefinitionElement(SfAlterColumnDefinitionElement node, TContext ctx)
	{
		// A single element of a column alteration is treated only as a compound node, not as a
		// table action.
		VisitCompound(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 149, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterColumnDefinitionElement(SfAlterColumnDefinitionElement node, TContext ctx)
	{
		// The node is forwarded to the compound hook.
		BeforeChildrenCompound(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 149, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterColumnDefinitionElement(SfAlterColumnDefinitionElement node, TContext ctx)
	{
		// The node is forwarded to the compound hook.
		AfterChildrenCompound(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 149, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterColumnDefinitionElement(SfAlterColumnDefinitionElement node, TContext ctx)
	{
		// The node is forwarded to the compound hook.
		EnterNodeCompound(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 149, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterColumnDefinitionElement(SfAlterColumnDefinitionElement node, TContext ctx)
	{
		// The node is forwarded to the compound hook.
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region SfAlterTableDropColumn Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 150, VisitorRequest.Visit)]
	protected virtual void VisitAlterTableDropColumn(SfAlterTableDropColumn node, TContext ctx)
	{
		// Dropping a column shares the column-action hook with adding a column.
		VisitColumnAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 150, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableDropColumn(SfAlterTableDropColumn node, TContext ctx)
	{
		// The node is forwarded to the column-action hook.
		BeforeChildrenColumnAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 150, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableDropColumn(SfAlterTableDropColumn node, TContext ctx)
	{
		// The node is forwarded to the column-action hook.
		AfterChildrenColumnAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 150, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableDropColumn(SfAlterTableDropColumn node, TContext ctx)
	{
		// The node is forwarded to the column-action hook.
		EnterNodeColumnAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 150, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableDropColumn(SfAlterTableDropColumn node, TContext ctx)
	{
		// The node is forwarded to the column-action hook.
		ExitNodeColumnAction(node, ctx);
	}
	#endregion

	#region SfAlterTableRename Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 151, VisitorRequest.Visit)]
	protected virtual void VisitAlterTableRename(SfAlterTableRename node, TContext ctx)
	{
		// A rename is routed through the Sf table-statement hooks declared in this class, so
		// overrides of those hooks see rename nodes as well.
		VisitAlterTableStatement(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 151, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableRename(SfAlterTableRename node, TContext ctx)
	{
		// The node is forwarded to the table-statement hook.
		BeforeChildrenAlterTableStatement(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 151, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableRename(SfAlterTableRename node, TContext ctx)
	{
		// The node is forwarded to the table-statement hook.
		AfterChildrenAlterTableStatement(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 151, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableRename(SfAlterTableRename node, TContext ctx)
	{
		// The node is forwarded to the table-statement hook.
		EnterNodeAlterTableStatement(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 151, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableRename(SfAlterTableRename node, TContext ctx)
	{
		// The node is forwarded to the table-statement hook.
		ExitNodeAlterTableStatement(node, ctx);
	}
	#endregion

	#region SfAlterTableStatement Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 152, VisitorRequest.Visit)]
	protected virtual void VisitAlterTableStatement(SfAlterTableStatement node, TContext ctx)
	{
		// The rename node's hooks forward to this statement hook, and this hook forwards through
		// the base qualifier to the inherited one. Dropping the qualifier would recurse, and
		// because rename depends on this hook, rename nodes would overflow as well.
		base.VisitAlterTableStatement(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 152, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableStatement(SfAlterTableStatement node, TContext ctx)
	{
		// The base qualifier is required to reach the inherited hook. Rename nodes also arrive
		// here through their own before-children hook.
		base.BeforeChildrenAlterTableStatement(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 152, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableStatement(SfAlterTableStatement node, TContext ctx)
	{
		// The base qualifier is required to reach the inherited hook. Rename nodes also arrive
		// here through their own after-children hook.
		base.AfterChildrenAlterTableStatement(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 152, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableStatement(SfAlterTableStatement node, TContext ctx)
	{
		// The base qualifier is required to reach the inherited hook. Rename nodes also arrive
		// here through their own enter hook.
		base.EnterNodeAlterTableStatement(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 152, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableStatement(SfAlterTableStatement node, TContext ctx)
	{
		// The base qualifier is required to reach the inherited hook. Rename nodes also arrive
		// here through their own exit hook.
		base.ExitNodeAlterTableStatement(node, ctx);
	}
	#endregion

	#region SfAlterTableSwapAction Nodes
	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 153, VisitorRequest.Visit)]
	protected virtual void VisitAlterTableSwapAction(SfAlterTableSwapAction node, TContext ctx)
	{
		// A table swap is handled as a general table action, the same as a column alteration.
		VisitAlterTableAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 153, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableSwapAction(SfAlterTableSwapAction node, TContext ctx)
	{
		// The node is forwarded to the table-action hook.
		BeforeChildrenAlterTableAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 153, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableSwapAction(SfAlterTableSwapAction node, TContext ctx)
	{
		// The node is forwarded to the table-action hook.
		AfterChildrenAlterTableAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 153, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableSwapAction(SfAlterTableSwapAction node, TContext ctx)
	{
		// The node is forwarded to the table-action hook.
		EnterNodeAlterTableAction(node, ctx);
	}

	/// <param name="node">
	/// A node of the Abstract Syntax Tree (AST).
	/// </param>
	/// <param name="ctx">
	/// Represents the context that is passed as a parameter to the visit method.
	/// </param>
	[DelegateRequest(1, 153, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableSwapAction(SfAlterTableSwapAction node, TContext ctx)
	{
		// The node is forwarded to the table-action hook.
		ExitNodeAlterTableAction(node, ctx);
	}
	#endregion
}
