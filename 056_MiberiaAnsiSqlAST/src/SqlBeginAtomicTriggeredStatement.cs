/*
 * Node for a BEGIN ATOMIC ... END triggered statement, holding the BEGIN, ATOMIC and END keywords
 * and a sequence of terminated procedure statements. The internal constructors reject any null
 * child before chaining to the storing constructors. The four children keep one fixed order across
 * GetSlot, Replace and the serializer. The statement sequence is the only child that Copy and the
 * Builder let callers change. The Builder tracks it either as a whole Sequence or through a
 * SequenceBuilder made on demand, and it prefers the builder's output.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Begin atomic triggered statement.
    /// </summary>
    public class SqlBeginAtomicTriggeredStatement : SqlTriggeredStatement
    {
        public readonly SqlKeyword Begin;
        public readonly SqlKeyword Atomic;
        public readonly Sequence<SqlStatementWithTermination> ProcedureStatements;
        public readonly SqlKeyword End_;
        /// <summary>
        /// Validation runs in the initializer before chaining and throws ArgumentNullException for
        /// the first null child, checked in the order Begin, Atomic, ProcedureStatements, End_. It
        /// returns true, so begin passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBeginAtomicTriggeredStatement(SqlKeyword begin, SqlKeyword atomic, Sequence<SqlStatementWithTermination> procedureStatements, SqlKeyword end_) : this(MemberValidation(begin, atomic, procedureStatements, end_)? begin: null, atomic, procedureStatements, end_, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword begin, SqlKeyword atomic, Sequence<SqlStatementWithTermination> procedureStatements, SqlKeyword end_)
        {
            var __memberName = default(string);
            // The else-if chain reports only the first null child: with atomic and end_ both null,
            // the exception names Atomic.
            if ((object)begin == null) __memberName = "Begin";
            else if ((object)atomic == null) __memberName = "Atomic";
            else if ((object)procedureStatements == null) __memberName = "ProcedureStatements";
            else if ((object)end_ == null) __memberName = "End_";
            
            if (__memberName != null) throw new ArgumentNullException(__memberName, "SqlBeginAtomicTriggeredStatement must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// Stores the children without validation; the int argument only chooses this overload, and
        /// the base gets 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBeginAtomicTriggeredStatement(SqlKeyword begin, SqlKeyword atomic, Sequence<SqlStatementWithTermination> procedureStatements, SqlKeyword end_, int __filler) : base(0)
        {
            this.Begin = begin;
            this.Atomic = atomic;
            this.ProcedureStatements = procedureStatements;
            this.End_ = end_;
        }

        [ExcludeFromCodeCoverage]
        internal SqlBeginAtomicTriggeredStatement(SqlKeyword begin, SqlKeyword atomic, Sequence<SqlStatementWithTermination> procedureStatements, SqlKeyword end_, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(begin, atomic, procedureStatements, end_)? begin: null, atomic, procedureStatements, end_) {}

        /// <summary>
        /// Passes isError false to the base for a located, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBeginAtomicTriggeredStatement(ref LocationInfo locationInfo, SqlKeyword begin, SqlKeyword atomic, Sequence<SqlStatementWithTermination> procedureStatements, SqlKeyword end_) : base(ref locationInfo, false)
        {
            this.Begin = begin;
            this.Atomic = atomic;
            this.ProcedureStatements = procedureStatements;
            this.End_ = end_;
        }
        [ExcludeFromCodeCoverage]
        protected SqlBeginAtomicTriggeredStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal SqlBeginAtomicTriggeredStatement(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// The location-only constructor passes isError true; NodeFactory builds error nodes with
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlBeginAtomicTriggeredStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SqlBeginAtomicTriggeredStatement(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.BeginAtomicTriggeredStatement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            // Indices 0 to 3 map to Begin, Atomic, ProcedureStatements and End_, matching
            // SlotCount 4. The sequence fills the slot itself instead of going through slot.Fill.
            // Any other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Begin);
                case 1: return slot.Fill(this.Atomic);
                case 2: return this.ProcedureStatements.Fill(ref slot);
                case 3: return slot.Fill(this.End_);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// BeginAtomicTriggeredStatement based on node name
        /// </summary>
        public const string NodeName = "BeginAtomicTriggeredStatement";

        /// <summary>
        /// Created on the first read of Factory and kept for later reads.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Factory used for SqlBeginAtomicTriggeredStatement StandardSqlAst nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlBeginAtomicTriggeredStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SqlBeginAtomicTriggeredStatement, Builder>
        {
            protected override SqlBeginAtomicTriggeredStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlBeginAtomicTriggeredStatement(ref location);
            }

            protected override SqlBeginAtomicTriggeredStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlBeginAtomicTriggeredStatement(text);
            }

            public override Builder CreateBuilder(SqlBeginAtomicTriggeredStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlBeginAtomicTriggeredStatement Copy(Sequence<SqlStatementWithTermination> procedureStatements = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null procedureStatements argument keeps this node's own sequence, so Copy cannot
            // set that child to null. The keywords are always carried over, and TrackCopy then
            // links this node to the copy.
            var copyNode = SqlEmit.Instance.CreateBeginAtomicTriggeredStatement(this.Begin, this.Atomic, procedureStatements?? this.ProcedureStatements, this.End_);
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order and builds a new node from the
            // results.
            return SqlEmit.Instance
                .CreateBeginAtomicTriggeredStatement(
                ctx.Apply(this.Begin), 
                ctx.Apply(this.Atomic), 
                ctx.Apply(this.ProcedureStatements), 
                ctx.Apply(this.End_));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can discover it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<SqlBeginAtomicTriggeredStatement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlBeginAtomicTriggeredStatement node, SerializerContext ctx)
            {
                // The write order Begin, Atomic, sequence, End_ must match the read order in
                // CreateObject.
                ctx.Write(node.Begin);
                ctx.Write(node.Atomic);
                node.ProcedureStatements.Serialize(ctx);
                ctx.Write(node.End_);
            }

            protected override SqlBeginAtomicTriggeredStatement CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the ctx.Read calls and Sequence.Read
                // consume the stream in the order WriteChildren wrote it. The non-validating
                // constructor receives the values.
                return new SqlBeginAtomicTriggeredStatement(
                (SqlKeyword)ctx.Read(), 
                (SqlKeyword)ctx.Read(), 
                Sequence<SqlStatementWithTermination>.Read(ctx), 
                (SqlKeyword)ctx.Read(), 
                0);
            }
        }

        /// <summary>
        /// SqlBeginAtomicTriggeredStatement builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlBeginAtomicTriggeredStatement>
        {
            public Builder(SqlBeginAtomicTriggeredStatement origin = null) : base(origin)
            {
                // Seeds the builder's sequence from the origin, so a build without edits keeps the
                // origin's statements.
                if (origin != null)
                {
                    this.procedureStatements = origin.ProcedureStatements;
                }
            }

            public override int TypeId => SqlConstants.BeginAtomicTriggeredStatement;

            private Sequence<SqlStatementWithTermination> procedureStatements;
            private SequenceBuilder<SqlStatementWithTermination> procedureStatementsBuilder;
            /// <summary>
            /// Created on first access from whatever sequence is current; its Build result takes
            /// precedence over ProcedureStatements when the node is built.
            /// </summary>
            public SequenceBuilder<SqlStatementWithTermination> ProcedureStatementsBuilder => this.procedureStatementsBuilder ?? (this.procedureStatementsBuilder = this.CreateSequenceBuilder(this.procedureStatements));
            public Sequence<SqlStatementWithTermination> ProcedureStatements 
            { 
                get =>  this.procedureStatements;
                // Setting a new sequence marks the builder modified and drops any SequenceBuilder,
                // so earlier element edits do not override the new value.
                set { this.procedureStatements = value; SetModified(); this.procedureStatementsBuilder = null; }
            }

            protected override SqlBeginAtomicTriggeredStatement BuildImpl()
            {
                // Example: after ProcedureStatements is set to a new sequence and the builder is
                // never touched, Build copies the origin with that sequence. Once
                // ProcedureStatementsBuilder has been read, its Build result is taken instead.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(procedureStatements: this.procedureStatementsBuilder?.Build() ?? this.procedureStatements, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance
                        .BeginAtomicTriggeredStatement(
                        procedureStatements: this.procedureStatementsBuilder?.Build() ?? this.procedureStatements, 
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from SqlEmit is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486507784L;
    }
}
