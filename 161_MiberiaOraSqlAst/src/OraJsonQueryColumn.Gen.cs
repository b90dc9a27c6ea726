/*
 * Defines the JSON query column node of an Oracle JSON_TABLE tree: a JSON value column that adds a
 * mandatory FormatJson clause and an optional wrapper clause. Nodes come from constructors that
 * reject null mandatory members, or from the serializer's reader, which skips that check. Copy,
 * Replace and the Builder all rebuild through OraEmit.Instance instead of changing a node in
 * place. GetSlot, WriteChildren and CreateObject all use one fixed child order, with FormatJson
 * and WrapperClause between Truncate and Path, and that order must stay the same in all three.
 */
namespace Miberia.Ora.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using AnsiSqlAST = Miberia.AnsiSql.AST;

/// <summary>
/// Represents an Oracle JSON query column inside a JSON_TABLE expression
/// </summary>
public class OraJsonQueryColumn : OraJsonValueColumn
{
	/// <summary>
	/// Node name for this type. AstType and the builder's TypeId use OraConstants.JsonQueryColumn
	/// instead.
	/// </summary>
	public const string NodeName = "JsonQueryColumn";
	/// [after:Truncate]
	[After(nameof(Truncate))]
	public readonly AnsiSqlAST.SqlJsonInputClause FormatJson;
	/// [after:FormatJson]
	[After(nameof(FormatJson))]
	public readonly Option<AnsiSqlAST.SqlJsonColumnWrapperBehavior> WrapperClause;

	/// <summary>
	/// Created on first read of Factory and reused after that.
	/// </summary>
	private static NodeFactory factory = null;
	/// <summary>
	/// Serializer key that identifies this node type in a serialized stream. It must stay stable so
	/// that stored data can still be read.
	/// </summary>
	private const long uniqueKey = 639276723780767720L;

	/// <summary>
	/// Creates a compiler generated node
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal OraJsonQueryColumn(AnsiSqlAST.SqlName columnName, Option<AnsiSqlAST.SqlDataType> dataType, Option<AnsiSqlAST.SqlKeyword> truncate, AnsiSqlAST.SqlJsonInputClause formatJson, Option<AnsiSqlAST.SqlJsonColumnWrapperBehavior> wrapperClause, Option<AnsiSqlAST.SqlKeyword> path, Option<AnsiSqlAST.SqlLiteralExpr> columnPathSpecification, Sequence<AnsiSqlAST.SqlJsonTableBehavior> onEmptyError)
		: this(MemberValidation(columnName, formatJson, onEmptyError) ? columnName : null, dataType, truncate, formatJson, wrapperClause, path, columnPathSpecification, onEmptyError, 0)
	{
	}

	/// <summary>
	/// Checks the mandatory members in the order ColumnName, FormatJson, OnEmptyError and throws
	/// ArgumentNullException naming the first null one. Otherwise it returns true, so the calling
	/// constructor passes columnName through unchanged and never actually gets null from the
	/// ternary.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(AnsiSqlAST.SqlName columnName, AnsiSqlAST.SqlJsonInputClause formatJson, Sequence<AnsiSqlAST.SqlJsonTableBehavior> onEmptyError) => (columnName == null ? throw new ArgumentNullException("ColumnName", "OraJsonQueryColumn must not contain null members.") : (formatJson == null ? throw new ArgumentNullException("FormatJson", "OraJsonQueryColumn must not contain null members.") : (onEmptyError == null ? throw new ArgumentNullException("OnEmptyError", "OraJsonQueryColumn must not contain null members.") : true)));

	/// <summary>
	/// The unused int parameter keeps this overload apart from the validating internal constructor.
	/// It does no null checks, which lets the serializer build nodes without running
	/// MemberValidation.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraJsonQueryColumn(AnsiSqlAST.SqlName columnName, Option<AnsiSqlAST.SqlDataType> dataType, Option<AnsiSqlAST.SqlKeyword> truncate, AnsiSqlAST.SqlJsonInputClause formatJson, Option<AnsiSqlAST.SqlJsonColumnWrapperBehavior> wrapperClause, Option<AnsiSqlAST.SqlKeyword> path, Option<AnsiSqlAST.SqlLiteralExpr> columnPathSpecification, Sequence<AnsiSqlAST.SqlJsonTableBehavior> onEmptyError, int __filler)
		: base(columnName, dataType, truncate, path, columnPathSpecification, onEmptyError, 0)
	{
		// Only the two members this subclass adds are stored here. The base constructor takes the
		// rest.
		this.FormatJson = formatJson;
		this.WrapperClause = wrapperClause;
	}

