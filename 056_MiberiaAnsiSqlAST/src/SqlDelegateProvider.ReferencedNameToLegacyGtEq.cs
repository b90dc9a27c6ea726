/*
 * Routes each kind of SQL syntax-tree node to the handler of a broader node kind, with one virtual
 * method per node type and visitor request. Each method carries a DelegateRequest attribute giving
 * a number shared by all methods of its node type and a request kind: Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode. Each body passes the node and the context, unchanged, to
 * the same request on the broader kind. Names go to the Name handlers; arithmetic, concatenation,
 * shift, deference and the Logical operators go to CalculationOperation; And and Or go to
 * BooleanOperation; comparisons go to ComparisonOperation. The two Legacy nodes pass through
 * Different or GtEq first. No method here keeps state, and every forward is a virtual call on
 * this, so a subclass may override at any level of the chain.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST
{
        public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
        {
                /// <summary>
                /// SqlReferencedName shares the Name handlers for entering and leaving a node. An
                /// override of EnterNodeName or ExitNodeName therefore also covers referenced
                /// names, unless a subclass overrides this more specific method and skips the call
                /// to base.
                /// </summary>
                [DelegateRequest(0, 470, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeReferencedName(SqlReferencedName node, TContext ctx)
                {
                         // The node is handed on as the broader parameter type of EnterNodeName,
                         // which compiles only because SqlReferencedName converts to that type.
                         // The context object is passed through as received, so whatever the Name
                         // handler writes into it is visible to later requests on the same
                         // traversal.
                         this.EnterNodeName(node, ctx);
                }

                /// <summary>
                /// The exit step mirrors the enter step above. If a subclass changes one of the
                /// pair, it usually needs to change the other as well so that any state pushed into
                /// the context on entry is matched on exit.
                /// </summary>
                [DelegateRequest(0, 470, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeReferencedName(SqlReferencedName node, TContext ctx)
                {
                         // Because ExitNodeName is called through this, a subclass override of it
                         // runs here for every SqlReferencedName without any change to this
                         // method.
                         this.ExitNodeName(node, ctx);
                }

                /// <summary>
                /// SqlSimpleName maps all five request kinds onto the Name handlers, so the same
                /// generic name logic sees simple names at each step of the traversal. For example,
                /// a subclass that overrides VisitName receives SqlSimpleName nodes here through
                /// VisitSimpleName. A subclass that overrides VisitSimpleName without calling base
                /// stops VisitName from running for simple names only.
                /// </summary>
                [DelegateRequest(0, 471, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitSimpleName(SqlSimpleName node, TContext ctx)
                {
                         this.VisitName(node, ctx);
                }

                /// <summary>
                /// The before-children and after-children requests are kept as separate methods, so
                /// each can be overridden for simple names without touching the Name handling of
                /// the other step.
                /// </summary>
                [DelegateRequest(0, 471, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenSimpleName(SqlSimpleName node, TContext ctx)
                {
                         this.BeforeChildrenName(node, ctx);
                }

                [DelegateRequest(0, 471, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenSimpleName(SqlSimpleName node, TContext ctx)
                {
                         this.AfterChildrenName(node, ctx);
                }

                /// <summary>
                /// The enter and exit requests for SqlSimpleName go to the same Name handlers that
                /// SqlReferencedName uses. Code that records name nodes in the context through
                /// those handlers therefore sees both kinds in one place.
                /// </summary>
                [DelegateRequest(0, 471, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeSimpleName(SqlSimpleName node, TContext ctx)
                {
                         this.EnterNodeName(node, ctx);
                }

                [DelegateRequest(0, 471, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeSimpleName(SqlSimpleName node, TContext ctx)
                {
                         this.ExitNodeName(node, ctx);
                }

                /// <summary>
                /// SqlConcatenation is treated as a calculation, so the shared CalculationOperation
                /// handlers process string concatenation in the same way as arithmetic and shifts.
                /// To treat concatenation differently, override the methods in this group rather
                /// than the CalculationOperation ones, which would also change every other
                /// calculation node routed below.
                /// </summary>
                [DelegateRequest(0, 472, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitConcatenation(SqlConcatenation node, TContext ctx)
                {
                         // The node must convert to the parameter type of
                         // VisitCalculationOperation for this call to compile. The same holds for
                         // each node type below that is passed to a broader handler.
                         this.VisitCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 472, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenConcatenation(SqlConcatenation node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 472, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenConcatenation(SqlConcatenation node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 472, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeConcatenation(SqlConcatenation node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 472, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeConcatenation(SqlConcatenation node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlDeference is grouped with the calculation operators, not with the Name
                /// handlers, so name-specific overrides never see this node. Each of its five
                /// requests lands on the matching CalculationOperation method.
                /// </summary>
                [DelegateRequest(0, 473, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitDeference(SqlDeference node, TContext ctx)
                {
                         this.VisitCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 473, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenDeference(SqlDeference node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 473, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenDeference(SqlDeference node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 473, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeDeference(SqlDeference node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 473, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeDeference(SqlDeference node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlDiv follows the common calculation pattern. If a subclass evaluates
                /// expressions in the context, division reaches the same code as SqlMult or
                /// SqlPlus. Any division-specific handling, such as of a zero divisor, has to live
                /// in an override here or in the shared handler.
                /// </summary>
                [DelegateRequest(0, 474, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitDiv(SqlDiv node, TContext ctx)
                {
                         this.VisitCalculationOperation(node, ctx);
                }

                /// <summary>
                /// Overriding only this before-children step for SqlDiv leaves the other four
                /// requests on the shared path. Calling base from such an override keeps the
                /// CalculationOperation step as well.
                /// </summary>
                [DelegateRequest(0, 474, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenDiv(SqlDiv node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 474, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenDiv(SqlDiv node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 474, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeDiv(SqlDiv node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 474, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeDiv(SqlDiv node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlLogicalAnd goes to the CalculationOperation handlers, while SqlAnd in the
                /// group numbered 483 goes to BooleanOperation. An override of the BooleanOperation
                /// handlers therefore does not see SqlLogicalAnd nodes, and an override of the
                /// CalculationOperation handlers does.
                /// </summary>
                [DelegateRequest(0, 475, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitLogicalAnd(SqlLogicalAnd node, TContext ctx)
                {
                         // For example, a subclass that counts calls to VisitCalculationOperation
                         // counts one for a SqlLogicalAnd node and none for a SqlAnd node.
                         this.VisitCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 475, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenLogicalAnd(SqlLogicalAnd node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 475, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenLogicalAnd(SqlLogicalAnd node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 475, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeLogicalAnd(SqlLogicalAnd node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 475, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeLogicalAnd(SqlLogicalAnd node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlLogicalOr mirrors SqlLogicalAnd: all five requests go to
                /// CalculationOperation, not to the BooleanOperation path that SqlOr takes further
                /// down.
                /// </summary>
                [DelegateRequest(0, 476, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitLogicalOr(SqlLogicalOr node, TContext ctx)
                {
                         this.VisitCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 476, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenLogicalOr(SqlLogicalOr node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 476, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenLogicalOr(SqlLogicalOr node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 476, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeLogicalOr(SqlLogicalOr node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 476, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeLogicalOr(SqlLogicalOr node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlLShift is routed as a calculation. Shift nodes, arithmetic and concatenation
                /// all meet at the CalculationOperation handlers unless an override in this group
                /// intercepts them first.
                /// </summary>
                [DelegateRequest(0, 477, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitLShift(SqlLShift node, TContext ctx)
                {
                         this.VisitCalculationOperation(node, ctx);
                }

                /// <summary>
                /// Each request kind is a separate virtual method, so a subclass can intercept a
                /// single step of the SqlLShift visit and leave the rest shared.
                /// </summary>
                [DelegateRequest(0, 477, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenLShift(SqlLShift node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 477, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenLShift(SqlLShift node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 477, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeLShift(SqlLShift node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 477, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeLShift(SqlLShift node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlMinus sends all five requests to CalculationOperation, and a subclass
                /// override that does not call base replaces the shared step for subtraction alone.
                /// </summary>
                [DelegateRequest(0, 478, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitMinus(SqlMinus node, TContext ctx)
                {
                         this.VisitCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 478, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenMinus(SqlMinus node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 478, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenMinus(SqlMinus node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 478, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeMinus(SqlMinus node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 478, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeMinus(SqlMinus node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlMod has the same five-way mapping as the other calculation nodes. Overriding
                /// VisitCalculationOperation changes what happens here as well, because the call
                /// goes through this and so dispatches virtually.
                /// </summary>
                [DelegateRequest(0, 479, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitMod(SqlMod node, TContext ctx)
                {
                         this.VisitCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 479, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenMod(SqlMod node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 479, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenMod(SqlMod node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 479, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeMod(SqlMod node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 479, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeMod(SqlMod node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlMult reaches the calculation handlers exactly as SqlDiv does, so a subclass
                /// that wants the two treated differently has to override one of these groups.
                /// </summary>
                [DelegateRequest(0, 480, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitMult(SqlMult node, TContext ctx)
                {
                         this.VisitCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 480, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenMult(SqlMult node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 480, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenMult(SqlMult node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 480, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeMult(SqlMult node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 480, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeMult(SqlMult node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlPlus takes the same path as the other arithmetic nodes. Its enter and exit
                /// requests go to EnterNodeCalculationOperation and ExitNodeCalculationOperation,
                /// so shared code there sees addition alongside the rest.
                /// </summary>
                [DelegateRequest(0, 481, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitPlus(SqlPlus node, TContext ctx)
                {
                         this.VisitCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 481, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenPlus(SqlPlus node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 481, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenPlus(SqlPlus node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 481, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodePlus(SqlPlus node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 481, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodePlus(SqlPlus node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlRShift is the last node in this file routed to CalculationOperation. Like
                /// SqlLShift, it has no shift-specific handling here.
                /// </summary>
                [DelegateRequest(0, 482, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitRShift(SqlRShift node, TContext ctx)
                {
                         this.VisitCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 482, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenRShift(SqlRShift node, TContext ctx)
                {
                         this.BeforeChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 482, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenRShift(SqlRShift node, TContext ctx)
                {
                         this.AfterChildrenCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 482, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeRShift(SqlRShift node, TContext ctx)
                {
                         this.EnterNodeCalculationOperation(node, ctx);
                }

                [DelegateRequest(0, 482, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeRShift(SqlRShift node, TContext ctx)
                {
                         this.ExitNodeCalculationOperation(node, ctx);
                }

                /// <summary>
                /// SqlAnd goes to the BooleanOperation handlers, which in this file receive only
                /// SqlAnd and SqlOr. An override of BooleanOperation thus affects just these two
                /// node types among those shown.
                /// </summary>
                [DelegateRequest(0, 483, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitAnd(SqlAnd node, TContext ctx)
                {
                         // The node must convert to the parameter type of VisitBooleanOperation
                         // for this call to compile. The context reaches the shared handler
                         // unchanged.
                         this.VisitBooleanOperation(node, ctx);
                }

                [DelegateRequest(0, 483, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenAnd(SqlAnd node, TContext ctx)
                {
                         this.BeforeChildrenBooleanOperation(node, ctx);
                }

                [DelegateRequest(0, 483, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenAnd(SqlAnd node, TContext ctx)
                {
                         this.AfterChildrenBooleanOperation(node, ctx);
                }

                [DelegateRequest(0, 483, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeAnd(SqlAnd node, TContext ctx)
                {
                         this.EnterNodeBooleanOperation(node, ctx);
                }

                [DelegateRequest(0, 483, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeAnd(SqlAnd node, TContext ctx)
                {
                         this.ExitNodeBooleanOperation(node, ctx);
                }

                /// <summary>
                /// SqlOr pairs with SqlAnd on the BooleanOperation path, so code there that needs
                /// to tell OR from AND must inspect the runtime type of the node it receives.
                /// </summary>
                [DelegateRequest(0, 484, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitOr(SqlOr node, TContext ctx)
                {
                         this.VisitBooleanOperation(node, ctx);
                }

                [DelegateRequest(0, 484, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenOr(SqlOr node, TContext ctx)
                {
                         this.BeforeChildrenBooleanOperation(node, ctx);
                }

                [DelegateRequest(0, 484, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenOr(SqlOr node, TContext ctx)
                {
                         this.AfterChildrenBooleanOperation(node, ctx);
                }

                [DelegateRequest(0, 484, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeOr(SqlOr node, TContext ctx)
                {
                         this.EnterNodeBooleanOperation(node, ctx);
                }

                [DelegateRequest(0, 484, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeOr(SqlOr node, TContext ctx)
                {
                         this.ExitNodeBooleanOperation(node, ctx);
                }

                /// <summary>
                /// SqlDifferent goes to ComparisonOperation, but it is also the target of
                /// SqlLegacyDifferent further down. An override of any method in this group
                /// therefore also runs for SqlLegacyDifferent nodes whose own methods are not
                /// overridden.
                /// </summary>
                [DelegateRequest(0, 485, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitDifferent(SqlDifferent node, TContext ctx)
                {
                         // Because VisitLegacyDifferent calls this method, an override here may
                         // receive a SqlLegacyDifferent instance. A type test on the node is the
                         // way to tell the two apart inside the override.
                         this.VisitComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 485, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenDifferent(SqlDifferent node, TContext ctx)
                {
                         this.BeforeChildrenComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 485, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenDifferent(SqlDifferent node, TContext ctx)
                {
                         this.AfterChildrenComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 485, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeDifferent(SqlDifferent node, TContext ctx)
                {
                         this.EnterNodeComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 485, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeDifferent(SqlDifferent node, TContext ctx)
                {
                         this.ExitNodeComparisonOperation(node, ctx);
                }

                /// <summary>
                /// SqlEql is a plain comparison with no legacy variant routed through it, so
                /// overrides here affect only equality nodes plus whatever the shared
                /// ComparisonOperation step does.
                /// </summary>
                [DelegateRequest(0, 486, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitEql(SqlEql node, TContext ctx)
                {
                         this.VisitComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 486, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenEql(SqlEql node, TContext ctx)
                {
                         this.BeforeChildrenComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 486, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenEql(SqlEql node, TContext ctx)
                {
                         this.AfterChildrenComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 486, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeEql(SqlEql node, TContext ctx)
                {
                         this.EnterNodeComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 486, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeEql(SqlEql node, TContext ctx)
                {
                         this.ExitNodeComparisonOperation(node, ctx);
                }

                /// <summary>
                /// SqlGt follows the comparison pattern. All five requests land on the matching
                /// ComparisonOperation methods, with no intermediate hop.
                /// </summary>
                [DelegateRequest(0, 487, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitGt(SqlGt node, TContext ctx)
                {
                         this.VisitComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 487, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenGt(SqlGt node, TContext ctx)
                {
                         this.BeforeChildrenComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 487, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenGt(SqlGt node, TContext ctx)
                {
                         this.AfterChildrenComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 487, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeGt(SqlGt node, TContext ctx)
                {
                         this.EnterNodeComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 487, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeGt(SqlGt node, TContext ctx)
                {
                         this.ExitNodeComparisonOperation(node, ctx);
                }

                /// <summary>
                /// SqlGtEq goes to ComparisonOperation and is also the middle hop for
                /// SqlLegacyGtEq. Overriding VisitGtEq therefore also changes how legacy
                /// greater-or-equal nodes are visited.
                /// </summary>
                [DelegateRequest(0, 488, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitGtEq(SqlGtEq node, TContext ctx)
                {
                         // Because VisitLegacyGtEq calls this method virtually, an override here
                         // can receive a SqlLegacyGtEq instance as its node argument.
                         this.VisitComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 488, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenGtEq(SqlGtEq node, TContext ctx)
                {
                         this.BeforeChildrenComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 488, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenGtEq(SqlGtEq node, TContext ctx)
                {
                         this.AfterChildrenComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 488, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeGtEq(SqlGtEq node, TContext ctx)
                {
                         this.EnterNodeComparisonOperation(node, ctx);
                }

                [DelegateRequest(0, 488, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeGtEq(SqlGtEq node, TContext ctx)
                {
                         this.ExitNodeComparisonOperation(node, ctx);
                }

                /// <summary>
                /// SqlLegacyDifferent is routed to the SqlDifferent handlers, not straight to
                /// ComparisonOperation, so each request takes two hops. For example,
                /// VisitLegacyDifferent calls VisitDifferent, which calls VisitComparisonOperation.
                /// A subclass override at either of the two lower levels is picked up, and one at
                /// this level without a call to base skips both.
                /// </summary>
                [DelegateRequest(0, 489, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitLegacyDifferent(SqlLegacyDifferent node, TContext ctx)
                {
                         // Passing the node to VisitDifferent compiles only because
                         // SqlLegacyDifferent converts to SqlDifferent. Legacy nodes thus share
                         // every handler that plain SqlDifferent nodes use.
                         this.VisitDifferent(node, ctx);
                }

                [DelegateRequest(0, 489, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
                protected virtual void BeforeChildrenLegacyDifferent(SqlLegacyDifferent node, TContext ctx)
                {
                         // The before-children, after-children, enter and exit requests follow the
                         // same two-hop chain through the SqlDifferent methods, so all five steps
                         // stay consistent with how SqlDifferent is handled.
                         this.BeforeChildrenDifferent(node, ctx);
                }

                [DelegateRequest(0, 489, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
                protected virtual void AfterChildrenLegacyDifferent(SqlLegacyDifferent node, TContext ctx)
                {
                         this.AfterChildrenDifferent(node, ctx);
                }

                [DelegateRequest(0, 489, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
                protected virtual void EnterNodeLegacyDifferent(SqlLegacyDifferent node, TContext ctx)
                {
                         this.EnterNodeDifferent(node, ctx);
                }

                [DelegateRequest(0, 489, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
                protected virtual void ExitNodeLegacyDifferent(SqlLegacyDifferent node, TContext ctx)
                {
                         this.ExitNodeDifferent(node, ctx);
                }

                /// <summary>
                /// SqlLegacyGtEq reuses the SqlGtEq path. A subclass that visits it reaches
                /// VisitGtEq first and then VisitComparisonOperation, so an override of either also
                /// applies to legacy nodes.
                /// </summary>
                [DelegateRequest(0, 490, Zenletia.Common.Visitor.VisitorRequest.Visit)]
                protected virtual void VisitLegacyGtEq(SqlLegacyGtEq node, TContext ctx)
                {
                         // Passing the node to VisitGtEq compiles only because SqlLegacyGtEq
                         // converts to SqlGtEq, and the call goes through this, so a subclass
                         // override of VisitGtEq runs here.
                         this.VisitGtEq(node, ctx);
                }
        }
}
