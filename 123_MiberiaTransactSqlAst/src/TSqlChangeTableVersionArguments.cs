/*
 * Models a syntax tree node made of a keyword, a table name, then two comma-led, parenthesized,
 * comma-separated lists: one of names, one of expressions. The public-facing constructors check
 * that all ten members are non-null and then hand off to protected constructors that only assign
 * fields, while error constructors build placeholder nodes with no members. GetSlot, Replace and
 * the nested Serializer all walk the ten members in the same fixed order, so that order is shared
 * by every traversal. The nested Builder edits only the table name and the two lists, and produces
 * a new node either by copying an origin node or by calling TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast;

using System;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

/// <summary>
/// All members are readonly, so a change always means a new node. Copy, Replace and the Builder
/// pass the keyword and the four-plus-two punctuators through unchanged.
/// </summary>
[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code, complexity is required.")]
public class TSqlChangeTableVersionArguments
	: TSqlCompound // ChangeTableVersionArguments
{
	/// <summary>
	/// Declaration order here is the slot order 0 to 9 used by GetSlot and the order written and
	/// read by the Serializer.
	/// </summary>
	public readonly TSqlKeyword Version;
	public readonly AnsiSql.AST.SqlName TableName;
	public readonly AnsiSql.AST.SqlPunctuator Comma;
	public readonly AnsiSql.AST.SqlPunctuator Lpar;
	/// <summary>
	/// Each list keeps its separating commas, so a node built from parsed text can reproduce its
	/// punctuation.
	/// </summary>
	public readonly Sequence<SqlName, SqlComma> Columns;
	public readonly AnsiSql.AST.SqlPunctuator Rpar;
	public readonly AnsiSql.AST.SqlPunctuator Comma2;
	public readonly AnsiSql.AST.SqlPunctuator Lpar2;
	public readonly Sequence<SqlExpr, SqlComma> Values;
	public readonly AnsiSql.AST.SqlPunctuator Rpar2;
	public const string NodeName = "ChangeTableVersionArguments";
	/// <summary>
	/// Built on first read of Factory and then reused.
	/// </summary>
	private static NodeFactory factory;
	/// <summary>
	/// Returned as the Serializer's Key to tag this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639287572652312094L;
	/// <summary>
	/// MemberValidation runs inside the constructor initializer, so the null check happens before
	/// any field is assigned. It either throws or returns true, so the ternary always passes
	/// version through. The trailing 0 selects the unvalidated overload below.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TSqlChangeTableVersionArguments(TSqlKeyword version, SqlName tableName, SqlPunctuator comma, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, SqlPunctuator comma2, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar2)
	: this(MemberValidation(version, tableName, comma, lpar, columns, rpar, comma2, lpar2, values, rpar2) ? version : null, tableName, comma, lpar, columns, rpar, comma2, lpar2, values, rpar2, 0) {
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static bool MemberValidation(TSqlKeyword version, SqlName tableName, SqlPunctuator comma, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, SqlPunctuator comma2, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar2) {
	// Members are checked in declaration order, and only the first null one is reported. For
	// example, with both comma and values null, the exception's parameter name is "Comma".
	string member = (version == null)? "Version" : (tableName == null)? "TableName" : (comma == null)? "Comma" : (lpar == null)? "Lpar" : (columns == null)? "Columns" : (rpar == null)? "Rpar" : (comma2 == null)? "Comma2" : (lpar2 == null)? "Lpar2" : (values == null)? "Values" : (rpar2 == null)? "Rpar2" : null;
	if (member != null)
	throw new ArgumentNullException(member, "TSqlChangeTableVersionArguments must not contain null members.");
	return true;
}
	/// <summary>
	/// Assigns fields without checking them. CreateObject in the Serializer calls this overload
	/// directly, so deserialized nodes skip the null check.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlChangeTableVersionArguments(TSqlKeyword version, SqlName tableName, SqlPunctuator comma, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, SqlPunctuator comma2, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar2, int __filler)
	: base(0)
{
	this.Version = version;
	this.TableName = tableName;
	this.Comma = comma;
	this.Lpar = lpar;
	this.Columns = columns;
	this.Rpar = rpar;
	this.Comma2 = comma2;
	this.Lpar2 = lpar2;
	this.Values = values;
	this.Rpar2 = rpar2;
}
	/// <summary>
	/// Same validation as the first constructor, but it carries source location information into
	/// the base node.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TSqlChangeTableVersionArguments(TSqlKeyword version, SqlName tableName, SqlPunctuator comma, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, SqlPunctuator comma2, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar2, ref LocationInfo locationInfo)
	: this(ref locationInfo, MemberValidation(version, tableName, comma, lpar, columns, rpar, comma2, lpar2, values, rpar2) ? version : null, tableName, comma, lpar, columns, rpar, comma2, lpar2, values, rpar2) {
	}
	/// <summary>
	/// Passes false to the base; the overload below names that flag isError, so this builds a
	/// normal rather than an error node.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlChangeTableVersionArguments(ref LocationInfo locationInfo, TSqlKeyword version, SqlName tableName, SqlPunctuator comma, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, SqlPunctuator comma2, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar2) : base(ref locationInfo, false)
{
	this.Version = version;
	this.TableName = tableName;
	this.Comma = comma;
	this.Lpar = lpar;
	this.Columns = columns;
	this.Rpar = rpar;
	this.Comma2 = comma2;
	this.Lpar2 = lpar2;
	this.Values = values;
	this.Rpar2 = rpar2;
}
	/// <summary>
	/// Error and text-only constructors leave every member field null, so slot and serialization
	/// code must not be relied on for such nodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlChangeTableVersionArguments(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TSqlChangeTableVersionArguments(Sequence<PlainAtom> text) : base(text) {
}
	/// <summary>
	/// Marks the node as an error at the given location. NodeFactory uses this overload and the
	/// text-based one for error nodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TSqlChangeTableVersionArguments(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlChangeTableVersionArguments(PlainAtom node)
	: base(node) {
}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return TSqlConstants.ChangeTableVersionArguments; } }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
	switch (index) {
		case 0: return slot.Fill(Version);
		case 1: return slot.Fill(TableName);
		case 2: return slot.Fill(Comma);
		case 3: return slot.Fill(Lpar);
		case 4: return Columns.Fill(ref slot);
		case 5: return slot.Fill(Rpar);
		case 6: return slot.Fill(Comma2);
		case 7: return slot.Fill(Lpar2);
		case 8: return Values.Fill(ref slot);
		case 9: return slot.Fill(Rpar2);
		default:
			throw new System.ArgumentException("Index out of bounds");
	}
}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 10; } }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<TSqlChangeTableVersionArguments, Builder> Factory => factory ?? (factory = new NodeFactory());
	/// <summary>
	/// A null argument means "keep the current member", so Copy cannot clear a member. For example,
	/// Copy(columns: newCols) reuses TableName and Values and swaps only the column list. The new
	/// node is built through TSqlEmit, which validates members, and TrackCopy then links it to the
	/// tracker token source.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public TSqlChangeTableVersionArguments Copy(SqlName tableName = null, Sequence<SqlName, SqlComma> columns = null, Sequence<SqlExpr, SqlComma> values = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copy = TSqlEmit.Instance.CreateChangeTableVersionArguments(Version, (tableName ?? TableName), Comma, Lpar, (columns ?? Columns), Rpar, Comma2, Lpar2, (values ?? Values), Rpar2);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		return TSqlEmit.Instance.CreateChangeTableVersionArguments(ctx.Apply(this.Version), ctx.Apply(this.TableName), ctx.Apply(this.Comma), ctx.Apply(this.Lpar), ctx.Apply(this.Columns), ctx.Apply(this.Rpar), ctx.Apply(this.Comma2), ctx.Apply(this.Lpar2), ctx.Apply(this.Values), ctx.Apply(this.Rpar2));
	}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class NodeFactory : Factory<TSqlChangeTableVersionArguments, Builder> {
	protected override TSqlChangeTableVersionArguments CreateErrorNode(ref LocationInfo location) {
		return new TSqlChangeTableVersionArguments(ref location);
	}
	protected override TSqlChangeTableVersionArguments CreateErrorNode(Sequence<PlainAtom> text) {
		return new TSqlChangeTableVersionArguments(text);
	}
	public override Builder CreateBuilder(TSqlChangeTableVersionArguments node) {
		return new Builder(node);
	}
}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TSqlChangeTableVersionArguments>
	{
		public override long Key { get { return TSqlChangeTableVersionArguments.uniqueKey; } }
		/// <summary>
		/// This write order must match the read order in CreateObject. The two lists write
		/// themselves with Serialize, so their element count is handled by the sequence.
		/// </summary>
		protected override void WriteChildren(TSqlChangeTableVersionArguments node, SerializerContext ctx)
		{
			ctx.Write(node.Version);
			ctx.Write(node.TableName);
			ctx.Write(node.Comma);
			ctx.Write(node.Lpar);
			node.Columns.Serialize(ctx);
			ctx.Write(node.Rpar);
			ctx.Write(node.Comma2);
			ctx.Write(node.Lpar2);
			node.Values.Serialize(ctx);
			ctx.Write(node.Rpar2);
		}

		protected override TSqlChangeTableVersionArguments CreateObject(SerializerContext ctx)
		{
			// Reads mirror WriteChildren one for one; the final 0 picks the protected constructor
			// that assigns without validation.
			return new TSqlChangeTableVersionArguments(
				(TSqlKeyword)ctx.Read(), 
				(SqlName)ctx.Read(), 
				(SqlPunctuator)ctx.Read(), 
				(SqlPunctuator)ctx.Read(), 
				Sequence<SqlName, SqlComma>.Read(ctx), 
				(SqlPunctuator)ctx.Read(), 
				(SqlPunctuator)ctx.Read(), 
				(SqlPunctuator)ctx.Read(), 
				Sequence<SqlExpr, SqlComma>.Read(ctx), 
				(SqlPunctuator)ctx.Read(), 
				0);
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TSqlChangeTableVersionArguments> {
	/// <summary>
	/// A list is held either as a plain value or as a sequence builder. When a builder exists,
	/// BuildImpl uses its output in preference to the plain value.
	/// </summary>
	private BaseBuilder.Member<SqlName> tableName;
	private Sequence<SqlName, SqlComma> columns;
	private SequenceBuilder<SqlName, SqlComma> columnsBuilder;
	private Sequence<SqlExpr, SqlComma> values;
	private SequenceBuilder<SqlExpr, SqlComma> valuesBuilder;
	/// <summary>
	/// Starting from an origin preloads the three editable members, so BuildImpl can copy the
	/// origin with only the changed parts.
	/// </summary>
	public Builder(TSqlChangeTableVersionArguments origin = null) : base(origin) {
		if (origin != null) {
			this.tableName.Value = origin.TableName;
			this.columns = origin.Columns;
			this.values = origin.Values;
		}
	}
	public override int TypeId {
		get {
			return TSqlConstants.ChangeTableVersionArguments;
		}
	}
	public SqlName TableName {
		get {
			return this.tableName.Value;
		}
		set {
			// Null is rejected here because Copy would read a null argument as "keep the old
			// value".
			this.tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this);
		}
	}

	public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode> {
		return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.tableName);
	}

	public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlName {
		this.tableName.SetBuilder(builder, this);
	}

	public MemberProxy<SqlName> GetTableNameSlot() {
		return CreateMemberProxy<Builder, SqlName>(this, static (Builder builder) => { return ref builder.tableName; });
	}
	public SequenceBuilder<SqlName, SqlComma> ColumnsBuilder {
		get {
			// Created on first access from the current list. Setting Columns afterwards discards
			// it, so a stale builder cannot override the newly assigned list at build time.
			return this.columnsBuilder = this.columnsBuilder ?? this.CreateSequenceBuilder<SqlName, SqlComma>(this.columns);
		}
	}
	public Sequence<SqlName, SqlComma> Columns {
		get {
			return this.columns;
		}
		set {
			this.columns = value;
			this.SetModified();
			this.columnsBuilder = null;
		}
	}
	public SequenceBuilder<SqlExpr, SqlComma> ValuesBuilder {
		get {
			return this.valuesBuilder = this.valuesBuilder ?? this.CreateSequenceBuilder<SqlExpr, SqlComma>(this.values);
		}
	}
	public Sequence<SqlExpr, SqlComma> Values {
		get {
			return this.values;
		}
		set {
			this.values = value;
			this.SetModified();
			this.valuesBuilder = null;
		}
	}
	/// <summary>
	/// With an origin, the result is a Copy of it. Without one, TSqlEmit creates the node from the
	/// three editable members plus the builder's comments. Any ArgumentNullException from that call
	/// is turned into the builder's missing-member exception.
	/// </summary>
	protected override TSqlChangeTableVersionArguments BuildImpl()
	{
		if (this.Origin != null)
			return this.Origin.Copy(this.tableName.GetValue(), ((BaseBuilder<Sequence<SqlName, SqlComma>>)this.columnsBuilder)?.Build() ?? this.columns, ((BaseBuilder<Sequence<SqlExpr, SqlComma>>)this.valuesBuilder)?.Build() ?? this.values, this.CopyTrackerToken);
try {
			return TSqlEmit.Instance.ChangeTableVersionArguments(this.tableName.GetValue(), ((BaseBuilder<Sequence<SqlName, SqlComma>>)this.columnsBuilder)?.Build() ?? this.columns, ((BaseBuilder<Sequence<SqlExpr, SqlComma>>)this.valuesBuilder)?.Build() ?? this.values, this.Comments);}
		catch (ArgumentNullException ex)
		{
			throw this.GetMissingMemberException(ex);
		}
	}
}
}
