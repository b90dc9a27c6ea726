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
	/// A condition named in SIGNAL / RESIGNAL (a name declared with DECLARE ... CONDITION).
	/// </summary>
	public class SqlConditionName : SqlConditionNameOrSqlState
	{
		/// <summary>
		/// The only child, and the one value that Copy, Replace, the Serializer and the Builder
		/// carry.
		/// </summary>
		public readonly SqlName ConditionName;

		public new const string NodeName = "ConditionName";
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639276723485641616L;

		/// <summary>
		/// Validation runs in the initializer before the field is set; it throws or returns true,
		/// so conditionName is always the value forwarded.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlConditionName(SqlName conditionName) : this(MemberValidation(conditionName) ? conditionName : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName conditionName)
		{
			// With a single member the only outcomes are "ConditionName" or null, so a null
			// conditionName gives an ArgumentNullException whose ParamName is ConditionName.
			string missingMember =
				conditionName == null ? "ConditionName" :
				null;
			if (missingMember != null)
			{
				throw new System.ArgumentNullException(missingMember, "SqlConditionName must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips validation; the int only picks this overload, and the Serializer's CreateObject
		/// calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlConditionName(SqlName conditionName, int __filler) : base(0)
		{
			ConditionName = conditionName;
		}

		/// <summary>
		/// Validates, then hands the location to the protected overload, which passes isError as
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlConditionName(SqlName conditionName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(conditionName) ? conditionName : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionName(ref LocationInfo locationInfo, SqlName conditionName) : base(ref locationInfo, false)
		{
			ConditionName = conditionName;
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlConditionName(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node with no member; NodeFactory uses it for an error that has only a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlConditionName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionName(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.ConditionName;

		/// <summary>
		/// Index 0 is the only slot, and any other index throws, in step with SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(ConditionName);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlConditionName, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current name, so Copy() with no arguments emits a node with
		/// the same child and passes it to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlConditionName Copy(SqlName conditionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlConditionName copy = SqlEmit.Instance.CreateConditionName(conditionName ?? ConditionName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to the single child and a new node is emitted from the
			// result.
			return SqlEmit.Instance.CreateConditionName(ctx.Apply(ConditionName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlConditionName, Builder>
		{
			protected override SqlConditionName CreateErrorNode(ref LocationInfo location)
			{
				return new SqlConditionName(ref location);
			}

			protected override SqlConditionName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlConditionName(text);
			}

			public override Builder CreateBuilder(SqlConditionName node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlConditionName>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlConditionName node, SerializerContext ctx)
			{
				// The single child written here is the one value CreateObject reads back.
				ctx.Write<SqlName>(node.ConditionName);
			}

			protected override SqlConditionName CreateObject(SerializerContext ctx)
			{
				// Rebuilds through the unvalidated constructor, so the null check is not run on
				// read.
				return new SqlConditionName((SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlConditionName>
		{
			private BaseBuilder.Member<SqlName> conditionName;

			/// <summary>
			/// An origin seeds the member; without one, ConditionName stays unset until a value or
			/// a sub-builder is given.
			/// </summary>
			public Builder(SqlConditionName origin = null) : base(origin)
			{
				if (origin != null)
				{
					conditionName.Value = origin.ConditionName;
				}
			}

			public override int TypeId => SqlConstants.ConditionName;

			public SqlName ConditionName
			{
				get => conditionName.Value;
				// Null is rejected at assignment, before Build is reached.
				set => conditionName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ConditionName value can't be null."), this);
			}

			public TBuilder GetConditionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref conditionName);
			}

			public void SetConditionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				conditionName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetConditionNameSlot()
			{
				// The proxy reaches the field through a ref-returning lambda, so edits land on
				// this builder's member.
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.conditionName);
			}

			/// <summary>
			/// With an origin the name goes through Copy, where null keeps the origin's name, with
			/// CopyTrackerToken; without one, SqlEmit.ConditionName receives only the name.
			/// </summary>
			protected override SqlConditionName BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(conditionName.GetValue(), CopyTrackerToken);
				}
				// A missing name surfaces from the emitter as ArgumentNullException and is
				// rethrown as the builder's missing-member error.
				try
				{
					return SqlEmit.Instance.ConditionName(conditionName.GetValue());
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
