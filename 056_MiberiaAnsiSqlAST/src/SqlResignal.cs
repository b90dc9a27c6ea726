/*
 * Models the SQL RESIGNAL statement as an immutable syntax-tree node with a required keyword and
 * an optional condition name or SQLSTATE and an optional signal set. Validating constructors
 * reject a null keyword, then hand off to constructors that only assign fields; parse error nodes
 * use the location or text constructors instead. Children are exposed in a fixed order through
 * GetSlot and written in that order by the Serializer, which reads them back through the
 * non-validating constructor. New instances come from Copy, Replace and Builder.BuildImpl, all of
 * which route through SqlEmit; Copy also records the copy through TrackCopy.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST

{

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;




    [Assessment.AssessmentMode.Attributes.GrammarElement("RESIGNAL", true, false)]
    [Assessment.AssessmentMode.Attributes.Category("Statement", true, false)]
    public partial class SqlResignal : SqlStat, ISqlTopLevelStatement
    {
        /// <summary>
        /// Besides naming the node, this is the parameter name given to the ArgumentNullException
        /// when the keyword is null.
        /// </summary>
        public const String NodeName = "Resignal";

        /// <summary>
        /// Validation sits in the argument list because a constructor initializer cannot hold
        /// statements; MemberValidation either throws or returns true, so the keyword always passes
        /// through unchanged.
        /// </summary>
        internal SqlResignal(
            SqlKeyword resignal,
            Option<SqlConditionNameOrSqlState> conditionNameOrSqlState,
            Option<SqlSignalSet> signalSet
            )
            : this(
                MemberValidation(resignal)
                ? resignal
                : null,
                conditionNameOrSqlState,
                signalSet,
                0
                )
        { }

        /// <summary>
        /// Only the keyword is checked; the two Option members are not, since an Option can
        /// legitimately hold no value.
        /// </summary>
        private static Boolean MemberValidation(
                    SqlKeyword resignal)
        {

            var arg =
                resignal == null ? NodeName : null;
            if (arg != null)
                throw new ArgumentNullException(arg,
                        "SqlResignal must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused Int32 only separates this signature from the three-argument constructor; it
        /// assigns fields without any null check and passes 0 to the base.
        /// </summary>
        protected SqlResignal(
            SqlKeyword resignal,
            Option<SqlConditionNameOrSqlState> conditionNameOrSqlState,
            Option<SqlSignalSet> signalSet,
            Int32 __filler)
            : base(0)
        {
            this.Resignal = resignal;
            this.ConditionNameOrSqlState = conditionNameOrSqlState;
            this.SignalSet = signalSet;
        }




        /// <summary>
        /// Same validation as the three-argument constructor, but the result carries the given
        /// source location.
        /// </summary>
        internal SqlResignal(
            SqlKeyword resignal,
            Option<SqlConditionNameOrSqlState> conditionNameOrSqlState,
            Option<SqlSignalSet> signalSet,
            ref LocationInfo locationInfo
            )
            : this(
                ref locationInfo,
                MemberValidation(resignal) ? resignal : null,
                conditionNameOrSqlState,
                signalSet)
        { }
        /// <summary>
        /// Passing false to the base marks the node as a normal, non-error node, unlike the
        /// single-location constructor below, which passes true.
        /// </summary>
        protected SqlResignal(
            ref LocationInfo locationInfo,
            SqlKeyword resignal,
            Option<SqlConditionNameOrSqlState> conditionNameOrSqlState,
            Option<SqlSignalSet> signalSet
            )
            : base(ref locationInfo, false)
        {
            this.Resignal = resignal;
            this.ConditionNameOrSqlState = conditionNameOrSqlState;
            this.SignalSet = signalSet;
        }
        protected SqlResignal(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text.
        /// </summary>
        protected internal SqlResignal(Sequence<PlainAtom> text)
            : base(text)
        { }
        protected internal SqlResignal(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        protected SqlResignal(PlainAtom node)
            : base(node)
        { }
    }
    partial class SqlResignal
    {

        /// <summary>
        /// The fields are readonly, so a changed node is obtained through Copy, Replace or Builder
        /// rather than by assignment.
        /// </summary>
        public readonly SqlKeyword Resignal;
        public readonly Option<SqlConditionNameOrSqlState> ConditionNameOrSqlState;
        public readonly Option<SqlSignalSet> SignalSet;

        protected override int AstType =>
            SqlConstants.Resignal;

        /// <summary>
        /// Index 0 is the keyword, 1 the condition and 2 the signal set, matching SlotCount;
        /// optional children fill the slot through Option.Fill, and any other index throws.
        /// </summary>
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Resignal);
                case 1:
                    return this.ConditionNameOrSqlState.Fill(ref slot);
                case 2:
                    return this.SignalSet.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override Int32 SlotCount => 3;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static SqlResignal.NodeFactory factory;
        public static Factory<SqlResignal, Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlResignal, Builder>
        {
            protected override SqlResignal CreateErrorNode(ref LocationInfo location)
                => new SqlResignal(ref location);
            protected override SqlResignal CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlResignal(text);
            public override Builder CreateBuilder(SqlResignal node)
                => new Builder(node);
        }
        /// <summary>
        /// Nullable wrapping tells "not given" (null keeps the current child) apart from a supplied
        /// Option, which replaces the child even if it holds no value, so a caller can clear an
        /// optional part; the keyword is always taken from this node.
        /// </summary>
        public SqlResignal Copy(
                System.Nullable<Option<SqlConditionNameOrSqlState>> conditionNameOrSqlState = null,
                System.Nullable<Option<SqlSignalSet>> signalSet = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy =
                 Miberia.AnsiSql.AST.SqlEmit.Instance
                .CreateResignal(this.Resignal,
                         conditionNameOrSqlState == null ? this.ConditionNameOrSqlState : conditionNameOrSqlState.Value,
                         signalSet == null ? this.SignalSet : signalSet.Value);
            // Links the new node to this one through the optional token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child, including the keyword, goes through the replacer before a new node is
        /// emitted.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
            => Miberia.AnsiSql.AST.SqlEmit
            .Instance
            .CreateResignal(
                    ctx.Apply<SqlKeyword>(this.Resignal),
                    ctx.Apply<SqlConditionNameOrSqlState>(this.ConditionNameOrSqlState),
                    ctx.Apply<SqlSignalSet>(this.SignalSet)
            );

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
                typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<SqlResignal>
        {
            /// <summary>
            /// Reports the constant declared at the end of the class.
            /// </summary>
            public override Int64 Key => SqlResignal.uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject: keyword, then condition
            /// option, then signal set option.
            /// </summary>
            protected override void WriteChildren(SqlResignal node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Resignal);
                node.ConditionNameOrSqlState.Serialize(ctx);
                node.SignalSet.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the filler constructor, so MemberValidation is not run when reading.
            /// </summary>
            protected override SqlResignal CreateObject(SerializerContext ctx)
              => new SqlResignal(
                      (SqlKeyword)ctx.Read(),
                      Option<SqlConditionNameOrSqlState>.Read(ctx),
                      Option<SqlSignalSet>.Read(ctx),
                      0
              );
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlResignal>
        {
            /// <summary>
            /// The keyword is not a builder member, so only the optional children are preloaded,
            /// and only those that hold a value.
            /// </summary>
            public Builder(SqlResignal origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.ConditionNameOrSqlState.HasValue)
                        this.conditionNameOrSqlState.Value = origin.ConditionNameOrSqlState.Value;
                    if (origin.SignalSet.HasValue)
                        this.signalSet.Value = origin.SignalSet.Value;
                }
            }

            public override Int32 TypeId =>
                SqlConstants.Resignal;

            /// <summary>
            /// A Member holds either a finished node or a child builder; BuildImpl prefers the
            /// builder's result.
            /// </summary>
            private Member<SqlConditionNameOrSqlState>
                conditionNameOrSqlState;
            public SqlConditionNameOrSqlState ConditionNameOrSqlState
            {
                get => this.conditionNameOrSqlState.Value;
                set => this.conditionNameOrSqlState.SetValue(value, this);
            }
            public TBuilder GetConditionNameOrSqlStateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConditionNameOrSqlState
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.conditionNameOrSqlState);

            public void SetConditionNameOrSqlStateBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlConditionNameOrSqlState
                => this.conditionNameOrSqlState.SetBuilder(builder, this);

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's field in
            /// place.
            /// </summary>
            public MemberProxy<SqlConditionNameOrSqlState> GetConditionNameOrSqlStateSlot()
                => CreateMemberProxy<Builder, SqlConditionNameOrSqlState>(
                        this,
                        member =>
                         {
                             return ref member.conditionNameOrSqlState;
                         });

            private Member<SqlSignalSet>
                signalSet;
            public SqlSignalSet SignalSet
            {
                get => this.signalSet.Value;
                set => this.signalSet.SetValue(value, this);
            }
            public TBuilder GetSignalSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSignalSet
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.signalSet);
            /// <summary>
            /// Shorthand that supplies SqlSignalSet.Factory to the generic overload.
            /// </summary>
            public SqlSignalSet.Builder GetSignalSetBuilder()
                => this.GetSignalSetBuilder<SqlSignalSet, SqlSignalSet.Builder>(SqlSignalSet.Factory);
            public void SetSignalSetBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlSignalSet
                => this.signalSet.SetBuilder(builder, this);

            public MemberProxy<SqlSignalSet> GetSignalSetSlot()
                => CreateMemberProxy<Builder, SqlSignalSet>(
                        this,
                        member =>
                         {
                             return ref member.signalSet;
                         });

            /// <summary>
            /// With an origin, Copy wraps each built child in Option.New and keeps the origin's
            /// keyword and tracker token.
            /// </summary>
            protected override SqlResignal BuildImpl()
            {
                if (!(this.Origin is null))
                    return this.Origin.Copy(
                        Option.New<SqlConditionNameOrSqlState>(this.conditionNameOrSqlState.Builder?.Build() ?? this.conditionNameOrSqlState.Value),
                        Option.New<SqlSignalSet>(this.signalSet.Builder?.Build() ?? this.signalSet.Value),
                        this.CopyTrackerToken);
                // Without an origin, SqlEmit.Resignal builds the node from the child values and
                // the collected comments.
                try
                {
                    return Miberia.AnsiSql.AST.SqlEmit.Instance.Resignal(
                        this.conditionNameOrSqlState.Builder?.Build() ?? this.conditionNameOrSqlState.Value,
                        this.signalSet.Builder?.Build() ?? this.signalSet.Value
                        , this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from emission is turned into a missing-member error
                    // for this builder.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
    }
    partial class SqlResignal
    {
        /// <summary>
        /// Serializer key for this node type; it differs from the one declared for SqlSignal.
        /// </summary>
        private const Int64 uniqueKey = 639276723485652550L;
    }
}
