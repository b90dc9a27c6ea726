/*
 * Models a minute field keyword as a one-child syntax node, the child being the SqlKeyword that
 * Minute also returns. Copy, Replace and Builder.BuildImpl all create nodes through
 * SqlEmit.Instance instead of calling constructors directly. Factory43 makes error nodes and
 * builders, and Serializer, exported for discovery, writes the keyword and reads it back into a
 * new node. Keyword-taking constructors that callers use check for null through MemberValidation
 * before the base constructor runs.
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

    public class SqlMinute : SqlNonSecondPrimaryDatetimeFieldKeyword
    {
        ///<remarks/>
        public const string NodeName = "Minute";

        /// <summary>
        /// Lazily filled by the Factory property and shared by every SqlMinute.
        /// </summary>
        static Factory43 factory;

        /// <summary>
        /// Read only by Serializer.Key; the value is unique among the four field keyword classes
        /// here.
        /// </summary>
        const long uniqueKey = 636939570660074207;

        ///<remarks/>
        public SqlKeyword Minute { get { return Keyword; } }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        internal SqlMinute(SqlKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// Either throws or returns true, so the ternary that calls it in the initializers always
        /// yields the keyword itself. Example: null keyword throws ArgumentNullException named
        /// "Keyword" and no base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword keyword)
        {
            // With one member there is one test: a null keyword maps to its name, otherwise null
            // means nothing is missing.
            string parameterName =
                keyword == (SqlKeyword)null ? "Keyword" :
                null;

            if (parameterName != null)
                throw new ArgumentNullException(parameterName, "SqlMinute must not contain null members.");

            return true;
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlMinute(SqlKeyword keyword, int __filler)
            : base(keyword, 0)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        internal SqlMinute(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlMinute(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, keyword)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlMinute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected internal SqlMinute(Sequence<PlainAtom> text)
            : base(text)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected internal SqlMinute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlMinute(PlainAtom node)
            : base(node)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.Minute;
            }
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
            }

            // Reached for every index except 0, since SlotCount reports one slot.
            throw new ArgumentException("Index out of bounds");
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlMinute, Builder> Factory
        {
            get { return factory ?? (factory = new Factory43()); }
        }

        [ExcludeFromCodeCoverage]
        class Factory43 : Factory<SqlMinute, Builder>
        {
            /// <summary>
            /// Builds an error node at the given location; the target constructor passes isError as
            /// true to the base.
            /// </summary>
            protected override SqlMinute CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMinute(ref location);
            }
            protected override SqlMinute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMinute(text);
            }

            ///<remarks/>
            public override Builder CreateBuilder(SqlMinute node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMinute>
        {
            ///<remarks/>
            public override long Key
            {
                get { return uniqueKey; }
            }

            ///<remarks/>
            protected override void WriteChildren(SqlMinute node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            ///<remarks/>
            protected override SqlMinute CreateObject(SerializerContext ctx)
            {
                // Mirrors WriteChildren: the single child read back becomes the keyword, passed
                // through the int overload that skips MemberValidation.
                return new SqlMinute((SqlKeyword)ctx.Read(), 0);
            }
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override SqlNonSecondPrimaryDatetimeFieldKeyword CopyNonSecondPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Forwarding these typed hooks to Copy means a copy made through a base-class
            // reference is still an SqlMinute with tracking applied.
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
        public new SqlMinute Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateMinute(Keyword);

            // Called after the node exists so the tracker can link the new node to this one; a
            // null token source is allowed by the default parameter.
            TrackCopy(node, trackerTokenSource);

            return node;
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the keyword and builds a new node from the result,
            // rather than altering this node.
            return SqlEmit.Instance.CreateMinute(ctx.Apply(Keyword));
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlMinute>
        {
            ///<remarks/>
            public Builder(SqlMinute origin = null)
                : base(origin)
            { }

            ///<remarks/>
            public override int TypeId
            {
                // Matches AstType, so a builder and the node it produces report the same type id.
                get { return SqlConstants.Minute; }
            }

            ///<remarks/>
            protected override SqlMinute BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    // Without an origin only Comments are supplied to SqlEmit; any
                    // ArgumentNullException it raises becomes the builder's missing-member
                    // exception.
                    return SqlEmit.Instance.Minute(Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    throw GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
