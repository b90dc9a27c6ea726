// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// A CREATE TABLE option that holds an index definition (PRIMARY INDEX ...) or a partitioning clause.
	/// </summary>
	public class TdIndexDefinitionOrPartitionOption : SqlCompound, ISqlCreateTableOption, IT12DataAst
	{
		/// <summary>
		/// The only child of this node. It is required, and it is the sole entry in GetSlot, the
		/// serializer and the Builder.
		/// </summary>
		public readonly TdIndexDefinitionOrPartition Value;
		public const string NodeName = "IndexDefinitionOrPartitionOption";
		/// <summary>
		/// Each constructor reads this field so the static initializer, and its read of
		/// TdLanguageServices.InitToken, has run before the node is built.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276774843678664L;

		/// <summary>
		/// MemberValidation throws on a null value and otherwise returns true, so the ternary
		/// always passes value on. It sits in the initializer so the check runs before the chained
		/// constructor assigns Value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdIndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartition value) : this(MemberValidation(value) ? value : default, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdIndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartition value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : default)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdIndexDefinitionOrPartition value)
		{
			string missingMember =
				value == null ? "Value" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdIndexDefinitionOrPartitionOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns Value with no check. The int only separates this overload from the checked one,
		/// and Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdIndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartition value, int __filler) : base(0)
		{
			_ = InitToken;
			Value = value;
		}

		/// <summary>
		/// Also records the location. The false is the isError argument, so this builds a normal
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdIndexDefinitionOrPartitionOption(ref LocationInfo locationInfo, TdIndexDefinitionOrPartition value) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected TdIndexDefinitionOrPartitionOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdIndexDefinitionOrPartitionOption(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node: passes true as isError and leaves Value null. NodeFactory.CreateErrorNode
		/// uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdIndexDefinitionOrPartitionOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdIndexDefinitionOrPartitionOption(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.IndexDefinitionOrPartitionOption;

		/// <summary>
		/// Index 0 is Value and any other index throws, matching SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(Value),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public static Factory<TdIndexDefinitionOrPartitionOption, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current Value, so Copy() rebuilds an equal node through TdEmit
		/// before handing it to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdIndexDefinitionOrPartitionOption Copy(TdIndexDefinitionOrPartition value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdIndexDefinitionOrPartitionOption copy = TdEmit.Instance.CreateIndexDefinitionOrPartitionOption(value ?? Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs Value through the replacer context and builds a new option node from the
			// result.
			return TdEmit.Instance.CreateIndexDefinitionOrPartitionOption(ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdIndexDefinitionOrPartitionOption, Builder>
		{
			protected override TdIndexDefinitionOrPartitionOption CreateErrorNode(ref LocationInfo location)
			{
				return new TdIndexDefinitionOrPartitionOption(ref location);
			}

			protected override TdIndexDefinitionOrPartitionOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdIndexDefinitionOrPartitionOption(text);
			}

			public override Builder CreateBuilder(TdIndexDefinitionOrPartitionOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdIndexDefinitionOrPartitionOption>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the single child. CreateObject reads it back and casts it to
			/// TdIndexDefinitionOrPartition, so both must change together.
			/// </summary>
			protected override void WriteChildren(TdIndexDefinitionOrPartitionOption node, SerializerContext ctx)
			{
				ctx.Write(node.Value);
			}

			protected override TdIndexDefinitionOrPartitionOption CreateObject(SerializerContext ctx)
			{
				return new TdIndexDefinitionOrPartitionOption((TdIndexDefinitionOrPartition)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdIndexDefinitionOrPartitionOption>
		{
			private BaseBuilder.Member<TdIndexDefinitionOrPartition> valueMember;

			/// <summary>
			/// Copies origin's Value into the member when an origin is given; without one the
			/// member starts unset.
			/// </summary>
			public Builder(TdIndexDefinitionOrPartitionOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					valueMember.Value = origin.Value;
				}
			}

			public override int TypeId => TdConstants.IndexDefinitionOrPartitionOption;

			public TdIndexDefinitionOrPartition Value
			{
				get => valueMember.Value;
				// A null value throws at set time, before any build.
				set => valueMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdIndexDefinitionOrPartition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdIndexDefinitionOrPartition, TNode, TBuilder>(factory, ref valueMember);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdIndexDefinitionOrPartition
			{
				valueMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// With an origin, the node is built through Copy, so the result is tracked with
			/// CopyTrackerToken and a null member falls back to the origin's Value. Otherwise
			/// TdEmit builds a new node. Either way an ArgumentNullException becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override TdIndexDefinitionOrPartitionOption BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(valueMember.GetValue(), CopyTrackerToken);
					return TdEmit.Instance.CreateIndexDefinitionOrPartitionOption(valueMember.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
