/*
 * An immutable syntax-tree node for a T-SQL MERGE hint. It holds a comma-separated list of limited
 * table hints, then an optional comma, INDEX keyword and parenthesis tokens around a
 * comma-separated list of index values. The validating constructors reject a null hint list or
 * index-value list before any field is set. GetSlot, Replace and the Serializer all visit the six
 * members in the same fixed order, and deserialization reads them back in that order. The Builder
 * collects edits and produces a node in one of two ways: from an origin node through Copy, or from
 * scratch through TSqlEmit.MergeHint.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
namespace Miberia.Transact.Sql.Ast
{
    public class TSqlMergeHint : TSqlCompound
    {
        /// <summary>
        /// Required member; the validating constructors throw ArgumentNullException when it is
        /// null. It is slot 0 and the first value serialized.
        /// </summary>
        public readonly Sequence<TSqlTableHintLimited,SqlComma> TableHintLimitedSequence;
        /// <summary>
        /// The four optional tokens (Comma, Index, Lpar, Rpar) record only whether each is present.
        /// Copy and Builder can add a fresh standard token or drop one, but cannot supply a custom
        /// token instance.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;
        public readonly Option<SqlKeyword> Index;
        public readonly Option<SqlPunctuator> Lpar;
        /// <summary>
        /// Required member like TableHintLimitedSequence, and slot 4. A null value is reported only
        /// if TableHintLimitedSequence is non-null.
        /// </summary>
        public readonly Sequence<SqlExpr,SqlComma> IndexValSequence;
        public readonly Option<SqlPunctuator> Rpar;
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlMergeHint, TSqlMergeHint.Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access, stored in the static field and
                // reused by later calls.
                return TSqlMergeHint.factory ?? (TSqlMergeHint.factory = new TSqlMergeHint.NodeFactory());
            }
        }
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so it throws before any field
        /// is assigned. The ternary always yields tableHintLimitedSequence, because validation
        /// either returns true or throws. The trailing 0 selects the unvalidated filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlMergeHint(Sequence<TSqlTableHintLimited,SqlComma> tableHintLimitedSequence, Option<SqlPunctuator> comma, Option<SqlKeyword> index, Option<SqlPunctuator> lpar, Sequence<SqlExpr,SqlComma> indexValSequence, Option<SqlPunctuator> rpar) : this(TSqlMergeHint.MemberValidation(tableHintLimitedSequence, indexValSequence) ? tableHintLimitedSequence : null, comma, index, lpar, indexValSequence, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TSqlTableHintLimited, SqlComma> tableHintLimitedSequence, Sequence<SqlExpr, SqlComma> indexValSequence)
        {
            // Checks members in declaration order and reports only the first null. If both are
            // null, the exception names TableHintLimitedSequence.
            string paramName = (tableHintLimitedSequence == null) ? "TableHintLimitedSequence" : ((indexValSequence == null) ? "IndexValSequence" : null);
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TSqlMergeHint must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns fields without null checks. The int parameter exists only to make this signature
        /// differ from the validating one. The Serializer uses this overload, so deserialized nodes
        /// skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlMergeHint(Sequence<TSqlTableHintLimited,SqlComma> tableHintLimitedSequence, Option<SqlPunctuator> comma, Option<SqlKeyword> index, Option<SqlPunctuator> lpar, Sequence<SqlExpr,SqlComma> indexValSequence, Option<SqlPunctuator> rpar, int __filler) : base(0)
        {
            this.TableHintLimitedSequence = tableHintLimitedSequence;
            this.Comma = comma;
            this.Index = index;
            this.Lpar = lpar;
            this.IndexValSequence = indexValSequence;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the location-free constructor, then chained to the location-aware
        /// overload. That overload passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlMergeHint(Sequence<TSqlTableHintLimited,SqlComma> tableHintLimitedSequence, Option<SqlPunctuator> comma, Option<SqlKeyword> index, Option<SqlPunctuator> lpar, Sequence<SqlExpr,SqlComma> indexValSequence, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, TSqlMergeHint.MemberValidation(tableHintLimitedSequence, indexValSequence) ? tableHintLimitedSequence : null, comma, index, lpar, indexValSequence, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlMergeHint(ref LocationInfo locationInfo, Sequence<TSqlTableHintLimited,SqlComma> tableHintLimitedSequence, Option<SqlPunctuator> comma, Option<SqlKeyword> index, Option<SqlPunctuator> lpar, Sequence<SqlExpr,SqlComma> indexValSequence, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            this.TableHintLimitedSequence = tableHintLimitedSequence;
            this.Comma = comma;
            this.Index = index;
            this.Lpar = lpar;
            this.IndexValSequence = indexValSequence;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Sets only base state from the location and the error flag. All six members keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlMergeHint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node form built from raw text; NodeFactory.CreateErrorNode uses it for unparsed
        /// input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected TSqlMergeHint(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error by passing true to the base. NodeFactory.CreateErrorNode uses
        /// it for a location-only error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected TSqlMergeHint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlMergeHint(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.MergeHint;
            }
        }

        /// <summary>
        /// Slot numbers follow field declaration order, matching WriteChildren and Replace. Any
        /// index outside 0 to 5 throws ArgumentException; the result is whatever the member's Fill
        /// returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.TableHintLimitedSequence.Fill(ref slot);
                case 1:
                    return this.Comma.Fill(ref slot);
                case 2:
                    return this.Index.Fill(ref slot);
                case 3:
                    return this.Lpar.Fill(ref slot);
                case 4:
                    return this.IndexValSequence.Fill(ref slot);
                case 5:
                    return this.Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// A null sequence argument or a null bool? keeps this node's current member. For a token,
        /// true substitutes a newly cast standard token, even if one is already present, and false
        /// clears it to Option.Empty. For example, Copy(index: false, lpar: false, rpar: false)
        /// keeps both lists and the comma and drops the INDEX keyword and both parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlMergeHint Copy(Sequence<TSqlTableHintLimited,SqlComma> tableHintLimitedSequence = null, bool? comma = null, bool? index = null, bool? lpar = null, Sequence<SqlExpr,SqlComma> indexValSequence = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlMergeHint tsqlMergeHint = TSqlEmit.Instance.CreateMergeHint(tableHintLimitedSequence ?? this.TableHintLimitedSequence, comma.HasValue ? comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty : this.Comma, index.HasValue ? index.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Index : Option.Empty : this.Index, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty : this.Lpar, indexValSequence ?? this.IndexValSequence, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty : this.Rpar);
            // Links the new node to this one through the optional tracker token source, so the
            // copy can be traced back.
            base.TrackCopy(tsqlMergeHint, trackerTokenSource);
            return tsqlMergeHint;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each of the six members through the replacer context in slot order and
            // rebuilds the node from the results through TSqlEmit.
            return TSqlEmit.Instance.CreateMergeHint(ctx.Apply<TSqlTableHintLimited,SqlComma>(this.TableHintLimitedSequence), ctx.Apply<SqlPunctuator>(this.Comma), ctx.Apply<SqlKeyword>(this.Index), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlExpr,SqlComma>(this.IndexValSequence), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        public const string NodeName = "MergeHint";
        private static NodeFactory factory;
        /// <summary>
        /// The Serializer reports this value as its Key, which distinguishes this node type from
        /// other serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723842515738L;
        /// <summary>
        /// Supplies the base factory with this type's error-node constructors and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlMergeHint, Builder>
        {
            protected override TSqlMergeHint CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlMergeHint(ref location);
            }

            protected override TSqlMergeHint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlMergeHint(text);
            }

            public override TSqlMergeHint.Builder CreateBuilder(TSqlMergeHint node)
            {
                return new TSqlMergeHint.Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate by
        /// composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlMergeHint>
        {
            public override long Key
            {
                get
                {
                    return TSqlMergeHint.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject exactly. Swapping any two
            /// lines would make each Read consume another member's data.
            /// </summary>
            protected override void WriteChildren(TSqlMergeHint node, SerializerContext ctx)
            {
                node.TableHintLimitedSequence.Serialize(ctx);
                node.Comma.Serialize(ctx);
                node.Index.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                node.IndexValSequence.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override TSqlMergeHint CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the filler constructor, so no null validation runs and no
                // location info is attached.
                return new TSqlMergeHint(Sequence<TSqlTableHintLimited, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlMergeHint>
        {
            /// <summary>
            /// Each list is held both as a plain sequence and as a lazily created sequence builder.
            /// When the builder exists, BuildImpl uses its Build result in preference, falling back
            /// to the sequence if Build returns null.
            /// </summary>
            private Sequence<TSqlTableHintLimited, SqlComma> tableHintLimitedSequence;
            private SequenceBuilder<TSqlTableHintLimited, SqlComma> tableHintLimitedSequenceBuilder;
            /// <summary>
            /// For the tokens, null means no instruction. With an origin, Copy keeps the origin's
            /// token; true adds the token and false removes it.
            /// </summary>
            private bool? comma;
            private bool? index;
            private bool? lpar;
            private Sequence<SqlExpr, SqlComma> indexValSequence;
            private SequenceBuilder<SqlExpr, SqlComma> indexValSequenceBuilder;
            private bool? rpar;

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.MergeHint;
                }
            }

            /// <summary>
            /// Only tokens present on the origin are set to true. Absent ones stay null rather than
            /// false, and Copy then keeps the origin's empty value, so the result is the same.
            /// </summary>
            public Builder(TSqlMergeHint origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.tableHintLimitedSequence = origin.TableHintLimitedSequence;
                    if (origin.Comma.HasValue)
                    {
                        this.comma = new bool?(origin.Comma.HasValue);
                    }
                    if (origin.Index.HasValue)
                    {
                        this.index = new bool?(origin.Index.HasValue);
                    }
                    if (origin.Lpar.HasValue)
                    {
                        this.lpar = new bool?(origin.Lpar.HasValue);
                    }
                    this.indexValSequence = origin.IndexValSequence;
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = new bool?(origin.Rpar.HasValue);
                    }
                }
            }

            public SequenceBuilder<TSqlTableHintLimited, SqlComma> TableHintLimitedSequenceBuilder
            {
                get
                {
                    // Built on first access from the current sequence. After that, edits made
                    // through it override tableHintLimitedSequence at build time.
                    return this.tableHintLimitedSequenceBuilder ?? (this.tableHintLimitedSequenceBuilder = base.CreateSequenceBuilder<TSqlTableHintLimited, SqlComma>(this.tableHintLimitedSequence));
                }
            }

            public Sequence<TSqlTableHintLimited, SqlComma> TableHintLimitedSequence
            {
                get
                {
                    return this.tableHintLimitedSequence;
                }
                set
                {
                    this.tableHintLimitedSequence = value;
                    base.SetModified();
                    // The builder is cleared so that the newly assigned sequence, not an earlier
                    // builder's contents, reaches BuildImpl.
                    this.tableHintLimitedSequenceBuilder = null;
                }
            }

            public bool? Comma
            {
                get
                {
                    return this.comma;
                }
                set
                {
                    this.comma = value;
                    // Every setter calls SetModified, even when the new value equals the old one.
                    base.SetModified();
                }
            }

            public bool? Index
            {
                get
                {
                    return this.index;
                }
                set
                {
                    this.index = value;
                    base.SetModified();
                }
            }

            public bool? Lpar
            {
                get
                {
                    return this.lpar;
                }
                set
                {
                    this.lpar = value;
                    base.SetModified();
                }
            }

            public SequenceBuilder<SqlExpr, SqlComma> IndexValSequenceBuilder
            {
                get
                {
                    // Same lazy pattern as TableHintLimitedSequenceBuilder, seeded from the
                    // current index-value sequence.
                    return this.indexValSequenceBuilder ?? (this.indexValSequenceBuilder = base.CreateSequenceBuilder<SqlExpr, SqlComma>(this.indexValSequence));
                }
            }

            public Sequence<SqlExpr, SqlComma> IndexValSequence
            {
                get
                {
                    return this.indexValSequence;
                }
                set
                {
                    this.indexValSequence = value;
                    base.SetModified();
                    // The builder is discarded for the same reason as in the
                    // TableHintLimitedSequence setter.
                    this.indexValSequenceBuilder = null;
                }
            }

            public bool? Rpar
            {
                get
                {
                    return this.rpar;
                }
                set
                {
                    this.rpar = value;
                    base.SetModified();
                }
            }

            protected override TSqlMergeHint BuildImpl()
            {
                // With an origin, the node is produced by Copy. Null sequences and null token
                // flags then fall back to the origin's members, and the result is tied to the
                // origin through CopyTrackerToken.
                if (base.Origin != null)
                {
                    return base.Origin.Copy(this.tableHintLimitedSequenceBuilder?.Build() ?? this.tableHintLimitedSequence, this.comma, this.index, this.lpar, this.indexValSequenceBuilder?.Build() ?? this.indexValSequence, this.rpar, base.CopyTrackerToken);
                }
                // Without an origin there is nothing to fall back on, so the collected values and
                // the builder's Comments go straight to TSqlEmit.MergeHint.
                TSqlEmit instance = TSqlEmit.Instance;
                Sequence<TSqlTableHintLimited, SqlComma> tableHintLimitedSequence;
                if (this.tableHintLimitedSequenceBuilder == null)
                {
                    tableHintLimitedSequence = this.tableHintLimitedSequence;
                }
                else
                {
                    // A created builder whose Build returns null leaves the plain sequence in
                    // effect, which is null if it was never set.
                    tableHintLimitedSequence = this.tableHintLimitedSequenceBuilder.Build() ?? this.tableHintLimitedSequence;
                }
                bool? comma = this.comma;
                bool? index = this.index;
                bool? lpar = this.lpar;
                Sequence<SqlExpr, SqlComma> indexValSequence;
                if (this.indexValSequenceBuilder == null)
                {
                    indexValSequence = this.indexValSequence;
                }
                else
                {
                    indexValSequence = this.indexValSequenceBuilder.Build() ?? this.indexValSequence;
                }
                TSqlMergeHint result;
                // An ArgumentNullException thrown during creation is rethrown as the exception
                // that GetMissingMemberException derives from it. Other exception types propagate
                // unchanged.
                try
                {
                    result = instance.MergeHint(tableHintLimitedSequence, comma, index, lpar, indexValSequence, this.rpar, base.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
                return result;
            }
        }
    }
}
