/*
 * Defines syntax-tree nodes for an ordering clause: a column name wrapped in two punctuators, a
 * clause made of Order and By keywords with two optional parts, and an abstract base with no
 * members of its own. Each concrete node keeps its children in read-only fields and checks
 * required children in a static validator before the assigning constructor runs. It exposes
 * children by index through GetSlot and SlotCount. Copies and rewrites create new nodes through
 * TdEmit.Instance. Serializer writes children in a fixed order that CreateObject reads back, and
 * each Builder holds replaceable children that become a copy of its origin or a freshly emitted
 * node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
	// node OrderColumnName
	public class TdOrderColumnName : TdCompound
	{
		// member members
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Required child between the two punctuators; Copy and the builder can replace it, and
		/// Copy always reuses this node's Lpar and Rpar.
		/// </summary>
		public readonly SqlName OrderColumnName;
		public readonly SqlPunctuator Rpar;
		// member node name
		public const string NodeName = "OrderColumnName";
		// constructor factory
		[ExcludeFromCodeCoverage]
		internal TdOrderColumnName(SqlPunctuator lpar, SqlName orderColumnName, SqlPunctuator rpar) : this(MemberValidation(lpar, orderColumnName, rpar) ? lpar : null, orderColumnName, rpar, 0) {}
		// check for null members
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlName orderColumnName, SqlPunctuator rpar)
		{
			// Checks in declaration order and reports only the first null; with lpar present and
			// orderColumnName null, the exception names NodeName, whose value is
			// "OrderColumnName", rather than a literal member name.
			string nullMemberName = lpar == null ? "Lpar" : orderColumnName == null ? NodeName : rpar == null ? "Rpar" : null;
			if (nullMemberName != null) {
				throw new ArgumentNullException(nullMemberName, $"{nameof(TdOrderColumnName)} must not contain null members.");
			}
			// Returns true so the check can run inside a constructor initializer as a condition;
			// since failure throws, lpar is always the value passed on.
			return true;
		}
		// constructors
		[ExcludeFromCodeCoverage]
		protected TdOrderColumnName(SqlPunctuator lpar, SqlName orderColumnName, SqlPunctuator rpar, int __filler) : base(0)
		{
			// Assigns without validation; the unused filler argument only gives this constructor a
			// signature distinct from the validating one, and the serializer calls it directly.
			Lpar = lpar;
			OrderColumnName = orderColumnName;
			Rpar = rpar;
		}
		/// <summary>
		/// Location-aware counterpart of the validating constructor: validates first, then hands
		/// the location to the base as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdOrderColumnName(SqlPunctuator lpar, SqlName orderColumnName, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, orderColumnName, rpar) ? lpar : null, orderColumnName, rpar) {}
		[ExcludeFromCodeCoverage]
		protected TdOrderColumnName(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlName orderColumnName, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			Lpar = lpar;
			OrderColumnName = orderColumnName;
			Rpar = rpar;
		}
		/// <summary>
		/// This and the following constructors set no children, so Lpar, OrderColumnName and Rpar
		/// stay null; NodeFactory uses the location-only and text forms to make error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdOrderColumnName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal TdOrderColumnName(Sequence<PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage]
		protected internal TdOrderColumnName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage]
		protected TdOrderColumnName(PlainAtom node) : base(node) {}
		// type ID property
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Matches Builder.TypeId, so a builder and the node it produces report the same
			// TdConstants value.
			get { return TdConstants.OrderColumnName; }
		}
		// get members
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow field order Lpar, name, Rpar; SlotCount must stay 3 to match,
			// and any other index throws.
			switch (index) {
				case 0: return slot.Fill(Lpar);
				case 1: return slot.Fill(OrderColumnName);
				case 2: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		// slot count
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}
		// node factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdOrderColumnName, Builder>
		{
			protected override TdOrderColumnName CreateErrorNode(ref LocationInfo location)
			{
				return new TdOrderColumnName(ref location);
			}
			protected override TdOrderColumnName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdOrderColumnName(text);
			}
			public override Builder CreateBuilder(TdOrderColumnName node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdOrderColumnName, Builder> Factory
		{
			// The factory is made on first access and cached in the static field, so later reads
			// reuse it.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		// copy node
		[ExcludeFromCodeCoverage]
		public TdOrderColumnName Copy(SqlName orderColumnName = default(SqlName), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null orderColumnName keeps the current one: Copy() rebuilds with the same three
			// children, and Copy(n) swaps in n while reusing both punctuators.
			TdOrderColumnName copiedNode = TdEmit.Instance.CreateOrderColumnName(Lpar, orderColumnName ?? OrderColumnName, Rpar);
			TrackCopy(copiedNode, trackerTokenSource);
			return copiedNode;
		}
		// replacement support
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs each child through the replacer context and emits a fresh node from the
			// results, keeping the order Lpar, name, Rpar.
			return TdEmit.Instance.CreateOrderColumnName(ctx.Apply(this.Lpar), ctx.Apply(this.OrderColumnName), ctx.Apply(this.Rpar));
		}
		#pragma warning disable 0618
		/// <summary>
		/// The Export attribute lets MEF discover this class as an ISerializerDelegate; Key exposes
		/// the class's uniqueKey constant.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal new class Serializer : CompoundSerializer<TdOrderColumnName>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(TdOrderColumnName node, SerializerContext ctx)
			{
				// Write order must match the Read order in CreateObject: Lpar, name, Rpar.
				ctx.Write(node.Lpar);
				ctx.Write(node.OrderColumnName);
				ctx.Write(node.Rpar);
			}
			protected override TdOrderColumnName CreateObject(SerializerContext ctx)
			{
				// Rebuilds through the filler constructor, so a deserialized node skips
				// MemberValidation.
				return new TdOrderColumnName(
					(SqlPunctuator)ctx.Read(),
					(SqlName)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					0
				);
			}
		}
		#pragma warning restore 0618
		// node builder
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdOrderColumnName>
		{
			/// <summary>
			/// Only the column name is editable here; the punctuators come from Origin when the
			/// builder copies.
			/// </summary>
			private Member<SqlName> orderColumnName;
			public Builder(TdOrderColumnName origin = default(TdOrderColumnName))
				: base(origin)
			{
				if (origin != null) {
					// Seeds the member from the origin so an unchanged builder rebuilds with the
					// same name.
					this.orderColumnName.Value = origin.OrderColumnName;
				}
			}
			public override int TypeId => TdConstants.OrderColumnName;
			public SqlName OrderColumnName
			{
				get => orderColumnName.Value;
				// Null is rejected when set instead of when the node is built.
				set => orderColumnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OrderColumnName value can't be null."), this);
			}
			public TBuilder GetOrderColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the field by reference so GetBuilder can update this builder's own
				// member.
				return GetBuilder(factory, ref this.orderColumnName);
			}
			public void SetOrderColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.orderColumnName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetOrderColumnNameSlot()
			{
				// The accessor is created once, cached in Accessors, then wrapped in a proxy bound
				// to this builder.
				return CreateMemberProxy(this, Accessors.OrderColumnNameAccessor ?? (Accessors.OrderColumnNameAccessor = new MemberAccessor<SqlName, Builder>(Accessors.Instance.GetOrderColumnName)));
			}

			protected override TdOrderColumnName BuildImpl()
			{
				// With an origin, the result is a Copy of it, so Lpar, Rpar and copy tracking come
				// from the origin; without one, a new node is emitted from the name and the
				// collected Comments.
				if (this.Origin != null) {
					return this.Origin.Copy(orderColumnName.GetValue(), this.CopyTrackerToken);
				}
				try {
					return TdEmit.Instance.OrderColumnName(
						this.orderColumnName.GetValue(),
						comments: Comments
					);
				} catch (ArgumentNullException e) {
					// Any ArgumentNullException from emission is passed to
					// GetMissingMemberException, and its result is thrown instead.
					throw GetMissingMemberException(e);
				}
			}
			// member accessors
			[Serializable]
			internal sealed class Accessors
			{
				public static MemberAccessor<SqlName, Builder> OrderColumnNameAccessor;
				public static readonly Accessors Instance = new Accessors();
				internal ref Member<SqlName> GetOrderColumnName(Builder builder)
				{
					// Returns a reference to the builder's own field, so reads and writes through
					// the accessor reach the builder rather than a copy.
					return ref builder.orderColumnName;
				}
			}
		}
		private const long uniqueKey = 639276723624218930L;
	}

	// node Ordering
	public class TdOrdering : TdCompound
	{
		// member members
		public readonly SqlKeyword Order;
		public readonly SqlKeyword By;
		/// <summary>
		/// MemberValidation checks only Order and By, so an empty Option in either optional child
		/// still gives a valid node.
		/// </summary>
		public readonly Option<TdValuesHash> ValuesHash;
		public readonly Option<TdOrderColumnName> OrderColumnName;
		// member node name
		public const string NodeName = "Ordering";
		// constructor factory
		[ExcludeFromCodeCoverage]
		internal TdOrdering(SqlKeyword order, SqlKeyword by, Option<TdValuesHash> valuesHash, Option<TdOrderColumnName> orderColumnName) : this(MemberValidation(order, by) ? order : null, by, valuesHash, orderColumnName, 0) {}
		// check for null members
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword order, SqlKeyword by)
		{
			// Order is checked before By, so when both are null the exception names "Order".
			string nullMemberName = order == null ? "Order" : by == null ? "By" : null;
			if (nullMemberName != null) {
				throw new ArgumentNullException(nullMemberName, $"{nameof(TdOrdering)} must not contain null members.");
			}
			return true;
		}
		// constructors
		[ExcludeFromCodeCoverage]
		protected TdOrdering(SqlKeyword order, SqlKeyword by, Option<TdValuesHash> valuesHash, Option<TdOrderColumnName> orderColumnName, int __filler) : base(0)
		{
			Order = order;
			By = by;
			ValuesHash = valuesHash;
			OrderColumnName = orderColumnName;
		}
		[ExcludeFromCodeCoverage]
		internal TdOrdering(SqlKeyword order, SqlKeyword by, Option<TdValuesHash> valuesHash, Option<TdOrderColumnName> orderColumnName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(order, by) ? order : null, by, valuesHash, orderColumnName) {}
		[ExcludeFromCodeCoverage]
		protected TdOrdering(ref LocationInfo locationInfo, SqlKeyword order, SqlKeyword by, Option<TdValuesHash> valuesHash, Option<TdOrderColumnName> orderColumnName) : base(ref locationInfo, false)
		{
			Order = order;
			By = by;
			ValuesHash = valuesHash;
			OrderColumnName = orderColumnName;
		}
		[ExcludeFromCodeCoverage]
		protected TdOrdering(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal TdOrdering(Sequence<PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage]
		protected internal TdOrdering(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage]
		protected TdOrdering(PlainAtom node) : base(node) {}
		// type ID property
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.Ordering; }
		}
		// get members
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0: return slot.Fill(Order);
				case 1: return slot.Fill(By);
				// Optional children fill the slot through Option.Fill rather than slot.Fill;
				// SlotCount stays 4 whether or not they hold a value.
				case 2: return ValuesHash.Fill(ref slot);
				case 3: return OrderColumnName.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		// slot count
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}
		// node factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdOrdering, Builder>
		{
			protected override TdOrdering CreateErrorNode(ref LocationInfo location)
			{
				return new TdOrdering(ref location);
			}
			protected override TdOrdering CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdOrdering(text);
			}
			public override Builder CreateBuilder(TdOrdering node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdOrdering, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		// copy node
		[ExcludeFromCodeCoverage]
		public TdOrdering Copy(Option<TdValuesHash>? valuesHash = default(Option<TdValuesHash>?), Option<TdOrderColumnName>? orderColumnName = default(Option<TdOrderColumnName>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A nullable Option argument left null keeps the current child, while passing any
			// Option replaces it; Copy(orderColumnName: new Option<TdOrderColumnName>(c)) keeps
			// ValuesHash and swaps in c, and Order and By are always reused.
			TdOrdering copiedNode = TdEmit.Instance.CreateOrdering(Order, By, valuesHash ?? ValuesHash, orderColumnName ?? OrderColumnName);
			TrackCopy(copiedNode, trackerTokenSource);
			return copiedNode;
		}
		// replacement support
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The two Options go through ctx.Apply as whole values, alongside the two keywords.
			return TdEmit.Instance.CreateOrdering(ctx.Apply(this.Order), ctx.Apply(this.By), ctx.Apply(this.ValuesHash), ctx.Apply(this.OrderColumnName));
		}
		#pragma warning disable 0618
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal new class Serializer : CompoundSerializer<TdOrdering>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(TdOrdering node, SerializerContext ctx)
			{
				ctx.Write(node.Order);
				ctx.Write(node.By);
				// Each Option serializes itself; CreateObject reads them back with Option<T>.Read
				// in this same order after the two keywords.
				node.ValuesHash.Serialize(ctx);
				node.OrderColumnName.Serialize(ctx);
			}
			protected override TdOrdering CreateObject(SerializerContext ctx)
			{
				// Like the other serializer, this uses the filler constructor and skips
				// MemberValidation.
				return new TdOrdering(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Option<TdValuesHash>.Read(ctx),
					Option<TdOrderColumnName>.Read(ctx),
					0
				);
			}
		}
		#pragma warning restore 0618
		// node builder
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdOrdering>
		{
			/// <summary>
			/// Both optional children live in the builder; the keywords come only from Origin when
			/// copying.
			/// </summary>
			private Member<TdValuesHash> valuesHash;
			private Member<TdOrderColumnName> orderColumnName;
			public Builder(TdOrdering origin = default(TdOrdering))
				: base(origin)
			{
				if (origin != null) {
					// Only present options are copied in, so an origin without a ValuesHash leaves
					// that member unset.
					if (origin.ValuesHash.HasValue) {
						this.valuesHash.Value = origin.ValuesHash.Value;
					}
					if (origin.OrderColumnName.HasValue) {
						this.orderColumnName.Value = origin.OrderColumnName.Value;
					}
				}
			}
			public override int TypeId => TdConstants.Ordering;
			public TdValuesHash ValuesHash
			{
				get => valuesHash.Value;
				// Unlike the required name in TdOrderColumnName's builder, these setters accept
				// null.
				set => valuesHash.SetValue(value, this);
			}
			public TBuilder GetValuesHashBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdValuesHash
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.valuesHash);
			}
			public void SetValuesHashBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdValuesHash
			{
				this.valuesHash.SetBuilder(builder, this);
			}
			public MemberProxy<TdValuesHash> GetValuesHashSlot()
			{
				return CreateMemberProxy(this, Accessors.ValuesHashAccessor ?? (Accessors.ValuesHashAccessor = new MemberAccessor<TdValuesHash, Builder>(Accessors.Instance.GetValuesHash)));
			}
			public TdOrderColumnName OrderColumnName
			{
				get => orderColumnName.Value;
				set => orderColumnName.SetValue(value, this);
			}
			public TBuilder GetOrderColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdOrderColumnName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.orderColumnName);
			}
			public void SetOrderColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdOrderColumnName
			{
				this.orderColumnName.SetBuilder(builder, this);
			}
			public MemberProxy<TdOrderColumnName> GetOrderColumnNameSlot()
			{
				return CreateMemberProxy(this, Accessors.OrderColumnNameAccessor ?? (Accessors.OrderColumnNameAccessor = new MemberAccessor<TdOrderColumnName, Builder>(Accessors.Instance.GetOrderColumnName)));
			}

			protected override TdOrdering BuildImpl()
			{
				if (this.Origin != null) {
					// A sub-builder, when set, wins over the stored value. Both results are
					// wrapped in new Options, so Copy replaces both children rather than keeping
					// the origin's.
					return this.Origin.Copy(new Option<TdValuesHash>(this.valuesHash.Builder?.Build() ?? this.valuesHash.Value), new Option<TdOrderColumnName>(this.orderColumnName.Builder?.Build() ?? this.orderColumnName.Value), this.CopyTrackerToken);
				}
				try {
					// Without an origin, the emitter gets only the two optional children and the
					// Comments; the builder passes no keywords.
					return TdEmit.Instance.Ordering(
						this.valuesHash.Builder?.Build() ?? this.valuesHash.Value,
						this.orderColumnName.Builder?.Build() ?? this.orderColumnName.Value,
						comments: Comments
					);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
			// member accessors
			[Serializable]
			internal sealed class Accessors
			{
				public static MemberAccessor<TdValuesHash, Builder> ValuesHashAccessor;
				public static MemberAccessor<TdOrderColumnName, Builder> OrderColumnNameAccessor;
				public static readonly Accessors Instance = new Accessors();
				internal ref Member<TdValuesHash> GetValuesHash(Builder builder)
				{
					return ref builder.valuesHash;
				}
				internal ref Member<TdOrderColumnName> GetOrderColumnName(Builder builder)
				{
					return ref builder.orderColumnName;
				}
			}
		}
		private const long uniqueKey = 639276723624220159L;
	}

	// node OrUnknownCommaUnknown
	public abstract class TdOrUnknownCommaUnknown : TdCompound
	{
		// member node name
		public const string NodeName = "OrUnknownCommaUnknown";
		// constructors
		[ExcludeFromCodeCoverage]
		protected TdOrUnknownCommaUnknown(int __filler) : base(0) {}
		/// <summary>
		/// Declares no members or slots; each constructor just forwards its construction mode,
		/// including the error and text forms, to TdCompound.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdOrUnknownCommaUnknown(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected TdOrUnknownCommaUnknown(Sequence<PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage]
		protected TdOrUnknownCommaUnknown(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage]
		protected TdOrUnknownCommaUnknown(PlainAtom node) : base(node) {}
	}

}
