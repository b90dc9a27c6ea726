/*
 * Defines an immutable syntax-tree node that holds an optional via operator, a required query
 * specification, an optional where keyword with an optional condition, and an optional union-all
 * part, together with its factory, serializer and mutable builder. The public constructors check
 * that the query specification is not null and then pass the values to the protected constructors,
 * which store them. Tree walks see the five children through GetSlot in a fixed order, and
 * Replace, the serializer and the builder keep that same order. Edits never change a node in
 * place: Copy, Replace and the builder each emit a new node through TdsEmit.
 */
namespace Miberia.T12Data.Script.Ast {
	using System;
	using System.Linq;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Serialization;
	
	public class TdsTptApplyQuerySpec : TdsExpr, ITptAst {
		public readonly Option<TdsTptViaOperator> ViaOperator;
		public readonly TdsTptQuerySpecification QuerySpec;
		public readonly Option<TdsKeyword> Where;
		public readonly Option<TdsExpr> Condition;
		public readonly Option<TdsTptUnionAll> UnionAll;
		public const string NodeName = "TptApplyQuerySpec";
		private static NodeFactory factory;
		
		/// <summary>
		/// Serialization key that the Serializer returns, so a stored node can be matched back to
		/// this node type.
		/// </summary>
		private const long uniqueKey = 639276723739116764L;
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsTptQuerySpecification querySpec) {
			if (querySpec == null) {
				throw new ArgumentNullException("QuerySpec", "TdsTptApplyQuerySpec must not contain null members.");
			}
			return true;
		}
		
		// Constructor for generating the default AST
		[ExcludeFromCodeCoverage]
		internal TdsTptApplyQuerySpec(Option<TdsTptViaOperator> viaOperator, TdsTptQuerySpecification querySpec, Option<TdsKeyword> @where, Option<TdsExpr> condition, Option<TdsTptUnionAll> unionAll) : this(MemberValidation(querySpec) ? viaOperator : default, querySpec, @where, condition, unionAll, 0) { }

		/// <summary>
		/// Runs the same query-specification check as the constructor above, then delegates to the
		/// customized-node constructor, which records the given location instead of passing 0 to
		/// the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptApplyQuerySpec(Option<TdsTptViaOperator> viaOperator, TdsTptQuerySpecification querySpec, Option<TdsKeyword> @where, Option<TdsExpr> condition, Option<TdsTptUnionAll> unionAll, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(querySpec) ? viaOperator : default, querySpec, @where, condition, unionAll) { }

