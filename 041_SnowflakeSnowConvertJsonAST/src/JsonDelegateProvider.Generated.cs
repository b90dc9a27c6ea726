/*
 * Maps each JSON syntax-node kind to overridable callbacks for five visitor requests (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode), so a subclass handles only the kinds and
 * requests it needs. CreateDelegate turns a language extent and a type number into a small private
 * adapter. The adapter keeps the provider and passes the request to its base, then forwards each
 * typed callback to the provider's matching virtual method. Those methods fall back along fixed
 * chains: Comma to Punctuator, every token kind to Atom, the value kinds to Element, and Element
 * and the structural kinds to Compound, where the Atom and Compound methods have empty bodies. The
 * pair in each method's attribute is the same extent and type number that CreateDelegate switches
 * on.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Json.AST
{
    /// <summary>
    ///     Represents the JsonDelegateProvider type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DelegateProviderBase.DelegateProviderRootAttribute(0, 17)]
    public abstract class JsonDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        ///     Creates a new <see cref="JsonDelegateProvider{TContext}"/> instance.
        /// </summary>
        protected JsonDelegateProvider() : base(JsonLanguageServices.Instance)
        {
        }

        /// <summary>
        ///     Creates a new <see cref="JsonDelegateProvider{TContext}"/> instance.
        /// </summary>
        protected JsonDelegateProvider(LanguageServices language) : base(language)
        {
        }

        /// <summary>
        /// Tagged (0, 11), the pair CreateDelegate maps to CommaDelegate. By default a comma is
        /// handed on as a JsonPunctuator, so an override of VisitPunctuator also sees commas. An
        /// override of VisitComma that does not call base.VisitComma stops that fallback for commas
        /// only.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 11, VisitorRequest.Visit)]
        protected virtual void VisitComma(JsonComma node, TContext ctx)
            => VisitPunctuator(node, ctx);

        /// <summary>
        /// Each of the five requests chains on its own. Overriding BeforeChildrenPunctuator changes
        /// commas for this request but leaves VisitComma and the other comma requests as they were.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComma(JsonComma node, TContext ctx)
            => BeforeChildrenPunctuator(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComma(JsonComma node, TContext ctx)
            => AfterChildrenPunctuator(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComma(JsonComma node, TContext ctx)
            => EnterNodePunctuator(node, ctx);

        /// <summary>
        /// A comma call takes two hops before it reaches an empty body: ExitNodeComma, then
        /// ExitNodePunctuator, then ExitNodeAtom.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComma(JsonComma node, TContext ctx)
            => ExitNodePunctuator(node, ctx);

        /// <summary>
        /// Keywords, pair (0, 12), fall straight to the Atom handlers with no kind in between,
        /// unlike commas.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 12, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(JsonKeyword node, TContext ctx)
            => VisitAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(JsonKeyword node, TContext ctx)
            => BeforeChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(JsonKeyword node, TContext ctx)
            => AfterChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(JsonKeyword node, TContext ctx)
            => EnterNodeAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(JsonKeyword node, TContext ctx)
            => ExitNodeAtom(node, ctx);

        /// <summary>
        /// Literals, pair (0, 13), share the Atom fallback with keywords, numbers, strings,
        /// punctuators and commas, so a single VisitAtom override sees all six kinds.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 13, VisitorRequest.Visit)]
        protected virtual void VisitLiteral(JsonLiteral node, TContext ctx)
            => VisitAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteral(JsonLiteral node, TContext ctx)
            => BeforeChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteral(JsonLiteral node, TContext ctx)
            => AfterChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteral(JsonLiteral node, TContext ctx)
            => EnterNodeAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteral(JsonLiteral node, TContext ctx)
            => ExitNodeAtom(node, ctx);

        /// <summary>
        /// JsonNumber, pair (0, 14), goes to the Atom chain. JsonNumberElement, pair (0, 4), goes
        /// to the Element chain, so an override of VisitAtom never reaches number elements.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 14, VisitorRequest.Visit)]
        protected virtual void VisitNumber(JsonNumber node, TContext ctx)
            => VisitAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNumber(JsonNumber node, TContext ctx)
            => BeforeChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNumber(JsonNumber node, TContext ctx)
            => AfterChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNumber(JsonNumber node, TContext ctx)
            => EnterNodeAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNumber(JsonNumber node, TContext ctx)
            => ExitNodeAtom(node, ctx);

        /// <summary>
        /// Punctuators, pair (0, 15), are a kind of their own and also the fallback for commas.
        /// Code placed here runs for a comma whenever the matching comma method is not overridden
        /// or calls base.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 15, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(JsonPunctuator node, TContext ctx)
            => VisitAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(JsonPunctuator node, TContext ctx)
            => BeforeChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(JsonPunctuator node, TContext ctx)
            => AfterChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(JsonPunctuator node, TContext ctx)
            => EnterNodeAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(JsonPunctuator node, TContext ctx)
            => ExitNodeAtom(node, ctx);

        /// <summary>
        /// Strings, pair (0, 16), reach VisitAtom, while JsonStringElement, pair (0, 6), reaches
        /// VisitElement. This is the same split as for numbers, so acting on both needs an override
        /// in each chain.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 16, VisitorRequest.Visit)]
        protected virtual void VisitString(JsonString node, TContext ctx)
            => VisitAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenString(JsonString node, TContext ctx)
            => BeforeChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenString(JsonString node, TContext ctx)
            => AfterChildrenAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeString(JsonString node, TContext ctx)
            => EnterNodeAtom(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeString(JsonString node, TContext ctx)
            => ExitNodeAtom(node, ctx);

        /// <summary>
        /// Arrays, pair (0, 0), fall back to the Element handlers and from there to Compound. A
        /// VisitElement override therefore covers arrays, objects, and the true, false, null,
        /// number and string elements together.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 0, VisitorRequest.Visit)]
        protected virtual void VisitArray(JsonArray node, TContext ctx)
            => VisitElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArray(JsonArray node, TContext ctx)
            => BeforeChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArray(JsonArray node, TContext ctx)
            => AfterChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArray(JsonArray node, TContext ctx)
            => EnterNodeElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArray(JsonArray node, TContext ctx)
            => ExitNodeElement(node, ctx);

        /// <summary>
        /// JsonElements, pair (0, 1), skips the Element level and goes straight to Compound. A
        /// VisitElement override does not see it despite the similar name.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 1, VisitorRequest.Visit)]
        protected virtual void VisitElements(JsonElements node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElements(JsonElements node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElements(JsonElements node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElements(JsonElements node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElements(JsonElements node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// False elements, pair (0, 2), follow the Element then Compound chain like the other value
        /// kinds.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 2, VisitorRequest.Visit)]
        protected virtual void VisitFalseElement(JsonFalseElement node, TContext ctx)
            => VisitElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFalseElement(JsonFalseElement node, TContext ctx)
            => BeforeChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFalseElement(JsonFalseElement node, TContext ctx)
            => AfterChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFalseElement(JsonFalseElement node, TContext ctx)
            => EnterNodeElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFalseElement(JsonFalseElement node, TContext ctx)
            => ExitNodeElement(node, ctx);

        /// <summary>
        /// Null elements, pair (0, 3), pass through VisitElement before the empty VisitCompound.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 3, VisitorRequest.Visit)]
        protected virtual void VisitNullElement(JsonNullElement node, TContext ctx)
            => VisitElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullElement(JsonNullElement node, TContext ctx)
            => BeforeChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullElement(JsonNullElement node, TContext ctx)
            => AfterChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullElement(JsonNullElement node, TContext ctx)
            => EnterNodeElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullElement(JsonNullElement node, TContext ctx)
            => ExitNodeElement(node, ctx);

        /// <summary>
        /// Number elements, pair (0, 4), reach VisitElement, never VisitNumber or VisitAtom, even
        /// though the names are alike.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 4, VisitorRequest.Visit)]
        protected virtual void VisitNumberElement(JsonNumberElement node, TContext ctx)
            => VisitElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNumberElement(JsonNumberElement node, TContext ctx)
            => BeforeChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNumberElement(JsonNumberElement node, TContext ctx)
            => AfterChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNumberElement(JsonNumberElement node, TContext ctx)
            => EnterNodeElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNumberElement(JsonNumberElement node, TContext ctx)
            => ExitNodeElement(node, ctx);

        /// <summary>
        /// Objects, pair (0, 5), share the Element chain with arrays. Telling them apart inside
        /// VisitElement means checking the node's runtime type, so overriding VisitObject directly
        /// is the narrower choice.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 5, VisitorRequest.Visit)]
        protected virtual void VisitObject(JsonObject node, TContext ctx)
            => VisitElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObject(JsonObject node, TContext ctx)
            => BeforeChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObject(JsonObject node, TContext ctx)
            => AfterChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObject(JsonObject node, TContext ctx)
            => EnterNodeElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObject(JsonObject node, TContext ctx)
            => ExitNodeElement(node, ctx);

        /// <summary>
        /// String elements, pair (0, 6), reach VisitElement and then VisitCompound.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 6, VisitorRequest.Visit)]
        protected virtual void VisitStringElement(JsonStringElement node, TContext ctx)
            => VisitElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStringElement(JsonStringElement node, TContext ctx)
            => BeforeChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStringElement(JsonStringElement node, TContext ctx)
            => AfterChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStringElement(JsonStringElement node, TContext ctx)
            => EnterNodeElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStringElement(JsonStringElement node, TContext ctx)
            => ExitNodeElement(node, ctx);

        /// <summary>
        /// True elements, pair (0, 7), are a separate kind from false elements, pair (0, 2).
        /// Handling both booleans needs two overrides, or one at the Element level.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 7, VisitorRequest.Visit)]
        protected virtual void VisitTrueElement(JsonTrueElement node, TContext ctx)
            => VisitElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrueElement(JsonTrueElement node, TContext ctx)
            => BeforeChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrueElement(JsonTrueElement node, TContext ctx)
            => AfterChildrenElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrueElement(JsonTrueElement node, TContext ctx)
            => EnterNodeElement(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrueElement(JsonTrueElement node, TContext ctx)
            => ExitNodeElement(node, ctx);

        /// <summary>
        /// Documents, pair (0, 8), go straight to the Compound handlers with no Element step.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 8, VisitorRequest.Visit)]
        protected virtual void VisitDocument(JsonDocument node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDocument(JsonDocument node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDocument(JsonDocument node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDocument(JsonDocument node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDocument(JsonDocument node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Members, pair (0, 9), bypass the Element level like documents.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 9, VisitorRequest.Visit)]
        protected virtual void VisitMember(JsonMember node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMember(JsonMember node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMember(JsonMember node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMember(JsonMember node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMember(JsonMember node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// JsonMembers, pair (0, 10), is distinct from JsonMember, pair (0, 9). Each has its own
        /// handlers, and both end at Compound.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 10, VisitorRequest.Visit)]
        protected virtual void VisitMembers(JsonMembers node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMembers(JsonMembers node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMembers(JsonMembers node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMembers(JsonMembers node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMembers(JsonMembers node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// End of the token chain, pair (0, 17), the same numbers as the class's root attribute.
        /// The empty body means the six token kinds do nothing by default.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 17, VisitorRequest.Visit)]
        protected virtual void VisitAtom(JsonAtom node, TContext ctx)
        {
        }

        /// <summary>
        /// An override here runs for every token kind unless a more specific BeforeChildren
        /// override for that kind stops the chain by not calling base.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(JsonAtom node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequestAttribute(0, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(JsonAtom node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequestAttribute(0, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(JsonAtom node, TContext ctx)
        {
        }

        /// <summary>
        /// There is no further fallback after the Atom methods. Calling base from an override here
        /// reaches only this empty body.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(JsonAtom node, TContext ctx)
        {
        }

        /// <summary>
        /// Pair (0, 18) carries no case in CreateDelegate. This method is reached only through the
        /// seven value kinds' forwarding, and it passes them on to Compound.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 18, VisitorRequest.Visit)]
        protected virtual void VisitElement(JsonElement node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElement(JsonElement node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElement(JsonElement node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateProviderBase.DelegateRequestAttribute(0, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElement(JsonElement node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// ExitNodeElement sits between the seven value kinds and ExitNodeCompound. An override
        /// here that skips base hides those kinds from a Compound override for this request.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElement(JsonElement node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        /// <summary>
        /// End of the non-token chain, pair (0, 19). Overriding it sees the eleven kinds that do
        /// not reach Atom: the seven value kinds through Element, plus elements lists, documents,
        /// members and member lists directly.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.Visit)]
        protected virtual void VisitCompound(JsonCompound node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(JsonCompound node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(JsonCompound node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(JsonCompound node, TContext ctx)
        {
        }

        /// <summary>
        /// The empty default leaves a node without any visible effect when no handler in its chain
        /// is overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(JsonCompound node, TContext ctx)
        {
        }

        /// <summary>
        /// Builds a new adapter on each call for one kind and one request. Only language extent 0
        /// with type numbers 0 to 16 is handled; any other pair reaches the throw, including 17, 18
        /// and 19 from the Atom, Element and Compound attributes. Example: (0, 5, AfterChildren)
        /// returns an ObjectDelegate holding this provider and AfterChildren.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Any other extent skips the switch entirely and falls to the throw.
            if (languageExtent == 0)
            {
                // Cases follow the order of the handler methods above, not numeric order. Each of
                // the seventeen numbers appears once, and each returns, so no case falls through.
                switch (astType)
                {
                    // The six token kinds, 11 to 16, come first, matching the Comma-to-String
                    // handler groups.
                    case 11:
                        return new CommaDelegate(this, request);
                    case 12:
                        return new KeywordDelegate(this, request);
                    case 13:
                        return new LiteralDelegate(this, request);
                    case 14:
                        return new NumberDelegate(this, request);
                    case 15:
                        return new PunctuatorDelegate(this, request);
                    case 16:
                        return new StringDelegate(this, request);
                    // The value and structural kinds, 0 to 10, follow, matching the
                    // Array-to-Members handler groups.
                    case 0:
                        return new ArrayDelegate(this, request);
                    case 1:
                        return new ElementsDelegate(this, request);
                    case 2:
                        return new FalseElementDelegate(this, request);
                    case 3:
                        return new NullElementDelegate(this, request);
                    case 4:
                        return new NumberElementDelegate(this, request);
                    case 5:
                        return new ObjectDelegate(this, request);
                    case 6:
                        return new StringElementDelegate(this, request);
                    case 7:
                        return new TrueElementDelegate(this, request);
                    case 8:
                        return new DocumentDelegate(this, request);
                    case 9:
                        return new MemberDelegate(this, request);
                    case 10:
                        return new MembersDelegate(this, request);
                }
            }
            // Reached for an unknown extent or type number. The exception carries no message, so
            // it does not say which pair was asked for.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Adapter for JsonComma nodes. Each override below forwards one typed callback to the
        /// provider's comma method for the same request. Being nested in the provider, it can call
        /// the provider's protected handlers.
        /// </summary>
        private class CommaDelegate : AstDelegate<JsonComma, TContext>
        {
            /// <summary>
            /// The provider whose virtual handlers receive every call. It is set once in the
            /// constructor and is readonly afterwards.
            /// </summary>
            private readonly JsonDelegateProvider<TContext> owner;

            /// <summary>
            /// Created by CreateDelegate for (0, 11). The request goes to the base unchanged, and
            /// the provider is kept for forwarding.
            /// </summary>
            public CommaDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Lands in VisitComma, so the most derived override among VisitComma, VisitPunctuator
            /// and VisitAtom decides what happens, depending on which ones call base.
            /// </summary>
            protected override void Visit(JsonComma node, TContext ctx)
                => owner.VisitComma(node, ctx);

            protected override void BeforeChildren(JsonComma node, TContext ctx)
                => owner.BeforeChildrenComma(node, ctx);

            protected override void AfterChildren(JsonComma node, TContext ctx)
                => owner.AfterChildrenComma(node, ctx);

            protected override void EnterNode(JsonComma node, TContext ctx)
                => owner.EnterNodeComma(node, ctx);

            protected override void ExitNode(JsonComma node, TContext ctx)
                => owner.ExitNodeComma(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonKeyword nodes, built for (0, 12). It mirrors CommaDelegate but targets
        /// the Keyword handlers.
        /// </summary>
        private class KeywordDelegate : AstDelegate<JsonKeyword, TContext>
        {
            /// <summary>
            /// Back-reference used by all five forwarding overrides; readonly after construction.
            /// </summary>
            private readonly JsonDelegateProvider<TContext> owner;

            public KeywordDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Goes to VisitKeyword, which falls back to VisitAtom unless it is overridden.
            /// </summary>
            protected override void Visit(JsonKeyword node, TContext ctx)
                => owner.VisitKeyword(node, ctx);

            protected override void BeforeChildren(JsonKeyword node, TContext ctx)
                => owner.BeforeChildrenKeyword(node, ctx);

            protected override void AfterChildren(JsonKeyword node, TContext ctx)
                => owner.AfterChildrenKeyword(node, ctx);

            protected override void EnterNode(JsonKeyword node, TContext ctx)
                => owner.EnterNodeKeyword(node, ctx);

            protected override void ExitNode(JsonKeyword node, TContext ctx)
                => owner.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonLiteral nodes, built for (0, 13). It forwards each request to the
        /// matching Literal handler.
        /// </summary>
        private class LiteralDelegate : AstDelegate<JsonLiteral, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public LiteralDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitLiteral, and from there to the empty VisitAtom by default.
            /// </summary>
            protected override void Visit(JsonLiteral node, TContext ctx)
                => owner.VisitLiteral(node, ctx);

            protected override void BeforeChildren(JsonLiteral node, TContext ctx)
                => owner.BeforeChildrenLiteral(node, ctx);

            protected override void AfterChildren(JsonLiteral node, TContext ctx)
                => owner.AfterChildrenLiteral(node, ctx);

            protected override void EnterNode(JsonLiteral node, TContext ctx)
                => owner.EnterNodeLiteral(node, ctx);

            protected override void ExitNode(JsonLiteral node, TContext ctx)
                => owner.ExitNodeLiteral(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonNumber nodes, built for (0, 14). It is distinct from
        /// NumberElementDelegate, which serves type number 4.
        /// </summary>
        private class NumberDelegate : AstDelegate<JsonNumber, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public NumberDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitNumber, and from there to the Atom chain.
            /// </summary>
            protected override void Visit(JsonNumber node, TContext ctx)
                => owner.VisitNumber(node, ctx);

            protected override void BeforeChildren(JsonNumber node, TContext ctx)
                => owner.BeforeChildrenNumber(node, ctx);

            protected override void AfterChildren(JsonNumber node, TContext ctx)
                => owner.AfterChildrenNumber(node, ctx);

            protected override void EnterNode(JsonNumber node, TContext ctx)
                => owner.EnterNodeNumber(node, ctx);

            protected override void ExitNode(JsonNumber node, TContext ctx)
                => owner.ExitNodeNumber(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonPunctuator nodes, built for (0, 15). Commas get CommaDelegate instead,
        /// so this adapter's calls enter the chain one step later than a comma's.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<JsonPunctuator, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public PunctuatorDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Starts at VisitPunctuator. No comma-specific handler is involved on this path.
            /// </summary>
            protected override void Visit(JsonPunctuator node, TContext ctx)
                => owner.VisitPunctuator(node, ctx);

            protected override void BeforeChildren(JsonPunctuator node, TContext ctx)
                => owner.BeforeChildrenPunctuator(node, ctx);

            protected override void AfterChildren(JsonPunctuator node, TContext ctx)
                => owner.AfterChildrenPunctuator(node, ctx);

            protected override void EnterNode(JsonPunctuator node, TContext ctx)
                => owner.EnterNodePunctuator(node, ctx);

            protected override void ExitNode(JsonPunctuator node, TContext ctx)
                => owner.ExitNodePunctuator(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonString nodes, built for (0, 16).
        /// </summary>
        private class StringDelegate : AstDelegate<JsonString, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public StringDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitString, which falls back to VisitAtom.
            /// </summary>
            protected override void Visit(JsonString node, TContext ctx)
                => owner.VisitString(node, ctx);

            protected override void BeforeChildren(JsonString node, TContext ctx)
                => owner.BeforeChildrenString(node, ctx);

            protected override void AfterChildren(JsonString node, TContext ctx)
                => owner.AfterChildrenString(node, ctx);

            protected override void EnterNode(JsonString node, TContext ctx)
                => owner.EnterNodeString(node, ctx);

            protected override void ExitNode(JsonString node, TContext ctx)
                => owner.ExitNodeString(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonArray nodes, built for (0, 0).
        /// </summary>
        private class ArrayDelegate : AstDelegate<JsonArray, TContext>
        {
            /// <summary>
            /// Provider reference. The adapter holds no other state apart from what its base keeps
            /// for the request.
            /// </summary>
            private readonly JsonDelegateProvider<TContext> owner;

            public ArrayDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitArray, then through VisitElement to VisitCompound by default.
            /// </summary>
            protected override void Visit(JsonArray node, TContext ctx)
                => owner.VisitArray(node, ctx);

            protected override void BeforeChildren(JsonArray node, TContext ctx)
                => owner.BeforeChildrenArray(node, ctx);

            protected override void AfterChildren(JsonArray node, TContext ctx)
                => owner.AfterChildrenArray(node, ctx);

            protected override void EnterNode(JsonArray node, TContext ctx)
                => owner.EnterNodeArray(node, ctx);

            protected override void ExitNode(JsonArray node, TContext ctx)
                => owner.ExitNodeArray(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonElements nodes, built for (0, 1). Its calls enter the Compound chain
        /// without passing through Element.
        /// </summary>
        private class ElementsDelegate : AstDelegate<JsonElements, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public ElementsDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitElements, which goes directly to VisitCompound.
            /// </summary>
            protected override void Visit(JsonElements node, TContext ctx)
                => owner.VisitElements(node, ctx);

            protected override void BeforeChildren(JsonElements node, TContext ctx)
                => owner.BeforeChildrenElements(node, ctx);

            protected override void AfterChildren(JsonElements node, TContext ctx)
                => owner.AfterChildrenElements(node, ctx);

            protected override void EnterNode(JsonElements node, TContext ctx)
                => owner.EnterNodeElements(node, ctx);

            protected override void ExitNode(JsonElements node, TContext ctx)
                => owner.ExitNodeElements(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonFalseElement nodes, built for (0, 2).
        /// </summary>
        private class FalseElementDelegate : AstDelegate<JsonFalseElement, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public FalseElementDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitFalseElement, then Element, then Compound.
            /// </summary>
            protected override void Visit(JsonFalseElement node, TContext ctx)
                => owner.VisitFalseElement(node, ctx);

            protected override void BeforeChildren(JsonFalseElement node, TContext ctx)
                => owner.BeforeChildrenFalseElement(node, ctx);

            protected override void AfterChildren(JsonFalseElement node, TContext ctx)
                => owner.AfterChildrenFalseElement(node, ctx);

            protected override void EnterNode(JsonFalseElement node, TContext ctx)
                => owner.EnterNodeFalseElement(node, ctx);

            protected override void ExitNode(JsonFalseElement node, TContext ctx)
                => owner.ExitNodeFalseElement(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonNullElement nodes, built for (0, 3).
        /// </summary>
        private class NullElementDelegate : AstDelegate<JsonNullElement, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public NullElementDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitNullElement on the Element chain.
            /// </summary>
            protected override void Visit(JsonNullElement node, TContext ctx)
                => owner.VisitNullElement(node, ctx);

            protected override void BeforeChildren(JsonNullElement node, TContext ctx)
                => owner.BeforeChildrenNullElement(node, ctx);

            protected override void AfterChildren(JsonNullElement node, TContext ctx)
                => owner.AfterChildrenNullElement(node, ctx);

            protected override void EnterNode(JsonNullElement node, TContext ctx)
                => owner.EnterNodeNullElement(node, ctx);

            protected override void ExitNode(JsonNullElement node, TContext ctx)
                => owner.ExitNodeNullElement(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonNumberElement nodes, built for (0, 4).
        /// </summary>
        private class NumberElementDelegate : AstDelegate<JsonNumberElement, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public NumberElementDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitNumberElement, which reaches VisitElement, not VisitNumber.
            /// </summary>
            protected override void Visit(JsonNumberElement node, TContext ctx)
                => owner.VisitNumberElement(node, ctx);

            protected override void BeforeChildren(JsonNumberElement node, TContext ctx)
                => owner.BeforeChildrenNumberElement(node, ctx);

            protected override void AfterChildren(JsonNumberElement node, TContext ctx)
                => owner.AfterChildrenNumberElement(node, ctx);

            protected override void EnterNode(JsonNumberElement node, TContext ctx)
                => owner.EnterNodeNumberElement(node, ctx);

            protected override void ExitNode(JsonNumberElement node, TContext ctx)
                => owner.ExitNodeNumberElement(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonObject nodes, built for (0, 5).
        /// </summary>
        private class ObjectDelegate : AstDelegate<JsonObject, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public ObjectDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitObject, then to VisitElement and VisitCompound by default.
            /// </summary>
            protected override void Visit(JsonObject node, TContext ctx)
                => owner.VisitObject(node, ctx);

            protected override void BeforeChildren(JsonObject node, TContext ctx)
                => owner.BeforeChildrenObject(node, ctx);

            protected override void AfterChildren(JsonObject node, TContext ctx)
                => owner.AfterChildrenObject(node, ctx);

            protected override void EnterNode(JsonObject node, TContext ctx)
                => owner.EnterNodeObject(node, ctx);

            protected override void ExitNode(JsonObject node, TContext ctx)
                => owner.ExitNodeObject(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonStringElement nodes, built for (0, 6). It is distinct from
        /// StringDelegate, which serves type number 16.
        /// </summary>
        private class StringElementDelegate : AstDelegate<JsonStringElement, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public StringElementDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitStringElement on the Element chain.
            /// </summary>
            protected override void Visit(JsonStringElement node, TContext ctx)
                => owner.VisitStringElement(node, ctx);

            protected override void BeforeChildren(JsonStringElement node, TContext ctx)
                => owner.BeforeChildrenStringElement(node, ctx);

            protected override void AfterChildren(JsonStringElement node, TContext ctx)
                => owner.AfterChildrenStringElement(node, ctx);

            protected override void EnterNode(JsonStringElement node, TContext ctx)
                => owner.EnterNodeStringElement(node, ctx);

            protected override void ExitNode(JsonStringElement node, TContext ctx)
                => owner.ExitNodeStringElement(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonTrueElement nodes, built for (0, 7).
        /// </summary>
        private class TrueElementDelegate : AstDelegate<JsonTrueElement, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public TrueElementDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitTrueElement, then to the Element and Compound chain.
            /// </summary>
            protected override void Visit(JsonTrueElement node, TContext ctx)
                => owner.VisitTrueElement(node, ctx);

            protected override void BeforeChildren(JsonTrueElement node, TContext ctx)
                => owner.BeforeChildrenTrueElement(node, ctx);

            protected override void AfterChildren(JsonTrueElement node, TContext ctx)
                => owner.AfterChildrenTrueElement(node, ctx);

            protected override void EnterNode(JsonTrueElement node, TContext ctx)
                => owner.EnterNodeTrueElement(node, ctx);

            protected override void ExitNode(JsonTrueElement node, TContext ctx)
                => owner.ExitNodeTrueElement(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonDocument nodes, built for (0, 8).
        /// </summary>
        private class DocumentDelegate : AstDelegate<JsonDocument, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public DocumentDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitDocument, which goes straight to VisitCompound.
            /// </summary>
            protected override void Visit(JsonDocument node, TContext ctx)
                => owner.VisitDocument(node, ctx);

            protected override void BeforeChildren(JsonDocument node, TContext ctx)
                => owner.BeforeChildrenDocument(node, ctx);

            protected override void AfterChildren(JsonDocument node, TContext ctx)
                => owner.AfterChildrenDocument(node, ctx);

            protected override void EnterNode(JsonDocument node, TContext ctx)
                => owner.EnterNodeDocument(node, ctx);

            protected override void ExitNode(JsonDocument node, TContext ctx)
                => owner.ExitNodeDocument(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonMember nodes, built for (0, 9).
        /// </summary>
        private class MemberDelegate : AstDelegate<JsonMember, TContext>
        {
            private readonly JsonDelegateProvider<TContext> owner;

            public MemberDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitMember, then directly to VisitCompound.
            /// </summary>
            protected override void Visit(JsonMember node, TContext ctx)
                => owner.VisitMember(node, ctx);

            protected override void BeforeChildren(JsonMember node, TContext ctx)
                => owner.BeforeChildrenMember(node, ctx);

            protected override void AfterChildren(JsonMember node, TContext ctx)
                => owner.AfterChildrenMember(node, ctx);

            protected override void EnterNode(JsonMember node, TContext ctx)
                => owner.EnterNodeMember(node, ctx);

            protected override void ExitNode(JsonMember node, TContext ctx)
                => owner.ExitNodeMember(node, ctx);
        }

        /// <summary>
        /// Adapter for JsonMembers nodes, built for (0, 10), the last case in CreateDelegate's
        /// switch.
        /// </summary>
        private class MembersDelegate : AstDelegate<JsonMembers, TContext>
        {
            /// <summary>
            /// Provider reference, set once in the constructor and read by each forwarding
            /// override.
            /// </summary>
            private readonly JsonDelegateProvider<TContext> owner;

            public MembersDelegate(JsonDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitMembers, which falls back to VisitCompound.
            /// </summary>
            protected override void Visit(JsonMembers node, TContext ctx)
                => owner.VisitMembers(node, ctx);

            protected override void BeforeChildren(JsonMembers node, TContext ctx)
                => owner.BeforeChildrenMembers(node, ctx);

            protected override void AfterChildren(JsonMembers node, TContext ctx)
                => owner.AfterChildrenMembers(node, ctx);

            protected override void EnterNode(JsonMembers node, TContext ctx)
                => owner.EnterNodeMembers(node, ctx);

            /// <summary>
            /// Forwards to ExitNodeMembers. As in every adapter here, the five overrides map
            /// one-to-one onto the five request-specific handlers of the same kind.
            /// </summary>
            protected override void ExitNode(JsonMembers node, TContext ctx)
                => owner.ExitNodeMembers(node, ctx);
        }
    }
}
