/*
 * Represents a syntax-tree node with exactly two children: a PyTPSDotName followed by a
 * PyPunctuator held in Lpar. Public constructors check that both children are non-null, and the
 * other constructors build error nodes from a location or from raw text. Slot access, Replace,
 * serialization and Copy all handle the children in the same order, first TPSDotName and then
 * Lpar. The nested Builder holds only the TPSDotName member and creates nodes through PyEmit, or
 * through Copy when it starts from an existing node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Snowflake.SnowConvert.Python.AST
{
	public class PyTestTPSDotNameLpar : PyCompound
	{
		public readonly PyTPSDotName TPSDotName;
		public readonly PyPunctuator Lpar;
		public const string NodeName = "TestTPSDotNameLpar";

		public override String GetName() => null;

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so it throws before the
		/// base constructor runs. The conditional never yields null, because validation either
		/// returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTestTPSDotNameLpar(PyTPSDotName tPSDotName, PyPunctuator lpar) : this(MemberValidation(tPSDotName, lpar) ? tPSDotName : null, lpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyTPSDotName tPSDotName, PyPunctuator lpar)
		{
			// Reports the first null member it finds, so TPSDotName is named when both are null.
			String nullMember = (Object)tPSDotName == null ? "TPSDotName":
				(Object)lpar == null ? "Lpar":
				null;
			if (nullMember != null)
			{
				throw new System.ArgumentNullException(nullMember, "PyTestTPSDotNameLpar must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only gives this constructor a different signature from the
		/// validating one. It skips the null checks, and the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTestTPSDotNameLpar(PyTPSDotName tPSDotName, PyPunctuator lpar, int __filler) : base(0)
		{
			this.TPSDotName = tPSDotName;
			this.Lpar = lpar;
		}

		[ExcludeFromCodeCoverage]
		internal PyTestTPSDotNameLpar(PyTPSDotName tPSDotName, PyPunctuator lpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tPSDotName, lpar) ? tPSDotName : null, lpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTestTPSDotNameLpar(ref LocationInfo locationInfo, PyTPSDotName tPSDotName, PyPunctuator lpar) : base(ref locationInfo, false)
		{
			this.TPSDotName = tPSDotName;
			this.Lpar = lpar;
		}

		[ExcludeFromCodeCoverage]
		protected PyTestTPSDotNameLpar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; Factory532 uses it for CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyTestTPSDotNameLpar(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node at a location, with isError passed as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyTestTPSDotNameLpar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTestTPSDotNameLpar(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.TestTPSDotNameLpar;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is TPSDotName and index 1 is Lpar, matching SlotCount of 2. Any other index
			// throws.
			if (index == 0)
			{
				return slot.Fill((ICompound)TPSDotName);
			}
			if (index == 1)
			{
				return slot.Fill(Lpar);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		private static Factory532 factory;

		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PyTestTPSDotNameLpar, Builder> Factory => factory ?? (factory = new Factory532());

		[ExcludeFromCodeCoverage]
		public PyTestTPSDotNameLpar Copy(PyTPSDotName tPSDotName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only TPSDotName can be replaced, and a null argument keeps the current one. Lpar is
			// always carried over unchanged.
			PyTestTPSDotNameLpar result = PyEmit.Instance.CreateTestTPSDotNameLpar(tPSDotName ?? TPSDotName, Lpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
			PyEmit.Instance.CreateTestTPSDotNameLpar(ctx.Apply<PyTPSDotName>(TPSDotName), ctx.Apply<PyPunctuator>(Lpar));

		[ExcludeFromCodeCoverage]
		private class Factory532 : Factory<PyTestTPSDotNameLpar, Builder>
		{
			protected override PyTestTPSDotNameLpar CreateErrorNode(ref LocationInfo location)
			{
				return new PyTestTPSDotNameLpar(ref location);
			}

			protected override PyTestTPSDotNameLpar CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyTestTPSDotNameLpar(text);
			}

			public override Builder CreateBuilder(PyTestTPSDotNameLpar node) => new Builder(node);
		}

		private const long uniqueKey = 638309936253406330L;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTestTPSDotNameLpar>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Children are written in the order that CreateObject reads them back. Reordering
			/// either side would cast the wrong value.
			/// </summary>
			protected override void WriteChildren(PyTestTPSDotNameLpar node, SerializerContext ctx)
			{
				ctx.Write(node.TPSDotName);
				ctx.Write(node.Lpar);
			}

			protected override PyTestTPSDotNameLpar CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized children skip null validation.
				return new PyTestTPSDotNameLpar((PyTPSDotName)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyTestTPSDotNameLpar>
		{
			/// <summary>
			/// The builder has no Lpar member. BuildImpl passes only TPSDotName and Comments to
			/// PyEmit.
			/// </summary>
			private BaseBuilder.Member<PyTPSDotName> tPSDotName;

			public Builder(PyTestTPSDotNameLpar origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.tPSDotName.Value = origin.TPSDotName;
				}
			}

			public override int TypeId => PyConstants.TestTPSDotNameLpar;

			public PyTPSDotName TPSDotName
			{
				get => this.tPSDotName.Value;
				// Rejects null at assignment rather than waiting until build time.
				set => this.tPSDotName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TPSDotName value can't be null."), this);
			}

			public TBuilder GetTPSDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTPSDotName
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyTPSDotName, TNode, TBuilder>(factory, ref this.tPSDotName);
			public void SetTPSDotNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPSDotName => this.tPSDotName.SetBuilder(builder, this);

			public MemberProxy<PyTPSDotName> GetTPSDotNameSlot() => CreateMemberProxy(this, blt => ref blt.tPSDotName);

			protected override PyTestTPSDotNameLpar BuildImpl()
			{
				// With an origin, the node is copied and only TPSDotName is swapped in. Without
				// one, a null member surfaces as ArgumentNullException and is turned into a
				// missing-member exception.
				if (Origin != null) return Origin.Copy(tPSDotName.GetValue(), this.CopyTrackerToken);
				try
				{
					return PyEmit.Instance.TestTPSDotNameLpar(tPSDotName.GetValue(), Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
