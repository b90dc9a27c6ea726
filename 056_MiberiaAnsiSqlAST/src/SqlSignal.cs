/*
 * Models the SQL SIGNAL statement as an immutable syntax-tree node whose keyword and condition
 * name or SQLSTATE are both required, while the signal set is optional. Validating constructors
 * check the two required children before handing off to constructors that only assign fields.
 * GetSlot, the Serializer and Replace all walk the children in the same order: keyword, condition,
 * signal set. Copy, Replace and Builder.BuildImpl create nodes through SqlEmit, and the Builder
 * refuses a null condition at assignment time.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST

{



    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;




    [Assessment.AssessmentMode.Attributes.GrammarElement("SIGNAL", true, false)]
    [Assessment.AssessmentMode.Attributes.Category("Statement", true, false)]
    public partial class SqlSignal : SqlStat, ISqlTopLevelStatement
    {
        /// <summary>
        /// Also the parameter name reported when the keyword is null.
        /// </summary>
        public const String NodeName = "Signal";

        /// <summary>
        /// MemberValidation runs inside the argument list and returns true or throws, so the
        /// keyword is passed on unchanged once both checks pass.
        /// </summary>
        internal SqlSignal(
            SqlKeyword signal,
            SqlConditionNameOrSqlState condition,
            Option<SqlSignalSet> signalSet
            )
            : this(
                MemberValidation(signal, condition)
                ? signal
                : null,
                condition,
                signalSet,
                0
                )
        { }

        /// <summary>
        /// The keyword is checked first: with both arguments null the exception names "Signal", not
        /// "Condition"; the signal set is not checked because it is an Option.
        /// </summary>
        private static Boolean MemberValidation(
                    SqlKeyword signal, SqlConditionNameOrSqlState condition)
        {

            var arg =
                signal == null ? NodeName :
                condition == null ? "Condition" :
                null;
            if (arg != null)
                throw new ArgumentNullException(arg,
                        "SqlSignal must not contain null members.");

            return true;
        }

        /// <summary>
        /// The Int32 only separates this signature from the validating constructor; no checks are
        /// made here, and the base receives 0.
        /// </summary>
        protected SqlSignal(
            SqlKeyword signal,
            SqlConditionNameOrSqlState condition,
            Option<SqlSignalSet> signalSet,
            Int32 __filler)
            : base(0)
        {
            this.Signal = signal;
            this.Condition = condition;
            this.SignalSet = signalSet;
        }




        /// <summary>
        /// Same checks as the three-argument constructor, adding a source location.
        /// </summary>
        internal SqlSignal(
            SqlKeyword signal,
            SqlConditionNameOrSqlState condition,
            Option<SqlSignalSet> signalSet,
            ref LocationInfo locationInfo
            )
            : this(
                ref locationInfo,
                MemberValidation(signal, condition) ? signal : null,
                condition,
                signalSet)
        { }
        /// <summary>
        /// false tells the base this is not an error node.
        /// </summary>
        protected SqlSignal(
            ref LocationInfo locationInfo,
            SqlKeyword signal,
            SqlConditionNameOrSqlState condition,
            Option<SqlSignalSet> signalSet
            )
            : base(ref locationInfo, false)
        {
            this.Signal = signal;
            this.Condition = condition;
            this.SignalSet = signalSet;
        }
        protected SqlSignal(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Used by NodeFactory for error nodes built from text.
        /// </summary>
        protected internal SqlSignal(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Passing true marks the node as an error; NodeFactory uses this for location-based error
        /// nodes.
        /// </summary>
        protected internal SqlSignal(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        protected SqlSignal(PlainAtom node)
            : base(node)
        { }
    }
    partial class SqlSignal
    {

        /// <summary>
        /// Readonly fields; altered nodes come from Copy, Replace or Builder.
        /// </summary>
        public readonly SqlKeyword Signal;
        public readonly SqlConditionNameOrSqlState Condition;
        public readonly Option<SqlSignalSet> SignalSet;

        protected override int AstType =>
            SqlConstants.Signal;

        /// <summary>
        /// Slot 1 is filled directly because Condition is a plain reference, while the optional
        /// slot 2 goes through Option.Fill; indices outside 0 to 2 throw.
        /// </summary>
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Signal);
                case 1:
                    return slot.Fill(this.Condition);
                case 2:
                    return this.SignalSet.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override Int32 SlotCount => 3;

        /// <summary>
        /// Built on first access of Factory and cached.
        /// </summary>
        private static SqlSignal.NodeFactory factory;
        public static Factory<SqlSignal, Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSignal, Builder>
        {
            protected override SqlSignal CreateErrorNode(ref LocationInfo location)
                => new SqlSignal(ref location);
            protected override SqlSignal CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlSignal(text);
            public override Builder CreateBuilder(SqlSignal node)
                => new Builder(node);
        }
        /// <summary>
        /// A null condition keeps the current one, so the required child cannot be cleared here; a
        /// supplied signal-set Option replaces the current one even when empty, and null keeps it.
        /// </summary>
        public SqlSignal Copy(
                SqlConditionNameOrSqlState condition = null,
                System.Nullable<Option<SqlSignalSet>> signalSet = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy =
                 Miberia.AnsiSql.AST.SqlEmit.Instance
                .CreateSignal(this.Signal,
                         condition ?? this.Condition,
                         signalSet == null ? this.SignalSet : signalSet.Value);
            // Records the copy with the optional token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Every child, including the keyword, goes through the replacer before a new node is
        /// emitted.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
            => Miberia.AnsiSql.AST.SqlEmit
            .Instance
            .CreateSignal(
                    ctx.Apply<SqlKeyword>(this.Signal),
                    ctx.Apply<SqlConditionNameOrSqlState>(this.Condition),
                    ctx.Apply<SqlSignalSet>(this.SignalSet)
            );

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
                typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<SqlSignal>
        {
            public override Int64 Key => SqlSignal.uniqueKey;

            /// <summary>
            /// Condition is written as a plain node rather than through Option.Serialize;
            /// CreateObject must read in this same order.
            /// </summary>
            protected override void WriteChildren(SqlSignal node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Signal);
                ctx.Write<SqlConditionNameOrSqlState>(node.Condition);
                node.SignalSet.Serialize(ctx);
            }

            /// <summary>
            /// Reads through the filler constructor, so MemberValidation does not run here.
            /// </summary>
            protected override SqlSignal CreateObject(SerializerContext ctx)
              => new SqlSignal(
                      (SqlKeyword)ctx.Read(),
                      ((SqlConditionNameOrSqlState)ctx.Read()),
                      Option<SqlSignalSet>.Read(ctx),
                      0
              );
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSignal>
        {
            /// <summary>
            /// Condition is copied unconditionally because the origin always has one; the signal
            /// set only when present.
            /// </summary>
            public Builder(SqlSignal origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.condition.Value = origin.Condition;
                    if (origin.SignalSet.HasValue)
                        this.signalSet.Value = origin.SignalSet.Value;
                }
            }

            public override Int32 TypeId =>
                SqlConstants.Signal;

            /// <summary>
            /// Holds either a condition node or a child builder for one.
            /// </summary>
            private Member<SqlConditionNameOrSqlState>
                condition;
            /// <summary>
            /// The setter throws for null, keeping the required member filled once set.
            /// </summary>
            public SqlConditionNameOrSqlState Condition
            {
                get => this.condition.Value;
                set => this.condition.SetValue(
                            value ?? throw new ArgumentNullException("value",
                                    "Condition value can't be null."),
                                    this);
            }
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConditionNameOrSqlState
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.condition);

            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlConditionNameOrSqlState
                => this.condition.SetBuilder(builder, this);

            /// <summary>
            /// The ref lambda gives the proxy direct access to the builder's field.
            /// </summary>
            public MemberProxy<SqlConditionNameOrSqlState> GetConditionSlot()
                => CreateMemberProxy<Builder, SqlConditionNameOrSqlState>(
                        this,
                        member =>
                         {
                             return ref member.condition;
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
            /// Convenience overload using SqlSignalSet.Factory.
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
            /// With an origin, the result is a Copy that keeps the origin's keyword and passes the
            /// builder's tracker token.
            /// </summary>
            protected override SqlSignal BuildImpl()
            {
                if (!(this.Origin is null))
                    return this.Origin.Copy(
                        this.condition.GetValue(),
                        Option.New<SqlSignalSet>(this.signalSet.Builder?.Build() ?? this.signalSet.Value),
                        this.CopyTrackerToken);
                // Otherwise the node is emitted from the member values and the builder's comments.
                try
                {
                    return Miberia.AnsiSql.AST.SqlEmit.Instance.Signal(
                        this.condition.GetValue(),
                        this.signalSet.Builder?.Build() ?? this.signalSet.Value
                        , this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Reports a missing required member, such as an unset condition, as this
                    // builder's error.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
    }
    partial class SqlSignal
    {
        /// <summary>
        /// Key reported by the Serializer; distinct from the one declared for SqlResignal.
        /// </summary>
        private const Int64 uniqueKey = 639276723485654975L;
    }
}
