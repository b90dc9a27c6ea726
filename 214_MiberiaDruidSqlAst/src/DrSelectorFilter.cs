/*
 * Defines an immutable syntax-tree node that pairs two SQL expressions, a dimension and a value,
 * as a filter. Nodes are made through the validating internal constructors, through Copy and
 * Replace (which go through DrEmit.Instance), or through the nested Builder. The Serializer writes
 * and reads the two children in the same fixed order. The NodeFactory supplies error nodes and
 * builders. GetSlot and SlotCount expose the two children by position, Dimension at 0 and Value at
 * 1.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;


namespace Miberia.Druid.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class DrSelectorFilter : DrFilter
	{
		/// <summary>
		/// Child expression at slot 0. It is non-null whenever the node comes from the validating
		/// constructors.
		/// </summary>
		public readonly SqlExpr Dimension;
		/// <summary>
		/// Child expression at slot 1, under the same non-null rule as Dimension.
		/// </summary>
		public readonly SqlExpr Value;

		public const string NodeName = "SelectorFilter";

		private static NodeFactory factory;

		/// <summary>
		/// Validating entry point. A constructor initializer can hold only expressions, so
		/// MemberValidation runs inside a conditional. It either throws or returns true, so the
		/// null branch is never taken and dimension passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrSelectorFilter(
			SqlExpr dimension,
			SqlExpr value
		):this(
			 MemberValidation(
				dimension, value)? dimension : null, value, 0)
		{}

		/// <summary>
		/// Throws ArgumentNullException naming the first null member, checking Dimension before
		/// Value. Otherwise it returns true, so it can sit in a constructor-initializer expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
		SqlExpr dimension,
		SqlExpr value)
		{
			if (dimension == null)
				throw new ArgumentNullException(
					"Dimension",
					"DrSelectorFilter must not contain null members.");
			if (value == null)
				throw new ArgumentNullException(
					"Value",
					"DrSelectorFilter must not contain null members.");
			return true;
		}


		/// <summary>
		/// Unvalidated constructor. The int parameter only gives it a signature distinct from the
		/// validating two-argument overload, and the Serializer uses it when reading nodes back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrSelectorFilter(
			SqlExpr dimension,
			SqlExpr value,
			int filler
		) : base(0)
		{
			this.Dimension = dimension;
			this.Value = value;
		}

		/// <summary>
		/// Same validation as the two-argument constructor, but it also records source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrSelectorFilter(
		SqlExpr dimension,
		SqlExpr value,
		ref LocationInfo locationInfo
		) : this(
		ref locationInfo, 
		 MemberValidation(
			dimension, value)? dimension : null, value)
		{}

		[ExcludeFromCodeCoverage]
		protected DrSelectorFilter(
		ref LocationInfo locationInfo,
		SqlExpr dimension,
		SqlExpr value
		) : base(ref locationInfo, false)
		{
			this.Dimension = dimension;
			this.Value = value;
		}


		/// <summary>
		/// Used by subclasses that need to mark a located node as an error without any children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrSelectorFilter(
			ref LocationInfo locationInfo,
			bool isError
		) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal DrSelectorFilter(Sequence<PlainAtom> text)
			: base(text) {}

		/// <summary>
		/// Error node at a source location. It passes true as the error flag and leaves both
		/// children unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DrSelectorFilter(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected DrSelectorFilter(PlainAtom node) : base(node)
		{
		}


        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return DrConstants.SelectorFilter; } }

		/// <summary>
		/// Maps positional index to child. Any index other than 0 or 1 throws, which matches
		/// SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.Dimension);
			if (index == 1) return slot.Fill(this.Value);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }


		/// <summary>
		/// The factory is created on first access and cached in the static field for later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<DrSelectorFilter, Builder> Factory
			{ get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Each null argument keeps this node's current child. For example, Copy(value: v) yields a
		/// node with this Dimension and v. Because of this, Copy cannot be used to clear a member.
		/// The copy is then linked to this node through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DrSelectorFilter Copy(SqlExpr dimension = null, SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copyReturnValue = DrEmit.Instance.CreateSelectorFilter(
									 dimension ?? this.Dimension,
									 value ?? this.Value);
			this.TrackCopy(copyReturnValue, trackerTokenSource);
			return copyReturnValue;
		}

		/// <summary>
		/// Builds a new node whose children are the results of ctx.Apply on each existing child, in
		/// slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return
				DrEmit.Instance.CreateSelectorFilter(
							ctx.Apply(Dimension),
							ctx.Apply(Value));
		}


        /// <summary>A factory that can create different kinds of nodes for DrSelectorFilter</summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DrSelectorFilter, Builder>
		{
			protected override DrSelectorFilter CreateErrorNode(ref LocationInfo location)
				{ return new DrSelectorFilter(ref location); }
			protected override DrSelectorFilter CreateErrorNode(Sequence<PlainAtom> text)
				{ return new DrSelectorFilter(text); }

			public override DrSelectorFilter.Builder CreateBuilder(DrSelectorFilter node)
				{ return new DrSelectorFilter.Builder(node); }
		}

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<DrSelectorFilter>
		{
			public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Dimension, then Value. CreateObject reads them back in that order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(DrSelectorFilter node, SerializerContext ctx)
			{
				ctx.Write(node.Dimension);
				ctx.Write(node.Value);
			}

			/// <summary>
			/// Goes through the filler constructor, so deserialized children are not null-checked
			/// here.
			/// </summary>
			protected override DrSelectorFilter CreateObject(SerializerContext ctx)
			{
				return new DrSelectorFilter(
							(SqlExpr)ctx.Read(), (SqlExpr)ctx.Read(), 0
						);
			}
		}
		private const long uniqueKey = 639276723716803900L;

		/// <summary>
		/// Mutable staging area for a DrSelectorFilter. When given an origin, it starts from that
		/// node's two children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DrSelectorFilter>
		{
			private Member<SqlExpr> dimension;
			private Member<SqlExpr> value;
			public Builder(DrSelectorFilter origin = null) : base(origin)
			{
				if (origin != null)
				{
					dimension.Value = origin.Dimension;
					value.Value = origin.Value;
				}
			}

			public override int TypeId { get { return DrConstants.SelectorFilter; } }

			/// <summary>
			/// Static ref accessor to the dimension member, used by GetDimensionSlot to build a
			/// proxy over this builder's field.
			/// </summary>
			private static MemberAccessor<SqlExpr, Builder> gDimension =
				(Builder builder) => ref builder.dimension;

			public SqlExpr Dimension
			{
				get { return dimension.Value; }
				// Rejects null, so a builder member can be left unset but not explicitly set to
				// null.
				set { 
					dimension.SetValue(
						value ?? throw new ArgumentNullException("value", "Dimension value can't be null."), 
						this);
				}
			}
			public TBuilder GetDimensionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref dimension); }
			public void SetDimensionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr 
			{ dimension.SetBuilder(builder, this); }
			public MemberProxy<SqlExpr> GetDimensionSlot()
			{
				return CreateMemberProxy(this, gDimension ?? (gDimension = (Builder builder) => ref builder.dimension)); 
			}

			private static MemberAccessor<SqlExpr, Builder> gValue =
				(Builder builder) => ref builder.value;

			public SqlExpr Value
			{
				get { return value.Value; }
				set { 
					this.value.SetValue(
						value ?? throw new ArgumentNullException("value", "Value value can't be null."), 
						this);
				}
			}
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref value); }
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr 
			{ value.SetBuilder(builder, this); }
			public MemberProxy<SqlExpr> GetValueSlot()
			{
				return CreateMemberProxy(this, gValue ?? (gValue = (Builder builder) => ref builder.value)); 
			}

			/// <summary>
			/// With an origin, unset members fall back to the origin's through Copy's null
			/// handling. Without one, a missing member surfaces as ArgumentNullException, which is
			/// rethrown as the builder's missing-member exception.
			/// </summary>
			protected override DrSelectorFilter BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(dimension.GetValue(), value.GetValue(), CopyTrackerToken);

				try
				{
					return DrEmit.Instance.SelectorFilter
					(
						dimension.GetValue(), value.GetValue()
					);
				}
				catch (ArgumentNullException argNull)
				{
					throw GetMissingMemberException(argNull);
				}
			}

		}

	}
}
