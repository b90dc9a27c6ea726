/*
 * Represents a Jupyter SQL magic line as a syntax node with three fixed children: a percentage
 * punctuator, a SQL keyword and the remaining text, exposed in that order as slots 0 to 2. The
 * validating constructors require all three children to be present. The error constructors build
 * nodes that carry only location or raw text. The nested factory creates error nodes and builders,
 * and the serializer writes and reads the children in slot order. The builder collects a keyword
 * and text and then either copies its origin or emits a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterMagicSqlCommand : JupyterCompound
{
    public readonly JupyterPunctuator Percentage;
    public readonly JupyterSqlKeyword Keyword;
    public readonly JupyterText Text;

    public const string NodeName = "MagicSqlCommand";

    private static Factory560 factory;
    /// <summary>
    /// Used only as the Serializer's Key, which identifies the records written by WriteChildren for
    /// this node type.
    /// </summary>
    private const long uniqueKey = 638340210501595270L;

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes percentage
    /// on; it only runs the null check before the non-validating constructor assigns the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JupyterMagicSqlCommand(JupyterPunctuator percentage, JupyterSqlKeyword keyword, JupyterText text)
      : this(MemberValidation(percentage, keyword, text)?percentage:null, keyword, text, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(JupyterPunctuator percentage, JupyterSqlKeyword keyword, JupyterText text)
    {
		// Only the first null member is reported, checked in Percentage, Keyword, Text order; for
		// example, with keyword and text both null the exception names Keyword.
		string nullMember = percentage is null ? "Percentage" : keyword is null ? "Keyword" : text is null ? "Text" : null;
        if (nullMember != null)
        {
            throw new ArgumentNullException(nullMember, "JupyterMagicSqlCommand must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns the children without any null check. The serializer's CreateObject uses this path
    /// and passes 0 for the filler, which only separates this signature from the validating one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterMagicSqlCommand(JupyterPunctuator percentage, JupyterSqlKeyword keyword, JupyterText text, int __filler) : base(0)
    {
        Percentage = percentage;
        Keyword = keyword;
        Text = text;
    }

    /// <summary>
    /// Runs the same validation as the plain constructor but forwards location information to the
    /// base instead of 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JupyterMagicSqlCommand(JupyterPunctuator percentage, JupyterSqlKeyword keyword, JupyterText text, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(percentage, keyword, text)?percentage:null, keyword, text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterMagicSqlCommand(ref LocationInfo locationInfo, JupyterPunctuator percentage, JupyterSqlKeyword keyword, JupyterText text) : base(
      ref locationInfo, false)
    {
        Percentage = percentage;
        Keyword = keyword;
        Text = text;
    }

    /// <summary>
    /// Error-node constructors leave all three children null; the factory's CreateErrorNode
    /// overloads use the location form and the raw-text form.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterMagicSqlCommand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal JupyterMagicSqlCommand(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal JupyterMagicSqlCommand(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterMagicSqlCommand(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return JupyterConstants.MagicSqlCommand; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indices follow the same member order as the serializer and Replace; any index other
        // than 0, 1 or 2 throws, in step with SlotCount of 3.
        switch (index)
        {
            case 0:
                return slot.Fill(Percentage);

            case 1:
                return slot.Fill(Keyword);

            case 2:
                return slot.Fill(Text);

            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [ExcludeFromCodeCoverage]
	public static Factory<JupyterMagicSqlCommand, Builder> Factory
    {
        get
        {
            // Created on first access and reused afterwards.
            return factory ?? (factory = new Factory560());
        }
    }

    [ExcludeFromCodeCoverage]
    private class Factory560 : Factory<JupyterMagicSqlCommand, Builder>
    {
        protected override JupyterMagicSqlCommand CreateErrorNode(ref LocationInfo location)
        {
            return new JupyterMagicSqlCommand(ref location);
        }

        protected override JupyterMagicSqlCommand CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new JupyterMagicSqlCommand(text);
        }

        public override Builder CreateBuilder(JupyterMagicSqlCommand node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public JupyterMagicSqlCommand Copy(JupyterSqlKeyword keyword = null, JupyterText text = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Percentage always comes from this node, and a null argument means keep the current
        // child, so Copy cannot clear a member; for example, Copy(text: t) keeps Percentage and
        // Keyword and swaps in t.
        var result = JupyterEmit.Instance.CreateMagicSqlCommand(Percentage, keyword is null ? Keyword:keyword, text is null ? Text:text);
        // Records the copy against its source through the optional tracker token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from each child after the context has transformed it, keeping the slot
        // order.
        return JupyterEmit.Instance.CreateMagicSqlCommand(ctx.Apply(Percentage), ctx.Apply(Keyword), ctx.Apply(Text));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JupyterMagicSqlCommand>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(JupyterMagicSqlCommand node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject below.
            ctx.Write(node.Percentage);
            ctx.Write(node.Keyword);
            ctx.Write(node.Text);
        }
        protected override JupyterMagicSqlCommand CreateObject(SerializerContext ctx)
        {
            return new JupyterMagicSqlCommand(
              (JupyterPunctuator)ctx.Read(),
              (JupyterSqlKeyword)ctx.Read(),
              (JupyterText)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<JupyterMagicSqlCommand>
    {
        /// <summary>
        /// The builder has no field for Percentage and never sets it; BuildImpl takes it from the
        /// origin or leaves it to JupyterEmit.
        /// </summary>
        private JupyterSqlKeyword keyword;
        private JupyterText text;

        public Builder(JupyterMagicSqlCommand origin = null) : base(origin)
        {
            if (origin is not null)
            {
                keyword = origin.Keyword;
                text = origin.Text;
            }
        }

        public override int TypeId { get { return JupyterConstants.MagicSqlCommand; } }
        public JupyterSqlKeyword Keyword
        {
            get
            {
                return keyword;
            }
            set
            {
				// Null is refused only when the builder has no origin; with an origin, a null
				// value is accepted and BuildImpl's Copy then keeps the origin's Keyword.
				if (Origin is null && value is null)
                {
                    throw new ArgumentNullException("value", "Keyword value can't be null.");
                }
                keyword = value;
                SetModified();
            }
        }
        public JupyterText Text
        {
            get
            {
                return text;
            }
            set
            {
				// Same rule as Keyword: with an origin, a null Text makes the built copy keep the
				// origin's Text.
				if (Origin is null && value is null)
                {
                    throw new ArgumentNullException("value", "Text value can't be null.");
                }
                text = value;
                SetModified();
            }
        }

        protected override JupyterMagicSqlCommand BuildImpl()
        {
			// With an origin, any null field falls back to the origin's child, and the copy is
			// tracked with the builder's token.
			if (Origin is not null) return Origin.Copy(keyword, text, CopyTrackerToken);
            try
            {
                // Builder comments are passed only on this fresh-build path; an
                // ArgumentNullException from the emitter is rethrown as a missing-member error.
                return JupyterEmit.Instance.MagicSqlCommand(keyword, text, Comments);
            }
            catch (ArgumentNullException exception)
            {
                throw GetMissingMemberException(exception);
            }
        }
    }

}
