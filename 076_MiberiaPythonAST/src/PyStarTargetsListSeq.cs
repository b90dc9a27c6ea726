/*
 * Models a comma-separated sequence of star targets with an optional trailing comma, as an
 * immutable compound node. The validating constructors throw when the sequence is null. The
 * serializer rebuilds nodes through a constructor that skips that check. GetSlot exposes the
 * sequence and the comma by index. Copy and Replace return new nodes built through PyEmit. The
 * nested Builder gathers edits, then either copies an origin node or emits a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#pragma warning disable 1591, 0168

namespace Miberia.Python.AST
{
	public partial class PyStarTargetsListSeq : PyCompound
	{
		public readonly Sequence<PyStarTarget, PyComma> StarTarget;
		public readonly Option<PyComma> Comma;

		public const string NodeName = "StarTargetsListSeq";

		static NodeFactory factory;

		/// <summary>
		/// Returned as the serializer Key, which identifies this node type in serialized data.
		/// </summary>
		const long uniqueKey = 637823302056905415L;

		/// <summary>
		/// MemberValidation runs while the arguments are evaluated, so a null StarTarget throws
		/// before the base constructor runs. It returns true or throws, so starTarget always passes
		/// through unchanged.
		/// </summary>
		internal PyStarTargetsListSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma) :
			this(MemberValidation(starTarget) ? starTarget : null, comma, 0)
		{ }

		/// <summary>
		/// Only the sequence is checked; Comma is stored as given.
		/// </summary>
		static bool MemberValidation(Sequence<PyStarTarget, PyComma> starTarget)
		{
			{
				string mName = null;
				if (starTarget == null)
					mName = "StarTarget";
				if (mName != null)
					throw new System.ArgumentNullException(mName, "PyStarTargetsListSeq must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only distinguishes this unvalidated overload, which the serializer's
		/// CreateObject uses.
		/// </summary>
		protected PyStarTargetsListSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, int __filler) : base(0)
		{
			StarTarget = starTarget;
			Comma = comma;
		}

		internal PyStarTargetsListSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(starTarget) ? starTarget : null, comma)
		{ }


		protected PyStarTargetsListSeq(ref LocationInfo locationInfo, Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma) :
			base(ref locationInfo, false)
		{
			StarTarget = starTarget;
			Comma = comma;
		}

		protected PyStarTargetsListSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		protected internal PyStarTargetsListSeq(Sequence<PlainAtom> text) : base(text)
		{
		}

		protected internal PyStarTargetsListSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected PyStarTargetsListSeq(PlainAtom node) : base(node)
		{
		}

		protected override int AstType => PyConstants.StarTargetsListSeq;

		/// <summary>
		/// Index 0 is StarTarget and index 1 is Comma, which matches SlotCount of 2. Any other
		/// index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return StarTarget.Fill(ref slot);
			else
				if (index == 1)
					return Comma.Fill(ref slot);
				else
					throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 2;


		/// <summary>
		/// Created on first access and reused from the static field after that.
		/// </summary>
		public static Factory<PyStarTargetsListSeq, Builder> Factory =>
			factory == null ? factory = new NodeFactory() : factory;

		/// <summary>
		/// A null starTarget keeps the current sequence. comma is three-way: null keeps this.Comma,
		/// true creates a new comma with empty Comments, and false gives Option.Empty. For example,
		/// calling Copy(comma: true) on a node without a trailing comma returns one that has it.
		/// The copy is recorded through TrackCopy.
		/// </summary>
		public PyStarTargetsListSeq Copy(Sequence<PyStarTarget, PyComma> starTarget = null, bool? comma = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
            var __outNode853 = PyEmit.Instance.CreateStarTargetsListSeq((starTarget != null) ? starTarget : this.StarTarget, (!comma.HasValue ? this.Comma : ((comma == true) ? PyEmit.Instance.Comma(new Comments()) : Option.Empty)));
			this.TrackCopy(__outNode853, trackerTokenSource);
			return __outNode853;
		}

		/// <summary>
		/// Each child goes through the replacer context, and the node is rebuilt from the results.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateStarTargetsListSeq(ctx.Apply<PyStarTarget, PyComma>(StarTarget), ctx.Apply(Comma));

		class NodeFactory : Factory<PyStarTargetsListSeq, Builder>
		{
			protected override PyStarTargetsListSeq CreateErrorNode(ref LocationInfo location) =>
				new PyStarTargetsListSeq(ref location);

			protected override PyStarTargetsListSeq CreateErrorNode(Sequence<PlainAtom> text) =>
				new PyStarTargetsListSeq(text);

			public override Builder CreateBuilder(PyStarTargetsListSeq node) => new Builder(node);
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : PyStarTargetsListSeq.CompoundSerializer<PyStarTargetsListSeq>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// StarTarget is serialized before Comma, which is the same order CreateObject reads
			/// them, so the two methods must stay aligned.
			/// </summary>
			protected override void WriteChildren(PyStarTargetsListSeq node, SerializerContext ctx)
			{
				node.StarTarget.Serialize(ctx);
				node.Comma.Serialize(ctx);
			}

			protected override PyStarTargetsListSeq CreateObject(SerializerContext ctx)
			{
				var ret = new PyStarTargetsListSeq(Sequence<PyStarTarget, PyComma>.Read(ctx), Option<PyComma>.Read(ctx), 0);
				return ret;
			}
		}

		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyStarTargetsListSeq>
		{
			Sequence<PyStarTarget, PyComma> starTarget;

			SequenceBuilder<PyStarTarget, PyComma> starTargetBuilder;
			bool? comma;

			public Builder(PyStarTargetsListSeq origin = null) : base(origin)
			{
				if (origin != null)
				{
					starTarget = origin.StarTarget;
					// A missing comma maps to null rather than false, so an unedited builder keeps
					// the origin's Comma when it copies.
					comma = origin.Comma.HasValue ? true : null;
				}
			}

			public override int TypeId => PyConstants.StarTargetsListSeq;

			/// <summary>
			/// Created lazily from the current starTarget. When present, BuildImpl uses its Build
			/// result instead of the starTarget field.
			/// </summary>
			public SequenceBuilder<PyStarTarget, PyComma> StarTargetBuilder =>
				starTargetBuilder != null ? starTargetBuilder : (starTargetBuilder = CreateSequenceBuilder(starTarget));

			public Sequence<PyStarTarget, PyComma> StarTarget
			{
				get => starTarget;

				set
				{
					starTarget = value;
					SetModified();
					// Resets the sequence builder so that a value assigned here is not overridden
					// by an older builder.
					starTargetBuilder = null;
				}
			}

			public bool? Comma
			{
				get => comma;

				set
				{
					comma = value;
					SetModified();
				}
			}

			protected override PyStarTargetsListSeq BuildImpl()
			{

				// With an origin, the node is copied and the copy tracker token is passed along.
				// Otherwise a new node is emitted with Comments, and an ArgumentNullException for
				// a missing member is rethrown through GetMissingMemberException.
				if (Origin != null)
					return Origin.Copy(starTargetBuilder != null ? starTargetBuilder.Build() : starTarget, comma, CopyTrackerToken);
				else
				{
					try
					{
						return PyEmit.Instance.StarTargetsListSeq(starTargetBuilder != null ? starTargetBuilder.Build() : starTarget, comma, Comments);
					} catch (System.ArgumentNullException e) {
						throw this.GetMissingMemberException(e);
					}
				}

			}
		}
	}
}
