/*
 * Represents one column entry of a schema column list as an immutable syntax-tree node: an
 * optional leading comma, a required column-name expression, a required SQL data type and two
 * optional trailing option nodes. The public-facing constructors check the two required members
 * before chaining to the protected constructors that assign fields, while the error constructors
 * leave every member at its default. GetSlot exposes the five children in a fixed order, and the
 * Serializer writes and reads them in that same order. Copy, Replace and the Builder never mutate
 * a node; each produces a new one through TdsEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTptSchemaColumnSpecification : TdsCompound, ITptAst
	{
		/// <summary>
		/// Empty when the column has no leading comma; this is slot 0 and the first value
		/// serialized.
		/// </summary>
		public readonly Option<TdsComma> Comma;
		public readonly TdsExpr ColumnName;
		public readonly SqlDataType ColumnType;
		public readonly Option<TdsTptMacroCharsetOrDeffered> DataTypeOption;
		public readonly Option<TdsTptMetadataOrUsingExtension> ColumnOption;

		public const string NodeName = "TptSchemaColumnSpecification";

		/// <summary>
		/// Created on the first read of the Factory property and reused after that.
		/// </summary>
		static NodeFactory factory;

		/// <summary>
		/// Returned by the Serializer's Key property.
		/// </summary>
		const long uniqueKey = 639276723739261825L;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsExpr columnName, SqlDataType columnType)
		{
			// Checks ColumnName first, so when both required members are null the exception names
			// ColumnName.
			var paramName =
				columnName is null ? "ColumnName" :
				columnType is null ? "ColumnType" :
				null;

			if (paramName is not null)
				throw new ArgumentNullException(paramName, "TdsTptSchemaColumnSpecification must not contain null members.");

			// Returns true only so the call can sit inside the constructor-initializer
			// conditional; the default branch there is never taken, because a failed check throws
			// instead.
			return true;
		}

		/// <summary>
		/// Validation runs while the chained arguments are evaluated, before any field is set; the
		/// trailing 0 selects the protected overload that takes __filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptSchemaColumnSpecification(Option<TdsComma> comma, TdsExpr columnName, SqlDataType columnType, Option<TdsTptMacroCharsetOrDeffered> dataTypeOption, Option<TdsTptMetadataOrUsingExtension> columnOption) : this(MemberValidation(columnName, columnType) ? comma : default, columnName, columnType, dataTypeOption, columnOption, 0) { }

		/// <summary>
		/// Same validation as the overload above, but keeps the caller's location by passing it
		/// through the protected location-taking constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptSchemaColumnSpecification(Option<TdsComma> comma, TdsExpr columnName, SqlDataType columnType, Option<TdsTptMacroCharsetOrDeffered> dataTypeOption, Option<TdsTptMetadataOrUsingExtension> columnOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName, columnType) ? comma : default, columnName, columnType, dataTypeOption, columnOption) { }

		/// <summary>
		/// Assigns members without validation; the Serializer uses this overload so that
		/// deserialized values go straight into the fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptSchemaColumnSpecification(Option<TdsComma> comma, TdsExpr columnName, SqlDataType columnType, Option<TdsTptMacroCharsetOrDeffered> dataTypeOption, Option<TdsTptMetadataOrUsingExtension> columnOption, int __filler)
			: base(0)
		{
			this.Comma = comma;
			this.ColumnName = columnName;
			this.ColumnType = columnType;
			this.DataTypeOption = dataTypeOption;
			this.ColumnOption = columnOption;
		}

		/// <summary>
		/// The false argument is the base isError flag, so a node built here is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptSchemaColumnSpecification(ref LocationInfo locationInfo, Option<TdsComma> comma, TdsExpr columnName, SqlDataType columnType, Option<TdsTptMacroCharsetOrDeffered> dataTypeOption, Option<TdsTptMetadataOrUsingExtension> columnOption)
			: base(ref locationInfo, false)
		{
			this.Comma = comma;
			this.ColumnName = columnName;
			this.ColumnType = columnType;
			this.DataTypeOption = dataTypeOption;
			this.ColumnOption = columnOption;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptSchemaColumnSpecification(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsTptSchemaColumnSpecification(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Always passes true as the error flag and leaves every member at its default;
		/// NodeFactory.CreateErrorNode uses this for a location-only error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptSchemaColumnSpecification(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsTptSchemaColumnSpecification(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptSchemaColumnSpecification; } }

		/// <summary>
		/// Slots 0 to 4 follow declaration order; optional members fill through their Option,
		/// required ones directly, and any other index throws, so SlotCount must stay at 5.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Comma.Fill(ref slot);
				case 1: return slot.Fill(ColumnName);
				case 2: return slot.Fill(ColumnType);
				case 3: return DataTypeOption.Fill(ref slot);
				case 4: return ColumnOption.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptSchemaColumnSpecification, TdsTptSchemaColumnSpecification.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// An argument left null keeps the current value. For comma, true makes a new comma token
		/// with default comments, false removes it, and null keeps the existing Comma. Passing an
		/// empty Option (not null) for either option member clears it. For example, Copy(comma:
		/// false) returns the same column without its comma.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptSchemaColumnSpecification Copy(
			bool? comma = default(bool?),
			TdsExpr columnName = null,
			SqlDataType columnType = null,
			Option<TdsTptMacroCharsetOrDeffered>? dataTypeOption = default(Option<TdsTptMacroCharsetOrDeffered>?),
			Option<TdsTptMetadataOrUsingExtension>? columnOption = default(Option<TdsTptMetadataOrUsingExtension>?),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdsEmit.Instance.CreateTptSchemaColumnSpecification(
				comma: comma != null
					? comma.Value ? (Option<TdsComma>)TdsEmit.Instance.Comma(default(Comments)) : Option.Empty
					: Comma,
				columnName: columnName ?? ColumnName,
				columnType: columnType ?? ColumnType,
				dataTypeOption: dataTypeOption ?? DataTypeOption,
				columnOption: columnOption ?? ColumnOption);
			// Records the new node as a copy of this one through the given tracker token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the context to each child in slot order and builds a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptSchemaColumnSpecification(
				comma: ctx.Apply(Comma),
				columnName: ctx.Apply(ColumnName),
				columnType: ctx.Apply(ColumnType),
				dataTypeOption: ctx.Apply(DataTypeOption),
				columnOption: ctx.Apply(ColumnOption));
		}

		/// <summary>
		/// Supplies error nodes built from a location or from text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsTptSchemaColumnSpecification, TdsTptSchemaColumnSpecification.Builder>
		{
			override protected TdsTptSchemaColumnSpecification CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptSchemaColumnSpecification(ref location);
			}

			override protected TdsTptSchemaColumnSpecification CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptSchemaColumnSpecification(text);
			}

			public override Builder CreateBuilder(TdsTptSchemaColumnSpecification node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTptSchemaColumnSpecification>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order must match the read order in CreateObject; changing one without the
			/// other misaligns every later child.
			/// </summary>
			protected override void WriteChildren(TdsTptSchemaColumnSpecification node, SerializerContext ctx)
			{
				node.Comma.Serialize(ctx);
				ctx.Write(node.ColumnName);
				ctx.Write(node.ColumnType);
				node.DataTypeOption.Serialize(ctx);
				node.ColumnOption.Serialize(ctx);
			}

			/// <summary>
			/// Reads each child back in the order WriteChildren wrote it and passes 0 for __filler,
			/// so no null check runs on the read values.
			/// </summary>
			protected override TdsTptSchemaColumnSpecification CreateObject(SerializerContext ctx)
			{
				return new TdsTptSchemaColumnSpecification(
					comma: Option<TdsComma>.Read(ctx),
					columnName: (TdsExpr)ctx.Read(),
					columnType: (SqlDataType)ctx.Read(),
					dataTypeOption: Option<TdsTptMacroCharsetOrDeffered>.Read(ctx),
					columnOption: Option<TdsTptMetadataOrUsingExtension>.Read(ctx),
					__filler: 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsTptSchemaColumnSpecification>
		{
			/// <summary>
			/// When an origin is given, its members are loaded into the builder, and BuildImpl
			/// later copies from that origin instead of building from nothing.
			/// </summary>
			public Builder(TdsTptSchemaColumnSpecification origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Sets comma to true only when the origin has a comma; otherwise it stays
					// null, which Copy reads as keeping the origin's (absent) comma.
					if (origin.Comma.HasValue) { comma = origin.Comma.HasValue; }
					columnName.Value = origin.ColumnName;
					columnType.Value = origin.ColumnType;
					if (origin.DataTypeOption.HasValue) { dataTypeOption.Value = origin.DataTypeOption.Value; }
					if (origin.ColumnOption.HasValue) { columnOption.Value = origin.ColumnOption.Value; }
				}
			}

			public override int TypeId { get { return TdsConstants.TptSchemaColumnSpecification; } }

			/// <summary>
			/// Null means unspecified: with an origin it keeps the origin's comma, and without one
			/// it is handed to TdsEmit as is.
			/// </summary>
			bool? comma;
			public bool? Comma
			{
				get { return comma; }
				set { comma = value; SetModified(); }
			}

			Member<TdsExpr> columnName;
			public TdsExpr ColumnName {
				get { return columnName.Value; }
				// Required member: null is rejected here, unlike the setters of the two optional
				// members below.
				set { columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"ColumnName value can't be null."), this); }
			}
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnName);
			}

			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr
			{
				columnName.SetBuilder(builder, this);
			}

			public MemberProxy<TdsExpr> GetColumnNameSlot() {
				// The proxy reaches the field through a ref accessor, so writes through it change
				// this builder's member directly.
				return CreateMemberProxy(this, new MemberAccessor<TdsExpr, Builder>(b => ref b.columnName));
			}

			Member<SqlDataType> columnType;
			public SqlDataType ColumnType {
				get { return columnType.Value; }
				set { columnType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"ColumnType value can't be null."), this); }
			}
			public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnType);
			}

			public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				columnType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetColumnTypeSlot() {
				return CreateMemberProxy(this, new MemberAccessor<SqlDataType, Builder>(b => ref b.columnType));
			}

			Member<TdsTptMacroCharsetOrDeffered> dataTypeOption;
			public TdsTptMacroCharsetOrDeffered DataTypeOption {
				get { return dataTypeOption.Value; }
				set { dataTypeOption.SetValue(value, this); }
			}
			public TBuilder GetDataTypeOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptMacroCharsetOrDeffered where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dataTypeOption);
			}

			/// <summary>
			/// Shorthand that uses the node type's own Factory to create the child builder.
			/// </summary>
			public TdsTptMacroCharsetOrDeffered.Builder GetDataTypeOptionBuilder()
			{
				return GetDataTypeOptionBuilder<TdsTptMacroCharsetOrDeffered, TdsTptMacroCharsetOrDeffered.Builder>(TdsTptMacroCharsetOrDeffered.Factory);
			}

			public void SetDataTypeOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptMacroCharsetOrDeffered
			{
				dataTypeOption.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptMacroCharsetOrDeffered> GetDataTypeOptionSlot() {
				return CreateMemberProxy(this, new MemberAccessor<TdsTptMacroCharsetOrDeffered, Builder>(b => ref b.dataTypeOption));
			}

			Member<TdsTptMetadataOrUsingExtension> columnOption;
			public TdsTptMetadataOrUsingExtension ColumnOption {
				get { return columnOption.Value; }
				set { columnOption.SetValue(value, this); }
			}
			public TBuilder GetColumnOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptMetadataOrUsingExtension where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnOption);
			}

			public TdsTptMetadataOrUsingExtension.Builder GetColumnOptionBuilder()
			{
				return GetColumnOptionBuilder<TdsTptMetadataOrUsingExtension, TdsTptMetadataOrUsingExtension.Builder>(TdsTptMetadataOrUsingExtension.Factory);
			}

			public void SetColumnOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptMetadataOrUsingExtension
			{
				columnOption.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptMetadataOrUsingExtension> GetColumnOptionSlot() {
				return CreateMemberProxy(this, new MemberAccessor<TdsTptMetadataOrUsingExtension, Builder>(b => ref b.columnOption));
			}

			/// <summary>
			/// Child builders take precedence: a member's Builder is built when present, and its
			/// stored Value is used only when there is no builder.
			/// </summary>
			protected override TdsTptSchemaColumnSpecification BuildImpl()
			{
				if (this.Origin != null)
				{
					// The two option arguments are always non-null Options here, so Copy uses the
					// builder's values and never falls back to the origin's.
					return this.Origin.Copy(
						comma: this.comma,
						columnName: this.columnName.GetValue(),
						columnType: this.columnType.GetValue(),
						dataTypeOption: Option.New<TdsTptMacroCharsetOrDeffered>(this.dataTypeOption.Builder?.Build() ?? this.dataTypeOption.Value),
						columnOption: Option.New<TdsTptMetadataOrUsingExtension>(this.columnOption.Builder?.Build() ?? this.columnOption.Value),
						trackerTokenSource: CopyTrackerToken);
				}

				// Builds a fresh node when there is no origin; an ArgumentNullException raised
				// while building is rethrown as the exception produced by
				// GetMissingMemberException.
				try
				{
					return TdsEmit.Instance.TptSchemaColumnSpecification(
						columnName: this.columnName.GetValue(),
						columnType: this.columnType.GetValue(),
						comma: comma,
						dataTypeOption: this.dataTypeOption.Builder?.Build() ?? this.dataTypeOption.Value,
						columnOption: this.columnOption.Builder?.Build() ?? this.columnOption.Value,
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
