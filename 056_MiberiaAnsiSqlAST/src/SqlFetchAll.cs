/*
 * Represents a fetch orientation node that holds a single keyword child, with constructors for the
 * validated, deserialized, located and error forms. Callers create nodes through the static
 * Factory and the nested Builder. A Builder with an origin copies that origin; one without an
 * origin builds through SqlEmit.Instance. The Serializer writes the one child and reads it back
 * through the unvalidated constructor, while GetSlot and SlotCount expose that child as slot 0 for
 * generic traversal. Copy and Replace return a node from SqlEmit.Instance instead of changing this
 * one, because All is readonly.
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
    public class SqlFetchAll : SqlFetchOrientation
    {
        /// <summary>
        /// Set once by a constructor and left null by the error and text-based constructors, which
        /// never assign it.
        /// </summary>
        public readonly SqlKeyword All;
        public  const string NodeName = "FetchAll";

        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Serializer's Key; each of the four node classes here has its own
        /// distinct constant.
        /// </summary>
        private const long uniqueKey = 639276723485806635L;

        /// <summary>
        /// MemberValidation runs inside the this(...) arguments, so a null keyword throws before
        /// any base constructor runs; on success the ternary always yields the argument itself.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlFetchAll(SqlKeyword all)
            : this(MemberValidation(all) ? (all)  : null, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword all)
        {
            // Holds the name of the member to report, or null when nothing is missing.
            string badMember =
              (all == null)
                ? "All"
                : (null);
            if (badMember != null) throw new ArgumentNullException(badMember, "SqlFetchAll must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int is never read and only sets this overload apart from the validating one; the
        /// Serializer calls it, so deserialized children skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlFetchAll(SqlKeyword all, int __filler)
            : base(0)
        {
            this.All = all;
        }

        /// <summary>
        /// Applies the same null check as the first constructor, then chains to the located
        /// constructor, which passes false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlFetchAll(SqlKeyword all, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(all) ? all  : null)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlFetchAll(ref LocationInfo locationInfo, SqlKeyword all)
            : base(ref locationInfo, false)
        {
            this.All = all;
        }

        /// <summary>
        /// Leaves All null whatever isError is.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlFetchAll(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SqlFetchAll(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node form used by NodeFactory: passes true as the error flag and never sets All.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlFetchAll(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlFetchAll(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return SqlConstants.FetchAll;
            }
        }

        /// <summary>
        /// Only index 0 exists, matching SlotCount of 1; any other index, including a negative one,
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(All);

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
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlFetchAll, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds the copy through SqlEmit.Instance from the same keyword instead of cloning
        /// fields, then records it against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlFetchAll Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateFetchAll(this.All);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Returns what SqlEmit.Instance builds from ctx.Apply(All); this node stays unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateFetchAll(ctx.Apply(this.All));
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlFetchAll, Builder>
        {
            protected override SqlFetchAll CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFetchAll(ref location);
            }

            protected override SqlFetchAll CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFetchAll(text);
            }

            public override Builder CreateBuilder(SqlFetchAll node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlFetchAll>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Must write children in the order CreateObject reads them; here there is only one.
            /// </summary>
            protected override void WriteChildren(SqlFetchAll node, SerializerContext ctx)
            {
                 ctx.Write(node.All);
            }

            protected override SqlFetchAll CreateObject(SerializerContext ctx)
            {
                // The cast throws InvalidCastException if the object read is not a SqlKeyword.
                return new SqlFetchAll((SqlKeyword) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlFetchAll>
        {
            public Builder(SqlFetchAll origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return SqlConstants.FetchAll; } }

            /// <summary>
            /// With an origin, the builder returns a tracked copy of it. Otherwise it builds a
            /// fresh node, and an ArgumentNullException raised there is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override SqlFetchAll BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return (SqlFetchAll) SqlEmit.Instance.FetchAll(this.Comments);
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
