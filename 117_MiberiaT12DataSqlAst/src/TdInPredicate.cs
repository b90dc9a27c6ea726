/*
 * Models an IN predicate in a syntax tree, adding an optional IS keyword and an optional
 * quantifier alias to the base predicate's predicand, NOT, IN and value members. Nodes are made by
 * the validating constructors, by Copy and Replace, by the nested Builder, and by the Serializer
 * when it reads data back. GetSlot, WriteChildren and CreateObject all use the same six-member
 * order: predicand, IS, NOT, IN, quantifier alias, value. GetGrammarElement and
 * GetGrammarElementSuffix turn the node's optional parts into text labels such as "NOT IN ANY".
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.Assessment.AssessmentMode.Model;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;
    using Attr = Miberia.Assessment.AssessmentMode.Attributes;

    [Attr::CategoryAttribute("Operator", true, false)]
    public class TdInPredicate : Miberia.AnsiSql.AST.SqlInPredicate , IT12DataAst, IDynamicGrammarElement
    {
        /// <summary>
        /// Copied from TdLanguageServices.InitToken by the static constructor. Every instance
        /// constructor reads it, so no node is built before that copy has run.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Key that the Serializer reports so that serialized data is matched to this node type.
        /// </summary>
        private const long uniqueKey = 639276723624088724L;

        /// <summary>
        /// Public-facing entry point for building a node from members. MemberValidation runs inside
        /// the constructor chain, so null checks happen before the base constructor sees any
        /// member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdInPredicate(Miberia.AnsiSql.AST.SqlExpr rowValuePredicand, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @is, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotKeywordBase> @not, Miberia.AnsiSql.AST.SqlKeyword @in, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlQuantifierAlias> quantifierAlias, Miberia.AnsiSql.AST.SqlExpr inPredicateValue) : this(MemberValidation(rowValuePredicand, @in, inPredicateValue) ? rowValuePredicand : null,
        @is,
        @not,
        @in,
        quantifierAlias,
        inPredicateValue,
        0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr rowValuePredicand, Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlExpr inPredicateValue)
        {
            // Switching on a null string matches no constant, so only the guards decide. They are
            // checked in order, so the first null member found is the one named in the exception.
            // For example, if both predicand and value are null, the exception names
            // RowValuePredicand.
            switch (null as string)
            {
                case var _ when rowValuePredicand == null: throw new ArgumentNullException("RowValuePredicand", nameof(TdInPredicate) + " must not contain null members.");
                case var _ when @in == null: throw new ArgumentNullException("In", nameof(TdInPredicate) + " must not contain null members.");
                case var _ when inPredicateValue == null: throw new ArgumentNullException("InPredicateValue", nameof(TdInPredicate) + " must not contain null members.");
            }
            // The method either throws or returns true, so the caller's conditional always passes
            // the predicand through unchanged.
            return true;
        }

        /// <summary>
        /// The trailing int only separates this overload from the validating internal one, which
        /// has the same members. Callers such as the Serializer use it to skip MemberValidation. IS
        /// and the quantifier alias are stored here because the base constructor does not take
        /// them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdInPredicate(Miberia.AnsiSql.AST.SqlExpr rowValuePredicand, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @is, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotKeywordBase> @not, Miberia.AnsiSql.AST.SqlKeyword @in, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlQuantifierAlias> quantifierAlias, Miberia.AnsiSql.AST.SqlExpr inPredicateValue, int __filler) : base(rowValuePredicand,
        @not,
        @in,
        inPredicateValue,
        0)
        {
            _ = InitToken;
            this.Is = @is;
            this.QuantifierAlias = quantifierAlias;
        }

        /// <summary>
        /// Same null checks as the first constructor, but it also carries a source location that is
        /// passed on to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdInPredicate(Miberia.AnsiSql.AST.SqlExpr rowValuePredicand, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @is, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotKeywordBase> @not, Miberia.AnsiSql.AST.SqlKeyword @in, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlQuantifierAlias> quantifierAlias, Miberia.AnsiSql.AST.SqlExpr inPredicateValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rowValuePredicand, @in, inPredicateValue) ? rowValuePredicand : null,
        @is,
        @not,
        @in,
        quantifierAlias,
        inPredicateValue)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdInPredicate(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr rowValuePredicand, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @is, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotKeywordBase> @not, Miberia.AnsiSql.AST.SqlKeyword @in, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlQuantifierAlias> quantifierAlias, Miberia.AnsiSql.AST.SqlExpr inPredicateValue) : base(ref locationInfo,
        rowValuePredicand,
        @not,
        @in,inPredicateValue)
        {
            _ = InitToken;
            this.Is = @is;
            this.QuantifierAlias = quantifierAlias;
        }

        /// <summary>
        /// Used to make nodes for error cases. No members are set, so IS and QuantifierAlias keep
        /// their default Option values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdInPredicate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal
        TdInPredicate(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// NodeFactory calls this for error nodes that are built from a location. The base is
        /// always told isError is true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdInPredicate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdInPredicate(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        static TdInPredicate()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.InPredicate;
        /// <summary>
        /// Maps a child index to its member. Option members fill the slot through their own Fill,
        /// so an absent IS, NOT or alias is handled there. Any index outside 0 to 5 throws, which
        /// matches SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                /*0*/ case 0: return slot.Fill(this.RowValuePredicand);
                /*1*/ case 1: return this.Is.Fill(ref slot);
                /*2*/ case 2: return this.Not.Fill(ref slot);
                /*3*/ case 3: return slot.Fill(this.In);
                /*4*/ case 4: return this.QuantifierAlias.Fill(ref slot);
                /*5*/ case 5: return slot.Fill(this.InPredicateValue);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;
        /// <summary>
        /// The value <c>"InPredicate"</c> (human readable form)
        /// </summary>
        public const string NodeName = "InPredicate";

        /// <summary>
        /// The keyword <c>IS</c>
        /// </summary>
        [Zenletia.Common.AST.Compound.AfterAttribute("RowValuePredicand")]
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Is;

        /// <summary>
        /// Optional alias placed after the IN keyword. GetGrammarElement uses its text, and
        /// GetGrammarElementSuffix uses its grammar element.
        /// </summary>
        [Zenletia.Common.AST.Compound.AfterAttribute("In")]
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlQuantifierAlias> QuantifierAlias;

        /// <summary>
        /// Created the first time it is read and then reused on later reads.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdInPredicate, TdInPredicate.Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdInPredicate Copy(Miberia.AnsiSql.AST.SqlExpr rowValuePredicand = null, bool? @is = default, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotKeywordBase>? @not = default, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlQuantifierAlias>? quantifierAlias = default, Miberia.AnsiSql.AST.SqlExpr inPredicateValue = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> isKeyword;
            if (@is.HasValue)
                isKeyword = @is.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Is : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty;
            else
                isKeyword = this.Is;

            var copy = TdEmit.Instance.CreateInPredicate(
                rowValuePredicand ?? this.RowValuePredicand,
                isKeyword,
                @not.HasValue ? @not.Value : this.Not,
                this.In,
                quantifierAlias.HasValue ? quantifierAlias.Value : this.QuantifierAlias,
                inPredicateValue ?? this.InPredicateValue);
            // Links the new node to this one through the tracker token source, which may be null.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from each member after the replacer context has applied its
        /// substitutions, including to the optional members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateInPredicate(
                rowValuePredicand: ctx.Apply(this.RowValuePredicand),
                @is: ctx.Apply(this.Is),
                @not: ctx.Apply(this.Not),
                @in: ctx.Apply(this.In),
                quantifierAlias: ctx.Apply(this.QuantifierAlias),
                inPredicateValue: ctx.Apply(this.InPredicateValue)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Empty unless a quantifier alias is present. In that case the alias supplies its own
        /// grammar element for the given context.
        /// </summary>
        protected override string GetGrammarElementSuffix(Miberia.Assessment.AssessmentMode.Model.IElementsContext elementsContext)
        {
            if (!this.QuantifierAlias.HasValue)
                return string.Empty;
            return this.QuantifierAlias.Value.GetGrammarElement(elementsContext);
        }

        /// <summary>
        /// Builds the label from three parts: "NOT " if NOT is present, then "IN", then a
        /// quantifier. The alias text, upper-cased, takes priority as the quantifier. With no
        /// alias, an ANSI general set function as predicand gives " ANY" or " SOME" when its
        /// operation kind is one of those, and any other kind adds nothing. For example, NOT with
        /// alias "any" gives "NOT IN ANY", and a plain predicate gives "IN".
        /// </summary>
        public string GetGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext elementsContext)
        {
            string notPart = string.Empty;
            string quantifierPart = string.Empty;
            if (Not.HasValue)
                notPart = "NOT ";

            if (this.QuantifierAlias.HasValue)
            {
                quantifierPart = " " + this.QuantifierAlias.Value.Text.ToUpper();
            }
            else if (this.RowValuePredicand is SqlGeneralSetFunctionAnsi)
            {
                var setFunc = (SqlGeneralSetFunctionAnsi)this.RowValuePredicand;
                // The operation kind is cast to ComputationalOperationKeyword before matching, so
                // only its Any and Some values add a suffix.
                quantifierPart = (ComputationalOperationKeyword)setFunc.ComputationalOperation.Kind switch
                {
                    ComputationalOperationKeyword.Any => " ANY",
                    ComputationalOperationKeyword.Some => " SOME",
                    // perform no processing 
                    _ => quantifierPart
                };
            }
            return notPart + "IN" + quantifierPart;
        }

        /// <summary>
        /// Supplies the shared Factory. Error nodes are built from either a location or raw text,
        /// and builders from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdInPredicate, TdInPredicate.Builder>
        {
            protected override TdInPredicate CreateErrorNode(ref LocationInfo location)
            {
                return new TdInPredicate(ref location);
            }

            protected override TdInPredicate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdInPredicate(text);
            }

            public override TdInPredicate.Builder CreateBuilder(TdInPredicate node)
            {
                return new TdInPredicate.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate. WriteChildren and CreateObject must keep
        /// the same member order, or reading data back would assign values to the wrong members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdInPredicate>
        {
            public override long Key => TdInPredicate.uniqueKey;

            protected override void WriteChildren(TdInPredicate node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.RowValuePredicand);
                node.Is.Serialize(ctx);
                node.Not.Serialize(ctx);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.In);
                node.QuantifierAlias.Serialize(ctx);
                ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.InPredicateValue);
            }

            protected override TdInPredicate CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so values read back are not null-checked by
                // MemberValidation.
                return new TdInPredicate(
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotKeywordBase>.Read(ctx),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlQuantifierAlias>.Read(ctx),
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Mutable builder. Each member holds either a value or a nested builder, and the IN
        /// keyword is not kept at all. BuildImpl either copies the origin node or emits a new one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdInPredicate>
        {
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> rowValuePredicand;
            /// <summary>
            /// Three states: true means add IS, false means drop it, and null means keep the
            /// origin's Option when copying.
            /// </summary>
            private bool? @is;
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlNotKeywordBase> @not;
            /// <summary>
            /// A plain reference rather than a Member, so it cannot hold a nested builder. It is
            /// cast to an Option when passed to Copy.
            /// </summary>
            private Miberia.AnsiSql.AST.SqlQuantifierAlias quantifierAlias;
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> inPredicateValue;

            /// <summary>
            /// With an origin, it loads each member from that node. IS becomes true only when the
            /// origin has the keyword and otherwise stays null. NOT and the alias are set only when
            /// present.
            /// </summary>
            public Builder(TdInPredicate origin = null) : base(origin)
            {
                if (origin != null)
                {
                    rowValuePredicand.Value = origin.RowValuePredicand;
                    if (origin.Is.HasValue)
                        @is = origin.Is.HasValue;
                    if (origin.Not.HasValue)
                        @not.Value = origin.Not.Value;
                    if (origin.QuantifierAlias.HasValue)
                        quantifierAlias = origin.QuantifierAlias.Value;
                    inPredicateValue.Value = origin.InPredicateValue;
                }
            }

            public override int TypeId => TdConstants.InPredicate;

            public Miberia.AnsiSql.AST.SqlExpr RowValuePredicand
            {
                get => rowValuePredicand.Value;
                // Predicand is required, so null is refused here rather than left to fail later at
                // build time.
                set => rowValuePredicand.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RowValuePredicand value can't be null."), this);
            }

            public TBuilder GetRowValuePredicandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref rowValuePredicand);
            }

            public void SetRowValuePredicandBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                rowValuePredicand.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlExpr>)builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetRowValuePredicandSlot()
            {
                // The proxy reaches the backing field by reference, so writes through it change
                // this builder's member directly.
                return BaseBuilder.CreateMemberProxy<TdInPredicate.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, builder => ref builder.rowValuePredicand);
            }

            public bool? Is
            {
                get => @is;
                // Calls SetModified explicitly because this plain field does not report changes
                // through a Member.
                set
                {
                    @is = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Unlike the required members, NOT can be set to null, which stands for no NOT
            /// keyword.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlNotKeywordBase Not
            {
                get => @not.Value;
                set => @not.SetValue(value, this);
            }

            public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlNotKeywordBase
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlNotKeywordBase, TNode, TBuilder>(factory, ref @not);
            }

            public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlNotKeywordBase
            {
                @not.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlNotKeywordBase>)builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlNotKeywordBase> GetNotSlot()
            {
                return BaseBuilder.CreateMemberProxy<TdInPredicate.Builder, Miberia.AnsiSql.AST.SqlNotKeywordBase>(this, builder => ref builder.@not);
            }

            public Miberia.AnsiSql.AST.SqlQuantifierAlias QuantifierAlias
            {
                get => quantifierAlias;
                set
                {
                    quantifierAlias = value;
                    SetModified();
                }
            }

            public Miberia.AnsiSql.AST.SqlExpr InPredicateValue
            {
                get => inPredicateValue.Value;
                // Required like the predicand, so a null value throws at once.
                set => inPredicateValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InPredicateValue value can't be null."), this);
            }

            public TBuilder GetInPredicateValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref inPredicateValue);
            }

            public void SetInPredicateValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                inPredicateValue.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlExpr>)builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetInPredicateValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<TdInPredicate.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, builder => ref builder.inPredicateValue);
            }

            protected override TdInPredicate BuildImpl()
            {
                // A nested NOT builder, if one is set, wins over the stored value. Otherwise the
                // stored value, possibly null, is used.
                var notValue = ((IBuilder<Miberia.AnsiSql.AST.SqlNotKeywordBase>)@not.Builder)?.Build() ?? @not.Value;
                if (Origin != null)
                {
                    // With an origin, the result goes through Copy. Members not set here fall back
                    // to the origin's values, the origin's IN keyword is reused, and the copy is
                    // tracked with this builder's token.
                    return Origin.Copy(
                        rowValuePredicand.GetValue(),
                        @is,
                        Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlNotKeywordBase>(notValue),
                        (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlQuantifierAlias>)quantifierAlias,
                        inPredicateValue.GetValue(),
                        CopyTrackerToken);
                }
                // With no origin, the node is emitted fresh. An ArgumentNullException here means a
                // required member was never set, and it is turned into the builder's
                // missing-member exception.
                try
                {
                    return TdEmit.Instance.InPredicate(rowValuePredicand.GetValue(), inPredicateValue.GetValue(), @is, notValue, quantifierAlias, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    }
