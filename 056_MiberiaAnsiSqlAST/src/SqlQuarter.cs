/*
 * Defines the quarter field keyword as a syntax node holding a single SqlKeyword child, also
 * readable as Quarter. Copying, replacing and building all go through SqlEmit.Instance to create
 * the node. Factory40 produces error nodes and builders, while the exported Serializer writes the
 * keyword and recreates the node from it. Caller-facing constructors validate the keyword through
 * MemberValidation in their initializer; deserialization uses the int overload, which does not.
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

    public class SqlQuarter : SqlNonSecondPrimaryDatetimeFieldKeyword
    {
        ///<remarks/>
        public const string NodeName = "Quarter";

        /// <summary>
        /// Left null until Factory is first read, then holds that one Factory40 for all SqlQuarter
        /// nodes.
        /// </summary>
        static Factory40 factory;

        /// <summary>
        /// Serializer.Key returns this value; SqlHour, SqlMinute and SqlWeek each declare a
        /// different one.
        /// </summary>
        const long uniqueKey = 638322035187614610;

        ///<remarks/>
        public SqlKeyword Quarter { get { return Keyword; } }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        internal SqlQuarter(SqlKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// The conditional around this call always picks the keyword because the method never
        /// returns false; it only makes the null check run before the base constructor. The
        /// single-argument constructor adds a 0 argument so overload resolution picks the protected
        /// constructor instead of itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword keyword)
        {
            string parameterName =
                keyword == (SqlKeyword)null ? "Keyword" :
                null;

            // Example: SqlQuarter(null) reaches here with parameterName "Keyword" and throws
            // ArgumentNullException.
            if (parameterName != null)
                throw new ArgumentNullException(parameterName, "SqlQuarter must not contain null members.");

            return true;
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlQuarter(SqlKeyword keyword, int __filler)
            : base(keyword, 0)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        internal SqlQuarter(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlQuarter(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, keyword)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlQuarter(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected internal SqlQuarter(Sequence<PlainAtom> text)
            : base(text)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected internal SqlQuarter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlQuarter(PlainAtom node)
            : base(node)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.Quarter;
            }
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The keyword is slot 0 and the only slot; SlotCount returns 1 to match.
                case 0: return slot.Fill(Keyword);
            }

            throw new ArgumentException("Index out of bounds");
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlQuarter, Builder> Factory
        {
            // The first read creates Factory40; later reads reuse the stored instance.
            get { return factory ?? (factory = new Factory40()); }
        }

        [ExcludeFromCodeCoverage]
        class Factory40 : Factory<SqlQuarter, Builder>
        {
            protected override SqlQuarter CreateErrorNode(ref LocationInfo location)
            {
                return new SqlQuarter(ref location);
            }
            /// <summary>
            /// Wraps raw text in an error node through the base text constructor, without any
            /// keyword.
            /// </summary>
            protected override SqlQuarter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlQuarter(text);
            }

            ///<remarks/>
            public override Builder CreateBuilder(SqlQuarter node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes this serializer discoverable by MEF as an
        /// ISerializerDelegate. One child is written and one read, so both overrides must change
        /// together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlQuarter>
        {
            ///<remarks/>
            public override long Key
            {
                get { return uniqueKey; }
            }

            ///<remarks/>
            protected override void WriteChildren(SqlQuarter node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            ///<remarks/>
            protected override SqlQuarter CreateObject(SerializerContext ctx)
            {
                // The int overload bypasses MemberValidation, so the cast child is stored without
                // a null check here.
                return new SqlQuarter((SqlKeyword)ctx.Read(), 0);
            }
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override SqlNonSecondPrimaryDatetimeFieldKeyword CopyNonSecondPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            // These three overrides all route to Copy, so copying through
            // SqlNonSecondPrimaryDatetimeFieldKeyword, SqlPrimaryDatetimeFieldKeyword or
            // SqlExtractFieldKeyword returns an SqlQuarter.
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
            return Copy(trackerTokenSource);
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        public new SqlQuarter Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node reuses this node's Keyword reference rather than copying it.
            var node = SqlEmit.Instance.CreateQuarter(Keyword);

            // Links the copy to this node using the optional token source, which may be null.
            TrackCopy(node, trackerTokenSource);

            return node;
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword is passed through the replacer context before a new node is built, so
            // this node itself is left as it is.
            return SqlEmit.Instance.CreateQuarter(ctx.Apply(Keyword));
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlQuarter>
        {
            ///<remarks/>
            public Builder(SqlQuarter origin = null)
                : base(origin)
            { }

            ///<remarks/>
            public override int TypeId
            {
                get { return SqlConstants.Quarter; }
            }

            ///<remarks/>
            protected override SqlQuarter BuildImpl()
            {
                // An origin node is copied as is, carrying the builder's CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.Quarter(Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // An ArgumentNullException from SqlEmit.Instance.Quarter is turned into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
