/*
 * Defines the syntax-tree node for a PostgreSQL-dialect column action that pairs a `Set` keyword
 * with a `PgColumnStorage` child. The internal constructors call `MemberValidation`, which throws
 * on a null member, while the protected `__filler` constructor assigns without checks and is used
 * by `Serializer`. Child order is `Set`, then `Storage`, in `GetSlot`, in serialization and in
 * `Replace`. `Copy` and `Builder` let callers replace only `Storage` and always keep the original
 * `Set` keyword.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Sql.Ast;

public class PgAlterColumnSetStorage :

	SqlAlterColumnAction,

	IPgAst

{
	#region Members
	public readonly SqlKeyword Set;
	public readonly PgColumnStorage Storage;

	#endregion

	#region Node definition

	public const string NodeName = "AlterColumnSetStorage";

	private static readonly Nil InitToken;

	static PgAlterColumnSetStorage()
	{
		InitToken = PgLanguageServices.InitToken;
	}

	/// <summary>
	/// `MemberValidation` is evaluated as a constructor argument, so a null member throws before
	/// any base construction happens.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PgAlterColumnSetStorage(
		SqlKeyword set,
		PgColumnStorage storage)
		: this(
			MemberValidation(set, storage)
				? set
				: null,
			storage,
			0)
	{
	}

	/// <summary>
	/// `Set` is checked first; if both arguments are null, the exception names `Set`.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(
		SqlKeyword set,
		PgColumnStorage storage)
	{
		var memberName = set == null ? nameof(Set) :
			storage == null ? nameof(Storage) :
			null;

		if (memberName != null)
		{
			throw new ArgumentNullException(memberName,
				$"{nameof(PgAlterColumnSetStorage)} must not contain null members."
			);
		}
		return true; // all tests passed
	}

	/// <summary>
	/// The `__filler` argument exists only to separate this non-validating overload from the
	/// validating one.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgAlterColumnSetStorage(
		SqlKeyword set,
		PgColumnStorage storage,
		int __filler)
		: base(0)
	{
		_ = InitToken;
		this.Set = set;
		this.Storage = storage;
	}

	/// <summary>
	/// Validating overload that also records a source location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PgAlterColumnSetStorage(
		SqlKeyword set,
		PgColumnStorage storage,
		ref LocationInfo locationInfo)
		: this(
			ref locationInfo,
			MemberValidation(set, storage)
				? set
				: null,
			storage)
	{
	}

	[ExcludeFromCodeCoverage]
	protected PgAlterColumnSetStorage(
		ref LocationInfo locationInfo,
		SqlKeyword set,
		PgColumnStorage storage)
		: base(ref locationInfo, isError: false)
	{
		_ = InitToken;
		this.Set = set;
		this.Storage = storage;
	}

	/// <summary>
	/// Lets derived types choose the error flag; the members stay unassigned.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgAlterColumnSetStorage(
		ref LocationInfo locationInfo,
		bool isError) :
		base(ref locationInfo, isError)
	{
		_ = InitToken; // to ensure LanguageServices are present
	}

	[ExcludeFromCodeCoverage]
	protected internal PgAlterColumnSetStorage(Sequence<PlainAtom> text)
		: base(text)
	{
		_ = InitToken; // to ensure LanguageServices are present
	}

	/// <summary>
	/// Error node built from a location alone, with `Set` and `Storage` left null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PgAlterColumnSetStorage(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
		_ = InitToken; // to ensure LanguageServices are present
	}

	[ExcludeFromCodeCoverage]
	protected PgAlterColumnSetStorage(PlainAtom node)
		: base(node)
	{
		_ = InitToken; // to ensure LanguageServices are present
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return PgConstants.AlterColumnSetStorage; } }

	/// <summary>
	/// Index 0 returns `Set` and 1 returns `Storage`; `SlotCount` is 2, and any other index throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
		case 0: return slot.Fill(this.Set);
		case 1: return slot.Fill(this.Storage);
		default:
			throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

	/// <summary>
	/// The factory instance is created lazily on first read of this property.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<PgAlterColumnSetStorage, Builder> Factory
	{
		get { return factory ??= new NodeFactory(); }
	}
	static NodeFactory? factory;

	[ExcludeFromCodeCoverage]
	private sealed class NodeFactory : Factory<PgAlterColumnSetStorage, Builder>
	{
		protected override PgAlterColumnSetStorage CreateErrorNode(ref LocationInfo location)
		{
			return new PgAlterColumnSetStorage(ref location);
		}

		protected override PgAlterColumnSetStorage CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PgAlterColumnSetStorage(text);
		}

		public override Builder CreateBuilder(PgAlterColumnSetStorage node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal sealed class Serializer : CompoundSerializer<PgAlterColumnSetStorage>
	{
		public override long Key	{ get { return uniqueKey; } }

		/// <summary>
		/// The write order of `Set` then `Storage` must match the casts in `CreateObject`.
		/// </summary>
		protected override void WriteChildren(PgAlterColumnSetStorage node, SerializerContext ctx)
		{
			ctx.Write(node.Set);
			ctx.Write(node.Storage);
		}

		/// <summary>
		/// Children are read by position and cast; a wrong order would throw
		/// `InvalidCastException`. No null validation runs here.
		/// </summary>
		protected override PgAlterColumnSetStorage CreateObject(SerializerContext ctx)
		{
			return
				new PgAlterColumnSetStorage(
					(SqlKeyword)ctx.Read(),
					(PgColumnStorage)ctx.Read(),
					0);
		}
	}
	/// <summary>
	/// Constant returned by `Serializer.Key`, which distinguishes this serializer from others.
	/// </summary>
	const long uniqueKey = 639276723731440329L;

	#region Copying
	/// <summary>
	/// A null or default `storage` keeps the existing one; `Set` is always carried over.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PgAlterColumnSetStorage Copy(
		PgColumnStorage storage = default(PgColumnStorage),
		ICopyTrackerTokenSource trackerTokenSource = null
	)
	{
		var copy = Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateAlterColumnSetStorage(
			this.Set,
			storage ?? this.Storage
		);

		TrackCopy(copy, trackerTokenSource);

		return copy;
	}

	#endregion

	#region Replacing
	// This method allow to create a new copy of the node using the Replacer Class
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Both children are passed through the replacer in slot order before `PgEmit` creates the
		// replacement node.
		return Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateAlterColumnSetStorage(
			ctx.Apply(this.Set),
			ctx.Apply(this.Storage)
		);
	}
	#endregion


	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

	#endregion

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PgAlterColumnSetStorage>
	{
		/// <summary>
		/// The `Set` keyword is not stored here; only the storage child can be edited.
		/// </summary>
		private Member<PgColumnStorage> storage;

		public Builder(PgAlterColumnSetStorage? origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				this.storage.Value = origin.Storage;
			}
		}

		public override int TypeId => PgConstants.AlterColumnSetStorage;

		/// <summary>
		/// Rejects null so the builder never holds an explicit null storage.
		/// </summary>
		public PgColumnStorage Storage
		{
			get => this.storage.Value;
			set
			{
				if (value is null)
					throw new ArgumentNullException(nameof(value), $"{nameof(Storage)} value can't be null.");
				this.storage.SetValue(value, this);
			}
		}

		public TBuilder GetStorageBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PgColumnStorage where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref this.storage);
		public void SetStorageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgColumnStorage
			=> this.storage.SetBuilder(builder, this);

		public MemberProxy<PgColumnStorage> GetStorageSlot()
			=> CreateMemberProxy(this, m => ref m.storage);

		/// <summary>
		/// With an origin, `BuildImpl` delegates to `Copy`. Otherwise it asks `PgEmit` for a fresh
		/// node and turns an `ArgumentNullException`, such as one caused by storage never being
		/// set, into the missing-member exception.
		/// </summary>
		protected override PgAlterColumnSetStorage BuildImpl()
		{
			if (Origin != null)
				return Origin.Copy(this.storage.GetValue(), CopyTrackerToken);

			try
			{
				// build new node from builder members
				return
					PgEmit.Instance.AlterColumnSetStorage(
						storage.GetValue(),
						Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
