/*
 * Hooks each Sybase AST node type into the shared tree walk: each nested class derives from
 * AstDelegate for one Sy node type and holds an owner SyDelegateProvider. Most of them override
 * the traversal hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) so that each
 * hook calls the owner method named after the hook and the node type. The node and the context
 * pass through as received, so all behavior lives in the provider's methods, and a subclass
 * changes a walk by overriding those methods rather than the delegates. Each constructor hands its
 * VisitorRequest straight to the AstDelegate base. SyDmlTableFactor is the one node cast before it
 * is forwarded.
 */
#pragma warning disable 1591
#pragma warning disable CA1707 // Identifiers should not contain underscores
#pragma warning disable CS0108, CS0109
namespace Miberia.Sybase.Sql.Ast
{
    #region Used namespaces
    using Zenletia.Common.Tools;
    using Miberia.Transact.Sql.Ast;
    #endregion


    /// <summary>
    /// This class is a delegate entry point for specific tree walking. 
    /// Use the specific methods to create your own delegate 
    /// hooking your code up with DelegateProvider.
    /// </summary>
    public abstract partial class SyDelegateProvider<TContext> : TSqlDelegateProvider<TContext>
    {
        #region AstDelegate types

        private partial class CreateVariableDelegate : AstDelegate<SyCreateVariable,TContext>
		{
            /// <summary>
            /// Sends the after-children hook of a SyCreateVariable node to the owner's
            /// AfterChildrenCreateVariable. This relies on the same owner reference the other
            /// delegates use, so that reference must be set before any hook fires.
            /// </summary>
            protected override void AfterChildren(SyCreateVariable node, TContext ctx) { owner.AfterChildrenCreateVariable(node, ctx); }
            /// <summary>
            /// Entering and leaving a SyCreateVariable node reach two separate owner methods, so a
            /// handler can do set-up in one and matching clean-up in the other, keeping what lies
            /// between them in the shared context.
            /// </summary>
            protected override void EnterNode(SyCreateVariable node, TContext ctx) { owner.EnterNodeCreateVariable(node, ctx); }
            protected override void ExitNode(SyCreateVariable node, TContext ctx) { owner.ExitNodeCreateVariable(node, ctx); }
        }

        /// <summary>
        /// Binds SyDropVariable nodes to the provider's five DropVariable methods. The class adds
        /// no state of its own beyond the owner reference.
        /// </summary>
        private class DropVariableDelegate : AstDelegate<SyDropVariable,TContext>
		{
			/// <summary>
			/// Readonly and assigned only in the constructor, so every hook of this instance
			/// forwards to the same provider. If null were passed in, each forwarded call would
			/// throw NullReferenceException when the hook runs, not when the delegate is built.
			/// </summary>
			private readonly SyDelegateProvider<TContext> owner;
			/// <summary>
			/// Takes exactly two inputs. The request goes unchanged to the AstDelegate base, which
			/// decides what the request means, and the owner is kept for the hook overrides.
			/// </summary>
			public DropVariableDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Each hook maps one-to-one onto an owner method. Overriding VisitDropVariable in a
			/// provider subclass therefore changes this hook only and leaves BeforeChildren,
			/// AfterChildren, EnterNode and ExitNode as they were.
			/// </summary>
			protected override void Visit(SyDropVariable node, TContext ctx) { owner.VisitDropVariable(node, ctx); }
            protected override void BeforeChildren(SyDropVariable node, TContext ctx) { owner.BeforeChildrenDropVariable(node, ctx); }
            protected override void AfterChildren(SyDropVariable node, TContext ctx) { owner.AfterChildrenDropVariable(node, ctx); }
            protected override void EnterNode(SyDropVariable node, TContext ctx) { owner.EnterNodeDropVariable(node, ctx); }
            protected override void ExitNode(SyDropVariable node, TContext ctx) { owner.ExitNodeDropVariable(node, ctx); }
        }

