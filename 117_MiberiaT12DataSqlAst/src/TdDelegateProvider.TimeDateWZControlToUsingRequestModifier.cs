/*
 * Supplies the default visitor hooks for a run of dialect node types in the partial
 * TdDelegateProvider class. Each hook carries a DelegateRequest attribute whose second argument
 * groups the hooks of one node type (707 through 723 here) and whose third argument names the
 * phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Every hook only forwards its
 * node and context, unchanged, to the same phase's hook for a more general node kind, such as
 * Compound, Expr, Name, SetQuantifier or TimeOptionQualifier. A subclass can therefore override
 * one phase of one node type while the other phases and types keep the generic behaviour. No state
 * is held in this part of the class.
 */
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
     {
        /// <summary>
        /// Ends request 707 by calling SqlDelegateProvider's own ExitNodeCompound. The base. prefix
        /// binds the call non-virtually, so an override of ExitNodeCompound in this class or a
        /// subclass is not run for this node. Drop the prefix only if that override should apply
        /// here.
        /// </summary>
        [DelegateRequest(1, 707, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeDateWZControl(TdTimeDateWZControl node, TContext ctx) { base.ExitNodeCompound(node, ctx);}
        /// <summary>
        /// Request 708 treats an as-of time option as a time option qualifier, and all five of its
        /// phases forward to the TimeOptionQualifier hooks. Requests 710 and 711 do the same, so if
        /// the qualifier hooks are virtual, one override of them changes all three node kinds
        /// unless a per-type hook here is overridden too.
        /// </summary>
        [DelegateRequest(1, 708, VisitorRequest.Visit)]
        protected virtual void VisitTimeOptionAsOf(TdTimeOptionAsOf node, TContext ctx){VisitTimeOptionQualifier(node, ctx);}

        /// <summary>
        /// Without a base. prefix the call goes through normal dispatch, reaching the most derived
        /// BeforeChildrenTimeOptionQualifier when that method is virtual.
        /// </summary>
        [DelegateRequest(1, 708, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeOptionAsOf(TdTimeOptionAsOf node, TContext ctx){BeforeChildrenTimeOptionQualifier(node, ctx);}

        /// <summary>
        /// Keep each phase paired with the same phase of the general hook; crossing them, for
        /// example AfterChildren to BeforeChildren, would run the generic logic at the wrong point
        /// of the walk.
        /// </summary>
        [DelegateRequest(1, 708, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeOptionAsOf(TdTimeOptionAsOf node, TContext ctx){AfterChildrenTimeOptionQualifier(node, ctx);}

        [DelegateRequest(1, 708, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeOptionAsOf(TdTimeOptionAsOf node, TContext ctx){EnterNodeTimeOptionQualifier(node, ctx);}

        /// <summary>
        /// Same ExitNode pairing as the other phases for request 708; the node is passed as is,
        /// relying on TdTimeOptionAsOf being usable where the qualifier hook's parameter type is
        /// expected.
        /// </summary>
        [DelegateRequest(1, 708, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeOptionAsOf(TdTimeOptionAsOf node, TContext ctx) { ExitNodeTimeOptionQualifier(node, ctx);}
        /// <summary>
        /// Request 709 forwards to the Compound hooks without base., unlike requests 712 and 720.
        /// Here an override of the Compound hooks in this class or a subclass is reached, provided
        /// those hooks are virtual.
        /// </summary>
        [DelegateRequest(1, 709, VisitorRequest.Visit)]
        protected virtual void VisitTimeOptionExpression(TdTimeOptionExpression node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(1, 709, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeOptionExpression(TdTimeOptionExpression node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(1, 709, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeOptionExpression(TdTimeOptionExpression node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(1, 709, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeOptionExpression(TdTimeOptionExpression node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(1, 709, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeOptionExpression(TdTimeOptionExpression node, TContext ctx) { ExitNodeCompound(node, ctx);}
        /// <summary>
        /// Request 710 shares the TimeOptionQualifier path with 708 and 711, so transaction-time
        /// and valid-time options reach the same generic code and differ only if these hooks are
        /// overridden.
        /// </summary>
        [DelegateRequest(1, 710, VisitorRequest.Visit)]
        protected virtual void VisitTimeOptionTransactionTime(TdTimeOptionTransactionTime node, TContext ctx){VisitTimeOptionQualifier(node, ctx);}

        [DelegateRequest(1, 710, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeOptionTransactionTime(TdTimeOptionTransactionTime node, TContext ctx){BeforeChildrenTimeOptionQualifier(node, ctx);}

        [DelegateRequest(1, 710, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeOptionTransactionTime(TdTimeOptionTransactionTime node, TContext ctx){AfterChildrenTimeOptionQualifier(node, ctx);}

        [DelegateRequest(1, 710, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeOptionTransactionTime(TdTimeOptionTransactionTime node, TContext ctx){EnterNodeTimeOptionQualifier(node, ctx);}

        [DelegateRequest(1, 710, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeOptionTransactionTime(TdTimeOptionTransactionTime node, TContext ctx) { ExitNodeTimeOptionQualifier(node, ctx);}
        /// <summary>
        /// Request 711 follows the same qualifier forwarding as 710. Changing one of these two sets
        /// without the other makes the two time options behave differently during the walk.
        /// </summary>
        [DelegateRequest(1, 711, VisitorRequest.Visit)]
        protected virtual void VisitTimeOptionValidTime(TdTimeOptionValidTime node, TContext ctx){VisitTimeOptionQualifier(node, ctx);}

        [DelegateRequest(1, 711, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeOptionValidTime(TdTimeOptionValidTime node, TContext ctx){BeforeChildrenTimeOptionQualifier(node, ctx);}

        [DelegateRequest(1, 711, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeOptionValidTime(TdTimeOptionValidTime node, TContext ctx){AfterChildrenTimeOptionQualifier(node, ctx);}

        [DelegateRequest(1, 711, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeOptionValidTime(TdTimeOptionValidTime node, TContext ctx){EnterNodeTimeOptionQualifier(node, ctx);}

        [DelegateRequest(1, 711, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeOptionValidTime(TdTimeOptionValidTime node, TContext ctx) { ExitNodeTimeOptionQualifier(node, ctx);}
        /// <summary>
        /// Request 712 calls the Compound hooks through base., so timestamp expressions always get
        /// SqlDelegateProvider's Compound behaviour, even when request 709's unqualified calls
        /// would pick up an override.
        /// </summary>
        [DelegateRequest(1, 712, VisitorRequest.Visit)]
        protected virtual void VisitTimestampExpression(TdTimestampExpression node, TContext ctx){base.VisitCompound(node, ctx);}

        [DelegateRequest(1, 712, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimestampExpression(TdTimestampExpression node, TContext ctx){base.BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(1, 712, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimestampExpression(TdTimestampExpression node, TContext ctx){base.AfterChildrenCompound(node, ctx);}

        [DelegateRequest(1, 712, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimestampExpression(TdTimestampExpression node, TContext ctx){base.EnterNodeCompound(node, ctx);}

        [DelegateRequest(1, 712, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimestampExpression(TdTimestampExpression node, TContext ctx) { base.ExitNodeCompound(node, ctx);}
        /// <summary>
        /// Request 713 routes time zone expressions to the TimeZoneSpecifier hooks. It does not use
        /// Compound or Expr, so only overrides of the specifier hooks affect this node.
        /// </summary>
        [DelegateRequest(1, 713, VisitorRequest.Visit)]
        protected virtual void VisitTimeZoneExpression(TdTimeZoneExpression node, TContext ctx){VisitTimeZoneSpecifier(node, ctx);}

        [DelegateRequest(1, 713, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeZoneExpression(TdTimeZoneExpression node, TContext ctx){BeforeChildrenTimeZoneSpecifier(node, ctx);}

        [DelegateRequest(1, 713, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeZoneExpression(TdTimeZoneExpression node, TContext ctx){AfterChildrenTimeZoneSpecifier(node, ctx);}

        [DelegateRequest(1, 713, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeZoneExpression(TdTimeZoneExpression node, TContext ctx){EnterNodeTimeZoneSpecifier(node, ctx);}

        [DelegateRequest(1, 713, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeZoneExpression(TdTimeZoneExpression node, TContext ctx) { ExitNodeTimeZoneSpecifier(node, ctx);}
        /// <summary>
        /// Request 714 treats the top clause as a set quantifier, so code that handles the generic
        /// set quantifier hooks also sees these nodes in every phase.
        /// </summary>
        [DelegateRequest(1, 714, VisitorRequest.Visit)]
        protected virtual void VisitTopSetQuantifier(TdTopSetQuantifier node, TContext ctx){VisitSetQuantifier(node, ctx);}

        [DelegateRequest(1, 714, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTopSetQuantifier(TdTopSetQuantifier node, TContext ctx){BeforeChildrenSetQuantifier(node, ctx);}

        [DelegateRequest(1, 714, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTopSetQuantifier(TdTopSetQuantifier node, TContext ctx){AfterChildrenSetQuantifier(node, ctx);}

        [DelegateRequest(1, 714, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTopSetQuantifier(TdTopSetQuantifier node, TContext ctx){EnterNodeSetQuantifier(node, ctx);}

        [DelegateRequest(1, 714, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTopSetQuantifier(TdTopSetQuantifier node, TContext ctx) { ExitNodeSetQuantifier(node, ctx);}
        /// <summary>
        /// Requests 715 and 716 both forward to the TopSetValue hooks, so a host parameter and a
        /// literal in the top clause take the same generic path. To tell them apart, override the
        /// per-type hook rather than TopSetValue.
        /// </summary>
        [DelegateRequest(1, 715, VisitorRequest.Visit)]
        protected virtual void VisitTopSetValueHostParameter(TdTopSetValueHostParameter node, TContext ctx){VisitTopSetValue(node, ctx);}

        [DelegateRequest(1, 715, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTopSetValueHostParameter(TdTopSetValueHostParameter node, TContext ctx){BeforeChildrenTopSetValue(node, ctx);}

        [DelegateRequest(1, 715, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTopSetValueHostParameter(TdTopSetValueHostParameter node, TContext ctx){AfterChildrenTopSetValue(node, ctx);}

        [DelegateRequest(1, 715, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTopSetValueHostParameter(TdTopSetValueHostParameter node, TContext ctx){EnterNodeTopSetValue(node, ctx);}

        /// <summary>
        /// Unqualified like its siblings, so an override of ExitNodeTopSetValue is reached for this
        /// node when that method is virtual.
        /// </summary>
        [DelegateRequest(1, 715, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTopSetValueHostParameter(TdTopSetValueHostParameter node, TContext ctx) { ExitNodeTopSetValue(node, ctx);}
        [DelegateRequest(1, 716, VisitorRequest.Visit)]
        protected virtual void VisitTopSetValueLiteralExpr(TdTopSetValueLiteralExpr node, TContext ctx){VisitTopSetValue(node, ctx);}

        [DelegateRequest(1, 716, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTopSetValueLiteralExpr(TdTopSetValueLiteralExpr node, TContext ctx){BeforeChildrenTopSetValue(node, ctx);}

        [DelegateRequest(1, 716, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTopSetValueLiteralExpr(TdTopSetValueLiteralExpr node, TContext ctx){AfterChildrenTopSetValue(node, ctx);}

        [DelegateRequest(1, 716, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTopSetValueLiteralExpr(TdTopSetValueLiteralExpr node, TContext ctx){EnterNodeTopSetValue(node, ctx);}

        [DelegateRequest(1, 716, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTopSetValueLiteralExpr(TdTopSetValueLiteralExpr node, TContext ctx) { ExitNodeTopSetValue(node, ctx);}
        /// <summary>
        /// The base. prefix is required for request 717. These hooks share their names with the
        /// inherited TrimOperands hooks, and an unqualified call with a TdTrimOperands argument
        /// would bind to this same method. That would recurse until the stack overflows.
        /// </summary>
        [DelegateRequest(1, 717, VisitorRequest.Visit)]
        protected virtual void VisitTrimOperands(TdTrimOperands node, TContext ctx){base.VisitTrimOperands(node, ctx);}

        [DelegateRequest(1, 717, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrimOperands(TdTrimOperands node, TContext ctx){base.BeforeChildrenTrimOperands(node, ctx);}

        [DelegateRequest(1, 717, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrimOperands(TdTrimOperands node, TContext ctx){base.AfterChildrenTrimOperands(node, ctx);}

        [DelegateRequest(1, 717, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrimOperands(TdTrimOperands node, TContext ctx){base.EnterNodeTrimOperands(node, ctx);}

        /// <summary>
        /// Same constraint as the other TrimOperands phases: removing base. here turns the call
        /// into self-recursion.
        /// </summary>
        [DelegateRequest(1, 717, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrimOperands(TdTrimOperands node, TContext ctx) { base.ExitNodeTrimOperands(node, ctx);}
        /// <summary>
        /// Request 718 handles a Unicode character name as a plain Name node, so the generic Name
        /// hooks see it in each phase.
        /// </summary>
        [DelegateRequest(1, 718, VisitorRequest.Visit)]
        protected virtual void VisitUnicodeCharacterName(TdUnicodeCharacterName node, TContext ctx){VisitName(node, ctx);}

        [DelegateRequest(1, 718, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnicodeCharacterName(TdUnicodeCharacterName node, TContext ctx){BeforeChildrenName(node, ctx);}

        [DelegateRequest(1, 718, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnicodeCharacterName(TdUnicodeCharacterName node, TContext ctx){AfterChildrenName(node, ctx);}

        [DelegateRequest(1, 718, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnicodeCharacterName(TdUnicodeCharacterName node, TContext ctx){EnterNodeName(node, ctx);}

        [DelegateRequest(1, 718, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnicodeCharacterName(TdUnicodeCharacterName node, TContext ctx) { ExitNodeName(node, ctx);}
        /// <summary>
        /// Request 719 forwards Unicode concatenations to the ImplicitConcatenation hooks, so they
        /// share handling with that node kind rather than with Compound or Expr.
        /// </summary>
        [DelegateRequest(1, 719, VisitorRequest.Visit)]
        protected virtual void VisitUnicodeConcatenation(TdUnicodeConcatenation node, TContext ctx){VisitImplicitConcatenation(node, ctx);}

        [DelegateRequest(1, 719, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnicodeConcatenation(TdUnicodeConcatenation node, TContext ctx){BeforeChildrenImplicitConcatenation(node, ctx);}

        [DelegateRequest(1, 719, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnicodeConcatenation(TdUnicodeConcatenation node, TContext ctx){AfterChildrenImplicitConcatenation(node, ctx);}

        [DelegateRequest(1, 719, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnicodeConcatenation(TdUnicodeConcatenation node, TContext ctx){EnterNodeImplicitConcatenation(node, ctx);}

        [DelegateRequest(1, 719, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnicodeConcatenation(TdUnicodeConcatenation node, TContext ctx) { ExitNodeImplicitConcatenation(node, ctx);}
        /// <summary>
        /// Request 720 uses base. for the Compound hooks, like 712. Request 721 just below uses
        /// unqualified calls, so an override of the Compound hooks reaches unpivot items but not
        /// this literal node.
        /// </summary>
        [DelegateRequest(1, 720, VisitorRequest.Visit)]
        protected virtual void VisitUnPivotInAsLiteral(TdUnPivotInAsLiteral node, TContext ctx){base.VisitCompound(node, ctx);}

        [DelegateRequest(1, 720, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnPivotInAsLiteral(TdUnPivotInAsLiteral node, TContext ctx){base.BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(1, 720, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnPivotInAsLiteral(TdUnPivotInAsLiteral node, TContext ctx){base.AfterChildrenCompound(node, ctx);}

        [DelegateRequest(1, 720, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnPivotInAsLiteral(TdUnPivotInAsLiteral node, TContext ctx){base.EnterNodeCompound(node, ctx);}

        [DelegateRequest(1, 720, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnPivotInAsLiteral(TdUnPivotInAsLiteral node, TContext ctx) { base.ExitNodeCompound(node, ctx);}
        /// <summary>
        /// Unqualified Compound calls for request 721; switching to base. would silently bypass any
        /// override of the Compound hooks for unpivot items.
        /// </summary>
        [DelegateRequest(1, 721, VisitorRequest.Visit)]
        protected virtual void VisitUnpivotInItem(TdUnpivotInItem node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(1, 721, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnpivotInItem(TdUnpivotInItem node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(1, 721, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnpivotInItem(TdUnpivotInItem node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(1, 721, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnpivotInItem(TdUnpivotInItem node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(1, 721, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnpivotInItem(TdUnpivotInItem node, TContext ctx) { ExitNodeCompound(node, ctx);}
        /// <summary>
        /// Request 722 treats the using name values node as an expression and calls
        /// SqlDelegateProvider's Expr hooks directly through base., bypassing any override of them.
        /// </summary>
        [DelegateRequest(1, 722, VisitorRequest.Visit)]
        protected virtual void VisitUsingNameValues(TdUsingNameValues node, TContext ctx){base.VisitExpr(node, ctx);}

        [DelegateRequest(1, 722, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingNameValues(TdUsingNameValues node, TContext ctx){base.BeforeChildrenExpr(node, ctx);}

        [DelegateRequest(1, 722, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingNameValues(TdUsingNameValues node, TContext ctx){base.AfterChildrenExpr(node, ctx);}

        [DelegateRequest(1, 722, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingNameValues(TdUsingNameValues node, TContext ctx){base.EnterNodeExpr(node, ctx);}

        [DelegateRequest(1, 722, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingNameValues(TdUsingNameValues node, TContext ctx) { base.ExitNodeExpr(node, ctx);}
        /// <summary>
        /// Request 723 treats the using request modifier as a statement, forwarding its Visit phase
        /// straight to SqlDelegateProvider's Stat hook through base.
        /// </summary>
        [DelegateRequest(1, 723, VisitorRequest.Visit)]
        protected virtual void VisitUsingRequestModifier(TdUsingRequestModifier node, TContext ctx){base.VisitStat(node, ctx);}

        /// <summary>
        /// The BeforeChildren phase of request 723 likewise calls base.BeforeChildrenStat, so an
        /// override of the Stat hooks in this class or a subclass is not run for this phase.
        /// </summary>
        [DelegateRequest(1, 723, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingRequestModifier(TdUsingRequestModifier node, TContext ctx){base.BeforeChildrenStat(node, ctx);}
    }
}
