namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode.Attributes;

    #region SqlSchemaCharacterSetSpecification

    /// <summary>
    /// A class representing the <c>SchemaCharacterSetSpecification</c> rule.
    /// <para>
    /// GRAMMAR:<br/>
    /// &lt;schema character set specification> ::=   &lt;mandatory> CHARACTER SET [ EQUALS OPERATOR ] &lt;schema character set specification value><br/>
    /// &lt;schema character set specification value> ::= &lt;character set specification><br/>
    ///                                               | &lt;introducer> &lt;character string literal>
    /// </para>
    /// </summary>
    public class SqlSchemaCharacterSetSpecification : SqlCompound
    {
        /// <summary>
        /// Gets the child that represents the Default member.
        /// </summary>
        public readonly SqlKeyword Default;

        /// <summary>
        /// Gets the child that represents the CharacterSet member.
        /// </summary>
        public readonly SqlCharacterSet CharacterSet;

        /// <summary>
        /// The name of the node. It is set the the rule name.
        /// </summary>
        public new const string NodeName = "SchemaCharacterSetSpecification";

        [ExcludeFromCodeCoverage]
        internal SqlSchemaCharacterSetSpecification(SqlKeyword @default, SqlCharacterSet characterSet)
        :
            this(MemberValidation(@default, characterSet) ? @default : default(SqlKeyword),
                 characterSet, 0)
        {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @default, SqlCharacterSet characterSet)
        {
            // Members are checked in declaration order, so when both are null the exception names
            // "Default".
            var name =
                @default == null ? "Default" :
                characterSet == null ? "CharacterSet" :
                null;

            if (name != null) throw new ArgumentNullException(name, "SqlSchemaCharacterSetSpecification must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// A constructor for internal use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterSetSpecification(SqlKeyword @default, SqlCharacterSet characterSet, int __filler)
        :
            base(0)
        {
            Default = @default;
            CharacterSet = characterSet;
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlSchemaCharacterSetSpecification(SqlKeyword @default, SqlCharacterSet characterSet,
                                                 ref Zenletia.Common.AST.LocationInfo locationInfo)
        :
            this(ref locationInfo, MemberValidation(@default, characterSet) ? @default : default(SqlKeyword), characterSet)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterSetSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo,
                                                  SqlKeyword @default, SqlCharacterSet characterSet)
        :
            base(ref locationInfo, false)
        {
            
            Default = @default;
            CharacterSet = characterSet;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterSetSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSchemaCharacterSetSpecification(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSchemaCharacterSetSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterSetSpecification(Zenletia.Common.AST.PlainAtom node) : base(node) {}


        /// <summary>
        /// The value that identifies this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.SchemaCharacterSetSpecification; }
        }

        /// <summary>
        /// Used to fill slots with the node's children.
        /// </summary>
        /// <param name="index">The slot index.</param>
        /// <param name="''slot''">
        /// A record struct that could be used to fill all the 
        /// necessary information when constructing a <see cref="ParsedText"/>
        /// that represent this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot indexes follow the grammar order, and SlotCount must equal the number of cases
            // here.
            switch (index)
            {
                case 0: return slot.Fill(Default);
                case 1: return slot.Fill(CharacterSet);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The number of children that this node has.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Constructs a new <see cref="SqlSchemaCharacterSetSpecification"/>
        /// as an updated copy of this node.
        /// </summary>
        /// <param name="characterSet">
        /// The CharacterSet value for the new <see cref="SqlSchemaCharacterSetSpecification"/>.
        /// Use <c>CharacterSet</c> to keep the value from this node.
        /// </param>
        /// <param name="trackerTokenSource">The <see cref="Zenletia.Common.Tools.ICopyTrackerTokenSource"/>
        /// for the new <see cref="SqlSchemaCharacterSetSpecification"/>.
        /// Use <c>An actual copy tracker token source containing<see cref="Zenletia.Common.Tools.CopyTrackerToken"/>
        /// </c> to keep the <see cref="Zenletia.Common.Tools.CopyTrackerToken"/> from this node.
        /// </param>
        /// <returns>
        /// A new <see cref="SqlSchemaCharacterSetSpecification"/> as a copy of this node.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public SqlSchemaCharacterSetSpecification Copy(SqlCharacterSet characterSet = null,
                                                    Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Default is always taken from this node. Only the character set can be replaced, and
            // a null argument keeps the current one.
            SqlSchemaCharacterSetSpecification result =
                SqlEmit.Instance.CreateSchemaCharacterSetSpecification(Default, characterSet ?? CharacterSet);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Constructs a new <see cref="SqlSchemaCharacterSetSpecification"/>
        /// by replacing patterns in this node's tree.
        /// </summary>
        /// <param name="''ctx''">The current replacement context (<see cref="SqlReplacerContext"/>)</param>
        /// <returns>The resulting node.</returns>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, including the keyword, goes through the replacer. The result is a new
            // node and is not copy-tracked.
            return  SqlEmit.Instance.CreateSchemaCharacterSetSpecification(
					    ctx.Apply(Default),
					    ctx.Apply(CharacterSet));

        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<SqlSchemaCharacterSetSpecification,SqlSchemaCharacterSetSpecification.Builder>
        {
            protected override SqlSchemaCharacterSetSpecification CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                // The location-only constructor passes isError true to the base, so this yields an
                // error node with no children.
                return new SqlSchemaCharacterSetSpecification(ref location);
            }
            protected override SqlSchemaCharacterSetSpecification CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlSchemaCharacterSetSpecification(text);
            }
            public override SqlSchemaCharacterSetSpecification.Builder CreateBuilder(SqlSchemaCharacterSetSpecification node)
            {
                return new SqlSchemaCharacterSetSpecification.Builder(node);
            }
        }

        static NodeFactory factory;

        /// <summary>
        /// The reference to the NodeFactory for this AST Node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<SqlSchemaCharacterSetSpecification,SqlSchemaCharacterSetSpecification.Builder> Factory
        {
            // The factory is created lazily without locking. Concurrent first calls may each build
            // one, and the instances are interchangeable.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// This key identifies the node type in serialized data. Changing it makes previously
        /// serialized trees of this node unreadable, and it must differ from every other
        /// serializer's key.
        /// </summary>
        const long uniqueKey = 639276723486392649L;

        /// <summary>
        /// AST Serialization class
        /// </summary>

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlSchemaCharacterSetSpecification>
        {
            /// <summary>
            /// AST node key
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>Serialzies the children of the node.</summary>
            /// <param name="node">The instance to de serialize.</param>
            /// <param name="ctx">Serialization context</param>
            protected override void WriteChildren(SqlSchemaCharacterSetSpecification node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This write order is the read order CreateObject depends on, so the two must
                // change together.
                ctx.Write(node.Default);
                ctx.Write(node.CharacterSet);
            }

            /// <summary>
            /// Creates a new instance of <see cref="SqlSchemaCharacterSetSpecification"/> based on the serialization context.
            /// </summary>
            /// <param name="''ctx''">The serialization context for the new instance.</param>
            protected override SqlSchemaCharacterSetSpecification CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The reads must follow the order WriteChildren used, Default then CharacterSet.
                // The filler overload skips MemberValidation, so deserialized nulls are not
                // rejected here.
                var result = 
                    new SqlSchemaCharacterSetSpecification((SqlKeyword)ctx.Read(), (SqlCharacterSet)ctx.Read(), 0);
                return result;
            }
        }

        /// <summary>
        /// A builder class for the <see cref="SqlSchemaCharacterSetSpecification"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<SqlSchemaCharacterSetSpecification>
        {
            
            /// <summary>Initializes a new Builder instance.</summary> 
            /// <param name="origin">The <see cref="SqlSchemaCharacterSetSpecification"/> instance that originated this builder.</param>
            public Builder(SqlSchemaCharacterSetSpecification origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    // Only the character set is loaded from the origin. Default is not a builder
                    // member and comes back through Copy in BuildImpl.
                    characterSet.Value = origin.CharacterSet;
                }
            }

            /// <summary>A value that identifies this builder as a builder for a node of type <see cref="SqlSchemaCharacterSetSpecification"/>.</summary>
            public override int TypeId
            {
                get { return SqlConstants.SchemaCharacterSetSpecification; }
            }

            /// <summary>Gets or sets the CharacterSet child of the node.</summary> 
            public SqlCharacterSet CharacterSet
            {
                get {
                       return characterSet.Value;
                   }
                set 
                {
                    // Null is rejected here because the character set is mandatory. Clearing it is
                    // not possible through the setter.
                    characterSet.SetValue(value ?? throw new ArgumentNullException("value", "CharacterSet value can't be null."),this);
                   }
            }

            /// <summary>
            /// Gets a builder for the CharacterSet child of the node.
            /// </summary>
            /// <remarks>If the value for the CharacterSet child isn't a <see cref="Builder"/>, it will be converted into one using the <see cref="Builder(TNode)"/> constructor.</remarks>
            /// <typeparam name="TNode">The type of the node produced by the factory.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder produced by the factory.</typeparam>
            /// <param name="factory">A factory for the type represented by the CharacterSet child of the node.</param>
            /// <returns>A builder for the value of the CharacterSet child of the node.</returns>
            public TBuilder GetCharacterSetBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlCharacterSet
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref characterSet);
            }

            /// <summary>
            /// Sets the value of the CharacterSet child to the node produced by the passed builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node produced by the factory.</typeparam>
            /// <param name="builder">A builder of a SqlCharacterSet.</param>
            public void SetCharacterSetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : SqlCharacterSet
            {
                characterSet.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for the CharacterSet slot of the node.
            /// </summary>
            /// <remarks>The resulting Slot points to the origin node. If this builder doesn't have an origin it throws.</remarks>
            /// <returns>A slot pointing to the current value of the CharacterSet slot of the node.</returns>
            public Zenletia.Common.AST.MemberProxy<SqlCharacterSet> GetCharacterSetSlot()
            {
                // The proxy refers to the builder member by ref, so edits through it change what
                // BuildImpl reads.
                return CreateMemberProxy(this, x=>ref x.characterSet);
            }

            Zenletia.Common.AST.BaseBuilder.Member<SqlCharacterSet> characterSet;

            protected override SqlSchemaCharacterSetSpecification BuildImpl()
            {
                if(this.Origin != null)
                {
                    // With an origin the build is a Copy, so the origin's Default keyword and
                    // copy-tracking carry over. Only the character set, the one member the builder
                    // exposes, can differ.
                    return Origin.Copy(characterSet.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is emitted from the builder's members plus its
                    // Comments. A missing character set shows up as an ArgumentNullException,
                    // which is rethrown as a missing-member error naming the builder.
                    return SqlEmit.Instance.SchemaCharacterSetSpecification(characterSet.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }

    #endregion SqlSchemaCharacterSetSpecification

    #region SqlSchemaNameAuthorizationClause

    /// <summary>
    /// A class representing the <c>SchemaNameAuthorizationClause</c> rule.
    /// <para>
    /// GRAMMAR:<br/>
    /// &lt;schema name clause> ::= &lt;mandatory>  AUTHORIZATION &lt;schema authorization identifier><br/>
    ///                         | &lt;schema name> [ AUTHORIZATION &lt;schema authorization identifier> ]
    /// </para>
    /// </summary>
    [Category("Common Clause")]
    [GrammarElementAttribute("AUTHORIZATION")]
    public class SqlSchemaNameAuthorizationClause : SqlSchemaNameClause
    {
        /// <summary>
        /// Gets the child that represents the Authorization member.
        /// </summary>
        [After("SchemaName")]
        public readonly SqlKeyword Authorization;

        /// <summary>
        /// Gets the child that represents the AuthorizationIdentifier member.
        /// </summary>
        [After("Authorization")]
        public readonly SqlName AuthorizationIdentifier;

        /// <summary>
        /// The name of the node. It is set the the rule name.
        /// </summary>
        public new const string NodeName = "SchemaNameAuthorizationClause";

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword authorization, SqlName authorizationIdentifier)
        {
            // The check order matches the declaration order, so when both are null "Authorization"
            // is reported. The schema name is optional and is not checked.
            var name =
                authorization == null ? "Authorization" :
                authorizationIdentifier == null ? "AuthorizationIdentifier" :
                null;

            if (name != null) throw new ArgumentNullException(name, "SqlSchemaNameAuthorizationClause must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// A constructor for internal use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSchemaNameAuthorizationClause(Zenletia.Common.AST.Option<SqlName> schemaName, SqlKeyword authorization, SqlName authorizationIdentifier) : this(MemberValidation(authorization, authorizationIdentifier) ? schemaName : default, authorization, authorizationIdentifier, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlSchemaNameAuthorizationClause(Zenletia.Common.AST.Option<SqlName> schemaName, SqlKeyword authorization, SqlName authorizationIdentifier, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(authorization, authorizationIdentifier) ? schemaName : default, authorization, authorizationIdentifier) { }

        [ExcludeFromCodeCoverage]
        protected SqlSchemaNameAuthorizationClause(Zenletia.Common.AST.Option<SqlName> schemaName, SqlKeyword authorization, SqlName authorizationIdentifier, int __filler)
        :
            base(schemaName, 0)
        {
            
            Authorization = authorization;
            AuthorizationIdentifier = authorizationIdentifier;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSchemaNameAuthorizationClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlName> schemaName, SqlKeyword authorization, SqlName authorizationIdentifier)
        : base(ref locationInfo,schemaName)
        {
            
            Authorization = authorization;
            AuthorizationIdentifier = authorizationIdentifier;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSchemaNameAuthorizationClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSchemaNameAuthorizationClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSchemaNameAuthorizationClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlSchemaNameAuthorizationClause(Zenletia.Common.AST.PlainAtom node) : base(node) {}


        /// <summary>
        /// The value that identifies this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.SchemaNameAuthorizationClause; }
        }

        /// <summary>
        /// Used to fill slots with the node's children.
        /// </summary>
        /// <param name="index">The slot index.</param>
        /// <param name="''slot''">
        /// A record struct that could be used to fill all the 
        /// necessary information when constructing a <see cref="ParsedText"/>
        /// that represent this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot 0 is the optional schema name, which fills itself through the Option. It comes
            // before the two AUTHORIZATION members, matching the source order.
            switch (index)
            {
                case 0: return SchemaName.Fill(ref slot);
                case 1: return slot.Fill(Authorization);
                case 2: return slot.Fill(AuthorizationIdentifier);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The number of children that this node has.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        static NodeFactory factory;

        /// <summary>
        /// The reference to the NodeFactory for this AST Node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<SqlSchemaNameAuthorizationClause,SqlSchemaNameAuthorizationClause.Builder> Factory
        {
            // This is created lazily without a lock, and any of several racing instances may end
            // up stored.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Constructs a new <see cref="SqlSchemaNameAuthorizationClause"/>
        /// as an updated copy of this node's <see cref="SqlSchemaNameClause"/> member.
        /// </summary>
        /// <param name="schemaName">
        /// The SchemaName value for the new <see cref="SqlSchemaNameAuthorizationClause"/>.
        /// Use <c>SchemaName</c> to keep the value from this node.
        /// </param>
        /// <param name="trackerTokenSource">The <see cref="Zenletia.Common.Tools.ICopyTrackerTokenSource"/>
        /// for the new <see cref="SqlSchemaNameAuthorizationClause"/>.
        /// Use <c>An actual copy tracker token source containing<see cref="Zenletia.Common.Tools.CopyTrackerToken"/>
        /// </c> to keep the <see cref="Zenletia.Common.Tools.CopyTrackerToken"/> from this node.
        /// </param>
        /// <returns>
        /// A new <see cref="SqlSchemaNameAuthorizationClause"/>
        /// as an updated copy of this node's <see cref="SqlSchemaNameClause"/> member.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override SqlSchemaNameClause CopySchemaNameClause(Zenletia.Common.AST.Option<SqlName>? schemaName, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // The authorization identifier is passed as null so the current one is kept. Only the
            // schema name and tracking change.
            return Copy(schemaName, null, trackerTokenSource);
        }

        /// <summary>
        /// Constructs a new <see cref="SqlSchemaNameAuthorizationClause"/> as a copy of this node.
        /// </summary>
        /// <param name="schemaName">
        /// The SchemaName value for the new <see cref="SqlSchemaNameAuthorizationClause"/>.
        /// Use <c>SchemaName</c> to keep the value from this node.
        /// </param>
        /// <param name="authorizationIdentifier">
        /// The AuthorizationIdentifier value for the new <see cref="SqlSchemaNameAuthorizationClause"/>.
        /// Use <c>AuthorizationIdentifier</c> to keep the value from this node.
        /// </param>
        /// <param name="trackerTokenSource">The <see cref="Zenletia.Common.Tools.ICopyTrackerTokenSource"/>
        /// for the new <see cref="SqlSchemaNameAuthorizationClause"/>.
        /// Use <c>An actual copy tracker token source containing<see cref="Zenletia.Common.Tools.CopyTrackerToken"/>
        /// </c> to keep the <see cref="Zenletia.Common.Tools.CopyTrackerToken"/> from this node.
        /// </param>
        /// <returns>
        /// A new <see cref="SqlSchemaNameAuthorizationClause"/> as a copy of this node.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public SqlSchemaNameAuthorizationClause Copy(Zenletia.Common.AST.Option<SqlName>? schemaName = default(Zenletia.Common.AST.Option<SqlName>?), SqlName authorizationIdentifier = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null schemaName argument (no HasValue) keeps the current schema name. Passing an
            // Option holding no name explicitly clears it. The Authorization keyword is never
            // replaced.
            SqlSchemaNameAuthorizationClause result =
                SqlEmit.Instance.CreateSchemaNameAuthorizationClause(
					    schemaName.HasValue ? schemaName.Value : SchemaName,
					    Authorization,
					    authorizationIdentifier ?? AuthorizationIdentifier);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Constructs a new <see cref="SqlSchemaNameAuthorizationClause"/>
        /// by replacing patterns in this node's tree.
        /// </summary>
        /// <param name="''ctx''">The current replacement context (<see cref="SqlReplacerContext"/>)</param>
        /// <returns>The resulting node.</returns>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The schema name is handed to the replacer as an Option, so a replacement can add or
            // drop it.
            return  SqlEmit.Instance.CreateSchemaNameAuthorizationClause(
					    ctx.Apply(SchemaName),
					    ctx.Apply(Authorization),
					    ctx.Apply(AuthorizationIdentifier));

        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<SqlSchemaNameAuthorizationClause,SqlSchemaNameAuthorizationClause.Builder>
        {
            protected override SqlSchemaNameAuthorizationClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlSchemaNameAuthorizationClause(ref location);
            }
            protected override SqlSchemaNameAuthorizationClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlSchemaNameAuthorizationClause(text);
            }
            public override SqlSchemaNameAuthorizationClause.Builder CreateBuilder(SqlSchemaNameAuthorizationClause node)
            {
                return new SqlSchemaNameAuthorizationClause.Builder(node);
            }
        }

        /// <summary>
        /// This is the serialization key for this node type. It must stay stable across builds and
        /// unique among exported serializers.
        /// </summary>
        const long uniqueKey = 639276723486394189L;

        /// <summary>
        /// AST Serialization class
        /// </summary>

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlSchemaNameAuthorizationClause>
        {
            /// <summary>
            /// AST node key
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>Serialzies the children of the node.</summary>
            /// <param name="node">The instance to de serialize.</param>
            /// <param name="ctx">Serialization context</param>
            protected override void WriteChildren(SqlSchemaNameAuthorizationClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // SchemaName is optional and goes through Option's own serialization. It must stay
                // first to match CreateObject.
                node.SchemaName.Serialize(ctx);
                ctx.Write(node.Authorization);
                ctx.Write(node.AuthorizationIdentifier);
            }

            /// <summary>
            /// Creates a new instance of <see cref="SqlSchemaNameAuthorizationClause"/> based on the serialization context.
            /// </summary>
            /// <param name="''ctx''">The serialization context for the new instance.</param>
            protected override SqlSchemaNameAuthorizationClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The Option is read first because WriteChildren writes SchemaName through
                // Option.Serialize before the two plain members. Reordering either side corrupts
                // every later read.
                var result = 
                    new SqlSchemaNameAuthorizationClause(Zenletia.Common.AST.Option<SqlName>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
                return result;
            }
        }

        /// <summary>
        /// A builder class for the <see cref="SqlSchemaNameAuthorizationClause"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<SqlSchemaNameAuthorizationClause>
        {
            
            /// <summary>Initializes a new Builder instance.</summary> 
            /// <param name="origin">The <see cref="SqlSchemaNameAuthorizationClause"/> instance that originated this builder.</param>
            public Builder(SqlSchemaNameAuthorizationClause origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    // An absent schema name leaves the builder member unset rather than set to
                    // null.
                    if (origin.SchemaName.HasValue)
                        schemaName.Value = origin.SchemaName.Value;
                    // This member is loaded unconditionally, since validated nodes never hold a
                    // null authorization identifier.
                    authorizationIdentifier.Value = origin.AuthorizationIdentifier;
                }
            }

            /// <summary>A value that identifies this builder as a builder for a node of type <see cref="SqlSchemaNameAuthorizationClause"/>.</summary>
            public override int TypeId
            {
                get { return SqlConstants.SchemaNameAuthorizationClause; }
            }

            /// <summary>Gets or sets the SchemaName child of the node.</summary> 
            public new SqlName SchemaName
            {
                get {
                       return schemaName.Value;
                   }
                set 
                {
                    // Unlike the identifier setter, null is accepted here because the schema name
                    // is optional.
                    schemaName.SetValue(value,this);
                   }
            }

            /// <summary>
            /// Gets a builder for the SchemaName child of the node.
            /// </summary>
            /// <remarks>If the value for the SchemaName child isn't a <see cref="Builder"/>, it will be converted into one using the <see cref="Builder(TNode)"/> constructor.</remarks>
            /// <typeparam name="TNode">The type of the node produced by the factory.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder produced by the factory.</typeparam>
            /// <param name="factory">A factory for the type represented by the SchemaName child of the node.</param>
            /// <returns>A builder for the value of the SchemaName child of the node.</returns>
            public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref schemaName);
            }

            /// <summary>
            /// Sets the value of the SchemaName child to the node produced by the passed builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node produced by the factory.</typeparam>
            /// <param name="builder">A builder of a SqlSchemaName.</param>
            public void SetSchemaNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : SqlName
            {
                schemaName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for the SchemaName slot of the node.
            /// </summary>
            /// <remarks>The resulting Slot points to the origin node. If this builder doesn't have an origin it throws.</remarks>
            /// <returns>A slot pointing to the current value of the SchemaName slot of the node.</returns>
            public new Zenletia.Common.AST.MemberProxy<SqlName> GetSchemaNameSlot()
            {
                return CreateMemberProxy(this, x=>ref x.schemaName);
            }

            /// <summary>Gets or sets the AuthorizationIdentifier child of the node.</summary> 
            public new SqlName AuthorizationIdentifier
            {
                get {
                       return authorizationIdentifier.Value;
                   }
                set 
                {
                    // A null identifier is refused because the AUTHORIZATION clause needs it.
                    authorizationIdentifier.SetValue(value ?? throw new ArgumentNullException("value", "AuthorizationIdentifier value can't be null."),this);
                   }
            }

            /// <summary>
            /// Gets a builder for the AuthorizationIdentifier child of the node.
            /// </summary>
            /// <remarks>If the value for the AuthorizationIdentifier child isn't a <see cref="Builder"/>, it will be converted into one using the <see cref="Builder(TNode)"/> constructor.</remarks>
            /// <typeparam name="TNode">The type of the node produced by the factory.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder produced by the factory.</typeparam>
            /// <param name="factory">A factory for the type represented by the AuthorizationIdentifier child of the node.</param>
            /// <returns>A builder for the value of the AuthorizationIdentifier child of the node.</returns>
            public TBuilder GetAuthorizationIdentifierBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref authorizationIdentifier);
            }

            /// <summary>
            /// Sets the value of the AuthorizationIdentifier child to the node produced by the passed builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node produced by the factory.</typeparam>
            /// <param name="builder">A builder of a SqlName.</param>
            public void SetAuthorizationIdentifierBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : SqlName
            {
                authorizationIdentifier.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for the AuthorizationIdentifier slot of the node.
            /// </summary>
            /// <remarks>The resulting Slot points to the origin node. If this builder doesn't have an origin it throws.</remarks>
            /// <returns>A slot pointing to the current value of the AuthorizationIdentifier slot of the node.</returns>
            public Zenletia.Common.AST.MemberProxy<SqlName> GetAuthorizationIdentifierSlot()
            {
                return CreateMemberProxy(this, x=>ref x.authorizationIdentifier);
            }

            Zenletia.Common.AST.BaseBuilder.Member<SqlName> schemaName;
            Zenletia.Common.AST.BaseBuilder.Member<SqlName> authorizationIdentifier;

            protected override SqlSchemaNameAuthorizationClause BuildImpl()
            {
                if(this.Origin != null)
                {
                    // With an origin the schema name is always wrapped with Option.New, so a
                    // builder whose origin had no schema name and was never given one passes
                    // Option.New of an empty value to Copy. The HasValue check in Copy then holds,
                    // and the empty value replaces the origin's own rather than keeping it.
                    return Origin.Copy(Zenletia.Common.AST.Option.New((schemaName.Builder?.Build() ?? schemaName.Value)), authorizationIdentifier.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin the schema name may be absent while the authorization
                    // identifier must be present. A null from GetValue reaches the emitter, and
                    // the ArgumentNullException it raises is turned into a missing-member error
                    // below.
                    return SqlEmit.Instance.SchemaNameAuthorizationClause(authorizationIdentifier.GetValue(), (schemaName.Builder?.Build() ?? schemaName.Value), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
    #endregion SqlSchemaNameAuthorizationClause
}
