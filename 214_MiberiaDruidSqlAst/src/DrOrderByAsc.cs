/*
 * Represents an ascending ORDER BY entry over one required dimension expression, stored in the
 * DrOrderByColumn base. Constructors check that the dimension is not null before passing it to the
 * base. The exception is the filler overload, which the Serializer uses. CopyOrderByColumn
 * overrides the base copy hook so that a copy made through DrOrderByColumn is still a
 * DrOrderByAsc. Copy, Replace and the Builder all create nodes through DrEmit, and the Serializer
 * writes and reads the dimension in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using CT = Zenletia.Common.Tools;

namespace Miberia.Druid.Sql.Ast
{
    public class DrOrderByAsc : DrOrderByColumn
    {
        public const string NodeName = "OrderByAsc";

        /// <summary>
        /// MemberValidation runs before the base constructor receives the dimension, throwing
        /// ArgumentNullException naming "Dimension" when it is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrOrderByAsc(SqlExpr dimension)
            : this(MemberValidation(dimension) ? dimension : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr dimension)
        {
            string _missingMember = null;
            // The object cast forces a reference comparison, so an overloaded == on an expression
            // type cannot change the result.
            if ((object)dimension == null) _missingMember = "Dimension";
            if (_missingMember != null)
            {
                throw new ArgumentNullException(_missingMember, "DrOrderByAsc must not contain null members.");
            }
            return true;
        }

        #region Constructors

        /// <summary>
        /// Passes the dimension to the base without validation; used by the Serializer's
        /// CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrOrderByAsc(SqlExpr dimension, int __filler)
            : base(dimension, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal DrOrderByAsc(SqlExpr dimension, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dimension) ? dimension : null) { }

        /// <summary>
        /// Location-aware storing overload; validation has already run in the internal constructor
        /// that chains here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrOrderByAsc(ref LocationInfo locationInfo, SqlExpr dimension)
            : base(ref locationInfo, dimension)
        {
        }

        /// <summary>
        /// Error-node overload; no dimension is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrOrderByAsc(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        internal protected DrOrderByAsc(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected DrOrderByAsc(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        #endregion Constructors

        #region Node implementation

        [ExcludeFromCodeCoverage]
        protected DrOrderByAsc(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DrConstants.OrderByAsc; } }


        /// <summary>
        /// Dimension comes from DrOrderByColumn and is exposed as the single slot 0; any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)Dimension);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #region Visitor methods
        
        #endregion Visitor methods

        #endregion Node implementation

        #region Factory

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<DrOrderByAsc, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrOrderByAsc, Builder>
        {

            protected override DrOrderByAsc CreateErrorNode(ref LocationInfo location)
            {
                return new DrOrderByAsc(ref location);
            }

            protected override DrOrderByAsc CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrOrderByAsc(text);
            }

            public override Builder CreateBuilder(DrOrderByAsc node)
            {
                return new Builder(node);
            }
        }
        #endregion Factory

        #region Serialization

        #endregion Serialization

        #region Copy

        /// <summary>
        /// Routes the base class's copy request to Copy, so the result keeps the ascending node
        /// type; passing null keeps the current dimension.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override DrOrderByColumn CopyOrderByColumn(SqlExpr dimension, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(dimension, trackerTokenSource);
        }

        /// <summary>
        /// Copy(d) builds a DrOrderByAsc over d, while Copy() or Copy(null) reuses Dimension;
        /// TrackCopy then records the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DrOrderByAsc Copy
        (
            SqlExpr dimension = null,
            CT.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DrEmit.Instance.CreateOrderByAsc
            (
                dimension ?? this.Dimension
            );
                TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Rebuilds an ascending entry whose dimension is the replacer context's result for the
        /// current one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(CT.ReplacerContext ctx)
        {
            return DrEmit.Instance.CreateOrderByAsc
            (
                ctx.Apply<SqlExpr>(this.Dimension)
            );
        }
        #endregion


        #region Serialization handler

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<DrOrderByAsc>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(DrOrderByAsc node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Only the dimension is written; CreateObject reads it back as the single object
                // in the same position.
                ctx.Write<SqlExpr>(node.Dimension);
            }

            protected override DrOrderByAsc CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new DrOrderByAsc
                (
                    (SqlExpr)ctx.Read(), 0
                );
            }
        }
        #endregion //Serialization

        #region Builder

        #region Unique key
        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723716793023L;

        #endregion Unique key


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrOrderByAsc>
        {

            /// <summary>
            /// Holds either a plain dimension value or a nested builder for it.
            /// </summary>
            BaseBuilder.Member<SqlExpr> dimension;


            public Builder(DrOrderByAsc origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeded from the origin so that an unchanged builder copies the same
                    // dimension.
                    dimension.Value = origin.Dimension;
                }
            }

            public override int TypeId { get { return DrConstants.OrderByAsc; } }


            public SqlExpr Dimension
            {
                get
                {
                    return dimension.Value;
                }
                set
                {
                    // Rejects null at assignment, so the builder's stored dimension cannot be set
                    // to null through this property.
                    dimension.SetValue(value ?? throw new ArgumentNullException("value", "Dimension value can't be null."), this);
                }
            }

            public TBuilder GetDimensionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dimension);
            }
            public void SetDimensionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                dimension.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetDimensionSlot()
            {
                // Exposes the member by reference so a proxy can read or replace it in place.
                return CreateMemberProxy(this, m => ref m.dimension);
            }

            /// <summary>
            /// With an Origin, a null from GetValue makes Copy keep Origin.Dimension. Without one,
            /// DrEmit builds a fresh node, and a null dimension raises ArgumentNullException, which
            /// GetMissingMemberException rewraps.
            /// </summary>
            protected override DrOrderByAsc BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                         dimension: dimension.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return DrEmit.Instance.OrderByAsc
                    (
                        dimension.GetValue()
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
