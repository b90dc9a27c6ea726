/*
 * Represents a period specification made of a period keyword, a for keyword and a name, as an
 * immutable tree node. The two keywords are held by the SqlPeriodSpecification base and the name
 * is held here. Internal constructors check all three members for null before chaining to
 * protected constructors that only store them, and the serializer reads them back through the
 * unchecked constructor. Copy and the Builder can change only Ident, so Period and For always come
 * from the existing node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlPeriodIdentifier : SqlPeriodSpecification
    {
        /// <summary>
        /// Slot 2, after the base's Period and For; the validated construction paths never leave it
        /// null.
        /// </summary>
        public readonly SqlName Ident;

        public const string NodeName = "PeriodIdentifier";

        /// <summary>
        /// Returned as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723486339680L;

        /// <summary>
        /// Validates all three members and then chains with filler 0. Because MemberValidation only
        /// returns true or throws, period is always forwarded as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPeriodIdentifier(SqlKeyword period, SqlKeyword @for, SqlName ident)
        : this(MemberValidation(period, @for, ident) ? period : null, @for, ident, 0)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword period,
                                     SqlKeyword @for,
                                     SqlName ident)
        {
            var missingMemberName =
                    period == null ? "Period" :
                    @for == null ? "For" :
                    ident == null ? "Ident" : default(string);

            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName,
                                                "SqlPeriodIdentifier must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked storing constructor: it hands both keywords to the base with 0 and keeps
        /// ident. __filler separates its signature from the internal three-argument constructor,
        /// and the Serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPeriodIdentifier(SqlKeyword period,
                                      SqlKeyword @for,
                                      SqlName ident,
                                      int __filler)
            : base(period, @for, 0)
        {
            this.Ident = ident;
        }

        /// <summary>
        /// Validated counterpart that keeps the source location and forwards it with all three
        /// members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPeriodIdentifier(SqlKeyword period,
                                     SqlKeyword @for,
                                     SqlName ident,
                                     ref LocationInfo locationInfo)
        : this(ref locationInfo,
               MemberValidation(period, @for, ident) ? period : null,
               @for,
               ident)
        {}

        /// <summary>
        /// Location-aware storing constructor; it does no checks of its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPeriodIdentifier(ref LocationInfo locationInfo,
                                      SqlKeyword period,
                                      SqlKeyword @for,
                                      SqlName ident)
            : base(ref locationInfo, period, @for)
        {
            this.Ident = ident;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPeriodIdentifier(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPeriodIdentifier(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor used by NodeFactory; Ident is left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPeriodIdentifier(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPeriodIdentifier(PlainAtom node) : base(node)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.PeriodIdentifier;

        /// <summary>
        /// Exposes the three children by index, with 0 as Period and 1 as For from the base and 2
        /// as Ident, matching SlotCount 3. Any other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Period);
                case 1: return slot.Fill(For);
                case 2: return slot.Fill(Ident);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlPeriodIdentifier, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Lets code holding the base SqlPeriodSpecification type copy this node; it keeps all
        /// members and forwards only the tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlPeriodSpecification CopyPeriodSpecification(ICopyTrackerTokenSource trackerTokenSource)
            => this.Copy(trackerTokenSource: trackerTokenSource);

        /// <summary>
        /// A null ident keeps this.Ident, and Period and For are always taken from this node. The
        /// new node comes from SqlEmit.Instance.CreatePeriodIdentifier and is then passed with
        /// trackerTokenSource to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPeriodIdentifier Copy(
             SqlName? ident = null,
             ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copyResult = SqlEmit.Instance.CreatePeriodIdentifier(
                period: this.Period,
                @for: this.For,
                ident: ident ?? this.Ident);

            TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        /// <summary>
        /// Lets the ReplacerContext map each of the three children in slot order and builds a fresh
        /// node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
                            SqlEmit.Instance.CreatePeriodIdentifier(
                                period: ctx.Apply(this.Period),
                                @for: ctx.Apply(this.For),
                                ident: ctx.Apply(this.Ident));

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPeriodIdentifier, Builder>
        {
            protected override SqlPeriodIdentifier CreateErrorNode(ref LocationInfo location) =>
                        new SqlPeriodIdentifier(ref location);
            protected override SqlPeriodIdentifier CreateErrorNode(Sequence<PlainAtom> text) =>
                        new SqlPeriodIdentifier(text);

            public override Builder CreateBuilder(SqlPeriodIdentifier node) =>
                        new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. It writes Period, For and Ident and reads them back
        /// with casts in that same order, so the two methods must change together; loading skips
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlPeriodIdentifier>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlPeriodIdentifier node, SerializerContext ctx)
            {
                ctx.Write(node.Period);
                ctx.Write(node.For);
                ctx.Write(node.Ident);
            }

            protected override SqlPeriodIdentifier CreateObject(SerializerContext ctx) =>
                new SqlPeriodIdentifier(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(), 0);
        }

        /// <summary>
        /// Stages only Ident; this builder offers no way to set the keywords.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPeriodIdentifier>
        {
            Member<Miberia.AnsiSql.AST.SqlName> ident;
            public Builder(SqlPeriodIdentifier? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.ident.Value = origin.Ident;
                }
            }

            public override int TypeId => SqlConstants.PeriodIdentifier;

            public Miberia.AnsiSql.AST.SqlName Ident 
            {
                get => this.ident.Value; 
                // Null is rejected whether or not the builder has an origin.
                set => this.ident.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Ident value can't be null."), this); 
            }

            /// <summary>
            /// Gets the <see cref="Miberia.AnsiSql.AST.SqlName"/> builder for the Ident slot.
            /// </summary>
            /// <typeparam name="TNode">The type of the underlying <see cref="Miberia.AnsiSql.AST.SqlName"/> node.</typeparam>
            /// <typeparam name="TBuilder">The type of the <see cref="Miberia.AnsiSql.AST.SqlName"/> builder.</typeparam>
            /// <param name="factory">The builder factory.</param>
            /// <returns>The builder for the Ident slot.</returns>
            public TBuilder GetIdentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IAstBuilder<SqlPeriodIdentifier>)this).GetBuilder(factory, ref this.ident);

            /// <summary>
            /// Sets (or replaces) the builder for the Ident slot.
            /// </summary>
            /// <typeparam name="TNode">The type of the <see cref="Miberia.AnsiSql.AST.SqlName"/> node.</typeparam>
            /// <param name="builder">The <see cref="Miberia.AnsiSql.AST.SqlName"/> builder.</param>
            public void SetIdentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.ident.SetBuilder(builder, this);

            /// <summary>
            /// Returns a proxy for accessing the Ident slot of a <see cref="SqlPeriodIdentifier"/> node through this builder.
            /// </summary>
            /// <returns>The member proxy that allows access to the specified member of the current AST node.</returns>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetIdentSlot()
                => CreateMemberProxy(this, static builder => ref builder.ident);

            /// <summary>
            /// With an origin, copies it using the staged ident, so Period and For stay the
            /// origin's; if GetValue yields null, Copy falls back to the origin's Ident.
            /// </summary>
            protected override SqlPeriodIdentifier BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.ident.GetValue(), this.CopyTrackerToken);
                }

                // Without an origin, only ident and the builder's Comments are passed to
                // SqlEmit.Instance.PeriodIdentifier. An ArgumentNullException from that call is
                // replaced by what GetMissingMemberException returns for it.
                try
                {
                    return SqlEmit.Instance.PeriodIdentifier(
                            ident: this.ident.GetValue(), comments: this.Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
