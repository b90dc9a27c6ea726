/*
 * Adapts the SQL visitor provider to the node types added by the Cal extension, so that a walk
 * over a Cal tree reaches a handler for each of the five visitor requests: Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. CreateDelegate turns a language-extent number and an
 * AST-type number into a small private delegate object, bound to this provider and to one request.
 * That delegate forwards each callback to a protected virtual method on the provider. By default,
 * that method hands the node to the inherited handler for a more general kind: atom, data type,
 * expression, or the matching plain SQL node. Subclasses change behaviour by overriding those
 * virtual methods, not the delegates.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Cal.Sql.Ast
{
    /// <summary>
    /// Derived from SqlDelegateProvider and modified for the 'Cal' language extension.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DelegateProviderRootAttribute(1, 7)]
    public abstract class CalDelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
    {
        /// <summary>
        /// Adapter for CalKeyword nodes. The base AstDelegate is built with one VisitorRequest, and
        /// each overridden callback passes the typed node and context unchanged to the matching
        /// Keyword method of the owning provider.
        /// </summary>
        private class KeywordDelegate: AstDelegate<CalKeyword, TContext>
        {
            /// <summary>
            /// The provider that created this delegate. Because the forwarded methods are virtual,
            /// a call through this reference runs whatever override the concrete subclass supplies.
            /// </summary>
            private readonly CalDelegateProvider<TContext> owner;



            /// <summary>
            /// Built by CreateDelegate, which passes itself as owner along with the request this
            /// delegate serves.
            /// </summary>
            public KeywordDelegate(CalDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }



            protected override void Visit(CalKeyword node, TContext ctx)
            {
                owner.VisitKeyword(node,ctx);
            }


            protected override void BeforeChildren(CalKeyword node, TContext ctx)
            {
                owner.BeforeChildrenKeyword(node,ctx);
            }


            protected override void AfterChildren(CalKeyword node, TContext ctx)
            {
                owner.AfterChildrenKeyword(node,ctx);
            }


            protected override void EnterNode(CalKeyword node, TContext ctx)
            {
                owner.EnterNodeKeyword(node,ctx);
            }


            protected override void ExitNode(CalKeyword node, TContext ctx)
            {
                owner.ExitNodeKeyword(node,ctx);
            }

        }



        /// <summary>
        /// The pair (1, 4) is the same extent and type pair that CreateDelegate maps to
        /// KeywordDelegate. The request argument names which of the five callbacks this method
        /// answers.
        /// </summary>
        [DelegateRequestAttribute(1, 4, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(CalKeyword node, TContext ctx)
        {
            // By default a keyword is treated as a plain atom. Any atom handling in the inherited
            // provider therefore also applies to CalKeyword unless this method is overridden.
            this.VisitAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(CalKeyword node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(CalKeyword node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(CalKeyword node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(CalKeyword node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }



        /// <summary>
        /// Same forwarding shape as KeywordDelegate, for CalOperator nodes and the Operator
        /// methods.
        /// </summary>
        private class OperatorDelegate: AstDelegate<CalOperator, TContext>
        {
            private readonly CalDelegateProvider<TContext> owner;



            public OperatorDelegate(CalDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }



            protected override void Visit(CalOperator node, TContext ctx)
            {
                owner.VisitOperator(node,ctx);
            }


            protected override void BeforeChildren(CalOperator node, TContext ctx)
            {
                owner.BeforeChildrenOperator(node,ctx);
            }


            protected override void AfterChildren(CalOperator node, TContext ctx)
            {
                owner.AfterChildrenOperator(node,ctx);
            }


            protected override void EnterNode(CalOperator node, TContext ctx)
            {
                owner.EnterNodeOperator(node,ctx);
            }


            protected override void ExitNode(CalOperator node, TContext ctx)
            {
                owner.ExitNodeOperator(node,ctx);
            }

        }



        [DelegateRequestAttribute(1, 5, VisitorRequest.Visit)]
        protected virtual void VisitOperator(CalOperator node, TContext ctx)
        {
            // Operators fall back to atom handling, just as keywords do.
            this.VisitAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(CalOperator node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(CalOperator node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(CalOperator node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(CalOperator node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }



        /// <summary>
        /// Same forwarding shape as KeywordDelegate, for CalPunctuator nodes and the Punctuator
        /// methods.
        /// </summary>
        private class PunctuatorDelegate: AstDelegate<CalPunctuator, TContext>
        {
            private readonly CalDelegateProvider<TContext> owner;



            public PunctuatorDelegate(CalDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }



            protected override void Visit(CalPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node,ctx);
            }


            protected override void BeforeChildren(CalPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node,ctx);
            }


            protected override void AfterChildren(CalPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node,ctx);
            }


            protected override void EnterNode(CalPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node,ctx);
            }


            protected override void ExitNode(CalPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node,ctx);
            }

        }



        [DelegateRequestAttribute(1, 6, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(CalPunctuator node, TContext ctx)
        {
            // Punctuators are also handled as atoms unless overridden.
            this.VisitAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(CalPunctuator node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(CalPunctuator node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(CalPunctuator node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }


        [DelegateRequestAttribute(1, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(CalPunctuator node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }



        /// <summary>
        /// Same forwarding shape as KeywordDelegate, for CalArrayDataType nodes; CreateDelegate
        /// maps type number 0 to it.
        /// </summary>
        private class ArrayDataTypeDelegate: AstDelegate<CalArrayDataType, TContext>
        {
            private readonly CalDelegateProvider<TContext> owner;



            public ArrayDataTypeDelegate(CalDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }



            protected override void Visit(CalArrayDataType node, TContext ctx)
            {
                owner.VisitArrayDataType(node,ctx);
            }


            protected override void BeforeChildren(CalArrayDataType node, TContext ctx)
            {
                owner.BeforeChildrenArrayDataType(node,ctx);
            }


            protected override void AfterChildren(CalArrayDataType node, TContext ctx)
            {
                owner.AfterChildrenArrayDataType(node,ctx);
            }


            protected override void EnterNode(CalArrayDataType node, TContext ctx)
            {
                owner.EnterNodeArrayDataType(node,ctx);
            }


            protected override void ExitNode(CalArrayDataType node, TContext ctx)
            {
                owner.ExitNodeArrayDataType(node,ctx);
            }

        }



        [DelegateRequestAttribute(1, 0, VisitorRequest.Visit)]
        protected virtual void VisitArrayDataType(CalArrayDataType node, TContext ctx)
        {
            // Array types reuse the general data-type handler, so a visitor that only overrides
            // VisitDataType also sees CalArrayDataType nodes.
            this.VisitDataType(node, ctx);
        }


        [DelegateRequestAttribute(1, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrayDataType(CalArrayDataType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }


        [DelegateRequestAttribute(1, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrayDataType(CalArrayDataType node, TContext ctx)
        {
            this.AfterChildrenDataType(node, ctx);
        }


        [DelegateRequestAttribute(1, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrayDataType(CalArrayDataType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }


        [DelegateRequestAttribute(1, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrayDataType(CalArrayDataType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }



        /// <summary>
        /// Unlike the delegates above, this one casts the node to SqlExplain before forwarding.
        /// Overload resolution then selects the inherited handler taking SqlExplain, rather than
        /// the CalExplain overloads declared in this class.
        /// </summary>
        private class ExplainDelegate: AstDelegate<CalExplain, TContext>
        {
            private readonly CalDelegateProvider<TContext> owner;



            public ExplainDelegate(CalDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }



            protected override void Visit(CalExplain node, TContext ctx)
            {
                // Passing a CalExplain argument without the cast would bind to
                // VisitExplain(CalExplain) below instead.
                owner.VisitExplain((SqlExplain)node,ctx);
            }


            protected override void BeforeChildren(CalExplain node, TContext ctx)
            {
                owner.BeforeChildrenExplain((SqlExplain)node,ctx);
            }


            protected override void AfterChildren(CalExplain node, TContext ctx)
            {
                owner.AfterChildrenExplain((SqlExplain)node,ctx);
            }


            protected override void EnterNode(CalExplain node, TContext ctx)
            {
                owner.EnterNodeExplain((SqlExplain)node,ctx);
            }


            protected override void ExitNode(CalExplain node, TContext ctx)
            {
                owner.ExitNodeExplain((SqlExplain)node,ctx);
            }

        }



        /// <summary>
        /// Type number 1 here matches the CalExplain branch in CreateDelegate.
        /// </summary>
        [DelegateRequestAttribute(1, 1, VisitorRequest.Visit)]
        protected virtual void VisitExplain(CalExplain node, TContext ctx)
        {
            // The cast is needed. With a CalExplain argument this name would bind back to this
            // same method and recurse without end. With a SqlExplain argument the CalExplain
            // overload is not applicable, so the inherited one runs.
            this.VisitExplain((SqlExplain)node, ctx);
        }


        [DelegateRequestAttribute(1, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExplain(CalExplain node, TContext ctx)
        {
            this.BeforeChildrenExplain((SqlExplain)node, ctx);
        }


        [DelegateRequestAttribute(1, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExplain(CalExplain node, TContext ctx)
        {
            this.AfterChildrenExplain((SqlExplain)node, ctx);
        }


        [DelegateRequestAttribute(1, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExplain(CalExplain node, TContext ctx)
        {
            this.EnterNodeExplain((SqlExplain)node, ctx);
        }


        [DelegateRequestAttribute(1, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExplain(CalExplain node, TContext ctx)
        {
            this.ExitNodeExplain((SqlExplain)node, ctx);
        }



        /// <summary>
        /// Same forwarding shape as KeywordDelegate, for CalJsonValueFunction nodes and the
        /// JsonValueFunction methods.
        /// </summary>
        private class JsonValueFunctionDelegate: AstDelegate<CalJsonValueFunction, TContext>
        {
            private readonly CalDelegateProvider<TContext> owner;



            public JsonValueFunctionDelegate(CalDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }



            protected override void Visit(CalJsonValueFunction node, TContext ctx)
            {
                owner.VisitJsonValueFunction(node,ctx);
            }


            protected override void BeforeChildren(CalJsonValueFunction node, TContext ctx)
            {
                owner.BeforeChildrenJsonValueFunction(node,ctx);
            }


            protected override void AfterChildren(CalJsonValueFunction node, TContext ctx)
            {
                owner.AfterChildrenJsonValueFunction(node,ctx);
            }


            protected override void EnterNode(CalJsonValueFunction node, TContext ctx)
            {
                owner.EnterNodeJsonValueFunction(node,ctx);
            }


            protected override void ExitNode(CalJsonValueFunction node, TContext ctx)
            {
                owner.ExitNodeJsonValueFunction(node,ctx);
            }

        }



        [DelegateRequestAttribute(1, 2, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueFunction(CalJsonValueFunction node, TContext ctx)
        {
            // JSON value functions are handled as ordinary expressions by default, so
            // expression-level logic in the inherited provider covers them too.
            this.VisitExpr(node, ctx);
        }


        [DelegateRequestAttribute(1, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueFunction(CalJsonValueFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }


        [DelegateRequestAttribute(1, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueFunction(CalJsonValueFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }


        [DelegateRequestAttribute(1, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueFunction(CalJsonValueFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }


        [DelegateRequestAttribute(1, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueFunction(CalJsonValueFunction node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }



        /// <summary>
        /// Like ExplainDelegate, this casts to SqlStat before forwarding, so the inherited SqlStat
        /// overloads receive the node.
        /// </summary>
        private class StatDelegate: AstDelegate<CalStat, TContext>
        {
            private readonly CalDelegateProvider<TContext> owner;



            public StatDelegate(CalDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }



            protected override void Visit(CalStat node, TContext ctx)
            {
                owner.VisitStat((SqlStat)node,ctx);
            }


            protected override void BeforeChildren(CalStat node, TContext ctx)
            {
                owner.BeforeChildrenStat((SqlStat)node,ctx);
            }


            protected override void AfterChildren(CalStat node, TContext ctx)
            {
                owner.AfterChildrenStat((SqlStat)node,ctx);
            }


            protected override void EnterNode(CalStat node, TContext ctx)
            {
                owner.EnterNodeStat((SqlStat)node,ctx);
            }


            protected override void ExitNode(CalStat node, TContext ctx)
            {
                owner.ExitNodeStat((SqlStat)node,ctx);
            }

        }



        [DelegateRequestAttribute(1, 3, VisitorRequest.Visit)]
        protected virtual void VisitStat(CalStat node, TContext ctx)
        {
            // As in VisitExplain, the cast to SqlStat selects the inherited overload; without it
            // the call would resolve to this method again.
            this.VisitStat((SqlStat)node, ctx);
        }


        [DelegateRequestAttribute(1, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(CalStat node, TContext ctx)
        {
            this.BeforeChildrenStat((SqlStat)node, ctx);
        }


        [DelegateRequestAttribute(1, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(CalStat node, TContext ctx)
        {
            this.AfterChildrenStat((SqlStat)node, ctx);
        }


        [DelegateRequestAttribute(1, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(CalStat node, TContext ctx)
        {
            this.EnterNodeStat((SqlStat)node, ctx);
        }


        [DelegateRequestAttribute(1, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(CalStat node, TContext ctx)
        {
            this.ExitNodeStat((SqlStat)node, ctx);
        }



        /// <summary>
        /// CreateDelegate has no branch for the pair (1, 7) on the compound methods, so a request
        /// for it is answered by the base provider's CreateDelegate.
        /// </summary>
        [DelegateRequestAttribute(1, 7, VisitorRequest.Visit)]
        protected virtual void VisitCompound(CalCompound node, TContext ctx)
        {
            // The cast to SqlCompound is needed for the same reason as in VisitStat: it keeps the
            // call from resolving back to this method.
            this.VisitCompound((SqlCompound)node, ctx);
        }


        [DelegateRequestAttribute(1, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(CalCompound node, TContext ctx)
        {
            this.BeforeChildrenCompound((SqlCompound)node, ctx);
        }


        [DelegateRequestAttribute(1, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(CalCompound node, TContext ctx)
        {
            this.AfterChildrenCompound((SqlCompound)node, ctx);
        }


        [DelegateRequestAttribute(1, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(CalCompound node, TContext ctx)
        {
            this.EnterNodeCompound((SqlCompound)node, ctx);
        }


        [DelegateRequestAttribute(1, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(CalCompound node, TContext ctx)
        {
            this.ExitNodeCompound((SqlCompound)node, ctx);
        }



        
        /// <summary>
        /// The parameterless form binds the provider to the shared CalLanguageServices instance.
        /// </summary>
        protected CalDelegateProvider() :base(CalLanguageServices.Instance)
        {
        }


        /// <summary>
        /// Lets a caller pass its own LanguageServices to the base provider in place of the Cal
        /// default.
        /// </summary>
        protected CalDelegateProvider(LanguageServices language) :base(language)
        {
        }



        /// <summary>
        /// Factory called with a language-extent number, an AST-type number and a request. For
        /// extent 1 and types 0 to 6 it returns a new delegate bound to this provider, one object
        /// per call; anything else goes to the base SQL provider. Example: (1, 5, AfterChildren)
        /// yields an OperatorDelegate whose AfterChildren callback runs AfterChildrenOperator.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            //CalSql
            if (languageExtent == 1)
            {
                //CalKeyword
                if (astType == 4)
                {
                    // Each type number tested here equals the second attribute argument on that
                    // node's virtual methods, for example 4 for the Keyword methods.
                    return new KeywordDelegate(this,request);
                }
                //CalOperator
                else if (astType == 5)
                {
                    return new OperatorDelegate(this,request);
                }
                //CalPunctuator
                else if (astType == 6)
                {
                    return new PunctuatorDelegate(this,request);
                }
                //CalArrayDataType
                else if (astType == 0)
                {
                    return new ArrayDataTypeDelegate(this,request);
                }
                //CalExplain
                else if (astType == 1)
                {
                    // Type 1 gives the casting ExplainDelegate, so its callbacks reach the
                    // SqlExplain handlers.
                    return new ExplainDelegate(this,request);
                }
                //CalJsonValueFunction
                else if (astType == 2)
                {
                    return new JsonValueFunctionDelegate(this,request);
                }
                //CalStat
                else if (astType == 3)
                {
                    // Type 3 gives StatDelegate, which, like ExplainDelegate, forwards through a
                    // cast to the plain SQL overloads.
                    return new StatDelegate(this,request);
                }
            }
            // Reached for any extent other than 1, and for extent 1 with a type number not listed
            // above. Plain SQL nodes therefore keep the delegates that the SQL provider builds.
            return base.CreateDelegate(languageExtent, astType, request);
        }
    }
}
