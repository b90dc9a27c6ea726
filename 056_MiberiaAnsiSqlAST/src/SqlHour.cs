/*
 * Represents an hour field keyword as a syntax node whose single child is the SqlKeyword, also
 * exposed as Hour. New nodes come from SqlEmit.Instance, which Copy, Replace and Builder.BuildImpl
 * all call. The nested factory supplies error nodes and builders, and the exported Serializer
 * writes and restores the one child. Constructors that take a keyword from callers run
 * MemberValidation inside their initializer, so a null keyword throws before the base constructor
 * runs.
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

    public class SqlHour : SqlNonSecondPrimaryDatetimeFieldKeyword
    {
        ///<remarks/>
        public const string NodeName = "Hour";

        static Factory42 factory;

        /// <summary>
        /// Returned by Serializer.Key; it differs from the constants declared by SqlMinute,
        /// SqlQuarter and SqlWeek.
        /// </summary>
        const long uniqueKey = 636939570660064218;

        ///<remarks/>
        public SqlKeyword Hour { get { return Keyword; } }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        internal SqlHour(SqlKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// Returns true or throws, never false, so the conditional in the constructor initializers
        /// always passes the keyword through; its job is to run the null check before base.
        /// Example: a null keyword gives ArgumentNullException with parameter name "Keyword". The
        /// one-argument constructor passes an extra int so the call reaches the protected overload
        /// rather than itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword keyword)
        {
            string parameterName =
                keyword == (SqlKeyword)null ? "Keyword" :
                null;

            if (parameterName != null)
                throw new ArgumentNullException(parameterName, "SqlHour must not contain null members.");

            return true;
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlHour(SqlKeyword keyword, int __filler)
            : base(keyword, 0)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        internal SqlHour(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlHour(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, keyword)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlHour(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected internal SqlHour(Sequence<PlainAtom> text)
            : base(text)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected internal SqlHour(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected SqlHour(PlainAtom node)
            : base(node)
        { }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.Hour;
            }
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only child, in line with SlotCount of 1; any other index, negative
            // ones included, throws ArgumentException.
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
        public new static Factory<SqlHour, Builder> Factory
        {
            // Creates Factory42 on the first read, then returns that same instance.
            get { return factory ?? (factory = new Factory42()); }
        }

        [ExcludeFromCodeCoverage]
        class Factory42 : Factory<SqlHour, Builder>
        {
            protected override SqlHour CreateErrorNode(ref LocationInfo location)
            {
                return new SqlHour(ref location);
            }
            protected override SqlHour CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlHour(text);
            }

            ///<remarks/>
            public override Builder CreateBuilder(SqlHour node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so a MEF container can discover it. WriteChildren and
        /// CreateObject must stay in step: exactly one child is written and exactly one is read
        /// back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlHour>
        {
            ///<remarks/>
            public override long Key
            {
                get { return uniqueKey; }
            }

            ///<remarks/>
            protected override void WriteChildren(SqlHour node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            ///<remarks/>
            protected override SqlHour CreateObject(SerializerContext ctx)
            {
                // Casts the read child to SqlKeyword and uses the int overload, so
                // MemberValidation does not run on the value read here.
                return new SqlHour((SqlKeyword)ctx.Read(), 0);
            }
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override SqlNonSecondPrimaryDatetimeFieldKeyword CopyNonSecondPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Each typed copy hook of the base hierarchy forwards to Copy, so copying through any
            // of those base types still yields an SqlHour.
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
        public new SqlHour Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy shares this node's Keyword reference and is then linked to this node by
            // TrackCopy; trackerTokenSource defaults to null.
            var node = SqlEmit.Instance.CreateHour(Keyword);

            TrackCopy(node, trackerTokenSource);

            return node;
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateHour(ctx.Apply(Keyword));
        }

        ///<remarks/>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlHour>
        {
            ///<remarks/>
            public Builder(SqlHour origin = null)
                : base(origin)
            { }

            ///<remarks/>
            public override int TypeId
            {
                get { return SqlConstants.Hour; }
            }

            ///<remarks/>
            protected override SqlHour BuildImpl()
            {
                // A builder created from an existing node just copies it with the builder's
                // tracker token.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    // With no origin the node is built from Comments alone; an
                    // ArgumentNullException from SqlEmit is rethrown as the builder's
                    // missing-member exception.
                    return SqlEmit.Instance.Hour(Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    throw GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
