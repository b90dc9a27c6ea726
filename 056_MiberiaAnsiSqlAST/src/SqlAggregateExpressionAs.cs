/*
 * Represents an aggregate call, either a function expression or a general set function, with an
 * optional AS clause, as an immutable tree node. Internal constructors reject a null Function and
 * then chain to protected constructors that only store the members. The serializer reads the
 * children back in write order and goes straight to a storing constructor. Copy, Replace and the
 * Builder all create new nodes through SqlEmit.Instance. A Builder made from an origin node starts
 * from that node's members and ends by calling its Copy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlAggregateExpressionAs : SqlCompound
    {
        /// <summary>
        /// Slot 0 and written first when serialized; MemberValidation only checks that its Value is
        /// not null, not which of the two alternatives it holds.
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> Function;

        /// <summary>
        /// Slot 1, written after Function; no constructor validates it, so it may be empty.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> Aas;

        public const string NodeName = "AggregateExpressionAs";

        /// <summary>
        /// Returned as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723486340831L;

        /// <summary>
        /// Throws ArgumentNullException naming "Function" when the choice holds no value, and
        /// otherwise returns true. Since it never returns false, the conditionals in the internal
        /// constructors always forward function unchanged; they exist only to run the check before
        /// chaining.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> function)
        {
            var missingMemberName =
                    function.Value == null ? "Function" : default(string);

            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName,
                                                "SqlAggregateExpressionAs must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validates first, then chains with the filler argument 0 to pick the storing constructor;
        /// Aas is not checked.
        /// </summary>
        internal SqlAggregateExpressionAs(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> function, Option<SqlAsClause> aas) : this(MemberValidation(function) ? function : default, aas, 0) { }

        /// <summary>
        /// Same validation, but keeps the given location by chaining to the location-aware storing
        /// constructor.
        /// </summary>
        internal SqlAggregateExpressionAs(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> function, Option<SqlAsClause> aas, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(function) ? function : default, aas) { }

        /// <summary>
        /// Stores members without any check. The __filler parameter only separates this signature
        /// from the internal two-argument one, and the Serializer calls it directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAggregateExpressionAs(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> function,
                                           Option<SqlAsClause> aas,
                                           int __filler)
            : base(0)
        {
            this.Function = function;
            this.Aas = aas;
        }

        /// <summary>
        /// Location-aware storing constructor; passes isError false to the base and does no checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAggregateExpressionAs(ref LocationInfo locationInfo,
                                           Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> function,
                                           Option<SqlAsClause> aas)
            : base(ref locationInfo, false)
        {
            this.Function = function;
            this.Aas = aas;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAggregateExpressionAs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAggregateExpressionAs(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor used by NodeFactory alongside the text overload; Function and Aas
        /// keep their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAggregateExpressionAs(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAggregateExpressionAs(PlainAtom node) : base(node)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.AggregateExpressionAs;

        /// <summary>
        /// Exposes children by index for generic traversal, with 0 as Function and 1 as Aas to
        /// match SlotCount 2. Each member fills the slot through its own Fill method, and any other
        /// index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return this.Function.Fill(ref slot);
                case 1: return this.Aas.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlAggregateExpressionAs, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// A function whose Kind is ChoiceKind.None and an aas without a value both mean keep this
        /// node's member. The new node comes from SqlEmit.Instance.CreateAggregateExpressionAs, and
        /// it is then passed with trackerTokenSource to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlAggregateExpressionAs Copy(
             Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> function = default,
             Option<SqlAsClause>? aas = default,
             ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copyResult = SqlEmit.Instance.CreateAggregateExpressionAs(
                function: function.Kind != ChoiceKind.None ? function : this.Function,
                aas: aas.HasValue ? aas.Value : this.Aas);

            TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        /// <summary>
        /// Lets the ReplacerContext map Function and then Aas, and builds a fresh node from the
        /// results, since both fields are readonly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
                            SqlEmit.Instance.CreateAggregateExpressionAs(
                                function: ctx.Apply(this.Function),
                                aas: ctx.Apply(this.Aas));

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAggregateExpressionAs, Builder>
        {
            protected override SqlAggregateExpressionAs CreateErrorNode(ref LocationInfo location) =>
                        new SqlAggregateExpressionAs(ref location);
            protected override SqlAggregateExpressionAs CreateErrorNode(Sequence<PlainAtom> text) =>
                        new SqlAggregateExpressionAs(text);

            public override Builder CreateBuilder(SqlAggregateExpressionAs node) =>
                        new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. CreateObject reads positionally, so it must keep
        /// WriteChildren's order of Function then Aas; loading uses the filler constructor, so a
        /// stored null Function is not rejected.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAggregateExpressionAs>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlAggregateExpressionAs node, SerializerContext ctx)
            {
                node.Function.Serialize(ctx);
                node.Aas.Serialize(ctx);
            }

            protected override SqlAggregateExpressionAs CreateObject(SerializerContext ctx) =>
                new SqlAggregateExpressionAs(
                    Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction>.Read(ctx),
                    Option<SqlAsClause>.Read(ctx), 0);
        }

        /// <summary>
        /// Holds Function either as a plain value or, once FunctionBuilder has been read, as a
        /// nested choice builder that takes precedence at build time. The aas Member can carry
        /// either a value or a builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAggregateExpressionAs>
        {
            Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> function;
            /// <summary>
            /// Stays null until FunctionBuilder is read; while it is set, BuildImpl builds from it
            /// instead of using function.
            /// </summary>
            ChoiceBuilder<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction>? functionBuilder;
            Member<Miberia.AnsiSql.AST.SqlAsClause> aas;
            public Builder(SqlAggregateExpressionAs? origin = null) : base(origin)
            {
                // Seeds the builder from the origin. Aas is copied only when the origin has one;
                // otherwise aas keeps its default.
                if (origin != null)
                {
                    this.function = origin.Function;
                    if (origin.Aas.HasValue)
                    {
                        this.aas.Value = origin.Aas.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.AggregateExpressionAs;

            /// <summary>
            /// Gets a builder for the Function slot.
            /// </summary>
            /// <remarks>
            /// This builder will be created on the first call to this member.
            /// </remarks>
            public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> FunctionBuilder
                => this.functionBuilder ?? (this.functionBuilder = this.CreateChoiceBuilder(this.function));

            /// <summary>
            /// Gets or sets the Function value of the resulting <see cref="SqlAggregateExpressionAs"/> node when
            /// this builder does not specify an origin.
            /// </summary>
            public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction> Function
            {
                get => this.function;
                set
                {
                    // Null is rejected only when there is no origin; with an origin, the value is
                    // stored and reaches origin.Copy, which uses its Kind to decide whether to
                    // keep the origin's Function.
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Function value can't be null.");
                    }

                    this.function = value;
                    this.SetModified();
                    // Cleared so that a later FunctionBuilder read wraps the new value, and so
                    // that BuildImpl uses this value instead of a stale builder.
                    this.functionBuilder = default;
                }
            }

            public Miberia.AnsiSql.AST.SqlAsClause Aas 
            {
                get => this.aas.Value; 
                set => this.aas.SetValue(value, this); 
            }

            /// <summary>
            /// Gets the <see cref="Miberia.AnsiSql.AST.SqlAsClause"/> builder for the Aas slot.
            /// </summary>
            /// <typeparam name="TNode">The type of the underlying <see cref="Miberia.AnsiSql.AST.SqlAsClause"/> node.</typeparam>
            /// <typeparam name="TBuilder">The type of the <see cref="Miberia.AnsiSql.AST.SqlAsClause"/> builder.</typeparam>
            /// <param name="factory">The builder factory.</param>
            /// <returns>The builder for the Aas slot.</returns>
            public TBuilder GetAasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IAstBuilder<SqlAggregateExpressionAs>)this).GetBuilder(factory, ref this.aas);

            /// <summary>
            /// Sets (or replaces) the builder for the Aas slot.
            /// </summary>
            /// <typeparam name="TNode">The type of the <see cref="Miberia.AnsiSql.AST.SqlAsClause"/> node.</typeparam>
            /// <param name="builder">The <see cref="Miberia.AnsiSql.AST.SqlAsClause"/> builder.</param>
            public void SetAasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause => this.aas.SetBuilder(builder, this);

            /// <summary>
            /// Returns a proxy for accessing the Aas slot of a <see cref="SqlAggregateExpressionAs"/> node through this builder.
            /// </summary>
            /// <returns>The member proxy that allows access to the specified member of the current AST node.</returns>
            public MemberProxy<Miberia.AnsiSql.AST.SqlAsClause> GetAasSlot()
                => CreateMemberProxy(this, static builder => ref builder.aas);

            protected override SqlAggregateExpressionAs BuildImpl()
            {
                // A function built from functionBuilder is also written back into function, and
                // Aas is wrapped with Option.New from the nested builder's result, or from the
                // stored value when there is no builder.
                if (this.Origin != null)
                {
                    var origin = this.Origin;
                    return origin.Copy(
                        function: this.functionBuilder != null ? this.function = ((BaseBuilder<Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction>>)this.functionBuilder).Build() : this.function,
                        aas: Option.New(this.aas.Builder?.Build() ?? this.aas.Value),
                        this.CopyTrackerToken);
                }

                // Without an origin, SqlEmit.Instance.AggregateExpressionAs creates the node; an
                // ArgumentNullException for a missing member is replaced by what
                // GetMissingMemberException returns for it.
                try
                {
                    return SqlEmit.Instance.AggregateExpressionAs(
                            function: this.functionBuilder != null ? this.function = ((BaseBuilder<Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlGeneralSetFunction>>)this.functionBuilder).Build() : this.function, aas: this.aas.Builder?.Build() ?? this.aas.Value);
                }
                catch(ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
