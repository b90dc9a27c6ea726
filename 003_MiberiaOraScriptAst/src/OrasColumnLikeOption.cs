using System;
using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;using System.Text.RegularExpressions;

namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// Represents the <see cref="NodeName"/>.
    /// </summary>
    public class OrasColumnLikeOption : OrasColumnOption
    {
        /// <summary>
        /// The <c>Like</c> child node.
        /// </summary>
        public readonly OrasLikeClause Like;

        /// <summary>
        /// Name used by the summary cref of this class; changing it changes the documented node
        /// name only, not the type id or serializer key.
        /// </summary>
        public const string NodeName = "ColumnLikeOption";

        /// <summary>
        /// Created lazily by Factory; two threads may each build one, and the last assignment wins.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnLikeOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnLikeOption(OrasLikeClause like) : this(MemberValidation(like) ? like : default(OrasLikeClause), 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer so a null child throws before any base
        /// constructor work is done. Returns true only so it can sit in a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OrasLikeClause like)
        {
            // A null Like reports "Like" as the parameter name, matching the public field rather
            // than the constructor argument.
            var paramName = like == null ? nameof(Like) : default;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"{nameof(OrasColumnLikeOption)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnLikeOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnLikeOption(OrasLikeClause like, int __filler) : base(0)
        {
            // No null check here; this path is used by deserialization and trusts the stream to
            // supply a non-null child.
            this.Like = like;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnLikeOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnLikeOption(OrasLikeClause like, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(like) ? like : default(OrasLikeClause))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnLikeOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnLikeOption(ref LocationInfo locationInfo, OrasLikeClause like) : base(ref locationInfo, false)
        {
            this.Like = like;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnLikeOption"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnLikeOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a new invalid instance of the <see cref="OrasColumnLikeOption" /> class from <paramref name="text"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnLikeOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates a new invalid instance of the <see cref="OrasColumnLikeOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnLikeOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnLikeOption"  /> class representing <paramref name="node"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnLikeOption(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type id shared with Builder.TypeId; the two must stay equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.ColumnLikeOption;

        /// <summary>
        /// Slot 0 is the only child; SlotCount must match the highest index handled here plus one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Like);
            }

            // Any index other than 0, including negative ones, is rejected.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Provides access to the factory instance used to create new or modified instances of this node type and its builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OrasColumnLikeOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The text argument is passed down to Like.Copy, so the override applies to the nested
        /// clause, not to this node. The copy is then linked to this node through the tracker
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasColumnLikeOption Copy(OrasLiteralExpr text = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Built through OrasEmit rather than a constructor, so the child copy goes through the
            // same creation path as new nodes.
            OrasColumnLikeOption newNode = OrasEmit.Instance.CreateColumnLikeOption(this.Like.Copy(text, trackerTokenSource));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Rebuilds this node from the replaced child. A new node is returned even if Apply hands
        /// back the same child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateColumnLikeOption(ctx.Apply(Like));
        }

        /// <summary>
        /// Provides a factory for <see cref="OrasColumnLikeOption"/> nodes and builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OrasColumnLikeOption, Builder>
        {
            /// <summary>
            /// Error nodes from a location go through the constructor that passes isError true to
            /// the base.
            /// </summary>
            protected override OrasColumnLikeOption CreateErrorNode(ref LocationInfo location)
            {
                return new OrasColumnLikeOption(ref location);
            }

            protected override OrasColumnLikeOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasColumnLikeOption(text);
            }

            public override Builder CreateBuilder(OrasColumnLikeOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Implements serialization and de-serialization of <see cref="OrasColumnLikeOption" /> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasColumnLikeOption>
        {
            /// <summary>
            /// This serializer's globally unique type key: a constant identifying
            /// the type uniquely. Must be stable across all instances, including
            /// different versions of the application.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Identifies this node type in serialized data. Changing it makes previously written
            /// data unreadable as this type.
            /// </summary>
            private const long uniqueKey = 639276724017962316L;

            protected override void WriteChildren(OrasColumnLikeOption node, SerializerContext ctx)
            {
                // The single child is written here; CreateObject must read the same number of
                // values in the same order.
                ctx.Write(node.Like);
            }

            protected override OrasColumnLikeOption CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor. A null read from the stream is stored as
                // is.
                return new OrasColumnLikeOption((OrasLikeClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents a new or modified <see cref="OrasColumnLikeOption" /> instance
        /// during a <see cref="OrasCompound.Replacer" /> operation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OrasColumnLikeOption>
        {
            /// <summary>
            /// Holds either a value or a nested builder for Like; it is read back through GetValue
            /// when the node is built.
            /// </summary>
            private BaseBuilder.Member<OrasLikeClause> like;

            /// <summary>
            /// Initializes a new instance of the
            /// <see cref="OrasColumnLikeOption.Builder"/> class.
            /// </summary>
            public Builder(OrasColumnLikeOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder from the origin so an unmodified builder reproduces the
                    // same child.
                    like.Value = origin.Like;
                }
            }

            public override int TypeId => Miberia.Ora.Script.Ast.OrasConstants.ColumnLikeOption;

            /// <summary>
            /// Gets or sets the new value of the <see cref="OrasColumnLikeOption.Like" /> child node.
            /// </summary>
            public OrasLikeClause Like
            {
                get
                {
                    return this.like.Value;
                }
                set
                {
                    // Null is rejected here so a missing child surfaces at assignment rather than
                    // at build time.
                    this.like.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Like)} value can't be null."), this);
                }
            }

            public TBuilder GetLikeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasLikeClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Yields a nested builder for the child held in this member, so the child can be
                // edited in place.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasLikeClause, TNode, TBuilder>(factory, ref this.like);
            }

            public void SetLikeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OrasLikeClause
            {
                // The cast requires the builder to also implement IAstBuilder of OrasLikeClause;
                // otherwise it throws InvalidCastException.
                like.SetBuilder((IAstBuilder<OrasLikeClause>)builder, this);
            }

            public MemberProxy<OrasLikeClause> GetLikeSlot()
            {
                // The proxy gets the member by ref, so writes through it change this builder.
                return CreateMemberProxy(this, builder => ref builder.like);
            }

            protected override OrasColumnLikeOption BuildImpl()
            {
                try
                {
                    // A Like that was never set leaves GetValue null, and ColumnLikeOption then
                    // raises ArgumentNullException.
                    return OrasEmit.Instance.ColumnLikeOption(like.GetValue());
                }
                catch (ArgumentNullException nre)
                {
                    // Rethrows the null-argument failure as the builder's missing-member error,
                    // keeping the original as context.
                    throw this.GetMissingMemberException(nre);
                }
            }
        }
    }
}
