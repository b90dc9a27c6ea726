/*
 * Defines the tuple-style star-target nodes: an abstract base and one concrete form. That form
 * holds a required first PyComma, a comma-separated sequence of star targets and an optional
 * trailing comma. It is handled the way PyStarTargetsSeq is: internal constructors null-check the
 * required members, and three numbered slots expose the children in field order. Copy and Replace
 * rebuild it through PyEmit.Instance, a nested Builder edits the sequence and the trailing comma,
 * and an exported Serializer writes and reads the children in slot order.
 */
using System;


using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.Python.AST
{
	using PlainAtom = Zenletia.Common.AST.PlainAtom;
	using LocationInfo = Zenletia.Common.AST.LocationInfo;
	using ISerializerDelegate = Zenletia.Common.Serialization.ISerializerDelegate;
	
	/// <summary>
	/// Base for tuple-style star targets; its constructors only forward to PyCompound, and the one
	/// taking only a location marks the node as an error.
	/// </summary>
	public abstract class PyStarTargetsTupleSeq : PyCompound
	{
		/// <summary>
		/// The new keyword hides an inherited NodeName constant.
		/// </summary>
		public new const string NodeName = "StarTargetsTupleSeq";

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsTupleSeq(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsTupleSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsTupleSeq(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsTupleSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsTupleSeq(PlainAtom node) : base(node)
		{
		}
	}


	public class PyStarTargetsTupleSequence : PyStarTargetsTupleSeq
	{
		/// <summary>
		/// Required first child; MemberValidation rejects null.
		/// </summary>
		public readonly PyComma Comma;

		public readonly Sequence<PyStarTarget, PyComma> StarTarget;

		/// <summary>
		/// Optional trailing comma, distinct from the required Comma field.
		/// </summary>
		public readonly Option<PyComma> COMMA;
		public new const string NodeName = "StarTargetsTupleSequence";

		private static NodeFactory factory;

		private const long uniqueKey = 637823290189523761L;

		/// <summary>
		/// Both required members are checked before the base constructor runs; cOMMA is not
		/// checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyStarTargetsTupleSequence(PyComma comma, Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> cOMMA) : this(MemberValidation(comma, starTarget) ? comma : null, starTarget, cOMMA, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyComma comma, Sequence<PyStarTarget, PyComma> starTarget)
		{
			{
				// Comma is tested first, so when both are null the exception names "Comma", not
				// "StarTarget".
				var mv = comma == null ? "Comma" : starTarget == null ? "StarTarget" : null;
				if (mv != null) throw new ArgumentNullException(mv, "PyStarTargetsTupleSequence must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsTupleSequence(PyComma comma, Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> cOMMA, int __filler) : base(0)
		{
			Comma = comma;
			StarTarget = starTarget;
			COMMA = cOMMA;
		}

		[ExcludeFromCodeCoverage]
		internal PyStarTargetsTupleSequence(PyComma comma, Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> cOMMA, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(comma, starTarget) ? comma : null, starTarget, cOMMA)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsTupleSequence(ref LocationInfo locationInfo, PyComma comma, Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> cOMMA) : base(ref locationInfo, false)
		{
			Comma = comma;
			StarTarget = starTarget;
			COMMA = cOMMA;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsTupleSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetsTupleSequence(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetsTupleSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsTupleSequence(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PyConstants.StarTargetsTupleSequence;
			}
		}

		/// <summary>
		/// Slots follow field order: 0 is the required comma, filled directly, while 1 and 2 fill
		/// themselves. Any index outside 0 to 2 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Comma);
			else
			if (index == 1)
				return StarTarget.Fill(ref slot);
			else
			if (index == 2)
				return COMMA.Fill(ref slot);
			else
				throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyStarTargetsTupleSequence, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Comma is always taken from this node, since there is no parameter for it. A null cOMMA
		/// keeps COMMA, true creates a fresh comma and false empties it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyStarTargetsTupleSequence Copy(Sequence<PyStarTarget, PyComma> starTarget = null, bool? cOMMA = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var ret = PyEmit.Instance.CreateStarTargetsTupleSequence(Comma, starTarget ?? StarTarget, cOMMA.HasValue ? (cOMMA.Value ? PyEmit.Instance.Comma() : Option.Empty) : COMMA);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		/// <summary>
		/// All three children, the required Comma included, go through the replacer context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarTargetsTupleSequence(ctx.Apply(Comma), ctx.Apply(StarTarget), ctx.Apply(COMMA));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyStarTargetsTupleSequence, Builder>
		{

			protected override PyStarTargetsTupleSequence CreateErrorNode(ref LocationInfo location)
			{
				return new PyStarTargetsTupleSequence(ref location);
			}

			protected override PyStarTargetsTupleSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyStarTargetsTupleSequence(text);
			}

				public override Builder CreateBuilder(PyStarTargetsTupleSequence node)
				{
					return new Builder(node);
				}
		}

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarTargetsTupleSequence>
		{
			public override long Key
			{ 
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Write order is Comma, sequence, trailing comma, matching slot order and
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(PyStarTargetsTupleSequence node, SerializerContext ctx)
			{
				ctx.Write(node.Comma);
				node.StarTarget.Serialize(ctx);
				node.COMMA.Serialize(ctx);
			}

			protected override PyStarTargetsTupleSequence CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads follow WriteChildren's
				// order; the filler constructor skips validation.
				var res = new PyStarTargetsTupleSequence(ctx.Read() as PyComma, Sequence<PyStarTarget,PyComma>.Read(ctx), Option<PyComma>.Read(ctx), 0);
				return res;
			}
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarTargetsTupleSequence>
		{
			Sequence<PyStarTarget, PyComma> starTarget;
			SequenceBuilder<PyStarTarget, PyComma> starTargetBuilder;
			/// <summary>
			/// Null means unset; it is seeded to true only when the origin has a trailing comma.
			/// </summary>
			bool? cOMMA;

			public Builder(PyStarTargetsTupleSequence origin = null) : base(origin)
			{
				if(origin != null) {
					starTarget = origin.StarTarget;
					if(origin.COMMA.HasValue)
						cOMMA = true;
				}
			}

			public override int TypeId
			{ 
				get
				{
					return PyConstants.StarTargetsTupleSequence;
				}
			}

			public SequenceBuilder<PyStarTarget, PyComma> StarTargetBuilder
			{
				get
				{
					return starTargetBuilder ?? (starTargetBuilder = CreateSequenceBuilder(starTarget));
				}
			}

			public Sequence<PyStarTarget, PyComma> StarTarget
			{
				set
				{
					starTarget = value;
					SetModified();
					// Clearing the builder makes the assigned sequence the one BuildImpl uses.
					starTargetBuilder = null;
				}
				get
				{
					return starTarget;
				}
			}

			public bool? COMMA
			{
				set
				{
					cOMMA = value;
					SetModified();
				}
				get
				{
					return cOMMA;
				}
			}

			protected override PyStarTargetsTupleSequence BuildImpl()
			{
				// With an origin, Copy keeps its Comma and applies the edited sequence and
				// trailing comma. Without an origin, the node is emitted from the sequence,
				// trailing-comma flag and Comments, and a missing member surfaces through
				// GetMissingMemberException.
				if(Origin != null) return Origin.Copy(starTargetBuilder?.Build() ?? starTarget, cOMMA, CopyTrackerToken);
				try {
					return PyEmit.Instance.StarTargetsTupleSequence(starTargetBuilder?.Build() ?? starTarget, cOMMA, Comments);
				}
				catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

}
