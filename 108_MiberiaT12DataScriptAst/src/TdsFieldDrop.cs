/*
 * Models a drop statement with three required keywords: the drop keyword, a leading-or-trailing
 * keyword and a nulls-or-blanks keyword. These may be followed by an optional and keyword and
 * optional second leading-or-trailing and nulls-or-blanks keywords. The six children sit in
 * readonly fields and are exposed in that order through GetSlot, written in that order by the
 * Serializer and rebuilt in that order by Replace. The Builder works with keyword kinds instead of
 * nodes and feeds them into Copy or TdsEmit. The Should properties combine both
 * leading-or-trailing positions to say which drop is requested.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFieldDrop : TdsStat
    {
        /// <summary>
        /// Only the three required children are null-checked, and the three Option values pass
        /// through whether empty or not.
        /// </summary>
        internal TdsFieldDrop(TdsKeyword drop, TdsLeadingOrTrailingKeyword leadingOrTrailing, TdsNullsOrBlanksKeyword nullsOrBlanks, Option<TdsKeyword> and, Option<TdsLeadingOrTrailingKeyword> leadingOrTrailingOptional, Option<TdsNullsOrBlanksKeyword> nullsOrBlanksOptional) :
            this(MemberValidation(drop, leadingOrTrailing, nullsOrBlanks) ? drop : null, leadingOrTrailing, nullsOrBlanks, and, leadingOrTrailingOptional, nullsOrBlanksOptional, 0)
        {

        }

        private static bool MemberValidation(TdsKeyword drop, TdsLeadingOrTrailingKeyword leadingOrTrailing, TdsNullsOrBlanksKeyword nullsOrBlanks)
        {
            var argName = drop == null ? "Drop" : leadingOrTrailing == null ? "LeadingOrTrailing" : nullsOrBlanks == null ? "NullsOrBlanks" : null;
            if (argName != null) { throw new ArgumentNullException(argName, "TdsFieldDrop must not contain null members."); }
            return true;
        }

        /// <summary>
        /// This overload does no validation and the Serializer uses it; the trailing int only keeps
        /// its signature distinct from the validating constructor.
        /// </summary>
        protected TdsFieldDrop(TdsKeyword drop, TdsLeadingOrTrailingKeyword leadingOrTrailing, TdsNullsOrBlanksKeyword nullsOrBlanks, Option<TdsKeyword> and, Option<TdsLeadingOrTrailingKeyword> leadingOrTrailingOptional, Option<TdsNullsOrBlanksKeyword> nullsOrBlanksOptional, int __filler) : base(0)
        {
            this.Drop = drop;
            this.LeadingOrTrailing = leadingOrTrailing;
            this.NullsOrBlanks = nullsOrBlanks;
            this.And = and;
            this.LeadingOrTrailingOptional = leadingOrTrailingOptional;
            this.NullsOrBlanksOptional = nullsOrBlanksOptional;
        }

        internal TdsFieldDrop(TdsKeyword drop, TdsLeadingOrTrailingKeyword leadingOrTrailing, TdsNullsOrBlanksKeyword nullsOrBlanks, Option<TdsKeyword> and, Option<TdsLeadingOrTrailingKeyword> leadingOrTrailingOptional, Option<TdsNullsOrBlanksKeyword> nullsOrBlanksOptional, ref LocationInfo locationInfo) :
            this(
                ref locationInfo, 
                MemberValidation(drop, leadingOrTrailing, nullsOrBlanks) ? drop : null, leadingOrTrailing, nullsOrBlanks, and, leadingOrTrailingOptional, nullsOrBlanksOptional)
        {
            
        }

        protected TdsFieldDrop(ref LocationInfo locationInfo, TdsKeyword drop, TdsLeadingOrTrailingKeyword leadingOrTrailing, TdsNullsOrBlanksKeyword nullsOrBlanks, Option<TdsKeyword> and, Option<TdsLeadingOrTrailingKeyword> leadingOrTrailingOptional, Option<TdsNullsOrBlanksKeyword> nullsOrBlanksOptional) : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.LeadingOrTrailing = leadingOrTrailing;
            this.NullsOrBlanks = nullsOrBlanks;
            this.And = and;
            this.LeadingOrTrailingOptional = leadingOrTrailingOptional;
            this.NullsOrBlanksOptional = nullsOrBlanksOptional;
        }

        protected TdsFieldDrop(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected internal TdsFieldDrop(Sequence<PlainAtom> text) : base(text) { }
        protected internal TdsFieldDrop(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected TdsFieldDrop(PlainAtom node) : base(node) { }

        protected override int AstType { get { return TdsConstants.FieldDrop; } }

        /// <summary>
        /// Slots 0 to 2 are the required keywords, filled directly. Slots 3 to 5 delegate to each
        /// Option's own Fill, so an empty option is handled there. SlotCount must stay 6 to match
        /// these cases.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Drop);
                case 1: return slot.Fill(this.LeadingOrTrailing);
                case 2: return slot.Fill(this.NullsOrBlanks);
                case 3: return this.And.Fill(ref slot);
                case 4: return this.LeadingOrTrailingOptional.Fill(ref slot);
                case 5: return this.NullsOrBlanksOptional.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 6; } }

        public const string NodeName = "FieldDrop";
        private static NodeFactory factory;
        private class NodeFactory : Factory<TdsFieldDrop, Builder>
        {
            protected override TdsFieldDrop CreateErrorNode(ref LocationInfo location) { return new TdsFieldDrop(ref location); }
            protected override TdsFieldDrop CreateErrorNode(Sequence<PlainAtom> text) { return new TdsFieldDrop(text); }
            public override Builder CreateBuilder(TdsFieldDrop node) { return new Builder(node); }
        }
        public static Factory<TdsFieldDrop, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        private const long uniqueKey = 639276723738874535L;

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFieldDrop>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdsFieldDrop node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.LeadingOrTrailing);
                ctx.Write(node.NullsOrBlanks);
                node.And.Serialize(ctx);
                node.LeadingOrTrailingOptional.Serialize(ctx);
                node.NullsOrBlanksOptional.Serialize(ctx);
            }

            protected override TdsFieldDrop CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads three nodes and then three options in exactly the order WriteChildren
                // wrote them, so reordering either side breaks round-tripping.
                return new TdsFieldDrop((TdsKeyword)ctx.Read(), (TdsLeadingOrTrailingKeyword)ctx.Read(), (TdsNullsOrBlanksKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsLeadingOrTrailingKeyword>.Read(ctx), Option<TdsNullsOrBlanksKeyword>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFieldDrop>
        {
            /// <summary>
            /// The builder keeps keyword kinds, not nodes. The two required kinds are plain enums,
            /// and the three optional ones are nullable, where null means no change or no value.
            /// </summary>
            private LeadingOrTrailingKeyword leadingOrTrailing;
            private NullsOrBlanksKeyword nullsOrBlanks;
            private bool? and;
            private LeadingOrTrailingKeyword? leadingOrTrailingOptional;
            private NullsOrBlanksKeyword? nullsOrBlanksOptional;

            public Builder(TdsFieldDrop origin = null) : base(origin) {
                if (origin != null)
                    {
                    // Each keyword node's Kind is cast to the matching enum so the node can be
                    // rebuilt from it later.
                    leadingOrTrailing = (LeadingOrTrailingKeyword)origin.LeadingOrTrailing.Kind;
                    nullsOrBlanks = (NullsOrBlanksKeyword)origin.NullsOrBlanks.Kind;
                    // This is set to true only when the origin had the and keyword; otherwise it
                    // stays null, which Copy reads as keeping the origin's And.
                    if (origin.And.HasValue) { and = origin.And.HasValue; }
                    if (origin.LeadingOrTrailingOptional.HasValue) { leadingOrTrailingOptional = (LeadingOrTrailingKeyword)origin.LeadingOrTrailingOptional.Value.Kind; }
                    if (origin.NullsOrBlanksOptional.HasValue) { nullsOrBlanksOptional = (NullsOrBlanksKeyword)origin.NullsOrBlanksOptional.Value.Kind; }
                    }
            }
            public override int TypeId { get { return TdsConstants.FieldDrop; } }

            protected override TdsFieldDrop BuildImpl()
            {
                // The two required kinds are non-nullable fields, so they always reach Copy with a
                // value, and Copy then always emits fresh LeadingOrTrailing and NullsOrBlanks
                // keywords. The nullable ones keep the origin's children when null. Without an
                // origin, any ArgumentNullException from TdsEmit is rethrown through
                // GetMissingMemberException.
                if (base.Origin != null) { return base.Origin.Copy(leadingOrTrailing, nullsOrBlanks, and, leadingOrTrailingOptional, nullsOrBlanksOptional, base.CopyTrackerToken); }
                try { return TdsEmit.Instance.FieldDrop(leadingOrTrailing, nullsOrBlanks, and, leadingOrTrailingOptional, nullsOrBlanksOptional, this.Comments); }
                catch (ArgumentNullException ex) { throw base.GetMissingMemberException(ex); }
            }
            public LeadingOrTrailingKeyword LeadingOrTrailing { get { return leadingOrTrailing; } set { var origin = Origin; leadingOrTrailing = value; SetModified(); } }
            public NullsOrBlanksKeyword NullsOrBlanks { get { return nullsOrBlanks; } set { var origin = Origin; nullsOrBlanks = value; SetModified(); } }
            /// <summary>
            /// Setting false makes the build produce an empty And option, true produces the and
            /// keyword, and null keeps the origin's value when there is one.
            /// </summary>
            public bool? And { get { return and; } set { and = value; SetModified(); } }
            public LeadingOrTrailingKeyword? LeadingOrTrailingOptional { get { return leadingOrTrailingOptional; } set { leadingOrTrailingOptional = value; SetModified(); } }
            public NullsOrBlanksKeyword? NullsOrBlanksOptional { get { return nullsOrBlanksOptional; } set { nullsOrBlanksOptional = value; SetModified(); } }
        }

        /// <summary>
        /// True when either leading-or-trailing position holds Leading. For an empty optional, ?.
        /// yields null when Value is null, and the comparison is then false. For example, Trailing
        /// followed by an optional Leading gives true.
        /// </summary>
        public bool ShouldDropLeadingBlanks { get { return LeadingOrTrailing.Kind == Miberia.T12Data.Script.Ast.Keyword.Leading || LeadingOrTrailingOptional.Value?.Kind == Miberia.T12Data.Script.Ast.Keyword.Leading; } }

        /// <summary>
        /// The same two-position check as above, made against Trailing; with Leading alone in the
        /// first position and no optional one, this is false.
        /// </summary>
        public bool ShouldDropTrailingNulls { get { return LeadingOrTrailing.Kind == Miberia.T12Data.Script.Ast.Keyword.Trailing || LeadingOrTrailingOptional.Value?.Kind == Miberia.T12Data.Script.Ast.Keyword.Trailing; } }

        /// <summary>
        /// This is true only when the two positions together cover Leading and Trailing, for
        /// example Leading then Trailing, since one keyword cannot be both.
        /// </summary>
        public bool ShouldDropLeadingTrailing { get { return ShouldDropLeadingBlanks && ShouldDropTrailingNulls; } }

        public readonly TdsKeyword Drop;
        public readonly TdsLeadingOrTrailingKeyword LeadingOrTrailing;
        public readonly TdsNullsOrBlanksKeyword NullsOrBlanks;
        public readonly Option<TdsKeyword> And;
        public readonly Option<TdsLeadingOrTrailingKeyword> LeadingOrTrailingOptional;
        public readonly Option<TdsNullsOrBlanksKeyword> NullsOrBlanksOptional;

        /// <summary>
        /// A null argument keeps the current child and a value replaces it, while Drop is always
        /// reused from this node. For example, Copy(and: false) keeps the three required keywords
        /// and sets And to Option.Empty. Copy(and: true) wraps Keyword.And as the And child, and
        /// Copy() with no arguments rebuilds from the existing children only.
        /// </summary>
        public TdsFieldDrop Copy(LeadingOrTrailingKeyword? leadingOrTrailing = null, NullsOrBlanksKeyword? nullsOrBlanks = null, bool? and = null, LeadingOrTrailingKeyword? leadingOrTrailingOptional = null, NullsOrBlanksKeyword? nullsOrBlanksOptional = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateFieldDrop(this.Drop, leadingOrTrailing.HasValue ? TdsEmit.Instance.LeadingOrTrailingKeyword((LeadingOrTrailingKeyword)leadingOrTrailing) : this.LeadingOrTrailing, nullsOrBlanks.HasValue ? TdsEmit.Instance.NullsOrBlanksKeyword((NullsOrBlanksKeyword)nullsOrBlanks) : this.NullsOrBlanks, and.HasValue ? (and == true ? (Option<TdsKeyword>)(TdsKeyword)Keyword.And : (Option<TdsKeyword>)Option.Empty) : this.And, leadingOrTrailingOptional.HasValue ? (Option<TdsLeadingOrTrailingKeyword>)(TdsLeadingOrTrailingKeyword)(LeadingOrTrailingKeyword)leadingOrTrailingOptional : this.LeadingOrTrailingOptional, nullsOrBlanksOptional.HasValue ? (Option<TdsNullsOrBlanksKeyword>)(TdsNullsOrBlanksKeyword)(NullsOrBlanksKeyword)nullsOrBlanksOptional : this.NullsOrBlanksOptional);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs each of the six children, options included, through ctx.Apply in slot order and
        /// builds a new node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) { return TdsEmit.Instance.CreateFieldDrop(ctx.Apply(this.Drop), ctx.Apply(this.LeadingOrTrailing), ctx.Apply(this.NullsOrBlanks), ctx.Apply(this.And), ctx.Apply(this.LeadingOrTrailingOptional), ctx.Apply(this.NullsOrBlanksOptional)); }
    }
}
