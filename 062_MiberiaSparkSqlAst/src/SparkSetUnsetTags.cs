/*
 * Models a SET TAGS or UNSET TAGS column action as an immutable node. The node holds a set/unset
 * keyword, a TAGS keyword and an argument list, and all three are required. Public constructors
 * validate through MemberValidation before chaining to protected constructors that assign the
 * fields; error-node constructors keep only a location or raw text. GetSlot, SlotCount and the
 * nested Serializer all use one fixed three-child order. The nested Builder can change the keyword
 * and the argument list, and builds either by copying its origin or by creating a new node through
 * SparkEmit.
 */
using System;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common;

using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;

using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{

    [Category("DDL Content", true)]
    public class SparkSetUnsetTags : SqlAlterColumnAction
    {
        public readonly HvSetUnsetKeyword SetUnset;
        public readonly SparkKeyword Tags;
        public readonly SqlArgumentList ArgumentList;

        /// <summary>
        /// The label is built from the keyword's own text, so a keyword whose text is "unset"
        /// yields " UNSET TAGS" with a leading space; elementsContext is not read.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext) =>
            " " + this.SetUnset.Text.ToUpper() + " TAGS";

        public const string NodeName = "SetUnsetTags";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key so the serialization framework can tell this node type apart;
        /// it should stay unique and unchanged.
        /// </summary>
        private const long uniqueKey = 639276723765213435L;

        /// <summary>
        /// Copying SparkLanguageServices.InitToken ensures that type is initialized before any
        /// instance exists.
        /// </summary>
        static SparkSetUnsetTags()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the chained-constructor arguments, so a null member throws
        /// before any field is set; the trailing 0 selects the protected overload without location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetUnsetTags(HvSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList)
            : this(
                MemberValidation(setUnset, tags, argumentList) ? setUnset : null
                , tags
                , argumentList
                , 0 
                )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList)
        {
            // The first null member in declaration order is named, so if tags and argumentList are
            // both null, the message names Tags.
            var paramName =
                setUnset is null ? "SetUnset" :
                tags is null ? "Tags" :
                argumentList is null ? "ArgumentList" :
                 null
            ;

            if (paramName != null)
                throw new ArgumentNullException(paramName, $"SparkSetUnsetTags must not contain null members.");
            else
                return true;
        }

        /// <summary>
        /// __filler only distinguishes this overload. It assigns members without validation, and
        /// Serializer.CreateObject uses it for the values it reads back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetUnsetTags(HvSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList, 
            int __filler)
            : base(0)
        {
            ReferenceEquals(InitToken, null);

            SetUnset = setUnset;
            Tags = tags;
            ArgumentList = argumentList;

        }

        /// <summary>
        /// Validates like the first internal constructor, but also records the source position from
        /// the ref LocationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetUnsetTags(HvSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList, ref LocationInfo locationInfo)
            : this(ref locationInfo
                , MemberValidation(setUnset, tags, argumentList) ? setUnset : null
                , tags
                , argumentList
                )
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetUnsetTags(ref LocationInfo locationInfo, HvSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList)
            : base(ref locationInfo, isError: false)
        {
            ReferenceEquals(InitToken, null);

            SetUnset = setUnset;
            Tags = tags;
            ArgumentList = argumentList;

        }

        /// <summary>
        /// Error-node path: no members are assigned, so SetUnset, Tags and ArgumentList stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetUnsetTags(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError: isError)
        {
            ReferenceEquals(InitToken, null);
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkSetUnsetTags(Sequence<PlainAtom> text)
            : base(text)
        {
            ReferenceEquals(InitToken, null);
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkSetUnsetTags(ref LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
            ReferenceEquals(InitToken, null);
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetUnsetTags(PlainAtom node) : base(node)
        {
            ReferenceEquals(InitToken, null);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SparkConstants.SetUnsetTags; }

        /// <summary>
        /// Slot 0 is SetUnset, 1 is Tags and 2 is ArgumentList, which matches SlotCount of 3 and
        /// WriteChildren; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(SetUnset);
                case 1:
                    return slot.Fill(Tags);
                case 2:
                    return slot.Fill(ArgumentList);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount{ get => 3; }

        [ExcludeFromCodeCoverage]
        public static Factory<SparkSetUnsetTags, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Tags cannot be replaced, and a null argument keeps the current value. For example,
        /// Copy(argumentList: a) keeps the SET or UNSET keyword and swaps only the list, and the
        /// result is linked to this node through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkSetUnsetTags Copy(HvSetUnsetKeyword? setUnset = default, SqlArgumentList? argumentList = default, 
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SparkEmit.Instance.CreateSetUnsetTags(setUnset is null ? SetUnset : setUnset, Tags, argumentList ?? ArgumentList);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, including Tags, goes through ctx.Apply before the node is rebuilt through
        /// SparkEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return 
                SparkEmit.Instance.CreateSetUnsetTags(ctx.Apply(SetUnset), ctx.Apply(Tags), ctx.Apply(ArgumentList));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get => SparkLanguageServices.Instance; }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkSetUnsetTags, Builder>
        {
            protected override SparkSetUnsetTags CreateErrorNode(ref LocationInfo location)
            {
                return new SparkSetUnsetTags(ref location);
            }

            protected override SparkSetUnsetTags CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkSetUnsetTags(text);
            }

            public override Builder CreateBuilder(SparkSetUnsetTags node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate; WriteChildren and CreateObject must keep the same
        /// three-member order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkSetUnsetTags>
        {
            public override long Key
            {
                get => uniqueKey;
            }

            protected override void WriteChildren(SparkSetUnsetTags node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.SetUnset);
                ctx.Write(node.Tags);
                ctx.Write(node.ArgumentList);
            }

            protected override SparkSetUnsetTags CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads are positional in the order SetUnset, Tags, ArgumentList; the trailing 0
                // picks the unvalidated constructor.
                return new SparkSetUnsetTags((HvSetUnsetKeyword)ctx.Read(), (SparkKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 
                     0 
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkSetUnsetTags>
        {
            /// <summary>
            /// The keyword is a plain field rather than a Member, so it has no child builder or
            /// slot proxy, and its setter has to call SetModified itself.
            /// </summary>
            private HvSetUnsetKeyword setUnset;
            private Member<SqlArgumentList> argumentList;

            [ExcludeFromCodeCoverage]
            public Builder(SparkSetUnsetTags origin = null)
                : base(origin)
            {
                if (origin is object)
                {
                    this.setUnset = origin.SetUnset;
                    this.argumentList.Value = origin.ArgumentList;
                }
            }

            public override int TypeId => SparkConstants.SetUnsetTags;

            #region Properties

            public HvSetUnsetKeyword SetUnset
            {
                get => this.setUnset;
                set
                {
                    // Null is allowed when editing an existing node, because BuildImpl passes the
                    // field to Copy, where null keeps the origin's keyword; for a new node it is
                    // rejected at once.
                    if (Origin is null && value is null)
                        throw new System.ArgumentNullException("value", "SetUnset value can't be null.");

                    this.setUnset = value;
                    this.SetModified();
                }
            }

            public SqlArgumentList ArgumentList
            {
                get => this.argumentList.Value;
                // Null is always rejected for the argument list, with or without an origin.
                set => this.argumentList.SetValue(value ?? throw new System.ArgumentNullException("value", "ArgumentList value can't be null."), this);
            }

            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    ((IBaseBuilder)this).GetBuilder(factory, ref this.argumentList);

            public SqlArgumentList.Builder GetArgumentListBuilder() =>
                this.GetArgumentListBuilder(SqlArgumentList.Factory);

            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlArgumentList =>
                    this.argumentList.SetBuilder(builder, this);

            public MemberProxy<SqlArgumentList> GetArgumentListSlot() => CreateMemberProxy(this, _x => ref _x.argumentList);

            #endregion

            protected override SparkSetUnsetTags BuildImpl()
            {
                // With an origin, the stored keyword goes straight to Copy, and a pending
                // argument-list builder takes precedence over a stored value. Comments are only
                // forwarded on the no-origin path.
                if (Origin is object)
                    return Origin.Copy(this.setUnset, this.argumentList.Builder?.Build() ?? this.argumentList.Value , 
                         CopyTrackerToken);

                try
                {
                    return SparkEmit.Instance.SetUnsetTags(this.setUnset, this.argumentList.Builder?.Build() ?? this.argumentList.Value
                         , Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while creating a new node, for example from
                    // an unset member, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
