/*
 * Supplies construction, serialization, slot access, copying and building for TdPeriodType, a node
 * of a keyword, two punctuators and a SqlDateTimeType between them. The internal constructors
 * check all four members for null before chaining to protected constructors that only assign them,
 * while the serializer and the error paths use overloads that skip the check. GetSlot and
 * SlotCount expose the members in source order, Period, Lpar, DateTime, Rpar, and the serializer
 * uses that same order. Copy, Replace and the Builder make new nodes through TdEmit, and the
 * Builder lets only DateTime change, keeping the keyword and parentheses.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdPeriodType
    {
        /// <summary>
        /// Writes the four members in source order and reads them back in that same order; a change
        /// to the order in one method alone would make the casts in CreateObject fail or pick the
        /// wrong member.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdPeriodType>
        {
            /// <summary>
            /// Returns the uniqueKey constant declared further down in this class.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdPeriodType node, SerializerContext ctx)
            {
                ctx.Write(node.Period);
                ctx.Write(node.Lpar);
                ctx.Write(node.DateTime);
                ctx.Write(node.Rpar);
            }
            protected override TdPeriodType CreateObject(SerializerContext ctx)
            {
                // Uses the overload with the int filler, so deserialization skips
                // MemberValidation.
                return new TdPeriodType((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlDateTimeType)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Set by the static constructor from TdLanguageServices.InitToken, so the
        /// TdLanguageServices type initializer has run before any TdPeriodType exists; each
        /// instance constructor reads it with a discard.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        static TdPeriodType()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        /// <summary>
        /// Validation is folded into a conditional because a constructor initializer can hold only
        /// an expression; MemberValidation throws or returns true, so period is always passed
        /// through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdPeriodType(SqlKeyword period, SqlPunctuator lpar, SqlDateTimeType dateTime, SqlPunctuator rpar)
            : this(MemberValidation(period, lpar, dateTime, rpar) ? period : default(SqlKeyword), lpar, dateTime, rpar, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword period, SqlPunctuator lpar, SqlDateTimeType dateTime, SqlPunctuator rpar)
        {
            // Checks run Period, Lpar, DateTime, Rpar and stop at the first null; with Lpar and
            // DateTime both null the exception names "Lpar".
            string paramName = period == null ? "Period" : lpar == null ? "Lpar" : dateTime == null ? "DateTime" : rpar == null ? "Rpar" : null;
            if (paramName != null) throw new System.ArgumentNullException(paramName, "TdPeriodType must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only tells this overload apart; it assigns all four members unchecked
        /// and calls base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdPeriodType(SqlKeyword period, SqlPunctuator lpar, SqlDateTimeType dateTime, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Period = period;
            this.Lpar = lpar;
            this.DateTime = dateTime;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Runs the same four-member validation but keeps the source location and passes isError as
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdPeriodType(SqlKeyword period, SqlPunctuator lpar, SqlDateTimeType dateTime, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(period, lpar, dateTime, rpar) ? period : default(SqlKeyword), lpar, dateTime, rpar) {}

        [ExcludeFromCodeCoverage]
        protected TdPeriodType(ref LocationInfo locationInfo, SqlKeyword period, SqlPunctuator lpar, SqlDateTimeType dateTime, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Period = period;
            this.Lpar = lpar;
            this.DateTime = dateTime;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructors like this one and the next three assign no member, so all four
        /// fields stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdPeriodType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        
        [ExcludeFromCodeCoverage]
        protected internal TdPeriodType(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Passes isError as true; NodeFactory builds location-based error nodes through this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdPeriodType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TdPeriodType(PlainAtom node) : base(node) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.PeriodType; } }
        /// <summary>
        /// Indexes 0 to 3 map to Period, Lpar, DateTime, Rpar; any other index throws, and
        /// SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(this.Period);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.DateTime);
                case 3: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }
        static NodeFactory factory;
        const long uniqueKey = 639276723624386953L;
        [ExcludeFromCodeCoverage]
        public static Factory<TdPeriodType, Builder> Factory
        {
            // Creates the NodeFactory on the first read and returns the same one afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Period, Lpar and Rpar always come from this node; only DateTime can be swapped, and null
        /// keeps the current one. TrackCopy then records the result against this node with the
        /// given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdPeriodType Copy(SqlDateTimeType dateTime = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreatePeriodType(this.Period, this.Lpar, dateTime ?? this.DateTime, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreatePeriodType(ctx.Apply(this.Period), ctx.Apply(this.Lpar), ctx.Apply(this.DateTime), ctx.Apply(this.Rpar));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdPeriodType, Builder>
        {
            protected override TdPeriodType CreateErrorNode(ref LocationInfo location)
            {
                return new TdPeriodType(ref location);
            }
            protected override TdPeriodType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdPeriodType(text);
            }
            public override Builder CreateBuilder(TdPeriodType node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Only DateTime can be set here; the keyword and parentheses come from Origin when copying
        /// and are otherwise left to TdEmit.PeriodType.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdPeriodType>
        {
            BaseBuilder.Member<SqlDateTimeType> dateTime;
            public Builder(TdPeriodType origin = null)
                : base((origin))
            {
                // Seeding from the origin means a builder that is never changed rebuilds a node
                // with the same DateTime.
                if (origin != null)
                    this.dateTime.Value = origin.DateTime;
            }
            public override int TypeId { get { return TdConstants.PeriodType; } }
            
            public SqlDateTimeType DateTime {
                get { return this.dateTime.Value; }
                // Null is refused at assignment, so this setter can never store a null DateTime.
                set { this.dateTime.SetValue(value ?? throw new ArgumentNullException("value", "DateTime value can't be null."), this); }
            }
            public TBuilder GetDateTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDateTimeType where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDateTimeType, TNode, TBuilder>(factory, ref this.dateTime); }
            public void SetDateTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDateTimeType { this.dateTime.SetBuilder(builder, this); }

            /// <summary>
            /// The lambda returns the dateTime field by reference, so the proxy works on this
            /// builder's own field.
            /// </summary>
            public MemberProxy<SqlDateTimeType> GetDateTimeSlot() { return BaseBuilder.CreateMemberProxy<Builder, SqlDateTimeType>(this, builder => ref builder.dateTime); }

            /// <summary>
            /// With an Origin, Copy keeps its keyword and parentheses and uses the builder's
            /// current DateTime and CopyTrackerToken. Otherwise TdEmit builds the node with the
            /// builder's comments, and any ArgumentNullException it raises is rethrown as the
            /// exception GetMissingMemberException makes from it.
            /// </summary>
            protected override TdPeriodType BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(dateTime.GetValue(), CopyTrackerToken);
                }
                try 
                {
                    return TdEmit.Instance.PeriodType(this.dateTime.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
