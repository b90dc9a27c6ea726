/*
 * Represents a composite partitioning clause as an immutable syntax node with four children in a
 * fixed order: a hash scheme, the SubPartition keyword, the By keyword and a range scheme. The
 * internal constructors run MemberValidation first, so a null child raises ArgumentNullException
 * naming that member. The protected constructors only assign fields, and they serve error nodes,
 * text nodes and deserialization. GetSlot, the Serializer and Replace all walk the children in the
 * same order, so changing that order in one place requires changing it in the others. The nested
 * Builder edits the two scheme children and rebuilds through Copy or SyEmit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    public class SyCompositePartitioningScheme : SyCompound, ISyPartitionSpecification
    {
        /// <summary>
        /// Slot 0. It is non-null on nodes made through the validating constructors, but it stays
        /// null on error, text and atom nodes, whose constructors assign no children.
        /// </summary>
        public readonly SyHashPartitioningScheme HashPartitioningScheme;

        /// <summary>
        /// Slot 1. The Builder has no setter for it, so a builder with an origin always keeps the
        /// origin's keyword.
        /// </summary>
        public readonly SyKeyword SubPartition;

        /// <summary>
        /// Slot 2, typed as the shared ANSI keyword rather than a Sybase one. Like SubPartition,
        /// the Builder cannot edit it.
        /// </summary>
        public readonly SqlKeyword By;

        /// <summary>
        /// Slot 3, the last child in slot, serialization and replace order.
        /// </summary>
        public readonly SyRangePartitioningScheme RangePartitioningScheme;

        public const string NodeName = "CompositePartitioningScheme";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static SyCompositePartitioningScheme.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's serialization key.
        /// </summary>
        private const long uniqueKey = 639276723919624030L;

        /// <summary>
        /// MemberValidation runs inside the chained this(...) call, so the check happens before any
        /// field is set. It either throws or returns true, so the ternary always passes
        /// hashPartitioningScheme on unchanged. The trailing 0 only selects the protected
        /// non-validating overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyCompositePartitioningScheme(SyHashPartitioningScheme hashPartitioningScheme, SyKeyword subPartition, SqlKeyword by, SyRangePartitioningScheme rangePartitioningScheme) : this(MemberValidation(hashPartitioningScheme, subPartition, by, rangePartitioningScheme) ? hashPartitioningScheme : null, subPartition, by, rangePartitioningScheme, 0)
        {
        }

        /// <summary>
        /// Picks the first null argument in child order and throws with that member's name. For
        /// example, with a non-null hash scheme, a non-null SubPartition and a null By,
        /// propertyName becomes "By"; the range scheme is not checked in that case.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SyHashPartitioningScheme hashPartitioningScheme, SyKeyword subPartition, SqlKeyword by, SyRangePartitioningScheme rangePartitioningScheme)
        {
            var propertyName = hashPartitioningScheme == null ? "HashPartitioningScheme" : subPartition == null ? "SubPartition" : by == null ? "By" : rangePartitioningScheme == null ? "RangePartitioningScheme" : null;
            if (propertyName != null)
                throw new ArgumentNullException(propertyName, "SyCompositePartitioningScheme must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields without any null checks. It is reached from the validating
        /// constructor and also directly from Serializer.CreateObject, so deserialized children are
        /// not validated.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCompositePartitioningScheme(SyHashPartitioningScheme hashPartitioningScheme, SyKeyword subPartition, SqlKeyword by, SyRangePartitioningScheme rangePartitioningScheme, int __filler)
          : base(0)
        {
            this.HashPartitioningScheme = hashPartitioningScheme;
            this.SubPartition = subPartition;
            this.By = by;
            this.RangePartitioningScheme = rangePartitioningScheme;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but it also records the source
        /// location passed by reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyCompositePartitioningScheme(SyHashPartitioningScheme hashPartitioningScheme, SyKeyword subPartition, SqlKeyword by, SyRangePartitioningScheme rangePartitioningScheme, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(hashPartitioningScheme, subPartition, by, rangePartitioningScheme) ? hashPartitioningScheme : null, subPartition, by, rangePartitioningScheme)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, giving a well-formed node with a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCompositePartitioningScheme(ref LocationInfo locationInfo, SyHashPartitioningScheme hashPartitioningScheme, SyKeyword subPartition, SqlKeyword by, SyRangePartitioningScheme rangePartitioningScheme) : base(ref locationInfo, false)
        {
            this.HashPartitioningScheme = hashPartitioningScheme;
            this.SubPartition = subPartition;
            this.By = by;
            this.RangePartitioningScheme = rangePartitioningScheme;
        }

        /// <summary>
        /// Sets only the location and the given error flag; all four children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCompositePartitioningScheme(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode(text) calls this, and no
        /// children are assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyCompositePartitioningScheme(Sequence<PlainAtom> text)
           : base(text)
        {
        }

        /// <summary>
        /// Always passes true as the error flag. NodeFactory.CreateErrorNode(ref location) uses
        /// this.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyCompositePartitioningScheme(ref LocationInfo locationInfo)
         : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom and assigns no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCompositePartitioningScheme(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Same id as Builder.TypeId, so a builder and the node it produces report the same kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SyConstants.CompositePartitioningScheme;
            }
        }

        /// <summary>
        /// Exposes children by position for generic tree walks. Indexes 0 to 3 match SlotCount and
        /// the order used by the Serializer and Replace. Any other index, negative ones included,
        /// throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.HashPartitioningScheme);
                case 1:
                    return slot.Fill(this.SubPartition);
                case 2:
                    return slot.Fill(this.By);
                case 3:
                    return slot.Fill(this.RangePartitioningScheme);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Returns the shared NodeFactory, which makes error nodes and builders for this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SyCompositePartitioningScheme, SyCompositePartitioningScheme.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new SyCompositePartitioningScheme.NodeFactory());
            }
        }

        /// <summary>
        /// Emits a new node through SyEmit, replacing only the scheme arguments that are non-null;
        /// both keywords always come from this node. Because null means keep the current child,
        /// Copy cannot clear a child. TrackCopy then links the copy to this node using the optional
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SyCompositePartitioningScheme Copy(SyHashPartitioningScheme hashPartitioningScheme = null, SyRangePartitioningScheme rangePartitioningScheme = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SyCompositePartitioningScheme node = SyEmit.Instance.CreateCompositePartitioningScheme(hashPartitioningScheme ?? this.HashPartitioningScheme, this.SubPartition, this.By, rangePartitioningScheme ?? this.RangePartitioningScheme);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer context to each of the four children in slot order and emits a new
        /// node from the results. Unlike Copy and the Builder, this path can swap the keywords as
        /// well.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateCompositePartitioningScheme(ctx.Apply<SyHashPartitioningScheme>(this.HashPartitioningScheme), ctx.Apply<SyKeyword>(this.SubPartition), ctx.Apply<SqlKeyword>(this.By), ctx.Apply<SyRangePartitioningScheme>(this.RangePartitioningScheme));
        }

        /// <summary>
        /// Supplies the generic Factory with error nodes and builders. Both error paths produce
        /// nodes with no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyCompositePartitioningScheme, SyCompositePartitioningScheme.Builder>
        {
            protected override SyCompositePartitioningScheme CreateErrorNode(ref LocationInfo location)
            {
                return new SyCompositePartitioningScheme(ref location);
            }

            protected override SyCompositePartitioningScheme CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyCompositePartitioningScheme(text);
            }

            public override SyCompositePartitioningScheme.Builder CreateBuilder(SyCompositePartitioningScheme node)
            {
                return new SyCompositePartitioningScheme.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it without explicit registration.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SyCompositePartitioningScheme>
        {
            public override long Key
            {
                get
                {
                    return SyCompositePartitioningScheme.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SyCompositePartitioningScheme node, SerializerContext ctx)
            {
                ctx.Write<SyHashPartitioningScheme>(node.HashPartitioningScheme);
                ctx.Write<SyKeyword>(node.SubPartition);
                ctx.Write<SqlKeyword>(node.By);
                ctx.Write<SyRangePartitioningScheme>(node.RangePartitioningScheme);
            }

            /// <summary>
            /// Reads the four children back in the order WriteChildren wrote them. It uses the
            /// non-validating constructor, so a null read value is stored as is.
            /// </summary>
            protected override SyCompositePartitioningScheme CreateObject(SerializerContext ctx)
            {
                return new SyCompositePartitioningScheme((SyHashPartitioningScheme)ctx.Read(), (SyKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SyRangePartitioningScheme)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable editor for the hash and range schemes. The two keywords are not exposed, so they
        /// come from the origin or from SyEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyCompositePartitioningScheme>
        {
            /// <summary>
            /// Each member can hold either a plain value or a child builder; BuildImpl prefers the
            /// builder's result for the hash scheme.
            /// </summary>
            private Member<SyHashPartitioningScheme> hashPartitioningScheme;
            private Member<SyRangePartitioningScheme> rangePartitioningScheme;

            /// <summary>
            /// With an origin, both members are seeded from it, so untouched values carry over into
            /// the build. Without one, the members start empty.
            /// </summary>
            public Builder(SyCompositePartitioningScheme origin = null)
                : base((origin))
            {
                if (origin != null)
                {
                    hashPartitioningScheme.Value = origin.HashPartitioningScheme;
                    rangePartitioningScheme.Value = origin.RangePartitioningScheme;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SyConstants.CompositePartitioningScheme;
                }
            }

            /// <summary>
            /// The setter rejects null at once with ArgumentNullException instead of failing at
            /// build time.
            /// </summary>
            public SyHashPartitioningScheme HashPartitioningScheme
            {
                get
                {
                    return hashPartitioningScheme.Value;
                }
                set
                {
                    hashPartitioningScheme.SetValue(value ?? throw new ArgumentNullException("value", "HashPartitioningScheme value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a child builder from the given factory and stores it in the hash member,
            /// where BuildImpl later builds it.
            /// </summary>
            public TBuilder GetHashPartitioningSchemeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SyHashPartitioningScheme where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SyHashPartitioningScheme, TNode, TBuilder>(factory, ref hashPartitioningScheme);
            }
            public SyHashPartitioningScheme.Builder GetHashPartitioningSchemeBuilder()
            {
                return GetHashPartitioningSchemeBuilder<SyHashPartitioningScheme, SyHashPartitioningScheme.Builder>(SyHashPartitioningScheme.Factory);
            }

            public void SetHashPartitioningSchemeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SyHashPartitioningScheme
            {
                hashPartitioningScheme.SetBuilder((IAstBuilder<SyHashPartitioningScheme>)builder, this);
            }

            /// <summary>
            /// The lambda returns the field by ref, so reads and writes through the proxy act on
            /// this builder's own member.
            /// </summary>
            public MemberProxy<SyHashPartitioningScheme> GetHashPartitioningSchemeSlot()
            {
                return BaseBuilder.CreateMemberProxy<SyCompositePartitioningScheme.Builder, SyHashPartitioningScheme>(
                    this, (SyCompositePartitioningScheme.Builder owner) => ref owner.hashPartitioningScheme);
            }

            public SyRangePartitioningScheme RangePartitioningScheme
            {
                get
                {
                    return rangePartitioningScheme.Value;
                }
                set
                {
                    rangePartitioningScheme.SetValue(value ?? throw new ArgumentNullException("value", "RangePartitioningScheme value can't be null."), this);
                }
            }

            public TBuilder GetRangePartitioningSchemeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SyRangePartitioningScheme where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SyRangePartitioningScheme, TNode, TBuilder>(factory, ref rangePartitioningScheme);
            }
            public SyRangePartitioningScheme.Builder GetRangePartitioningSchemeBuilder()
            {
                return GetRangePartitioningSchemeBuilder<SyRangePartitioningScheme, SyRangePartitioningScheme.Builder>(SyRangePartitioningScheme.Factory);
            }

            public void SetRangePartitioningSchemeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SyRangePartitioningScheme
            {
                rangePartitioningScheme.SetBuilder((IAstBuilder<SyRangePartitioningScheme>)builder, this);
            }

            public MemberProxy<SyRangePartitioningScheme> GetRangePartitioningSchemeSlot()
            {
                return BaseBuilder.CreateMemberProxy<SyCompositePartitioningScheme.Builder, SyRangePartitioningScheme>(
                    this, (SyCompositePartitioningScheme.Builder owner) => ref owner.rangePartitioningScheme);
            }

            /// <summary>
            /// With an origin, the node is built through Copy: the hash scheme comes from its child
            /// builder if one is set, otherwise from the stored value, and the range scheme comes
            /// from GetValue. Without an origin, SyEmit receives the range scheme first, then the
            /// hash scheme, then the comments. An ArgumentNullException from that call is passed to
            /// GetMissingMemberException, and its result is thrown.
            /// </summary>
            protected override SyCompositePartitioningScheme BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.hashPartitioningScheme.Builder?.Build() ?? this.hashPartitioningScheme.Value, this.rangePartitioningScheme.GetValue(), this.CopyTrackerToken);
                try
                {
                    return SyEmit.Instance.CompositePartitioningScheme(this.rangePartitioningScheme.GetValue(), this.hashPartitioningScheme.Builder?.Build() ?? this.hashPartitioningScheme.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
