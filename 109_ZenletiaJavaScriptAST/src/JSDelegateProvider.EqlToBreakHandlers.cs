/*
 * Routes each listed JavaScript syntax-node type, for each visitor phase, to a shared handler for
 * a broader node family, so a subclass can react to one exact node type or to a whole family at
 * once. Each method carries a DelegateRequest attribute that names its phase and a pair of
 * numbers. The pair is the same on all handlers of one node type and differs between types. Every
 * method here is virtual and only passes node and ctx on unchanged, so the family handler runs
 * unless an override replaces the method. The same TContext value reaches both the type-specific
 * method and the family method it calls.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Zenletia.JavaScript.AST;

public abstract partial class JSDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Overriding this method instead of AfterChildrenBinaryOperation changes behaviour for JSEql
    /// nodes alone. An override that still wants the shared binary-operation work must call base,
    /// or the family handler is skipped for this node type only.
    /// </summary>
    [DelegateRequest(0, 17, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEql(JSEql node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    /// <summary>
    /// The phase in the attribute matches the forward target: EnterNode goes to
    /// EnterNodeBinaryOperation. Pairing a phase with another phase's family method would run
    /// family logic at the wrong point for this node type.
    /// </summary>
    [DelegateRequest(0, 17, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEql(JSEql node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    /// <summary>
    /// The second attribute number, 17, is shared by every JSEql handler here. A further JSEql
    /// handler for another phase would carry the same pair.
    /// </summary>
    [DelegateRequest(0, 17, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEql(JSEql node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    /// <summary>
    /// JSNotEql is its own node type with its own number, 18. Its handlers can be overridden apart
    /// from JSEql's even though both default to the same binary-operation methods.
    /// </summary>
    [DelegateRequest(0, 18, VisitorRequest.Visit)]
    protected virtual void VisitNotEql(JSNotEql node, TContext ctx) => VisitBinaryOperation(node, ctx);
    /// <summary>
    /// Most node types in this file follow one layout. There are five methods, one each for Visit,
    /// BeforeChildren, AfterChildren, EnterNode and ExitNode. Each shares the type's number pair
    /// and forwards to the family method with the same phase name.
    /// </summary>
    [DelegateRequest(0, 18, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotEql(JSNotEql node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 18, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotEql(JSNotEql node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 18, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotEql(JSNotEql node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 18, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotEql(JSNotEql node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    /// <summary>
    /// JSExactEql and JSNotExactEql, numbers 19 and 20, fall into the binary-operation family just
    /// as JSEql does. Treating ExactEql differently from Eql therefore requires a per-type
    /// override, because VisitBinaryOperation is reached by both.
    /// </summary>
    [DelegateRequest(0, 19, VisitorRequest.Visit)]
    protected virtual void VisitExactEql(JSExactEql node, TContext ctx) => VisitBinaryOperation(node, ctx);
    [DelegateRequest(0, 19, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExactEql(JSExactEql node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 19, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExactEql(JSExactEql node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 19, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExactEql(JSExactEql node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 19, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExactEql(JSExactEql node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 20, VisitorRequest.Visit)]
    protected virtual void VisitNotExactEql(JSNotExactEql node, TContext ctx) => VisitBinaryOperation(node, ctx);
    [DelegateRequest(0, 20, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotExactEql(JSNotExactEql node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 20, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotExactEql(JSNotExactEql node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 20, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotExactEql(JSNotExactEql node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 20, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotExactEql(JSNotExactEql node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    /// <summary>
    /// JSInstanceOf and JSIn, numbers 21 and 22, are routed as binary operations too. Any
    /// family-level override for binary operations also runs for these two node types.
    /// </summary>
    [DelegateRequest(0, 21, VisitorRequest.Visit)]
    protected virtual void VisitInstanceOf(JSInstanceOf node, TContext ctx) => VisitBinaryOperation(node, ctx);
    [DelegateRequest(0, 21, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInstanceOf(JSInstanceOf node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 21, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInstanceOf(JSInstanceOf node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 21, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInstanceOf(JSInstanceOf node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 21, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInstanceOf(JSInstanceOf node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 22, VisitorRequest.Visit)]
    protected virtual void VisitIn(JSIn node, TContext ctx) => VisitBinaryOperation(node, ctx);
    [DelegateRequest(0, 22, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIn(JSIn node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 22, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIn(JSIn node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 22, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIn(JSIn node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 22, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIn(JSIn node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    /// <summary>
    /// JSBitOr, JSBitAnd and JSBitXor keep distinct numbers, 23, 24 and 25, but share all five
    /// binary-operation targets. A change in AfterChildrenBinaryOperation, for example, reaches
    /// each of them along with the comparison types above.
    /// </summary>
    [DelegateRequest(0, 23, VisitorRequest.Visit)]
    protected virtual void VisitBitOr(JSBitOr node, TContext ctx) => VisitBinaryOperation(node, ctx);
    [DelegateRequest(0, 23, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBitOr(JSBitOr node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 23, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBitOr(JSBitOr node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 23, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBitOr(JSBitOr node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 23, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBitOr(JSBitOr node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 24, VisitorRequest.Visit)]
    protected virtual void VisitBitAnd(JSBitAnd node, TContext ctx) => VisitBinaryOperation(node, ctx);
    [DelegateRequest(0, 24, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBitAnd(JSBitAnd node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 24, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBitAnd(JSBitAnd node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 24, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBitAnd(JSBitAnd node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 24, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBitAnd(JSBitAnd node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 25, VisitorRequest.Visit)]
    protected virtual void VisitBitXor(JSBitXor node, TContext ctx) => VisitBinaryOperation(node, ctx);
    [DelegateRequest(0, 25, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBitXor(JSBitXor node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 25, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBitXor(JSBitXor node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 25, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBitXor(JSBitXor node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 25, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBitXor(JSBitXor node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    /// <summary>
    /// JSAnd and JSOr, numbers 26 and 27, close the binary-operation run. They get the same family
    /// routing as the JSBit types, so any difference in how they are handled has to come from a
    /// type-specific override.
    /// </summary>
    [DelegateRequest(0, 26, VisitorRequest.Visit)]
    protected virtual void VisitAnd(JSAnd node, TContext ctx) => VisitBinaryOperation(node, ctx);
    [DelegateRequest(0, 26, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAnd(JSAnd node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 26, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAnd(JSAnd node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 26, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAnd(JSAnd node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 26, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAnd(JSAnd node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 27, VisitorRequest.Visit)]
    protected virtual void VisitOr(JSOr node, TContext ctx) => VisitBinaryOperation(node, ctx);
    [DelegateRequest(0, 27, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOr(JSOr node, TContext ctx) => BeforeChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 27, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOr(JSOr node, TContext ctx) => AfterChildrenBinaryOperation(node, ctx);
    [DelegateRequest(0, 27, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOr(JSOr node, TContext ctx) => EnterNodeBinaryOperation(node, ctx);
    [DelegateRequest(0, 27, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOr(JSOr node, TContext ctx) => ExitNodeBinaryOperation(node, ctx);
    /// <summary>
    /// JSBlock routes to the statement methods, not to the compound methods used by JSClassBody
    /// below. An override of VisitCompound therefore does not reach blocks.
    /// </summary>
    [DelegateRequest(0, 28, VisitorRequest.Visit)]
    protected virtual void VisitBlock(JSBlock node, TContext ctx) => VisitStat(node, ctx);
    [DelegateRequest(0, 28, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBlock(JSBlock node, TContext ctx) => BeforeChildrenStat(node, ctx);
    [DelegateRequest(0, 28, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBlock(JSBlock node, TContext ctx) => AfterChildrenStat(node, ctx);
    [DelegateRequest(0, 28, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBlock(JSBlock node, TContext ctx) => EnterNodeStat(node, ctx);
    [DelegateRequest(0, 28, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBlock(JSBlock node, TContext ctx) => ExitNodeStat(node, ctx);
    /// <summary>
    /// JSBreak uses the same statement methods as JSBlock. Without a type-specific override, the
    /// two node types get identical default handling in every phase.
    /// </summary>
    [DelegateRequest(0, 29, VisitorRequest.Visit)]
    protected virtual void VisitBreak(JSBreak node, TContext ctx) => VisitStat(node, ctx);
    [DelegateRequest(0, 29, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBreak(JSBreak node, TContext ctx) => BeforeChildrenStat(node, ctx);
    [DelegateRequest(0, 29, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBreak(JSBreak node, TContext ctx) => AfterChildrenStat(node, ctx);
    [DelegateRequest(0, 29, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBreak(JSBreak node, TContext ctx) => EnterNodeStat(node, ctx);
    [DelegateRequest(0, 29, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBreak(JSBreak node, TContext ctx) => ExitNodeStat(node, ctx);
    /// <summary>
    /// JSCall is the first type here that forwards to the expression family, VisitExpr and its
    /// phase siblings, rather than to statements or binary operations.
    /// </summary>
    [DelegateRequest(0, 30, VisitorRequest.Visit)]
    protected virtual void VisitCall(JSCall node, TContext ctx) => VisitExpr(node, ctx);
    [DelegateRequest(0, 30, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCall(JSCall node, TContext ctx) => BeforeChildrenExpr(node, ctx);
    [DelegateRequest(0, 30, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCall(JSCall node, TContext ctx) => AfterChildrenExpr(node, ctx);
    [DelegateRequest(0, 30, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCall(JSCall node, TContext ctx) => EnterNodeExpr(node, ctx);
    [DelegateRequest(0, 30, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCall(JSCall node, TContext ctx) => ExitNodeExpr(node, ctx);
    /// <summary>
    /// JSClass forwards to the statement methods, while JSClassExpr, number 33, forwards to the
    /// expression methods. A statement-level override sees JSClass nodes but not JSClassExpr nodes.
    /// </summary>
    [DelegateRequest(0, 31, VisitorRequest.Visit)]
    protected virtual void VisitClass(JSClass node, TContext ctx) => VisitStat(node, ctx);
    [DelegateRequest(0, 31, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClass(JSClass node, TContext ctx) => BeforeChildrenStat(node, ctx);
    [DelegateRequest(0, 31, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClass(JSClass node, TContext ctx) => AfterChildrenStat(node, ctx);
    [DelegateRequest(0, 31, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClass(JSClass node, TContext ctx) => EnterNodeStat(node, ctx);
    [DelegateRequest(0, 31, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClass(JSClass node, TContext ctx) => ExitNodeStat(node, ctx);
    /// <summary>
    /// JSClassBody is the only type in this file routed to the compound methods. A change to
    /// VisitCompound or its phase siblings affects it but none of the other types listed here.
    /// </summary>
    [DelegateRequest(0, 32, VisitorRequest.Visit)]
    protected virtual void VisitClassBody(JSClassBody node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(0, 32, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClassBody(JSClassBody node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 32, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClassBody(JSClassBody node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 32, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClassBody(JSClassBody node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(0, 32, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClassBody(JSClassBody node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// Because ClassExpr sits in the expression family, expression-level overrides such as
    /// VisitExpr also run for it, unlike for JSClass.
    /// </summary>
    [DelegateRequest(0, 33, VisitorRequest.Visit)]
    protected virtual void VisitClassExpr(JSClassExpr node, TContext ctx) => VisitExpr(node, ctx);
    [DelegateRequest(0, 33, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClassExpr(JSClassExpr node, TContext ctx) => BeforeChildrenExpr(node, ctx);
    [DelegateRequest(0, 33, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClassExpr(JSClassExpr node, TContext ctx) => AfterChildrenExpr(node, ctx);
    [DelegateRequest(0, 33, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClassExpr(JSClassExpr node, TContext ctx) => EnterNodeExpr(node, ctx);
    [DelegateRequest(0, 33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClassExpr(JSClassExpr node, TContext ctx) => ExitNodeExpr(node, ctx);
    /// <summary>
    /// JSClassGetterOrSetter forwards to the class-member methods, the only use of that family in
    /// this file. A class-member override reaches it with no change needed here.
    /// </summary>
    [DelegateRequest(0, 34, VisitorRequest.Visit)]
    protected virtual void VisitClassGetterOrSetter(JSClassGetterOrSetter node, TContext ctx) => VisitClassMember(node, ctx);
    [DelegateRequest(0, 34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClassGetterOrSetter(JSClassGetterOrSetter node, TContext ctx) => BeforeChildrenClassMember(node, ctx);
    [DelegateRequest(0, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClassGetterOrSetter(JSClassGetterOrSetter node, TContext ctx) => AfterChildrenClassMember(node, ctx);
    [DelegateRequest(0, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClassGetterOrSetter(JSClassGetterOrSetter node, TContext ctx) => EnterNodeClassMember(node, ctx);
    [DelegateRequest(0, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClassGetterOrSetter(JSClassGetterOrSetter node, TContext ctx) => ExitNodeClassMember(node, ctx);
    /// <summary>
    /// JSComma carries number 102, outside the 17-to-36 run used by the other types, and forwards
    /// to the punctuator methods rather than the binary-operation ones. Where its methods sit in
    /// the source does not change the number each attribute states.
    /// </summary>
    [DelegateRequest(0, 102, VisitorRequest.Visit)]
    protected virtual void VisitComma(JSComma node, TContext ctx) => VisitPunctuator(node, ctx);
    [DelegateRequest(0, 102, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenComma(JSComma node, TContext ctx) => BeforeChildrenPunctuator(node, ctx);
    [DelegateRequest(0, 102, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenComma(JSComma node, TContext ctx) => AfterChildrenPunctuator(node, ctx);
    [DelegateRequest(0, 102, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeComma(JSComma node, TContext ctx) => EnterNodePunctuator(node, ctx);
    [DelegateRequest(0, 102, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeComma(JSComma node, TContext ctx) => ExitNodePunctuator(node, ctx);
    /// <summary>
    /// JSCond goes to the expression methods like JSCall, not to the binary-operation family.
    /// Binary-operation overrides therefore never receive a JSCond through this routing.
    /// </summary>
    [DelegateRequest(0, 35, VisitorRequest.Visit)]
    protected virtual void VisitCond(JSCond node, TContext ctx) => VisitExpr(node, ctx);
    [DelegateRequest(0, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCond(JSCond node, TContext ctx) => BeforeChildrenExpr(node, ctx);
    [DelegateRequest(0, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCond(JSCond node, TContext ctx) => AfterChildrenExpr(node, ctx);
    [DelegateRequest(0, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCond(JSCond node, TContext ctx) => EnterNodeExpr(node, ctx);
    [DelegateRequest(0, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCond(JSCond node, TContext ctx) => ExitNodeExpr(node, ctx);
    /// <summary>
    /// JSContinue, number 36, forwards Visit to VisitStat, as JSBreak and JSBlock do.
    /// Statement-level overrides of the Visit phase therefore also apply to it.
    /// </summary>
    [DelegateRequest(0, 36, VisitorRequest.Visit)]
    protected virtual void VisitContinue(JSContinue node, TContext ctx) => VisitStat(node, ctx);
}
