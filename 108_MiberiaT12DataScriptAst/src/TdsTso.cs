/*
 * Models the BTEQ TSO statement as a syntax node with an optional point operator and the required
 * Tso keyword, built on TdsStatWithPoint. Constructors check the keyword first, then pass the
 * point operator to the base. The two children are exposed as slots 0 and 1, in the order the
 * nested Serializer writes and reads them. Copy, Replace and the nested Builder all create new
 * nodes through TdsEmit.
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
	[GrammarElement("TSO", true, false)]
	public class TdsTso : TdsStatWithPoint , IBteqAst
	{
		/// <summary>
		/// Used as the parameter name when a null Tso keyword is rejected.
		/// </summary>
		public const string NodeName = "Tso";
		#region Static Members
		
		// This happens only when some member is null
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TdsKeyword tso)
		{
			// The method throws or returns true, which lets constructor initializers call it
			// before chaining. The ternary there therefore always passes point through.
			string nullProperty = null == tso ? NodeName : null;
			// null always when everything is all right
			if (null != nullProperty)
				throw new ArgumentNullException(nullProperty, "TdsTso must not contain null members.");
			return true;
		}

		#endregion Static Methods

		
		/// <summary>
		/// Required child, always in slot 1; Copy reuses it unchanged.
		/// </summary>
		public readonly TdsKeyword Tso;

		// This should be used by the Node Creation Methods only
		[ExcludeFromCodeCoverage]
		internal TdsTso(Option<TdsOperator> point, TdsKeyword tso) : this(MemberValidation(tso) ? point : default, tso, 0) { }

		/// <summary>
		/// Validates, then chains to the location-keeping constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTso(Option<TdsOperator> point, TdsKeyword tso, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tso) ? point : default, tso) { }

		/// <summary>
		/// The unused int only sets this overload apart from the internal two-parameter
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTso(Option<TdsOperator> point,
TdsKeyword tso,
int __filler)
			: base(point, 0)
		{
			// No validation on this path; Serializer.CreateObject calls it directly.
			this.Tso = tso;
		}

		// This should be used by Serialization and Visitor.CopyNode methods only
		[ExcludeFromCodeCoverage]
		protected TdsTso(ref LocationInfo locationInfo,
Option<TdsOperator> point,
TdsKeyword tso)
			: base(ref locationInfo,
point)
		{
			this.Tso = tso;
		}
		
		// This should be used by Parsers only
		[ExcludeFromCodeCoverage]
		protected TdsTso(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		// Only TdsCreator should use this methods
		[ExcludeFromCodeCoverage]
		protected internal TdsTso(Sequence<PlainAtom> text) : base(text)
		{

		}

		// Only TdsCreator should use this methods
		[ExcludeFromCodeCoverage]
		protected internal TdsTso(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}

		// Only AtomAssigner should use this methods
		[ExcludeFromCodeCoverage]
		protected TdsTso(PlainAtom node) : base(node)
		{

		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Also reported as the Builder's TypeId.
			get { return TdsConstants.Tso; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the optional operator, filled through its Option, and slot 1 is the
			// keyword itself.
			switch (index)
			{
				case (0): return Point.Fill(ref slot);
case (1): return slot.Fill(Tso);
				default: throw new ArgumentException("Index out of bounds");
			}

		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				 // Must equal the number of cases in GetSlot.
				 return 2;

			}
		}

		#region Factory

		/// <summary>
		/// Makes error nodes from a location or raw text, and builders from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTso, TdsTso.Builder>
		{
			protected override TdsTso CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTso(ref location);
			}
			
			protected override TdsTso CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTso(text);
			}

			public override Builder CreateBuilder(TdsTso node)
			{
				return new Builder(node);
			}
		}

		#endregion Factory

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTso, TdsTso.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		#region Builder

		public class Builder : CompoundBuilder<TdsTso>
		{
			/// <summary>
			/// Null keeps the origin's operator, true adds one and false removes it.
			/// </summary>
			bool?
point;
			
			public Builder(TdsTso origin = null)
				: base(origin)
			{
				if (null != origin)
				{
					// A flag is set to true only when the origin has a point operator, otherwise
					// it stays null.
					if (origin.Point.HasValue)
						this.point = origin.Point.HasValue;

				}
			}

			public override int TypeId => TdsConstants.Tso;


			public bool? Point { get { return point; } set { point = value; SetModified(); } }
			/// <summary>
			/// With an origin the node is copied; otherwise TdsEmit builds a new one with the
			/// builder's comments.
			/// </summary>
			protected override TdsTso BuildImpl()
			{
				if (null != Origin)
				{
					return Origin.Copy(Point,
CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdsEmit.Instance.Tso(Point,
Comments);
					}
					catch (ArgumentNullException ex)
					{
						// A null member from TdsEmit becomes the builder's missing-member
						// exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}


		#endregion Builder


		/// <summary>
		/// The base-class hook forwards to Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, 
trackerTokenSource);
		}


		[ExcludeFromCodeCoverage]
		public TdsTso Copy(bool? point = null,
ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For example, Copy(false) gives a node with an empty Point and the same Tso, while
			// Copy() keeps both.
			TdsTso n = TdsEmit.Instance.CreateTso(point.HasValue ? point.Value ? Operator.Point : Option.Empty : Point,
Tso);
			// Registers the copy with the tracker token source, which may be null.
			TrackCopy(n, trackerTokenSource);
			return n;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children pass through the replacer context before a new node is built.
			return TdsEmit.Instance.CreateTso(ctx.Apply(Point),
ctx.Apply(Tso));
		}

		#region serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTso>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsTso node, SerializerContext ctx)
			{
				// This order must match the reads in CreateObject.
				node.Point.Serialize(ctx);
ctx.Write(node.Tso);
			}

			protected override TdsTso CreateObject(SerializerContext ctx)
			{
				// Goes through the __filler constructor, so the keyword is not checked here.
				return new TdsTso(Option<TdsOperator>.Read(ctx),
(TdsKeyword)ctx.Read(),
0);
			}
		}
		#endregion serialization

		/// <summary>
		/// Serializer Key for this node type; it differs from TdsTrimTrailingSpaces' key.
		/// </summary>
		private const long uniqueKey = 639276723738821748L;
		private static TdsTso.NodeFactory factory;
	}
}
