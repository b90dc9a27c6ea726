/*
 * Defines three syntax-tree node types with read-only child fields. The first holds a keyword, an
 * optional equals operator and one literal. The second holds a keyword, an optional equals
 * operator, two literals and an optional comma between them. The third holds an optional keyword
 * plus a choice between a keyword and a nested second-type node. Each node exposes its children
 * through numbered slots, makes changed copies through TdsEmit in Copy and Replace, and
 * round-trips through an exported serializer whose write and read orders match the slot order.
 * Each node is edited through a nested Builder that either copies an origin node or asks TdsEmit
 * for a new one.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	#region Compound-terminal nodes =================
	#region TdsDeferCols ==========================
	/// <summary>
	/// Node with three children in slot order 0 to 2: the keyword, the optional equals operator and
	/// the literal; the field order, GetSlot cases and serializer order all follow this sequence.
	/// </summary>
	public class TdsDeferCols : TdsCompound, IBteqAst
	{
public readonly TdsKeyword DeferCols;
/// <summary>
/// Holds an empty Option when the node has no equals operator; Copy and the Builder map this to a
/// bool? flag.
/// </summary>
public readonly Option<TdsOperator> Equals;
public readonly TdsLiteral N;


		/// <summary>
		/// Also serves as the parameter name of the ArgumentNullException thrown when the keyword
		/// member is null.
		/// </summary>
		public const string NodeName = "DeferCols";
		/// <summary>
		/// Cache behind the Factory property; stays null until Factory is first read.
		/// </summary>
		private static NodeFactory factory = null;
		/// <summary>
		/// Serializer.Key returns this value to identify this node type in serialized data, so
		/// changing it changes the identifier written for every node of this type.
		/// </summary>
		private const long uniqueKey = 639276723738497171;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null required member
		/// throws before the base constructor runs; it returns true, so deferCols passes through
		/// unchanged, and an empty equals Option is accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsDeferCols (TdsKeyword deferCols, Option<TdsOperator> equals, TdsLiteral n) : this(MemberValidation(deferCols, n) ? deferCols : null, equals, n, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword deferCols, TdsLiteral n)
		{
			// Checks the keyword before the literal and names only the first null one, so with
			// both null the exception names "DeferCols".
			string name = deferCols == null ? NodeName : n == null ? "N" : null;
			if (name != null)
				throw new ArgumentNullException(name, "TdsDeferCols must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only selects this overload; it assigns members without null checks and
		/// is reached after validation or directly from Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsDeferCols (TdsKeyword deferCols, Option<TdsOperator> equals, TdsLiteral n, int __filler)
			: base(0)
		{
DeferCols = deferCols;
Equals = equals;
N = n;

		}
		/// <summary>
		/// Same validation as the plain internal constructor, but it forwards the source location
		/// by ref to a base call marked as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsDeferCols (TdsKeyword deferCols, Option<TdsOperator> equals, TdsLiteral n, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deferCols, n) ? deferCols : null, equals, n)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsDeferCols (ref LocationInfo locationInfo, TdsKeyword deferCols, Option<TdsOperator> equals, TdsLiteral n)
			: base(ref locationInfo, false)
		{
DeferCols = deferCols;
Equals = equals;
N = n;

		}


		/* Error constructor */
		[ExcludeFromCodeCoverage]
		protected TdsDeferCols (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/* Error constructor */
		[ExcludeFromCodeCoverage]
		protected internal TdsDeferCols (Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/* Replacement constructor */
		[ExcludeFromCodeCoverage]
		protected internal TdsDeferCols (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		/* Copy constructor (doesn't track) */
		[ExcludeFromCodeCoverage]
		protected TdsDeferCols (PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.DeferCols; } }

		/// <summary>
		/// Maps slot index 0, 1 and 2 to the keyword, the equals Option and the literal; the Option
		/// fills the slot through its own Fill, and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Atom) DeferCols);
				case 1: return Equals.Fill(ref slot);
				case 2: return slot.Fill((Atom) N);

				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the number of cases handled by GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Creates the NodeFactory on first access and returns the cached instance afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsDeferCols, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// A null argument keeps the current member, true for equals sets Operator.Equals, and
		/// false removes the operator; the keyword is always kept. For example, Copy(equals: false)
		/// on a node with "=" gives the same keyword and literal with an empty Equals.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsDeferCols Copy(bool? equals = null, TdsLiteral n = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newValue = TdsEmit.Instance.CreateDeferCols(DeferCols, equals.HasValue ? equals.Value ? (TdsOperator) Operator.Equals : (Option<TdsOperator>) Option.Empty : Equals, n == null ? N : n);
			TrackCopy(newValue, trackerTokenSource);
			return newValue;
		}

		/// <summary>
		/// Unlike Copy, passes every member, the keyword included, through the replacer context in
		/// slot order and builds the result through TdsEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateDeferCols(ctx.Apply(DeferCols), ctx.Apply(Equals), ctx.Apply(N));
		}
		#region NodeFactory ==========================
		/// <summary>
		/// Supplies error nodes, built either from a location or from raw text, and builders seeded
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsDeferCols, Builder>
		{
			protected override TdsDeferCols CreateErrorNode (ref LocationInfo location)
			{
				return new TdsDeferCols (ref location);
			}

			protected override TdsDeferCols CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new TdsDeferCols (text);
			}

			public override Builder CreateBuilder (TdsDeferCols node)
			{
				return new Builder (node);
			}
		}
		#endregion NodeFactory .......................
		#region Serializer ==========================
		/// <summary>
		/// The Export attribute lets MEF composition discover this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsDeferCols>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes keyword, equals Option and literal in slot order; CreateObject must read them
			/// back in the same order.
			/// </summary>
			protected override void WriteChildren(TdsDeferCols node, SerializerContext ctx)
			{
ctx.Write(node.DeferCols);
node.Equals.Serialize(ctx);
ctx.Write(node.N);

			}

			protected override TdsDeferCols CreateObject(SerializerContext ctx)
			{
// Reads in write order and uses the filler constructor, so required members read back are not
// null-checked.
return new TdsDeferCols((TdsKeyword) ctx.Read(), Zenletia.Common.AST.Option<TdsOperator>.Read(ctx), (TdsLiteral) ctx.Read(), 0);

			}
		}
		#endregion Serializer .......................
		#region TdsDeferColsBuilder ==========================
		/// <summary>
		/// Mutable editor that collects member changes and produces a new node in BuildImpl.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsDeferCols>
		{
            private bool? equals;
            private TdsLiteral n;

			public Builder(TdsDeferCols origin = null) : base(origin)
			{
                if (origin != null)
                {
                    // The flag becomes true only when the origin has the operator and otherwise
                    // stays null; Copy treats null as "keep", so an absent operator stays absent.
                    if (origin.Equals.HasValue)
                    this.equals = origin.Equals.HasValue;
                    this.n = origin.N;
                }
			}

			public override int TypeId { get { return TdsConstants.DeferCols; } }
            
                public bool? Equals
                {
                        get { return this.equals; }
                        set
                    {
                        this.equals = value;
                        SetModified();
                    }
                }
                public TdsLiteral N
                {
                        get { return this.n; }
                        set
                    {
                        // Null is rejected only without an origin; with an origin, a null N makes
                        // Copy keep the origin's literal.
                        if (this.Origin == null && (value == null))
                        {
                            throw new ArgumentNullException("value", "N value can't be null.");
                        }
                        this.n = value;
                        SetModified();
                    }
                }
			protected override TdsDeferCols BuildImpl()
			{

                // With an origin, building is a Copy with the builder's values plus its
                // CopyTrackerToken, so unchanged null fields keep the origin's members.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        equals,
                        n,
                        CopyTrackerToken);
                }
                // Without an origin, TdsEmit receives the required literal first, then the
                // optional flag and Comments; an ArgumentNullException from it, for example when N
                // was never set, is rethrown as the exception GetMissingMemberException returns.
                try
                {
                return TdsEmit.Instance.DeferCols(
                    this.n,
equals, Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
			}
		}
		#endregion TdsDeferColsBuilder .......................
	}
	#endregion TdsDeferCols .......................
	#region TdsDeferLimit ==========================
	/// <summary>
	/// Node with five children in slot order 0 to 4: keyword, optional equals operator, first
	/// literal, optional comma and second literal.
	/// </summary>
	public class TdsDeferLimit : TdsCompound, IBteqAst
	{
public readonly TdsKeyword DeferLimits;
public readonly Option<TdsOperator> Equals;
public readonly TdsLiteral N1;
/// <summary>
/// Empty when no comma separates the two literals; Copy maps a true flag to
/// TdsEmit.Instance.Comma().
/// </summary>
public readonly Option<TdsComma> Comma;
public readonly TdsLiteral N2;


		public const string NodeName = "DeferLimit";
		private static NodeFactory factory = null;
		private const long uniqueKey = 639276723738505309;

		/// <summary>
		/// Validates the keyword and both literals before the base constructor runs; the equals and
		/// comma Options may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsDeferLimit (TdsKeyword deferLimits, Option<TdsOperator> equals, TdsLiteral n1, Option<TdsComma> comma, TdsLiteral n2) : this(MemberValidation(deferLimits, n1, n2) ? deferLimits : null, equals, n1, comma, n2, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword deferLimits, TdsLiteral n1, TdsLiteral n2)
		{
			// Checks in order keyword, N1, N2 and names the first null; with only N1 and N2 null
			// the exception names "N1".
			string name = deferLimits == null ? "DeferLimits" : n1 == null ? "N1" : n2 == null ? "N2" : null;
			if (name != null)
				throw new ArgumentNullException(name, "TdsDeferLimit must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns all five members without checks; used after validation and by
		/// Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsDeferLimit (TdsKeyword deferLimits, Option<TdsOperator> equals, TdsLiteral n1, Option<TdsComma> comma, TdsLiteral n2, int __filler)
			: base(0)
		{
DeferLimits = deferLimits;
Equals = equals;
N1 = n1;
Comma = comma;
N2 = n2;

		}
		[ExcludeFromCodeCoverage]
		internal TdsDeferLimit (TdsKeyword deferLimits, Option<TdsOperator> equals, TdsLiteral n1, Option<TdsComma> comma, TdsLiteral n2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deferLimits, n1, n2) ? deferLimits : null, equals, n1, comma, n2)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsDeferLimit (ref LocationInfo locationInfo, TdsKeyword deferLimits, Option<TdsOperator> equals, TdsLiteral n1, Option<TdsComma> comma, TdsLiteral n2)
			: base(ref locationInfo, false)
		{
DeferLimits = deferLimits;
Equals = equals;
N1 = n1;
Comma = comma;
N2 = n2;

		}


		/* Error constructor */
		[ExcludeFromCodeCoverage]
		protected TdsDeferLimit (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/* Error constructor */
		[ExcludeFromCodeCoverage]
		protected internal TdsDeferLimit (Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/* Replacement constructor */
		[ExcludeFromCodeCoverage]
		protected internal TdsDeferLimit (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		/* Copy constructor (doesn't track) */
		[ExcludeFromCodeCoverage]
		protected TdsDeferLimit (PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.DeferLimit; } }

		/// <summary>
		/// Slots 1 and 3 are Options and fill themselves, while slots 0, 2 and 4 are required
		/// members cast to Atom; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Atom) DeferLimits);
				case 1: return Equals.Fill(ref slot);
				case 2: return slot.Fill((Atom) N1);
				case 3: return Comma.Fill(ref slot);
				case 4: return slot.Fill((Atom) N2);

				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the five cases handled by GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		public static Factory<TdsDeferLimit, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// Each null argument keeps the current member, and each bool? picks between adding and
		/// removing the optional token. For example, Copy(comma: true, n2: x) on a node without a
		/// comma adds a comma from TdsEmit and replaces the second literal with x, keeping the
		/// keyword, the equals state and N1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsDeferLimit Copy(bool? equals = null, TdsLiteral n1 = null, bool? comma = null, TdsLiteral n2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newValue = TdsEmit.Instance.CreateDeferLimit(DeferLimits, equals.HasValue ? equals.Value ? (TdsOperator) Operator.Equals : (Option<TdsOperator>) Option.Empty : Equals, n1 == null ? N1 : n1, comma.HasValue ? comma.Value ? TdsEmit.Instance.Comma() : (Option<TdsComma>) Option.Empty : Comma, n2 == null ? N2 : n2);
			TrackCopy(newValue, trackerTokenSource);
			return newValue;
		}

		/// <summary>
		/// Applies the replacer context to all five members in slot order, both Options included.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateDeferLimit(ctx.Apply(DeferLimits), ctx.Apply(Equals), ctx.Apply(N1), ctx.Apply(Comma), ctx.Apply(N2));
		}
		#region NodeFactory ==========================
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsDeferLimit, Builder>
		{
			protected override TdsDeferLimit CreateErrorNode (ref LocationInfo location)
			{
				return new TdsDeferLimit (ref location);
			}

			protected override TdsDeferLimit CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new TdsDeferLimit (text);
			}

			public override Builder CreateBuilder (TdsDeferLimit node)
			{
				return new Builder (node);
			}
		}
		#endregion NodeFactory .......................
		#region Serializer ==========================
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsDeferLimit>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Write order keyword, equals, N1, comma, N2 matches the slot order and must match the
			/// read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdsDeferLimit node, SerializerContext ctx)
			{
ctx.Write(node.DeferLimits);
node.Equals.Serialize(ctx);
ctx.Write(node.N1);
node.Comma.Serialize(ctx);
ctx.Write(node.N2);

			}

			protected override TdsDeferLimit CreateObject(SerializerContext ctx)
			{
// Reads the five children in write order into the unchecked filler constructor.
return new TdsDeferLimit((TdsKeyword) ctx.Read(), Zenletia.Common.AST.Option<TdsOperator>.Read(ctx), (TdsLiteral) ctx.Read(), Zenletia.Common.AST.Option<TdsComma>.Read(ctx), (TdsLiteral) ctx.Read(), 0);

			}
		}
		#endregion Serializer .......................
		#region TdsDeferLimitBuilder ==========================
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsDeferLimit>
		{
            private bool? equals;
            private TdsLiteral n1;
            private bool? comma;
            private TdsLiteral n2;

			/// <summary>
			/// Seeds the builder from the origin: both literals are copied, and each optional flag
			/// is set to true only when the origin has that token.
			/// </summary>
			public Builder(TdsDeferLimit origin = null) : base(origin)
			{
                if (origin != null)
                {
                    if (origin.Equals.HasValue)
                    this.equals = origin.Equals.HasValue;
                    this.n1 = origin.N1;
                    if (origin.Comma.HasValue)
                    this.comma = origin.Comma.HasValue;
                    this.n2 = origin.N2;
                }
			}

			public override int TypeId { get { return TdsConstants.DeferLimit; } }
            
                public bool? Equals
                {
                        get { return this.equals; }
                        set
                    {
                        this.equals = value;
                        SetModified();
                    }
                }
                public TdsLiteral N1
                {
                        get { return this.n1; }
                        set
                    {
                        // N1 and N2 may be set to null only when an origin exists, where null
                        // means keep the origin's literal.
                        if (this.Origin == null && (value == null))
                        {
                            throw new ArgumentNullException("value", "N1 value can't be null.");
                        }
                        this.n1 = value;
                        SetModified();
                    }
                }
                public bool? Comma
                {
                        get { return this.comma; }
                        set
                    {
                        this.comma = value;
                        SetModified();
                    }
                }
                public TdsLiteral N2
                {
                        get { return this.n2; }
                        set
                    {
                        if (this.Origin == null && (value == null))
                        {
                            throw new ArgumentNullException("value", "N2 value can't be null.");
                        }
                        this.n2 = value;
                        SetModified();
                    }
                }
			/// <summary>
			/// With an origin, all four builder values go to Copy, where any null field keeps the
			/// origin's member.
			/// </summary>
			protected override TdsDeferLimit BuildImpl()
			{

                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        equals,
                        n1,
                        comma,
                        n2,
                        CopyTrackerToken);
                }
                // Without an origin, TdsEmit receives the two required literals first, then the
                // equals and comma flags and Comments; a missing literal's ArgumentNullException
                // is converted by GetMissingMemberException.
                try
                {
                return TdsEmit.Instance.DeferLimit(
                    this.n1,
                    this.n2,
equals, comma, Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
			}
		}
		#endregion TdsDeferLimitBuilder .......................
	}
	#endregion TdsDeferLimit .......................
	#region TdsDeferTransOrDeferLimit ==========================
	/// <summary>
	/// Node with an optional keyword in slot 0 and, in slot 1, a Choice holding either a keyword or
	/// a nested TdsDeferLimit.
	/// </summary>
	public class TdsDeferTransOrDeferLimit : TdsCompound, IBteqAst
	{
public readonly Option<TdsKeyword> BomOrNoBom;
/// <summary>
/// Required: the Choice's Value must not be null, whichever alternative it holds.
/// </summary>
public readonly Choice<TdsKeyword, TdsDeferLimit> DeferTransOrLimit;


		public const string NodeName = "DeferTransOrDeferLimit";
		private static NodeFactory factory = null;
		private const long uniqueKey = 639276723738508130;

		#region Member validation & initialization ==========================
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsKeyword, TdsDeferLimit> deferTransOrLimit)
		{
			// Checks the value inside the Choice, not the Choice itself, so a Choice carrying a
			// null value is rejected.
			string name = deferTransOrLimit.Value == null ? "DeferTransOrLimit" : null;
			if (name != null)
				throw new ArgumentNullException(name, "TdsDeferTransOrDeferLimit must not contain null members.");
			return true;
		}

		/// <summary>
		/// Validation sits in the initializer expression for bomOrNoBom; because MemberValidation
		/// throws instead of returning false, the default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsDeferTransOrDeferLimit(Option<TdsKeyword> bomOrNoBom, Choice<TdsKeyword, TdsDeferLimit> deferTransOrLimit) : this(MemberValidation(deferTransOrLimit) ? bomOrNoBom : default, deferTransOrLimit, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsDeferTransOrDeferLimit(Option<TdsKeyword> bomOrNoBom, Choice<TdsKeyword, TdsDeferLimit> deferTransOrLimit, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deferTransOrLimit) ? bomOrNoBom : default, deferTransOrLimit) { }

		/// <summary>
		/// Assigns without checks; used after validation and by Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsDeferTransOrDeferLimit (Option<TdsKeyword> bomOrNoBom, Choice<TdsKeyword, TdsDeferLimit> deferTransOrLimit, int __filler)
			: base(0)
		{
BomOrNoBom = bomOrNoBom;
DeferTransOrLimit = deferTransOrLimit;

		}
		#endregion Member validation & initialization .......................
		[ExcludeFromCodeCoverage]
		protected TdsDeferTransOrDeferLimit (ref LocationInfo locationInfo, Option<TdsKeyword> bomOrNoBom, Choice<TdsKeyword, TdsDeferLimit> deferTransOrLimit)
			: base(ref locationInfo, false)
		{
BomOrNoBom = bomOrNoBom;
DeferTransOrLimit = deferTransOrLimit;

		}


		/* Error constructor */
		[ExcludeFromCodeCoverage]
		protected TdsDeferTransOrDeferLimit (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/* Error constructor */
		[ExcludeFromCodeCoverage]
		protected internal TdsDeferTransOrDeferLimit (Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/* Replacement constructor */
		[ExcludeFromCodeCoverage]
		protected internal TdsDeferTransOrDeferLimit (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		/* Copy constructor (doesn't track) */
		[ExcludeFromCodeCoverage]
		protected TdsDeferTransOrDeferLimit (PlainAtom node)
			: base(node)
		{
		}

		#region Overrides of TdsCompound ==========================
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.DeferTransOrDeferLimit; } }

		/// <summary>
		/// Both slots are filled by the Option and the Choice themselves; any index other than 0 or
		/// 1 throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return BomOrNoBom.Fill(ref slot);
				case 1: return DeferTransOrLimit.Fill(ref slot);

				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the two cases handled by GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<TdsDeferTransOrDeferLimit, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// A null bomOrNoBom keeps the current Option, true sets Keyword.BomOrNoBom and false
		/// empties it; a Choice argument whose Kind is 0 keeps the current Choice, and any other
		/// Kind replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsDeferTransOrDeferLimit Copy(bool? bomOrNoBom = null, Choice<TdsKeyword, TdsDeferLimit> deferTransOrLimit = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newValue = TdsEmit.Instance.CreateDeferTransOrDeferLimit(bomOrNoBom.HasValue ? bomOrNoBom.Value ? (TdsKeyword) Keyword.BomOrNoBom : (Option<TdsKeyword>) Option.Empty : BomOrNoBom, deferTransOrLimit.Kind == 0 ? DeferTransOrLimit : deferTransOrLimit);
			TrackCopy(newValue, trackerTokenSource);
			return newValue;
		}

		/// <summary>
		/// Passes both members through the replacer context, so a nested TdsDeferLimit in the
		/// Choice can be replaced as well.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateDeferTransOrDeferLimit(ctx.Apply(BomOrNoBom), ctx.Apply(DeferTransOrLimit));
		}
		#endregion Overrides of TdsCompound .......................
		#region NodeFactory ==========================
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsDeferTransOrDeferLimit, Builder>
		{
			protected override TdsDeferTransOrDeferLimit CreateErrorNode (ref LocationInfo location)
			{
				return new TdsDeferTransOrDeferLimit (ref location);
			}

			protected override TdsDeferTransOrDeferLimit CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new TdsDeferTransOrDeferLimit (text);
			}

			public override Builder CreateBuilder (TdsDeferTransOrDeferLimit node)
			{
				return new Builder (node);
			}
		}
		#endregion NodeFactory .......................
		#region Serializer ==========================
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsDeferTransOrDeferLimit>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the Option and then the Choice; CreateObject reads them back in that order.
			/// </summary>
			protected override void WriteChildren(TdsDeferTransOrDeferLimit node, SerializerContext ctx)
			{
node.BomOrNoBom.Serialize(ctx);
node.DeferTransOrLimit.Serialize(ctx);

			}

			protected override TdsDeferTransOrDeferLimit CreateObject(SerializerContext ctx)
			{
// Reads in write order into the filler constructor, so the Choice's value is not null-checked on
// read.
return new TdsDeferTransOrDeferLimit(Zenletia.Common.AST.Option<TdsKeyword>.Read(ctx), Zenletia.Common.AST.Choice<TdsKeyword, TdsDeferLimit>.Read(ctx), 0);

			}
		}
		#endregion Serializer .......................
		#region TdsDeferTransOrDeferLimitBuilder ==========================
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsDeferTransOrDeferLimit>
		{
            private bool? bomOrNoBom;
            private Choice<TdsKeyword, TdsDeferLimit> deferTransOrLimit;

			/// <summary>
			/// Seeds the flag to true only when the origin has the keyword, and copies the origin's
			/// Choice as is.
			/// </summary>
			public Builder(TdsDeferTransOrDeferLimit origin = null) : base(origin)
			{
                if (origin != null)
                {
                    if (origin.BomOrNoBom.HasValue)
                    this.bomOrNoBom = origin.BomOrNoBom.HasValue;
                    this.deferTransOrLimit = origin.DeferTransOrLimit;
                }
			}

			public override int TypeId { get { return TdsConstants.DeferTransOrDeferLimit; } }
            
                public bool? BomOrNoBom
                {
                        get { return this.bomOrNoBom; }
                        set
                    {
                        this.bomOrNoBom = value;
                        SetModified();
                    }
                }
                /// <summary>
                /// Sub-builder for editing the Choice in place; it takes priority over the stored
                /// Choice in BuildImpl.
                /// </summary>
                private ChoiceBuilder<TdsKeyword, TdsDeferLimit> deferTransOrLimitBuilder;
                /// <summary>
                /// Created on first access from the Choice stored at that moment, so later
                /// assignments to DeferTransOrLimit do not reach an existing sub-builder.
                /// </summary>
                public ChoiceBuilder<TdsKeyword, TdsDeferLimit> DeferTransOrLimitBuilder{ get { return deferTransOrLimitBuilder ?? (deferTransOrLimitBuilder = this.CreateChoiceBuilder(deferTransOrLimit)); }}
                public Choice<TdsKeyword, TdsDeferLimit> DeferTransOrLimit
                {
                        get { return this.deferTransOrLimit; }
                        set
                    {
                        if (this.Origin == null && (value.Value == null))
                        {
                            throw new ArgumentNullException("value", "DeferTransOrLimit value can't be null.");
                        }
                        this.deferTransOrLimit = value;
                        SetModified();
                        // Drops any sub-builder so that BuildImpl uses the newly assigned Choice
                        // instead of the sub-builder's contents.
                        this.deferTransOrLimitBuilder = null;
                    }
                }
			/// <summary>
			/// If a sub-builder exists, its result is built first and stored back into
			/// deferTransOrLimit, so the stored field reflects the last build.
			/// </summary>
			protected override TdsDeferTransOrDeferLimit BuildImpl()
			{

                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        bomOrNoBom,
                        deferTransOrLimitBuilder != null ? deferTransOrLimit = deferTransOrLimitBuilder.Build() : deferTransOrLimit,
                        CopyTrackerToken);
                }
                // Without an origin, TdsEmit receives the Choice first, then the optional flag and
                // Comments; an ArgumentNullException is rethrown as the exception
                // GetMissingMemberException returns.
                try
                {
                return TdsEmit.Instance.DeferTransOrDeferLimit(
                    this.deferTransOrLimitBuilder != null ? deferTransOrLimit = deferTransOrLimitBuilder.Build() : deferTransOrLimit,
bomOrNoBom, Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
			}
		}
		#endregion TdsDeferTransOrDeferLimitBuilder .......................
	}
	#endregion TdsDeferTransOrDeferLimit .......................
	#endregion Nestable / Composite nodes ..................
}
