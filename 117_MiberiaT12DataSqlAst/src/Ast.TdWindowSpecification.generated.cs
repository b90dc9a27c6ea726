/*
 * An abstract-syntax-tree node for a SQL window specification. It extends the ANSI window
 * specification with one extra optional member, WithTies, held between the ORDER BY clause and the
 * frame clause. The public constructors require both parenthesis punctuators and then forward to
 * the base, which stores every other member. GetSlot, Replace and the nested Serializer all visit
 * the same seven members in the same order: lpar, existing window name, partition, order by, with
 * ties, frame, rpar. New nodes come from Copy or from the nested Builder, and both go through
 * TdEmit; a Builder either copies its origin node or emits a fresh one.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast {
	public class TdWindowSpecification: Miberia.AnsiSql.AST.SqlWindowSpecification {
		/// <summary>
		/// The attribute names OrderByClause, and this member sits right after it in slot order
		/// (index 4, after OrderByClause at 3). It is the only member this class adds on top of the
		/// base specification.
		/// </summary>
		[AfterAttribute("OrderByClause")]
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithTies> WithTies;
		public const string NodeName = "WindowSpecification";
		
		/// <summary>
		/// A constructor initializer cannot hold statements, so validation runs inside the argument
		/// expression. MemberValidation either throws or returns true, so the conditional always
		/// passes lpar on. The trailing 0 only selects the protected overload, which does no
		/// checking of its own.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdWindowSpecification(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> existingWindowName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowPartitioning> partitionClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowOrdering> orderByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithTies> withTies, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause> frameClause, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		: this(MemberValidation(lpar, rpar) ? lpar : null, existingWindowName, partitionClause, orderByClause, withTies, frameClause, rpar, 0) { }
		
		/// <summary>
		/// Only the two punctuators are checked. Optional members are Option values and may be
		/// empty. Lpar is tested first, so when both are null the exception names "Lpar".
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlPunctuator rpar) {
			string memberName =
				 lpar == null ? "Lpar" :
				 rpar == null ? "Rpar" :
				 null;
			
			// A non-null name means one of the required punctuators was missing. That name becomes
			// the ParamName of the exception.
			if(memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "TdWindowSpecification must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The unused int parameter only makes this signature differ from the internal overload.
		/// The base receives every member except withTies, because it has no such member, so
		/// WithTies is assigned here after the base constructor returns.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdWindowSpecification(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> existingWindowName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowPartitioning> partitionClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowOrdering> orderByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithTies> withTies, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause> frameClause, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
		: base(lpar, existingWindowName, partitionClause, orderByClause, frameClause, rpar, 0) {
			
			// The discarded read touches InitToken. The static constructor sets it from
			// TdLanguageServices.InitToken, which ties this type's initialization to that of the
			// language services.
			_ = TdWindowSpecification.InitToken;
			this.WithTies = withTies;
		}
		
		/// <summary>
		/// This is the location-aware twin of the first constructor. It runs the same null check on
		/// the punctuators, then forwards to the protected overload, whose ref location parameter
		/// comes first to tell the two signatures apart.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdWindowSpecification(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> existingWindowName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowPartitioning> partitionClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowOrdering> orderByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithTies> withTies, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause> frameClause, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, existingWindowName, partitionClause, orderByClause, withTies, frameClause, rpar) { }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdWindowSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> existingWindowName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowPartitioning> partitionClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowOrdering> orderByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithTies> withTies, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause> frameClause, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		: base(ref locationInfo, lpar, existingWindowName, partitionClause, orderByClause, frameClause, rpar) {
			
			_ = TdWindowSpecification.InitToken;
			this.WithTies = withTies;
		}
		
		/// <summary>
		/// This constructor builds an error-flagged node from a location alone. WithTies is never
		/// assigned here and keeps its default value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdWindowSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) {
			
			_ = TdWindowSpecification.InitToken;
		}
		
		/// <summary>
		/// This constructor builds the node from raw text atoms; NodeFactory uses it for error
		/// nodes made from text.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdWindowSpecification(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		: base(text) {
			
			_ = TdWindowSpecification.InitToken;
		}
		
		/// <summary>
		/// It always passes isError as true to the base. NodeFactory uses it when an error node has
		/// only a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdWindowSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo)
		: base(ref locationInfo, true) {
			
			_ = TdWindowSpecification.InitToken;
		}
		
		/// <summary>
		/// This constructor wraps a single plain atom through the base constructor. No members are
		/// set here, so WithTies keeps its default value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdWindowSpecification(Zenletia.Common.AST.PlainAtom node)
		: base(node) {
			
			_ = TdWindowSpecification.InitToken;
		}
		
		/// <returns><see cref="TdConstants.WindowSpecification"/></returns>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.WindowSpecification;
		
		/// <summary>
		/// Maps a slot index to a member, in the same order the serializer writes them. Required
		/// punctuators fill the slot directly, while optional members fill it through their Option.
		/// Any index outside 0 to 6 throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			
		switch (index) {
			case 0: return slot.Fill(Lpar);
			case 1: return this.ExistingWindowName.Fill(ref slot);
			case 2: return this.PartitionClause.Fill(ref slot);
			case 3: return this.OrderByClause.Fill(ref slot);
			// WithTies is inserted at index 4, so the frame clause and rpar sit one slot later
			// than the ANSI members alone would put them.
			case 4: return this.WithTies.Fill(ref slot);
			case 5: return this.FrameClause.Fill(ref slot);
			case 6: return slot.Fill(Rpar);

			default: throw new System.ArgumentException("Index out of bounds");
		}}
		
		/// <summary>
		/// Seven slots: two punctuators plus five optional members. This must match the highest
		/// case in GetSlot plus one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;
		
		//---------------------------------------------------------------------
		//  Factory
		//---------------------------------------------------------------------

		private static NodeFactory factory;

		/// <summary>
		/// The factory is created on first access and cached in the static field for later calls.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdWindowSpecification, TdWindowSpecification.Builder> Factory => factory ?? (factory = new TdWindowSpecification.NodeFactory());

		/// <summary>
		/// It creates error nodes through the two error constructors, and creates builders that
		/// take an existing node as their origin.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Zenletia.Common.AST.Factory<TdWindowSpecification, TdWindowSpecification.Builder> {
			protected override TdWindowSpecification CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
				return new TdWindowSpecification(ref location);
			}
			
			protected override TdWindowSpecification CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
				return new TdWindowSpecification(text);
			}
			
			public override TdWindowSpecification.Builder CreateBuilder(TdWindowSpecification node) {
				return new TdWindowSpecification.Builder(node);
			}
		}

		/// <summary>
		/// Each nullable argument left at null keeps this node's current member. Any supplied
		/// Option, even an empty one, replaces that member. For example, Copy(withTies: x) keeps
		/// the name, partition, order and frame and swaps only WithTies. Lpar and Rpar are always
		/// reused from this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdWindowSpecification Copy(System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>> existingWindowName = default, System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowPartitioning>> partitionClause = default, System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowOrdering>> orderByClause = default, System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithTies>> withTies = default, System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause>> frameClause = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			TdWindowSpecification copy = TdEmit.Instance.CreateWindowSpecification(lpar: Lpar, existingWindowName: existingWindowName == null ? ExistingWindowName: existingWindowName.Value, partitionClause: partitionClause == null ? PartitionClause: partitionClause.Value, orderByClause: orderByClause == null ? OrderByClause: orderByClause.Value, withTies: withTies == null ? WithTies: withTies.Value, frameClause: frameClause == null ? FrameClause: frameClause.Value, rpar: Rpar);
			
			// Records the new node as a copy of this one, using the optional tracker token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		/// <summary>
		/// Runs the replacer context over every member, punctuators included, in slot order, and
		/// emits a new node from the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) {
			return TdEmit.Instance.CreateWindowSpecification(ctx.Apply(Lpar), ctx.Apply(ExistingWindowName), ctx.Apply(PartitionClause), ctx.Apply(OrderByClause), ctx.Apply(WithTies), ctx.Apply(FrameClause), ctx.Apply(Rpar));
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services => Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
		/// <summary>
		/// The export attribute publishes this serializer as an ISerializerDelegate. Its Key tells
		/// this node type apart from others.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TdWindowSpecification> {
			public override long Key => TdWindowSpecification.uniqueKey;
			
			/// <summary>
			/// The write order here must match the read order in CreateObject, member for member.
			/// Otherwise the stream would be read back into the wrong members.
			/// </summary>
			protected override void WriteChildren(TdWindowSpecification node, SerializerContext ctx) {
				ctx.Write(node.Lpar);
				node.ExistingWindowName.Serialize(ctx);
				node.PartitionClause.Serialize(ctx);
				node.OrderByClause.Serialize(ctx);
				node.WithTies.Serialize(ctx);
				node.FrameClause.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			
			protected override TdWindowSpecification CreateObject(SerializerContext ctx) {
				// The trailing 0 selects the protected constructor. Punctuators read from the
				// stream go to the base without passing through MemberValidation.
				return new TdWindowSpecification((Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowPartitioning>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlWindowOrdering>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithTies>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWindowFrameClause>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// This is the value returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723624344777L;
		/// <summary>
		/// This class is public as an implementation artifact.
		/// Do not use it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdWindowSpecification> {
			/// <summary>
			/// The builder keeps one Member per optional field, each able to hold a value or a
			/// nested builder. Lpar and Rpar have no Member here: the origin path reuses the
			/// origin's punctuators, and the fresh path does not pass any to TdEmit.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> existingWindowName;
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.ISqlWindowPartitioning> partitionClause;
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.ISqlWindowOrdering> orderByClause;
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlWithTies> withTies;
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlWindowFrameClause> frameClause;
			
			/// <summary>
			/// Static accessors are cached the first time a Get…Slot method is called. Each returns
			/// a ref to its builder field, so one delegate serves every Builder instance.
			/// </summary>
			private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlName, Builder> existingWindowNameAccessor;
			private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.ISqlWindowPartitioning, Builder> partitionClauseAccessor;
			private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.ISqlWindowOrdering, Builder> orderByClauseAccessor;
			private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlWithTies, Builder> withTiesAccessor;
			private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlWindowFrameClause, Builder> frameClauseAccessor;
			
			/// <summary>
			/// Only members that hold a value in the origin are copied. Members whose Option is
			/// empty stay at their default in the builder.
			/// </summary>
			public Builder(TdWindowSpecification origin = null) : base(origin) {
				if(origin != null) {
					if (origin.ExistingWindowName.HasValue) {
						existingWindowName.Value = origin.ExistingWindowName.Value;
					}
					if (origin.PartitionClause.HasValue) {
						partitionClause.Value = origin.PartitionClause.Value;
					}
					if (origin.OrderByClause.HasValue) {
						orderByClause.Value = origin.OrderByClause.Value;
					}
					if (origin.WithTies.HasValue) {
						withTies.Value = origin.WithTies.Value;
					}
					if (origin.FrameClause.HasValue) {
						frameClause.Value = origin.FrameClause.Value;
					}
				}
			}
			
			/// <summary>
			/// Same type constant that the node reports through AstType.
			/// </summary>
			public override int TypeId => TdConstants.WindowSpecification;
			/// <summary>
			/// The setter goes through Member.SetValue with this builder passed along. The getter
			/// returns only the stored value, not anything a nested builder would produce.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlName ExistingWindowName {
				get => existingWindowName.Value;
				set => existingWindowName.SetValue(value, this);
			}
			/// <summary>Returns the builder of the member. If it is null, it instantiates it using the factory. The instance may be a copy of the original node.</summary>
			public TBuilder GetExistingWindowNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref existingWindowName);
			
			/// <summary>Forces the use of the given builder for the member.</summary>
			public void SetExistingWindowNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName => existingWindowName.SetBuilder(builder, this);
			
			/// <summary>
			/// Returns a proxy over this builder's existing-window-name Member, reached through the
			/// cached ref accessor.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetExistingWindowNameSlot() {
				return CreateMemberProxy(this, existingWindowNameAccessor ??= (Builder builder) => ref builder.existingWindowName);
			}
			
			public Miberia.AnsiSql.AST.ISqlWindowPartitioning PartitionClause {
				get => partitionClause.Value;
				set => partitionClause.SetValue(value, this);
			}
			/// <summary>Returns the builder of the member. If it is null, it instantiates it using the factory. The instance may be a copy of the original node.</summary>
			public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, Miberia.AnsiSql.AST.ISqlWindowPartitioning where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.ISqlWindowPartitioning, TNode, TBuilder>(factory, ref partitionClause);
			
			/// <summary>Forces the use of the given builder for the member.</summary>
			public void SetPartitionClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, Miberia.AnsiSql.AST.ISqlWindowPartitioning => partitionClause.SetBuilder(builder, this);
			
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.ISqlWindowPartitioning> GetPartitionClauseSlot() {
				return CreateMemberProxy(this, partitionClauseAccessor ??= (Builder builder) => ref builder.partitionClause);
			}
			
			public Miberia.AnsiSql.AST.ISqlWindowOrdering OrderByClause {
				get => orderByClause.Value;
				set => orderByClause.SetValue(value, this);
			}
			/// <summary>Returns the builder of the member. If it is null, it instantiates it using the factory. The instance may be a copy of the original node.</summary>
			public TBuilder GetOrderByClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, Miberia.AnsiSql.AST.ISqlWindowOrdering where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.ISqlWindowOrdering, TNode, TBuilder>(factory, ref orderByClause);
			
			/// <summary>Forces the use of the given builder for the member.</summary>
			public void SetOrderByClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, Miberia.AnsiSql.AST.ISqlWindowOrdering => orderByClause.SetBuilder(builder, this);
			
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.ISqlWindowOrdering> GetOrderByClauseSlot() {
				return CreateMemberProxy(this, orderByClauseAccessor ??= (Builder builder) => ref builder.orderByClause);
			}
			
			/// <summary>
			/// Exposes the extra WithTies member with the same pattern used for the inherited
			/// members.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlWithTies WithTies {
				get => withTies.Value;
				set => withTies.SetValue(value, this);
			}
			/// <summary>Returns the builder of the member. If it is null, it instantiates it using the factory. The instance may be a copy of the original node.</summary>
			public TBuilder GetWithTiesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlWithTies where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlWithTies, TNode, TBuilder>(factory, ref withTies);
			
			/// <summary>Forces the use of the given builder for the member.</summary>
			public void SetWithTiesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlWithTies => withTies.SetBuilder(builder, this);
			
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlWithTies> GetWithTiesSlot() {
				return CreateMemberProxy(this, withTiesAccessor ??= (Builder builder) => ref builder.withTies);
			}
			
			public Miberia.AnsiSql.AST.SqlWindowFrameClause FrameClause {
				get => frameClause.Value;
				set => frameClause.SetValue(value, this);
			}
			/// <summary>Returns the builder of the member. If it is null, it instantiates it using the factory. The instance may be a copy of the original node.</summary>
			public TBuilder GetFrameClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlWindowFrameClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlWindowFrameClause, TNode, TBuilder>(factory, ref frameClause);
			
			/// <summary>Returns the builder of the member. If it is null, it instantiates it. The instance may be a copy of the original node.</summary>
			public Miberia.AnsiSql.AST.SqlWindowFrameClause.Builder GetFrameClauseBuilder() => GetFrameClauseBuilder(Miberia.AnsiSql.AST.SqlWindowFrameClause.Factory);
			
			/// <summary>Forces the use of the given builder for the member.</summary>
			public void SetFrameClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlWindowFrameClause => frameClause.SetBuilder(builder, this);
			
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlWindowFrameClause> GetFrameClauseSlot() {
				return CreateMemberProxy(this, frameClauseAccessor ??= (Builder builder) => ref builder.frameClause);
			}
			
			/// <summary>
			/// There are two paths. With an origin, Copy is called with every member wrapped in
			/// Option.New, so the copy uses the builder's members rather than the origin's, while
			/// it still reuses the origin's punctuators. Without an origin, a fresh node is emitted
			/// together with the builder's comments.
			/// </summary>
			protected override TdWindowSpecification BuildImpl() {
				if(Origin != null) {
					// For each member, a nested builder's Build result takes precedence. The
					// stored Value is used when there is no builder or the builder yields null.
					return Origin.Copy(existingWindowName: Zenletia.Common.AST.Option.New(((IBuilder<Miberia.AnsiSql.AST.SqlName>)existingWindowName.Builder)?.Build() ?? existingWindowName.Value), partitionClause: Zenletia.Common.AST.Option.New(((IBuilder<Miberia.AnsiSql.AST.ISqlWindowPartitioning>)partitionClause.Builder)?.Build() ?? partitionClause.Value), orderByClause: Zenletia.Common.AST.Option.New(((IBuilder<Miberia.AnsiSql.AST.ISqlWindowOrdering>)orderByClause.Builder)?.Build() ?? orderByClause.Value), withTies: Zenletia.Common.AST.Option.New(((IBuilder<Miberia.AnsiSql.AST.SqlWithTies>)withTies.Builder)?.Build() ?? withTies.Value), frameClause: Zenletia.Common.AST.Option.New(((IBuilder<Miberia.AnsiSql.AST.SqlWindowFrameClause>)frameClause.Builder)?.Build() ?? frameClause.Value), trackerTokenSource: CopyTrackerToken);
				}
				
				try {
					// This path does not go through Copy; TdEmit.WindowSpecification is called
					// with the resolved members and the builder's comments.
					return TdEmit.Instance.WindowSpecification(existingWindowName: ((IBuilder<Miberia.AnsiSql.AST.SqlName>)existingWindowName.Builder)?.Build() ?? existingWindowName.Value, partitionClause: ((IBuilder<Miberia.AnsiSql.AST.ISqlWindowPartitioning>)partitionClause.Builder)?.Build() ?? partitionClause.Value, orderByClause: ((IBuilder<Miberia.AnsiSql.AST.ISqlWindowOrdering>)orderByClause.Builder)?.Build() ?? orderByClause.Value, withTies: ((IBuilder<Miberia.AnsiSql.AST.SqlWithTies>)withTies.Builder)?.Build() ?? withTies.Value, frameClause: ((IBuilder<Miberia.AnsiSql.AST.SqlWindowFrameClause>)frameClause.Builder)?.Build() ?? frameClause.Value, comments: Comments);
				} catch (System.ArgumentNullException e) {
					// A null-argument failure during emission is rethrown as the builder's
					// missing-member exception built from it.
					throw GetMissingMemberException(e);
				}
			}
		}
		/// <summary>
		/// This static field has no use beyond the read in each constructor. Its static constructor
		/// copies the language services' token into it.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		static TdWindowSpecification() {
			Miberia.T12Data.Sql.Ast.TdWindowSpecification.InitToken = Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;
		}
	}
}
