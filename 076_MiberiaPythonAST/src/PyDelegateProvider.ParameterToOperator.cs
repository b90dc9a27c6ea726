/*
 * Per-node-kind visitor hooks for Python syntax nodes, each passing its event on to the hook of a
 * broader node category. Parameters, parameter lists, assignment, colon and sequence expressions,
 * blocks and decorators go to the compound hooks; And and PyOperator go to the operator and then
 * atom hooks; Async, Await and IfKeyword go to the keyword and then atom hooks; Comma and Dot go
 * to punctuator, the two string kinds to literal, Name to atom, and Negate and Not to
 * unary-operation hooks. Every method hands on the same node and context without reading or
 * changing either, so any state lives in ctx or in the category hooks. Because every hook is
 * protected virtual, overriding a category hook changes every kind that forwards to it, while
 * overriding a specific hook takes that one kind out of the chain.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Python.AST;

namespace Miberia.Python.AST
{
	public abstract partial class PyDelegateProvider<TContext>: DelegateProviderBase<TContext>
	{
        /// <summary>
        /// Entry into a PyParameter reaches EnterNodeCompound, so a subclass that overrides
        /// EnterNodeCompound also changes what happens for parameters, unless it overrides this
        /// method too.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParameter(PyParameter node, TContext ctx)
        {
			// The node is passed as it is, and this call compiles only while PyParameter converts
			// to the parameter type of EnterNodeCompound. No null check is made here: a null node
			// or ctx goes on unchanged to the compound hook.
			this.EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Exit goes to the same compound category as entry. If a subclass overrides only one of
        /// the pair, entry and exit of a parameter end up in different code.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParameter(PyParameter node, TContext ctx)
        {
			// Nothing runs after the forwarded call, so the result of exiting a parameter depends
			// wholly on ExitNodeCompound and on any override of it.
			this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// All five PyParameterList tags carry the value 161 and differ only in the VisitorRequest
        /// member. PyParameterList, PyAssignExpr, PyBlock, PyColonExpr, PyDecorator, PyDecorators
        /// and PyExprSequence all go to the compound hooks by default.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.Visit)]
        protected virtual void VisitParameterList(PyParameterList node, TContext ctx)
        {
			// Because ctx is forwarded untouched, anything the compound handler keeps in it is
			// shared by every kind routed to VisitCompound.
			this.VisitCompound(node, ctx);
        }
        /// <summary>
        /// BeforeChildren and AfterChildren each go to their own compound counterpart and are not
        /// folded into Visit, so overriding VisitCompound alone leaves these two events as they
        /// were.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParameterList(PyParameterList node, TContext ctx)
        {
			this.BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// AfterChildren for a parameter list ends in AfterChildrenCompound, in the same way that
        /// BeforeChildren ends in BeforeChildrenCompound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParameterList(PyParameterList node, TContext ctx)
        {
			this.AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter and exit for a parameter list go to the same compound hooks that the PyParameter
        /// handlers above use.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParameterList(PyParameterList node, TContext ctx)
        {
			this.EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParameterList(PyParameterList node, TContext ctx)
        {
			this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyAnd is routed to the operator hooks, not to the compound or unary-operation hooks. For
        /// example, VisitAnd calls VisitOperator, which calls VisitAtom, so a PyAnd reaches the
        /// atom hook after two forwarding steps.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 291, VisitorRequest.Visit)]
        protected virtual void VisitAnd(PyAnd node, TContext ctx)
        {
			// The call dispatches virtually, so overriding VisitOperator in a subclass also
			// changes the result for every PyAnd whose own VisitAnd is not overridden.
			this.VisitOperator(node, ctx);
        }
        /// <summary>
        /// BeforeChildren, AfterChildren and EnterNode for PyAnd follow the same two-step route:
        /// first to the operator hook for that event, then to the atom hook.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 291, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnd(PyAnd node, TContext ctx)
        {
			this.BeforeChildrenOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 291, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnd(PyAnd node, TContext ctx)
        {
			this.AfterChildrenOperator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 291, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnd(PyAnd node, TContext ctx)
        {
			this.EnterNodeOperator(node, ctx);
        }
        /// <summary>
        /// Exit for PyAnd goes to ExitNodeOperator and keeps the same tag value, 291, as its other
        /// four hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 291, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnd(PyAnd node, TContext ctx)
        {
			this.ExitNodeOperator(node, ctx);
        }

        /// <summary>
        /// PyAssignExpr uses 162 on all five tags and goes to the compound hooks, so by default it
        /// is handled exactly like parameters and blocks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.Visit)]
        protected virtual void VisitAssignExpr(PyAssignExpr node, TContext ctx)
        {
			// Overriding this method is the way to treat assignment expressions differently from
			// the other compound kinds while keeping their default path.
			this.VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignExpr(PyAssignExpr node, TContext ctx)
        {
			this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignExpr(PyAssignExpr node, TContext ctx)
        {
			this.AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignExpr(PyAssignExpr node, TContext ctx)
        {
			this.EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignExpr(PyAssignExpr node, TContext ctx)
        {
			this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyAsync, PyAwait and PyIfKeyword share the keyword route. For example, VisitAsync calls
        /// VisitKeyword, which calls VisitAtom, so changing VisitKeyword changes all three kinds at
        /// once.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 292, VisitorRequest.Visit)]
        protected virtual void VisitAsync(PyAsync node, TContext ctx)
        {
			// VisitKeyword is declared further down in this class and is itself virtual, so where
			// the call finally ends depends on the runtime type of the provider.
			this.VisitKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 292, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsync(PyAsync node, TContext ctx)
        {
			this.BeforeChildrenKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 292, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsync(PyAsync node, TContext ctx)
        {
			this.AfterChildrenKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 292, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsync(PyAsync node, TContext ctx)
        {
			this.EnterNodeKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 292, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsync(PyAsync node, TContext ctx)
        {
			this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// PyAwait is routed exactly like PyAsync, but under its own tag value, 293, so the two can
        /// be overridden apart.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 293, VisitorRequest.Visit)]
        protected virtual void VisitAwait(PyAwait node, TContext ctx)
        {
			this.VisitKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 293, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAwait(PyAwait node, TContext ctx)
        {
			this.BeforeChildrenKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 293, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAwait(PyAwait node, TContext ctx)
        {
			this.AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// Entry into an await node passes through EnterNodeKeyword and then EnterNodeAtom.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 293, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAwait(PyAwait node, TContext ctx)
        {
			this.EnterNodeKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 293, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAwait(PyAwait node, TContext ctx)
        {
			this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// PyBlock goes to the compound hooks under 163. Its children, if any, are not walked here;
        /// this method only forwards the event.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.Visit)]
        protected virtual void VisitBlock(PyBlock node, TContext ctx)
        {
			this.VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlock(PyBlock node, TContext ctx)
        {
			this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlock(PyBlock node, TContext ctx)
        {
			this.AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter and exit for a block go to the generic compound pair, so a block gets nothing of
        /// its own unless these are overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlock(PyBlock node, TContext ctx)
        {
			this.EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlock(PyBlock node, TContext ctx)
        {
			this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyColonExpr, tagged 164, takes the compound route like the other multi-part expression
        /// kinds in this file.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.Visit)]
        protected virtual void VisitColonExpr(PyColonExpr node, TContext ctx)
        {
			this.VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColonExpr(PyColonExpr node, TContext ctx)
        {
			this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColonExpr(PyColonExpr node, TContext ctx)
        {
			this.AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColonExpr(PyColonExpr node, TContext ctx)
        {
			this.EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColonExpr(PyColonExpr node, TContext ctx)
        {
			this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyComma and PyDot go to the punctuator hooks, which are kept apart from the atom chain
        /// used by keywords, names and operators.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 294, VisitorRequest.Visit)]
        protected virtual void VisitComma(PyComma node, TContext ctx)
        {
			// A change to VisitAtom does not reach commas through this method, because it calls
			// VisitPunctuator, not VisitAtom.
			this.VisitPunctuator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 294, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComma(PyComma node, TContext ctx)
        {
			this.BeforeChildrenPunctuator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 294, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComma(PyComma node, TContext ctx)
        {
			this.AfterChildrenPunctuator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 294, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComma(PyComma node, TContext ctx)
        {
			this.EnterNodePunctuator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 294, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComma(PyComma node, TContext ctx)
        {
			this.ExitNodePunctuator(node, ctx);
        }

        /// <summary>
        /// PyDecorator (165) and PyDecorators (166) both go to the compound hooks, so a single
        /// decorator and the decorator group get the same default treatment; override one of the
        /// specific hooks to tell them apart.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.Visit)]
        protected virtual void VisitDecorator(PyDecorator node, TContext ctx)
        {
			this.VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDecorator(PyDecorator node, TContext ctx)
        {
			this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDecorator(PyDecorator node, TContext ctx)
        {
			this.AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDecorator(PyDecorator node, TContext ctx)
        {
			this.EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDecorator(PyDecorator node, TContext ctx)
        {
			this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The hooks for the decorator group keep their own tag, so an override here leaves single
        /// PyDecorator nodes on the compound path.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.Visit)]
        protected virtual void VisitDecorators(PyDecorators node, TContext ctx)
        {
			this.VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDecorators(PyDecorators node, TContext ctx)
        {
			this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDecorators(PyDecorators node, TContext ctx)
        {
			this.AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDecorators(PyDecorators node, TContext ctx)
        {
			this.EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDecorators(PyDecorators node, TContext ctx)
        {
			this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyDot forwards each event to the punctuator hook for the same event, tagged 295.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 295, VisitorRequest.Visit)]
        protected virtual void VisitDot(PyDot node, TContext ctx)
        {
			this.VisitPunctuator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 295, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDot(PyDot node, TContext ctx)
        {
			this.BeforeChildrenPunctuator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 295, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDot(PyDot node, TContext ctx)
        {
			this.AfterChildrenPunctuator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 295, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDot(PyDot node, TContext ctx)
        {
			this.EnterNodePunctuator(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 295, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDot(PyDot node, TContext ctx)
        {
			this.ExitNodePunctuator(node, ctx);
        }

        /// <summary>
        /// PyExprSequence, tagged 167, goes to the compound hooks; nothing about its elements is
        /// read here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.Visit)]
        protected virtual void VisitExprSequence(PyExprSequence node, TContext ctx)
        {
			this.VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprSequence(PyExprSequence node, TContext ctx)
        {
			this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprSequence(PyExprSequence node, TContext ctx)
        {
			this.AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprSequence(PyExprSequence node, TContext ctx)
        {
			this.EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprSequence(PyExprSequence node, TContext ctx)
        {
			this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The IfKeyword handlers hold no logic of their own for if statements; they send the
        /// keyword node through the keyword and then atom hooks like any other keyword.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 296, VisitorRequest.Visit)]
        protected virtual void VisitIfKeyword(PyIfKeyword node, TContext ctx)
        {
			this.VisitKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 296, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIfKeyword(PyIfKeyword node, TContext ctx)
        {
			this.BeforeChildrenKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 296, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIfKeyword(PyIfKeyword node, TContext ctx)
        {
			this.AfterChildrenKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 296, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIfKeyword(PyIfKeyword node, TContext ctx)
        {
			this.EnterNodeKeyword(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 296, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIfKeyword(PyIfKeyword node, TContext ctx)
        {
			this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// PyKeyword is a middle step: it takes calls from the Async, Await and IfKeyword hooks and
        /// passes them to the atom hooks, which makes it the one place to change all keyword nodes
        /// at once.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 297, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(PyKeyword node, TContext ctx)
        {
			// The PyKeyword is passed to VisitAtom, so this call compiles only while PyKeyword
			// converts to the atom parameter type.
			this.VisitAtom(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 297, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(PyKeyword node, TContext ctx)
        {
			this.BeforeChildrenAtom(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 297, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(PyKeyword node, TContext ctx)
        {
			this.AfterChildrenAtom(node, ctx);
        }
        /// <summary>
        /// Entry into a keyword ends in EnterNodeAtom. For example, EnterNodeAwait calls
        /// EnterNodeKeyword, which calls EnterNodeAtom.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 297, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(PyKeyword node, TContext ctx)
        {
			this.EnterNodeAtom(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 297, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(PyKeyword node, TContext ctx)
        {
			this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// PyLSString and PyLString both go to the literal hooks, under the separate tags 298 and
        /// 299, so each one can be overridden without affecting the other.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 298, VisitorRequest.Visit)]
        protected virtual void VisitLSString(PyLSString node, TContext ctx)
        {
			this.VisitLiteral(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 298, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLSString(PyLSString node, TContext ctx)
        {
			this.BeforeChildrenLiteral(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 298, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLSString(PyLSString node, TContext ctx)
        {
			this.AfterChildrenLiteral(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 298, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLSString(PyLSString node, TContext ctx)
        {
			this.EnterNodeLiteral(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 298, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLSString(PyLSString node, TContext ctx)
        {
			this.ExitNodeLiteral(node, ctx);
        }

        /// <summary>
        /// PyLString follows the literal route for all five events, in the same way as PyLSString
        /// above.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 299, VisitorRequest.Visit)]
        protected virtual void VisitLString(PyLString node, TContext ctx)
        {
			this.VisitLiteral(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 299, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLString(PyLString node, TContext ctx)
        {
			this.BeforeChildrenLiteral(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 299, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLString(PyLString node, TContext ctx)
        {
			this.AfterChildrenLiteral(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 299, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLString(PyLString node, TContext ctx)
        {
			this.EnterNodeLiteral(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 299, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLString(PyLString node, TContext ctx)
        {
			this.ExitNodeLiteral(node, ctx);
        }

        /// <summary>
        /// PyName skips the keyword and operator steps and goes straight to the atom hooks, so it
        /// takes one forwarding step, while PyAnd and PyAwait take two.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 300, VisitorRequest.Visit)]
        protected virtual void VisitName(PyName node, TContext ctx)
        {
			this.VisitAtom(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 300, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenName(PyName node, TContext ctx)
        {
			this.BeforeChildrenAtom(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 300, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenName(PyName node, TContext ctx)
        {
			this.AfterChildrenAtom(node, ctx);
        }
        /// <summary>
        /// Overriding EnterNodeAtom also changes entry into names, keywords and operators, because
        /// each of their chains ends there.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 300, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeName(PyName node, TContext ctx)
        {
			this.EnterNodeAtom(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 300, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeName(PyName node, TContext ctx)
        {
			this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// PyNegate and PyNot go to the unary-operation hooks, not to the operator hooks, so a
        /// change to VisitOperator reaches PyAnd but never PyNot.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.Visit)]
        protected virtual void VisitNegate(PyNegate node, TContext ctx)
        {
			this.VisitUnaryOperation(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNegate(PyNegate node, TContext ctx)
        {
			this.BeforeChildrenUnaryOperation(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNegate(PyNegate node, TContext ctx)
        {
			this.AfterChildrenUnaryOperation(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNegate(PyNegate node, TContext ctx)
        {
			this.EnterNodeUnaryOperation(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNegate(PyNegate node, TContext ctx)
        {
			this.ExitNodeUnaryOperation(node, ctx);
        }

        /// <summary>
        /// PyNot, tagged 169, forwards each event to the unary-operation hook for the same event,
        /// in the same way as PyNegate.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.Visit)]
        protected virtual void VisitNot(PyNot node, TContext ctx)
        {
			this.VisitUnaryOperation(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNot(PyNot node, TContext ctx)
        {
			this.BeforeChildrenUnaryOperation(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNot(PyNot node, TContext ctx)
        {
			this.AfterChildrenUnaryOperation(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNot(PyNot node, TContext ctx)
        {
			this.EnterNodeUnaryOperation(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNot(PyNot node, TContext ctx)
        {
			this.ExitNodeUnaryOperation(node, ctx);
        }

        /// <summary>
        /// PyOperator is the middle step for PyAnd and passes each event on to the atom hook for
        /// that event.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 301, VisitorRequest.Visit)]
        protected virtual void VisitOperator(PyOperator node, TContext ctx)
        {
			this.VisitAtom(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 301, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(PyOperator node, TContext ctx)
        {
			this.BeforeChildrenAtom(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 301, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(PyOperator node, TContext ctx)
        {
			this.AfterChildrenAtom(node, ctx);
        }
        [DelegateProviderBase.DelegateRequest(0, 301, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(PyOperator node, TContext ctx)
        {
			// Entry into an operator ends in EnterNodeAtom. For example, EnterNodeAnd calls
			// EnterNodeOperator, which calls EnterNodeAtom.
			this.EnterNodeAtom(node, ctx);
        }

	}
}
