/*
 * Represents an or expression whose left operand is an xor-level node, followed by an operator
 * token and a right operand of the or level. Because the right operand is itself a PyBitwiseOr, a
 * chain of or operations nests to the right. The internal constructors check that all three
 * members are non-null, then chain to protected constructors that store them. The error-node
 * constructors build placeholders from a location or from raw text. GetSlot, the serializer and
 * Replace all visit the members in the same order: xor operand, operator, right operand. New nodes
 * come from PyEmit through Copy, Replace or the nested Builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.Python.AST
{
	public class PyBitwiseOrOpXor: PyBitwiseOr
	{
		public new const string NodeName = "BitwiseOrOpXor";

		/// <summary>
		/// Set only by constructors; the Builder has no member for it, so Copy and BuildImpl with
		/// an origin always reuse the existing operator.
		/// </summary>
		public readonly PyOperator BtwsOr;
		public readonly PyBitwiseOr BitwiseOr;

		private static NodeFactory factory;

		/// <summary>
		/// MemberValidation runs inside the chained call, so a null member throws before any base
		/// constructor runs. The conditional always yields bitwiseXor, because MemberValidation
		/// either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyBitwiseOrOpXor(PyBitwiseXor bitwiseXor, PyOperator btwsOr, PyBitwiseOr bitwiseOr):
			this(MemberValidation(bitwiseXor, btwsOr, bitwiseOr)? bitwiseXor : default(PyBitwiseXor), btwsOr, bitwiseOr, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyBitwiseXor bitwiseXor, PyOperator btwsOr, PyBitwiseOr bitwiseOr)
		{
		// The members are tested in parameter order, so the exception names only the first null
		// one; for example, with btwsOr and bitwiseOr both null it reports "BtwsOr".
		string paramName =
		bitwiseXor == null ? "BitwiseXor" :
		btwsOr == null ? "BtwsOr" :
		bitwiseOr == null ? PyBitwiseOr.NodeName :
		null;
		if (paramName != null)
			throw new ArgumentNullException(paramName, "PyBitwiseOrOpXor must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused __filler argument only gives this overload a signature distinct from the
		/// validating one. It stores the members without checking them, and the serializer's
		/// CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyBitwiseOrOpXor(PyBitwiseXor bitwiseXor, PyOperator btwsOr, PyBitwiseOr bitwiseOr, int __filler):
			base(bitwiseXor, 0)
		{
			this.BtwsOr = btwsOr;
			this.BitwiseOr = bitwiseOr;
		}

		[ExcludeFromCodeCoverage]
		internal PyBitwiseOrOpXor(PyBitwiseXor bitwiseXor, PyOperator btwsOr, PyBitwiseOr bitwiseOr, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(bitwiseXor, btwsOr, bitwiseOr)? bitwiseXor : default(PyBitwiseXor), btwsOr, bitwiseOr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseOrOpXor(ref LocationInfo locationInfo, PyBitwiseXor bitwiseXor, PyOperator btwsOr, PyBitwiseOr bitwiseOr):
			base(ref locationInfo, bitwiseXor)
		{
			this.BtwsOr = btwsOr;
			this.BitwiseOr = bitwiseOr;
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseOrOpXor(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyBitwiseOrOpXor(Sequence<PlainAtom> text): base(text)
		{
		}
		/// <summary>
		/// Always passes true for isError; NodeFactory uses this constructor to create error nodes
		/// from a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyBitwiseOrOpXor(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseOrOpXor(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.BitwiseOrOpXor; }
		}

		/// <summary>
		/// Index 0, 1 and 2 map to the members in the order the serializer writes them. Any other
		/// index throws, so SlotCount must stay at 3 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		switch(index)
		{
			case 0: return slot.Fill(this.BitwiseXor);
			case 1: return slot.Fill(this.BtwsOr);
			case 2: return slot.Fill(this.BitwiseOr);
		}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		/// <summary>
		/// The factory is created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PyBitwiseOrOpXor, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Replaces only the xor operand: passing null for bitwiseOr makes Copy keep the current
		/// right operand.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override PyBitwiseOr CopyBitwiseOr(PyBitwiseXor bitwiseXor, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(bitwiseXor, null, trackerTokenSource);
		}
		/// <summary>
		/// Each null argument falls back to this node's current member, so Copy() with no arguments
		/// rebuilds with identical members. The result comes from PyEmit and is then registered
		/// through TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyBitwiseOrOpXor Copy(PyBitwiseXor bitwiseXor = null, PyBitwiseOr bitwiseOr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyBitwiseOrOpXor result = PyEmit.Instance.CreateBitwiseOrOpXor(bitwiseXor ?? this.BitwiseXor, this.BtwsOr, bitwiseOr ?? this.BitwiseOr);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Each member is mapped through ctx.Apply in slot order, and a new node is built from the
		/// three results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateBitwiseOrOpXor(ctx.Apply(this.BitwiseXor), ctx.Apply(this.BtwsOr), ctx.Apply(this.BitwiseOr));
		}


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyBitwiseOrOpXor, Builder>
		{
			protected override PyBitwiseOrOpXor CreateErrorNode(ref LocationInfo location)
			{
				return new PyBitwiseOrOpXor(ref location);
			}

			protected override PyBitwiseOrOpXor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyBitwiseOrOpXor(text);
			}
			public override Builder CreateBuilder(PyBitwiseOrOpXor node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<PyBitwiseOrOpXor>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// CreateObject reads the children back in this exact order, so the two methods must
			/// change together.
			/// </summary>
			protected override void WriteChildren(PyBitwiseOrOpXor node, SerializerContext ctx)
			{
				ctx.Write<PyBitwiseXor>(node.BitwiseXor);
				ctx.Write<PyOperator>(node.BtwsOr);
				ctx.Write<PyBitwiseOr>(node.BitwiseOr);
			}

			/// <summary>
			/// The values read here go to the unchecked __filler constructor, so no null check is
			/// applied to them.
			/// </summary>
			protected override PyBitwiseOrOpXor CreateObject(SerializerContext ctx)
			{
				var PyBitwiseXor = (PyBitwiseXor)ctx.Read();
				var PyOperator = (PyOperator)ctx.Read();
				var PyBitwiseOr = (PyBitwiseOr)ctx.Read();
				var res = new PyBitwiseOrOpXor(PyBitwiseXor, PyOperator, PyBitwiseOr, 0);
				return res;
			}
		}

		// identifier for the serializer.
		const long uniqueKey = 637807060933540033L;

		/// <summary>
		/// Only the two operands are tracked, not the operator token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PyBitwiseOrOpXor>
		{
			private BaseBuilder.Member<PyBitwiseXor> bitwiseXor;
			private BaseBuilder.Member<PyBitwiseOr> bitwiseOr;

			/// <summary>
			/// Seeding from origin lets members the caller leaves untouched carry over into
			/// BuildImpl.
			/// </summary>
			public Builder(PyBitwiseOrOpXor origin = null): base(origin)
			{
		if (origin != null)
		{
				this.bitwiseXor.Value = origin.BitwiseXor;
				this.bitwiseOr.Value = origin.BitwiseOr;
		}
			}

			public override int TypeId
			{
				get { return PyConstants.BitwiseOrOpXor; }
			}

			public PyBitwiseXor BitwiseXor
			{
				get { return this.bitwiseXor.Value; }
				// A null value is rejected here, before it reaches the member.
				set { this.bitwiseXor.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BitwiseXor value can't be null."), this); }
			}

			public TBuilder GetBitwiseXorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyBitwiseXor
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.bitwiseXor);
			}

			public void SetBitwiseXorBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyBitwiseXor
			{
				this.bitwiseXor.SetBuilder(builder, this);
			}

			public MemberProxy<PyBitwiseXor> GetBitwiseXorSlot()
			{
				return CreateMemberProxy<Builder, PyBitwiseXor>(this, x => ref x.bitwiseXor);
			}

			public PyBitwiseOr BitwiseOr
			{
				get { return this.bitwiseOr.Value; }
				set { this.bitwiseOr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BitwiseOr value can't be null."), this); }
			}

			public TBuilder GetBitwiseOrBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyBitwiseOr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.bitwiseOr);
			}

			public void SetBitwiseOrBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyBitwiseOr
			{
				this.bitwiseOr.SetBuilder(builder, this);
			}

			public MemberProxy<PyBitwiseOr> GetBitwiseOrSlot()
			{
				return CreateMemberProxy<Builder, PyBitwiseOr>(this, x => ref x.bitwiseOr);
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Copy, which keeps the origin's operator.
			/// Without one, PyEmit's BitwiseOrXor-style factory receives the two operands and the
			/// builder's Comments. An ArgumentNullException from that call is turned into the
			/// missing-member exception built by GetMissingMemberException.
			/// </summary>
			protected override PyBitwiseOrOpXor BuildImpl()
			{
				if (base.Origin != null)
					return base.Origin.Copy(this.bitwiseXor.GetValue(), this.bitwiseOr.GetValue(), CopyTrackerToken);
				try
				{
					return PyEmit.Instance.BitwiseOrOpXor(this.bitwiseXor.GetValue(), this.bitwiseOr.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
