/*
 * Holds a grant item made of two SQL keywords, Drop and Map, as an immutable syntax-tree node. The
 * internal constructors reject a null member before storing either one; the error constructors
 * build placeholder nodes from a location or from raw text, and NodeFactory calls them. Slot
 * access, serialization and replacement all take the members in the order Drop then Map. Builder
 * either copies its origin node or, when there is none, asks TdEmit for a new node with the
 * collected comments.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using CTX = Miberia.T12Data.Sql.Ast.TdLanguageServices;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Ast node representing DropMapGrant
    /// It has no pattern for itself but it is used as a composite of other <see cref="IAst"/> nodes.
    /// </summary>
    public class TdDropMapGrant : TdCompound, ISqlGrant
    {
        /// <summary>
        /// Drop member.
        /// </summary>
        public readonly SqlKeyword Drop;
        /// <summary>
        /// Map member.
        /// </summary>
        public readonly SqlKeyword Map;

        /// <summary>
        /// Node name.
        /// </summary>
        public const string NodeName = "DropMapGrant";

        [ExcludeFromCodeCoverage]
        internal TdDropMapGrant(SqlKeyword drop, SqlKeyword map)
            : this( MemberValidation(drop, map) ? drop : default, map, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword map) {
            // Drop is checked before Map, so a node with both null reports "Drop".
            string dName = drop is null ? "Drop" : map is null ? "Map" : null;
            if (dName != null) throw new ArgumentNullException(dName, $"{nameof(TdDropMapGrant)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only makes this overload different from the validating one; it skips
        /// the null check and is what the Serializer's CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropMapGrant(SqlKeyword drop, SqlKeyword map, int __filler)
            : base(0)
        {
            this.Drop = drop;
            this.Map = map;
        }

        [ExcludeFromCodeCoverage]
        internal TdDropMapGrant(SqlKeyword drop, SqlKeyword map, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, map) ? drop : default, map) { }

        [ExcludeFromCodeCoverage]
        protected TdDropMapGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword map)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Map = map;
        }

        /// <summary>
        /// Both members stay null and the caller sets the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropMapGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text for NodeFactory.CreateErrorNode(text); Drop and Map remain
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropMapGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, passing true as the isError flag;
        /// NodeFactory.CreateErrorNode(location) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropMapGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDropMapGrant(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Inner uniqueKey.
        /// </summary>
        private const long uniqueKey = 639276723623690627L;

        /// <summary>
        /// Node type id. Used as a DispatchType hash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DropMapGrant; } }

        /// <summary>
        /// <see cref="TdNode.GetSlot"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 gives Drop and 1 gives Map, as SlotCount of 2 says; any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Map);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Amount of children of this node. Used by the Pattern class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #region Factory

        /// <summary>
        /// Created the first time the Factory property is read.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDropMapGrant, Builder>
        {
            protected override TdDropMapGrant CreateErrorNode(ref LocationInfo location) {
                return new TdDropMapGrant(ref location);
            }

            protected override TdDropMapGrant CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdDropMapGrant(text);
            }

            public override Builder CreateBuilder(TdDropMapGrant node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Gets the factory to build instances.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<TdDropMapGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #endregion

        #region Copy

        /// <summary>
        /// <see cref="TdCompound.Copy"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdDropMapGrant Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Both keywords are passed to TdEmit as they are, and TrackCopy then records the new
            // node against the token source.
            var dest = TdEmit.Instance.CreateDropMapGrant(Drop, Map);
            TrackCopy(dest, trackerTokenSource);
            return dest;
        }
        #endregion

        #region CopyWithReplacements

        /// <summary>
        /// <see cref="TdCompound.Replace"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each keyword goes through ctx.Apply, so a replacement for either one is used in the
            // new node.
            return TdEmit.Instance.CreateDropMapGrant(ctx.Apply(Drop), ctx.Apply(Map));
        }
        #endregion
        #region Serialization methods

        /// <summary>
        /// Serializer class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDropMapGrant>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdDropMapGrant node, SerializerContext ctx)
            {
                // The write order, Drop then Map, must match the read order in CreateObject,
                // because both reads are cast to SqlKeyword and a swap would go unnoticed.
                ctx.Write(node.Drop);
                ctx.Write(node.Map);
            }

            protected override TdDropMapGrant CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the keywords read are stored without the null
                // check.
                return new TdDropMapGrant((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),0);
            }
        }
        #endregion

        #region Rebuilder

        /// <summary>
        /// Class for Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDropMapGrant>
        {
            /// <summary>
            /// The same constant as AstType.
            /// </summary>
            public override int TypeId { get { return TdConstants.DropMapGrant; } }


            public Builder(TdDropMapGrant origin = null)
                : base(origin)
            {
            }

            protected override TdDropMapGrant BuildImpl()
            {
                // With an origin, the node is copied and the copy is recorded with
                // CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    // Without an origin, TdEmit builds the node from the builder's comments alone.
                    return TdEmit.Instance.DropMapGrant(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-member failure is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        #region Language Services
        /// <summary>
        /// <see cref="TdAst.Services"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Initialization related.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Initialize <see cref="CTX"/>.
        /// </summary>
        static TdDropMapGrant()
        {
            // Reading this static field runs TdLanguageServices' static initialization before this
            // type is used.
            InitToken = TdLanguageServices.InitToken;
        }
        #endregion
    }
}
