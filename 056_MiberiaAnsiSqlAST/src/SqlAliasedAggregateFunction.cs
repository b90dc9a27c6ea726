/*
 * Defines an immutable syntax-tree node for an aggregate function call that carries an alias. The
 * node holds five children in a fixed order: the name, a left parenthesis, a target that is either
 * an operator or a name list, a right parenthesis, and an as-clause. The internal constructors
 * null-check every child before the base constructor runs, while the protected constructors and
 * deserialization store the children without checks. Slot access, serialization and replacement
 * all walk the children in that same order. Edits go through the nested Builder, which copies the
 * origin node when there is one and otherwise asks SqlEmit to build a new node.
 */
#pragma warning disable CS0219
#pragma warning disable SA1028
#pragma warning disable SA1118
#pragma warning disable SA1129
#pragma warning disable SA1200
#pragma warning disable SA1201
#pragma warning disable SA1204
#pragma warning disable SA1208
#pragma warning disable SA1209
#pragma warning disable SA1307
#pragma warning disable SA1312
#pragma warning disable SA1402
#pragma warning disable SA1403
#pragma warning disable SA1601
#pragma warning disable SA1602
#pragma warning disable SA1623
#pragma warning disable SA1624
#pragma warning disable SA1625
#pragma warning disable SA1627
#pragma warning disable SA1633
#pragma warning disable SA1636

