/*
 * Defines the AST node for ALL with an optional PRIVILEGES keyword. Internal constructors validate
 * members before delegating to protected ones that only assign the readonly fields, while
 * error-node constructors take a location or raw text instead. Copy, Replace and the nested
 * Builder all emit new nodes through SqlEmit, and the nested Serializer writes and reads the two
 * children in one fixed order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    [SuppressMessage("ReSharper", "ReturnValueOfPureMethodIsNotUsed")]
    [SuppressMessage("ReSharper", "RedundantStringFormatCall")]
    public class SqlAllPrivileges : SqlCompound, ISqlObjectPrivileges
    {
        /// <summary>
        /// Validation sits in the this(...) argument list, so a null All throws
        /// ArgumentNullException before any base constructor runs; Privileges is not checked, since
        /// an empty Option means the keyword is absent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAllPrivileges(SqlKeyword all, Option<SqlKeyword> privileges)
            : this(MemberValidation(all)? all : null, privileges, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword all)
        {
            var memberName =
                all == null ? "All" :
                default;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SqlAllPrivileges must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the internal validating one; it
        /// performs no null checks, and the Serializer rebuilds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAllPrivileges(SqlKeyword all, Option<SqlKeyword> privileges, int __filler)
            : base(0)
        {
            All = all;
            Privileges = privileges;
        }

        [ExcludeFromCodeCoverage]
        internal SqlAllPrivileges(SqlKeyword all, Option<SqlKeyword> privileges, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(all)? all : null, privileges) { }

        [ExcludeFromCodeCoverage]
        protected SqlAllPrivileges(ref LocationInfo locationInfo, SqlKeyword all, Option<SqlKeyword> privileges)
            : base(ref locationInfo, false)
        {
            All = all;
            Privileges = privileges;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAllPrivileges(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// NodeFactory uses this and the location-only constructor below for its two
        /// CreateErrorNode variants.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAllPrivileges(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlAllPrivileges(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlAllPrivileges(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.AllPrivileges;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 1 is filled through the Option itself, so an absent keyword is handled there;
            // indices other than 0 and 1 throw, in step with SlotCount of 2.
            switch (index)
            {
                case 0: return slot.Fill(All);
                case 1: return Privileges.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Name for the antlr node this AST node represents.
        /// </summary>
        public const String NodeName = "AllPrivileges";

        /// <summary>
        /// SqlKeyword belonging to the ALL production.
        /// </summary>
        public readonly SqlKeyword All;

        /// <summary>
        /// SqlKeyword belonging to the Privileges? production.
        /// </summary>
        public readonly Option<SqlKeyword> Privileges;

        /// <summary>
        /// Represents the outmost <see cref="NodeFactory"/>, aka the singleton. Through
        /// this object you also have access to all the other factories managed by
        /// every node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAllPrivileges, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;

        /// <summary>
        /// Creates a copy of this object. Missing members are copied from this instance.
        /// </summary>
        /// <param name="trackerTokenSource">Source for the copy tracker token</param>
        /// <returns>Copy of the object with missing members copied from this instance</returns>
        [ExcludeFromCodeCoverage]
        public SqlAllPrivileges Copy(bool? privileges = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // The nullable flag picks one of three outcomes: null keeps this node's Privileges,
            // true supplies Keyword.Privileges wrapped in an Option, and false supplies
            // Option.Empty. For example, Copy(false) on a node with both keywords yields one with
            // only ALL; All itself always comes from this instance.
            var __node__ = SqlEmit.Instance.CreateAllPrivileges(
                (All), (privileges.HasValue? privileges.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Privileges : (Option<SqlKeyword>)Option.Empty : (Privileges)));
            TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }

        /// <summary>
        /// Each member passes through the replacer context and a new node is emitted, leaving this
        /// one unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SqlEmit.Instance.CreateAllPrivileges(
                ctx.Apply(All), ctx.Apply(Privileges));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAllPrivileges, Builder>
        {
            protected override SqlAllPrivileges CreateErrorNode(ref LocationInfo location) =>
                new SqlAllPrivileges(ref location);

            protected override SqlAllPrivileges CreateErrorNode(Sequence<PlainAtom> text) =>
                new SqlAllPrivileges(text);

            public override Builder CreateBuilder(SqlAllPrivileges node) => new Builder(node);
        }

        /// <summary>
        /// Provides easy construction of <see cref="SqlAllPrivileges"/> objects, or
        /// creation of modified shallow copies of previously existing ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAllPrivileges>
        {
            private bool? privileges;

            public Builder(SqlAllPrivileges origin = null) : base(origin)
            {
                if (origin != default)
                {
                    // The flag is set only when origin has the keyword, and then always to true;
                    // an origin without it leaves the flag null, which Copy treats as keeping the
                    // existing empty value.
                    if (origin.Privileges.HasValue)
                    {
                        this.privileges = origin.Privileges.HasValue;
                    }
                }
            }

            public override int TypeId => SqlConstants.AllPrivileges;

            public bool? Privileges
            {
                get { return privileges; }
                set
                {
                    this.privileges = value;
                    // Any assignment, including null, marks the builder as modified.
                    SetModified();
                }
            }

            /// <summary>
            /// Returns a new instance of the object being built.
            /// </summary>
            /// <returns>New object instance</returns>
            protected override SqlAllPrivileges BuildImpl()
            {
                // If available, shallow copy from the original node
                if (Origin != default)
                {
                    // With an origin only the privileges flag can differ, since the builder holds
                    // no All member.
                    return Origin.Copy(privileges, CopyTrackerToken);
                }

                // Build a new object
                try
                {
                    // Without an origin the flag and the collected Comments go to SqlEmit, and an
                    // ArgumentNullException from there is rethrown as the builder's missing-member
                    // exception.
                    return SqlEmit.Instance.AllPrivileges(privileges, Comments);
                }
                catch (ArgumentNullException __e__)
                {
                    throw GetMissingMemberException(__e__);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAllPrivileges>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlAllPrivileges node, SerializerContext ctx)
            {
                ctx.Write(node.All);
                // Privileges is written through its own Option serializer after All, and
                // CreateObject must read them in this order.
                node.Privileges.Serialize(ctx);
            }

            protected override SqlAllPrivileges CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first read yields All and the
                // Option read follows, matching WriteChildren.
                return new SqlAllPrivileges((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; the other node types shown use different constants.
        /// </summary>
        private const long uniqueKey = 639276723485502570L;
}
}
