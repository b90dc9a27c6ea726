/*
 * Represents one parsed node that wraps a single comma-separated sequence of partition XML index
 * parameter clauses. Internal constructors validate the sequence and then pass it to protected
 * constructors that store it; the remaining constructors build error nodes and leave the sequence
 * unset. Tree walks reach the sequence through the single slot, while Copy and Replace rebuild
 * nodes through OraEmit.Instance. The Serializer writes and reads that one child, and the Builder
 * collects either a finished sequence or a sequence builder before producing a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPartitionXMLIndexParametersClauseSeq : OraCompound
    {
        /// <summary>
        /// The node's only child. It is assigned only by the constructors that take a sequence, so
        /// the error-node constructors leave it null.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> PartitionXMLIndexParametersClause;
    
        public const string NodeName = "PartitionXMLIndexParametersClauseSeq";
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, which ties serialized data to this node type.
        /// </summary>
        const long uniqueKey = 639276723780260817L;
    
        /// <summary>
        /// MemberValidation runs while the arguments to this(...) are evaluated, so a null sequence
        /// throws before any base constructor runs. It either throws or returns true, so the null
        /// branch of the conditional is never taken. The trailing 0 only selects the filler
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPartitionXMLIndexParametersClauseSeq(Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> partitionXMLIndexParametersClause) : this(MemberValidation(partitionXMLIndexParametersClause) ? partitionXMLIndexParametersClause : null, 0) 
        { }
    
        /// <summary>
        /// The parameter name in the exception is the field name, not the argument name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> partitionXMLIndexParametersClause)
        {
            if (partitionXMLIndexParametersClause == null) 
                throw new System.ArgumentNullException("PartitionXMLIndexParametersClause", "OraPartitionXMLIndexParametersClauseSeq must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// __filler only tells this overload apart from the validating one. Serializer.CreateObject
        /// calls it directly and so skips the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPartitionXMLIndexParametersClauseSeq(Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> partitionXMLIndexParametersClause, int __filler)
            : base(0)
        {
            this.PartitionXMLIndexParametersClause = partitionXMLIndexParametersClause;
        }
    
        /// <summary>
        /// This is the same validation pattern as the filler overload, except that the source
        /// location is forwarded as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPartitionXMLIndexParametersClauseSeq(Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> partitionXMLIndexParametersClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partitionXMLIndexParametersClause) ? partitionXMLIndexParametersClause : null) 
        { }
    
        /// <summary>
        /// This passes false for the same base parameter that the isError overload forwards, so it
        /// marks the node as a regular, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPartitionXMLIndexParametersClauseSeq(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> partitionXMLIndexParametersClause) 
          : base(ref locationInfo, false)
        {
          this.PartitionXMLIndexParametersClause = partitionXMLIndexParametersClause;
        }
    
        [ExcludeFromCodeCoverage]
        protected OraPartitionXMLIndexParametersClauseSeq(ref LocationInfo locationInfo, bool isError) 
          : base(ref locationInfo, isError)
        {
        }
    
        /// <summary>
        /// Builds an error node from raw text atoms. NodeFactory uses it, and the sequence field
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPartitionXMLIndexParametersClauseSeq(Zenletia.Common.AST.Sequence<PlainAtom> text)
          : base(text)
        { }
    
    
        /// <summary>
        /// Builds an error node from a location alone, with true passed to the base. NodeFactory
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPartitionXMLIndexParametersClauseSeq(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected OraPartitionXMLIndexParametersClauseSeq(Zenletia.Common.AST.PlainAtom node) : base(node) { }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get 
            {
                return OraConstants.PartitionXMLIndexParametersClauseSeq;
            }
        }
    
        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1. Any other index, including a negative
        /// one, throws. The return value is whatever the sequence's Fill reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return this.PartitionXMLIndexParametersClause.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
    
        /// <summary>
        /// The factory is created on first access and then cached in the static field for all later
        /// calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPartitionXMLIndexParametersClauseSeq, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        /// <summary>
        /// A null argument means keep the current sequence, so Copy cannot clear the child. The new
        /// node comes from OraEmit.Instance and is then registered with TrackCopy using the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPartitionXMLIndexParametersClauseSeq Copy(Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> partitionXMLIndexParametersClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreatePartitionXMLIndexParametersClauseSeq(partitionXMLIndexParametersClause ?? this.PartitionXMLIndexParametersClause);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
        /// <summary>
        /// The replacer context transforms the child sequence, and a fresh node is emitted around
        /// the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePartitionXMLIndexParametersClauseSeq(ctx.Apply(this.PartitionXMLIndexParametersClause));
        }
    
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPartitionXMLIndexParametersClauseSeq, Builder>
        {
            protected override OraPartitionXMLIndexParametersClauseSeq CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraPartitionXMLIndexParametersClauseSeq(ref location);
            }
            protected override OraPartitionXMLIndexParametersClauseSeq CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new OraPartitionXMLIndexParametersClauseSeq(text);
            }
            public override Builder CreateBuilder(OraPartitionXMLIndexParametersClauseSeq node)
            {
                return new Builder(node);
            }
      }
    
        /// <summary>
        /// MEF exports this class as an ISerializerDelegate, so it is found through composition
        /// rather than by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPartitionXMLIndexParametersClauseSeq>
        {
            public override long Key { get { return OraPartitionXMLIndexParametersClauseSeq.uniqueKey; } }
    
            /// <summary>
            /// The single child is written here, and CreateObject reads exactly one sequence back,
            /// so the two methods must stay in step.
            /// </summary>
            protected override void WriteChildren(OraPartitionXMLIndexParametersClauseSeq node, SerializerContext ctx)
            {
                node.PartitionXMLIndexParametersClause.Serialize(ctx);
            }
    
            protected override OraPartitionXMLIndexParametersClauseSeq CreateObject(SerializerContext ctx)
            {
                return new OraPartitionXMLIndexParametersClauseSeq(Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPartitionXMLIndexParametersClauseSeq>
        {
        private Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> partitionXMLIndexParametersClause;
            private SequenceBuilder<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> partitionXMLIndexParametersClauseBuilder;
            /// <summary>
            /// The builder copies the origin's sequence but does not create a sequence builder
            /// until PartitionXMLIndexParametersClauseBuilder is first read.
            /// </summary>
            public Builder(OraPartitionXMLIndexParametersClauseSeq origin = null) : base(origin) 
            {
                if (origin != null)
                {
                    this.partitionXMLIndexParametersClause = origin.PartitionXMLIndexParametersClause;
                }
            }
    
            public override int TypeId
            {
                get { return OraConstants.PartitionXMLIndexParametersClauseSeq; }
            }
    
            /// <summary>
            /// The sequence builder is created lazily from the current sequence. Once it exists,
            /// BuildImpl uses its output in place of the stored sequence.
            /// </summary>
            public SequenceBuilder<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> PartitionXMLIndexParametersClauseBuilder
            {
                get { return this.partitionXMLIndexParametersClauseBuilder ?? (this.partitionXMLIndexParametersClauseBuilder = this.CreateSequenceBuilder(this.partitionXMLIndexParametersClause)); }
            }
    
            public Zenletia.Common.AST.Sequence<OraPartitionXMLIndexParametersClause, Miberia.AnsiSql.AST.SqlComma> PartitionXMLIndexParametersClause
            {
                get { return this.partitionXMLIndexParametersClause; }
                // Assigning a sequence discards any sequence builder, so the new value is not
                // overridden by stale builder output when BuildImpl runs.
                set 
                { 
                    this.partitionXMLIndexParametersClause = value;
                    this.SetModified();
                    this.partitionXMLIndexParametersClauseBuilder = null;
                }
            }
    
            /// <summary>
            /// With an origin, the node is built through Copy, so if neither a builder nor a
            /// sequence is set, the origin's sequence is kept. Without an origin, the value goes to
            /// OraEmit.Instance. For example, new Builder().Build() with nothing set passes null
            /// there.
            /// </summary>
            protected override OraPartitionXMLIndexParametersClauseSeq BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.partitionXMLIndexParametersClauseBuilder?.Build() ?? this.partitionXMLIndexParametersClause, CopyTrackerToken);
                }
    
                try
                {
                    return OraEmit.Instance.PartitionXMLIndexParametersClauseSeq(this.partitionXMLIndexParametersClauseBuilder?.Build() ?? this.partitionXMLIndexParametersClause);
                }
                catch (ArgumentNullException e)
                {
                    // Any ArgumentNullException from emitting the node is rethrown as the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
         }
    }
}
