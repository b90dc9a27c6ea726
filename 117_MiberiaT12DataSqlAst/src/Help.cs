/*
 * Defines two immutable syntax-tree nodes for SQL HELP statements. The first holds the tokens of
 * HELP ERROR TABLE FOR name; the second holds HELP HASH INDEX name on top of a shared help-index
 * base. Each node exposes its children through numbered slots in statement order and is never
 * changed in place: Copy, Replace and the nested Builder all produce a new node through
 * TdEmit.Instance. A nested serializer writes the children in slot order and reads them back in
 * the same order, calling the constructor overload that skips validation. A lazily created factory
 * supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

// HELP ERROR TABLE FOR table;
public class TdHelpErrorTable : SqlStat, IT12DataAst
{
	/// <summary>
	/// Members are declared in statement order, and GetSlot, WriteChildren and CreateObject all
	/// repeat the order Help, Error, Table, For, Name, so the four must change together.
	/// </summary>
	public readonly TdKeyword Help;
	public readonly SqlKeyword Error;
	public readonly SqlKeyword Table;
	public readonly SqlKeyword For;
	public readonly SqlName Name;
	public const string NodeName = "HelpErrorTable";

	/// <summary>
	/// Every constructor reads this field, so the class's static initialization, including the read
	/// of TdLanguageServices.InitToken, has run before any node exists.
	/// </summary>
	private static readonly Nil InitToken = TdLanguageServices.InitToken;
	/// <summary>
	/// Created on the first read of Factory through ??= and returned on every later read.
	/// </summary>
	private static NodeFactory? factory;
	private const long uniqueKey = 639276723624057051L;

	/// <summary>
	/// Validates all five members and then delegates. MemberValidation either throws or returns
	/// true, so the conditional always forwards help unchanged; it exists only to run the check
	/// inside the constructor initializer.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdHelpErrorTable(TdKeyword help, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name)
		: this(MemberValidation(help, error, table, @for, name) ? help : null!, error, table, @for, name, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdKeyword help, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name)
	{
		// Checks run in field order and only the first null is reported. For example, with error
		// and name both null, the exception names "Error".
		string? missing = help is null ? "Help"
			: error is null ? "Error"
			: table is null ? "Table"
			: @for is null ? "For"
			: name is null ? "Name"
			: null;
		if (missing != null)
		{
			// The member name becomes ParamName. Builder.BuildImpl catches this
			// ArgumentNullException and turns it into a missing-member exception.
			throw new ArgumentNullException(missing, "TdHelpErrorTable must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The unused int only tells this overload apart from the validating one. The serializer calls
	/// it with children read from the stream, and the node is built with base(0).
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdHelpErrorTable(TdKeyword help, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name, int __filler)
		: base(0)
	{
		_ = InitToken;
		Help = help;
		Error = error;
		Table = table;
		For = @for;
		Name = name;
	}

	[ExcludeFromCodeCoverage]
	internal TdHelpErrorTable(TdKeyword help, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(help, error, table, @for, name) ? help : null!, error, table, @for, name)
	{
	}

	/// <summary>
	/// The same member assignment as the filler overload, but it records the source location and
	/// passes isError false to the base.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdHelpErrorTable(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name)
		: base(ref locationInfo, false)
	{
		_ = InitToken;
		Help = help;
		Error = error;
		Table = table;
		For = @for;
		Name = name;
	}

	/// <summary>
	/// The error-node constructors set none of the members, so Help, Error, Table, For and Name
	/// stay null on such nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdHelpErrorTable(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal TdHelpErrorTable(Sequence<PlainAtom> text)
		: base(text)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Passes isError true; NodeFactory.CreateErrorNode(ref location) uses this overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdHelpErrorTable(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected TdHelpErrorTable(PlainAtom node)
		: base(node)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.HelpErrorTable;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Maps slot indexes 0 to 4 to members in statement order.
		switch (index)
		{
			case 0:
				return slot.Fill(Help);
			case 1:
				return slot.Fill(Error);
			case 2:
				return slot.Fill(Table);
			case 3:
				return slot.Fill(For);
			case 4:
				// Name is filled through the ICompound overload of Fill, unlike the keyword slots.
				return slot.Fill((ICompound)Name);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Must equal the number of cases in GetSlot; index 5 or higher throws there.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 5;

	[ExcludeFromCodeCoverage]
	public static Factory<TdHelpErrorTable, Builder> Factory => factory ??= new NodeFactory();

	/// <summary>
	/// Keeps all keyword tokens and replaces only the name when one is given. Passing null keeps
	/// the current Name. TrackCopy then links the copy to the token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdHelpErrorTable Copy(SqlName? name = null, ICopyTrackerTokenSource? trackerTokenSource = null)
	{
		TdHelpErrorTable copy = TdEmit.Instance.CreateHelpErrorTable(Help, Error, Table, For, name ?? Name);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each child goes through ctx.Apply so a replacement can swap any of the five, and the
		// result is always a new node.
		return TdEmit.Instance.CreateHelpErrorTable(
			ctx.Apply<TdKeyword>(Help),
			ctx.Apply<SqlKeyword>(Error),
			ctx.Apply<SqlKeyword>(Table),
			ctx.Apply<SqlKeyword>(For),
			ctx.Apply<SqlName>(Name));
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TdLanguageServices.Instance;

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdHelpErrorTable, Builder>
	{
		protected override TdHelpErrorTable CreateErrorNode(ref LocationInfo location)
		{
			return new TdHelpErrorTable(ref location);
		}

		protected override TdHelpErrorTable CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdHelpErrorTable(text);
		}

		public override Builder CreateBuilder(TdHelpErrorTable node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TdHelpErrorTable>
	{
		/// <summary>
		/// Tags serialized data of this node type; TdHelpHashIndex uses a different key.
		/// </summary>
		public override long Key => uniqueKey;

		protected override void WriteChildren(TdHelpErrorTable node, SerializerContext ctx)
		{
			ctx.Write<TdKeyword>(node.Help);
			ctx.Write<SqlKeyword>(node.Error);
			ctx.Write<SqlKeyword>(node.Table);
			ctx.Write<SqlKeyword>(node.For);
			ctx.Write<SqlName>(node.Name);
		}

		/// <summary>
		/// The reads must follow the order of WriteChildren exactly, since each ctx.Read returns
		/// the next stored child and is cast to the expected type.
		/// </summary>
		protected override TdHelpErrorTable CreateObject(SerializerContext ctx)
		{
			return new TdHelpErrorTable(
				(TdKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlName)ctx.Read(),
				0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdHelpErrorTable>
	{
		/// <summary>
		/// Only the name can be set through this builder. The keyword tokens come from the origin
		/// when copying, or from the TdEmit call otherwise.
		/// </summary>
		private BaseBuilder.Member<SqlName> name;

		public Builder(TdHelpErrorTable? origin = null)
			: base(origin)
		{
			if (origin is not null)
			{
				// Seeds the builder with the origin's name, so building without changes reproduces
				// an equal node.
				name.Value = origin.Name;
			}
		}

		public override int TypeId => TdConstants.HelpErrorTable;

		public SqlName Name
		{
			get => name.Value;
			// A null name is rejected at once rather than at build time.
			set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
		}

		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			// Returns a nested builder for the name slot, so the name can be edited in place
			// before this node is built.
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
		}

		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlName
		{
			name.SetBuilder((IAstBuilder<SqlName>)builder, this);
		}

		public MemberProxy<SqlName> GetNameSlot()
		{
			return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.name);
		}

		protected override TdHelpErrorTable BuildImpl()
		{
			// With an origin, the result is a tracked copy that keeps the origin's keywords.
			// Otherwise TdEmit.Instance.HelpErrorTable receives only the name and Comments and
			// supplies the keywords itself.
			if (Origin is not null)
			{
				return Origin.Copy(name.GetValue(), CopyTrackerToken);
			}
			try
			{
				return TdEmit.Instance.HelpErrorTable(name.GetValue(), Comments);
			}
			catch (ArgumentNullException e)
			{
				// A null member surfacing from the emitter is reported as a missing-member error
				// for this builder.
				throw GetMissingMemberException(e);
			}
		}
	}
}

// HELP HASH INDEX table.index;
public class TdHelpHashIndex : TdBaseHelpIndex, IT12DataAst
{
	/// <summary>
	/// The attribute names Help as the member that Hash follows. GetSlot and the serializer use the
	/// same order Help, Hash, Index, Name.
	/// </summary>
	[Compound.After(nameof(Help))]
	public readonly SqlKeyword Hash;
	public const string NodeName = "HelpHashIndex";

	private static NodeFactory? factory;
	private const long uniqueKey = 639276723624058339L;

	/// <summary>
	/// Validates the four members before delegating. The conditional always forwards help, because
	/// MemberValidation throws rather than returning false.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdHelpHashIndex(TdKeyword help, SqlKeyword hash, SqlKeyword index, SqlName name)
		: this(MemberValidation(help, hash, index, name) ? help : null!, hash, index, name, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdKeyword help, SqlKeyword hash, SqlKeyword index, SqlName name)
	{
		// Stops at the first null in field order. For example, if hash and index are both null,
		// "Hash" is reported.
		string? missing = help is null ? "Help"
			: hash is null ? "Hash"
			: index is null ? "Index"
			: name is null ? "Name"
			: null;
		if (missing != null)
		{
			throw new ArgumentNullException(missing, "TdHelpHashIndex must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The base stores Help, Index and Name; only Hash is assigned here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdHelpHashIndex(TdKeyword help, SqlKeyword hash, SqlKeyword index, SqlName name, int __filler)
		: base(help, index, name, 0)
	{
		Hash = hash;
	}

	[ExcludeFromCodeCoverage]
	internal TdHelpHashIndex(TdKeyword help, SqlKeyword hash, SqlKeyword index, SqlName name, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(help, hash, index, name) ? help : null!, hash, index, name)
	{
	}

	/// <summary>
	/// The location-recording path; the base receives the location together with help, index and
	/// name.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdHelpHashIndex(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword hash, SqlKeyword index, SqlName name)
		: base(ref locationInfo, help, index, name)
	{
		Hash = hash;
	}

	[ExcludeFromCodeCoverage]
	protected TdHelpHashIndex(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal TdHelpHashIndex(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal TdHelpHashIndex(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdHelpHashIndex(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.HelpHashIndex;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot 1 is Hash, placed between the inherited Help and Index members.
		switch (index)
		{
			case 0:
				return slot.Fill(Help);
			case 1:
				return slot.Fill(Hash);
			case 2:
				return slot.Fill(Index);
			case 3:
				return slot.Fill((ICompound)Name);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Matches the four cases in GetSlot.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 4;

	[ExcludeFromCodeCoverage]
	public static Factory<TdHelpHashIndex, Builder> Factory => factory ??= new NodeFactory();

	/// <summary>
	/// Lets code holding only the base type copy with a new name and still get a TdHelpHashIndex,
	/// by delegating to Copy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override TdBaseHelpIndex CopyBaseHelpIndex(SqlName name, ICopyTrackerTokenSource trackerTokenSource)
	{
		return Copy(name, trackerTokenSource);
	}

	[ExcludeFromCodeCoverage]
	public TdHelpHashIndex Copy(SqlName? name = null, ICopyTrackerTokenSource? trackerTokenSource = null)
	{
		// The keywords are carried over as they are; a null name keeps the current one.
		TdHelpHashIndex copy = TdEmit.Instance.CreateHelpHashIndex(Help, Hash, Index, name ?? Name);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return TdEmit.Instance.CreateHelpHashIndex(
			ctx.Apply<TdKeyword>(Help),
			ctx.Apply<SqlKeyword>(Hash),
			ctx.Apply<SqlKeyword>(Index),
			ctx.Apply<SqlName>(Name));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdHelpHashIndex, Builder>
	{
		protected override TdHelpHashIndex CreateErrorNode(ref LocationInfo location)
		{
			return new TdHelpHashIndex(ref location);
		}

		protected override TdHelpHashIndex CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdHelpHashIndex(text);
		}

		public override Builder CreateBuilder(TdHelpHashIndex node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TdHelpHashIndex>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(TdHelpHashIndex node, SerializerContext ctx)
		{
			ctx.Write<TdKeyword>(node.Help);
			ctx.Write<SqlKeyword>(node.Hash);
			ctx.Write<SqlKeyword>(node.Index);
			ctx.Write<SqlName>(node.Name);
		}

		/// <summary>
		/// Read order mirrors WriteChildren, and the filler overload skips validation.
		/// </summary>
		protected override TdHelpHashIndex CreateObject(SerializerContext ctx)
		{
			return new TdHelpHashIndex(
				(TdKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlName)ctx.Read(),
				0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdHelpHashIndex>
	{
		private BaseBuilder.Member<SqlName> name;

		public Builder(TdHelpHashIndex? origin = null)
			: base(origin)
		{
			if (origin is not null)
			{
				name.Value = origin.Name;
			}
		}

		public override int TypeId => TdConstants.HelpHashIndex;

		public SqlName Name
		{
			get => name.Value;
			set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
		}

		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
		}

		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlName
		{
			name.SetBuilder((IAstBuilder<SqlName>)builder, this);
		}

		public MemberProxy<SqlName> GetNameSlot()
		{
			return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.name);
		}

		/// <summary>
		/// With an origin, the result is a tracked copy with the builder's name. Without one,
		/// TdEmit.Instance.HelpHashIndex builds the node from the name and Comments.
		/// </summary>
		protected override TdHelpHashIndex BuildImpl()
		{
			if (Origin is not null)
			{
				return Origin.Copy(name.GetValue(), CopyTrackerToken);
			}
			try
			{
				return TdEmit.Instance.HelpHashIndex(name.GetValue(), Comments);
			}
			catch (ArgumentNullException e)
			{
				// A null member from the emitter is rethrown as a missing-member exception.
				throw GetMissingMemberException(e);
			}
		}
	}
}
