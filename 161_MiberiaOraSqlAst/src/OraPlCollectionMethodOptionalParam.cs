/*
 * Defines the syntax-tree node for a collection method call that takes a keyword and an optional
 * argument list. It extends OraPlCollectionMethodCall, whose six members come first, with Keyword
 * and ArgumentList. The public constructors check required members before they chain to the
 * protected ones; the protected ones skip that check. GetSlot, the Serializer's write and read
 * order and Replace all list the eight children in the same order. Copy and the nested Builder
 * both rebuild the node through OraEmit; the Builder either patches an origin node or builds a new
 * one.
 */
using System;

using Zenletia.Common.AST;

using Zenletia.Common.Serialization;

using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;

using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The six inherited members occupy slots 0 to 5, and Keyword and ArgumentList take slots 6 and
    /// 7.
    /// </summary>
    public class OraPlCollectionMethodOptionalParam : OraPlCollectionMethodCall
    {
        /// <summary>
        /// Checks CollectionName, Dot and Keyword in that order and reports the first null one as
        /// the parameter name; if Dot and Keyword are both null, the exception names "Dot". It
        /// either throws or returns true, so a constructor initializer can run it as an expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName collectionName, SqlOperator dot, OraCollectionMethodOptionalParamKeyword keyword)
        {
            string memberName = collectionName is null ? "CollectionName" : dot is null ? "Dot" : keyword is null ? "Keyword" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraPlCollectionMethodOptionalParam must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The ternary runs MemberValidation before chaining. Because the check throws on failure,
        /// the default branch is never taken. The trailing 0 selects the filler overload, whose
        /// signature would otherwise match this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCollectionMethodOptionalParam(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodOptionalParamKeyword keyword, Option<SqlArgumentList> argumentList) : this(MemberValidation(collectionName, dot, keyword) ? collectionVariable : default, index, collectionName, outerElementIndex, elementIndex, dot, keyword, argumentList, 0) { }

        /// <summary>
        /// Same validation as above, but the location info is passed by reference into the
        /// location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCollectionMethodOptionalParam(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodOptionalParamKeyword keyword, Option<SqlArgumentList> argumentList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(collectionName, dot, keyword) ? collectionVariable : default, index, collectionName, outerElementIndex, elementIndex, dot, keyword, argumentList) { }

        /// <summary>
        /// The __filler parameter is ignored; it only gives this overload a signature separate from
        /// the internal one. This overload skips MemberValidation, and the Serializer's
        /// CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCollectionMethodOptionalParam(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodOptionalParamKeyword keyword, Option<SqlArgumentList> argumentList, int __filler) : base(collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot, 0)
        {
            this.Keyword = keyword;
            ArgumentList = argumentList;
        }

        /// <summary>
        /// Location-aware counterpart of the filler constructor; like that one, it does no null
        /// validation and only stores Keyword and ArgumentList after the base sets the inherited
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCollectionMethodOptionalParam(ref LocationInfo locationInfo, Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodOptionalParamKeyword keyword, Option<SqlArgumentList> argumentList) : base(ref locationInfo, collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot)
        {
            this.Keyword = keyword;
            ArgumentList = argumentList;
        }

        /// <summary>
        /// Passes the error flag to the base and sets neither Keyword nor ArgumentList.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCollectionMethodOptionalParam(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from a raw text sequence; NodeFactory.CreateErrorNode(text) uses this for
        /// error recovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCollectionMethodOptionalParam(Sequence<PlainAtom> text) : base (text)
        {
        }

        /// <summary>
        /// Always passes true as the error flag, so a node made here is an error node at the given
        /// location; NodeFactory.CreateErrorNode(ref location) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCollectionMethodOptionalParam(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCollectionMethodOptionalParam(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Returns the same constant that Builder.TypeId reports, so a node and its builder
        /// identify as the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlCollectionMethodOptionalParam;
            }
        }

        /// <summary>
        /// Maps a child index to a member. The order must match SlotCount, WriteChildren and
        /// Replace. Option members fill the slot themselves, while required ones go through
        /// slot.Fill. Any index outside 0 to 7, including a negative one, reaches the default
        /// branch and throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return CollectionVariable.Fill(ref slot);
                    }
                case 1:
                    {
                        return Index.Fill(ref slot);
                    }
                case 2:
                    {
                        return slot.Fill(CollectionName);
                    }
                case 3:
                    {
                        return OuterElementIndex.Fill(ref slot);
                    }
                case 4:
                    {
                        return ElementIndex.Fill(ref slot);
                    }
                case 5:
                    {
                        return slot.Fill(Dot);
                    }
                case 6:
                    {
                        return slot.Fill(Keyword);
                    }
                case 7:
                    {
                        return ArgumentList.Fill(ref slot);
                    }
                default:
                    {
                        throw new ArgumentException("Index out of bounds");
                    }
            }
        }

        /// <summary>
        /// Eight is the six inherited members plus Keyword and ArgumentList, matching cases 0 to 7
        /// in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and keeps it in the static factory field for
        /// later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCollectionMethodOptionalParam, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Base-level copy hook. It forwards to Copy with a null keyword and a null argument list,
        /// which Copy reads as "keep current", so Keyword and ArgumentList survive a copy made
        /// through the base type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraPlCollectionMethodCall CopyPlCollectionMethodCall(Option<SqlName>? collectionVariable, Option<OraPlCollectionMethodIndex>? index, SqlName collectionName, Option<SqlParenthesizedExpr>? outerElementIndex, Option<SqlParenthesizedExpr>? elementIndex, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(collectionVariable, index, collectionName, outerElementIndex, elementIndex, default(OraCollectionMethodOptionalParamKeyword), default(Option<SqlArgumentList>?), trackerTokenSource);
        }

        /// <summary>
        /// A null nullable Option parameter keeps the current value, while a non-null one replaces
        /// it even when empty. For example, passing an Option without a value for argumentList
        /// removes the argument list. collectionName and keyword use null for "keep", so this
        /// method can't clear them, and Dot is always carried over. TrackCopy then records the new
        /// node against the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new OraPlCollectionMethodOptionalParam Copy(Option<SqlName>? collectionVariable = default(Option<SqlName>?), Option<OraPlCollectionMethodIndex>? index = default(Option<OraPlCollectionMethodIndex>?), SqlName collectionName = null, Option<SqlParenthesizedExpr>? outerElementIndex = default(Option<SqlParenthesizedExpr>?), Option<SqlParenthesizedExpr>? elementIndex = default(Option<SqlParenthesizedExpr>?), OraCollectionMethodOptionalParamKeyword keyword = null, Option<SqlArgumentList>? argumentList = default(Option<SqlArgumentList>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraPlCollectionMethodOptionalParam output = OraEmit.Instance.CreatePlCollectionMethodOptionalParam(collectionVariable.HasValue ? collectionVariable.Value : CollectionVariable, index.HasValue ? index.Value : Index, collectionName ?? CollectionName, outerElementIndex.HasValue ? outerElementIndex.Value : OuterElementIndex, elementIndex.HasValue ? elementIndex.Value : ElementIndex, Dot, keyword is null ? Keyword : keyword, argumentList.HasValue ? argumentList.Value : ArgumentList);
            TrackCopy(output, trackerTokenSource);
            return output;
        }

        /// <summary>
        /// Runs every child, Dot included, through the replacer context in slot order and rebuilds
        /// the node through OraEmit. Copy, by contrast, always reuses Dot unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlCollectionMethodOptionalParam(ctx.Apply(CollectionVariable), ctx.Apply(Index), ctx.Apply(CollectionName), ctx.Apply(OuterElementIndex), ctx.Apply(ElementIndex), ctx.Apply(Dot), ctx.Apply(Keyword), ctx.Apply(ArgumentList));
        }

        /// <summary>
        /// Supplies error nodes and builders for the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCollectionMethodOptionalParam, Builder>
        {
            protected override OraPlCollectionMethodOptionalParam CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCollectionMethodOptionalParam(ref location);
            }

            protected override OraPlCollectionMethodOptionalParam CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCollectionMethodOptionalParam(text);
            }

            public override Builder CreateBuilder(OraPlCollectionMethodOptionalParam node)
            {
                return new Builder(node);
            }
        }

        public const string NodeName = "PlCollectionMethodOptionalParam";
        /// <summary>
        /// Required member: the internal constructors throw if it is null, and Copy treats a null
        /// argument as "keep this value".
        /// </summary>
        public readonly OraCollectionMethodOptionalParamKeyword Keyword;
        /// <summary>
        /// Optional member; an Option without a value means the call has no argument list.
        /// </summary>
        public readonly Option<SqlArgumentList> ArgumentList;
        /// <summary>
        /// Cache for the Factory property, filled on first access.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serialization framework through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723780332637L;
        /// <summary>
        /// Exported as an ISerializerDelegate so composition can discover it without an explicit
        /// registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCollectionMethodOptionalParam>
        {
            [ExcludeFromCodeCoverage]
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match CreateObject's read order exactly. Optional members
            /// serialize through their Option, which lets the reader tell a missing member from a
            /// present one, and required members are written with ctx.Write.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(OraPlCollectionMethodOptionalParam node, SerializerContext ctx)
            {
                node.CollectionVariable.Serialize(ctx);
                node.Index.Serialize(ctx);
                ctx.Write(node.CollectionName);
                node.OuterElementIndex.Serialize(ctx);
                node.ElementIndex.Serialize(ctx);
                ctx.Write(node.Dot);
                ctx.Write(node.Keyword);
                node.ArgumentList.Serialize(ctx);
            }

            /// <summary>
            /// Reads children in the order WriteChildren wrote them and uses the filler
            /// constructor, so no null validation runs and no location info is attached.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override OraPlCollectionMethodOptionalParam CreateObject(SerializerContext ctx)
            {
                return new OraPlCollectionMethodOptionalParam(Option<SqlName>.Read(ctx), Option<OraPlCollectionMethodIndex>.Read(ctx), (SqlName)ctx.Read(), Option<SqlParenthesizedExpr>.Read(ctx), Option<SqlParenthesizedExpr>.Read(ctx), (SqlOperator)ctx.Read(), (OraCollectionMethodOptionalParamKeyword)ctx.Read(), Option<SqlArgumentList>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Each child member holds either a value or a child
        /// builder, and BuildImpl prefers the child builder's output.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPlCollectionMethodOptionalParam>
        {
            private BaseBuilder.Member<SqlName> collectionVariable;
            private BaseBuilder.Member<OraPlCollectionMethodIndex> index;
            private BaseBuilder.Member<SqlName> collectionName;
            private BaseBuilder.Member<SqlParenthesizedExpr> outerElementIndex;
            private BaseBuilder.Member<SqlParenthesizedExpr> elementIndex;
            private OraCollectionMethodOptionalParamKeyword keyword;
            private BaseBuilder.Member<SqlArgumentList> argumentList;

            /// <summary>
            /// Seeds the builder from an existing node. Optional members are assigned only when the
            /// origin has them, so absent ones stay unset rather than set to null, and Keyword is
            /// copied as a plain field.
            /// </summary>
            public Builder(OraPlCollectionMethodOptionalParam origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.CollectionVariable.HasValue)
                    {
                        this.collectionVariable.Value = origin.CollectionVariable.Value;
                    }
                    if (origin.Index.HasValue)
                    {
                        this.index.Value = origin.Index.Value;
                    }
                    this.collectionName.Value = origin.CollectionName;
                    if (origin.OuterElementIndex.HasValue)
                    {
                        this.outerElementIndex.Value = origin.OuterElementIndex.Value;
                    }
                    if (origin.ElementIndex.HasValue)
                    {
                        this.elementIndex.Value = origin.ElementIndex.Value;
                    }
                    this.keyword = origin.Keyword;
                    if (origin.ArgumentList.HasValue)
                    {
                        this.argumentList.Value = origin.ArgumentList.Value;
                    }
                }
            }
            public override int TypeId { get { return OraConstants.PlCollectionMethodOptionalParam; } }
            /// <summary>
            /// Optional member, so the setter accepts null, unlike CollectionName.
            /// </summary>
            public SqlName CollectionVariable
            {
                get
                {
                    return collectionVariable.Value;
                }
                set
                {
                    collectionVariable.SetValue(value, this);
                }
            }

            /// <summary>
            /// Obtains or creates a child builder for this member through the given factory; once
            /// one is attached, BuildImpl builds it instead of using the stored value.
            /// </summary>
            public TBuilder GetCollectionVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref collectionVariable);
            }

            public void SetCollectionVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                collectionVariable.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static local function returns a ref to the builder's field, so the proxy reads
            /// and writes the field itself rather than a copy, without capturing state in a
            /// closure.
            /// </summary>
            public MemberProxy<SqlName> GetCollectionVariableSlot()
            {
                return CreateMemberProxy(this, member);
                static ref Member<SqlName> member(Builder builder) => ref builder.collectionVariable;
            }

            public OraPlCollectionMethodIndex Index
            {
                get
                {
                    return index.Value;
                }
                set
                {
                    index.SetValue(value, this);
                }
            }

            public TBuilder GetIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlCollectionMethodIndex where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraPlCollectionMethodIndex, TNode, TBuilder>(factory, ref index);
            }

            public void SetIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlCollectionMethodIndex
            {
                index.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlCollectionMethodIndex> GetIndexSlot()
            {
                return CreateMemberProxy(this, member);
                static ref Member<OraPlCollectionMethodIndex> member(Builder builder) => ref builder.index;
            }

            public SqlName CollectionName
            {
                get
                {
                    return collectionName.Value;
                }
                set
                {
                    // CollectionName is required, so a null assignment throws here instead of
                    // failing later in BuildImpl.
                    collectionName.SetValue(value ?? throw new ArgumentNullException("value", "CollectionName value can't be null."), this);
                }
            }

            public TBuilder GetCollectionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref collectionName);
            }

            public void SetCollectionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                collectionName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetCollectionNameSlot()
            {
                return CreateMemberProxy(this, member);
                static ref Member<SqlName> member(Builder builder) => ref builder.collectionName;
            }

            public SqlParenthesizedExpr OuterElementIndex
            {
                get
                {
                    return outerElementIndex.Value;
                }
                set
                {
                    outerElementIndex.SetValue(value, this);
                }
            }

            public TBuilder GetOuterElementIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref outerElementIndex);
            }

            /// <summary>
            /// Convenience overload that uses SqlParenthesizedExpr's own factory and builder types.
            /// </summary>
            public SqlParenthesizedExpr.Builder GetOuterElementIndexBuilder()
            {
                return GetOuterElementIndexBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
            }

            public void SetOuterElementIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
            {
                outerElementIndex.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParenthesizedExpr> GetOuterElementIndexSlot()
            {
                return CreateMemberProxy(this, member);
                static ref Member<SqlParenthesizedExpr> member(Builder builder) => ref builder.outerElementIndex;
            }

            public SqlParenthesizedExpr ElementIndex
            {
                get
                {
                    return elementIndex.Value;
                }
                set
                {
                    elementIndex.SetValue(value, this);
                }
            }

            public TBuilder GetElementIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref elementIndex);
            }

            public SqlParenthesizedExpr.Builder GetElementIndexBuilder()
            {
                return GetElementIndexBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
            }

            public void SetElementIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
            {
                elementIndex.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParenthesizedExpr> GetElementIndexSlot()
            {
                return CreateMemberProxy(this, member);
                static ref Member<SqlParenthesizedExpr> member(Builder builder) => ref builder.elementIndex;
            }

            public OraCollectionMethodOptionalParamKeyword Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, BuildImpl
                    // passes the null keyword to Origin.Copy, which reads null as "keep the
                    // origin's keyword"; without one, OraEmit would receive a null required
                    // member.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    // keyword is a plain field rather than a Member, so this setter flags the
                    // builder as modified itself.
                    SetModified();
                }
            }

            public SqlArgumentList ArgumentList
            {
                get
                {
                    return argumentList.Value;
                }
                set
                {
                    argumentList.SetValue(value, this);
                }
            }

            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref argumentList);
            }

            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                return GetArgumentListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
            }

            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                argumentList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                return CreateMemberProxy(this, member);
                static ref Member<SqlArgumentList> member(Builder builder) => ref builder.argumentList;
            }

            /// <summary>
            /// With an origin, each optional member takes its child builder's result or the stored
            /// value, is wrapped with Option.New, and is passed to Origin.Copy. That way, members
            /// that were never set keep the origin's values, and the copy is tracked with
            /// CopyTrackerToken.
            /// </summary>
            protected override OraPlCollectionMethodOptionalParam BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New(collectionVariable.Builder?.Build() ?? collectionVariable.Value), Option.New(index.Builder?.Build() ?? index.Value), collectionName.GetValue(), Option.New(outerElementIndex.Builder?.Build() ?? outerElementIndex.Value), Option.New(elementIndex.Builder?.Build() ?? elementIndex.Value), keyword, Option.New(argumentList.Builder?.Build() ?? argumentList.Value), CopyTrackerToken);
                }
                // Without an origin, the node is created fresh through OraEmit, with the required
                // members passed first and the builder's Comments attached. If a required member
                // is missing, the resulting ArgumentNullException is turned into the builder's
                // missing-member exception.
                try
                {
                    return OraEmit.Instance.PlCollectionMethodOptionalParam(collectionName.GetValue(), keyword, collectionVariable.Builder?.Build() ?? collectionVariable.Value, index.Builder?.Build() ?? index.Value, outerElementIndex.Builder?.Build() ?? outerElementIndex.Value, elementIndex.Builder?.Build() ?? elementIndex.Value, argumentList.Builder?.Build() ?? argumentList.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
