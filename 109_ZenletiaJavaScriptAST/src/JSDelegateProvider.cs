/*
 * Declares the JavaScript hooks a tree visitor can override: one virtual method for each node type
 * and each VisitorRequest kind (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Each
 * method carries a DelegateRequest attribute that pairs a numeric id with its request kind, and
 * all hooks of one node type share the same id. Most hooks do no work of their own. They pass the
 * node, with the same ctx, to the hook of the same request kind for a broader category:
 * expression, binary operation, operator or argument list. An override at the broad level
 * therefore also sees every narrower node type that still forwards to it. The JSAccessorKind hooks
 * are the exception: their bodies are empty and they forward nowhere.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    [ExcludeFromCodeCoverage]
    [DelegateProviderBase.DelegateProviderRoot(0, 112)]
    public abstract partial class JSDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Binds the provider to JSLanguageServices.Instance, so a derived visitor gets the
        /// JavaScript language services without passing them in. The hooks below behave the same
        /// whichever constructor is used.
        /// </summary>
        protected JSDelegateProvider() : base(JSLanguageServices.Instance)
        {
        }

        /// <summary>
        /// Lets a derived visitor hand the base class a LanguageServices of its own choosing
        /// instead of the JavaScript singleton. Nothing in this class reads the value afterwards;
        /// it goes straight to DelegateProviderBase.
        /// </summary>
        protected JSDelegateProvider(LanguageServices language) : base(language)
        {
        }

        /// <summary>
        /// The five JSAccessorKind hooks share id 100 and have empty bodies. By default they do
        /// nothing and reach no broader hook, so a visitor that overrides only the general hooks
        /// never sees JSAccessorKind nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAccessorKind(JSAccessorKind node, TContext ctx)
        {
        }

        /// <summary>
        /// Overriding this BeforeChildren hook leaves the other four JSAccessorKind hooks empty.
        /// Each request kind has to be overridden on its own.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAccessorKind(JSAccessorKind node, TContext ctx)
        {
        }

        /// <summary>
        /// An empty default like its siblings. A derived class that wants work done after the
        /// children of a JSAccessorKind must override this method itself.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAccessorKind(JSAccessorKind node, TContext ctx)
        {
        }

        /// <summary>
        /// An empty default. Because nothing is forwarded, calling base from an override adds no
        /// behaviour for this node type.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAccessorKind(JSAccessorKind node, TContext ctx)
        {
        }

        /// <summary>
        /// The last of the id 100 group. It is empty like the other four, so every request kind for
        /// JSAccessorKind is a no-op until overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAccessorKind(JSAccessorKind node, TContext ctx)
        {
        }

        /// <summary>
        /// The JSArgList hooks use id 0 and forward to the ArgumentList hook of the same request
        /// kind. The node is passed without a cast, so JSArgList must be usable wherever those
        /// hooks take their node.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArgList(JSArgList node, TContext ctx)
        {
            // Through this call, an override of VisitArgumentList also receives JSArgList nodes.
            // That stops if VisitArgList is overridden without calling base, because the broader
            // hook is then skipped for this node type.
            VisitArgumentList(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgList(JSArgList node, TContext ctx)
        {
            // The ctx passed in is handed on unchanged, so state a visitor keeps in TContext is
            // shared between the specific and the ArgumentList hook.
            BeforeChildrenArgumentList(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgList(JSArgList node, TContext ctx)
        {
            // Forwards the AfterChildren request to AfterChildrenArgumentList. An override placed
            // here that runs its own work before or after base.AfterChildrenArgList decides
            // whether it runs before or after the general hook.
            AfterChildrenArgumentList(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgList(JSArgList node, TContext ctx)
        {
            // Forwards EnterNode to the matching ArgumentList hook. The pairing of request kinds
            // never crosses: EnterNode goes only to EnterNode.
            EnterNodeArgumentList(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgList(JSArgList node, TContext ctx)
        {
            // The ExitNode counterpart of the EnterNode forwarding above. It completes the
            // five-way mapping from JSArgList to the ArgumentList hooks.
            ExitNodeArgumentList(node, ctx);
        }

        /// <summary>
        /// JSArrayLiteral uses id 1. Its hooks go to the Expr hooks, which skips any
        /// binary-operation level, unlike the arithmetic and comparison nodes below.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArrayLiteral(JSArrayLiteral node, TContext ctx)
        {
            // For example, a visitor that overrides only VisitExpr receives a JSArrayLiteral here,
            // with the same ctx, as long as VisitArrayLiteral itself keeps calling base.
            VisitExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrayLiteral(JSArrayLiteral node, TContext ctx)
        {
            // Forwards to BeforeChildrenExpr, so general expression handling before the children
            // applies to array literals by default.
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrayLiteral(JSArrayLiteral node, TContext ctx)
        {
            // Forwards to AfterChildrenExpr. Overriding this method without base stops the general
            // expression hook for array literals only; other expression types are unaffected.
            AfterChildrenExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrayLiteral(JSArrayLiteral node, TContext ctx)
        {
            // The EnterNode request goes to EnterNodeExpr, following the same one-to-one request
            // mapping as the other hooks.
            EnterNodeExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrayLiteral(JSArrayLiteral node, TContext ctx)
        {
            // The ExitNode request goes to ExitNodeExpr. This closes the id 1 group.
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// JSArrowFunction uses id 2 and, like JSArrayLiteral, forwards straight to the Expr hooks.
        /// A general expression override therefore sees both node types alike.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArrowFunction(JSArrowFunction node, TContext ctx)
        {
            // To tell arrow functions apart from other expressions, a derived visitor overrides
            // this method rather than VisitExpr.
            VisitExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrowFunction(JSArrowFunction node, TContext ctx)
        {
            // The BeforeChildren request for an arrow function falls through to BeforeChildrenExpr
            // unless this method is overridden.
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrowFunction(JSArrowFunction node, TContext ctx)
        {
            // Falls through to AfterChildrenExpr with the same node and ctx.
            AfterChildrenExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrowFunction(JSArrowFunction node, TContext ctx)
        {
            // Falls through to EnterNodeExpr.
            EnterNodeExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrowFunction(JSArrowFunction node, TContext ctx)
        {
            // Falls through to ExitNodeExpr. This ends the id 2 group.
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// JSAssign uses id 3 and forwards to the generic BinaryOperation1 hooks with JSAsgOperator
        /// as the type argument. This differs from the arithmetic and comparison nodes, which call
        /// the non-generic BinaryOperation.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAssign(JSAssign node, TContext ctx)
        {
            // The type argument is written out, so the generic hook runs with JSAsgOperator as its
            // operator type. The node is passed as is, so JSAssign must fit that hook's node
            // parameter for this type argument.
            VisitBinaryOperation1<JSAsgOperator>(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssign(JSAssign node, TContext ctx)
        {
            // The same explicit JSAsgOperator type argument is used for each of the five request
            // kinds, keeping all assignment hooks on one instantiation.
            BeforeChildrenBinaryOperation1<JSAsgOperator>(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssign(JSAssign node, TContext ctx)
        {
            // Forwards AfterChildren to AfterChildrenBinaryOperation1 for JSAsgOperator.
            AfterChildrenBinaryOperation1<JSAsgOperator>(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssign(JSAssign node, TContext ctx)
        {
            // Forwards EnterNode to the generic hook, with the same type argument as the other
            // four.
            EnterNodeBinaryOperation1<JSAsgOperator>(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssign(JSAssign node, TContext ctx)
        {
            // Forwards ExitNode to the generic hook. This ends the id 3 group.
            ExitNodeBinaryOperation1<JSAsgOperator>(node, ctx);
        }

        /// <summary>
        /// JSAsgOperator uses id 101 and forwards to the Operator hooks. Its hooks are separate
        /// from those of JSAssign: changing VisitAssign does not change what VisitAsgOperator does.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAsgOperator(JSAsgOperator node, TContext ctx)
        {
            // A visitor that overrides VisitOperator receives assignment operator nodes here as
            // well, as long as this method still calls base.
            VisitOperator(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsgOperator(JSAsgOperator node, TContext ctx)
        {
            // Forwards BeforeChildren to the general operator hook.
            BeforeChildrenOperator(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsgOperator(JSAsgOperator node, TContext ctx)
        {
            // Forwards AfterChildren to the general operator hook.
            AfterChildrenOperator(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsgOperator(JSAsgOperator node, TContext ctx)
        {
            // Forwards EnterNode to the general operator hook.
            EnterNodeOperator(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsgOperator(JSAsgOperator node, TContext ctx)
        {
            // Forwards ExitNode to the general operator hook. This ends the id 101 group.
            ExitNodeOperator(node, ctx);
        }

        /// <summary>
        /// JSCommaExpr uses id 4 and forwards to the non-generic BinaryOperation hooks. Comma
        /// expressions therefore share a handler with the arithmetic, shift and comparison nodes
        /// that follow.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCommaExpr(JSCommaExpr node, TContext ctx)
        {
            // For example, an override of VisitBinaryOperation alone receives comma,
            // multiplication, division, modulo, plus, minus, shift and comparison nodes, each
            // through its own forwarding method like this one.
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommaExpr(JSCommaExpr node, TContext ctx)
        {
            // The BeforeChildren request keeps the same pattern: it calls the specific-to-general
            // hook of the matching kind.
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommaExpr(JSCommaExpr node, TContext ctx)
        {
            // Forwards AfterChildren to AfterChildrenBinaryOperation.
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommaExpr(JSCommaExpr node, TContext ctx)
        {
            // Forwards EnterNode to EnterNodeBinaryOperation.
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommaExpr(JSCommaExpr node, TContext ctx)
        {
            // Forwards ExitNode to ExitNodeBinaryOperation.
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSMult uses id 5. From here through id 17, each node type has hooks of the same shape,
        /// and each one forwards to the BinaryOperation hook of its request kind.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMult(JSMult node, TContext ctx)
        {
            // Overriding this method without calling base takes multiplication out of the general
            // binary-operation handling. Other operators are left as they are.
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMult(JSMult node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMult(JSMult node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMult(JSMult node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMult(JSMult node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSDiv uses id 6 and is routed the same way as JSMult.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDiv(JSDiv node, TContext ctx)
        {
            // A visitor that needs to single out division, for example to inspect the right
            // operand, overrides this method instead of VisitBinaryOperation.
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDiv(JSDiv node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDiv(JSDiv node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDiv(JSDiv node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDiv(JSDiv node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSMod uses id 7 and forwards to the BinaryOperation hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMod(JSMod node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMod(JSMod node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMod(JSMod node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMod(JSMod node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMod(JSMod node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSPlus uses id 8 and forwards to the BinaryOperation hooks, like the other arithmetic
        /// nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlus(JSPlus node, TContext ctx)
        {
            // Plus has no separate path of its own here, so by default it is handled exactly as
            // minus or multiplication.
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlus(JSPlus node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlus(JSPlus node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlus(JSPlus node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlus(JSPlus node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSMinus uses id 9 and forwards to the BinaryOperation hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMinus(JSMinus node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMinus(JSMinus node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMinus(JSMinus node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMinus(JSMinus node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMinus(JSMinus node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSLeftShift uses id 10. The three shift nodes (ids 10 to 12) are routed like the
        /// arithmetic ones.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLeftShift(JSLeftShift node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLeftShift(JSLeftShift node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLeftShift(JSLeftShift node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLeftShift(JSLeftShift node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLeftShift(JSLeftShift node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSRightShift uses id 11 and forwards to the BinaryOperation hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRightShift(JSRightShift node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRightShift(JSRightShift node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRightShift(JSRightShift node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRightShift(JSRightShift node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRightShift(JSRightShift node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSUnsignedRightShift uses id 12. It has its own hooks, so a visitor can tell it apart
        /// from JSRightShift even though both reach the same general hook by default.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitUnsignedRightShift(JSUnsignedRightShift node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnsignedRightShift(JSUnsignedRightShift node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnsignedRightShift(JSUnsignedRightShift node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnsignedRightShift(JSUnsignedRightShift node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnsignedRightShift(JSUnsignedRightShift node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSGt uses id 13. The comparison nodes (ids 13 to 17) also forward to BinaryOperation, so
        /// by default comparisons and arithmetic share one handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitGt(JSGt node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGt(JSGt node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGt(JSGt node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGt(JSGt node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGt(JSGt node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSGtEq uses id 14 and forwards like JSGt.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitGtEq(JSGtEq node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGtEq(JSGtEq node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGtEq(JSGtEq node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGtEq(JSGtEq node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGtEq(JSGtEq node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSLt uses id 15 and forwards to the BinaryOperation hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLt(JSLt node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLt(JSLt node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLt(JSLt node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLt(JSLt node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLt(JSLt node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSLtEq uses id 16 and forwards to the BinaryOperation hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLtEq(JSLtEq node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLtEq(JSLtEq node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLtEq(JSLtEq node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLtEq(JSLtEq node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLtEq(JSLtEq node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }

        /// <summary>
        /// JSEql uses id 17 and forwards Visit to VisitBinaryOperation, following the same pattern
        /// as the other comparison nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 17, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEql(JSEql node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 17, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEql(JSEql node, TContext ctx)
        {
            // Forwards BeforeChildren for JSEql to the general binary-operation hook, with the
            // node and ctx unchanged.
            BeforeChildrenBinaryOperation(node, ctx);
        }
    }
}
