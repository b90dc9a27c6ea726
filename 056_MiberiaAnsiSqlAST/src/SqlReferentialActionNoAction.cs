/*
 * Models NO ACTION as a syntax node holding two keyword children, No and Action, in that order.
 * The validated internal constructors reject a null for either before handing both to protected
 * constructors that store them, while error constructors leave both null. Serializer, GetSlot,
 * Copy and Replace all keep the No-then-Action order, and Builder copies an Origin or has
 * SqlEmit.Instance emit a node from its Comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents the ReferentialActionNoAction nonterminal.
    /// </summary>
    public class SqlReferentialActionNoAction : SqlReferentialAction
    {
        /// <summary>
        /// Slot 0, written first and read first by Serializer; null on error nodes.
        /// </summary>
        public readonly SqlKeyword No;
        /// <summary>
        /// Slot 1, handled after No in every member that walks the children.
        /// </summary>
        public readonly SqlKeyword Action;
        public const string NodeName = "ReferentialActionNoAction";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type's serialized form through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723486480104L;

        /// <summary>
        /// Validation runs before the base constructor; routing its result through the conditional
        /// on no keeps the check inside the initializer, and action is forwarded unchanged because
        /// validation already covered it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionNoAction(SqlKeyword no, SqlKeyword action) : this(MemberValidation(no, action) ? no : null, action, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword no, SqlKeyword action)
        {
            // No is tested first, so when both are null the exception names "No"; for example
            // (null, keyword) reports "No" and (keyword, null) reports "Action".
            string missingMember = no is null ? "No" : action is null ? "Action" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlReferentialActionNoAction must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Filler overload with no null checks; the serializer rebuilds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionNoAction(SqlKeyword no, SqlKeyword action, int __filler) : base(0)
        {
            No = no;
            Action = action;
        }

        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionNoAction(SqlKeyword no, SqlKeyword action, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(no, action) ? no : null, action)
        {
        }

        /// <summary>
        /// Reached from the validated located constructor and sets isError to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionNoAction(ref LocationInfo locationInfo, SqlKeyword no, SqlKeyword action) : base(ref locationInfo, false)
        {
            No = no;
            Action = action;
        }

        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionNoAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlReferentialActionNoAction(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node with both keywords left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlReferentialActionNoAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionNoAction(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.ReferentialActionNoAction; }
        }

        /// <summary>
        /// Index 0 yields No and 1 yields Action; any other index throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)No);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)Action);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlReferentialActionNoAction, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Emits a fresh node from both current keywords via SqlEmit, then records the copy with
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferentialActionNoAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlReferentialActionNoAction copy = SqlEmit.Instance.CreateReferentialActionNoAction(No, Action);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Both keywords go through ctx.Apply, No before Action, and the results build the
        /// replacement node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateReferentialActionNoAction(ctx.Apply<SqlKeyword>(No), ctx.Apply<SqlKeyword>(Action));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlReferentialActionNoAction, Builder>
        {
            protected override SqlReferentialActionNoAction CreateErrorNode(ref LocationInfo location)
            {
                return new SqlReferentialActionNoAction(ref location);
            }

            protected override SqlReferentialActionNoAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlReferentialActionNoAction(text);
            }

            public override Builder CreateBuilder(SqlReferentialActionNoAction node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlReferentialActionNoAction>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlReferentialActionNoAction node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.No);
                ctx.Write<SqlKeyword>(node.Action);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read fills No and the second
            /// fills Action, matching the order WriteChildren used.
            /// </summary>
            protected override SqlReferentialActionNoAction CreateObject(SerializerContext ctx)
            {
                return new SqlReferentialActionNoAction((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlReferentialActionNoAction>
        {
            public Builder(SqlReferentialActionNoAction origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.ReferentialActionNoAction; }
            }

            /// <summary>
            /// Copies Origin when set; otherwise emits from Comments and maps a missing-member
            /// ArgumentNullException through GetMissingMemberException.
            /// </summary>
            protected override SqlReferentialActionNoAction BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ReferentialActionNoAction(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
