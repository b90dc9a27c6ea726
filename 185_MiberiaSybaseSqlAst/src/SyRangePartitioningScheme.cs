/*
 * Represents a range partitioning scheme as an immutable syntax node: a RANGE keyword, a
 * parenthesized column name, then a parenthesized comma-separated list of range partition
 * declarations. The validating constructors reject any null child, while the constructors used by
 * serialization and error recovery skip that check. GetSlot exposes seven slots in declaration
 * order, and the partition list fills its slot through the sequence itself. The Serializer writes
 * the children in the same order and reads the list through Sequence.Read. The nested Builder can
 * change only the column name and the declaration list, and it builds by copying an origin node or
 * by creating a fresh node through SyEmit.Instance.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
	public class SyRangePartitioningScheme : SyCompound, ISyPartitionSpecification
	{
		public readonly SqlKeyword Range;
		public readonly SqlPunctuator Lpar;
		public readonly SqlName ColumnName;
		public readonly SqlPunctuator Rpar;
		public readonly SqlPunctuator Lpar2;
		/// <summary>
		/// Separated list of partition declarations with their comma separators.
		/// </summary>
		public readonly Sequence<SyRangePartitionDeclaration, SqlComma> RangePartitionDeclarations;
		public readonly SqlPunctuator Rpar2;
		public const String NodeName = "RangePartitioningScheme";
		/// <summary>
		/// Backing field for Factory, filled on the first read of that property and reused
		/// afterwards.
		/// </summary>
		static NodeFactory factory;

		/// <summary>
		/// The conditional always yields range, because MemberValidation either returns true or
		/// throws, so all seven children are checked before any field is set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SyRangePartitioningScheme(SqlKeyword range, SqlPunctuator lpar, SqlName columnName, SqlPunctuator rpar, SqlPunctuator lpar2, Sequence<SyRangePartitionDeclaration, SqlComma> rangePartitionDeclarations, SqlPunctuator rpar2) : this(MemberValidation(range, lpar, columnName, rpar, lpar2, rangePartitionDeclarations, rpar2) ? range : null, lpar, columnName, rpar, lpar2, rangePartitionDeclarations, rpar2, 0) {}

		/// <summary>
		/// Checks the children in field order and names only the first null one; for example, if
		/// ColumnName and Rpar2 are both null, the exception names ColumnName.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword range, SqlPunctuator lpar, SqlName columnName, SqlPunctuator rpar, SqlPunctuator lpar2, Sequence<SyRangePartitionDeclaration, SqlComma> rangePartitionDeclarations, SqlPunctuator rpar2)
		{
			String memberName = range is null ? nameof(Range) : lpar is null ? nameof(Lpar) : columnName is null ? nameof(ColumnName) : rpar is null ? nameof(Rpar) : lpar2 is null ? nameof(Lpar2) : rangePartitionDeclarations is null ? nameof(RangePartitionDeclarations) : rpar2 is null ? nameof(Rpar2) : null;
			if(memberName != null)
				throw new ArgumentNullException(memberName, $"{nameof(SyRangePartitioningScheme)} must not contain null members.");

			return true;
		}

		/// <summary>
		/// This constructor does no validation; the unused int parameter only separates its
		/// signature from the internal seven-argument constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SyRangePartitioningScheme(SqlKeyword range, SqlPunctuator lpar, SqlName columnName, SqlPunctuator rpar, SqlPunctuator lpar2, Sequence<SyRangePartitionDeclaration, SqlComma> rangePartitionDeclarations, SqlPunctuator rpar2, int __filler) : base(0)
		{
			this.Range = range;
			this.Lpar = lpar;
			this.ColumnName = columnName;
			this.Rpar = rpar;
			this.Lpar2 = lpar2;
			this.RangePartitionDeclarations = rangePartitionDeclarations;
			this.Rpar2 = rpar2;
		}

		/// <summary>
		/// Runs the same validation as the first constructor, but the node also records a source
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SyRangePartitioningScheme(SqlKeyword range, SqlPunctuator lpar, SqlName columnName, SqlPunctuator rpar, SqlPunctuator lpar2, Sequence<SyRangePartitionDeclaration, SqlComma> rangePartitionDeclarations, SqlPunctuator rpar2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(range, lpar, columnName, rpar, lpar2, rangePartitionDeclarations, rpar2) ? range : null, lpar, columnName, rpar, lpar2, rangePartitionDeclarations, rpar2) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SyRangePartitioningScheme(ref LocationInfo locationInfo, SqlKeyword range, SqlPunctuator lpar, SqlName columnName, SqlPunctuator rpar, SqlPunctuator lpar2, Sequence<SyRangePartitionDeclaration, SqlComma> rangePartitionDeclarations, SqlPunctuator rpar2) : base(ref locationInfo, false)
		{
			this.Range = range;
			this.Lpar = lpar;
			this.ColumnName = columnName;
			this.Rpar = rpar;
			this.Lpar2 = lpar2;
			this.RangePartitionDeclarations = rangePartitionDeclarations;
			this.Rpar2 = rpar2;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SyRangePartitioningScheme(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SyRangePartitioningScheme(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Error-node constructor: it passes true as isError, and NodeFactory uses it when creating
		/// an error node from a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SyRangePartitioningScheme(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SyRangePartitioningScheme(PlainAtom node) : base(node) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SyConstants.RangePartitioningScheme;

		/// <summary>
		/// Slots 0 to 6 follow the field order; SlotCount must equal the number of cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Range);
				case 1:
					return slot.Fill(this.Lpar);
				case 2:
					return slot.Fill(this.ColumnName);
				case 3:
					return slot.Fill(this.Rpar);
				case 4:
					return slot.Fill(this.Lpar2);
				case 5:
					// The sequence fills the slot itself instead of going through slot.Fill like
					// the single-token children.
					return this.RangePartitionDeclarations.Fill(ref slot);
				case 6:
					return slot.Fill(this.Rpar2);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SyRangePartitioningScheme,Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps this node's value. For example, Copy(rangePartitionDeclarations:
		/// list) keeps the same column name and the same keyword and parentheses, and replaces only
		/// the list.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SyRangePartitioningScheme Copy(SqlName columnName = null, Sequence<SyRangePartitionDeclaration,SqlComma> rangePartitionDeclarations = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SyEmit.Instance.CreateRangePartitioningScheme(this.Range, this.Lpar, columnName ?? this.ColumnName, this.Rpar, this.Lpar2, rangePartitionDeclarations ?? this.RangePartitionDeclarations, this.Rpar2);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node from each child after applying the replacer context, preserving the
		/// slot order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => SyEmit.Instance.CreateRangePartitioningScheme(ctx.Apply(this.Range), ctx.Apply(this.Lpar), ctx.Apply(this.ColumnName), ctx.Apply(this.Rpar), ctx.Apply(this.Lpar2), ctx.Apply(this.RangePartitionDeclarations), ctx.Apply(this.Rpar2));

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SyRangePartitioningScheme, Builder>
		{
			protected override SyRangePartitioningScheme CreateErrorNode(ref LocationInfo location) => new SyRangePartitioningScheme(ref location);

			protected override SyRangePartitioningScheme CreateErrorNode(Sequence<PlainAtom> text) => new SyRangePartitioningScheme(text);

			public override Builder CreateBuilder(SyRangePartitioningScheme node) => new Builder(node);
		}

		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SyRangePartitioningScheme>
		{
			public override Int64 Key => uniqueKey;

			/// <summary>
			/// Must write the children in the order CreateObject reads them; the partition list
			/// serializes itself rather than going through ctx.Write.
			/// </summary>
			protected override void WriteChildren(SyRangePartitioningScheme node, SerializerContext ctx)
			{
				ctx.Write(node.Range);
				ctx.Write(node.Lpar);
				ctx.Write(node.ColumnName);
				ctx.Write(node.Rpar);
				ctx.Write(node.Lpar2);
				node.RangePartitionDeclarations.Serialize(ctx);
				ctx.Write(node.Rpar2);
			}

			/// <summary>
			/// Reads the children back in write order and uses the unvalidated constructor, so
			/// deserialized values skip the null check.
			/// </summary>
			protected override SyRangePartitioningScheme CreateObject(SerializerContext ctx) => new SyRangePartitioningScheme((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SyRangePartitionDeclaration, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
		}

		private const Int64 uniqueKey = 639276723919648185L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyRangePartitioningScheme>
		{
			/// <summary>
			/// Holds the column name either as a value or as a nested builder, as its getter,
			/// setter and builder accessors show.
			/// </summary>
			private Member<SqlName> columnName;

			/// <summary>
			/// Copies the two changeable members from origin; the keyword and parentheses come from
			/// origin later, in Copy.
			/// </summary>
			public Builder(SyRangePartitioningScheme origin = null): base(origin)
			{
				if(origin != null)
				{
					this.columnName.Value = origin.ColumnName;
					this.rangePartitionDeclarations = origin.RangePartitionDeclarations;
				}
			}

			public override Int32 TypeId => SyConstants.RangePartitioningScheme;

			public SqlName ColumnName
			{
				get => columnName.Value;
				// Unlike RangePartitionDeclarations, this setter rejects null even when the
				// builder has an origin.
				set => columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(ColumnName)} value can't be null."), this);
			}

			/// <summary>
			/// Returns a builder for the column name, created through the given factory.
			/// </summary>
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.columnName);

			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.columnName.SetBuilder(builder, this);

			public MemberProxy<SqlName> GetColumnNameSlot() => CreateMemberProxy(this, _me => ref _me.columnName);

			/// <summary>
			/// The plain list value; it is used by BuildImpl only when no list builder has been
			/// created.
			/// </summary>
			private Sequence<SyRangePartitionDeclaration, SqlComma> rangePartitionDeclarations;

			private SequenceBuilder<SyRangePartitionDeclaration, SqlComma> rangePartitionDeclarationsBuilder;

			/// <summary>
			/// Created on first access from the current list, and from then on its Build result
			/// takes precedence over the plain field in BuildImpl.
			/// </summary>
			public SequenceBuilder<SyRangePartitionDeclaration, SqlComma> RangePartitionDeclarationsBuilder => rangePartitionDeclarationsBuilder ?? (this.rangePartitionDeclarationsBuilder = CreateSequenceBuilder(this.rangePartitionDeclarations));

			public Sequence<SyRangePartitionDeclaration, SqlComma> RangePartitionDeclarations
			{
				get => rangePartitionDeclarations;
				// Clearing the list builder is needed because BuildImpl prefers the builder's
				// Build result; without it, a builder created earlier would override this newly
				// assigned list.
				set
				{
					rangePartitionDeclarations = value;
					SetModified();
					rangePartitionDeclarationsBuilder = null;
				}
			}

			/// <summary>
			/// The list comes from its builder if one exists, else from the field. With an origin,
			/// a null column name or list keeps the origin's value through Copy; without one, any
			/// ArgumentNullException from SyEmit is rethrown as the exception
			/// GetMissingMemberException produces.
			/// </summary>
			protected override SyRangePartitioningScheme BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(columnName.GetValue(), rangePartitionDeclarationsBuilder?.Build() ?? rangePartitionDeclarations, CopyTrackerToken);
				try { return SyEmit.Instance.RangePartitioningScheme(columnName.GetValue(), rangePartitionDeclarationsBuilder?.Build() ?? rangePartitionDeclarations, Comments); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}
}
