/*
 * Routes visitor callbacks for ANSI SQL syntax tree nodes to overridable methods. Each node type
 * gets five hooks, tagged by DelegateProviderBase.DelegateRequest attributes for the Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode phases. Every default hook shown does no
 * work of its own: it passes the same node and context to the same-phase hook of a broader node
 * kind, such as AlterStatement, AlterColumnAction, AddColumnElement, Compound,
 * AlterIdentityColumnSpecification or DropTableElement. A subclass can handle a whole family by
 * overriding the broad hook, or single out one node type by overriding its specific hook. TContext
 * is passed along unchanged, so traversal state lives in that context or in the subclass.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System.Data.Common;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using System.Collections.Concurrent;
    
    [DelegateProviderBase.DelegateProviderRoot(0, 992)]
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The parameterless constructor binds the provider to the shared
        /// SqlLanguageServices.Instance. Subclasses that need other language services use the
        /// constructor below instead.
        /// </summary>
        protected SqlDelegateProvider() : base(SqlLanguageServices.Instance)
        {
        }

        /// <summary>
        /// Hands the given language services straight to DelegateProviderBase. No null check is
        /// made here, so any check on the argument is left to the base constructor.
        /// </summary>
        protected SqlDelegateProvider(LanguageServices language) : base(language)
        {
        }

        // AlterRoutineStatement
        [DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.Visit)]
        protected virtual void VisitAlterRoutineStatement(Miberia.AnsiSql.AST.SqlAlterRoutineStatement node, TContext ctx)
        {
            // The default Visit for an ALTER routine statement defers to VisitAlterStatement. A
            // subclass that overrides only the broad alter-statement hook therefore still sees
            // routine alterations. Override this method to treat them separately.
            this.VisitAlterStatement(node, ctx);
        }
        
        /// <summary>
        /// The five hooks of one node type share the same second attribute argument, which is 0 for
        /// this type. That argument rises by one for each node type through the file, from 0 here
        /// to 17 at the last block.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterRoutineStatement(Miberia.AnsiSql.AST.SqlAlterRoutineStatement node, TContext ctx)
        {
            // The phase is kept across the forward. A BeforeChildren event for this node only ever
            // reaches BeforeChildrenAlterStatement, never a hook of another phase.
            this.BeforeChildrenAlterStatement(node, ctx);
        }

        /// <summary>
        /// AfterChildren mirrors the BeforeChildren forward above. Overriding only one of the pair
        /// leaves the other still routed to the broad alter-statement handling.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterRoutineStatement(Miberia.AnsiSql.AST.SqlAlterRoutineStatement node, TContext ctx)
        {
            this.AfterChildrenAlterStatement(node, ctx);
        }

        /// <summary>
        /// No null check is done on node or ctx in any of these forwards. Whatever arrives is
        /// handed on as it is, and the receiving hook deals with it.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterRoutineStatement(Miberia.AnsiSql.AST.SqlAlterRoutineStatement node, TContext ctx)
        {
            // The EnterNode forward uses the same parent as the Visit forward, so all five phases
            // of this node type converge on the AlterStatement family.
            this.EnterNodeAlterStatement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterRoutineStatement(Miberia.AnsiSql.AST.SqlAlterRoutineStatement node, TContext ctx)
        {
            // The ExitNode default likewise ends in the alter-statement family. Overriding
            // ExitNodeAlterStatement therefore also affects routine and sequence alterations that
            // do not override this hook.
            this.ExitNodeAlterStatement(node, ctx);
        }

        // AlterSequenceStatement
        [DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.Visit)]
        protected virtual void VisitAlterSequenceStatement(Miberia.AnsiSql.AST.SqlAlterSequenceStatement node, TContext ctx)
        {
            // ALTER SEQUENCE statements take the same parent route as ALTER routine statements.
            // Both land in VisitAlterStatement unless one of these specific hooks is overridden.
            this.VisitAlterStatement(node, ctx);
        }
        
        /// <summary>
        /// This block's second attribute argument is 1, shared by all five of its hooks, one above
        /// the routine-statement block.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSequenceStatement(Miberia.AnsiSql.AST.SqlAlterSequenceStatement node, TContext ctx)
        {
            this.BeforeChildrenAlterStatement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSequenceStatement(Miberia.AnsiSql.AST.SqlAlterSequenceStatement node, TContext ctx)
        {
            // The sequence-specific AfterChildren hook adds nothing before or after forwarding. An
            // override can still run its own code and then call the broad hook, keeping the family
            // behaviour.
            this.AfterChildrenAlterStatement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSequenceStatement(Miberia.AnsiSql.AST.SqlAlterSequenceStatement node, TContext ctx)
        {
            this.EnterNodeAlterStatement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSequenceStatement(Miberia.AnsiSql.AST.SqlAlterSequenceStatement node, TContext ctx)
        {
            this.ExitNodeAlterStatement(node, ctx);
        }

        // AddColumnTableElement
        [DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.Visit)]
        protected virtual void VisitAddColumnTableElement(Miberia.AnsiSql.AST.SqlAddColumnTableElement node, TContext ctx)
        {
            // An added table column is routed to the AddColumnElement hooks, not to the
            // alter-column-action family. Overrides of AlterColumnAction hooks never see this node
            // through the default path.
            this.VisitAddColumnElement(node, ctx);
        }
        
        /// <summary>
        /// Argument 2 marks this block. As with every block here, BeforeChildren forwards to the
        /// same broad kind as Visit.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAddColumnTableElement(Miberia.AnsiSql.AST.SqlAddColumnTableElement node, TContext ctx)
        {
            this.BeforeChildrenAddColumnElement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAddColumnTableElement(Miberia.AnsiSql.AST.SqlAddColumnTableElement node, TContext ctx)
        {
            this.AfterChildrenAddColumnElement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAddColumnTableElement(Miberia.AnsiSql.AST.SqlAddColumnTableElement node, TContext ctx)
        {
            // EnterNode for an added table column defers to EnterNodeAddColumnElement. Node-entry
            // logic shared by every add-column element can sit in that single broad hook.
            this.EnterNodeAddColumnElement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAddColumnTableElement(Miberia.AnsiSql.AST.SqlAddColumnTableElement node, TContext ctx)
        {
            this.ExitNodeAddColumnElement(node, ctx);
        }

        // AddColumnScopeClause
        [DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.Visit)]
        protected virtual void VisitAddColumnScopeClause(Miberia.AnsiSql.AST.SqlAddColumnScopeClause node, TContext ctx)
        {
            // Adding a column scope counts as an alter-column action: each of its five hooks
            // forwards to the matching AlterColumnAction hook.
            this.VisitAlterColumnAction(node, ctx);
        }
        
        /// <summary>
        /// Argument 3 groups these hooks. The Visit hook above carries the same value with
        /// VisitorRequest.Visit instead of BeforeChildren.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAddColumnScopeClause(Miberia.AnsiSql.AST.SqlAddColumnScopeClause node, TContext ctx)
        {
            this.BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAddColumnScopeClause(Miberia.AnsiSql.AST.SqlAddColumnScopeClause node, TContext ctx)
        {
            this.AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAddColumnScopeClause(Miberia.AnsiSql.AST.SqlAddColumnScopeClause node, TContext ctx)
        {
            this.EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAddColumnScopeClause(Miberia.AnsiSql.AST.SqlAddColumnScopeClause node, TContext ctx)
        {
            this.ExitNodeAlterColumnAction(node, ctx);
        }

        // AlterColumnDataTypeClause
        [DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.Visit)]
        protected virtual void VisitAlterColumnDataTypeClause(Miberia.AnsiSql.AST.SqlAlterColumnDataTypeClause node, TContext ctx)
        {
            // Changing a column's data type is another alter-column action. Its default path is
            // the same as the scope clause above, so one override of VisitAlterColumnAction covers
            // both.
            this.VisitAlterColumnAction(node, ctx);
        }
        
        /// <summary>
        /// Block 4. BeforeChildren and AfterChildren here both fall through to the
        /// AlterColumnAction pair, so hooks around the children can be written once for all such
        /// actions.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterColumnDataTypeClause(Miberia.AnsiSql.AST.SqlAlterColumnDataTypeClause node, TContext ctx)
        {
            this.BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterColumnDataTypeClause(Miberia.AnsiSql.AST.SqlAlterColumnDataTypeClause node, TContext ctx)
        {
            this.AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterColumnDataTypeClause(Miberia.AnsiSql.AST.SqlAlterColumnDataTypeClause node, TContext ctx)
        {
            this.EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterColumnDataTypeClause(Miberia.AnsiSql.AST.SqlAlterColumnDataTypeClause node, TContext ctx)
        {
            this.ExitNodeAlterColumnAction(node, ctx);
        }

        // AlterDropColumnDefaultClause
        [DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.Visit)]
        protected virtual void VisitAlterDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause node, TContext ctx)
        {
            // Unlike AlterTableDropColumnDefaultClause further down, this drop-default clause
            // forwards to the Compound hooks rather than to AlterColumnAction. An override of
            // VisitAlterColumnAction is therefore not reached for this node type.
            this.VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Block 5. Every phase of this node goes to the Compound hooks, matching the Visit forward
        /// above.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause node, TContext ctx)
        {
            // EnterNodeCompound receives this node, so generic compound-node handling also runs
            // for it unless this hook is overridden without calling the base.
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        // AlterIdentityColumnSpecification1
        [DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.Visit)]
        protected virtual void VisitAlterIdentityColumnSpecification1(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification1 node, TContext ctx)
        {
            // The numbered identity-column specification variants 1 and 2 both collapse into the
            // same AlterIdentityColumnSpecification hooks. Shared handling belongs there, and
            // variant-specific handling in these methods.
            this.VisitAlterIdentityColumnSpecification(node, ctx);
        }
        
        /// <summary>
        /// Block 6, the first identity variant. Its BeforeChildren default matches the one for
        /// variant 2 below.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterIdentityColumnSpecification1(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification1 node, TContext ctx)
        {
            this.BeforeChildrenAlterIdentityColumnSpecification(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterIdentityColumnSpecification1(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification1 node, TContext ctx)
        {
            this.AfterChildrenAlterIdentityColumnSpecification(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterIdentityColumnSpecification1(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification1 node, TContext ctx)
        {
            this.EnterNodeAlterIdentityColumnSpecification(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterIdentityColumnSpecification1(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification1 node, TContext ctx)
        {
            this.ExitNodeAlterIdentityColumnSpecification(node, ctx);
        }

        // AlterIdentityColumnSpecification2
        [DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.Visit)]
        protected virtual void VisitAlterIdentityColumnSpecification2(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification2 node, TContext ctx)
        {
            // Same forward as variant 1. For example, overriding only
            // VisitAlterIdentityColumnSpecification1 changes variant 1, while variant 2 still
            // reaches VisitAlterIdentityColumnSpecification.
            this.VisitAlterIdentityColumnSpecification(node, ctx);
        }
        
        /// <summary>
        /// Block 7, the second identity variant, one above variant 1's block 6.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterIdentityColumnSpecification2(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification2 node, TContext ctx)
        {
            this.BeforeChildrenAlterIdentityColumnSpecification(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterIdentityColumnSpecification2(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification2 node, TContext ctx)
        {
            this.AfterChildrenAlterIdentityColumnSpecification(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterIdentityColumnSpecification2(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification2 node, TContext ctx)
        {
            this.EnterNodeAlterIdentityColumnSpecification(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterIdentityColumnSpecification2(Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification2 node, TContext ctx)
        {
            // ExitNode for variant 2 also ends in the broad identity hook, so exit handling for
            // both variants can live in ExitNodeAlterIdentityColumnSpecification.
            this.ExitNodeAlterIdentityColumnSpecification(node, ctx);
        }

        // AlterTableDropColumnDefaultClause
        [DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterTableDropColumnDefaultClause node, TContext ctx)
        {
            // This drop-default clause joins the AlterColumnAction family, whereas
            // AlterDropColumnDefaultClause goes to Compound. Code that must react to dropping a
            // column default has to cover both routes to see both node types.
            this.VisitAlterColumnAction(node, ctx);
        }
        
        /// <summary>
        /// Block 8. Each of its phases keeps to the AlterColumnAction family, in contrast to block
        /// 5.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterTableDropColumnDefaultClause node, TContext ctx)
        {
            this.BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterTableDropColumnDefaultClause node, TContext ctx)
        {
            this.AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterTableDropColumnDefaultClause node, TContext ctx)
        {
            this.EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableDropColumnDefaultClause(Miberia.AnsiSql.AST.SqlAlterTableDropColumnDefaultClause node, TContext ctx)
        {
            this.ExitNodeAlterColumnAction(node, ctx);
        }

        // DropColumnNotNullClause
        [DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.Visit)]
        protected virtual void VisitDropColumnNotNullClause(Miberia.AnsiSql.AST.SqlDropColumnNotNullClause node, TContext ctx)
        {
            // DROP NOT NULL on a column forwards to the alter-column-action hooks, as its
            // counterpart SetColumnNotNullClause does further down.
            this.VisitAlterColumnAction(node, ctx);
        }
        
        /// <summary>
        /// Block 9. The BeforeChildren forward matches every other alter-column action in the file.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropColumnNotNullClause(Miberia.AnsiSql.AST.SqlDropColumnNotNullClause node, TContext ctx)
        {
            this.BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropColumnNotNullClause(Miberia.AnsiSql.AST.SqlDropColumnNotNullClause node, TContext ctx)
        {
            this.AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropColumnNotNullClause(Miberia.AnsiSql.AST.SqlDropColumnNotNullClause node, TContext ctx)
        {
            this.EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropColumnNotNullClause(Miberia.AnsiSql.AST.SqlDropColumnNotNullClause node, TContext ctx)
        {
            this.ExitNodeAlterColumnAction(node, ctx);
        }

        // DropColumnScopeClause
        [DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.Visit)]
        protected virtual void VisitDropColumnScopeClause(Miberia.AnsiSql.AST.SqlDropColumnScopeClause node, TContext ctx)
        {
            // Dropping a column scope mirrors AddColumnScopeClause: both end in the same
            // AlterColumnAction hooks. The broad hook can tell them apart only by checking the
            // node's runtime type.
            this.VisitAlterColumnAction(node, ctx);
        }
        
        /// <summary>
        /// Block 10, paired in shape with block 3 for adding a scope.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropColumnScopeClause(Miberia.AnsiSql.AST.SqlDropColumnScopeClause node, TContext ctx)
        {
            this.BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropColumnScopeClause(Miberia.AnsiSql.AST.SqlDropColumnScopeClause node, TContext ctx)
        {
            this.AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropColumnScopeClause(Miberia.AnsiSql.AST.SqlDropColumnScopeClause node, TContext ctx)
        {
            this.EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropColumnScopeClause(Miberia.AnsiSql.AST.SqlDropColumnScopeClause node, TContext ctx)
        {
            this.ExitNodeAlterColumnAction(node, ctx);
        }

        // DropGenerationExpressionClause
        [DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.Visit)]
        protected virtual void VisitDropGenerationExpressionClause(Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause node, TContext ctx)
        {
            // Dropping a generation expression is also routed to VisitAlterColumnAction by
            // default.
            this.VisitAlterColumnAction(node, ctx);
        }
        
        /// <summary>
        /// Block 11. Like the other alter-column actions, all five phases go to the
        /// AlterColumnAction hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropGenerationExpressionClause(Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause node, TContext ctx)
        {
            this.BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropGenerationExpressionClause(Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause node, TContext ctx)
        {
            this.AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropGenerationExpressionClause(Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause node, TContext ctx)
        {
            this.EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropGenerationExpressionClause(Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause node, TContext ctx)
        {
            this.ExitNodeAlterColumnAction(node, ctx);
        }

        // DropIdentityPropertyClause
        [DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.Visit)]
        protected virtual void VisitDropIdentityPropertyClause(Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause node, TContext ctx)
        {
            // Dropping the identity property is an alter-column action here, not part of the
            // AlterIdentityColumnSpecification family that the numbered variants use.
            this.VisitAlterColumnAction(node, ctx);
        }
        
        /// <summary>
        /// Block 12. Overrides of the identity-specification hooks do not reach this node, because
        /// it forwards to AlterColumnAction instead.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropIdentityPropertyClause(Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause node, TContext ctx)
        {
            this.BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropIdentityPropertyClause(Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause node, TContext ctx)
        {
            this.AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropIdentityPropertyClause(Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause node, TContext ctx)
        {
            this.EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropIdentityPropertyClause(Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause node, TContext ctx)
        {
            this.ExitNodeAlterColumnAction(node, ctx);
        }

        // SetColumnDefaultClause
        [DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.Visit)]
        protected virtual void VisitSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlSetColumnDefaultClause node, TContext ctx)
        {
            // Like AlterDropColumnDefaultClause, this set-default clause forwards to Compound. Its
            // table-level counterpart TableSetColumnDefaultClause goes to AlterColumnAction
            // instead.
            this.VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Block 13. It is the second block in the file whose hooks all forward to the Compound
        /// family.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlSetColumnDefaultClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlSetColumnDefaultClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlSetColumnDefaultClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlSetColumnDefaultClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        // SetColumnNotNullClause
        [DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.Visit)]
        protected virtual void VisitSetColumnNotNullClause(Miberia.AnsiSql.AST.SqlSetColumnNotNullClause node, TContext ctx)
        {
            // SET NOT NULL forwards to VisitAlterColumnAction, alongside DropColumnNotNullClause
            // in block 9.
            this.VisitAlterColumnAction(node, ctx);
        }
        
        /// <summary>
        /// Block 14. An override of BeforeChildrenAlterColumnAction sees both the set and the drop
        /// NOT NULL clauses.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetColumnNotNullClause(Miberia.AnsiSql.AST.SqlSetColumnNotNullClause node, TContext ctx)
        {
            this.BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetColumnNotNullClause(Miberia.AnsiSql.AST.SqlSetColumnNotNullClause node, TContext ctx)
        {
            this.AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetColumnNotNullClause(Miberia.AnsiSql.AST.SqlSetColumnNotNullClause node, TContext ctx)
        {
            this.EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetColumnNotNullClause(Miberia.AnsiSql.AST.SqlSetColumnNotNullClause node, TContext ctx)
        {
            this.ExitNodeAlterColumnAction(node, ctx);
        }

        // TableSetColumnDefaultClause
        [DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.Visit)]
        protected virtual void VisitTableSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlTableSetColumnDefaultClause node, TContext ctx)
        {
            // The table-level set-default clause is an alter-column action, unlike
            // SetColumnDefaultClause in block 13, which goes to Compound.
            this.VisitAlterColumnAction(node, ctx);
        }
        
        /// <summary>
        /// Block 15. These five hooks complete the set of alter-column actions shown in this file.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlTableSetColumnDefaultClause node, TContext ctx)
        {
            this.BeforeChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlTableSetColumnDefaultClause node, TContext ctx)
        {
            this.AfterChildrenAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlTableSetColumnDefaultClause node, TContext ctx)
        {
            this.EnterNodeAlterColumnAction(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableSetColumnDefaultClause(Miberia.AnsiSql.AST.SqlTableSetColumnDefaultClause node, TContext ctx)
        {
            this.ExitNodeAlterColumnAction(node, ctx);
        }

        // DropColumnDefinition
        [DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.Visit)]
        protected virtual void VisitDropColumnDefinition(Miberia.AnsiSql.AST.SqlDropColumnDefinition node, TContext ctx)
        {
            // Dropping a column definition forwards to the DropTableElement family rather than to
            // any alter-column hook.
            this.VisitDropTableElement(node, ctx);
        }
        
        /// <summary>
        /// Block 16. BeforeChildren and the other phases follow the DropTableElement route, like
        /// the Visit hook above.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropColumnDefinition(Miberia.AnsiSql.AST.SqlDropColumnDefinition node, TContext ctx)
        {
            this.BeforeChildrenDropTableElement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropColumnDefinition(Miberia.AnsiSql.AST.SqlDropColumnDefinition node, TContext ctx)
        {
            this.AfterChildrenDropTableElement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropColumnDefinition(Miberia.AnsiSql.AST.SqlDropColumnDefinition node, TContext ctx)
        {
            this.EnterNodeDropTableElement(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropColumnDefinition(Miberia.AnsiSql.AST.SqlDropColumnDefinition node, TContext ctx)
        {
            this.ExitNodeDropTableElement(node, ctx);
        }

        // DropSystemVersioningClause
        [DelegateProviderBase.DelegateRequest(0, 17, VisitorRequest.Visit)]
        protected virtual void VisitDropSystemVersioningClause(Miberia.AnsiSql.AST.SqlDropSystemVersioningClause node, TContext ctx)
        {
            // DROP SYSTEM VERSIONING also defers to VisitDropTableElement, so its default Visit
            // handling is shared with DropColumnDefinition. Its hooks carry the second argument
            // 17.
            this.VisitDropTableElement(node, ctx);
        }
        
    }
}
