/*
 * Models a grant node with three SqlKeyword children, Comment, Any and Table, as a compound in the
 * Ora SQL syntax tree. Constructors that take members check all three for null before the base
 * runs. Copy, Replace and the Builder create nodes through OraEmit. The Serializer writes the
 * children in slot order and reads them back in that order through a constructor that does no
 * check. GetSlot switches on indexes 0 to 2, and SlotCount reports 3 to the tree code. Error nodes
 * made by NodeFactory carry a location or text but no children.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraCommentAnyTableGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// Slot 0 and the first member named by MemberValidation when null.
        /// </summary>
        public readonly SqlKeyword Comment;
        public readonly SqlKeyword Any;
        /// <summary>
        /// Slot 2 and the last child written and read by the Serializer.
        /// </summary>
        public readonly SqlKeyword Table;
        public const string NodeName = "CommentAnyTableGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type when serialized.
        /// </summary>
        private const long uniqueKey = 639276723779193267L;

        /// <summary>
        /// MemberValidation is evaluated as part of the chained call's arguments, so a null member
        /// throws before the base constructor runs; on success comment is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCommentAnyTableGrant(SqlKeyword comment, SqlKeyword any, SqlKeyword table)
            : this(MemberValidation(comment, any, table) ? comment : null, any, table, 0)
        {
        }

        /// <summary>
        /// The nested ternary stops at the first null in declaration order: Any and Table both null
        /// gives "Any", only Table null gives "Table", and all three set gives null, so nothing is
        /// thrown.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword comment, SqlKeyword any, SqlKeyword table)
        {
            string missing = comment is null ? "Comment" : any is null ? "Any" : table is null ? "Table" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraCommentAnyTableGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload; no null check happens here, and the
        /// Serializer calls it with 0 when it rebuilds a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCommentAnyTableGrant(SqlKeyword comment, SqlKeyword any, SqlKeyword table, int __filler)
            : base(0)
        {
            Comment = comment;
            Any = any;
            Table = table;
        }

        /// <summary>
        /// Validates like the three-argument constructor, then keeps the location and tells the
        /// base the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCommentAnyTableGrant(SqlKeyword comment, SqlKeyword any, SqlKeyword table, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(comment, any, table) ? comment : null, any, table)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCommentAnyTableGrant(ref LocationInfo locationInfo, SqlKeyword comment, SqlKeyword any, SqlKeyword table)
            : base(ref locationInfo, false)
        {
            Comment = comment;
            Any = any;
            Table = table;
        }

        /// <summary>
        /// The given error flag goes straight to the base; no child is assigned, so all three stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCommentAnyTableGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCommentAnyTableGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, built by NodeFactory: the base gets isError true and the
        /// children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCommentAnyTableGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCommentAnyTableGrant(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CommentAnyTableGrant; }
        }

        /// <summary>
        /// Index 0 gives Comment, 1 gives Any and 2 gives Table, each cast to Atom; any other
        /// value, including negatives, throws. Adding a member means a new case here and a new
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Comment);
                case 1:
                    return slot.Fill((Atom)Any);
                case 2:
                    return slot.Fill((Atom)Table);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and returns that same instance on later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCommentAnyTableGrant, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds a new node through OraEmit with the current three children, then registers it
        /// with TrackCopy and the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCommentAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraCommentAnyTableGrant copy = OraEmit.Instance.CreateCommentAnyTableGrant(Comment, Any, Table);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to Comment, Any and Table in slot order and builds a new node through
        /// OraEmit from the three results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCommentAnyTableGrant(ctx.Apply<SqlKeyword>(Comment), ctx.Apply<SqlKeyword>(Any), ctx.Apply<SqlKeyword>(Table));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCommentAnyTableGrant, Builder>
        {
            protected override OraCommentAnyTableGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCommentAnyTableGrant(ref location);
            }

            protected override OraCommentAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCommentAnyTableGrant(text);
            }

            public override Builder CreateBuilder(OraCommentAnyTableGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF as an ISerializerDelegate. All three children are SqlKeyword, so only
        /// order identifies them: the three Read calls run left to right and yield Comment, Any and
        /// Table, matching WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraCommentAnyTableGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraCommentAnyTableGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Comment);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<SqlKeyword>(node.Table);
            }

            protected override OraCommentAnyTableGrant CreateObject(SerializerContext ctx)
            {
                return new OraCommentAnyTableGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCommentAnyTableGrant>
        {
            public Builder(OraCommentAnyTableGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return OraConstants.CommentAnyTableGrant; }
            }

            /// <summary>
            /// If the builder was made from an existing node, that node is copied under
            /// CopyTrackerToken. Otherwise OraEmit builds from Comments, and an
            /// ArgumentNullException is rethrown as the exception from GetMissingMemberException.
            /// </summary>
            protected override OraCommentAnyTableGrant BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.CommentAnyTableGrant(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
