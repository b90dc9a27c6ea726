using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a UsingParameter production in the SQL syntax based language
/// </summary>
public class PgUsingParameter : PgIndexParameters
{
    /// <summary>
    /// Node's member for the 'Using' token
    /// </summary>
    public readonly SqlKeyword Using;

    /// <summary>
    /// Node's member for the 'Index' token
    /// </summary>
    public readonly SqlKeyword Index;

    /// <summary>
    /// Node's member 'TableSpaceClause' of node type PgTableSpace
    /// </summary>
    public readonly PgTableSpace TableSpaceClause;

	/// <summary>
	/// Name of the node UsingParameter
	/// </summary>
	public new const string NodeName = "UsingParameter";
	/// <summary>
	/// Created lazily on first access to Factory; concurrent first calls may each build one, and
	/// the last assignment wins.
	/// </summary>
	private static PgUsingParameter.NodeFactory? factory;
	/// <summary>
	/// Serializer key for this node type; changing it breaks reading of already serialized trees,
	/// and it must not clash with other node keys.
	/// </summary>
	private const long uniqueKey = 639276723731751538L;
	[ExcludeFromCodeCoverage]
    internal PgUsingParameter(SqlKeyword @using, SqlKeyword index, PgTableSpace tableSpaceClause)
    : this(MemberValidation(@using, index, tableSpaceClause) ? @using : null
        , index
        , tableSpaceClause
        , 0)
    {
    }
 	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword @using, SqlKeyword index, PgTableSpace tableSpaceClause)
	{
		// Checks the members in declaration order and names only the first null one in the
		// exception.
		var memberName = @using is null ? "Using"
			: index is null ? "Index"
			: tableSpaceClause is null ? "TableSpaceClause"
			: null;
		if (memberName is not null)
			throw new ArgumentNullException(memberName, "PgUsingParameter must not contain null members.");
		// Always true; it exists so validation can run inside the constructor chain before the
		// fields are assigned.
		return true;
	}
	/// <summary>
	/// Constructor required by the factory
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgUsingParameter(SqlKeyword @using, SqlKeyword index, PgTableSpace tableSpaceClause, int __filler)
	:base(0)
	{
		Using = @using;
		Index = index;
		TableSpaceClause = tableSpaceClause;
	}

	[ExcludeFromCodeCoverage]
    internal PgUsingParameter(SqlKeyword @using, SqlKeyword index, PgTableSpace tableSpaceClause, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(@using, index, tableSpaceClause) ? @using : null
        , index
        , tableSpaceClause)
    {
    }
	/// <summary>
	/// Constructor required by the factory to create a node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgUsingParameter(ref LocationInfo locationInfo, SqlKeyword @using, SqlKeyword index, PgTableSpace tableSpaceClause)
	: base(ref locationInfo, false)
	{
		Using = @using;
		Index = index;
		TableSpaceClause = tableSpaceClause;
	}

	/// <summary>
	/// Constructor required by the factory to create an error node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgUsingParameter(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Constructor required by the factory to create an error node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PgUsingParameter(Sequence<PlainAtom> text)
	:base(text)
	{
	}

	/// <summary>
	/// Constructor required by the factory to create a missing node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PgUsingParameter(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	/// <summary>
	/// Constructor required by the factory to create a node replica
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgUsingParameter(PlainAtom node)
	:base(node)
	{
	}
	/// <summary>
	/// Accessor required by <see cref="IAst"/> interface.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType => PgConstants.UsingParameter;
	/// <summary>
	/// The order Using, Index, TableSpaceClause must match the serializer and constructor argument
	/// order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(Using);
			case 1: return slot.Fill(Index);
			case 2: return slot.Fill(TableSpaceClause);
			// Only indexes 0 to 2 are valid, matching SlotCount of 3.
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	/// <summary>
	/// Accessor required by <see cref="IAstNode"/> interface
	/// for reverse data binding.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<PgUsingParameter, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
	/// <summary>
	/// Creates a copy of the node instance with one or more of its children substituted.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PgUsingParameter Copy(
		PgTableSpace? tableSpaceClause = default
		, ICopyTrackerTokenSource? trackerTokenSource = default
		)
	{
		// The Using and Index keywords are always reused; passing null for tableSpaceClause keeps
		// the existing clause.
		var node = PgEmit.Instance.CreateUsingParameter(Using, Index, tableSpaceClause ?? TableSpaceClause);
		TrackCopy(node, trackerTokenSource);
		return node;
	}
	/// <summary>
	/// Copy method for nodes for context after transformation
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>
		PgEmit.Instance.CreateUsingParameter(
			ctx.Apply(Using),
			ctx.Apply(Index),
			ctx.Apply(TableSpaceClause)
		);

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PgUsingParameter, Builder>
	{	
		protected override PgUsingParameter CreateErrorNode(ref LocationInfo location) { return new PgUsingParameter(ref location); }
		protected override PgUsingParameter CreateErrorNode(Sequence<PlainAtom> text) { return new PgUsingParameter(text); }
		public override Builder CreateBuilder(PgUsingParameter node) { return new Builder(node); }
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PgUsingParameter>
	{
		public override long Key{ get { return uniqueKey; } }

		/// <summary>
		/// Defines the stream order that CreateObject reads back; both sides must change together.
		/// </summary>
		protected override void WriteChildren(PgUsingParameter node, SerializerContext ctx)
		{
			ctx.Write(node.Using);
			ctx.Write(node.Index);
			ctx.Write(node.TableSpaceClause);
		}

		/// <summary>
		/// Bypasses MemberValidation, so null children in the stream are not rejected here.
		/// </summary>
		protected override PgUsingParameter CreateObject(SerializerContext ctx)
		{
			return new PgUsingParameter(
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(PgTableSpace)ctx.Read(),
				0
			);
		}
	}

	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<PgUsingParameter>
	{
		private Member<PgTableSpace> tableSpaceClause;
		public Builder(PgUsingParameter? origin = default) : base(origin)
		{
			if (origin is not null)
			{
				// Seeds the member from the origin so BuildImpl copies it back when it is left
				// unchanged.
				tableSpaceClause.Value = origin.TableSpaceClause;
			}
		}

		public override int TypeId => PgConstants.UsingParameter;

		public PgTableSpace TableSpaceClause
		{
			get { return tableSpaceClause.Value; }
			set
			{
				// Rejects null right away, so a missing clause is reported at assignment instead
				// of at build time.
				tableSpaceClause.SetValue(
					value: value ?? throw new ArgumentNullException(nameof(value), "TableSpaceClause value can't be null."),
					this);
			}
		}

		public TBuilder GetTableSpaceClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : PgTableSpace
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			// Shares the same member slot as the TableSpaceClause property, so a nested builder
			// and a direct value replace each other.
			return GetBuilder(factory, ref tableSpaceClause);
		}
		public void SetTableSpaceClauseBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : PgTableSpace
		{
			SetBuilder<PgTableSpace>(builder, ref tableSpaceClause);
		}
		public MemberProxy<PgTableSpace> GetTableSpaceClauseSlot() =>
			CreateMemberProxy(this, static builder => ref builder.tableSpaceClause);

		protected override PgUsingParameter BuildImpl()
		{
			// With an origin the result comes from Copy, which keeps the original keywords and
			// records the copy through CopyTrackerToken.
			if (Origin is not null)
				return Origin.Copy(
					tableSpaceClause: tableSpaceClause.GetValue()
					, trackerTokenSource: CopyTrackerToken
				);
			try
			{
				return PgEmit.Instance.UsingParameter(tableSpaceClause.GetValue()
					, Comments);
			}
			catch (ArgumentNullException origin)
			{
				// Turns a null TableSpaceClause found at build time into the builder's
				// missing-member error.
				throw GetMissingMemberException(origin);
			}
		}
	}
}
