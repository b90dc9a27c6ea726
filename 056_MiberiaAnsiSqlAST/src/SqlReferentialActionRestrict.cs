/*
 * Models RESTRICT as a syntax node whose only child is the Restrict keyword. Validated internal
 * constructors throw ArgumentNullException on a null keyword before storing it, error constructors
 * leave it unset, and the filler constructor stores whatever it is given for deserialization.
 * Generic tree code sees the keyword as slot 0 through GetSlot and SlotCount, Replace rebuilds the
 * node from the transformed keyword, and Builder either copies an Origin or emits a node from its
 * Comments via SqlEmit.Instance.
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
    /// Represents the ReferentialActionRestrict nonterminal.
    /// </summary>
    public class SqlReferentialActionRestrict : SqlReferentialAction
    {
        /// <summary>
        /// Null on nodes built by the error constructors, which never assign it.
        /// </summary>
        public readonly SqlKeyword Restrict;
        public const string NodeName = "ReferentialActionRestrict";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer returns this value as its Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486481142L;

        /// <summary>
        /// Throws ArgumentNullException named "Restrict" on null; the keyword is stored only after
        /// MemberValidation returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionRestrict(SqlKeyword restrict) : this(MemberValidation(restrict) ? restrict : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword restrict)
        {
            string missingMember = restrict is null ? "Restrict" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlReferentialActionRestrict must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated path selected by the extra int; Serializer.CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionRestrict(SqlKeyword restrict, int __filler) : base(0)
        {
            Restrict = restrict;
        }

        /// <summary>
        /// Same check as the plain internal constructor, then the arguments are reordered to reach
        /// the located overload that stores the keyword with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionRestrict(SqlKeyword restrict, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(restrict) ? restrict : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionRestrict(ref LocationInfo locationInfo, SqlKeyword restrict) : base(ref locationInfo, false)
        {
            Restrict = restrict;
        }

        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionRestrict(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node backed by raw text atoms instead of a keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlReferentialActionRestrict(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location; NodeFactory calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlReferentialActionRestrict(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionRestrict(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.ReferentialActionRestrict; }
        }

        /// <summary>
        /// Index 0 returns the keyword; every other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Restrict);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Creates the NodeFactory on first read and returns the cached instance on later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlReferentialActionRestrict, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Emits a new node through SqlEmit from the same keyword, and TrackCopy relates it to this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferentialActionRestrict Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlReferentialActionRestrict copy = SqlEmit.Instance.CreateReferentialActionRestrict(Restrict);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateReferentialActionRestrict(ctx.Apply<SqlKeyword>(Restrict));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlReferentialActionRestrict, Builder>
        {
            protected override SqlReferentialActionRestrict CreateErrorNode(ref LocationInfo location)
            {
                return new SqlReferentialActionRestrict(ref location);
            }

            protected override SqlReferentialActionRestrict CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlReferentialActionRestrict(text);
            }

            public override Builder CreateBuilder(SqlReferentialActionRestrict node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so a composition container can discover it;
        /// WriteChildren and CreateObject handle the single keyword in matching order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlReferentialActionRestrict>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlReferentialActionRestrict node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Restrict);
            }

            protected override SqlReferentialActionRestrict CreateObject(SerializerContext ctx)
            {
                return new SqlReferentialActionRestrict((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlReferentialActionRestrict>
        {
            public Builder(SqlReferentialActionRestrict origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.ReferentialActionRestrict; }
            }

            /// <summary>
            /// When an Origin is set its Copy is returned with the builder's CopyTrackerToken;
            /// otherwise an ArgumentNullException from emitting is rewrapped by
            /// GetMissingMemberException.
            /// </summary>
            protected override SqlReferentialActionRestrict BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ReferentialActionRestrict(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
