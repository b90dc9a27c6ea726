/*
 * Routes visitor hooks for a run of Pg AST node types to the handlers of their more general
 * categories, so that logic written once for a category also runs for each of these types. The
 * merge do-nothing specification goes to the merge query specification handlers. Every operator
 * type from 215 to 231 declares all five phases (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode). Each phase forwards to the matching BinaryOperatorBase handler with the same node and
 * context. The methods are protected virtual, so a subclass can override one type and phase
 * without affecting the others.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// Only EnterNode and ExitNode are declared here for PgMergeDoNothingSpecification, both
        /// tagged 214, so it has no Visit or child-phase hook in this block. A subclass that wants
        /// those phases for this node must add its own hook rather than override one of these two.
        /// </summary>
        [DelegateRequest(1, 214, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeDoNothingSpecification(PgMergeDoNothingSpecification node, TContext ctx)
        {
            // The node and ctx are passed on unchanged. Whatever the merge query specification
            // handler records in ctx on entry is therefore also recorded for a do-nothing branch.
            EnterNodeMergeQuerySpecification(node, ctx);
        }
        /// <summary>
        /// This is the exit counterpart of the hook above and uses the same second argument, 214.
        /// If the general handler pairs work across enter and exit, overriding only one of these
        /// two methods would break that pairing.
        /// </summary>
        [DelegateRequest(1, 214, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeDoNothingSpecification(PgMergeDoNothingSpecification node, TContext ctx)
        {
            ExitNodeMergeQuerySpecification(node, ctx);
        }

        /// <summary>
        /// The five hooks for PgAdjacentOperator all carry 215 and differ only in their
        /// VisitorRequest value. Changing that number or request kind changes which registration
        /// the method answers to, not what it does.
        /// </summary>
        [DelegateRequest(1, 215, VisitorRequest.Visit)]
        protected virtual void VisitAdjacentOperator(PgAdjacentOperator node, TContext ctx)
        {
            // The call compiles only because PgAdjacentOperator is accepted where
            // VisitBinaryOperatorBase expects its node. Changing that base type would turn this
            // line into a compile error rather than a silent change of behaviour.
            VisitBinaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// This file fixes only which general handler each phase reaches. When a phase fires
        /// relative to the node's children is up to the visitor that reads the VisitorRequest
        /// values.
        /// </summary>
        [DelegateRequest(1, 215, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdjacentOperator(PgAdjacentOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// AfterChildren forwards to its own general counterpart, AfterChildrenBinaryOperatorBase,
        /// rather than reusing the BeforeChildren handler. Each phase therefore keeps a separate
        /// override point in the general category.
        /// </summary>
        [DelegateRequest(1, 215, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdjacentOperator(PgAdjacentOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode are separate requests from Visit, and each reaches its own
        /// BinaryOperatorBase handler. Overriding Visit for this type leaves entering and exiting
        /// unchanged.
        /// </summary>
        [DelegateRequest(1, 215, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdjacentOperator(PgAdjacentOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 215, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdjacentOperator(PgAdjacentOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgAllTopKeyOperator follows the same five-phase forwarding under 216. No phase adds
        /// type-specific work, so a tree with this node behaves as it would with any other binary
        /// operator handled by the base methods.
        /// </summary>
        [DelegateRequest(1, 216, VisitorRequest.Visit)]
        protected virtual void VisitAllTopKeyOperator(PgAllTopKeyOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 216, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllTopKeyOperator(PgAllTopKeyOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// Because this is virtual, a subclass override runs instead of the forwarding. The general
        /// AfterChildren handler is then skipped for this type unless the override calls
        /// base.AfterChildrenAllTopKeyOperator or the general method itself.
        /// </summary>
        [DelegateRequest(1, 216, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllTopKeyOperator(PgAllTopKeyOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 216, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllTopKeyOperator(PgAllTopKeyOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 216, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllTopKeyOperator(PgAllTopKeyOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgAndQueryOperator is registered under 217 and gets the same five forwards. Its two
        /// operands, if the visitor walks them, are reached through the generic binary-operator
        /// path.
        /// </summary>
        [DelegateRequest(1, 217, VisitorRequest.Visit)]
        protected virtual void VisitAndQueryOperator(PgAndQueryOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 217, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAndQueryOperator(PgAndQueryOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 217, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAndQueryOperator(PgAndQueryOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// Enter and exit for this operator both reach the general binary-operator handlers. Any
        /// per-node bookkeeping those handlers keep in ctx stays balanced only as long as both
        /// hooks keep forwarding.
        /// </summary>
        [DelegateRequest(1, 217, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAndQueryOperator(PgAndQueryOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 217, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAndQueryOperator(PgAndQueryOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgAnyTopKeyOperator uses 218. Its hooks mirror the all-top-key hooks under 216 line for
        /// line, so the two types are handled identically unless a subclass overrides one of them.
        /// </summary>
        [DelegateRequest(1, 218, VisitorRequest.Visit)]
        protected virtual void VisitAnyTopKeyOperator(PgAnyTopKeyOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 218, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnyTopKeyOperator(PgAnyTopKeyOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 218, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnyTopKeyOperator(PgAnyTopKeyOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 218, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnyTopKeyOperator(PgAnyTopKeyOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 218, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnyTopKeyOperator(PgAnyTopKeyOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgArePararellOperator is spelled as the type is declared, and the hook names repeat that
        /// spelling. Renaming the type means renaming all five hooks, under 219, to keep the naming
        /// pattern.
        /// </summary>
        [DelegateRequest(1, 219, VisitorRequest.Visit)]
        protected virtual void VisitArePararellOperator(PgArePararellOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 219, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArePararellOperator(PgArePararellOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 219, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArePararellOperator(PgArePararellOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 219, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArePararellOperator(PgArePararellOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 219, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArePararellOperator(PgArePararellOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgArePerpendicularOperator, under 220, forwards every phase to the BinaryOperatorBase
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 220, VisitorRequest.Visit)]
        protected virtual void VisitArePerpendicularOperator(PgArePerpendicularOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 220, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArePerpendicularOperator(PgArePerpendicularOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 220, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArePerpendicularOperator(PgArePerpendicularOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 220, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArePerpendicularOperator(PgArePerpendicularOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 220, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArePerpendicularOperator(PgArePerpendicularOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgAreTheSameOperator uses 221. Its Visit hook hands the node to VisitBinaryOperatorBase
        /// with the same ctx, so results the general handler stores in ctx land in the shared
        /// context.
        /// </summary>
        [DelegateRequest(1, 221, VisitorRequest.Visit)]
        protected virtual void VisitAreTheSameOperator(PgAreTheSameOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 221, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAreTheSameOperator(PgAreTheSameOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 221, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAreTheSameOperator(PgAreTheSameOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 221, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAreTheSameOperator(PgAreTheSameOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 221, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAreTheSameOperator(PgAreTheSameOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgClosestPointOperator takes 222. This is the next number after 221, and the sequence
        /// continues unbroken to 232 at the end of the file.
        /// </summary>
        [DelegateRequest(1, 222, VisitorRequest.Visit)]
        protected virtual void VisitClosestPointOperator(PgClosestPointOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 222, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClosestPointOperator(PgClosestPointOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 222, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClosestPointOperator(PgClosestPointOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 222, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClosestPointOperator(PgClosestPointOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 222, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClosestPointOperator(PgClosestPointOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgDeleteFieldOperator uses 223. From the visitor's point of view it is just another
        /// binary operator, with no type-specific behaviour in this class.
        /// </summary>
        [DelegateRequest(1, 223, VisitorRequest.Visit)]
        protected virtual void VisitDeleteFieldOperator(PgDeleteFieldOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 223, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteFieldOperator(PgDeleteFieldOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 223, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteFieldOperator(PgDeleteFieldOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 223, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteFieldOperator(PgDeleteFieldOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 223, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteFieldOperator(PgDeleteFieldOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgDistanceBetweenOperator uses 224. All five phases forward to the binary-operator base
        /// with no extra checks, so a null node or ctx reaches the general handler as it is.
        /// </summary>
        [DelegateRequest(1, 224, VisitorRequest.Visit)]
        protected virtual void VisitDistanceBetweenOperator(PgDistanceBetweenOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 224, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistanceBetweenOperator(PgDistanceBetweenOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 224, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistanceBetweenOperator(PgDistanceBetweenOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 224, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistanceBetweenOperator(PgDistanceBetweenOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 224, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistanceBetweenOperator(PgDistanceBetweenOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgExclusiveOrOperator uses 225. Overriding VisitExclusiveOrOperator affects only this
        /// node type, while VisitBinaryOperatorBase keeps serving every other operator in the file.
        /// </summary>
        [DelegateRequest(1, 225, VisitorRequest.Visit)]
        protected virtual void VisitExclusiveOrOperator(PgExclusiveOrOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 225, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExclusiveOrOperator(PgExclusiveOrOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 225, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExclusiveOrOperator(PgExclusiveOrOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 225, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExclusiveOrOperator(PgExclusiveOrOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 225, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExclusiveOrOperator(PgExclusiveOrOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgExponentiationOperator uses 226 and forwards each phase unchanged.
        /// </summary>
        [DelegateRequest(1, 226, VisitorRequest.Visit)]
        protected virtual void VisitExponentiationOperator(PgExponentiationOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 226, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExponentiationOperator(PgExponentiationOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 226, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExponentiationOperator(PgExponentiationOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 226, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExponentiationOperator(PgExponentiationOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 226, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExponentiationOperator(PgExponentiationOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// The four extend operators take consecutive numbers: above 227, below 228, left 229 and
        /// right 230. They share identical forwarding bodies, so overriding one direction leaves
        /// the other three on the general path.
        /// </summary>
        [DelegateRequest(1, 227, VisitorRequest.Visit)]
        protected virtual void VisitExtendAboveOperator(PgExtendAboveOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 227, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtendAboveOperator(PgExtendAboveOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 227, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtendAboveOperator(PgExtendAboveOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 227, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtendAboveOperator(PgExtendAboveOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 227, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtendAboveOperator(PgExtendAboveOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        [DelegateRequest(1, 228, VisitorRequest.Visit)]
        protected virtual void VisitExtendBelowOperator(PgExtendBelowOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 228, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtendBelowOperator(PgExtendBelowOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 228, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtendBelowOperator(PgExtendBelowOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 228, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtendBelowOperator(PgExtendBelowOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 228, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtendBelowOperator(PgExtendBelowOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgExtendLeftOperator uses 229 with the same five forwards as the other extend operators.
        /// </summary>
        [DelegateRequest(1, 229, VisitorRequest.Visit)]
        protected virtual void VisitExtendLeftOperator(PgExtendLeftOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 229, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtendLeftOperator(PgExtendLeftOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 229, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtendLeftOperator(PgExtendLeftOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 229, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtendLeftOperator(PgExtendLeftOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 229, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtendLeftOperator(PgExtendLeftOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgExtendRightOperator uses 230. It is the last of the four extend operators and forwards
        /// exactly like the other three.
        /// </summary>
        [DelegateRequest(1, 230, VisitorRequest.Visit)]
        protected virtual void VisitExtendRightOperator(PgExtendRightOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 230, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtendRightOperator(PgExtendRightOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 230, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtendRightOperator(PgExtendRightOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 230, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtendRightOperator(PgExtendRightOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 230, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtendRightOperator(PgExtendRightOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgExtractNOperator uses 231 and is the last type in this block with all five phases
        /// declared.
        /// </summary>
        [DelegateRequest(1, 231, VisitorRequest.Visit)]
        protected virtual void VisitExtractNOperator(PgExtractNOperator node, TContext ctx)
        {
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 231, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtractNOperator(PgExtractNOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 231, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtractNOperator(PgExtractNOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 231, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtractNOperator(PgExtractNOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 231, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtractNOperator(PgExtractNOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }

        /// <summary>
        /// PgExtractNTextOperator, under 232, has only a Visit hook here. Its BeforeChildren,
        /// AfterChildren, EnterNode and ExitNode phases do not reach the BinaryOperatorBase
        /// handlers through this class.
        /// </summary>
        [DelegateRequest(1, 232, VisitorRequest.Visit)]
        protected virtual void VisitExtractNTextOperator(PgExtractNTextOperator node, TContext ctx)
        {
            // As with the other operators, the node is passed through as a binary operator. A
            // subclass that needs text-specific handling must override this method.
            VisitBinaryOperatorBase(node, ctx);
        }
    }
}
