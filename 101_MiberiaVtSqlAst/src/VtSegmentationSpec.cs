/*
 * Defines a read-only syntax-tree node with two keyword children, All and Nodes, plus the hooks
 * the AST framework calls on it. The internal constructors check both children and throw
 * ArgumentNullException if one is missing. Protected overloads serve the serializer and error
 * nodes and skip that check. Generic tree walkers reach the children through GetSlot and
 * SlotCount. Replace and Copy rebuild the node through VtEmit, and the nested Serializer writes
 * and reads the children in a fixed order. The nested Builder either copies its origin or asks
 * VtEmit to create a node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Vt.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    ///  Segmentation specification node. 
    /// </summary>
    public class VtSegmentationSpec : VtCompound
    {
        #region GENERATED

        public const string NodeName = "SegmentationSpec";
        /// <summary>
        /// Slot 0 child. The validating constructors reject null, but the error-node constructors
        /// never assign it, so it stays null there.
        /// </summary>
        public readonly SqlKeyword All;
        /// <summary>
        /// Slot 1 child, with the same null rules as All.
        /// </summary>
        public readonly VtKeyword Nodes;
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public VtSegmentationSpec Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopySegmentationSpec(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual VtSegmentationSpec CopySegmentationSpec(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Makes the new node from the same child instances through VtEmit, then records the
            // copy with the given token source, which defaults to null.
            VtSegmentationSpec copy = VtEmit.Instance.CreateSegmentationSpec(All, Nodes);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        ///  Creates a new instance of <see cref="VtSegmentationSpec"/>.
        /// </summary>
        /// <param name="all"> All. Must not be null. </param>
        /// <param name="nodes"> Nodes. Must not be null. </param>
        [ExcludeFromCodeCoverage]
        internal VtSegmentationSpec(SqlKeyword all, VtKeyword nodes)
            : this(MemberValidation(all, nodes) ? all : null, nodes, 0)
        {
        }

        /// <summary>
        /// Runs inside the this(...) initializer, so the check happens before any base constructor.
        /// It returns true or throws, so the caller's conditional always forwards the original
        /// argument. All is checked first: if both children are null, the exception names All.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword all, VtKeyword nodes)
        {
            String nullMemberName = all is null ? "All" : nodes is null ? "Nodes" : null;
            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, "VtSegmentationSpec must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload; the unused int only gives it a signature distinct from the
        /// validating constructor. The serializer calls it directly, so deserialized nodes skip the
        /// null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtSegmentationSpec(SqlKeyword all, VtKeyword nodes, int __filler)
            : base(0)
        {
            this.All = all;
            this.Nodes = nodes;
        }

        /// <summary>
        /// Validating variant that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtSegmentationSpec(SqlKeyword all, VtKeyword nodes, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(all, nodes) ? all : null, nodes)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtSegmentationSpec(ref LocationInfo locationInfo, SqlKeyword all, VtKeyword nodes)
            : base(ref locationInfo, false)
        {
            this.All = all;
            this.Nodes = nodes;
        }

        [ExcludeFromCodeCoverage]
        protected VtSegmentationSpec(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory's text-based CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtSegmentationSpec(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error-node constructor used by NodeFactory. It passes isError true and leaves All and
        /// Nodes null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtSegmentationSpec(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtSegmentationSpec(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 AstType
        {
            get { return VtConstants.SegmentationSpec; }
        }

        /// <summary>
        /// Maps child positions for generic traversal: index 0 gives All, index 1 gives Nodes, and
        /// any other index throws. SlotCount must equal the number of indices handled here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.All);
            if (index == 1)
                return slot.Fill(this.Nodes);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Creates the shared NodeFactory on first read and returns the cached one afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<VtSegmentationSpec, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<VtSegmentationSpec, Builder>
        {
            protected override VtSegmentationSpec CreateErrorNode(ref LocationInfo location)
            {
                return new VtSegmentationSpec(ref location);
            }

            protected override VtSegmentationSpec CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtSegmentationSpec(text);
            }

            public override Builder CreateBuilder(VtSegmentationSpec node)
            {
                return new Builder(node);
            }
        }

        #region Replace

        /// <summary>
        /// Always creates a new node through VtEmit, with each child passed through the replacer
        /// context, even when neither child is replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateSegmentationSpec(ctx.Apply<SqlKeyword>(this.All), ctx.Apply<VtKeyword>(this.Nodes));
        }

        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<VtSegmentationSpec>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Writes All then Nodes; CreateObject must read them back in this same order.
            /// </summary>
            protected override void WriteChildren(VtSegmentationSpec node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.All);
                ctx.Write(node.Nodes);
            }
            protected override VtSegmentationSpec CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read becomes All and the
                // second becomes Nodes, matching WriteChildren.
                return new VtSegmentationSpec((SqlKeyword)ctx.Read(), (VtKeyword)ctx.Read(), 0);
            }
        }
        private
         const long uniqueKey = 639276723730803829L;
        #endregion

        #region Builder
        /// <summary>
        ///  Builder class for VtSegmentationSpec.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<VtSegmentationSpec>
        {
            public Builder(VtSegmentationSpec origin = null)
                : base(origin) { }



            public override System.Int32 TypeId
            {
                get { return VtConstants.SegmentationSpec; }
            }



            protected override VtSegmentationSpec BuildImpl()
            {
                // With an origin, the builder returns a tracked copy of it. The builder has no
                // setters for All or Nodes, so the copy keeps the origin's children.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return VtEmit.Instance.SegmentationSpec(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from node creation is rethrown as the framework's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
        #endregion GENERATED

    }
}
