/*
 * Models a storage-clause item as a syntax-tree node with two readonly children: a leading
 * OraKeyword and an OraKeepNoneDefaultKeyword named Keyword. The internal constructors validate
 * that neither child is null, whereas the protected filler and location constructors simply
 * assign. Builder exposes only Keyword; Build copies the Origin with it, or, with no Origin, emits
 * a fresh node from it and the collected comments. Copy and Replace go through
 * OraEmit.Instance.CreateFlashCache, and Serializer persists the children in slot order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// <para>Associated Topics</para>
    /// <para>Overview of buffer cache management and bufferPool option details. Automatic Database Diagnostic Monitor (ADDM) analysis explicitly calculates the impact of buffer cache configuration and provides recommendations on the optimal cache size.</para>
    /// <para>Automatic Shared Memory Management sizes the buffer cache size using the workload characteristics.</para>
    /// <para>For the BUFFER_POOL clause, see BUFFER_POOL Clause</para>
    /// <para>For the CELL_FLASH_CACHE clause, see CELL_FLASH_CACHE Clause</para>
    /// </summary>
    public class OraFlashCache : OraStorageClauseItem
    {

        /// <summary>
        /// Child at slot 0. It is reused as it is by Copy and cannot be set from a Builder.
        /// </summary>
        public readonly OraKeyword Flash_Cache;

        /// <summary>
        /// Child at slot 1, the single member that Copy and the Builder may replace.
        /// </summary>
        public readonly OraKeepNoneDefaultKeyword Keyword;

        public const string NodeName = "FlashCache";

        /// <summary>
        /// The Key returned by Serializer; it is distinct from the constants used by the other node
        /// classes here.
        /// </summary>
        private const long uniqueKey = 639276723778396563L;

        /// <summary>
        /// MemberValidation runs inside the conditional because a constructor initializer allows no
        /// statements. It throws on a null child or returns true, so flash_Cache passes through
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraFlashCache (OraKeyword flash_Cache, OraKeepNoneDefaultKeyword keyword)
              : this ((MemberValidation(flash_Cache, keyword) ? flash_Cache : null), keyword, 0)
        {  
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword flash_Cache, OraKeepNoneDefaultKeyword keyword)
        {
            // The first null found wins: with both null, the exception reports "Flash_Cache".
            var param = (flash_Cache == null) ? "Flash_Cache" :
(keyword == null) ? "Keyword" :
                null; // if none of the conditions above met, there is no error
            if (param != null)
                throw new ArgumentNullException(param, "OraFlashCache must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter exists only to give this unchecked constructor a signature distinct
        /// from the validating one. Serializer creates nodes through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraFlashCache (OraKeyword flash_Cache, OraKeepNoneDefaultKeyword keyword, int __filler)
              : base(0)
        {
            this.Flash_Cache = flash_Cache;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Same validation as the two-argument form, plus the source location, which is passed to
        /// the base as a non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraFlashCache (OraKeyword flash_Cache, OraKeepNoneDefaultKeyword keyword, ref LocationInfo locationInfo)
              : this (ref locationInfo, (MemberValidation(flash_Cache, keyword) ? flash_Cache : null), keyword)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraFlashCache (ref LocationInfo locationInfo, OraKeyword flash_Cache, OraKeepNoneDefaultKeyword keyword)
              : base(ref locationInfo, false)
        {
            this.Flash_Cache = flash_Cache;
            this.Keyword = keyword;
        }

        /// <summary>
        /// The caller supplies the error flag; children are not set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraFlashCache (ref LocationInfo locationInfo, bool isError)
              : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw text for NodeFactory, leaving both children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraFlashCache(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Builds an error node at a location for NodeFactory, passing true as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraFlashCache(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {            
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraFlashCache(PlainAtom node) 
        : base(node) 
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { 
            get { return OraConstants.FlashCache; } 
        }

        /// <summary>
        /// Index 0 maps to Flash_Cache and 1 to Keyword; anything else throws. Keep this mapping
        /// aligned with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Flash_Cache);
            if (index == 1)
                return slot.Fill(Keyword);
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the two indexes GetSlot accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on the first read of Factory and returned from then on.
        /// </summary>
        static NodeFactory factory = null;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraFlashCache, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Plain Implementation Methods

        /// <summary>
        /// Gives the generic factory its hooks: error nodes from the error constructors, and
        /// builders wrapping an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFlashCache, Builder>
        {
            #region implemented abstract members of Factory
            protected override OraFlashCache CreateErrorNode(ref LocationInfo location) {
               return new OraFlashCache(ref location);
            }
            protected override OraFlashCache CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFlashCache(text);
            }
            public override Builder CreateBuilder(OraFlashCache node) {
                return (new Builder(node));
            }

        #endregion   
        }

        /// <summary>
        /// MEF's Export attribute registers this class for discovery as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraFlashCache>
        {
            public override long Key { get { return OraFlashCache.uniqueKey; } }

            /// <summary>
            /// CreateObject depends on this exact order; Flash_Cache must be written before
            /// Keyword.
            /// </summary>
            protected override void WriteChildren(OraFlashCache node, SerializerContext ctx)
            {
                ctx.Write(node.Flash_Cache);
                ctx.Write(node.Keyword);
            }

            protected override OraFlashCache CreateObject(SerializerContext ctx)
            {
                // With left-to-right argument evaluation, the first Read supplies Flash_Cache and
                // the second supplies Keyword. The filler constructor does no null checking on
                // them.
                return new OraFlashCache((OraKeyword)ctx.Read(), (OraKeepNoneDefaultKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFlashCache>
        {
            /// <summary>
            /// Only the second child is held; Flash_Cache has no builder setter.
            /// </summary>
            private OraKeepNoneDefaultKeyword keyword;

            /// <summary>
            /// Copies origin's Keyword at the start, so an untouched builder rebuilds the same
            /// values.
            /// </summary>
            public Builder(OraFlashCache origin = null)
                : base(origin)
            {
                if (origin != null)
                    keyword = origin.Keyword;
            }

            public override int TypeId { get { return OraConstants.FlashCache; } }

            public OraKeepNoneDefaultKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is rejected only when there is no Origin. With an Origin, a null
                    // Keyword makes Build keep the Origin's value, because Copy substitutes its
                    // own Keyword for null.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// For example, over an existing node with Keyword set to k, this returns node.Copy(k,
            /// token), which holds node.Flash_Cache and k. Without an Origin, OraEmit.FlashCache
            /// receives keyword and the collected Comments.
            /// </summary>
            protected override OraFlashCache BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(keyword, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.FlashCache(keyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Any ArgumentNullException from emitting is replaced by the exception
                    // GetMissingMemberException produces.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        /// <param name="trackerTokenSource">Keeps track of the copies performed from an AST (abstract syntax tree).</param>
        /// <seealso cref="Artinsoft.Common.Tools.CopyTracker"/>   
        /// <returns>An accurate copy of the node calling the method along with information of where it comes from.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraFlashCache Copy(OraKeepNoneDefaultKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's Keyword; Flash_Cache is always this node's own.
            var _0_node = OraEmit.Instance.CreateFlashCache(Flash_Cache, (keyword == null)? this.Keyword: keyword);
            // Links the copy to this node through the supplied token source.
            this.TrackCopy(_0_node, trackerTokenSource);
            return _0_node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          // Runs ctx.Apply over both children in slot order and builds a new node from the
          // results.
          return OraEmit.Instance.CreateFlashCache(ctx.Apply(this.Flash_Cache), ctx.Apply(this.Keyword));
        }
    }
}