        /// <summary>
        /// Forwards the five hooks of SyByteOrderMark nodes. The ctx argument is handed on as
        /// received, so any state that must survive from one hook to the next has to live in
        /// TContext or in the provider itself.
        /// </summary>
        private class ByteOrderMarkDelegate : AstDelegate<SyByteOrderMark,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			/// <summary>
			/// Built like every other delegate here: the owner is stored first, and the
			/// VisitorRequest goes to the base before the constructor body runs, as C#
			/// base-constructor order requires.
			/// </summary>
			public ByteOrderMarkDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The node is passed on with its static type SyByteOrderMark, so the owner's
			/// VisitByteOrderMark receives it without any cast.
			/// </summary>
			protected override void Visit(SyByteOrderMark node, TContext ctx) { owner.VisitByteOrderMark(node, ctx); }
            protected override void BeforeChildren(SyByteOrderMark node, TContext ctx) { owner.BeforeChildrenByteOrderMark(node, ctx); }
            protected override void AfterChildren(SyByteOrderMark node, TContext ctx) { owner.AfterChildrenByteOrderMark(node, ctx); }
            protected override void EnterNode(SyByteOrderMark node, TContext ctx) { owner.EnterNodeByteOrderMark(node, ctx); }
            protected override void ExitNode(SyByteOrderMark node, TContext ctx) { owner.ExitNodeByteOrderMark(node, ctx); }
        }

