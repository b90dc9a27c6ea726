/*
 * Models the MERGEBLOCKRATIO option of a Create Table statement as an immutable node with five
 * children: an optional modifier, the required MERGEBLOCKRATIO keyword, an optional "=" operator,
 * an optional literal value and an optional PERCENT keyword. The internal constructors reject a
 * null keyword before any field is stored. The serializer, GetSlot and Replace all walk the
 * children in one fixed order. Copy and the nested Builder produce changed nodes through TdEmit
 * instead of changing this one. For the modifier and the value, the Builder can hold either a
 * finished child or a nested builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdTableMergeBlockRatioOption : TdTableBaseMergeBlockRatioOption
    {
        #region Token patterns

        public readonly Option<TdTableOptionMergeBlockRatioModifier> Modifier;
        public readonly TdKeyword MergeBlockRatio;
        /// <summary>
        /// Present when the source uses "=", as in MERGEBLOCKRATIO = 60 PERCENT; Copy rebuilds it
        /// from Operator.Equal.
        /// </summary>
        public readonly Option<SqlOperator> Assign;
        public readonly Option<SqlLiteralExpr> PercentValue;
        public readonly Option<SqlKeyword> Percent;
        #endregion

        public new const string NodeName = "TableMergeBlockRatioOption";
        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723624214481L;

        #region Constructors

        #region Validations

        /// <summary>
        /// Throws ArgumentNullException naming MergeBlockRatio when it is null and returns true
        /// otherwise, so it can run inside a chained constructor call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword mergeBlockRatio)
        {
            var missing = mergeBlockRatio == null? nameof(MergeBlockRatio) : null;
            if (missing != null)
                throw new ArgumentNullException (missing, $"{nameof(TdTableMergeBlockRatioOption)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// The ternary always passes modifier through; it exists so the null check happens before
        /// the filler constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTableMergeBlockRatioOption(Option<TdTableOptionMergeBlockRatioModifier> modifier, TdKeyword mergeBlockRatio, Option<SqlOperator> assign, Option<SqlLiteralExpr> percentValue, Option<SqlKeyword> percent) : this(MemberValidation(mergeBlockRatio) ? modifier : default, mergeBlockRatio, assign, percentValue, percent, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdTableMergeBlockRatioOption(Option<TdTableOptionMergeBlockRatioModifier> modifier, TdKeyword mergeBlockRatio, Option<SqlOperator> assign, Option<SqlLiteralExpr> percentValue, Option<SqlKeyword> percent, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(mergeBlockRatio) ? modifier : default, mergeBlockRatio, assign, percentValue, percent) { }

        /// <summary>
        /// Stores all five members without validation; the validating constructors and
        /// deserialization both end up here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTableMergeBlockRatioOption(Option<TdTableOptionMergeBlockRatioModifier> modifier, TdKeyword mergeBlockRatio, Option<SqlOperator> assign, Option<SqlLiteralExpr> percentValue, Option<SqlKeyword> percent, int __filler)
            : base(0)
        {
            Modifier = modifier;
            MergeBlockRatio = mergeBlockRatio;
            Assign = assign;
            PercentValue = percentValue;
            Percent = percent;
        }
        #endregion
		/// <summary>
		/// Variant that carries a location; the false argument marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TdTableMergeBlockRatioOption(ref LocationInfo locationInfo, Option<TdTableOptionMergeBlockRatioModifier> modifier, TdKeyword mergeBlockRatio, Option<SqlOperator> assign, Option<SqlLiteralExpr> percentValue, Option<SqlKeyword> percent)
            : base(ref locationInfo, false)
        {
            Modifier = modifier;
            MergeBlockRatio = mergeBlockRatio;
            Assign = assign;
            PercentValue = percentValue;
            Percent = percent;
        }

        // Error control constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableMergeBlockRatioOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTableMergeBlockRatioOption(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Error node at a location; all five members keep their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTableMergeBlockRatioOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
		[ExcludeFromCodeCoverage]
        protected TdTableMergeBlockRatioOption(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Properties
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.TableMergeBlockRatioOption;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order is 0 Modifier, 1 MergeBlockRatio, 2 Assign, 3 PercentValue, 4 Percent.
            // It matches the SlotCount of 5 and the serializer order, and any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return this.Modifier.Fill(ref slot);
                case 1: return slot.Fill(MergeBlockRatio);
                case 2: return this.Assign.Fill(ref slot);
                case 3: return this.PercentValue.Fill(ref slot);
                case 4: return this.Percent.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds"); 
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
		private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdTableMergeBlockRatioOption, Builder> Factory
        {
            // Created on the first read and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Methods
		/// <summary>
		/// Each null argument keeps the current child. Modifier and percentValue take a whole
		/// Option, so passing an empty Option removes that child. Assign and percent are flags that
		/// rebuild the token: true gives Operator.Equal or Keyword.Percent, and false removes it.
		/// For example, Copy(assign: false) on MERGEBLOCKRATIO = 60 PERCENT keeps 60 and PERCENT
		/// and drops the "=". MergeBlockRatio is always reused, and TrackCopy registers the copy
		/// with the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public TdTableMergeBlockRatioOption Copy(Option<TdTableOptionMergeBlockRatioModifier>? modifier = null, bool? assign = null, Option<SqlLiteralExpr>? percentValue = null, bool? percent = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
                TdTableMergeBlockRatioOption copy = TdEmit.Instance.CreateTableMergeBlockRatioOption(modifier.HasValue ? modifier.Value : Modifier, MergeBlockRatio, assign.HasValue ? (assign.Value ? ((Option<SqlOperator>)((SqlOperator)global::Miberia.AnsiSql.AST.Operator.Equal)) : (Option<SqlOperator>)Option.Empty) : Assign, percentValue.HasValue ? percentValue.Value : PercentValue, percent.HasValue ? (percent.Value ? ((Option<SqlKeyword>)((SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Percent)) : (Option<SqlKeyword>)Option.Empty) : Percent);
                TrackCopy(copy, trackerTokenSource);
                return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child, the required keyword included, and builds a
            // fresh node from the results.
            return TdEmit.Instance.CreateTableMergeBlockRatioOption(ctx.Apply(Modifier), ctx.Apply(MergeBlockRatio), ctx.Apply(Assign), ctx.Apply(PercentValue), ctx.Apply(Percent));
        }

        #endregion


        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTableMergeBlockRatioOption, Builder>
        {
            protected override TdTableMergeBlockRatioOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdTableMergeBlockRatioOption(ref location);
            }
			
			protected override TdTableMergeBlockRatioOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTableMergeBlockRatioOption(text);
            }

            public override Builder CreateBuilder(TdTableMergeBlockRatioOption node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer Delegate
        /// <summary>
        /// The MEF export lets a composition container find this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTableMergeBlockRatioOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdTableMergeBlockRatioOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This write order is what CreateObject relies on when it reads the five children
                // back in the same sequence.
                node.Modifier.Serialize(ctx);
                ctx.Write(node.MergeBlockRatio);
                node.Assign.Serialize(ctx);
                node.PercentValue.Serialize(ctx);
                node.Percent.Serialize(ctx);
            }

            protected override TdTableMergeBlockRatioOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, so the deserialized keyword is not
                // null-checked.
                return new TdTableMergeBlockRatioOption(Zenletia.Common.AST.Option<TdTableOptionMergeBlockRatioModifier>.Read(ctx), (TdKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlOperator>.Read(ctx), Zenletia.Common.AST.Option<SqlLiteralExpr>.Read(ctx), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), 0);
            }
        }
        #endregion
		#region Builder
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTableMergeBlockRatioOption>
        {
            /// <summary>
            /// These member fields hold either a finished child or a nested builder, and BuildImpl
            /// uses the builder when one is set.
            /// </summary>
            private BaseBuilder.Member<TdTableOptionMergeBlockRatioModifier> modifier;
            private bool? assign;
            private BaseBuilder.Member<SqlLiteralExpr> percentValue;
            private bool? percent;

            /// <summary>
            /// Seeds the builder from the origin so that building without changes reproduces it.
            /// Each flag becomes true when its token is present and stays null otherwise.
            /// </summary>
            public Builder(TdTableMergeBlockRatioOption origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    if (origin.Modifier.HasValue)
                        this.modifier.Value = origin.Modifier.Value;
                    assign = origin.Assign.HasValue ? origin.Assign.HasValue : null;
                    if (origin.PercentValue.HasValue)
                        this.percentValue.Value = origin.PercentValue.Value;
                    percent = origin.Percent.HasValue ? origin.Percent.HasValue : null;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.TableMergeBlockRatioOption; }
            }

            public TdTableOptionMergeBlockRatioModifier Modifier
            {
                get { return this.modifier.Value; }
                set { this.modifier.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a nested builder for the modifier through GetBuilder on the modifier member;
            /// BuildImpl builds it when the member holds a builder.
            /// </summary>
            public TBuilder GetModifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTableOptionMergeBlockRatioModifier where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.modifier);
            }
            public void SetModifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTableOptionMergeBlockRatioModifier
            {
                this.modifier.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives callers a proxy over the modifier member through a ref-returning accessor, so
            /// they can read or replace it without naming the field.
            /// </summary>
            public MemberProxy<TdTableOptionMergeBlockRatioModifier> GetModifierSlot()
            {
                return CreateMemberProxy(this, (x) => ref x.modifier);
            }
            /// <summary>
            /// null keeps the origin's "=" through Copy; true adds it and false removes it.
            /// </summary>
            public bool? Assign
            {
                get { return this.assign; }
                set
                {
                    this.assign = value;
                    SetModified();
                }
            }

            public SqlLiteralExpr PercentValue
            {
                get { return this.percentValue.Value; }
                set { this.percentValue.SetValue(value, this); }
            }

            public TBuilder GetPercentValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.percentValue);
            }
            public void SetPercentValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                this.percentValue.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetPercentValueSlot()
            {
                return CreateMemberProxy(this, (x) => ref x.percentValue);
            }
            /// <summary>
            /// Follows the same three-state rule as Assign, for the PERCENT keyword.
            /// </summary>
            public bool? Percent
            {
                get { return this.percent; }
                set
                {
                    this.percent = value;
                    SetModified();
                }
            }
            #region BuildImpl
            /// <summary>
            /// For the modifier and the percent value, a nested builder wins over a stored value.
            /// With an origin, both are wrapped in Option.New and always handed to Copy, so they
            /// replace the origin's children; this is why the constructor copied them in. Without
            /// an origin, TdEmit builds the node from the members and comments, and an
            /// ArgumentNullException is converted through GetMissingMemberException.
            /// </summary>
            protected override TdTableMergeBlockRatioOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New<TdTableOptionMergeBlockRatioModifier>(this.modifier.Builder == null? this.modifier.Value : this.modifier.Builder.Build()), assign, Option.New<Miberia.AnsiSql.AST.SqlLiteralExpr>(this.percentValue.Builder == null? this.percentValue.Value : this.percentValue.Builder.Build()), percent, 
									CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.TableMergeBlockRatioOption(this.modifier.Builder == null? this.modifier.Value : this.modifier.Builder.Build(), assign, this.percentValue.Builder == null? this.percentValue.Value : this.percentValue.Builder.Build(), percent, 
															   Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
            #endregion
        }
		#endregion
    }
}
