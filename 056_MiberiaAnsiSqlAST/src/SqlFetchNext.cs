/*
 * Models the NEXT fetch orientation as an immutable AST node that holds one SqlKeyword. The
 * checked internal constructors validate the keyword and then chain to protected constructors that
 * assign it. The error constructors leave the keyword unset and are reached through the nested
 * NodeFactory. Tree walks see the keyword as slot 0, while Copy and Replace build new nodes
 * through SqlEmit. The MEF-exported Serializer writes and reads the keyword, and Builder turns an
 * existing node or the emitter's defaults back into a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST
{
    /// <example>
    /// Generated from this EBNF rule definition:
    /// <code language="no-highlight">
    /// FetchNext::
    ///   "NEXT"
    /// </code>
    /// </example>
    public class SqlFetchNext : SqlFetchOrientation
    {
        /// <summary>
        /// Stays null on error nodes, because the location-only and text constructors never assign
        /// it.
        /// </summary>
        public readonly SqlKeyword Next;//e0

        public const string NodeName = "FetchNext";
	
        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485810579L;

        [ExcludeFromCodeCoverage]
        internal SqlFetchNext(SqlKeyword next) : this(MemberValidation(next) ? next : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword next)
        {
            string failedMember = null;
            if (next == null) failedMember = nameof(Next);
            // The exception's parameter name is the member name "Next", so a missing keyword is
            // reported by member name rather than by constructor parameter.
            if (failedMember != null) throw new ArgumentNullException(failedMember, $"{nameof (SqlFetchNext)} must not contain null members.");
            return true;
        }


        [ExcludeFromCodeCoverage]
        protected SqlFetchNext(SqlKeyword next, int __filler) : base(0)  
        {
            Next = next;
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlFetchNext(SqlKeyword next, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(next) ? next : null) { }
        
        [ExcludeFromCodeCoverage]
        protected SqlFetchNext(ref LocationInfo locationInfo, SqlKeyword next) : base(ref locationInfo, false)
        {
            Next = next;
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchNext(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)  
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlFetchNext(Sequence<PlainAtom> text) : base(text)  
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlFetchNext(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlFetchNext(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.FetchNext;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          switch (index)
          {
              case 0: return slot.Fill(Next);
              default: throw new ArgumentException("Index out of bounds");
          }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlFetchNext, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlFetchNext, Builder>
        {
            protected override SqlFetchNext CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFetchNext(ref location);
            }

            protected override SqlFetchNext CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFetchNext(text);
            }

            public override Builder CreateBuilder(SqlFetchNext node)
            {
                return new Builder(node);
            }
        }
	
        /// <summary>
        /// Copies the node preserving token location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlFetchNext Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the copy through the emitter from the same Next instance instead of calling a
            // constructor, then passes the new node and the optional tracker source to TrackCopy.
            var node = SqlEmit.Instance.CreateFetchNext(Next);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context may substitute the keyword child; a new node is emitted from
            // whatever it returns.
            return SqlEmit.Instance.CreateFetchNext(ctx.Apply<SqlKeyword>(Next));
        }
	
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlFetchNext>
        {
            public override long Key => SqlFetchNext.uniqueKey;
            protected override void WriteChildren(SqlFetchNext node, SerializerContext ctx)
            {
                ctx.Write(node.Next);
            }

            protected override SqlFetchNext CreateObject(SerializerContext ctx)
            {
                // Reads exactly the one child that WriteChildren wrote; the cast throws
                // InvalidCastException if the stored object is not a SqlKeyword.
                return new SqlFetchNext((SqlKeyword)(ctx.Read()),0);
            }
        }
	
        /// <summary>
        /// Represents a mutable object for node SqlFetchNext
        ///<para>Syntax:</para>
        /// <code language="no-highlight">
        /// FetchNext::
        ///   "NEXT"
        /// </code>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlFetchNext>
        {
            public Builder(SqlFetchNext origin = null) : base(origin) {}

            public override int TypeId => SqlConstants.FetchNext;

            protected override SqlFetchNext BuildImpl()
            {
                // A builder seeded with a node simply copies that node and carries its copy
                // tracker token along.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // With no origin, the emitter creates the node from the collected comments
                    // alone, because NEXT has no members to supply. Any ArgumentNullException it
                    // throws is rethrown as the base class's missing-member exception.
                    return SqlEmit.Instance.FetchNext(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
	
    }
}
