/*
 * Represents a statistics DROP statement as an immutable syntax-tree node with five ordered
 * children: the DROP keyword, the statistics clause, an optional ON keyword, the temporary clause
 * and an optional collect expression. The internal constructors check the three required children
 * before storing them, while the serializer and error-node paths build instances without that
 * check. Tree walkers reach the children by slot index, and Copy and Replace rebuild the node
 * through TdEmit. The Serializer writes and reads the children in one fixed order. The nested
 * Builder holds editable copies of every child except Drop and turns them back into a node either
 * by copying its origin or by asking TdEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Answers ISqlStatisticsStat.StatisticsOperation with the fixed text DROP, whatever its
	/// children hold.
	/// </summary>
	public class TdDropStatisticsIndexAtEnd : SqlDataDefinitionLanguage, IT12DataAst, ISqlStatisticsStat
	{
		public readonly SqlKeyword Drop;
		public readonly TdStatisticsStat Statistics;
		/// <summary>
		/// On and IndexAll are Option values, so an absent keyword or expression is an empty option
		/// rather than null, and MemberValidation checks neither of them.
		/// </summary>
		public readonly Option<SqlKeyword> On;
		public readonly TdTemporary CollectOnTemporary;
		public readonly Option<TdCollectExpr> IndexAll;
		public const string NodeName = "DropStatisticsIndexAtEnd";
		/// <summary>
		/// Every constructor reads this field, so the static initializer, and with it
		/// TdLanguageServices.InitToken, is evaluated before any instance exists.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		private static TdDropStatisticsIndexAtEnd.NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key as the identifier of this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723624280233L;
		public string StatisticsOperation
		{
			get
			{
				return "DROP";
			}
		}
		[ExcludeFromCodeCoverage]
		internal TdDropStatisticsIndexAtEnd(SqlKeyword drop, TdStatisticsStat statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary, Option<TdCollectExpr> indexAll) : this((MemberValidation(drop, statistics, collectOnTemporary) ? drop : null), statistics, on, collectOnTemporary, indexAll, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, TdStatisticsStat statistics, TdTemporary collectOnTemporary)
		{
			string text;
			if ((text = ((drop == null) ? "Drop" : ((statistics == null) ? "Statistics" : ((collectOnTemporary == null) ? "CollectOnTemporary" : null)))) != null)
			{
				throw new ArgumentNullException(text, "TdDropStatisticsIndexAtEnd must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected TdDropStatisticsIndexAtEnd(SqlKeyword drop, TdStatisticsStat statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary, Option<TdCollectExpr> indexAll, int __filler) : base(0)
		{
			_ = TdDropStatisticsIndexAtEnd.InitToken;
			this.Drop = drop;
			this.Statistics = statistics;
			this.On = on;
			this.CollectOnTemporary = collectOnTemporary;
			this.IndexAll = indexAll;
		}
		[ExcludeFromCodeCoverage]
		internal TdDropStatisticsIndexAtEnd(SqlKeyword drop, TdStatisticsStat statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary, Option<TdCollectExpr> indexAll, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(drop, statistics, collectOnTemporary) ? drop : null), statistics, on, collectOnTemporary, indexAll)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdDropStatisticsIndexAtEnd(ref LocationInfo locationInfo, SqlKeyword drop, TdStatisticsStat statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary, Option<TdCollectExpr> indexAll) : base(ref locationInfo, false)
		{
			_ = TdDropStatisticsIndexAtEnd.InitToken;
			this.Drop = drop;
			this.Statistics = statistics;
			this.On = on;
			this.CollectOnTemporary = collectOnTemporary;
			this.IndexAll = indexAll;
		}
		[ExcludeFromCodeCoverage]
		protected TdDropStatisticsIndexAtEnd(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = TdDropStatisticsIndexAtEnd.InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TdDropStatisticsIndexAtEnd(Sequence<PlainAtom> text) : base(text)
		{
			_ = TdDropStatisticsIndexAtEnd.InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TdDropStatisticsIndexAtEnd(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = TdDropStatisticsIndexAtEnd.InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected TdDropStatisticsIndexAtEnd(PlainAtom node) : base(node)
		{
			_ = TdDropStatisticsIndexAtEnd.InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.DropStatisticsIndexAtEnd;
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(this.Drop);
			case 1:
				return slot.Fill(this.Statistics);
			case 2:
				return this.On.Fill(ref slot);
			case 3:
				return slot.Fill(this.CollectOnTemporary);
			case 4:
				return this.IndexAll.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}
		[ExcludeFromCodeCoverage]
		public static Factory<TdDropStatisticsIndexAtEnd, TdDropStatisticsIndexAtEnd.Builder> Factory
		{
			get
			{
				// Creates the NodeFactory on first access and returns the cached instance
				// afterwards.
				return TdDropStatisticsIndexAtEnd.factory = (TdDropStatisticsIndexAtEnd.factory ?? new TdDropStatisticsIndexAtEnd.NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		public TdDropStatisticsIndexAtEnd Copy(TdStatisticsStat statistics = null, bool? on = null, TdTemporary collectOnTemporary = null, Option<TdCollectExpr>? indexAll = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdDropStatisticsIndexAtEnd @new = TdEmit.Instance.CreateDropStatisticsIndexAtEnd(this.Drop, statistics ?? this.Statistics, (on != null) ? (on.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.On : (Option<SqlKeyword>)Option.Empty) : this.On, collectOnTemporary ?? this.CollectOnTemporary, (indexAll != null) ? indexAll.Value : this.IndexAll);
			// Links the new node to this one through the copy tracker, using the given token
			// source.
			base.TrackCopy(@new, trackerTokenSource);
			return @new;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes every child, including both optional ones, through the replacer context and
			// builds a new node from the results via TdEmit.
			return TdEmit.Instance.CreateDropStatisticsIndexAtEnd(ctx.Apply<SqlKeyword>(this.Drop), ctx.Apply<TdStatisticsStat>(this.Statistics), ctx.Apply<SqlKeyword>(this.On), ctx.Apply<TdTemporary>(this.CollectOnTemporary), ctx.Apply<TdCollectExpr>(this.IndexAll));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return TdLanguageServices.Instance;
			}
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdDropStatisticsIndexAtEnd, TdDropStatisticsIndexAtEnd.Builder>
		{
			protected override TdDropStatisticsIndexAtEnd CreateErrorNode(ref LocationInfo location)
			{
				return new TdDropStatisticsIndexAtEnd(ref location);
			}
			protected override TdDropStatisticsIndexAtEnd CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdDropStatisticsIndexAtEnd(text);
			}
			public override TdDropStatisticsIndexAtEnd.Builder CreateBuilder(TdDropStatisticsIndexAtEnd node)
			{
				return new TdDropStatisticsIndexAtEnd.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdDropStatisticsIndexAtEnd>
		{

			public override long Key
			{
				get
				{
					return TdDropStatisticsIndexAtEnd.uniqueKey;
				}
			}
			protected override void WriteChildren(TdDropStatisticsIndexAtEnd node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Drop);
				ctx.Write<TdStatisticsStat>(node.Statistics);
				node.On.Serialize(ctx);
				ctx.Write<TdTemporary>(node.CollectOnTemporary);
				node.IndexAll.Serialize(ctx);
			}
			protected override TdDropStatisticsIndexAtEnd CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the five reads happen in the written
				// order. The non-validating constructor then stores them as read.
				return new TdDropStatisticsIndexAtEnd((SqlKeyword)ctx.Read(), (TdStatisticsStat)ctx.Read(), Option<SqlKeyword>.Read(ctx), (TdTemporary)ctx.Read(), Option<TdCollectExpr>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdDropStatisticsIndexAtEnd>
		{
			private BaseBuilder.Member<TdStatisticsStat> statistics;
			/// <summary>
			/// Nullable flag for the ON keyword: true adds it, false removes it, and null leaves
			/// the origin's value in place when building from an origin.
			/// </summary>
			private bool? on;
			private BaseBuilder.Member<TdTemporary> collectOnTemporary;
			private BaseBuilder.Member<TdCollectExpr> indexAll;
			public override int TypeId
			{
				get
				{
					return TdConstants.DropStatisticsIndexAtEnd;
				}
			}
			public TdStatisticsStat Statistics
			{
				get
				{
					return this.statistics.Value;
				}
				set
				{
					// Rejects null, so Statistics can only be replaced, never cleared.
					this.statistics.SetValue(value ?? throw new ArgumentNullException("value", "Statistics value can't be null."), this);
				}
			}
			public TBuilder GetStatisticsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdStatisticsStat where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdStatisticsStat, TNode, TBuilder>(factory, ref this.statistics);
			}
			public void SetStatisticsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdStatisticsStat
			{
				this.statistics.SetBuilder(builder, this);
			}
			public MemberProxy<TdStatisticsStat> GetStatisticsSlot()
			{
				// Returns a proxy over the statistics member field by reference, so reads and
				// writes through it reach this builder's own storage.
				return BaseBuilder.CreateMemberProxy<TdDropStatisticsIndexAtEnd.Builder, TdStatisticsStat>(this, builder => ref builder.statistics);
			}
			public bool? On
			{
				get
				{
					return this.on;
				}
				set
				{
					this.on = value;
					// Marks the builder modified after each assignment, including an assignment of
					// null.
					base.SetModified();
				}
			}
			public TdTemporary CollectOnTemporary
			{
				get
				{
					return this.collectOnTemporary.Value;
				}
				set
				{
					// Rejects null in the same way as Statistics, because CollectOnTemporary is a
					// required child of the node.
					this.collectOnTemporary.SetValue(value ?? throw new ArgumentNullException("value", "CollectOnTemporary value can't be null."), this);
				}
			}
			public TBuilder GetCollectOnTemporaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTemporary where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdTemporary, TNode, TBuilder>(factory, ref this.collectOnTemporary);
			}
			public void SetCollectOnTemporaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTemporary
			{
				this.collectOnTemporary.SetBuilder(builder, this);
			}
			public MemberProxy<TdTemporary> GetCollectOnTemporarySlot()
			{
				return BaseBuilder.CreateMemberProxy<TdDropStatisticsIndexAtEnd.Builder, TdTemporary>(this, builder => ref builder.collectOnTemporary);
			}
			public TdCollectExpr IndexAll
			{
				get
				{
					return this.indexAll.Value;
				}
				set
				{
					// Unlike Statistics and CollectOnTemporary, IndexAll accepts null here,
					// matching its optional slot in the node.
					this.indexAll.SetValue(value, this);
				}
			}
			public TBuilder GetIndexAllBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCollectExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdCollectExpr, TNode, TBuilder>(factory, ref this.indexAll);
			}
			public void SetIndexAllBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCollectExpr
			{
				this.indexAll.SetBuilder(builder, this);
			}
			public MemberProxy<TdCollectExpr> GetIndexAllSlot()
			{
				return BaseBuilder.CreateMemberProxy<TdDropStatisticsIndexAtEnd.Builder, TdCollectExpr>(this, builder => ref builder.indexAll);
			}
			protected override TdDropStatisticsIndexAtEnd BuildImpl()
			{
				// With an origin, the node comes from Origin.Copy, so Drop and any children left
				// untouched carry over. IndexAll is taken from a nested builder's result if one
				// exists, otherwise from the stored value. It is always passed as a supplied
				// option, so it replaces the origin's IndexAll.
				if (Origin != null)
				{
					return Origin.Copy(this.statistics.GetValue(), this.on, this.collectOnTemporary.GetValue(), new Option<TdCollectExpr>?(Option.New<TdCollectExpr>(this.indexAll.Builder?.Build() ?? this.indexAll.Value)), base.CopyTrackerToken);
				}
				TdDropStatisticsIndexAtEnd result;
				try
				{
					// Without an origin, TdEmit builds the node from the builder's members and
					// comments. A missing required member surfaces as ArgumentNullException and is
					// rethrown as the builder's missing-member exception.
					result = TdEmit.Instance.DropStatisticsIndexAtEnd(this.statistics.GetValue(), this.collectOnTemporary.GetValue(), this.on, this.indexAll.Builder?.Build() ?? this.indexAll.Value, base.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw base.GetMissingMemberException(e);
				}
				return result;
			}
			public Builder(TdDropStatisticsIndexAtEnd origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.statistics.Value = origin.Statistics;
					// on is set only when the origin has ON, and then always to true. Otherwise it
					// stays null, which Copy treats as keeping the origin's empty On.
					if (origin.On.HasValue)
					{
						this.on = new bool?(origin.On.HasValue);
					}
					this.collectOnTemporary.Value = origin.CollectOnTemporary;
					// IndexAll is copied only when present, so an empty option leaves the member
					// unset.
					if (origin.IndexAll.HasValue)
					{
						this.indexAll.Value = origin.IndexAll.Value;
					}
				}
			}
		}
	}
}
