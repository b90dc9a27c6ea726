/*
 * Two syntax-tree node types, each holding a keyword, a USING keyword and a SqlName, in that child
 * order. Validating constructors reject any null child. Error constructors leave every child null.
 * GetSlot, the serializer and Replace all visit the children in the same 0-1-2 order, so a new
 * child must be added to all of them together. Copy and each Builder can only change the name; the
 * two keywords come from the existing node, or from TdEmit when a builder has no origin.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// A normal instance has all three children non-null. Instances made by the error constructors
    /// have no children set.
    /// </summary>
    public class TdCompressUsing : TdCompound
    {
        public readonly TdKeyword Compress;
        public readonly SqlKeyword Using;
        /// <summary>
        /// This is the only child that Copy and the Builder can replace. Compress and Using are
        /// never changed after construction.
        /// </summary>
        public readonly SqlName CompressUdf;
        public const string NodeName = "CompressUsing";

        /// <summary>
        /// A statement cannot run before a chained constructor call, so validation runs inside the
        /// argument expression. MemberValidation either throws or returns true, so the ternary
        /// always passes compress through and never null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCompressUsing(TdKeyword compress, SqlKeyword @using, SqlName compressUdf)
            : this(MemberValidation(compress, @using, compressUdf) ? compress : null, @using, compressUdf, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword compress, SqlKeyword @using, SqlName compressUdf)
        {
            // Checks run in child order, and only the first null is reported. For example, with
            // compress set and both @using and compressUdf null, the exception names "Using".
            var __firstTokenAssigned = @compress == null ? "Compress" :
                @using == null ? "Using" :
                compressUdf == null ? "CompressUdf" : null;
            if (__firstTokenAssigned != null)
            {
                throw new ArgumentNullException(__firstTokenAssigned, "TdCompressUsing must not contain null members.");
            }
            // The result only exists so the call can sit in the constructor initializer. Any
            // failure has already thrown.
            return true;
        }

        /// <summary>
        /// The int argument only selects this overload, and its value is ignored. This path assigns
        /// without validating, so callers must check the children first, as the validating
        /// constructor does. The serializer also calls it directly with whatever it reads.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressUsing(TdKeyword compress, SqlKeyword @using, SqlName compressUdf, int __filler) : base(0)
        {
            this.Compress = @compress;
            this.Using = @using;
            this.CompressUdf = compressUdf;
        }

        /// <summary>
        /// This is the validated path for nodes that carry source location. It fails in the same
        /// order as the location-free constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCompressUsing(TdKeyword compress, SqlKeyword @using, SqlName compressUdf, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(compress, @using, compressUdf) ? compress : null, @using, compressUdf)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking the node as well formed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressUsing(ref LocationInfo locationInfo, TdKeyword compress, SqlKeyword @using, SqlName compressUdf) : base(ref locationInfo, false)
        {
            this.Compress = @compress;
            this.Using = @using;
            this.CompressUdf = compressUdf;
        }

        /// <summary>
        /// Creates a node with location only. Every child stays null whichever isError value is
        /// passed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressUsing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// An error node built from raw text has no children. Code reading Compress, Using or
        /// CompressUdf must allow for null here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCompressUsing(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// A location-only node always marked as an error. NodeFactory uses it for error recovery.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCompressUsing(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressUsing(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.CompressUsing; } }

        /// <summary>
        /// Slot indices match SlotCount and the serializer order: 0 is Compress, 1 is Using, 2 is
        /// CompressUdf. Any index outside 0 to 2 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Compress);
                case 1: return slot.Fill(this.Using);
                case 2: return slot.Fill(this.CompressUdf);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        static NodeFactory factory;

        /// <summary>
        /// Created on first access and then reused for every later access.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdCompressUsing, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies the two error-node forms and a builder seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCompressUsing, Builder>
        {
            protected override TdCompressUsing CreateErrorNode(ref LocationInfo location)
            {
                return new TdCompressUsing(ref location);
            }

            protected override TdCompressUsing CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new TdCompressUsing(text);
            }

            public override TdCompressUsing.Builder CreateBuilder(TdCompressUsing node)
            {
                return new TdCompressUsing.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets a MEF container find this serializer as an
        /// ISerializerDelegate. Key tags this node type in the stream.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCompressUsing>
        {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject. Swapping either one
            /// would cast a child into the wrong field type.
            /// </summary>
            protected override void WriteChildren(TdCompressUsing node, SerializerContext ctx)
            {
                ctx.Write(node.Compress);
                ctx.Write(node.Using);
                ctx.Write(node.CompressUdf);
            }

            /// <summary>
            /// The values read are cast straight into the three child types and passed to the
            /// filler constructor, so they are not null-checked.
            /// </summary>
            protected override TdCompressUsing CreateObject(SerializerContext ctx)
            {
                return new TdCompressUsing(
                        (TdKeyword)ctx.Read(),
                        (SqlKeyword)ctx.Read(),
                        (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The value that Key returns for this serializer. Changing it would mismatch data written
        /// with the old key.
        /// </summary>
        private const long uniqueKey = 639276723623450466L;

        /// <summary>
        /// A null compressUdf means "keep the current name", so this method cannot clear the name.
        /// Both keywords are always reused from this node. TrackCopy links the result to this node
        /// through trackerTokenSource.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCompressUsing Copy(SqlName compressUdf = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateCompressUsing(this.Compress, this.Using, compressUdf ?? this.CompressUdf);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from each child after ctx.Apply. Unlike Copy, the keywords may be
        /// replaced here too.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCompressUsing(ctx.Apply(this.Compress), ctx.Apply(this.Using), ctx.Apply(this.CompressUdf));
        }

        /// <summary>
        /// Holds only the name. The keywords come from Origin when it is set; otherwise TdEmit
        /// receives just the name and the builder's Comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCompressUsing>
        {
            /// <summary>
            /// Holds either a direct value or a nested builder, and is filled in from origin when
            /// one is given.
            /// </summary>
            Member<SqlName> compressUdf;

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(TdCompressUsing origin = null) : base(origin)
            {
                if (origin != null)
                {
                    compressUdf.Value = origin.CompressUdf;
                }
            }

            public override int TypeId { get { return TdConstants.CompressUsing; } }

            /// <summary>
            /// Rejects null with ArgumentNullException. SetValue receives this builder as the
            /// owner.
            /// </summary>
            public SqlName CompressUdf
            {
                get { return this.compressUdf.Value; }
                set { this.compressUdf.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CompressUdf value can't be null."), this); }
            }

            /// <summary>
            /// Returns a builder for the name member, made through the given factory. GetBuilder
            /// works on the field by reference.
            /// </summary>
            public TBuilder GetCompressUdfBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref compressUdf);
            }

            public void SetCompressUdfBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.compressUdf.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's member without capturing any state of its own.
            /// </summary>
            public MemberProxy<SqlName> GetCompressUdfSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.compressUdf);
            }

            /// <summary>
            /// With an Origin, the result is a Copy that keeps the origin's keywords. Without one,
            /// a new node is made from the name and Comments alone.
            /// </summary>
            protected override TdCompressUsing BuildImpl()
            {
                if (Origin != null)
                {
                    return this.Origin.Copy(this.compressUdf.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    // Any ArgumentNullException raised while building is passed to
                    // GetMissingMemberException, and the exception that call returns is thrown
                    // instead.
                    try
                    {
                        return TdEmit.Instance.CompressUsing(
                            this.compressUdf.GetValue(),
                        this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Built the same way as TdCompressUsing, with Decompress, Using and DecompressUdf as children
    /// 0, 1 and 2.
    /// </summary>
    public class TdDecompressUsing : TdCompound
    {
        public readonly TdKeyword Decompress;
        public readonly SqlKeyword Using;
        public readonly SqlName DecompressUdf;
        public const string NodeName = "DecompressUsing";

        /// <summary>
        /// Validation runs inside the initializer. The check order is Decompress, then Using, then
        /// DecompressUdf, and the first null is the one named.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDecompressUsing(TdKeyword decompress, SqlKeyword @using, SqlName decompressUdf)
            : this(MemberValidation(decompress, @using, decompressUdf) ? decompress : null, @using, decompressUdf, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword decompress, SqlKeyword @using, SqlName decompressUdf)
        {
            var __firstTokenAssigned = @decompress == null ? "Decompress" :
                @using == null ? "Using" :
                decompressUdf == null ? "DecompressUdf" : null;
            if (__firstTokenAssigned != null)
            {
                throw new ArgumentNullException(__firstTokenAssigned, "TdDecompressUsing must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The filler overload skips validation. It is used after MemberValidation and by the
        /// serializer's CreateObject.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDecompressUsing(TdKeyword decompress, SqlKeyword @using, SqlName decompressUdf, int __filler) : base(0)
        {
            this.Decompress = @decompress;
            this.Using = @using;
            this.DecompressUdf = decompressUdf;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDecompressUsing(TdKeyword decompress, SqlKeyword @using, SqlName decompressUdf, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(decompress, @using, decompressUdf) ? decompress : null, @using, decompressUdf)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDecompressUsing(ref LocationInfo locationInfo, TdKeyword decompress, SqlKeyword @using, SqlName decompressUdf) : base(ref locationInfo, false)
        {
            this.Decompress = @decompress;
            this.Using = @using;
            this.DecompressUdf = decompressUdf;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDecompressUsing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// An error node made from text, with all three children left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdDecompressUsing(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdDecompressUsing(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDecompressUsing(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DecompressUsing; } }

        /// <summary>
        /// This order must match WriteChildren, CreateObject and SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Decompress);
                case 1: return slot.Fill(this.Using);
                case 2: return slot.Fill(this.DecompressUdf);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdDecompressUsing, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDecompressUsing, Builder>
        {
            protected override TdDecompressUsing CreateErrorNode(ref LocationInfo location)
            {
                return new TdDecompressUsing(ref location);
            }

            protected override TdDecompressUsing CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new TdDecompressUsing(text);
            }

            public override TdDecompressUsing.Builder CreateBuilder(TdDecompressUsing node)
            {
                return new TdDecompressUsing.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDecompressUsing>
        {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes in the same order that CreateObject reads.
            /// </summary>
            protected override void WriteChildren(TdDecompressUsing node, SerializerContext ctx)
            {
                ctx.Write(node.Decompress);
                ctx.Write(node.Using);
                ctx.Write(node.DecompressUdf);
            }

            protected override TdDecompressUsing CreateObject(SerializerContext ctx)
            {
                return new TdDecompressUsing(
                        (TdKeyword)ctx.Read(),
                        (SqlKeyword)ctx.Read(),
                        (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Gives this node type its own serializer key, separate from TdCompressUsing's.
        /// </summary>
        private const long uniqueKey = 639276723623452043L;

        /// <summary>
        /// A null decompressUdf keeps the current name. Decompress and Using are always taken from
        /// this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdDecompressUsing Copy(SqlName decompressUdf = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateDecompressUsing(this.Decompress, this.Using, decompressUdf ?? this.DecompressUdf);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateDecompressUsing(ctx.Apply(this.Decompress), ctx.Apply(this.Using), ctx.Apply(this.DecompressUdf));
        }

        /// <summary>
        /// Only the name can be set. With no Origin, TdEmit receives the name and Comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDecompressUsing>
        {
            Member<SqlName> decompressUdf;

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(TdDecompressUsing origin = null) : base(origin)
            {
                if (origin != null)
                {
                    decompressUdf.Value = origin.DecompressUdf;
                }
            }

            public override int TypeId { get { return TdConstants.DecompressUsing; } }

            public SqlName DecompressUdf
            {
                get { return this.decompressUdf.Value; }
                set { this.decompressUdf.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DecompressUdf value can't be null."), this); }
            }

            public TBuilder GetDecompressUdfBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref decompressUdf);
            }

            public void SetDecompressUdfBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.decompressUdf.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetDecompressUdfSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.decompressUdf);
            }

            /// <summary>
            /// Origin present: copy with the built name and the tracker token. Otherwise, create
            /// through TdEmit.
            /// </summary>
            protected override TdDecompressUsing BuildImpl()
            {
                if (Origin != null)
                {
                    return this.Origin.Copy(this.decompressUdf.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.DecompressUsing(
                            this.decompressUdf.GetValue(),
                        this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        // The ArgumentNullException is handed to GetMissingMemberException, and
                        // its result is thrown in its place.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