		/// <summary>
		/// The unused __filler argument gives this constructor a different signature from the
		/// internal one above, so the check-free path can be reached from inside the class. The
		/// serializer uses it to rebuild nodes it reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptApplyQuerySpec(Option<TdsTptViaOperator> viaOperator, TdsTptQuerySpecification querySpec, Option<TdsKeyword> @where, Option<TdsExpr> condition, Option<TdsTptUnionAll> unionAll, int __filler) : base(0) {
			this.ViaOperator = viaOperator;
			this.QuerySpec = querySpec;
			this.Where = @where;
			this.Condition = condition;
			this.UnionAll = unionAll;
		}
		
		// Constructor for customized nodes
		[ExcludeFromCodeCoverage]
		protected TdsTptApplyQuerySpec(ref LocationInfo locationInfo, Option<TdsTptViaOperator> viaOperator, TdsTptQuerySpecification querySpec, Option<TdsKeyword> @where, Option<TdsExpr> condition, Option<TdsTptUnionAll> unionAll) : base(ref locationInfo, false) {
			this.ViaOperator = viaOperator;
			this.QuerySpec = querySpec;
			this.Where = @where;
			this.Condition = condition;
			this.UnionAll = unionAll;
		}
		
		// Constructor for error nodes
		[ExcludeFromCodeCoverage]
		protected TdsTptApplyQuerySpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		
		// Constructor for error nodes on the grammar level (without the locationInfo)
		[ExcludeFromCodeCoverage]
		protected internal TdsTptApplyQuerySpec(Sequence<PlainAtom> text) : base(text) {
		}
		
		// Constructor for missing nodes
		[ExcludeFromCodeCoverage]
		protected internal TdsTptApplyQuerySpec(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		
		// Protected constructor used for copy constructions and manualcopy constructions on the grammar level
		[ExcludeFromCodeCoverage]
		protected TdsTptApplyQuerySpec(PlainAtom node) : base(node) {
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptApplyQuerySpec; } }
		
		/// <summary>
		/// Maps child index 0 to 4 onto ViaOperator, QuerySpec, Where, Condition and UnionAll. This
		/// order must stay the same as SlotCount, Replace and the serializer. The optional members
		/// fill the slot through their Option, and QuerySpec fills it directly because it is always
		/// present. An index of 5 or more throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return ViaOperator.Fill(ref slot);
				case 1: return slot.Fill(QuerySpec);
				case 2: return Where.Fill(ref slot);
				case 3: return Condition.Fill(ref slot);
				case 4: return UnionAll.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		
		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptApplyQuerySpec, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// A null argument keeps the current member, so Copy(condition: x) changes only Condition.
		/// Where is a bool? rather than a keyword: null keeps the existing Where, true stores the
		/// Where keyword and false stores an empty Option. Because of the ?? on querySpec, a copy
		/// cannot clear the query specification. The new node is registered with the copy tracker
		/// before it is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptApplyQuerySpec Copy(Option<TdsTptViaOperator>? viaOperator = null, TdsTptQuerySpecification querySpec = null, bool? @where = null, Option<TdsExpr>? condition = null, Option<TdsTptUnionAll>? unionAll = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			TdsTptApplyQuerySpec newNode = TdsEmit.Instance.CreateTptApplyQuerySpec((viaOperator == null) ? ViaOperator : viaOperator.Value, querySpec ?? QuerySpec, @where == null ? Where : (@where.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Where : (Option<TdsKeyword>)Option.Empty), (condition == null) ? Condition : condition.Value, (unionAll == null) ? UnionAll : unionAll.Value);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TdsEmit.Instance.CreateTptApplyQuerySpec(ctx.Apply(this.ViaOperator), ctx.Apply(this.QuerySpec), ctx.Apply(this.Where), ctx.Apply(this.Condition), ctx.Apply(this.UnionAll));
		}
		
		[ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<TdsTptApplyQuerySpec, Builder> {
			protected override TdsTptApplyQuerySpec CreateErrorNode(ref LocationInfo location) {
				return new TdsTptApplyQuerySpec(ref location);
			}
			
			protected override TdsTptApplyQuerySpec CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdsTptApplyQuerySpec(text);
			}
			
			public override Builder CreateBuilder(TdsTptApplyQuerySpec node) {
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<TdsTptApplyQuerySpec> {
			public override long Key {
				get { return uniqueKey; }
			}
			
			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(TdsTptApplyQuerySpec node, SerializerContext ctx) {
				node.ViaOperator.Serialize(ctx);
				ctx.Write(node.QuerySpec);
				node.Where.Serialize(ctx);
				node.Condition.Serialize(ctx);
				node.UnionAll.Serialize(ctx);
			}
			
			/// <summary>
			/// Reads the five children in the order they were written and builds the node with the
			/// filler constructor.
			/// </summary>
			protected override TdsTptApplyQuerySpec CreateObject(SerializerContext ctx) {
				Option<TdsTptViaOperator> viaOperator = Option<TdsTptViaOperator>.Read(ctx);
				TdsTptQuerySpecification querySpec = (TdsTptQuerySpecification)ctx.Read();
				Option<TdsKeyword> @where = Option<TdsKeyword>.Read(ctx);
				Option<TdsExpr> condition = Option<TdsExpr>.Read(ctx);
				Option<TdsTptUnionAll> unionAll = Option<TdsTptUnionAll>.Read(ctx);
				return new TdsTptApplyQuerySpec(viaOperator, querySpec, @where, condition, unionAll, 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptApplyQuerySpec> {
			/// <summary>
			/// Each member can hold either a finished value or a nested builder; BuildImpl prefers
			/// the builder's output when one is set.
			/// </summary>
			private BaseBuilder.Member<TdsTptViaOperator> viaOperator;
			private BaseBuilder.Member<TdsTptQuerySpecification> querySpec;
			/// <summary>
			/// Stored as a flag rather than a keyword node, using the same null, true and false
			/// meanings as Copy.
			/// </summary>
			private bool? @where;
			private BaseBuilder.Member<TdsExpr> condition;
			private BaseBuilder.Member<TdsTptUnionAll> unionAll;
			
			/// <summary>
			/// Starts from a copy of the origin's members. Where becomes true only when the origin
			/// has the keyword and otherwise stays null, and null means "unchanged" when the node
			/// is built from an origin.
			/// </summary>
			public Builder(TdsTptApplyQuerySpec origin = null) : base(origin) {
				if (origin != null) {
					if (origin.ViaOperator.HasValue) {
						this.viaOperator.Value = origin.ViaOperator.Value;
					}
					this.querySpec.Value = origin.QuerySpec;
					if (origin.Where.HasValue) {
						this.where = origin.Where.HasValue;
					}
					if (origin.Condition.HasValue) {
						this.condition.Value = origin.Condition.Value;
					}
					if (origin.UnionAll.HasValue) {
						this.unionAll.Value = origin.UnionAll.Value;
					}
				}
			}
			
			public override int TypeId { get { return TdsConstants.TptApplyQuerySpec; } }
			
			public TdsTptViaOperator ViaOperator {
				get {
					return viaOperator.Value;
				}
				set {
					viaOperator.SetValue(value, this);
				}
			}
			
			public TBuilder GetViaOperatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptViaOperator where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsTptViaOperator, TNode, TBuilder>(factory, ref viaOperator);
			}
			
			public void SetViaOperatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptViaOperator
			{
				viaOperator.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdsTptViaOperator> GetViaOperatorSlot() {
				return CreateMemberProxy<Builder, TdsTptViaOperator>(this, (Builder builder) => ref builder.viaOperator);
			}
			
			public TdsTptQuerySpecification QuerySpec {
				get {
					return querySpec.Value;
				}
				set {
					// Rejects null straight away, because the query specification is the node's
					// only required member.
					querySpec.SetValue(value ?? throw new ArgumentNullException("value", "QuerySpec value can't be null."), this);
				}
			}
			
			public TBuilder GetQuerySpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptQuerySpecification where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsTptQuerySpecification, TNode, TBuilder>(factory, ref querySpec);
			}
			
			public TdsTptQuerySpecification.Builder GetQuerySpecBuilder() {
				return GetQuerySpecBuilder<TdsTptQuerySpecification, TdsTptQuerySpecification.Builder>(TdsTptQuerySpecification.Factory);
			}
			
			public void SetQuerySpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptQuerySpecification
			{
				querySpec.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdsTptQuerySpecification> GetQuerySpecSlot() {
				return CreateMemberProxy<Builder, TdsTptQuerySpecification>(this, (Builder builder) => ref builder.querySpec);
			}
			
			public bool? Where {
				get {
					return where;
				}
				set {
					// Where is a plain field and not a builder member, so it must report the
					// change itself through SetModified.
					this.where = value;
					SetModified();
				}
			}
			
			public TdsExpr Condition {
				get {
					return condition.Value;
				}
				set {
					condition.SetValue(value, this);
				}
			}
			
			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsExpr, TNode, TBuilder>(factory, ref condition);
			}
			
			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr
			{
				condition.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdsExpr> GetConditionSlot() {
				return CreateMemberProxy<Builder, TdsExpr>(this, (Builder builder) => ref builder.condition);
			}
			
			public TdsTptUnionAll UnionAll {
				get {
					return unionAll.Value;
				}
				set {
					unionAll.SetValue(value, this);
				}
			}
			
			public TBuilder GetUnionAllBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptUnionAll where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsTptUnionAll, TNode, TBuilder>(factory, ref unionAll);
			}
			
			public TdsTptUnionAll.Builder GetUnionAllBuilder() {
				return GetUnionAllBuilder<TdsTptUnionAll, TdsTptUnionAll.Builder>(TdsTptUnionAll.Factory);
			}
			
			public void SetUnionAllBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptUnionAll
			{
				unionAll.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdsTptUnionAll> GetUnionAllSlot() {
				return CreateMemberProxy<Builder, TdsTptUnionAll>(this, (Builder builder) => ref builder.unionAll);
			}
			protected override TdsTptApplyQuerySpec BuildImpl() {
				// With an origin, the node is built through Copy so copy tracking is kept. Each
				// optional member is wrapped in an Option taken from its nested builder's output,
				// or from its stored value when no builder is set.
				if (Origin != null) 
					return Origin.Copy(Option.New<TdsTptViaOperator>(viaOperator.Builder?.Build() ?? viaOperator.Value), querySpec.GetValue() , this.where, Option.New<TdsExpr>(condition.Builder?.Build() ?? condition.Value), Option.New<TdsTptUnionAll>(unionAll.Builder?.Build() ?? unionAll.Value), CopyTrackerToken);
				// Without an origin, the node is built from scratch with the builder's comments
				// attached. QuerySpec goes first here, unlike in the slot order.
				try {
					return TdsEmit.Instance.TptApplyQuerySpec(querySpec.GetValue() , viaOperator.Builder?.Build() ?? viaOperator.Value, @where, condition.Builder?.Build() ?? condition.Value, unionAll.Builder?.Build() ?? unionAll.Value, Comments);
				} catch (ArgumentNullException ex) {
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
	
}
