/*
 * Gives XML visitors overridable hooks, five per node kind, each tagged with a DelegateRequest
 * pair. CreateDelegate turns a (languageExtent, astType) pair and a request into a private
 * delegate. That delegate keeps this provider and forwards each hook call back to the matching
 * protected method. Each concrete kind's default hook passes the node on to a group: Attribute,
 * Document and Literal go to Compound; Cdata, Comment, Element and Text go through Node to
 * Compound; Ident and LiteralValue go to Atom. The Atom and Compound defaults are empty, so a
 * subclass overrides one group hook to see every kind in it, or one kind's hook to take that kind
 * off the path.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Xml.AST
{
    /// <summary>
    /// ExcludeFromCodeCoverage keeps this class out of coverage measurement. The class is abstract,
    /// so a concrete visitor subclasses it and overrides only the hooks it needs. Every default
    /// below either forwards to a wider group or is empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(0, 9)]
    public abstract class XmDelegateProvider<TContext>
        : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Binds the provider to the shared XmLanguageServices.Instance, so a subclass needs no
        /// language argument for plain XML trees.
        /// </summary>
        protected XmDelegateProvider() : base (XmLanguageServices.Instance)
        {
        }
        /// <summary>
        /// Lets a subclass pass a different LanguageServices to the base. Nothing in the hooks or
        /// CreateDelegate below reads the language, so they behave the same whichever one is given.
        /// </summary>
        protected XmDelegateProvider(Zenletia.Common.AST.LanguageServices language)
            : base(language)
        {
        }
        /// <summary>
        /// Attribute hooks: the (0, 0) pair matches case 0 / case 0 in CreateDelegate, which builds
        /// an AttributeDelegate that calls these methods. Each default goes straight to the
        /// Compound hook, so XmAttribute is accepted where XmCompound is expected and skips the
        /// Node level.
        /// </summary>
        [DelegateRequest(0, 0, VisitorRequest.Visit)]
        protected virtual void VisitAttribute(XmAttribute node, TContext ctx)
        {
            // An override that leaves out base.VisitAttribute also stops VisitCompound from
            // running for attributes, so call base to keep the group hook.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttribute(XmAttribute node, TContext ctx)
		{
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttribute(XmAttribute node, TContext ctx)
		{
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttribute(XmAttribute node, TContext ctx)
		{
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttribute(XmAttribute node, TContext ctx)
		{
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Cdata hooks use pair (0, 1), and their defaults go to the Node hooks, which forward
        /// again to Compound. Example: with only EnterNodeCompound overridden, an XmCdata runs
        /// EnterNodeCdata, then EnterNodeNode, then EnterNodeCompound.
        /// </summary>
        [DelegateRequest(0, 1, VisitorRequest.Visit)]
        protected virtual void VisitCdata(XmCdata node, TContext ctx)
        {
            VisitNode(node, ctx);
        }
        [DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCdata(XmCdata node, TContext ctx)
		{
            BeforeChildrenNode(node, ctx);
        }
        [DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCdata(XmCdata node, TContext ctx)
		{
            AfterChildrenNode(node, ctx);
        }
        [DelegateRequest(0, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCdata(XmCdata node, TContext ctx)
		{
            EnterNodeNode(node, ctx);
        }
        [DelegateRequest(0, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCdata(XmCdata node, TContext ctx)
		{
            ExitNodeNode(node, ctx);
        }
        /// <summary>
        /// Comment hooks use pair (0, 2) and take the same two-step path as Cdata through Node to
        /// Compound, so a Node-level override sees comments too.
        /// </summary>
        [DelegateRequest(0, 2, VisitorRequest.Visit)]
        protected virtual void VisitComment(XmComment node, TContext ctx)
        {
            VisitNode(node, ctx);
        }
        [DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComment(XmComment node, TContext ctx)
		{
            BeforeChildrenNode(node, ctx);
        }
        [DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComment(XmComment node, TContext ctx)
		{
            AfterChildrenNode(node, ctx);
        }
        [DelegateRequest(0, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComment(XmComment node, TContext ctx)
		{
            EnterNodeNode(node, ctx);
        }
        [DelegateRequest(0, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComment(XmComment node, TContext ctx)
		{
            ExitNodeNode(node, ctx);
        }
        /// <summary>
        /// Document hooks use pair (0, 3) and forward directly to Compound like Attribute. The
        /// document is not routed through the Node hooks.
        /// </summary>
        [DelegateRequest(0, 3, VisitorRequest.Visit)]
        protected virtual void VisitDocument(XmDocument node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDocument(XmDocument node, TContext ctx)
		{
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDocument(XmDocument node, TContext ctx)
		{
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDocument(XmDocument node, TContext ctx)
		{
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDocument(XmDocument node, TContext ctx)
		{
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Element hooks use pair (0, 4) and go through Node to Compound. Overriding VisitElement
        /// without calling base keeps elements out of VisitNode and VisitCompound, while Cdata,
        /// Comment and Text still reach them.
        /// </summary>
        [DelegateRequest(0, 4, VisitorRequest.Visit)]
        protected virtual void VisitElement(XmElement node, TContext ctx)
        {
            VisitNode(node, ctx);
        }
        [DelegateRequest(0, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElement(XmElement node, TContext ctx)
		{
            BeforeChildrenNode(node, ctx);
        }
        [DelegateRequest(0, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElement(XmElement node, TContext ctx)
		{
            AfterChildrenNode(node, ctx);
        }
        [DelegateRequest(0, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElement(XmElement node, TContext ctx)
		{
            EnterNodeNode(node, ctx);
        }
        [DelegateRequest(0, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElement(XmElement node, TContext ctx)
		{
            ExitNodeNode(node, ctx);
        }
        /// <summary>
        /// Ident hooks use pair (0, 7), not the next number after Element, and CreateDelegate lists
        /// case 7 for IdentDelegate to match. The defaults forward to the Atom hooks, which are
        /// empty, so nothing further runs for an identifier unless Ident or Atom hooks are
        /// overridden.
        /// </summary>
        [DelegateRequest(0, 7, VisitorRequest.Visit)]
        protected virtual void VisitIdent(XmIdent node, TContext ctx)
        {
            // XmIdent is accepted where XmAtom is expected, so an Atom handler receives it as the
            // wider type and can check the runtime type to tell Ident from LiteralValue.
            VisitAtom(node, ctx);
        }
        [DelegateRequest(0, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(XmIdent node, TContext ctx)
		{
            BeforeChildrenAtom(node, ctx);
        }
        [DelegateRequest(0, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(XmIdent node, TContext ctx)
		{
            AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(0, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(XmIdent node, TContext ctx)
		{
            EnterNodeAtom(node, ctx);
        }
        [DelegateRequest(0, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(XmIdent node, TContext ctx)
		{
            ExitNodeAtom(node, ctx);
        }
        /// <summary>
        /// Literal hooks use pair (0, 5) and go straight to Compound, not through Node. This
        /// matches XmTemplateReader, which lists Literal under Compound but not under Node.
        /// </summary>
        [DelegateRequest(0, 5, VisitorRequest.Visit)]
        protected virtual void VisitLiteral(XmLiteral node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteral(XmLiteral node, TContext ctx)
		{
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteral(XmLiteral node, TContext ctx)
		{
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteral(XmLiteral node, TContext ctx)
		{
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteral(XmLiteral node, TContext ctx)
		{
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// LiteralValue hooks use pair (0, 8) and share the Atom group with Ident, so an override
        /// of an Atom hook sees both kinds.
        /// </summary>
        [DelegateRequest(0, 8, VisitorRequest.Visit)]
        protected virtual void VisitLiteralValue(XmLiteralValue node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }
        [DelegateRequest(0, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralValue(XmLiteralValue node, TContext ctx)
		{
            BeforeChildrenAtom(node, ctx);
        }
        [DelegateRequest(0, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralValue(XmLiteralValue node, TContext ctx)
		{
            AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(0, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralValue(XmLiteralValue node, TContext ctx)
		{
            EnterNodeAtom(node, ctx);
        }
        [DelegateRequest(0, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralValue(XmLiteralValue node, TContext ctx)
		{
            ExitNodeAtom(node, ctx);
        }
        /// <summary>
        /// Text hooks use pair (0, 6) and follow the Node, then Compound path like Cdata, Comment
        /// and Element.
        /// </summary>
        [DelegateRequest(0, 6, VisitorRequest.Visit)]
        protected virtual void VisitText(XmText node, TContext ctx)
        {
            VisitNode(node, ctx);
        }
        [DelegateRequest(0, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenText(XmText node, TContext ctx)
		{
            BeforeChildrenNode(node, ctx);
        }
        [DelegateRequest(0, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenText(XmText node, TContext ctx)
		{
            AfterChildrenNode(node, ctx);
        }
        [DelegateRequest(0, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeText(XmText node, TContext ctx)
		{
            EnterNodeNode(node, ctx);
        }
        [DelegateRequest(0, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeText(XmText node, TContext ctx)
		{
            ExitNodeNode(node, ctx);
        }
        /// <summary>
        /// Atom hooks end the forwarding for Ident and LiteralValue, and each default body is
        /// empty, so this is the place to handle both kinds together. Nothing in this class
        /// forwards from Atom to Compound.
        /// </summary>
        [DelegateRequest(0, 9, VisitorRequest.Visit)]
        protected virtual void VisitAtom(XmAtom node, TContext ctx)
        {
        }
        [DelegateRequest(0, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(XmAtom node, TContext ctx)
		{
        }
        [DelegateRequest(0, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(XmAtom node, TContext ctx)
		{
        }
        [DelegateRequest(0, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(XmAtom node, TContext ctx)
		{
        }
        [DelegateRequest(0, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(XmAtom node, TContext ctx)
		{
        }
        /// <summary>
        /// Compound hooks are the last stop for seven kinds: Attribute, Document and Literal arrive
        /// directly, and Cdata, Comment, Element and Text arrive through Node. The defaults do
        /// nothing.
        /// </summary>
        [DelegateRequest(0, 10, VisitorRequest.Visit)]
        protected virtual void VisitCompound(XmCompound node, TContext ctx)
        {
        }
        [DelegateRequest(0, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(XmCompound node, TContext ctx)
		{
        }
        [DelegateRequest(0, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(XmCompound node, TContext ctx)
		{
        }
        [DelegateRequest(0, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(XmCompound node, TContext ctx)
		{
        }
        [DelegateRequest(0, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(XmCompound node, TContext ctx)
		{
        }
        /// <summary>
        /// Node hooks sit between the four Node kinds and Compound. A subclass overriding one of
        /// them should call base to keep the Compound hook running for those kinds.
        /// </summary>
        [DelegateRequest(0, 11, VisitorRequest.Visit)]
        protected virtual void VisitNode(XmNode node, TContext ctx)
        {
            // This forward is what lets Cdata, Comment, Element and Text reach VisitCompound;
            // without it they would stop at the Node level.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNode(XmNode node, TContext ctx)
		{
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNode(XmNode node, TContext ctx)
		{
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNode(XmNode node, TContext ctx)
		{
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNode(XmNode node, TContext ctx)
		{
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Builds the delegate for one (languageExtent, astType, request) triple, using the same
        /// pairs as the DelegateRequest tags on the hooks above. Example: (0, 4, EnterNode) returns
        /// an ElementDelegate holding this provider and EnterNode, and its EnterNode override calls
        /// EnterNodeElement.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(
            int languageExtent,
            int astType,
            Zenletia.Common.Visitor.VisitorRequest request)
        {
            // Only languageExtent 0 is handled, and every hook above is tagged with 0 as its first
            // value.
            switch (languageExtent)
			{
                case 0:
					// The cases follow the order of the hooks rather than numeric order (7 comes
					// before 5), which a switch allows. Each listed value maps to exactly one
					// delegate class.
					switch (astType)
					{
                        case 0:
                            return new AttributeDelegate(this, request);
                        case 1:
                            return new CdataDelegate(this, request);
                        case 2:
                            return new CommentDelegate(this, request);
                        case 3:
                            return new DocumentDelegate(this, request);
                        case 4:
                            return new ElementDelegate(this, request);
                        case 7:
                            return new IdentDelegate(this, request);
                        case 5:
                            return new LiteralDelegate(this, request);
                        case 8:
                            return new LiteralValueDelegate(this, request);
                        case 6:
                            return new TextDelegate(this, request);
                        // An astType outside the listed values throws InvalidOperationException
                        // with no message, so the caller learns only that the pair is unknown.
                        default:
                            throw new System.InvalidOperationException();
                    }
				// Any languageExtent other than 0 also throws, before astType is looked at.
				default:
                    throw new System.InvalidOperationException();
			}
        }
		/// <summary>
		/// Adapts the base AstDelegate shape to this provider's Attribute hooks. The request goes
		/// to the AstDelegate base constructor, and each of the five overrides forwards the
		/// already-typed XmAttribute and context to the owner's matching protected method.
		/// </summary>
		private class AttributeDelegate : AstDelegate<XmAttribute, TContext>
        {
            /// <summary>
            /// The provider that created this delegate. A nested class can call its protected
            /// virtual hooks, so the subclass overrides are the ones reached.
            /// </summary>
            private readonly XmDelegateProvider<TContext> owner;
            public AttributeDelegate(XmDelegateProvider<TContext> owner,
                Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                // This field is the only state the delegate class itself adds.
                this.owner = owner;
            }
            protected override void Visit(XmAttribute node, TContext ctx)
            {
                // Virtual dispatch on owner means a subclass override of VisitAttribute runs here
                // instead of the default forward to VisitCompound.
                owner.VisitAttribute(node, ctx);
            }
            protected override void BeforeChildren(XmAttribute node, TContext ctx)
            {
                owner.BeforeChildrenAttribute(node, ctx);
            }
            protected override void AfterChildren(XmAttribute node, TContext ctx)
            {
                owner.AfterChildrenAttribute(node, ctx);
            }
            protected override void EnterNode(XmAttribute node, TContext ctx)
            {
                owner.EnterNodeAttribute(node, ctx);
            }
            protected override void ExitNode(XmAttribute node, TContext ctx)
            {
                owner.ExitNodeAttribute(node, ctx);
            }
        }
		/// <summary>
		/// Same forwarding shape as AttributeDelegate, bound to XmCdata and the Cdata hooks, and
		/// built by CreateDelegate for astType 1.
		/// </summary>
		private class CdataDelegate : AstDelegate<XmCdata, TContext>
        {
            private readonly XmDelegateProvider<TContext> owner;
            public CdataDelegate(XmDelegateProvider<TContext> owner,
                Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(XmCdata node, TContext ctx)
            {
                owner.VisitCdata(node, ctx);
            }
            protected override void BeforeChildren(XmCdata node, TContext ctx)
            {
                owner.BeforeChildrenCdata(node, ctx);
            }
            protected override void AfterChildren(XmCdata node, TContext ctx)
            {
                owner.AfterChildrenCdata(node, ctx);
            }
            protected override void EnterNode(XmCdata node, TContext ctx)
            {
                owner.EnterNodeCdata(node, ctx);
            }
            protected override void ExitNode(XmCdata node, TContext ctx)
            {
                owner.ExitNodeCdata(node, ctx);
            }
        }
		/// <summary>
		/// Forwards XmComment nodes to the Comment hooks and is built by CreateDelegate for astType
		/// 2.
		/// </summary>
		private class CommentDelegate : AstDelegate<XmComment, TContext>
        {
            private readonly XmDelegateProvider<TContext> owner;
            public CommentDelegate(XmDelegateProvider<TContext> owner,
                Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(XmComment node, TContext ctx)
            {
                owner.VisitComment(node, ctx);
            }
            protected override void BeforeChildren(XmComment node, TContext ctx)
            {
                owner.BeforeChildrenComment(node, ctx);
            }
            protected override void AfterChildren(XmComment node, TContext ctx)
            {
                owner.AfterChildrenComment(node, ctx);
            }
            protected override void EnterNode(XmComment node, TContext ctx)
            {
                owner.EnterNodeComment(node, ctx);
            }
            protected override void ExitNode(XmComment node, TContext ctx)
            {
                owner.ExitNodeComment(node, ctx);
            }
        }
		/// <summary>
		/// Forwards XmDocument nodes to the Document hooks and is built for astType 3.
		/// </summary>
		private class DocumentDelegate : AstDelegate<XmDocument, TContext>
        {
            private readonly XmDelegateProvider<TContext> owner;
            public DocumentDelegate(XmDelegateProvider<TContext> owner,
                Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(XmDocument node, TContext ctx)
            {
                owner.VisitDocument(node, ctx);
            }
            protected override void BeforeChildren(XmDocument node, TContext ctx)
            {
                owner.BeforeChildrenDocument(node, ctx);
            }
            protected override void AfterChildren(XmDocument node, TContext ctx)
            {
                owner.AfterChildrenDocument(node, ctx);
            }
            protected override void EnterNode(XmDocument node, TContext ctx)
            {
                owner.EnterNodeDocument(node, ctx);
            }
            protected override void ExitNode(XmDocument node, TContext ctx)
            {
                owner.ExitNodeDocument(node, ctx);
            }
        }
		/// <summary>
		/// Forwards XmElement nodes to the Element hooks and is built for astType 4.
		/// </summary>
		private class ElementDelegate : AstDelegate<XmElement, TContext>
        {
            private readonly XmDelegateProvider<TContext> owner;
            public ElementDelegate(XmDelegateProvider<TContext> owner,
                Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(XmElement node, TContext ctx)
            {
                owner.VisitElement(node, ctx);
            }
            protected override void BeforeChildren(XmElement node, TContext ctx)
            {
                owner.BeforeChildrenElement(node, ctx);
            }
            protected override void AfterChildren(XmElement node, TContext ctx)
            {
                owner.AfterChildrenElement(node, ctx);
            }
            protected override void EnterNode(XmElement node, TContext ctx)
            {
                owner.EnterNodeElement(node, ctx);
            }
            protected override void ExitNode(XmElement node, TContext ctx)
            {
                owner.ExitNodeElement(node, ctx);
            }
        }
		/// <summary>
		/// Forwards XmIdent nodes to the Ident hooks and is built for astType 7.
		/// </summary>
		private class IdentDelegate : AstDelegate<XmIdent, TContext>
        {
            private readonly XmDelegateProvider<TContext> owner;
            public IdentDelegate(XmDelegateProvider<TContext> owner,
                Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(XmIdent node, TContext ctx)
            {
                owner.VisitIdent(node, ctx);
            }
            protected override void BeforeChildren(XmIdent node, TContext ctx)
            {
                owner.BeforeChildrenIdent(node, ctx);
            }
            protected override void AfterChildren(XmIdent node, TContext ctx)
            {
                owner.AfterChildrenIdent(node, ctx);
            }
            protected override void EnterNode(XmIdent node, TContext ctx)
            {
                owner.EnterNodeIdent(node, ctx);
            }
            protected override void ExitNode(XmIdent node, TContext ctx)
            {
                owner.ExitNodeIdent(node, ctx);
            }
        }
		/// <summary>
		/// Forwards XmLiteral nodes to the Literal hooks and is built for astType 5.
		/// </summary>
		private class LiteralDelegate : AstDelegate<XmLiteral, TContext>
        {
            private readonly XmDelegateProvider<TContext> owner;
            public LiteralDelegate(XmDelegateProvider<TContext> owner,
                Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(XmLiteral node, TContext ctx)
            {
                owner.VisitLiteral(node, ctx);
            }
            protected override void BeforeChildren(XmLiteral node, TContext ctx)
            {
                owner.BeforeChildrenLiteral(node, ctx);
            }
            protected override void AfterChildren(XmLiteral node, TContext ctx)
            {
                owner.AfterChildrenLiteral(node, ctx);
            }
            protected override void EnterNode(XmLiteral node, TContext ctx)
            {
                owner.EnterNodeLiteral(node, ctx);
            }
            protected override void ExitNode(XmLiteral node, TContext ctx)
            {
                owner.ExitNodeLiteral(node, ctx);
            }
        }
		/// <summary>
		/// Forwards XmLiteralValue nodes to the LiteralValue hooks and is built for astType 8.
		/// </summary>
		private class LiteralValueDelegate : AstDelegate<XmLiteralValue, TContext>
        {
            private readonly XmDelegateProvider<TContext> owner;
            public LiteralValueDelegate(XmDelegateProvider<TContext> owner,
                Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(XmLiteralValue node, TContext ctx)
            {
                owner.VisitLiteralValue(node, ctx);
            }
            protected override void BeforeChildren(XmLiteralValue node, TContext ctx)
            {
                owner.BeforeChildrenLiteralValue(node, ctx);
            }
            protected override void AfterChildren(XmLiteralValue node, TContext ctx)
            {
                owner.AfterChildrenLiteralValue(node, ctx);
            }
            protected override void EnterNode(XmLiteralValue node, TContext ctx)
            {
                owner.EnterNodeLiteralValue(node, ctx);
            }
            protected override void ExitNode(XmLiteralValue node, TContext ctx)
            {
                owner.ExitNodeLiteralValue(node, ctx);
            }
        }
		/// <summary>
		/// Forwards XmText nodes to the Text hooks and is built for astType 6; it is the last of
		/// the nine delegate classes.
		/// </summary>
		private class TextDelegate : AstDelegate<XmText, TContext>
        {
            private readonly XmDelegateProvider<TContext> owner;
            public TextDelegate(XmDelegateProvider<TContext> owner,
                Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(XmText node, TContext ctx)
            {
                owner.VisitText(node, ctx);
            }
            protected override void BeforeChildren(XmText node, TContext ctx)
            {
                owner.BeforeChildrenText(node, ctx);
            }
            protected override void AfterChildren(XmText node, TContext ctx)
            {
                owner.AfterChildrenText(node, ctx);
            }
            protected override void EnterNode(XmText node, TContext ctx)
            {
                owner.EnterNodeText(node, ctx);
            }
            protected override void ExitNode(XmText node, TContext ctx)
            {
                owner.ExitNodeText(node, ctx);
            }
        }
    }
}
