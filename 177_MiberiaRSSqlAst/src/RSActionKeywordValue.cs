using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents '[:] ActionKeyword [NameList]' from grammar.
    /// </summary>
    public class RSActionKeywordValue : RSCompound, ISqlAction
    {
        /// <summary>
        /// Represents 'Keyword' member from grammar.
        /// </summary>
        public readonly RSActionKeyword Keyword;
        /// <summary>
        /// Represents 'NameList' member from grammar.
        /// </summary>
        public readonly Option<SqlParenthesizedNameList> NameList;

        /// <summary>
        /// Initializes a new instance of the <see cref="RSActionKeywordValue"/> class.
        /// </summary>
        /// <param name="keyword">The <see cref="RSActionKeyword"/> for Keyword member of the object being constructed.</param>
        /// <param name="nameList">The <see cref="Option<SqlParenthesizedNameList>"/> for NameList member of the object being constructed.</param>
        [ExcludeFromCodeCoverage]
        internal RSActionKeywordValue(RSActionKeyword keyword, Option<SqlParenthesizedNameList> nameList)
            : this(
                  MemberValidation(keyword) ? keyword : null,
                  nameList,
                  0) { }

        /// <summary>
        /// Validates null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSActionKeyword keyword)
        {
            // Only Keyword is required; NameList is an Option and may be empty.
            var paramName = keyword == null ? nameof(Keyword) : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"{nameof(RSActionKeywordValue)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused filler parameter picks the constructor that skips validation, used by the
        /// serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSActionKeywordValue(RSActionKeyword keyword, Option<SqlParenthesizedNameList> nameList, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            NameList = nameList;
        }

        [ExcludeFromCodeCoverage]
        internal RSActionKeywordValue(RSActionKeyword keyword, Option<SqlParenthesizedNameList> nameList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null, nameList)
        { }

        [ExcludeFromCodeCoverage]
        protected RSActionKeywordValue(ref LocationInfo locationInfo, RSActionKeyword keyword, Option<SqlParenthesizedNameList> nameList)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            NameList = nameList;
        }

        [ExcludeFromCodeCoverage]
        protected RSActionKeywordValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal RSActionKeywordValue(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal RSActionKeywordValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected RSActionKeywordValue(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ActionKeywordValue; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Keyword);
                case 1:
                    // An absent NameList still takes slot 1; the Option decides what fills it.
                    return this.NameList.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The factory for <see cref="RSActionKeywordValue"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSActionKeywordValue, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSActionKeywordValue, Builder>
        {
            /// <summary>
            /// Creates a representation of an error.
            /// </summary>
            protected override RSActionKeywordValue CreateErrorNode(ref LocationInfo location)
            {
                return new RSActionKeywordValue(ref location);
            }

            /// <summary>
            /// Creates a representation of a token or trivia.
            /// </summary>
            protected override RSActionKeywordValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSActionKeywordValue(text);
            }

            /// <summary>
            /// Creates a builder given a specific origin.
            /// </summary>
            /// <param name="node">The origin for the new builder.</param>
            public override Builder CreateBuilder(RSActionKeywordValue node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The serializer class for <see cref="RSActionKeywordValue"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSActionKeywordValue>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSActionKeywordValue node, SerializerContext ctx)
            {
                ctx.Write<RSActionKeyword>(node.Keyword);
                // The Option serializes its own presence, so an absent name list reads back as
                // absent through Option.Read.
                node.NameList.Serialize(ctx);
            }

            protected override RSActionKeywordValue CreateObject(SerializerContext ctx)
            {
                return new RSActionKeywordValue(
                    (RSActionKeyword)ctx.Read(),
                    Option<SqlParenthesizedNameList>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Represents the builder for <see cref="RSActionKeywordValue"/>.
        /// </summary>
        /// <remarks>
        /// This class is similar to the node class but members are node
        /// builders and allow modifyng the data structure.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSActionKeywordValue>
        {
            private RSActionKeyword keyword;
            /// <summary>
            /// The member holds either a value or a child builder; at build time the builder's
            /// result wins over the value.
            /// </summary>
            private BaseBuilder.Member<SqlParenthesizedNameList> nameList;

            /// <summary>
            /// Initializes the builder using an existing node as origin.
            /// </summary>
            public Builder(RSActionKeywordValue origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    // The builder copies only a present name list; an absent one leaves the member
                    // empty.
                    if (origin.NameList.HasValue)
                    {
                        nameList.Value = origin.NameList.Value;
                    }
                }
            }

            /// <summary>
            /// Returns an unique identificator for <see cref="RSActionKeywordValue"/>.
            /// </summary>
            public override int TypeId { get { return RSConstants.ActionKeywordValue; } }

            /// <summary>
            /// Gets or sets the value for <see cref="RSActionKeywordValue.Keyword"/> member.
            /// </summary>
            /// <exception cref="ArgumentNullException">
            /// <paramref name="value"/> is null then this builder has no origin.
            /// </exception>
            public RSActionKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // With an origin, null is allowed and means "keep the origin's Keyword" when
                    // Copy is called.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", $"{nameof(Keyword)} value can't be null.");
                    }
                    keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the value for <see cref="RSActionKeywordValue.NameList"/> member.
            /// </summary>
            public SqlParenthesizedNameList NameList
            {
                get { return nameList.Value; }
                // SetValue goes through this builder so the change marks it as modified.
                set { nameList.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a builder for <see cref="RSActionKeywordValue.NameList"/> member if it exists.
            /// </summary>
            /// <typeparam name="TNode">The expected concrete type for this member.</typeparam>
            /// <typeparam name="TBuilder">The expected builder class for this member.</typeparam>
            /// <param name="factory">The Factory to create the new builder when it is possible to create new objects.</param>
            public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlParenthesizedNameList
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns an existing child builder, or makes one from the current value with the
                // factory.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParenthesizedNameList, TNode, TBuilder>(factory, ref nameList);
            }

            /// <summary>
            /// Gets a <see cref="SqlParenthesizedNameList.Builder" /> for <see cref="SqlParenthesizedNameList"/> member if it exists.
            /// </summary>
            public SqlParenthesizedNameList.Builder GetNameListBuilder()
            {
                return GetNameListBuilder<SqlParenthesizedNameList, SqlParenthesizedNameList.Builder>(SqlParenthesizedNameList.Factory);
            }

            /// <summary>
            /// Sets a builder to <see cref="RSActionKeywordValue.NameList"/> member.
            /// </summary>
            /// <typeparam name="TNode">The expected concrete type for this member.</typeparam>
            public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedNameList
            {
                nameList.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for member setters and getters.
            /// </summary>
            public MemberProxy<SqlParenthesizedNameList> GetNameListSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the builder's member
                // field rather than to a copy of it.
                return CreateMemberProxy(this,
                        static (Builder builder) => ref builder.nameList);
            }

            protected override RSActionKeywordValue BuildImpl()
            {
                if (Origin != null)
                {
                    // Option.New wraps the built or stored list. If both are null, the result
                    // depends on how Option.New treats null, so clearing the list this way is not
                    // confirmed by this code.
                    return Origin.Copy(keyword
                                       , Option.New<SqlParenthesizedNameList>(nameList.Builder?.Build() ?? nameList.Value)
                                       , CopyTrackerToken
                                      );
                }
                try { return RSEmit.Instance.ActionKeywordValue(keyword, nameList.Builder?.Build() ?? nameList.Value); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }

        public new const string NodeName = "ActionKeywordValue";

        /// <summary>
        /// Serialization key for this node type; changing it breaks stored data.
        /// </summary>
        private const long uniqueKey = 639276723832916068L;

        private static NodeFactory factory;

        /// <summary>
        /// Returns a copy of the specified node replacing some properties.
        /// </summary>
        /// <param name="keyword">Optional substitute for this.Keyword.</param>
        /// <param name="nameList">Optional substitute for this.NameList.</param>
        /// <param name="trackerTokenSource">Optional.</param>
        [ExcludeFromCodeCoverage]
        public RSActionKeywordValue Copy(
              RSActionKeyword keyword = null
            , Option<SqlParenthesizedNameList>? nameList = null
            , ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A nullable Option lets a caller pass an explicitly empty Option to remove the name
            // list, while null keeps the current one. Keyword has no such form and cannot be
            // cleared.
            var result =
                RSEmit.Instance.CreateActionKeywordValue(keyword == null ? this.Keyword : keyword, nameList == null ? NameList : nameList.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateActionKeywordValue(
                ctx.Apply<RSActionKeyword>(this.Keyword),
                ctx.Apply<SqlParenthesizedNameList>(NameList)
            );
        }
    }
}
