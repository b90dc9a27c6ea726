/*
 * Maps a run of DB2-specific syntax tree node types onto the generic phase handlers of the ANSI
 * SQL delegate provider, so a visitor built on Db2DelegateProvider treats each of these nodes like
 * its generic counterpart unless a subclass overrides the handler. Each handler carries a
 * DelegateRequest attribute that pairs a per-node-kind number (333 through 348 here) with a
 * VisitorRequest phase such as Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each
 * body forwards the node and the context unchanged to the handler of the same phase for Expr,
 * Compound, RoleName, ErrorStateCondition or ExceptionCondition. No state lives in these methods;
 * anything a traversal gathers travels in ctx, and the order of calls is whatever the visitor
 * imposes on the phases.
 */
namespace Miberia.DB2.Sql.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;

    public abstract partial class Db2DelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {

        #region CurrentOptimizationProfile
        /// <summary>
        /// Handlers for Db2CurrentOptimizationProfile all carry request number 333; this region
        /// declares the AfterChildren, EnterNode and ExitNode phases, and each forwards to the Expr
        /// handler with the same phase name.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentOptimizationProfile(Db2CurrentOptimizationProfile node, TContext ctx)
        {
            // The node and ctx are passed on untouched, so whatever the Expr handler records ends
            // up in the same context object the caller supplied.
            this.AfterChildrenExpr(node, ctx);
        }
        
        /// <summary>
        /// Overriding this method in a subclass changes the enter behaviour for this node kind
        /// alone; every other kind in this file still reaches EnterNodeExpr through its own
        /// handler.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentOptimizationProfile(Db2CurrentOptimizationProfile node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// The attribute phase and the called handler's phase always match in this file, so
        /// ExitNode here lands in ExitNodeExpr and never in a different phase.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentOptimizationProfile(Db2CurrentOptimizationProfile node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentOptimizationProfile

        
        #region CurrentPackagePath
        /// <summary>
        /// Number 334 groups the five phase handlers for Db2CurrentPackagePath, and each defers to
        /// the Expr handler of the same phase, so the node gets no behaviour beyond that of a plain
        /// expression.
        /// </summary>
        [DelegateRequest(1, 334, VisitorRequest.Visit)]
        protected virtual void VisitCurrentPackagePath(Db2CurrentPackagePath node, TContext ctx)
        {
            // The call needs no cast because VisitExpr has a different name from this method, so
            // overload resolution cannot bind it back to VisitCurrentPackagePath.
            this.VisitExpr(node, ctx);
        }

        /// <summary>
        /// Keeping BeforeChildren paired with BeforeChildrenExpr and AfterChildren with
        /// AfterChildrenExpr means any work the Expr handlers split across the two phases stays
        /// balanced for this node.
        /// </summary>
        [DelegateRequest(1, 334, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentPackagePath(Db2CurrentPackagePath node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 334, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentPackagePath(Db2CurrentPackagePath node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 334, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentPackagePath(Db2CurrentPackagePath node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(1, 334, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentPackagePath(Db2CurrentPackagePath node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentPackagePath

        
        #region CurrentPath
        /// <summary>
        /// Db2CurrentPath uses request number 335 and, like its neighbours, adds nothing of its
        /// own; each of its five phases forwards straight to the matching Expr handler.
        /// </summary>
        [DelegateRequest(1, 335, VisitorRequest.Visit)]
        protected virtual void VisitCurrentPath(Db2CurrentPath node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        /// <summary>
        /// A subclass that needs custom handling before this node's children can override just this
        /// method and still let the other four phases fall through to the Expr handlers.
        /// </summary>
        [DelegateRequest(1, 335, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentPath(Db2CurrentPath node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 335, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentPath(Db2CurrentPath node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 335, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentPath(Db2CurrentPath node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(1, 335, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentPath(Db2CurrentPath node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentPath

        
        #region CurrentQueryOptimization
        /// <summary>
        /// Number 336 marks the Db2CurrentQueryOptimization handlers; the same Expr forwarding
        /// pattern applies, so the shared Expr handlers decide everything done for this node.
        /// </summary>
        [DelegateRequest(1, 336, VisitorRequest.Visit)]
        protected virtual void VisitCurrentQueryOptimization(Db2CurrentQueryOptimization node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 336, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentQueryOptimization(Db2CurrentQueryOptimization node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        /// <summary>
        /// Removing this forwarding would leave AfterChildrenExpr unrun for this node kind, so any
        /// Expr logic that relies on that phase would be skipped.
        /// </summary>
        [DelegateRequest(1, 336, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentQueryOptimization(Db2CurrentQueryOptimization node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 336, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentQueryOptimization(Db2CurrentQueryOptimization node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(1, 336, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentQueryOptimization(Db2CurrentQueryOptimization node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentQueryOptimization

        
        #region CurrentRefreshAge
        /// <summary>
        /// Db2CurrentRefreshAge handlers share request number 337, which keeps them apart from the
        /// other kinds here; all five phases forward to the Expr handlers.
        /// </summary>
        [DelegateRequest(1, 337, VisitorRequest.Visit)]
        protected virtual void VisitCurrentRefreshAge(Db2CurrentRefreshAge node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 337, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentRefreshAge(Db2CurrentRefreshAge node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 337, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentRefreshAge(Db2CurrentRefreshAge node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 337, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentRefreshAge(Db2CurrentRefreshAge node, TContext ctx)
        {
            // EnterNode and ExitNode forward separately, so a subclass overriding only one of them
            // for this kind still gets the Expr behaviour for the other.
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(1, 337, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentRefreshAge(Db2CurrentRefreshAge node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentRefreshAge

        
        #region CurrentSqlCcflags
        /// <summary>
        /// Number 338 identifies the Db2CurrentSqlCcflags handlers, which forward each phase to the
        /// Expr handler of the same name and pass ctx through unchanged.
        /// </summary>
        [DelegateRequest(1, 338, VisitorRequest.Visit)]
        protected virtual void VisitCurrentSqlCcflags(Db2CurrentSqlCcflags node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 338, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentSqlCcflags(Db2CurrentSqlCcflags node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 338, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentSqlCcflags(Db2CurrentSqlCcflags node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 338, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentSqlCcflags(Db2CurrentSqlCcflags node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(1, 338, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentSqlCcflags(Db2CurrentSqlCcflags node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentSqlCcflags

        
        #region CurrentTemporalBusinessTime
        /// <summary>
        /// Db2CurrentTemporalBusinessTime uses request number 339, and its handlers route every
        /// phase to the Expr handlers just as the other Db2Current nodes do.
        /// </summary>
        [DelegateRequest(1, 339, VisitorRequest.Visit)]
        protected virtual void VisitCurrentTemporalBusinessTime(Db2CurrentTemporalBusinessTime node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 339, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentTemporalBusinessTime(Db2CurrentTemporalBusinessTime node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 339, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentTemporalBusinessTime(Db2CurrentTemporalBusinessTime node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 339, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentTemporalBusinessTime(Db2CurrentTemporalBusinessTime node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(1, 339, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentTemporalBusinessTime(Db2CurrentTemporalBusinessTime node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentTemporalBusinessTime

        
        #region CurrentTemporalSystemTime
        /// <summary>
        /// Number 340 belongs to Db2CurrentTemporalSystemTime; its five handlers mirror those for
        /// number 339, so both temporal nodes reach the same Expr code in every phase.
        /// </summary>
        [DelegateRequest(1, 340, VisitorRequest.Visit)]
        protected virtual void VisitCurrentTemporalSystemTime(Db2CurrentTemporalSystemTime node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 340, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentTemporalSystemTime(Db2CurrentTemporalSystemTime node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 340, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentTemporalSystemTime(Db2CurrentTemporalSystemTime node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 340, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentTemporalSystemTime(Db2CurrentTemporalSystemTime node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(1, 340, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentTemporalSystemTime(Db2CurrentTemporalSystemTime node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentTemporalSystemTime

        
        #region CurrentTimezone
        /// <summary>
        /// Db2CurrentTimezone handlers carry request number 341 and forward each phase to the
        /// matching Expr handler.
        /// </summary>
        [DelegateRequest(1, 341, VisitorRequest.Visit)]
        protected virtual void VisitCurrentTimezone(Db2CurrentTimezone node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 341, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentTimezone(Db2CurrentTimezone node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 341, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentTimezone(Db2CurrentTimezone node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 341, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentTimezone(Db2CurrentTimezone node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 341, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentTimezone(Db2CurrentTimezone node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentTimezone

        
        #region CurrentUnderscoreServer
        /// <summary>
        /// Number 342 groups the Db2CurrentUnderscoreServer handlers; each phase forwards to the
        /// Expr handler of the same name.
        /// </summary>
        [DelegateRequest(1, 342, VisitorRequest.Visit)]
        protected virtual void VisitCurrentUnderscoreServer(Db2CurrentUnderscoreServer node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 342, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentUnderscoreServer(Db2CurrentUnderscoreServer node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 342, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentUnderscoreServer(Db2CurrentUnderscoreServer node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 342, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentUnderscoreServer(Db2CurrentUnderscoreServer node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(1, 342, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentUnderscoreServer(Db2CurrentUnderscoreServer node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentUnderscoreServer

        
        #region CurrentUnderscoreTimezone
        /// <summary>
        /// Db2CurrentUnderscoreTimezone is handled apart from Db2CurrentTimezone, with number 343
        /// instead of 341, though both forward every phase to the same Expr handlers, so they
        /// behave alike until one is overridden.
        /// </summary>
        [DelegateRequest(1, 343, VisitorRequest.Visit)]
        protected virtual void VisitCurrentUnderscoreTimezone(Db2CurrentUnderscoreTimezone node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 343, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentUnderscoreTimezone(Db2CurrentUnderscoreTimezone node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 343, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentUnderscoreTimezone(Db2CurrentUnderscoreTimezone node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(1, 343, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentUnderscoreTimezone(Db2CurrentUnderscoreTimezone node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(1, 343, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentUnderscoreTimezone(Db2CurrentUnderscoreTimezone node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion CurrentUnderscoreTimezone

        #region ControlAction
        /// <summary>
        /// Db2ControlAction, number 344, is routed to the Compound handlers instead of Expr, so
        /// changes made to the Expr handlers in a subclass do not reach this node.
        /// </summary>
        [DelegateRequest(1, 344, VisitorRequest.Visit)]
        protected virtual void VisitControlAction(Db2ControlAction node, TContext ctx)
        {
            // Compound processing for this node runs through VisitCompound in the Visit phase,
            // with the other four phases going to their own Compound handlers below.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 344, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenControlAction(Db2ControlAction node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 344, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenControlAction(Db2ControlAction node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 344, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeControlAction(Db2ControlAction node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 344, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeControlAction(Db2ControlAction node, TContext ctx)
        {
            // As with the Expr-based regions, the exit phase forwards to the exit handler of its
            // target, here ExitNodeCompound.
            this.ExitNodeCompound(node, ctx);
        }
        #endregion ControlAction

        #region RoleName
        /// <summary>
        /// Db2RoleName, number 345, forwards to handlers that share these method names but take
        /// SqlRoleName, so each call below depends on its cast to reach the generic handler.
        /// </summary>
        [DelegateRequest(1, 345, VisitorRequest.Visit)]
        protected virtual void VisitRoleName(Db2RoleName node, TContext ctx)
        {
            // The cast to SqlRoleName makes overload resolution choose the SqlRoleName handler;
            // without it the Db2RoleName overload declared here is the better match, so the call
            // would invoke this same method again and recurse until the stack overflows.
            this.VisitRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
        }

        [DelegateRequest(1, 345, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRoleName(Db2RoleName node, TContext ctx)
        {
            // The same cast rule holds here: dropping the cast would make BeforeChildrenRoleName
            // call itself instead of the SqlRoleName overload.
            this.BeforeChildrenRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
        }

        [DelegateRequest(1, 345, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRoleName(Db2RoleName node, TContext ctx)
        {
            this.AfterChildrenRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
        }

        [DelegateRequest(1, 345, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRoleName(Db2RoleName node, TContext ctx)
        {
            // Without this cast, EnterNodeRoleName would bind to itself for the same overload
            // reason as in VisitRoleName.
            this.EnterNodeRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
        }

        [DelegateRequest(1, 345, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRoleName(Db2RoleName node, TContext ctx)
        {
            this.ExitNodeRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
        }
        #endregion RoleName

        #region ErrorStateWithEscapeCondition
        /// <summary>
        /// Db2ErrorStateWithEscapeCondition, number 346, is handled as an SqlErrorStateCondition in
        /// every phase, so the generic error-state handlers see it with no DB2-specific treatment.
        /// </summary>
        [DelegateRequest(1, 346, VisitorRequest.Visit)]
        protected virtual void VisitErrorStateWithEscapeCondition(Db2ErrorStateWithEscapeCondition node, TContext ctx)
        {
            // The explicit cast selects the handler overload taking SqlErrorStateCondition; the
            // target name differs from this method, so the call cannot bind back to it.
            this.VisitErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }

        [DelegateRequest(1, 346, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorStateWithEscapeCondition(Db2ErrorStateWithEscapeCondition node, TContext ctx)
        {
            this.BeforeChildrenErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }

        [DelegateRequest(1, 346, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorStateWithEscapeCondition(Db2ErrorStateWithEscapeCondition node, TContext ctx)
        {
            this.AfterChildrenErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }

        [DelegateRequest(1, 346, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorStateWithEscapeCondition(Db2ErrorStateWithEscapeCondition node, TContext ctx)
        {
            this.EnterNodeErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }

        [DelegateRequest(1, 346, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorStateWithEscapeCondition(Db2ErrorStateWithEscapeCondition node, TContext ctx)
        {
            this.ExitNodeErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }
        #endregion ErrorStateWithEscapeCondition

        #region ErrorStateWithParenthesizedCondition
        /// <summary>
        /// Db2ErrorStateWithParenthesizedCondition, number 347, forwards to the same
        /// ErrorStateCondition handlers as number 346, so the escape and parenthesized forms run
        /// identical code until a subclass overrides one of them here.
        /// </summary>
        [DelegateRequest(1, 347, VisitorRequest.Visit)]
        protected virtual void VisitErrorStateWithParenthesizedCondition(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
        {
            this.VisitErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }

        [DelegateRequest(1, 347, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorStateWithParenthesizedCondition(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
        {
            this.BeforeChildrenErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }

        [DelegateRequest(1, 347, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorStateWithParenthesizedCondition(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
        {
            // The after-children phase goes to the generic handler as well, so any logic that
            // tells the two error-state forms apart has to be written in overrides of these
            // methods.
            this.AfterChildrenErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }

        [DelegateRequest(1, 347, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorStateWithParenthesizedCondition(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
        {
            this.EnterNodeErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }

        [DelegateRequest(1, 347, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorStateWithParenthesizedCondition(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
        {
            this.ExitNodeErrorStateCondition((Miberia.AnsiSql.AST.SqlErrorStateCondition)node, ctx);
        }
        #endregion ErrorStateWithParenthesizedCondition

        #region SpecificConditionName
        /// <summary>
        /// Db2SpecificConditionName, number 348, is treated as an SqlExceptionCondition; this
        /// region declares handlers for the Visit, BeforeChildren, AfterChildren and EnterNode
        /// phases.
        /// </summary>
        [DelegateRequest(1, 348, VisitorRequest.Visit)]
        protected virtual void VisitSpecificConditionName(Db2SpecificConditionName node, TContext ctx)
        {
            // The cast to SqlExceptionCondition picks the exception-condition overload, and the
            // node and ctx are passed through without change.
            this.VisitExceptionCondition((Miberia.AnsiSql.AST.SqlExceptionCondition)node, ctx);
        }

        [DelegateRequest(1, 348, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSpecificConditionName(Db2SpecificConditionName node, TContext ctx)
        {
            this.BeforeChildrenExceptionCondition((Miberia.AnsiSql.AST.SqlExceptionCondition)node, ctx);
        }

        [DelegateRequest(1, 348, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSpecificConditionName(Db2SpecificConditionName node, TContext ctx)
        {
            this.AfterChildrenExceptionCondition((Miberia.AnsiSql.AST.SqlExceptionCondition)node, ctx);
        }

        [DelegateRequest(1, 348, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSpecificConditionName(Db2SpecificConditionName node, TContext ctx)
        {
            // The enter phase goes to EnterNodeExceptionCondition, so entering this node runs the
            // same code as entering any other exception condition handled there.
            this.EnterNodeExceptionCondition((Miberia.AnsiSql.AST.SqlExceptionCondition)node, ctx);
        }
        #endregion SpecificConditionName
    }
}
