/*
 * Supplies overridable hooks, one set per SMap syntax-tree node kind, for visitor-based walks, and
 * builds the small delegate objects that route a walker's callbacks into those hooks. Each node
 * kind gets five hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), each tagged
 * with an attribute naming the language, the node kind and the request it answers. By default a
 * specific hook forwards to the same hook of a more general kind, ending at the Atom or Compound
 * hooks, which do nothing. A subclass can therefore override at whatever level of generality it
 * needs and still let the other kinds fall through. CreateDelegate maps a language and node-kind
 * pair to a private wrapper class that keeps a reference to this provider and calls back into its
 * matching hooks; pairs with no case throw.
 */
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    /// <summary>
    /// This class provides implementations of your AST delegates, used in AST visitor based algorithms.
    /// They are generated as an easy option to get started with AST/visitor related features
    /// </summary>
    /// <typeparam name="TContext">The context type passed to the AST visitor</typeparam>
    [ExcludeFromCodeCoverage]
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute((byte)SMapAstTypes.SMapAstType, 15)]
    public abstract class SMapDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The parameterless constructor hands the base the SMapLanguageServices.Instance object,
        /// so a subclass that needs no other language services can be built without arguments.
        /// </summary>
        protected SMapDelegateProvider() : base(SMapLanguageServices.Instance) { }
        /// <summary>
        /// Lets a subclass give the base a different LanguageServices object; none of the hooks or
        /// CreateDelegate in this class read it directly, they only use node types and the
        /// language-extent value.
        /// </summary>
        protected SMapDelegateProvider(Zenletia.Common.AST.LanguageServices language) : base(language) { }
        /// <summary>
        /// Keyword hooks forward to the matching Atom hook, so an override of VisitAtom also sees
        /// keyword nodes unless VisitKeyword is overridden without calling base. RuleKind hooks
        /// forward here too, so a rule-kind node passes through this method on its way to
        /// VisitAtom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.KeywordAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKeyword(SMapKeyword node, TContext ctx) { VisitAtom(node, ctx); }
        /// <summary>
        /// BeforeChildrenKeyword is the middle link for rule kinds: BeforeChildrenRuleKind calls
        /// it, and it calls BeforeChildrenAtom, which is empty, so with no overrides the whole
        /// chain does nothing.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.KeywordAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(SMapKeyword node, TContext ctx) { BeforeChildrenAtom(node, ctx); }
        /// <summary>
        /// Overriding AfterChildrenKeyword handles plain keywords and rule kinds in one place;
        /// keeping the base call lets any AfterChildrenAtom override still run for them.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.KeywordAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(SMapKeyword node, TContext ctx) { AfterChildrenAtom(node, ctx); }
        /// <summary>
        /// Same forwarding for EnterNode: a keyword node reaches EnterNodeAtom unless this method,
        /// or a narrower override such as EnterNodeRuleKind, stops the chain by not calling base.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.KeywordAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(SMapKeyword node, TContext ctx) { EnterNodeAtom(node, ctx); }
        /// <summary>
        /// ExitNodeKeyword ends at ExitNodeAtom; the node is passed on unchanged, only its static
        /// type widens from SMapKeyword to SMapAtom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.KeywordAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(SMapKeyword node, TContext ctx) { ExitNodeAtom(node, ctx); }
        /// <summary>
        /// Punctuator hooks sit between the separator kinds and Atom: VisitComma and VisitDot both
        /// call VisitPunctuator, which calls VisitAtom. Overriding here handles commas, dots and
        /// plain punctuators together.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.PunctuatorAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(SMapPunctuator node, TContext ctx) { VisitAtom(node, ctx); }
        /// <summary>
        /// Example chain for a comma: BeforeChildrenComma calls BeforeChildrenPunctuator, which
        /// calls BeforeChildrenAtom, three calls deep, and an override at any of the three levels
        /// sees the same node object.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.PunctuatorAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(SMapPunctuator node, TContext ctx) { BeforeChildrenAtom(node, ctx); }
        /// <summary>
        /// If a subclass overrides AfterChildrenPunctuator and leaves out the base call,
        /// AfterChildrenAtom no longer runs for punctuators, commas or dots, while keywords and
        /// names still reach it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.PunctuatorAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(SMapPunctuator node, TContext ctx) { AfterChildrenAtom(node, ctx); }
        /// <summary>
        /// EnterNodePunctuator forwards to EnterNodeAtom, giving the comma and dot EnterNode chains
        /// a shared intermediate step.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.PunctuatorAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(SMapPunctuator node, TContext ctx) { EnterNodeAtom(node, ctx); }
        /// <summary>
        /// ExitNodePunctuator is the shared second step of the comma and dot ExitNode chains before
        /// they end at the empty ExitNodeAtom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.PunctuatorAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(SMapPunctuator node, TContext ctx) { ExitNodeAtom(node, ctx); }
        /// <summary>
        /// Comma hooks forward one level up to the Punctuator hooks rather than straight to Atom;
        /// the call compiles only because an SMapComma can be passed where an SMapPunctuator is
        /// expected.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CommaAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitComma(SMapComma node, TContext ctx) { VisitPunctuator(node, ctx); }
        /// <summary>
        /// BeforeChildrenComma is the narrowest BeforeChildren hook for commas; overriding it alone
        /// leaves dots and other punctuators on the default path.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CommaAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComma(SMapComma node, TContext ctx) { BeforeChildrenPunctuator(node, ctx); }
        /// <summary>
        /// AfterChildrenComma hands the comma to AfterChildrenPunctuator, so overrides at the
        /// punctuator or atom level keep working unless this method is overridden without a base
        /// call.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CommaAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComma(SMapComma node, TContext ctx) { AfterChildrenPunctuator(node, ctx); }
        /// <summary>
        /// EnterNodeComma forwards to EnterNodePunctuator and, through it, to EnterNodeAtom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CommaAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComma(SMapComma node, TContext ctx) { EnterNodePunctuator(node, ctx); }
        /// <summary>
        /// ExitNodeComma forwards to ExitNodePunctuator; the chain for a comma is Comma, then
        /// Punctuator, then Atom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CommaAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComma(SMapComma node, TContext ctx) { ExitNodePunctuator(node, ctx); }
        /// <summary>
        /// Dot hooks mirror the comma hooks: each forwards to the Punctuator hook of the same
        /// request, so commas and dots share every level above their own.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDot(SMapDot node, TContext ctx) { VisitPunctuator(node, ctx); }
        /// <summary>
        /// BeforeChildrenDot forwards to BeforeChildrenPunctuator; an override here affects only
        /// dot nodes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDot(SMapDot node, TContext ctx) { BeforeChildrenPunctuator(node, ctx); }
        /// <summary>
        /// AfterChildrenDot forwards to AfterChildrenPunctuator, then on to the empty
        /// AfterChildrenAtom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDot(SMapDot node, TContext ctx) { AfterChildrenPunctuator(node, ctx); }
        /// <summary>
        /// EnterNodeDot forwards to EnterNodePunctuator, passing the same node widened to
        /// SMapPunctuator.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDot(SMapDot node, TContext ctx) { EnterNodePunctuator(node, ctx); }
        /// <summary>
        /// ExitNodeDot forwards to ExitNodePunctuator; skipping the base call in an override stops
        /// both the punctuator and atom levels for dots.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDot(SMapDot node, TContext ctx) { ExitNodePunctuator(node, ctx); }
        /// <summary>
        /// Name hooks have no intermediate level and forward straight to the Atom hooks, so a name
        /// node's chain is two calls long: Name, then Atom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitName(SMapName node, TContext ctx) { VisitAtom(node, ctx); }
        /// <summary>
        /// BeforeChildrenName calls BeforeChildrenAtom directly; an Atom-level override sees names
        /// without going through any punctuator or keyword hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenName(SMapName node, TContext ctx) { BeforeChildrenAtom(node, ctx); }
        /// <summary>
        /// AfterChildrenName forwards to AfterChildrenAtom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenName(SMapName node, TContext ctx) { AfterChildrenAtom(node, ctx); }
        /// <summary>
        /// EnterNodeName forwards to EnterNodeAtom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeName(SMapName node, TContext ctx) { EnterNodeAtom(node, ctx); }
        /// <summary>
        /// ExitNodeName forwards to ExitNodeAtom; like every Atom-bound chain, it does nothing
        /// unless some level is overridden.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeName(SMapName node, TContext ctx) { ExitNodeAtom(node, ctx); }
        /// <summary>
        /// FullName hooks forward directly to the Compound hooks, the second root of the forwarding
        /// tree beside Atom, so a VisitCompound override also sees full names.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFullName(SMapFullName node, TContext ctx) { VisitCompound(node, ctx); }
        /// <summary>
        /// BeforeChildrenFullName forwards to BeforeChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFullName(SMapFullName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// AfterChildrenFullName forwards to AfterChildrenCompound, passing the same node widened
        /// to SMapCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFullName(SMapFullName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// EnterNodeFullName forwards to EnterNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFullName(SMapFullName node, TContext ctx) { EnterNodeCompound(node, ctx); }
        /// <summary>
        /// ExitNodeFullName forwards to ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFullName(SMapFullName node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// FullNameSeq hooks forward straight to Compound, not through the FullName hooks, so an
        /// override of VisitFullName does not fire for FullNameSeq nodes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameSeqAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFullNameSeq(SMapFullNameSeq node, TContext ctx) { VisitCompound(node, ctx); }
        /// <summary>
        /// BeforeChildrenFullNameSeq forwards to BeforeChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameSeqAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFullNameSeq(SMapFullNameSeq node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// AfterChildrenFullNameSeq forwards to AfterChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameSeqAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFullNameSeq(SMapFullNameSeq node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// EnterNodeFullNameSeq forwards to EnterNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameSeqAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFullNameSeq(SMapFullNameSeq node, TContext ctx) { EnterNodeCompound(node, ctx); }
        /// <summary>
        /// ExitNodeFullNameSeq forwards to ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.FullNameSeqAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFullNameSeq(SMapFullNameSeq node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// OriginName hooks forward directly to the Compound hooks; no FullName or Name hook is on
        /// their path.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.OriginNameAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOriginName(SMapOriginName node, TContext ctx) { VisitCompound(node, ctx); }
        /// <summary>
        /// BeforeChildrenOriginName forwards to BeforeChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.OriginNameAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOriginName(SMapOriginName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// AfterChildrenOriginName forwards to AfterChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.OriginNameAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOriginName(SMapOriginName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// EnterNodeOriginName forwards to EnterNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.OriginNameAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOriginName(SMapOriginName node, TContext ctx) { EnterNodeCompound(node, ctx); }
        /// <summary>
        /// ExitNodeOriginName forwards to ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.OriginNameAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOriginName(SMapOriginName node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Rule hooks forward directly to Compound. RuleKind, despite the similar name, sits on the
        /// keyword chain, so a VisitRule override does not see rule-kind nodes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRule(SMapRule node, TContext ctx) { VisitCompound(node, ctx); }
        /// <summary>
        /// BeforeChildrenRule forwards to BeforeChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRule(SMapRule node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// AfterChildrenRule forwards to AfterChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRule(SMapRule node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// EnterNodeRule forwards to EnterNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRule(SMapRule node, TContext ctx) { EnterNodeCompound(node, ctx); }
        /// <summary>
        /// ExitNodeRule forwards to ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRule(SMapRule node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// RuleKind hooks forward to the Keyword hooks, giving the longest atom-side chain:
        /// VisitRuleKind calls VisitKeyword, which calls VisitAtom, so overrides at three levels
        /// can see one rule-kind node.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleKindAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRuleKind(SMapRuleKind node, TContext ctx) { VisitKeyword(node, ctx); }
        /// <summary>
        /// BeforeChildrenRuleKind forwards to BeforeChildrenKeyword, then on to BeforeChildrenAtom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleKindAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRuleKind(SMapRuleKind node, TContext ctx) { BeforeChildrenKeyword(node, ctx); }
        /// <summary>
        /// AfterChildrenRuleKind forwards to AfterChildrenKeyword; overriding it without a base
        /// call hides rule kinds from keyword-level and atom-level overrides.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleKindAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRuleKind(SMapRuleKind node, TContext ctx) { AfterChildrenKeyword(node, ctx); }
        /// <summary>
        /// EnterNodeRuleKind forwards to EnterNodeKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleKindAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRuleKind(SMapRuleKind node, TContext ctx) { EnterNodeKeyword(node, ctx); }
        /// <summary>
        /// ExitNodeRuleKind forwards to ExitNodeKeyword, the node widening from SMapRuleKind to
        /// SMapKeyword and then to SMapAtom.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.RuleKindAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRuleKind(SMapRuleKind node, TContext ctx) { ExitNodeKeyword(node, ctx); }
        /// <summary>
        /// TargetName hooks forward directly to the Compound hooks, in parallel with OriginName;
        /// the two share no intermediate level.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.TargetNameAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTargetName(SMapTargetName node, TContext ctx) { VisitCompound(node, ctx); }
        /// <summary>
        /// BeforeChildrenTargetName forwards to BeforeChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.TargetNameAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTargetName(SMapTargetName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// AfterChildrenTargetName forwards to AfterChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.TargetNameAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTargetName(SMapTargetName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// EnterNodeTargetName forwards to EnterNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.TargetNameAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTargetName(SMapTargetName node, TContext ctx) { EnterNodeCompound(node, ctx); }
        /// <summary>
        /// ExitNodeTargetName forwards to ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.TargetNameAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTargetName(SMapTargetName node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Unit hooks forward directly to the Compound hooks, the same as the other non-suffix
        /// compound kinds.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.UnitAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitUnit(SMapUnit node, TContext ctx) { VisitCompound(node, ctx); }
        /// <summary>
        /// BeforeChildrenUnit forwards to BeforeChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.UnitAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(SMapUnit node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// AfterChildrenUnit forwards to AfterChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.UnitAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(SMapUnit node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// EnterNodeUnit forwards to EnterNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.UnitAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(SMapUnit node, TContext ctx) { EnterNodeCompound(node, ctx); }
        /// <summary>
        /// ExitNodeUnit forwards to ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.UnitAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(SMapUnit node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// DotNameSuffix hooks forward to the NameSuffix hooks, which forward to Compound, so this
        /// node kind has a three-step chain: DotNameSuffix, NameSuffix, Compound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotNameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDotNameSuffix(SMapDotNameSuffix node, TContext ctx) { VisitNameSuffix(node, ctx); }
        /// <summary>
        /// BeforeChildrenDotNameSuffix forwards to BeforeChildrenNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotNameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDotNameSuffix(SMapDotNameSuffix node, TContext ctx) { BeforeChildrenNameSuffix(node, ctx); }
        /// <summary>
        /// AfterChildrenDotNameSuffix forwards to AfterChildrenNameSuffix; an override here without
        /// a base call keeps this kind away from NameSuffix and Compound overrides.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotNameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDotNameSuffix(SMapDotNameSuffix node, TContext ctx) { AfterChildrenNameSuffix(node, ctx); }
        /// <summary>
        /// EnterNodeDotNameSuffix forwards to EnterNodeNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotNameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDotNameSuffix(SMapDotNameSuffix node, TContext ctx) { EnterNodeNameSuffix(node, ctx); }
        /// <summary>
        /// ExitNodeDotNameSuffix forwards to ExitNodeNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.DotNameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDotNameSuffix(SMapDotNameSuffix node, TContext ctx) { ExitNodeNameSuffix(node, ctx); }
        /// <summary>
        /// GenericSuffix hooks also forward to the NameSuffix hooks, so one NameSuffix override
        /// covers generic, dot-name and param suffixes alike.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.GenericSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitGenericSuffix(SMapGenericSuffix node, TContext ctx) { VisitNameSuffix(node, ctx); }
        /// <summary>
        /// BeforeChildrenGenericSuffix forwards to BeforeChildrenNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.GenericSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGenericSuffix(SMapGenericSuffix node, TContext ctx) { BeforeChildrenNameSuffix(node, ctx); }
        /// <summary>
        /// AfterChildrenGenericSuffix forwards to AfterChildrenNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.GenericSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGenericSuffix(SMapGenericSuffix node, TContext ctx) { AfterChildrenNameSuffix(node, ctx); }
        /// <summary>
        /// EnterNodeGenericSuffix forwards to EnterNodeNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.GenericSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGenericSuffix(SMapGenericSuffix node, TContext ctx) { EnterNodeNameSuffix(node, ctx); }
        /// <summary>
        /// ExitNodeGenericSuffix forwards to ExitNodeNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.GenericSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGenericSuffix(SMapGenericSuffix node, TContext ctx) { ExitNodeNameSuffix(node, ctx); }
        /// <summary>
        /// ParamSuffix hooks forward to the NameSuffix hooks, the third of the three kinds that
        /// share that intermediate level.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.ParamSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitParamSuffix(SMapParamSuffix node, TContext ctx) { VisitNameSuffix(node, ctx); }
        /// <summary>
        /// BeforeChildrenParamSuffix forwards to BeforeChildrenNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.ParamSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamSuffix(SMapParamSuffix node, TContext ctx) { BeforeChildrenNameSuffix(node, ctx); }
        /// <summary>
        /// AfterChildrenParamSuffix forwards to AfterChildrenNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.ParamSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamSuffix(SMapParamSuffix node, TContext ctx) { AfterChildrenNameSuffix(node, ctx); }
        /// <summary>
        /// EnterNodeParamSuffix forwards to EnterNodeNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.ParamSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamSuffix(SMapParamSuffix node, TContext ctx) { EnterNodeNameSuffix(node, ctx); }
        /// <summary>
        /// ExitNodeParamSuffix forwards to ExitNodeNameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.ParamSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamSuffix(SMapParamSuffix node, TContext ctx) { ExitNodeNameSuffix(node, ctx); }
        /// <summary>
        /// Atom hooks end the keyword, punctuator, comma, dot, name and rule-kind chains. Their
        /// bodies are empty, so by default visiting those kinds has no effect, and an override here
        /// is the widest single place to handle all of them.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.AtomAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAtom(SMapAtom node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// BeforeChildrenAtom is empty; an override that needs per-kind behaviour can test the
        /// node's runtime type, since narrower hooks pass their node here unchanged.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.AtomAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(SMapAtom node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// AfterChildrenAtom is empty and calls nothing further, so the atom-side chains stop here.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.AtomAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(SMapAtom node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// EnterNodeAtom is empty.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.AtomAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(SMapAtom node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// ExitNodeAtom is empty.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.AtomAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(SMapAtom node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// Compound hooks end the full-name, full-name-sequence, origin-name, rule, target-name,
        /// unit and name-suffix chains. Their bodies are empty, and no hook in this class forwards
        /// past them.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CompoundAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCompound(SMapCompound node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// BeforeChildrenCompound is empty; it is reached from seven direct callers plus the three
        /// suffix kinds through NameSuffix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CompoundAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(SMapCompound node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// AfterChildrenCompound is empty.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CompoundAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(SMapCompound node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// EnterNodeCompound is empty.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CompoundAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(SMapCompound node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// ExitNodeCompound is empty.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.CompoundAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(SMapCompound node, TContext ctx) { /* Do nothing here !!! */ }
        /// <summary>
        /// NameSuffix hooks are an intermediate level between the three suffix kinds and Compound:
        /// VisitDotNameSuffix, VisitGenericSuffix and VisitParamSuffix call VisitNameSuffix, which
        /// calls VisitCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNameSuffix(SMapNameSuffix node, TContext ctx) { VisitCompound(node, ctx); }
        /// <summary>
        /// BeforeChildrenNameSuffix forwards to BeforeChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameSuffix(SMapNameSuffix node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// AfterChildrenNameSuffix forwards to AfterChildrenCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameSuffix(SMapNameSuffix node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// EnterNodeNameSuffix forwards to EnterNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameSuffix(SMapNameSuffix node, TContext ctx) { EnterNodeCompound(node, ctx); }
        /// <summary>
        /// ExitNodeNameSuffix forwards to ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)SMapAstTypes.SMapAstType, (byte)SMapAstTypes.NameSuffixAstType, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameSuffix(SMapNameSuffix node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Builds the wrapper delegate for one language extent, node kind and visitor request. Each
        /// returned wrapper is bound to this provider, so the hooks it calls are this instance's
        /// overrides. Only the fifteen concrete kinds listed below have a case; Atom, Compound and
        /// NameSuffix do not, so a request for any of those three, or for another language extent,
        /// reaches the throw.
        /// </summary>
        protected override Zenletia.Common.Tools.IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, Zenletia.Common.Visitor.VisitorRequest request)
        {
            // The language extent is compared as an int against the SMapAstType value; any other
            // extent skips the switch entirely and falls to the exception.
            if (languageExtent == (int)SMapAstTypes.SMapAstType)
            {
            // The switch is keyed on the node-kind value cast to int; each case pairs a kind with
            // the wrapper class whose type argument is that kind's node class.
            switch (astType)
            {
                // Example: astType equal to KeywordAstType yields a KeywordDelegate holding this
                // provider and the given request.
                case (int)SMapAstTypes.KeywordAstType:
                    return new KeywordDelegate(this, request);
                case (int)SMapAstTypes.PunctuatorAstType:
                    return new PunctuatorDelegate(this, request);
                case (int)SMapAstTypes.CommaAstType:
                    // The comma gets its own wrapper rather than the punctuator one, so the walker
                    // enters through VisitComma and the chain up to Punctuator and Atom starts
                    // from the narrowest hook.
                    return new CommaDelegate(this, request);
                case (int)SMapAstTypes.DotAstType:
                    return new DotDelegate(this, request);
                case (int)SMapAstTypes.NameAstType:
                    return new NameDelegate(this, request);
                case (int)SMapAstTypes.FullNameAstType:
                    return new FullNameDelegate(this, request);
                case (int)SMapAstTypes.FullNameSeqAstType:
                    return new FullNameSeqDelegate(this, request);
                case (int)SMapAstTypes.OriginNameAstType:
                    return new OriginNameDelegate(this, request);
                case (int)SMapAstTypes.RuleAstType:
                    return new RuleDelegate(this, request);
                case (int)SMapAstTypes.RuleKindAstType:
                    // RuleKind likewise gets its own wrapper, starting its chain at the RuleKind
                    // hooks before Keyword and Atom.
                    return new RuleKindDelegate(this, request);
                case (int)SMapAstTypes.TargetNameAstType:
                    return new TargetNameDelegate(this, request);
                case (int)SMapAstTypes.UnitAstType:
                    return new UnitDelegate(this, request);
                case (int)SMapAstTypes.DotNameSuffixAstType:
                    // The three suffix kinds each get a dedicated wrapper; none maps to NameSuffix
                    // directly, which is reached only by forwarding.
                    return new DotNameSuffixDelegate(this, request);
                case (int)SMapAstTypes.GenericSuffixAstType:
                    return new GenericSuffixDelegate(this, request);
                case (int)SMapAstTypes.ParamSuffixAstType:
                    return new ParamSuffixDelegate(this, request);
            }
            }
            // Reached for an unmatched language extent or node kind; no delegate is returned in
            // that case, so callers see an InvalidOperationException with no message.
            throw new System.InvalidOperationException();
        }
        /// <summary>
        /// Wraps the keyword hooks: each of the five overrides calls the owner's keyword hook of
        /// the same request. Being a nested private class, it can call the owner's protected hooks
        /// directly.
        /// </summary>
        private class KeywordDelegate : Zenletia.Common.Tools.AstDelegate<SMapKeyword, TContext>
        {
            /// <summary>
            /// The provider that created this wrapper; calls go through it with normal virtual
            /// dispatch, so a subclass override of VisitKeyword is what actually runs.
            /// </summary>
            private readonly SMapDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is handed to the base AstDelegate constructor; the wrapper itself keeps
            /// only the owner.
            /// </summary>
            public KeywordDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwards to the owner, whose default then continues up the chain to VisitAtom.
            /// </summary>
            protected override void Visit(SMapKeyword node, TContext ctx) { owner.VisitKeyword(node, ctx);}
            protected override void BeforeChildren(SMapKeyword node, TContext ctx) { owner.BeforeChildrenKeyword(node, ctx);}
            protected override void AfterChildren(SMapKeyword node, TContext ctx) { owner.AfterChildrenKeyword(node, ctx);}
            protected override void EnterNode(SMapKeyword node, TContext ctx) { owner.EnterNodeKeyword(node, ctx);}
            protected override void ExitNode(SMapKeyword node, TContext ctx) { owner.ExitNodeKeyword(node, ctx);}
        }
        /// <summary>
        /// Wraps the punctuator hooks in the same way as the keyword wrapper, for nodes typed as
        /// SMapPunctuator.
        /// </summary>
        private class PunctuatorDelegate : Zenletia.Common.Tools.AstDelegate<SMapPunctuator, TContext>
        {
            /// <summary>
            /// Provider whose punctuator hooks this wrapper calls.
            /// </summary>
            private readonly SMapDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner and passes the request to the base constructor.
            /// </summary>
            public PunctuatorDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapPunctuator node, TContext ctx) { owner.VisitPunctuator(node, ctx);}
            protected override void BeforeChildren(SMapPunctuator node, TContext ctx) { owner.BeforeChildrenPunctuator(node, ctx);}
            protected override void AfterChildren(SMapPunctuator node, TContext ctx) { owner.AfterChildrenPunctuator(node, ctx);}
            protected override void EnterNode(SMapPunctuator node, TContext ctx) { owner.EnterNodePunctuator(node, ctx);}
            protected override void ExitNode(SMapPunctuator node, TContext ctx) { owner.ExitNodePunctuator(node, ctx);}
        }
        /// <summary>
        /// Wraps the comma hooks; each call enters at the comma level, so Punctuator and Atom
        /// overrides are reached only through the owner's forwarding.
        /// </summary>
        private class CommaDelegate : Zenletia.Common.Tools.AstDelegate<SMapComma, TContext>
        {
            /// <summary>
            /// Provider whose comma hooks this wrapper calls.
            /// </summary>
            private readonly SMapDelegateProvider<TContext> owner;
            public CommaDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapComma node, TContext ctx) { owner.VisitComma(node, ctx);}
            protected override void BeforeChildren(SMapComma node, TContext ctx) { owner.BeforeChildrenComma(node, ctx);}
            protected override void AfterChildren(SMapComma node, TContext ctx) { owner.AfterChildrenComma(node, ctx);}
            protected override void EnterNode(SMapComma node, TContext ctx) { owner.EnterNodeComma(node, ctx);}
            protected override void ExitNode(SMapComma node, TContext ctx) { owner.ExitNodeComma(node, ctx);}
        }
        /// <summary>
        /// Wraps the dot hooks, entering each chain at the dot level before Punctuator and Atom.
        /// </summary>
        private class DotDelegate : Zenletia.Common.Tools.AstDelegate<SMapDot, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public DotDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapDot node, TContext ctx) { owner.VisitDot(node, ctx);}
            protected override void BeforeChildren(SMapDot node, TContext ctx) { owner.BeforeChildrenDot(node, ctx);}
            protected override void AfterChildren(SMapDot node, TContext ctx) { owner.AfterChildrenDot(node, ctx);}
            protected override void EnterNode(SMapDot node, TContext ctx) { owner.EnterNodeDot(node, ctx);}
            protected override void ExitNode(SMapDot node, TContext ctx) { owner.ExitNodeDot(node, ctx);}
        }
        /// <summary>
        /// Wraps the name hooks; the owner's defaults forward straight to Atom.
        /// </summary>
        private class NameDelegate : Zenletia.Common.Tools.AstDelegate<SMapName, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public NameDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapName node, TContext ctx) { owner.VisitName(node, ctx);}
            protected override void BeforeChildren(SMapName node, TContext ctx) { owner.BeforeChildrenName(node, ctx);}
            protected override void AfterChildren(SMapName node, TContext ctx) { owner.AfterChildrenName(node, ctx);}
            protected override void EnterNode(SMapName node, TContext ctx) { owner.EnterNodeName(node, ctx);}
            protected override void ExitNode(SMapName node, TContext ctx) { owner.ExitNodeName(node, ctx);}
        }
        /// <summary>
        /// Wraps the full-name hooks, whose defaults end at Compound.
        /// </summary>
        private class FullNameDelegate : Zenletia.Common.Tools.AstDelegate<SMapFullName, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public FullNameDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapFullName node, TContext ctx) { owner.VisitFullName(node, ctx);}
            protected override void BeforeChildren(SMapFullName node, TContext ctx) { owner.BeforeChildrenFullName(node, ctx);}
            protected override void AfterChildren(SMapFullName node, TContext ctx) { owner.AfterChildrenFullName(node, ctx);}
            protected override void EnterNode(SMapFullName node, TContext ctx) { owner.EnterNodeFullName(node, ctx);}
            protected override void ExitNode(SMapFullName node, TContext ctx) { owner.ExitNodeFullName(node, ctx);}
        }
        /// <summary>
        /// Wraps the full-name-sequence hooks; the FullName hooks are never called from here.
        /// </summary>
        private class FullNameSeqDelegate : Zenletia.Common.Tools.AstDelegate<SMapFullNameSeq, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public FullNameSeqDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapFullNameSeq node, TContext ctx) { owner.VisitFullNameSeq(node, ctx);}
            protected override void BeforeChildren(SMapFullNameSeq node, TContext ctx) { owner.BeforeChildrenFullNameSeq(node, ctx);}
            protected override void AfterChildren(SMapFullNameSeq node, TContext ctx) { owner.AfterChildrenFullNameSeq(node, ctx);}
            protected override void EnterNode(SMapFullNameSeq node, TContext ctx) { owner.EnterNodeFullNameSeq(node, ctx);}
            protected override void ExitNode(SMapFullNameSeq node, TContext ctx) { owner.ExitNodeFullNameSeq(node, ctx);}
        }
        /// <summary>
        /// Wraps the origin-name hooks, entering at the origin-name level before Compound.
        /// </summary>
        private class OriginNameDelegate : Zenletia.Common.Tools.AstDelegate<SMapOriginName, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public OriginNameDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapOriginName node, TContext ctx) { owner.VisitOriginName(node, ctx);}
            protected override void BeforeChildren(SMapOriginName node, TContext ctx) { owner.BeforeChildrenOriginName(node, ctx);}
            protected override void AfterChildren(SMapOriginName node, TContext ctx) { owner.AfterChildrenOriginName(node, ctx);}
            protected override void EnterNode(SMapOriginName node, TContext ctx) { owner.EnterNodeOriginName(node, ctx);}
            protected override void ExitNode(SMapOriginName node, TContext ctx) { owner.ExitNodeOriginName(node, ctx);}
        }
        /// <summary>
        /// Wraps the rule hooks.
        /// </summary>
        private class RuleDelegate : Zenletia.Common.Tools.AstDelegate<SMapRule, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public RuleDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapRule node, TContext ctx) { owner.VisitRule(node, ctx);}
            protected override void BeforeChildren(SMapRule node, TContext ctx) { owner.BeforeChildrenRule(node, ctx);}
            protected override void AfterChildren(SMapRule node, TContext ctx) { owner.AfterChildrenRule(node, ctx);}
            protected override void EnterNode(SMapRule node, TContext ctx) { owner.EnterNodeRule(node, ctx);}
            protected override void ExitNode(SMapRule node, TContext ctx) { owner.ExitNodeRule(node, ctx);}
        }
        /// <summary>
        /// Wraps the rule-kind hooks, whose defaults go through Keyword to Atom.
        /// </summary>
        private class RuleKindDelegate : Zenletia.Common.Tools.AstDelegate<SMapRuleKind, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public RuleKindDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapRuleKind node, TContext ctx) { owner.VisitRuleKind(node, ctx);}
            protected override void BeforeChildren(SMapRuleKind node, TContext ctx) { owner.BeforeChildrenRuleKind(node, ctx);}
            protected override void AfterChildren(SMapRuleKind node, TContext ctx) { owner.AfterChildrenRuleKind(node, ctx);}
            protected override void EnterNode(SMapRuleKind node, TContext ctx) { owner.EnterNodeRuleKind(node, ctx);}
            protected override void ExitNode(SMapRuleKind node, TContext ctx) { owner.ExitNodeRuleKind(node, ctx);}
        }
        /// <summary>
        /// Wraps the target-name hooks.
        /// </summary>
        private class TargetNameDelegate : Zenletia.Common.Tools.AstDelegate<SMapTargetName, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public TargetNameDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapTargetName node, TContext ctx) { owner.VisitTargetName(node, ctx);}
            protected override void BeforeChildren(SMapTargetName node, TContext ctx) { owner.BeforeChildrenTargetName(node, ctx);}
            protected override void AfterChildren(SMapTargetName node, TContext ctx) { owner.AfterChildrenTargetName(node, ctx);}
            protected override void EnterNode(SMapTargetName node, TContext ctx) { owner.EnterNodeTargetName(node, ctx);}
            protected override void ExitNode(SMapTargetName node, TContext ctx) { owner.ExitNodeTargetName(node, ctx);}
        }
        /// <summary>
        /// Wraps the unit hooks.
        /// </summary>
        private class UnitDelegate : Zenletia.Common.Tools.AstDelegate<SMapUnit, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public UnitDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapUnit node, TContext ctx) { owner.VisitUnit(node, ctx);}
            protected override void BeforeChildren(SMapUnit node, TContext ctx) { owner.BeforeChildrenUnit(node, ctx);}
            protected override void AfterChildren(SMapUnit node, TContext ctx) { owner.AfterChildrenUnit(node, ctx);}
            protected override void EnterNode(SMapUnit node, TContext ctx) { owner.EnterNodeUnit(node, ctx);}
            protected override void ExitNode(SMapUnit node, TContext ctx) { owner.ExitNodeUnit(node, ctx);}
        }
        /// <summary>
        /// Wraps the dot-name-suffix hooks, whose defaults pass through NameSuffix to Compound.
        /// </summary>
        private class DotNameSuffixDelegate : Zenletia.Common.Tools.AstDelegate<SMapDotNameSuffix, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public DotNameSuffixDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapDotNameSuffix node, TContext ctx) { owner.VisitDotNameSuffix(node, ctx);}
            protected override void BeforeChildren(SMapDotNameSuffix node, TContext ctx) { owner.BeforeChildrenDotNameSuffix(node, ctx);}
            protected override void AfterChildren(SMapDotNameSuffix node, TContext ctx) { owner.AfterChildrenDotNameSuffix(node, ctx);}
            protected override void EnterNode(SMapDotNameSuffix node, TContext ctx) { owner.EnterNodeDotNameSuffix(node, ctx);}
            protected override void ExitNode(SMapDotNameSuffix node, TContext ctx) { owner.ExitNodeDotNameSuffix(node, ctx);}
        }
        /// <summary>
        /// Wraps the generic-suffix hooks, also routed through NameSuffix by the owner's defaults.
        /// </summary>
        private class GenericSuffixDelegate : Zenletia.Common.Tools.AstDelegate<SMapGenericSuffix, TContext>
        {
            private readonly SMapDelegateProvider<TContext> owner;
            public GenericSuffixDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SMapGenericSuffix node, TContext ctx) { owner.VisitGenericSuffix(node, ctx);}
            protected override void BeforeChildren(SMapGenericSuffix node, TContext ctx) { owner.BeforeChildrenGenericSuffix(node, ctx);}
            protected override void AfterChildren(SMapGenericSuffix node, TContext ctx) { owner.AfterChildrenGenericSuffix(node, ctx);}
            protected override void EnterNode(SMapGenericSuffix node, TContext ctx) { owner.EnterNodeGenericSuffix(node, ctx);}
            protected override void ExitNode(SMapGenericSuffix node, TContext ctx) { owner.ExitNodeGenericSuffix(node, ctx);}
        }
        /// <summary>
        /// Wraps the param-suffix hooks, the last of the fifteen wrappers CreateDelegate can
        /// return.
        /// </summary>
        private class ParamSuffixDelegate : Zenletia.Common.Tools.AstDelegate<SMapParamSuffix, TContext>
        {
            /// <summary>
            /// Provider whose param-suffix hooks this wrapper calls.
            /// </summary>
            private readonly SMapDelegateProvider<TContext> owner;
            public ParamSuffixDelegate(SMapDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwards to the owner's VisitParamSuffix, which by default calls VisitNameSuffix and
            /// then VisitCompound.
            /// </summary>
            protected override void Visit(SMapParamSuffix node, TContext ctx) { owner.VisitParamSuffix(node, ctx);}
            protected override void BeforeChildren(SMapParamSuffix node, TContext ctx) { owner.BeforeChildrenParamSuffix(node, ctx);}
            protected override void AfterChildren(SMapParamSuffix node, TContext ctx) { owner.AfterChildrenParamSuffix(node, ctx);}
            protected override void EnterNode(SMapParamSuffix node, TContext ctx) { owner.EnterNodeParamSuffix(node, ctx);}
            protected override void ExitNode(SMapParamSuffix node, TContext ctx) { owner.ExitNodeParamSuffix(node, ctx);}
        }
    }
}
