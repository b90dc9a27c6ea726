/*
 * A journal option as an AST node with three ordered children: an optional journal keyword value,
 * an optional BEFORE keyword and a required TdKeyword. Only the required keyword is validated, so
 * either optional part may be empty. The nested Builder holds the optional parts in editable form,
 * with the BEFORE keyword reduced to a nullable flag. BuildImpl passes them either to Copy on an
 * existing node or to TdEmit.Instance for a new one. The serializer writes and reads the three
 * children in slot order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdJournal : TdOption
    {
        public readonly Option<TdAfterJournalValuesEnums> JournalKeyword;
        public readonly Option<SqlKeyword> Before;
        public readonly TdKeyword Journal;
        public const string NodeName = "Journal";

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword journal)
        {
            string memberWithNull = null;
            if(journal == null) memberWithNull = NodeName;
            if(memberWithNull != null) throw new ArgumentNullException(memberWithNull, "TdJournal must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdJournal(Option<TdAfterJournalValuesEnums> journalKeyword, Option<SqlKeyword> before, TdKeyword journal) : this(MemberValidation(journal) ? journalKeyword : default, before, journal, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdJournal(Option<TdAfterJournalValuesEnums> journalKeyword, Option<SqlKeyword> before, TdKeyword journal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(journal) ? journalKeyword : default, before, journal) { }

        [ExcludeFromCodeCoverage]
        protected TdJournal(Option<TdAfterJournalValuesEnums> journalKeyword, Option<SqlKeyword> before, TdKeyword journal, int __filler) : base(0)
        {
            JournalKeyword = journalKeyword;
            Before = before;
            Journal = journal;
        }

        [ExcludeFromCodeCoverage]
        protected TdJournal(ref LocationInfo locationInfo, Option<TdAfterJournalValuesEnums> journalKeyword, Option<SqlKeyword> before, TdKeyword journal) :
            base(ref locationInfo, false)
        {
            JournalKeyword = journalKeyword;
            Before = before;
            Journal = journal;
        }

        [ExcludeFromCodeCoverage]
        protected TdJournal(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdJournal(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdJournal(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdJournal(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.Journal;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return JournalKeyword.Fill(ref slot);
                case 1: return Before.Fill(ref slot);
                case 2: return slot.Fill(Journal);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdJournal, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdJournal, Builder>
        {
            protected override TdJournal CreateErrorNode(ref LocationInfo location)
            {
                return new TdJournal(ref location);
            }
            protected override TdJournal CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJournal(text);
            }

            public override Builder CreateBuilder(TdJournal node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdJournal Copy(Option<TdAfterJournalValuesEnums>? journalKeyword = default, bool? before = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateJournal(
                journalKeyword.HasValue? journalKeyword.Value : this.JournalKeyword, 
                before.HasValue? (before.Value? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Before : (Option<SqlKeyword>)Option.Empty) : this.Before, 
                this.Journal);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateJournal
                (                     
                    journalKeyword: ctx.Apply(this.JournalKeyword),
                    before: ctx.Apply(this.Before),
                    journal: ctx.Apply(this.Journal)
                );
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdJournal>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdJournal node, SerializerContext ctx)
            {
                node.JournalKeyword.Serialize(ctx);
                node.Before.Serialize(ctx);
                ctx.Write(node.Journal);
            }
            protected override TdJournal CreateObject(SerializerContext ctx)
            {
                return new TdJournal
                (
                    journalKeyword: Option<TdAfterJournalValuesEnums>.Read(ctx),
                    before: Option<SqlKeyword>.Read(ctx),
                    journal: (TdKeyword)ctx.Read(),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdJournal>
        {
            /// <summary>
            /// Seeds the editable state from the origin. The journal keyword value is copied when
            /// present, and before becomes true only if the origin had a BEFORE keyword; otherwise
            /// it stays null.
            /// </summary>
            public Builder(TdJournal origin = null) : base(origin)
            {
                if(origin != null)
                {
                    if(origin.JournalKeyword.HasValue) this.journalKeyword.Value = origin.JournalKeyword.Value;
                    if(origin.Before.HasValue) this.before = origin.Before.HasValue;
                }
            }

            public override int TypeId => TdConstants.Journal;

            /// <summary>
            /// Holds either a finished value or a child builder; BuildImpl uses the builder's
            /// result when one is set and falls back to the stored value.
            /// </summary>
            private Member<TdAfterJournalValuesEnums> journalKeyword;
            public TdAfterJournalValuesEnums JournalKeyword
            {
                get => journalKeyword.Value;
                set => journalKeyword.SetValue(value, this);
            }
            public TBuilder GetJournalKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAfterJournalValuesEnums where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref journalKeyword);
            }
            public void SetJournalKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAfterJournalValuesEnums
            {
                journalKeyword.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy gives outside code by-ref access to the journalKeyword field through the
            /// delegate.
            /// </summary>
            public MemberProxy<TdAfterJournalValuesEnums> GetJournalKeywordSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, TdAfterJournalValuesEnums>(this, builder => ref builder.journalKeyword);
            }

            private bool? before;
            /// <summary>
            /// When building from an origin, null keeps the origin's BEFORE state and true or false
            /// sets it. The setter also marks the builder as modified.
            /// </summary>
            public bool? Before
            {
                get => before;
                set
                {
                    before = value;
                    SetModified();
                }
            }

            protected override TdJournal BuildImpl()
            {
                if(this.Origin != null) 
                    return Origin.Copy(journalKeyword: Option.New<TdAfterJournalValuesEnums>(journalKeyword.Builder?.Build() ?? journalKeyword.Value), before: before, CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.Journal(journalKeyword.Builder?.Build() ?? journalKeyword.Value, before, Comments);
                }
                catch (ArgumentNullException e)
                {
                     throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Key returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624194410L;
    }
}
