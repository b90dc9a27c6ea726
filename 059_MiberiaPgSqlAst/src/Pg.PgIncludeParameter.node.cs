using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a IncludeParameter production in the SQL syntax based language
/// </summary>
public class PgIncludeParameter : PgIndexParameters
, ISqlCreateIndexOption
, ISqlCompound
, ICompound
, IAst
{
    /// <summary>
    /// Node's member for the 'Include' token
    /// </summary>
    public readonly PgKeyword Include;

    /// <summary>
    /// Node's member for the token '('
    /// </summary>
    public readonly SqlPunctuator Lpar;

    /// <summary>
    /// Node's member for the variable list of Node 'ColumnName'
    /// </summary>
    public readonly Sequence<SqlName, SqlComma> ColumnName;

    /// <summary>
    /// Node's member for the token ')'
    /// </summary>
    public readonly SqlPunctuator Rpar;

	/// <summary>
	/// Name of the node IncludeParameter
	/// </summary>
	public new const string NodeName = "IncludeParameter";
	/// <summary>
	/// Created lazily on first access to Factory; two racing threads may each build one, and the
	/// last assignment wins.
	/// </summary>
	private static PgIncludeParameter.NodeFactory? factory;
	/// <summary>
	/// Key that ties this node to its serializer; it must stay unique and fixed, or previously
	/// serialized trees can no longer be read.
	/// </summary>
	private const long uniqueKey = 639276723731748651L;
	[ExcludeFromCodeCoverage]
    internal PgIncludeParameter(PgKeyword include, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
    : this(MemberValidation(include, lpar, columnName, rpar) ? include : null
        , lpar
        , columnName
        , rpar
        , 0)
    {
    }
 	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PgKeyword include, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
	{
		// Reports only the first null member, checked in declaration order: Include, Lpar,
		// ColumnName, Rpar.
		var memberName = include is null ? "Include"
			: lpar is null ? "Lpar"
			: columnName is null ? "ColumnName"
			: rpar is null ? "Rpar"
			: null;
		if (memberName is not null)
			throw new ArgumentNullException(memberName, "PgIncludeParameter must not contain null members.");
		// Returns true so the call can sit inside a constructor initializer; the ternary that uses
		// it always passes include through unchanged.
		return true;
	}
	/// <summary>
	/// Constructor required by the factory
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgIncludeParameter(PgKeyword include, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar, int __filler)
	:base(0)
	{
		Include = include;
		Lpar = lpar;
		ColumnName = columnName;
		Rpar = rpar;
	}

	[ExcludeFromCodeCoverage]
    internal PgIncludeParameter(PgKeyword include, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(include, lpar, columnName, rpar) ? include : null
        , lpar
        , columnName
        , rpar)
    {
    }
	/// <summary>
	/// Constructor required by the factory to create a node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgIncludeParameter(ref LocationInfo locationInfo, PgKeyword include, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
	: base(ref locationInfo, false)
	{
		Include = include;
		Lpar = lpar;
		ColumnName = columnName;
		Rpar = rpar;
	}

	/// <summary>
	/// Constructor required by the factory to create an error node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgIncludeParameter(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Constructor required by the factory to create an error node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PgIncludeParameter(Sequence<PlainAtom> text)
	:base(text)
	{
	}

	/// <summary>
	/// Constructor required by the factory to create a missing node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PgIncludeParameter(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	/// <summary>
	/// Constructor required by the factory to create a node replica
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgIncludeParameter(PlainAtom node)
	:base(node)
	{
	}
	/// <summary>
	/// Accessor required by <see cref="IAst"/> interface.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType => PgConstants.IncludeParameter;
	/// <summary>
	/// Slot order must match the order used by WriteChildren and the constructor arguments; index 2
	/// expands the whole comma-separated column list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(Include);
			case 1: return slot.Fill(Lpar);
			case 2: return ColumnName.Fill(ref slot);
			case 3: return slot.Fill(Rpar);
			// Only indexes 0 to 3 are valid, matching SlotCount of 4.
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 4;

	/// <summary>
	/// Accessor required by <see cref="IAstNode"/> interface
	/// for reverse data binding.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<PgIncludeParameter, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
	/// <summary>
	/// Creates a copy of the node instance with one or more of its children substituted.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PgIncludeParameter Copy(
		Sequence<SqlName, SqlComma> columnName = default
		, ICopyTrackerTokenSource? trackerTokenSource = default
		)
	{
		// Only ColumnName can be replaced; a null argument keeps the current list, so a copy can
		// never clear it.
		var node = PgEmit.Instance.CreateIncludeParameter(Include, Lpar, columnName ?? ColumnName, Rpar);
		TrackCopy(node, trackerTokenSource);
		return node;
	}
	/// <summary>
	/// Copy method for nodes for context after transformation
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>
		PgEmit.Instance.CreateIncludeParameter(
			ctx.Apply(Include),
			ctx.Apply(Lpar),
			ctx.Apply(ColumnName),
			ctx.Apply(Rpar)
		);

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PgIncludeParameter, Builder>
	{	
		protected override PgIncludeParameter CreateErrorNode(ref LocationInfo location) { return new PgIncludeParameter(ref location); }
		protected override PgIncludeParameter CreateErrorNode(Sequence<PlainAtom> text) { return new PgIncludeParameter(text); }
		public override Builder CreateBuilder(PgIncludeParameter node) { return new Builder(node); }
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PgIncludeParameter>
	{
		public override long Key{ get { return uniqueKey; } }

		/// <summary>
		/// The write order here defines the stream layout; CreateObject reads the children back in
		/// exactly this order.
		/// </summary>
		protected override void WriteChildren(PgIncludeParameter node, SerializerContext ctx)
		{
			ctx.Write(node.Include);
			ctx.Write(node.Lpar);
			node.ColumnName.Serialize(ctx);
			ctx.Write(node.Rpar);
		}

		/// <summary>
		/// Uses the unvalidated constructor, so a stream holding a null child gives a node with a
		/// null member instead of throwing.
		/// </summary>
		protected override PgIncludeParameter CreateObject(SerializerContext ctx)
		{
			return new PgIncludeParameter(
				(PgKeyword)ctx.Read(),
				(SqlPunctuator)ctx.Read(),
				Sequence<SqlName, SqlComma>.Read(ctx),
				(SqlPunctuator)ctx.Read(),
				0
			);
		}
	}

	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<PgIncludeParameter>
	{
		private Sequence<SqlName, SqlComma> columnName;
		private SequenceBuilder<SqlName, SqlComma>? columnNameBuilder;
		public Builder(PgIncludeParameter? origin = default) : base(origin)
		{
			if (origin is not null)
			{
				columnName = origin.ColumnName;
			}
		}

		public override int TypeId => PgConstants.IncludeParameter;

		/// <summary>
		/// Created on first use from the current list; later edits through it win over the plain
		/// ColumnName value in BuildImpl.
		/// </summary>
		public SequenceBuilder<SqlName, SqlComma> ColumnNameBuilder { get => columnNameBuilder ?? (columnNameBuilder = CreateSequenceBuilder(columnName)); }
		public Sequence<SqlName, SqlComma> ColumnName
		{
			get { return columnName; }
			set
			{
				columnName = value;
				SetModified();
				// Dropping the builder makes a directly assigned list take effect; otherwise stale
				// builder contents would replace it at build time.
				columnNameBuilder = default;
			}
		}

		protected override PgIncludeParameter BuildImpl()
		{
			// With an origin, the Include keyword and parentheses are reused and only the column
			// list is replaced, keeping copy tracking.
			if (Origin is not null)
				return Origin.Copy(
					columnName: columnNameBuilder?.Build() ?? columnName
					, trackerTokenSource: CopyTrackerToken
				);
			try
			{
				return PgEmit.Instance.IncludeParameter(columnNameBuilder?.Build() ?? columnName
					, Comments);
			}
			catch (ArgumentNullException origin)
			{
				// Turns the null-member error from validation into the builder's missing-member
				// error.
				throw GetMissingMemberException(origin);
			}
		}
	}
}
