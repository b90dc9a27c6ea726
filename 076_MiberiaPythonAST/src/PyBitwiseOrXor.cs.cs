/*
 * Represents an or-level node that wraps a single xor-level operand and has no operator or right
 * operand. The wrapped operand is passed to the PyBitwiseOr base constructor and read back as
 * BitwiseXor. The internal constructors reject a null operand before chaining to the protected
 * ones, while the error-node constructors build placeholders from a location or from raw text.
 * GetSlot, the serializer and Replace each handle exactly one member. New nodes come from PyEmit
 * through Copy, Replace or the nested Builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.Python.AST
{
	public class PyBitwiseOrXor: PyBitwiseOr
	{
		public new const string NodeName = "BitwiseOrXor";

		private static NodeFactory factory;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes
		/// bitwiseXor on. A null operand throws ArgumentNullException naming "BitwiseXor".
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyBitwiseOrXor(PyBitwiseXor bitwiseXor):
			this(MemberValidation(bitwiseXor)? bitwiseXor : default(PyBitwiseXor), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyBitwiseXor bitwiseXor)
		{
		string paramName =
		bitwiseXor == null ? "BitwiseXor" :
		null;
		if (paramName != null)
			throw new ArgumentNullException(paramName, "PyBitwiseOrXor must not contain null members.");
			return true;
		}

		/// <summary>
		/// The __filler argument only separates this overload from the validating one. It skips the
		/// null check, and the serializer's CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyBitwiseOrXor(PyBitwiseXor bitwiseXor, int __filler):
			base(bitwiseXor, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal PyBitwiseOrXor(PyBitwiseXor bitwiseXor, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(bitwiseXor)? bitwiseXor : default(PyBitwiseXor))
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseOrXor(ref LocationInfo locationInfo, PyBitwiseXor bitwiseXor):
			base(ref locationInfo, bitwiseXor)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseOrXor(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyBitwiseOrXor(Sequence<PlainAtom> text): base(text)
		{
		}
		/// <summary>
		/// Always passes true for isError; NodeFactory uses it to create error nodes from a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyBitwiseOrXor(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseOrXor(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.BitwiseOrXor; }
		}

		/// <summary>
		/// Index 0 is the only valid slot and any other index throws; SlotCount returns 1 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		switch(index)
		{
			case 0: return slot.Fill(this.BitwiseXor);
		}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		/// <summary>
		/// The factory is created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PyBitwiseOrXor, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// The base class calls this override to rebuild with a new xor operand.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override PyBitwiseOr CopyBitwiseOr(PyBitwiseXor bitwiseXor, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(bitwiseXor, trackerTokenSource);
		}
		/// <summary>
		/// A null bitwiseXor keeps the current operand, so Copy() reproduces this node. The new
		/// node comes from PyEmit and is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyBitwiseOrXor Copy(PyBitwiseXor bitwiseXor = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyBitwiseOrXor result = PyEmit.Instance.CreateBitwiseOrXor(bitwiseXor ?? this.BitwiseXor);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// The single operand is mapped through ctx.Apply, and a new node is built from the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateBitwiseOrXor(ctx.Apply(this.BitwiseXor));
		}


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyBitwiseOrXor, Builder>
		{
			protected override PyBitwiseOrXor CreateErrorNode(ref LocationInfo location)
			{
				return new PyBitwiseOrXor(ref location);
			}

			protected override PyBitwiseOrXor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyBitwiseOrXor(text);
			}
			public override Builder CreateBuilder(PyBitwiseOrXor node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<PyBitwiseOrXor>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// This writes the one child that CreateObject reads back.
			/// </summary>
			protected override void WriteChildren(PyBitwiseOrXor node, SerializerContext ctx)
			{
				ctx.Write<PyBitwiseXor>(node.BitwiseXor);
			}

			/// <summary>
			/// The read value goes to the unchecked __filler constructor.
			/// </summary>
			protected override PyBitwiseOrXor CreateObject(SerializerContext ctx)
			{
				var PyBitwiseXor = (PyBitwiseXor)ctx.Read();
				var res = new PyBitwiseOrXor(PyBitwiseXor, 0);
				return res;
			}
		}

		// identifier for the serializer.
		const long uniqueKey = 637807060933550052L;

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PyBitwiseOrXor>
		{
			private BaseBuilder.Member<PyBitwiseXor> bitwiseXor;

			/// <summary>
			/// When an origin is given, its operand seeds the builder so that building without
			/// changes reproduces it.
			/// </summary>
			public Builder(PyBitwiseOrXor origin = null): base(origin)
			{
		if (origin != null)
		{
				this.bitwiseXor.Value = origin.BitwiseXor;
		}
			}

			public override int TypeId
			{
				get { return PyConstants.BitwiseOrXor; }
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

			/// <summary>
			/// With an origin, the node is rebuilt through Copy. Otherwise PyEmit is called with
			/// the operand, and an ArgumentNullException from that call is turned into the
			/// missing-member exception built by GetMissingMemberException.
			/// </summary>
			protected override PyBitwiseOrXor BuildImpl()
			{
				if (base.Origin != null)
					return base.Origin.Copy(this.bitwiseXor.GetValue(), CopyTrackerToken);
				try
				{
					return PyEmit.Instance.BitwiseOrXor(this.bitwiseXor.GetValue());
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
