/*
 * Represents a phrase made of a required Compress keyword followed by an optional TdCompressBody,
 * the base type of both TdCompressConstant and TdCompressConstantSequence. Body is an Option, so a
 * phrase with the keyword alone is valid, and only the keyword is null-checked. Copy and Replace
 * rebuild the node through TdEmit.CreateCompressPhrase, and Copy keeps the keyword while it may
 * swap the body. The Builder tracks the body through a BaseBuilder.Member that holds either a
 * finished node or a nested builder, and the Serializer writes the keyword and then the body.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCompressPhrase : TdCompound
    {
        /// <summary>
        /// Required keyword, exposed as slot 0.
        /// </summary>
        public readonly TdKeyword Compress;
        /// <summary>
        /// Optional body in slot 1; an empty Option means the keyword stands alone.
        /// </summary>
        public readonly Option<TdCompressBody> Body;
        public new const string NodeName = "CompressPhrase";
        /// <summary>
        /// Only the keyword is validated, because an empty Body is allowed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCompressPhrase(TdKeyword compress, Option<TdCompressBody> body)
            : this(MemberValidation(compress) ? compress : null, body, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword compress)
        {
            if ((compress == null)) throw new System.ArgumentNullException("Compress", "TdCompressPhrase must not contain null members.");
            return true;
        }

        #region Constructors
        /// <summary>
        /// Non-validating constructor used by the Serializer; the int parameter only separates this
        /// overload from the validating one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressPhrase(TdKeyword compress, Option<TdCompressBody> body, int __filler)
            : base(0)
        {
            this.Compress = compress;
            this.Body = body;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCompressPhrase(TdKeyword compress, Option<TdCompressBody> body, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(compress) ? compress : null, body)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressPhrase(ref LocationInfo locationInfo, TdKeyword compress, Option<TdCompressBody> body)
            : base(ref locationInfo, false)
        {
            this.Compress = compress;
            this.Body = body;
        }

        /// <summary>
        /// Base for error nodes: when isError is true, neither child is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressPhrase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCompressPhrase(Sequence<PlainAtom> text) : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCompressPhrase(ref LocationInfo locationInfo)
            : this(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressPhrase(PlainAtom node) : base(node) { }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int AstType
        {
            get { return TdConstants.CompressPhrase; }
        }

        /// <summary>
        /// Index 0 is the keyword and index 1 is the optional body, whose own Fill receives the
        /// slot even when the Option is empty. SlotCount is 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Compress);

                case 1: return this.Body.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int SlotCount
        {
            get { return 2; }
        }

        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdCompressPhrase, Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// The nullable Option parameter separates "not given" (null, which keeps Body) from
        /// "given", where even an empty Option replaces the body. The keyword is always this node's
        /// Compress, and TrackCopy records the link to the copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        public TdCompressPhrase Copy(Option<TdCompressBody>? body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateCompressPhrase(
                this.Compress,
                body != null ? body.Value : this.Body
                );

            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer to both the keyword and the optional body.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCompressPhrase(
                ctx.Apply(this.Compress),
                ctx.Apply(this.Body)
                );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<TdCompressPhrase, Builder>
        {
            protected override TdCompressPhrase CreateErrorNode(ref LocationInfo location) { return new TdCompressPhrase(ref location); }
            protected override TdCompressPhrase CreateErrorNode(Sequence<PlainAtom> text) { return new TdCompressPhrase(text); }
            public override Builder CreateBuilder(TdCompressPhrase node) { return new Builder(node); }
        }

        #region Serialization
        static readonly long uniqueKey = 639276723623449346L;

        /// <summary>
        /// Exported for MEF discovery and keyed by uniqueKey; CreateObject reads the keyword and
        /// then the Option in the order WriteChildren wrote them, and it skips validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer : Compound.CompoundSerializer<TdCompressPhrase>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdCompressPhrase node, SerializerContext ctx)
            {
                ctx.Write(node.Compress);
                node.Body.Serialize(ctx);
            }

            protected override TdCompressPhrase CreateObject(SerializerContext ctx)
            {
                return new TdCompressPhrase(
                    (TdKeyword)ctx.Read(),
                    Option<TdCompressBody>.Read(ctx),
                    0
                    );
            }
        }
        #endregion
        /// <summary>
        /// Holds the body in a Member that keeps either a value or a nested builder; the keyword
        /// has no member in this builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TdCompressPhrase>
        {
            BaseBuilder.Member<TdCompressBody> body;

            public Builder(TdCompressPhrase origin = null)
                : base(origin)
            {
                if ((origin != null))
                {
                    // Only a body that is present is copied, so for an origin without a body the
                    // member stays unset.
                    if (origin.Body.HasValue) this.body.Value = origin.Body.Value;
                }
            }

            public override int TypeId { get { return TdConstants.CompressPhrase; } }
            public TdCompressBody Body
            {
                get { return body.Value; }
                set { body.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a typed body builder created by the given factory and stored in the body
            /// member, so BuildImpl builds it.
            /// </summary>
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdCompressBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.body); }
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdCompressBody
            { this.body.SetBuilder(builder, this); }
            /// <summary>
            /// Exposes the body member by reference through a lambda returning ref b.body.
            /// </summary>
            public MemberProxy<TdCompressBody> GetBodySlot()
            { return CreateMemberProxy(this, b => ref b.body); }

            protected override TdCompressPhrase BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Trying to update a node.
                    var origin = (TdCompressPhrase)this.Origin;
                    // With an origin, the body is always wrapped by Option.New and passed on, so
                    // Copy replaces the body instead of keeping it; the member's builder, when
                    // set, wins over its value.
                    return origin.Copy(
                        body: Option.New(this.body.Builder?.Build() ?? this.body.Value)
                        , trackerTokenSource: CopyTrackerToken
                        );
                }

                // Create a new node.
                try
                {
                    // For a new node, TdEmit.CompressPhrase receives only the body and the
                    // comments.
                    return TdEmit.Instance.CompressPhrase(
                        body: this.body.Builder?.Build() ?? this.body.Value
                        , comments: this.Comments
                        );
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // exception GetMissingMemberException builds.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
