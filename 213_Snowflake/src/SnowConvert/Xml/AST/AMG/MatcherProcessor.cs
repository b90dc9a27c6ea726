/*
 * Turns XML tree nodes used as patterns into matchers and defines those matchers. The constructor
 * fills a table, indexed by the XmConstants node-kind numbers, with one Prepare method per node
 * kind. Each Prepare method casts the node, builds matchers for its properties through the
 * inherited atom, type and sequence helpers, and hands them to Factory. Each nested matcher
 * supports three operations: a single Match that stops at the first property that fails, a
 * MultiMatchCompound that lazily enumerates every combined binding across the properties, and
 * GenerateMatchinePattern, which writes the matcher back out as pattern text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Xml.AST.AMG;

[ExcludeFromCodeCoverage]
public abstract class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Public and assignable, so a caller can swap in an ASTMatcherFactory subclass; the swap has
    /// to happen before any Prepare method runs, because each Prepare method reads this field when
    /// it is called.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    public MatcherProcessor()
    {
        // The table is indexed directly by the node-kind constants, so every XmConstants value
        // assigned below has to be less than the array length of 9, or the assignment throws
        // IndexOutOfRangeException.
        functions = new Func<ICompound, IPrepareContext, IMatcher>[9];
        functions[XmConstants.Attribute] = PrepareAttributeMatcher;
        functions[XmConstants.Cdata] = PrepareCdataMatcher;
        functions[XmConstants.Comment] = PrepareCommentMatcher;
        functions[XmConstants.Document] = PrepareDocumentMatcher;
        functions[XmConstants.Element] = PrepareElementMatcher;
        functions[XmConstants.Literal] = PrepareLiteralMatcher;
        functions[XmConstants.Text] = PrepareTextMatcher;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the table routes a node of another kind here, so
    /// each table slot must point at the method for its own kind; the same holds for every Prepare
    /// method below.
    /// </summary>
    public virtual IMatcher PrepareAttributeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xmAttribute = (XmAttribute)xP;
        return Factory.CreateXmAttributeMatcher(
            PrepareAtomValueMatcher(xmAttribute.Name, ctxt),
            PrepareTypeMatcher(xmAttribute.Value, ctxt)
        );
    }

    public virtual IMatcher PrepareCdataMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xmCdata = (XmCdata)xP;
        return Factory.CreateXmCdataMatcher(PrepareTypeMatcher(xmCdata.Value, ctxt));
    }

    public virtual IMatcher PrepareCommentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xmComment = (XmComment)xP;
        return Factory.CreateXmCommentMatcher(PrepareTypeMatcher(xmComment.Value, ctxt));
    }

    public virtual IMatcher PrepareDocumentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xmDocument = (XmDocument)xP;
        return Factory.CreateXmDocumentMatcher(PrepareTypeMatcher(xmDocument.Root, ctxt));
    }

    /// <summary>
    /// Name is an atom and gets an atom-value matcher, while Attributes and Contents are lists and
    /// go through the compound-sequence helper, which yields the typed sequence matchers that the
    /// element matcher needs.
    /// </summary>
    public virtual IMatcher PrepareElementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xmElement = (XmElement)xP;
        return Factory.CreateXmElementMatcher(
            PrepareAtomValueMatcher(xmElement.Name, ctxt),
            PrepareCompoundSequenceTypeMatcher(xmElement.Attributes, ctxt),
            PrepareCompoundSequenceTypeMatcher(xmElement.Contents, ctxt)
        );
    }

    /// <summary>
    /// Unlike Cdata, Comment and Text, whose Value is prepared with the type matcher, a literal's
    /// Value is an atom and is prepared with the atom-value matcher, which is consistent with
    /// MatchAtom being used on it later.
    /// </summary>
    public virtual IMatcher PrepareLiteralMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xmLiteral = (XmLiteral)xP;
        return Factory.CreateXmLiteralMatcher(PrepareAtomValueMatcher(xmLiteral.Value, ctxt));
    }

    public virtual IMatcher PrepareTextMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xmText = (XmText)xP;
        return Factory.CreateXmTextMatcher(PrepareTypeMatcher(xmText.Value, ctxt));
    }

    /// <summary>
    /// Matches an XmAttribute node by checking its Name with an atom matcher and its Value with a
    /// compound matcher, in that order.
    /// </summary>
    public class XmAttributeMatcher : BaseTypeMatcher
    {
        private IMatcher NamePropMatcher;
        private IMatcher ValuePropMatcher;

        public XmAttributeMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            // Match returns the first failing property result unchanged instead of
            // MatchResult.Fail, so a caller sees whatever that property matcher reported; only a
            // node of the wrong type produces MatchResult.Fail.
            IMatchResult bs;
            if (compound is XmAttribute value)
            {
                // Results start from an empty success and each passing property result is folded
                // in with Combine; for example, if the name matcher succeeds with binding A and
                // the value matcher with binding B, the method returns success combined with A and
                // then with B.
                var successMatch = new MatchResult(true);
                var pr = NamePropMatcher.MatchAtom(value.Name);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                pr = ValuePropMatcher.MatchCompound(value.Value);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                bs = successMatch;
            }
            else
            {
                bs = MatchResult.Fail;
            }
            return bs;
        }

        /// <summary>
        /// The method yields nothing when the node is not an XmAttribute, whereas Match returns
        /// Fail; an empty sequence here means no binding exists.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            // The binding state is threaded through the nested loops: the name matcher starts from
            // the caller's state, and each name result becomes the starting state for a fresh
            // enumeration of the value matcher. For example, two name results and three value
            // results for each of them yield six bindings.
            var currFullBs = currBs;
            if (compound is XmAttribute value)
            {
                foreach (var p1 in NamePropMatcher.MultiMatchAtom(value.Name, currFullBs, ctxt))
                {
                    currFullBs = p1;
                    // The value matcher's MultiMatchCompound call is evaluated once per outer
                    // result with currFullBs equal to p1, so the inner reassignment to p2 does not
                    // leak into the next pass of the outer loop, where currFullBs is reset to the
                    // next p1.
                    foreach (var p2 in ValuePropMatcher.MultiMatchCompound(value.Value, currFullBs, ctxt))
                    {
                        currFullBs = p2;
                        yield return currFullBs;
                    }
                }
            }
        }

        /// <summary>
        /// The output has the shape (XmAttribute _: ((@`_.Name` :N)&amp;(@`_.Value` :V))), where N
        /// and V are the texts written by the two child matchers. The same bracket nesting recurs
        /// for the other node types.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("XmAttribute _");
            builder.Append(": (");
            // XmAttribute.Name
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The & joins property clauses; it appears only between clauses, so matchers with a
            // single property write none.
            builder.Append("&");
            // XmAttribute.Value
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an XmCdata node on its one compound Value property.
    /// </summary>
    public class XmCdataMatcher : BaseTypeMatcher
    {
        private IMatcher ValuePropMatcher;

        public XmCdataMatcher(IMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }

        /// <summary>
        /// With a single property the result is empty success combined with the value result, or
        /// the value matcher's own failure result returned unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult bs;
            if (compound is XmCdata value)
            {
                var successMatch = new MatchResult(true);
                var pr = ValuePropMatcher.MatchCompound(value.Value);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                bs = successMatch;
            }
            else
            {
                bs = MatchResult.Fail;
            }
            return bs;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            // Because there is one property, each result from the value matcher is yielded
            // directly with no further nesting.
            var currFullBs = currBs;
            if (compound is XmCdata value)
            {
                foreach (var p1 in ValuePropMatcher.MultiMatchCompound(value.Value, currFullBs, ctxt))
                {
                    currFullBs = p1;
                    yield return currFullBs;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("XmCdata _");
            builder.Append(": (");
            // XmCdata.Value
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Same structure as the Cdata matcher, but the type test is for XmComment.
    /// </summary>
    public class XmCommentMatcher : BaseTypeMatcher
    {
        private IMatcher ValuePropMatcher;

        public XmCommentMatcher(IMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult bs;
            if (compound is XmComment value)
            {
                var successMatch = new MatchResult(true);
                var pr = ValuePropMatcher.MatchCompound(value.Value);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                bs = successMatch;
            }
            else
            {
                bs = MatchResult.Fail;
            }
            return bs;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            var currFullBs = currBs;
            if (compound is XmComment value)
            {
                foreach (var p1 in ValuePropMatcher.MultiMatchCompound(value.Value, currFullBs, ctxt))
                {
                    currFullBs = p1;
                    yield return currFullBs;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("XmComment _");
            builder.Append(": (");
            // XmComment.Value
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an XmDocument through its Root property only; the root node is matched as a compound
    /// by whatever matcher was prepared for it.
    /// </summary>
    public class XmDocumentMatcher : BaseTypeMatcher
    {
        private IMatcher RootPropMatcher;

        public XmDocumentMatcher(IMatcher RootPropMatcher)
        {
            this.RootPropMatcher = RootPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult bs;
            if (compound is XmDocument value)
            {
                var successMatch = new MatchResult(true);
                // Root is matched with MatchCompound, so a root pattern that is itself an element
                // dispatches into the element matcher's Match.
                var pr = RootPropMatcher.MatchCompound(value.Root);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                bs = successMatch;
            }
            else
            {
                bs = MatchResult.Fail;
            }
            return bs;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            var currFullBs = currBs;
            if (compound is XmDocument value)
            {
                foreach (var p1 in RootPropMatcher.MultiMatchCompound(value.Root, currFullBs, ctxt))
                {
                    currFullBs = p1;
                    yield return currFullBs;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("XmDocument _");
            builder.Append(": (");
            // XmDocument.Root
            builder.Append("(");
            builder.Append("@`_.Root` :");
            RootPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an XmElement on three properties: the Name atom, the Attributes sequence and the
    /// Contents sequence, checked in that order.
    /// </summary>
    public class XmElementMatcher : BaseTypeMatcher
    {
        private IMatcher NamePropMatcher;
        private ISeqMatcher<XmAttribute> AttributesPropMatcher;
        private ISeqMatcher<XmNode> ContentsPropMatcher;

        public XmElementMatcher(
            IMatcher NamePropMatcher,
            ISeqMatcher<XmAttribute> AttributesPropMatcher,
            ISeqMatcher<XmNode> ContentsPropMatcher
        )
        {
            this.NamePropMatcher = NamePropMatcher;
            this.AttributesPropMatcher = AttributesPropMatcher;
            this.ContentsPropMatcher = ContentsPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult bs;
            if (compound is XmElement value)
            {
                var successMatch = new MatchResult(true);
                var pr = NamePropMatcher.MatchAtom(value.Name);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                // Both sequence matchers are started at index 0, so the pattern is applied from
                // the first attribute and the first child node; any offset would skip leading
                // items.
                pr = AttributesPropMatcher.Match(0, value.Attributes);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                // Contents is checked only after both Name and Attributes have passed, so a
                // failure on the name never costs a walk over the child nodes.
                pr = ContentsPropMatcher.Match(0, value.Contents);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                bs = successMatch;
            }
            else
            {
                bs = MatchResult.Fail;
            }
            return bs;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            // Three levels of nesting give every name × attributes × contents combination. For
            // example, one name result, two ways to match the attributes and one way to match the
            // contents yield two bindings, each built on top of the attribute binding it came
            // from.
            var currFullBs = currBs;
            if (compound is XmElement value)
            {
                foreach (var p1 in NamePropMatcher.MultiMatchAtom(value.Name, currFullBs, ctxt))
                {
                    currFullBs = p1;
                    // Each sequence MultiMatch starts at position 0 with the binding produced by
                    // the level above, so the attribute and contents matchers can see names bound
                    // earlier.
                    foreach (
                        var p2 in AttributesPropMatcher.MultiMatch(0, value.Attributes, currFullBs, ctxt)
                    )
                    {
                        currFullBs = p2;
                        foreach (var p3 in ContentsPropMatcher.MultiMatch(0, value.Contents, currFullBs, ctxt))
                        {
                            currFullBs = p3;
                            yield return currFullBs;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes three clauses separated by two &amp; signs: (XmElement _: ((@`_.Name`
        /// :N)&amp;(@`_.Attributes` :A)&amp;(@`_.Contents` :C))), with A and C written by the
        /// sequence matchers.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("XmElement _");
            builder.Append(": (");
            // XmElement.Name
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // XmElement.Attributes
            builder.Append("(");
            builder.Append("@`_.Attributes` :");
            AttributesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            // XmElement.Contents
            builder.Append("(");
            builder.Append("@`_.Contents` :");
            ContentsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an XmLiteral on its Value, which is an atom here rather than a compound.
    /// </summary>
    public class XmLiteralMatcher : BaseTypeMatcher
    {
        private IMatcher ValuePropMatcher;

        public XmLiteralMatcher(IMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult bs;
            if (compound is XmLiteral value)
            {
                var successMatch = new MatchResult(true);
                // Uses MatchAtom because XmLiteral.Value is an atom; the Text, Cdata and Comment
                // matchers use MatchCompound for their Value.
                var pr = ValuePropMatcher.MatchAtom(value.Value);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                bs = successMatch;
            }
            else
            {
                bs = MatchResult.Fail;
            }
            return bs;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            var currFullBs = currBs;
            if (compound is XmLiteral value)
            {
                // The atom form of multi-matching is used, so each yielded binding comes from
                // comparing the literal's atom value.
                foreach (var p1 in ValuePropMatcher.MultiMatchAtom(value.Value, currFullBs, ctxt))
                {
                    currFullBs = p1;
                    yield return currFullBs;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("XmLiteral _");
            builder.Append(": (");
            // XmLiteral.Value
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an XmText node on its compound Value property, with the same single-property flow as
    /// the Cdata and Comment matchers.
    /// </summary>
    public class XmTextMatcher : BaseTypeMatcher
    {
        private IMatcher ValuePropMatcher;

        public XmTextMatcher(IMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult bs;
            if (compound is XmText value)
            {
                var successMatch = new MatchResult(true);
                var pr = ValuePropMatcher.MatchCompound(value.Value);
                if (!pr.Success)
                {
                    return pr;
                }
                successMatch = successMatch.Combine(pr);
                bs = successMatch;
            }
            else
            {
                bs = MatchResult.Fail;
            }
            return bs;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound,
            IMatchResult currBs,
            IMatchContext ctxt
        )
        {
            var currFullBs = currBs;
            if (compound is XmText value)
            {
                // Each binding from the value matcher is passed through unchanged; a node that is
                // not an XmText yields an empty sequence.
                foreach (var p1 in ValuePropMatcher.MultiMatchCompound(value.Value, currFullBs, ctxt))
                {
                    currFullBs = p1;
                    yield return currFullBs;
                }
            }
        }

        /// <summary>
        /// The type name written here, XmText, must match the type tested in Match so that the
        /// pattern text describes the same node kind this matcher accepts.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("XmText _");
            builder.Append(": (");
            // XmText.Value
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
