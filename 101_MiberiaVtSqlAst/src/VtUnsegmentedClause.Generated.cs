/*
 * Models an unsegmented clause node in the Vt SQL syntax tree, made of three keyword children.
 * Unsegmented is stored here, while All and Nodes are passed to the VtSegmentationSpec base. The
 * internal constructors reject null children and then delegate to protected constructors that
 * store them; the other protected constructors build error nodes from a location or from raw text.
 * GetSlot, SlotCount, the Serializer and Replace all use the fixed child order Unsegmented, All,
 * Nodes. Copy, Replace and the Builder create new nodes through VtEmit.Instance, and the
 * NodeFactory supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Vt.Sql.Ast
{
    public class VtUnsegmentedClause : VtSegmentationSpec
    {
        /// <summary>
        /// Validates all three children and then chains to the protected overload. The conditional
        /// passes unsegmented through unchanged because MemberValidation either returns true or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtUnsegmentedClause(VtKeyword unsegmented, Miberia.AnsiSql.AST.SqlKeyword all, VtKeyword nodes)
            : this(MemberValidation(unsegmented, all, nodes) ? unsegmented : null, all, nodes, 0)
        { }

        /// <summary>
        /// Checks the children in the order Unsegmented, All, Nodes and names only the first null
        /// one. For example, if both all and nodes are null, the exception's parameter name is
        /// "All". It returns true so that it can be called inside a constructor initializer
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword unsegmented, Miberia.AnsiSql.AST.SqlKeyword all, VtKeyword nodes)
        {
            string name;
            name = unsegmented is null ? "Unsegmented"
                 : all is null ? "All"
                 : nodes is null ? "Nodes"
                 : null;
            if (name is not null)
            {
                throw new ArgumentNullException(name, "VtUnsegmentedClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler argument only separates this overload from the validating internal
        /// constructor that takes the same three nodes. This overload stores its input without null
        /// checks, and Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtUnsegmentedClause(VtKeyword unsegmented, Miberia.AnsiSql.AST.SqlKeyword all, VtKeyword nodes, int __filler)
            : base(all, nodes, 0)
        {
            this.Unsegmented = unsegmented;
        }

        public const string NodeName = "UnsegmentedClause";
        [FirstAttribute]
        public readonly VtKeyword Unsegmented;

        /// <summary>
        /// Applies the same null validation as the first constructor, then keeps the caller's
        /// location info through the ref overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtUnsegmentedClause(VtKeyword unsegmented, Miberia.AnsiSql.AST.SqlKeyword all, VtKeyword nodes, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(unsegmented, all, nodes) ? unsegmented : null, all, nodes)
        { }

        [ExcludeFromCodeCoverage]
        protected VtUnsegmentedClause(ref LocationInfo locationInfo, VtKeyword unsegmented, Miberia.AnsiSql.AST.SqlKeyword all, VtKeyword nodes)
            : base(ref locationInfo, all, nodes)
        {
            this.Unsegmented = unsegmented;
        }

        /// <summary>
        /// The isError flag is forwarded unchanged to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtUnsegmentedClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from raw text, so Unsegmented stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtUnsegmentedClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node from a location alone by passing true as isError to the base, so
        /// Unsegmented stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtUnsegmentedClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtUnsegmentedClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return VtConstants.UnsegmentedClause;
            }
        }

        /// <summary>
        /// Indexes 0, 1 and 2 map to Unsegmented, All and Nodes, and any other index throws
        /// ArgumentException. This range must stay equal to SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Unsegmented);
                case 1:
                    return slot.Fill(All);
                case 2:
                    return slot.Fill(Nodes);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static factory
        /// field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<VtUnsegmentedClause, VtUnsegmentedClause.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Routes the base class's copy hook to the typed Copy, so copying through a
        /// VtSegmentationSpec reference still yields a VtUnsegmentedClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override VtSegmentationSpec CopySegmentationSpec(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Creates a new node from the same child references via VtEmit, then registers it with
        /// TrackCopy. The trackerTokenSource argument defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtUnsegmentedClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = VtEmit.Instance.CreateUnsegmentedClause(Unsegmented, All, Nodes);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Passes each child through ctx.Apply so that the replacer can substitute any of them
        /// before the new node is created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateUnsegmentedClause(ctx.Apply(this.Unsegmented), ctx.Apply(this.All), ctx.Apply(this.Nodes));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtUnsegmentedClause, VtUnsegmentedClause.Builder>
        {
            protected override VtUnsegmentedClause CreateErrorNode(ref LocationInfo location)
            {
                return new VtUnsegmentedClause(ref location);
            }

            protected override VtUnsegmentedClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtUnsegmentedClause(text);
            }

            public override VtUnsegmentedClause.Builder CreateBuilder(VtUnsegmentedClause node)
            {
                return new VtUnsegmentedClause.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<VtUnsegmentedClause>
        {
            public override long Key
            {
                get
                {
                    return VtUnsegmentedClause.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, or the children would be
            /// cast to the wrong types on load.
            /// </summary>
            protected override void WriteChildren(VtUnsegmentedClause node, SerializerContext ctx)
            {
                ctx.Write(node.Unsegmented);
                ctx.Write(node.All);
                ctx.Write(node.Nodes);
            }

            /// <summary>
            /// Reads the three children in the order they were written and uses the filler
            /// constructor, so the null validation is skipped.
            /// </summary>
            protected override VtUnsegmentedClause CreateObject(SerializerContext ctx)
            {
                return new VtUnsegmentedClause((VtKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (VtKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723730809595L;
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtUnsegmentedClause>
        {
            public Builder(VtUnsegmentedClause origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return VtConstants.UnsegmentedClause;
                }
            }

            /// <summary>
            /// When the builder has an origin, it returns a copy of that origin. Otherwise it asks
            /// VtEmit for a node built from Comments only, and converts any ArgumentNullException
            /// into the base builder's missing-member exception.
            /// </summary>
            protected override VtUnsegmentedClause BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    return VtEmit.Instance.UnsegmentedClause(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
