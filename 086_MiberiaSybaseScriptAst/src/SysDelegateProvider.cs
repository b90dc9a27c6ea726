using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.Transact.Script.Ast;

#nullable enable


namespace Miberia.Sybase.Script.Ast
{
    /// <summary>
    /// Dispatches visitor requests for the script AST nodes to overridable methods.
    /// By default each node kind forwards to the methods of its parent kind.
    /// </summary>
    [DelegateProviderRoot(2, 10)]
    
    [ExcludeFromCodeCoverage]
    public abstract class SysDelegateProvider<TContext>: TSqlsDelegateProvider<TContext> where TContext : class
    {
	    /// <summary>
	    /// Initializes a new instance of the <see cref="SysDelegateProvider{TContext}"/> class.
        /// </summary>
        protected SysDelegateProvider(): base(SysLanguageServices.Instance) 
        {
        }
	    /// <summary>
	    /// Initializes a new instance of the <see cref="SysDelegateProvider{TContext}"/> class.
        /// </summary>
        protected SysDelegateProvider(LanguageServices language): base(language) 
        {
        }
	#region Class Delegates 

		#region Class. SysComma

		/// <summary>
		/// Routes each of the five requests for a SysComma node to the owner's Comma hooks, so
		/// subclasses only override those hooks. The other delegate classes below follow the same
		/// pattern for their own kinds.
		/// </summary>
		private class CommaDelegate : AstDelegate<SysComma, TContext>
		{
			/// <summary>
			/// The provider whose overridable hooks receive the calls. It is set once in the
			/// constructor.
			/// </summary>
			private readonly SysDelegateProvider<TContext> owner;

			/// <summary>
			/// The request is passed to the base delegate, which is assumed to pick which of the
			/// five methods below runs.
			/// </summary>
			public CommaDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Calls the owner's hook, which by default passes the call to the Punctuator hooks and
			/// from there to Atom.
			/// </summary>
			protected override void Visit(SysComma node, TContext ctx) => this.owner.VisitComma(node, ctx);
			
			protected override void BeforeChildren(SysComma node, TContext ctx) => this.owner.BeforeChildrenComma(node, ctx);

			protected override void AfterChildren(SysComma node, TContext ctx) => this.owner.AfterChildrenComma(node, ctx);

			protected override void EnterNode(SysComma node, TContext ctx) => this.owner.EnterNodeComma(node, ctx);
			
