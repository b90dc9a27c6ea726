/*
 * Defines an immutable syntax-tree node for a metadata clause: a keyword, a left parenthesis, a
 * single-access metadata type and a right parenthesis. Constructors that take members validate
 * them in that order before assigning the read-only fields. GetSlot, SlotCount, Replace and the
 * Serializer all handle the four children in that same order. Only the metadata type can be
 * edited. Copy and the nested Builder expose no other member, and a fresh Builder passes just the
 * metadata type and its Comments to TdsEmit.TptMetadata.
 */
#pragma warning disable

using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Node definition for the tpt, T12Data production T12Data:TPT:Metadata:TptMetadata.
    /// {{Metadata T12Data:TPT:Metadata:Metadata}LPar T12Data:TPT:Metadata:LPar}<!--
    /// -->{T12Data:TPT:Metadata:MetadataType:MetadataType}RPar T12Data:TPT:Metadata:RPar}<br/>
    /// * T12Data:TPT:Metadata:Metadata = TdsKeyword
    ///&nbsp;&nbsp;&nbsp;&nbsp;TPT metadata keyword.<br/>
    /// * T12Data:TPT:Metadata:LPar = TdsPunctuator
    ///&nbsp;&nbsp;&nbsp;&nbsp;Left parenthesis.<br/>
    /// * T12Data:TPT:Metadata:MetadataType:MetadataType = TdsSingleAccess
    ///&nbsp;&nbsp;&nbsp;&nbsp;Metadata type.<br/>
    /// * T12Data:TPT:Metadata:RPar = TdsPunctuator
    ///&nbsp;&nbsp;&nbsp;&nbsp;Right parenthesis.
    /// </summary>
    public class TdsTptMetadata : TdsCompound, ITptAst
    {
        /// <summary>
        /// The node name as it is accessed from the AST.
        /// </summary>
        public const string NodeName = "TptMetadata";

        /// <summary>
        /// TPT metadata keyword
        /// </summary>
        public readonly TdsKeyword Metadata;

        /// <summary>
        /// Left parenthesis
        /// </summary>
        public readonly TdsPunctuator Lpar;

        /// <summary>
        /// Metadata type
        /// </summary>
        public readonly TdsSingleAccess MetadataType;

        /// <summary>
        /// Right parenthesis
        /// </summary>
        public readonly TdsPunctuator Rpar;

        #region Node definition members

        /// <summary>
        /// Validation runs inside the initializer argument because statements can't come before the
        /// chained call. It throws or returns true, so metadata passes through unchanged into the
        /// field-assigning overload chosen by the trailing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptMetadata(
            TdsKeyword metadata,
            TdsPunctuator lpar,
            TdsSingleAccess metadataType,
            TdsPunctuator rpar
            )
            : this(MemberValidation(metadata, lpar, metadataType, rpar) ? metadata : default, lpar, metadataType, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword metadata,
            TdsPunctuator lpar,
            TdsSingleAccess metadataType,
            TdsPunctuator rpar
            )
        {
            // The first null member in declaration order is named. For example, if both lpar and
            // rpar are null, the exception reports "Lpar".
            string paramName =
                metadata is null ? "Metadata" :
                lpar is null ? "Lpar" :
                metadataType is null ? "MetadataType" :
                rpar is null ? "Rpar" : null;

            if (paramName is not null)
                throw new ArgumentNullException(
                     paramName,
                     "TdsTptMetadata must not contain null members."
                     );

            return true;
        }

        /// <summary>
        /// Assigns all four fields without checks, and the int parameter only distinguishes the
        /// signature. The Serializer builds through this overload, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptMetadata(
            TdsKeyword metadata,
            TdsPunctuator lpar,
            TdsSingleAccess metadataType,
            TdsPunctuator rpar,
            int __filler
            )
            : base(0)
        {
            this.Metadata = metadata;
            this.Lpar = lpar;
            this.MetadataType = metadataType;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Uses the same validate-then-chain pattern as the first constructor, also carrying the
        /// source location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptMetadata(
            TdsKeyword metadata,
            TdsPunctuator lpar,
            TdsSingleAccess metadataType,
            TdsPunctuator rpar,
            ref LocationInfo locationInfo
            )
            : this(ref locationInfo, MemberValidation(metadata, lpar, metadataType, rpar) ? metadata : default, lpar, metadataType, rpar)
        {
        }

        /// <summary>
        /// Location comes first so this signature differs from the internal one. The base receives
        /// false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptMetadata(
            ref LocationInfo locationInfo,
            TdsKeyword metadata,
            TdsPunctuator lpar,
            TdsSingleAccess metadataType,
            TdsPunctuator rpar
            )
            : base(ref locationInfo, false)
        {
            this.Metadata = metadata;
            this.Lpar = lpar;
            this.MetadataType = metadataType;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Creates a memberless node at a location with a caller-chosen error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptMetadata(
            ref LocationInfo locationInfo,
            bool isError
            )
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptMetadata(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptMetadata(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Prototype constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptMetadata(PlainAtom node) : base(node)
        {
        }

        #endregion Node definition members

        #region Structural services implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TptMetadata; } }

        /// <summary>
        /// Children are returned in syntactic order, indexes 0 to 3, and anything else throws,
        /// which matches SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Metadata);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.MetadataType);
                case 3: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, rewriting passes all four children through the context, so the keyword
            // and parentheses can be replaced here too.
            return TdsEmit.Instance.CreateTptMetadata(
                ctx.Apply<TdsKeyword>(this.Metadata),
                ctx.Apply<TdsPunctuator>(this.Lpar),
                ctx.Apply<TdsSingleAccess>(this.MetadataType),
                ctx.Apply<TdsPunctuator>(this.Rpar)
                );
        }

        #endregion Structural services implementation

        #region Node factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<TdsTptMetadata, Builder> Factory
        {
            // The factory is created on first access and cached in the static field. The new
            // modifier hides the base Factory member.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates an updated copy of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptMetadata Copy(
            TdsSingleAccess metadataType = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // The keyword and both parentheses are always reused from this node. A null
            // metadataType keeps the current one, so Copy cannot clear it.
            var node = TdsEmit.Instance.CreateTptMetadata(
                this.Metadata,
                this.Lpar,
                metadataType is null ? this.MetadataType : metadataType,
                this.Rpar
                );

            // Links the new node to this one through the optional token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Supplies error-node and builder creation for the generic Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptMetadata, Builder>
        {
            protected override TdsTptMetadata CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptMetadata(ref location);
            }

            protected override TdsTptMetadata CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptMetadata(text);
            }

            public override Builder CreateBuilder(TdsTptMetadata node)
            {
                return new Builder(node);
            }
        }

        #endregion Node factory

        #region Source serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptMetadata>
        {
            /// <summary>
            /// The fixed key is returned by Key, and the order written below must stay in step with
            /// the order CreateObject reads.
            /// </summary>
            const long uniqueKey = 639276723739219789L;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdsTptMetadata node, SerializerContext ctx)
            {
                // The four children are written in declaration order, and CreateObject casts each
                // read back to the matching type in that order.
                ctx.Write<TdsKeyword>(node.Metadata);
                ctx.Write<TdsPunctuator>(node.Lpar);
                ctx.Write<TdsSingleAccess>(node.MetadataType);
                ctx.Write<TdsPunctuator>(node.Rpar);
            }

            protected override TdsTptMetadata CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so null children coming from the stream are
                // not rejected here.
                return new TdsTptMetadata(
                    (TdsKeyword)ctx.Read(),
                    (TdsPunctuator)ctx.Read(),
                    (TdsSingleAccess)ctx.Read(),
                    (TdsPunctuator)ctx.Read(),
                    0
                    );
            }
        }

        #endregion Source serialization

        #region Node mutator

        /// <summary>
        /// Defines a node with potential pending changes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptMetadata>
        {
            public Builder(TdsTptMetadata origin = null)
                : base(origin)
            {
                // Only the metadata type is tracked, and it is seeded from the origin. The other
                // children come from the origin when building through Copy.
                if (origin is not null)
                {
                    this.metadataType.Value = origin.MetadataType;
                }
            }

            public override int TypeId { get { return TdsConstants.TptMetadata; } }

            #region Dirty tracked members

            /// <summary>
            /// This Member wrapper backs the property, the nested-builder accessors and the slot
            /// proxy below, so all of them read and change the same state.
            /// </summary>
            BaseBuilder.Member<TdsSingleAccess> metadataType;
            public TdsSingleAccess MetadataType
            {
                get { return metadataType.Value; }
                // Null is always rejected here, whether or not there is an origin. A value stored
                // through SetValue is tied to this builder instance.
                set { metadataType.SetValue(value ?? throw new ArgumentNullException("value", $"MetadataType value can't be null."), this); }
            }
            /// <summary>
            /// Gets or creates a typed nested builder for the metadata type through the given
            /// factory, working on the shared member by reference.
            /// </summary>
            public TBuilder GetMetadataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<TdsSingleAccess, TNode, TBuilder>(factory, ref metadataType); }
            /// <summary>
            /// Installs an existing builder as the source of the metadata type instead of a fixed
            /// value.
            /// </summary>
            public void SetMetadataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess { metadataType.SetBuilder(builder, this); }
            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// metadataType directly without capturing the builder.
            /// </summary>
            public MemberProxy<TdsSingleAccess> GetMetadataTypeSlot() { return CreateMemberProxy(this, static @this => ref @this.metadataType); }

            #endregion Dirty tracked members

            #region Factory methods

            protected override TdsTptMetadata BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, building goes through Copy. The origin keeps its keyword and
                    // parentheses, and the copy tracker token is passed for tracking.
                    return Origin.Copy(metadataType.GetValue(), CopyTrackerToken);
                }
                else try
                {
                    // Without an origin, only the metadata type and the builder's Comments are
                    // given to the emitter.
                    return TdsEmit.Instance.TptMetadata(
                        metadataType.GetValue(), Comments
                        );
                }
                catch (ArgumentNullException x)
                {
                    // Any ArgumentNullException raised while emitting is replaced by the exception
                    // GetMissingMemberException produces.
                    throw GetMissingMemberException(x);
                }
            }

            #endregion Factory methods
        }

        #endregion Node mutator
    }
}

#pragma warning restore
