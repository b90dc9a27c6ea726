/*
 * Creates JSON AST matchers: each virtual method wraps the given child matchers in the matching
 * MatcherProcessor type and returns it as an IMatcher. Composite kinds take matchers for their
 * parts, while True, False and Null take none, so a pattern tree is built bottom-up by passing one
 * call's result into another. A subclass can override any method to change how one node kind is
 * matched.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Json.AST.AMG;

/// <summary>
/// Represents a factory for creating Json AST matchers.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    /// <summary>
    /// Array and Object take an OptionMatcher for their inner part, while the other composites take
    /// an IMatcher or ISeqMatcher.
    /// </summary>
    public virtual IMatcher CreateJsonArrayMatcher(OptionMatcher ElementsPropMatcher)
    {
        return new MatcherProcessor.JsonArrayMatcher(ElementsPropMatcher);
    }

    /// <summary>
    /// Sequence matchers are typed by the node they match: JsonElement here, JsonMember for
    /// Members.
    /// </summary>
    public virtual IMatcher CreateJsonElementsMatcher(ISeqMatcher<JsonElement> ElementPropMatcher)
    {
        return new MatcherProcessor.JsonElementsMatcher(ElementPropMatcher);
    }

    public virtual IMatcher CreateJsonFalseElementMatcher()
    {
        return new MatcherProcessor.JsonFalseElementMatcher();
    }

    public virtual IMatcher CreateJsonNullElementMatcher()
    {
        return new MatcherProcessor.JsonNullElementMatcher();
    }

    public virtual IMatcher CreateJsonNumberElementMatcher(IMatcher NumberPropMatcher)
    {
        return new MatcherProcessor.JsonNumberElementMatcher(NumberPropMatcher);
    }

    public virtual IMatcher CreateJsonObjectMatcher(OptionMatcher MembersPropMatcher)
    {
        return new MatcherProcessor.JsonObjectMatcher(MembersPropMatcher);
    }

    public virtual IMatcher CreateJsonStringElementMatcher(IMatcher StringPropMatcher)
    {
        return new MatcherProcessor.JsonStringElementMatcher(StringPropMatcher);
    }

    public virtual IMatcher CreateJsonTrueElementMatcher()
    {
        return new MatcherProcessor.JsonTrueElementMatcher();
    }

    public virtual IMatcher CreateJsonDocumentMatcher(IMatcher ElementPropMatcher)
    {
        return new MatcherProcessor.JsonDocumentMatcher(ElementPropMatcher);
    }

    /// <summary>
    /// Member is the only kind with two child matchers, passed on in the same order.
    /// </summary>
    public virtual IMatcher CreateJsonMemberMatcher(IMatcher StringPropMatcher, IMatcher ElementPropMatcher)
    {
        return new MatcherProcessor.JsonMemberMatcher(StringPropMatcher, ElementPropMatcher);
    }

    public virtual IMatcher CreateJsonMembersMatcher(ISeqMatcher<JsonMember> MemberPropMatcher)
    {
        return new MatcherProcessor.JsonMembersMatcher(MemberPropMatcher);
    }
} // ASTMatcherFactory