	/// <summary>
	/// Creates a user-code accesible node (a wrapper that guarantees that all member dependencies are properly propagated)
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal OraJsonQueryColumn(AnsiSqlAST.SqlName columnName, Option<AnsiSqlAST.SqlDataType> dataType, Option<AnsiSqlAST.SqlKeyword> truncate, AnsiSqlAST.SqlJsonInputClause formatJson, Option<AnsiSqlAST.SqlJsonColumnWrapperBehavior> wrapperClause, Option<AnsiSqlAST.SqlKeyword> path, Option<AnsiSqlAST.SqlLiteralExpr> columnPathSpecification, Sequence<AnsiSqlAST.SqlJsonTableBehavior> onEmptyError, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(columnName, formatJson, onEmptyError) ? columnName : null, dataType, truncate, formatJson, wrapperClause, path, columnPathSpecification, onEmptyError)
	{
	}

	/// <summary>
	/// Same as the filler constructor, but it also carries source location info through to the base
	/// class.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraJsonQueryColumn(ref LocationInfo locationInfo, AnsiSqlAST.SqlName columnName, Option<AnsiSqlAST.SqlDataType> dataType, Option<AnsiSqlAST.SqlKeyword> truncate, AnsiSqlAST.SqlJsonInputClause formatJson, Option<AnsiSqlAST.SqlJsonColumnWrapperBehavior> wrapperClause, Option<AnsiSqlAST.SqlKeyword> path, Option<AnsiSqlAST.SqlLiteralExpr> columnPathSpecification, Sequence<AnsiSqlAST.SqlJsonTableBehavior> onEmptyError)
		: base(ref locationInfo, columnName, dataType, truncate, path, columnPathSpecification, onEmptyError)
	{
		this.FormatJson = formatJson;
		this.WrapperClause = wrapperClause;
	}

	/// <summary>
	/// Creator for partial nodes (used by factory, when reporting errors)
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraJsonQueryColumn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Creator for error nodes
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal OraJsonQueryColumn(Sequence<PlainAtom> text) : base(text)
	{
	}

	/// <summary>
	/// Error node at a location: passes isError as true.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal OraJsonQueryColumn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	/// <summary>
	/// Creator for plain text (used during PEG parsing)
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraJsonQueryColumn(PlainAtom node) : base(node)
	{
	}

	/// <summary>
	/// Type id shared with Builder.TypeId.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.JsonQueryColumn;

