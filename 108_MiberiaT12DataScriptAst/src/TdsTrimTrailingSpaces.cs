/*
 * Models the BTEQ statement that sets trailing-space trimming as a syntax node with an optional
 * point operator, an optional SET keyword, the required TrimTrailingSpaces keyword and an optional
 * OnOrOff keyword. Constructors check the required keyword, then hand the optional parts to the
 * TdsStatWithOnOrOFF base. The four children are exposed as numbered slots in one fixed order. The
 * nested Serializer writes and reads them in that same order, and Copy, Replace and the nested
 * Builder rebuild the node through TdsEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	/// <remarks>Left for subclasses</remarks>
	[Category("BTEQ", true, false)]
	[GrammarElement("TRIMTRAILINGSPACES", true, false)]
	public class TdsTrimTrailingSpaces : TdsStatWithOnOrOFF 
	{
		/// <summary>
		/// Used as the parameter name of the ArgumentNullException thrown when the keyword is
		/// missing.
		/// </summary>
		public const string NodeName = "TrimTrailingSpaces";
		#region Static Members
		
		// This happens only when some member is null
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TdsKeyword trimTrailingSpaces)
		{
			// The method either throws or returns true, so it can run inside a constructor
			// initializer, where statements are not allowed; the ternary there therefore always
			// passes point through.
			string nullProperty = null == trimTrailingSpaces ? NodeName : null;
			// null always when everything is all right
			if (null != nullProperty)
				throw new ArgumentNullException(nullProperty, "TdsTrimTrailingSpaces must not contain null members.");
			return true;
		}

		#endregion Static Methods

		
		/// <summary>
		/// Required child; it sits in slot 2, between Set and OnOrOff, in GetSlot, serialization,
		/// Copy and Replace.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("Set")]
		public TdsKeyword TrimTrailingSpaces;

		// This should be used by the Node Creation Methods only
		[ExcludeFromCodeCoverage]
		internal TdsTrimTrailingSpaces(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword trimTrailingSpaces, Option<TdsKeyword> onOrOff) : this(MemberValidation(trimTrailingSpaces) ? point : default, set, trimTrailingSpaces, onOrOff, 0) { }

		/// <summary>
		/// Same validation, but it chains to the location-keeping constructor used by serialization
		/// and copying.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTrimTrailingSpaces(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword trimTrailingSpaces, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(trimTrailingSpaces) ? point : default, set, trimTrailingSpaces, onOrOff) { }

		/// <summary>
		/// The unused int parameter only sets this overload apart from the internal constructor
		/// with the same first four parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTrimTrailingSpaces(Option<TdsOperator> point,
Option<TdsKeyword> set,
TdsKeyword trimTrailingSpaces,
Option<TdsKeyword> onOrOff,
int __filler)
			: base(point,
set,
onOrOff, 0)
		{
			// No MemberValidation runs on this path, and Serializer.CreateObject reaches it
			// directly.
			this.TrimTrailingSpaces = trimTrailingSpaces;
		}

		// This should be used by Serialization and Visitor.CopyNode methods only
		[ExcludeFromCodeCoverage]
		protected TdsTrimTrailingSpaces(ref LocationInfo locationInfo,
Option<TdsOperator> point,
Option<TdsKeyword> set,
TdsKeyword trimTrailingSpaces,
Option<TdsKeyword> onOrOff)
			: base(ref locationInfo,
point,
set,
onOrOff)
		{
			this.TrimTrailingSpaces = trimTrailingSpaces;
		}
		
		// This should be used by Parsers only
		[ExcludeFromCodeCoverage]
		protected TdsTrimTrailingSpaces(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		// Only TdsCreator should use this methods
		[ExcludeFromCodeCoverage]
		protected internal TdsTrimTrailingSpaces(Sequence<PlainAtom> text) : base(text)
		{

		}

		// Only TdsCreator should use this methods
		[ExcludeFromCodeCoverage]
		protected internal TdsTrimTrailingSpaces(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}

		// Only AtomAssigner should use this methods
		[ExcludeFromCodeCoverage]
		protected TdsTrimTrailingSpaces(PlainAtom node) : base(node)
		{

		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// The same id is reported as the Builder's TypeId.
			get { return TdsConstants.TrimTrailingSpaces; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Optional members fill the slot through their Option, and the required keyword is
			// passed to slot.Fill directly. For example, index 2 always yields the keyword, while
			// index 1 depends on whether Set holds a token.
			switch (index)
			{
				case (0): return Point.Fill(ref slot);
case (1): return Set.Fill(ref slot);
case (2): return slot.Fill(TrimTrailingSpaces);
case (3): return OnOrOff.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}

		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				 // Must equal the number of cases in GetSlot.
				 return 4;

			}
		}

		#region Factory

		/// <summary>
		/// Creates error nodes from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTrimTrailingSpaces, TdsTrimTrailingSpaces.Builder>
		{
			protected override TdsTrimTrailingSpaces CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTrimTrailingSpaces(ref location);
			}
			
			protected override TdsTrimTrailingSpaces CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTrimTrailingSpaces(text);
			}

			public override Builder CreateBuilder(TdsTrimTrailingSpaces node)
			{
				return new Builder(node);
			}
		}

		#endregion Factory

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTrimTrailingSpaces, TdsTrimTrailingSpaces.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		#region Builder

		public class Builder : CompoundBuilder<TdsTrimTrailingSpaces>
		{
			/// <summary>
			/// Tri-state flags. Null leaves the member as the origin has it, true adds the token
			/// and false removes it when BuildImpl calls Copy.
			/// </summary>
			bool?
point,
set,
onOrOff;
			
			public Builder(TdsTrimTrailingSpaces origin = null)
				: base(origin)
			{
				// Only presence is recorded: a flag becomes true when the origin holds that token
				// and otherwise stays null.
				if (null != origin)
				{
					if (origin.Point.HasValue)
						this.point = origin.Point.HasValue;
if (origin.Set.HasValue)
						this.set = origin.Set.HasValue;
if (origin.OnOrOff.HasValue)
						this.onOrOff = origin.OnOrOff.HasValue;

				}
			}

			public override int TypeId => TdsConstants.TrimTrailingSpaces;


			public bool? Point { get { return point; } set { point = value; SetModified(); } }
			public bool? Set { get { return set; } set { set = value; SetModified(); } }
			public bool? OnOrOff { get { return onOrOff; } set { onOrOff = value; SetModified(); } }
			/// <summary>
			/// With an origin, the node is copied using the flags. Without one, a fresh node comes
			/// from TdsEmit with the builder's comments.
			/// </summary>
			protected override TdsTrimTrailingSpaces BuildImpl()
			{
				if (null != Origin)
				{
					return Origin.Copy(Point,
Set,
OnOrOff,
CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdsEmit.Instance.TrimTrailingSpaces(Point,
Set,
OnOrOff,
Comments);
					}
					catch (ArgumentNullException ex)
					{
						// A null member reported by TdsEmit is rethrown as the builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}


		#endregion Builder


		/// <summary>
		/// The base-class copy hooks all forward to Copy. The narrower hooks pass null for the
		/// members they don't know, which Copy treats as "keep".
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, 
set, 
onOrOff, 
trackerTokenSource);
		}
		
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, 
set, 
default(bool?), 
trackerTokenSource);
		}
		
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, 
default(bool?), 
default(bool?), 
trackerTokenSource);
		}


		[ExcludeFromCodeCoverage]
		public TdsTrimTrailingSpaces Copy(bool? point = null,
bool? set = null,
bool? onOrOff = null,
ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each flag maps as follows: null keeps the current child, true creates a fresh token
			// and false gives Option.Empty. For example, Copy(set: false) keeps Point and OnOrOff,
			// drops Set and always reuses TrimTrailingSpaces.
			TdsTrimTrailingSpaces n = TdsEmit.Instance.CreateTrimTrailingSpaces(point.HasValue ? point.Value ? Operator.Point : Option.Empty : Point,
set.HasValue ? set.Value ? Keyword.Set : Option.Empty : Set,
TrimTrailingSpaces,
onOrOff.HasValue ? onOrOff.Value ? Keyword.OnOrOff : Option.Empty : OnOrOff);
			// Links the copy to the tracker token source, which may be null.
			TrackCopy(n, trackerTokenSource);
			return n;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, in slot order, and a new node is built
			// from the results.
			return TdsEmit.Instance.CreateTrimTrailingSpaces(ctx.Apply(Point),
ctx.Apply(Set),
ctx.Apply(TrimTrailingSpaces),
ctx.Apply(OnOrOff));
		}

		#region serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTrimTrailingSpaces>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsTrimTrailingSpaces node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject.
				node.Point.Serialize(ctx);
node.Set.Serialize(ctx);
ctx.Write(node.TrimTrailingSpaces);
node.OnOrOff.Serialize(ctx);
			}

			protected override TdsTrimTrailingSpaces CreateObject(SerializerContext ctx)
			{
				// Reads through the __filler constructor, so the required keyword is not checked
				// on this path.
				return new TdsTrimTrailingSpaces(Option<TdsOperator>.Read(ctx),
Option<TdsKeyword>.Read(ctx),
(TdsKeyword)ctx.Read(),
Option<TdsKeyword>.Read(ctx),
0);
			}
		}
		#endregion serialization

		/// <summary>
		/// Returned as the serializer Key; it differs from TdsTso's key.
		/// </summary>
		private const long uniqueKey = 639276723738820524L;
		private static TdsTrimTrailingSpaces.NodeFactory factory;
	}
}
