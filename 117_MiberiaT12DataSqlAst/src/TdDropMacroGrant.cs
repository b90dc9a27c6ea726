/*
 * Holds a grant item made of a Drop keyword and a Macro keyword as an immutable syntax-tree node.
 * The internal constructors reject a null Drop or Macro before storing them, while the error
 * constructors make placeholder nodes from a location or raw text for NodeFactory. GetSlot,
 * Serializer and Replace handle the members in one fixed order, Drop then Macro. Builder has no
 * settable members: it copies its origin node when it has one and otherwise asks TdEmit for a new
 * node.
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
    /// Ast node representing DropMacroGrant
    /// It has no pattern for itself but it is used as a composite of other <see cref="IAst"/> nodes.
    /// </summary>
    public class TdDropMacroGrant : TdCompound, ISqlGrant
    {
        /// <summary>
        /// Drop member.
        /// </summary>
        public readonly SqlKeyword Drop;
        /// <summary>
        /// Macro member.
        /// </summary>
        public readonly TdKeyword Macro;

        /// <summary>
        /// Node name.
        /// </summary>
        public const string NodeName = "DropMacroGrant";

        [ExcludeFromCodeCoverage]
        internal TdDropMacroGrant(SqlKeyword drop, TdKeyword macro)
            : this( MemberValidation(drop, macro) ? drop : default, macro, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, TdKeyword macro) {
            // Drop is tested first, so when both are null the exception reports "Drop".
            string dName = drop is null ? "Drop" : macro is null ? "Macro" : null;
            if (dName != null) throw new ArgumentNullException(dName, $"{nameof(TdDropMacroGrant)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one; it stores the
        /// values with no check, and the Serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropMacroGrant(SqlKeyword drop, TdKeyword macro, int __filler)
            : base(0)
        {
            this.Drop = drop;
            this.Macro = macro;
        }

        [ExcludeFromCodeCoverage]
        internal TdDropMacroGrant(SqlKeyword drop, TdKeyword macro, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, macro) ? drop : default, macro) { }

        [ExcludeFromCodeCoverage]
        protected TdDropMacroGrant(ref LocationInfo locationInfo, SqlKeyword drop, TdKeyword macro)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Macro = macro;
        }

        /// <summary>
        /// Leaves both members null and lets the caller set the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropMacroGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, created by NodeFactory.CreateErrorNode(text); Drop and Macro
        /// are left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropMacroGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, with true as the isError flag;
        /// NodeFactory.CreateErrorNode(location) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropMacroGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDropMacroGrant(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Inner uniqueKey.
        /// </summary>
        private const long uniqueKey = 639276723623689636L;

        /// <summary>
        /// Node type id. Used as a DispatchType hash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DropMacroGrant; } }

        /// <summary>
        /// <see cref="TdNode.GetSlot"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Drop and 1 is Macro, matching SlotCount of 2; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Macro);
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
        /// Filled on first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDropMacroGrant, Builder>
        {
            protected override TdDropMacroGrant CreateErrorNode(ref LocationInfo location) {
                return new TdDropMacroGrant(ref location);
            }

            protected override TdDropMacroGrant CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdDropMacroGrant(text);
            }

            public override Builder CreateBuilder(TdDropMacroGrant node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Gets the factory to build instances.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<TdDropMacroGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #endregion

        #region Copy

        /// <summary>
        /// <see cref="TdCompound.Copy"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdDropMacroGrant Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // There are no optional members, so the copy is made from the same Drop and Macro and
            // then recorded with TrackCopy.
            var dest = TdEmit.Instance.CreateDropMacroGrant(Drop, Macro);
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
            // Both children pass through ctx.Apply, so a replacement for either keyword appears in
            // the rebuilt node.
            return TdEmit.Instance.CreateDropMacroGrant(ctx.Apply(Drop), ctx.Apply(Macro));
        }
        #endregion
        #region Serialization methods

        /// <summary>
        /// Serializer class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDropMacroGrant>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdDropMacroGrant node, SerializerContext ctx)
            {
                // Drop is written before Macro; CreateObject casts the values it reads in the same
                // order, so a change to one method means a change to the other.
                ctx.Write(node.Drop);
                ctx.Write(node.Macro);
            }

            protected override TdDropMacroGrant CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so the values read are stored with no null
                // check.
                return new TdDropMacroGrant((SqlKeyword)ctx.Read(),(TdKeyword)ctx.Read(),0);
            }
        }
        #endregion

        #region Rebuilder

        /// <summary>
        /// Class for Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDropMacroGrant>
        {
            /// <summary>
            /// Returns the same constant as AstType.
            /// </summary>
            public override int TypeId { get { return TdConstants.DropMacroGrant; } }


            public Builder(TdDropMacroGrant origin = null)
                : base(origin)
            {
            }

            protected override TdDropMacroGrant BuildImpl()
            {
                // With an origin, building means copying it and recording the copy with
                // CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    // Without an origin, the node comes from TdEmit with only the builder's
                    // comments passed in.
                    return TdEmit.Instance.DropMacroGrant(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-member failure from TdEmit is turned into the builder's
                    // missing-member exception.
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
        static TdDropMacroGrant()
        {
            // Reading this field runs TdLanguageServices' static initialization before this type
            // is used.
            InitToken = TdLanguageServices.InitToken;
        }
        #endregion
    }
}
