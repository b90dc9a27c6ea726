/*
 * Represents a T-SQL date/time data type as a syntax tree node with exactly one child, the
 * SqlDateTime it wraps. The public-facing constructors validate that child before chaining to the
 * base class, while the error-node constructors build from a location or raw text instead. GetSlot
 * and SlotCount expose the child as slot 0. Copy and Replace rebuild the node through TSqlEmit.
 * The nested Builder gathers the child and builds either a copy of its origin or a new node, and
 * the Serializer writes and reads that same single child.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    [CategoryAttribute("Data Type", true, false)]
    public class TSqlDateTimeType : SqlDateTimeType, ITSqlAst, IDynamicGrammarElement
    {
        public const string NodeName = "DateTimeType";
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        static NodeFactory factory;

        public override IEnumerable<string> Names { get { yield return String.Empty; } }

        /// <summary>
        /// Returned as the Serializer's Key, identifying this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723842638117L;

        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return GetName(NameFormat.Simple);
        }

        public override string GetName(NameFormat format)
        {
            // Treats the child as TSqlDateTimes and takes the enum name of its alias kind,
            // upper-cased; GetGrammarElement returns the same text.
            return ((TSqlDateTime)(DateTime as TSqlDateTimes).Alias.Kind).ToString().ToUpper();
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDateTimeType(SqlDateTime dateTime)
            : this(MemberValidation(dateTime) ? dateTime : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDateTime dateTime)
        {
            // The name of the missing member becomes the exception's parameter name.
            string missing = dateTime == null ? "DateTime" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TSqlDateTimeType must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDateTimeType(SqlDateTime dateTime, int __filler)
            : base(dateTime, 0)
        {
            // Reading the static field makes sure its initializer, which reads
            // TSqlLanguageServices.InitToken, has run; the discard keeps the read without using
            // the value.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDateTimeType(SqlDateTime dateTime, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dateTime) ? dateTime : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDateTimeType(ref LocationInfo locationInfo, SqlDateTime dateTime)
            : base(ref locationInfo, dateTime)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDateTimeType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlDateTimeType(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlDateTimeType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDateTimeType(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.DateTimeType; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                // Slot 0 is the only child, which matches SlotCount of 1; any other index throws.
                return slot.Fill((ICompound)DateTime);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDateTimeType, Builder> Factory
        {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TSqlDateTimeType Copy(SqlDateTime dateTime = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null dateTime keeps the current child; TrackCopy then links the copy to this node
            // through the optional tracker token source.
            TSqlDateTimeType copy = TSqlEmit.Instance.CreateDateTimeType(dateTime ?? DateTime);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the child, and a new node is built around the
            // result.
            return TSqlEmit.Instance.CreateDateTimeType(ctx.Apply<SqlDateTime>(DateTime));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDateTimeType, Builder>
        {
            /// <summary>
            /// The Factory base uses these to build error nodes from a location or from raw text.
            /// </summary>
            protected override TSqlDateTimeType CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDateTimeType(ref location);
            }

            protected override TSqlDateTimeType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDateTimeType(text);
            }

            public override Builder CreateBuilder(TSqlDateTimeType node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlDateTimeType>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlDateTimeType node, SerializerContext ctx)
            {
                // Writes the one child; CreateObject must read it back in the same order.
                ctx.Write<SqlDateTime>(node.DateTime);
            }

            protected override TSqlDateTimeType CreateObject(SerializerContext ctx)
            {
                // Uses the constructor that takes an int, which skips MemberValidation and passes
                // the child straight to the base class.
                return new TSqlDateTimeType((SqlDateTime)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDateTimeType>
        {
            private BaseBuilder.Member<SqlDateTime> dateTime;

            public Builder(TSqlDateTimeType origin = null)
                : base(origin)
            {
                // Building from an existing node seeds the member with that node's child, so
                // unchanged builds reproduce it.
                if (origin != null)
                {
                    dateTime.Value = origin.DateTime;
                }
            }

            public override int TypeId { get { return TSqlConstants.DateTimeType; } }

            public SqlDateTime DateTime
            {
                get { return dateTime.Value; }
                // Null is refused here, so a missing child can only come from never setting it.
                set { dateTime.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DateTime value can't be null."), this); }
            }

            public TBuilder GetDateTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDateTime
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member field is passed by ref so the child builder it returns is stored in
                // this builder's own member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDateTime, TNode, TBuilder>(factory, ref dateTime);
            }

            public void SetDateTimeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDateTime
            {
                dateTime.SetBuilder((IAstBuilder<SqlDateTime>)builder, this);
            }

            public MemberProxy<SqlDateTime> GetDateTimeSlot()
            {
                // The ref-returning lambda lets the proxy read and write the dateTime field of
                // whichever builder it is given.
                return BaseBuilder.CreateMemberProxy<Builder, SqlDateTime>(this, (Builder builder) => ref builder.dateTime);
            }

            protected override TSqlDateTimeType BuildImpl()
            {
                // With an origin, the result is a tracked copy of it using the current member
                // value; without one, a fresh node is emitted.
                if (Origin != null)
                {
                    return Origin.Copy(dateTime.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.DateTimeType(dateTime.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from an unset child is wrapped as this builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
