/*
 * Models a temporal "FOR … PORTION … OF … FROM … TO …" clause as an immutable syntax-tree node
 * with eight ordered children, and extends SqlForKeywordTime, which holds the For keyword and the
 * system/business-time keyword. The internal constructors reject null members before chaining to
 * protected ones that only assign fields. The slot accessor, the serializer and Replace all walk
 * the children in the same fixed order 0–7. The nested Builder edits only the time kind and the
 * two expressions, then either copies its origin or asks Db2Emit for a new node. The static
 * constructor reads Db2LanguageServices.InitToken, so that class is touched before any node
 * exists.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Only PORTION, Of, From, Value1, To and Value2 are stored here; For and SystemTime live in
    /// the base class and are read back through its members.
    /// </summary>
    public class Db2ForPeriodClause : SqlForKeywordTime, IDb2Ast
    {
        public const string NodeName = "ForPeriodClause";

        /// <summary>
        /// Assigned once by the static constructor; each instance constructor reads it and discards
        /// the value.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// PORTION is child slot 1, directly after For.
        /// </summary>
        [After("For")]
        public readonly Db2Keyword PORTION;
        public readonly SqlKeyword Of;
        [After("SystemTime")]
        public readonly SqlKeyword From;
        public readonly SqlExpr Value1;
        public readonly SqlKeyword To;
        public readonly SqlExpr Value2;

        [ExcludeFromCodeCoverage]
        internal Db2ForPeriodClause(SqlKeyword @for, Db2Keyword pORTION, SqlKeyword of, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr value1, SqlKeyword to, SqlExpr value2)
            : this(MemberValidation(@for, pORTION, of, systemTime, from, value1, to, value2) ? @for : null, pORTION, of, systemTime, from, value1, to, value2, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, Db2Keyword pORTION, SqlKeyword of, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr value1, SqlKeyword to, SqlExpr value2)
        {
            // Reports only the first null in declaration order; for example, with both of and to
            // null the exception names "Of".
            string exceptionParam = @for == null ? "For" : pORTION == null ? "PORTION" : of == null ? "Of" : systemTime == null ? "SystemTime" : from == null ? "From" : value1 == null ? "Value1" : to == null ? "To" : value2 == null ? "Value2" : null;
            if (exceptionParam != null)
            {
                throw new System.ArgumentNullException(exceptionParam, "Db2ForPeriodClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no null checks itself, which lets the serializer rebuild nodes exactly as they were
        /// read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ForPeriodClause(SqlKeyword @for, Db2Keyword pORTION, SqlKeyword of, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr value1, SqlKeyword to, SqlExpr value2, int __filler)
            : base(@for, systemTime, 0)
        {
            _ = InitToken;
            this.PORTION = pORTION;
            this.Of = of;
            this.From = from;
            this.Value1 = value1;
            this.To = to;
            this.Value2 = value2;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it also forwards the source
        /// location to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ForPeriodClause(SqlKeyword @for, Db2Keyword pORTION, SqlKeyword of, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr value1, SqlKeyword to, SqlExpr value2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for, pORTION, of, systemTime, from, value1, to, value2) ? @for : null, pORTION, of, systemTime, from, value1, to, value2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2ForPeriodClause(ref LocationInfo locationInfo, SqlKeyword @for, Db2Keyword pORTION, SqlKeyword of, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr value1, SqlKeyword to, SqlExpr value2)
            : base(ref locationInfo, @for, systemTime)
        {
            _ = InitToken;
            this.PORTION = pORTION;
            this.Of = of;
            this.From = from;
            this.Value1 = value1;
            this.To = to;
            this.Value2 = value2;
        }

        /// <summary>
        /// Builds an error node; none of the six fields declared here is assigned, so they stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ForPeriodClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2ForPeriodClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2ForPeriodClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ForPeriodClause(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.ForPeriodClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order must match WriteChildren and CreateObject; For and SystemTime come
            // from the base class.
            switch (index)
            {
                case 0: return slot.Fill(this.For);
                case 1: return slot.Fill(this.PORTION);
                case 2: return slot.Fill(this.Of);
                case 3: return slot.Fill(this.SystemTime);
                case 4: return slot.Fill(this.From);
                case 5: return slot.Fill(this.Value1);
                case 6: return slot.Fill(this.To);
                case 7: return slot.Fill(this.Value2);
                // Any index outside 0–7 throws, in line with SlotCount being 8.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        /// <summary>
        /// Exposed as the serializer Key, which ties the serialized form to this node type.
        /// </summary>
        private const long uniqueKey = 639276723740385374L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ForPeriodClause>
        {
            /// <summary>
            /// Returns the fixed key for this node type.
            /// </summary>
            public override long Key { get { return Db2ForPeriodClause.uniqueKey; } }

            /// <summary>
            /// The write order must mirror the read order in CreateObject, or the casts there would
            /// receive the wrong child.
            /// </summary>
            protected override void WriteChildren(Db2ForPeriodClause node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.PORTION);
                ctx.Write(node.Of);
                ctx.Write(node.SystemTime);
                ctx.Write(node.From);
                ctx.Write(node.Value1);
                ctx.Write(node.To);
                ctx.Write(node.Value2);
            }

            protected override Db2ForPeriodClause CreateObject(SerializerContext ctx)
            {
                var param0 = (SqlKeyword)ctx.Read();
                var param1 = (Db2Keyword)ctx.Read();
                var param2 = (SqlKeyword)ctx.Read();
                var param3 = (SqlSystemBusinessTimeKeyword)ctx.Read();
                var param4 = (SqlKeyword)ctx.Read();
                var param5 = (SqlExpr)ctx.Read();
                var param6 = (SqlKeyword)ctx.Read();
                var param7 = (SqlExpr)ctx.Read();
                // Uses the non-validating constructor, so null children read from the stream are
                // not rejected here.
                return new Db2ForPeriodClause(param0, param1, param2, param3, param4, param5, param6, param7, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ForPeriodClause, Db2ForPeriodClause.Builder>
        {
            /// <summary>
            /// Both overloads yield error nodes through the error-node constructors above.
            /// </summary>
            protected override Db2ForPeriodClause CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ForPeriodClause(ref location);
            }

            protected override Db2ForPeriodClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ForPeriodClause(text);
            }

            public override Builder CreateBuilder(Db2ForPeriodClause node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory = null;

        /// <summary>
        /// Made on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ForPeriodClause, Db2ForPeriodClause.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        protected override SqlForKeywordTime CopyForKeywordTime(SystemBusinessTimeKeyword? systemTime, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Copies with only the time kind changed; both expressions keep their current values.
            return Copy(systemTime: systemTime, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public Db2ForPeriodClause Copy(
            SystemBusinessTimeKeyword? systemTime = null,
            SqlExpr value1 = null,
            SqlExpr value2 = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child; for example, Copy(value1: e) keeps
            // SystemTime and Value2 and swaps only Value1. The For, PORTION, Of, From and To
            // keyword nodes are reused unchanged, and a given enum value is turned into a keyword
            // node through SqlEmit.
            var result = Db2Emit.Instance.CreateForPeriodClause(For, PORTION, Of, systemTime == null ? this.SystemTime : SqlEmit.Instance.SystemBusinessTimeKeyword(systemTime.Value), From, value1 ?? this.Value1, To, value2 ?? this.Value2);
            // Records result as a copy of this node under the given tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child in slot order and rebuilds through Db2Emit, so
            // keyword children can be replaced as well.
            var @for = ctx.Apply(this.For);
            var pORTION = ctx.Apply(this.PORTION);
            var of = ctx.Apply(this.Of);
            var systemTime = ctx.Apply(this.SystemTime);
            var from = ctx.Apply(this.From);
            var value1 = ctx.Apply(this.Value1);
            var to = ctx.Apply(this.To);
            var value2 = ctx.Apply(this.Value2);
            return Db2Emit.Instance.CreateForPeriodClause(
                @for,
                pORTION,
                of,
                systemTime,
                from,
                value1,
                to,
                value2
            );
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ForPeriodClause>
        {
            public override int TypeId => Db2Constants.ForPeriodClause;

            /// <summary>
            /// Stores the enum kind, not a keyword node; it becomes a node again when Copy runs.
            /// </summary>
            private SystemBusinessTimeKeyword systemTime;

            public SystemBusinessTimeKeyword SystemTime
            {
                get => systemTime;
                set
                {
                    var origin = this.Origin;
                    this.systemTime = value;
                    // Marks the builder as modified after the new kind is stored.
                    SetModified();
                }
            }

            private Member<SqlExpr> value1;

            public SqlExpr Value1
            {
                get => value1.Value;
                // Null is rejected here, so an unset value stays distinguishable from an explicit
                // assignment.
                set => value1.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value1 value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for Value1, made by the given factory, that edits this
            /// member in place.
            /// </summary>
            public TBuilder GetValue1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.value1);
            public void SetValue1Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr => this.value1.SetBuilder(builder, this);
            /// <summary>
            /// The proxy reaches value1 by reference, so writes through it change this builder's
            /// field.
            /// </summary>
            public MemberProxy<SqlExpr> GetValue1Slot() => CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.value1);

            private Member<SqlExpr> value2;

            public SqlExpr Value2
            {
                get => value2.Value;
                // Same null rule as Value1.
                set => value2.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value2 value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for Value2, made by the given factory, that edits this
            /// member in place.
            /// </summary>
            public TBuilder GetValue2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.value2);
            public void SetValue2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr => this.value2.SetBuilder(builder, this);
            /// <summary>
            /// The proxy reaches value2 by reference, so writes through it change this builder's
            /// field.
            /// </summary>
            public MemberProxy<SqlExpr> GetValue2Slot() => CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.value2);

            public Builder(Db2ForPeriodClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Takes the kind from the origin's keyword node; the origin's keyword tokens
                    // themselves are not copied into the builder.
                    this.systemTime = (SystemBusinessTimeKeyword)origin.SystemTime.Kind;
                    this.value1.Value = origin.Value1;
                    this.value2.Value = origin.Value2;
                }
            }

            protected override Db2ForPeriodClause BuildImpl()
            {
                // With an origin, Copy keeps the original keyword nodes and applies only the three
                // editable values.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        systemTime: this.systemTime,
                        value1: this.value1.GetValue(),
                        value2: this.value2.GetValue(),
                        this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the whole clause, keywords included, comes from Db2Emit,
                    // and the builder's comments are attached.
                    return Db2Emit.Instance.ForPeriodClause(
                        systemTime: this.systemTime, value1: this.value1.GetValue(), value2: this.value2.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    // A null member reported by the factory is rethrown in the builder's
                    // missing-member form.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get => Db2LanguageServices.Instance; }
        /// <summary>
        /// Runs before the first instance or static member is used, so every instance constructor
        /// sees InitToken already set.
        /// </summary>
        static Db2ForPeriodClause()
        {
            InitToken = Db2LanguageServices.InitToken;
        }
    }
}
