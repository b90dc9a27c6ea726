/*
 * Builds the pattern-matcher objects for each kind of XML tree node: each method wraps the
 * matchers it is given for a node's properties in the nested matcher class of MatcherProcessor for
 * that node type. Every method is virtual, so a subclass can change how any one matcher is
 * constructed, and MatcherProcessor calls these methods through its replaceable Factory field.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Xml.AST.AMG;

[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    /// <summary>
    /// The name is matched as an atom and the value as a compound; the argument order here must
    /// match the constructor's order, name first.
    /// </summary>
    public virtual IMatcher CreateXmAttributeMatcher(
        IMatcher NamePropMatcher,
        IMatcher ValuePropMatcher
    )
    {
        return new MatcherProcessor.XmAttributeMatcher(NamePropMatcher, ValuePropMatcher);
    }

    public virtual IMatcher CreateXmCdataMatcher(IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.XmCdataMatcher(ValuePropMatcher);
    }

    public virtual IMatcher CreateXmCommentMatcher(IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.XmCommentMatcher(ValuePropMatcher);
    }

    public virtual IMatcher CreateXmDocumentMatcher(IMatcher RootPropMatcher)
    {
        return new MatcherProcessor.XmDocumentMatcher(RootPropMatcher);
    }

    /// <summary>
    /// Attributes and contents take sequence matchers typed to XmAttribute and XmNode rather than
    /// plain matchers, because both properties are lists that are matched element by element.
    /// </summary>
    public virtual IMatcher CreateXmElementMatcher(
        IMatcher NamePropMatcher,
        ISeqMatcher<XmAttribute> AttributesPropMatcher,
        ISeqMatcher<XmNode> ContentsPropMatcher
    )
    {
        return new MatcherProcessor.XmElementMatcher(NamePropMatcher, AttributesPropMatcher, ContentsPropMatcher);
    }

    public virtual IMatcher CreateXmLiteralMatcher(IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.XmLiteralMatcher(ValuePropMatcher);
    }

    public virtual IMatcher CreateXmTextMatcher(IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.XmTextMatcher(ValuePropMatcher);
    }
}
