/*
 * Represents a permission action node made of a required keyword node and an optional
 * parenthesized name list. Nodes come from validating internal constructors, the TSqlEmit calls in
 * Copy and Replace, the serializer or the nested Builder, and each exposes its two children
 * through ordered slots. The builder holds each child as a value or a nested builder. It then
 * builds either by copying its origin or by emitting a new node, and it turns a missing keyword
 * into a missing-member error.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TSqlPermissionValue : TSqlCompound, ISqlAction
    {
        /// <summary>
        /// Required member; both validating constructors and the builder setter reject null. Its
        /// runtime type is a subclass of the abstract TSqlPermissionKeywordValue.
        /// </summary>
        public readonly TSqlPermissionKeywordValue Keyword;
        /// <summary>
        /// Optional member; it is empty when no list is present.
        /// </summary>
        public readonly Option<SqlParenthesizedNameList> NameList;

        public const string NodeName = "PermissionValue";

        #region Constructor/Matching/Properties/Indexers/Methods
        /// <summary>
        /// Validates before chaining. The ': null' branch is never taken, because MemberValidation
        /// throws instead of returning false.
        /// </summary>
        internal TSqlPermissionValue(TSqlPermissionKeywordValue keyword, Option<SqlParenthesizedNameList> nameList)
            : this (/*keyword: */MemberValidation(keyword) ? keyword : null , /*nameList: */nameList, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming Keyword when keyword is null and otherwise returns
        /// true, so it can run inside constructor initializers.
        /// </summary>
        static bool MemberValidation(TSqlPermissionKeywordValue keyword)
        {
            string badMember;
            if (keyword == null)
            {
                badMember = "Keyword";
            }
            else
            {
                return true;
            }
            throw new System.ArgumentNullException(badMember, "TSqlPermissionValue must not contain null members.");
        }
        /// <summary>
        /// Unvalidated constructor whose int only separates its signature. The serializer calls it
        /// directly, bypassing the keyword null check.
        /// </summary>
        protected TSqlPermissionValue(TSqlPermissionKeywordValue keyword, Option<SqlParenthesizedNameList> nameList, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            NameList = nameList;
        }

        /// <summary>
        /// Located counterpart of the validating constructor; it forwards to the base constructor
        /// with isError false.
        /// </summary>
        internal TSqlPermissionValue(TSqlPermissionKeywordValue keyword, Option<SqlParenthesizedNameList> nameList, ref LocationInfo locationInfo)
            : this(ref locationInfo, /*keyword: */MemberValidation(keyword) ? keyword : null, /*nameList: */nameList)
        {
        }

        protected TSqlPermissionValue(ref LocationInfo locationInfo, TSqlPermissionKeywordValue keyword, Option<SqlParenthesizedNameList> nameList)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            NameList = nameList;
        }

        /// <summary>
        /// Location-based constructor with a caller-chosen error flag; no members are assigned.
        /// </summary>
        protected TSqlPermissionValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal TSqlPermissionValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes isError true; NodeFactory uses it for error nodes at a location.
        /// </summary>
        protected internal TSqlPermissionValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected TSqlPermissionValue(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return TSqlConstants.PermissionValue;
            }
        }

        /// <summary>
        /// Slot 0 is Keyword and slot 1 is NameList, the latter filled through Option.Fill. Any
        /// other index throws, matching SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Keyword);
                case 1: return NameList.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 2; }
        }
        #endregion
        #region Factory
        /// <summary>
        /// Created on first access and then reused from the factory field.
        /// </summary>
        public static Factory<TSqlPermissionValue, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        private class NodeFactory : Factory<TSqlPermissionValue, Builder>
        {
            protected override TSqlPermissionValue CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlPermissionValue(ref location);
            }

            protected override TSqlPermissionValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlPermissionValue(text);
            }

            public override Builder CreateBuilder(TSqlPermissionValue node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Clone
        /// <summary>
        /// nameList is a nullable Option, so there are three cases: null keeps the current list, an
        /// empty Option removes it, and a filled Option replaces it. A null keyword falls back to
        /// this.Keyword, so Copy cannot clear the required keyword.
        /// </summary>
        public TSqlPermissionValue Copy(TSqlPermissionKeywordValue keyword = null, Option<SqlParenthesizedNameList>? nameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = TSqlEmit.Instance.CreatePermissionValue(keyword ?? this.Keyword, nameList ?? this.NameList);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Passes both children through ctx.Apply and emits a new node, leaving this one unchanged.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreatePermissionValue(ctx.Apply(Keyword), ctx.Apply(NameList));
        }

        #endregion
        #region Serialization
        /// <summary>
        /// Writes Keyword and then NameList; CreateObject must read them in that same order.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlPermissionValue>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlPermissionValue node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                node.NameList.Serialize(ctx);
            }

            protected override TSqlPermissionValue CreateObject(SerializerContext ctx)
            {
                return new TSqlPermissionValue(
                    /*keyword: */(TSqlPermissionKeywordValue)ctx.Read(),
                    /*nameList: */Option<SqlParenthesizedNameList>.Read(ctx),
0    /* filler */);
            }
        }

        /// <summary>
        /// Value returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842318260;
        #endregion
        #region Builder
        public class Builder : CompoundBuilder<TSqlPermissionValue>
        {
            /// <summary>
            /// Each member holds either a value or a nested builder; BuildImpl resolves which one
            /// to use.
            /// </summary>
            private Member<TSqlPermissionKeywordValue> keyword;
            private Member<SqlParenthesizedNameList> nameList;

            /// <summary>
            /// Copies the keyword and copies the list only when the origin has one, so an absent
            /// list leaves the member unset.
            /// </summary>
            public Builder(TSqlPermissionValue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword.Value = origin.Keyword;
                    if(origin.NameList.HasValue) this.nameList.Value = origin.NameList.Value;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.PermissionValue; }
            }

            /// <summary>
            /// Gets or sets the value of Keyword.
            /// </summary>
            public TSqlPermissionKeywordValue Keyword
            {
                get
                {
                    return this.keyword.Value; ;
                }
                set
                {
                    // Null is rejected at assignment, because the keyword is required.
                    this.keyword.SetValue( value ?? throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a typed builder for the keyword, obtained through the base GetBuilder on the
            /// keyword member by reference.
            /// </summary>
            public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlPermissionKeywordValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TSqlPermissionKeywordValue, TNode, TBuilder>(factory, ref this.keyword);
            }
            public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlPermissionKeywordValue
            {
                this.keyword.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy edits this builder's keyword member through a ref-returning lambda.
            /// </summary>
            public MemberProxy<TSqlPermissionKeywordValue> GetKeywordSlot()
            {
                return CreateMemberProxy<Builder, TSqlPermissionKeywordValue>(this, builder => ref builder.keyword);
            }
            /// <summary>
            /// Gets or sets the value of NameList.
            /// </summary>
            public SqlParenthesizedNameList NameList
            {
                get
                {
                    return this.nameList.Value;
                }
                set
                {
                    // Unlike Keyword, null is accepted here, because the list is optional.
                    this.nameList.SetValue( value , this);
                }
            }
            public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParenthesizedNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlParenthesizedNameList, TNode, TBuilder>(factory, ref this.nameList);
            }
            /// <summary>
            /// Shortcut that uses the default SqlParenthesizedNameList factory.
            /// </summary>
            public SqlParenthesizedNameList.Builder GetNameListBuilder()
            {
                return GetNameListBuilder(SqlParenthesizedNameList.Factory);
            }
            public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlParenthesizedNameList
            {
                this.nameList.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy edits this builder's nameList member through a ref-returning lambda.
            /// </summary>
            public MemberProxy<SqlParenthesizedNameList> GetNameListSlot()
            {
                return CreateMemberProxy<Builder, SqlParenthesizedNameList>(this, builder => ref builder.nameList);
            }

            /// <summary>
            /// An attached name-list builder takes precedence: it is built and its result used, and
            /// otherwise the stored value is used. With an origin the result goes through Copy;
            /// without one, TSqlEmit emits a new node. An ArgumentNullException, such as for an
            /// unset keyword, becomes the base builder's missing-member exception.
            /// </summary>
            protected override TSqlPermissionValue BuildImpl()
            {
                if (Origin != null)
                        return Origin.Copy(keyword: this.keyword.GetValue(), nameList: this.nameList.Builder?.Build() ?? this.nameList.Value, trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.PermissionValue(this.keyword.GetValue(), /*nameList: */this.nameList.Builder?.Build() ?? this.nameList.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
