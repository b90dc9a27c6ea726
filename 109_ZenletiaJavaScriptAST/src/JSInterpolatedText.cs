/*
 * Represents a text segment of an interpolated template as a node with a single child holding the
 * template text. Strings convert implicitly into a full node through JSEmit, internal constructors
 * reject a null child, and the serializer rebuilds nodes through an unchecked constructor. The
 * nested Builder stores the text directly and, when it starts from an existing node, builds a copy
 * through Copy, otherwise it asks JSEmit for a new node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using CA = System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSInterpolatedText : JSInterpolatedContent
    {
        #region Children nodes

        public readonly JSTemplateText Text;

        #endregion Children nodes

        #region Node values

        public const string NodeName = "InterpolatedText";

        #endregion Node values

        /// <summary>
        /// The string is first wrapped in a template text atom with empty comments, and that atom
        /// becomes the only child of the new node.
        /// </summary>
        public static implicit operator JSInterpolatedText(string text)
        {
            return JSEmit.Instance.InterpolatedText(JSEmit.Instance.TemplateText(text, default(Comments)));
        }

        /// <summary>
        /// The null check runs in the constructor initializer, ahead of the base constructor; it
        /// throws or returns true, so text always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSInterpolatedText(JSTemplateText text) : this(MemberValidation(text) ? text : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSTemplateText text)
        {
            var errParamName = text == null? "Text" : null;
            if (errParamName != null) throw new System.ArgumentNullException(errParamName, "JSInterpolatedText must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unchecked overload; CreateObject in the
        /// serializer calls it without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSInterpolatedText(JSTemplateText text, int __filler) : base(0)
        {
            Text = text;
        }

        [ExcludeFromCodeCoverage]
        internal JSInterpolatedText(JSTemplateText text, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(text) ? text : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedText(ref LocationInfo locationInfo, JSTemplateText text) : base(ref locationInfo, false)
        {
            Text = text;
        }

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedText(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Built from plain atoms; Text is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSInterpolatedText(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node holding only a location, returned by NodeFactory.CreateErrorNode for
        /// location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSInterpolatedText(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedText(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => JSConstants.InterpolatedText;

        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            // The only child sits at slot 0, matching SlotCount of 1; any other index throws.
            if (index == 0) return slot.Fill(Text);            
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 1;

        #region Factory

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSInterpolatedText, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSInterpolatedText, Builder>
        {
            protected override JSInterpolatedText CreateErrorNode(ref LocationInfo location)
            {
                return new JSInterpolatedText(ref location);
            }

            protected override JSInterpolatedText CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSInterpolatedText(text);
            }

            public override Builder CreateBuilder(JSInterpolatedText node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        #region Serializers

        [ExcludeFromCodeCoverage]
        [CA::Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSInterpolatedText>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(JSInterpolatedText node, SerializerContext ctx)
            {
                // The single written child is read back first in CreateObject and cast to
                // JSTemplateText.
                ctx.Write(node.Text);
            }

            protected override JSInterpolatedText CreateObject(SerializerContext ctx)
            {
                var instance = new JSInterpolatedText((JSTemplateText)ctx.Read(), 0);
                return instance;
            }
        }

        private const long uniqueKey = 637602130715811854L;

        #endregion Serializers

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSInterpolatedText>
        {
            /// <summary>
            /// Unlike a member wrapper, this plain field gives no change tracking of its own, so
            /// the setter calls SetModified itself.
            /// </summary>
            JSTemplateText text;

            public Builder(JSInterpolatedText origin = null) : base(origin)
            {
                if (origin != null)
                {
                    text = origin.Text;
                }
            }

            [ExcludeFromCodeCoverage]
            public sealed override int TypeId => JSConstants.InterpolatedText;

            public JSTemplateText Text
            {
                [ExcludeFromCodeCoverage]
                get => text;
                set
                {
                    // Null is allowed only when editing an existing node: with an origin, setting
                    // Text to null and building yields a copy that keeps the origin's text,
                    // because Copy substitutes Text for a null argument.
                    if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Text value can't be null.");
                    text = value;
                    SetModified();
                }
            }

            [ExcludeFromCodeCoverage]
            protected override JSInterpolatedText BuildImpl()
            {
                // With an origin the result is a copy; without one, a text that was never set
                // reaches the emitter as null.
                if (Origin != null) return Origin.Copy(text, CopyTrackerToken);
                try
                {
                    return JSEmit.Instance.InterpolatedText(text);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null argument from the emitter is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder

        #region Copy methods

        [ExcludeFromCodeCoverage]
        public JSInterpolatedText Copy(JSTemplateText text = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null text keeps the current Text, so a copy always has the original or the
            // supplied segment.
            var copy = JSEmit.Instance.CreateInterpolatedText(text ?? Text);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected sealed override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateInterpolatedText(ctx.Apply(Text));

        #endregion Copy methods
    }
}
