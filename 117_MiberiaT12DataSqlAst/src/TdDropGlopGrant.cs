/*
 * Holds a grant item made of a Drop keyword, a Glop keyword and an optional Set keyword as an
 * immutable syntax-tree node. The internal constructors check that Drop and Glop are non-null
 * before storing the three members, while the error constructors build placeholder nodes from a
 * location or raw text for NodeFactory. GetSlot, Serializer and Replace all handle the members in
 * the same order (Drop, Glop, Set), and CreateObject must read them back in the order
 * WriteChildren wrote them. Builder keeps a three-state override for Set and either copies its
 * origin node with that override or asks TdEmit for a new node.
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
    /// Ast node representing DropGlopGrant
    /// It has no pattern for itself but it is used as a composite of other <see cref="IAst"/> nodes.
    /// </summary>
    public class TdDropGlopGrant : TdCompound, ISqlGrant
    {
        /// <summary>
        /// Drop member.
        /// </summary>
        public readonly SqlKeyword Drop;
        /// <summary>
        /// Glop member.
        /// </summary>
        public readonly TdKeyword Glop;
        /// <summary>
        /// Set member.
        /// </summary>
        public readonly Option<SqlKeyword> Set;

        /// <summary>
        /// Node name.
        /// </summary>
        public const string NodeName = "DropGlopGrant";

        [ExcludeFromCodeCoverage]
        internal TdDropGlopGrant(SqlKeyword drop, TdKeyword glop, Option<SqlKeyword> set)
            : this( MemberValidation(drop, glop) ? drop : default, glop, set, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, TdKeyword glop) {
            // Drop is tested first, so when both members are null the exception names "Drop"; Set
            // is an Option and is not checked.
            string dName = drop is null ? "Drop" : glop is null ? "Glop" : null;
            if (dName != null) throw new ArgumentNullException(dName, $"{nameof(TdDropGlopGrant)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only tells this overload apart from the validating one above; it stores
        /// the members with no null check, and the Serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropGlopGrant(SqlKeyword drop, TdKeyword glop, Option<SqlKeyword> set, int __filler)
            : base(0)
        {
            this.Drop = drop;
            this.Glop = glop;
            this.Set = set;
        }

        /// <summary>
        /// Same validation as above, then forwards to the location-based constructor, which passes
        /// false as the isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropGlopGrant(SqlKeyword drop, TdKeyword glop, Option<SqlKeyword> set, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, glop) ? drop : default, glop, set) { }

        [ExcludeFromCodeCoverage]
        protected TdDropGlopGrant(ref LocationInfo locationInfo, SqlKeyword drop, TdKeyword glop, Option<SqlKeyword> set)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Glop = glop;
            this.Set = set;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself; all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropGlopGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode(text) calls it, and Drop,
        /// Glop and Set keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropGlopGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: passes true as the isError flag and leaves every member
        /// unset; NodeFactory.CreateErrorNode(location) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropGlopGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDropGlopGrant(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Inner uniqueKey.
        /// </summary>
        private const long uniqueKey = 639276723623688603L;

        /// <summary>
        /// Node type id. Used as a DispatchType hash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DropGlopGrant; } }

        /// <summary>
        /// <see cref="TdNode.GetSlot"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow member order, 0 Drop, 1 Glop, 2 Set, and SlotCount returns 3 to
            // match; any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Glop);
                case 2:
                    // Set is an Option, so it fills the slot itself instead of going through
                    // slot.Fill.
                    return Set.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Amount of children of this node. Used by the Pattern class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #region Factory

        /// <summary>
        /// Created lazily by the Factory property on first access.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDropGlopGrant, Builder>
        {
            protected override TdDropGlopGrant CreateErrorNode(ref LocationInfo location) {
                return new TdDropGlopGrant(ref location);
            }

            protected override TdDropGlopGrant CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdDropGlopGrant(text);
            }

            public override Builder CreateBuilder(TdDropGlopGrant node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Gets the factory to build instances.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<TdDropGlopGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #endregion

        #region Copy

        /// <summary>
        /// <see cref="TdCompound.Copy"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdDropGlopGrant Copy(bool? @set = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null @set keeps the current Set; true forces the Set keyword and false drops it.
            // For example, Copy(false) on a node that has Set returns a node without it. Drop and
            // Glop are passed through as they are.
            var dest = TdEmit.Instance.CreateDropGlopGrant(Drop, Glop , (@set.HasValue ? (@set.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Set : (Option<SqlKeyword>)Option.Empty) : Set));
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
            // Each child goes through ctx.Apply before the node is rebuilt, so any replacement the
            // context holds for a child ends up in the new node.
            return TdEmit.Instance.CreateDropGlopGrant(ctx.Apply(Drop), ctx.Apply(Glop) , ctx.Apply(Set));
        }
        #endregion
        #region Serialization methods

        /// <summary>
        /// Serializer class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDropGlopGrant>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Drop, Glop, then Set; CreateObject reads in that same order, so both methods
            /// have to change together.
            /// </summary>
            protected override void WriteChildren(TdDropGlopGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Glop);
                node.Set.Serialize(ctx);
            }

            protected override TdDropGlopGrant CreateObject(SerializerContext ctx)
            {
                // Calls the constructor that takes the filler argument, so members that have been
                // read are stored without the null check.
                return new TdDropGlopGrant((SqlKeyword)ctx.Read(),(TdKeyword)ctx.Read(),Option<SqlKeyword>.Read(ctx),0);
            }
        }
        #endregion

        #region Rebuilder

        /// <summary>
        /// Class for Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDropGlopGrant>
        {
            public override int TypeId { get { return TdConstants.DropGlopGrant; } }

            /// <summary>
            /// Null means "leave Set as the origin has it", true means include it, false means
            /// leave it out; Copy reads it the same way.
            /// </summary>
            private bool? @set;

            public bool? Set
            {
                get { return @set; }
                set
                {
                    @set = value;
                    // Every assignment, even of the same value, marks the builder as modified.
                    SetModified();
                }
            }

            public Builder(TdDropGlopGrant origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only a present Set is carried over, as true; when the origin has no Set the
                    // field stays null, and Copy then keeps the origin's empty Set, so the result
                    // is the same.
                    if(origin.Set.HasValue) this.@set = origin.Set.HasValue;
                }
            }

            protected override TdDropGlopGrant BuildImpl()
            {
                // With an origin, the build is a copy that applies the Set override and records
                // the copy through CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(Set, CopyTrackerToken);

                try
                {
                    // Without an origin, TdEmit creates a new node from the Set override and the
                    // builder's comments.
                    return TdEmit.Instance.DropGlopGrant(Set, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-member failure from creation is turned into the builder's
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
        static TdDropGlopGrant()
        {
            // Reading this static field runs TdLanguageServices' static initialization before any
            // member of this type is used.
            InitToken = TdLanguageServices.InitToken;
        }
        #endregion
    }
}
