/*
 * Models a storage-clause item as a syntax-tree node with two readonly children: a leading
 * OraKeyword and an OraKeepRecycleDefaultKeyword. The internal constructors reject null children,
 * while the protected ones assign without checks. Builder edits only the second child, then either
 * copies its Origin or asks OraEmit to emit a new node. Copy and Replace rebuild the node through
 * OraEmit.Instance.CreateBufferPool. Serializer writes the children in slot order and reads them
 * back in that same order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// - Overview of buffer cache management and bufferPool option details. Automatic Database Diagnostic Monitor (ADDM) analysis explicitly calculates the impact of buffer cache configuration and provides recommendations on the optimal cache size.
    /// - Automatic Shared Memory Management sizes the buffer cache size using the workload characteristics.
    /// - For the CELL FLASH CACHE clause, see CELL_FLASH_CACHE Clause
    /// - For the FLASH CACHE clause, see FLASH_CACHE Clause
    /// </summary>
    public class OraBufferPool : OraStorageClauseItem
    {

        /// <summary>
        /// Child at slot 0. Copy reuses it as it is, and the Builder has no setter for it.
        /// </summary>
        public readonly OraKeyword Buffer_Pool;

        /// <summary>
        /// Child at slot 1, and the only child a Builder or Copy can swap for another value.
        /// </summary>
        public readonly OraKeepRecycleDefaultKeyword Keyword;

        public const string NodeName = "BufferPool";

        /// <summary>
        /// Serializer reports this value as its Key; each node class in this set has its own
        /// constant.
        /// </summary>
        private const long uniqueKey = 639276723778393236L;

        /// <summary>
        /// A constructor initializer cannot hold statements, so the conditional runs
        /// MemberValidation before chaining. It either throws or yields buffer_Pool unchanged, so
        /// the fields always receive the caller's values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraBufferPool (OraKeyword buffer_Pool, OraKeepRecycleDefaultKeyword keyword)
              : this ((MemberValidation(buffer_Pool, keyword) ? buffer_Pool : null), keyword, 0)
        {  
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword buffer_Pool, OraKeepRecycleDefaultKeyword keyword)
        {
            // Checks run in order, so when both arguments are null the exception names only
            // "Buffer_Pool".
            var param = (buffer_Pool == null) ? "Buffer_Pool" :
(keyword == null) ? "Keyword" :
                null; // if none of the conditions above met, there is no error
            if (param != null)
                throw new ArgumentNullException(param, "OraBufferPool must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only keeps this signature apart from the validating
        /// two-argument constructor. This one assigns without null checks, and
        /// Serializer.CreateObject builds nodes through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraBufferPool (OraKeyword buffer_Pool, OraKeepRecycleDefaultKeyword keyword, int __filler)
              : base(0)
        {
            this.Buffer_Pool = buffer_Pool;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Runs the same validation as the two-argument form, then passes the source location to
        /// the base with the error flag set to false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraBufferPool (OraKeyword buffer_Pool, OraKeepRecycleDefaultKeyword keyword, ref LocationInfo locationInfo)
              : this (ref locationInfo, (MemberValidation(buffer_Pool, keyword) ? buffer_Pool : null), keyword)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraBufferPool (ref LocationInfo locationInfo, OraKeyword buffer_Pool, OraKeepRecycleDefaultKeyword keyword)
              : base(ref locationInfo, false)
        {
            this.Buffer_Pool = buffer_Pool;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Lets a subclass choose the error flag itself; both children are left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraBufferPool (ref LocationInfo locationInfo, bool isError)
              : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// NodeFactory uses this to make an error node from raw text; both children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraBufferPool(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// NodeFactory uses this for an error node at a location; the base receives true as the
        /// error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraBufferPool(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {            
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraBufferPool(PlainAtom node) 
        : base(node) 
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { 
            get { return OraConstants.BufferPool; } 
        }

        /// <summary>
        /// Index 0 gives Buffer_Pool and index 1 gives Keyword; any other index, negative included,
        /// throws. This mapping has to stay in step with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Buffer_Pool);
            if (index == 1)
                return slot.Fill(Keyword);
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Equals the number of indexes GetSlot accepts (0 and 1).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Stays null until Factory is first read, then holds that one instance for every later
        /// read.
        /// </summary>
        static NodeFactory factory = null;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraBufferPool, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Plain Implementation Methods

        /// <summary>
        /// Supplies the generic factory with error nodes, which are built by the error
        /// constructors, and with builders seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraBufferPool, Builder>
        {
            #region implemented abstract members of Factory
            protected override OraBufferPool CreateErrorNode(ref LocationInfo location) {
               return new OraBufferPool(ref location);
            }
            protected override OraBufferPool CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraBufferPool(text);
            }
            public override Builder CreateBuilder(OraBufferPool node) {
                return (new Builder(node));
            }

        #endregion   
        }

        /// <summary>
        /// The MEF Export attribute lets composition discover this class as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraBufferPool>
        {
            public override long Key { get { return OraBufferPool.uniqueKey; } }

            /// <summary>
            /// CreateObject reads the children back in exactly this order, so both methods must
            /// change together.
            /// </summary>
            protected override void WriteChildren(OraBufferPool node, SerializerContext ctx)
            {
                ctx.Write(node.Buffer_Pool);
                ctx.Write(node.Keyword);
            }

            protected override OraBufferPool CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read becomes Buffer_Pool and
                // the second becomes Keyword. Read values skip null validation because the filler
                // constructor is used.
                return new OraBufferPool((OraKeyword)ctx.Read(), (OraKeepRecycleDefaultKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraBufferPool>
        {
            /// <summary>
            /// Holds only the second child; Buffer_Pool cannot be changed through a builder.
            /// </summary>
            private OraKeepRecycleDefaultKeyword keyword;

            /// <summary>
            /// When editing an existing node, starts from that node's Keyword, so a builder that is
            /// never changed reproduces the node.
            /// </summary>
            public Builder(OraBufferPool origin = null)
                : base(origin)
            {
                if (origin != null)
                    keyword = origin.Keyword;
            }

            public override int TypeId { get { return OraConstants.BufferPool; } }

            public OraKeepRecycleDefaultKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is refused only for a fresh builder. With an Origin, null is accepted
                    // and Build keeps the Origin's Keyword, because Copy treats null as no change.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// For example, new Builder(node) with Keyword set to k returns node.Copy(k, token): a
            /// new node holding node.Buffer_Pool and k. With no Origin, OraEmit builds the node
            /// from keyword and the collected Comments.
            /// </summary>
            protected override OraBufferPool BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(keyword, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.BufferPool(keyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while emitting is converted through
                    // GetMissingMemberException and thrown in its place.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        /// <param name="trackerTokenSource">Keeps track of the copies performed from an AST (abstract syntax tree).</param>
        /// <seealso cref="Artinsoft.Common.Tools.CopyTracker"/>   
        /// <returns>An accurate copy of the node calling the method along with information of where it comes from.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraBufferPool Copy(OraKeepRecycleDefaultKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword keeps this node's Keyword; Buffer_Pool is always taken from this
            // node.
            var _0_node = OraEmit.Instance.CreateBufferPool(Buffer_Pool, (keyword == null)? this.Keyword: keyword);
            // Records the copy against the token source before the new node is returned.
            this.TrackCopy(_0_node, trackerTokenSource);
            return _0_node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          // Applies the replacer context to each child in slot order and builds a new node from
          // the results.
          return OraEmit.Instance.CreateBufferPool(ctx.Apply(this.Buffer_Pool), ctx.Apply(this.Keyword));
        }
    }
}
