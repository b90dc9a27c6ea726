/*
 * Represents a default-value option whose child is either a keyword or a date literal, held in a
 * two-way Choice, and yields a default value expression from whichever alternative is present.
 * Validating internal constructors check that the choice holds a value, protected ones store it,
 * and copies and replacements are rebuilt through TdEmit. The nested builder keeps the current
 * choice plus an optional, lazily created choice builder, and building prefers that builder's
 * output when one exists. The serializer writes the choice with its own Serialize and restores it
 * with Choice.Read.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class TdDefaultOptionDate : SqlDefaultOption, ISqlDefaultValueOption
    {
        public const string NodeName = "DefaultOptionDate";
        public readonly Choice<SqlKeyword, SqlDateLiteral> Date;
        private static readonly Nil InitToken;

        public SqlExpr GetDefaultValueExpression()
        {
            // A keyword becomes a one-part name expression spelled like the keyword, while a date
            // literal is already an expression and is returned as it is.
            if (Date.HasValue1) return SqlEmit.Instance.SingleNameExpr((SqlIdent) Date.Value1.Text);
            return Date.Value2;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlKeyword, SqlDateLiteral> date)
        {
            // Only the held value is checked, so a choice whose Value is null is rejected
            // whichever alternative it names.
            string missing = date.Value == null ? "Date" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdDefaultOptionDate must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The default branch of the ternary is never taken, because MemberValidation throws
        /// instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDefaultOptionDate(Choice<SqlKeyword, SqlDateLiteral> date) : this(MemberValidation(date) ? date : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdDefaultOptionDate(Choice<SqlKeyword, SqlDateLiteral> date, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(date) ? date : default) { }

        /// <summary>
        /// No validation happens here, and the serializer relies on this to rebuild a node from
        /// whatever choice it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultOptionDate(Choice<SqlKeyword, SqlDateLiteral> date, int __filler) : base(0) {
            _ = InitToken;
            Date = date;
        }

        [ExcludeFromCodeCoverage]
        protected TdDefaultOptionDate(ref LocationInfo locationInfo, Choice<SqlKeyword, SqlDateLiteral> date) : base(ref locationInfo, false) {
            _ = InitToken;
            Date = date;
        }

        [ExcludeFromCodeCoverage]
        protected TdDefaultOptionDate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal TdDefaultOptionDate(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal TdDefaultOptionDate(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TdDefaultOptionDate(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.DefaultOptionDate; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The choice fills the slot itself with whichever alternative it holds.
            if (index == 0) return Date.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TdDefaultOptionDate, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public TdDefaultOptionDate Copy(Choice<SqlKeyword, SqlDateLiteral> date = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A date argument of kind Null means the current value is kept, so Copy() duplicates
            // the node and Copy(x) swaps in x. For example, copying a node that holds a keyword
            // while passing a literal yields a node that holds that literal.
            var copy = TdEmit.Instance.CreateDefaultOptionDate(date.Kind == ChoiceKind.Null ? Date : date);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context rewrites the choice as a whole, and a fresh node is built from the
            // result.
            return TdEmit.Instance.CreateDefaultOptionDate(ctx.Apply(Date));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        static TdDefaultOptionDate()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary> Type: TdDefaultOptionDate </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDefaultOptionDate, Builder>
        {
            protected override TdDefaultOptionDate CreateErrorNode(ref LocationInfo location)
            {
                return new TdDefaultOptionDate(ref location);
            }
            protected override TdDefaultOptionDate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDefaultOptionDate(text);
            }
            public override Builder CreateBuilder(TdDefaultOptionDate node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Type serializer that supports TdDefaultOptionDate</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDefaultOptionDate>
        {
            private const long uniqueKey = 639276723623578711;
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdDefaultOptionDate node, SerializerContext ctx)
            {
                // The choice serializes its own contents, and CreateObject reads them back with
                // the matching Choice.Read before calling the unvalidated filler constructor.
                node.Date.Serialize(ctx);
            }
            protected override TdDefaultOptionDate CreateObject(SerializerContext ctx)
            {
                return new TdDefaultOptionDate(Choice<SqlKeyword, SqlDateLiteral>.Read(ctx), 0);
            }
        }

        /// <summary> Builder for TdDefaultOptionDate </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDefaultOptionDate>
        {
            public Builder(TdDefaultOptionDate origin = default) : base(origin)
            {
                // Seeding from the origin lets the Date property report the node's current value
                // before any change is made.
                if (origin != default)
                {
                    date = origin.Date;
                }
            }
            public override int TypeId
            {
                get { return TdConstants.DefaultOptionDate; }
            }
            public ChoiceBuilder<SqlKeyword, SqlDateLiteral> DateBuilder
            {
                // The choice builder is created from the current date only when first requested,
                // and it stays cached until Date is assigned.
                get { return dateBuilder ?? (dateBuilder = CreateChoiceBuilder(date)); }
            }
            private Choice<SqlKeyword, SqlDateLiteral> date;
            private ChoiceBuilder<SqlKeyword, SqlDateLiteral> dateBuilder;
            public Choice<SqlKeyword, SqlDateLiteral> Date
            {
                get { return date; }
                set
                {
                    // A null value is refused only when the builder has no origin; builders seeded
                    // from a node accept it.
                    if (Origin == default && value.Value == default)
                        throw new ArgumentNullException("value", "Date value can't be null.");
                    date = value;
                    SetModified();
                    // Dropping the cached choice builder makes the assigned value win over any
                    // earlier builder edits at build time.
                    dateBuilder = default;
                }
            }
            protected override TdDefaultOptionDate BuildImpl()
            {
                if (Origin != default)
                {
                    var origin = Origin;
                    // Building the choice builder also stores its result in the date field, so the
                    // builder's Date reflects what was built. If date is of kind Null, Copy keeps
                    // the origin's date.
                    var date = dateBuilder != default ? (this.date = dateBuilder.Build()) : this.date;
                    return origin.Copy(date, CopyTrackerToken);
                }
                try
                {
                    var emit = TdEmit.Instance;
                    var date = dateBuilder != default ? (this.date = dateBuilder.Build()) : this.date;
                    // A missing date surfaces from the emitter as ArgumentNullException and is
                    // rethrown as the builder's missing-member exception.
                    return emit.DefaultOptionDate(date);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
