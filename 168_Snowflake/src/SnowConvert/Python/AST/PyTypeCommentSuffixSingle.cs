/*
 * Models a type-comment suffix whose single child is an optional type comment, with GetName
 * delegating to that comment. Because the child is optional, nothing needs validating, and every
 * constructor accepts an empty option. GetSlot, the serializer and Replace all treat the one child
 * as an option. The builder holds the comment as a member that can be a node or a nested builder,
 * and it builds through Copy when an original node exists and through PyEmit otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    [GenerateSerializer]
    public class PyTypeCommentSuffixSingle: PyTypeCommentSuffix
    {
        public readonly Option<PyTypeComment> TypeComment;

        public const string NodeName = "TypeCommentSuffixSingle";

        public override string GetName()
        {
            // The null-conditional call yields a null name instead of throwing when Value is null.
            return TypeComment.Value?.GetName();
        }

        /// <summary>
        /// There is no required member, so nullMember stays null and this always returns true; the
        /// constructors still call it in the same way as the other node types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation()
        {
            string nullMember = null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "PyTypeCommentSuffixSingle must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal PyTypeCommentSuffixSingle(Option<PyTypeComment> typeComment) : this(MemberValidation() ? typeComment : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal PyTypeCommentSuffixSingle(Option<PyTypeComment> typeComment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? typeComment : default) { }

        /// <summary>
        /// Storing constructor chosen by the int parameter; the serializer also builds nodes
        /// through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTypeCommentSuffixSingle(Option<PyTypeComment> typeComment, int __filler) : base(0)
        {
            this.TypeComment = typeComment;
        }

        [ExcludeFromCodeCoverage]
        protected PyTypeCommentSuffixSingle(ref LocationInfo locationInfo, Option<PyTypeComment> typeComment) : base(ref locationInfo, false)
        {
            this.TypeComment = typeComment;
        }

        [ExcludeFromCodeCoverage]
        protected PyTypeCommentSuffixSingle(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTypeCommentSuffixSingle(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTypeCommentSuffixSingle(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTypeCommentSuffixSingle(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TypeCommentSuffixSingle;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The option fills slot 0 through its own Fill.
                    return this.TypeComment.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyTypeCommentSuffixSingle, PyTypeCommentSuffixSingle.Builder> Factory => factory ?? (factory = new Factory475());

        /// <summary>
        /// The parameter is a nullable Option, so null keeps the current comment, while any option
        /// that is passed replaces the current one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTypeCommentSuffixSingle Copy(
            Option<PyTypeComment>? typeComment = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateTypeCommentSuffixSingle(
                typeComment != null ? typeComment.Value : this.TypeComment);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTypeCommentSuffixSingle(
               ctx.Apply(this.TypeComment));
        }

        static Factory475 factory;

        [ExcludeFromCodeCoverage]
        class Factory475 : Factory<PyTypeCommentSuffixSingle, PyTypeCommentSuffixSingle.Builder>
        {
            protected override PyTypeCommentSuffixSingle CreateErrorNode(ref LocationInfo location)
            {
                return new PyTypeCommentSuffixSingle(ref location);
            }

            protected override PyTypeCommentSuffixSingle CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTypeCommentSuffixSingle(text);
            }

            public override PyTypeCommentSuffixSingle.Builder CreateBuilder(PyTypeCommentSuffixSingle node)
            {
                return new PyTypeCommentSuffixSingle.Builder(node);
            }
        }

        /// <summary>
        /// Serializer returned by <see cref="PyTypeCommentSuffixSingle.Factory"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        class Serializer : Compound.CompoundSerializer<PyTypeCommentSuffixSingle>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyTypeCommentSuffixSingle node, SerializerContext ctx)
            {
                // Only the option is written, and CreateObject reads it back with
                // Option<PyTypeComment>.Read, so the two have to stay in step.
                node.TypeComment.Serialize(ctx);
            }

            protected override PyTypeCommentSuffixSingle CreateObject(SerializerContext ctx)
            {
                return new PyTypeCommentSuffixSingle(Option<PyTypeComment>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyTypeCommentSuffixSingle>
        {
            public Builder(PyTypeCommentSuffixSingle origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Only a present comment is copied in, so for an origin without one the member
                    // stays unset.
                    if (origin.TypeComment.HasValue)
                        this.typeComment.Value = origin.TypeComment.Value;
                }
            }

            public override int TypeId => PyConstants.TypeCommentSuffixSingle;

            BaseBuilder.Member<PyTypeComment> typeComment;
            public  PyTypeComment TypeComment
            {
                get { return typeComment.Value; }
                // Null is accepted here, unlike for required members, because the child is
                // optional.
                set { typeComment.SetValue(value, this); }
            } 

            /// <summary>
            /// Creates a builder for the comment through the factory and tracks it in the
            /// typeComment member.
            /// </summary>
            public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : PyTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref typeComment);
            }

            public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : PyTypeComment
            {
                typeComment.SetBuilder(builder, this);
            }

            public MemberProxy<PyTypeComment> GetTypeCommentSlot()
            {
                // The static lambda hands back a reference to the field, so the proxy edits this
                // builder's member in place.
                return CreateMemberProxy(this, static builder => ref builder.typeComment);
            }

            /// <summary>
            /// A nested builder, when one is set, is built and takes precedence over the stored
            /// Value. With an origin, Copy receives that result as a supplied argument and not
            /// null, so the builder's content replaces the origin's comment instead of keeping it.
            /// Without an origin, PyEmit builds the node, and a null-argument failure becomes the
            /// missing-member exception.
            /// </summary>
            protected override PyTypeCommentSuffixSingle BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(typeComment: (Option<PyTypeComment>?)
                        (((IBuilder<PyTypeComment>)typeComment.Builder)?.Build() ?? typeComment.Value),
                        trackerTokenSource: CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.TypeCommentSuffixSingle(
                       ((IBuilder<PyTypeComment>)typeComment.Builder)?.Build() ?? typeComment.Value);
                }
                catch(ArgumentNullException missingArgument)
                {
                    throw GetMissingMemberException(missingArgument);
                }
            }
        }

        /// <summary>
        /// Serializer key that identifies this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638309936253344940;
    }
}
