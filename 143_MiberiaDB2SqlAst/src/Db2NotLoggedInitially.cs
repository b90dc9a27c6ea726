using Miberia.DB2.Sql.Ast;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

using Nil = Zenletia.Common.Nil;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Table option "[NOT] LOGGED [INITIALLY]" with an optional rollback part. LOGGED is the only
    /// required child, and the other three are Options that are empty when the source omits them.
    /// </summary>
    public class Db2NotLoggedInitially :
        Miberia.AnsiSql.AST.SqlCompound,
        Miberia.AnsiSql.AST.ISqlCreateTableOption,
        Miberia.AnsiSql.AST.ISqlCreateTableProperty,
        Miberia.AnsiSql.AST.ISqlDdlOption,
        IDb2Ast
    {
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Not;

        public readonly global::Miberia.DB2.Sql.Ast.Db2Keyword LOGGED;

        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Initially;

        public readonly Zenletia.Common.AST.Option<global::Miberia.DB2.Sql.Ast.Db2OnRollback> OnRollback;

        public const string NodeName = "NotLoggedInitially";

        private static NodeFactory factory;

        /// <summary>
        /// Key that ties serialized data to this node type. Data already written under this value
        /// is only read back as Db2NotLoggedInitially while the key stays the same.
        /// </summary>
        private const long uniqueKey = 639276723740157600L;

        #region Constructors

        /// <summary>
        /// Holds Db2LanguageServices.InitToken. Reading that value in the static constructor makes
        /// Db2LanguageServices initialize before the first node of this type exists.
        /// </summary>
        private static readonly Nil InitToken;

        static Db2NotLoggedInitially()
        {
            // Runs once, before the first instance is created or any static member is used.
            InitToken = Db2LanguageServices.InitToken;
        }

        #region Member validation

        /// <summary>
        /// A null LOGGED throws ArgumentNullException with "LOGGED" as the parameter name. The
        /// optional children are not checked, because an empty Option is valid.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            global::Miberia.DB2.Sql.Ast.Db2Keyword lOGGED)
        {
            string missingMember =
                null == lOGGED
                ? "LOGGED"
                : null;

            if(null != missingMember)
                throw new System.ArgumentNullException(
                    missingMember,
                    "Db2NotLoggedInitially must not contain null members.");

            return true;
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="Db2NotLoggedInitially"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a new node or a new
        /// error node. To create a new error node use <see
        /// cref="Nil" /> as the value for the non-token parameters.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2NotLoggedInitially(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @not, global::Miberia.DB2.Sql.Ast.Db2Keyword lOGGED, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> initially, Zenletia.Common.AST.Option<global::Miberia.DB2.Sql.Ast.Db2OnRollback> onRollback) : this(MemberValidation(lOGGED) ? @not : default, lOGGED, initially, onRollback, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2NotLoggedInitially(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @not, global::Miberia.DB2.Sql.Ast.Db2Keyword lOGGED, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> initially, Zenletia.Common.AST.Option<global::Miberia.DB2.Sql.Ast.Db2OnRollback> onRollback, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lOGGED) ? @not : default, lOGGED, initially, onRollback) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2NotLoggedInitially(
            #region Parameters

            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @not,
            global::Miberia.DB2.Sql.Ast.Db2Keyword lOGGED,
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> initially,
            Zenletia.Common.AST.Option<global::Miberia.DB2.Sql.Ast.Db2OnRollback> onRollback
            
            #endregion
            , int __filler)
            : base(
                0)
        {
            // Each constructor touches InitToken, so the static constructor has run by the time
            // the instance exists.
            _ = InitToken;
            this.Not = @not;
            this.LOGGED = lOGGED;
            this.Initially = initially;
            this.OnRollback = onRollback;

        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2NotLoggedInitially"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a new node or a new
        /// error node. To create a new error node use <see
        /// cref="Nil" /> as the value for the non-token parameters.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2NotLoggedInitially(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            #region Parameters

            
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @not,
            global::Miberia.DB2.Sql.Ast.Db2Keyword lOGGED,
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> initially,
            Zenletia.Common.AST.Option<global::Miberia.DB2.Sql.Ast.Db2OnRollback> onRollback
            
            #endregion
            )
            : base(
                ref locationInfo,
                false)
        {
            // This constructor does not validate its arguments. A null LOGGED is stored as given.
            _ = InitToken;
            this.Not = @not;
            this.LOGGED = lOGGED;
            this.Initially = initially;
            this.OnRollback = onRollback;

        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2NotLoggedInitially"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a new node or a new
        /// error node. To create a new error node use <see
        /// cref="Nil" /> as the value for the non-token parameters.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2NotLoggedInitially(
            ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(
                ref locationInfo,
                isError)
        {
            // Error node: no children are assigned, so all four fields keep their defaults.
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="Db2NotLoggedInitially"/> class.
        /// </summary>
        /// <param name="text">The text that this node should
        /// contain.</param>
        /// <remarks>
        /// This constructor is used by the Parser for the creation of
        /// error nodes. It produces an error node containing the
        /// original text that produced it.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2NotLoggedInitially(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(
                text)
        {
            // Error node built from raw parser text. The children keep their defaults.
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="Db2NotLoggedInitially"/> class.
        /// </summary>
        /// <param name="locationInfo">This node's location
        /// information.</param>
        /// <remarks>
        /// This constructor is used by the Parser for the creation of
        /// error nodes.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2NotLoggedInitially(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(
                ref locationInfo,
                true)
        {
            // Error node that has only a location. The children keep their defaults.
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2NotLoggedInitially"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a node from an existing
        /// tokenizer node.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2NotLoggedInitially(Zenletia.Common.AST.PlainAtom node)
            : base(
                node)
        {
            // Node wrapped around a tokenizer atom. The children keep their defaults.
            _ = InitToken;
        }

        #endregion

        #region AST Interface

        /// <summary>
        /// The unique ID assigned by the LanguageServices.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return global::Miberia.DB2.Sql.Ast.Db2Constants.NotLoggedInitially; }
        }

        /// <summary>
        /// The slots associated with this rule.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot order follows the source text: NOT, LOGGED, INITIALLY, rollback part. Replace
            // and the serializer use the same order.
            switch (index)
            {
                case 0:
                    // An empty Option still fills its slot, so the slot count stays at 4 whichever
                    // keywords are present.
                    return this.Not.Fill(ref slot);
                case 1:
                    return slot.Fill(this.LOGGED);
                case 2:
                    return this.Initially.Fill(ref slot);
                case 3:
                    return this.OnRollback.Fill(ref slot);
            }

            // Any index outside 0 to 3 throws.
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// The amount of slots in this AST node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // This count must match the cases in GetSlot.
            get { return 4; }
        }

        #endregion

        #region Leaf members

        /// <summary>
        /// Exposes the node creation to the other <see cref="Db2Compound"/> instances.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially, global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially.Builder>
            Factory
        {
            // The factory is created lazily on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node, using the given options if any.
        /// </summary>
        /// <remarks>
        /// 	<para>The optional parameters can be used to set the new node's members.</para>
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially Copy(
            bool? @not = null,
            
            bool? initially = null,
            Zenletia.Common.AST.Option<global::Miberia.DB2.Sql.Ast.Db2OnRollback>? onRollback = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For @not and initially, null keeps the current child, true puts in a new keyword and
            // false makes it empty. For onRollback, null keeps the current part, while any given
            // Option, even an empty one, replaces it. LOGGED is always carried over unchanged.
            global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially result =
                global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateNotLoggedInitially(
                    @not.HasValue
                    ? (@not.Value ? (global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Not : (Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty)
                    : Not,
                    
                    this.LOGGED,
                    
                    initially.HasValue
                    ? (initially.Value ? (global::Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Initially : (Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty)
                    : Initially,
                    
                    onRollback.HasValue
                    ? onRollback.Value
                    : OnRollback);
            
            // Records the link between this node and its copy, using trackerTokenSource when one
            // is given.
            TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Creates a copy of this node, replacing its children as specified. Analog to
        /// <see cref="Db2Traversable"/>.Visit.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each of the four children goes through the replacer context in slot order, and a new
            // node is built from the results.
            return global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateNotLoggedInitially(
                        ctx.Apply(this.Not),
                        ctx.Apply(this.LOGGED),
                        ctx.Apply(this.Initially),
                        ctx.Apply(this.OnRollback));
        }
        #endregion
        /// <summary>
        /// A <see cref="global::Zenletia.Common.AST.LanguageServices"/> instance that created this node. WARNING: when
        /// serializing and then deserializing LanguageServices values are not preserved.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                // Always returns the shared DB2 instance, whatever actually created the node. This
                // is why a deserialized node still reports DB2 services.
                return Db2LanguageServices.Instance;
            }
        }

        #region Private node factory implementation

        /// <summary>
        /// Gives the parser a way to create error nodes and gives callers builders for existing
        /// nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory :
            Zenletia.Common.AST.Factory<
                global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially,
                global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially.Builder>
        {
            protected override global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially CreateErrorNode(
                ref global::Zenletia.Common.AST.LocationInfo location)
            {
                // Error node that has only a location and no children.
                return new global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially(
                    ref location);
            }

            protected override global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially CreateErrorNode(
                Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                // Error node that keeps the raw text the parser could not match.
                return new global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially(text);
            }

            public override global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially.Builder CreateBuilder(global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially node)
            {
                return new global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially.Builder(node);
            }
        }
        #endregion

        #region Node serialization

        /// <summary>
        /// Exported through MEF so the serialization framework can find this delegate without an
        /// explicit registration.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially node,
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: Not, LOGGED, Initially,
                // OnRollback.
                node.Not.Serialize(ctx);
                ctx.Write(node.LOGGED);
                node.Initially.Serialize(ctx);
                node.OnRollback.Serialize(ctx);
            }

            protected override global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are read in the order they were written. The trailing 0 selects the
                // constructor that does no validation.
                return new global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially(global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (global::Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), global::Zenletia.Common.AST.Option<global::Miberia.DB2.Sql.Ast.Db2OnRollback>.Read(ctx), 0);
            }
        }
        #endregion


        #region Builder class

        /// <summary>
        /// Defines a Builder for the class <see cref="Db2NotLoggedInitially" />.
        /// </summary>
        /// <remarks
        /// >
        /// If the class <see cref="Db2NotLoggedInitially" /> is a node, the builder
        /// class returned by this property enables copy and replacements.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder :
            Zenletia.Common.AST.CompoundBuilder<global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially>
        {
            #region Indexed child nodes
            /// <summary>
            /// Holds either a finished rollback node or a nested builder for one. BuildImpl prefers
            /// the builder when both are set.
            /// </summary>
            private Member<global::Miberia.DB2.Sql.Ast.Db2OnRollback> onRollback;
            #endregion

            #region Constructor

            public Builder(
                global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially origin = null)
                : base(origin)
            {
                if (null != origin)
                {
                    if (origin.Not.HasValue)
                    {
                        // The flags are set only when the keyword is present, so they are always
                        // true or null here. A null flag makes Copy keep the original child.
                        this.@not = origin.Not.HasValue;
                        
                    }
                    
                    if (origin.Initially.HasValue)
                    {
                        this.initially = origin.Initially.HasValue;
                        
                    }
                    
                    if (origin.OnRollback.HasValue)
                    {
                        // Stores the original rollback node itself, not a copy.
                        this.onRollback.Value = origin.OnRollback.Value;
                        
                    }
                    
                }
            }

            #endregion

            #region Abstract

            public override int TypeId
            {
                get { return global::Miberia.DB2.Sql.Ast.Db2Constants.NotLoggedInitially; }
            }
            #endregion
            #region Literal Children with type token
            private bool? @not;
            private bool? initially;
            #endregion

            #region Normal Children

            public bool? Not
            {
                get
                {
                    return this.@not;
                }

                set
                {
                    this.@not = value;
                    // Marks the builder as changed so the base class knows the built node must
                    // differ from Origin.
                    base.SetModified();
                }
            }

            public bool? Initially
            {
                get
                {
                    return this.initially;
                }

                set
                {
                    this.initially = value;
                    base.SetModified();
                }
            }

            public global::Miberia.DB2.Sql.Ast.Db2OnRollback OnRollback
            {
                get
                {
                    return this.onRollback.Value;
                }
                
                set
                {
                    // SetValue takes the owning builder, so the member can record the change on
                    // it.
                    this.onRollback.SetValue(value, this);
                }
            }
            public TBuilder GetOnRollbackBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where
                TNode : global::Miberia.DB2.Sql.Ast.Db2OnRollback
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a builder for the rollback part and keeps it in the member, so later
                // edits to that builder reach the result of BuildImpl.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.DB2.Sql.Ast.Db2OnRollback, TNode, TBuilder>(factory, ref this.onRollback);
            }

            public void SetOnRollbackBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where
                TNode : global::Miberia.DB2.Sql.Ast.Db2OnRollback
            {
                this.onRollback.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<global::Miberia.DB2.Sql.Ast.Db2OnRollback> GetOnRollbackSlot()
            {
                // Gives external code a handle on the rollback member through a ref accessor,
                // without exposing the field itself.
                return CreateMemberProxy(this, m => ref m.onRollback);
            }

            #endregion

            /// <summary>
            /// Rebuild a Db2NotLoggedInitially with the values from this builder.
            /// When the original node is not null (it was built from an existing node), the node is copied
            /// and the non-null values in this builder replaces the existing information. 
            /// Default values set up in the constructor of Db2NotLoggedInitially are replaced by non-null values in this
            /// builder.
            /// </summary>
            protected override global::Miberia.DB2.Sql.Ast.Db2NotLoggedInitially BuildImpl()
            {
                // With an origin, the node is rebuilt by copying it. LOGGED always comes from the
                // original node.
                if (null != base.Origin)
                {
                    // The rollback part is always passed as a non-null Option, so Copy never falls
                    // back to the original's OnRollback on this path. The value comes from the
                    // nested builder when one exists, otherwise from the stored value.
                    return base.Origin.Copy(
                        this.@not,
                        this.initially,
                        Option.New<global::Miberia.DB2.Sql.Ast.Db2OnRollback>((this.onRollback.Builder?.Build()) ?? this.onRollback.Value),
                        CopyTrackerToken
                        );
                }

                // Without an origin, the builder has no LOGGED of its own, so the emitter has to
                // supply it.
                try
                {
                    return Db2Emit.Instance.NotLoggedInitially(
                        this.@not,
                        this.initially,
                        (this.onRollback.Builder?.Build()) ?? this.onRollback.Value,
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException missingMember)
                {
                    // Turns the emitter's null-argument error into the builder's missing-member
                    // error, which names the member that was not set.
                    throw this.GetMissingMemberException(missingMember);
                }
            }
            

        }
        #endregion

    }
}
