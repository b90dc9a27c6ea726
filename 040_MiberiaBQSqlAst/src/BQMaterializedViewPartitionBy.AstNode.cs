/*
 * Defines an immutable syntax node that holds one BQPartitionBy child, the PARTITION BY part of a
 * materialized view specification. The internal constructors check the child for null and then
 * delegate to protected constructors that store it. The other protected constructors build error
 * nodes from a location or raw text, and the private NodeFactory uses them. Generic tree walkers
 * see the child as slot 0. Copy and Replace rebuild the node through BQEmit, the nested Serializer
 * writes and reads the child, and the nested Builder rejects null and emits a new node through
 * BQEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.BQ.Sql.Ast
{
    public partial class BQMaterializedViewPartitionBy : SqlViewSpecification
    {
        /// <summary>
        /// Only the constructors that take a child assign this field. The error-node constructors
        /// leave it null, so code reading it on an error node must allow for null.
        /// </summary>
        public readonly BQPartitionBy MaterializedViewPartitionBy;
        public const string NodeName = "MaterializedViewPartitionBy";

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null child throws
        /// ArgumentNullException before any base constructor runs. The trailing 0 only selects the
        /// protected (child, int) overload.
        /// </summary>
        internal BQMaterializedViewPartitionBy(BQPartitionBy materializedViewPartitionBy)
            : this(MemberValidation(materializedViewPartitionBy) ? materializedViewPartitionBy : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, never false, so the conditional in each caller always yields the
        /// argument itself. NodeName is passed as the exception's parameter name.
        /// </summary>
        private static bool MemberValidation(BQPartitionBy materializedViewPartitionBy)
        {
            if (materializedViewPartitionBy == null) {
                throw new ArgumentNullException(NodeName, "BQMaterializedViewPartitionBy must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the child without checking it; the Serializer calls this constructor directly
        /// with whatever it reads. The base receives 0 instead of location information.
        /// </summary>
        protected BQMaterializedViewPartitionBy(BQPartitionBy materializedViewPartitionBy, int __filler) : base(0)
        {
            // The discarded read of the static InitToken appears in every constructor; the static
            // constructor fills that field from BQLanguageServices.
            _ = InitToken;
            MaterializedViewPartitionBy = materializedViewPartitionBy;
        }

        /// <summary>
        /// Same null check as the location-free overload, but the node keeps the location. The
        /// arguments are passed in swapped order so the call resolves to the protected storing
        /// constructor.
        /// </summary>
        internal BQMaterializedViewPartitionBy(BQPartitionBy materializedViewPartitionBy, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(materializedViewPartitionBy) ? materializedViewPartitionBy : null)
        {
        }

        protected BQMaterializedViewPartitionBy(ref LocationInfo locationInfo, BQPartitionBy materializedViewPartitionBy) : base(ref locationInfo, false)
        {
            _ = InitToken;
            MaterializedViewPartitionBy = materializedViewPartitionBy;
        }

        /// <summary>
        /// Leaves the child unset and passes isError straight to the base.
        /// </summary>
        protected BQMaterializedViewPartitionBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms, with the child left null. NodeFactory uses this
        /// for text-based errors.
        /// </summary>
        protected internal BQMaterializedViewPartitionBy(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as isError to the base. NodeFactory uses this for location-based
        /// errors.
        /// </summary>
        protected internal BQMaterializedViewPartitionBy(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected BQMaterializedViewPartitionBy(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType { get { return BQConstants.MaterializedViewPartitionBy; } }

        /// <summary>
        /// Index 0 fills the slot with the child and returns Fill's result. Any other index throws,
        /// which matches a SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(MaterializedViewPartitionBy);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The new modifier hides the base Factory, so callers get one typed to this node and its
        /// Builder.
        /// </summary>
        public static new Factory<BQMaterializedViewPartitionBy, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private class NodeFactory : Factory<BQMaterializedViewPartitionBy, Builder>
        {
            protected override BQMaterializedViewPartitionBy CreateErrorNode(ref LocationInfo location)
            {
                return new BQMaterializedViewPartitionBy(ref location);
            }

            protected override BQMaterializedViewPartitionBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQMaterializedViewPartitionBy(text);
            }

            public override Builder CreateBuilder(BQMaterializedViewPartitionBy node)
            {
                return new Builder(node);
            }
        }

        private static readonly Zenletia.Common.Nil InitToken;

        #region Copy

        /// <summary>
        /// Copies the child first, passing partitionExpression and trackerTokenSource to its Copy.
        /// It then wraps the result through BQEmit and registers the new node with TrackCopy.
        /// </summary>
        public BQMaterializedViewPartitionBy Copy(IBQPartitionExpr partitionExpression = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = BQEmit.Instance.CreateMaterializedViewPartitionBy(
                MaterializedViewPartitionBy.Copy(partitionExpression, trackerTokenSource));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Builds a new node around the child as mapped by ctx.Apply; the readonly field of this
        /// instance stays as it was.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateMaterializedViewPartitionBy(ctx.Apply(MaterializedViewPartitionBy));
        }

        #endregion

        public override LanguageServices Services { get { return BQLanguageServices.Instance; } }

    #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key returns the constant uniqueKey for
        /// this node type.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<BQMaterializedViewPartitionBy>
        {
            public override long Key {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the single child; CreateObject reads one value back in the same position.
            /// </summary>
            protected override void WriteChildren(BQMaterializedViewPartitionBy node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.MaterializedViewPartitionBy);
            }

            protected override BQMaterializedViewPartitionBy CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unchecked storing constructor, so the value read skips the null
                // validation.
                return new BQMaterializedViewPartitionBy((BQPartitionBy)ctx.Read(), 0);
            }
        }

        #endregion

        const long uniqueKey = 639276723730044935;

        /// <summary>
        /// Fills InitToken from the language services before any instance of this type is created.
        /// </summary>
        static BQMaterializedViewPartitionBy()
        {
            InitToken = BQLanguageServices.InitToken;
        }

    #region Builder

        /// <summary>
        /// Builder class for constructing BQMaterializedViewPartitionBy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQMaterializedViewPartitionBy>
        {
            /// <summary>
            /// Holds either a plain value or a nested builder for the child, through Value,
            /// SetValue and SetBuilder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<BQPartitionBy> materializedViewPartitionBy;

            /// <summary>
            /// When editing an existing node, seeds the member with that node's child; a builder
            /// without an origin starts empty.
            /// </summary>
            public Builder(BQMaterializedViewPartitionBy origin = null) : base(origin)
            {
                if (origin != null)
                {
                    materializedViewPartitionBy.Value = origin.MaterializedViewPartitionBy;
                }
            }

            public override int TypeId { get { return BQConstants.MaterializedViewPartitionBy; } }

            public BQPartitionBy MaterializedViewPartitionBy
            {
                get { return materializedViewPartitionBy.Value; }
                // A null value throws here, at assignment time, not later when the node is built.
                set { materializedViewPartitionBy.SetValue(value ?? throw new ArgumentNullException("value", "MaterializedViewPartitionBy value can't be null."), this); }
            }

            public TBuilder GetMaterializedViewPartitionByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : BQPartitionBy
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // GetBuilder receives the member by reference, so the builder it returns is
                // attached to this builder's own field.
                return GetBuilder(factory, ref materializedViewPartitionBy);
            }

            public void SetMaterializedViewPartitionByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : BQPartitionBy
            {
                materializedViewPartitionBy.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<BQPartitionBy> GetMaterializedViewPartitionBySlot()
            {
                // The accessor returns a ref to the field, so writes through the proxy land in
                // this builder's member.
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<BQPartitionBy, Builder>(x => ref x.materializedViewPartitionBy));
            }

            /// <summary>
            /// Any ArgumentNullException raised while resolving the member or emitting the node is
            /// rethrown as the exception GetMissingMemberException builds from it.
            /// </summary>
            protected override BQMaterializedViewPartitionBy BuildImpl()
            {
                try
                {
                    return BQEmit.Instance.MaterializedViewPartitionBy(materializedViewPartitionBy.GetValue());
                }
                catch (ArgumentNullException cause)
                {
                    throw GetMissingMemberException(cause);
                }
            }
        }

        #endregion
    }
}
