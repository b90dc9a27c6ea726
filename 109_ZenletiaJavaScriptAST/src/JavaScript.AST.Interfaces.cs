/*
 * Sends each callback of a generic AST walk to a method on the enclosing JSDelegateProvider, one
 * such method per JavaScript node type. Each nested class derives from AstDelegate for a single
 * node type. Its constructor takes the provider and a VisitorRequest, hands the request to the
 * base class and keeps the provider as owner. Its overrides of Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode only call the owner method whose name is the hook name
 * plus the node-type suffix, passing the node and context through unchanged. AstDelegate decides
 * when and in what order the hooks fire, so provider subclasses shape a walk through the owner
 * methods alone.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    abstract public partial class JSDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        private partial class ParamListDelegate : AstDelegate<JSParamList, TContext>
        {
            /// <summary>
            /// Visit on a JSParamList ends in owner.VisitParamList(node, ctx). The delegate adds no
            /// logic of its own, so any behaviour for parameter lists must live in the owner's
            /// ParamList methods.
            /// </summary>
            protected override void Visit(JSParamList node, TContext ctx)
            {   owner.VisitParamList(node, ctx);   }
            /// <summary>
            /// This hook forwards the node and the same ctx object it received. Anything the owner
            /// records in ctx here is therefore still visible to the later ParamList hooks of the
            /// same walk.
            /// </summary>
            protected override void BeforeChildren (JSParamList node, TContext ctx)
            {   owner.BeforeChildrenParamList ( node, ctx);   }
            /// <summary>
            /// Forwards to AfterChildrenParamList. Whether that call happens after the children
            /// were actually walked depends on AstDelegate, not on this class.
            /// </summary>
            protected override void AfterChildren (JSParamList node, TContext ctx)
            {   owner.AfterChildrenParamList ( node, ctx);   }
            /// <summary>
            /// EnterNode and ExitNode follow the same pattern as the other hooks: one call, no
            /// return value, no check on node or ctx.
            /// </summary>
            protected override void EnterNode(JSParamList node, TContext ctx)
            {   owner.EnterNodeParamList(node, ctx);   }
            /// <summary>
            /// Renaming any owner ParamList method breaks the build here, because each hook calls
            /// the owner method by its exact name.
            /// </summary>
            protected override void ExitNode(JSParamList node, TContext ctx)
            {   owner.ExitNodeParamList(node, ctx);   }
        }

        /// <summary>
        /// Routes the five hooks for a JSProgram node to the owner's Program methods. This class is
        /// not partial, so the owner field and constructor below are its complete state.
        /// </summary>
        private class ProgramDelegate : AstDelegate<JSProgram, TContext>
        {
            /// <summary>
            /// The only state a delegate holds. It is readonly and set once in the constructor, so
            /// a delegate is tied to one provider for its lifetime.
            /// </summary>
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes straight to the AstDelegate base constructor and is not kept here.
            /// There is no null check on owner, so a null provider only shows up as a
            /// NullReferenceException when the first hook runs.
            /// </summary>
            public ProgramDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// The Visit hook for JSProgram calls owner.VisitProgram with the node and context. The
			/// method returns void, so a result can only come back through ctx or through owner
			/// state.
			/// </summary>
			override protected void Visit(JSProgram node, TContext ctx)
            {   owner.VisitProgram(node, ctx);   }
            /// <summary>
            /// Runs the owner's BeforeChildrenProgram. The pairing with AfterChildrenProgram
            /// mirrors the base hook names one to one.
            /// </summary>
            override protected void BeforeChildren (JSProgram node, TContext ctx)
            {   owner.BeforeChildrenProgram ( node, ctx);   }
            override protected void AfterChildren (JSProgram node, TContext ctx)
            {   owner.AfterChildrenProgram ( node, ctx);   }
            /// <summary>
            /// EnterNodeProgram and ExitNodeProgram are separate owner methods from BeforeChildren
            /// and AfterChildren, so a provider can react at either boundary without mixing the
            /// two.
            /// </summary>
            protected override void EnterNode(JSProgram node, TContext ctx)
            {   owner.EnterNodeProgram(node, ctx);   }
            protected override void ExitNode(JSProgram node, TContext ctx)
            {   owner.ExitNodeProgram(node, ctx);   }
        }

        /// <summary>
        /// Routes JSPropertyName hooks to the owner's PropertyName methods, using the same
        /// constructor and field pattern as every other non-partial delegate here.
        /// </summary>
        private class PropertyNameDelegate : AstDelegate<JSPropertyName, TContext>
        {
            /// <summary>
            /// Kept so each override can call back into the specific provider instance that created
            /// this delegate.
            /// </summary>
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Takes the owner before the request, while the base receives only the request.
            /// Swapping the argument order at a call site will not compile, because the types
            /// differ.
            /// </summary>
            public PropertyNameDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit for a JSPropertyName to VisitPropertyName. The node is already typed
			/// as JSPropertyName, so the owner method needs no cast.
			/// </summary>
			override protected void Visit(JSPropertyName node, TContext ctx)
            {   owner.VisitPropertyName(node, ctx);   }
            /// <summary>
            /// The same context instance flows into BeforeChildrenPropertyName. Because the
            /// delegate keeps no per-call state, reusing one delegate for many nodes is harmless
            /// from this class's side.
            /// </summary>
            override protected void BeforeChildren (JSPropertyName node, TContext ctx)
            {   owner.BeforeChildrenPropertyName ( node, ctx);   }
            override protected void AfterChildren (JSPropertyName node, TContext ctx)
            {   owner.AfterChildrenPropertyName ( node, ctx);   }
            protected override void EnterNode(JSPropertyName node, TContext ctx)
            {   owner.EnterNodePropertyName(node, ctx);   }
            protected override void ExitNode(JSPropertyName node, TContext ctx)
            {   owner.ExitNodePropertyName(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSPunctuator nodes to the owner's Punctuator methods.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<JSPunctuator, TContext>
        {
            /// <summary>
            /// The same readonly owner reference as in the sibling delegates, and the sole target
            /// of every call in this class.
            /// </summary>
            readonly JSDelegateProvider<TContext> owner;
            public PunctuatorDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Punctuator visits go to VisitPunctuator unchanged. Filtering or skipping punctuators
			/// has to happen in the owner or in AstDelegate.
			/// </summary>
			override protected void Visit(JSPunctuator node, TContext ctx)
            {   owner.VisitPunctuator(node, ctx);   }
            override protected void BeforeChildren (JSPunctuator node, TContext ctx)
            {   owner.BeforeChildrenPunctuator ( node, ctx);   }
            override protected void AfterChildren (JSPunctuator node, TContext ctx)
            {   owner.AfterChildrenPunctuator ( node, ctx);   }
            /// <summary>
            /// EnterNodePunctuator receives exactly the node the base passed in. Exceptions thrown
            /// by the owner are not caught here and propagate to the walker.
            /// </summary>
            protected override void EnterNode(JSPunctuator node, TContext ctx)
            {   owner.EnterNodePunctuator(node, ctx);   }
            protected override void ExitNode(JSPunctuator node, TContext ctx)
            {   owner.ExitNodePunctuator(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSReturn nodes to the owner's Return methods.
        /// </summary>
        private class ReturnDelegate : AstDelegate<JSReturn, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the Return forwards below.
            /// </summary>
            public ReturnDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Calls VisitReturn. Any handling of a return's value, if the node has one, belongs to
			/// the owner, since this override touches nothing but the node reference.
			/// </summary>
			override protected void Visit(JSReturn node, TContext ctx)
            {   owner.VisitReturn(node, ctx);   }
            override protected void BeforeChildren (JSReturn node, TContext ctx)
            {   owner.BeforeChildrenReturn ( node, ctx);   }
            /// <summary>
            /// Forwards to AfterChildrenReturn, the counterpart of BeforeChildrenReturn above.
            /// </summary>
            override protected void AfterChildren (JSReturn node, TContext ctx)
            {   owner.AfterChildrenReturn ( node, ctx);   }
            protected override void EnterNode(JSReturn node, TContext ctx)
            {   owner.EnterNodeReturn(node, ctx);   }
            protected override void ExitNode(JSReturn node, TContext ctx)
            {   owner.ExitNodeReturn(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSSetterPropertyAssignment nodes to the owner methods with the
        /// SetterPropertyAssignment suffix.
        /// </summary>
        private class SetterPropertyAssignmentDelegate : AstDelegate<JSSetterPropertyAssignment, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider. The request is consumed only by the base constructor.
            /// </summary>
            public SetterPropertyAssignmentDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitSetterPropertyAssignment, keeping the node type exact so the
			/// owner gets the setter-specific node.
			/// </summary>
			override protected void Visit(JSSetterPropertyAssignment node, TContext ctx)
            {   owner.VisitSetterPropertyAssignment(node, ctx);   }
            override protected void BeforeChildren (JSSetterPropertyAssignment node, TContext ctx)
            {   owner.BeforeChildrenSetterPropertyAssignment ( node, ctx);   }
            override protected void AfterChildren (JSSetterPropertyAssignment node, TContext ctx)
            {   owner.AfterChildrenSetterPropertyAssignment ( node, ctx);   }
            /// <summary>
            /// EnterNode and ExitNode for setters each call their own owner method, and neither
            /// checks the other ran first.
            /// </summary>
            protected override void EnterNode(JSSetterPropertyAssignment node, TContext ctx)
            {   owner.EnterNodeSetterPropertyAssignment(node, ctx);   }
            protected override void ExitNode(JSSetterPropertyAssignment node, TContext ctx)
            {   owner.ExitNodeSetterPropertyAssignment(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSSimpleLiteral nodes to the owner's SimpleLiteral methods. It is
        /// distinct from SimpleLiteralExprDelegate further down, which handles a different node
        /// class.
        /// </summary>
        private class SimpleLiteralDelegate : AstDelegate<JSSimpleLiteral, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Saves the owner for the SimpleLiteral forwards.
            /// </summary>
            public SimpleLiteralDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// VisitSimpleLiteral gets the literal node itself; reading its value is left to the
			/// owner.
			/// </summary>
			override protected void Visit(JSSimpleLiteral node, TContext ctx)
            {   owner.VisitSimpleLiteral(node, ctx);   }
            override protected void BeforeChildren (JSSimpleLiteral node, TContext ctx)
            {   owner.BeforeChildrenSimpleLiteral ( node, ctx);   }
            override protected void AfterChildren (JSSimpleLiteral node, TContext ctx)
            {   owner.AfterChildrenSimpleLiteral ( node, ctx);   }
            protected override void EnterNode(JSSimpleLiteral node, TContext ctx)
            {   owner.EnterNodeSimpleLiteral(node, ctx);   }
            protected override void ExitNode(JSSimpleLiteral node, TContext ctx)
            {   owner.ExitNodeSimpleLiteral(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSBtickLiteral nodes to the owner methods suffixed BtickLiteral.
        /// </summary>
        private class BtickLiteralDelegate : AstDelegate<JSBtickLiteral, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Same two-argument constructor as the sibling delegates: the owner is kept and the
            /// request goes to the base.
            /// </summary>
            public BtickLiteralDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitBtickLiteral with the unchanged node and context.
			/// </summary>
			override protected void Visit(JSBtickLiteral node, TContext ctx)
            {   owner.VisitBtickLiteral(node, ctx);   }
            override protected void BeforeChildren (JSBtickLiteral node, TContext ctx)
            {   owner.BeforeChildrenBtickLiteral ( node, ctx);   }
            override protected void AfterChildren (JSBtickLiteral node, TContext ctx)
            {   owner.AfterChildrenBtickLiteral ( node, ctx);   }
            /// <summary>
            /// EnterNodeBtickLiteral and ExitNodeBtickLiteral below bracket the node in the same
            /// way as for every other type here.
            /// </summary>
            protected override void EnterNode(JSBtickLiteral node, TContext ctx)
            {   owner.EnterNodeBtickLiteral(node, ctx);   }
            protected override void ExitNode(JSBtickLiteral node, TContext ctx)
            {   owner.ExitNodeBtickLiteral(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSSimpleLiteralExpr nodes to the SimpleLiteralExpr owner methods. These
        /// are separate from the SimpleLiteral methods, so a provider must supply both families to
        /// handle both node classes.
        /// </summary>
        private class SimpleLiteralExprDelegate : AstDelegate<JSSimpleLiteralExpr, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider for the SimpleLiteralExpr forwards.
            /// </summary>
            public SimpleLiteralExprDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Calls VisitSimpleLiteralExpr. Sending it to VisitSimpleLiteral instead would mix two
			/// node classes, so the suffix must match the node type exactly.
			/// </summary>
			override protected void Visit(JSSimpleLiteralExpr node, TContext ctx)
            {   owner.VisitSimpleLiteralExpr(node, ctx);   }
            override protected void BeforeChildren (JSSimpleLiteralExpr node, TContext ctx)
            {   owner.BeforeChildrenSimpleLiteralExpr ( node, ctx);   }
            override protected void AfterChildren (JSSimpleLiteralExpr node, TContext ctx)
            {   owner.AfterChildrenSimpleLiteralExpr ( node, ctx);   }
            protected override void EnterNode(JSSimpleLiteralExpr node, TContext ctx)
            {   owner.EnterNodeSimpleLiteralExpr(node, ctx);   }
            protected override void ExitNode(JSSimpleLiteralExpr node, TContext ctx)
            {   owner.ExitNodeSimpleLiteralExpr(node, ctx);   }
        }
        
        /// <summary>
        /// Routes hooks for JSSingleAccess nodes to the SingleAccess owner methods. The bodies span
        /// several lines, but each still makes only one call.
        /// </summary>
        private class SingleAccessDelegate : AstDelegate<JSSingleAccess, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner used by the five SingleAccess forwards.
            /// </summary>
            public SingleAccessDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards Visit to VisitSingleAccess. As elsewhere, there is no extra logic before or
            /// after the call.
            /// </summary>
            override protected void Visit(JSSingleAccess node, TContext ctx)
            {
                owner.VisitSingleAccess(node, ctx);
            }
            /// <summary>
            /// BeforeChildrenSingleAccess receives the node before AfterChildrenSingleAccess only
            /// if the base class calls the hooks in that order; this class imposes no order.
            /// </summary>
            override protected void BeforeChildren(JSSingleAccess node, TContext ctx)
            {
                owner.BeforeChildrenSingleAccess(node, ctx);
            }
            override protected void AfterChildren(JSSingleAccess node, TContext ctx)
            {
                owner.AfterChildrenSingleAccess(node, ctx);
            }
            /// <summary>
            /// The EnterNode and ExitNode forwards complete the five hooks, the same set that every
            /// fully written delegate here overrides.
            /// </summary>
            protected override void EnterNode(JSSingleAccess node, TContext ctx)
            {
                owner.EnterNodeSingleAccess(node, ctx);
            }
            protected override void ExitNode(JSSingleAccess node, TContext ctx)
            {
                owner.ExitNodeSingleAccess(node, ctx);
            }
        }

        /// <summary>
        /// Routes hooks for JSSuper nodes to the owner's Super methods.
        /// </summary>
        private class SuperDelegate : AstDelegate<JSSuper, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider so that JSSuper callbacks reach it.
            /// </summary>
            public SuperDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitSuper, passing the node and ctx through.
			/// </summary>
			override protected void Visit(JSSuper node, TContext ctx)
            {   owner.VisitSuper(node, ctx);   }
            override protected void BeforeChildren (JSSuper node, TContext ctx)
            {   owner.BeforeChildrenSuper ( node, ctx);   }
            override protected void AfterChildren (JSSuper node, TContext ctx)
            {   owner.AfterChildrenSuper ( node, ctx);   }
            protected override void EnterNode(JSSuper node, TContext ctx)
            {   owner.EnterNodeSuper(node, ctx);   }
            protected override void ExitNode(JSSuper node, TContext ctx)
            {   owner.ExitNodeSuper(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for the JSSwitch node to the owner's Switch methods. Its sections and cases
        /// have their own delegates below, so a switch's parts reach the owner through separate
        /// method families.
        /// </summary>
        private class SwitchDelegate : AstDelegate<JSSwitch, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for the Switch forwards.
            /// </summary>
            public SwitchDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// VisitSwitch sees only the switch node. Sections come through VisitSwitchSection when
			/// the walk reaches them, if it does.
			/// </summary>
			override protected void Visit(JSSwitch node, TContext ctx)
            {   owner.VisitSwitch(node, ctx);   }
            override protected void BeforeChildren (JSSwitch node, TContext ctx)
            {   owner.BeforeChildrenSwitch ( node, ctx);   }
            /// <summary>
            /// AfterChildrenSwitch is the point where the owner can finish work for the switch as a
            /// whole.
            /// </summary>
            override protected void AfterChildren (JSSwitch node, TContext ctx)
            {   owner.AfterChildrenSwitch ( node, ctx);   }
            protected override void EnterNode(JSSwitch node, TContext ctx)
            {   owner.EnterNodeSwitch(node, ctx);   }
            protected override void ExitNode(JSSwitch node, TContext ctx)
            {   owner.ExitNodeSwitch(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSSwitchSection nodes to the SwitchSection owner methods.
        /// </summary>
        private class SwitchSectionDelegate : AstDelegate<JSSwitchSection, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider for the SwitchSection forwards.
            /// </summary>
            public SwitchSectionDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitSwitchSection unchanged.
			/// </summary>
			override protected void Visit(JSSwitchSection node, TContext ctx)
            {   owner.VisitSwitchSection(node, ctx);   }
            override protected void BeforeChildren (JSSwitchSection node, TContext ctx)
            {   owner.BeforeChildrenSwitchSection ( node, ctx);   }
            override protected void AfterChildren (JSSwitchSection node, TContext ctx)
            {   owner.AfterChildrenSwitchSection ( node, ctx);   }
            protected override void EnterNode(JSSwitchSection node, TContext ctx)
            {   owner.EnterNodeSwitchSection(node, ctx);   }
            protected override void ExitNode(JSSwitchSection node, TContext ctx)
            {   owner.ExitNodeSwitchSection(node, ctx);   }
        }


        /// <summary>
        /// Routes hooks for JSCase nodes to the owner's Case methods. Default labels use
        /// JSDefaultCase and DefaultCaseDelegate instead, so an owner that handles only the Case
        /// methods never sees them.
        /// </summary>
        private class CaseDelegate : AstDelegate<JSCase, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Saves the owner for the Case forwards.
            /// </summary>
            public CaseDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitCase.
			/// </summary>
			override protected void Visit(JSCase node, TContext ctx)
            {   owner.VisitCase(node, ctx);   }
            override protected void BeforeChildren (JSCase node, TContext ctx)
            {   owner.BeforeChildrenCase ( node, ctx);   }
            override protected void AfterChildren (JSCase node, TContext ctx)
            {   owner.AfterChildrenCase ( node, ctx);   }
            protected override void EnterNode(JSCase node, TContext ctx)
            {   owner.EnterNodeCase(node, ctx);   }
            protected override void ExitNode(JSCase node, TContext ctx)
            {   owner.ExitNodeCase(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSDefaultCase nodes to the owner's DefaultCase methods, kept apart from
        /// the Case methods because the node class differs.
        /// </summary>
        private class DefaultCaseDelegate : AstDelegate<JSDefaultCase, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the DefaultCase forwards.
            /// </summary>
            public DefaultCaseDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitDefaultCase.
			/// </summary>
			override protected void Visit(JSDefaultCase node, TContext ctx)
            {   owner.VisitDefaultCase(node, ctx);   }
            override protected void BeforeChildren (JSDefaultCase node, TContext ctx)
            {   owner.BeforeChildrenDefaultCase ( node, ctx);   }
            override protected void AfterChildren (JSDefaultCase node, TContext ctx)
            {   owner.AfterChildrenDefaultCase ( node, ctx);   }
            protected override void EnterNode(JSDefaultCase node, TContext ctx)
            {   owner.EnterNodeDefaultCase(node, ctx);   }
            protected override void ExitNode(JSDefaultCase node, TContext ctx)
            {   owner.ExitNodeDefaultCase(node, ctx);   }
        }
        
        /// <summary>
        /// Routes hooks for JSTemplateLiteral nodes to the TemplateLiteral owner methods. The
        /// interpolated text, interpolated expression and template text nodes each get their own
        /// delegate below.
        /// </summary>
        private class TemplateLiteralDelegate : AstDelegate<JSTemplateLiteral, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owner for the TemplateLiteral forwards.
            /// </summary>
            public TemplateLiteralDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// VisitTemplateLiteral receives the whole literal node. Its pieces arrive through
			/// their own Visit methods.
			/// </summary>
			override protected void Visit(JSTemplateLiteral node, TContext ctx)
            {   owner.VisitTemplateLiteral(node, ctx);   }
            override protected void BeforeChildren (JSTemplateLiteral node, TContext ctx)
            {   owner.BeforeChildrenTemplateLiteral ( node, ctx);   }
            override protected void AfterChildren (JSTemplateLiteral node, TContext ctx)
            {   owner.AfterChildrenTemplateLiteral ( node, ctx);   }
            protected override void EnterNode(JSTemplateLiteral node, TContext ctx)
            {   owner.EnterNodeTemplateLiteral(node, ctx);   }
            protected override void ExitNode(JSTemplateLiteral node, TContext ctx)
            {   owner.ExitNodeTemplateLiteral(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSInterpolatedText nodes to the InterpolatedText owner methods.
        /// </summary>
        private class InterpolatedTextDelegate : AstDelegate<JSInterpolatedText, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for these forwards.
            /// </summary>
            public InterpolatedTextDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitInterpolatedText.
			/// </summary>
			override protected void Visit(JSInterpolatedText node, TContext ctx)
            {   owner.VisitInterpolatedText(node, ctx);   }
            override protected void BeforeChildren (JSInterpolatedText node, TContext ctx)
            {   owner.BeforeChildrenInterpolatedText ( node, ctx);   }
            override protected void AfterChildren (JSInterpolatedText node, TContext ctx)
            {   owner.AfterChildrenInterpolatedText ( node, ctx);   }
            protected override void EnterNode(JSInterpolatedText node, TContext ctx)
            {   owner.EnterNodeInterpolatedText(node, ctx);   }
            protected override void ExitNode(JSInterpolatedText node, TContext ctx)
            {   owner.ExitNodeInterpolatedText(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSInterpolatedExpression nodes to the InterpolatedExpression owner
        /// methods.
        /// </summary>
        private class InterpolatedExpressionDelegate : AstDelegate<JSInterpolatedExpression, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owner for the InterpolatedExpression forwards.
            /// </summary>
            public InterpolatedExpressionDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitInterpolatedExpression, with ctx shared with whatever
			/// template hooks ran before.
			/// </summary>
			override protected void Visit(JSInterpolatedExpression node, TContext ctx)
            {   owner.VisitInterpolatedExpression(node, ctx);   }
            override protected void BeforeChildren (JSInterpolatedExpression node, TContext ctx)
            {   owner.BeforeChildrenInterpolatedExpression ( node, ctx);   }
            override protected void AfterChildren (JSInterpolatedExpression node, TContext ctx)
            {   owner.AfterChildrenInterpolatedExpression ( node, ctx);   }
            protected override void EnterNode(JSInterpolatedExpression node, TContext ctx)
            {   owner.EnterNodeInterpolatedExpression(node, ctx);   }
            protected override void ExitNode(JSInterpolatedExpression node, TContext ctx)
            {   owner.ExitNodeInterpolatedExpression(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSTemplateText nodes to the TemplateText owner methods. This is a
        /// separate family from InterpolatedText, so both must be handled when a provider cares
        /// about template pieces.
        /// </summary>
        private class TemplateTextDelegate : AstDelegate<JSTemplateText, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider for the TemplateText forwards.
            /// </summary>
            public TemplateTextDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitTemplateText.
			/// </summary>
			override protected void Visit(JSTemplateText node, TContext ctx)
            {   owner.VisitTemplateText(node, ctx);   }
            override protected void BeforeChildren (JSTemplateText node, TContext ctx)
            {   owner.BeforeChildrenTemplateText ( node, ctx);   }
            override protected void AfterChildren (JSTemplateText node, TContext ctx)
            {   owner.AfterChildrenTemplateText ( node, ctx);   }
            protected override void EnterNode(JSTemplateText node, TContext ctx)
            {   owner.EnterNodeTemplateText(node, ctx);   }
            protected override void ExitNode(JSTemplateText node, TContext ctx)
            {   owner.ExitNodeTemplateText(node, ctx);   }
        }

        
        /// <summary>
        /// Routes hooks for JSThis nodes to the owner's This methods.
        /// </summary>
        private class ThisDelegate : AstDelegate<JSThis, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owner for the This forwards.
            /// </summary>
            public ThisDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitThis.
			/// </summary>
			override protected void Visit(JSThis node, TContext ctx)
            {   owner.VisitThis(node, ctx);   }
            override protected void BeforeChildren (JSThis node, TContext ctx)
            {   owner.BeforeChildrenThis ( node, ctx);   }
            override protected void AfterChildren (JSThis node, TContext ctx)
            {   owner.AfterChildrenThis ( node, ctx);   }
            protected override void EnterNode(JSThis node, TContext ctx)
            {   owner.EnterNodeThis(node, ctx);   }
            protected override void ExitNode(JSThis node, TContext ctx)
            {   owner.ExitNodeThis(node, ctx);   }
        }
        
        /// <summary>
        /// Routes hooks for JSThrow nodes to the owner's Throw methods. This concerns a node in the
        /// tree; nothing here throws a C# exception.
        /// </summary>
        private class ThrowDelegate : AstDelegate<JSThrow, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Saves the owner for the Throw forwards.
            /// </summary>
            public ThrowDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitThrow.
			/// </summary>
			override protected void Visit(JSThrow node, TContext ctx)
            {   owner.VisitThrow(node, ctx);   }
            override protected void BeforeChildren (JSThrow node, TContext ctx)
            {   owner.BeforeChildrenThrow ( node, ctx);   }
            override protected void AfterChildren (JSThrow node, TContext ctx)
            {   owner.AfterChildrenThrow ( node, ctx);   }
            protected override void EnterNode(JSThrow node, TContext ctx)
            {   owner.EnterNodeThrow(node, ctx);   }
            protected override void ExitNode(JSThrow node, TContext ctx)
            {   owner.ExitNodeThrow(node, ctx);   }
        }
        
        /// <summary>
        /// Routes hooks for JSTry nodes to the owner's Try methods. Catch and finally nodes come
        /// through CatchDelegate and FinallyDelegate below.
        /// </summary>
        private class TryDelegate : AstDelegate<JSTry, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider for the Try forwards.
            /// </summary>
            public TryDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitTry. The owner sees the try node itself here, and its catch
			/// and finally nodes only through their own methods.
			/// </summary>
			override protected void Visit(JSTry node, TContext ctx)
            {   owner.VisitTry(node, ctx);   }
            override protected void BeforeChildren (JSTry node, TContext ctx)
            {   owner.BeforeChildrenTry ( node, ctx);   }
            override protected void AfterChildren (JSTry node, TContext ctx)
            {   owner.AfterChildrenTry ( node, ctx);   }
            protected override void EnterNode(JSTry node, TContext ctx)
            {   owner.EnterNodeTry(node, ctx);   }
            protected override void ExitNode(JSTry node, TContext ctx)
            {   owner.ExitNodeTry(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSCatch nodes to the owner's Catch methods.
        /// </summary>
        private class CatchDelegate : AstDelegate<JSCatch, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for the Catch forwards.
            /// </summary>
            public CatchDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitCatch.
			/// </summary>
			override protected void Visit(JSCatch node, TContext ctx)
            {   owner.VisitCatch(node, ctx);   }
            override protected void BeforeChildren (JSCatch node, TContext ctx)
            {   owner.BeforeChildrenCatch ( node, ctx);   }
            override protected void AfterChildren (JSCatch node, TContext ctx)
            {   owner.AfterChildrenCatch ( node, ctx);   }
            protected override void EnterNode(JSCatch node, TContext ctx)
            {   owner.EnterNodeCatch(node, ctx);   }
            protected override void ExitNode(JSCatch node, TContext ctx)
            {   owner.ExitNodeCatch(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSFinally nodes to the owner's Finally methods.
        /// </summary>
        private class FinallyDelegate : AstDelegate<JSFinally, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider for the Finally forwards.
            /// </summary>
            public FinallyDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitFinally.
			/// </summary>
			override protected void Visit(JSFinally node, TContext ctx)
            {   owner.VisitFinally(node, ctx);   }
            override protected void BeforeChildren (JSFinally node, TContext ctx)
            {   owner.BeforeChildrenFinally ( node, ctx);   }
            override protected void AfterChildren (JSFinally node, TContext ctx)
            {   owner.AfterChildrenFinally ( node, ctx);   }
            protected override void EnterNode(JSFinally node, TContext ctx)
            {   owner.EnterNodeFinally(node, ctx);   }
            protected override void ExitNode(JSFinally node, TContext ctx)
            {   owner.ExitNodeFinally(node, ctx);   }
        }

        
        /// <summary>
        /// Routes hooks for JSTypeOf nodes to the owner's TypeOf methods.
        /// </summary>
        private class TypeOfDelegate : AstDelegate<JSTypeOf, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for the TypeOf forwards.
            /// </summary>
            public TypeOfDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitTypeOf with the node unchanged.
			/// </summary>
			override protected void Visit(JSTypeOf node, TContext ctx)
            {   owner.VisitTypeOf(node, ctx);   }
            override protected void BeforeChildren (JSTypeOf node, TContext ctx)
            {   owner.BeforeChildrenTypeOf ( node, ctx);   }
            override protected void AfterChildren (JSTypeOf node, TContext ctx)
            {   owner.AfterChildrenTypeOf ( node, ctx);   }
            protected override void EnterNode(JSTypeOf node, TContext ctx)
            {   owner.EnterNodeTypeOf(node, ctx);   }
            protected override void ExitNode(JSTypeOf node, TContext ctx)
            {   owner.ExitNodeTypeOf(node, ctx);   }
        }
        
        /// <summary>
        /// Routes hooks for JSInc nodes to the owner's Inc methods. JSPreInc is a separate node
        /// class with its own delegate, so the two never share owner methods.
        /// </summary>
        private class IncDelegate : AstDelegate<JSInc, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider for the Inc forwards.
            /// </summary>
            public IncDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitInc.
			/// </summary>
			override protected void Visit(JSInc node, TContext ctx)
            {   owner.VisitInc(node, ctx);   }
            override protected void BeforeChildren (JSInc node, TContext ctx)
            {   owner.BeforeChildrenInc ( node, ctx);   }
            override protected void AfterChildren (JSInc node, TContext ctx)
            {   owner.AfterChildrenInc ( node, ctx);   }
            protected override void EnterNode(JSInc node, TContext ctx)
            {   owner.EnterNodeInc(node, ctx);   }
            protected override void ExitNode(JSInc node, TContext ctx)
            {   owner.ExitNodeInc(node, ctx);   }
        }
        
        /// <summary>
        /// Routes hooks for JSDec nodes to the owner's Dec methods, separately from PreDecDelegate.
        /// </summary>
        private class DecDelegate : AstDelegate<JSDec, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for the Dec forwards.
            /// </summary>
            public DecDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitDec.
			/// </summary>
			override protected void Visit(JSDec node, TContext ctx)
            {   owner.VisitDec(node, ctx);   }
            override protected void BeforeChildren (JSDec node, TContext ctx)
            {   owner.BeforeChildrenDec ( node, ctx);   }
            override protected void AfterChildren (JSDec node, TContext ctx)
            {   owner.AfterChildrenDec ( node, ctx);   }
            protected override void EnterNode(JSDec node, TContext ctx)
            {   owner.EnterNodeDec(node, ctx);   }
            protected override void ExitNode(JSDec node, TContext ctx)
            {   owner.ExitNodeDec(node, ctx);   }
        }
        
        /// <summary>
        /// Routes hooks for JSPreDec nodes to the owner's PreDec methods.
        /// </summary>
        private class PreDecDelegate : AstDelegate<JSPreDec, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider for the PreDec forwards.
            /// </summary>
            public PreDecDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitPreDec.
			/// </summary>
			override protected void Visit(JSPreDec node, TContext ctx)
            {   owner.VisitPreDec(node, ctx);   }
            override protected void BeforeChildren (JSPreDec node, TContext ctx)
            {   owner.BeforeChildrenPreDec ( node, ctx);   }
            override protected void AfterChildren (JSPreDec node, TContext ctx)
            {   owner.AfterChildrenPreDec ( node, ctx);   }
            protected override void EnterNode(JSPreDec node, TContext ctx)
            {   owner.EnterNodePreDec(node, ctx);   }
            protected override void ExitNode(JSPreDec node, TContext ctx)
            {   owner.ExitNodePreDec(node, ctx);   }
        }
        /// <summary>
        /// Routes hooks for JSPreInc nodes to the owner's PreInc methods, the counterpart of
        /// PreDecDelegate above.
        /// </summary>
        private class PreIncDelegate : AstDelegate<JSPreInc, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for the PreInc forwards.
            /// </summary>
            public PreIncDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitPreInc.
			/// </summary>
			override protected void Visit(JSPreInc node, TContext ctx)
            {   owner.VisitPreInc(node, ctx);   }
            override protected void BeforeChildren (JSPreInc node, TContext ctx)
            {   owner.BeforeChildrenPreInc ( node, ctx);   }
            override protected void AfterChildren (JSPreInc node, TContext ctx)
            {   owner.AfterChildrenPreInc ( node, ctx);   }
            protected override void EnterNode(JSPreInc node, TContext ctx)
            {   owner.EnterNodePreInc(node, ctx);   }
            protected override void ExitNode(JSPreInc node, TContext ctx)
            {   owner.ExitNodePreInc(node, ctx);   }
        }

        
        /// <summary>
        /// Routes hooks for JSNegate nodes to the owner's Negate methods.
        /// </summary>
        private class NegateDelegate : AstDelegate<JSNegate, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider for the Negate forwards.
            /// </summary>
            public NegateDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitNegate.
			/// </summary>
			override protected void Visit(JSNegate node, TContext ctx)
            {   owner.VisitNegate(node, ctx);   }
            override protected void BeforeChildren (JSNegate node, TContext ctx)
            {   owner.BeforeChildrenNegate ( node, ctx);   }
            override protected void AfterChildren (JSNegate node, TContext ctx)
            {   owner.AfterChildrenNegate ( node, ctx);   }
            protected override void EnterNode(JSNegate node, TContext ctx)
            {   owner.EnterNodeNegate(node, ctx);   }
            protected override void ExitNode(JSNegate node, TContext ctx)
            {   owner.ExitNodeNegate(node, ctx);   }
        }

        /// <summary>
        /// Routes hooks for JSPositive nodes to the owner's Positive methods.
        /// </summary>
        private class PositiveDelegate : AstDelegate<JSPositive, TContext>
        {
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for the Positive forwards.
            /// </summary>
            public PositiveDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitPositive.
			/// </summary>
			override protected void Visit(JSPositive node, TContext ctx)
            {   owner.VisitPositive(node, ctx);   }
            override protected void BeforeChildren (JSPositive node, TContext ctx)
            {   owner.BeforeChildrenPositive ( node, ctx);   }
            override protected void AfterChildren (JSPositive node, TContext ctx)
            {   owner.AfterChildrenPositive ( node, ctx);   }
            protected override void EnterNode(JSPositive node, TContext ctx)
            {   owner.EnterNodePositive(node, ctx);   }
            protected override void ExitNode(JSPositive node, TContext ctx)
            {   owner.ExitNodePositive(node, ctx);   }
        }

        private partial class NotDelegate : AstDelegate<JSNot, TContext>
        {
            /// <summary>
            /// The owner reference for JSNot nodes. This class is declared partial, like
            /// ParamListDelegate.
            /// </summary>
            readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Same constructor shape as the other delegates: the request goes to the base and the
            /// provider is kept.
            /// </summary>
            public NotDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Unlike the other delegates, this class body overrides only Visit. Within it, only
            /// VisitNot is reached from this delegate.
            /// </summary>
            override protected void Visit(JSNot node, TContext ctx)
            {
                // Passes the JSNot node and the shared context to the owner, with no other work
                // before or after.
                owner.VisitNot(node, ctx);
            }
        }
        
    }
}
