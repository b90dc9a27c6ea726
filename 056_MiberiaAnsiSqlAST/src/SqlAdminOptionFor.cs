using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Syntax node for the ADMIN OPTION FOR clause of a revoke statement; it holds exactly three
    /// keyword children and is used as a revoke option.
    /// </summary>
    [SuppressMessage("ReSharper", "ReturnValueOfPureMethodIsNotUsed")]
    [SuppressMessage("ReSharper", "RedundantStringFormatCall")]
    public class SqlAdminOptionFor : SqlCompound, ISqlRevokeOption
    {
        [ExcludeFromCodeCoverage]
        internal SqlAdminOptionFor(SqlKeyword admin, SqlKeyword option_, SqlKeyword @for)
            : this(MemberValidation(admin, option_, @for)? admin : null, option_, @for, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword admin, SqlKeyword option_, SqlKeyword @for)
        {
            // Only the first null member is reported, checked in the order Admin, Option_, For.
            var memberName =
                admin == null ? "Admin" :
                option_ == null ? "Option_" :
                @for == null ? "For" :
                default;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SqlAdminOptionFor must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked constructor from the validating one; the
        /// serializer calls it directly and so skips the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAdminOptionFor(SqlKeyword admin, SqlKeyword option_, SqlKeyword @for, int __filler)
            : base(0)
        {
            Admin = admin;
            Option_ = option_;
            For = @for;
        }

        [ExcludeFromCodeCoverage]
        internal SqlAdminOptionFor(SqlKeyword admin, SqlKeyword option_, SqlKeyword @for, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(admin, option_, @for)? admin : null, option_, @for) { }

        [ExcludeFromCodeCoverage]
        protected SqlAdminOptionFor(ref LocationInfo locationInfo, SqlKeyword admin, SqlKeyword option_, SqlKeyword @for)
            : base(ref locationInfo, false)
        {
            Admin = admin;
            Option_ = option_;
            For = @for;
        }

        /// <summary>
        /// Error and raw-text constructors leave all three keywords unset, so code walking these
        /// nodes cannot assume they are non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAdminOptionFor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlAdminOptionFor(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlAdminOptionFor(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlAdminOptionFor(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.AdminOptionFor;

        /// <summary>
        /// Slot order must match SlotCount, the field order and the order the serializer writes;
        /// reordering one without the others would misplace children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Admin);
                case 1: return slot.Fill(Option_);
                case 2: return slot.Fill(For);
            }
            // Any index outside 0 to 2 is rejected rather than returning an empty slot.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Name for the antlr node this AST node represents.
        /// </summary>
        public const String NodeName = "AdminOptionFor";

        /// <summary>
        /// SqlKeyword belonging to the ADMIN production.
        /// </summary>
        public readonly SqlKeyword Admin;

        /// <summary>
        /// SqlKeyword belonging to the OPTION production.
        /// </summary>
        public readonly SqlKeyword Option_;

        /// <summary>
        /// SqlKeyword belonging to the FOR production.
        /// </summary>
        public readonly SqlKeyword For;

        /// <summary>
        /// Represents the outmost <see cref="NodeFactory"/>, aka the singleton. Through
        /// this object you also have access to all the other factories managed by
        /// every node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAdminOptionFor, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Created lazily on first access to Factory; the null-coalescing assignment is not locked,
        /// so concurrent first calls may each build a factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Creates a copy of this object. Missing members are copied from this instance.
        /// </summary>
        /// <param name="trackerTokenSource">Source for the copy tracker token</param>
        /// <returns>Copy of the object with missing members copied from this instance</returns>
        [ExcludeFromCodeCoverage]
        public SqlAdminOptionFor Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Copy accepts no overrides because every member is a fixed keyword; only the tracker
            // token differs between copies.
            var __node__ = SqlEmit.Instance.CreateAdminOptionFor(
                (Admin), (Option_), (For));
            TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }

        /// <summary>
        /// Each child is passed through the replacer context, so replacements apply to every
        /// keyword slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SqlEmit.Instance.CreateAdminOptionFor(
                ctx.Apply(Admin), ctx.Apply(Option_), ctx.Apply(For));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAdminOptionFor, Builder>
        {
            protected override SqlAdminOptionFor CreateErrorNode(ref LocationInfo location) =>
                new SqlAdminOptionFor(ref location);

            protected override SqlAdminOptionFor CreateErrorNode(Sequence<PlainAtom> text) =>
                new SqlAdminOptionFor(text);

            public override Builder CreateBuilder(SqlAdminOptionFor node) => new Builder(node);
        }

        /// <summary>
        /// Provides easy construction of <see cref="SqlAdminOptionFor"/> objects, or
        /// creation of modified shallow copies of previously existing ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAdminOptionFor>
        {
            public Builder(SqlAdminOptionFor origin = null) : base(origin) {}

            public override int TypeId => SqlConstants.AdminOptionFor;

            /// <summary>
            /// Returns a new instance of the object being built.
            /// </summary>
            /// <returns>New object instance</returns>
            protected override SqlAdminOptionFor BuildImpl()
            {
                // If available, shallow copy from the original node
                if (Origin != default)
                {
                    // With an origin the builder returns a copy of it, so a builder started from a
                    // node ignores everything else about it.
                    return Origin.Copy(CopyTrackerToken);
                }

                // Build a new object
                try
                {
                    // Without an origin only comments are supplied; the keywords are expected to
                    // come from the emitter, and a missing member surfaces as
                    // ArgumentNullException.
                    return SqlEmit.Instance.AdminOptionFor(Comments);
                }
                catch (ArgumentNullException __e__)
                {
                    // The null-argument exception is turned into the builder's missing-member
                    // exception so callers see which member was absent.
                    throw GetMissingMemberException(__e__);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAdminOptionFor>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlAdminOptionFor node, SerializerContext ctx)
            {
                ctx.Write(node.Admin);
                ctx.Write(node.Option_);
                ctx.Write(node.For);
            }

            protected override SqlAdminOptionFor CreateObject(SerializerContext ctx)
            {
                // The three reads must follow the order used in WriteChildren: Admin, Option_,
                // then For.
                return new SqlAdminOptionFor((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Serializer key identifying this node type in serialized streams; changing it would stop
        /// earlier streams from reading back.
        /// </summary>
        private const long uniqueKey = 639276723485500608L;
}
}
