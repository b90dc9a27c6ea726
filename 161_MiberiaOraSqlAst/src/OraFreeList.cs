/*
 * Models a storage clause item with two keyword children and an integer literal child, fixed at
 * construction and exposed as three ordered slots. Nodes come from validating internal
 * constructors, from OraEmit, or as error nodes through the nested factory. Copy and Replace build
 * a new node through OraEmit instead of changing this one. The builder edits only the literal and
 * takes both keywords from an origin node, or leaves them to OraEmit.FreeList when there is none.
 * The serializer writes the three children in slot order and reads them back in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Builder = Miberia.Ora.Sql.Ast.OraFreeList.Builder;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// All three children are readonly fields, so any change produces a new node.
    /// </summary>
    public class OraFreeList : OraStorageClauseItem
    {
        public readonly OraKeyword Freelist;
        public readonly SqlKeyword Groups;
        public readonly SqlLiteral Integer;

        #region Ast

        #region Construction

        /// <summary>
        /// MemberValidation runs inside the initializer, so checking happens before chaining. It
        /// throws on a null child and otherwise returns true, so the ternary passes freelist
        /// through unchanged and its null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFreeList(OraKeyword freelist, SqlKeyword groups, SqlLiteral integer) :
            this(MemberValidation(freelist, groups, integer) ? freelist : null, groups, integer, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword freelist, SqlKeyword groups, SqlLiteral integer)
        {
            // Checks run in the order Freelist, Groups, Integer, so only the first null is named.
            // For example, with groups and integer both null, the exception names Groups.
            var paramName = freelist == null ? nameof(Freelist) : groups == null ? nameof(Groups) : integer == null ? nameof(Integer) : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"OraFreeList must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the children without validation. The int argument only separates this signature
        /// from the validating one, and the serializer uses this constructor to rebuild nodes from
        /// the children it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFreeList(OraKeyword freelist, SqlKeyword groups, SqlLiteral integer, int __filler) :
            base(0)
        {
            Freelist = freelist;
            Groups = groups;
            Integer = integer;
        }

        /// <summary>
        /// Uses the same validation trick as the other internal constructor, but also records a
        /// source location and passes false, so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFreeList(OraKeyword freelist, SqlKeyword groups, SqlLiteral integer, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(freelist, groups, integer) ? freelist : null, groups, integer)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraFreeList(ref LocationInfo locationInfo, OraKeyword freelist, SqlKeyword groups, SqlLiteral integer) :
            base(ref locationInfo, false)
        {
            Freelist = freelist;
            Groups = groups;
            Integer = integer;
        }

        /// <summary>
        /// Sets no children and passes the caller's error flag straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFreeList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraFreeList(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node from a location alone: the children stay null and the base gets
        /// isError true. The factory uses this constructor and the text form for its error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFreeList(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraFreeList(PlainAtom node) : base(node) { }

        #endregion

        #region Children

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.FreeList;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is fixed as 0 Freelist, 1 Groups, 2 Integer. It must match SlotCount and
            // the serializer's write order, and any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Freelist);
                case 1: return slot.Fill(Groups);
                case 2: return slot.Fill(Integer);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Factory

        public new const string NodeName = "FreeList";

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraFreeList, Builder>
        {
            protected override OraFreeList CreateErrorNode(ref LocationInfo location) => new OraFreeList(ref location);

            protected override OraFreeList CreateErrorNode(Sequence<PlainAtom> text) => new OraFreeList(text);

            public override Builder CreateBuilder(OraFreeList node) => new Builder(node);
        }

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraFreeList, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        /// <summary>
        /// Only the literal can be replaced; both keywords are carried over. A null argument keeps
        /// the current Integer, so a copy cannot drop it. The new node is registered through
        /// TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFreeList Copy(SqlLiteral integer = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateFreeList(this.Freelist, this.Groups, integer ?? this.Integer);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace

        /// <summary>
        /// Applies ctx to each child in slot order and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => OraEmit.Instance.CreateFreeList(ctx.Apply(Freelist), ctx.Apply(Groups), ctx.Apply(Integer));

        #endregion

        #region Serializer

        /// <summary>
        /// Exported as an ISerializerDelegate so composition can discover this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFreeList>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the Read order in CreateObject. Reordering one without
            /// the other would cast children to the wrong types.
            /// </summary>
            protected override void WriteChildren(OraFreeList node, SerializerContext ctx)
            {
                ctx.Write(node.Freelist);
                ctx.Write(node.Groups);
                ctx.Write(node.Integer);
            }

            /// <summary>
            /// Uses the non-validating constructor, so children read back as null are stored as
            /// they are.
            /// </summary>
            protected override OraFreeList CreateObject(SerializerContext ctx) => new OraFreeList((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
        }

        #endregion 

        /// <summary>
        /// Reported as this serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723778397802L;

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraFreeList>
        {
            /// <summary>
            /// Null for a new builder. With an origin, it holds the origin's Integer until it is
            /// replaced.
            /// </summary>
            private SqlLiteral integer;

            public Builder(OraFreeList origin = null) : base(origin)
            {
                if (origin != null)
                {
                    integer = origin.Integer;
                }
            }

            public override int TypeId => OraConstants.FreeList;

            public SqlLiteral Integer
            {
                get => this.integer;
                set
                {
                    // Null is refused only when there is no origin. With an origin, null is
                    // accepted and Copy then keeps the origin's Integer.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Integer value can't be null.");
                    }

                    this.integer = value;
                    // Marks the builder as changed after every assignment, including a null one.
                    SetModified();
                }
            }

            protected override OraFreeList BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, both keywords come from it and a null literal falls back to
                    // the origin's.
                    return Origin.Copy(this.integer, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, any ArgumentNullException raised while creating the node
                    // is turned into the builder's missing-member exception.
                    return OraEmit.Instance.FreeList(integer, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
