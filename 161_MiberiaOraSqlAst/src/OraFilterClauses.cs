/*
 * Defines the syntax node for a parenthesised, comma-separated list of filter clauses that follows
 * two keywords, and its serialization, traversal, copy and builder support. The internal
 * constructors check all five members for null and then hand off to protected constructors that
 * only assign them. The serializer writes the members in declaration order and reads them back in
 * that same order into the unchecked constructor. The builder lets only the clause list change;
 * the keywords and parentheses come from the origin node on copy, or from the emitter for a new
 * node.
 */
namespace Miberia.Ora.Sql.Ast {
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public partial class OraFilterClauses : OraCompound {

        #region Constructor

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null member throws before any
        /// field is assigned; it either throws or returns true, so the ternary always passes filter
        /// on unchanged.
        /// </summary>
        internal OraFilterClauses(SqlKeyword filter, OraKeyword fact, SqlPunctuator lpar, Sequence<OraFilterClause, SqlComma> filterClause, SqlPunctuator rpar)
        : this(MemberValidation(filter, fact, lpar, filterClause, rpar) ? filter : null, fact, lpar, filterClause, rpar, 0) { }

        private static bool MemberValidation(SqlKeyword filter, OraKeyword fact, SqlPunctuator lpar, Sequence<OraFilterClause, SqlComma> filterClause, SqlPunctuator rpar) {
            // The first null member in declaration order names the exception; with fact and rpar
            // both null, the message names "Fact".
            var __error = filter is null ? "Filter" :
                          fact is null ? "Fact" :
                          lpar is null ? "Lpar" :
                          filterClause is null ? "FilterClause" :
                          rpar is null ? "Rpar" : null;
            if (__error is not null)
                throw new System.ArgumentNullException(__error, $"{nameof(OraFilterClauses)} must not contain null members.");
            return true;
        }

        #pragma warning disable IDE1006
        /// <summary>
        /// The trailing int only separates this unchecked overload from the validating internal
        /// one, which has the same leading parameters; callers pass 0.
        /// </summary>
        protected OraFilterClauses(SqlKeyword filter, OraKeyword fact, SqlPunctuator lpar, Sequence<OraFilterClause, SqlComma> filterClause, SqlPunctuator rpar, int __filler)
        : base(0) {
            this.Filter = filter;
            this.Fact = fact;
            this.Lpar = lpar;
            this.FilterClause = filterClause;
            this.Rpar = rpar;
        }
        #pragma warning restore IDE1006

        /// <summary>
        /// Same null check as the first constructor, but the node also records the given source
        /// location and is marked as not an error.
        /// </summary>
        internal OraFilterClauses(SqlKeyword filter, OraKeyword fact, SqlPunctuator lpar, Sequence<OraFilterClause, SqlComma> filterClause, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(filter, fact, lpar, filterClause, rpar) ? filter : null, fact, lpar, filterClause, rpar) { }

        protected OraFilterClauses(ref LocationInfo locationInfo, SqlKeyword filter, OraKeyword fact, SqlPunctuator lpar, Sequence<OraFilterClause, SqlComma> filterClause, SqlPunctuator rpar)
        : base(ref locationInfo, false) {
            this.Filter = filter;
            this.Fact = fact;
            this.Lpar = lpar;
            this.FilterClause = filterClause;
            this.Rpar = rpar;
        }

        protected OraFilterClauses(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
        }

        protected internal OraFilterClauses(Sequence<PlainAtom> text)
        : base(text) {
        }

        protected internal OraFilterClauses(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
        }

        protected OraFilterClauses(PlainAtom node)
        : base(node) {
        }

        #endregion

        #region Serializable

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFilterClauses> {

            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly; the list
            /// writes itself because it is a sequence and not a single node.
            /// </summary>
            protected override void WriteChildren(OraFilterClauses node, SerializerContext ctx) {
                ctx.Write<SqlKeyword>(node.Filter);
                ctx.Write<OraKeyword>(node.Fact);
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.FilterClause.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override OraFilterClauses CreateObject(SerializerContext ctx) {
                // Arguments are evaluated left to right, so the reads consume the stream in the
                // order WriteChildren produced; the filler overload skips the null check.
                return new OraFilterClauses((SqlKeyword) ctx.Read(),
                (OraKeyword) ctx.Read(),
                (SqlPunctuator) ctx.Read(),
                Sequence<OraFilterClause, SqlComma>.Read(ctx),
                (SqlPunctuator) ctx.Read(), 0); // Filler
            }
        }

        #endregion

        #region AST Type definition

        protected override int AstType => OraConstants.FilterClauses;

        #endregion

        #region Tree Traversal

        protected override int GetSlot(
            int index,
            #pragma warning disable IDE0060
            ref Slot slot
            #pragma warning restore IDE0060
        ) {
            // Indexes 0 to 4 follow the member order and must stay in step with SlotCount; any
            // other index throws.
            return index switch {
                0 => slot.Fill(this.Filter),
                1 => slot.Fill(this.Fact),
                2 => slot.Fill(this.Lpar),
                3 => this.FilterClause.Fill(ref slot),
                4 => slot.Fill(this.Rpar),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }

        protected override int SlotCount => 5;

        #endregion

        #region Factory

        private static NodeFactory factory;

        private const long uniqueKey = 639276723780866008;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFilterClauses, Builder> {
            protected override OraFilterClauses CreateErrorNode(ref LocationInfo location)
            => new OraFilterClauses(ref location);

            protected override OraFilterClauses CreateErrorNode(Sequence<PlainAtom> text)
            => new OraFilterClauses(text);

            public override Builder CreateBuilder(OraFilterClauses node) => new Builder(node);
        }

        /// <summary>
        /// The factory is created on the first access and reused after that.
        /// </summary>
        public static Factory<OraFilterClauses, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy Methods

        /// <summary>
        /// Only the clause list can be swapped; passing null keeps the current list, and the
        /// keywords and parentheses are reused as they are.
        /// </summary>
        public OraFilterClauses Copy(Sequence<OraFilterClause, SqlComma> filterClause = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var t = OraEmit.Instance.CreateFilterClauses(this.Filter, this.Fact, this.Lpar, filterClause ?? this.FilterClause, this.Rpar);
            // Links the new node to this one through the optional tracker token source.
            this.TrackCopy(t, trackerTokenSource);
            return t;
        }
        #endregion

        #region Constant Name

        public const string NodeName = "FilterClauses";

        #endregion

        #region Replace

        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Each member goes through the replacer context, and a new node is built from the
            // results.
            return OraEmit.Instance.CreateFilterClauses(ctx.Apply<SqlKeyword>(this.Filter), ctx.Apply<OraKeyword>(this.Fact), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<OraFilterClause, SqlComma>(this.FilterClause), ctx.Apply<SqlPunctuator>(this.Rpar));
        }
        #endregion

        #region Members

        public readonly SqlKeyword Filter;
        public readonly OraKeyword Fact;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<OraFilterClause, SqlComma> FilterClause;
        public readonly SqlPunctuator Rpar;

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFilterClauses> {

            public Builder(OraFilterClauses origin = default)
            : base(origin) {
                if (!(origin is null)) {
                    // Only the clause list is copied from the origin, since it is the only member
                    // the builder exposes.
                    this.filterClause = origin.FilterClause;
                }
            }

            public override int TypeId => OraConstants.FilterClauses;

            private SequenceBuilder<OraFilterClause, SqlComma> filterClauseBuilder;

            /// <summary>
            /// The sequence builder is made on demand from the current list and cached until
            /// FilterClause is set again.
            /// </summary>
            public SequenceBuilder<OraFilterClause, SqlComma> FilterClauseBuilder => filterClauseBuilder ?? (filterClauseBuilder = this.CreateSequenceBuilder(this.filterClause));

            private Sequence<OraFilterClause, SqlComma> filterClause;

            public Sequence<OraFilterClause, SqlComma> FilterClause {
                get => this.filterClause;
                set {
                    this.filterClause = value;
                    this.SetModified();
                    // Dropping the cached sequence builder makes the next build use the value just
                    // assigned rather than stale builder contents.
                    this.filterClauseBuilder = null;
                }
            }

            /// <summary>
            /// Output from the sequence builder wins over the plain field; with an origin, the
            /// origin's tokens are kept through Copy, and otherwise a fresh node is emitted with
            /// the builder's comments inside Try.
            /// </summary>
            protected override OraFilterClauses BuildImpl()
            => this.Origin is not null ?
               this.Origin.Copy(this.filterClauseBuilder?.Build() ?? this.filterClause, this.CopyTrackerToken) :
               this.Try(() => OraEmit.Instance.FilterClauses(this.filterClauseBuilder?.Build() ?? this.filterClause, this.Comments));
        }
        #endregion
    }
}
