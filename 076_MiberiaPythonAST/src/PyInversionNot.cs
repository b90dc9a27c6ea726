/*
 * Represents a not keyword applied to another inversion. Because the child is itself a
 * PyInversion, repeated negations nest one node per keyword. The internal constructors reject a
 * null keyword or child, and the protected ones assign without checks for deserialization and
 * error nodes. Slots and serialization both use the order Not, then Inversion. The Builder edits
 * only the inner inversion and keeps the origin's keyword when copying.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public class PyInversionNot : PyInversion
	{
		public readonly PyKeyword Not;
		public readonly PyInversion Inversion;
		public const string NodeName = "InversionNot";
		private static NodeFactory factory;
		private const long uniqueKey = 637805959036356109L;

		[ExcludeFromCodeCoverage]
		internal PyInversionNot(PyKeyword @not, PyInversion inversion)
			: this(MemberValidation(@not, inversion) ? @not : null, inversion, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @not, PyInversion inversion)
		{
			// A null inversion is reported under PyInversion.NodeName, "Inversion", rather than a
			// literal. With @not set and inversion null, the exception names "Inversion".
			var paramName =
                @not == null
					? "Not"
					: inversion == null
						? PyInversion.NodeName
						: null;
			if (paramName != null)
				throw new System.ArgumentNullException(paramName, "PyInversionNot must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked store used by the Serializer; the int only distinguishes this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyInversionNot(PyKeyword @not, PyInversion inversion, int __filler)
			: base(0)
		{
			this.Not = @not;
			this.Inversion = inversion;
		}

		[ExcludeFromCodeCoverage]
		internal PyInversionNot(PyKeyword @not, PyInversion inversion, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@not, inversion) ? @not : null, inversion)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyInversionNot(ref LocationInfo locationInfo, PyKeyword @not, PyInversion inversion)
			: base(ref locationInfo, false)
		{
			this.Not = @not;
			this.Inversion = inversion;
		}

		[ExcludeFromCodeCoverage]
		protected PyInversionNot(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyInversionNot(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyInversionNot(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyInversionNot(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.InversionNot;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the keyword and 1 the inner inversion, two slots in all. Any other index
			// throws ArgumentException.
			if (index == 0)
				return slot.Fill(this.Not);
			else if (index == 1)
				return slot.Fill(this.Inversion);
			else
				throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<PyInversionNot, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The keyword always comes from this node, and a null inversion argument keeps the current
		/// child. The new node is recorded as a copy of this one through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyInversionNot Copy(PyInversion inversion = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateInversionNot(this.Not, inversion ?? this.Inversion);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateInversionNot(ctx.Apply(this.Not), ctx.Apply(this.Inversion));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyInversionNot, Builder>
		{
			protected override PyInversionNot CreateErrorNode(ref LocationInfo location) => new PyInversionNot(ref location);

			protected override PyInversionNot CreateErrorNode(Sequence<PlainAtom> text) => new PyInversionNot(text);

			public override Builder CreateBuilder(PyInversionNot node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyInversionNot>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(PyInversionNot node, SerializerContext ctx)
			{
				// Must match the read order in CreateObject: keyword first, then the inner
				// inversion.
				ctx.Write(node.Not);
				ctx.Write(node.Inversion);
			}

			protected override PyInversionNot CreateObject(SerializerContext ctx)
			{
				var node = new PyInversionNot(
					@not: (PyKeyword)ctx.Read(),
					inversion: (PyInversion)ctx.Read(),
					__filler: 0
				);
				return node;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyInversionNot>
		{
			/// <summary>
			/// Only the inner inversion is editable; the not keyword is never set through the
			/// builder.
			/// </summary>
			private Member<PyInversion> inversion;

			public Builder(PyInversionNot origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.inversion.Value = origin.Inversion;
				}
			}

			public override int TypeId => PyConstants.InversionNot;

			public PyInversion Inversion
			{
				get => this.inversion.Value;
				set => this.inversion.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Inversion value can't be null."), this);
			}

			/// <summary>
			/// There is no overload without a factory, so the caller picks the concrete inversion
			/// builder by passing its factory.
			/// </summary>
			public TBuilder GetInversionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyInversion where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.inversion);

			public void SetInversionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyInversion
				=> this.inversion.SetBuilder(builder, this);

			public MemberProxy<PyInversion> GetInversionSlot()
				=> CreateMemberProxy(this, new MemberAccessor<PyInversion, Builder>(mem => ref mem.inversion));

			/// <summary>
			/// With an origin, the result is a copy that keeps its keyword and takes the current
			/// inversion. Otherwise PyEmit builds a fresh node that carries the builder's comments.
			/// </summary>
			protected override PyInversionNot BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.inversion.GetValue(), this.CopyTrackerToken);
				try
				{
					return PyEmit.Instance.InversionNot(this.inversion.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// A missing inversion is rethrown as the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
