/*
 * Models a sequence of conjunctions separated by or-operators as an immutable syntax-tree node,
 * one level above PyConjunction. Its one member is checked for null on the validating constructors
 * and exposed as child slot 0. New versions come from Copy, Replace or the nested Builder, each
 * going through PyEmit.Instance. The serializer stores and restores the sequence, and the factory
 * supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public class PyDisjunction : PyCompound
	{
		/// <summary>
		/// Operands and separators together; readonly, so any change requires a new node.
		/// </summary>
		public readonly Sequence<PyConjunction, PyOr> Conjunctions;
		public const string NodeName = "Disjunction";
		private static NodeFactory factory;
		private const long uniqueKey = 637805092247255729L;
		
		/// <summary>
		/// Because the check sits in the constructor initializer, it fires before the chained
		/// constructor and the base class see the argument; MemberValidation either throws or
		/// returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyDisjunction(Sequence<PyConjunction, PyOr> conjunctions)
			: this(MemberValidation(conjunctions) ? conjunctions : default(Sequence<PyConjunction, PyOr>), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<PyConjunction, PyOr> conjunctions)
		{
			string message = conjunctions == null? "Conjunctions" : null;
			if (message != null)
				throw new ArgumentNullException(message, "PyDisjunction must not contain null members.");
			return true;
		}

		/// <summary>
		/// Skips the null check; the trailing int exists only so this overload differs from the
		/// internal one taking the same sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyDisjunction(Sequence<PyConjunction, PyOr> conjunctions, int __filler)
			: base(0)
		{
			this.Conjunctions = conjunctions;
		}

		[ExcludeFromCodeCoverage]
		internal PyDisjunction(Sequence<PyConjunction, PyOr> conjunctions, ref LocationInfo locationInfo)
			: this(ref locationInfo,  MemberValidation(conjunctions) ? conjunctions : default(Sequence<PyConjunction, PyOr>))
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyDisjunction(ref LocationInfo locationInfo, Sequence<PyConjunction, PyOr> conjunctions)
			: base(ref locationInfo, false)
		{
			this.Conjunctions = conjunctions;
		}

		[ExcludeFromCodeCoverage]
		protected PyDisjunction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyDisjunction(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error-node form: the location is kept, isError is passed as true, and Conjunctions is
		/// left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyDisjunction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyDisjunction(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.Disjunction; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// GetSlot and SlotCount must agree: one slot, index 0, filled from the sequence.
			if (index == 0)
				return Conjunctions.Fill(ref slot);
			else
				throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyDisjunction, PyDisjunction.Builder> Factory {
			get
			{
				// The shared factory is created on the first read of this property and reused
				// afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public PyDisjunction Copy(Sequence<PyConjunction, PyOr> conjunctions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Omitted or null arguments fall back to this node's Conjunctions; TrackCopy is then
			// handed the copy together with the optional tracker source.
			var copy = PyEmit.Instance.CreateDisjunction(conjunctions: conjunctions ?? Conjunctions);
			TrackCopy(copy, trackerTokenSource);
			
			return copy;
		}
		
		/// <summary>
		/// The sequence passes through the replacer context, and a new node is emitted from the
		/// result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateDisjunction(
                ctx.Apply<PyConjunction, PyOr>(Conjunctions));

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PyDisjunction, PyDisjunction.Builder>
		{
			protected override PyDisjunction CreateErrorNode(ref LocationInfo location)
			{
				return new PyDisjunction(ref location);
			}

			protected override PyDisjunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyDisjunction(text);
			}

			public override PyDisjunction.Builder CreateBuilder(PyDisjunction node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyDisjunction>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyDisjunction node, SerializerContext ctx)
			{
				node.Conjunctions.Serialize(ctx);
			}

			protected override PyDisjunction CreateObject(SerializerContext ctx)
			{
				// Reads back the single sequence written by WriteChildren, then builds the node
				// through the unchecked constructor.
				var _conjunctions = Sequence<PyConjunction, PyOr>.Read(ctx);
				var instance = new PyDisjunction(_conjunctions, 0);
				return instance;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PyDisjunction>
		{
			Sequence<PyConjunction, PyOr> conjunctions;
			SequenceBuilder<PyConjunction, PyOr> conjunctionsBuilder;

			public Builder(PyDisjunction origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					conjunctions = origin.Conjunctions;
				}
			}

			public override int TypeId
			{
				get { return PyConstants.Disjunction; }
			}

			public SequenceBuilder<PyConjunction, PyOr> ConjunctionsBuilder {
				// The sequence builder starts from whatever conjunctions holds when it is first
				// requested.
				get { return conjunctionsBuilder ?? (conjunctionsBuilder = CreateSequenceBuilder(conjunctions)); }
			}

			public Sequence<PyConjunction, PyOr> Conjunctions {
				get { return this.conjunctions; }
				set {
					this.conjunctions = value;
					this.SetModified();
					// Clearing conjunctionsBuilder ensures that the newly assigned sequence wins
					// in BuildImpl.
					conjunctionsBuilder = null;
				}
			}

			protected override PyDisjunction BuildImpl()
			{
				// With an origin, the result is a copy of it; when both the field and the sequence
				// builder are null, Copy falls back to the origin's Conjunctions.
				if (Origin != null)
					return Origin.Copy(
						conjunctions: conjunctionsBuilder == null ? conjunctions : conjunctionsBuilder.Build(),
trackerTokenSource: this.CopyTrackerToken);
				// Without an origin, any ArgumentNullException from PyEmit.Instance.Disjunction is
				// replaced by a missing-member exception.
				try
				{
					return PyEmit.Instance.Disjunction(@conjunctions: conjunctionsBuilder == null ? conjunctions : conjunctionsBuilder.Build());
				}
				catch (ArgumentNullException missing)
				{
					throw GetMissingMemberException(missing);
				}
			}
		}
	}
}
