/*
 * Represents a truncate-table option made of a two-way choice, either an OraDropAll node or an
 * OraKeyword, followed by a Storage keyword, and can stand wherever ISqlTruncateTableOption is
 * expected. Nodes are immutable: the internal constructors validate members, the protected ones
 * only assign fields, and GetSlot with SlotCount expose the two children in a fixed order. Changes
 * go through Copy, Replace or the nested Builder, which create the result via OraEmit.Instance
 * instead of mutating the node. The nested Serializer writes and reads the children in one shared
 * order, and NodeFactory supplies error nodes and builders.
 */
namespace Miberia.Ora.Sql.Ast {

public class OraDropAllOrReuseStorage : OraCompound, Miberia.AnsiSql.AST.ISqlTruncateTableOption {

	/// <summary>
	/// Child 0 in GetSlot and the first value the serializer writes; its Value is what
	/// MemberValidation checks for null.
	/// </summary>
	public readonly Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> DropAllOrReuse;
	/// <summary>
	/// Child 1; the Builder has no setter for it, so it changes only through Replace or by creating
	/// a new node.
	/// </summary>
	public readonly OraKeyword Storage;
	public const string NodeName = "DropAllOrReuseStorage";

	/// <summary>
	/// Throws ArgumentNullException naming the first null member, checking DropAllOrReuse before
	/// Storage, so with both null the message names DropAllOrReuse; otherwise returns true.
	/// Returning bool lets it run inside a constructor initializer expression, before the chained
	/// constructor executes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> dropAllOrReuse, OraKeyword storage) {
		string argName = dropAllOrReuse.Value is null? nameof(DropAllOrReuse): storage is null? nameof(Storage) : null;
		if (argName != null) {
			throw new System.ArgumentNullException(argName, "OraDropAllOrReuseStorage must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The ternary always yields dropAllOrReuse, because MemberValidation either returns true or
	/// throws; its only job is to force validation before chaining. The trailing 0 selects the
	/// assigning overload without location info.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal OraDropAllOrReuseStorage(Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> dropAllOrReuse, OraKeyword storage) : this(MemberValidation(dropAllOrReuse, storage) ? dropAllOrReuse : default, storage, 0) { }

	/// <summary>
	/// Validates the same way as the constructor above but keeps the source position, passing
	/// locationInfo to the base with the error flag false.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal OraDropAllOrReuseStorage(Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> dropAllOrReuse, OraKeyword storage, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dropAllOrReuse, storage) ? dropAllOrReuse : default, storage) { }

	/// <summary>
	/// Assigns without validation; __filler only keeps this signature distinct from the internal
	/// two-argument constructor. The serializer calls it directly, so deserialized nodes skip the
	/// null check.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraDropAllOrReuseStorage(Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> dropAllOrReuse, OraKeyword storage, int __filler) : base (0) {
		this.DropAllOrReuse = dropAllOrReuse;
		this.Storage = storage;
	}


	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraDropAllOrReuseStorage(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> dropAllOrReuse, OraKeyword storage) 
		: base(ref locationInfo, false) {
		this.DropAllOrReuse = dropAllOrReuse;
		this.Storage = storage;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraDropAllOrReuseStorage(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) 
		: base(ref locationInfo, isError) {
	}

	/// <summary>
	/// Error-node constructor over raw text atoms, used by NodeFactory.CreateErrorNode; both
	/// members stay at their defaults.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal OraDropAllOrReuseStorage(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base (text) {
	}
	

	/// <summary>
	/// Error-node constructor for a source position: the base receives isError true and the members
	/// are left unassigned.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal OraDropAllOrReuseStorage(ref Zenletia.Common.AST.LocationInfo locationInfo) : base (ref locationInfo, true) {
	}
	

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraDropAllOrReuseStorage(Zenletia.Common.AST.PlainAtom node) : base(node) {
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType {
		get {
			return OraConstants.DropAllOrReuseStorage;
		}
	}
	/// <summary>
	/// Index 0 is the choice, which fills the slot itself since it may hold either node type; index
	/// 1 is Storage. Any other index throws, consistent with SlotCount of 2.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
		switch (index) {
			case 0: return this.DropAllOrReuse.Fill(ref slot);
			case 1: return slot.Fill(this.Storage);
			default:
				throw new System.ArgumentException("Index out of bounds");
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount {
		get {
			return 2;
		}
	}


	/// <summary>
	/// Created on the first read of Factory and reused afterwards.
	/// </summary>
	private static NodeFactory factory;
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<OraDropAllOrReuseStorage, Builder> Factory {
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		get {
			return factory ?? (factory = new NodeFactory());
		}
	}

	/// <summary>
	/// A default dropAllOrReuse has ChoiceKind.None and keeps the current choice; Storage is always
	/// carried over. TrackCopy records the new node against trackerTokenSource before it is
	/// returned.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public OraDropAllOrReuseStorage Copy(Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> dropAllOrReuse = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
		OraDropAllOrReuseStorage result = Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateDropAllOrReuseStorage((dropAllOrReuse.Kind==Zenletia.Common.AST.ChoiceKind.None) ? DropAllOrReuse : dropAllOrReuse, this.Storage);
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	/// <summary>
	/// Applies the replacer context to each child and builds a fresh node from the results; the
	/// original node is not changed.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
		return Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateDropAllOrReuseStorage(ctx.Apply<OraDropAll, OraKeyword>(DropAllOrReuse), ctx.Apply<OraKeyword>(Storage));
	}

	private class NodeFactory : Zenletia.Common.AST.Factory<OraDropAllOrReuseStorage, Builder> {
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override OraDropAllOrReuseStorage CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
			return new OraDropAllOrReuseStorage(ref location);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override OraDropAllOrReuseStorage CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
			return new OraDropAllOrReuseStorage(text);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Builder CreateBuilder(OraDropAllOrReuseStorage node) {
			return new Builder(node);
		}
	}
	/// <summary>
	/// The Export attribute lets composition find this as an ISerializerDelegate. WriteChildren and
	/// CreateObject must handle the children in the same order, choice then Storage, or values
	/// would be read back into the wrong members.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraDropAllOrReuseStorage> {
		/// <summary>
		/// Key returns uniqueKey; each of the three serializers in this document uses a different
		/// constant.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override long Key { get { return uniqueKey; } }

		const long uniqueKey = 639276723780840985L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override void WriteChildren(OraDropAllOrReuseStorage node, Zenletia.Common.Serialization.SerializerContext ctx) {
			node.DropAllOrReuse.Serialize(ctx);
			ctx.Write(node.Storage);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override OraDropAllOrReuseStorage CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
			return new OraDropAllOrReuseStorage(Zenletia.Common.AST.Choice<OraDropAll, OraKeyword>.Read(ctx), ((OraKeyword)(ctx.Read())), 0);
		}
	}
	/// <summary>
	/// Collects edits either for a brand-new node or, given an origin, for a copy of that origin;
	/// only the choice is editable.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraDropAllOrReuseStorage> {
		/// <summary>
		/// Seeding the stored choice from origin means a build with no edits reproduces the
		/// origin's choice.
		/// </summary>
		public Builder(OraDropAllOrReuseStorage origin = null) : base (origin) {
			if (origin != null) {
				this.dropAllOrReuse = origin.DropAllOrReuse;
			}
		}
			
