/*
 * Maps a series of DB2 syntax-tree node types onto more general handlers for a visitor that works
 * in named phases. Each method carries a DelegateRequest attribute whose last argument names the
 * phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. The method passes the node
 * and context unchanged to the handler for the same phase of a broader kind: compound, statement,
 * data type, or another DB2 node. Every handler is protected virtual, so a subclass can replace
 * one phase of one node type and leave all the others on their default forwarding. The class is
 * abstract, so these members run only through a concrete subclass that supplies TContext.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using static Zenletia.Common.Visitor.VisitorRequest;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Cursor value constructors are treated as compound nodes in these three phases. Whatever
        /// the compound handlers do with ctx therefore applies to them as well.
        /// </summary>
        [DelegateRequest(1, 429, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorValueConstructor(Db2CursorValueConstructor node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Overriding this replaces only the enter phase for cursor value constructors. The other
        /// two phases keep calling the compound handlers. Call base from the override to keep the
        /// compound behaviour too.
        /// </summary>
        [DelegateRequest(1, 429, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorValueConstructor(Db2CursorValueConstructor node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// The exit phase pairs with EnterNodeCompound above. Keep the two in step if either is
        /// changed, so anything set up on entry is closed on exit by the same kind of handler.
        /// </summary>
        [DelegateRequest(1, 429, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorValueConstructor(Db2CursorValueConstructor node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Return-codes declarations go to the statement handlers, not the compound ones.
        /// Overriding VisitStat or another Stat phase in a subclass therefore changes how these
        /// declarations are handled as well.
        /// </summary>
        [DelegateRequest(1, 430, VisitorRequest.Visit)]
        protected virtual void VisitReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => VisitStat(node, ctx);
        /// <summary>
        /// The before-children phase keeps the statement routing. A declaration is handled the same
        /// way in every phase unless one of these methods is overridden.
        /// </summary>
        [DelegateRequest(1, 430, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => BeforeChildrenStat(node, ctx);
        /// <summary>
        /// The after-children phase forwards to the statement handler for the same phase. Mixing
        /// kinds across phases, such as Stat here and Compound elsewhere, would split one node's
        /// handling between unrelated handlers.
        /// </summary>
        [DelegateRequest(1, 430, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => AfterChildrenStat(node, ctx);
        /// <summary>
        /// Entering a return-codes declaration runs the statement enter handler. Its counterpart is
        /// the exit handler two methods below.
        /// </summary>
        [DelegateRequest(1, 430, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => EnterNodeStat(node, ctx);
        [DelegateRequest(1, 430, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnCodesDeclaration(Db2ReturnCodesDeclaration node, TContext ctx) => ExitNodeStat(node, ctx);
        /// <summary>
        /// Result-set variable declarations go to the data-type handlers. The node is passed as it
        /// is, so this compiles only because Db2VariableDeclarationResultSet converts implicitly to
        /// the node type VisitDataType accepts.
        /// </summary>
        [DelegateRequest(1, 431, VisitorRequest.Visit)]
        protected virtual void VisitVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => VisitDataType(node, ctx);
        /// <summary>
        /// Before-children for result-set declarations follows the data-type routing chosen above.
        /// </summary>
        [DelegateRequest(1, 431, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => BeforeChildrenDataType(node, ctx);
        [DelegateRequest(1, 431, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => AfterChildrenDataType(node, ctx);
        /// <summary>
        /// Entering and exiting follow the same data-type routing. A subclass that changes only one
        /// of them breaks the symmetry between the two phases for this node type.
        /// </summary>
        [DelegateRequest(1, 431, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => EnterNodeDataType(node, ctx);
        [DelegateRequest(1, 431, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVariableDeclarationResultSet(Db2VariableDeclarationResultSet node, TContext ctx) => ExitNodeDataType(node, ctx);

        /// <summary>
        /// From here each node type has all five phases, with the body on its own line. Every one
        /// forwards to the compound handler of the same phase, so overriding, for example,
        /// VisitCompound changes the default for all of these node types at once.
        /// </summary>
        [DelegateRequest(1, 515, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => VisitCompound(node, ctx);
        /// <summary>
        /// For alter-table alter keywords, only the compound before-children handler runs here. Any
        /// keyword-specific work belongs in an override.
        /// </summary>
        [DelegateRequest(1, 515, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 515, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 515, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 515, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableAlterKeyword(Db2AlterTableAlterKeyword node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Column actions of alter-nickname nodes share the compound routing. Their attribute's
        /// second argument differs from the previous group's and is the same across this node's
        /// five methods.
        /// </summary>
        [DelegateRequest(1, 516, VisitorRequest.Visit)]
        protected virtual void VisitAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 516, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 516, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 516, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 516, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterNicknameColumnActions(Db2AlterNicknameColumnActions node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// The required-statements node of an alter nickname is handled as a compound, not as a
        /// statement. VisitStat overrides therefore do not reach it.
        /// </summary>
        [DelegateRequest(1, 517, VisitorRequest.Visit)]
        protected virtual void VisitAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 517, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 517, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 517, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 517, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterNicknameRequiredStatements(Db2AlterNicknameRequiredStatements node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Create-index options are handled as compounds in all five phases. Overriding one phase
        /// here leaves the other four on the compound defaults.
        /// </summary>
        [DelegateRequest(1, 518, VisitorRequest.Visit)]
        protected virtual void VisitCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 518, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 518, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 518, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 518, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateIndexOption(Db2CreateIndexOption node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Using-specification values forward like the rest. Changing the called handler name
        /// changes which base behaviour the phase gets, while the attribute keeps the phase itself
        /// the same.
        /// </summary>
        [DelegateRequest(1, 519, VisitorRequest.Visit)]
        protected virtual void VisitUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 519, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 519, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 519, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 519, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingSpecificationValue(Db2UsingSpecificationValue node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Stogroup elements of a using clause forward to the compound handlers in all five phases.
        /// </summary>
        [DelegateRequest(1, 520, VisitorRequest.Visit)]
        protected virtual void VisitUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 520, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 520, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 520, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 520, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingStogroupElement(Db2UsingStogroupElement node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Distribution nodes follow the same compound pattern, with one method per phase.
        /// </summary>
        [DelegateRequest(1, 521, VisitorRequest.Visit)]
        protected virtual void VisitDistribution(Db2Distribution node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 521, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistribution(Db2Distribution node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 521, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistribution(Db2Distribution node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 521, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistribution(Db2Distribution node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 521, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistribution(Db2Distribution node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Distribution clause options are written on single lines but behave like the multi-line
        /// forms around them. Each phase forwards to the compound handler of the same name.
        /// </summary>
        [DelegateRequest(1, 522, VisitorRequest.Visit)]
        protected virtual void VisitDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 522, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 522, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 522, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 522, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributionClauseOption(Db2DistributionClauseOption node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Distribution clause values are routed to the compound handlers. They do not go through
        /// the option handlers above, so overriding an option handler does not affect values.
        /// </summary>
        [DelegateRequest(1, 523, VisitorRequest.Visit)]
        protected virtual void VisitDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 523, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 523, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 523, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 523, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributionClauseValue(Db2DistributionClauseValue node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Ending clauses forward to the compound handlers in all five phases.
        /// </summary>
        [DelegateRequest(1, 524, VisitorRequest.Visit)]
        protected virtual void VisitEndingClause(Db2EndingClause node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 524, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEndingClause(Db2EndingClause node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 524, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEndingClause(Db2EndingClause node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 524, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEndingClause(Db2EndingClause node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 524, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEndingClause(Db2EndingClause node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// This is a two-step chain: a row-using organize node first goes to the organize-by-value
        /// handler for the same phase, and by default that handler goes on to the compound one.
        /// Because the inner call is virtual, an override of VisitOrganizeByValue applies to both
        /// node types. Visiting a Db2OrganizeByRowUsing runs this method, then the override, and
        /// reaches VisitCompound only if the override calls base. The call also compiles only
        /// because the node converts implicitly to Db2OrganizeByValue.
        /// </summary>
        [DelegateRequest(1, 525, VisitorRequest.Visit)]
        protected virtual void VisitOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => VisitOrganizeByValue(node, ctx);
        /// <summary>
        /// Before-children for row-using nodes takes the same two-step path through the
        /// organize-by-value handler.
        /// </summary>
        [DelegateRequest(1, 525, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => BeforeChildrenOrganizeByValue(node, ctx);
        /// <summary>
        /// After-children is chained through BeforeChildren's sibling in the same way: row-using
        /// goes to organize-by-value, then to compound.
        /// </summary>
        [DelegateRequest(1, 525, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => AfterChildrenOrganizeByValue(node, ctx);
        /// <summary>
        /// To give row-using nodes entry handling of their own without changing organize-by-value
        /// nodes, override this method rather than EnterNodeOrganizeByValue.
        /// </summary>
        [DelegateRequest(1, 525, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => EnterNodeOrganizeByValue(node, ctx);
        [DelegateRequest(1, 525, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrganizeByRowUsing(Db2OrganizeByRowUsing node, TContext ctx)
                    => ExitNodeOrganizeByValue(node, ctx);

        /// <summary>
        /// This is the lower link of the chain above. Overriding it changes organize-by-value nodes
        /// and, unless the row-using handlers are overridden too, row-using nodes as well.
        /// </summary>
        [DelegateRequest(1, 526, VisitorRequest.Visit)]
        protected virtual void VisitOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => VisitCompound(node, ctx);
        /// <summary>
        /// Row-using nodes also reach the compound handler through this method, as well as
        /// organize-by-value nodes directly.
        /// </summary>
        [DelegateRequest(1, 526, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 526, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 526, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        /// <summary>
        /// This is the end of both exit chains, whether the node was an organize-by-value or a
        /// row-using node.
        /// </summary>
        [DelegateRequest(1, 526, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrganizeByValue(Db2OrganizeByValue node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Partition properties are routed as compounds in all five phases.
        /// </summary>
        [DelegateRequest(1, 527, VisitorRequest.Visit)]
        protected virtual void VisitPartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 527, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 527, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 527, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 527, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionProperty(Db2PartitionProperty node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Refreshable-table options forward to the compound handlers in all five phases.
        /// </summary>
        [DelegateRequest(1, 528, VisitorRequest.Visit)]
        protected virtual void VisitRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 528, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 528, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 528, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 528, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRefreshableTableOption(Db2RefreshableTableOption node, TContext ctx)
                    => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Typed elements forward the visit, before-children, after-children and enter phases to
        /// the matching compound handlers.
        /// </summary>
        [DelegateRequest(1, 529, VisitorRequest.Visit)]
        protected virtual void VisitTypedElement(Db2TypedElement node, TContext ctx)
                    => VisitCompound(node, ctx);
        [DelegateRequest(1, 529, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypedElement(Db2TypedElement node, TContext ctx)
                    => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 529, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypedElement(Db2TypedElement node, TContext ctx)
                    => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// The phase named in the attribute and the handler called agree in every method here. Keep
        /// them paired when adding or editing a handler, because tagging this EnterNode while
        /// calling another phase's compound handler would run the wrong base behaviour at entry.
        /// </summary>
        [DelegateRequest(1, 529, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypedElement(Db2TypedElement node, TContext ctx)
                    => EnterNodeCompound(node, ctx);
    }
}
