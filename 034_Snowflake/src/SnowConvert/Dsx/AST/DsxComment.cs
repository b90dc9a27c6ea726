/*
 * Represents a comment node in the Dsx syntax tree, made of a required keyword and an optional
 * literal text, and supplies the code to build, copy, rewrite and serialize it. The internal
 * constructors check the keyword for null and then delegate to protected constructors that only
 * store fields; the serializer's reader calls a protected constructor directly. GetSlot exposes
 * the keyword at index 0 and the text at index 1, the same order WriteChildren writes and
 * CreateObject reads. The nested Builder holds a mutable text and, on build, either copies its
 * origin with that text or asks DsxEmit for a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dsx.AST {
    public class DsxComment : DsxCompound {
        public readonly DsxKeyword Comment;
        public readonly Option<DsxLiteral> Text;
        public const string NodeName = "Comment";
        static NodeFactory factory;
        const long uniqueKey = 639276723401558308L;
        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments, so a null keyword
        /// throws before any field is assigned; the ternary always yields comment because
        /// validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DsxComment(DsxKeyword comment, Option<DsxLiteral> text)
            : this(MemberValidation(comment) ? comment : null, text, 0) { }
        /// <summary>
        /// Throws ArgumentNullException with NodeName ("Comment") as the parameter name when the
        /// keyword is null; Text is not checked because Option&lt;DsxLiteral&gt; is a value type,
        /// as the nullable Option in Copy shows.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(DsxKeyword comment) {
            var nullMember = comment == null ? NodeName : null;
            if(nullMember != null) {
                throw new ArgumentNullException(nullMember, "DsxComment must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter is never read; it only separates this overload from the internal one
        /// with the same member types, and callers that pass 0 skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxComment(DsxKeyword comment, Option<DsxLiteral> text, int __filler)
            : base(0) {
            Comment = comment;
            Text = text;
        }
        [ExcludeFromCodeCoverage]
        internal DsxComment(DsxKeyword comment, Option<DsxLiteral> text, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(comment) ? comment : null, text) { }
        [ExcludeFromCodeCoverage]
        protected DsxComment(ref LocationInfo locationInfo, DsxKeyword comment, Option<DsxLiteral> text)
            : base(ref locationInfo, false) {
            Comment = comment;
            Text = text;
        }
        [ExcludeFromCodeCoverage]
        protected DsxComment(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal DsxComment(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Error-node constructor: passes isError true to the base and assigns neither member;
        /// NodeFactory uses it to create error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DsxComment(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected DsxComment(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.Comment;
        /// <summary>
        /// Index 0 yields the keyword and index 1 the text; any other index throws, which keeps
        /// this in step with SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if(index == 0)
                return slot.Fill(Comment);
            if(index == 1)
                return Text.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        [ExcludeFromCodeCoverage]
        public static Factory<DsxComment, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// A null text argument keeps the current Text, and the keyword is always reused, so the
        /// text is the only part a copy can change; for example, Copy() gives a node with the same
        /// keyword and text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DsxComment Copy(Option<DsxLiteral>? text = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var node = DsxEmit.Instance.CreateComment(Comment, text != null ? text.Value : Text);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return DsxEmit.Instance.CreateComment(ctx.Apply(Comment), ctx.Apply(Text));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DsxComment, Builder> {
            protected override DsxComment CreateErrorNode(ref LocationInfo location) => new DsxComment(ref location);
            protected override DsxComment CreateErrorNode(Sequence<PlainAtom> text) => new DsxComment(text);
            public override Builder CreateBuilder(DsxComment node) => new Builder(node);
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DsxComment> {
            public override long Key => uniqueKey;
            protected override void WriteChildren(DsxComment node, SerializerContext ctx) {
                ctx.Write(node.Comment);
                node.Text.Serialize(ctx);
            }
            protected override DsxComment CreateObject(SerializerContext ctx) {
                // Reads in the order WriteChildren wrote: first the keyword, then the optional
                // text.
                return new DsxComment((DsxKeyword)ctx.Read(), Option<DsxLiteral>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsxComment> {
            DsxLiteral text;
            public Builder(DsxComment origin = null)
                : base(origin) {
                // The builder's text is seeded only when the origin has a text; otherwise it stays
                // null.
                if(origin != null) {
                    if(origin.Text.HasValue) {
                        text = origin.Text.Value;
                    }
                }
            }
            public override int TypeId => DsxConstants.Comment;
            public DsxLiteral Text {
                get => text;
                set {
                    text = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, Copy keeps the origin's keyword and always passes the builder's
            /// text, since the cast produces a non-null argument; without an origin,
            /// DsxEmit.Comment builds the node and an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override DsxComment BuildImpl() {
                if(Origin != null) {
                    return Origin.Copy((Option<DsxLiteral>)text, CopyTrackerToken);
                }
                try {
                    return DsxEmit.Instance.Comment(text, Comments);
                }
                catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
