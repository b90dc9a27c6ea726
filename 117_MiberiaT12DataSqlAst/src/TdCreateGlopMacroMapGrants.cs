/*
 * Defines three syntax-tree node types for grant clauses. Each is an ISqlGrant TdCompound holding
 * a CREATE keyword plus a second keyword (Glop, Macro or Map), and the Glop node also carries an
 * optional SET keyword. Internal constructors check that both required keywords are non-null
 * before chaining to a protected constructor that assigns the readonly fields, while the
 * serializer and error paths call protected constructors directly. Generic tree code reads
 * children through GetSlot and SlotCount, rewrites them through Replace and persists them through
 * each nested Serializer. Builders make new nodes by copying an origin node through Copy, or by
 * calling TdEmit when there is no origin.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.T12Data.Sql.Ast
{
		/// <summary>
		/// Node for a grant clause made of CREATE, Glop and an optional SET keyword. Its fields are
		/// readonly, so Copy, Replace and the Builder all change it by producing a new node.
		/// </summary>
		public class TdCreateGlopGrant : TdCompound, 
		ISqlGrant
	{
		public const string NodeName = "CreateGlopGrant";
		static readonly Nil InitToken;

		/// <summary>
		/// Reading TdLanguageServices.InitToken here means the first use of this class also runs
		/// that type's static initialization.
		/// </summary>
		static TdCreateGlopGrant()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// MemberValidation runs in the constructor initializer, so a null keyword throws before
		/// any field is set. Because it returns true whenever it returns, the ternary always passes
		/// create through unchanged. The trailing 0 selects the protected filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
			internal TdCreateGlopGrant(SqlKeyword create, TdKeyword glop, Option<SqlKeyword> @set)
			: this(MemberValidation(create, glop)?create:null, glop, @set, 0)
		{}

		/// <summary>
		/// Reports only the first null found, checking Create before Glop; with both null the
		/// exception names Create. Set is not checked because an empty Option is allowed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword create, TdKeyword glop)
		{
			
			string paramName = null;
			if (create is null) paramName = "Create";
			else if (glop is null) paramName = "Glop";
			if (paramName != null) throw new ArgumentNullException(paramName, "TdCreateGlopGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns fields without validation, and the serializer's CreateObject uses this overload.
		/// The int parameter only keeps this signature apart from the internal one with the same
		/// keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateGlopGrant(SqlKeyword create, TdKeyword glop, Option<SqlKeyword> @set, int __filler)
			: base(0)
		{
			Create = create;
			Glop = glop;
			Set = @set;
		}




#region Properties
		public readonly SqlKeyword Create;

		public readonly TdKeyword Glop;

					/// <summary>
					/// Empty when SET is absent. GetSlot, Copy and the serializer each go through
					/// Option members rather than reading a value directly.
					/// </summary>
					public readonly Option<SqlKeyword> Set;

#endregion Properties

		// --- Ctor patterns ---
		[ExcludeFromCodeCoverage]
		internal TdCreateGlopGrant(SqlKeyword create, TdKeyword glop, Option<SqlKeyword> @set, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, glop)?create:null, glop, @set) {}

		/// <summary>
		/// Location-aware counterpart of the filler constructor; passing false to the base keeps
		/// the node from being flagged as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateGlopGrant(ref LocationInfo locationInfo, SqlKeyword create, TdKeyword glop, Option<SqlKeyword> @set)
			: base(ref locationInfo, false) {
			Create = create;
			Glop = glop;
			Set = @set;
		}

		/// <summary>
		/// Leaves all three fields unassigned and lets the caller decide whether the node counts as
		/// an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateGlopGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TdCreateGlopGrant(Sequence<PlainAtom> text)
			: base(text) {
		}

		/// <summary>
		/// Fixes isError to true; NodeFactory uses this overload for error nodes at a known
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdCreateGlopGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdCreateGlopGrant(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.CreateGlopGrant; } }

		private static NodeFactory factory = null;

		/// <summary>
		/// Exposes children by position: 0 is Create, 1 is Glop, 2 is Set. The Option fills the
		/// slot itself, so an absent SET is still handled at index 2. Indices outside 0 to 2 throw,
		/// and SlotCount must stay equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Create);
				case 1: return slot.Fill(Glop);
				case 2: return Set.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// The factory is created on first access and reused afterwards; it makes error nodes and
		/// builders for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdCreateGlopGrant, Builder> Factory
		{
			get
			{
				if (factory is null) factory = new NodeFactory();
				return factory;
			}
		}

	            /// <summary>
	            /// The set argument is three-way: null keeps the current Set, true installs the
	            /// Keyword.Set keyword, and false makes it Option.Empty. For example, Copy(false)
	            /// on a node with SET yields a node whose Set.HasValue is false, while Create and
	            /// Glop are reused. TrackCopy then links the new node to this one through the
	            /// optional tracker token source.
	            /// </summary>
	            [ExcludeFromCodeCoverage]
            public TdCreateGlopGrant Copy(bool? set = null, ICopyTrackerTokenSource? trackerTokenSource = null)
            {
                TdCreateGlopGrant newObject = TdEmit.Instance.CreateCreateGlopGrant(Create, Glop, set == null ? Set : (set.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Set : Option.Empty));
    			TrackCopy(newObject, trackerTokenSource);
                return newObject;
            }

		/// <summary>
		/// Applies the replacer context to each child in slot order and builds a fresh node from
		/// the results, leaving this node unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateCreateGlopGrant(ctx.Apply(Create), ctx.Apply(Glop), ctx.Apply(Set));
		}

		/// <summary>
		/// All three node types in this file return TdLanguageServices.Instance here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return TdLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Backs the Factory property. The location error overload marks the node as an error
		/// through the base flag, and the text overload hands the atoms to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdCreateGlopGrant, Builder>
		{
			protected override TdCreateGlopGrant CreateErrorNode(ref LocationInfo location)
			{
				return new TdCreateGlopGrant(ref location);
			}

			protected override TdCreateGlopGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCreateGlopGrant(text);
			}

			public override Builder CreateBuilder(TdCreateGlopGrant node)
			{
				return new Builder(node);
			}
		}

		// --- Unique Key ---
		private const long uniqueKey = 639276723623679004L;

		// --- Begin Serializer ---

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCreateGlopGrant>
		{
			/// <summary>
			/// Returns the type's uniqueKey constant; each of the three node types in this file
			/// uses a different value.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes Create, Glop, then Set. CreateObject reads in that same order, so changing
			/// one side alone would assign children to the wrong fields.
			/// </summary>
			protected override void WriteChildren(TdCreateGlopGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Glop);
				node.Set.Serialize(ctx);
			}

			protected override TdCreateGlopGrant CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated filler constructor, and Option<SqlKeyword>.Read restores
				// the Set member written by Serialize.
				return new TdCreateGlopGrant((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
			}
		}

		// --- End Serializer ---

		// --- Begin Builder ---

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCreateGlopGrant>
		{
			/// <summary>
			/// Stores true in _set only when the origin has SET. Otherwise _set stays null, which
			/// BuildImpl passes to Copy to mean keep the current value.
			/// </summary>
			public Builder(TdCreateGlopGrant origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					if(origin.Set.HasValue){
					_set = origin.Set.HasValue;
					}
				}

			}

			public override int TypeId { get { return TdConstants.CreateGlopGrant; } }

			bool? _set;
			/// <summary>
			/// Every assignment, including null, records a change through SetModified.
			/// </summary>
			public bool? Set { get { return _set; } set { _set = value; SetModified(); } }
			/// <summary>
			/// With an origin, building is a Copy that applies _set and the builder's copy tracker
			/// token. Without one, TdEmit.CreateGlopGrant gets _set and the builder's comments, and
			/// an ArgumentNullException from it is turned into the builder's missing-member
			/// exception.
			/// </summary>
			protected override TdCreateGlopGrant BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(
						set: _set
					, 
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.CreateGlopGrant(
							set: _set
							,comments: Comments
							);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}

		// --- End Builder ---
	}

		/// <summary>
		/// Node for a grant clause of a CREATE keyword and a Macro keyword, with no optional part.
		/// It follows the same construction, slot, copy and serialization scheme as
		/// TdCreateGlopGrant.
		/// </summary>
		public class TdCreateMacroGrant : TdCompound, 
		ISqlGrant
	{
		public const string NodeName = "CreateMacroGrant";
		static readonly Nil InitToken;

		static TdCreateMacroGrant()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
			internal TdCreateMacroGrant(SqlKeyword create, TdKeyword macro)
			: this(MemberValidation(create, macro)?create:null, macro, 0)
		{}

		/// <summary>
		/// Checks Create before Macro, so only the first null is named in the exception.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword create, TdKeyword macro)
		{
			
			string paramName = null;
			if (create is null) paramName = "Create";
			else if (macro is null) paramName = "Macro";
			if (paramName != null) throw new ArgumentNullException(paramName, "TdCreateMacroGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated constructor used by the serializer; the int only tells this overload apart
		/// from the internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateMacroGrant(SqlKeyword create, TdKeyword macro, int __filler)
			: base(0)
		{
			Create = create;
			Macro = macro;
		}




#region Properties
		public readonly SqlKeyword Create;

		public readonly TdKeyword Macro;
#endregion Properties

		// --- Ctor patterns ---
		[ExcludeFromCodeCoverage]
		internal TdCreateMacroGrant(SqlKeyword create, TdKeyword macro, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, macro)?create:null, macro) {}

		[ExcludeFromCodeCoverage]
		protected TdCreateMacroGrant(ref LocationInfo locationInfo, SqlKeyword create, TdKeyword macro)
			: base(ref locationInfo, false) {
			Create = create;
			Macro = macro;
		}

		[ExcludeFromCodeCoverage]
		protected TdCreateMacroGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TdCreateMacroGrant(Sequence<PlainAtom> text)
			: base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal TdCreateMacroGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdCreateMacroGrant(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.CreateMacroGrant; } }

		private static NodeFactory factory = null;

		/// <summary>
		/// Two slots: 0 is Create and 1 is Macro. SlotCount returns 2 to match, and any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Create);
				case 1: return slot.Fill(Macro);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<TdCreateMacroGrant, Builder> Factory
		{
			get
			{
				if (factory is null) factory = new NodeFactory();
				return factory;
			}
		}

	            /// <summary>
	            /// Takes no member changes because the node has no optional part. It reuses both
	            /// keywords and records the copy through TrackCopy.
	            /// </summary>
	            [ExcludeFromCodeCoverage]
            public TdCreateMacroGrant Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
            {
                TdCreateMacroGrant newObject = TdEmit.Instance.CreateCreateMacroGrant(Create, Macro);
    			TrackCopy(newObject, trackerTokenSource);
                return newObject;
            }

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from the replacer's result for each keyword, in slot order.
			return TdEmit.Instance.CreateCreateMacroGrant(ctx.Apply(Create), ctx.Apply(Macro));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return TdLanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdCreateMacroGrant, Builder>
		{
			protected override TdCreateMacroGrant CreateErrorNode(ref LocationInfo location)
			{
				return new TdCreateMacroGrant(ref location);
			}

			protected override TdCreateMacroGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCreateMacroGrant(text);
			}

			public override Builder CreateBuilder(TdCreateMacroGrant node)
			{
				return new Builder(node);
			}
		}

		// --- Unique Key ---
		private const long uniqueKey = 639276723623680067L;

		// --- Begin Serializer ---

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCreateMacroGrant>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes Create then Macro, which matches the read order and casts in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdCreateMacroGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Macro);
			}

			protected override TdCreateMacroGrant CreateObject(SerializerContext ctx)
			{
				return new TdCreateMacroGrant((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
			}
		}

		// --- End Serializer ---

		// --- Begin Builder ---

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCreateMacroGrant>
		{
			public Builder(TdCreateMacroGrant origin = null)
				: base(origin)
			{
			}

			public override int TypeId { get { return TdConstants.CreateMacroGrant; } }

			/// <summary>
			/// The builder has no settable members, so with an origin it only copies it. Without
			/// one, TdEmit.CreateMacroGrant receives just the comments, and an
			/// ArgumentNullException becomes the missing-member exception.
			/// </summary>
			protected override TdCreateMacroGrant BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.CreateMacroGrant(
							comments: Comments
							);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}

		// --- End Builder ---
	}

		/// <summary>
		/// Node for a grant clause of a CREATE keyword and a Map keyword. Unlike the other two
		/// types, both members are SqlKeyword rather than one being a TdKeyword.
		/// </summary>
		public class TdCreateMapGrant : TdCompound, 
		ISqlGrant
	{
		public const string NodeName = "CreateMapGrant";
		static readonly Nil InitToken;

		static TdCreateMapGrant()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
			internal TdCreateMapGrant(SqlKeyword create, SqlKeyword map)
			: this(MemberValidation(create, map)?create:null, map, 0)
		{}

		/// <summary>
		/// Checks Create before Map and returns true whenever it returns, so callers use it only
		/// for its throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword create, SqlKeyword map)
		{
			
			string paramName = null;
			if (create is null) paramName = "Create";
			else if (map is null) paramName = "Map";
			if (paramName != null) throw new ArgumentNullException(paramName, "TdCreateMapGrant must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdCreateMapGrant(SqlKeyword create, SqlKeyword map, int __filler)
			: base(0)
		{
			Create = create;
			Map = map;
		}




#region Properties
		public readonly SqlKeyword Create;

		public readonly SqlKeyword Map;
#endregion Properties

		// --- Ctor patterns ---
		[ExcludeFromCodeCoverage]
		internal TdCreateMapGrant(SqlKeyword create, SqlKeyword map, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, map)?create:null, map) {}

		[ExcludeFromCodeCoverage]
		protected TdCreateMapGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword map)
			: base(ref locationInfo, false) {
			Create = create;
			Map = map;
		}

		[ExcludeFromCodeCoverage]
		protected TdCreateMapGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TdCreateMapGrant(Sequence<PlainAtom> text)
			: base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal TdCreateMapGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdCreateMapGrant(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.CreateMapGrant; } }

		private static NodeFactory factory = null;

		/// <summary>
		/// Two slots: 0 is Create and 1 is Map. Any other index throws, in line with SlotCount
		/// returning 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Create);
				case 1: return slot.Fill(Map);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<TdCreateMapGrant, Builder> Factory
		{
			get
			{
				if (factory is null) factory = new NodeFactory();
				return factory;
			}
		}

	            /// <summary>
	            /// Reuses both keywords in a new node and records the copy through TrackCopy with
	            /// the optional token source.
	            /// </summary>
	            [ExcludeFromCodeCoverage]
            public TdCreateMapGrant Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
            {
                TdCreateMapGrant newObject = TdEmit.Instance.CreateCreateMapGrant(Create, Map);
    			TrackCopy(newObject, trackerTokenSource);
                return newObject;
            }

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to Create and then Map and builds a new node from the results.
			return TdEmit.Instance.CreateCreateMapGrant(ctx.Apply(Create), ctx.Apply(Map));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return TdLanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdCreateMapGrant, Builder>
		{
			protected override TdCreateMapGrant CreateErrorNode(ref LocationInfo location)
			{
				return new TdCreateMapGrant(ref location);
			}

			protected override TdCreateMapGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCreateMapGrant(text);
			}

			public override Builder CreateBuilder(TdCreateMapGrant node)
			{
				return new Builder(node);
			}
		}

		// --- Unique Key ---
		private const long uniqueKey = 639276723623681078L;

		// --- Begin Serializer ---

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCreateMapGrant>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes Create then Map; CreateObject must read them back in this order.
			/// </summary>
			protected override void WriteChildren(TdCreateMapGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Map);
			}

			/// <summary>
			/// Casts both reads to SqlKeyword to match the two fields; a different record type at
			/// either position would raise an InvalidCastException.
			/// </summary>
			protected override TdCreateMapGrant CreateObject(SerializerContext ctx)
			{
				return new TdCreateMapGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		// --- End Serializer ---

		// --- Begin Builder ---

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCreateMapGrant>
		{
			public Builder(TdCreateMapGrant origin = null)
				: base(origin)
			{
			}

			public override int TypeId { get { return TdConstants.CreateMapGrant; } }

			/// <summary>
			/// Copies the origin when there is one. Otherwise TdEmit.CreateMapGrant gets only the
			/// comments, and an ArgumentNullException becomes the missing-member exception.
			/// </summary>
			protected override TdCreateMapGrant BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.CreateMapGrant(
							comments: Comments
							);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}

		// --- End Builder ---
	}
}
