/*
 * Represents a syntax-tree node made of a keyword, an opening punctuator, a comma-separated
 * sequence of semantic-table entries and a closing punctuator. The public-facing constructors
 * check all four members for null before assigning them, while the error constructors build
 * placeholder nodes from a location or raw text. GetSlot and SlotCount expose the four children by
 * index. Copy, Replace and the nested Builder produce new nodes through SfEmit, and the nested
 * Serializer writes and reads the children in slot order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfDcmSemanticTables : SfDcmClause
    {
        /// <summary>
        /// The fields are readonly and set only in constructors, so any change means building a new
        /// node through Copy, Replace or Builder.
        /// </summary>
        public readonly SqlKeyword Tables;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SfDcmSemanticTable, SqlComma> Entries;
        public readonly SqlPunctuator Rpar;
    }

    [ExcludeFromCodeCoverage]
    public partial class SfDcmSemanticTables
    {
        public const string NodeName = "DcmSemanticTables";
        static NodeFactory factory = null;
        const long uniqueKey = 639300328274235411;

        /// <summary>
        /// MemberValidation runs as an argument of the this(...) call because no statement can come
        /// before a constructor chain. It either throws or passes tables through unchanged, and the
        /// trailing 0 selects the overload that assigns the fields.
        /// </summary>
        internal SfDcmSemanticTables(SqlKeyword tables, SqlPunctuator lpar, Sequence<SfDcmSemanticTable, SqlComma> entries, SqlPunctuator rpar) : this(MemberValidation(tables, lpar, entries, rpar) ? tables : null, lpar, entries, rpar, 0) { }
        static bool MemberValidation(SqlKeyword tables, SqlPunctuator lpar, Sequence<SfDcmSemanticTable, SqlComma> entries, SqlPunctuator rpar)
        {
            // Members are checked in field order, so if both lpar and rpar are null the exception
            // names "Lpar".
            var argName =
        tables == null ? "Tables" :
        lpar == null ? "Lpar" :
        entries == null ? "Entries" :
        rpar == null ? "Rpar" :
            null;
            if (argName != null) { throw new ArgumentNullException(argName, "SfDcmSemanticTables must not contain null members."); }
            return true;
        }
        /// <summary>
        /// The __filler parameter only gives this overload a distinct signature. It does no null
        /// checks, which is why the Serializer can call it with members exactly as read.
        /// </summary>
        protected SfDcmSemanticTables(SqlKeyword tables, SqlPunctuator lpar, Sequence<SfDcmSemanticTable, SqlComma> entries, SqlPunctuator rpar, int __filler) : base(0) { Tables = tables; Lpar = lpar; Entries = entries; Rpar = rpar; }

        internal SfDcmSemanticTables(SqlKeyword tables, SqlPunctuator lpar, Sequence<SfDcmSemanticTable, SqlComma> entries, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tables, lpar, entries, rpar) ? tables : null, lpar, entries, rpar) { }

        protected SfDcmSemanticTables(ref LocationInfo locationInfo, SqlKeyword tables, SqlPunctuator lpar, Sequence<SfDcmSemanticTable, SqlComma> entries, SqlPunctuator rpar) : base(ref locationInfo, false) { Tables = tables; Lpar = lpar; Entries = entries; Rpar = rpar; }

        /// <summary>
        /// The error-node constructors leave all four fields null, so code that reads Tables or
        /// Entries on such a node must expect null.
        /// </summary>
        protected SfDcmSemanticTables(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        protected internal SfDcmSemanticTables(Sequence<PlainAtom> text) : base(text) { }

        protected internal SfDcmSemanticTables(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected SfDcmSemanticTables(PlainAtom node) : base(node) { }

        protected override int AstType { get { return SfConstants.DcmSemanticTables; } }

        /// <summary>
        /// Slot indexes 0 to 3 follow field order and must match SlotCount. Entries fills the slot
        /// through the sequence's own Fill, and any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Tables);
                case 1: return slot.Fill(Lpar);
                case 2: return Entries.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        public static Factory<SfDcmSemanticTables, Builder> Factory { get { { return factory ?? (factory = new NodeFactory()); } } }
        /// <summary>
        /// Only entries can be swapped; passing null keeps the current sequence, and TrackCopy
        /// links the new node to this one.
        /// </summary>
        public SfDcmSemanticTables Copy(Sequence<SfDcmSemanticTable, SqlComma> entries = null, ICopyTrackerTokenSource trackerTokenSource = null) { var node = SfEmit.Instance.CreateDcmSemanticTables(this.Tables, this.Lpar, entries ?? this.Entries, this.Rpar); this.TrackCopy(node, trackerTokenSource); return node; }
        protected override Compound Replace(ReplacerContext ctx) { return SfEmit.Instance.CreateDcmSemanticTables(ctx.Apply<SqlKeyword>(this.Tables), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SfDcmSemanticTable, SqlComma>(this.Entries), ctx.Apply<SqlPunctuator>(this.Rpar)); }

        class NodeFactory : Factory<SfDcmSemanticTables, Builder>
        {
            protected override SfDcmSemanticTables CreateErrorNode(ref LocationInfo location) { return new SfDcmSemanticTables(ref location); }
            protected override SfDcmSemanticTables CreateErrorNode(Sequence<PlainAtom> text) { return new SfDcmSemanticTables(text); }

            public override Builder CreateBuilder(SfDcmSemanticTables node) { return new Builder(node); }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDcmSemanticTables>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order must match the read order in CreateObject, or deserialized nodes get
            /// their children in the wrong fields.
            /// </summary>
            protected override void WriteChildren(SfDcmSemanticTables node, SerializerContext ctx) { ctx.Write<SqlKeyword>(node.Tables); ctx.Write<SqlPunctuator>(node.Lpar); node.Entries.Serialize<SfDcmSemanticTable, SqlComma>(ctx); ctx.Write<SqlPunctuator>(node.Rpar); }
            protected override SfDcmSemanticTables CreateObject(SerializerContext ctx) { return new SfDcmSemanticTables((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SfDcmSemanticTable, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0); }
        }
    }

    partial class SfDcmSemanticTables
    {
        public class Builder : CompoundBuilder<SfDcmSemanticTables>
        {
            /// <summary>
            /// Only entries is taken from the origin; the other members come from the origin again
            /// when Copy runs at build time.
            /// </summary>
            public Builder(SfDcmSemanticTables origin = null) : base(origin) { if (origin != null) { entries = origin.Entries; } }
            public override int TypeId { get { return SfConstants.DcmSemanticTables; } }

            Sequence<SfDcmSemanticTable, SqlComma> entries = null;
            SequenceBuilder<SfDcmSemanticTable, SqlComma> entriesBuilder = null;

            public SequenceBuilder<SfDcmSemanticTable, SqlComma> EntriesBuilder { get { return entriesBuilder ?? (entriesBuilder = this.CreateSequenceBuilder<SfDcmSemanticTable, SqlComma>(entries)); } }

            public Sequence<SfDcmSemanticTable, SqlComma> Entries
            {
                get { return entries; }
                // Assigning Entries drops any existing EntriesBuilder, so edits made through that
                // builder before the assignment are discarded.
                set { entries = value; SetModified(); entriesBuilder = null; }
            }

            protected override SfDcmSemanticTables BuildImpl()
            {
                // A builder's result wins over the entries field. Without an origin, a fresh node
                // is emitted with the collected Comments, and an ArgumentNullException is
                // rewrapped by GetMissingMemberException.
                if (Origin != null) { return Origin.Copy(entriesBuilder?.Build() ?? entries, CopyTrackerToken); }
                try { return SfEmit.Instance.DcmSemanticTables(entriesBuilder?.Build() ?? entries, Comments); }
                catch (System.ArgumentNullException x) { throw GetMissingMemberException(x); }
            }
        }
    }
}
