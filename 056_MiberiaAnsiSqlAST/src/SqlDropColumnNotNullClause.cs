/*
 * Represents the DROP NOT NULL column action as a syntax tree node holding three keyword atoms,
 * Drop, Not and Null, in that order. The internal constructors check all three for null before
 * chaining to protected constructors that assign them. The error-node constructors used by
 * NodeFactory leave all three unset. The keywords are exposed in three slots and serialized in the
 * same order, and Copy and Replace rebuild the node through SqlEmit.Instance. The Builder has no
 * settable members: it either copies its origin or asks SqlEmit for a new clause carrying the
 * builder's comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <remarks>Matches grammar element: "ALTER TABLE DROP NOT NULL"</remarks>
    [GrammarElement("ALTER TABLE DROP NOT NULL", true, false)]
    [Category("DDL Content", true, false)]
    public class SqlDropColumnNotNullClause: SqlAlterColumnAction
    {

        /// <summary>
        /// Keyword atoms that are non-null on validated nodes and left null on error nodes.
        /// </summary>
        public readonly SqlKeyword Drop;

        public readonly SqlKeyword Not;

        public readonly SqlKeyword Null;

        public const string NodeName = "DropColumnNotNullClause";

        #region  Factory 

        static NodeFactory factory; 
        /// <summary>
        /// Returned by Serializer.Key; nothing else in this class reads it.
        /// </summary>
        const long uniqueKey = 639276723485091744;
        /// <summary>
        /// Validation runs during argument evaluation, so a null keyword throws before the storing
        /// constructor runs. Only drop passes through the conditional, but MemberValidation already
        /// covers all three keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropColumnNotNullClause(SqlKeyword drop, SqlKeyword not, SqlKeyword @null) 
            : this((MemberValidation(drop, not, @null))?drop:null, not, @null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword not, SqlKeyword @null)
        {
            // The checks follow field order and the first null wins. For example, if both drop and
            // not are null, the ParamName is "Drop".
            string nullMember = (drop==null)?"Drop":(not==null)?"Not":(@null==null)?"Null":null;

            if(nullMember!=null)
                throw new System.ArgumentNullException(nullMember, "SqlDropColumnNotNullClause must not contain null members.");

            return true;
        } 
        
        /// <summary>
        /// The filler int keeps this unchecked overload apart from the internal one; the Serializer
        /// reaches it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropColumnNotNullClause(SqlKeyword drop, SqlKeyword not, SqlKeyword @null, int __filler) 
            : base(0)
        {
            this.Drop = drop; 
            this.Not = not; 
            this.Null = @null; 
        }

        [ExcludeFromCodeCoverage]
        internal SqlDropColumnNotNullClause(SqlKeyword drop, SqlKeyword not, SqlKeyword @null, ref LocationInfo locationInfo) 
            : this(ref locationInfo, (MemberValidation(drop, not, @null))?drop:null, not, @null) 

        {
        }

        /// <summary>
        /// Parameters are ordered differently from the internal overload to keep the two signatures
        /// distinct. Passing false marks a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropColumnNotNullClause(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword not, SqlKeyword @null) 
            :base(ref locationInfo, false)

        {
            this.Drop = drop; 
            this.Not = not; 
            this.Null = @null; 
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropColumnNotNullClause(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDropColumnNotNullClause(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for an error node at a location. It passes true as the error flag
        /// and assigns no keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropColumnNotNullClause(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropColumnNotNullClause(PlainAtom node) 
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DropColumnNotNullClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0, 1 and 2 map to Drop, Not and Null, matching SlotCount of 3. The cast to
            // Atom selects the Fill overload for leaf atoms, and any other index throws.
            switch(index)
            {
                case 0: return slot.Fill((Atom)Drop);
                case 1: return slot.Fill((Atom)Not);
                case 2: return slot.Fill((Atom)Null);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropColumnNotNullClause, Builder> Factory 
        { 
            get { return factory ?? (factory = new NodeFactory()); } 
        }

        [ExcludeFromCodeCoverage]
        public SqlDropColumnNotNullClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword atoms are passed on directly without calling a copy method on them. The
            // only thing added is the tracking of the result against the optional token source.
            var result = SqlEmit.Instance.CreateDropColumnNotNullClause(Drop, Not, Null);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword goes through ctx.Apply separately, so a replacer can swap any one of
            // them. A new node is built every time.
            return SqlEmit.Instance.CreateDropColumnNotNullClause(ctx.Apply(Drop), ctx.Apply(Not), ctx.Apply(Null));           
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropColumnNotNullClause, Builder>
        {
            protected override SqlDropColumnNotNullClause CreateErrorNode(ref LocationInfo location) 
            { 
                return new SqlDropColumnNotNullClause(ref location); 
            }
            
            protected override SqlDropColumnNotNullClause CreateErrorNode(Sequence<PlainAtom> text) 
            { 
                return new SqlDropColumnNotNullClause(text);
            }

            public override Builder CreateBuilder(SqlDropColumnNotNullClause node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<SqlDropColumnNotNullClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlDropColumnNotNullClause node, SerializerContext ctx)
            {
                // The write order Drop, Not, Null must match the read order in CreateObject.
                ctx.Write(node.Drop);
                ctx.Write(node.Not);
                ctx.Write(node.Null);
            }

            protected override SqlDropColumnNotNullClause CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls return Drop, Not
                // and Null in exactly the order WriteChildren wrote them.
                return new SqlDropColumnNotNullClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }  
        }

        #endregion
        
        #region Builder 
        
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SqlDropColumnNotNullClause>
        {

            /// <summary>
            /// Captures no member state; the origin is held by the base builder and read back as
            /// Origin in BuildImpl.
            /// </summary>
            public Builder(SqlDropColumnNotNullClause origin=null)
                : base(origin)
            {
            }

            public override int TypeId { get { return SqlConstants.DropColumnNotNullClause; } }
          
            protected override SqlDropColumnNotNullClause BuildImpl() 
            { 
                // When an origin exists, the result is a tracked copy of it that takes the
                // builder's copy tracker token; this branch does not use Comments.
                if(Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the builder's Comments are passed and no keywords
                    // are supplied. An ArgumentNullException raised here is converted by
                    // GetMissingMemberException.
                    return SqlEmit.Instance.DropColumnNotNullClause(Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion 

    }
}
