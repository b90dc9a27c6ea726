/*
 * Represents one item of a type list as an immutable syntax node with an optional keyword and a
 * required name. Validating internal constructors check the name and hand off to unchecked
 * protected ones, while error constructors create placeholder nodes with neither child set. Slots,
 * Replace and the nested Serializer all handle the optional keyword first and the name second. The
 * Builder stores the keyword as a nullable bool that Copy turns back into an Option, and it can
 * hold the name either as a node or as a child builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// A list item in a type/assembly list
    /// </summary>
    public class SqlTypeListItem : 
        SqlCompound
    {
        /// <summary>
        /// An empty Option means the keyword is absent; MemberValidation does not check this
        /// member.
        /// </summary>
        public readonly Option<SqlKeyword> Only;
        /// <summary>
        /// Required: the validating constructors reject null, and the error-node constructors leave
        /// it unset.
        /// </summary>
        public readonly SqlName UserDefinedTypeName;
        
        public const string NodeName = "TypeListItem";
        
        private static NodeFactory factory;
        /// <summary>
        /// Constant returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486151746L;
        [ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlName userDefinedTypeName)
        {
            string __missingName = (object)userDefinedTypeName == null ? "UserDefinedTypeName" : null;
            if (((object)__missingName) != null)
            {
                throw new System.ArgumentNullException(__missingName, "SqlTypeListItem must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        internal SqlTypeListItem(Option<SqlKeyword> only, SqlName userDefinedTypeName) : this(MemberValidation(userDefinedTypeName) ? only : default, userDefinedTypeName, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlTypeListItem(Option<SqlKeyword> only, SqlName userDefinedTypeName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(userDefinedTypeName) ? only : default, userDefinedTypeName) { }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlTypeListItem(Option<SqlKeyword> only, SqlName userDefinedTypeName, int __filler) : 
                base(0)
        {
            this.Only = only;
            this.UserDefinedTypeName = userDefinedTypeName;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlTypeListItem(ref LocationInfo locationInfo, Option<SqlKeyword> only, SqlName userDefinedTypeName) : 
                base(ref locationInfo, false)
        {
            this.Only = only;
            this.UserDefinedTypeName = userDefinedTypeName;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlTypeListItem(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected internal SqlTypeListItem(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected internal SqlTypeListItem(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlTypeListItem(PlainAtom node) : 
                base(node)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return SqlConstants.TypeListItem;
            }
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return Only.Fill(ref slot);
            }
            if ((index == 1))
            {
                return slot.Fill(UserDefinedTypeName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverageAttribute()]
        public static Factory<SqlTypeListItem, SqlTypeListItem.Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverageAttribute()]
        public SqlTypeListItem Copy(bool? only = null, SqlName userDefinedTypeName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlTypeListItem newNode = SqlEmit.Instance.CreateTypeListItem((!only.HasValue ? Only : (only.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Only : (Option<SqlKeyword>)Option.Empty)), (userDefinedTypeName ?? UserDefinedTypeName));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children, keyword first, and builds a new node through
            // SqlEmit.Instance.
            return SqlEmit.Instance.CreateTypeListItem(ctx.Apply(Only), ctx.Apply(UserDefinedTypeName));
        }

        [ExcludeFromCodeCoverageAttribute()]
        class NodeFactory : Factory<SqlTypeListItem, SqlTypeListItem.Builder>
        {
            protected override SqlTypeListItem CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTypeListItem(ref location);
            }

            protected override SqlTypeListItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTypeListItem(text);
            }

            public override SqlTypeListItem.Builder CreateBuilder(SqlTypeListItem node)
            {
                return new SqlTypeListItem.Builder(node);
            }
        }

        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverageAttribute()]
        internal class Serializer : Compound.CompoundSerializer<SqlTypeListItem>
        {
            public override long Key
            {
                get
                {
                    return SqlTypeListItem.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the Option through its own Serialize, then the name. CreateObject reads them
            /// back in this same order, so changing the order on one side only would misread the
            /// stream.
            /// </summary>
            protected override void WriteChildren(SqlTypeListItem node, SerializerContext ctx)
            {
                node.Only.Serialize(ctx);
                ctx.Write(node.UserDefinedTypeName);
            }

            protected override SqlTypeListItem CreateObject(SerializerContext ctx)
            {
                return new SqlTypeListItem(Option<SqlKeyword>.Read(ctx), ((SqlName)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Keeps the keyword as a nullable bool and the name as a builder member that can carry
        /// either a node or a child builder.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        public class Builder : CompoundBuilder<SqlTypeListItem>
        {
            bool? only;
            BaseBuilder.Member<SqlName> userDefinedTypeName;

            public Builder(SqlTypeListItem origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    // Only a present keyword sets the flag, and it sets it to true. An absent
                    // keyword leaves the flag null, which Copy treats as keeping the origin's
                    // empty Option, so an unchanged builder rebuilds the same keyword state.
                    if (origin.Only.HasValue)
                    {
                        this.only = new bool?(origin.Only.HasValue);
                    }
                    this.userDefinedTypeName.Value = origin.UserDefinedTypeName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.TypeListItem;
                }
            }

            /// <summary>
            /// Null means unspecified. With an origin, Copy keeps the origin's keyword; without
            /// one, the value goes to SqlEmit.Instance.TypeListItem as it is. Unlike the name, null
            /// is accepted here.
            /// </summary>
            public bool? Only
            {
                get
                {
                    return this.only;
                }
                set
                {
                    this.only = value;
                    this.SetModified();
                }
            }

            public SqlName UserDefinedTypeName
            {
                get
                {
                    return this.userDefinedTypeName.Value;
                }
                set
                {
                    // Null is rejected even when an origin exists, so this setter can only replace
                    // the name, never clear it.
                    this.userDefinedTypeName.SetValue((value ?? throw new ArgumentNullException("value", "UserDefinedTypeName value can't be null.")), this);
                }
            }

            /// <summary>
            /// Gets a builder for the name through the base builder, passing this builder's field
            /// by reference so GetBuilder works on it in place.
            /// </summary>
            public TBuilder GetUserDefinedTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((this as BaseBuilder.IBaseBuilder).GetBuilder(factory, ref this.userDefinedTypeName));
            }

            public void SetUserDefinedTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.userDefinedTypeName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetUserDefinedTypeNameSlot()
            {
                // The ref-returning lambda gives the proxy the field itself rather than a copy of
                // it, so writes through the proxy reach this builder.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.userDefinedTypeName);
            }

            /// <summary>
            /// With an origin, the changes are applied through Copy using the builder's tracking
            /// token. Otherwise SqlEmit builds the node from the name, the flag and the collected
            /// comments, and any ArgumentNullException becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override SqlTypeListItem BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.only, this.userDefinedTypeName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.TypeListItem(this.userDefinedTypeName.GetValue(), this.only, this.Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
