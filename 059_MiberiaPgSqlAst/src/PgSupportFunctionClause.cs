/*
 * Defines two PostgreSQL routine-characteristic syntax nodes: one holds a support keyword and a
 * function name, the other holds a single window keyword. Each node also carries what it needs to
 * take part in the tree. The internal constructors check members for null and then chain to a
 * non-validating constructor, which the serializer also calls when rebuilding a node. Slot access,
 * serialization and replacement each walk the children in one fixed order. Builders create nodes
 * through PgEmit, or through Copy when started from an existing node.
 */
using Zenletia.Common;

using Zenletia.Common.AST;

using Zenletia.Common.Serialization;

using Zenletia.Common.Tools;

using System;

namespace Miberia.Pg.Sql.Ast {
	using Miberia.AnsiSql.AST;

	/// <summary>- PgSupportFunctionClause -
	/// Represents the Ast nodes: 
	/// </summary>
	public class PgSupportFunctionClause
		: SqlCompound, 
		  ISqlRoutineCharacteristic 
	{
		/// <summary>This field stores the value associated with Support (readonly).</summary>
		public readonly PgKeyword/*!*/ Support;

		/// <summary>This field stores the value associated with FunctioName (readonly).</summary>
		public readonly SqlName/*!*/ FunctioName;

		/// <summary>This const string represents the name of this node. It is used in the <c>ToString</c> method and during the tree serialization.</summary>
		public const string NodeName = "SupportFunctionClause";

		/// <summary>
		/// Reading PgLanguageServices.InitToken in this initializer makes the language services
		/// initialize as part of this type's static initialization; every constructor reads this
		/// field, so that has happened before any node exists.
		/// </summary>
		private static readonly Nil InitToken = PgLanguageServices.InitToken;
		#region API

		/// <summary>
		/// An explicit static constructor, even an empty one, stops the runtime from running the
		/// field initializer above early or lazily under beforefieldinit rules, so it runs exactly
		/// when the type is first used.
		/// </summary>
		static PgSupportFunctionClause() {
			// Ensure that the language service instance is created before using any of the node classes.
		}
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional passes support
		/// through unchanged; it exists only to run the check before the chained constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSupportFunctionClause(PgKeyword support, SqlName functioName)
			: this(MemberValidation(support, functioName) ? support : null, functioName, 0) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(PgKeyword support, SqlName functioName) {
			// Checks members in declaration order, so when both are null the exception names
			// Support, not FunctioName.
			string missingMember = (support == null? "Support": (functioName == null? "FunctioName": null));
			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "PgSupportFunctionClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the internal one with the same two
		/// node parameters; it does no null check, and the serializer's CreateObject calls it
		/// directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSupportFunctionClause(PgKeyword support, SqlName functioName, int __filler)
			: base(0) {
			// Reading InitToken here ensures the static initializer, and with it the language
			// services, has completed before this node's members are set.
			GC.KeepAlive(InitToken);
			this.Support = support;
			this.FunctioName = functioName;
		}

		/// <summary>
		/// Same validation as the location-free overload, but the members go to the constructor
		/// that also records source location and passes false as the error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSupportFunctionClause(PgKeyword support, SqlName functioName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(support, functioName) ? support : null, functioName) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSupportFunctionClause(ref LocationInfo locationInfo, PgKeyword support, SqlName functioName)
			: base(ref locationInfo, false) {
			GC.KeepAlive(InitToken);
			this.Support = support;
			this.FunctioName = functioName;
		}

		/// <summary>
		/// Records location and the given error flag but leaves Support and FunctioName null, so
		/// code handling such nodes cannot rely on the non-null markers on the fields.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSupportFunctionClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Builds a node from raw text atoms with both members null; the factory's text-based
		/// CreateErrorNode uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgSupportFunctionClause(Sequence<PlainAtom> text)
			: base(text) {
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Location-only constructor that always passes true as the error flag; the factory's
		/// location-based CreateErrorNode goes through here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgSupportFunctionClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Wraps a single plain atom; both members stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSupportFunctionClause(PlainAtom node)
			: base(node) {
			GC.KeepAlive(InitToken);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return PgConstants.SupportFunctionClause; }
		}

		/// <summary>
		/// Maps slot positions to children: 0 is Support and 1 is FunctioName, and any other index
		/// throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if(index == 0)
				return slot.Fill(this.Support);
			if(index == 1)
				return slot.Fill(this.FunctioName);
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			// Must equal the number of indices GetSlot accepts; raising it without a new branch
			// there makes index 2 throw.
			get { return 2; }
		}

		/// <summary>
		/// Private factory that produces error nodes from a location or from text and wraps
		/// existing nodes in a Builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<PgSupportFunctionClause, Builder> {
			protected override PgSupportFunctionClause CreateErrorNode(ref LocationInfo location) {
				return new PgSupportFunctionClause(ref location);
			}

			protected override PgSupportFunctionClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgSupportFunctionClause(text);
			}

