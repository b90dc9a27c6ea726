namespace Miberia.Transact.Sql.Ast
{
    public class TSqlCreateAssembly: Miberia.AnsiSql.AST.SqlDataDefinitionLanguage, ITSqlAst
    {
        #region Class Members

        /// <summary>
        /// Reference to the Create
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
        /// <summary>
        /// Reference to the Assembly
        /// </summary>
        public readonly TSqlKeyword Assembly;
        /// <summary>
        /// Reference to the Name
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName Name;
        /// <summary>
        /// Reference to the Authorization
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TSqlAuthorizationName> Authorization;
        /// <summary>
        /// Reference to the From
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword From;
        /// <summary>
        /// Reference to the Sources
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> Sources;
        /// <summary>
        /// Reference to the PermissionSet
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TSqlAssemblyPermissionSet> PermissionSet;

        public const string NodeName = "CreateAssembly";

        private static readonly Zenletia.Common.Nil InitToken;

        private static NodeFactory factory;

        private const long uniqueKey = 639283858058537546L;

        #endregion

        static TSqlCreateAssembly()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        #region CheckMemberValidation

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation (Miberia.AnsiSql.AST.SqlKeyword create, TSqlKeyword assembly, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword from, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> sources)
        {
            System.String memberError =
                create is null ? "Create" :
                assembly is null ? "Assembly" :
                name is null ? "Name" :
                from is null ? "From" :
                sources is null ? "Sources" :
                default(System.String)
            ;
            if (memberError != null)
                throw new System.ArgumentNullException(memberError, "TSqlCreateAssembly must not contain null members.");
            return true;
        }
        #endregion
        #region Constructor

        ///<summary>
        /// Initializes a new instance of the <see cref="TSqlCreateAssembly">TSqlCreateAssembly</see> class.
        ///</summary>
        ///<param name="create">Initial value for the <see cref="TSqlCreateAssembly.Create"/> member - cannot be null</param>
        ///<param name="assembly">Initial value for the <see cref="TSqlCreateAssembly.Assembly"/> member</param>
        ///<param name="name">Initial value for the <see cref="TSqlCreateAssembly.Name"/> member - cannot be null</param>
        ///<param name="authorization">Initial value for the <see cref="TSqlCreateAssembly.Authorization"/> member</param>
        ///<param name="from">Initial value for the <see cref="TSqlCreateAssembly.From"/> member - cannot be null</param>
        ///<param name="sources">Initial value for the <see cref="TSqlCreateAssembly.Sources"/> member - cannot be null</param>
        ///<param name="permissionSet">Initial value for the <see cref="TSqlCreateAssembly.PermissionSet"/> member</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlCreateAssembly (Miberia.AnsiSql.AST.SqlKeyword create,TSqlKeyword assembly,Miberia.AnsiSql.AST.SqlName name,Zenletia.Common.AST.Option<TSqlAuthorizationName> authorization,Miberia.AnsiSql.AST.SqlKeyword from,Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> sources,Zenletia.Common.AST.Option<TSqlAssemblyPermissionSet> permissionSet)
                : this(MemberValidation(create, assembly, name, from, sources) ? create : default, assembly, name, authorization, from, sources, permissionSet, default(int))
        {
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlCreateAssembly (Miberia.AnsiSql.AST.SqlKeyword create, TSqlKeyword assembly, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<TSqlAuthorizationName> authorization, Miberia.AnsiSql.AST.SqlKeyword from, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> sources, Zenletia.Common.AST.Option<TSqlAssemblyPermissionSet> permissionSet, int __filler)
        : base(0)
        {
            _ = InitToken;
            this.Create = create;
            this.Assembly = assembly;
            this.Name = name;
            this.Authorization = authorization;
            this.From = from;
            this.Sources = sources;
            this.PermissionSet = permissionSet;
        }
        #region Constructor

        ///<summary>
        /// Initializes a new instance of the <see cref="TSqlCreateAssembly">TSqlCreateAssembly</see> class.
        ///</summary>
        ///<param name="locationInfo">The location of the node in the source code text</param>
        ///<param name="create">Initial value for the <see cref="TSqlCreateAssembly.Create"/> member - cannot be null</param>
        ///<param name="assembly">Initial value for the <see cref="TSqlCreateAssembly.Assembly"/> member</param>
        ///<param name="name">Initial value for the <see cref="TSqlCreateAssembly.Name"/> member - cannot be null</param>
        ///<param name="authorization">Initial value for the <see cref="TSqlCreateAssembly.Authorization"/> member</param>
        ///<param name="from">Initial value for the <see cref="TSqlCreateAssembly.From"/> member - cannot be null</param>
        ///<param name="sources">Initial value for the <see cref="TSqlCreateAssembly.Sources"/> member - cannot be null</param>
        ///<param name="permissionSet">Initial value for the <see cref="TSqlCreateAssembly.PermissionSet"/> member</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlCreateAssembly (Miberia.AnsiSql.AST.SqlKeyword create,TSqlKeyword assembly,Miberia.AnsiSql.AST.SqlName name,Zenletia.Common.AST.Option<TSqlAuthorizationName> authorization,Miberia.AnsiSql.AST.SqlKeyword from,Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> sources,Zenletia.Common.AST.Option<TSqlAssemblyPermissionSet> permissionSet, ref Zenletia.Common.AST.LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(create, assembly, name, from, sources) ? create : default, assembly, name, authorization, from, sources, permissionSet)
        {
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlCreateAssembly (ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, TSqlKeyword assembly, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<TSqlAuthorizationName> authorization , Miberia.AnsiSql.AST.SqlKeyword from, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> sources, Zenletia.Common.AST.Option<TSqlAssemblyPermissionSet> permissionSet)
        : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Create = create;
            this.Assembly = assembly;
            this.Name = name;
            this.Authorization = authorization;
            this.From = from;
            this.Sources = sources;
            this.PermissionSet = permissionSet;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlCreateAssembly (ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlCreateAssembly (Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlCreateAssembly (ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlCreateAssembly (Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.CreateAssembly; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Assembly);
                case 2: return slot.Fill(Name);
                case 3: return Authorization.Fill(ref slot);
                case 4: return slot.Fill(From);
                case 5: return Sources.Fill(ref slot);
                case 6: return PermissionSet.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 7; }
        }

        #region NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlCreateAssembly, Builder>
        {
            protected override TSqlCreateAssembly CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlCreateAssembly(ref location);
            }

            protected override TSqlCreateAssembly CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlCreateAssembly(text);
            }

            public override Builder CreateBuilder(TSqlCreateAssembly node)
            {
                return new Builder(node);
            }
        }
        #endregion
        /// <summary>
        /// Gets an instance of the <see cref="NodeFactory"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlCreateAssembly, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute (typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlCreateAssembly>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlCreateAssembly node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Assembly);
                ctx.Write(node.Name);
                node.Authorization.Serialize(ctx);
                ctx.Write(node.From);
                Zenletia.Common.AST.SequenceExt.Serialize(node.Sources, ctx);
                node.PermissionSet.Serialize(ctx);
            }

            protected override TSqlCreateAssembly CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlCreateAssembly(
                (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                (TSqlKeyword)ctx.Read(),
                (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                Zenletia.Common.AST.Option<TSqlAuthorizationName>.Read(ctx),
                (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                Zenletia.Common.AST.Option<TSqlAssemblyPermissionSet>.Read(ctx),
                default(int));
            }
        }
        #endregion
        #region Copy

        ///<summary>
        /// Returns a copy of this <see cref="TSqlCreateAssembly">TSqlCreateAssembly</see>.
        ///</summary>
        ///<param name="name">value to replace in the copied node - cannot be null</param>
        ///<param name="authorization">value to replace in the copied node</param>
        ///<param name="sources">value to replace in the copied node - cannot be null</param>
        ///<param name="permissionSet">value to replace in the copied node</param>
        ///<returns>Copied node with modifications</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlCreateAssembly Copy(Miberia.AnsiSql.AST.SqlName name = default, Zenletia.Common.AST.Option<TSqlAuthorizationName>? authorization = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> sources = default, Zenletia.Common.AST.Option<TSqlAssemblyPermissionSet>? permissionSet = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var newNode = TSqlEmit.Instance.CreateCreateAssembly(Create, Assembly, name ?? Name, authorization ?? Authorization, From, sources ?? Sources, permissionSet ?? PermissionSet);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace (Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCreateAssembly(ctx.Apply(Create), ctx.Apply(Assembly), ctx.Apply(Name), ctx.Apply(Authorization), ctx.Apply(From), ctx.Apply(Sources), ctx.Apply(PermissionSet));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }
        #region CreateAssemblyBuilder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlCreateAssembly>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
            private Zenletia.Common.AST.BaseBuilder.Member<TSqlAuthorizationName> authorization;
            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> sources;
            private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> sourcesBuilder;
            private Zenletia.Common.AST.BaseBuilder.Member<TSqlAssemblyPermissionSet> permissionSet;
            public Builder (TSqlCreateAssembly origin = default)
                        : base(origin)
            {
                if (origin is not null) {
                    this.name.Value = origin.Name;
                    if (origin.Authorization.HasValue)
                        this.authorization.Value = origin.Authorization.Value;
                    this.sources = origin.Sources;
                    if (origin.PermissionSet.HasValue)
                        this.permissionSet.Value = origin.PermissionSet.Value;
                }
            }
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.CreateAssembly;
                }
            }
            #region Task Properties

            public Miberia.AnsiSql.AST.SqlName Name
            {
                set { this.name.SetValue((value ?? throw new System.ArgumentNullException("value", "Name value can't be null.")), this); }
                get { return this.name.Value; }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder> (Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlName
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }
            public void SetNameBuilder<TNode> (Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.name);
            }

            public TSqlAuthorizationName Authorization
            {
                set { this.authorization.SetValue(value, this); }
                get { return this.authorization.Value; }
            }

            public TBuilder GetAuthorizationBuilder<TNode, TBuilder> (Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlAuthorizationName
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref authorization);
            }
            public void SetAuthorizationBuilder<TNode> (Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : TSqlAuthorizationName
            {
                this.authorization.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<TSqlAuthorizationName> GetAuthorizationSlot()
            {
                return CreateMemberProxy<Builder, TSqlAuthorizationName>(this, (Builder builder) => ref builder.authorization);
            }


            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> SourcesBuilder
            {
                get { return sourcesBuilder ?? (sourcesBuilder = CreateSequenceBuilder(this.sources)); }
            }
            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> Sources
            {
                get { return this.sources; }
                set
                {
                    this.sources = value;
                    SetModified();
                    this.sourcesBuilder = null;
                }
            }

            public TSqlAssemblyPermissionSet PermissionSet
            {
                set { this.permissionSet.SetValue(value, this); }
                get { return this.permissionSet.Value; }
            }

            public TBuilder GetPermissionSetBuilder<TNode, TBuilder> (Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlAssemblyPermissionSet
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref permissionSet);
            }
            public void SetPermissionSetBuilder<TNode> (Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : TSqlAssemblyPermissionSet
            {
                this.permissionSet.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<TSqlAssemblyPermissionSet> GetPermissionSetSlot()
            {
                return CreateMemberProxy<Builder, TSqlAssemblyPermissionSet>(this, (Builder builder) => ref builder.permissionSet);
            }
            #endregion
            #region Tasks

            protected override TSqlCreateAssembly BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.name.GetValue(), Zenletia.Common.AST.Option.New(this.authorization.Builder?.Build() ?? this.authorization.Value), this.sourcesBuilder?.Build() ?? this.sources, Zenletia.Common.AST.Option.New(this.permissionSet.Builder?.Build() ?? this.permissionSet.Value), this.CopyTrackerToken);
                try {
                    return TSqlEmit.Instance.CreateAssembly(this.name.GetValue(), this.authorization.Builder?.Build() ?? this.authorization.Value, this.sourcesBuilder?.Build() ?? this.sources, this.permissionSet.Builder?.Build() ?? this.permissionSet.Value, this.Comments);
                }
                catch (System.ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }

}
