// Added: the first commit uses this node class (SqlEmit, the delegate provider, the parser and callers
// take it) but does not hold it; written from its callers, in the form of SqlConditionSqlState.
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// The CONDITION part of GET DIAGNOSTICS: the CONDITION keyword, the condition number and one information item.
	/// </summary>
	public class SqlConditionInformation : SqlDiagnosticsInformation
	{
		public readonly SqlKeyword Condition;
		public readonly SqlSimpleValueSpecification ConditionNumber;
		public readonly SqlInformationItem Item;

		public new const string NodeName = "ConditionInformation";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723485641617L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, before any field is set. It
		/// either throws or returns true, so the ternary always forwards condition and its null
		/// branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlConditionInformation(SqlKeyword condition, SqlSimpleValueSpecification conditionNumber, SqlInformationItem item) : this(MemberValidation(condition, conditionNumber, item) ? condition : null, conditionNumber, item, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword condition, SqlSimpleValueSpecification conditionNumber, SqlInformationItem item)
		{
			// Only the first null member is named, checked in the order Condition,
			// ConditionNumber, Item; with conditionNumber and item both null, the exception names
			// ConditionNumber.
			string missingMember =
				condition == null ? "Condition" :
				conditionNumber == null ? "ConditionNumber" :
				item == null ? "Item" :
				null;
			if (missingMember != null)
			{
				// The member name becomes the exception's ParamName; Builder.BuildImpl catches
				// ArgumentNullException from the emitter and hands it to
				// GetMissingMemberException.
				throw new System.ArgumentNullException(missingMember, "SqlConditionInformation must not contain null members.");
			}
			// Returning true lets the call sit in the constructor initializer's ternary.
			return true;
		}

		/// <summary>
		/// The int argument only selects this overload; it sets the fields without validation and
		/// is the one the Serializer's CreateObject calls with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlConditionInformation(SqlKeyword condition, SqlSimpleValueSpecification conditionNumber, SqlInformationItem item, int __filler) : base(0)
		{
			Condition = condition;
			ConditionNumber = conditionNumber;
			Item = item;
		}

		/// <summary>
		/// Same validation as the three-argument internal constructor, then the location goes to
		/// the protected overload below, which passes isError as false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlConditionInformation(SqlKeyword condition, SqlSimpleValueSpecification conditionNumber, SqlInformationItem item, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(condition, conditionNumber, item) ? condition : null, conditionNumber, item)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionInformation(ref LocationInfo locationInfo, SqlKeyword condition, SqlSimpleValueSpecification conditionNumber, SqlInformationItem item) : base(ref locationInfo, false)
		{
			Condition = condition;
			ConditionNumber = conditionNumber;
			Item = item;
		}

		/// <summary>
		/// Passes isError through and leaves all three members null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlConditionInformation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlConditionInformation(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Always an error node with no members; NodeFactory.CreateErrorNode(ref LocationInfo)
		/// creates nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlConditionInformation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionInformation(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.ConditionInformation;

		/// <summary>
		/// Slot order Condition, ConditionNumber, Item matches the Serializer's write order and
		/// Replace's argument order; any index outside 0 to 2 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Condition);
				case 1:
					return slot.Fill(ConditionNumber);
				case 2:
					return slot.Fill(Item);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlConditionInformation, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current member, so Copy can swap ConditionNumber or Item but
		/// can neither null them nor change Condition; for example Copy(item: x) keeps Condition
		/// and ConditionNumber and only replaces Item.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlConditionInformation Copy(SqlSimpleValueSpecification conditionNumber = null, SqlInformationItem item = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlConditionInformation copy = SqlEmit.Instance.CreateConditionInformation(Condition, conditionNumber ?? ConditionNumber, item ?? Item);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child in slot order and emits a new node from
			// the results, so unlike Copy this path can also replace Condition.
			return SqlEmit.Instance.CreateConditionInformation(ctx.Apply(Condition), ctx.Apply(ConditionNumber), ctx.Apply(Item));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlConditionInformation, Builder>
		{
			protected override SqlConditionInformation CreateErrorNode(ref LocationInfo location)
			{
				return new SqlConditionInformation(ref location);
			}

			protected override SqlConditionInformation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlConditionInformation(text);
			}

			/// <summary>
			/// The builder is seeded with the node as its origin, so building from it goes through
			/// Copy.
			/// </summary>
			public override Builder CreateBuilder(SqlConditionInformation node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlConditionInformation>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlConditionInformation node, SerializerContext ctx)
			{
				// Children are written in slot order; CreateObject reads them back in the same
				// order, so the two must change together.
				ctx.Write<SqlKeyword>(node.Condition);
				ctx.Write<SqlSimpleValueSpecification>(node.ConditionNumber);
				ctx.Write<SqlInformationItem>(node.Item);
			}

			protected override SqlConditionInformation CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so a stored node is rebuilt without the
				// null-member check.
				return new SqlConditionInformation((SqlKeyword)ctx.Read(), (SqlSimpleValueSpecification)ctx.Read(), (SqlInformationItem)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlConditionInformation>
		{
			/// <summary>
			/// The Builder tracks only the number and the item; it has no member for Condition,
			/// which the origin path keeps through Copy.
			/// </summary>
			private BaseBuilder.Member<SqlSimpleValueSpecification> conditionNumber;
			private BaseBuilder.Member<SqlInformationItem> item;

			public Builder(SqlConditionInformation origin = null) : base(origin)
			{
				// Without an origin both members stay unset until a value or a sub-builder is
				// given.
				if (origin != null)
				{
					conditionNumber.Value = origin.ConditionNumber;
					item.Value = origin.Item;
				}
			}

			public override int TypeId => SqlConstants.ConditionInformation;

			public SqlSimpleValueSpecification ConditionNumber
			{
				get => conditionNumber.Value;
				set => conditionNumber.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ConditionNumber value can't be null."), this);
			}

			public TBuilder GetConditionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSimpleValueSpecification
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSimpleValueSpecification, TNode, TBuilder>(factory, ref conditionNumber);
			}

			public void SetConditionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSimpleValueSpecification
			{
				conditionNumber.SetBuilder(builder, this);
			}

			public MemberProxy<SqlSimpleValueSpecification> GetConditionNumberSlot()
			{
				// The proxy reaches the field through a ref-returning lambda, so it reads and
				// writes this builder's own member.
				return BaseBuilder.CreateMemberProxy<Builder, SqlSimpleValueSpecification>(this, builder => ref builder.conditionNumber);
			}

			public SqlInformationItem Item
			{
				get => item.Value;
				set => item.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Item value can't be null."), this);
			}

			public TBuilder GetItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInformationItem
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlInformationItem, TNode, TBuilder>(factory, ref item);
			}

			public void SetItemBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInformationItem
			{
				item.SetBuilder(builder, this);
			}

			public MemberProxy<SqlInformationItem> GetItemSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlInformationItem>(this, builder => ref builder.item);
			}

			protected override SqlConditionInformation BuildImpl()
			{
				// With an origin, the current values go to Copy, where a null keeps the origin's
				// member, together with CopyTrackerToken; Comments is passed only on the path
				// below.
				if (Origin != null)
				{
					return Origin.Copy(conditionNumber.GetValue(), item.GetValue(), CopyTrackerToken);
				}
				// Without an origin, a missing member comes back from the emitter as
				// ArgumentNullException and is turned into the builder's missing-member error.
				try
				{
					return SqlEmit.Instance.ConditionInformation(conditionNumber.GetValue(), item.GetValue(), Comments);
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
