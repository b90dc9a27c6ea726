/*
 * Turns JSON syntax-tree nodes into matcher objects and defines those matchers. The constructor
 * fills the inherited functions table, keyed by JsonConstants node kinds, with one Prepare method
 * per node kind. Each Prepare method casts the node, recursively prepares matchers for its child
 * properties through the base-class helpers, and passes them to Factory. The nested matcher
 * classes then test a candidate node in three ways: Match gives one pass/fail result,
 * MultiMatchCompound lazily lists every binding set that extends the incoming one, and
 * GenerateMatchinePattern writes a text form of the pattern. Each matcher's child matchers are
 * private, set only in its constructor and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;


using A = Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Json.AST.AMG
{

    /// <summary>
    /// Coverage tools skip this class because of the attribute. Every Prepare method is virtual, so
    /// a subclass of this abstract class can change how a single node kind becomes a matcher
    /// without touching the others.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The field is public and writable, so a caller or subclass can put in another factory.
        /// Every Prepare method reads it at call time, so a replacement affects only matchers
        /// prepared after the swap.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        public MatcherProcessor()
        {
            // The table has 17 slots indexed by the JsonConstants node-kind values. Eleven are
            // assigned here and the rest keep the default null. Each constant used must be below
            // 17, or this constructor throws IndexOutOfRangeException. A constant paired with the
            // wrong Prepare method would make that method's cast throw when a node is prepared.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[17];
            functions[JsonConstants.Array] = PrepareArrayMatcher;
            functions[JsonConstants.Elements] = PrepareElementsMatcher;
            functions[JsonConstants.FalseElement] = PrepareFalseElementMatcher;
            functions[JsonConstants.NullElement] = PrepareNullElementMatcher;
            functions[JsonConstants.NumberElement] = PrepareNumberElementMatcher;
            functions[JsonConstants.Object] = PrepareObjectMatcher;
            functions[JsonConstants.StringElement] = PrepareStringElementMatcher;
            functions[JsonConstants.TrueElement] = PrepareTrueElementMatcher;
            functions[JsonConstants.Document] = PrepareDocumentMatcher;
            functions[JsonConstants.Member] = PrepareMemberMatcher;
            functions[JsonConstants.Members] = PrepareMembersMatcher;
        }

        /// <summary>
        /// Elements is optional. When the array node has it, a matcher for it is prepared
        /// recursively. When it is absent, null is handed to PrepareOptionTypeMatcher instead, and
        /// the resulting option matcher is what JsonArrayMatcher later checks with Specified.
        /// </summary>
        public virtual IMatcher PrepareArrayMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // A direct cast: a node of another type throws InvalidCastException here rather than
            // producing null.
            var x = (A.JsonArray)xP;

            return Factory.CreateJsonArrayMatcher(PrepareOptionTypeMatcher(true, x.Elements.HasValue ? PrepareTypeMatcher(x.Elements.Value, ctxt) : null));
        }
        /// <summary>
        /// Element is a list of child elements, so a sequence matcher is built over the whole list
        /// instead of a single type matcher.
        /// </summary>
        public virtual IMatcher PrepareElementsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonElements)xP;

            return Factory.CreateJsonElementsMatcher(PrepareCompoundSequenceTypeMatcher(x.Element, ctxt));
        }
        /// <summary>
        /// True, false and null literals carry no properties, so their factory calls take no
        /// arguments. The cast here only confirms the node type.
        /// </summary>
        public virtual IMatcher PrepareFalseElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonFalseElement)xP;

            return Factory.CreateJsonFalseElementMatcher();
        }
        public virtual IMatcher PrepareNullElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonNullElement)xP;

            return Factory.CreateJsonNullElementMatcher();
        }
        /// <summary>
        /// Number is an atom value, not a node, so it goes through PrepareAtomValueMatcher rather
        /// than PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareNumberElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonNumberElement)xP;

            return Factory.CreateJsonNumberElementMatcher(PrepareAtomValueMatcher(x.Number, ctxt));
        }
        /// <summary>
        /// Members is optional in the same way as an array's Elements, so it follows the same
        /// null-or-prepared path into PrepareOptionTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareObjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonObject)xP;

            return Factory.CreateJsonObjectMatcher(PrepareOptionTypeMatcher(true, x.Members.HasValue ? PrepareTypeMatcher(x.Members.Value, ctxt) : null));
        }
        /// <summary>
        /// The String value is an atom, prepared like the number element's Number.
        /// </summary>
        public virtual IMatcher PrepareStringElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonStringElement)xP;

            return Factory.CreateJsonStringElementMatcher(PrepareAtomValueMatcher(x.String, ctxt));
        }
        public virtual IMatcher PrepareTrueElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonTrueElement)xP;

            return Factory.CreateJsonTrueElementMatcher();
        }
        /// <summary>
        /// Element is required on a document, so it is prepared directly with no presence check.
        /// </summary>
        public virtual IMatcher PrepareDocumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonDocument)xP;

            return Factory.CreateJsonDocumentMatcher(PrepareTypeMatcher(x.Element, ctxt));
        }
        /// <summary>
        /// The member name atom and its value element each get their own matcher. JsonMemberMatcher
        /// tests them in that order: name first, then value.
        /// </summary>
        public virtual IMatcher PrepareMemberMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonMember)xP;

            return Factory.CreateJsonMemberMatcher(PrepareAtomValueMatcher(x.String, ctxt), PrepareTypeMatcher(x.Element, ctxt));
        }
        /// <summary>
        /// The Member property is a list, so it is prepared as a sequence, like JsonElements.
        /// </summary>
        public virtual IMatcher PrepareMembersMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (A.JsonMembers)xP;

            return Factory.CreateJsonMembersMatcher(PrepareCompoundSequenceTypeMatcher(x.Member, ctxt));
        }

        /// <summary>
        /// Matches a JsonArray node whose optional Elements agrees with the stored option matcher.
        /// When both are present, the inner matcher decides. When both are absent, the match
        /// succeeds. Any mismatch fails.
        /// </summary>
        public class JsonArrayMatcher : BaseTypeMatcher
        {
            private OptionMatcher ElementsPropMatcher;

            public JsonArrayMatcher(OptionMatcher ElementsPropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
            }

            /// <summary>
            /// Traced cases: Elements present and Specified true gives the inner matcher's result.
            /// Elements absent and Specified false gives a plain success. One present without the
            /// other gives MatchResult.Fail. A node that is not a JsonArray fails before any
            /// property is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonArray JsonArray)
                {
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propMatchResult;
                    if (JsonArray.Elements.HasValue && ElementsPropMatcher.Specified)
                        propMatchResult = ElementsPropMatcher.Matcher.MatchCompound(JsonArray.Elements.Value);
                    else if (!JsonArray.Elements.HasValue && !ElementsPropMatcher.Specified)
                        propMatchResult = new MatchResult(true);
                    else
                        propMatchResult = MatchResult.Fail;
                    // A failing child result is returned as it is, not replaced by
                    // MatchResult.Fail, so whatever the child reported reaches the caller.
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    // This line is reached only on success. The child's result is folded into the
                    // starting success, so the returned value includes it.
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// A lazy iterator: nothing runs until the sequence is enumerated. A node of another
            /// type yields an empty sequence, which is how this method fails. Match, by contrast,
            /// returns MatchResult.Fail.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonArray JsonArray)
                {

                    IEnumerable<IMatchResult> matchEnumerable;
                    // These are the same three cases as in Match. Both present lists the inner
                    // matcher's binding sets seeded with currBs. Both absent yields currBs once,
                    // unchanged. A mismatch ends the sequence with nothing yielded.
                    if (JsonArray.Elements.HasValue && ElementsPropMatcher.Specified)
                        matchEnumerable = ElementsPropMatcher.Matcher.MultiMatchCompound(JsonArray.Elements.Value, innerBs, ctxt);
                    else if (!JsonArray.Elements.HasValue && !ElementsPropMatcher.Specified)
                        matchEnumerable = MatchResult.SingleElementSequence(innerBs);
                    else
                        yield break;

                    // Each inner result is passed straight through in order. innerBs only holds
                    // the latest one.
                    foreach (var innerBs1 in matchEnumerable)
                    {
                        innerBs = innerBs1;
                        yield return innerBs;
                    }
                }
            }

            /// <summary>
            /// Writes, for example, (JsonArray _: ((@`_.Elements` :X))), where X is whatever the
            /// option matcher writes. The three opening and three closing parentheses must stay
            /// balanced if this text is edited.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonArray _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JsonElements node by running the sequence matcher over its Element list.
        /// </summary>
        public class JsonElementsMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<A.JsonElement> ElementPropMatcher;

            public JsonElementsMatcher(ISeqMatcher<A.JsonElement> ElementPropMatcher)
            {
                this.ElementPropMatcher = ElementPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonElements JsonElements)
                {
                    IMatchResult result = new MatchResult(true);
                    // Index 0 hands the whole list to the sequence matcher, starting from its
                    // first item.
                    var propMatchResult = ElementPropMatcher.Match(0, JsonElements.Element);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields one binding set for each way the sequence matcher can match the list, each
            /// built on currBs. A non-JsonElements node yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonElements JsonElements)
                {
                    foreach (var innerBs1 in ElementPropMatcher.MultiMatch(0, JsonElements.Element, innerBs, ctxt))
                    {
                        innerBs = innerBs1;
                        yield return innerBs;
                    }
                }
            }

            /// <summary>
            /// This has the same shape as the array pattern, with the property path @`_.Element`
            /// and the sequence matcher's text inside.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonElements _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Element` :");
                ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// A leaf matcher: success depends only on the node being a JsonFalseElement. Match
        /// therefore needs no child, and MultiMatchCompound yields currBs exactly once, unchanged.
        /// </summary>
        public class JsonFalseElementMatcher : BaseTypeMatcher
        {

            public JsonFalseElementMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonFalseElement JsonFalseElement)
                {
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonFalseElement JsonFalseElement)
                {
                    yield return innerBs;
                }
            }

            /// <summary>
            /// Leaf patterns have no property part, so the output is just (JsonFalseElement _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonFalseElement _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// This works like the false-literal matcher, but checks for JsonNullElement.
        /// </summary>
        public class JsonNullElementMatcher : BaseTypeMatcher
        {

            public JsonNullElementMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonNullElement JsonNullElement)
                {
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonNullElement JsonNullElement)
                {
                    yield return innerBs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonNullElement _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Delegates the Number atom to NumberPropMatcher. The node type is checked first, so a
        /// node that is not a number fails without that matcher being called.
        /// </summary>
        public class JsonNumberElementMatcher : BaseTypeMatcher
        {
            private IMatcher NumberPropMatcher;

            public JsonNumberElementMatcher(IMatcher NumberPropMatcher)
            {
                this.NumberPropMatcher = NumberPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonNumberElement JsonNumberElement)
                {
                    IMatchResult result = new MatchResult(true);
                    // MatchAtom is used rather than MatchCompound because Number is an atom value,
                    // not a child node.
                    var propMatchResult = NumberPropMatcher.MatchAtom(JsonNumberElement.Number);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonNumberElement JsonNumberElement)
                {
                    // Each binding set from the atom matcher is yielded in turn, and all of them
                    // extend currBs.
                    foreach (var innerBs1 in NumberPropMatcher.MultiMatchAtom(JsonNumberElement.Number, innerBs, ctxt))
                    {
                        innerBs = innerBs1;
                        yield return innerBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonNumberElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Number` :");
                NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Applies the same presence rules as JsonArrayMatcher to the optional Members property, in
        /// Match, in MultiMatchCompound and in the pattern text.
        /// </summary>
        public class JsonObjectMatcher : BaseTypeMatcher
        {
            private OptionMatcher MembersPropMatcher;

            public JsonObjectMatcher(OptionMatcher MembersPropMatcher)
            {
                this.MembersPropMatcher = MembersPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonObject JsonObject)
                {
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propMatchResult;
                    if (JsonObject.Members.HasValue && MembersPropMatcher.Specified)
                        propMatchResult = MembersPropMatcher.Matcher.MatchCompound(JsonObject.Members.Value);
                    else if (!JsonObject.Members.HasValue && !MembersPropMatcher.Specified)
                        propMatchResult = new MatchResult(true);
                    else
                        propMatchResult = MatchResult.Fail;
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonObject JsonObject)
                {

                    IEnumerable<IMatchResult> matchEnumerable;
                    // When the node's Members presence and the option matcher's Specified flag
                    // differ, nothing is yielded. When both are absent, currBs is yielded once.
                    if (JsonObject.Members.HasValue && MembersPropMatcher.Specified)
                        matchEnumerable = MembersPropMatcher.Matcher.MultiMatchCompound(JsonObject.Members.Value, innerBs, ctxt);
                    else if (!JsonObject.Members.HasValue && !MembersPropMatcher.Specified)
                        matchEnumerable = MatchResult.SingleElementSequence(innerBs);
                    else
                        yield break;

                    foreach (var innerBs1 in matchEnumerable)
                    {
                        innerBs = innerBs1;
                        yield return innerBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonObject _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Members` :");
                MembersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Delegates the String atom to StringPropMatcher, mirroring the number element matcher.
        /// </summary>
        public class JsonStringElementMatcher : BaseTypeMatcher
        {
            private IMatcher StringPropMatcher;

            public JsonStringElementMatcher(IMatcher StringPropMatcher)
            {
                this.StringPropMatcher = StringPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonStringElement JsonStringElement)
                {
                    IMatchResult result = new MatchResult(true);
                    var propMatchResult = StringPropMatcher.MatchAtom(JsonStringElement.String);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonStringElement JsonStringElement)
                {
                    // Every binding set from the atom matcher is passed through, each extending
                    // currBs.
                    foreach (var innerBs1 in StringPropMatcher.MultiMatchAtom(JsonStringElement.String, innerBs, ctxt))
                    {
                        innerBs = innerBs1;
                        yield return innerBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonStringElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.String` :");
                StringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// This works like the false-literal matcher, but checks for JsonTrueElement.
        /// </summary>
        public class JsonTrueElementMatcher : BaseTypeMatcher
        {

            public JsonTrueElementMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonTrueElement JsonTrueElement)
                {
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonTrueElement JsonTrueElement)
                {
                    yield return innerBs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonTrueElement _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Element is required, so unlike the array and object matchers there is no presence check.
        /// Once the node type matches, the child matcher is consulted.
        /// </summary>
        public class JsonDocumentMatcher : BaseTypeMatcher
        {
            private IMatcher ElementPropMatcher;

            public JsonDocumentMatcher(IMatcher ElementPropMatcher)
            {
                this.ElementPropMatcher = ElementPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonDocument JsonDocument)
                {
                    IMatchResult result = new MatchResult(true);
                    var propMatchResult = ElementPropMatcher.MatchCompound(JsonDocument.Element);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonDocument JsonDocument)
                {
                    // The child matcher decides everything after the type check. If it yields
                    // nothing, the document yields nothing.
                    foreach (var innerBs1 in ElementPropMatcher.MultiMatchCompound(JsonDocument.Element, innerBs, ctxt))
                    {
                        innerBs = innerBs1;
                        yield return innerBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonDocument _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Element` :");
                ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Checks the name atom first, then the value element. A failing name returns before the
        /// element is examined.
        /// </summary>
        public class JsonMemberMatcher : BaseTypeMatcher
        {
            private IMatcher StringPropMatcher;
            private IMatcher ElementPropMatcher;

            public JsonMemberMatcher(IMatcher StringPropMatcher, IMatcher ElementPropMatcher)
            {
                this.StringPropMatcher = StringPropMatcher;
                this.ElementPropMatcher = ElementPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonMember JsonMember)
                {
                    IMatchResult result = new MatchResult(true);
                    var propMatchResult = StringPropMatcher.MatchAtom(JsonMember.String);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    // propMatchResult is reused here. result already holds the name's outcome, and
                    // the second Combine adds the element's outcome.
                    propMatchResult = ElementPropMatcher.MatchCompound(JsonMember.Element);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonMember JsonMember)
                {
                    // Nested enumeration: each binding set produced for the name seeds a separate
                    // run of the element matcher. With 2 name bindings and 3 element bindings for
                    // each, 6 sets are yielded, grouped by name binding. If the name yields none,
                    // the element matcher is never called.
                    foreach (var innerBs1 in StringPropMatcher.MultiMatchAtom(JsonMember.String, innerBs, ctxt))
                    {
                        innerBs = innerBs1;
                        // The inner call's arguments are read when the inner loop starts, so
                        // reassigning innerBs inside it does not change that run. The next outer
                        // pass resets innerBs from the name's next binding.
                        foreach (var innerBs2 in ElementPropMatcher.MultiMatchCompound(JsonMember.Element, innerBs, ctxt))
                        {
                            innerBs = innerBs2;
                            yield return innerBs;
                        }
                    }
                }
            }

            /// <summary>
            /// The two property patterns are joined with &amp; inside one group, for example
            /// (JsonMember _: ((@`_.String` :S)&amp;(@`_.Element` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonMember _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.String` :");
                StringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Element` :");
                ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JsonMembers node by running the sequence matcher over its Member list from
        /// index 0, as JsonElementsMatcher does for elements.
        /// </summary>
        public class JsonMembersMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<A.JsonMember> MemberPropMatcher;

            public JsonMembersMatcher(ISeqMatcher<A.JsonMember> MemberPropMatcher)
            {
                this.MemberPropMatcher = MemberPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is A.JsonMembers JsonMembers)
                {
                    IMatchResult result = new MatchResult(true);
                    var propMatchResult = MemberPropMatcher.Match(0, JsonMembers.Member);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var innerBs = currBs;
                if (compound is A.JsonMembers JsonMembers)
                {
                    // Yields one binding set for each way the sequence matcher fits the member
                    // list, each built on currBs. A node of another type yields none.
                    foreach (var innerBs1 in MemberPropMatcher.MultiMatch(0, JsonMembers.Member, innerBs, ctxt))
                    {
                        innerBs = innerBs1;
                        yield return innerBs;
                    }
                }
            }

            /// <summary>
            /// The property path here is @`_.Member`, the singular name of the list property.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JsonMembers _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Member` :");
                MemberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
