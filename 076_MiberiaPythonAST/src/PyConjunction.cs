/*
 * Holds a chain of inversions joined by and-operators as an immutable syntax-tree node.
 * Constructors that take the sequence reject null before storing it, and the node exposes the
 * sequence as its single child slot. Copy, Replace and the nested Builder never change the node;
 * they produce new nodes through PyEmit.Instance. The nested serializer writes and reads that one
 * sequence, and the factory creates error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public class PyConjunction : PyCompound
	{
		public readonly Sequence<PyInversion, PyAnd> Inversions;
		public const string NodeName = "Conjunction";
		private static NodeFactory factory;
		private const long uniqueKey = 637805962856536160L;
		
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null sequence throws
		/// ArgumentNullException before any base constructor runs; the ternary always yields
		/// inversions, since the check otherwise throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyConjunction(Sequence<PyInversion, PyAnd> inversions)
			: this(MemberValidation(inversions) ? inversions : default(Sequence<PyInversion, PyAnd>), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<PyInversion, PyAnd> inversions)
		{
			string message = inversions == null? "Inversions" : null;
			if (message != null)
				throw new ArgumentNullException(message, "PyConjunction must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked path; the unused int only gives this overload a signature distinct from the
		/// validating one. The serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyConjunction(Sequence<PyInversion, PyAnd> inversions, int __filler)
			: base(0)
		{
			this.Inversions = inversions;
		}

		[ExcludeFromCodeCoverage]
		internal PyConjunction(Sequence<PyInversion, PyAnd> inversions, ref LocationInfo locationInfo)
			: this(ref locationInfo,  MemberValidation(inversions) ? inversions : default(Sequence<PyInversion, PyAnd>))
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyConjunction(ref LocationInfo locationInfo, Sequence<PyInversion, PyAnd> inversions)
			: base(ref locationInfo, false)
		{
			this.Inversions = inversions;
		}

		[ExcludeFromCodeCoverage]
		protected PyConjunction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyConjunction(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node built from a location alone: isError is passed as true and Inversions stays
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyConjunction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyConjunction(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.Conjunction; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only child, matching SlotCount of 1; any other index throws.
			if (index == 0)
				return Inversions.Fill(ref slot);
			else
				throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyConjunction, PyConjunction.Builder> Factory {
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public PyConjunction Copy(Sequence<PyInversion, PyAnd> inversions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current sequence, so Copy() with no arguments yields a
			// node with the same Inversions, and Copy cannot clear the member.
			var copy = PyEmit.Instance.CreateConjunction(inversions: inversions ?? Inversions);
			TrackCopy(copy, trackerTokenSource);
			
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateConjunction(
                ctx.Apply<PyInversion, PyAnd>(Inversions));

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PyConjunction, PyConjunction.Builder>
		{
			protected override PyConjunction CreateErrorNode(ref LocationInfo location)
			{
				return new PyConjunction(ref location);
			}

			protected override PyConjunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyConjunction(text);
			}

			public override PyConjunction.Builder CreateBuilder(PyConjunction node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyConjunction>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyConjunction node, SerializerContext ctx)
			{
				node.Inversions.Serialize(ctx);
			}

			protected override PyConjunction CreateObject(SerializerContext ctx)
			{
				// Must read in the same order and format that WriteChildren writes.
				var _inversions = Sequence<PyInversion, PyAnd>.Read(ctx);
				var instance = new PyConjunction(_inversions, 0);
				return instance;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PyConjunction>
		{
			Sequence<PyInversion, PyAnd> inversions;
			SequenceBuilder<PyInversion, PyAnd> inversionsBuilder;

			public Builder(PyConjunction origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					inversions = origin.Inversions;
				}
			}

			public override int TypeId
			{
				get { return PyConstants.Conjunction; }
			}

			public SequenceBuilder<PyInversion, PyAnd> InversionsBuilder {
				// Built lazily from the current inversions, so its edits start from the origin's
				// sequence.
				get { return inversionsBuilder ?? (inversionsBuilder = CreateSequenceBuilder(inversions)); }
			}

			public Sequence<PyInversion, PyAnd> Inversions {
				get { return this.inversions; }
				set {
					this.inversions = value;
					this.SetModified();
					// Discarding the sequence builder makes BuildImpl use the assigned value
					// rather than earlier builder edits.
					inversionsBuilder = null;
				}
			}

			protected override PyConjunction BuildImpl()
			{
				// A builder made from a node and left unedited passes that node's own sequence to
				// Copy, which yields a new node with the same Inversions.
				if (Origin != null)
					return Origin.Copy(
						inversions: inversionsBuilder == null ? inversions : inversionsBuilder.Build(),
trackerTokenSource: this.CopyTrackerToken);
				// Any ArgumentNullException raised while emitting is rethrown as the builder's
				// missing-member exception.
				try
				{
					return PyEmit.Instance.Conjunction(@inversions: inversionsBuilder == null ? inversions : inversionsBuilder.Build());
				}
				catch (ArgumentNullException missing)
				{
					throw GetMissingMemberException(missing);
				}
			}
		}
	}
}
