/*
 * Defines an immutable syntax-tree node with one child, SequenceData, which is either a
 * TdCollectColumnSingleData node or a SqlKeyword. Nodes come from several places: the internal
 * validating constructors, TdEmit (reached from Copy, Replace and the nested Builder), the
 * Serializer when reading, and NodeFactory, which makes error nodes from a location or from raw
 * text. The generic AST layer reads the child through GetSlot and SlotCount. The Builder starts
 * empty or from an existing node, lets a caller change the child directly or through a child
 * builder, and then produces a new node without touching the origin.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.Serialization;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;

    public class TdCollectColumnSequenceData : TdCompound
    {
        /// <summary>
        /// Throws ArgumentNullException when the Choice holds no value and otherwise returns true.
        /// The constructors' ternary therefore either throws or passes sequenceData through
        /// unchanged; its default branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> sequenceData)
        {
            if (sequenceData.Value == null) throw new ArgumentNullException("SequenceData", "TdCollectColumnSequenceData must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validating constructor: after the null check it forwards to the protected overload whose
        /// trailing int only selects that overload and is not used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollectColumnSequenceData(Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> sequenceData) : this(MemberValidation(sequenceData) ? sequenceData : default, 0) { }

        /// <summary>
        /// Runs the same null check, then forwards to the location-carrying constructor, which
        /// tells the base the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollectColumnSequenceData(Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> sequenceData, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sequenceData) ? sequenceData : default) { }

        /// <summary>
        /// Stores the child with no null check. Serializer.CreateObject reaches this overload by
        /// passing 0, so a deserialized node skips MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectColumnSequenceData(Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> sequenceData, int __filler)
                : base(0)
        {
            this.SequenceData = sequenceData;
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectColumnSequenceData(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> sequenceData)
                : base(ref locationInfo, false)
        {
            this.SequenceData = sequenceData;
        }

        /// <summary>
        /// Sets no child, so SequenceData keeps its default; isError goes to the base unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectColumnSequenceData(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Error node built from raw source text, with no child set; NodeFactory.CreateErrorNode
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCollectColumnSequenceData(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                : base(text)
        {
            
        }

        /// <summary>
        /// Error-node constructor: passes true as the base error flag and sets no child.
        /// NodeFactory calls it with the failing location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCollectColumnSequenceData(ref Zenletia.Common.AST.LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectColumnSequenceData(Zenletia.Common.AST.PlainAtom node)
                : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.CollectColumnSequenceData; } }

        /// <summary>
        /// Maps slot indexes to children for the generic tree layer. Index 0 fills the slot from
        /// SequenceData and any other index throws, so this must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            { switch (index) {
                case 0: return this.SequenceData.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            } }
        }

        public readonly Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> SequenceData;

        /// <summary>
        /// Equals the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        public const string NodeName = "CollectColumnSequenceData";

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdCollectColumnSequenceData, TdCollectColumnSequenceData.Builder>
        {
            protected override TdCollectColumnSequenceData CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdCollectColumnSequenceData(ref location);
            }

            protected override TdCollectColumnSequenceData CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdCollectColumnSequenceData(text);
            }

            public override TdCollectColumnSequenceData.Builder CreateBuilder(TdCollectColumnSequenceData node)
            {
                return new TdCollectColumnSequenceData.Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on first read and cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdCollectColumnSequenceData, TdCollectColumnSequenceData.Builder> Factory
        {
            get { return factory ?? (factory = new TdCollectColumnSequenceData.NodeFactory()); }
        }
        private static TdCollectColumnSequenceData.NodeFactory factory = null;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization layer can find it.
        /// Key is the identifier this serializer reports for the node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCollectColumnSequenceData>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            private const long uniqueKey = 639276723623956096L;

            /// <summary>
            /// Writes the single child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(TdCollectColumnSequenceData node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.SequenceData.Serialize(ctx);
            }

            /// <summary>
            /// Rebuilds the node through the non-validating constructor from the Choice read out of
            /// the context.
            /// </summary>
            protected override TdCollectColumnSequenceData CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdCollectColumnSequenceData(Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returns a new node made by TdEmit rather than changing this one, then passes the new
        /// node and the optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCollectColumnSequenceData Copy(Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> sequenceData = default(Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Choice whose Kind is 0, as the parameter default gives, keeps this node's
            // SequenceData; any other Kind replaces it.
            TdCollectColumnSequenceData newNode = TdEmit.Instance.CreateCollectColumnSequenceData(sequenceData.Kind == 0 ? this.SequenceData : sequenceData);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Builds a new node from the child as returned by ctx.Apply, so a replacement made below
        /// this node yields a new parent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCollectColumnSequenceData(ctx.Apply(this.SequenceData));
        }

        /// <summary>
        /// Mutable counterpart of the node. It holds a plain Choice value and, once requested, a
        /// child builder for it, and BuildImpl turns that state into a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdCollectColumnSequenceData>
        {
            private Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> sequenceData;
            /// <summary>
            /// Created lazily by SequenceDataBuilder from the current value. While it is non-null,
            /// BuildImpl builds it and ignores the plain sequenceData.
            /// </summary>
            private Zenletia.Common.AST.ChoiceBuilder<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> sequenceDataBuilder;

            /// <summary>
            /// With an origin, the builder starts from the origin's child, so building with no
            /// changes goes through Copy and reproduces it.
            /// </summary>
            public Builder(TdCollectColumnSequenceData origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.sequenceData = origin.SequenceData;
                }
            }

            public override int TypeId { get { return TdConstants.CollectColumnSequenceData; } }

            public Zenletia.Common.AST.ChoiceBuilder<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> SequenceDataBuilder
            {
                get { return this.sequenceDataBuilder ?? (this.sequenceDataBuilder = this.CreateChoiceBuilder(this.sequenceData)); }
            }

            public Zenletia.Common.AST.Choice<TdCollectColumnSingleData, Miberia.AnsiSql.AST.SqlKeyword> SequenceData
            {
                get { return this.sequenceData; }

                // The null check only runs for builders without an origin. Assigning marks the
                // builder modified and drops any child builder, so the next BuildImpl uses this
                // value rather than that builder's output.
                set
                {
                    if (this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "SequenceData value can't be null.");
                    this.sequenceData = value;
                    this.SetModified();
                    this.sequenceDataBuilder = null;
                }
            }

            protected override TdCollectColumnSequenceData BuildImpl()
            {
                // With an origin, the result is a copy of it that carries the builder's
                // CopyTrackerToken. Otherwise TdEmit creates a fresh node, and an
                // ArgumentNullException for a missing child becomes the builder's missing-member
                // exception. In both paths a pending child builder is built first and its result
                // is stored back into sequenceData.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(sequenceData: this.sequenceDataBuilder != null ? this.sequenceData = this.sequenceDataBuilder.Build() : this.sequenceData, trackerTokenSource: this.CopyTrackerToken);
                }
                try { return TdEmit.Instance.CollectColumnSequenceData(sequenceData: this.sequenceDataBuilder != null ? this.sequenceData = this.sequenceDataBuilder.Build() : this.sequenceData); } catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
