/*
 * Represents a CALCMATRIX table reference as an immutable syntax-tree node with thirteen members.
 * Six members are required: four fixed tokens (the keyword, the two parentheses and ON), plus
 * OnOption and UsingPhase. The other seven are optional clauses wrapped in Option. Nodes come from
 * the validating internal constructors, from the Serializer when reading, from the error-node
 * constructors through NodeFactory, or from TdEmit by way of Builder, Copy and Replace. GetSlot,
 * WriteChildren and CreateObject all walk the members in the same fixed order, so adding or moving
 * a member means changing each of them, SlotCount, the Builder, Copy and Replace together.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Binds the node to the CALCMATRIX grammar element and files it under the functions and
    /// expressions category.
    /// </summary>
    [GrammarElement("CALCMATRIX")]
    [Category("Functions & Expressions", true, false)]
    public class TdCalcMatrix : SqlTableReference, IT12DataAst
    {
        /// <summary>
        /// Option-typed fields are clauses that may be absent from the source text. The plain
        /// fields are required, and the validating internal constructors reject null for each of
        /// them.
        /// </summary>
        public readonly Option<TdSysFnLibDot> SysfnlibDot;
        public readonly TdKeyword Calcmatrix;
        public readonly SqlPunctuator Lpar;
        public readonly SqlKeyword On;
        public readonly TdOnOption OnOption;
        public readonly Option<TdHashBy> HashBy;
        public readonly Option<TdLocalOrderBy> LocalOrder;
        public readonly TdUsingPhase UsingPhase;
        public readonly Option<TdCalcType> CalcType;
        public readonly Option<TdOutput> Output;
        public readonly Option<TdNullHandling> NullHandling;
        public readonly SqlPunctuator Rpar;
        public readonly Option<SqlAsClause> AsClause;

        public const string NodeName = "CalcMatrix";

        /// <summary>
        /// Copied once from TdLanguageServices.InitToken by the static constructor. Every instance
        /// constructor reads it into a discard, so each construction path touches this shared token
        /// whatever arguments it receives.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Value that the Serializer reports as its Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623608547L;

        static TdCalcMatrix()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Checks the six required members in a fixed order and throws ArgumentNullException naming
        /// only the first null one. For example, with both Lpar and Rpar null, the exception names
        /// "Lpar". It returns true or throws and never returns false, so it can sit inside a
        /// constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword calcmatrix, SqlPunctuator lpar, SqlKeyword on, TdOnOption onOption, TdUsingPhase usingPhase, SqlPunctuator rpar)
        {
            string missing = calcmatrix is null ? "Calcmatrix"
                : lpar is null ? "Lpar"
                : on is null ? "On"
                : onOption is null ? "OnOption"
                : usingPhase is null ? "UsingPhase"
                : rpar is null ? "Rpar"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdCalcMatrix must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs while the arguments of the chained call are evaluated, before the
        /// storing constructor runs. Since MemberValidation either throws or returns true, the
        /// conditional always passes sysfnlibDot through unchanged. The trailing 0 selects the
        /// __filler overload, which gives the base no location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCalcMatrix(Option<TdSysFnLibDot> sysfnlibDot, TdKeyword calcmatrix, SqlPunctuator lpar, SqlKeyword on, TdOnOption onOption, Option<TdHashBy> hashBy, Option<TdLocalOrderBy> localOrder, TdUsingPhase usingPhase, Option<TdCalcType> calcType, Option<TdOutput> output, Option<TdNullHandling> nullHandling, SqlPunctuator rpar, Option<SqlAsClause> asClause) : this(MemberValidation(calcmatrix, lpar, on, onOption, usingPhase, rpar) ? sysfnlibDot : default, calcmatrix, lpar, on, onOption, hashBy, localOrder, usingPhase, calcType, output, nullHandling, rpar, asClause, 0) { }

        /// <summary>
        /// Same validation as the overload above, but it forwards the caller's location info to the
        /// location-aware storing constructor instead of calling the zero base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCalcMatrix(Option<TdSysFnLibDot> sysfnlibDot, TdKeyword calcmatrix, SqlPunctuator lpar, SqlKeyword on, TdOnOption onOption, Option<TdHashBy> hashBy, Option<TdLocalOrderBy> localOrder, TdUsingPhase usingPhase, Option<TdCalcType> calcType, Option<TdOutput> output, Option<TdNullHandling> nullHandling, SqlPunctuator rpar, Option<SqlAsClause> asClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(calcmatrix, lpar, on, onOption, usingPhase, rpar) ? sysfnlibDot : default, calcmatrix, lpar, on, onOption, hashBy, localOrder, usingPhase, calcType, output, nullHandling, rpar, asClause) { }

        /// <summary>
        /// Stores every member as given, with no null check. The __filler parameter is never read;
        /// it only gives this overload a signature distinct from the validating internal one. The
        /// Serializer calls this overload, so deserialized nodes never pass through
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCalcMatrix(Option<TdSysFnLibDot> sysfnlibDot, TdKeyword calcmatrix, SqlPunctuator lpar, SqlKeyword on, TdOnOption onOption, Option<TdHashBy> hashBy, Option<TdLocalOrderBy> localOrder, TdUsingPhase usingPhase, Option<TdCalcType> calcType, Option<TdOutput> output, Option<TdNullHandling> nullHandling, SqlPunctuator rpar, Option<SqlAsClause> asClause, int __filler)
            : base(0)
        {
            _ = InitToken;
            SysfnlibDot = sysfnlibDot;
            Calcmatrix = calcmatrix;
            Lpar = lpar;
            On = on;
            OnOption = onOption;
            HashBy = hashBy;
            LocalOrder = localOrder;
            UsingPhase = usingPhase;
            CalcType = calcType;
            Output = output;
            NullHandling = nullHandling;
            Rpar = rpar;
            AsClause = asClause;
        }

        /// <summary>
        /// Location-aware storing constructor that passes isError false to the base. Like the
        /// __filler overload, it checks nothing itself and relies on its caller to have validated
        /// the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCalcMatrix(ref LocationInfo locationInfo, Option<TdSysFnLibDot> sysfnlibDot, TdKeyword calcmatrix, SqlPunctuator lpar, SqlKeyword on, TdOnOption onOption, Option<TdHashBy> hashBy, Option<TdLocalOrderBy> localOrder, TdUsingPhase usingPhase, Option<TdCalcType> calcType, Option<TdOutput> output, Option<TdNullHandling> nullHandling, SqlPunctuator rpar, Option<SqlAsClause> asClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            SysfnlibDot = sysfnlibDot;
            Calcmatrix = calcmatrix;
            Lpar = lpar;
            On = on;
            OnOption = onOption;
            HashBy = hashBy;
            LocalOrder = localOrder;
            UsingPhase = usingPhase;
            CalcType = calcType;
            Output = output;
            NullHandling = nullHandling;
            Rpar = rpar;
            AsClause = asClause;
        }

        /// <summary>
        /// Leaves every member field at its default (null references and default Option values).
        /// The caller decides through isError whether the base marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCalcMatrix(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw atom text with all members left at default. NodeFactory uses it
        /// to create error nodes from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCalcMatrix(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        //Constructor for error nodes
        [ExcludeFromCodeCoverage]
        protected internal TdCalcMatrix(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single atom and again leaves every member at default, so code reading the fields
        /// of such a node must allow null required members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCalcMatrix(PlainAtom node)
            : base(node)
        {
            _ = InitToken;

        }

        /// <summary>
        /// Shares the TdConstants.CalcMatrix id with Builder.TypeId, so a node and its builder
        /// report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.CalcMatrix; }
        }

        /// <summary>
        /// Exposes members by position, 0 to 12, in source order. Optional members fill the slot
        /// through Option.Fill and required ones through slot.Fill. For example, index 7 yields
        /// UsingPhase and index 12 yields AsClause. A negative index or one of 13 or more throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return SysfnlibDot.Fill(ref slot);
                case 1: return slot.Fill(Calcmatrix);
                case 2: return slot.Fill(Lpar);
                case 3: return slot.Fill(On);
                case 4: return slot.Fill(OnOption);
                case 5: return HashBy.Fill(ref slot);
                case 6: return LocalOrder.Fill(ref slot);
                case 7: return slot.Fill(UsingPhase);
                case 8: return CalcType.Fill(ref slot);
                case 9: return Output.Fill(ref slot);
                case 10: return NullHandling.Fill(ref slot);
                case 11: return slot.Fill(Rpar);
                case 12: return AsClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot; SlotCount minus one is the last valid
        /// index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 13; }
        }

        /// <summary>
        /// Cached NodeFactory, left null until the Factory property is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Supplies error nodes and builders to the shared factory machinery. Both CreateErrorNode
        /// overloads use constructors that leave every member at default, and CreateBuilder seeds
        /// the builder from the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCalcMatrix, TdCalcMatrix.Builder>
        {
            protected override TdCalcMatrix CreateErrorNode(ref LocationInfo location)
            {
                return new TdCalcMatrix(ref location);
            }

            protected override TdCalcMatrix CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCalcMatrix(text);
            }

            public override TdCalcMatrix.Builder CreateBuilder(TdCalcMatrix node)
            {
                return new TdCalcMatrix.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute registers this class with MEF as an ISerializerDelegate, so
        /// composition can discover it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCalcMatrix>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes members in the same order as GetSlot: optional members through
            /// Option.Serialize and required ones through ctx.Write. CreateObject reads them back
            /// in exactly this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdCalcMatrix node, SerializerContext ctx)
            {
                node.SysfnlibDot.Serialize(ctx);
                ctx.Write(node.Calcmatrix);
                ctx.Write(node.Lpar);
                ctx.Write(node.On);
                ctx.Write(node.OnOption);
                node.HashBy.Serialize(ctx);
                node.LocalOrder.Serialize(ctx);
                ctx.Write(node.UsingPhase);
                node.CalcType.Serialize(ctx);
                node.Output.Serialize(ctx);
                node.NullHandling.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.AsClause.Serialize(ctx);
            }

            /// <summary>
            /// Reads members back in write order and casts each required one to its declared type.
            /// A stream written in a different order would fail a cast with InvalidCastException or
            /// assign values to the wrong members. Naming __filler selects the non-validating
            /// storing constructor.
            /// </summary>
            protected override TdCalcMatrix CreateObject(SerializerContext ctx)
            {
                var sysfnlibDot = Option<TdSysFnLibDot>.Read(ctx); // SysfnlibDot: Option<TdSysFnLibDot>
                var calcmatrix = (TdKeyword)ctx.Read(); // Calcmatrix: TdKeyword
                var lpar = (SqlPunctuator)ctx.Read(); // Lpar: SqlPunctuator
                var on = (SqlKeyword)ctx.Read(); // On: SqlKeyword
                var onOption = (TdOnOption)ctx.Read(); // OnOption: TdOnOption
                var hashBy = Option<TdHashBy>.Read(ctx); // HashBy: Option<TdHashBy>
                var localOrder = Option<TdLocalOrderBy>.Read(ctx); // LocalOrder: Option<TdLocalOrderBy>
                var usingPhase = (TdUsingPhase)ctx.Read(); // UsingPhase: TdUsingPhase
                var calcType = Option<TdCalcType>.Read(ctx); // CalcType: Option<TdCalcType>
                var output = Option<TdOutput>.Read(ctx); // Output: Option<TdOutput>
                var nullHandling = Option<TdNullHandling>.Read(ctx); // NullHandling: Option<TdNullHandling>
                var rpar = (SqlPunctuator)ctx.Read(); // Rpar: SqlPunctuator
                var asClause = Option<SqlAsClause>.Read(ctx); // AsClause: Option<SqlAsClause>
                return new TdCalcMatrix(sysfnlibDot: sysfnlibDot,
                    calcmatrix: calcmatrix,
                    lpar: lpar,
                    on: on,
                    onOption: onOption,
                    hashBy: hashBy,
                    localOrder: localOrder,
                    usingPhase: usingPhase,
                    calcType: calcType,
                    output: output,
                    nullHandling: nullHandling,
                    rpar: rpar,
                    asClause: asClause,
                    __filler: 0);
            }
        }

        /// <summary>
        /// Mutable counterpart used to edit or build nodes. Only the nine members that are not
        /// tokens have Member fields. The keyword, parenthesis and ON tokens are never held here:
        /// an edit takes them from Origin, and a build from scratch never passes them to
        /// TdEmit.CalcMatrix.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCalcMatrix>
        {
            private Member<TdSysFnLibDot> sysfnlibDot;
            private Member<TdOnOption> onOption;
            private Member<TdHashBy> hashBy;
            private Member<TdLocalOrderBy> localOrder;
            private Member<TdUsingPhase> usingPhase;
            private Member<TdCalcType> calcType;
            private Member<TdOutput> output;
            private Member<TdNullHandling> nullHandling;
            private Member<SqlAsClause> asClause;

            /// <summary>
            /// With an origin, copies its current values so that members left untouched survive
            /// BuildImpl. The required OnOption and UsingPhase are always copied; optional members
            /// are copied only when present, and the absent ones stay unset.
            /// </summary>
            public Builder(TdCalcMatrix origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.SysfnlibDot.HasValue) sysfnlibDot.Value = origin.SysfnlibDot.Value;
                    onOption.Value = origin.OnOption;
                    if (origin.HashBy.HasValue) hashBy.Value = origin.HashBy.Value;
                    if (origin.LocalOrder.HasValue) localOrder.Value = origin.LocalOrder.Value;
                    usingPhase.Value = origin.UsingPhase;
                    if (origin.CalcType.HasValue) calcType.Value = origin.CalcType.Value;
                    if (origin.Output.HasValue) output.Value = origin.Output.Value;
                    if (origin.NullHandling.HasValue) nullHandling.Value = origin.NullHandling.Value;
                    if (origin.AsClause.HasValue) asClause.Value = origin.AsClause.Value;
                }
            }

            /// <summary>
            /// Same id that the node reports through AstType.
            /// </summary>
            public override int TypeId
            {
                get { return TdConstants.CalcMatrix; }
            }

            /// <summary>
            /// The optional-member setters store whatever they are given, null included. Only the
            /// OnOption and UsingPhase setters reject null.
            /// </summary>
            public TdSysFnLibDot SysfnlibDot
            {
                get { return sysfnlibDot.Value; }
                set
                {
                    sysfnlibDot.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets a child builder for this member from the given factory through the base
            /// GetBuilder, passing the field by reference so the child is attached to this slot. In
            /// BuildImpl an attached child builder's output takes precedence over the stored Value.
            /// </summary>
            public TBuilder GetSysfnlibDotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdSysFnLibDot
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref sysfnlibDot);
            }

            /// <summary>
            /// Attaches an existing builder instead of creating one; BuildImpl builds it when this
            /// builder is built.
            /// </summary>
            public void SetSysfnlibDotBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdSysFnLibDot
            {
                sysfnlibDot.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes this
            /// builder's own Member rather than a copy of it. Being static, the lambda captures
            /// nothing and receives the builder as its argument.
            /// </summary>
            public MemberProxy<TdSysFnLibDot> GetSysfnlibDotSlot()
            {
                return CreateMemberProxy<Builder, TdSysFnLibDot>(this, static ref_builder => ref ref_builder.sysfnlibDot);
            }

            /// <summary>
            /// Rejects null at once because OnOption is required; the ArgumentNullException names
            /// "value" as the parameter.
            /// </summary>
            public TdOnOption OnOption
            {
                get { return onOption.Value; }
                set
                {
                    onOption.SetValue(value ?? throw new ArgumentNullException("value", "OnOption value can't be null."), this);
                }
            }

            public TBuilder GetOnOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOnOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref onOption);
            }

            public void SetOnOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdOnOption
            {
                onOption.SetBuilder(builder, this);
            }

            public MemberProxy<TdOnOption> GetOnOptionSlot()
            {
                return CreateMemberProxy<Builder, TdOnOption>(this, static ref_builder => ref ref_builder.onOption);
            }

            public TdHashBy HashBy
            {
                get { return hashBy.Value; }
                set
                {
                    hashBy.SetValue(value, this);
                }
            }

            public TBuilder GetHashByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdHashBy
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref hashBy);
            }

            /// <summary>
            /// Shortcut that uses TdHashBy.Factory. Only HashBy and LocalOrder have parameterless
            /// builder getters like this one.
            /// </summary>
            public TdHashBy.Builder GetHashByBuilder()
            {
                return GetHashByBuilder(TdHashBy.Factory);
            }

            public void SetHashByBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdHashBy
            {
                hashBy.SetBuilder(builder, this);
            }

            public MemberProxy<TdHashBy> GetHashBySlot()
            {
                return CreateMemberProxy<Builder, TdHashBy>(this, static ref_builder => ref ref_builder.hashBy);
            }

            public TdLocalOrderBy LocalOrder
            {
                get { return localOrder.Value; }
                set
                {
                    localOrder.SetValue(value, this);
                }
            }

            public TBuilder GetLocalOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdLocalOrderBy
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref localOrder);
            }

            /// <summary>
            /// The same shortcut for LocalOrder, using TdLocalOrderBy.Factory.
            /// </summary>
            public TdLocalOrderBy.Builder GetLocalOrderBuilder()
            {
                return GetLocalOrderBuilder(TdLocalOrderBy.Factory);
            }

            public void SetLocalOrderBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdLocalOrderBy
            {
                localOrder.SetBuilder(builder, this);
            }

            public MemberProxy<TdLocalOrderBy> GetLocalOrderSlot()
            {
                return CreateMemberProxy<Builder, TdLocalOrderBy>(this, static ref_builder => ref ref_builder.localOrder);
            }

            /// <summary>
            /// UsingPhase is required like OnOption, so a null value is refused when set rather
            /// than when built.
            /// </summary>
            public TdUsingPhase UsingPhase
            {
                get { return usingPhase.Value; }
                set
                {
                    usingPhase.SetValue(value ?? throw new ArgumentNullException("value", "UsingPhase value can't be null."), this);
                }
            }

            public TBuilder GetUsingPhaseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdUsingPhase
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref usingPhase);
            }

            public void SetUsingPhaseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdUsingPhase
            {
                usingPhase.SetBuilder(builder, this);
            }

            public MemberProxy<TdUsingPhase> GetUsingPhaseSlot()
            {
                return CreateMemberProxy<Builder, TdUsingPhase>(this, static ref_builder => ref ref_builder.usingPhase);
            }

            public TdCalcType CalcType
            {
                get { return calcType.Value; }
                set
                {
                    calcType.SetValue(value, this);
                }
            }

            public TBuilder GetCalcTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdCalcType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref calcType);
            }

            public void SetCalcTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdCalcType
            {
                calcType.SetBuilder(builder, this);
            }

            public MemberProxy<TdCalcType> GetCalcTypeSlot()
            {
                return CreateMemberProxy<Builder, TdCalcType>(this, static ref_builder => ref ref_builder.calcType);
            }

            public TdOutput Output
            {
                get { return output.Value; }
                set
                {
                    output.SetValue(value, this);
                }
            }

            public TBuilder GetOutputBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOutput
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref output);
            }

            public void SetOutputBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdOutput
            {
                output.SetBuilder(builder, this);
            }

            public MemberProxy<TdOutput> GetOutputSlot()
            {
                return CreateMemberProxy<Builder, TdOutput>(this, static ref_builder => ref ref_builder.output);
            }

            public TdNullHandling NullHandling
            {
                get { return nullHandling.Value; }
                set
                {
                    nullHandling.SetValue(value, this);
                }
            }

            public TBuilder GetNullHandlingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdNullHandling
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref nullHandling);
            }

            public void SetNullHandlingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdNullHandling
            {
                nullHandling.SetBuilder(builder, this);
            }

            public MemberProxy<TdNullHandling> GetNullHandlingSlot()
            {
                return CreateMemberProxy<Builder, TdNullHandling>(this, static ref_builder => ref ref_builder.nullHandling);
            }

            public SqlAsClause AsClause
            {
                get { return asClause.Value; }
                set
                {
                    asClause.SetValue(value, this);
                }
            }

            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref asClause);
            }

            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsClause
            {
                asClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsClause> GetAsClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlAsClause>(this, static ref_builder => ref ref_builder.asClause);
            }

            /// <summary>
            /// Takes one of two paths. In both, each member is the freshly built child when a child
            /// builder is attached, and otherwise the stored value. With an Origin, Origin.Copy
            /// keeps Origin's tokens and records the copy through CopyTrackerToken. Without an
            /// Origin, TdEmit creates a new node from the same values plus this builder's Comments.
            /// </summary>
            protected override TdCalcMatrix BuildImpl()
            {
                if (Origin != null)
                {
                // Optional members are rewrapped with Option.New because Copy takes them as Option
                // values. onOption and usingPhase come from GetValue because Copy takes them as
                // plain references.
                return Origin.Copy(
                    sysfnlibDot: Option.New(sysfnlibDot.Builder?.Build() ?? sysfnlibDot.Value),
                    onOption: onOption.GetValue(),
                    hashBy: Option.New(hashBy.Builder?.Build() ?? hashBy.Value),
                    localOrder: Option.New(localOrder.Builder?.Build() ?? localOrder.Value),
                    usingPhase: usingPhase.GetValue(),
                    calcType: Option.New(calcType.Builder?.Build() ?? calcType.Value),
                    output: Option.New(output.Builder?.Build() ?? output.Value),
                    nullHandling: Option.New(nullHandling.Builder?.Build() ?? nullHandling.Value),
                    asClause: Option.New(asClause.Builder?.Build() ?? asClause.Value),
                    trackerTokenSource: CopyTrackerToken);
                }

                // Any ArgumentNullException raised by the child builds or by the emitter is
                // rethrown as the exception that GetMissingMemberException creates from it.
                try
                {
                return TdEmit.Instance
                    .CalcMatrix(onOption: onOption.GetValue(),
                    sysfnlibDot: sysfnlibDot.Builder?.Build() ?? sysfnlibDot.Value,
                    hashBy: hashBy.Builder?.Build() ?? hashBy.Value,
                    localOrder: localOrder.Builder?.Build() ?? localOrder.Value,
                    usingPhase: usingPhase.GetValue(),
                    calcType: calcType.Builder?.Build() ?? calcType.Value,
                    output: output.Builder?.Build() ?? output.Value,
                    nullHandling: nullHandling.Builder?.Build() ?? nullHandling.Value,
                    asClause: asClause.Builder?.Build() ?? asClause.Value,
                    comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Rebuilds the node after running ctx.Apply on all thirteen members in source order,
        /// tokens included, so a replacer can swap any part. The result comes straight from
        /// CreateCalcMatrix rather than from Copy, so no copy tracking happens here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCalcMatrix(
                sysfnlibDot: ctx.Apply(SysfnlibDot),
                calcmatrix: ctx.Apply(Calcmatrix),
                lpar: ctx.Apply(Lpar),
                on: ctx.Apply(On),
                onOption: ctx.Apply(OnOption),
                hashBy: ctx.Apply(HashBy),
                localOrder: ctx.Apply(LocalOrder),
                usingPhase: ctx.Apply(UsingPhase),
                calcType: ctx.Apply(CalcType),
                output: ctx.Apply(Output),
                nullHandling: ctx.Apply(NullHandling),
                rpar: ctx.Apply(Rpar),
                asClause: ctx.Apply(AsClause));
        }

        /// <summary>
        /// Creates the NodeFactory on first access and returns that same cached instance
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCalcMatrix, TdCalcMatrix.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The nullable Option parameters tell an omitted argument (null) apart from any Option
        /// actually passed, so a caller can replace an optional member, even with an empty Option;
        /// omitting the argument keeps the current value. For OnOption and UsingPhase, null means
        /// keep, so these required members cannot be cleared. The four tokens are always reused
        /// from this node. For example, Copy(onOption: x) keeps every member except OnOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCalcMatrix Copy(Option<TdSysFnLibDot>? sysfnlibDot = null, TdOnOption onOption = null, Option<TdHashBy>? hashBy = null, Option<TdLocalOrderBy>? localOrder = null, TdUsingPhase usingPhase = null, Option<TdCalcType>? calcType = null, Option<TdOutput>? output = null, Option<TdNullHandling>? nullHandling = null, Option<SqlAsClause>? asClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateCalcMatrix(
                sysfnlibDot: sysfnlibDot.HasValue ? sysfnlibDot.Value : SysfnlibDot, 
                calcmatrix: Calcmatrix, 
                lpar: Lpar, 
                on: On, 
                onOption: onOption ?? OnOption, 
                hashBy: hashBy.HasValue ? hashBy.Value : HashBy, 
                localOrder: localOrder.HasValue ? localOrder.Value : LocalOrder, 
                usingPhase: usingPhase ?? UsingPhase, 
                calcType: calcType.HasValue ? calcType.Value : CalcType, 
                output: output.HasValue ? output.Value : Output, 
                nullHandling: nullHandling.HasValue ? nullHandling.Value : NullHandling, 
                rpar: Rpar, 
                asClause: asClause.HasValue ? asClause.Value : AsClause);
            // Records the result as a copy of this node, using trackerTokenSource when one is
            // supplied.
            TrackCopy(result, trackerTokenSource);
        
            return result;
        }

        /// <summary>
        /// Returns the shared TdLanguageServices instance for every node of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }
    }
}
