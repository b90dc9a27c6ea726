/*
 * Represents a routine body made of a comma-separated sequence of SQL expressions, held as one
 * child of the syntax tree. The internal constructors reject a null sequence through
 * MemberValidation, then hand off to protected constructors that store it. The error-node
 * constructors never assign Literals and pass an error flag to the base instead. The node exposes
 * its sequence as slot 0, is copied or rewritten through SqlEmit, and is serialized by writing and
 * reading only that sequence. Builder edits either a plain sequence or a lazily made sequence
 * builder, and copies from its origin node when it has one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    using static ISerializerDelegate;

/// <summary>
/// SqlRoutineBodyLiteral Compound Class
/// </summary>
    public class SqlRoutineBodyLiteral : SqlRoutineBodyOptions
    {
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional only runs the null
        /// check inside the constructor initializer, and null never reaches the stored field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRoutineBodyLiteral(Sequence<SqlExpr, SqlComma> literals)
            : this(MemberValidation(literals) ? literals: null, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlExpr, SqlComma> literals)
        {
            // The reported parameter name is the field Literals, not the argument name.
            if (literals is null)
                throw new ArgumentNullException(nameof(Literals), "SqlRoutineBodyLiteral must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only tells this non-validating constructor apart from the validating one;
        /// the serializer uses it to rebuild nodes read from a stream.
        /// </summary>
        [ExcludeFromCodeCoverage]        
        protected SqlRoutineBodyLiteral(Sequence<SqlExpr, SqlComma> literals, int __filler)
            : base(0)
        {
            Literals = literals;
        }
        /// <summary>
        /// Uses the same validate-then-delegate pattern, but also records the source location; the
        /// target takes its arguments in reverse order so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRoutineBodyLiteral(Sequence<SqlExpr, SqlComma> literals, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(literals) ? literals: null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlRoutineBodyLiteral(ref LocationInfo locationInfo, Sequence<SqlExpr, SqlComma> literals)
            : base(ref locationInfo, false)
        {
            Literals = literals;
        }
        [ExcludeFromCodeCoverage]
        protected SqlRoutineBodyLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlRoutineBodyLiteral(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// A location with no content always gives an error node, since true is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRoutineBodyLiteral(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlRoutineBodyLiteral(PlainAtom node)
            : base(node)
        {
        }
        public readonly Sequence<SqlExpr, SqlComma> Literals;
        public const string NodeName = "RoutineBodyLiteral";
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.RoutineBodyLiteral;
        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Literals.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        private static Factory<SqlRoutineBodyLiteral, Builder> factory = null;
        /// <summary>
        /// The factory is created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRoutineBodyLiteral, Builder> Factory => factory ?? (factory = new NodeFactory ());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRoutineBodyLiteral, Builder>
        {
            protected override SqlRoutineBodyLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRoutineBodyLiteral(ref location);
            }
            protected override SqlRoutineBodyLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRoutineBodyLiteral(text);
            }
            public override Builder CreateBuilder(SqlRoutineBodyLiteral node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// A null argument keeps the current sequence, so Copy() gives a node with the same
        /// Literals; TrackCopy then links the result to this node, using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public  SqlRoutineBodyLiteral Copy(Sequence<SqlExpr, SqlComma> literals = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
           var result = SqlEmit.Instance.CreateRoutineBodyLiteral(literals ?? Literals);
           TrackCopy(result, trackerTokenSource);
           return result;
        }       
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
           return SqlEmit.Instance.CreateRoutineBodyLiteral(ctx.Apply(Literals));
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRoutineBodyLiteral>
        {
            /// <summary>
            /// uniqueKey identifies this node type when its data is serialized.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(SqlRoutineBodyLiteral node, SerializerContext ctx)
            {      
                node.Literals.Serialize(ctx);
            }
            /// <summary>
            /// Reads the sequence that WriteChildren wrote, then skips validation by using the
            /// filler constructor.
            /// </summary>
            protected override SqlRoutineBodyLiteral CreateObject(SerializerContext ctx)
            {
                return new SqlRoutineBodyLiteral(Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
            }
        }
        const long uniqueKey = 639276723486382750L;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRoutineBodyLiteral>
        {
            /// <summary>
            /// With an origin, the builder starts from that node's sequence; without one, literals
            /// stays null until it is set.
            /// </summary>
            public Builder(SqlRoutineBodyLiteral origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    literals = origin.Literals;
                }
            }
            public override int TypeId => SqlConstants.RoutineBodyLiteral;
            private Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> literals;
            private Zenletia.Common.AST.SequenceBuilder<SqlExpr, SqlComma> literalsBuilder;
            /// <summary>
            /// The sequence builder is made on demand from the current literals; once it exists,
            /// BuildImpl uses its output instead of the plain field.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> LiteralsBuilder => literalsBuilder ?? (literalsBuilder = CreateSequenceBuilder(literals));
            public Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> Literals
            {
                get => literals;
                // Assigning a value drops any pending sequence builder so the new value wins at
                // build time, and marks the builder as modified.
                set
                {
                    literals = value;
                    SetModified();
                    literalsBuilder = null;
                }
            }
            /// <summary>
            /// With an origin, the node is built by copying that origin, passing CopyTrackerToken.
            /// Otherwise it is created through SqlEmit, and an ArgumentNullException, such as one
            /// from Literals never having been set, is turned into a missing-member exception.
            /// </summary>
            protected override SqlRoutineBodyLiteral BuildImpl()
            {
                if (!(Origin is null))
                    return Origin.Copy(
                        literalsBuilder?.Build() ?? literals,
                        CopyTrackerToken);
                else
                {
                    try 
                    {
                        return SqlEmit.Instance.RoutineBodyLiteral(
                            literalsBuilder?.Build() ?? literals
                        );
                    }
                    catch (ArgumentNullException e) 
                    {
                        throw GetMissingMemberException(e);
                    }                    
                }
            }
        }
    }
}
