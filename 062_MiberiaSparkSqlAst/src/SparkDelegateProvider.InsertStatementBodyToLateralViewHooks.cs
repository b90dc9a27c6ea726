/*
 * Forwards each visitor callback for a set of Spark SQL AST nodes to the matching callback of a
 * more general node type, so a Spark node is handled like its base node unless a subclass
 * overrides the Spark-specific method. Each node has a group of virtual methods, one per
 * VisitorRequest stage (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), and every
 * method in a group carries the same second number in DelegateRequestAttribute. Every body is a
 * single call that passes the same node and ctx on unchanged, so this code keeps no state of its
 * own and any shared data travels in TContext. Each call goes either to a same-named overload for
 * a base node type, reached by an explicit cast, or to a broader hook such as the Compound, Stat,
 * SelectBodyClause or AlterColumnAction methods. The last group, for SparkLateralView, declares
 * only the Visit callback.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Spark.Sql.Ast;

/// <summary>
/// This class provides delegation methods for all the Ast nodes it supports.
/// <para>By default and for compatibility reasons all the entry methods specified for the node call the children type entry method.</para>
/// </summary>
public abstract partial class SparkDelegateProvider<TContext> : HvDelegateProvider<TContext>
{

	/// <summary>
	/// Entry method to the <see cref="SparkInsertStatementBody"/> node delegation methods
	/// </summary>
	[DelegateRequestAttribute(2, 45, VisitorRequest.Visit)]
	protected virtual void VisitInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
	{
		// The cast is what sends this call to the SqlInsertStatementBody overload. Without it,
		// overload resolution would pick this same SparkInsertStatementBody method as the better
		// match, and the call would recurse until the stack overflows. Every same-named forward in
		// this class relies on a cast in the same way.
		VisitInsertStatementBody((SqlInsertStatementBody)node, ctx);
	}

	/// <summary>
	/// This attribute has the same two numbers, 2 and 45, as the other methods for
	/// SparkInsertStatementBody. Only the VisitorRequest value changes, and that value ties each
	/// method to one stage of the traversal.
	/// </summary>
	[DelegateRequestAttribute(2, 45, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
	{
		// An override of this method can add handling for the BeforeChildren stage of Spark insert
		// bodies. Calling base from that override keeps the SqlInsertStatementBody behaviour that
		// this forward supplies.
		BeforeChildrenInsertStatementBody((SqlInsertStatementBody)node, ctx);
	}

	[DelegateRequestAttribute(2, 45, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
	{
		// As in the other stages, the explicit cast is required here; removing it turns the
		// forward into a call to this method itself.
		AfterChildrenInsertStatementBody((SqlInsertStatementBody)node, ctx);
	}

	[DelegateRequestAttribute(2, 45, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
	{
		EnterNodeInsertStatementBody((SqlInsertStatementBody)node, ctx);
	}

	[DelegateRequestAttribute(2, 45, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
	{
		// ExitNode for insert bodies keeps the same cast rule. If the base type of
		// SparkInsertStatementBody changes, all five casts in this group must change together.
		ExitNodeInsertStatementBody((SqlInsertStatementBody)node, ctx);
	}

	/// <summary>
	/// Entry method to the <see cref="SparkReplaceWhereClause"/> node delegation methods
	/// </summary>
	[DelegateRequestAttribute(2, 46, VisitorRequest.Visit)]
	protected virtual void VisitReplaceWhereClause(SparkReplaceWhereClause node, TContext ctx)
	{
		// SparkReplaceWhereClause goes straight to the generic Compound hooks rather than to a
		// named SQL base node. No cast is needed because the target has a different name, so this
		// method can never be chosen again by overload resolution.
		VisitCompound(node, ctx);
	}

	/// <summary>
	/// Because all five stages end up in the Compound hooks, a handler written for Compound also
	/// runs for replace-where clauses. That holds unless one of these methods is overridden.
	/// </summary>
	[DelegateRequestAttribute(2, 46, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReplaceWhereClause(SparkReplaceWhereClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 46, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReplaceWhereClause(SparkReplaceWhereClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 46, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReplaceWhereClause(SparkReplaceWhereClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 46, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReplaceWhereClause(SparkReplaceWhereClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

    /// <summary>
    /// Entry method to the <see cref="SparkMergeInsertSpecification"/> node delegation methods
    /// </summary>
    [DelegateRequestAttribute(2, 47, VisitorRequest.Visit)]
	protected virtual void VisitMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
	{
		// The cast makes the compiler choose the VisitMergeQuerySpecification overload that takes
		// SqlMergeQuerySpecification. Spark merge inserts therefore reach the general merge query
		// handling at the Visit stage.
		VisitMergeQuerySpecification((SqlMergeQuerySpecification)node, ctx);
	}

	[DelegateRequestAttribute(2, 47, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
	{
		// This call passes node without a cast, so the overload is chosen from the static type
		// SparkMergeInsertSpecification. It still cannot loop back here, because the method name
		// differs.
		BeforeChildrenMergeQuerySpecification(node, ctx);
	}

	[DelegateRequestAttribute(2, 47, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
	{
		AfterChildrenMergeQuerySpecification(node, ctx);
	}

	[DelegateRequestAttribute(2, 47, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
	{
		EnterNodeMergeQuerySpecification(node, ctx);
	}

	[DelegateRequestAttribute(2, 47, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
	{
		ExitNodeMergeQuerySpecification(node, ctx);
	}

    /// <summary>
    /// Entry method to the <see cref="SparkMergeUpdateSpecification"/> node delegation methods
    /// </summary>
    [DelegateRequestAttribute(2, 48, VisitorRequest.Visit)]
	protected virtual void VisitMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
	{
		// The cast is essential because the target has the same name. Without it, this method
		// would be chosen again and would recurse without end.
		VisitMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
	}

	[DelegateRequestAttribute(2, 48, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
	{
		// The same self-recursion guard applies to each of the other MergeUpdateSpecification
		// stages. A Spark merge update therefore reaches the SqlMergeUpdateSpecification handlers
		// exactly once per stage.
		BeforeChildrenMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
	}

	[DelegateRequestAttribute(2, 48, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
	{
		AfterChildrenMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
	}

	[DelegateRequestAttribute(2, 48, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
	{
		EnterNodeMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
	}

	[DelegateRequestAttribute(2, 48, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
	{
		ExitNodeMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
	}

    /// <summary>
    /// Entry method to the <see cref="SparkSelectExceptClause"/> node delegation methods
    /// </summary>
    [DelegateRequestAttribute(2, 49, VisitorRequest.Visit)]
	protected virtual void VisitSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
	{
		// Except clauses of a select are routed to the SelectBodyClause hooks. Overriding
		// VisitSelectBodyClause therefore also affects SparkSelectExceptClause, unless this method
		// is overridden as well.
		VisitSelectBodyClause(node, ctx);
	}

	[DelegateRequestAttribute(2, 49, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
	{
		BeforeChildrenSelectBodyClause(node, ctx);
	}

	[DelegateRequestAttribute(2, 49, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
	{
		AfterChildrenSelectBodyClause(node, ctx);
	}

	[DelegateRequestAttribute(2, 49, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
	{
		// Inside the SelectBodyClause hooks, the only way to recognise an except clause is to
		// check the runtime type of node. Another option is to override this EnterNode method.
		EnterNodeSelectBodyClause(node, ctx);
	}

	[DelegateRequestAttribute(2, 49, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
	{
		ExitNodeSelectBodyClause(node, ctx);
	}

    /// <summary>
    /// Entry method to the <see cref="SparkFromInSchema"/> node delegation methods
    /// </summary>
    [DelegateRequestAttribute(2, 50, VisitorRequest.Visit)]
	protected virtual void VisitFromInSchema(SparkFromInSchema node, TContext ctx)
	{
		// This call casts to SqlStat, while the other stages of SparkFromInSchema pass node
		// directly. Both forms reach the Stat hooks, since no Stat method shares this method's
		// name.
		VisitStat((SqlStat)node, ctx);
	}

	[DelegateRequestAttribute(2, 50, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenFromInSchema(SparkFromInSchema node, TContext ctx)
	{
		BeforeChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 50, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenFromInSchema(SparkFromInSchema node, TContext ctx)
	{
		AfterChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 50, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeFromInSchema(SparkFromInSchema node, TContext ctx)
	{
		EnterNodeStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 50, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeFromInSchema(SparkFromInSchema node, TContext ctx)
	{
		ExitNodeStat(node, ctx);
	}

	/// <summary>
	/// Entry method to the <see cref="SparkLikeSqlNameOrRegex"/> node delegation methods
	/// </summary>
	[DelegateRequestAttribute(2, 51, VisitorRequest.Visit)]
	protected virtual void VisitLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
	{
		// SparkLikeSqlNameOrRegex, SparkShowFunctions and SparkShowTablesViews all collapse onto
		// the Stat hooks. Code that must treat them differently needs either overrides at this
		// level or type checks inside the Stat handlers.
		VisitStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 51, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
	{
		BeforeChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 51, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
	{
		AfterChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 51, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
	{
		EnterNodeStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 51, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
	{
		ExitNodeStat(node, ctx);
	}

    /// <summary>
    /// Entry method to the <see cref="SparkShowFunctions"/> node delegation methods
    /// </summary>
    [DelegateRequestAttribute(2, 52, VisitorRequest.Visit)]
	protected virtual void VisitShowFunctions(SparkShowFunctions node, TContext ctx)
	{
		// For SHOW FUNCTIONS nodes, every stage of the Stat hooks runs with the same ctx the
		// traversal supplied. This code neither creates nor alters any context for them.
		VisitStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 52, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenShowFunctions(SparkShowFunctions node, TContext ctx)
	{
		BeforeChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 52, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenShowFunctions(SparkShowFunctions node, TContext ctx)
	{
		AfterChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 52, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeShowFunctions(SparkShowFunctions node, TContext ctx)
	{
		EnterNodeStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 52, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeShowFunctions(SparkShowFunctions node, TContext ctx)
	{
		ExitNodeStat(node, ctx);
	}

    /// <summary>
    /// Entry method to the <see cref="SparkShowTablesViews"/> node delegation methods
    /// </summary>
    [DelegateRequestAttribute(2, 53, VisitorRequest.Visit)]
	protected virtual void VisitShowTablesViews(SparkShowTablesViews node, TContext ctx)
	{
		// SparkShowTablesViews follows the same Stat routing as the two groups before it. The
		// attribute number 53 is what separates its stage methods from theirs.
		VisitStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 53, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenShowTablesViews(SparkShowTablesViews node, TContext ctx)
	{
		BeforeChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 53, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenShowTablesViews(SparkShowTablesViews node, TContext ctx)
	{
		AfterChildrenStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 53, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeShowTablesViews(SparkShowTablesViews node, TContext ctx)
	{
		EnterNodeStat(node, ctx);
	}

	[DelegateRequestAttribute(2, 53, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeShowTablesViews(SparkShowTablesViews node, TContext ctx)
	{
		ExitNodeStat(node, ctx);
	}

	/// <summary>
	/// Entry method to the <see cref="SparkAsColumnNameTypes"/> node delegation methods
	/// </summary>
	[DelegateRequestAttribute(2, 54, VisitorRequest.Visit)]
	protected virtual void VisitAsColumnNameTypes(SparkAsColumnNameTypes node, TContext ctx)
	{
		// Column-name-and-type lists are handled as plain compound nodes. Nothing specific to
		// their contents happens here.
		VisitCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 54, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAsColumnNameTypes(SparkAsColumnNameTypes node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 54, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAsColumnNameTypes(SparkAsColumnNameTypes node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 54, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAsColumnNameTypes(SparkAsColumnNameTypes node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 54, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAsColumnNameTypes(SparkAsColumnNameTypes node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

    /// <summary>
    /// Entry method to the <see cref="SparkComment"/> node delegation methods
    /// </summary>
    [DelegateRequestAttribute(2, 55, VisitorRequest.Visit)]
	protected virtual void VisitComment(SparkComment node, TContext ctx)
	{
		// SparkComment is treated as a column alteration. The cast selects the
		// SqlAlterColumnAction overload, so comment nodes also reach any handler written for other
		// column actions.
		VisitAlterColumnAction((SqlAlterColumnAction)node, ctx);
	}

	[DelegateRequestAttribute(2, 55, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenComment(SparkComment node, TContext ctx)
	{
		BeforeChildrenAlterColumnAction((SqlAlterColumnAction)node, ctx);
	}

	[DelegateRequestAttribute(2, 55, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenComment(SparkComment node, TContext ctx)
	{
		// Each stage of SparkComment casts in the same way. A change to the SqlAlterColumnAction
		// overloads affects all five of these methods.
		AfterChildrenAlterColumnAction((SqlAlterColumnAction)node, ctx);
	}

	[DelegateRequestAttribute(2, 55, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeComment(SparkComment node, TContext ctx)
	{
		EnterNodeAlterColumnAction((SqlAlterColumnAction)node, ctx);
	}

	[DelegateRequestAttribute(2, 55, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeComment(SparkComment node, TContext ctx)
	{
		ExitNodeAlterColumnAction((SqlAlterColumnAction)node, ctx);
	}

	/// <summary>
	/// Entry method to the <see cref="SparkConcatStat"/> node delegation methods
	/// </summary>
	[DelegateRequestAttribute(2, 56, VisitorRequest.Visit)]
	protected virtual void VisitConcatStat(SparkConcatStat node, TContext ctx)
	{
		// SparkConcatStat is forwarded to the Compound hooks, like the replace-where and
		// column-type nodes above. Those nodes cannot be told apart by which Compound method runs.
		VisitCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 56, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenConcatStat(SparkConcatStat node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 56, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenConcatStat(SparkConcatStat node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 56, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeConcatStat(SparkConcatStat node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 56, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeConcatStat(SparkConcatStat node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Entry method to the <see cref="SparkDatabaseProperties"/> node delegation methods
	/// </summary>
	[DelegateRequestAttribute(2, 57, VisitorRequest.Visit)]
	protected virtual void VisitDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
	{
		// Database property lists also share the Compound hooks. Overriding here is the place to
		// intercept them before the generic compound handling runs.
		VisitCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 57, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 57, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 57, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(2, 57, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

    /// <summary>
    /// Entry method to the <see cref="SparkDeleteStatement"/> node delegation methods
    /// </summary>
    [DelegateRequestAttribute(2, 58, VisitorRequest.Visit)]
	protected virtual void VisitDeleteStatement(SparkDeleteStatement node, TContext ctx)
	{
		// The cast sends the Spark delete statement to the SqlDeleteStatement overload. Without
		// it, this same-named method would call itself.
		VisitDeleteStatement((SqlDeleteStatement)node, ctx);
	}

	[DelegateRequestAttribute(2, 58, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDeleteStatement(SparkDeleteStatement node, TContext ctx)
	{
		BeforeChildrenDeleteStatement((SqlDeleteStatement)node, ctx);
	}

	[DelegateRequestAttribute(2, 58, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDeleteStatement(SparkDeleteStatement node, TContext ctx)
	{
		AfterChildrenDeleteStatement((SqlDeleteStatement)node, ctx);
	}

	[DelegateRequestAttribute(2, 58, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDeleteStatement(SparkDeleteStatement node, TContext ctx)
	{
		EnterNodeDeleteStatement((SqlDeleteStatement)node, ctx);
	}

	[DelegateRequestAttribute(2, 58, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDeleteStatement(SparkDeleteStatement node, TContext ctx)
	{
		// ExitNode is the last stage in this group, and it follows the same cast rule as the other
		// four DeleteStatement methods.
		ExitNodeDeleteStatement((SqlDeleteStatement)node, ctx);
	}

    /// <summary>
    /// Entry method to the <see cref="SparkLateralView"/> node delegation methods
    /// </summary>
    [DelegateRequestAttribute(2, 59, VisitorRequest.Visit)]
	protected virtual void VisitLateralView(SparkLateralView node, TContext ctx)
	{
		// SparkLateralView is cast to HvLateralView, so its Visit stage reuses the handling from
		// the Hv layer that this class inherits. Only the Visit stage has a Spark-specific method
		// in this group.
		VisitLateralView((HvLateralView)node, ctx);
	}


}