			public override Builder CreateBuilder(PgSupportFunctionClause node) {
				return new Builder(node);
			}
		}

		/// <summary>- This property returns an instance of the factory associated with this node type. -</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgSupportFunctionClause, Builder> Factory {
			// Creates the factory on first access and returns the cached instance afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		/// <summary>
		/// Value the serializer reports as its Key; the two node types here use different values.
		/// </summary>
		private const long uniqueKey = 639276723731696281L;

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can discover
		/// it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<PgSupportFunctionClause> {
			public override long Key { get { return PgSupportFunctionClause.uniqueKey; } }
			/// <summary>
			/// Writes Support then FunctioName; CreateObject reads them back in that same order, so
			/// the two methods must change together.
			/// </summary>
			protected override void WriteChildren(PgSupportFunctionClause node, SerializerContext ctx) {
				ctx.Write(node.Support);
				ctx.Write(node.FunctioName);
			}
			protected override PgSupportFunctionClause CreateObject(SerializerContext ctx) {
				// Uses the filler constructor, so deserialized children are not null-checked, and
				// a non-null child of another type at either position fails the cast.
				return new PgSupportFunctionClause(((PgKeyword)(ctx.Read())), ((SqlName)(ctx.Read())), 0);
			}
		}

		/// <summary>
		/// Tracks only the function name: building from scratch passes just the name and comments
		/// to PgEmit, and building from an origin reuses the origin's Support through Copy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PgSupportFunctionClause> {

			public Builder(PgSupportFunctionClause origin = null)
				: base(origin) {
				if(origin != null) {
					// Seeds the member from the origin so an unchanged builder rebuilds with the
					// same name.
					this.functioName.Value = origin.FunctioName;
				}
			}

			public override int TypeId {
				get { return PgConstants.SupportFunctionClause; }
			}

			private BaseBuilder.Member<SqlName> functioName;

			/// <summary>This property allows to get or set the node associated with the functioName element.</summary>
			public SqlName FunctioName {
				get { return functioName.Value; }
				// The throw expression runs before SetValue, so a null value is rejected here and
				// the member keeps its previous content.
				set { functioName.SetValue(value ?? throw new ArgumentNullException("value", "FunctioName value can't be null."), this); }
			}
			/// <summary>- Auxiliary method to attach a builder to this builder. -</summary>
			public TBuilder GetFunctioNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> {
				// Returns a child builder bound to the functioName member, which GetBuilder
				// receives by reference.
				return GetBuilder(factory, ref this.functioName);
			}

			/// <summary>- Auxiliary method to set the builder of this node. -</summary>
			public void SetFunctioNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName {
				functioName.SetBuilder(builder, this);
			}

			/// <summary>This method implements the protocol to build an element of this node via a builder.</summary>
			/// <returns>Returns the built node.</returns>
			protected override PgSupportFunctionClause BuildImpl() {
				// With an origin, the result is Copy with the builder's current name and
				// CopyTrackerToken, which Copy hands to TrackCopy.
				if(Origin != null)
					return Origin.Copy(functioName.GetValue(), CopyTrackerToken);
				// An ArgumentNullException raised while emitting is rethrown as the exception
				// GetMissingMemberException produces.
				try {
					return PgEmit.Instance.SupportFunctionClause(functioName.GetValue(), Comments);
				} catch(ArgumentNullException exn) {
					throw GetMissingMemberException(exn);
				}
			}

			/// <summary>- Creates a new slot object that wraps the functioName member. -</summary>
			public MemberProxy<SqlName> GetFunctioNameSlot() {
				// The lambda returns the member by reference, so the proxy works on the builder's
				// own field rather than a copy of it.
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.functioName);
			}
		}
 
		#endregion  // API

		#region Nodes Logic

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgSupportFunctionClause Copy(SqlName functioName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// Support always comes from this node; only the name can change, and null keeps the
			// current one. For example, Copy() keeps keyword and name, while Copy(otherName) keeps
			// the keyword and swaps the name.
			PgSupportFunctionClause copy = PgEmit.Instance.CreateSupportFunctionClause(Support, functioName ?? this.FunctioName);
			// Records the copy with the optional token source before returning it.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Applies the replacer to each child and builds a new node from the results; the
			// FunctioName result is cast to SqlName, so a replacement of another type throws
			// InvalidCastException.
			return PgEmit.Instance
			.CreateSupportFunctionClause(ctx.Apply(Support), (SqlName)ctx.Apply(FunctioName));

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			// Ties each instance of this node to the PostgreSQL language services singleton.
			get { return PgLanguageServices.Instance; }
		}
 
		#endregion  // Nodes Logic
	}
	/// <summary>- PgWindowRoutineClause -
	/// Represents the Ast nodes: 
	/// </summary>
	public class PgWindowRoutineClause
		: SqlCompound, 
		  ISqlRoutineCharacteristic 
	{
		/// <summary>This field stores the value associated with Window (readonly).</summary>
		public readonly SqlKeyword/*!*/ Window;

		/// <summary>This const string represents the name of this node. It is used in the <c>ToString</c> method and during the tree serialization.</summary>
		public const string NodeName = "WindowRoutineClause";

		/// <summary>
		/// Same initialization hook as the support clause: reading the token starts the language
		/// services when this type initializes.
		/// </summary>
		private static readonly Nil InitToken = PgLanguageServices.InitToken;
		#region API

		/// <summary>
		/// Its presence alone fixes when the field initializer above runs.
		/// </summary>
		static PgWindowRoutineClause() {
			// Ensure that the language service instance is created before using any of the node classes.
		}
		/// <summary>
		/// Validates the single Window member, then chains to the filler constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgWindowRoutineClause(SqlKeyword window)
			: this(MemberValidation(window) ? window : null, 0) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword window) {
			// With one member, Window is the only name that can be reported as missing.
			string missingMember = (window == null? "Window": null);
			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "PgWindowRoutineClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// This filler overload skips the null check; the serializer's CreateObject calls it
		/// directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgWindowRoutineClause(SqlKeyword window, int __filler)
			: base(0) {
			GC.KeepAlive(InitToken);
			this.Window = window;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgWindowRoutineClause(SqlKeyword window, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(window) ? window : null) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgWindowRoutineClause(ref LocationInfo locationInfo, SqlKeyword window)
			: base(ref locationInfo, false) {
			GC.KeepAlive(InitToken);
			this.Window = window;
		}

		/// <summary>
		/// Records location and error flag while leaving Window null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgWindowRoutineClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			GC.KeepAlive(InitToken);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgWindowRoutineClause(Sequence<PlainAtom> text)
			: base(text) {
			GC.KeepAlive(InitToken);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgWindowRoutineClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			GC.KeepAlive(InitToken);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgWindowRoutineClause(PlainAtom node)
			: base(node) {
			GC.KeepAlive(InitToken);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return PgConstants.WindowRoutineClause; }
		}

		/// <summary>
		/// Only index 0 exists and returns Window; any other index throws, matching a SlotCount of
		/// 1.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if(index == 0)
				return slot.Fill(this.Window);
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 1; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<PgWindowRoutineClause, Builder> {
			protected override PgWindowRoutineClause CreateErrorNode(ref LocationInfo location) {
				return new PgWindowRoutineClause(ref location);
			}

			protected override PgWindowRoutineClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgWindowRoutineClause(text);
			}

			public override Builder CreateBuilder(PgWindowRoutineClause node) {
				return new Builder(node);
			}
		}

		/// <summary>- This property returns an instance of the factory associated with this node type. -</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgWindowRoutineClause, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		/// <summary>
		/// Serializer key for this node type, distinct from the support clause's key.
		/// </summary>
		private const long uniqueKey = 639276723731698075L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<PgWindowRoutineClause> {
			public override long Key { get { return PgWindowRoutineClause.uniqueKey; } }
			/// <summary>
			/// Writes the single child that CreateObject reads back with the filler constructor.
			/// </summary>
			protected override void WriteChildren(PgWindowRoutineClause node, SerializerContext ctx) {
				ctx.Write(node.Window);
			}
			protected override PgWindowRoutineClause CreateObject(SerializerContext ctx) {
				return new PgWindowRoutineClause(((SqlKeyword)(ctx.Read())), 0);
			}
		}

		/// <summary>
		/// Builder with no members of its own, so the keyword is never set through it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PgWindowRoutineClause> {

			public Builder(PgWindowRoutineClause origin = null)
				: base(origin) {}

			public override int TypeId {
				get { return PgConstants.WindowRoutineClause; }
			}

			/// <summary>This method implements the protocol to build an element of this node via a builder.</summary>
			/// <returns>Returns the built node.</returns>
			protected override PgWindowRoutineClause BuildImpl() {
				// With an origin, returns a copy that reuses the origin's Window keyword.
				if(Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try {
					// Without an origin, only the pending comments go to PgEmit; an
					// ArgumentNullException is reported through GetMissingMemberException.
					return PgEmit.Instance.WindowRoutineClause(Comments);
				} catch(ArgumentNullException exn) {
					throw GetMissingMemberException(exn);
				}
			}
		}
 
		#endregion  // API

		#region Nodes Logic

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgWindowRoutineClause Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			// Nothing can be substituted: the copy is created from this node's Window alone and
			// then tracked.
			PgWindowRoutineClause copy = PgEmit.Instance.CreateWindowRoutineClause(Window);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// The result of Apply goes straight to CreateWindowRoutineClause with no cast, unlike
			// the name in the support clause.
			return PgEmit.Instance
			.CreateWindowRoutineClause(ctx.Apply(Window));

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			// Same services singleton as the support clause.
			get { return PgLanguageServices.Instance; }
		}
 
		#endregion  // Nodes Logic
	}
}
