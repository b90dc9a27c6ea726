/*
 * Forms the visitor base class for this language. Every node kind has five hooks, tagged with
 * DelegateRequest(extent, type, request) for Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Document hooks fall through to the matching Compound hook, and Ident hooks fall
 * through to the Atom hook. The Atom and Compound hooks are empty, so a subclass can override
 * either the specific hook or the general one. CreateDelegate builds one small delegate object per
 * extent, type and request, and that object calls the owner's virtual hook.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Seldavex.AST;

[ExcludeFromCodeCoverage]
[DelegateProviderBase.DelegateProviderRoot(0, 2)]
public abstract class TblDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    
/// <summary>
/// Uses the shared Seldavex language services instance unless another language is passed in.
/// </summary>
protected TblDelegateProvider() 
        : base(TblLanguageServices.Instance)
    { }
/// <summary>
/// This constructor lets a derived provider run over another LanguageServices instead of the shared
/// instance.
/// </summary>
protected TblDelegateProvider(LanguageServices language) 
        : base(language)
    { }
/// <summary>
/// The type numbers in these attributes are 0 for Document, 1 for Ident, 2 for Atom and 3 for
/// Compound, all within extent 0.
/// </summary>
[DelegateRequest(0, 0, VisitorRequest.Visit)]
    protected virtual void VisitDocument(TblDocument node, TContext ctx)
    {
        // The call compiles only because a TblDocument can convert to TblCompound. An override
        // that skips base loses any Compound-level handling.
        VisitCompound(node, ctx);
    }
[DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDocument(TblDocument node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
[DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDocument(TblDocument node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
[DelegateRequest(0, 0, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDocument(TblDocument node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
[DelegateRequest(0, 0, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDocument(TblDocument node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
[DelegateRequest(0, 1, VisitorRequest.Visit)]
    protected virtual void VisitIdent(TblIdent node, TContext ctx)
    {
        // The call compiles only because TblIdent converts to TblAtom. A subclass can handle all
        // atoms by overriding VisitAtom alone.
        VisitAtom(node, ctx);
    }
[DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIdent(TblIdent node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }
[DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIdent(TblIdent node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }
[DelegateRequest(0, 1, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIdent(TblIdent node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }
[DelegateRequest(0, 1, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIdent(TblIdent node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }
/// <summary>
/// This hook does nothing by default, so Ident nodes are ignored unless it or an Ident hook is
/// overridden.
/// </summary>
[DelegateRequest(0, 2, VisitorRequest.Visit)]
    protected virtual void VisitAtom(TblAtom node, TContext ctx)
    { }
[DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtom(TblAtom node, TContext ctx)
    { }
[DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtom(TblAtom node, TContext ctx)
    { }
[DelegateRequest(0, 2, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtom(TblAtom node, TContext ctx)
    { }
[DelegateRequest(0, 2, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtom(TblAtom node, TContext ctx)
    { }
/// <summary>
/// This empty default is the last stop for every Document hook.
/// </summary>
[DelegateRequest(0, 3, VisitorRequest.Visit)]
    protected virtual void VisitCompound(TblCompound node, TContext ctx)
    { }
[DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompound(TblCompound node, TContext ctx)
    { }
[DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompound(TblCompound node, TContext ctx)
    { }
[DelegateRequest(0, 3, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompound(TblCompound node, TContext ctx)
    { }
[DelegateRequest(0, 3, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompound(TblCompound node, TContext ctx)
    { }

    /// <summary>
    /// Only extent 0 with type 0 or 1 gets a delegate. For example, (0, 1, ExitNode) gives an
    /// IdentDelegate whose ExitNode runs ExitNodeIdent and then ExitNodeAtom. Types 2 and 3 have no
    /// delegate of their own. Any other pair throws InvalidOperationException.
    /// </summary>
    protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
    {
        if (languageExtent == 0)
        {
            switch (astType)
            {
                case 0:
                    return new DocumentDelegate(this, request);
                case 1:
                    return new IdentDelegate(this, request);
            }
        }
        throw new InvalidOperationException();
    }

    /// <summary>
    /// The delegate holds the provider that made it and forwards each callback to that provider's
    /// protected hooks. Because those hooks are virtual, overrides in subclasses are reached.
    /// </summary>
    private class DocumentDelegate : AstDelegate<TblDocument, TContext>
    {
        private readonly TblDelegateProvider<TContext> owner;

        public DocumentDelegate(TblDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TblDocument node, TContext ctx)
        {
            owner.VisitDocument(node, ctx);
        }
        protected override void BeforeChildren(TblDocument node, TContext ctx)
        {
            owner.BeforeChildrenDocument(node, ctx);
        }
        protected override void AfterChildren(TblDocument node, TContext ctx)
        {
            owner.AfterChildrenDocument(node, ctx);
        }
        protected override void EnterNode(TblDocument node, TContext ctx)
        {
            owner.EnterNodeDocument(node, ctx);
        }
        protected override void ExitNode(TblDocument node, TContext ctx)
        {
            owner.ExitNodeDocument(node, ctx);
        }
    }

    /// <summary>
    /// This class mirrors DocumentDelegate for Ident nodes and routes into the Ident hooks.
    /// </summary>
    private class IdentDelegate : AstDelegate<TblIdent, TContext>
    {
        private readonly TblDelegateProvider<TContext> owner;

        public IdentDelegate(TblDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TblIdent node, TContext ctx)
        {
            owner.VisitIdent(node, ctx);
        }
        protected override void BeforeChildren(TblIdent node, TContext ctx)
        {
            owner.BeforeChildrenIdent(node, ctx);
        }
        protected override void AfterChildren(TblIdent node, TContext ctx)
        {
            owner.AfterChildrenIdent(node, ctx);
        }
        protected override void EnterNode(TblIdent node, TContext ctx)
        {
            owner.EnterNodeIdent(node, ctx);
        }
        protected override void ExitNode(TblIdent node, TContext ctx)
        {
            owner.ExitNodeIdent(node, ctx);
        }
    }
}
