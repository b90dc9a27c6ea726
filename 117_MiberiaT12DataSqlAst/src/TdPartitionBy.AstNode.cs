/*
 * Represents a PARTITION BY clause as a syntax node made of two required keywords, optional
 * parentheses, an optional trailing comma, and a comma-separated sequence of partitioning levels.
 * The internal constructors null-check the required members and then chain to protected
 * constructors that store the fields, while the other constructors build error nodes from a
 * location or from raw text. GetSlot, Replace, Serializer.WriteChildren and
 * Serializer.CreateObject all visit the six children in the same order. Builder gathers flags and
 * levels, then produces a node either by copying its origin or through TdEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdPartitionBy
    {
        /// <summary>
        /// Partition, By and PartitioningLevel are null-checked by MemberValidation in the internal
        /// constructors; the three Option fields may be empty.
        /// </summary>
        public readonly SqlKeyword Partition;
        public readonly SqlKeyword By;
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Sequence<TdPartitioningLevel, SqlComma> PartitioningLevel;
        public readonly Option<SqlPunctuator> Rpar;
        public readonly Option<SqlPunctuator> Comma;

        /// <summary>
        /// MemberValidation runs inside the chained call, so it throws before any field is stored;
        /// when it returns, the conditional always passes partition through. The __filler argument
        /// only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdPartitionBy(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel, Option<SqlPunctuator> rpar, Option<SqlPunctuator> comma)
           : this(MemberValidation(partition, by, partitioningLevel) ? partition : default, by, lpar, partitioningLevel, rpar, comma, __filler: 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword partition, SqlKeyword by, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel)
        {
            // Each check names the member that was null, and every message is the same.
            if ((partition == null)) { throw new System.ArgumentNullException("Partition", "TdPartitionBy must not contain null members."); }
            if ((by == null)) { throw new System.ArgumentNullException("By", "TdPartitionBy must not contain null members."); }
            if ((partitioningLevel == null)) { throw new System.ArgumentNullException("PartitioningLevel", "TdPartitionBy must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Stores the members without validation; Serializer.CreateObject uses this overload, so
        /// deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdPartitionBy(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel, Option<SqlPunctuator> rpar, Option<SqlPunctuator> comma, int __filler)
           : base(0)
        {
            this.Partition = partition;
            this.By = by;
            this.Lpar = lpar;
            this.PartitioningLevel = partitioningLevel;
            this.Rpar = rpar;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        internal TdPartitionBy(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel, Option<SqlPunctuator> rpar, Option<SqlPunctuator> comma, ref LocationInfo locationInfo)
           : this(ref locationInfo, MemberValidation(partition, by, partitioningLevel) ? partition : default, by, lpar, partitioningLevel, rpar, comma)
        {
        }

        /// <summary>
        /// Location-tracking counterpart of the storing constructor; isError is false here, which
        /// marks the node as well formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdPartitionBy(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel, Option<SqlPunctuator> rpar, Option<SqlPunctuator> comma)
           : base(ref locationInfo, isError: false)
        {
            this.Partition = partition;
            this.By = by;
            this.Lpar = lpar;
            this.PartitioningLevel = partitioningLevel;
            this.Rpar = rpar;
            this.Comma = comma;
        }

        /// <summary>
        /// Gives derived classes a way to choose the error flag; no fields are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdPartitionBy(ref LocationInfo locationInfo, bool isError)
           : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it when input could not be parsed
        /// into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdPartitionBy(Sequence<PlainAtom> text)
           : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with isError set to true and every field left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdPartitionBy(ref LocationInfo locationInfo)
           : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdPartitionBy(PlainAtom node)
           : base(node)
        {
        }

        /// <summary>
        /// Matches Builder.TypeId, which returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.PartitionBy; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 to 5 follows the field order; any other index, including a negative one,
            // throws.
            switch (index)
            {
                case 0: return slot.Fill(this.Partition);
                case 1: return slot.Fill(this.By);
                case 2: return this.Lpar.Fill(ref slot);
                case 3: return this.PartitioningLevel.Fill(ref slot);
                case 4: return this.Rpar.Fill(ref slot);
                case 5: return this.Comma.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        public const string NodeName = "PartitionBy";

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdPartitionBy, TdPartitionBy.Builder>
        {
            protected override TdPartitionBy CreateErrorNode(ref LocationInfo location)
            {
                return new TdPartitionBy(ref location);
            }

            protected override TdPartitionBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdPartitionBy(text);
            }

            public override TdPartitionBy.Builder CreateBuilder(TdPartitionBy node)
            {
                return new TdPartitionBy.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdPartitionBy, TdPartitionBy.Builder> Factory
        {
            // Created on first access and cached in the static field after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TdPartitionBy Copy(bool? lpar = default, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel = default, bool? rpar = default, bool? comma = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // For each bool? flag, null keeps this node's token, true puts a new punctuator, and
            // false empties the option. For example, Copy(comma: false) on a node with a trailing
            // comma returns a node with the same keywords and levels but no Comma. A null
            // partitioningLevel keeps the current sequence.
            var result = TdEmit.Instance.CreatePartitionBy(this.Partition, this.By, lpar: lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Lpar : (Option<SqlPunctuator>)global::Zenletia.Common.AST.Option.Empty : this.Lpar, partitioningLevel: partitioningLevel ?? this.PartitioningLevel, rpar: rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Rpar : (Option<SqlPunctuator>)global::Zenletia.Common.AST.Option.Empty : this.Rpar, comma: comma.HasValue ? comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Comma : (Option<SqlPunctuator>)global::Zenletia.Common.AST.Option.Empty : this.Comma);
            // Records the link between this node and the copy, using the given token source.
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the context over all six children in slot order and rebuilds the node through
            // the emitter.
            return TdEmit.Instance.CreatePartitionBy(
               ctx.Apply(this.Partition), ctx.Apply(this.By), ctx.Apply(this.Lpar), ctx.Apply(this.PartitioningLevel), ctx.Apply(this.Rpar), ctx.Apply(this.Comma));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdPartitionBy>
        {
            /// <summary>
            /// A null flag means the builder has not decided on that token.
            /// </summary>
            private bool? lpar;
            private Sequence<TdPartitioningLevel, SqlComma> partitioningLevel;
            private SequenceBuilder<TdPartitioningLevel, SqlComma> partitioningLevelBuilder;
            private bool? rpar;
            private bool? comma;

            public Builder(TdPartitionBy origin = default)
               : base(origin)
            {
                // A flag is set only when the origin has that token, so a missing Lpar leaves lpar
                // null rather than false.
                if ((origin != null))
                {
                    if ((origin.Lpar.HasValue))
                    {
                        this.lpar = origin.Lpar.HasValue;
                    }

                    this.partitioningLevel = origin.PartitioningLevel;
                    if ((origin.Rpar.HasValue))
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }

                    if ((origin.Comma.HasValue))
                    {
                        this.comma = origin.Comma.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdConstants.PartitionBy; }
            }

            public bool? Lpar
            {
                get { return this.lpar; }
                set { this.lpar = value; this.SetModified(); }
            }

            public SequenceBuilder<TdPartitioningLevel, SqlComma> PartitioningLevelBuilder
            {
                // Created lazily from the current sequence; the PartitioningLevel setter drops it,
                // so the next access starts from the new value.
                get { return this.partitioningLevelBuilder ?? (this.partitioningLevelBuilder = this.CreateSequenceBuilder(this.partitioningLevel)); }
            }

            public Sequence<TdPartitioningLevel, SqlComma> PartitioningLevel
            {
                get { return this.partitioningLevel; }
                set { this.partitioningLevel = value; this.SetModified(); this.partitioningLevelBuilder = null; }
            }

            public bool? Rpar
            {
                get { return this.rpar; }
                set { this.rpar = value; this.SetModified(); }
            }

            public bool? Comma
            {
                get { return this.comma; }
                set { this.comma = value; this.SetModified(); }
            }

            protected override TdPartitionBy BuildImpl()
            {
                // With an origin, unset flags and flags matching the origin keep the origin's
                // tokens through Copy; without one, the emitter decides the defaults.
                if ((this.Origin != null))
                {
                    // For example, if the origin has Rpar and rpar is true, the comparison gives
                    // null and Copy keeps the origin's Rpar, but rpar false removes it. If the
                    // origin has no Rpar and rpar is null, null == false is false, so null is
                    // passed and the empty option is kept.
                    return this.Origin.Copy(lpar: this.lpar == this.Origin.Lpar.HasValue ? null : this.lpar, partitioningLevel: this.partitioningLevelBuilder?.Build() ?? this.partitioningLevel, rpar: this.rpar == this.Origin.Rpar.HasValue ? null : this.rpar, comma: this.comma == this.Origin.Comma.HasValue ? null : this.comma, trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Partition and By are not passed, so the emitter supplies them. The level
                    // builder is used only if it was accessed; otherwise the stored sequence is
                    // used.
                    return TdEmit.Instance.PartitionBy(lpar: this.lpar, partitioningLevel: this.partitioningLevelBuilder?.Build() ?? this.partitioningLevel, rpar: this.rpar, comma: this.comma, comments: this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null member reported by the emitter surfaces as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdPartitionBy>
        {
            /// <summary>
            /// Returns the constant uniqueKey declared at the end of the class.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdPartitionBy node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or children would be
                // read into the wrong fields.
                ctx.Write(node.Partition);
                ctx.Write(node.By);
                node.Lpar.Serialize(ctx);
                node.PartitioningLevel.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }

            protected override TdPartitionBy CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them and calls the __filler
                // constructor, so no null validation runs.
                return new TdPartitionBy((SqlKeyword)ctx.Read(),
(SqlKeyword)ctx.Read(),
Option<SqlPunctuator>.Read(ctx),
Sequence<TdPartitioningLevel, SqlComma>.Read(ctx),
Option<SqlPunctuator>.Read(ctx),
Option<SqlPunctuator>.Read(ctx), __filler: 0);
            }
        }

        private const long uniqueKey = 639276723624228028L;
    }
}
