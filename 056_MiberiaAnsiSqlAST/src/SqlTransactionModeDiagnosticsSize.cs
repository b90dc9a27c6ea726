/*
 * Defines an immutable transaction-mode node with three children, the Diagnostics and Size
 * keywords and a simple value specification, along with its constructors, slot access, cached
 * factory, copy, replacement, serializer and builder. Copy carries the two keywords over
 * unchanged, and the Builder exposes only the value specification. Slot indexes, WriteChildren and
 * CreateObject all keep the order Diagnostics, Size, SimpleValueSpecification, and changing one
 * without the others would misplace children.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlTransactionModeDiagnosticsSize: SqlTransactionMode
	{

		/// <summary>
		/// The validation call sits in the initializer so it runs before any field is assigned; it
		/// returns true or throws, so diagnostics always passes through. Null checks happen in
		/// argument order, so with both diagnostics and size null the error names Diagnostics.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTransactionModeDiagnosticsSize(SqlKeyword diagnostics, SqlKeyword size, SqlSimpleValueSpecification simpleValueSpecification) : this(MemberValidation(diagnostics, size, simpleValueSpecification) ? diagnostics : default, size, simpleValueSpecification, default) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword diagnostics, SqlKeyword size, SqlSimpleValueSpecification simpleValueSpecification)
		{
			if (diagnostics is null) throw new ArgumentNullException(nameof(Diagnostics), $"{nameof(SqlTransactionModeDiagnosticsSize)} must not contain null members.");
			if (size is null) throw new ArgumentNullException(nameof(Size), $"{nameof(SqlTransactionModeDiagnosticsSize)} must not contain null members.");
			if (simpleValueSpecification is null) throw new ArgumentNullException(nameof(SimpleValueSpecification), $"{nameof(SqlTransactionModeDiagnosticsSize)} must not contain null members.");
			return true;
		}

		#pragma warning disable RCS1163, IDE0060
		/// <summary>
		/// Assigns without validation; the trailing int only separates this overload from the
		/// internal three-argument constructor, and the Serializer's CreateObject calls it with
		/// default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTransactionModeDiagnosticsSize(SqlKeyword diagnostics, SqlKeyword size, SqlSimpleValueSpecification simpleValueSpecification, int __filler) : base(0)
		{
			this.Diagnostics = diagnostics;
			this.Size = size;
			this.SimpleValueSpecification = simpleValueSpecification;
		}

		[ExcludeFromCodeCoverage]
		internal SqlTransactionModeDiagnosticsSize(SqlKeyword diagnostics, SqlKeyword size, SqlSimpleValueSpecification simpleValueSpecification, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(diagnostics, size, simpleValueSpecification) ? diagnostics : default, size, simpleValueSpecification) { }

		/// <summary>
		/// The false here marks a regular node, in contrast to the true that the location-only
		/// constructor passes for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTransactionModeDiagnosticsSize(ref LocationInfo locationInfo, SqlKeyword diagnostics, SqlKeyword size, SqlSimpleValueSpecification simpleValueSpecification) : base(ref locationInfo, false)
		{
			this.Diagnostics = diagnostics;
			this.Size = size;
			this.SimpleValueSpecification = simpleValueSpecification;
		}

		[ExcludeFromCodeCoverage]
		protected SqlTransactionModeDiagnosticsSize(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SqlTransactionModeDiagnosticsSize(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Used by NodeFactory for error nodes, which leave all three children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlTransactionModeDiagnosticsSize(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SqlTransactionModeDiagnosticsSize(PlainAtom node) : base(node) { }
		#pragma warning restore RCS1163, IDE0060

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.TransactionModeDiagnosticsSize;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// 0 is Diagnostics, 1 Size, 2 SimpleValueSpecification; these must agree with
			// SlotCount of 3.
			switch (index)
			{
				case 0: return slot.Fill(this.Diagnostics);
				case 1: return slot.Fill(this.Size);
				case 2: return slot.Fill(this.SimpleValueSpecification);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlTransactionModeDiagnosticsSize, Builder>
		{
			protected override SqlTransactionModeDiagnosticsSize CreateErrorNode(ref LocationInfo location) { return new SqlTransactionModeDiagnosticsSize(ref location); }
			protected override SqlTransactionModeDiagnosticsSize CreateErrorNode(Sequence<PlainAtom> text) { return new SqlTransactionModeDiagnosticsSize(text); }
			public override Builder CreateBuilder(SqlTransactionModeDiagnosticsSize node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlTransactionModeDiagnosticsSize, Builder> Factory => factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		/// <summary>
		/// The ?? keeps this node's value specification when none is given, so Copy() yields a new
		/// node sharing all three children; Diagnostics and Size are always shared.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlTransactionModeDiagnosticsSize Copy(SqlSimpleValueSpecification simpleValueSpecification = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copy = SqlEmit.Instance.CreateTransactionModeDiagnosticsSize(this.Diagnostics, this.Size, simpleValueSpecification ?? this.SimpleValueSpecification);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Always builds a new node from ctx.Apply of each child, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateTransactionModeDiagnosticsSize(
				ctx.Apply(this.Diagnostics), ctx.Apply(this.Size), ctx.Apply(this.SimpleValueSpecification));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlTransactionModeDiagnosticsSize>
		{
			public override long Key => SqlTransactionModeDiagnosticsSize.uniqueKey;
			protected override void WriteChildren(SqlTransactionModeDiagnosticsSize node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Diagnostics);
				ctx.Write<SqlKeyword>(node.Size);
				ctx.Write<SqlSimpleValueSpecification>(node.SimpleValueSpecification);
			}
			/// <summary>
			/// The three Read calls evaluate left to right and so match the write order in
			/// WriteChildren.
			/// </summary>
			protected override SqlTransactionModeDiagnosticsSize CreateObject(SerializerContext ctx) { return new SqlTransactionModeDiagnosticsSize((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlSimpleValueSpecification)ctx.Read(), default); }
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlTransactionModeDiagnosticsSize>
		{
			/// <summary>
			/// Set through SetValue or SetBuilder and read back with GetValue in BuildImpl; the
			/// field is used in place without initialization and passed by ref, so changes reach
			/// the field itself.
			/// </summary>
			private Member<SqlSimpleValueSpecification> simpleValueSpecification;

			public Builder(SqlTransactionModeDiagnosticsSize origin = null) : base(origin)
			{
				if (origin is {})
				{
					// Seeds the member with the origin's child so an unchanged builder reproduces
					// it.
					this.simpleValueSpecification.Value = origin.SimpleValueSpecification;
				}
			}

			public override int TypeId => SqlConstants.TransactionModeDiagnosticsSize;

			public SqlSimpleValueSpecification SimpleValueSpecification
			{
				get { return this.simpleValueSpecification.Value; }
				// Null is rejected here, so the child cannot be cleared through this property.
				set { this.simpleValueSpecification.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SimpleValueSpecification value can't be null."), this); }
			}
			
			/// <summary>
			/// Passes the member field by ref so the base helper can update it in place.
			/// </summary>
			public TBuilder GetSimpleValueSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSimpleValueSpecification
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlSimpleValueSpecification, TNode, TBuilder>(factory, ref this.simpleValueSpecification);
			}

			public void SetSimpleValueSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSimpleValueSpecification
			{
				this.simpleValueSpecification.SetBuilder(builder, this);
			}

			public MemberProxy<SqlSimpleValueSpecification> GetSimpleValueSpecificationSlot()
			{
				// The lambda returns a ref to the field, letting the proxy read and write the
				// member of whichever builder it is given.
				return BaseBuilder.CreateMemberProxy(this, (MemberAccessor<SqlSimpleValueSpecification, Builder>)((Builder builder) => ref builder.simpleValueSpecification));
			}

			/// <summary>
			/// With an origin, GetValue's result goes to Copy, whose ?? falls back to the origin's
			/// child if it is null; without one, SqlEmit gets only the value specification and
			/// comments, and an ArgumentNullException there is rethrown via
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlTransactionModeDiagnosticsSize BuildImpl()
			{
				if (this.Origin is {})
				{
					return this.Origin.Copy(this.simpleValueSpecification.GetValue(), CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.TransactionModeDiagnosticsSize(
							this.simpleValueSpecification.GetValue(), this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		public readonly SqlKeyword Diagnostics;
		public readonly SqlKeyword Size;
		public readonly SqlSimpleValueSpecification SimpleValueSpecification;
		
		private const long uniqueKey = 639276723486039332L;
		public const string NodeName = "TransactionModeDiagnosticsSize";
	}
}
