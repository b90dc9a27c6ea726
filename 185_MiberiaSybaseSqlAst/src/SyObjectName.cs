/*
 * Defines the AST node that pairs an object-name keyword with a SQL name, along with its builder,
 * factory and serializer. Nodes come from the validating constructors, from SyEmit (used by Copy,
 * Replace and the builder), or from the serializer, which reads both children back in the order it
 * wrote them. A builder created from an existing node keeps that node as Origin and rebuilds
 * through Copy, so members left null fall back to the origin's values. Members are readonly, so
 * any change goes through Copy, Replace or a builder.
 */
using static Miberia.Sybase.Sql.Ast.SyConstants;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Sybase.Sql.Ast
{
    /// <summary>
    /// Location statement of objects OBJECT_NAME: LITERAL_STRING
    /// </summary>
    public class SyObjectName 
        : SyCompound
        , global::Miberia.AnsiSql.AST.ISqlPrivilegedObjectType
        , global::Miberia.AnsiSql.AST.ISqlCommentType
    {

        /// <summary>
        /// Child slot 0. It is null on nodes made by the error constructors, which set no members.
        /// </summary>
        public readonly SyObjectNameKeyword Keyword;

        /// <summary>
        /// Child slot 1. The validating constructors reject null here, as they do for Keyword.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlName ObjectName;

        public const string NodeName = "ObjectName";

        /// <summary>
        /// Cached NodeFactory. It is created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;


        public string GetCommentType()
        {
            // The null-conditional covers nodes whose Keyword was never set, such as error nodes;
            // those yield an empty string instead of throwing.
            return  this.Keyword?.Text ?? "";
        }

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the null check happens
        /// before the base constructor. It either throws or returns true, so the ternary always
        /// passes keyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyObjectName(
            global::Miberia.Sybase.Sql.Ast.   SyObjectNameKeyword   keyword,
            global::Miberia.AnsiSql.AST.SqlName   objectName)
            : this(
                 MemberValidation(keyword, objectName) ? keyword : null,
                 objectName, 0)
        { }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one; with both
        /// keyword and objectName null, the exception names Keyword. It returns true so it can sit
        /// in a constructor-chaining expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            global::Miberia.Sybase.Sql.Ast.   SyObjectNameKeyword   keyword,
            global::Miberia.AnsiSql.AST.SqlName   objectName)
        {
            var paramName = 
                keyword == null ? "Keyword" :
                objectName == null ? "ObjectName" :
                null;

            if (paramName != null)
            {
                throw new ArgumentNullException(
                    paramName,
                    "SyObjectName must not contain null members.");
            }//if

            return true;
        }

        /// <summary>
        /// Assigns members without any validation. The int parameter only tells this overload apart
        /// from the two-argument one, and the serializer uses it to rebuild nodes from stored
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyObjectName(
            global::Miberia.Sybase.Sql.Ast.   SyObjectNameKeyword   keyword,
            global::Miberia.AnsiSql.AST.SqlName   objectName,
            int __filler)
            : base (0)//ensures that this constructor will not be automatically generated.
        {
            this.Keyword = keyword;
            this.ObjectName = objectName;
            
        }//Constructor

        /// <summary>
        /// Applies the same validation as the two-argument constructor and also hands the source
        /// location to the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyObjectName(
            global::Miberia.Sybase.Sql.Ast.   SyObjectNameKeyword   keyword,
            global::Miberia.AnsiSql.AST.SqlName   objectName,
            ref LocationInfo locationInfo) 
            : this(
                 ref locationInfo,
                 MemberValidation(keyword, objectName) ? keyword : null,
                 objectName)
        { }

        /// <summary>
        /// Stores the members after the location-aware base call, with the node marked as not an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyObjectName(
             ref LocationInfo locationInfo,
            global::Miberia.Sybase.Sql.Ast.   SyObjectNameKeyword   keyword,
            global::Miberia.AnsiSql.AST.SqlName   objectName)
            : base(ref locationInfo, /*isError*/ false)
        {
            this.Keyword = keyword;
            this.ObjectName = objectName;
            
        }//Constructor

        /// <summary>
        /// Leaves both members null and passes the isError flag to the base as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyObjectName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// This constructor must be used by the Parser to create an error compound when the input text is invalid syntactically,
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyObjectName(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Builds an error node at a location. isError is fixed to true and no members are set, so
        /// Keyword and ObjectName stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyObjectName(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        { }
        /// <summary>
        /// Wraps a single atom through the base constructor; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyObjectName(PlainAtom node)
                : base(node)
        { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return global::Miberia.Sybase.Sql.Ast.SyConstants.ObjectName; } }

        /// <summary>
        /// Exposes children by position for generic traversal: 0 is Keyword, 1 is ObjectName, and
        /// any other index throws. This matches a SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return slot.Fill(this.ObjectName);
                default: throw new System.ArgumentException("Index out of bounds"); 
            }//switch
        }//GetSlot


        /// <summary>
        /// Must stay in step with the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #region Builder non-inherited implementation

        /// <summary>
        /// Supplies error nodes and builders to the generic factory. Both error paths produce nodes
        /// without members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SyObjectName, Builder>
        {
            protected override SyObjectName CreateErrorNode(ref LocationInfo location) { return new SyObjectName(ref location); }
            protected override SyObjectName CreateErrorNode(Sequence<PlainAtom> text) { return new SyObjectName(text); }

            /// <summary>
            /// The given node becomes the new builder's Origin.
            /// </summary>
            public override Builder CreateBuilder(SyObjectName node) { return new Builder(node); }
        }//NodeFactory

        /// <summary>
        /// Gets the factory for creating builders that reference this node. 
        /// A unique instance is created if doesn't exist already (singleton pattern).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SyObjectName, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>Copy this <see cref="SyObjectName"/> with changed members</summary>
        [ExcludeFromCodeCoverage]
        public SyObjectName Copy(
            global::Miberia.Sybase.Sql.Ast.SyObjectNameKeyword keyword = null,
            global::Miberia.AnsiSql.AST.SqlName objectName = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. For example, Copy(objectName: n) keeps
            // this.Keyword and uses n, while Copy() reproduces both members through SyEmit.
            var newNode = SyEmit.Instance.CreateObjectName(
(keyword == null) ? this.Keyword : keyword,
            objectName ?? this.ObjectName);

            // Records the new node as a copy of this one, using the token source when one is
            // given.
            base.TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }//Copy

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context before a new node is emitted, so
            // replacements reach both Keyword and ObjectName.
            return SyEmit.Instance.CreateObjectName(
ctx.Apply(this.Keyword),
ctx.Apply(this.ObjectName));
        }
        #endregion Builder non-inherited implementation


        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal new class Serializer : CompoundSerializer<SyObjectName>
        {
            /// <summary>
            /// Identifies this node type to the serializer through the uniqueKey constant declared
            /// further down.
            /// </summary>
            public override long Key
            {
                get { return SyObjectName.uniqueKey; }
            }

            protected override void WriteChildren(SyObjectName node, SerializerContext ctx)
            {
                // The write order is Keyword then ObjectName. CreateObject reads in the same
                // order, so the two methods must change together.
                ctx.Write(node.Keyword);
                ctx.Write(node.ObjectName);
            }
            
            protected override SyObjectName CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, so no null check is applied to the
                // children read back.
                return new SyObjectName(
(global::Miberia.Sybase.Sql.Ast.SyObjectNameKeyword)ctx.Read(),
                    (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                        0);
            }//CreateObject
        }//Serializer
        #endregion

        #region SyObjectName.Partial.cs

        /// <summary>
        /// Constant returned by Serializer.Key to tag serialized SyObjectName data.
        /// </summary>
        const long uniqueKey = 639276723919620193L;

        #endregion SyObjectName.Partial.cs


        #region Builder
        //Builder

        /// <summary>The builder for the AST <see cref="SyObjectName" />. The factory for this builder is <see cref="SyObjectName.Factory"/>.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyObjectName>
        {
            #region Constructors and builder factory implementation
            ///<summary>Default constructor</summary>
            public Builder(SyObjectName origin = null)
                : base(origin)
            {
                // Seeding from an origin copies Keyword into the plain field and ObjectName into
                // the member wrapper, so the getters report the origin's values until they are
                // changed.
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.objectName.Value = origin.ObjectName;
                    
                }//if
            }//Constructor

            public override int TypeId { get { return global::Miberia.Sybase.Sql.Ast.SyConstants.ObjectName; } }
            #endregion

            #region Member properties' (non builder version) implementation
            /// <summary>
            /// Keyword is a plain field rather than a BaseBuilder.Member, so it has no child
            /// builder or slot proxy; only ObjectName has those.
            /// </summary>
            global::Miberia.Sybase.Sql.Ast.   SyObjectNameKeyword   keyword;

            /// <summary>Gets or sets the member <see cref="SyObjectName.Keyword"/> value for this builder.</summary>
            public global::Miberia.Sybase.Sql.Ast.   SyObjectNameKeyword   Keyword
            {
                get { return this.keyword; }
                set { 
                    // Null is refused only for a fresh builder. With an Origin, a null Keyword is
                    // allowed, and the Copy in BuildImpl then keeps the origin's keyword.
                    if (this.Origin == null && value == null)
                    { throw new ArgumentNullException("value", "Keyword value can't be null."); }

                    this.keyword = value;
                    // Marks the builder as modified once the new keyword is stored.
                    base.SetModified();
                    
                }//set
            }//Keyword
            
            /// <summary>
            /// Holds ObjectName either as a finished SqlName set through Value or as a child
            /// builder set through SetBuilder. BuildImpl reads it with GetValue.
            /// </summary>
            BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> objectName = new BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName>();

            /// <summary>Gets or sets the member <see cref="SyObjectName.ObjectName"/> value for this builder.</summary>
            public global::Miberia.AnsiSql.AST.SqlName ObjectName
            {
                get { return this.objectName.Value; }
                // Unlike Keyword, null is refused here even when the builder has an Origin.
                set { this.objectName.SetValue(
                    value ?? throw new System.ArgumentNullException("value", "ObjectName value can't be null."),
                            this);
                }//set
            }//ObjectName

            /// <summary>Gets the builder to the child <see cref="SyObjectName.ObjectName"/> member.
            /// <para>To create the child builder if it doesn't exist already, call the <see cref="IBuilderFactory.CreateInstance"/> method.</para></summary>
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by ref so the base builder can attach or read the child
                // builder stored in it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.objectName);
            }//ObjectNameBuilder

            /// <summary>Sets the builder of the <see cref="SyObjectName.ObjectName"/> member for this builder.</summary>
            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlName
            {
                this.objectName.SetBuilder(builder, this);
            }//ObjectNameBuilder

            /// <summary>Gets an auxiliary object that can be used for hooking the member <see cref="ObjectName"/> 
            /// to an out parameter or local variable of a parsing method.
            /// It automatically updates with the <see cref="Build"/> method.</summary>
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetObjectNameSlot()
            {
                // The lambda returns a ref to this builder's objectName field, so the proxy works
                // on the same storage that BuildImpl reads later.
                return CreateMemberProxy<SyObjectName.Builder, global::Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.objectName);
            }//GetObjectNameSlot
            #endregion Member properties' (non builder version) implementation

            /// <summary>Builds and returns an instance of <see cref="SyObjectName"/> using the data that has been setup in this <see cref="Builder"/> object.</summary>
            protected override SyObjectName BuildImpl()
            {
                // A builder with an Origin rebuilds through Copy. Null values fall back to the
                // origin's members, and the copy is tracked with this builder's token.
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
this.keyword,
objectName.GetValue(),
trackerTokenSource: this.CopyTrackerToken);
                }

                // A fresh builder emits a new node. Any ArgumentNullException raised while
                // emitting is turned into the builder's missing-member exception by
                // GetMissingMemberException.
                try
                {
                return SyEmit.Instance.ObjectName(
this.keyword,
                    objectName.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }//BuildImpl
        }//Builder

        #endregion Builder
    }//SyObjectName
}//namespace
