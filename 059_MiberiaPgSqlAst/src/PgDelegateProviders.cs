/*
 * Routes visitor callbacks for a set of PostgreSQL operator node types to the shared
 * binary-operator handlers of the base provider. Each method carries a DelegateRequest attribute
 * with two numbers and one VisitorRequest phase (Visit, EnterNode, BeforeChildren, AfterChildren
 * or ExitNode). Each method only passes the node and context on to the matching BinaryOperatorBase
 * method. No state is kept here, and the context is passed through untouched, so shared state
 * lives in TContext or in the base handlers. Because every method is protected virtual, a subclass
 * can change one operator's handling in one phase while the others keep the shared behaviour.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The forward compiles only because BeforeChildrenBinaryOperatorBase accepts a
    /// PgExtractNTextOperator. If the node type stops deriving from that parameter type, every
    /// handler in this group fails to build.
    /// </summary>
    [DelegateRequest(1, 232, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExtractNTextOperator(PgExtractNTextOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// All handlers for one node type share the same second attribute argument, and no two node
    /// types in this file share one. A handler added for a type should reuse that type's value.
    /// </summary>
    [DelegateRequest(1, 232, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExtractNTextOperator(PgExtractNTextOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Overriding this without calling base skips EnterNodeBinaryOperatorBase for this operator
    /// only. Other binary operators still reach the shared handler.
    /// </summary>
    [DelegateRequest(1, 232, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExtractNTextOperator(PgExtractNTextOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The context is handed on unchanged, so anything recorded while entering the node must be
    /// read back from TContext, not from this class.
    /// </summary>
    [DelegateRequest(1, 232, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExtractNTextOperator(PgExtractNTextOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Like every Visit method here, this delegates to VisitBinaryOperatorBase, so the operator
    /// gets whatever generic binary-operator handling the base class defines.
    /// </summary>
    [DelegateRequest(1, 233, VisitorRequest.Visit)]
    protected virtual void VisitExtractSubObjectOperator(PgExtractSubObjectOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Overriding BeforeChildrenBinaryOperatorBase in a subclass changes this phase for every
    /// operator in this file at once, since each of them forwards to it.
    /// </summary>
    [DelegateRequest(1, 233, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExtractSubObjectOperator(PgExtractSubObjectOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The phase comes only from the VisitorRequest value in the attribute. Pairing it with the
    /// wrong base method would run the wrong shared logic with no compile error.
    /// </summary>
    [DelegateRequest(1, 233, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExtractSubObjectOperator(PgExtractSubObjectOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The node parameter is the concrete operator type, so an override can read members specific
    /// to PgExtractSubObjectOperator before or instead of calling base.
    /// </summary>
    [DelegateRequest(1, 233, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExtractSubObjectOperator(PgExtractSubObjectOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Exit handler for the same node type as the four methods above. The shared second attribute
    /// argument ties all five to one operator.
    /// </summary>
    [DelegateRequest(1, 233, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExtractSubObjectOperator(PgExtractSubObjectOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// From here on, each operator gets the same five-method block. Only the node type and the
    /// second attribute argument change from one block to the next.
    /// </summary>
    [DelegateRequest(1, 234, VisitorRequest.Visit)]
    protected virtual void VisitExtractSubObjectTextOperator(PgExtractSubObjectTextOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Nothing is checked or transformed before forwarding. Any null-node or context rules are
    /// those of BeforeChildrenBinaryOperatorBase.
    /// </summary>
    [DelegateRequest(1, 234, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExtractSubObjectTextOperator(PgExtractSubObjectTextOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 234, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExtractSubObjectTextOperator(PgExtractSubObjectTextOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Overrides of enter and exit handlers for the same node should be kept in step when they
    /// track paired state in TContext.
    /// </summary>
    [DelegateRequest(1, 234, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExtractSubObjectTextOperator(PgExtractSubObjectTextOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 234, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExtractSubObjectTextOperator(PgExtractSubObjectTextOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The first attribute argument is 1 for every handler in this file. Only the second one
    /// differs between node types.
    /// </summary>
    [DelegateRequest(1, 235, VisitorRequest.Visit)]
    protected virtual void VisitIsAboveOperator(PgIsAboveOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The before-children phase here works like the other operators' and adds no checks on the
    /// node's operands.
    /// </summary>
    [DelegateRequest(1, 235, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsAboveOperator(PgIsAboveOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 235, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsAboveOperator(PgIsAboveOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// A subclass that needs custom output for PgIsAboveOperator can override just this method and
    /// still keep the shared before- and after-children handling.
    /// </summary>
    [DelegateRequest(1, 235, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsAboveOperator(PgIsAboveOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 235, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsAboveOperator(PgIsAboveOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The Visit handler for PgIsBelowOperator. Because the base call is its only statement,
    /// overriding it fully replaces the shared visit logic for this operator.
    /// </summary>
    [DelegateRequest(1, 236, VisitorRequest.Visit)]
    protected virtual void VisitIsBelowOperator(PgIsBelowOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 236, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsBelowOperator(PgIsBelowOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The after-children handler for this node type. It keeps no state of its own and passes the
    /// node straight to the shared binary-operator handler.
    /// </summary>
    [DelegateRequest(1, 236, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsBelowOperator(PgIsBelowOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 236, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsBelowOperator(PgIsBelowOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Calling base from an override keeps the shared exit behaviour, and extra work can run before
    /// or after it.
    /// </summary>
    [DelegateRequest(1, 236, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsBelowOperator(PgIsBelowOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The second attribute argument moves on by one for this operator block, as it does for each
    /// block in this file.
    /// </summary>
    [DelegateRequest(1, 237, VisitorRequest.Visit)]
    protected virtual void VisitIsTopKeyOperator(PgIsTopKeyOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 237, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsTopKeyOperator(PgIsTopKeyOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The generic parameter TContext is fixed by the subclass, so the same forwarding works for
    /// any context type the subclass chooses.
    /// </summary>
    [DelegateRequest(1, 237, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsTopKeyOperator(PgIsTopKeyOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 237, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsTopKeyOperator(PgIsTopKeyOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The exit handler for PgIsTopKeyOperator forwards to ExitNodeBinaryOperatorBase, the same
    /// target every exit handler here uses.
    /// </summary>
    [DelegateRequest(1, 237, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsTopKeyOperator(PgIsTopKeyOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// Containment operators are handled the same way as every other operator here, with no special
    /// ordering of their two operands.
    /// </summary>
    [DelegateRequest(1, 238, VisitorRequest.Visit)]
    protected virtual void VisitLeftContainedOperator(PgLeftContainedOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 238, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLeftContainedOperator(PgLeftContainedOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// This runs the shared after-children logic. Any per-operand handling belongs in the base
    /// method or in an override.
    /// </summary>
    [DelegateRequest(1, 238, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLeftContainedOperator(PgLeftContainedOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 238, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLeftContainedOperator(PgLeftContainedOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Renaming this method does not change dispatch if it is driven by the attribute values. The
    /// node type in the signature and the base call must still agree.
    /// </summary>
    [DelegateRequest(1, 238, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLeftContainedOperator(PgLeftContainedOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The case-insensitive match operator gets the same generic binary handling. Its case rule is
    /// not looked at here.
    /// </summary>
    [DelegateRequest(1, 239, VisitorRequest.Visit)]
    protected virtual void VisitMatchInsensitiveOperator(PgMatchInsensitiveOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 239, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMatchInsensitiveOperator(PgMatchInsensitiveOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 239, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMatchInsensitiveOperator(PgMatchInsensitiveOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The enter handler forwards to EnterNodeBinaryOperatorBase, which is shared with every
    /// operator in this file.
    /// </summary>
    [DelegateRequest(1, 239, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMatchInsensitiveOperator(PgMatchInsensitiveOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 239, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMatchInsensitiveOperator(PgMatchInsensitiveOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The Visit handler for PgMatchQueryOperator. Its only job is the base call, so the operator
    /// needs no special treatment unless a subclass adds it.
    /// </summary>
    [DelegateRequest(1, 240, VisitorRequest.Visit)]
    protected virtual void VisitMatchQueryOperator(PgMatchQueryOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 240, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMatchQueryOperator(PgMatchQueryOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Overriding this for one operator does not change its siblings, because each node type has
    /// its own virtual method.
    /// </summary>
    [DelegateRequest(1, 240, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMatchQueryOperator(PgMatchQueryOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 240, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMatchQueryOperator(PgMatchQueryOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 240, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMatchQueryOperator(PgMatchQueryOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The case-sensitive match operator uses its own attribute value, separate from the
    /// case-insensitive one, so the two can be overridden apart.
    /// </summary>
    [DelegateRequest(1, 241, VisitorRequest.Visit)]
    protected virtual void VisitMatchSensitiveOperator(PgMatchSensitiveOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 241, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMatchSensitiveOperator(PgMatchSensitiveOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The after-children handling for this operator is plain forwarding and keeps no state between
    /// calls.
    /// </summary>
    [DelegateRequest(1, 241, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMatchSensitiveOperator(PgMatchSensitiveOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 241, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMatchSensitiveOperator(PgMatchSensitiveOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 241, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMatchSensitiveOperator(PgMatchSensitiveOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The negated match operators get their own blocks. At this level, negation is not taken from
    /// the non-negated forms.
    /// </summary>
    [DelegateRequest(1, 242, VisitorRequest.Visit)]
    protected virtual void VisitNotMatchInsensitiveOperator(PgNotMatchInsensitiveOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 242, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotMatchInsensitiveOperator(PgNotMatchInsensitiveOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The node is passed as its concrete type and widened to the base method's parameter type with
    /// no runtime check.
    /// </summary>
    [DelegateRequest(1, 242, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotMatchInsensitiveOperator(PgNotMatchInsensitiveOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 242, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotMatchInsensitiveOperator(PgNotMatchInsensitiveOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 242, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotMatchInsensitiveOperator(PgNotMatchInsensitiveOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The Visit handler for the case-sensitive negated match operator. It uses the same base
    /// method as the non-negated operators.
    /// </summary>
    [DelegateRequest(1, 243, VisitorRequest.Visit)]
    protected virtual void VisitNotMatchSensitiveOperator(PgNotMatchSensitiveOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 243, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotMatchSensitiveOperator(PgNotMatchSensitiveOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 243, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotMatchSensitiveOperator(PgNotMatchSensitiveOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The enter handler for this node type. Overriding it alone leaves the before-children,
    /// after-children and exit handling unchanged.
    /// </summary>
    [DelegateRequest(1, 243, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotMatchSensitiveOperator(PgNotMatchSensitiveOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 243, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotMatchSensitiveOperator(PgNotMatchSensitiveOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The object-intersect operator is handled as a plain binary operator. Its operands are
    /// visited however the base class decides.
    /// </summary>
    [DelegateRequest(1, 244, VisitorRequest.Visit)]
    protected virtual void VisitObjectIntersectOperator(PgObjectIntersectOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 244, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenObjectIntersectOperator(PgObjectIntersectOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// This runs the shared after-children logic for PgObjectIntersectOperator, the same as for the
    /// other operators here.
    /// </summary>
    [DelegateRequest(1, 244, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenObjectIntersectOperator(PgObjectIntersectOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 244, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeObjectIntersectOperator(PgObjectIntersectOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 244, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeObjectIntersectOperator(PgObjectIntersectOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// Path operators such as PgPathAnyItemOperator are treated the same as the other binary
    /// operators in this file.
    /// </summary>
    [DelegateRequest(1, 245, VisitorRequest.Visit)]
    protected virtual void VisitPathAnyItemOperator(PgPathAnyItemOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 245, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPathAnyItemOperator(PgPathAnyItemOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 245, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPathAnyItemOperator(PgPathAnyItemOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The enter handler forwards without changes, so any path-specific checks must be added in an
    /// override.
    /// </summary>
    [DelegateRequest(1, 245, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePathAnyItemOperator(PgPathAnyItemOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 245, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePathAnyItemOperator(PgPathAnyItemOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The Visit handler for PgPathCheckOperator uses the next attribute value in order and the
    /// same shared Visit handler.
    /// </summary>
    [DelegateRequest(1, 246, VisitorRequest.Visit)]
    protected virtual void VisitPathCheckOperator(PgPathCheckOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 246, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPathCheckOperator(PgPathCheckOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 246, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPathCheckOperator(PgPathCheckOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// This shares EnterNodeBinaryOperatorBase with every operator in this file. A change there
    /// affects path-check nodes too.
    /// </summary>
    [DelegateRequest(1, 246, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePathCheckOperator(PgPathCheckOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 246, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePathCheckOperator(PgPathCheckOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The right-contained operator is kept separate from the left-contained one above, with its
    /// own node type and attribute value.
    /// </summary>
    [DelegateRequest(1, 247, VisitorRequest.Visit)]
    protected virtual void VisitRightContainedOperator(PgRightContainedOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 247, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRightContainedOperator(PgRightContainedOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 247, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRightContainedOperator(PgRightContainedOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Overriding only this enter handler leaves the other four phases for this operator on the
    /// shared path.
    /// </summary>
    [DelegateRequest(1, 247, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRightContainedOperator(PgRightContainedOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 247, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRightContainedOperator(PgRightContainedOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The strict-above operator is a separate type from the non-strict one, so the two can get
    /// different handling through overrides.
    /// </summary>
    [DelegateRequest(1, 248, VisitorRequest.Visit)]
    protected virtual void VisitStrictAboveOperator(PgStrictAboveOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 248, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStrictAboveOperator(PgStrictAboveOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 248, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStrictAboveOperator(PgStrictAboveOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The enter handler for PgStrictAboveOperator. Like the rest, it has no body of its own beyond
    /// the forward.
    /// </summary>
    [DelegateRequest(1, 248, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStrictAboveOperator(PgStrictAboveOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 248, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStrictAboveOperator(PgStrictAboveOperator node, TContext ctx)
        => ExitNodeBinaryOperatorBase(node, ctx);
        
    /// <summary>
    /// The last operator block in this file uses the highest second attribute argument, following
    /// the same pattern as the blocks before it.
    /// </summary>
    [DelegateRequest(1, 249, VisitorRequest.Visit)]
    protected virtual void VisitStrictBelowOperator(PgStrictBelowOperator node, TContext ctx)
        => VisitBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 249, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStrictBelowOperator(PgStrictBelowOperator node, TContext ctx)
        => BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequest(1, 249, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStrictBelowOperator(PgStrictBelowOperator node, TContext ctx)
        => AfterChildrenBinaryOperatorBase(node, ctx);

    /// <summary>
    /// The enter handler for PgStrictBelowOperator also forwards unchanged to the shared
    /// binary-operator enter logic.
    /// </summary>
    [DelegateRequest(1, 249, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStrictBelowOperator(PgStrictBelowOperator node, TContext ctx)
        => EnterNodeBinaryOperatorBase(node, ctx);
}
