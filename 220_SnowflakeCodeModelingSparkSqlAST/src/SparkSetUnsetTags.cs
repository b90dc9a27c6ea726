/*
 * Models a SET TAGS or UNSET TAGS column action as an immutable syntax-tree node. It has three
 * required children: the set/unset keyword, the TAGS keyword and an argument list. The validating
 * internal constructors reject null children, and the Serializer writes and reads the children in
 * slot order. Factory1112 supplies error nodes and Builders, and GetGrammarElement derives its
 * text from the keyword. A Builder edits the keyword and the argument list, while TAGS is always
 * carried over from the origin node by Copy.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [CategoryAttribute("DDL Content")]
    public class SparkSetUnsetTags : SqlAlterColumnAction
    {
        #region Members

        public readonly SqlSetUnsetKeyword SetUnset;
        public readonly SparkKeyword Tags;
        public readonly SqlArgumentList ArgumentList;

        public const string NodeName = "SetUnsetTags";

        static readonly Nil InitToken;

        /// <summary>
        /// Derives the element from the keyword's own spelling, upper-cased and preceded by a
        /// space. For example, a keyword whose Text is "unset" gives " UNSET TAGS".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return " " + SetUnset.Text.ToUpper() + " TAGS";
        }

        #endregion

        #region Init

        static SparkSetUnsetTags()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs in the initializer and either throws or returns true, so setUnset
        /// always passes through. The 0 selects the overload that assigns fields without checks.
        /// </summary>
        internal SparkSetUnsetTags(SqlSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList)
            : this(MemberValidation(setUnset, tags, argumentList) ? setUnset : default,
            tags, argumentList, 0)
        {
        }

        /// <summary>
        /// Names the first null in the order SetUnset, Tags, ArgumentList. For example, if only
        /// argumentList is null, the exception names ArgumentList.
        /// </summary>
        static bool MemberValidation(SqlSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList)
        {
            string nullMember = setUnset == null ? nameof(SetUnset) : tags == null ? nameof(Tags) : argumentList == null ? nameof(ArgumentList) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SparkSetUnsetTags must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields without checks. The Serializer uses this overload, so deserialized nodes
        /// are not validated.
        /// </summary>
        protected SparkSetUnsetTags(SqlSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList, int __filler)
            : base(0)
        {
            _ = InitToken;
            SetUnset = setUnset;
            Tags = tags;
            ArgumentList = argumentList;
        }

        /// <summary>
        /// Validates like the first internal constructor, but also keeps the source location and
        /// passes isError false to the base.
        /// </summary>
        internal SparkSetUnsetTags(SqlSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(setUnset, tags, argumentList) ? setUnset : null, tags, argumentList)
        {
        }

        protected SparkSetUnsetTags(ref LocationInfo locationInfo, SqlSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            SetUnset = setUnset;
            Tags = tags;
            ArgumentList = argumentList;
        }

        /// <summary>
        /// The error-node constructors leave SetUnset, Tags and ArgumentList unassigned.
        /// </summary>
        protected SparkSetUnsetTags(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected internal SparkSetUnsetTags(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        protected internal SparkSetUnsetTags(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected SparkSetUnsetTags(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Compound

        protected override int AstType => SparkConstants.SetUnsetTags;

        /// <summary>
        /// Slots 0 to 2 follow the same order WriteChildren uses; any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(SetUnset);
                case 1: return slot.Fill(Tags);
                case 2: return slot.Fill(ArgumentList);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        protected override int SlotCount => 3;

        #endregion

        #region Factory

        /// <summary>
        /// Created on the first access of Factory and cached here.
        /// </summary>
        static Factory1112 factory;

        public static Factory<SparkSetUnsetTags, Builder> Factory => factory
            ?? (factory = new Factory1112());

        class Factory1112 : Factory<SparkSetUnsetTags, Builder>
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

        #endregion
                
        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Key returns uniqueKey to identify this
        /// serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkSetUnsetTags>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order SetUnset, Tags, ArgumentList must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(SparkSetUnsetTags node, SerializerContext ctx)
            {
                ctx.Write(node.SetUnset);
                ctx.Write(node.Tags);
                ctx.Write(node.ArgumentList);
            }

            protected override SparkSetUnsetTags CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the three reads come back in write
                // order.
                return new SparkSetUnsetTags((SqlSetUnsetKeyword)ctx.Read(), (SparkKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 638400614066842680;

        #endregion

        /// <summary>
        /// A null argument keeps the current keyword or argument list, so Copy cannot clear either
        /// one. Tags is always reused from this node, and TrackCopy registers the copy.
        /// </summary>
        public new SparkSetUnsetTags Copy(
            SqlSetUnsetKeyword setUnset = null,
            SqlArgumentList argumentList = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SparkSetUnsetTags copy = SparkEmit.Instance.CreateSetUnsetTags(
                setUnset ?? SetUnset,
                Tags,
                argumentList ?? ArgumentList);

            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to each of the three children and creates a new node through SparkEmit.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateSetUnsetTags(ctx.Apply(SetUnset), ctx.Apply(Tags), ctx.Apply(ArgumentList));
        }

        public override LanguageServices Services => SparkLanguageServices.Instance;

        #region Builder

        /// <summary>
        /// setUnset is a plain field, unlike argumentList, which is wrapped in a Member. As a
        /// result, the keyword has no child builder or slot proxy.
        /// </summary>
        public new class Builder : CompoundBuilder<SparkSetUnsetTags>
        {
            static MemberAccessor<SqlArgumentList, Builder> argumentListAccessor;

            SqlSetUnsetKeyword setUnset;
            Member<SqlArgumentList> argumentList;

            public Builder(SparkSetUnsetTags origin = null)
                : base(origin)
            {
                // Loads both editable children from the origin so that unchanged values pass
                // through to Copy.
                if (origin != null)
                {
                    setUnset = origin.SetUnset;
                    argumentList.Value = origin.ArgumentList;
                }
            }

            public override int TypeId => SparkConstants.SetUnsetTags;

            #region Properties

            public SqlSetUnsetKeyword SetUnset
            {
                get => setUnset;
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, null
                    // is allowed, and the Copy call in BuildImpl then keeps the origin's keyword.
                    // SetModified is called directly because this plain field has no
                    // Member.SetValue call.
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "SetUnset value can't be null.");
                    setUnset = value; SetModified();
                }
            }

            public SqlArgumentList ArgumentList
            {
                get => argumentList.Value;
                set
                {
                    // Null is rejected, so the argument list can be replaced but not removed
                    // through the builder.
                    argumentList.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "ArgumentList value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder from the given factory via GetBuilder on the argumentList
            /// member. BuildImpl prefers that child builder over the stored value.
            /// </summary>
            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref argumentList);
            }

            /// <summary>
            /// Uses the standard SqlArgumentList factory and builder types.
            /// </summary>
            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                return GetArgumentListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
            }

            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlArgumentList
            {
                argumentList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's
                // argumentList field. The accessor is created once and shared by all instances.
                return CreateMemberProxy(this, argumentListAccessor ?? (argumentListAccessor = new MemberAccessor<SqlArgumentList, Builder>(v => ref v.argumentList)));
            }

            #endregion

            /// <summary>
            /// A child builder's result takes precedence over the stored argument list. With an
            /// origin, the node goes through Copy, where a null setUnset keeps the original
            /// keyword. Otherwise SparkEmit.SetUnsetTags creates the node; an ArgumentNullException
            /// from it, for example when no keyword was set, is converted into the builder's
            /// missing-member exception.
            /// </summary>
            protected override SparkSetUnsetTags BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(setUnset, (argumentList.Builder?.Build()) ?? argumentList.Value, CopyTrackerToken);
                }

                try
                {
                    return SparkEmit.Instance.SetUnsetTags(setUnset, (argumentList.Builder?.Build()) ?? argumentList.Value, Comments);
                }
                catch (ArgumentNullException anex)
                {
                    throw GetMissingMemberException(anex);
                }
            }
        }

        #endregion
    }
}
