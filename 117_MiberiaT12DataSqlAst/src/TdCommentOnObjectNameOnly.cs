/*
 * Represents a comment target made of an object name alone, as a syntax node with a single SqlName
 * child. Nodes come from validating internal constructors, which throw ArgumentNullException when
 * the name is null, or from error constructors that record only a location or raw text. The slot
 * members expose the one child to generic tree walkers, and Copy and Replace rebuild the node
 * through TdEmit. The nested Serializer writes and reads the name. The Builder collects a name and
 * produces a node either by copying its origin node or by emitting a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCommentOnObjectNameOnly : TdCompound, ISqlCommentType
    {
        public readonly SqlName ObjectName;
        public const string NodeName = @"CommentOnObjectNameOnly";
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// The empty string stands for the absence of a keyword, unlike TdObjectName, which returns
        /// its keyword text here.
        /// </summary>
        public string GetCommentType() => string.Empty;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null name throws before
        /// the protected constructor stores anything. The false branch of the conditional is never
        /// reached, because validation either returns true or throws. The trailing 0 only picks the
        /// overload that assigns the field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCommentOnObjectNameOnly(SqlName objectName) : this(MemberValidation(objectName) ? objectName : default(SqlName), 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName objectName)
        {
            // Holds the name of the null member so that the exception's parameter name points at
            // it.
            String missing = null;
            if (objectName == default(SqlName))
                missing = "ObjectName";

            if (missing != null)
                throw new ArgumentNullException(missing, "TdCommentOnObjectNameOnly must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the name without validation. The Serializer also calls this overload, so a null
        /// read from the stream is kept as is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCommentOnObjectNameOnly(SqlName objectName, int __filler) : base(0)

        {
            ObjectName = objectName;
        }

        /// <summary>
        /// Validates like the first constructor, and also hands the source location to the base
        /// with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCommentOnObjectNameOnly(SqlName objectName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(objectName) ? objectName : default(SqlName))
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCommentOnObjectNameOnly(ref LocationInfo locationInfo, SqlName objectName) : base(ref locationInfo, false)

        {
            ObjectName = objectName;
        }

        /// <summary>
        /// Takes isError from the caller and leaves ObjectName null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCommentOnObjectNameOnly(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCommentOnObjectNameOnly(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this to build an error node at a location, with isError true and
        /// ObjectName left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCommentOnObjectNameOnly(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCommentOnObjectNameOnly(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CommentOnObjectNameOnly;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            // Slot 0 is the only child, which matches SlotCount of 1. Any other index, including
            // negatives, throws ArgumentException.
            if (index == 0)
            {
                return slot.Fill(ObjectName);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on the first read of Factory and cached here for later reads.
        /// </summary>
        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdCommentOnObjectNameOnly, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdCommentOnObjectNameOnly, Builder>
        {
            protected override TdCommentOnObjectNameOnly CreateErrorNode(ref LocationInfo location)
            {
                return new TdCommentOnObjectNameOnly(ref location);
            }

            protected override TdCommentOnObjectNameOnly CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCommentOnObjectNameOnly(text);
            }

            public override Builder CreateBuilder(TdCommentOnObjectNameOnly node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// A null argument keeps the current ObjectName, so Copy cannot clear the child. For
        /// example, Copy() gives a node with the same name, while Copy(n) gives one holding n.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCommentOnObjectNameOnly Copy(SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var output = TdEmit.Instance.CreateCommentOnObjectNameOnly(objectName ?? ObjectName);
            TrackCopy(output, trackerTokenSource);
            return output;
        }

        /// <summary>
        /// Runs the replacer context over the child and emits a new node from the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCommentOnObjectNameOnly(ctx.Apply(ObjectName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        const Int64 uniqueKey = 639276723623444866; // CommentOnObjectNameOnly
        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCommentOnObjectNameOnly>
        {
            public override Int64 Key => uniqueKey;

            protected override void WriteChildren(TdCommentOnObjectNameOnly node, SerializerContext ctx)
            {
                ctx.Write(node.ObjectName);
            }

            /// <summary>
            /// Reads back the single name and calls the non-validating constructor, so
            /// MemberValidation is skipped on deserialization.
            /// </summary>
            protected override TdCommentOnObjectNameOnly CreateObject(SerializerContext ctx)
            {
                return new TdCommentOnObjectNameOnly((SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. It is either seeded from an origin node or starts
        /// empty, and BuildImpl turns its member into a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCommentOnObjectNameOnly>
        {
            /// <summary>
            /// Holds the name. It is set by value through ObjectName or by builder through
            /// SetObjectNameBuilder and GetObjectNameBuilder, and BuildImpl reads it with GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlName> objectName;

            public Builder(TdCommentOnObjectNameOnly origin = null) : base(origin)
            {
                if (origin != null)
                {
                    objectName.Value = origin.ObjectName;
                }
            }

            public override Int32 TypeId => TdConstants.CommentOnObjectNameOnly;

            public SqlName ObjectName
            {
                get => objectName.Value;
                // A null value throws before SetValue runs, so this property cannot clear the
                // member.
                set { objectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ObjectName value can't be null."), this); }
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                objectName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetObjectNameSlot()
            {
                // The lambda returns the field by ref, so the proxy works on this builder's own
                // member.
                return CreateMemberProxy(this, (builder) => ref builder.objectName);
            }

            /// <summary>
            /// With an origin, the result comes from Origin.Copy, so a null member falls back to
            /// the origin's name. Without an origin, TdEmit builds the node, and an
            /// ArgumentNullException for a missing member is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TdCommentOnObjectNameOnly BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(objectName.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.CommentOnObjectNameOnly(objectName.GetValue());
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
