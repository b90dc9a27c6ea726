/*
 * Routes visitor callbacks for nineteen SQL syntax-tree node types to the handlers of broader node
 * kinds. Each method carries a DelegateRequest attribute holding 0, a per-type number from 734 to
 * 752, and the VisitorRequest phase it answers: Visit, BeforeChildren, AfterChildren, EnterNode or
 * ExitNode. Every method body makes one call to the same-phase handler of a broader kind, such as
 * Compound, SimpleValueSpecification, WindowFrameStart or DataManipulationLanguage, and passes the
 * node and context on unchanged. A derived provider can override one specific handler to treat a
 * single node type differently, or override the broader handler to affect every type that forwards
 * to it.
 */
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;

using VisitorRequest = Zenletia.Common.Visitor.VisitorRequest;
namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        #region SqlSetOperationPart
        /// <summary>
        /// SqlSetOperationPart gets only EnterNode and ExitNode handlers in this region, both
        /// tagged 734. No Visit, BeforeChildren or AfterChildren handler for it is declared here.
        /// </summary>
        [DelegateRequest(0, 734, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetOperationPart(SqlSetOperationPart node, TContext ctx)
        {
            // Hands the set-operation part to the Compound enter handler, so whatever that handler
            // does on entry also happens for this node kind.
            EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Pairs with the enter handler above under the same number 734. If a subclass overrides
        /// only one of the two without calling base, entry and exit stop going through the same
        /// Compound pair.
        /// </summary>
        [DelegateRequest(0, 734, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetOperationPart(SqlSetOperationPart node, TContext ctx)
        {
            // Ends in ExitNodeCompound, which matches the EnterNodeCompound call made on entry for
            // the same node.
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region SqlSimpleValueSpecificationHostParameterName
        /// <summary>
        /// The four SimpleValueSpecification variants in the next regions, host parameter name,
        /// keyword, literal and name, each use one number for all five phases (735 to 738). Each of
        /// them forwards to the matching SimpleValueSpecification handler.
        /// </summary>
        [DelegateRequest(0, 735, VisitorRequest.Visit)]
        protected virtual void VisitSimpleValueSpecificationHostParameterName(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
        {
            // Worked path: a Visit request for a host-parameter-name node reaches this method,
            // which then calls VisitSimpleValueSpecification with the same node and ctx. An
            // override here that does not call base cuts off that second call.
            VisitSimpleValueSpecification(node, ctx);
        }
        /// <summary>
        /// All five attributes in this region repeat 735. A new phase handler for this node type
        /// would keep that number and change only the VisitorRequest value.
        /// </summary>
        [DelegateRequest(0, 735, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleValueSpecificationHostParameterName(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
        {
            // The ctx argument is handed on as received, so the general handler works on the same
            // context value the dispatcher supplied.
            BeforeChildrenSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 735, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleValueSpecificationHostParameterName(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
        {
            // After-children handling for host parameter names has no logic of its own and relies
            // entirely on the general SimpleValueSpecification version.
            AfterChildrenSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 735, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleValueSpecificationHostParameterName(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
        {
            // Entering a host-parameter-name node is routed like the other phases, to the enter
            // handler of SimpleValueSpecification.
            EnterNodeSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 735, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleValueSpecificationHostParameterName(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
        {
            // Exit mirrors enter, so a subclass that tracks entry and exit in the general handlers
            // sees both ends for this node kind.
            ExitNodeSimpleValueSpecification(node, ctx);
        }
        #endregion
        #region SqlSimpleValueSpecificationKeyword
        /// <summary>
        /// Keyword nodes use number 736 and follow the same five-phase forwarding pattern as the
        /// host-parameter-name region above.
        /// </summary>
        [DelegateRequest(0, 736, VisitorRequest.Visit)]
        protected virtual void VisitSimpleValueSpecificationKeyword(SqlSimpleValueSpecificationKeyword node, TContext ctx)
        {
            // A subclass wanting keyword-only Visit behaviour overrides this method. Overriding
            // VisitSimpleValueSpecification instead also changes host parameter names, literals
            // and names.
            VisitSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 736, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleValueSpecificationKeyword(SqlSimpleValueSpecificationKeyword node, TContext ctx)
        {
            // Before-children work for keywords is delegated to the general
            // SimpleValueSpecification hook with the same node and ctx.
            BeforeChildrenSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 736, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleValueSpecificationKeyword(SqlSimpleValueSpecificationKeyword node, TContext ctx)
        {
            // Forwards after-children handling. No keyword-specific step runs between this call
            // and the caller.
            AfterChildrenSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 736, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleValueSpecificationKeyword(SqlSimpleValueSpecificationKeyword node, TContext ctx)
        {
            // Keyword entry is routed to EnterNodeSimpleValueSpecification, shared with the other
            // three value-specification kinds.
            EnterNodeSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 736, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleValueSpecificationKeyword(SqlSimpleValueSpecificationKeyword node, TContext ctx)
        {
            // Closes the keyword enter/exit pair through the general exit handler.
            ExitNodeSimpleValueSpecification(node, ctx);
        }
        #endregion
        #region SqlSimpleValueSpecificationLiteral
        /// <summary>
        /// Literal nodes are tagged 737, one above keywords. Each of the five methods forwards to
        /// the SimpleValueSpecification handler of the same phase.
        /// </summary>
        [DelegateRequest(0, 737, VisitorRequest.Visit)]
        protected virtual void VisitSimpleValueSpecificationLiteral(SqlSimpleValueSpecificationLiteral node, TContext ctx)
        {
            // Worked path: a Visit request on a literal calls
            // VisitSimpleValueSpecificationLiteral, and that calls VisitSimpleValueSpecification
            // with the same node and ctx. This is the same route the keyword and name variants
            // take.
            VisitSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 737, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleValueSpecificationLiteral(SqlSimpleValueSpecificationLiteral node, TContext ctx)
        {
            // Before-children handling for literals adds nothing beyond the general
            // value-specification hook.
            BeforeChildrenSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 737, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleValueSpecificationLiteral(SqlSimpleValueSpecificationLiteral node, TContext ctx)
        {
            // Same node and ctx go to the after-children hook of the broader kind.
            AfterChildrenSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 737, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleValueSpecificationLiteral(SqlSimpleValueSpecificationLiteral node, TContext ctx)
        {
            // Enter for literals reuses the general enter hook, so shared setup lives in one
            // place.
            EnterNodeSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 737, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleValueSpecificationLiteral(SqlSimpleValueSpecificationLiteral node, TContext ctx)
        {
            // Exit for literals reuses the general exit hook, keeping it paired with the enter
            // call above.
            ExitNodeSimpleValueSpecification(node, ctx);
        }
        #endregion
        #region SqlSimpleValueSpecificationName
        /// <summary>
        /// Name nodes are tagged 738 and are the last of the four SimpleValueSpecification
        /// forwarders.
        /// </summary>
        [DelegateRequest(0, 738, VisitorRequest.Visit)]
        protected virtual void VisitSimpleValueSpecificationName(SqlSimpleValueSpecificationName node, TContext ctx)
        {
            // Overriding this method changes Visit handling for name nodes only. The other
            // value-specification kinds keep going through VisitSimpleValueSpecification.
            VisitSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 738, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleValueSpecificationName(SqlSimpleValueSpecificationName node, TContext ctx)
        {
            // Before-children for name nodes is handed to the general value-specification hook.
            BeforeChildrenSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 738, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleValueSpecificationName(SqlSimpleValueSpecificationName node, TContext ctx)
        {
            // After-children for name nodes is handed to the general value-specification hook.
            AfterChildrenSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 738, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleValueSpecificationName(SqlSimpleValueSpecificationName node, TContext ctx)
        {
            // Entry for name nodes follows the same route as the other value-specification kinds.
            EnterNodeSimpleValueSpecification(node, ctx);
        }
        [DelegateRequest(0, 738, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleValueSpecificationName(SqlSimpleValueSpecificationName node, TContext ctx)
        {
            // Exit for name nodes closes the pair opened by EnterNodeSimpleValueSpecification.
            ExitNodeSimpleValueSpecification(node, ctx);
        }
        #endregion
        #region SqlSingleDateTimeField
        /// <summary>
        /// SqlSingleDateTimeField (739) is one of several types here whose five phases all go to
        /// the Compound handlers. SqlSpecificName, SqlStatementName, SqlStatementVariable,
        /// SqlTableSampleClause, SqlToConnectionTarget and SqlUnicodeEscapeSpecifier follow the
        /// same route.
        /// </summary>
        [DelegateRequest(0, 739, VisitorRequest.Visit)]
        protected virtual void VisitSingleDateTimeField(SqlSingleDateTimeField node, TContext ctx)
        {
            // Worked path: a Visit request on a date-time field runs this method, then
            // VisitCompound with the same node and ctx. Behaviour added to VisitCompound therefore
            // reaches this node too.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 739, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleDateTimeField(SqlSingleDateTimeField node, TContext ctx)
        {
            // Before-children handling goes to the Compound hook unchanged.
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 739, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleDateTimeField(SqlSingleDateTimeField node, TContext ctx)
        {
            // After-children handling goes to the Compound hook unchanged.
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 739, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleDateTimeField(SqlSingleDateTimeField node, TContext ctx)
        {
            // Entry for date-time fields is routed to EnterNodeCompound, the same target as
            // SqlSetOperationPart's enter handler.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 739, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleDateTimeField(SqlSingleDateTimeField node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region SqlSpecificName
        /// <summary>
        /// SqlSpecificName uses number 740 and forwards all five phases to Compound, exactly like
        /// the date-time field region.
        /// </summary>
        [DelegateRequest(0, 740, VisitorRequest.Visit)]
        protected virtual void VisitSpecificName(SqlSpecificName node, TContext ctx)
        {
            // Specific names get no Visit logic of their own. To act only on them, override this
            // method; to act on every Compound-routed type, override VisitCompound.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 740, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSpecificName(SqlSpecificName node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 740, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSpecificName(SqlSpecificName node, TContext ctx)
        {
            // The after-children call shares its target with the other Compound-routed node types.
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 740, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSpecificName(SqlSpecificName node, TContext ctx)
        {
            // Enter and exit of specific names resolve to the Compound pair.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 740, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSpecificName(SqlSpecificName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region SqlStatementName
        /// <summary>
        /// Statement names are tagged 741 and routed to the Compound handlers in every phase.
        /// </summary>
        [DelegateRequest(0, 741, VisitorRequest.Visit)]
        protected virtual void VisitStatementName(SqlStatementName node, TContext ctx)
        {
            // The statement-name node and ctx are passed to VisitCompound unchanged.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 741, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatementName(SqlStatementName node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 741, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatementName(SqlStatementName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 741, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatementName(SqlStatementName node, TContext ctx)
        {
            // Entry for statement names goes to the shared Compound enter hook, matching the exit
            // hook below.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 741, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatementName(SqlStatementName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region SqlStatementVariable
        /// <summary>
        /// Statement variables are tagged 742 and, like statement names, forward every phase to
        /// Compound.
        /// </summary>
        [DelegateRequest(0, 742, VisitorRequest.Visit)]
        protected virtual void VisitStatementVariable(SqlStatementVariable node, TContext ctx)
        {
            // An override here that skips base stops VisitCompound from running for statement
            // variables, while other Compound-routed types are unaffected.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 742, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatementVariable(SqlStatementVariable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 742, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatementVariable(SqlStatementVariable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 742, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatementVariable(SqlStatementVariable node, TContext ctx)
        {
            // Statement-variable entry and exit go to the Compound pair.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 742, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatementVariable(SqlStatementVariable node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region SqlStatementWithTermination
        /// <summary>
        /// SqlStatementWithTermination (743) is the only type in this class that forwards to the
        /// Stat handlers rather than Compound.
        /// </summary>
        [DelegateRequest(0, 743, VisitorRequest.Visit)]
        protected virtual void VisitStatementWithTermination(SqlStatementWithTermination node, TContext ctx)
        {
            // Worked path: a Visit request on a terminated statement calls this method, then
            // VisitStat with the same node and ctx. Any statement-wide Visit logic placed in
            // VisitStat therefore runs for it.
            VisitStat(node, ctx);
        }
        [DelegateRequest(0, 743, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatementWithTermination(SqlStatementWithTermination node, TContext ctx)
        {
            // Before-children handling for terminated statements uses the Stat hook.
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(0, 743, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatementWithTermination(SqlStatementWithTermination node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(0, 743, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatementWithTermination(SqlStatementWithTermination node, TContext ctx)
        {
            // Enter and exit here go to EnterNodeStat and ExitNodeStat, not to the Compound pair.
            EnterNodeStat(node, ctx);
        }
        [DelegateRequest(0, 743, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatementWithTermination(SqlStatementWithTermination node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
        #endregion
        #region SqlTableSampleClause
        /// <summary>
        /// Table-sample clauses are tagged 744 and route all five phases to the Compound handlers.
        /// </summary>
        [DelegateRequest(0, 744, VisitorRequest.Visit)]
        protected virtual void VisitTableSampleClause(SqlTableSampleClause node, TContext ctx)
        {
            // VisitCompound receives the table-sample clause unchanged.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 744, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableSampleClause(SqlTableSampleClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 744, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableSampleClause(SqlTableSampleClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 744, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableSampleClause(SqlTableSampleClause node, TContext ctx)
        {
            // Entering a table-sample clause runs the shared Compound entry hook.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 744, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableSampleClause(SqlTableSampleClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region SqlTableValuedFunctionCall
        /// <summary>
        /// SqlTableValuedFunctionCall (745) forwards to the TableFactor handlers. Logic placed in
        /// those handlers also applies to this call form.
        /// </summary>
        [DelegateRequest(0, 745, VisitorRequest.Visit)]
        protected virtual void VisitTableValuedFunctionCall(SqlTableValuedFunctionCall node, TContext ctx)
        {
            // Worked path: a Visit request on a table-valued function call calls VisitTableFactor
            // with the same node and ctx. An override here that does not call base excludes this
            // node from that shared step.
            VisitTableFactor(node, ctx);
        }
        [DelegateRequest(0, 745, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableValuedFunctionCall(SqlTableValuedFunctionCall node, TContext ctx)
        {
            BeforeChildrenTableFactor(node, ctx);
        }
        [DelegateRequest(0, 745, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableValuedFunctionCall(SqlTableValuedFunctionCall node, TContext ctx)
        {
            // After-children handling for the function call goes to the TableFactor hook.
            AfterChildrenTableFactor(node, ctx);
        }
        [DelegateRequest(0, 745, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableValuedFunctionCall(SqlTableValuedFunctionCall node, TContext ctx)
        {
            // Entry and exit for the function call resolve to the TableFactor enter and exit pair.
            EnterNodeTableFactor(node, ctx);
        }
        [DelegateRequest(0, 745, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableValuedFunctionCall(SqlTableValuedFunctionCall node, TContext ctx)
        {
            ExitNodeTableFactor(node, ctx);
        }
        #endregion
        #region SqlTemporaryStartOption
        /// <summary>
        /// SqlTemporaryStartOption (746) forwards every phase to the StartOption handlers.
        /// </summary>
        [DelegateRequest(0, 746, VisitorRequest.Visit)]
        protected virtual void VisitTemporaryStartOption(SqlTemporaryStartOption node, TContext ctx)
        {
            // The node reaches VisitStartOption with its ctx unchanged, so temporary options are
            // handled wherever start options in general are handled.
            VisitStartOption(node, ctx);
        }
        [DelegateRequest(0, 746, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTemporaryStartOption(SqlTemporaryStartOption node, TContext ctx)
        {
            BeforeChildrenStartOption(node, ctx);
        }
        [DelegateRequest(0, 746, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTemporaryStartOption(SqlTemporaryStartOption node, TContext ctx)
        {
            AfterChildrenStartOption(node, ctx);
        }
        [DelegateRequest(0, 746, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTemporaryStartOption(SqlTemporaryStartOption node, TContext ctx)
        {
            // Entry for temporary start options goes to EnterNodeStartOption; exit goes to the
            // matching exit hook.
            EnterNodeStartOption(node, ctx);
        }
        [DelegateRequest(0, 746, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTemporaryStartOption(SqlTemporaryStartOption node, TContext ctx)
        {
            ExitNodeStartOption(node, ctx);
        }
        #endregion
        #region SqlToConnectionTarget
        /// <summary>
        /// Connection targets introduced by TO are tagged 747 and go to the Compound handlers in
        /// every phase.
        /// </summary>
        [DelegateRequest(0, 747, VisitorRequest.Visit)]
        protected virtual void VisitToConnectionTarget(SqlToConnectionTarget node, TContext ctx)
        {
            // VisitCompound receives the connection-target node unchanged.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 747, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenToConnectionTarget(SqlToConnectionTarget node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 747, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenToConnectionTarget(SqlToConnectionTarget node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 747, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeToConnectionTarget(SqlToConnectionTarget node, TContext ctx)
        {
            // Entry and exit for the connection target resolve to the Compound pair.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 747, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeToConnectionTarget(SqlToConnectionTarget node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region SqlTruncateTableStatement
        /// <summary>
        /// SqlTruncateTableStatement (748) forwards all phases to the DataManipulationLanguage
        /// handlers. Behaviour attached there also runs for truncate statements.
        /// </summary>
        [DelegateRequest(0, 748, VisitorRequest.Visit)]
        protected virtual void VisitTruncateTableStatement(SqlTruncateTableStatement node, TContext ctx)
        {
            // Worked path: a Visit request on a truncate statement calls
            // VisitDataManipulationLanguage with the same node and ctx.
            VisitDataManipulationLanguage(node, ctx);
        }
        [DelegateRequest(0, 748, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTruncateTableStatement(SqlTruncateTableStatement node, TContext ctx)
        {
            BeforeChildrenDataManipulationLanguage(node, ctx);
        }
        [DelegateRequest(0, 748, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTruncateTableStatement(SqlTruncateTableStatement node, TContext ctx)
        {
            // After-children handling goes to the DataManipulationLanguage hook.
            AfterChildrenDataManipulationLanguage(node, ctx);
        }
        [DelegateRequest(0, 748, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTruncateTableStatement(SqlTruncateTableStatement node, TContext ctx)
        {
            // Entering a truncate statement runs the DataManipulationLanguage entry hook; exit
            // runs its counterpart.
            EnterNodeDataManipulationLanguage(node, ctx);
        }
        [DelegateRequest(0, 748, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTruncateTableStatement(SqlTruncateTableStatement node, TContext ctx)
        {
            ExitNodeDataManipulationLanguage(node, ctx);
        }
        #endregion
        #region SqlUnboundedFollowing
        /// <summary>
        /// SqlUnboundedFollowing (749) and SqlUnboundedPreceding (750) both forward every phase to
        /// the WindowFrameStart handlers.
        /// </summary>
        [DelegateRequest(0, 749, VisitorRequest.Visit)]
        protected virtual void VisitUnboundedFollowing(SqlUnboundedFollowing node, TContext ctx)
        {
            // Any handling written into VisitWindowFrameStart applies to unbounded-following nodes
            // as well, unless this method is overridden without calling base.
            VisitWindowFrameStart(node, ctx);
        }
        [DelegateRequest(0, 749, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnboundedFollowing(SqlUnboundedFollowing node, TContext ctx)
        {
            BeforeChildrenWindowFrameStart(node, ctx);
        }
        [DelegateRequest(0, 749, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnboundedFollowing(SqlUnboundedFollowing node, TContext ctx)
        {
            AfterChildrenWindowFrameStart(node, ctx);
        }
        [DelegateRequest(0, 749, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnboundedFollowing(SqlUnboundedFollowing node, TContext ctx)
        {
            // Entry and exit for unbounded-following nodes resolve to the WindowFrameStart pair.
            EnterNodeWindowFrameStart(node, ctx);
        }
        [DelegateRequest(0, 749, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnboundedFollowing(SqlUnboundedFollowing node, TContext ctx)
        {
            ExitNodeWindowFrameStart(node, ctx);
        }
        #endregion
        #region SqlUnboundedPreceding
        /// <summary>
        /// Unbounded-preceding nodes share the WindowFrameStart route with the unbounded-following
        /// region above.
        /// </summary>
        [DelegateRequest(0, 750, VisitorRequest.Visit)]
        protected virtual void VisitUnboundedPreceding(SqlUnboundedPreceding node, TContext ctx)
        {
            // This runs VisitWindowFrameStart for the same node and ctx. To distinguish preceding
            // from following, override one of the two specific methods.
            VisitWindowFrameStart(node, ctx);
        }
        [DelegateRequest(0, 750, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnboundedPreceding(SqlUnboundedPreceding node, TContext ctx)
        {
            BeforeChildrenWindowFrameStart(node, ctx);
        }
        [DelegateRequest(0, 750, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnboundedPreceding(SqlUnboundedPreceding node, TContext ctx)
        {
            AfterChildrenWindowFrameStart(node, ctx);
        }
        [DelegateRequest(0, 750, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnboundedPreceding(SqlUnboundedPreceding node, TContext ctx)
        {
            // Entry and exit resolve to the WindowFrameStart pair.
            EnterNodeWindowFrameStart(node, ctx);
        }
        [DelegateRequest(0, 750, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnboundedPreceding(SqlUnboundedPreceding node, TContext ctx)
        {
            ExitNodeWindowFrameStart(node, ctx);
        }
        #endregion
        #region SqlUnicodeEscapeSpecifier
        /// <summary>
        /// Unicode escape specifiers are tagged 751 and go to the Compound handlers in every phase.
        /// </summary>
        [DelegateRequest(0, 751, VisitorRequest.Visit)]
        protected virtual void VisitUnicodeEscapeSpecifier(SqlUnicodeEscapeSpecifier node, TContext ctx)
        {
            // VisitCompound receives the escape-specifier node unchanged.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 751, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnicodeEscapeSpecifier(SqlUnicodeEscapeSpecifier node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 751, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnicodeEscapeSpecifier(SqlUnicodeEscapeSpecifier node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 751, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnicodeEscapeSpecifier(SqlUnicodeEscapeSpecifier node, TContext ctx)
        {
            // Entry and exit for escape specifiers resolve to the Compound pair.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 751, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnicodeEscapeSpecifier(SqlUnicodeEscapeSpecifier node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region SqlUnique
        /// <summary>
        /// SqlUnique (752) has only Visit, BeforeChildren and AfterChildren handlers in this
        /// region, each forwarding to the UniqueSpecification handler of the same phase. No
        /// EnterNode or ExitNode handler for it is declared here.
        /// </summary>
        [DelegateRequest(0, 752, VisitorRequest.Visit)]
        protected virtual void VisitUnique(SqlUnique node, TContext ctx)
        {
            // Worked path: a Visit request on a SqlUnique node calls VisitUniqueSpecification with
            // the same node and ctx.
            VisitUniqueSpecification(node, ctx);
        }
        [DelegateRequest(0, 752, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnique(SqlUnique node, TContext ctx)
        {
            // Before-children handling for SqlUnique goes to the UniqueSpecification hook
            // unchanged.
            BeforeChildrenUniqueSpecification(node, ctx);
        }
        [DelegateRequest(0, 752, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnique(SqlUnique node, TContext ctx)
        {
            // After-children for SqlUnique ends in the UniqueSpecification hook. This is the last
            // forwarding call in the class body.
            AfterChildrenUniqueSpecification(node, ctx);
        }
        #endregion
    }
}
