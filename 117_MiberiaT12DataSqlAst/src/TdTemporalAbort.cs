/*
 * An immutable syntax-tree node for a temporal ABORT statement that pairs an optional time-option
 * expression with a required abort node. Instances come from internal constructors that reject a
 * null abort, from the nested Builder, from the Serializer, or as error nodes through the shared
 * factory. GetSlot and SlotCount expose the two children at indexes 0 and 1. Copy and Replace
 * build their results through TdEmit.Instance rather than calling the constructors here. The
 * Builder holds each member either as a value or as a child builder, and BuildImpl uses the child
 * builder's output when one is present.
 */
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents a temporal ABORT statement.
    /// </summary>
    public class TdTemporalAbort : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, IT12DataAst
    {
        /// <summary>
        /// Time option expression
        /// </summary>
        public readonly Option<TdTimeOptionExpression> TimeOptionExpression;

        /// <summary>
        /// The Abort
        /// </summary>
        public readonly TdAbort Abort;

        public const string NodeName = "TemporalAbort";

#pragma warning disable
        /// <summary>
        /// Each constructor reads this field, which makes sure the class's static field
        /// initializers have run, including the read of TdLanguageServices.InitToken.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Left null until the Factory getter first runs, and then cached there.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdAbort abort)
        {
            if (@abort == null) throw new System.ArgumentNullException("Abort", "TdTemporalAbort must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTemporalAbort(Option<TdTimeOptionExpression> timeOptionExpression, TdAbort abort) : this(MemberValidation(abort) ? timeOptionExpression : default, abort, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTemporalAbort(Option<TdTimeOptionExpression> timeOptionExpression, TdAbort abort, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(abort) ? timeOptionExpression : default, abort) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTemporalAbort(Option<TdTimeOptionExpression> timeOptionExpression, TdAbort abort, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.TimeOptionExpression = timeOptionExpression;
            this.Abort = abort;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTemporalAbort(ref LocationInfo locationInfo, Option<TdTimeOptionExpression> timeOptionExpression, TdAbort abort)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.TimeOptionExpression = timeOptionExpression;
            this.Abort = abort;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTemporalAbort(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTemporalAbort(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTemporalAbort(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTemporalAbort(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.TemporalAbort; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the optional time option, which may be empty, and index 1 is the required
            // abort. Any other index throws.
            switch (index)
            {
                case 0:
                    return this.TimeOptionExpression.Fill(ref slot);
                case 1:
                    return slot.Fill((ICompound)Abort);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 2; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdTemporalAbort, TdTemporalAbort.Builder>
        {
            protected override TdTemporalAbort CreateErrorNode(ref LocationInfo location)
            {
                return new TdTemporalAbort(ref location);
            }

            protected override TdTemporalAbort CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTemporalAbort(text);
            }

            public override Builder CreateBuilder(TdTemporalAbort node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdTemporalAbort, Builder> Factory { 
            get
            {
                // Creates the NodeFactory on first access and returns the cached instance after
                // that.
                return TdTemporalAbort.factory ?? (TdTemporalAbort.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723624298371;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdTemporalAbort>
        {
            public override long Key
            {
                get { return TdTemporalAbort.uniqueKey; }
            }

            protected override void WriteChildren(TdTemporalAbort node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order, time option first and then abort, must match the read order in
                // CreateObject.
                node.TimeOptionExpression.Serialize(ctx);
                ctx.Write<TdAbort>(node.Abort);
            }

            protected override TdTemporalAbort CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized null abort is not rejected here.
                return new TdTemporalAbort(Option<TdTimeOptionExpression>.Read(ctx), (TdAbort)(object)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdTemporalAbort Copy(Option<TdTimeOptionExpression>? timeOptionExpression = null,
            TdAbort abort = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateTemporalAbort(timeOptionExpression ?? this.TimeOptionExpression, abort ?? this.Abort);
            // Records the link between this node and its copy, using the optional token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer context over both children and emits a new node from the results.
            return TdEmit.Instance.CreateTemporalAbort(ctx.Apply<TdTimeOptionExpression>(this.TimeOptionExpression), ctx.Apply<TdAbort>(this.Abort));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdTemporalAbort>
        {
            public override int TypeId
            {
                // The same constant that AstType returns on the node.
                get { return TdConstants.TemporalAbort; }
            }

            public Builder(TdTemporalAbort origin = null) : base(origin)
            {
                // The time option is assigned only when the origin has one, so an empty origin
                // option leaves that member unset in the builder.
                if (origin != null)
                {
                    if (origin.TimeOptionExpression.HasValue)
                        this.timeOptionExpression.Value = origin.TimeOptionExpression.Value;
                    this.abort.Value = origin.Abort;
                }
            }

            private BaseBuilder.Member<TdTimeOptionExpression> timeOptionExpression;

            public TdTimeOptionExpression TimeOptionExpression
            {
                get { return timeOptionExpression.Value; }
                set { timeOptionExpression.SetValue(value, this); }
            }

            /// <summary>
            /// Gets or creates a child builder bound to the timeOptionExpression member. When that
            /// builder is present, BuildImpl uses its output instead of the stored Value.
            /// </summary>
            public TBuilder GetTimeOptionExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdTimeOptionExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdTimeOptionExpression, TNode, TBuilder>(factory, ref this.timeOptionExpression); }

            public void SetTimeOptionExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdTimeOptionExpression
            { this.timeOptionExpression.SetBuilder(builder, this); }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's own member
            /// field directly.
            /// </summary>
            public MemberProxy<TdTimeOptionExpression> GetTimeOptionExpressionSlot()
            { return CreateMemberProxy<Builder, TdTimeOptionExpression>(this, m => ref m.timeOptionExpression); }

            private BaseBuilder.Member<TdAbort> abort;

            public TdAbort Abort
            {
                get { return abort.Value; }
                // Rejects null at once. An abort cleared by the caller would otherwise surface
                // only when Build runs.
                set { abort.SetValue(value ?? throw new System.ArgumentNullException("value", "Abort value can't be null."), this); }
            }

            public TBuilder GetAbortBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdAbort
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdAbort, TNode, TBuilder>(factory, ref this.abort); }

            public void SetAbortBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdAbort
            { this.abort.SetBuilder(builder, this); }

            public MemberProxy<TdAbort> GetAbortSlot()
            { return CreateMemberProxy<Builder, TdAbort>(this, m => ref m.abort); }

            protected override TdTemporalAbort BuildImpl()
            {
                // With an origin, building goes through Copy. If the abort has neither a builder
                // nor a value, Copy's fallback keeps the origin's Abort.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        Option.New<TdTimeOptionExpression>(timeOptionExpression.Builder?.Build() ?? timeOptionExpression.Value),
                        abort.Builder?.Build() ?? abort.Value,
                        this.CopyTrackerToken);
                }
                // Without an origin, the emitter creates the node. An ArgumentNullException from a
                // missing required member is rethrown as the builder's missing-member exception.
                try
                {
                    return TdEmit.Instance.TemporalAbort(
                        timeOptionExpression.Builder?.Build() ?? timeOptionExpression.Value,
                        abort.Builder?.Build() ?? abort.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

#pragma warning restore

    }
}