	/// <summary>
	/// Exposes the children by position for generic tree walks.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Indices 0 to 7 follow the same order as the serializer. Mandatory members are filled
		// directly, while Option and Sequence members fill the slot themselves.
		switch (index)
		{
			case 0: return slot.Fill(ColumnName);
			case 1: return DataType.Fill(ref slot);
			case 2: return Truncate.Fill(ref slot);
			case 3: return slot.Fill(FormatJson);
			case 4: return WrapperClause.Fill(ref slot);
			case 5: return Path.Fill(ref slot);
			case 6: return ColumnPathSpecification.Fill(ref slot);
			case 7: return OnEmptyError.Fill(ref slot);
			// Any index outside 0 to 7 (see SlotCount) is rejected.
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Must equal the number of cases handled in GetSlot.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount => 8;

	/// <summary>
	/// The returned factory can build error nodes and builders for this type.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<OraJsonQueryColumn, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Copy entry point used through the base class. It passes null for FormatJson and
	/// WrapperClause so both keep their current values, and the result stays an OraJsonQueryColumn.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override OraJsonValueColumn CopyJsonValueColumn(AnsiSqlAST.SqlName columnName, Option<AnsiSqlAST.SqlDataType>? dataType, bool? truncate, bool? path, Option<AnsiSqlAST.SqlLiteralExpr>? columnPathSpecification, Sequence<AnsiSqlAST.SqlJsonTableBehavior> onEmptyError, ICopyTrackerTokenSource trackerTokenSource)
		=> this.Copy(columnName, dataType, truncate, null, null, path, columnPathSpecification, onEmptyError, trackerTokenSource);

	/// <summary>
	/// A null argument means "keep the current value". For the Option parameters, a passed
	/// Option.Empty clears the member instead. ColumnName and FormatJson can only be replaced, not
	/// cleared.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public OraJsonQueryColumn Copy(AnsiSqlAST.SqlName columnName = null, Option<AnsiSqlAST.SqlDataType>? dataType = null, bool? truncate = null, AnsiSqlAST.SqlJsonInputClause formatJson = null, Option<AnsiSqlAST.SqlJsonColumnWrapperBehavior>? wrapperClause = null, bool? path = null, Option<AnsiSqlAST.SqlLiteralExpr>? columnPathSpecification = null, Sequence<AnsiSqlAST.SqlJsonTableBehavior> onEmptyError = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// truncate and path are tri-state. null keeps the existing keyword, true sets the Truncate
		// or Path keyword, and false sets Option.Empty. Example: Copy(truncate: false) on a column
		// that has TRUNCATE gives a copy without it and leaves every other member unchanged.
		var result = OraEmit.Instance.CreateJsonQueryColumn(columnName ?? ColumnName, dataType ?? DataType, truncate.HasValue ? (truncate.Value ? (Option<AnsiSqlAST.SqlKeyword>)(AnsiSqlAST.SqlKeyword)AnsiSqlAST.Keyword.Truncate : Option.Empty) : Truncate, formatJson ?? FormatJson, wrapperClause ?? WrapperClause, path.HasValue ? (path.Value ? (Option<AnsiSqlAST.SqlKeyword>)(AnsiSqlAST.SqlKeyword)AnsiSqlAST.Keyword.Path : Option.Empty) : Path, columnPathSpecification ?? ColumnPathSpecification, onEmptyError ?? OnEmptyError);
		// Registers the new node with the given token source, which is null when the caller relies
		// on the default.
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// Builds a new node from each child after ctx.Apply, in slot order.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
		=> OraEmit.Instance.CreateJsonQueryColumn(ctx.Apply(ColumnName), ctx.Apply(DataType), ctx.Apply(Truncate), ctx.Apply(FormatJson), ctx.Apply(WrapperClause), ctx.Apply(Path), ctx.Apply(ColumnPathSpecification), ctx.Apply(OnEmptyError));

	/// <summary>
	/// Backs the static Factory property.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraJsonQueryColumn, Builder>
	{
		/// <summary>
		/// Error node that has only a location.
		/// </summary>
		protected override OraJsonQueryColumn CreateErrorNode(ref LocationInfo location)
			=> new OraJsonQueryColumn(ref location);

		/// <summary>
		/// Error node made from the raw text that could not be parsed.
		/// </summary>
		protected override OraJsonQueryColumn CreateErrorNode(Sequence<PlainAtom> text)
			=> new OraJsonQueryColumn(text);

		/// <summary>
		/// A builder made here starts with the node's current members, and building it goes through
		/// Copy.
		/// </summary>
		public override Builder CreateBuilder(OraJsonQueryColumn node)
			=> new Builder(node);
	}

	/// <summary>
	/// The MEF Export lets composition find this serializer as an ISerializerDelegate.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<OraJsonQueryColumn>
	{
		/// <summary>
		/// Pairs this serializer with the node type through the constant above.
		/// </summary>
		public override long Key => uniqueKey;
		protected override void WriteChildren(OraJsonQueryColumn node, SerializerContext ctx)
		{
			// Writes mandatory members directly, and Option and Sequence members write themselves.
			// The order here must match CreateObject.
			ctx.Write(node.ColumnName);
			node.DataType.Serialize(ctx);
			node.Truncate.Serialize(ctx);
			ctx.Write(node.FormatJson);
			node.WrapperClause.Serialize(ctx);
			node.Path.Serialize(ctx);
			node.ColumnPathSpecification.Serialize(ctx);
			node.OnEmptyError.Serialize(ctx);
		}
		protected override OraJsonQueryColumn CreateObject(SerializerContext ctx)
		{
			// Reads in the same order WriteChildren wrote. Passing __filler picks the constructor
			// that skips the null checks.
			return new OraJsonQueryColumn(
				columnName: (AnsiSqlAST.SqlName)ctx.Read(),
				dataType: Option<AnsiSqlAST.SqlDataType>.Read(ctx),
				truncate: Option<AnsiSqlAST.SqlKeyword>.Read(ctx),
				formatJson: (AnsiSqlAST.SqlJsonInputClause)ctx.Read(),
				wrapperClause: Option<AnsiSqlAST.SqlJsonColumnWrapperBehavior>.Read(ctx),
				path: Option<AnsiSqlAST.SqlKeyword>.Read(ctx),
				columnPathSpecification: Option<AnsiSqlAST.SqlLiteralExpr>.Read(ctx),
				onEmptyError: Sequence<AnsiSqlAST.SqlJsonTableBehavior>.Read(ctx),
				__filler: 0
			);
		}
	}



	/// <summary>
	/// Mutable counterpart used to assemble a node or change a copy of one.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraJsonQueryColumn>
	{
		/// <summary>
		/// Member wrappers hold either a finished value or a nested builder for that child.
		/// </summary>
		private Member<AnsiSqlAST.SqlName> columnName;
		private Member<AnsiSqlAST.SqlDataType> dataType;
		/// <summary>
		/// Stores whether the TRUNCATE keyword is present, not the keyword itself. null means
		/// unset.
		/// </summary>
		private bool? truncate = null;
		private Member<AnsiSqlAST.SqlJsonInputClause> formatJson;
		private Member<AnsiSqlAST.SqlJsonColumnWrapperBehavior> wrapperClause;
		/// <summary>
		/// Tri-state flag for the PATH keyword, the same as truncate.
		/// </summary>
		private bool? path = null;
		private Member<AnsiSqlAST.SqlLiteralExpr> columnPathSpecification;
		/// <summary>
		/// Holds the sequence as set or as copied from the origin.
		/// </summary>
		private Sequence<AnsiSqlAST.SqlJsonTableBehavior> onEmptyError;
		/// <summary>
		/// Created lazily from onEmptyError. When present, BuildImpl uses it in place of the stored
		/// sequence.
		/// </summary>
		private SequenceBuilder<AnsiSqlAST.SqlJsonTableBehavior> onEmptyErrorBuilder;

		/// <summary>
		/// With no origin, every member starts unset and building goes through
		/// OraEmit.Instance.JsonQueryColumn.
		/// </summary>
		public Builder(OraJsonQueryColumn origin = null) : base(origin)
		{
			if (origin != null)
			{
				// Mandatory members are always copied. Optional ones are copied only when present,
				// so absent ones stay unset.
				this.columnName.Value = origin.ColumnName;
				if (origin.DataType.HasValue)
				{
					this.dataType.Value = origin.DataType.Value;
				}
				if (origin.Truncate.HasValue)
				{
					// HasValue is always true inside this branch, so the flag becomes true. An
					// origin without TRUNCATE leaves it null, and Copy then keeps the origin's
					// absent keyword.
					this.truncate = origin.Truncate.HasValue;
				}
				this.formatJson.Value = origin.FormatJson;
				if (origin.WrapperClause.HasValue)
				{
					this.wrapperClause.Value = origin.WrapperClause.Value;
				}
				if (origin.Path.HasValue)
				{
					this.path = origin.Path.HasValue;
				}
				if (origin.ColumnPathSpecification.HasValue)
				{
					this.columnPathSpecification.Value = origin.ColumnPathSpecification.Value;
				}
				this.onEmptyError = origin.OnEmptyError;
			}
		}

		/// <summary>
		/// Same id as the node's AstType.
		/// </summary>
		public override int TypeId => OraConstants.JsonQueryColumn;

		public AnsiSqlAST.SqlName ColumnName
		{
			get => this.columnName.Value;
			// The mandatory member rejects null as soon as it is set, instead of at build time.
			set => this.columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
		}
		/// <summary>
		/// Gets the nested builder for this member from the given factory through the member field.
		/// </summary>
		public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSqlAST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref this.columnName);
		public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSqlAST.SqlName
			=> this.columnName.SetBuilder(builder, this);
		/// <summary>
		/// The static lambda returns the field by reference, so the proxy reads and writes the
		/// builder's own member without capturing the builder.
		/// </summary>
		public MemberProxy<AnsiSqlAST.SqlName> GetColumnNameSlot()
			=> CreateMemberProxy(this, static builder => ref builder.columnName);
		public AnsiSqlAST.SqlDataType DataType
		{
			get => this.dataType.Value;
			// Optional member: null is accepted here.
			set => this.dataType.SetValue(value, this);
		}
		public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSqlAST.SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref this.dataType);
		public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSqlAST.SqlDataType
			=> this.dataType.SetBuilder(builder, this);
		public MemberProxy<AnsiSqlAST.SqlDataType> GetDataTypeSlot()
			=> CreateMemberProxy(this, static builder => ref builder.dataType);
		public bool? Truncate
		{
			get => this.truncate;
			// A plain bool? field has no member wrapper to record the change, so SetModified is
			// called explicitly.
			set
			{
				this.truncate = value;
				this.SetModified();
			}
		}
		public AnsiSqlAST.SqlJsonInputClause FormatJson
		{
			get => this.formatJson.Value;
			// Like ColumnName, the mandatory FormatJson rejects null right away.
			set => this.formatJson.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FormatJson value can't be null."), this);
		}
		public TBuilder GetFormatJsonBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSqlAST.SqlJsonInputClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref this.formatJson);
		public void SetFormatJsonBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSqlAST.SqlJsonInputClause
			=> this.formatJson.SetBuilder(builder, this);
		public MemberProxy<AnsiSqlAST.SqlJsonInputClause> GetFormatJsonSlot()
			=> CreateMemberProxy(this, static builder => ref builder.formatJson);
		public AnsiSqlAST.SqlJsonColumnWrapperBehavior WrapperClause
		{
			get => this.wrapperClause.Value;
			set => this.wrapperClause.SetValue(value, this);
		}
		public TBuilder GetWrapperClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSqlAST.SqlJsonColumnWrapperBehavior where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref this.wrapperClause);
		public void SetWrapperClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSqlAST.SqlJsonColumnWrapperBehavior
			=> this.wrapperClause.SetBuilder(builder, this);
		public MemberProxy<AnsiSqlAST.SqlJsonColumnWrapperBehavior> GetWrapperClauseSlot()
			=> CreateMemberProxy(this, static builder => ref builder.wrapperClause);
		public bool? Path
		{
			get => this.path;
			// Tri-state like Truncate, with the same explicit SetModified.
			set
			{
				this.path = value;
				this.SetModified();
			}
		}
		public AnsiSqlAST.SqlLiteralExpr ColumnPathSpecification
		{
			get => this.columnPathSpecification.Value;
			set => this.columnPathSpecification.SetValue(value, this);
		}
		public TBuilder GetColumnPathSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSqlAST.SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref this.columnPathSpecification);
		public void SetColumnPathSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSqlAST.SqlLiteralExpr
			=> this.columnPathSpecification.SetBuilder(builder, this);
		public MemberProxy<AnsiSqlAST.SqlLiteralExpr> GetColumnPathSpecificationSlot()
			=> CreateMemberProxy(this, static builder => ref builder.columnPathSpecification);

		/// <summary>
		/// Created on first use and seeded with the current sequence, so edits start from the
		/// origin's entries.
		/// </summary>
		public SequenceBuilder<AnsiSqlAST.SqlJsonTableBehavior> OnEmptyErrorBuilder => this.onEmptyErrorBuilder ?? (this.onEmptyErrorBuilder = this.CreateSequenceBuilder(this.onEmptyError));
		public Sequence<AnsiSqlAST.SqlJsonTableBehavior> OnEmptyError
		{
			get => this.onEmptyError;
			// Drops any existing sequence builder. Otherwise BuildImpl would prefer its Build()
			// over the newly assigned sequence.
			set
			{
				this.onEmptyError = value;
				this.SetModified();
				this.onEmptyErrorBuilder = null;
			}
		}

		/// <summary>
		/// Each member uses its nested builder's Build() when one exists and falls back to the
		/// stored value.
		/// </summary>
		protected override OraJsonQueryColumn BuildImpl()
		{
			if (this.Origin != null)
			{
				// With an origin, the build goes through Copy, so members the builder left null
				// keep the origin's values and the copy is tracked with CopyTrackerToken.
				return this.Origin.Copy(this.columnName.GetValue(), this.dataType.Builder?.Build() ?? this.dataType.Value, this.truncate, this.formatJson.Builder?.Build() ?? this.formatJson.Value, this.wrapperClause.Builder?.Build() ?? this.wrapperClause.Value, this.path, this.columnPathSpecification.Builder?.Build() ?? this.columnPathSpecification.Value, this.onEmptyErrorBuilder?.Build() ?? this.onEmptyError, this.CopyTrackerToken);
			}
			else
			{
				// Without an origin, a null mandatory member makes creation throw
				// ArgumentNullException.
				try
				{
					return OraEmit.Instance.JsonQueryColumn(this.columnName.GetValue(), this.dataType.Builder?.Build() ?? this.dataType.Value, this.truncate, this.formatJson.Builder?.Build() ?? this.formatJson.Value, this.wrapperClause.Builder?.Build() ?? this.wrapperClause.Value, this.path, this.columnPathSpecification.Builder?.Build() ?? this.columnPathSpecification.Value, this.onEmptyErrorBuilder?.Build() ?? this.onEmptyError, this.Comments);
				}
				catch (ArgumentNullException argNull)
				{
					// Converts the null-argument failure into the exception that reports which
					// member is missing.
					throw GetMissingMemberException(argNull);
				}
			}
		}
	}
}
