/*
 * Models an immutable syntax node of three required keywords, With, Deleted and Rows, that also
 * serves as a select body start option. It has nothing that can vary: Copy and the Builder only
 * reproduce the node, and Replace rebuilds it from the keywords after ctx.Apply. The children keep
 * the order With, Deleted, Rows in the constructors, in GetSlot and in the Serializer's write and
 * read, which must stay aligned.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using Nil = Zenletia.Common.Nil;

namespace Miberia.T12Data.Sql.Ast;

public class TdWithDeletedRows : SqlSelectBodyClause, IT12DataAst, ISqlSelectBodyStartOption
{
	public readonly SqlKeyword With;
	public readonly TdKeyword Deleted;
	public readonly SqlKeyword Rows;

	/// <summary>
	/// Validation runs before chaining, so any null keyword throws ArgumentNullException and no
	/// node is created.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdWithDeletedRows(SqlKeyword @with, TdKeyword deleted, SqlKeyword rows)
		: this(MemberValidation(@with, deleted, rows) ? @with : null, deleted, rows, 0) { }
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword @with, TdKeyword deleted, SqlKeyword rows)
	{
		// Names the first null member in the order With, Deleted, Rows, so only the earliest is
		// reported when several are null.
		string __memberName = @with is null ? "With" : deleted is null ? "Deleted" : rows is null ? "Rows" : null;
		if (__memberName is not null)
		{
			throw new System.ArgumentNullException(__memberName, "TdWithDeletedRows must not contain null members.");
		}

		return true;
	}
	/// <summary>
	/// The int parameter only tells this overload apart from the validating one; it does no null
	/// checks, and the Serializer calls it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdWithDeletedRows(SqlKeyword @with, TdKeyword deleted, SqlKeyword rows, int __filler)
		: base(0)
	{
		object __token = InitToken;
		With = @with;
		Deleted = deleted;
		Rows = rows;
	}
	/// <summary>
	/// Validates like the constructor above and also records the source location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdWithDeletedRows(SqlKeyword @with, TdKeyword deleted, SqlKeyword rows, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(@with, deleted, rows) ? @with : null, deleted, rows) { }
	[ExcludeFromCodeCoverage]
	protected TdWithDeletedRows(ref LocationInfo locationInfo, SqlKeyword @with, TdKeyword deleted, SqlKeyword rows)
		: base(ref locationInfo, false)
	{
		object __token = InitToken;
		With = @with;
		Deleted = deleted;
		Rows = rows;
	}
	/// <summary>
	/// This and the following constructors leave all three keywords null; NodeFactory uses two of
	/// them for error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdWithDeletedRows(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		object __token = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected internal TdWithDeletedRows(Sequence<PlainAtom> text)
		: base(text)
	{
		object __token = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected internal TdWithDeletedRows(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		object __token = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected TdWithDeletedRows(PlainAtom node)
		: base(node)
	{
		object __token = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.WithDeletedRows;
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0:
				return slot.Fill(With);
			case 1:
				return slot.Fill(Deleted);
			case 2:
				return slot.Fill(Rows);
		}

		throw new System.ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;
	public const string NodeName = "WithDeletedRows";
	[ExcludeFromCodeCoverage]
	public static Factory<TdWithDeletedRows, Builder> Factory
	{
		get => factory ?? (factory = new NodeFactory());
	}
	[ExcludeFromCodeCoverage]
	public TdWithDeletedRows Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		TdWithDeletedRows copy = TdEmit.Instance.CreateWithDeletedRows(With, Deleted, Rows);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return TdEmit.Instance.CreateWithDeletedRows(ctx.Apply(With), ctx.Apply(Deleted), ctx.Apply(Rows));
	}
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TdLanguageServices.Instance;
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdWithDeletedRows>
	{
		public override long Key => TdWithDeletedRows.uniqueKey;
		[ExcludeFromCodeCoverage]
		protected override void WriteChildren(TdWithDeletedRows node, SerializerContext ctx)
		{
			ctx.Write(node.With);
			ctx.Write(node.Deleted);
			ctx.Write(node.Rows);
		}
		[ExcludeFromCodeCoverage]
		protected override TdWithDeletedRows CreateObject(SerializerContext ctx)
		{
			// Each read is cast to the type expected at its position, so reading depends on the
			// written order; this constructor also skips null checks.
			return new TdWithDeletedRows((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
		}
	}
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdWithDeletedRows, Builder>
	{
		[ExcludeFromCodeCoverage]
		protected override TdWithDeletedRows CreateErrorNode(ref LocationInfo location)
		{
			return new TdWithDeletedRows(ref location);
		}
		[ExcludeFromCodeCoverage]
		protected override TdWithDeletedRows CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdWithDeletedRows(text);
		}
		[ExcludeFromCodeCoverage]
		public override Builder CreateBuilder(TdWithDeletedRows node)
		{
			return new Builder(node);
		}
	}
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdWithDeletedRows>
	{
		[ExcludeFromCodeCoverage]
		public Builder(TdWithDeletedRows origin = null)
			: base(origin)
		{
		}
		[ExcludeFromCodeCoverage]
		public override int TypeId => TdConstants.WithDeletedRows;
		[ExcludeFromCodeCoverage]
		protected override TdWithDeletedRows BuildImpl()
		{
			// With an origin the result is a copy of it. Otherwise TdEmit builds the node from the
			// builder's comments alone, and a missing member is rethrown as the base class's
			// missing-member exception.
			if (Origin != null)
			{
				return Origin.Copy(CopyTrackerToken);
			}

			try
			{
				return TdEmit.Instance.WithDeletedRows(Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw base.GetMissingMemberException(e);
			}
		}
	}
	/// <summary>
	/// The Serializer's Key returns this value for this node type.
	/// </summary>
	private const long uniqueKey = 639276723624347248L;
	private static readonly Nil InitToken;
	/// <summary>
	/// Assigns InitToken, which every constructor reads.
	/// </summary>
	static TdWithDeletedRows()
	{
		InitToken = TdLanguageServices.InitToken;
	}
	private static NodeFactory factory;
}
