/*
 * Models the PRIOR fetch orientation as an immutable AST node that holds a single SqlKeyword. The
 * internal constructors reject a null keyword before chaining to the protected constructors that
 * store it; the error constructors used by NodeFactory store nothing. The keyword is exposed to
 * tree walks as slot 0, and Copy and Replace produce new nodes through SqlEmit instead of
 * constructors. The MEF-exported Serializer round-trips the keyword, and Builder either copies a
 * given node or asks the emitter for a fresh one.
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
    /// FetchPrior::
    ///   "PRIOR"
    /// </code>
    /// </example>
    public class SqlFetchPrior : SqlFetchOrientation
    {
        /// <summary>
        /// Left null on error nodes, whose constructors do not assign it.
        /// </summary>
        public readonly SqlKeyword Prior;//e0

        public const string NodeName = "FetchPrior";
	
        /// <summary>
        /// Lazily filled by the Factory property on first access, then reused.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Serializer.Key returns this value to identify the node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723485812327L;

        [ExcludeFromCodeCoverage]
        internal SqlFetchPrior(SqlKeyword prior) : this(MemberValidation(prior) ? prior : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword prior)
        {
            string failedMember = null;
            if (prior == null) failedMember = nameof(Prior);
            // Reports the member name "Prior" in the exception, not the constructor parameter
            // name.
            if (failedMember != null) throw new ArgumentNullException(failedMember, $"{nameof (SqlFetchPrior)} must not contain null members.");
            return true;
        }


        [ExcludeFromCodeCoverage]
        protected SqlFetchPrior(SqlKeyword prior, int __filler) : base(0)  
        {
            Prior = prior;
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlFetchPrior(SqlKeyword prior, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(prior) ? prior : null) { }
        
        [ExcludeFromCodeCoverage]
        protected SqlFetchPrior(ref LocationInfo locationInfo, SqlKeyword prior) : base(ref locationInfo, false)
        {
            Prior = prior;
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchPrior(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)  
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlFetchPrior(Sequence<PlainAtom> text) : base(text)  
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlFetchPrior(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlFetchPrior(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.FetchPrior;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          switch (index)
          {
              case 0: return slot.Fill(Prior);
              default: throw new ArgumentException("Index out of bounds");
          }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlFetchPrior, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlFetchPrior, Builder>
        {
            protected override SqlFetchPrior CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFetchPrior(ref location);
            }

            protected override SqlFetchPrior CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFetchPrior(text);
            }

            public override Builder CreateBuilder(SqlFetchPrior node)
            {
                return new Builder(node);
            }
        }
	
        /// <summary>
        /// Copies the node preserving token location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlFetchPrior Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Emits a new node from the existing Prior instance, then lets TrackCopy associate it
            // with this node through the optional tracker source.
            var node = SqlEmit.Instance.CreateFetchPrior(Prior);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the keyword through the replacer context, then emits a fresh node from its
            // result.
            return SqlEmit.Instance.CreateFetchPrior(ctx.Apply<SqlKeyword>(Prior));
        }
	
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlFetchPrior>
        {
            public override long Key => SqlFetchPrior.uniqueKey;
            protected override void WriteChildren(SqlFetchPrior node, SerializerContext ctx)
            {
                ctx.Write(node.Prior);
            }

            protected override SqlFetchPrior CreateObject(SerializerContext ctx)
            {
                // Reads a single child in the order WriteChildren wrote it; a non-SqlKeyword value
                // makes the cast throw InvalidCastException.
                return new SqlFetchPrior((SqlKeyword)(ctx.Read()),0);
            }
        }
	
        /// <summary>
        /// Represents a mutable object for node SqlFetchPrior
        ///<para>Syntax:</para>
        /// <code language="no-highlight">
        /// FetchPrior::
        ///   "PRIOR"
        /// </code>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlFetchPrior>
        {
            public Builder(SqlFetchPrior origin = null) : base(origin) {}

            public override int TypeId => SqlConstants.FetchPrior;

            protected override SqlFetchPrior BuildImpl()
            {
                // When the builder was made from a node, building just copies that node with the
                // builder's copy tracker token.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the collected comments go to the emitter, since
                    // PRIOR has no members to set. An ArgumentNullException is turned into the
                    // base class's missing-member exception.
                    return SqlEmit.Instance.FetchPrior(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
	
    }
}