namespace Miberia.AnsiSql.AST
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;

	public class SqlAliasedAggregateFunction : SqlCompound
	{
		public readonly SqlName AggrFunctionName;
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Holds one of two alternatives. Validation treats a Choice whose Value is null as a
		/// missing member, so the Choice itself is never compared with null.
		/// </summary>
		public readonly Choice<SqlOperator, SqlNameList> AggrFunctionTarget;
		public readonly SqlPunctuator Rpar;
		public readonly SqlAsClause AsAggrAlias;
		
		public new const string NodeName = "AliasedAggregateFunction";

		private static NodeFactory factory;

		/// <summary>
		/// Returned as the nested serializer's Key, which ties serialized data to this node type's
		/// reader and writer.
		/// </summary>
		private const long uniqueKey = 639276723486342337L;

		/// <summary>
		/// Runs MemberValidation inside the constructor initializer, so a null child throws before
		/// the base constructor executes. The ternary always forwards aggrFunctionName, because
		/// MemberValidation either throws or returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlAliasedAggregateFunction(
			SqlName aggrFunctionName
			, SqlPunctuator lpar
			, Choice<SqlOperator, SqlNameList> aggrFunctionTarget
			, SqlPunctuator rpar
			, SqlAsClause asAggrAlias
		) : this(MemberValidation(aggrFunctionName, lpar, aggrFunctionTarget, rpar, asAggrAlias) ? aggrFunctionName : null, lpar, aggrFunctionTarget, rpar, asAggrAlias, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlName aggrFunctionName
			, SqlPunctuator lpar
			, Choice<SqlOperator, SqlNameList> aggrFunctionTarget
			, SqlPunctuator rpar
			, SqlAsClause asAggrAlias
		)
		{
			// Checks the children in declaration order and names only the first null one. For
			// example, with both lpar and rpar null, the exception names Lpar.
			var emptyMemberName = aggrFunctionName is null ? "AggrFunctionName"
				: lpar is null ? nameof(Lpar)
				: aggrFunctionTarget.Value is null ? "AggrFunctionTarget"
				: rpar is null ? nameof(Rpar)
				: asAggrAlias is null ? "AsAggrAlias"
				: null;
				
			if (!(emptyMemberName is null))
			{
				throw new System.ArgumentNullException(emptyMemberName, "SqlAliasedAggregateFunction must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores the children without any null check. The unused trailing int only gives this
		/// overload a signature distinct from the validating one. The serializer calls this
		/// overload, so deserialized nodes skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlAliasedAggregateFunction(
			SqlName aggrFunctionName
			, SqlPunctuator lpar
			, Choice<SqlOperator, SqlNameList> aggrFunctionTarget
			, SqlPunctuator rpar
			, SqlAsClause asAggrAlias
			, int __filler
		) : base(0)
		{
			this.AggrFunctionName = aggrFunctionName;
			this.Lpar = lpar;
			this.AggrFunctionTarget = aggrFunctionTarget;
			this.Rpar = rpar;
			this.AsAggrAlias = asAggrAlias;
		}

		/// <summary>
		/// Follows the same validation path as the first constructor, but also passes the source
		/// location on to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlAliasedAggregateFunction(
			SqlName aggrFunctionName
			, SqlPunctuator lpar
			, Choice<SqlOperator, SqlNameList> aggrFunctionTarget
			, SqlPunctuator rpar
			, SqlAsClause asAggrAlias
			, ref LocationInfo locationInfo
		) : this(ref locationInfo, MemberValidation(aggrFunctionName, lpar, aggrFunctionTarget, rpar, asAggrAlias) ? aggrFunctionName : null, lpar, aggrFunctionTarget, rpar, asAggrAlias)
		{}

		/// <summary>
		/// Stores the children unchecked like the filler overload, but gives the base the location
		/// and false as its error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlAliasedAggregateFunction(
			ref LocationInfo locationInfo
			, SqlName aggrFunctionName
			, SqlPunctuator lpar
			, Choice<SqlOperator, SqlNameList> aggrFunctionTarget
			, SqlPunctuator rpar
			, SqlAsClause asAggrAlias
		) : base(ref locationInfo, false)
		{
			this.AggrFunctionName = aggrFunctionName;
			this.Lpar = lpar;
			this.AggrFunctionTarget = aggrFunctionTarget;
			this.Rpar = rpar;
			this.AsAggrAlias = asAggrAlias;
		}

		[ExcludeFromCodeCoverage]
		protected SqlAliasedAggregateFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// Creates a node with no children from a token sequence; NodeFactory uses it for error
		/// nodes built from tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlAliasedAggregateFunction(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Creates a childless node with the base error flag set to true; NodeFactory uses it for
		/// error nodes built from a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlAliasedAggregateFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected SqlAliasedAggregateFunction(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get => SqlConstants.AliasedAggregateFunction; }


		/// <summary>
		/// Maps indexes 0 to 4 to the children in declaration order, matching SlotCount. Any other
		/// index throws ArgumentException. Slot 2 is filled by the Choice itself with whichever
		/// alternative it holds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(AggrFunctionName);
				case 1: return slot.Fill(Lpar);
				case 2: return AggrFunctionTarget.Fill(ref slot);
				case 3: return slot.Fill(Rpar);
				case 4: return slot.Fill(AsAggrAlias);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get => 5; }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlAliasedAggregateFunction, Builder>
		{
			protected override SqlAliasedAggregateFunction CreateErrorNode(ref LocationInfo location)
			{
				return new SqlAliasedAggregateFunction(ref location);
			}

			protected override SqlAliasedAggregateFunction CreateErrorNode(Sequence<PlainAtom> tokens)
			{
				return new SqlAliasedAggregateFunction(tokens);
			}

			public override Builder CreateBuilder(SqlAliasedAggregateFunction node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlAliasedAggregateFunction, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }

		/// <summary>
		/// A null or omitted argument keeps the node's current child, so Copy cannot clear a
		/// member, and Lpar and Rpar are always carried over. The target is kept when the passed
		/// Choice reports Kind 0, the case the default argument stands for. The new node is then
		/// registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlAliasedAggregateFunction Copy(SqlName aggrFunctionName = null, Choice<SqlOperator, SqlNameList> aggrFunctionTarget = default, SqlAsClause asAggrAlias = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateAliasedAggregateFunction(aggrFunctionName ?? AggrFunctionName, Lpar, aggrFunctionTarget.Kind == 0 ? AggrFunctionTarget : aggrFunctionTarget, Rpar, asAggrAlias ?? AsAggrAlias);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes every child, including both parentheses, through the context and builds a new
		/// node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateAliasedAggregateFunction(ctx.Apply(AggrFunctionName), ctx.Apply(Lpar), ctx.Apply(AggrFunctionTarget), ctx.Apply(Rpar), ctx.Apply(AsAggrAlias));
		}

		
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlAliasedAggregateFunction>
		{
			public override long Key { get => uniqueKey; }
			/// <summary>
			/// Writes the children in slot order. CreateObject below reads them back in exactly
			/// this order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(SqlAliasedAggregateFunction node, SerializerContext ctx)
			{
				ctx.Write(node.AggrFunctionName);
				ctx.Write(node.Lpar);
				node.AggrFunctionTarget.Serialize(ctx);
				ctx.Write(node.Rpar);
				ctx.Write(node.AsAggrAlias);
			}

			protected override SqlAliasedAggregateFunction CreateObject(SerializerContext ctx)
			{
				// Passes the trailing 0 to reach the unchecked constructor, so null children read
				// from the stream are stored without validation.
				return new SqlAliasedAggregateFunction((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), Choice<SqlOperator, SqlNameList>.Read(ctx), (SqlPunctuator)ctx.Read(), (SqlAsClause)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlAliasedAggregateFunction>
		{
			/// <summary>
			/// Only the name, target and alias are editable; in the copy path the parentheses come
			/// from the origin.
			/// </summary>
			private Member<SqlName> aggrFunctionName;
			private Choice<SqlOperator, SqlNameList> aggrFunctionTarget;
			private ChoiceBuilder<SqlOperator, SqlNameList> aggrFunctionTargetBuilder;
			private Member<SqlAsClause> asAggrAlias;

			/// <summary>
			/// Preloads the members from origin so the getters report the origin's children before
			/// any edit.
			/// </summary>
			public Builder(SqlAliasedAggregateFunction origin = null) : base(origin) 
			{
				if (!(origin is null))
				{
					this.aggrFunctionName.Value = origin.AggrFunctionName;
					this.aggrFunctionTarget = origin.AggrFunctionTarget;
					this.asAggrAlias.Value = origin.AsAggrAlias;
				}
			}
			
			public override int TypeId { get => SqlConstants.AliasedAggregateFunction; }

			public SqlName AggrFunctionName
			{
				get => aggrFunctionName.Value;
				set => aggrFunctionName.SetValue(value ?? throw new System.ArgumentNullException("value", "AggrFunctionName value can't be null."), this);
			}

			public TBuilder GetAggrFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref aggrFunctionName);
			}

			public void SetAggrFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
				aggrFunctionName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetAggrFunctionNameSlot() =>
				CreateMemberProxy<Builder, SqlName>(this, b => ref b.aggrFunctionName);

			public ChoiceBuilder<SqlOperator, SqlNameList> AggrFunctionTargetBuilder
			{
				// Created lazily from the current target. The setter below discards it, so the
				// next access starts from the newly assigned value.
				get => aggrFunctionTargetBuilder ?? (aggrFunctionTargetBuilder = CreateChoiceBuilder<SqlOperator, SqlNameList>(aggrFunctionTarget));
			}
			public Choice<SqlOperator, SqlNameList> AggrFunctionTarget
			{
				get => aggrFunctionTarget;
				set
				{
					// A Choice with a null Value is rejected only when there is no origin to copy
					// from.
					if (Origin is null && value.Value is null)
					{
						throw new System.ArgumentNullException("value", "AggrFunctionTarget value can't be null.");
					}
					
					aggrFunctionTarget = value;
					
					SetModified();
					
					aggrFunctionTargetBuilder = null;
				}
			}

			public SqlAsClause AsAggrAlias
			{
				get => asAggrAlias.Value;
				set => asAggrAlias.SetValue(value ?? throw new System.ArgumentNullException("value", "AsAggrAlias value can't be null."), this);
			}

			public TBuilder GetAsAggrAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlAsClause
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref asAggrAlias);
			}

			public void SetAsAggrAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlAsClause
			{
				asAggrAlias.SetBuilder(builder, this);
			}

			public MemberProxy<SqlAsClause> GetAsAggrAliasSlot() =>
				CreateMemberProxy<Builder, SqlAsClause>(this, b => ref b.asAggrAlias);

		protected override SqlAliasedAggregateFunction BuildImpl()
		{
			// With an origin, the node is produced through Copy, which keeps the origin's
			// parentheses and registers the copy with CopyTrackerToken. If a target builder was
			// requested, its Build result takes precedence over the stored target and is also
			// written back into the field.
			if (Origin is not null) return Origin.Copy(aggrFunctionName.GetValue(), aggrFunctionTargetBuilder is not null ? aggrFunctionTarget = aggrFunctionTargetBuilder.Build() : aggrFunctionTarget, asAggrAlias.GetValue(), CopyTrackerToken);
			try
			{
				// Without an origin, SqlEmit builds the node from the three editable members and
				// the builder's Comments. An ArgumentNullException for a missing member is
				// rethrown through GetMissingMemberException.
				return SqlEmit.Instance.AliasedAggregateFunction(aggrFunctionName.GetValue(), aggrFunctionTargetBuilder is not null ? aggrFunctionTarget = aggrFunctionTargetBuilder.Build() : aggrFunctionTarget, asAggrAlias.GetValue(), Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
		}
	}
}
#pragma warning restore CS0219
#pragma warning restore SA1028
#pragma warning restore SA1118
#pragma warning restore SA1129
#pragma warning restore SA1200
#pragma warning restore SA1201
#pragma warning restore SA1204
#pragma warning restore SA1208
#pragma warning restore SA1209
#pragma warning restore SA1307
#pragma warning restore SA1312
#pragma warning restore SA1402
#pragma warning restore SA1403
#pragma warning restore SA1601
#pragma warning restore SA1602
#pragma warning restore SA1623
#pragma warning restore SA1624
#pragma warning restore SA1625
#pragma warning restore SA1627
#pragma warning restore SA1633
#pragma warning restore SA1636