		public override int TypeId {
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			get {
				return (OraConstants.DropAllOrReuseStorage);
			}
		}

		/// <summary>
		/// Created lazily by DropAllOrReuseBuilder; once it exists, BuildImpl builds the choice
		/// from it instead of from the plain dropAllOrReuse field.
		/// </summary>
		private Zenletia.Common.AST.ChoiceBuilder<OraDropAll, OraKeyword> dropAllOrReuseBuilder;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Zenletia.Common.AST.ChoiceBuilder<OraDropAll, OraKeyword> DropAllOrReuseBuilder {
			get {
				return this.dropAllOrReuseBuilder ?? (this.dropAllOrReuseBuilder = this.CreateChoiceBuilder(this.dropAllOrReuse));
			}
		}

		private Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> dropAllOrReuse;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> DropAllOrReuse {
			get {
				return this.dropAllOrReuse;
			}
			// A null value is rejected only when there is no origin. Clearing
			// dropAllOrReuseBuilder afterwards matters: BuildImpl prefers a non-null sub-builder,
			// so a stale one would override the value just set.
			set {
				if (this.Origin == null && value.Value is null) {
					throw new System.ArgumentNullException(nameof(value), "DropAllOrReuse value can't be null.");
				}
				this.dropAllOrReuse = value;
				SetModified();
				this.dropAllOrReuseBuilder = default;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override OraDropAllOrReuseStorage BuildImpl() {
			// With an origin, the built choice (from the sub-builder if one was requested, else
			// the stored value) goes to Copy, which reuses the origin's Storage and applies the
			// copy-tracking token.
			if (this.Origin != null) {
				OraDropAllOrReuseStorage Origin = this.Origin;
				Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> __dropAllOrReuse;
				if (this.dropAllOrReuseBuilder != null) {
					// Writing the built choice back keeps the field in step with the sub-builder
					// for later reads of DropAllOrReuse.
					__dropAllOrReuse = this.dropAllOrReuse = this.dropAllOrReuseBuilder.Build();
				}
				else {
					__dropAllOrReuse = this.dropAllOrReuse;
				}
				return Origin.Copy(__dropAllOrReuse, this.CopyTrackerToken);
			}
			// Without an origin, OraEmit creates the node from the choice and the collected
			// comments; an ArgumentNullException, such as one raised for a null member, is
			// rethrown via GetMissingMemberException.
			try {
				var __this = Miberia.Ora.Sql.Ast.OraEmit.Instance;
				Zenletia.Common.AST.Choice<OraDropAll, OraKeyword> __dropAllOrReuse;
				if (this.dropAllOrReuseBuilder != null) {
					__dropAllOrReuse = this.dropAllOrReuse = this.dropAllOrReuseBuilder.Build();
				}
				else {
					__dropAllOrReuse = this.dropAllOrReuse;
				}
				return __this.DropAllOrReuseStorage(__dropAllOrReuse, this.Comments);
			}
			catch (System.ArgumentNullException exception) {
				throw GetMissingMemberException(exception);
			}
		}
	}
}
}
