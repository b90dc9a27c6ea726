/*
 * Immutable syntax node holding one keyword, with constructors that check it and location-carrying
 * and error-node forms. Its single child is exposed through slot 0. Copy and Replace rebuild the
 * node through OraEmit, and a lazily created factory makes error nodes and builders. A serializer,
 * found through an export attribute and identified by a fixed key, writes and reads the keyword.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraCacheNoCacheClause : OraClause    {
        public readonly OraCacheNoCacheKeyword Keyword;
        public const string NodeName = "CacheNoCacheClause";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723778358832L;
        /// <summary>
        /// Validation runs before chaining; MemberValidation either throws or returns true, so the
        /// null branch of the conditional is never taken.
        /// </summary>
        internal OraCacheNoCacheClause(OraCacheNoCacheKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        private static bool MemberValidation(OraCacheNoCacheKeyword keyword)
        {
            var missed = keyword == null ? "Keyword" : null;
            if (missed != null)
                throw new ArgumentNullException(missed, "OraCacheNoCacheClause must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// The unused int only distinguishes this unchecked constructor from the internal one; the
        /// serializer calls it with 0 and so skips the null check.
        /// </summary>
        protected OraCacheNoCacheClause(OraCacheNoCacheKeyword keyword, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
        }

        /// <summary>
        /// Same check as above, then hands the location to the base with isError false, so the node
        /// is not an error node.
        /// </summary>
        internal OraCacheNoCacheClause(OraCacheNoCacheKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        protected OraCacheNoCacheClause(
            ref LocationInfo locationInfo, 
            OraCacheNoCacheKeyword keyword)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
        }

        protected OraCacheNoCacheClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        protected internal OraCacheNoCacheClause(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Used by the factory to build an error node that has a location but no keyword.
        /// </summary>
        protected internal OraCacheNoCacheClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected OraCacheNoCacheClause(PlainAtom node) : base(node) { }
        protected override int AstType { get { return OraConstants.CacheNoCacheClause; } }
        /// <summary>
        /// Index 0 is the keyword; any other index throws, which matches a SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.Keyword);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        public static Zenletia.Common.AST.Factory<OraCacheNoCacheClause, OraCacheNoCacheClause.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// A null keyword means keep the current one, so Copy() with no arguments yields a new node
        /// with the same keyword, recorded through TrackCopy.
        /// </summary>
        public OraCacheNoCacheClause Copy(OraCacheNoCacheKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraCacheNoCacheClause result = OraEmit.Instance.CreateCacheNoCacheClause(keyword == null ? this.Keyword : keyword);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the context's replacement for the keyword.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCacheNoCacheClause(
                ctx.Apply(this.Keyword)
            );
        }

        private sealed class NodeFactory : Zenletia.Common.AST.Factory<OraCacheNoCacheClause, OraCacheNoCacheClause.Builder>
        {
            protected override OraCacheNoCacheClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraCacheNoCacheClause(ref location);
            }
            
            protected override OraCacheNoCacheClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCacheNoCacheClause(text);
            }

            public override OraCacheNoCacheClause.Builder CreateBuilder(OraCacheNoCacheClause node)
            {
                return new OraCacheNoCacheClause.Builder(node);
            }
        }


        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<OraCacheNoCacheClause>
        {
            /// <summary>
            /// The fixed key identifies this node type's serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraCacheNoCacheClause node, SerializerContext ctx)
            {
                 ctx.Write(node.Keyword);
            }
            /// <summary>
            /// Reads back the single keyword written by WriteChildren and uses the unchecked
            /// constructor.
            /// </summary>
            protected override OraCacheNoCacheClause CreateObject(SerializerContext ctx)
            {
                return new OraCacheNoCacheClause((OraCacheNoCacheKeyword)ctx.Read(), 0);
            }
        }
    }
}
