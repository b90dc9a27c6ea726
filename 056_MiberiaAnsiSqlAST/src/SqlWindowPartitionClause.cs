/*
 * Represents a PARTITION BY clause of a window specification as an immutable syntax-tree node
 * holding the two keywords, optional parentheses and a comma-separated list of partition
 * expressions. Nodes come either from validating internal constructors, which reject a null
 * keyword or list, or from protected ones that assign fields directly for the serializer and
 * derived types. The slot members expose the five children in source order to tree walkers. Copy,
 * Replace and the nested Builder never mutate a node; they produce new ones through SqlEmit. The
 * nested Serializer writes and reads the children in one fixed order, so its two methods must stay
 * aligned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("Query", true, false)]
    [GrammarElement("PARTITION BY", true, false)]
    public class SqlWindowPartitionClause : SqlExpr, ISqlWindowPartitioning
    {
        public readonly SqlKeyword Partition;
        public readonly SqlKeyword By;
        /// <summary>
        /// Lpar and Rpar are independent options; nothing here requires both parentheses to be
        /// present together.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        /// <summary>
        /// Only null is rejected by validation; an empty list passes the checks in this class.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> PartitionReference;
        public readonly Option<SqlPunctuator> Rpar;
        public const string NodeName = "WindowPartitionClause";
        const long uniqueKey = 639276723486603683L;

        protected internal override Precedence Precedence { get { return Precedence.Unary; } }

        /// <summary>
        /// Serves the ISqlWindowPartitioning contract by handing out the stored partition list as a
        /// sequence of expressions.
        /// </summary>
        public IEnumerable<SqlExpr> GetPartitionElements()
        {
            return this.PartitionReference;
        }

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null member throws before
        /// any field is assigned. Because it either returns true or throws, the partition argument
        /// is always passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowPartitionClause(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> partitionReference, Option<SqlPunctuator> rpar)
            : this(MemberValidation(partition, by, partitionReference) ? partition : null, by, (Option<SqlPunctuator>)lpar, (Sequence<SqlExpr, SqlComma>)partitionReference, (Option<SqlPunctuator>)rpar, 0)
        { }
        /// <summary>
        /// Members are checked in declaration order and only the first null one is named: with
        /// partition set but by and partitionReference both null, the exception names By. Lpar and
        /// Rpar are Option values and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword partition, SqlKeyword by, Sequence<SqlExpr, SqlComma> partitionReference)
        {
            var nullMember =
                    (object)partition == null ? "Partition" :
                    (object)by == null ? "By" :
                    (object)partitionReference == null ? "PartitionReference" :
                    (string)null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlWindowPartitionClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns fields without validation. The __filler parameter is never read; it only gives
        /// this constructor a signature distinct from the validating one. The serializer uses it
        /// when rebuilding nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowPartitionClause(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> partitionReference, Option<SqlPunctuator> rpar, int __filler)
            : base(0)
        {
            this.Partition = partition;
            this.By = by;
            this.Lpar = lpar;
            this.PartitionReference = partitionReference;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Applies the same null check as the first constructor and also passes the source location
        /// on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowPartitionClause(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> partitionReference, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partition, by, partitionReference) ? partition : null, by, lpar, partitionReference, rpar)
        { }
        [ExcludeFromCodeCoverage]
        protected SqlWindowPartitionClause(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> partitionReference, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.By = by;
            this.Lpar = lpar;
            this.PartitionReference = partitionReference;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructors leave every child field unassigned and only set up the base
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowPartitionClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWindowPartitionClause(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode and always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowPartitionClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected SqlWindowPartitionClause(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.WindowPartitionClause; } }

        /// <summary>
        /// Maps slot indexes 0 to 4 onto the children in source order, matching SlotCount. A new
        /// child needs both a case here and a larger count. The optional and sequence children fill
        /// the slot themselves, so an absent parenthesis is handled by the Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Partition);
                case 1: return slot.Fill(this.By);
                case 2: return this.Lpar.Fill(ref slot);
                case 3: return this.PartitionReference.Fill(ref slot);
                case 4: return this.Rpar.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowPartitionClause, SqlWindowPartitionClause.Builder> Factory
        {
            // Creates the factory on first access and reuses that instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        static NodeFactory factory;

        /// <summary>
        /// Both keywords are always reused from this node. For each parenthesis, null keeps the
        /// current Option, true inserts a fresh punctuator and false drops it. For example,
        /// Copy(lpar: false) on "(a, b)" yields a clause with no left parenthesis but the same
        /// Rpar. A null partitionReference keeps the existing list. The result is registered
        /// through TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWindowPartitionClause Copy(
                bool? lpar = null,
                Sequence<SqlExpr, SqlComma> partitionReference = null,
                bool? rpar = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateWindowPartitionClause(
                    this.Partition,
                    this.By,
                    lpar != null ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Lpar : Option.Empty) : this.Lpar,
                    partitionReference ?? this.PartitionReference,
                    rpar != null ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Rpar : Option.Empty) : this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the clause from each child after the replacer context has been applied to
            // it, visiting the children in the same order as GetSlot.
            return SqlEmit.Instance.CreateWindowPartitionClause(
                    ctx.Apply<SqlKeyword>(this.Partition),
                    ctx.Apply<SqlKeyword>(this.By),
                    ctx.Apply<SqlPunctuator>(this.Lpar),
                    ctx.Apply<SqlExpr, SqlComma>(this.PartitionReference),
                    ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<SqlWindowPartitionClause, Builder>
        {
            protected override SqlWindowPartitionClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWindowPartitionClause(ref location);
            }
            protected override SqlWindowPartitionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWindowPartitionClause(text);
            }
            public override Builder CreateBuilder(SqlWindowPartitionClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<SqlWindowPartitionClause>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order must match the read order in CreateObject: Partition, By, Lpar,
            /// PartitionReference, Rpar.
            /// </summary>
            protected override void WriteChildren(SqlWindowPartitionClause node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.By);
                node.Lpar.Serialize(ctx);
                node.PartitionReference.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }
            protected override SqlWindowPartitionClause CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so null keywords read from the stream are
                // not rejected here. C# evaluates arguments left to right, which keeps the reads
                // in the order they were written.
                return new SqlWindowPartitionClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<SqlWindowPartitionClause>
        {
            /// <summary>
            /// A parenthesis flag is set only when the origin has that parenthesis. An absent one
            /// leaves the flag null, which Copy treats as keeping the origin's current value.
            /// </summary>
            public Builder(SqlWindowPartitionClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Lpar.HasValue)
                        this.lpar = origin.Lpar.HasValue;
                    this.partitionReference = origin.PartitionReference;
                    if (origin.Rpar.HasValue)
                        this.rpar = origin.Rpar.HasValue;
                }
            }

            public override int TypeId { get { return SqlConstants.WindowPartitionClause; } }
            private bool? lpar;
            public bool? Lpar
            {
                get { return lpar; }
                set { lpar = value; this.SetModified(); }
            }
            
            private SequenceBuilder<SqlExpr, SqlComma> partitionReferenceBuilder;
            /// <summary>
            /// The builder is created on first access from the current partitionReference. Edits
            /// made through it take precedence over the plain sequence in BuildImpl.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> PartitionReferenceBuilder { get { return this.partitionReferenceBuilder ?? (this.partitionReferenceBuilder = this.CreateSequenceBuilder(this.partitionReference)); } }
            private Sequence<SqlExpr, SqlComma> partitionReference;
            public Sequence<SqlExpr, SqlComma> PartitionReference
            {
                get { return partitionReference; }
                // Discarding the builder makes the newly assigned sequence win over any earlier
                // builder edits.
                set { partitionReference = value; this.SetModified(); partitionReferenceBuilder = null; }
            }
            private bool? rpar;
            public bool? Rpar
            {
                get { return rpar; }
                set { rpar = value; this.SetModified(); }
            }

            protected override SqlWindowPartitionClause BuildImpl()
            {
                // With an origin, the result is a copy of it. The origin's keywords are kept, and
                // any flag left null keeps the origin's parenthesis.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                            this.lpar,
                            this.partitionReferenceBuilder?.Build() ?? this.partitionReference,
                            this.rpar,
                            this.CopyTrackerToken);
                }
                // Without an origin, SqlEmit creates a new clause that carries the builder's
                // comments. An ArgumentNullException from that call is rethrown as the builder's
                // missing-member exception.
                try
                {
                    return SqlEmit.Instance.WindowPartitionClause(
                            this.lpar,
                            this.partitionReferenceBuilder?.Build() ?? this.partitionReference,
                            this.rpar,
                            this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
