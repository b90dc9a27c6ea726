/*
 * Models an INCLUDE/EXCLUDE NULLS clause as an immutable node with an optional include-or-exclude
 * keyword followed by a required NULLS keyword. The internal constructors throw only when NULLS is
 * null, since the first member is an Option; the protected ones store values unchecked and serve
 * the serializer. Children are exposed through GetSlot and serialized in the same order,
 * IncludeExclude then Nulls. The Builder keeps only the include-or-exclude keyword. When built, it
 * copies its origin with that keyword or emits a new node through SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;

    public class SqlIncludeExcludeNulls : SqlCompound
    {
        public readonly Option<SqlIncludeExcludeKeyword> IncludeExclude;
        public readonly SqlKeyword Nulls;
        public const string NodeName = "IncludeExcludeNulls";
        private const long uniqueKey = 639276723486293391L;


        #region Constructors

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword nulls)
        {
            // Only Nulls is checked; an empty IncludeExclude option is valid.
            string message = nulls == null ? "Nulls" :  null;

            if (message != null)
            {
                throw new System.ArgumentNullException(message, "SqlIncludeExcludeNulls must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// A null Nulls throws during argument evaluation, so the default fallback for
        /// includeExclude is never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIncludeExcludeNulls(Option<SqlIncludeExcludeKeyword> includeExclude, SqlKeyword nulls) : this(MemberValidation(nulls) ? includeExclude : default, nulls, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlIncludeExcludeNulls(Option<SqlIncludeExcludeKeyword> includeExclude, SqlKeyword nulls, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nulls) ? includeExclude : default, nulls) { }

        /// <summary>
        /// Stores both members unchecked; Serializer.CreateObject reaches this overload with the
        /// trailing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIncludeExcludeNulls(Option<SqlIncludeExcludeKeyword> includeExclude, SqlKeyword nulls, int __filler) : base(0)
        {
            this.IncludeExclude = includeExclude;
            this.Nulls = nulls;
        }

        [ExcludeFromCodeCoverage]
        protected SqlIncludeExcludeNulls(ref Zenletia.Common.AST.LocationInfo locationInfo, Option<SqlIncludeExcludeKeyword> includeExclude, SqlKeyword nulls) : base(ref locationInfo, false)
        {
            this.IncludeExclude = includeExclude;
            this.Nulls = nulls;
        }

        /// <summary>
        /// Error-node forms leave both members at their defaults, so Nulls is null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIncludeExcludeNulls(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlIncludeExcludeNulls(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlIncludeExcludeNulls(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIncludeExcludeNulls(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.IncludeExcludeNulls;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the optional keyword, filled through the Option, and index 1 is Nulls;
            // this matches SlotCount of 2.
            if (index == 0)
                return this.IncludeExclude.Fill(ref slot);
            if (index == 1)
                return slot.Fill(this.Nulls);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlIncludeExcludeNulls, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SqlIncludeExcludeNulls Copy(Option<SqlIncludeExcludeKeyword>? includeExclude = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The parameter is a nullable Option: null keeps this node's IncludeExclude, while any
            // supplied Option replaces it, even an empty one. Nulls is always reused from this
            // node.
            var result = SqlEmit.Instance.CreateIncludeExcludeNulls(includeExclude != null ? includeExclude.Value : this.IncludeExclude, this.Nulls);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply, in slot order, before the node is emitted again.
            return SqlEmit.Instance.CreateIncludeExcludeNulls(ctx.Apply(this.IncludeExclude), ctx.Apply(this.Nulls));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIncludeExcludeNulls, Builder>
        {
            protected override SqlIncludeExcludeNulls CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlIncludeExcludeNulls(ref location);
            }
            protected override SqlIncludeExcludeNulls CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIncludeExcludeNulls(text);
            }
            public override Builder CreateBuilder(SqlIncludeExcludeNulls node)
            {
                return new Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlIncludeExcludeNulls>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlIncludeExcludeNulls node, SerializerContext ctx)
            {
                node.IncludeExclude.Serialize(ctx);
                ctx.Write(node.Nulls);
            }
            protected override SqlIncludeExcludeNulls CreateObject(SerializerContext ctx)
            {
                // Reads the Option and then the keyword, in the order WriteChildren wrote them.
                return new SqlIncludeExcludeNulls(Option<SqlIncludeExcludeKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlIncludeExcludeNulls>
        {
            /// <summary>
            /// A plain keyword rather than an Option. The constructor copies it only when the
            /// origin has one, so otherwise it stays null.
            /// </summary>
            private SqlIncludeExcludeKeyword includeExclude;

            public Builder(SqlIncludeExcludeNulls origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IncludeExclude.HasValue)
                    {
                        this.includeExclude = origin.IncludeExclude.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.IncludeExcludeNulls; }
            }
            public SqlIncludeExcludeKeyword IncludeExclude
            {
                get { return this.includeExclude; }
                set { this.includeExclude = value; SetModified(); }
            }

            protected override SqlIncludeExcludeNulls BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the builder always passes its own keyword to Copy, so the
                    // result depends on this field rather than on the origin's Option.
                    return Origin.Copy((Option<SqlIncludeExcludeKeyword>)includeExclude, CopyTrackerToken);
                }

                try
                {
                    // With no origin, a new node is emitted from the keyword and the collected
                    // Comments. An ArgumentNullException becomes a missing-member error.
                    return SqlEmit.Instance.IncludeExcludeNulls(includeExclude, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
