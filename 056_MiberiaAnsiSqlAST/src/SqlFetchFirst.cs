/*
 * Represents a fetch orientation node whose only child is a keyword, with separate constructors
 * for validated, deserialized, located and error nodes. Nodes are made through the static Factory
 * and the nested Builder. When a Builder has an origin it copies it; otherwise it builds through
 * SqlEmit.Instance. The Serializer stores the single child and restores it through the constructor
 * that skips validation, and GetSlot with SlotCount expose the child as slot 0. Copy and Replace
 * both return a node from SqlEmit.Instance, since First is readonly and cannot be changed in
 * place.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using SC = System.Collections;

    #pragma warning disable 0108, 1591, 1587

    [ExcludeFromCodeCoverage()]
    public class SqlFetchFirst : SqlFetchOrientation
    {
        /// <summary>
        /// Assigned only by the constructors that take a keyword; the error and text-based
        /// constructors leave it null.
        /// </summary>
        public readonly SqlKeyword First;
        public  const string NodeName = "FetchFirst";

        private static NodeFactory factory = null;
        /// <summary>
        /// Used as the Serializer's Key and differs from the keys of the other node classes here.
        /// </summary>
        private const long uniqueKey = 639276723485807637L;

        /// <summary>
        /// Validation happens inside the chained call's arguments, so a null keyword throws
        /// ArgumentNullException before the base constructor runs; a valid keyword passes through
        /// the ternary unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlFetchFirst(SqlKeyword first)
            : this(MemberValidation(first) ? (first)  : null, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword first)
        {
            // Names the missing member, or stays null when the keyword is present.
            string badMember =
              (first == null)
                ? "First"
                : (null);
            if (badMember != null) throw new ArgumentNullException(badMember, "SqlFetchFirst must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int is never read and only keeps this overload distinct; the Serializer uses it, so
        /// no null check runs on deserialized data.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlFetchFirst(SqlKeyword first, int __filler)
            : base(0)
        {
            this.First = first;
        }

        /// <summary>
        /// Checks for null the same way, then chains to the located constructor, which passes false
        /// as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlFetchFirst(SqlKeyword first, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(first) ? first  : null)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlFetchFirst(ref LocationInfo locationInfo, SqlKeyword first)
            : base(ref locationInfo, false)
        {
            this.First = first;
        }

        /// <summary>
        /// Never assigns First, whether or not isError is set.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlFetchFirst(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SqlFetchFirst(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory to make error nodes: passes true as the error flag and leaves First
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlFetchFirst(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlFetchFirst(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return SqlConstants.FetchFirst;
            }
        }

        /// <summary>
        /// Slot 0 is the only valid index, in line with SlotCount returning 1; every other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(First);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The NodeFactory is made on the first read and reused afterwards through the static
        /// field.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlFetchFirst, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds the new node from the current keyword through SqlEmit.Instance, then registers it
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlFetchFirst Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateFetchFirst(this.First);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a new node from whatever ctx.Apply returns for First; the original node is not
        /// modified.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateFetchFirst(ctx.Apply(this.First));
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlFetchFirst, Builder>
        {
            protected override SqlFetchFirst CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFetchFirst(ref location);
            }

            protected override SqlFetchFirst CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFetchFirst(text);
            }

            public override Builder CreateBuilder(SqlFetchFirst node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate so composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlFetchFirst>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject; there is a single child.
            /// </summary>
            protected override void WriteChildren(SqlFetchFirst node, SerializerContext ctx)
            {
                 ctx.Write(node.First);
            }

            protected override SqlFetchFirst CreateObject(SerializerContext ctx)
            {
                // Throws InvalidCastException if the read object is not a SqlKeyword.
                return new SqlFetchFirst((SqlKeyword) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlFetchFirst>
        {
            public Builder(SqlFetchFirst origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return SqlConstants.FetchFirst; } }

            /// <summary>
            /// With an origin, the builder returns a tracked copy of it. Without one, it builds
            /// anew, and an ArgumentNullException raised while building becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override SqlFetchFirst BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return (SqlFetchFirst) SqlEmit.Instance.FetchFirst(this.Comments);
                }
                catch (ArgumentNullException nullException)
                {
                    throw this.GetMissingMemberException(nullException);
                }
            }
        }
    }

    #pragma warning restore 0108, 1591, 1587
}
