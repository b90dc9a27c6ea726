/*
 * Defines an immutable syntax-tree node with an optional signed string value expression, an
 * optional signed factor and a required factor, plus the support the tree framework uses around
 * it. Validating constructors check that Factor is present before storing the children. Other
 * constructors build childless error nodes from a location or raw text. GetSlot and SlotCount
 * expose the three children by index in declaration order, and the nested Serializer writes and
 * reads them in that same order. The nested Builder collects children, possibly from nested
 * builders, and produces a node either by copying an origin node or by calling the TdsEmit
 * factory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;


namespace Miberia.T12Data.Script.Ast
{
    #region Node Declaration
	public class TdsTptNumericValueExpression : TdsTptValueExpression {
		#region Children

		/// <summary>
		/// Optional child, exposed as slot 0; an empty Option means the expression has no signed
		/// string value part.
		/// </summary>
		public readonly Option<TdsTptStringValueExprWithSign> StringValueExpr; //opt

		public readonly Option<TdsTptFactorWithSign> FactorWithSign; //opt

		/// <summary>
		/// Required child, exposed as slot 2; the validating constructors reject null here.
		/// </summary>
		public readonly TdsTptFactor Factor;

		#endregion Children
 #region Node-type

		public const string NodeName = "TptNumericValueExpression";

		#endregion
#region Constructor

		/// <summary>
		/// Throws ArgumentNullException naming "Factor" when the factor is null and otherwise
		/// returns true, so it can sit inside a constructor-chaining expression; the default branch
		/// of the callers' ternary is therefore never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsTptFactor factor)
		{
			String nullName=null;
			       if(factor==null) nullName="Factor";
			if (nullName!=null) {
				throw new ArgumentNullException(nullName, "TdsTptNumericValueExpression must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Created by the Factory property on first access and reused after that.
		/// </summary>
		static private NodeFactory factory = null;

		/// <summary>
		/// Returned as the serializer's Key so the serialization framework can tie stored data to
		/// this node type.
		/// </summary>
		private const long uniqueKey=639276723739230416;

		/// <summary>
		/// MemberValidation runs while the chained call's arguments are evaluated, so a null factor
		/// throws before any base constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptNumericValueExpression(Option<TdsTptStringValueExprWithSign> stringValueExpr, Option<TdsTptFactorWithSign> factorWithSign, TdsTptFactor factor) : this(MemberValidation(factor) ? stringValueExpr : default, factorWithSign, factor, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTptNumericValueExpression(Option<TdsTptStringValueExprWithSign> stringValueExpr, Option<TdsTptFactorWithSign> factorWithSign, TdsTptFactor factor, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(factor) ? stringValueExpr : default, factorWithSign, factor) { }

		/// <summary>
		/// Stores the children without validation. The dummy __filler argument only gives this
		/// overload a signature distinct from the validating internal one, and the deserializer
		/// calls it directly with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptNumericValueExpression(Option<TdsTptStringValueExprWithSign> stringValueExpr, Option<TdsTptFactorWithSign> factorWithSign, TdsTptFactor factor, int __filler) : base(0) {
			StringValueExpr=stringValueExpr;
			FactorWithSign=factorWithSign;
			Factor=factor;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptNumericValueExpression(ref LocationInfo locationInfo, Option<TdsTptStringValueExprWithSign> stringValueExpr, Option<TdsTptFactorWithSign> factorWithSign,
			     TdsTptFactor factor
			) : base(ref locationInfo)  {
			StringValueExpr=stringValueExpr;
			FactorWithSign=factorWithSign;
			Factor=factor;
		}

		/// <summary>
		/// This and the following constructors create nodes without children, from a location, raw
		/// text or a single atom; the location-only form always passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptNumericValueExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptNumericValueExpression(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptNumericValueExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true ) {}

		[ExcludeFromCodeCoverage]
		protected TdsTptNumericValueExpression(PlainAtom node) : base(node) {}

		#endregion Constructor

		#region Element accessors

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.TptNumericValueExpression; }
		}

		/// <summary>
		/// Maps slot index to child: 0 and 1 fill from the optional children, and 2 from Factor.
		/// Any other index throws, so callers must stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return StringValueExpr.Fill(ref slot);
				case 1: return FactorWithSign.Fill(ref slot);
				case 2: return slot.Fill(Factor);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}

		#endregion Element accessors
 #region Node-factory

		/// <summary>
		/// Supplies error nodes to the factory framework and wraps existing nodes in a Builder for
		/// editing.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptNumericValueExpression, Builder>
		{
			protected override TdsTptNumericValueExpression CreateErrorNode(ref LocationInfo location)
			{
                return new TdsTptNumericValueExpression(ref location);
			}

			protected override TdsTptNumericValueExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
                return new TdsTptNumericValueExpression(text);
			}

			public override Builder CreateBuilder(TdsTptNumericValueExpression node)
			{
				return new Builder(node);
			}
		}

		#endregion Node-factory

		#region Factory access

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptNumericValueExpression, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion factory access

		#region Offspring generator

		/// <summary>
		/// A null argument keeps the current child, while a supplied Option, even an empty one,
		/// replaces it. For example, Copy(factor: f) keeps both optional children and swaps only
		/// the factor. The new node is registered through TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public TdsTptNumericValueExpression Copy(Option<TdsTptStringValueExprWithSign>? stringValueExpr = null, Option<TdsTptFactorWithSign>? factorWithSign = null, TdsTptFactor factor = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            TdsTptNumericValueExpression result = TdsEmit.Instance.CreateTptNumericValueExpression(stringValueExpr.HasValue?stringValueExpr.Value: StringValueExpr, factorWithSign.HasValue?factorWithSign.Value: FactorWithSign, factor ?? Factor);
            TrackCopy(result, trackerTokenSource);
            return result;
		}

		/// <summary>
		/// Rebuilds the node from each child after the replacer context has been applied to it,
		/// keeping the same slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
            return TdsEmit.Instance.CreateTptNumericValueExpression(ctx.Apply(StringValueExpr), ctx.Apply(FactorWithSign), ctx.Apply(Factor));
		}

		#endregion Offspring generator

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptNumericValueExpression>
		{
			public override long Key => uniqueKey;


			/// <summary>
			/// The write order must mirror the read order in CreateObject: string value option,
			/// then factor-with-sign option, then factor.
			/// </summary>
			protected override void WriteChildren(TdsTptNumericValueExpression node, SerializerContext ctx)
			{
				node.StringValueExpr.Serialize(ctx);
				node.FactorWithSign.Serialize(ctx);
				ctx.Write(node.Factor);
			}

			/// <summary>
			/// Arguments are evaluated left to right, so the children are read in the order
			/// WriteChildren wrote them; the unvalidated constructor is used.
			/// </summary>
			protected override TdsTptNumericValueExpression CreateObject(SerializerContext ctx)
			{
                return new TdsTptNumericValueExpression(Option<TdsTptStringValueExprWithSign>.Read(ctx), Option<TdsTptFactorWithSign>.Read(ctx), (TdsTptFactor)ctx.Read(), 0);
			}
		}

		#endregion Serializer

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptNumericValueExpression>
		{
			/// <summary>
			/// Copies each child of the origin into the builder; optional children absent in the
			/// origin stay unset.
			/// </summary>
			public Builder(TdsTptNumericValueExpression origin = null) : base(origin)
			{
				if(origin!=null&&origin.StringValueExpr.HasValue)
				    this.stringValueExpr.Value = origin.StringValueExpr.Value;
				if(origin!=null&&origin.FactorWithSign.HasValue)
				    this.factorWithSign.Value = origin.FactorWithSign.Value;
				if(origin!=null) this.factor.Value = origin.Factor;
			}

			public override int TypeId
			{
				get { return TdsConstants.TptNumericValueExpression; }
			}

			private Member<TdsTptStringValueExprWithSign> stringValueExpr;

			public TdsTptStringValueExprWithSign StringValueExpr
			{
				get { return stringValueExpr.Value; }
				set { stringValueExpr.SetValue(value,this); }
			}

			/// <summary>
			/// Returns a nested builder for this child through the base GetBuilder, so the child
			/// can be edited in place and built together with this node.
			/// </summary>
			public TBuilder GetStringValueExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptStringValueExprWithSign where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref stringValueExpr);
			}

			public void SetStringValueExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptStringValueExprWithSign {
				stringValueExpr.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptStringValueExprWithSign> GetStringValueExprSlot() {
				return CreateMemberProxy(this, x => ref x.stringValueExpr);
			}

			private Member<TdsTptFactorWithSign> factorWithSign;

			public TdsTptFactorWithSign FactorWithSign
			{
				get { return factorWithSign.Value; }
				set { factorWithSign.SetValue(value,this); }
			}

			public TBuilder GetFactorWithSignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptFactorWithSign where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref factorWithSign);
			}

			public void SetFactorWithSignBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptFactorWithSign {
				factorWithSign.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptFactorWithSign> GetFactorWithSignSlot() {
				return CreateMemberProxy(this, x => ref x.factorWithSign);
			}

			private Member<TdsTptFactor> factor;

			public TdsTptFactor Factor
			{
				get { return factor.Value; }
				// Rejects null immediately, because Factor is the only required child.
				set { factor.SetValue(value??throw new ArgumentNullException("value",@"Factor value can't be null."),this); }
			}

			public TBuilder GetFactorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptFactor where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref factor);
			}

			public void SetFactorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptFactor {
				factor.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptFactor> GetFactorSlot() {
				return CreateMemberProxy(this, x => ref x.factor);
			}

			/// <summary>
			/// When a child builder is set, its Build result takes precedence over the stored
			/// value. With an origin node the result is a tracked copy. Otherwise a new node is
			/// emitted, and a null-argument failure is rethrown as a missing-member error.
			/// </summary>
			protected override TdsTptNumericValueExpression BuildImpl()
			{
				if (Origin!=null) return Origin.Copy(
					stringValueExpr: Option.New(((IBuilder<TdsTptStringValueExprWithSign>)stringValueExpr.Builder)?.Build()??stringValueExpr.Value),
					factorWithSign: Option.New(((IBuilder<TdsTptFactorWithSign>)factorWithSign.Builder)?.Build()??factorWithSign.Value),
					factor: factor.GetValue(),
					trackerTokenSource: CopyTrackerToken
				);
				try {
					return TdsEmit.Instance.TptNumericValueExpression(
						factor.GetValue(),
						((IBuilder<TdsTptStringValueExprWithSign>)stringValueExpr.Builder)?.Build()??stringValueExpr.Value,
						((IBuilder<TdsTptFactorWithSign>)factorWithSign.Builder)?.Build()??factorWithSign.Value
					);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion Builder
	}
#endregion
}
