/*
 * Represents the DB2 form of an INCLUDING or EXCLUDING IDENTITY option in a LIKE clause of table
 * creation. The base class holds the keyword and IDENTITY children, and this node adds an optional
 * column-attributes child. The internal constructors reject a null keyword or identity but accept
 * any Option for the attributes, and Copy, Replace and the builder all produce new nodes through
 * Db2Emit.Instance. GetSlot exposes three children in the order keyword, identity, attributes, and
 * the exported Serializer writes and reads them in that same order. The Builder can hold either a
 * finished attributes node or a nested builder for it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;
using System.ComponentModel.Composition;


namespace Miberia.DB2.Sql.Ast
{
    using AnsiSql.AST;
    /// <summary>
    /// AST node Db2LikeClauseIdentityOption.
    /// </summary>
    public partial class Db2LikeClauseIdentityOption: SqlLikeClauseIdentityOption
    {
        #region Children

        ///<summary>columnAttribute</summary>
        public readonly Option<Db2ColumnAttributes> ColumnAttribute;
        #endregion
        #region Constants

        ///<summary>Node name for Db2LikeClauseIdentityOption.</summary>
        public new const string NodeName = "LikeClauseIdentityOption";
        #endregion
        #region Construction

        /// <summary>
        /// Reading Db2LanguageServices.InitToken here ties that class's initialization to this
        /// type's; the constructors touch the field so it has run before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;

        /// <summary>
        /// Constructs a Db2LikeClauseIdentityOption instance.
        /// </summary>
        /// <remarks>
        /// Use <see cref="Builder"/> to create new Db2LikeClauseIdentityOption instances.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal Db2LikeClauseIdentityOption(SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity, Option<Db2ColumnAttributes> columnAttribute)
            : this(MemberValidation(keyword, identity) ? keyword: null, identity, columnAttribute, 0) { }

        /// <summary>
        /// Only keyword and identity are checked, keyword first; ColumnAttribute is an Option and
        /// may be empty. The method returns true whenever it returns, so the conditional in the
        /// initializer always forwards keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity) {
            string nullMemberName = keyword is null ? "Keyword" : identity is null ? "Identity" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, $"Db2LikeClauseIdentityOption must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// Hands keyword and identity to the base without a null check; the serializer uses this
        /// constructor with __filler: 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2LikeClauseIdentityOption(SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity, Option<Db2ColumnAttributes> columnAttribute, int __filler) : base(keyword, identity, 0)
        {
            GC.KeepAlive(InitToken);

            ColumnAttribute = columnAttribute;
        }
        
        // Construct node with location info.
        [ExcludeFromCodeCoverage]
        internal Db2LikeClauseIdentityOption(SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity, Option<Db2ColumnAttributes> columnAttribute, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, identity) ? keyword: null, identity, columnAttribute) {}

        [ExcludeFromCodeCoverage]
        protected Db2LikeClauseIdentityOption(ref LocationInfo locationInfo, SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity, Option<Db2ColumnAttributes> columnAttribute)
            : base(ref locationInfo, keyword, identity)
        {
            GC.KeepAlive(InitToken); // Work around CA1810

            ColumnAttribute = columnAttribute;
        }
        
        /// <summary>
        /// Does not assign ColumnAttribute, so here and in the error, missing and rehydration
        /// constructors it keeps the default value of Option&lt;Db2ColumnAttributes&gt;.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2LikeClauseIdentityOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken); // Work around CA1810
        }

        // Construct error node.
        [ExcludeFromCodeCoverage]
        protected internal Db2LikeClauseIdentityOption(Sequence<PlainAtom> text)
            : base(text)
        {
            GC.KeepAlive(InitToken); // Work around CA1810
        }

        // Construct missing node.
        [ExcludeFromCodeCoverage]
        protected internal Db2LikeClauseIdentityOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken); // Work around CA1810
        }

        // Rehydration constructor.
        [ExcludeFromCodeCoverage]
        protected Db2LikeClauseIdentityOption(PlainAtom node): base(node)
        {
            GC.KeepAlive(InitToken); // Work around CA1810
        }
        
        #endregion

        #region Compound

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.LikeClauseIdentityOption;

        #endregion

        #region Methods

        /// <summary>
        /// Slots 0 and 1 are the inherited Keyword and Identity. Slot 2 is filled by the Option
        /// itself through Fill(ref slot) rather than slot.Fill, and SlotCount must stay 3 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                case 1: return slot.Fill(Identity);
                case 2: return ColumnAttribute.Fill(ref slot);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #endregion

        #region AST Factory

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2LikeClauseIdentityOption, Builder>
        {
            protected override Db2LikeClauseIdentityOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2LikeClauseIdentityOption(ref location);
            }

            protected override Db2LikeClauseIdentityOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2LikeClauseIdentityOption(text);
            }

            public override Builder CreateBuilder(Db2LikeClauseIdentityOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// AstNode factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2LikeClauseIdentityOption, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion

        #region Copy methods

        /// <summary>
        /// Delegate copy to most derived class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableLikeClauseOption CopyTableLikeClauseOption(SqlIncludingOrExcludingKeyword keyword, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing default for the nullable columnAttribute means no change, so a copy made
            // through the base type swaps only the keyword and keeps ColumnAttribute.
            return Copy(keyword: keyword, columnAttribute: default, trackerTokenSource: trackerTokenSource);
        }
        /// <summary>
        /// Makes a copy of this instance, assigning new values to the specified child members
        /// listed below. All other children are shared by the new instances.
        ///
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2LikeClauseIdentityOption Copy(SqlIncludingOrExcludingKeyword keyword=null, Option<Db2ColumnAttributes>? columnAttribute =default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Wrapping the Option in a nullable lets null mean keep the current attributes, while
            // any Option the caller passes replaces them, even one holding no value. Identity is
            // always reused. For example, Copy(keyword: k) keeps Identity and ColumnAttribute and
            // puts k in place of Keyword.
            var newNode = Db2Emit.Instance.CreateLikeClauseIdentityOption(keyword ?? Keyword, Identity, columnAttribute ?? ColumnAttribute);
            TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }
        #endregion

        #region Replacement

        /// <summary>
        /// Compute a replacement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, including the Option, goes through ctx.Apply, and a new node is emitted
            // instead of this one being changed.
            return Db2Emit.Instance.CreateLikeClauseIdentityOption(
                ctx.Apply(Keyword),
                ctx.Apply(Identity),
                ctx.Apply(ColumnAttribute));
        }
        #endregion
        
        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal partial class Serializer : CompoundSerializer<Db2LikeClauseIdentityOption> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2LikeClauseIdentityOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
            	// Written in the order CreateObject reads them back.
            	ctx.Write(node.Keyword);
            	ctx.Write(node.Identity);
            	// The Option writes itself, and CreateObject reads it back with
            	// Option<Db2ColumnAttributes>.Read after the two keywords.
            	node.ColumnAttribute.Serialize(ctx);
            }

            /// <summary>
            /// Uses the __filler constructor, so MemberValidation does not run on deserialized
            /// children.
            /// </summary>
            protected override Db2LikeClauseIdentityOption CreateObject(SerializerContext ctx)
            {
                return new Db2LikeClauseIdentityOption(
                    (SqlIncludingOrExcludingKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<Db2ColumnAttributes>.Read(ctx),
                    __filler: 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
        /// <summary>
        /// Returned by Serializer.Key to tell this node's serializer apart from others.
        /// </summary>
        private const long uniqueKey = 639276723740127375L;
        #endregion

        #region Builder 

        /// <summary>
        /// Builder for <see cref="Db2LikeClauseIdentityOption" />
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new partial class Builder: CompoundBuilder<Db2LikeClauseIdentityOption>
        {
            /// <summary>
            /// Copies the origin's keyword, and its attributes only when present, so an empty
            /// origin Option leaves the member unset. The builder holds no Identity, so a fresh
            /// build never receives one from it.
            /// </summary>
            public Builder(Db2LikeClauseIdentityOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    if (origin.ColumnAttribute.HasValue) columnAttribute.Value = origin.ColumnAttribute.Value;
                }
            }

            private SqlIncludingOrExcludingKeyword keyword;
            /// <summary>
            /// Holds either a finished attributes node or a nested builder; BuildImpl uses the
            /// nested builder's result first and the stored value only when no builder is set.
            /// </summary>
            private Member<Db2ColumnAttributes> columnAttribute;

            public override int TypeId => Db2Constants.LikeClauseIdentityOption;
            
            public SqlIncludingOrExcludingKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is refused only without an Origin; with one, Copy treats a null keyword
                    // as keeping the origin's keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"Keyword value can't be null.");

                    keyword = value;

                    SetModified();
                }
            }

            public Db2ColumnAttributes ColumnAttribute
            {
                get { return columnAttribute.Value; }
                set { columnAttribute.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a nested builder for the attributes child, obtained through GetBuilder with
            /// a reference to the columnAttribute field, so it is linked to this builder's field
            /// and its result is picked up when this builder builds.
            /// </summary>
            public TBuilder GetColumnAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2ColumnAttributes
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<Db2ColumnAttributes, TNode, TBuilder>(factory, ref columnAttribute);
            }
            public void SetColumnAttributeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2ColumnAttributes
            {
                columnAttribute.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's columnAttribute in place without capturing any state.
            /// </summary>
            public MemberProxy<Db2ColumnAttributes> GetColumnAttributeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.columnAttribute);
            }
            /// <summary>
            /// With an Origin, the attributes are always wrapped in Option.New, so the copy takes
            /// them from this builder instead of falling back to the origin's. Without an Origin,
            /// only keyword, the attributes and Comments go to
            /// Db2Emit.Instance.LikeClauseIdentityOption, and any ArgumentNullException it throws
            /// becomes the builder's missing-member exception.
            /// </summary>
            protected override Db2LikeClauseIdentityOption BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        keyword: keyword,
                        columnAttribute: Option.New(columnAttribute.Builder?.Build() ?? columnAttribute.Value), trackerTokenSource: CopyTrackerToken);

                try 
                {                
                    return Db2Emit.Instance.LikeClauseIdentityOption(
                        keyword,
                        columnAttribute.Builder?.Build() ?? columnAttribute.Value,
                        Comments
                        );
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion
    }
}
