/*
 * Models a conditional multi-table insert clause as an immutable syntax-tree node with four
 * children: an optional OraFirstAllKeyword, a required sequence of OraConditionalInsertItem
 * entries, an optional OraConditionalInsertElse and an optional SqlSubQuery. Copy, Replace and the
 * nested Builder all make new nodes through OraEmit, so the children are never changed in place.
 * GetSlot, Replace and the serializer all visit the children in the same fixed order. The Builder
 * collects either plain values or child builders and resolves them in BuildImpl.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraConditionalInsertClause : OraMutiTableInsertValue
	{
		/// <summary>
		/// The children in slot order; only ConditionalItem is a plain reference, while the others
		/// are Option values that may be empty.
		/// </summary>
		public readonly Option<OraFirstAllKeyword> Keyword;
		public readonly Sequence<OraConditionalInsertItem> ConditionalItem;
		public readonly Option<OraConditionalInsertElse> Else;
		public readonly Option<SqlSubQuery> SubQuery;

		public const string NodeName = "ConditionalInsertClause";

		#region Factory

		/// <summary>
		/// Created by the Factory property on first access and reused after that.
		/// </summary>
		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraConditionalInsertClause, Builder>
		{
			/// <summary>
			/// Error nodes are built from a location alone or from raw text, leaving the four child
			/// fields at their defaults.
			/// </summary>
			protected override OraConditionalInsertClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraConditionalInsertClause(ref location);
			}

			protected override OraConditionalInsertClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraConditionalInsertClause(text);
			}

			public override Builder CreateBuilder(OraConditionalInsertClause node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Constructors

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<OraConditionalInsertItem> conditionalItem)
		{
			// Only ConditionalItem is checked because the other members are Option values; a null
			// sequence throws ArgumentNullException naming ConditionalItem.
			var missingMemberName = conditionalItem == null ? "ConditionalItem" : null;
			if (missingMemberName != null)
			{
				throw new System.ArgumentNullException(missingMemberName, "OraConditionalInsertClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Chains to the constructor with the int argument, which assigns the members without
		/// validation and without a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConditionalInsertClause(Option<OraFirstAllKeyword> keyword, Sequence<OraConditionalInsertItem> conditionalItem, Option<OraConditionalInsertElse> @else, Option<SqlSubQuery> subQuery) : this(keyword, conditionalItem, @else, subQuery, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraConditionalInsertClause(Option<OraFirstAllKeyword> keyword, Sequence<OraConditionalInsertItem> conditionalItem, Option<OraConditionalInsertElse> @else, Option<SqlSubQuery> subQuery, ref LocationInfo locationInfo) : this(ref locationInfo, keyword, conditionalItem, @else, subQuery) { }

		/// <summary>
		/// The int parameter only tells this overload apart from the others; the base gets 0 and no
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertClause(Option<OraFirstAllKeyword> keyword, Sequence<OraConditionalInsertItem> conditionalItem, Option<OraConditionalInsertElse> @else, Option<SqlSubQuery> subQuery, int __filler) : base(0)
		{
			Keyword = keyword;
			ConditionalItem = conditionalItem;
			Else = @else;
			SubQuery = subQuery;
		}

		/// <summary>
		/// Passes isError false, so this is a well-formed node with a known source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertClause(ref LocationInfo locationInfo, Option<OraFirstAllKeyword> keyword, Sequence<OraConditionalInsertItem> conditionalItem, Option<OraConditionalInsertElse> @else, Option<SqlSubQuery> subQuery) : base(ref locationInfo, false)
		{
			Keyword = keyword;
			ConditionalItem = conditionalItem;
			Else = @else;
			SubQuery = subQuery;
		}

		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal OraConditionalInsertClause(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Passes isError true, so a node built from only a location is an error node with no
		/// children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConditionalInsertClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertClause(PlainAtom node) : base(node) {}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ConditionalInsertClause; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 3 map to Keyword, ConditionalItem, Else and SubQuery, and each child
			// writes itself into slot; any other index throws, so SlotCount must stay 4.
			switch (index)
			{
				case 0: return this.Keyword.Fill(ref slot);
				case 1: return ConditionalItem.Fill(ref slot);
				case 2: return Else.Fill(ref slot);
				case 3: return SubQuery.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage]
		public static Factory<OraConditionalInsertClause, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// The Option parameters are nullable, so null means keep the current value while an
		/// explicit empty Option clears the member; passing nothing for subQuery keeps it, and
		/// passing an empty Option removes it. ConditionalItem uses ??, so it cannot be set to null
		/// this way. TrackCopy then links the result to this node with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraConditionalInsertClause Copy(Option<OraFirstAllKeyword>? keyword = null, Sequence<OraConditionalInsertItem> conditionalItem = null, Option<OraConditionalInsertElse>? @else = null, Option<SqlSubQuery>? subQuery = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateConditionalInsertClause(keyword.HasValue ? keyword.Value : this.Keyword, conditionalItem ?? this.ConditionalItem, @else.HasValue ? @else.Value : this.Else, subQuery.HasValue ? subQuery.Value : this.SubQuery);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the rewrite context to each child in slot order and rebuilds the node
			// through OraEmit.
			return OraEmit.Instance.CreateConditionalInsertClause(ctx.Apply(Keyword), ctx.Apply(ConditionalItem), ctx.Apply(Else), ctx.Apply(SubQuery));
		}

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraConditionalInsertClause>
		{
			/// <summary>
			/// The class is exported as an ISerializerDelegate so it can be found through
			/// composition, and it is identified by the constant key below.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject: Keyword, ConditionalItem,
			/// Else, SubQuery.
			/// </summary>
			protected override void WriteChildren(OraConditionalInsertClause node, SerializerContext ctx)
			{
				node.Keyword.Serialize(ctx);
				node.ConditionalItem.Serialize(ctx);
				node.Else.Serialize(ctx);
				node.SubQuery.Serialize(ctx);
			}

			protected override OraConditionalInsertClause CreateObject(SerializerContext ctx)
			{
				// Uses the int overload, so deserialized nodes skip MemberValidation and carry no
				// location.
				return new OraConditionalInsertClause(Option<OraFirstAllKeyword>.Read(ctx), Sequence<OraConditionalInsertItem>.Read(ctx), Option<OraConditionalInsertElse>.Read(ctx), Option<SqlSubQuery>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723780161112L;
		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraConditionalInsertClause>
		{
			/// <summary>
			/// Keyword is held directly. Else and SubQuery use Member holders that can carry either
			/// a finished node or a child builder. ConditionalItem keeps a sequence plus a sequence
			/// builder that is created only when needed.
			/// </summary>
			private OraFirstAllKeyword keyword;
			private Sequence<OraConditionalInsertItem> conditionalItem;
			private SequenceBuilder<OraConditionalInsertItem> conditionalItemBuilder;
			private BaseBuilder.Member<OraConditionalInsertElse> @else;
			private BaseBuilder.Member<SqlSubQuery> subQuery;

			public Builder(OraConditionalInsertClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only present options are copied, so absent ones stay empty in the builder.
					if (origin.Keyword.HasValue) keyword = origin.Keyword.Value;
					conditionalItem = origin.ConditionalItem;
					if (origin.Else.HasValue) @else.Value = origin.Else.Value;
					if (origin.SubQuery.HasValue) subQuery.Value = origin.SubQuery.Value;
				}
			}

			public override int TypeId { get { return OraConstants.ConditionalInsertClause; } }

			public OraFirstAllKeyword Keyword
			{
				get { return keyword; }
				set { keyword = value; SetModified(); }
			}

			public SequenceBuilder< OraConditionalInsertItem> ConditionalItemBuilder
			{
				// Created on first use from the current sequence; once it exists, its built result
				// takes precedence over conditionalItem in BuildImpl.
				get { return conditionalItemBuilder ?? (conditionalItemBuilder = CreateSequenceBuilder(conditionalItem)); }
			}

			public Sequence<OraConditionalInsertItem> ConditionalItem
			{
				get { return conditionalItem; }
				// Dropping the sequence builder makes the newly assigned sequence the one
				// BuildImpl uses.
				set { conditionalItem = value; SetModified(); conditionalItemBuilder = null; }
			}

			public OraConditionalInsertElse Else
			{
				get { return @else.Value; }
				set { @else.SetValue(value, this); }
			}

			public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraConditionalInsertElse where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<OraConditionalInsertElse, TNode, TBuilder>(factory, ref @else);
			}

			public OraConditionalInsertElse.Builder GetElseBuilder()
			{
				return GetElseBuilder<OraConditionalInsertElse, OraConditionalInsertElse.Builder>(OraConditionalInsertElse.Factory);
			}

			public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraConditionalInsertElse
			{
				@else.SetBuilder(builder, this);
			}

			public MemberProxy<OraConditionalInsertElse> GetElseSlot()
			{
				// The proxy reaches the @else field by reference, so writes through it change this
				// builder's member directly.
				return CreateMemberProxy<Builder, OraConditionalInsertElse>(this, builder => ref builder.@else);
			}

			public SqlSubQuery SubQuery
			{
				get { return subQuery.Value; }
				set { subQuery.SetValue(value, this); }
			}

			public TBuilder GetSubQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlSubQuery, TNode, TBuilder>(factory, ref subQuery);
			}

			public void SetSubQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery
			{
				subQuery.SetBuilder(builder, this);
			}

			public MemberProxy<SqlSubQuery> GetSubQuerySlot()
			{
				return CreateMemberProxy<Builder, SqlSubQuery>(this, builder => ref builder.subQuery);
			}

			protected override OraConditionalInsertClause BuildImpl()
			{
				// For each member, a child builder's result takes precedence over the stored
				// value. With an origin, the result is a Copy of it so copy tracking carries over;
				// Else and SubQuery are wrapped with Option.New and passed explicitly, so what the
				// builder holds replaces the origin's values.
				if (Origin != null)
				{
					return Origin.Copy(keyword, conditionalItemBuilder?.Build() ?? conditionalItem, Option.New(@else.Builder?.Build() ?? @else.Value), Option.New(subQuery.Builder?.Build() ?? subQuery.Value), CopyTrackerToken);
				}

				// Without an origin, OraEmit creates the node, and an ArgumentNullException for a
				// missing required member is rethrown as a missing-member exception.
				try
				{
					return OraEmit.Instance.ConditionalInsertClause(keyword, conditionalItemBuilder?.Build() ?? conditionalItem, @else.Builder?.Build() ?? @else.Value, subQuery.Builder?.Build() ?? subQuery.Value);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
