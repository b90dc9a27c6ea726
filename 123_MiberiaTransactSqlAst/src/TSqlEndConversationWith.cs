/*
 * Models the END CONVERSATION … WITH form as an immutable syntax-tree node with five children: the
 * WITH keyword, a name, an equals operator, a value expression and an optional error description.
 * Nodes are made through validating internal constructors, through Copy and Replace, or through
 * the Builder's BuildImpl, and the last three all go through TSqlEmit. The Serializer writes the
 * children in slot order and reads them back in that same order into the unchecked constructor.
 * NodeFactory's error nodes carry no members, and GetSlot with SlotCount exposes the children by
 * index 0 to 4 for generic traversal.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {

    /// <summary>
    /// Represents an End Conversation statement with a WITH clause.<br/>
    /// SYNTAX:<br/>
    /// END CONVERSATION conversation_handle<br/>
    ///     [WITH { ERROR = failure_code DESCRIPTION = 'failure_text'<br/>
    ///             | CLEANUP }]<br/>
    /// </summary>
    public class TSqlEndConversationWith : TSqlCompound
    {
        /// <summary>
        /// For nodes built through the validating constructors, With, Keyword, Equal and Value are
        /// non-null. Error nodes assign none of the five fields, so they keep their default values.
        /// </summary>
        public readonly SqlKeyword With;
        public readonly SqlName Keyword;
        public readonly SqlOperator Equal;
        public readonly SqlExpr Value;
        public readonly Option<TSqlErrorDescription> Description;

        public const string NodeName = "EndConversationWith";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842407259L;

        [ExcludeFromCodeCoverage]
        internal TSqlEndConversationWith(SqlKeyword @with, SqlName keyword, SqlOperator equal, SqlExpr value, Option<TSqlErrorDescription> description)
            : this(MemberValidation(@with, keyword, equal, value) ? @with : null, keyword, equal, value, description, 0)
        {
        }

        /// <summary>
        /// Checks With, Keyword, Equal and Value in that order and reports only the first null one.
        /// For example, if both keyword and value are null, the ArgumentNullException names
        /// "Keyword".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with, SqlName keyword, SqlOperator equal, SqlExpr value)
        {
            string missing = @with is null ? "With"
                : keyword is null ? "Keyword"
                : equal is null ? "Equal"
                : value is null ? "Value"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TSqlEndConversationWith must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor skips validation. The unused __filler argument only separates its
        /// signature from the internal five-argument one. Serializer.CreateObject uses it, so
        /// deserialized members are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlEndConversationWith(SqlKeyword @with, SqlName keyword, SqlOperator equal, SqlExpr value, Option<TSqlErrorDescription> description, int __filler)
            : base(0)
        {
            With = @with;
            Keyword = keyword;
            Equal = equal;
            Value = value;
            Description = description;
        }

        /// <summary>
        /// Runs the same null checks as the other internal constructor, then keeps the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlEndConversationWith(SqlKeyword @with, SqlName keyword, SqlOperator equal, SqlExpr value, Option<TSqlErrorDescription> description, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@with, keyword, equal, value) ? @with : null, keyword, equal, value, description)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, so this is a regular node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlEndConversationWith(ref LocationInfo locationInfo, SqlKeyword @with, SqlName keyword, SqlOperator equal, SqlExpr value, Option<TSqlErrorDescription> description)
            : base(ref locationInfo, false)
        {
            With = @with;
            Keyword = keyword;
            Equal = equal;
            Value = value;
            Description = description;
        }

        /// <summary>
        /// Passes isError through and assigns no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlEndConversationWith(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text. NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlEndConversationWith(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node that has only a location, with the base error flag set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlEndConversationWith(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlEndConversationWith(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.EndConversationWith;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order here matches the serializer's write order and Replace's argument
            // order. Any index outside 0 to 4 throws ArgumentException, which is consistent with
            // SlotCount being 5.
            switch (index)
            {
                case 0:
                    return slot.Fill(With);
                case 1:
                    return slot.Fill(Keyword);
                case 2:
                    return slot.Fill(Equal);
                case 3:
                    return slot.Fill(Value);
                case 4:
                    // The Option fills the slot itself, so how an absent description shows up is
                    // left to Option.Fill.
                    return Description.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlEndConversationWith, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null keyword or value means "keep the current one", so Copy can never set them to
        /// null. Description is a nullable Option: passing nothing keeps the current one, while
        /// passing any Option replaces it. With and Equal are always carried over. For example,
        /// Copy(value: e) returns a node with this node's Keyword and Description and e as its
        /// Value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlEndConversationWith Copy(SqlName keyword = null, SqlExpr value = null, Option<TSqlErrorDescription>? description = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlEndConversationWith copy = TSqlEmit.Instance.CreateEndConversationWith(With, keyword ?? Keyword, Equal, value ?? Value, description.HasValue ? description.Value : Description);
            // Links the copy to this node through the tracker token source before it is returned.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the context over each of the five children in slot order and builds a new node
            // from the results.
            return TSqlEmit.Instance.CreateEndConversationWith(ctx.Apply<SqlKeyword>(With), ctx.Apply<SqlName>(Keyword), ctx.Apply<SqlOperator>(Equal), ctx.Apply<SqlExpr>(Value), ctx.Apply<TSqlErrorDescription>(Description));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlEndConversationWith, Builder>
        {
            /// <summary>
            /// Both overrides return error nodes with no members, one built from a location and one
            /// from text.
            /// </summary>
            protected override TSqlEndConversationWith CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlEndConversationWith(ref location);
            }

            protected override TSqlEndConversationWith CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlEndConversationWith(text);
            }

            public override Builder CreateBuilder(TSqlEndConversationWith node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlEndConversationWith>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The order must match CreateObject. C# evaluates arguments left to right, so the four
            /// ctx.Read calls and Option.Read there consume the data in exactly this write order.
            /// </summary>
            protected override void WriteChildren(TSqlEndConversationWith node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.With);
                ctx.Write<SqlName>(node.Keyword);
                ctx.Write<SqlOperator>(node.Equal);
                ctx.Write<SqlExpr>(node.Value);
                node.Description.Serialize(ctx);
            }

            protected override TSqlEndConversationWith CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so deserialized members are not null-checked.
                return new TSqlEndConversationWith((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), Option<TSqlErrorDescription>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlEndConversationWith>
        {
            private static MemberAccessor<SqlName, Builder> keywordAccessor;
            private static MemberAccessor<SqlExpr, Builder> valueAccessor;
            private static MemberAccessor<TSqlErrorDescription, Builder> descriptionAccessor;

            /// <summary>
            /// Builder for TSqlEndConversationWith
            /// </summary>
            public Builder(TSqlEndConversationWith origin = null) : base(origin)
            {
                // Seeds the editable members from the origin. Description is copied only when it
                // has a value. With and Equal have no builder members and are not copied here.
                if (origin is not null)
                {
                    keyword.Value = origin.Keyword;
                    value.Value = origin.Value;
                    if (origin.Description.HasValue)
                        description.Value = origin.Description.Value;
                }
            }

            public override int TypeId => TSqlConstants.EndConversationWith;

            private Member<SqlName> keyword;

            public SqlName Keyword
            {
                get { return keyword.Value; }
                // Rejects null, so a required member cannot be cleared through the property.
                set { keyword.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Keyword)} value can't be null."), this); }
            }

            public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains or creates a child builder for the keyword member, working on the field
                // by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref keyword);
            }

            public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                keyword.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetKeywordSlot()
            {
                // The accessor is shared by all Builder instances and created on first use.
                return CreateMemberProxy<Builder, SqlName>(this, keywordAccessor ?? (keywordAccessor = new MemberAccessor<SqlName, Builder>(KeywordMember)));
            }

            private Member<SqlExpr> value;

            public SqlExpr Value
            {
                get { return value.Value; }
                // Inside this setter, value is the incoming argument, so the field is reached
                // through this.value.
                set { this.value.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Value)} value can't be null."), this); }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                value.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, valueAccessor ?? (valueAccessor = new MemberAccessor<SqlExpr, Builder>(ValueMember)));
            }

            private Member<TSqlErrorDescription> description;

            public TSqlErrorDescription Description
            {
                get { return description.Value; }
                // Accepts null, because the description is optional.
                set { description.SetValue(value, this); }
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlErrorDescription
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlErrorDescription, TNode, TBuilder>(factory, ref description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlErrorDescription
            {
                description.SetBuilder((IAstBuilder<TSqlErrorDescription>)builder, this);
            }

            public MemberProxy<TSqlErrorDescription> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, TSqlErrorDescription>(this, descriptionAccessor ?? (descriptionAccessor = new MemberAccessor<TSqlErrorDescription, Builder>(DescriptionMember)));
            }

            protected override TSqlEndConversationWith BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy. A child builder attached to
                // description takes precedence over the stored value. The result is wrapped in
                // Option.New, and Copy treats any supplied Option as a replacement, so the
                // origin's description is always overwritten by what this builder holds.
                if (Origin is not null) { return Origin.Copy(keyword.GetValue(), value.GetValue(), Option.New(((IBuilder<TSqlErrorDescription>)description.Builder)?.Build() ?? description.Value), CopyTrackerToken); }

                try
                {
                    // Without an origin, a new node is made with the builder's Comments. A null
                    // required member surfaces as ArgumentNullException and is converted by
                    // GetMissingMemberException.
                    return TSqlEmit.Instance.EndConversationWith(keyword.GetValue(), value.GetValue(), ((IBuilder<TSqlErrorDescription>)description.Builder)?.Build() ?? description.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            /// <summary>
            /// These ref-returning accessors let MemberAccessor and member proxies change the
            /// builder's own fields in place instead of copies of them.
            /// </summary>
            private static ref Member<SqlName> KeywordMember(Builder builder) => ref builder.keyword;

            private static ref Member<SqlExpr> ValueMember(Builder builder) => ref builder.value;

            private static ref Member<TSqlErrorDescription> DescriptionMember(Builder builder) => ref builder.description;
        }
    }
}
