/*
 * Wraps a single comparison as one kind of inversion node, so a comparison can stand wherever a
 * PyInversion is expected. The internal constructors reject a null comparison, while the protected
 * ones store it unchecked or build error nodes. GetSlot, SlotCount and the Serializer all expose
 * the one child at index 0. Copy is unusual because it takes the inner comparison's own parts,
 * rebuilds that comparison and wraps the result anew.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public class PyInversionComparison : PyInversion
	{
		public readonly PyComparison Comparison;
		public const string NodeName = "InversionComparison";
		private static NodeFactory factory;
		private const long uniqueKey = 637805959036346114L;

		/// <summary>
		/// MemberValidation returns true or throws, so the comparison is always forwarded once the
		/// null check has passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyInversionComparison(PyComparison comparison)
			: this(MemberValidation(comparison) ? comparison : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyComparison comparison)
		{
			var paramName =
                comparison == null
					? "Comparison"
					: null;
			if (paramName != null)
				throw new System.ArgumentNullException(paramName, "PyInversionComparison must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked store used by the Serializer. The int only separates this overload from the
		/// validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyInversionComparison(PyComparison comparison, int __filler)
			: base(0)
		{
			this.Comparison = comparison;
		}

		[ExcludeFromCodeCoverage]
		internal PyInversionComparison(PyComparison comparison, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(comparison) ? comparison : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyInversionComparison(ref LocationInfo locationInfo, PyComparison comparison)
			: base(ref locationInfo, false)
		{
			this.Comparison = comparison;
		}

		[ExcludeFromCodeCoverage]
		protected PyInversionComparison(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyInversionComparison(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node holding a location and no comparison; NodeFactory creates it during error
		/// recovery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyInversionComparison(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyInversionComparison(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.InversionComparison;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid slot, matching SlotCount; any other index throws
			// ArgumentException.
			if (index == 0)
				return slot.Fill(this.Comparison);
			else
				throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<PyInversionComparison, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The arguments belong to the wrapped comparison, not to this node. They go straight to
		/// Comparison.Copy with the same token source, and the rebuilt comparison is wrapped in a
		/// new node that is also tracked as a copy of this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyInversionComparison Copy(PyBitwiseOr bitwiseOr = null, Sequence<PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateInversionComparison(this.Comparison.Copy(bitwiseOr, compareOpBitwiseOrPairs, trackerTokenSource));
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateInversionComparison(ctx.Apply(this.Comparison));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyInversionComparison, Builder>
		{
			protected override PyInversionComparison CreateErrorNode(ref LocationInfo location) => new PyInversionComparison(ref location);

			protected override PyInversionComparison CreateErrorNode(Sequence<PlainAtom> text) => new PyInversionComparison(text);

			public override Builder CreateBuilder(PyInversionComparison node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyInversionComparison>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(PyInversionComparison node, SerializerContext ctx)
			{
				ctx.Write(node.Comparison);
			}

			protected override PyInversionComparison CreateObject(SerializerContext ctx)
			{
				// Reads the single child through the unchecked constructor, so a null read is
				// stored as it is.
				var node = new PyInversionComparison(
					comparison: (PyComparison)ctx.Read(),
					__filler: 0
				);
				return node;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyInversionComparison>
		{
			private Member<PyComparison> comparison;

			public Builder(PyInversionComparison origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.comparison.Value = origin.Comparison;
				}
			}

			public override int TypeId => PyConstants.InversionComparison;

			public PyComparison Comparison
			{
				get => this.comparison.Value;
				// A null value throws here at once, not later at Build time.
				set => this.comparison.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Comparison value can't be null."), this);
			}

			public TBuilder GetComparisonBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyComparison where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.comparison);

			public PyComparison.Builder GetComparisonBuilder()
				=> GetComparisonBuilder(PyComparison.Factory);

			public void SetComparisonBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyComparison
				=> this.comparison.SetBuilder(builder, this);

			/// <summary>
			/// The proxy reaches the comparison field by ref, so edits through it change this
			/// builder directly.
			/// </summary>
			public MemberProxy<PyComparison> GetComparisonSlot()
				=> CreateMemberProxy(this, new MemberAccessor<PyComparison, Builder>(mem => ref mem.comparison));

			/// <summary>
			/// This builder has no origin branch, unlike the other two shown here. It always makes
			/// a fresh node from the current comparison and passes no comments along.
			/// </summary>
			protected override PyInversionComparison BuildImpl()
			{
				try
				{
					return PyEmit.Instance.InversionComparison(
						this.comparison.GetValue()
					);
				}
				catch (System.ArgumentNullException e)
				{
					// Converts a missing comparison into the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