        /// <summary>
        /// Forwards SyCommentsIntroducedBy nodes to the matching CommentsIntroducedBy methods of
        /// the owner. Adding a hook to the base would need a matching override here and a matching
        /// method on the provider.
        /// </summary>
        private class CommentsIntroducedByDelegate : AstDelegate<SyCommentsIntroducedBy,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public CommentsIntroducedByDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit goes to VisitCommentsIntroducedBy. The delegate returns nothing and inspects
			/// nothing, so whatever that method does to the node or to ctx is the whole effect of
			/// this hook.
			/// </summary>
			protected override void Visit(SyCommentsIntroducedBy node, TContext ctx) { owner.VisitCommentsIntroducedBy(node, ctx); }
            protected override void BeforeChildren(SyCommentsIntroducedBy node, TContext ctx) { owner.BeforeChildrenCommentsIntroducedBy(node, ctx); }
            protected override void AfterChildren(SyCommentsIntroducedBy node, TContext ctx) { owner.AfterChildrenCommentsIntroducedBy(node, ctx); }
            protected override void EnterNode(SyCommentsIntroducedBy node, TContext ctx) { owner.EnterNodeCommentsIntroducedBy(node, ctx); }
            protected override void ExitNode(SyCommentsIntroducedBy node, TContext ctx) { owner.ExitNodeCommentsIntroducedBy(node, ctx); }
        }

        /// <summary>
        /// Forwards SyDelimitedBy nodes. Each method name is built as hook name plus node type
        /// name, for example BeforeChildren plus DelimitedBy gives BeforeChildrenDelimitedBy.
        /// </summary>
        private class DelimitedByDelegate : AstDelegate<SyDelimitedBy,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public DelimitedByDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyDelimitedBy node, TContext ctx) { owner.VisitDelimitedBy(node, ctx); }
            /// <summary>
            /// BeforeChildren and AfterChildren reach different owner methods, so a handler can
            /// tell the point before child nodes are walked from the point after.
            /// </summary>
            protected override void BeforeChildren(SyDelimitedBy node, TContext ctx) { owner.BeforeChildrenDelimitedBy(node, ctx); }
            protected override void AfterChildren(SyDelimitedBy node, TContext ctx) { owner.AfterChildrenDelimitedBy(node, ctx); }
            protected override void EnterNode(SyDelimitedBy node, TContext ctx) { owner.EnterNodeDelimitedBy(node, ctx); }
            protected override void ExitNode(SyDelimitedBy node, TContext ctx) { owner.ExitNodeDelimitedBy(node, ctx); }
        }

        /// <summary>
        /// Forwards SyEncoding nodes to the Encoding family of owner methods. Renaming one of those
        /// methods on the provider breaks only the single call that names it here.
        /// </summary>
        private class EncodingDelegate : AstDelegate<SyEncoding,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public EncodingDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// With SyEncoding as the generic argument of AstDelegate, this override receives only
			/// nodes of that type, so VisitEncoding needs no type test.
			/// </summary>
			protected override void Visit(SyEncoding node, TContext ctx) { owner.VisitEncoding(node, ctx); }
            protected override void BeforeChildren(SyEncoding node, TContext ctx) { owner.BeforeChildrenEncoding(node, ctx); }
            protected override void AfterChildren(SyEncoding node, TContext ctx) { owner.AfterChildrenEncoding(node, ctx); }
            protected override void EnterNode(SyEncoding node, TContext ctx) { owner.EnterNodeEncoding(node, ctx); }
            protected override void ExitNode(SyEncoding node, TContext ctx) { owner.ExitNodeEncoding(node, ctx); }
        }

        /// <summary>
        /// Forwards SyEscapeCharacter nodes. Its methods are distinct from those of the Escapes
        /// delegate that follows, even though the two node names are alike.
        /// </summary>
        private class EscapeCharacterDelegate : AstDelegate<SyEscapeCharacter,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public EscapeCharacterDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit of a SyEscapeCharacter node reaches VisitEscapeCharacter only, not
			/// VisitEscapes.
			/// </summary>
			protected override void Visit(SyEscapeCharacter node, TContext ctx) { owner.VisitEscapeCharacter(node, ctx); }
            protected override void BeforeChildren(SyEscapeCharacter node, TContext ctx) { owner.BeforeChildrenEscapeCharacter(node, ctx); }
            protected override void AfterChildren(SyEscapeCharacter node, TContext ctx) { owner.AfterChildrenEscapeCharacter(node, ctx); }
            protected override void EnterNode(SyEscapeCharacter node, TContext ctx) { owner.EnterNodeEscapeCharacter(node, ctx); }
            protected override void ExitNode(SyEscapeCharacter node, TContext ctx) { owner.ExitNodeEscapeCharacter(node, ctx); }
        }

        /// <summary>
        /// Forwards SyEscapes nodes to the Escapes methods of the owner.
        /// </summary>
        private class EscapesDelegate : AstDelegate<SyEscapes,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public EscapesDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Each of the five overrides is a single call, so any exception thrown by an owner
			/// method passes straight out of the hook to its caller.
			/// </summary>
			protected override void Visit(SyEscapes node, TContext ctx) { owner.VisitEscapes(node, ctx); }
            protected override void BeforeChildren(SyEscapes node, TContext ctx) { owner.BeforeChildrenEscapes(node, ctx); }
            protected override void AfterChildren(SyEscapes node, TContext ctx) { owner.AfterChildrenEscapes(node, ctx); }
            protected override void EnterNode(SyEscapes node, TContext ctx) { owner.EnterNodeEscapes(node, ctx); }
            protected override void ExitNode(SyEscapes node, TContext ctx) { owner.ExitNodeEscapes(node, ctx); }
        }

        /// <summary>
        /// Forwards SyFormat nodes to the Format methods of the owner.
        /// </summary>
        private class FormatDelegate : AstDelegate<SyFormat,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public FormatDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The owner is reached through the field, not through a parameter, so this override
			/// can only forward to the provider given at construction.
			/// </summary>
			protected override void Visit(SyFormat node, TContext ctx) { owner.VisitFormat(node, ctx); }
            protected override void BeforeChildren(SyFormat node, TContext ctx) { owner.BeforeChildrenFormat(node, ctx); }
            protected override void AfterChildren(SyFormat node, TContext ctx) { owner.AfterChildrenFormat(node, ctx); }
            protected override void EnterNode(SyFormat node, TContext ctx) { owner.EnterNodeFormat(node, ctx); }
            protected override void ExitNode(SyFormat node, TContext ctx) { owner.ExitNodeFormat(node, ctx); }
        }

        /// <summary>
        /// Forwards SyHexadecimalOnOff nodes to the HexadecimalOnOff methods of the owner.
        /// </summary>
        private class HexadecimalOnOffDelegate : AstDelegate<SyHexadecimalOnOff,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public HexadecimalOnOffDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyHexadecimalOnOff node, TContext ctx) { owner.VisitHexadecimalOnOff(node, ctx); }
            protected override void BeforeChildren(SyHexadecimalOnOff node, TContext ctx) { owner.BeforeChildrenHexadecimalOnOff(node, ctx); }
            protected override void AfterChildren(SyHexadecimalOnOff node, TContext ctx) { owner.AfterChildrenHexadecimalOnOff(node, ctx); }
            /// <summary>
            /// EnterNode and ExitNode are overridden next to BeforeChildren and AfterChildren,
            /// giving a handler four distinct points around a single SyHexadecimalOnOff node
            /// besides Visit.
            /// </summary>
            protected override void EnterNode(SyHexadecimalOnOff node, TContext ctx) { owner.EnterNodeHexadecimalOnOff(node, ctx); }
            protected override void ExitNode(SyHexadecimalOnOff node, TContext ctx) { owner.ExitNodeHexadecimalOnOff(node, ctx); }
        }

        /// <summary>
        /// Forwards SyQuote nodes to the Quote methods, which are distinct from the Quotes methods
        /// used by the next delegate.
        /// </summary>
        private class QuoteDelegate : AstDelegate<SyQuote,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public QuoteDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyQuote node, TContext ctx) { owner.VisitQuote(node, ctx); }
            protected override void BeforeChildren(SyQuote node, TContext ctx) { owner.BeforeChildrenQuote(node, ctx); }
            protected override void AfterChildren(SyQuote node, TContext ctx) { owner.AfterChildrenQuote(node, ctx); }
            protected override void EnterNode(SyQuote node, TContext ctx) { owner.EnterNodeQuote(node, ctx); }
            protected override void ExitNode(SyQuote node, TContext ctx) { owner.ExitNodeQuote(node, ctx); }
        }

        /// <summary>
        /// Forwards SyQuotes nodes to VisitQuotes, BeforeChildrenQuotes, AfterChildrenQuotes,
        /// EnterNodeQuotes and ExitNodeQuotes.
        /// </summary>
        private class QuotesDelegate : AstDelegate<SyQuotes,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public QuotesDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyQuotes node, TContext ctx) { owner.VisitQuotes(node, ctx); }
            protected override void BeforeChildren(SyQuotes node, TContext ctx) { owner.BeforeChildrenQuotes(node, ctx); }
            protected override void AfterChildren(SyQuotes node, TContext ctx) { owner.AfterChildrenQuotes(node, ctx); }
            protected override void EnterNode(SyQuotes node, TContext ctx) { owner.EnterNodeQuotes(node, ctx); }
            protected override void ExitNode(SyQuotes node, TContext ctx) { owner.ExitNodeQuotes(node, ctx); }
        }

        /// <summary>
        /// Forwards SyRowDelimitedBy nodes, which have a delegate of their own apart from
        /// SyDelimitedBy, so their handlers are overridden separately.
        /// </summary>
        private class RowDelimitedByDelegate : AstDelegate<SyRowDelimitedBy,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public RowDelimitedByDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit of a SyRowDelimitedBy node reaches VisitRowDelimitedBy only, not
			/// VisitDelimitedBy.
			/// </summary>
			protected override void Visit(SyRowDelimitedBy node, TContext ctx) { owner.VisitRowDelimitedBy(node, ctx); }
            protected override void BeforeChildren(SyRowDelimitedBy node, TContext ctx) { owner.BeforeChildrenRowDelimitedBy(node, ctx); }
            protected override void AfterChildren(SyRowDelimitedBy node, TContext ctx) { owner.AfterChildrenRowDelimitedBy(node, ctx); }
            protected override void EnterNode(SyRowDelimitedBy node, TContext ctx) { owner.EnterNodeRowDelimitedBy(node, ctx); }
            protected override void ExitNode(SyRowDelimitedBy node, TContext ctx) { owner.ExitNodeRowDelimitedBy(node, ctx); }
        }

        /// <summary>
        /// Forwards SySkip nodes to the Skip methods of the owner.
        /// </summary>
        private class SkipDelegate : AstDelegate<SySkip,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public SkipDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SySkip node, TContext ctx) { owner.VisitSkip(node, ctx); }
            protected override void BeforeChildren(SySkip node, TContext ctx) { owner.BeforeChildrenSkip(node, ctx); }
            protected override void AfterChildren(SySkip node, TContext ctx) { owner.AfterChildrenSkip(node, ctx); }
            protected override void EnterNode(SySkip node, TContext ctx) { owner.EnterNodeSkip(node, ctx); }
            protected override void ExitNode(SySkip node, TContext ctx) { owner.ExitNodeSkip(node, ctx); }
        }

        /// <summary>
        /// Forwards SyStrip nodes to the Strip methods of the owner.
        /// </summary>
        private class StripDelegate : AstDelegate<SyStrip,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public StripDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyStrip node, TContext ctx) { owner.VisitStrip(node, ctx); }
            protected override void BeforeChildren(SyStrip node, TContext ctx) { owner.BeforeChildrenStrip(node, ctx); }
            protected override void AfterChildren(SyStrip node, TContext ctx) { owner.AfterChildrenStrip(node, ctx); }
            protected override void EnterNode(SyStrip node, TContext ctx) { owner.EnterNodeStrip(node, ctx); }
            protected override void ExitNode(SyStrip node, TContext ctx) { owner.ExitNodeStrip(node, ctx); }
        }

        /// <summary>
        /// Forwards SyContainsExpression nodes to the ContainsExpression methods of the owner.
        /// </summary>
        private class ContainsExpressionDelegate : AstDelegate<SyContainsExpression,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public ContainsExpressionDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyContainsExpression node, TContext ctx) { owner.VisitContainsExpression(node, ctx); }
            protected override void BeforeChildren(SyContainsExpression node, TContext ctx) { owner.BeforeChildrenContainsExpression(node, ctx); }
            protected override void AfterChildren(SyContainsExpression node, TContext ctx) { owner.AfterChildrenContainsExpression(node, ctx); }
            protected override void EnterNode(SyContainsExpression node, TContext ctx) { owner.EnterNodeContainsExpression(node, ctx); }
            protected override void ExitNode(SyContainsExpression node, TContext ctx) { owner.ExitNodeContainsExpression(node, ctx); }
        }

        /// <summary>
        /// Unlike the other delegates, this one converts its node before every forward. The owner
        /// methods called here take TSqlDmlTableFactor, so handlers written for that type also
        /// receive SyDmlTableFactor nodes.
        /// </summary>
        private class DmlTableFactorDelegate : AstDelegate<SyDmlTableFactor,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public DmlTableFactorDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The explicit cast fixes which owner overload is bound: the call goes to the
			/// VisitDmlTableFactor that takes TSqlDmlTableFactor. All five hooks here cast the same
			/// way, so they stay consistent with each other.
			/// </summary>
			protected override void Visit(SyDmlTableFactor node, TContext ctx) { owner.VisitDmlTableFactor((TSqlDmlTableFactor)node, ctx); }
            protected override void BeforeChildren(SyDmlTableFactor node, TContext ctx) { owner.BeforeChildrenDmlTableFactor((TSqlDmlTableFactor)node, ctx); }
            protected override void AfterChildren(SyDmlTableFactor node, TContext ctx) { owner.AfterChildrenDmlTableFactor((TSqlDmlTableFactor)node, ctx); }
            protected override void EnterNode(SyDmlTableFactor node, TContext ctx) { owner.EnterNodeDmlTableFactor((TSqlDmlTableFactor)node, ctx); }
            protected override void ExitNode(SyDmlTableFactor node, TContext ctx) { owner.ExitNodeDmlTableFactor((TSqlDmlTableFactor)node, ctx); }
        }

        /// <summary>
        /// Forwards SyForceIndex nodes to the ForceIndex methods of the owner.
        /// </summary>
        private class ForceIndexDelegate : AstDelegate<SyForceIndex,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public ForceIndexDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyForceIndex node, TContext ctx) { owner.VisitForceIndex(node, ctx); }
            protected override void BeforeChildren(SyForceIndex node, TContext ctx) { owner.BeforeChildrenForceIndex(node, ctx); }
            protected override void AfterChildren(SyForceIndex node, TContext ctx) { owner.AfterChildrenForceIndex(node, ctx); }
            protected override void EnterNode(SyForceIndex node, TContext ctx) { owner.EnterNodeForceIndex(node, ctx); }
            protected override void ExitNode(SyForceIndex node, TContext ctx) { owner.ExitNodeForceIndex(node, ctx); }
        }

        /// <summary>
        /// Forwards SyKeyJoin nodes to the KeyJoin methods of the owner.
        /// </summary>
        private class KeyJoinDelegate : AstDelegate<SyKeyJoin,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public KeyJoinDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyKeyJoin node, TContext ctx) { owner.VisitKeyJoin(node, ctx); }
            protected override void BeforeChildren(SyKeyJoin node, TContext ctx) { owner.BeforeChildrenKeyJoin(node, ctx); }
            protected override void AfterChildren(SyKeyJoin node, TContext ctx) { owner.AfterChildrenKeyJoin(node, ctx); }
            protected override void EnterNode(SyKeyJoin node, TContext ctx) { owner.EnterNodeKeyJoin(node, ctx); }
            protected override void ExitNode(SyKeyJoin node, TContext ctx) { owner.ExitNodeKeyJoin(node, ctx); }
        }

        /// <summary>
        /// Forwards SyNoneTableVersionName nodes. Its methods are separate from those for
        /// SyOldFinalTableVersionName, so each of the two node types can be handled on its own.
        /// </summary>
        private class NoneTableVersionNameDelegate : AstDelegate<SyNoneTableVersionName,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public NoneTableVersionNameDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyNoneTableVersionName node, TContext ctx) { owner.VisitNoneTableVersionName(node, ctx); }
            protected override void BeforeChildren(SyNoneTableVersionName node, TContext ctx) { owner.BeforeChildrenNoneTableVersionName(node, ctx); }
            protected override void AfterChildren(SyNoneTableVersionName node, TContext ctx) { owner.AfterChildrenNoneTableVersionName(node, ctx); }
            protected override void EnterNode(SyNoneTableVersionName node, TContext ctx) { owner.EnterNodeNoneTableVersionName(node, ctx); }
            protected override void ExitNode(SyNoneTableVersionName node, TContext ctx) { owner.ExitNodeNoneTableVersionName(node, ctx); }
        }

        /// <summary>
        /// Forwards SyOldFinalTableVersionName nodes to the OldFinalTableVersionName methods of the
        /// owner.
        /// </summary>
        private class OldFinalTableVersionNameDelegate : AstDelegate<SyOldFinalTableVersionName,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public OldFinalTableVersionNameDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyOldFinalTableVersionName node, TContext ctx) { owner.VisitOldFinalTableVersionName(node, ctx); }
            protected override void BeforeChildren(SyOldFinalTableVersionName node, TContext ctx) { owner.BeforeChildrenOldFinalTableVersionName(node, ctx); }
            protected override void AfterChildren(SyOldFinalTableVersionName node, TContext ctx) { owner.AfterChildrenOldFinalTableVersionName(node, ctx); }
            protected override void EnterNode(SyOldFinalTableVersionName node, TContext ctx) { owner.EnterNodeOldFinalTableVersionName(node, ctx); }
            protected override void ExitNode(SyOldFinalTableVersionName node, TContext ctx) { owner.ExitNodeOldFinalTableVersionName(node, ctx); }
        }

        /// <summary>
        /// Forwards SyOpenStringTableFactor nodes as they are, with no cast to a base table factor
        /// type, unlike the DmlTableFactor delegate.
        /// </summary>
        private class OpenStringTableFactorDelegate : AstDelegate<SyOpenStringTableFactor,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public OpenStringTableFactorDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyOpenStringTableFactor node, TContext ctx) { owner.VisitOpenStringTableFactor(node, ctx); }
            protected override void BeforeChildren(SyOpenStringTableFactor node, TContext ctx) { owner.BeforeChildrenOpenStringTableFactor(node, ctx); }
            protected override void AfterChildren(SyOpenStringTableFactor node, TContext ctx) { owner.AfterChildrenOpenStringTableFactor(node, ctx); }
            protected override void EnterNode(SyOpenStringTableFactor node, TContext ctx) { owner.EnterNodeOpenStringTableFactor(node, ctx); }
            protected override void ExitNode(SyOpenStringTableFactor node, TContext ctx) { owner.ExitNodeOpenStringTableFactor(node, ctx); }
        }

        /// <summary>
        /// Forwards SyScanningOption nodes to the ScanningOption methods of the owner.
        /// </summary>
        private class ScanningOptionDelegate : AstDelegate<SyScanningOption,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public ScanningOptionDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyScanningOption node, TContext ctx) { owner.VisitScanningOption(node, ctx); }
            protected override void BeforeChildren(SyScanningOption node, TContext ctx) { owner.BeforeChildrenScanningOption(node, ctx); }
            protected override void AfterChildren(SyScanningOption node, TContext ctx) { owner.AfterChildrenScanningOption(node, ctx); }
            protected override void EnterNode(SyScanningOption node, TContext ctx) { owner.EnterNodeScanningOption(node, ctx); }
            protected override void ExitNode(SyScanningOption node, TContext ctx) { owner.ExitNodeScanningOption(node, ctx); }
        }

        /// <summary>
        /// Forwards SyKeyword nodes to VisitKeyword and its four companion methods on the owner.
        /// </summary>
        private class KeywordDelegate : AstDelegate<SyKeyword,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public KeywordDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyKeyword node, TContext ctx) { owner.VisitKeyword(node, ctx); }
            protected override void BeforeChildren(SyKeyword node, TContext ctx) { owner.BeforeChildrenKeyword(node, ctx); }
            protected override void AfterChildren(SyKeyword node, TContext ctx) { owner.AfterChildrenKeyword(node, ctx); }
            protected override void EnterNode(SyKeyword node, TContext ctx) { owner.EnterNodeKeyword(node, ctx); }
            protected override void ExitNode(SyKeyword node, TContext ctx) { owner.ExitNodeKeyword(node, ctx); }
        }

        /// <summary>
        /// Forwards SyMessageClientDestination nodes. The message delegates that follow each target
        /// their own node type, so each kind of message node has its own set of provider methods.
        /// </summary>
        private class MessageClientDestinationDelegate : AstDelegate<SyMessageClientDestination,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public MessageClientDestinationDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyMessageClientDestination node, TContext ctx) { owner.VisitMessageClientDestination(node, ctx); }
            protected override void BeforeChildren(SyMessageClientDestination node, TContext ctx) { owner.BeforeChildrenMessageClientDestination(node, ctx); }
            protected override void AfterChildren(SyMessageClientDestination node, TContext ctx) { owner.AfterChildrenMessageClientDestination(node, ctx); }
            protected override void EnterNode(SyMessageClientDestination node, TContext ctx) { owner.EnterNodeMessageClientDestination(node, ctx); }
            protected override void ExitNode(SyMessageClientDestination node, TContext ctx) { owner.ExitNodeMessageClientDestination(node, ctx); }
        }

        /// <summary>
        /// Forwards SyMessageClientType nodes to the MessageClientType methods of the owner.
        /// </summary>
        private class MessageClientTypeDelegate : AstDelegate<SyMessageClientType,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public MessageClientTypeDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyMessageClientType node, TContext ctx) { owner.VisitMessageClientType(node, ctx); }
            protected override void BeforeChildren(SyMessageClientType node, TContext ctx) { owner.BeforeChildrenMessageClientType(node, ctx); }
            protected override void AfterChildren(SyMessageClientType node, TContext ctx) { owner.AfterChildrenMessageClientType(node, ctx); }
            protected override void EnterNode(SyMessageClientType node, TContext ctx) { owner.EnterNodeMessageClientType(node, ctx); }
            protected override void ExitNode(SyMessageClientType node, TContext ctx) { owner.ExitNodeMessageClientType(node, ctx); }
        }

        /// <summary>
        /// Forwards SyMessageConsoleDestination nodes to the MessageConsoleDestination methods of
        /// the owner.
        /// </summary>
        private class MessageConsoleDestinationDelegate : AstDelegate<SyMessageConsoleDestination,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public MessageConsoleDestinationDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyMessageConsoleDestination node, TContext ctx) { owner.VisitMessageConsoleDestination(node, ctx); }
            protected override void BeforeChildren(SyMessageConsoleDestination node, TContext ctx) { owner.BeforeChildrenMessageConsoleDestination(node, ctx); }
            protected override void AfterChildren(SyMessageConsoleDestination node, TContext ctx) { owner.AfterChildrenMessageConsoleDestination(node, ctx); }
            protected override void EnterNode(SyMessageConsoleDestination node, TContext ctx) { owner.EnterNodeMessageConsoleDestination(node, ctx); }
            protected override void ExitNode(SyMessageConsoleDestination node, TContext ctx) { owner.ExitNodeMessageConsoleDestination(node, ctx); }
        }

        /// <summary>
        /// Forwards SyMessageDebugOnly nodes to the MessageDebugOnly methods of the owner.
        /// </summary>
        private class MessageDebugOnlyDelegate : AstDelegate<SyMessageDebugOnly,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public MessageDebugOnlyDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyMessageDebugOnly node, TContext ctx) { owner.VisitMessageDebugOnly(node, ctx); }
            protected override void BeforeChildren(SyMessageDebugOnly node, TContext ctx) { owner.BeforeChildrenMessageDebugOnly(node, ctx); }
            protected override void AfterChildren(SyMessageDebugOnly node, TContext ctx) { owner.AfterChildrenMessageDebugOnly(node, ctx); }
            protected override void EnterNode(SyMessageDebugOnly node, TContext ctx) { owner.EnterNodeMessageDebugOnly(node, ctx); }
            protected override void ExitNode(SyMessageDebugOnly node, TContext ctx) { owner.ExitNodeMessageDebugOnly(node, ctx); }
        }

        /// <summary>
        /// Forwards SyMessageDestination nodes to the MessageDestination methods of the owner,
        /// which are distinct from the client-destination and console-destination methods above.
        /// </summary>
        private class MessageDestinationDelegate : AstDelegate<SyMessageDestination,TContext>
		{
			private readonly SyDelegateProvider<TContext> owner;
			public MessageDestinationDelegate(SyDelegateProvider<TContext> owner,Zenletia.Common.Visitor.VisitorRequest request):base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SyMessageDestination node, TContext ctx) { owner.VisitMessageDestination(node, ctx); }
            protected override void BeforeChildren(SyMessageDestination node, TContext ctx) { owner.BeforeChildrenMessageDestination(node, ctx); }
            protected override void AfterChildren(SyMessageDestination node, TContext ctx) { owner.AfterChildrenMessageDestination(node, ctx); }
            protected override void EnterNode(SyMessageDestination node, TContext ctx) { owner.EnterNodeMessageDestination(node, ctx); }
            protected override void ExitNode(SyMessageDestination node, TContext ctx) { owner.ExitNodeMessageDestination(node, ctx); }
        }

        private partial class MessageLogDestinationDelegate : AstDelegate<SyMessageLogDestination,TContext>
		{
			/// <summary>
			/// Readonly, so with the class declared partial it can be assigned only inside a
			/// constructor of MessageLogDestinationDelegate, in whichever part that constructor is
			/// declared.
			/// </summary>
			private readonly SyDelegateProvider<TContext> owner;
		}
        #endregion

    }
}
#pragma warning restore 1591
