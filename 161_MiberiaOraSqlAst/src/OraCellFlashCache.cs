/*
 * Models a storage-clause item as a syntax-tree node with two readonly children: a leading
 * OraKeyword and an OraKeepNoneDefaultKeyword stored as Default. The internal constructors throw
 * on a null child, while the protected constructors, which Serializer uses, assign without checks.
 * Builder holds only Default; on Build it either copies its Origin with that value or asks OraEmit
 * to emit a new node with the collected comments. Copy and Replace both create the replacement
 * through OraEmit.Instance.CreateCellFlashCache. Serializer keeps the children in slot order.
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
    /// <para>For the FLASH_CACHE clause, see FLASH_CACHE Clause</para>
    /// </summary>
    public class OraCellFlashCache : OraStorageClauseItem
    {

        /// <summary>
        /// Slot 0 child. Copy passes it through unchanged, and the Builder offers no way to replace
        /// it.
        /// </summary>
        public readonly OraKeyword Cell_Flash_Cache;

        /// <summary>
        /// Slot 1 child. Because default is a C# keyword, parameters and the builder field use the
        /// @ prefix to name it.
        /// </summary>
        public readonly OraKeepNoneDefaultKeyword Default;

        public const string NodeName = "CellFlashCache";

        /// <summary>
        /// Serializer returns this as its Key; the constant differs from those of the other node
        /// classes here.
        /// </summary>
        private const long uniqueKey = 639276723778394384L;

        /// <summary>
        /// The conditional in the initializer forces MemberValidation to run before chaining, since
        /// an initializer cannot contain statements. Validation either throws or returns true, so
        /// cell_Flash_Cache is always passed through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraCellFlashCache (OraKeyword cell_Flash_Cache, OraKeepNoneDefaultKeyword @default)
              : this ((MemberValidation(cell_Flash_Cache, @default) ? cell_Flash_Cache : null), @default, 0)
        {  
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword cell_Flash_Cache, OraKeepNoneDefaultKeyword @default)
        {
            // Tests run in order: if both are null, only "Cell_Flash_Cache" is named in the
            // exception.
            var param = (cell_Flash_Cache == null) ? "Cell_Flash_Cache" :
(@default == null) ? "Default" :
                null; // if none of the conditions above met, there is no error
            if (param != null)
                throw new ArgumentNullException(param, "OraCellFlashCache must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter is ignored; it only separates this unchecked constructor from the
        /// validating one with the same two children. Deserialization creates nodes here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCellFlashCache (OraKeyword cell_Flash_Cache, OraKeepNoneDefaultKeyword @default, int __filler)
              : base(0)
        {
            this.Cell_Flash_Cache = cell_Flash_Cache;
            this.Default = @default;
        }

        /// <summary>
        /// Validates like the two-argument form, then hands the location to the base with the error
        /// flag false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraCellFlashCache (OraKeyword cell_Flash_Cache, OraKeepNoneDefaultKeyword @default, ref LocationInfo locationInfo)
              : this (ref locationInfo, (MemberValidation(cell_Flash_Cache, @default) ? cell_Flash_Cache : null), @default)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCellFlashCache (ref LocationInfo locationInfo, OraKeyword cell_Flash_Cache, OraKeepNoneDefaultKeyword @default)
              : base(ref locationInfo, false)
        {
            this.Cell_Flash_Cache = cell_Flash_Cache;
            this.Default = @default;
        }

        /// <summary>
        /// Protected form where a subclass picks the error flag; no children are assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCellFlashCache (ref LocationInfo locationInfo, bool isError)
              : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text for NodeFactory; both children remain null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraCellFlashCache(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Error node at a location for NodeFactory, with true passed as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraCellFlashCache(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {            
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCellFlashCache(PlainAtom node) 
        : base(node) 
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { 
            get { return OraConstants.CellFlashCache; } 
        }

        /// <summary>
        /// Index 0 returns Cell_Flash_Cache and 1 returns Default; every other index throws
        /// ArgumentException. SlotCount must agree with this.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Cell_Flash_Cache);
            if (index == 1)
                return slot.Fill(Default);
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Two, matching the indexes GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory = null;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraCellFlashCache, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Plain Implementation Methods

        /// <summary>
        /// Implements the factory hooks: error nodes come from the error constructors, and a
        /// builder comes from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCellFlashCache, Builder>
        {
            #region implemented abstract members of Factory
            protected override OraCellFlashCache CreateErrorNode(ref LocationInfo location) {
               return new OraCellFlashCache(ref location);
            }
            protected override OraCellFlashCache CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCellFlashCache(text);
            }
            public override Builder CreateBuilder(OraCellFlashCache node) {
                return (new Builder(node));
            }

        #endregion   
        }

        /// <summary>
        /// Exported with MEF so composition can find it as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraCellFlashCache>
        {
            public override long Key { get { return OraCellFlashCache.uniqueKey; } }

            /// <summary>
            /// This write order fixes the read order in CreateObject; a change to one needs the
            /// same change in the other.
            /// </summary>
            protected override void WriteChildren(OraCellFlashCache node, SerializerContext ctx)
            {
                ctx.Write(node.Cell_Flash_Cache);
                ctx.Write(node.Default);
            }

            protected override OraCellFlashCache CreateObject(SerializerContext ctx)
            {
                // Arguments evaluate left to right, so the first Read fills Cell_Flash_Cache and
                // the second fills Default. The filler constructor applies no null check to them.
                return new OraCellFlashCache((OraKeyword)ctx.Read(), (OraKeepNoneDefaultKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCellFlashCache>
        {
            /// <summary>
            /// The only child the builder tracks; Cell_Flash_Cache is not editable here.
            /// </summary>
            private OraKeepNoneDefaultKeyword @default;

            /// <summary>
            /// Seeds Default from origin when one is given, so building without changes reproduces
            /// it.
            /// </summary>
            public Builder(OraCellFlashCache origin = null)
                : base(origin)
            {
                if (origin != null)
                    @default = origin.Default;
            }

            public override int TypeId { get { return OraConstants.CellFlashCache; } }

            public OraKeepNoneDefaultKeyword Default
            {
                get { return @default; }
                set
                {
                    // A null value throws only when there is no Origin. Otherwise null is stored,
                    // and BuildImpl then falls back to the Origin's Default, since Copy reads null
                    // as keep.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Default value can't be null.");
                    @default = value;
                    SetModified();
                }
            }

            protected override OraCellFlashCache BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(@default, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.CellFlashCache(@default, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emit call is turned into the exception
                    // GetMissingMemberException returns, and that one is thrown.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        /// <param name="trackerTokenSource">Keeps track of the copies performed from an AST (abstract syntax tree).</param>
        /// <seealso cref="Artinsoft.Common.Tools.CopyTracker"/>   
        /// <returns>An accurate copy of the node calling the method along with information of where it comes from.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraCellFlashCache Copy(OraKeepNoneDefaultKeyword @default = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null keeps this node's Default; Cell_Flash_Cache always comes from this
            // node.
            var _0_node = OraEmit.Instance.CreateCellFlashCache(Cell_Flash_Cache, (@default == null)? this.Default: @default);
            // Registers the new node as a copy of this one with the given token source.
            this.TrackCopy(_0_node, trackerTokenSource);
            return _0_node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          // Each child goes through ctx.Apply in slot order, and the results form the new node.
          return OraEmit.Instance.CreateCellFlashCache(ctx.Apply(this.Cell_Flash_Cache), ctx.Apply(this.Default));
        }
    }
}
