/*
 * Defines an immutable syntax-tree node made of an Of keyword, an optional Operator keyword and an
 * operator name, with the constructors, slot access, copying, serialization and builder the tree
 * framework expects. Validating constructors check Of and OperatorName before storing them.
 * GetSlot, the Serializer and the constructors all use the order Of, Operator, OperatorName. The
 * Builder tracks the optional keyword only as a nullable flag, which Copy turns back into a
 * keyword or an empty option.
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
	public class TdsTptOfOperator : TdsCompound, ITptAst, IScriptTopLevelElement {
		#region Children

		public readonly TdsKeyword Of; //atom

		/// <summary>
		/// Optional keyword; Copy and the builder represent its presence as a bool? rather than as
		/// the keyword itself.
		/// </summary>
		public readonly Option<TdsKeyword> Operator; //opt //atom

		public readonly TdsSingleAccess OperatorName;

		#endregion Children
 #region Node-type

		public const string NodeName = "TptOfOperator";

		#endregion
#region Constructor

		static private NodeFactory factory = null;

		/// <summary>
		/// Returned as the serializer's Key to tie stored data to this node type.
		/// </summary>
		private const long uniqueKey=639276723739232461;

		/// <summary>
		/// MemberValidation runs while the chained call's arguments are evaluated, so a null Of or
		/// OperatorName throws before any base constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptOfOperator(TdsKeyword of, Option<TdsKeyword> @operator, TdsSingleAccess operatorName) : this(
			MemberValidation(of, operatorName)?of:null,
			@operator, operatorName, 0) {}

		/// <summary>
		/// Checks Of before OperatorName and reports only the first null it finds; with both null,
		/// the exception names "Of".
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword of, TdsSingleAccess operatorName)
		{
			String nullName=null;
			       if(of==null) nullName="Of";
			else if(operatorName==null) nullName="OperatorName";
			if (nullName!=null) {
				throw new ArgumentNullException(nullName, "TdsTptOfOperator must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the children without validation and is used by the deserializer; __filler only
		/// separates this signature from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptOfOperator(TdsKeyword of, Option<TdsKeyword> @operator, TdsSingleAccess operatorName, int __filler) : base(0) {
			Of=of;
			Operator=@operator;
			OperatorName=operatorName;
		}

		[ExcludeFromCodeCoverage]
		internal TdsTptOfOperator(TdsKeyword of, Option<TdsKeyword> @operator, TdsSingleAccess operatorName,
			   ref LocationInfo locationInfo
			) : this(ref locationInfo, MemberValidation(of, operatorName)?of:null, @operator, operatorName) {}

		[ExcludeFromCodeCoverage]
		protected TdsTptOfOperator(ref LocationInfo locationInfo, TdsKeyword of, Option<TdsKeyword> @operator, TdsSingleAccess operatorName) : base(ref locationInfo) {
			Of=of;
			Operator=@operator;
			OperatorName=operatorName;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptOfOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptOfOperator(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptOfOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true ) {}

		[ExcludeFromCodeCoverage]
		protected TdsTptOfOperator(PlainAtom node) : base(node) {}

		#endregion Constructor

		#region Element accessors

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.TptOfOperator; }
		}

		/// <summary>
		/// Slot 0 is Of, slot 1 the optional Operator and slot 2 OperatorName; any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(Of);
				case 1: return Operator.Fill(ref slot);
				case 2: return slot.Fill(OperatorName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}

		#endregion Element accessors
 #region Node-factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptOfOperator, Builder>
		{
			protected override TdsTptOfOperator CreateErrorNode(ref LocationInfo location)
			{
                return new TdsTptOfOperator(ref location);
			}

			protected override TdsTptOfOperator CreateErrorNode(Sequence<PlainAtom> text)
			{
                return new TdsTptOfOperator(text);
			}

			public override Builder CreateBuilder(TdsTptOfOperator node)
			{
				return new Builder(node);
			}
		}

		#endregion Node-factory

		#region Factory access

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptOfOperator, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion factory access

		#region Offspring generator

		[ExcludeFromCodeCoverage]
        public TdsTptOfOperator Copy(bool? @operator = null, TdsSingleAccess operatorName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            TdsTptOfOperator result = TdsEmit.Instance.CreateTptOfOperator(Of, @operator.HasValue? @operator.Value?(Option<TdsKeyword>)(TdsKeyword)Keyword.Operator: Option.Empty: Operator, operatorName ?? OperatorName);
            TrackCopy(result, trackerTokenSource);
            return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
            return TdsEmit.Instance.CreateTptOfOperator(ctx.Apply(Of), ctx.Apply(Operator), ctx.Apply(OperatorName));
		}

		#endregion Offspring generator

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptOfOperator>
		{
			public override long Key => uniqueKey;


			/// <summary>
			/// Must mirror CreateObject's read order: Of, then the Operator option, then
			/// OperatorName.
			/// </summary>
			protected override void WriteChildren(TdsTptOfOperator node, SerializerContext ctx)
			{
				ctx.Write(node.Of);
				node.Operator.Serialize(ctx);
				ctx.Write(node.OperatorName);
			}

			protected override TdsTptOfOperator CreateObject(SerializerContext ctx)
			{
                return new TdsTptOfOperator((TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), (TdsSingleAccess)ctx.Read(), 0);
			}
		}

		#endregion Serializer

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptOfOperator>
		{
			/// <summary>
			/// Records true only when the origin has an Operator keyword; otherwise the flag stays
			/// null, which Copy treats as keeping the origin's value.
			/// </summary>
			public Builder(TdsTptOfOperator origin = null) : base(origin)
			{
				if(origin!=null&&origin.Operator.HasValue)
				    this.@operator = origin.Operator.HasValue;
				if(origin!=null) this.operatorName.Value = origin.OperatorName;
			}

			public override int TypeId
			{
				get { return TdsConstants.TptOfOperator; }
			}

			/// <summary>
			/// Tri-state: null leaves the Operator keyword unchanged on copy, true adds it and
			/// false removes it.
			/// </summary>
			private bool? @operator;

			public bool? Operator
			{
				get { return @operator; }
				// Calls SetModified directly, since this plain field does not go through a Member
				// setter like the other children.
				set {
					@operator=value;
					SetModified();
				}
			}

			private Member<TdsSingleAccess> operatorName;

			public TdsSingleAccess OperatorName
			{
				get { return operatorName.Value; }
				// Rejects null immediately, since OperatorName is required.
				set { operatorName.SetValue(value??throw new ArgumentNullException("value",@"OperatorName value can't be null."),this); }
			}

			public TBuilder GetOperatorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref operatorName);
			}

			public void SetOperatorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess {
				operatorName.SetBuilder(builder, this);
			}

			public MemberProxy<TdsSingleAccess> GetOperatorNameSlot() {
				return CreateMemberProxy(this, x => ref x.operatorName);
			}

			/// <summary>
			/// With an origin, the flag and current name are passed to Copy together with the
			/// tracker token. Without one, a node is emitted from the name, the flag and the
			/// builder's Comments, and a null-argument failure is rethrown as a missing-member
			/// error.
			/// </summary>
			protected override TdsTptOfOperator BuildImpl()
			{
				if (Origin!=null) return Origin.Copy(@operator, operatorName.GetValue(), CopyTrackerToken);
				try {
					return TdsEmit.Instance.TptOfOperator(operatorName.GetValue(), Operator, Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion Builder
	}
#endregion
}
