/*
 * Defines an immutable syntax-tree node for an AFTER JOURNAL option. It holds an optional keyword
 * value plus the required After and Journal keywords. MemberValidation checks only the two
 * required keywords; the optional part is an Option value and is never checked for null. The
 * serializer writes the option through its own Serialize method and reads it back with
 * Option.Read, and GetSlot likewise lets the option fill its own slot. The nested Builder edits
 * only the optional keyword; With an origin, it builds the node through Copy; without one, it
 * builds through TdEmit.Instance.AfterJournal.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    ///<summary>
    ///Ast node that represents the sql construct TdAfterJournal.
    ///</summary>
    public class TdAfterJournal: TdOption
    {
        #region Properties

        ///<summary>
        ///Ast node that represents the grammar construct AfterJournalKeyword.
        ///</summary>
        public readonly Option<TdAfterJournalValues> AfterJournalKeyword;

        ///<summary>
        ///Ast node that represents the grammar construct After.
        ///</summary>
        public readonly SqlKeyword After;

        ///<summary>
        ///Ast node that represents the grammar construct Journal.
        ///</summary>
        public readonly TdKeyword Journal;

        #endregion Properties

        /// <summary>Factory to create instances of TdAfterJournal</summary>
        private static NodeFactory factory;

        /// <summary>Factory to create instances of TdAfterJournal</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdAfterJournal, Builder> Factory
        {
            // The factory is created on the first read of this property and the same instance is
            // returned after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Constructors


        /// <summary>
        /// Checks After first and then Journal, and throws ArgumentNullException naming the first
        /// one that is missing. The optional keyword is not checked here, because an absent option
        /// is a valid value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword after, TdKeyword journal)
        {
            // Stays null when both required keywords are present.
            string parameterName = null;
            
            if(after == null)
            {
                parameterName = "After";
            }
            else if(journal == null)
            {
                parameterName = "Journal";
            }
            
            if(!string.IsNullOrEmpty(parameterName))
            {
                throw new System.ArgumentNullException(parameterName, "TdAfterJournal must not contain null members.");
            }
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdAfterJournal(Option<TdAfterJournalValues> afterJournalKeyword, SqlKeyword after, TdKeyword journal) : this(MemberValidation(after, journal) ? afterJournalKeyword : default, after, journal, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdAfterJournal(Option<TdAfterJournalValues> afterJournalKeyword, SqlKeyword after, TdKeyword journal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(after, journal) ? afterJournalKeyword : default, after, journal) { }

        /// <summary>
        /// The unused int parameter only separates this overload from the internal one. The
        /// serializer uses it to skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAfterJournal(Option<TdAfterJournalValues> afterJournalKeyword, SqlKeyword after, TdKeyword journal, int __filler)
            :base(0)
        {
            AfterJournalKeyword = afterJournalKeyword;
            After = after;
            Journal = journal;
        }

        [ExcludeFromCodeCoverage]
        protected TdAfterJournal(ref LocationInfo locationInfo, Option<TdAfterJournalValues> afterJournalKeyword, SqlKeyword after, TdKeyword journal) : base(ref locationInfo, false)
        {
            AfterJournalKeyword = afterJournalKeyword;
            After = after;
            Journal = journal;
        }
        [ExcludeFromCodeCoverage]
        protected TdAfterJournal(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text; the keyword fields stay null and the option keeps its
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAfterJournal(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node for a location with the error flag set; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAfterJournal(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdAfterJournal(PlainAtom node) : base(node)
        {
        }

        #endregion Constructors

        #region Properties From CompoundStatement

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Matches Builder.TypeId, so the node and its builder report the same type constant.
            get { return TdConstants.AfterJournal; }
        }

        #endregion Properties From CompoundStatement

        #region Methods From CompoundStatement

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is filled by the option itself, which takes care of the case where no
            // keyword value is present. Indexes 1 and 2 are the After and Journal keywords, and
            // any other index throws ArgumentException.
            switch (index) 
            {
                case 0: { return AfterJournalKeyword.Fill(ref slot); }
                case 1: { return slot.Fill(After); }
                case 2: { return slot.Fill(Journal); }
                default:
                {
                    throw new System.ArgumentException("Index out of bounds");
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot.
            get { return 3; }
        }

        #endregion Methods From CompoundStatement

        #region Copy

        /// <summary>
        /// The parameter is a nullable Option, so passing null keeps the current keyword. Passing a
        /// value replaces it, even when that value is itself an empty option. After and Journal are
        /// always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAfterJournal Copy(Option<TdAfterJournalValues>? afterJournalKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateAfterJournal(afterJournalKeyword.HasValue ? afterJournalKeyword.Value : AfterJournalKeyword, After, Journal);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #endregion Copy

        #region Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, the option included, passes through ctx.Apply before a new node is
            // created; this node is left unchanged.
            return TdEmit.Instance.CreateAfterJournal(ctx.Apply(AfterJournalKeyword), ctx.Apply(After), ctx.Apply(Journal));
        }
        #endregion Replace

        #region Nodes

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAfterJournal, Builder>
        {
            protected override TdAfterJournal CreateErrorNode(ref LocationInfo location)
            {
                return new TdAfterJournal(ref location);
            }

            protected override TdAfterJournal CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAfterJournal(text);
            }

            public override Builder CreateBuilder(TdAfterJournal node)
            {
                return new Builder(node);
            }
        }

        public const string NodeName = "AfterJournal";
        /// <summary>
        /// Returned as the serializer's Key. The other node types in this document use different
        /// values.
        /// </summary>
        private const long uniqueKey = 639276723624163208L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. The option is written by its own
        /// Serialize call rather than ctx.Write, so reading must use Option.Read at the same
        /// position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdAfterJournal>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdAfterJournal node, SerializerContext ctx)
            {
                node.AfterJournalKeyword.Serialize(ctx);
                ctx.Write(node.After);
                ctx.Write(node.Journal);
            }
            protected override TdAfterJournal CreateObject(SerializerContext ctx)
            {
                // The reads must follow the order of WriteChildren: the option first, then After,
                // then Journal.
                return new TdAfterJournal(Option<TdAfterJournalValues>.Read(ctx), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Only the optional keyword can be edited here; After and Journal come from the origin, or
        /// from TdEmit.Instance when the builder has no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdAfterJournal>
        {
            private Member<TdAfterJournalValues> afterJournalKeyword;

            public Builder(TdAfterJournal origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // The member is seeded only when the origin's option holds a value. Otherwise
                    // it keeps its default state.
                    if(origin.AfterJournalKeyword.HasValue)
                    {
                         afterJournalKeyword.Value= origin.AfterJournalKeyword.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdConstants.AfterJournal; }
            }

            public TdAfterJournalValues AfterJournalKeyword
            {
                get
                {
                    return afterJournalKeyword.Value;
                }
                set
                {
                    // Unlike the account-name setter, this setter does not reject null.
                    afterJournalKeyword.SetValue(value, this);
                }
            }

            public TBuilder GetAfterJournalKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdAfterJournalValues
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref afterJournalKeyword);
            }

            public void SetAfterJournalKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdAfterJournalValues
            {
                afterJournalKeyword.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy works directly on the
            /// builder's member.
            /// </summary>
            public MemberProxy<TdAfterJournalValues> GetAfterJournalKeywordSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.afterJournalKeyword);
            }

            /// <summary>
            /// A nested builder, if one is set, is built and takes precedence over the plain value.
            /// With an origin, the argument passed to Copy always has a value, so the origin's
            /// option is always replaced by Option.New of the builder's current keyword. Without an
            /// origin, an ArgumentNullException from node creation becomes a missing-member
            /// exception.
            /// </summary>
            protected override TdAfterJournal BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy( Option.New<TdAfterJournalValues>(afterJournalKeyword.Builder?.Build() ?? afterJournalKeyword.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.AfterJournal( afterJournalKeyword.Builder?.Build() ?? afterJournalKeyword.Value, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion
    }
}