			protected override void ExitNode(SysComma node, TContext ctx) => this.owner.ExitNodeComma(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comma, VisitorRequest.Visit)]
        protected virtual void VisitComma(SysComma node, TContext ctx)
        {
            // A comma is handled as a punctuator by default. An override of VisitPunctuator
            // therefore also sees commas, unless VisitComma is overridden too.
            this.VisitPunctuator(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comma, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComma(SysComma node, TContext ctx)
        {
            // The default passes the call to the Punctuator hook, which passes it on to Atom.
            this.BeforeChildrenPunctuator(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comma, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComma(SysComma node, TContext ctx)
        {
            this.AfterChildrenPunctuator(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comma, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComma(SysComma node, TContext ctx)
        {
            this.EnterNodePunctuator(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comma, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComma(SysComma node, TContext ctx)
        {
            this.ExitNodePunctuator(node, ctx);
        }
		#endregion
		#region Class. SysIdent

		private class IdentDelegate : AstDelegate<SysIdent, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public IdentDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SysIdent node, TContext ctx) => this.owner.VisitIdent(node, ctx);
			
			protected override void BeforeChildren(SysIdent node, TContext ctx) => this.owner.BeforeChildrenIdent(node, ctx);

			protected override void AfterChildren(SysIdent node, TContext ctx) => this.owner.AfterChildrenIdent(node, ctx);

			protected override void EnterNode(SysIdent node, TContext ctx) => this.owner.EnterNodeIdent(node, ctx);
			
			protected override void ExitNode(SysIdent node, TContext ctx) => this.owner.ExitNodeIdent(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Ident, VisitorRequest.Visit)]
        protected virtual void VisitIdent(SysIdent node, TContext ctx)
        {
            // An identifier is handled as an atom by default. Atom hooks are empty, so an
            // identifier does nothing unless a hook is overridden.
            this.VisitAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Ident, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(SysIdent node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Ident, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(SysIdent node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Ident, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(SysIdent node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Ident, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(SysIdent node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
		#endregion
		#region Class. SysKeyword

		private class KeywordDelegate : AstDelegate<SysKeyword, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public KeywordDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SysKeyword node, TContext ctx) => this.owner.VisitKeyword(node, ctx);
			
			protected override void BeforeChildren(SysKeyword node, TContext ctx) => this.owner.BeforeChildrenKeyword(node, ctx);

			protected override void AfterChildren(SysKeyword node, TContext ctx) => this.owner.AfterChildrenKeyword(node, ctx);

			protected override void EnterNode(SysKeyword node, TContext ctx) => this.owner.EnterNodeKeyword(node, ctx);
			
			protected override void ExitNode(SysKeyword node, TContext ctx) => this.owner.ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Keyword, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(SysKeyword node, TContext ctx)
        {
            // A keyword is handled as an atom by default, the same as identifiers, literals and
            // operators.
            this.VisitAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Keyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(SysKeyword node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Keyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(SysKeyword node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Keyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(SysKeyword node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Keyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(SysKeyword node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
		#endregion
		#region Class. SysLiteral

		private class LiteralDelegate : AstDelegate<SysLiteral, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public LiteralDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SysLiteral node, TContext ctx) => this.owner.VisitLiteral(node, ctx);
			
			protected override void BeforeChildren(SysLiteral node, TContext ctx) => this.owner.BeforeChildrenLiteral(node, ctx);

			protected override void AfterChildren(SysLiteral node, TContext ctx) => this.owner.AfterChildrenLiteral(node, ctx);

			protected override void EnterNode(SysLiteral node, TContext ctx) => this.owner.EnterNodeLiteral(node, ctx);
			
			protected override void ExitNode(SysLiteral node, TContext ctx) => this.owner.ExitNodeLiteral(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Literal, VisitorRequest.Visit)]
        protected virtual void VisitLiteral(SysLiteral node, TContext ctx)
        {
            // A literal is handled as an atom by default.
            this.VisitAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Literal, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteral(SysLiteral node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Literal, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteral(SysLiteral node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Literal, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteral(SysLiteral node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Literal, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteral(SysLiteral node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
		#endregion
		#region Class. SysOperator

		private class OperatorDelegate : AstDelegate<SysOperator, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public OperatorDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SysOperator node, TContext ctx) => this.owner.VisitOperator(node, ctx);
			
			protected override void BeforeChildren(SysOperator node, TContext ctx) => this.owner.BeforeChildrenOperator(node, ctx);

			protected override void AfterChildren(SysOperator node, TContext ctx) => this.owner.AfterChildrenOperator(node, ctx);

			protected override void EnterNode(SysOperator node, TContext ctx) => this.owner.EnterNodeOperator(node, ctx);
			
			protected override void ExitNode(SysOperator node, TContext ctx) => this.owner.ExitNodeOperator(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Operator, VisitorRequest.Visit)]
        protected virtual void VisitOperator(SysOperator node, TContext ctx)
        {
            // An operator is handled as an atom by default.
            this.VisitAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Operator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(SysOperator node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Operator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(SysOperator node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Operator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(SysOperator node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Operator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(SysOperator node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
		#endregion
		#region Class. SysPunctuator

		private class PunctuatorDelegate : AstDelegate<SysPunctuator, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public PunctuatorDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SysPunctuator node, TContext ctx) => this.owner.VisitPunctuator(node, ctx);
			
			protected override void BeforeChildren(SysPunctuator node, TContext ctx) => this.owner.BeforeChildrenPunctuator(node, ctx);

			protected override void AfterChildren(SysPunctuator node, TContext ctx) => this.owner.AfterChildrenPunctuator(node, ctx);

			protected override void EnterNode(SysPunctuator node, TContext ctx) => this.owner.EnterNodePunctuator(node, ctx);
			
			protected override void ExitNode(SysPunctuator node, TContext ctx) => this.owner.ExitNodePunctuator(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Punctuator, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(SysPunctuator node, TContext ctx)
        {
            // A punctuator is handled as an atom. Commas also come through here.
            this.VisitAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Punctuator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(SysPunctuator node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Punctuator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(SysPunctuator node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Punctuator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(SysPunctuator node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Punctuator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(SysPunctuator node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
		#endregion
		#region Class. SysWhitespace

		private class WhitespaceDelegate : AstDelegate<SysWhitespace, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public WhitespaceDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Whitespace hooks are empty and do not pass the call to Atom. Overriding the Atom
			/// hooks therefore never sees whitespace.
			/// </summary>
			protected override void Visit(SysWhitespace node, TContext ctx) => this.owner.VisitWhitespace(node, ctx);
			
			protected override void BeforeChildren(SysWhitespace node, TContext ctx) => this.owner.BeforeChildrenWhitespace(node, ctx);

			protected override void AfterChildren(SysWhitespace node, TContext ctx) => this.owner.AfterChildrenWhitespace(node, ctx);

			protected override void EnterNode(SysWhitespace node, TContext ctx) => this.owner.EnterNodeWhitespace(node, ctx);
			
			protected override void ExitNode(SysWhitespace node, TContext ctx) => this.owner.ExitNodeWhitespace(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Whitespace, VisitorRequest.Visit)]
        protected virtual void VisitWhitespace(SysWhitespace node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Whitespace, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhitespace(SysWhitespace node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Whitespace, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhitespace(SysWhitespace node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Whitespace, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhitespace(SysWhitespace node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Whitespace, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhitespace(SysWhitespace node, TContext ctx)
        {
        }
		#endregion
		#region Class. SysUnit

		private class UnitDelegate : AstDelegate<SysUnit, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public UnitDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The cast to the base provider makes the call bind to the base class's Unit hook, not
			/// to the SysUnit overload of this class. Overriding VisitUnit(SysUnit, ...) in a
			/// subclass therefore does not change what this delegate calls.
			/// </summary>
			protected override void Visit(SysUnit node, TContext ctx) => this.owner.VisitUnit((TSqlsUnit)node, ctx);
			
			protected override void BeforeChildren(SysUnit node, TContext ctx) => this.owner.BeforeChildrenUnit((TSqlsUnit)node, ctx);

			protected override void AfterChildren(SysUnit node, TContext ctx) => this.owner.AfterChildrenUnit((TSqlsUnit)node, ctx);

			protected override void EnterNode(SysUnit node, TContext ctx) => this.owner.EnterNodeUnit((TSqlsUnit)node, ctx);
			
			protected override void ExitNode(SysUnit node, TContext ctx) => this.owner.ExitNodeUnit((TSqlsUnit)node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Unit, VisitorRequest.Visit)]
        protected virtual void VisitUnit(SysUnit node, TContext ctx)
        {
            // The cast to TSqlsUnit selects the base class overload. Without it the call would
            // bind to this same method and recurse forever.
            this.VisitUnit((TSqlsUnit)(node),ctx );
        }
		/// <summary>
		/// The cast in the body plays the same role here. It selects the base overload taking
		/// TSqlsUnit, so the call does not recurse into this method.
		/// </summary>
		[DelegateRequest(2, SysConstants._Unit, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(SysUnit node, TContext ctx)
        {
            // Without the cast this would call itself.
            this.BeforeChildrenUnit((TSqlsUnit)(node),ctx );
        }
		[DelegateRequest(2, SysConstants._Unit, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(SysUnit node, TContext ctx)
        {
            // Without the cast this would call itself.
            this.AfterChildrenUnit((TSqlsUnit)(node),ctx );
        }
		[DelegateRequest(2, SysConstants._Unit, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(SysUnit node, TContext ctx)
        {
            // Without the cast this would call itself.
            this.EnterNodeUnit((TSqlsUnit)(node),ctx );
        }
		[DelegateRequest(2, SysConstants._Unit, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(SysUnit node, TContext ctx)
        {
            // Without the cast this would call itself.
            this.ExitNodeUnit((TSqlsUnit)(node),ctx );
        }
		#endregion
		#region Class. SysAtom

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Atom, VisitorRequest.Visit)]
        protected virtual void VisitAtom(SysAtom node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Atom, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(SysAtom node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Atom, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(SysAtom node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Atom, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(SysAtom node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Atom, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(SysAtom node, TContext ctx)
        {
        }
		#endregion
		#region Class. SysComment

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comment, VisitorRequest.Visit)]
        protected virtual void VisitComment(SysComment node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comment, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComment(SysComment node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comment, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComment(SysComment node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comment, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComment(SysComment node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Comment, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComment(SysComment node, TContext ctx)
        {
        }
		#endregion
		#region Class. SysCompound

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Compound, VisitorRequest.Visit)]
        protected virtual void VisitCompound(SysCompound node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Compound, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(SysCompound node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Compound, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(SysCompound node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Compound, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(SysCompound node, TContext ctx)
        {
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Compound, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(SysCompound node, TContext ctx)
        {
        }
		#endregion
		#region Class. SysEmptyStat

		/// <summary>
		/// Empty statements pass their calls on to the Stat hooks, which pass them on to Compound.
		/// An override at either level also sees empty statements.
		/// </summary>
		private class EmptyStatDelegate : AstDelegate<SysEmptyStat, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public EmptyStatDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SysEmptyStat node, TContext ctx) => this.owner.VisitEmptyStat(node, ctx);
			
			protected override void BeforeChildren(SysEmptyStat node, TContext ctx) => this.owner.BeforeChildrenEmptyStat(node, ctx);

			protected override void AfterChildren(SysEmptyStat node, TContext ctx) => this.owner.AfterChildrenEmptyStat(node, ctx);

			protected override void EnterNode(SysEmptyStat node, TContext ctx) => this.owner.EnterNodeEmptyStat(node, ctx);
			
			protected override void ExitNode(SysEmptyStat node, TContext ctx) => this.owner.ExitNodeEmptyStat(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._EmptyStat, VisitorRequest.Visit)]
        protected virtual void VisitEmptyStat(SysEmptyStat node, TContext ctx)
        {
            // The chain goes EmptyStat, then Stat, then Compound, and the Compound hooks are
            // empty.
            this.VisitStat(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._EmptyStat, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyStat(SysEmptyStat node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._EmptyStat, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyStat(SysEmptyStat node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._EmptyStat, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyStat(SysEmptyStat node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._EmptyStat, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyStat(SysEmptyStat node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
		#endregion
		#region Class. SysStat

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Stat, VisitorRequest.Visit)]
        protected virtual void VisitStat(SysStat node, TContext ctx)
        {
            // A statement is handled as a compound node by default. Both EmptyStat and
            // StatWithTermination end up here.
            this.VisitCompound(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Stat, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(SysStat node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Stat, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(SysStat node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Stat, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(SysStat node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._Stat, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(SysStat node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
		#endregion
		#region Class. SysStatWithTermination

		/// <summary>
		/// Routes terminated statements to their own hooks. By default these hooks pass the call to
		/// the Stat hooks.
		/// </summary>
		private class StatWithTerminationDelegate : AstDelegate<SysStatWithTermination, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public StatWithTerminationDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SysStatWithTermination node, TContext ctx) => this.owner.VisitStatWithTermination(node, ctx);
			
			protected override void BeforeChildren(SysStatWithTermination node, TContext ctx) => this.owner.BeforeChildrenStatWithTermination(node, ctx);

			protected override void AfterChildren(SysStatWithTermination node, TContext ctx) => this.owner.AfterChildrenStatWithTermination(node, ctx);

			protected override void EnterNode(SysStatWithTermination node, TContext ctx) => this.owner.EnterNodeStatWithTermination(node, ctx);
			
			protected override void ExitNode(SysStatWithTermination node, TContext ctx) => this.owner.ExitNodeStatWithTermination(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._StatWithTermination, VisitorRequest.Visit)]
        protected virtual void VisitStatWithTermination(SysStatWithTermination node, TContext ctx)
        {
            // A terminated statement is handled as a plain statement by default.
            this.VisitStat(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._StatWithTermination, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatWithTermination(SysStatWithTermination node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._StatWithTermination, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatWithTermination(SysStatWithTermination node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._StatWithTermination, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatWithTermination(SysStatWithTermination node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._StatWithTermination, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatWithTermination(SysStatWithTermination node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
		#endregion
		#region Class. SysTextComment

		/// <summary>
		/// Text comments go to the Comment hooks, which are empty. No delegate for SysComment
		/// itself is created here.
		/// </summary>
		private class TextCommentDelegate : AstDelegate<SysTextComment, TContext>
		{
			private readonly SysDelegateProvider<TContext> owner;

			public TextCommentDelegate(SysDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SysTextComment node, TContext ctx) => this.owner.VisitTextComment(node, ctx);
			
			protected override void BeforeChildren(SysTextComment node, TContext ctx) => this.owner.BeforeChildrenTextComment(node, ctx);

			protected override void AfterChildren(SysTextComment node, TContext ctx) => this.owner.AfterChildrenTextComment(node, ctx);

			protected override void EnterNode(SysTextComment node, TContext ctx) => this.owner.EnterNodeTextComment(node, ctx);
			
			protected override void ExitNode(SysTextComment node, TContext ctx) => this.owner.ExitNodeTextComment(node, ctx);
		}

		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._TextComment, VisitorRequest.Visit)]
        protected virtual void VisitTextComment(SysTextComment node, TContext ctx)
        {
            // A text comment is handled as a generic comment by default.
            this.VisitComment(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._TextComment, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTextComment(SysTextComment node, TContext ctx)
        {
            this.BeforeChildrenComment(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._TextComment, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTextComment(SysTextComment node, TContext ctx)
        {
            this.AfterChildrenComment(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._TextComment, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTextComment(SysTextComment node, TContext ctx)
        {
            this.EnterNodeComment(node, ctx);
        }
		/// <summary>
		/// Override this to provide a specific implementation for delegate kinds
		/// </summary>
		[DelegateRequest(2, SysConstants._TextComment, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTextComment(SysTextComment node, TContext ctx)
        {
            this.ExitNodeComment(node, ctx);
        }
		#endregion
	#endregion

	#region ASTFactory Implementation
        /// <summary>
        /// Builds the object that routes one visitor request for one node kind to the matching
        /// hook. Only kinds listed in the switch get a delegate from this class. A kind left out
        /// never reaches its hooks here, even if a subclass overrides them.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Extent 2 is the number used in every DelegateRequest attribute of this class and in
            // the DelegateProviderRoot attribute. The switch below only applies to nodes of that
            // extent.
            if (languageExtent == 2)
            {
                switch(astType)
                {
					case SysConstants._Comma:
						return new CommaDelegate(this, request);
					case SysConstants._Ident:
						return new IdentDelegate(this, request);
					case SysConstants._Keyword:
						return new KeywordDelegate(this, request);
					case SysConstants._Literal:
						return new LiteralDelegate(this, request);
					case SysConstants._Operator:
						return new OperatorDelegate(this, request);
					case SysConstants._Punctuator:
						return new PunctuatorDelegate(this, request);
					case SysConstants._Whitespace:
						// Whitespace is given its own delegate even though its hooks are empty by
						// default. Subclasses can still override them per request.
						return new WhitespaceDelegate(this, request);
					case SysConstants._EmptyStat:
						// Stat and Compound have no case of their own here. Their hooks only run
						// when a derived kind passes a call to them.
						return new EmptyStatDelegate(this, request);
					case SysConstants._StatWithTermination:
						return new StatWithTerminationDelegate(this, request);
					// SysUnit is matched here, but its delegate calls the Transact-SQL provider's
					// Unit hooks, not the SysUnit overloads declared in this class.
					case SysConstants._Unit:
						return new UnitDelegate(this, request);
                }
            }
            // Any other language extent, or any kind of extent 2 not matched above, goes to the
            // Transact-SQL provider. That includes Atom, Comment, Compound and Stat, which have
            // hooks here but no delegate of their own.
            return base.CreateDelegate(languageExtent, astType, request);
        }
    #endregion

	}
	
}
