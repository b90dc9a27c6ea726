/*
 * Models the CASCADE referential action as a syntax node with one keyword child. The internal
 * constructors check the keyword through MemberValidation and hand it to a protected constructor
 * that stores it, while the error-node constructors leave it null. The nested Serializer writes
 * and reads that child, rebuilding through the unvalidated filler constructor. Builder either
 * copies an Origin node or asks SqlEmit.Instance to emit a new one from its Comments, and GetSlot,
 * SlotCount and Replace expose the child to generic tree code.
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
    /// Represents the ReferentialActionCascade nonterminal.
    /// </summary>
    public class SqlReferentialActionCascade : SqlReferentialAction
    {
        /// <summary>
        /// Sole child, exposed as slot 0; the error-node constructors never assign it, so it is
        /// null on those nodes.
        /// </summary>
        public readonly SqlKeyword Cascade;
        public const string NodeName = "ReferentialActionCascade";
        private static NodeFactory factory;
        /// <summary>
        /// Reported as the Serializer's Key to tag this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723486478991L;

        /// <summary>
        /// MemberValidation runs in the constructor initializer, before the base constructor, so a
        /// null keyword throws ArgumentNullException before any node is built; the null branch of
        /// the conditional is never taken because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionCascade(SqlKeyword cascade) : this(MemberValidation(cascade) ? cascade : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword cascade)
        {
            string missingMember = cascade is null ? "Cascade" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlReferentialActionCascade must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validated one-argument
        /// constructor; it stores the keyword without any null check, which is how
        /// Serializer.CreateObject rebuilds nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionCascade(SqlKeyword cascade, int __filler) : base(0)
        {
            Cascade = cascade;
        }

        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionCascade(SqlKeyword cascade, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cascade) ? cascade : null)
        {
        }

        /// <summary>
        /// Passes isError as false, so a validated located node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionCascade(ref LocationInfo locationInfo, SqlKeyword cascade) : base(ref locationInfo, false)
        {
            Cascade = cascade;
        }

        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionCascade(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlReferentialActionCascade(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location: isError is true and Cascade stays null;
        /// NodeFactory.CreateErrorNode uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlReferentialActionCascade(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReferentialActionCascade(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.ReferentialActionCascade; }
        }

        /// <summary>
        /// Only index 0 is valid and any other index throws ArgumentException; the Atom cast picks
        /// the Fill overload for atom children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Cascade);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on first read and reused afterwards through the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlReferentialActionCascade, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Rebuilds through SqlEmit from the same keyword instead of cloning fields, then TrackCopy
        /// links the copy to this node using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferentialActionCascade Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlReferentialActionCascade copy = SqlEmit.Instance.CreateReferentialActionCascade(Cascade);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The keyword passes through ctx.Apply first, so whatever the context substitutes for it
        /// appears in the returned node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateReferentialActionCascade(ctx.Apply<SqlKeyword>(Cascade));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlReferentialActionCascade, Builder>
        {
            protected override SqlReferentialActionCascade CreateErrorNode(ref LocationInfo location)
            {
                return new SqlReferentialActionCascade(ref location);
            }

            protected override SqlReferentialActionCascade CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlReferentialActionCascade(text);
            }

            public override Builder CreateBuilder(SqlReferentialActionCascade node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlReferentialActionCascade>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Must write children in the order CreateObject reads them back; here that is just the
            /// one keyword.
            /// </summary>
            protected override void WriteChildren(SqlReferentialActionCascade node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Cascade);
            }

            protected override SqlReferentialActionCascade CreateObject(SerializerContext ctx)
            {
                return new SqlReferentialActionCascade((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlReferentialActionCascade>
        {
            public Builder(SqlReferentialActionCascade origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.ReferentialActionCascade; }
            }

            /// <summary>
            /// With an Origin the result is a tracked copy of it; otherwise an
            /// ArgumentNullException from SqlEmit is converted by GetMissingMemberException.
            /// </summary>
            protected override SqlReferentialActionCascade BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ReferentialActionCascade(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
