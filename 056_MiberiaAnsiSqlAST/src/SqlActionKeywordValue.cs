/*
 * Defines an AST node for an SQL action made of an action keyword and an optional parenthesized
 * name list, usable wherever an ISqlAction is expected. Nodes come from validating internal
 * constructors, from SqlEmit calls in Copy and Replace, or from the nested Builder, whose
 * BuildImpl either copies its Origin or emits a fresh node. GetSlot exposes the two children as
 * slots 0 and 1, and the nested Serializer writes and reads them in that same order, so slot
 * order, write order and read order must stay aligned. Error nodes created through NodeFactory
 * assign neither field.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using AstTypes = Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.AnsiSql.AST
{
    public class SqlActionKeywordValue : SqlCompound, ISqlAction
    {
        public const string NodeName = "ActionKeywordValue";
        public readonly SqlActionKeyword Keyword;
        /// <summary>
        /// Not checked by MemberValidation, so Keyword is the only member a validated node
        /// requires.
        /// </summary>
        public readonly Option<SqlParenthesizedNameList> NameList;
        /// <summary>
        /// Filled on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485494563L;

        #region Constructors

        /// <summary>
        /// MemberValidation either throws an ArgumentNullException naming Keyword or returns true,
        /// so the ternary always forwards keyword unchanged and its null branch is never taken; the
        /// trailing 0 selects the protected non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlActionKeywordValue
        (
            SqlActionKeyword keyword,
            Option<SqlParenthesizedNameList> nameList
        ) : this
        (
            MemberValidation(keyword) ? keyword : null,
            nameList,
            0
        )
        {
        }

        /// <summary>
        /// Returns bool only so it can be called inside the constructor-initializer expression
        /// above.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        static bool MemberValidation
        (
            SqlActionKeyword keyword
        )
        {
            if (keyword == null) throw new ArgumentNullException("Keyword", "SqlActionKeywordValue must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating constructor, reached from the internal one and called directly by
        /// Serializer.CreateObject; the unused __filler argument only gives it a signature distinct
        /// from the two-argument internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlActionKeywordValue
        (
            SqlActionKeyword keyword,
            Option<SqlParenthesizedNameList> nameList,
            int __filler
        )
            : base( 0)
        {
            this.Keyword = keyword;
            NameList = nameList;
            // Adding a child means updating SlotCount, GetSlot and the serializer together, or
            // this assertion fails in debug builds.
            System.Diagnostics.Debug.Assert( this.SlotCount == 2);
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is handed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlActionKeywordValue
        (
            SqlActionKeyword keyword,
            Option<SqlParenthesizedNameList> nameList,
            ref LocationInfo locationInfo
        ) : this
        (
            ref locationInfo,
            MemberValidation(keyword) ? keyword : null,
            nameList
        )
        {
        }

        /// <summary>
        /// Passing false to the base marks a well-formed node, unlike the error constructors below,
        /// which pass true.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlActionKeywordValue
        (
            ref LocationInfo locationInfo,
            SqlActionKeyword keyword,
            Option<SqlParenthesizedNameList> nameList
        ) : base( ref locationInfo, false)
        {
            this.Keyword = keyword;
            NameList = nameList;
            System.Diagnostics.Debug.Assert( this.SlotCount == 2);
        }

        /// <summary>
        /// Keyword and NameList keep their default values here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlActionKeywordValue
        (
            ref LocationInfo locationInfo,
            bool isError
        ) : base( ref locationInfo, isError)
        {
            System.Diagnostics.Debug.Assert( this.SlotCount == 2);
        }

        /// <summary>
        /// Error-node constructors used by NodeFactory; they assign no fields, so Keyword is null
        /// on these nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlActionKeywordValue( Sequence<PlainAtom> text) : base( text) { }
        [ExcludeFromCodeCoverage()]
        protected internal SqlActionKeywordValue( ref LocationInfo locationInfo) : base( ref locationInfo, true) { }
        [ExcludeFromCodeCoverage()]
        protected SqlActionKeywordValue( PlainAtom node) : base( node) { System.Diagnostics.Debug.Assert( this.SlotCount == 2);}

        #endregion

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return AstTypes.ActionKeywordValue; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot( int index, ref Slot slot)
        {
            // Index 1 always delegates to NameList.Fill, so the Option itself decides how an
            // absent name list fills the slot; any index other than 0 or 1 throws.
            switch (index)
            {
                case 0: return slot.Fill( Keyword);
                case 1: return NameList.Fill( ref slot);
                default: throw new ArgumentException( "Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage()]
        public static Factory<SqlActionKeywordValue, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage()]
        public SqlActionKeywordValue Copy
        (
            SqlActionKeyword keyword = default(SqlActionKeyword),
            Option<SqlParenthesizedNameList>? nameList = default(Option<SqlParenthesizedNameList>?),
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null keyword means keep the current one, and the object cast compares the
            // reference directly instead of using any == overload. nameList is a nullable Option
            // so that not supplying it (null) differs from supplying an empty Option, which gives
            // the copy an empty name list.
            SqlActionKeywordValue node = SqlEmit.Instance.CreateActionKeywordValue( (object)keyword == null ? Keyword : keyword, nameList.HasValue ? nameList.Value : NameList);
            TrackCopy( node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace( ReplacerContext ctx)
        {
			// Rebuilds the node from each child as transformed by the replacer context, in slot
			// order.
			return SqlEmit.Instance.CreateActionKeywordValue(
            ctx.Apply( Keyword),
            ctx.Apply<SqlParenthesizedNameList>( NameList)
);
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlActionKeywordValue, Builder>
        {
            protected override SqlActionKeywordValue CreateErrorNode( ref LocationInfo location)
            {
                return new SqlActionKeywordValue( ref location);
            }

            protected override SqlActionKeywordValue CreateErrorNode( Sequence<PlainAtom> text)
            {
                return new SqlActionKeywordValue( text);
            }

            public override Builder CreateBuilder( SqlActionKeywordValue node)
            {
                return new Builder( node);
            }
        }

        [ExcludeFromCodeCoverage()]
        [Export( typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlActionKeywordValue>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Keyword is written first, then the name list; CreateObject reads them back in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren( SqlActionKeywordValue node, SerializerContext ctx)
            {
                ctx.Write( node.Keyword);
                node.NameList.Serialize( ctx);
            }

            protected override SqlActionKeywordValue CreateObject( SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so ctx.Read runs before Option.Read,
                // matching the write order.
                return new SqlActionKeywordValue( (SqlActionKeyword)ctx.Read(), Option<SqlParenthesizedNameList>.Read( ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlActionKeywordValue>
        { 
            SqlActionKeyword keyword;
            BaseBuilder.Member<SqlParenthesizedNameList> nameList;


            /// <summary>
            /// Seeds the builder from origin; the name list is copied only when the origin has one,
            /// otherwise the member stays unset.
            /// </summary>
            public Builder( SqlActionKeywordValue origin = null) : base( origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    if( origin.NameList.HasValue)
                    {
                        nameList.Value = origin.NameList.Value;
                    }
                }
            }

            public override int TypeId { get { return AstTypes.ActionKeywordValue; } }

            public SqlActionKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is accepted only when an Origin exists, because BuildImpl then calls
                    // Copy, which treats a null keyword as keeping the origin's keyword.
                    if (this.Origin == null && value == null) throw new ArgumentNullException( "value", "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }

            public SqlParenthesizedNameList NameList
            {
                get { return nameList.Value; }
                set { nameList.SetValue( value, this); }
            }

            /// <summary>
            /// Returns a child builder for the nameList member, created through the supplied
            /// factory.
            /// </summary>
            public TBuilder GetNameListBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlParenthesizedNameList
            where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder( factory, ref nameList);
            }

            /// <summary>
            /// Convenience overload that uses the name list's own Factory.
            /// </summary>
            public SqlParenthesizedNameList.Builder GetNameListBuilder()
            {
                return GetNameListBuilder( SqlParenthesizedNameList.Factory);
            }

            public void SetNameListBuilder<TNode>( IAstBuilder<TNode> builder)
            where TNode: SqlParenthesizedNameList
            {
                 nameList.SetBuilder( builder, this);
            }
            
            public MemberProxy<SqlParenthesizedNameList> GetNameListSlot()
            {
                // Gives outside code access to the nameList member by reference through a proxy.
                return CreateMemberProxy( this, b=> ref b.nameList);
            }

            protected override SqlActionKeywordValue BuildImpl()
            {
                if (Origin != null)
                {
                    // A pending name-list builder wins over the stored value. Option.New wraps the
                    // result, so Copy always receives a supplied Option and uses it in place of
                    // the origin's name list.
                    return Origin.Copy(keyword,  Option.New( nameList.Builder?.Build() ?? nameList.Value), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a fresh node is emitted from the keyword and the name
                    // list.
                    return SqlEmit.Instance.ActionKeywordValue(keyword, nameList.Builder?.Build() ?? nameList.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while emitting is reported as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException( ex);
                }
            }
        }

    }
}
