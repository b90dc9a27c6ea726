/*
 * Supplies the default handlers a subclass overrides to act on a JavaScript syntax tree, one
 * handler per node type and request kind. Each method carries a DelegateRequest attribute that
 * names a number and one of five VisitorRequest kinds: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. Most defaults pass the node and context straight on to the handler of the
 * same request kind for another node kind: Stat, Compound, ClassMember, PropertyAssignment, Expr
 * or SimpleLiteral. Overriding one of those shared handlers therefore changes every type that
 * still forwards to it. Keyword, operator, property name, punctuator and simple literal handlers
 * do nothing by default. The context object goes unchanged through every forwarding call, so any
 * state a subclass keeps there is shared along the whole chain.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Zenletia.JavaScript.AST
{
    public abstract partial class JSDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// All five JSIf hooks share the attribute number 55, and every type in this class has its
        /// own number, used by all five of its hooks. Each If hook forwards to the Stat hook of the
        /// same request kind, so a subclass that only overrides the Stat hooks already handles if
        /// statements. Overriding VisitIf replaces that routing for Visit requests only. The other
        /// four If hooks still go to Stat.
        /// </summary>
        [DelegateRequest(0, 55, VisitorRequest.Visit)]
        protected virtual void VisitIf (JSIf node, TContext ctx)
        {
            // An override of VisitIf that still wants the statement handling must call
            // base.VisitIf or VisitStat itself. Without that call, if nodes skip whatever the Stat
            // handler does on Visit.
            this.VisitStat(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenIf and AfterChildrenIf forward to the matching Stat pair. Work a subclass
        /// splits across BeforeChildrenStat and AfterChildrenStat therefore also runs around the
        /// children of if nodes.
        /// </summary>
        [DelegateRequest(0, 55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIf (JSIf node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(0, 55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIf (JSIf node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode are request kinds separate from BeforeChildren and AfterChildren,
        /// each with its own hook. All four route on their own, so overriding one leaves the others
        /// forwarding to Stat.
        /// </summary>
        [DelegateRequest(0, 55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIf (JSIf node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        [DelegateRequest(0, 55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIf (JSIf node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Unlike JSIf, the JSElse hooks forward to the Compound hooks and not to the Stat hooks. A
        /// subclass that tracks statements only through the Stat overrides will not see else nodes
        /// that way, but it will through its Compound overrides, alongside JSParam, JSParamList and
        /// JSProgram.
        /// </summary>
        [DelegateRequest(0, 56, VisitorRequest.Visit)]
        protected virtual void VisitElse (JSElse node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElse (JSElse node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElse (JSElse node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElse (JSElse node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// ExitNodeElse pairs with EnterNodeElse. Both forward to the Compound pair, so an override
        /// of only one of them leaves the other still reaching the Compound handler.
        /// </summary>
        [DelegateRequest(0, 56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElse (JSElse node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The Keyword hooks have empty bodies and forward nowhere, so nothing runs for JSKeyword
        /// nodes unless a subclass overrides these methods directly. Overrides of Stat, Expr or
        /// Compound hooks never reach keyword nodes.
        /// </summary>
        [DelegateRequest(0, 104, VisitorRequest.Visit)]
        protected virtual void VisitKeyword (JSKeyword node, TContext ctx)
        {
        }
        [DelegateRequest(0, 104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword (JSKeyword node, TContext ctx)
        {
        }
        [DelegateRequest(0, 104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword (JSKeyword node, TContext ctx)
        {
        }
        [DelegateRequest(0, 104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword (JSKeyword node, TContext ctx)
        {
        }
        [DelegateRequest(0, 104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword (JSKeyword node, TContext ctx)
        {
        }

        /// <summary>
        /// Labeled statements use the same Stat routing as JSIf and JSReturn, so every Stat
        /// override also runs for JSLabeledStat nodes unless one of these five hooks is overridden
        /// without calling base.
        /// </summary>
        [DelegateRequest(0, 57, VisitorRequest.Visit)]
        protected virtual void VisitLabeledStat (JSLabeledStat node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }
        [DelegateRequest(0, 57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLabeledStat (JSLabeledStat node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(0, 57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLabeledStat (JSLabeledStat node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(0, 57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLabeledStat (JSLabeledStat node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        [DelegateRequest(0, 57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLabeledStat (JSLabeledStat node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// JSMethod is the only type here routed to the ClassMember hooks, each request kind going
        /// to the ClassMember handler of the same kind. An override of VisitClassMember therefore
        /// sees methods through this forwarding.
        /// </summary>
        [DelegateRequest(0, 58, VisitorRequest.Visit)]
        protected virtual void VisitMethod (JSMethod node, TContext ctx)
        {
            this.VisitClassMember(node, ctx);
        }
        [DelegateRequest(0, 58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMethod (JSMethod node, TContext ctx)
        {
            this.BeforeChildrenClassMember(node, ctx);
        }
        [DelegateRequest(0, 58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMethod (JSMethod node, TContext ctx)
        {
            this.AfterChildrenClassMember(node, ctx);
        }
        [DelegateRequest(0, 58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMethod (JSMethod node, TContext ctx)
        {
            this.EnterNodeClassMember(node, ctx);
        }
        [DelegateRequest(0, 58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMethod (JSMethod node, TContext ctx)
        {
            this.ExitNodeClassMember(node, ctx);
        }

        /// <summary>
        /// JSNameValuePropertyAssignment and JSSetterPropertyAssignment both route to the
        /// PropertyAssignment hooks. An override there sees both kinds, and it has to inspect the
        /// node's runtime type if it must tell them apart.
        /// </summary>
        [DelegateRequest(0, 59, VisitorRequest.Visit)]
        protected virtual void VisitNameValuePropertyAssignment (JSNameValuePropertyAssignment node, TContext ctx)
        {
            this.VisitPropertyAssignment(node, ctx);
        }
        [DelegateRequest(0, 59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameValuePropertyAssignment (JSNameValuePropertyAssignment node, TContext ctx)
        {
            this.BeforeChildrenPropertyAssignment(node, ctx);
        }
        [DelegateRequest(0, 59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameValuePropertyAssignment (JSNameValuePropertyAssignment node, TContext ctx)
        {
            this.AfterChildrenPropertyAssignment(node, ctx);
        }
        [DelegateRequest(0, 59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameValuePropertyAssignment (JSNameValuePropertyAssignment node, TContext ctx)
        {
            this.EnterNodePropertyAssignment(node, ctx);
        }
        [DelegateRequest(0, 59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameValuePropertyAssignment (JSNameValuePropertyAssignment node, TContext ctx)
        {
            this.ExitNodePropertyAssignment(node, ctx);
        }

        /// <summary>
        /// Nested expressions forward to the Expr hooks, as JSNewObject, JSObjectLiteral,
        /// JSSimpleLiteralExpr and JSSingleAccess do.
        /// </summary>
        [DelegateRequest(0, 60, VisitorRequest.Visit)]
        protected virtual void VisitNested (JSNested node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        [DelegateRequest(0, 60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNested (JSNested node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNested (JSNested node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNested (JSNested node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        [DelegateRequest(0, 60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNested (JSNested node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// JSNewObject uses the Expr routing. An override of VisitExpr that counts expressions
        /// would count a new-object node once here, and again for any expression children if the
        /// visitor reaches those too.
        /// </summary>
        [DelegateRequest(0, 61, VisitorRequest.Visit)]
        protected virtual void VisitNewObject (JSNewObject node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        [DelegateRequest(0, 61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNewObject (JSNewObject node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNewObject (JSNewObject node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNewObject (JSNewObject node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        [DelegateRequest(0, 61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNewObject (JSNewObject node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// Object literals go to the Expr hooks, not to the PropertyAssignment hooks. Property
        /// assignments inside a literal reach PropertyAssignment only through their own node types.
        /// </summary>
        [DelegateRequest(0, 62, VisitorRequest.Visit)]
        protected virtual void VisitObjectLiteral (JSObjectLiteral node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        [DelegateRequest(0, 62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectLiteral (JSObjectLiteral node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectLiteral (JSObjectLiteral node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectLiteral (JSObjectLiteral node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        [DelegateRequest(0, 62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectLiteral (JSObjectLiteral node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// The Operator hooks are empty and forward nowhere, so JSOperator nodes get no behavior
        /// from Expr or any other shared hook unless these methods are overridden.
        /// </summary>
        [DelegateRequest(0, 105, VisitorRequest.Visit)]
        protected virtual void VisitOperator (JSOperator node, TContext ctx)
        {
        }
        [DelegateRequest(0, 105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator (JSOperator node, TContext ctx)
        {
        }
        [DelegateRequest(0, 105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator (JSOperator node, TContext ctx)
        {
        }
        [DelegateRequest(0, 105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator (JSOperator node, TContext ctx)
        {
        }
        [DelegateRequest(0, 105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator (JSOperator node, TContext ctx)
        {
        }

        /// <summary>
        /// JSParam routes to the Compound hooks, the same as JSElse, JSParamList and JSProgram.
        /// </summary>
        [DelegateRequest(0, 63, VisitorRequest.Visit)]
        protected virtual void VisitParam (JSParam node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParam (JSParam node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParam (JSParam node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParam (JSParam node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParam (JSParam node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The ParamList hooks forward to Compound just as the Param hooks do. A Compound override
        /// therefore runs for a parameter list node and again for each of its JSParam nodes that is
        /// visited.
        /// </summary>
        [DelegateRequest(0, 64, VisitorRequest.Visit)]
        protected virtual void VisitParamList (JSParamList node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamList (JSParamList node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamList (JSParamList node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamList (JSParamList node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamList (JSParamList node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// JSProgram shares the Compound routing. A subclass that needs to act only at the program
        /// level should override these Program hooks rather than Compound, because Compound also
        /// fires for else branches and parameters.
        /// </summary>
        [DelegateRequest(0, 65, VisitorRequest.Visit)]
        protected virtual void VisitProgram (JSProgram node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 65, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProgram (JSProgram node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 65, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProgram (JSProgram node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 65, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProgram (JSProgram node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 65, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProgram (JSProgram node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The PropertyName hooks are empty and are not routed to the PropertyAssignment hooks, so
        /// overriding PropertyAssignment does not reach JSPropertyName nodes.
        /// </summary>
        [DelegateRequest(0, 106, VisitorRequest.Visit)]
        protected virtual void VisitPropertyName (JSPropertyName node, TContext ctx)
        {
        }
        [DelegateRequest(0, 106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPropertyName (JSPropertyName node, TContext ctx)
        {
        }
        [DelegateRequest(0, 106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPropertyName (JSPropertyName node, TContext ctx)
        {
        }
        [DelegateRequest(0, 106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePropertyName (JSPropertyName node, TContext ctx)
        {
        }
        [DelegateRequest(0, 106, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePropertyName (JSPropertyName node, TContext ctx)
        {
        }

        /// <summary>
        /// The Punctuator hooks are empty like the Keyword and Operator hooks. Any punctuator
        /// handling must be written by overriding these five methods.
        /// </summary>
        [DelegateRequest(0, 107, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator (JSPunctuator node, TContext ctx)
        {
        }
        [DelegateRequest(0, 107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator (JSPunctuator node, TContext ctx)
        {
        }
        [DelegateRequest(0, 107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator (JSPunctuator node, TContext ctx)
        {
        }
        [DelegateRequest(0, 107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator (JSPunctuator node, TContext ctx)
        {
        }
        [DelegateRequest(0, 107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator (JSPunctuator node, TContext ctx)
        {
        }

        /// <summary>
        /// Return statements forward to the Stat hooks, so a Stat override sees JSReturn, JSIf and
        /// JSLabeledStat nodes alike.
        /// </summary>
        [DelegateRequest(0, 66, VisitorRequest.Visit)]
        protected virtual void VisitReturn (JSReturn node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }
        [DelegateRequest(0, 66, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturn (JSReturn node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(0, 66, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturn (JSReturn node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(0, 66, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturn (JSReturn node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        [DelegateRequest(0, 66, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturn (JSReturn node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Setter property assignments share the PropertyAssignment routing with
        /// JSNameValuePropertyAssignment. Overriding only these five hooks separates setter
        /// handling from name-value handling.
        /// </summary>
        [DelegateRequest(0, 67, VisitorRequest.Visit)]
        protected virtual void VisitSetterPropertyAssignment (JSSetterPropertyAssignment node, TContext ctx)
        {
            this.VisitPropertyAssignment(node, ctx);
        }
        [DelegateRequest(0, 67, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetterPropertyAssignment (JSSetterPropertyAssignment node, TContext ctx)
        {
            this.BeforeChildrenPropertyAssignment(node, ctx);
        }
        [DelegateRequest(0, 67, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetterPropertyAssignment (JSSetterPropertyAssignment node, TContext ctx)
        {
            this.AfterChildrenPropertyAssignment(node, ctx);
        }
        [DelegateRequest(0, 67, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetterPropertyAssignment (JSSetterPropertyAssignment node, TContext ctx)
        {
            this.EnterNodePropertyAssignment(node, ctx);
        }
        [DelegateRequest(0, 67, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetterPropertyAssignment (JSSetterPropertyAssignment node, TContext ctx)
        {
            this.ExitNodePropertyAssignment(node, ctx);
        }

        /// <summary>
        /// The SimpleLiteral hooks are empty but are the forwarding targets of the JSBtickLiteral
        /// hooks. Overriding a SimpleLiteral hook therefore also changes what happens for backtick
        /// literal nodes, unless the matching BtickLiteral hook is overridden without calling base.
        /// </summary>
        [DelegateRequest(0, 108, VisitorRequest.Visit)]
        protected virtual void VisitSimpleLiteral (JSSimpleLiteral node, TContext ctx)
        {
        }
        [DelegateRequest(0, 108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleLiteral (JSSimpleLiteral node, TContext ctx)
        {
        }
        [DelegateRequest(0, 108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleLiteral (JSSimpleLiteral node, TContext ctx)
        {
        }
        [DelegateRequest(0, 108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleLiteral (JSSimpleLiteral node, TContext ctx)
        {
        }
        [DelegateRequest(0, 108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleLiteral (JSSimpleLiteral node, TContext ctx)
        {
        }

        /// <summary>
        /// VisitSimpleLiteral is declared virtual, so this call runs a subclass override. For
        /// example, if a subclass overrides VisitSimpleLiteral to add one to a counter in ctx,
        /// visiting a JSBtickLiteral calls VisitBtickLiteral, which calls that override and adds
        /// one. If the subclass also overrides VisitBtickLiteral without calling base, backtick
        /// literals stop adding to the count.
        /// </summary>
        [DelegateRequest(0, 109, VisitorRequest.Visit)]
        protected virtual void VisitBtickLiteral (JSBtickLiteral node, TContext ctx)
        {
            this.VisitSimpleLiteral(node, ctx);
        }
        [DelegateRequest(0, 109, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBtickLiteral (JSBtickLiteral node, TContext ctx)
        {
            this.BeforeChildrenSimpleLiteral(node, ctx);
        }
        [DelegateRequest(0, 109, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBtickLiteral (JSBtickLiteral node, TContext ctx)
        {
            this.AfterChildrenSimpleLiteral(node, ctx);
        }
        /// <summary>
        /// EnterNodeBtickLiteral and ExitNodeBtickLiteral forward to the SimpleLiteral pair, whose
        /// default bodies are empty. By default nothing happens for backtick literals on any
        /// request kind until a SimpleLiteral or BtickLiteral hook is overridden.
        /// </summary>
        [DelegateRequest(0, 109, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBtickLiteral (JSBtickLiteral node, TContext ctx)
        {
            this.EnterNodeSimpleLiteral(node, ctx);
        }
        [DelegateRequest(0, 109, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBtickLiteral (JSBtickLiteral node, TContext ctx)
        {
            this.ExitNodeSimpleLiteral(node, ctx);
        }

        /// <summary>
        /// JSSimpleLiteralExpr is routed to the Expr hooks, not to the SimpleLiteral hooks, so an
        /// override of VisitSimpleLiteral does not fire for these nodes through this forwarding.
        /// </summary>
        [DelegateRequest(0, 68, VisitorRequest.Visit)]
        protected virtual void VisitSimpleLiteralExpr (JSSimpleLiteralExpr node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        [DelegateRequest(0, 68, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleLiteralExpr (JSSimpleLiteralExpr node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 68, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleLiteralExpr (JSSimpleLiteralExpr node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 68, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleLiteralExpr (JSSimpleLiteralExpr node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        [DelegateRequest(0, 68, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleLiteralExpr (JSSimpleLiteralExpr node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// Single access nodes forward to Expr like the other expression types. An override of
        /// VisitExpr or BeforeChildrenExpr therefore covers them unless these hooks are overridden.
        /// </summary>
        [DelegateRequest(0, 69, VisitorRequest.Visit)]
        protected virtual void VisitSingleAccess (JSSingleAccess node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        [DelegateRequest(0, 69, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleAccess (JSSingleAccess node, TContext ctx)
        {
            // Like every forwarder in this class, this passes the node and context on without
            // checking them. A null node or context reaches the Expr handler unchanged, and
            // whatever that handler does with null happens here as well.
            this.BeforeChildrenExpr(node, ctx);
        }
    }
}
