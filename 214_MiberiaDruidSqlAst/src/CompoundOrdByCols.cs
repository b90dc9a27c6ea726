/*
 * Defines an abstract syntax-tree node for an ordering column that holds one SQL expression, along
 * with its descending variant. Nodes are never changed in place. Copy, Replace and the Builder
 * each create a fresh node through DrEmit's Instance, and Copy also records the copy with
 * TrackCopy. Public-facing constructors run MemberValidation first, so a null dimension throws
 * ArgumentNullException before any base constructor runs, while the error-node constructors leave
 * Dimension null. A MEF-exported serializer writes the single child and reads it back through the
 * unvalidated filler constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using static Miberia.Druid.Sql.Ast.DrEmit;

namespace Miberia.Druid.Sql.Ast
{
    public abstract class DrOrderByColumn : DrCompound
    {
        public readonly SqlExpr Dimension;
        public const string NodeName = "OrderByColumn";

        [ExcludeFromCodeCoverage]
        protected abstract DrOrderByColumn CopyOrderByColumn(SqlExpr dimension, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public DrOrderByColumn Copy(SqlExpr dimension = null, ICopyTrackerTokenSource trackerTokenSource = null)
            => CopyOrderByColumn(dimension, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected DrOrderByColumn(SqlExpr dimension, int __filler): base(0)
        {
            this.Dimension = dimension;
        }

        [ExcludeFromCodeCoverage]
        protected DrOrderByColumn(ref LocationInfo locationInfo, SqlExpr dimension): base(ref locationInfo, false)
        {
            this.Dimension = dimension;
        }

        [ExcludeFromCodeCoverage]
        protected DrOrderByColumn(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DrOrderByColumn(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DrOrderByColumn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DrOrderByColumn(PlainAtom node) : base(node)
        {
        }
    }

    public class DrOrderByDesc : DrOrderByColumn
    {
        public new const string NodeName = "OrderByDesc";
        private const long uniqueKey = 639276723716795993L;

        [ExcludeFromCodeCoverage]
		internal DrOrderByDesc(SqlExpr dimension):
			this(MemberValidation(dimension) ? dimension : null, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr dimension)
		{
            string missingMember;
			if (dimension == null) missingMember = nameof(Dimension);
			else missingMember = null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"{nameof(DrOrderByDesc)} must not contain null members.");
            }
            return true;
         }

		[ExcludeFromCodeCoverage]
		protected DrOrderByDesc(SqlExpr dimension, int __filler): base(dimension, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		internal DrOrderByDesc(SqlExpr dimension, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(dimension) ? dimension : null)
		{
		}

		[ExcludeFromCodeCoverage]
        protected DrOrderByDesc(ref LocationInfo locationInfo, SqlExpr dimension): base(ref locationInfo, dimension)
        {
        }

		[ExcludeFromCodeCoverage]
        protected DrOrderByDesc(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

		/// <summary>
		/// This and the next constructor build error nodes for NodeFactory, and Dimension stays
		/// null in them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DrOrderByDesc(Sequence<PlainAtom> text) : base(text)
		{
		}
		
        [ExcludeFromCodeCoverage]
        protected internal DrOrderByDesc(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected DrOrderByDesc(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DrConstants.OrderByDesc;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.Dimension);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
        public static Factory<DrOrderByDesc, Builder> Factory => factory ?? (factory = new NodeFactory());
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		protected override DrOrderByColumn CopyOrderByColumn(SqlExpr dimension, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(dimension, trackerTokenSource);
        
        [ExcludeFromCodeCoverage]
		public new DrOrderByDesc Copy(SqlExpr dimension = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // A null argument means "keep the current dimension", so Copy() yields an equivalent
            // node; because of this, Copy cannot clear the dimension.
            DrOrderByDesc ret = Instance.CreateOrderByDesc(dimension ?? this.Dimension);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
			=> Instance.CreateOrderByDesc(ctx.Apply(this.Dimension));

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<DrOrderByDesc, Builder>
		{
			protected override DrOrderByDesc CreateErrorNode(ref LocationInfo location)
				=> new DrOrderByDesc(ref location);

			protected override DrOrderByDesc CreateErrorNode(Sequence<PlainAtom> text)
				=> new DrOrderByDesc(text);

			public override Builder CreateBuilder(DrOrderByDesc node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<DrOrderByDesc>
		{
			/// <summary>
			/// Identifies this node type in serialized data, so the same key must be used when
			/// writing and when reading.
			/// </summary>
			public override long Key => uniqueKey;

            protected override void WriteChildren(DrOrderByDesc node, SerializerContext ctx)
			{
				ctx.Write(node.Dimension);
			}

			protected override DrOrderByDesc CreateObject(SerializerContext ctx)
			{
				// Reads the one child that WriteChildren wrote, and uses the filler constructor so
				// no null check runs on the read value.
				return new DrOrderByDesc((SqlExpr)ctx.Read(), 0);
			}
		}
		
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<DrOrderByDesc>
        {
            private Member<SqlExpr> dimension;
            private static MemberAccessor<SqlExpr, Builder> dimensionAccessor;

            public Builder(DrOrderByDesc origin = null): base(origin)
            {
				if (origin != null)
				{
					// Seeds the member from the existing node, so building without edits copies
					// it.
					this.dimension.Value = origin.Dimension;
				}
			}

			public override int TypeId => DrConstants.OrderByDesc;

			public SqlExpr Dimension
			{
				get => this.dimension.Value;
				// Unlike the node's Copy, where null means "keep", this setter rejects null
				// outright.
				set => this.dimension.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Dimension)} value can't be null."), this);
			}
			
			public TBuilder GetDimensionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlExpr
				=> this.GetBuilder(factory, ref this.dimension);

			public void SetDimensionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
				=> this.dimension.SetBuilder(builder, this);

			public MemberProxy<SqlExpr> GetDimensionSlot()
				=> CreateMemberProxy(this, dimensionAccessor ?? (dimensionAccessor = new MemberAccessor<SqlExpr, Builder>(builder => ref builder.dimension)));

			protected override DrOrderByDesc BuildImpl()
			{
				// With an origin, the build copies it and carries the copy-tracker token. Without
				// one, a new node is emitted, and a missing dimension's ArgumentNullException is
				// turned into the builder's missing-member exception.
				if(this.Origin != null)
				{
					return this.Origin.Copy(
						dimension.GetValue(),
						this.CopyTrackerToken);
				}

				try
				{
					return Instance.OrderByDesc(dimension.GetValue());
				}
				catch(ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
    }
}
