/*
 * Holds the week field keyword as a syntax node with a single SqlKeyword child, also returned by
 * Week. SqlEmit.Instance creates the node for Copy, Replace and Builder.BuildImpl. The nested
 * Factory41 makes error nodes and builders, and the exported Serializer writes the keyword and
 * rebuilds a node from it. Constructors called with a keyword check it for null through
 * MemberValidation before the base constructor runs, except the int overload used during
 * deserialization.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SqlWeek : SqlNonSecondPrimaryDatetimeFieldKeyword
    {
        ///<remarks/>
        public const string NodeName = "Week";

        /// <summary>
        /// Created by the Factory getter on first use and kept for the rest of the process.
        /// </summary>
        static Factory41 factory;

        /// <summary>
        /// Only Serializer.Key reads this constant; it differs from those of SqlHour, SqlMinute and
        /// SqlQuarter.
        /// </summary>
        const long uniqueKey = 638322035187616100;

        ///<remarks/>
        public SqlKeyword Week { get { return Keyword; } }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        internal SqlWeek(SqlKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// Either throws ArgumentNullException naming "Keyword" or returns true, so the conditional
        /// in the initializers always passes the keyword through unchanged. The one-argument
        /// constructor adds a 0 argument so it calls the protected overload and not itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword keyword)
        {
            string parameterName =
                keyword == (SqlKeyword)null ? "Keyword" :
                null;

            if (parameterName != null)
                throw new ArgumentNullException(parameterName, "SqlWeek must not contain null members.");

            return true;
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlWeek(SqlKeyword keyword, int __filler)
            : base(keyword, 0)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        internal SqlWeek(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlWeek(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, keyword)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlWeek(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected internal SqlWeek(Sequence<PlainAtom> text)
            : base(text)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected internal SqlWeek(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlWeek(PlainAtom node)
            : base(node)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.Week;
            }
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 exists, holding Keyword, in line with SlotCount of 1; every other index
            // throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
            }

            throw new ArgumentException("Index out of bounds");
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlWeek, Builder> Factory
        {
            get { return factory ?? (factory = new Factory41()); }
        }

        /// <summary>
        /// Error nodes come from a location, via the constructor that passes isError as true, or
        /// from raw text; CreateBuilder wraps an existing node as the builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class Factory41 : Factory<SqlWeek, Builder>
        {
            protected override SqlWeek CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWeek(ref location);
            }
            protected override SqlWeek CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWeek(text);
            }

            ///<remarks/>
            public override Builder CreateBuilder(SqlWeek node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWeek>
        {
            ///<remarks/>
            public override long Key
            {
                get { return uniqueKey; }
            }

            ///<remarks/>
            protected override void WriteChildren(SqlWeek node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject must read back exactly one value in the
                // same order.
                ctx.Write(node.Keyword);
            }

            ///<remarks/>
            protected override SqlWeek CreateObject(SerializerContext ctx)
            {
                // The cast result goes through the int overload, so no null check is made on the
                // value read.
                return new SqlWeek((SqlKeyword)ctx.Read(), 0);
            }
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override SqlNonSecondPrimaryDatetimeFieldKeyword CopyNonSecondPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override SqlPrimaryDatetimeFieldKeyword CopyPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override SqlExtractFieldKeyword CopyExtractFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Each of these overrides forwards to Copy, so copies made through base-class types
            // are still SqlWeek nodes with tracking applied.
            return Copy(trackerTokenSource);
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        public new SqlWeek Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateWeek(Keyword);

            // Records the copy against this node after creation; the token source is optional and
            // may be null.
            TrackCopy(node, trackerTokenSource);

            return node;
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the keyword returned by the replacer context instead of
            // changing this node.
            return SqlEmit.Instance.CreateWeek(ctx.Apply(Keyword));
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlWeek>
        {
            ///<remarks/>
            public Builder(SqlWeek origin = null)
                : base(origin)
            { }

            ///<remarks/>
            public override int TypeId
            {
                // Returns the same constant as AstType, so the builder's type id matches the node
                // it builds.
                get { return SqlConstants.Week; }
            }

            ///<remarks/>
            protected override SqlWeek BuildImpl()
            {
                // When built from an existing node, the builder returns a tracked copy of that
                // node instead of a new one.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.Week(Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // A null argument rejected by SqlEmit.Instance.Week surfaces as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
