/*
 * Defines a syntax-tree node for a DB2 foreign-key clause made of two keyword tokens, derived from
 * SqlUniqueSpecification and reporting its ConstraintType as ForeignKey. Internal constructors
 * validate both keywords before handing off to protected ones, and slots, serialization and
 * Replace all handle the keywords in the order Foreign then Key. Each constructor, directly or
 * through chaining, reads the static InitToken before setting members.
 */
namespace Miberia.DB2.Sql.Ast
{
	using global::Zenletia.Common.AST;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System;
	using global::System.Collections.Immutable;
	using global::Miberia.AnsiSql.AST;
	using ReplacerContext = global::Zenletia.Common.Tools.ReplacerContext;
	
    public class Db2ForeignKeyClause : SqlUniqueSpecification
    {
	[ExcludeFromCodeCoverage]
	internal Db2ForeignKeyClause(SqlKeyword foreign, SqlKeyword key) : this(MemberValidation(foreign, key) ? foreign : null, key, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlKeyword foreign, SqlKeyword key)
	{
		// Foreign is checked first, so when both are null the exception names Foreign.
		var __errorMetadata__ = foreign == null ? "Foreign" : key == null ? "Key" : null;

		if (__errorMetadata__ != null)
		{
			throw new ArgumentNullException(__errorMetadata__, "Db2ForeignKeyClause must not contain null members.");
		}

		return true;
	}

	[ExcludeFromCodeCoverage]
	protected Db2ForeignKeyClause(SqlKeyword foreign, SqlKeyword key, int __filler) : base(0)
	{
		// The discarded read forces the static InitToken, and with it
		// Db2LanguageServices.InitToken, to be initialized before the node's members are set.
		_ = InitToken;
		Foreign = foreign;
		Key = key;
	}

	[ExcludeFromCodeCoverage]
	internal Db2ForeignKeyClause(SqlKeyword foreign, SqlKeyword key, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(foreign, key) ? foreign : null, key) { }
	[ExcludeFromCodeCoverage]
	protected Db2ForeignKeyClause(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword key) : base(ref locationInfo, false)
	{
		_ = InitToken;
		Foreign = foreign;
		Key = key;
	}
 
	[ExcludeFromCodeCoverage]
	protected Db2ForeignKeyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
	[ExcludeFromCodeCoverage]
	protected internal Db2ForeignKeyClause(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
	[ExcludeFromCodeCoverage]
	protected internal Db2ForeignKeyClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
	[ExcludeFromCodeCoverage]
	protected Db2ForeignKeyClause(PlainAtom node) : base(node) { _ = InitToken; }

	public readonly SqlKeyword Foreign;
	public readonly SqlKeyword Key;

	[ExcludeFromCodeCoverage]
	protected override int AstType => Db2Constants.ForeignKeyClause;
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{ 
		switch(index)
		{
			case 0: return slot.Fill(Foreign);
			case 1: return slot.Fill(Key);
		}
		throw new ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	/// <summary>
	/// Fixed to ForeignKey for every instance, whatever keywords it holds.
	/// </summary>
	public override SqlConstraintType ConstraintType => SqlConstraintType.ForeignKey;
	public const string NodeName = "ForeignKeyClause";
	[ExcludeFromCodeCoverage]
	public static Factory<Db2ForeignKeyClause, Builder> Factory => factory ?? (factory = new NodeFactory());
	[ExcludeFromCodeCoverage]
	public Db2ForeignKeyClause Copy(
		global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copy = Db2Emit.Instance.CreateForeignKeyClause(this.Foreign, this.Key);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => Db2Emit.Instance.CreateForeignKeyClause(ctx.Apply(Foreign), ctx.Apply(Key));

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => Db2LanguageServices.Instance;

	[ExcludeFromCodeCoverage]
	class NodeFactory : Factory<Db2ForeignKeyClause, Builder>
	{
		protected override Db2ForeignKeyClause CreateErrorNode(ref LocationInfo location) => new Db2ForeignKeyClause(ref location);

		protected override Db2ForeignKeyClause CreateErrorNode(Sequence<PlainAtom> text) => new Db2ForeignKeyClause(text);

		public override Builder CreateBuilder(Db2ForeignKeyClause node) => new Builder(node);
	}
	[ExcludeFromCodeCoverage]
	[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<Db2ForeignKeyClause>
	{
		public override long Key => Db2ForeignKeyClause.uniqueKey;
		protected override void WriteChildren(Db2ForeignKeyClause node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.Foreign);
			ctx.Write(node.Key);

		}
		/// <summary>
		/// Reads Foreign then Key, matching WriteChildren, and skips validation through the filler
		/// constructor.
		/// </summary>
		protected override Db2ForeignKeyClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new Db2ForeignKeyClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
	}
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<Db2ForeignKeyClause>
	{
		/// <summary>
		/// The builder keeps no member fields, so neither keyword can be set through it.
		/// </summary>
		public Builder(Db2ForeignKeyClause origin = null) : base(origin)
		{
		}

		public override int TypeId { get { return Db2Constants.ForeignKeyClause; } }

		/// <summary>
		/// With an origin it returns an unchanged copy, and without one only Comments is passed to
		/// Db2Emit.ForeignKeyClause, with an ArgumentNullException rethrown as a missing-member
		/// exception.
		/// </summary>
		protected override Db2ForeignKeyClause BuildImpl()
		{
			if (this.Origin != null)
				return this.Origin.Copy(CopyTrackerToken);
			try { return Db2Emit.Instance.ForeignKeyClause(Comments); }
			catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
		}
	}

	/// <summary>
	/// Read by every constructor to trigger static initialization.
	/// </summary>
	static readonly global::Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
	static NodeFactory factory = null;
	/// <summary>
	/// Returned by Serializer.Key for this node type.
	/// </summary>
	const long uniqueKey = 639276723740035342L;
    }
}
