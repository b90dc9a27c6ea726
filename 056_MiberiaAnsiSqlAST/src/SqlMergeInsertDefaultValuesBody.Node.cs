// Added: the first commit holds only the declared half of this node class (its fields, marked for a code
// generator with [Compound]/[Child]); the generated half (constructors, slots, factory, serializer,
// builder) is not in it. Written from its callers (SqlEmit, the parser), in the form of the other node
// classes.
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public partial class SqlMergeInsertDefaultValuesBody
	{

		/// <summary>
		/// Created on first read of Factory and then cached.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Key by the nested Serializer, which uses it to identify this node type.
		/// </summary>
		private const long uniqueKey = 639276723485641619L;

		/// <summary>
		/// MemberValidation throws on a null DefaultValues, otherwise it returns true. This lets
		/// the check run inside the chained-constructor argument before the base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlMergeInsertDefaultValuesBody(SqlInsertValuesDefaultValues defaultValues) : this(MemberValidation(defaultValues) ? defaultValues : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlInsertValuesDefaultValues defaultValues)
		{
			string missingMember =
				defaultValues == null ? "DefaultValues" :
				null;
			if (missingMember != null)
			{
				throw new System.ArgumentNullException(missingMember, "SqlMergeInsertDefaultValuesBody must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int only tells this overload apart from the validating one. DefaultValues is stored
		/// without a null check, which lets the serializer rebuild a node from stored data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeInsertDefaultValuesBody(SqlInsertValuesDefaultValues defaultValues, int __filler) : base(0)
		{
			DefaultValues = defaultValues;
		}

		[ExcludeFromCodeCoverage]
		internal SqlMergeInsertDefaultValuesBody(SqlInsertValuesDefaultValues defaultValues, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(defaultValues) ? defaultValues : null)
		{
		}

		/// <summary>
		/// Passes false to the base, so this is a normal node with a location and not an error
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeInsertDefaultValuesBody(ref LocationInfo locationInfo, SqlInsertValuesDefaultValues defaultValues) : base(ref locationInfo, false)
		{
			DefaultValues = defaultValues;
		}

		[ExcludeFromCodeCoverage]
		protected SqlMergeInsertDefaultValuesBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlMergeInsertDefaultValuesBody(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// An error node keeps only its location and has no DefaultValues child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMergeInsertDefaultValuesBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlMergeInsertDefaultValuesBody(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.MergeInsertDefaultValuesBody;

		/// <summary>
		/// Index 0 is the only slot, matching SlotCount of 1. Any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(DefaultValues);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlMergeInsertDefaultValuesBody, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current child. So Copy() duplicates the node, while Copy(x)
		/// swaps in x.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlMergeInsertDefaultValuesBody Copy(SqlInsertValuesDefaultValues defaultValues = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlMergeInsertDefaultValuesBody copy = SqlEmit.Instance.CreateMergeInsertDefaultValuesBody(defaultValues ?? DefaultValues);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to the single child and builds a fresh node through the emitter
			// from the result.
			return SqlEmit.Instance.CreateMergeInsertDefaultValuesBody(ctx.Apply(DefaultValues));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlMergeInsertDefaultValuesBody, Builder>
		{
			protected override SqlMergeInsertDefaultValuesBody CreateErrorNode(ref LocationInfo location)
			{
				return new SqlMergeInsertDefaultValuesBody(ref location);
			}

			protected override SqlMergeInsertDefaultValuesBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlMergeInsertDefaultValuesBody(text);
			}

			public override Builder CreateBuilder(SqlMergeInsertDefaultValuesBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlMergeInsertDefaultValuesBody>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlMergeInsertDefaultValuesBody node, SerializerContext ctx)
			{
				// Writes the one child. CreateObject reads it back in the same order.
				ctx.Write<SqlInsertValuesDefaultValues>(node.DefaultValues);
			}

			protected override SqlMergeInsertDefaultValuesBody CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so a null from the stream is not rejected.
				return new SqlMergeInsertDefaultValuesBody((SqlInsertValuesDefaultValues)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlMergeInsertDefaultValuesBody>
		{
			/// <summary>
			/// Holds either a finished child node or a nested builder for it, set through the
			/// members below.
			/// </summary>
			private BaseBuilder.Member<SqlInsertValuesDefaultValues> defaultValues;

			public Builder(SqlMergeInsertDefaultValuesBody origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds the member from the origin, so a builder made from a node starts with
					// that node's child.
					defaultValues.Value = origin.DefaultValues;
				}
			}

			public override int TypeId => SqlConstants.MergeInsertDefaultValuesBody;

			public SqlInsertValuesDefaultValues DefaultValues
			{
				get => defaultValues.Value;
				// Rejects null at assignment time instead of waiting for Build.
				set => defaultValues.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DefaultValues value can't be null."), this);
			}

			/// <summary>
			/// Returns a nested builder of the requested type for this child, tracked through the
			/// defaultValues member.
			/// </summary>
			public TBuilder GetDefaultValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertValuesDefaultValues
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlInsertValuesDefaultValues, TNode, TBuilder>(factory, ref defaultValues);
			}

			public void SetDefaultValuesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertValuesDefaultValues
			{
				defaultValues.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref accessor lets the proxy read and write this builder's member field directly.
			/// </summary>
			public MemberProxy<SqlInsertValuesDefaultValues> GetDefaultValuesSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlInsertValuesDefaultValues>(this, builder => ref builder.defaultValues);
			}

			/// <summary>
			/// Turns whatever the member holds into a node. With an origin, a null value makes Copy
			/// fall back to the origin's child.
			/// </summary>
			protected override SqlMergeInsertDefaultValuesBody BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(defaultValues.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.MergeInsertDefaultValuesBody(defaultValues.GetValue());
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
