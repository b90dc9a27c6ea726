/*
 * Defines the syntax-tree node for a JavaScript template literal: an opening backtick, a sequence
 * of interpolated content pieces and a closing backtick, reported with Primary precedence.
 * Internal constructors check that none of the three members is null before chaining, while the
 * protected int overload assigns them unchecked and is used when deserializing. The content
 * sequence is the only child that can be replaced, so Copy, the Builder and the serializer keep
 * the backticks fixed. The sequence goes through its own helpers: Fill for slots,
 * SequenceExt.Serialize and Sequence.Read for storage, and a SequenceBuilder for editing.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// TemplateLiteral
    /// </summary>
    public partial class JSTemplateLiteral : JSExpr
    {
        /// <summary>
        /// BackTick1
        /// </summary>
        public readonly JSPunctuator BackTick1;

        /// <summary>
        /// Content
        /// </summary>
        public readonly Sequence<JSInterpolatedContent> Content;

        /// <summary>
        /// BackTick2
        /// </summary>
        public readonly JSPunctuator BackTick2;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "TemplateLiteral";

        /// <summary>
        /// Factory of the node.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// The nested Serializer reports this value as its Key; data under it is laid out as
        /// backtick, content sequence, backtick.
        /// </summary>
        const long uniqueKey = 637602137397541674L;

        /// <summary>
        /// Gets the precedence of the expression.
        /// </summary>
        public override JavaScript.AST.Precedence Precedence
        {
            // Fixed value: a template literal counts as a primary expression whatever its content.
            get { return JavaScript.AST.Precedence.Primary; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JSTemplateLiteral"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSTemplateLiteral(JSPunctuator backTick1, Sequence<JSInterpolatedContent> content, JSPunctuator backTick2)
            : this(MemberValidation(backTick1, content, backTick2) ? backTick1 : null, content, backTick2, 0)
        { }

        /// <summary>
        /// Called in the constructor initializer, so validation runs before base construction; it
        /// throws or returns true. The checks go backTick1, content, backTick2, so if both content
        /// and backTick2 are null the exception names "Content". An empty content sequence is not
        /// null and passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSPunctuator backTick1, Sequence<JSInterpolatedContent> content, JSPunctuator backTick2)
        {
            var missing = backTick1 == null ? "BackTick1" : content == null ? "Content" : backTick2 == null ? "BackTick2" : null;
            if (missing != null) throw new ArgumentNullException(missing, "JSTemplateLiteral must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked path: the int parameter only sets this overload apart from the validating one
        /// with the same member types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSTemplateLiteral(JSPunctuator backTick1, Sequence<JSInterpolatedContent> content, JSPunctuator backTick2, int __filler)
            : base(0)
        {
            BackTick1 = backTick1;
            Content = content;
            BackTick2 = backTick2;
        }

        [ExcludeFromCodeCoverage]
        internal JSTemplateLiteral(JSPunctuator backTick1, Sequence<JSInterpolatedContent> content, JSPunctuator backTick2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(backTick1, content, backTick2) ? backTick1 : null, content, backTick2)
        { }

        /// <summary>
        /// Located, non-error form: passes false as the error flag. When reached from the internal
        /// overload, validation has already run.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSTemplateLiteral(ref LocationInfo locationInfo, JSPunctuator backTick1, Sequence<JSInterpolatedContent> content, JSPunctuator backTick2)
            : base(ref locationInfo, false)
        {
            BackTick1 = backTick1;
            Content = content;
            BackTick2 = backTick2;
        }

        [ExcludeFromCodeCoverage]
        protected JSTemplateLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal JSTemplateLiteral(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSTemplateLiteral(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected JSTemplateLiteral(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.TemplateLiteral; } }

        /// <summary>
        /// Slot 0 is the opening backtick, 1 the content, 2 the closing backtick. The sequence
        /// fills its own slot through Content.Fill rather than slot.Fill. Any index outside 0..2
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                default:
                    throw new ArgumentException("Index out of bounds");
                case 0:
                    return slot.Fill(BackTick1);
                case 1:
                    return Content.Fill(ref slot);
                case 2:
                    return slot.Fill(BackTick2);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSTemplateLiteral, Builder> Factory
        {
            // Created on first use and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// <see cref="JSTemplateLiteral"/> copy constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSTemplateLiteral Copy(Sequence<JSInterpolatedContent> content = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Backticks always come from this node; passing null content keeps the current
            // sequence.
            var res = JSEmit.Instance.CreateTemplateLiteral(BackTick1, content ?? Content, BackTick2);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// <see cref="JSTemplateLiteral"/> replacer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateTemplateLiteral(ctx.Apply(BackTick1), ctx.Apply(Content), ctx.Apply(BackTick2));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<JSTemplateLiteral, Builder>
        {
            protected override JSTemplateLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new JSTemplateLiteral(ref location);
            }

            protected override JSTemplateLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSTemplateLiteral(text);
            }

            public override Builder CreateBuilder(JSTemplateLiteral node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSTemplateLiteral>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JSTemplateLiteral node, SerializerContext ctx)
            {
                ctx.Write(node.BackTick1);
                SequenceExt.Serialize(node.Content, ctx);
                ctx.Write(node.BackTick2);
            }

            protected override JSTemplateLiteral CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the reads follow the written order:
                // punctuator, sequence, punctuator.
                var obj = new JSTemplateLiteral((JSPunctuator)ctx.Read(), Sequence<JSInterpolatedContent>.Read(ctx), (JSPunctuator)ctx.Read(), 0);
                return obj;
            }
        }
    }

    public partial class JSTemplateLiteral : JSExpr
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSTemplateLiteral>
        {
            /// <summary>
            /// Plain sequence value, taken from the origin if there is one. At build time it is
            /// used only when no content builder exists.
            /// </summary>
            Sequence<JSInterpolatedContent> content;

            /// <summary>
            /// Created on demand; once it exists, its built result takes priority over content.
            /// </summary>
            SequenceBuilder<JSInterpolatedContent> contentBuilder;

            public Builder(JSTemplateLiteral origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    content = origin.Content;
                }
            }

            public override int TypeId
            {
                get { return JSConstants.TemplateLiteral; }
            }

            /// <summary>
            /// Creates a builder for the <see cref="JSInterpolatedContent"/> sequence, assigns it to <see cref="Content"/> field, and returns it.
            /// </summary>
            /// <returns>The builder corresponding to <see cref="Content"/>.</returns>
            public SequenceBuilder<JSInterpolatedContent> ContentBuilder
            {
                // The first access creates a builder from whatever content holds at that moment.
                // Later reads return that same builder until Content is assigned again.
                get { return contentBuilder ?? (contentBuilder = CreateSequenceBuilder(content)); }
            }

            /// <summary>
            /// Content
            /// </summary>
            public Sequence<JSInterpolatedContent> Content
            {
                get { return content; }
                // Assigning a sequence discards any open content builder, so edits made through an
                // earlier ContentBuilder are dropped. Null is accepted here.
                set { content = value; SetModified(); contentBuilder = null; }
            }

            protected override JSTemplateLiteral BuildImpl()
            {
                // Prefers the content builder's output, then the plain sequence. Example: for a
                // builder made from an origin whose content is never touched, contentBuilder is
                // null and content is the origin's sequence, so Copy gets that same sequence and
                // keeps both backticks.
                if (Origin != null) return Origin.Copy((contentBuilder?.Build() ?? content), CopyTrackerToken);
                else
                {
                    try
                    {
                        // Without an origin, the builder's output or the plain sequence goes to
                        // JSEmit with the comments. An ArgumentNullException raised there is
                        // rethrown as GetMissingMemberException's exception.
                        return JSEmit.Instance.TemplateLiteral((contentBuilder?.Build() ?? content), Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
