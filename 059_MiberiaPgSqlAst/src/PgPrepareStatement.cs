namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;  

    public class PgPrepareStatement : SqlPrepareStatement
    {
        public readonly Option<SqlDataTypeList> DataTypes;
        public readonly Option<SqlKeyword> Aas;
        public readonly ISqlStatement Statement;
        public const string NodeName = "PrepareStatement";
        static readonly Zenletia.Common.Nil InitToken;
        
        [ExcludeFromCodeCoverage]
        internal PgPrepareStatement(SqlKeyword prepare, SqlName statementName, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable, Option<SqlDataTypeList> dataTypes, Option<SqlKeyword> aas, ISqlStatement statement)
            : this(
                  PgPrepareStatement.MemberValidation(prepare, statementName, statement) ? prepare : null, 
                  statementName, 
                  from, 
                  statementVariable, 
                  dataTypes, 
                  aas, 
                  statement,
                  0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword prepare, SqlName statementName, ISqlStatement statement)
        {
            // The first null member in the order prepare, statement name, statement is reported;
            // later nulls are not checked once one is found.
            var member =
                prepare == null ? "Prepare" :
                statementName == null ? "StatementName" :
                statement == null ? "Statement" :
                null;

            if (member != null)
            {
                throw new ArgumentNullException(member, "PgPrepareStatement must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgPrepareStatement(
                SqlKeyword prepare, 
                SqlName statementName, 
                Option<SqlKeyword> from, 
                Option<SqlStatementVariable> statementVariable, 
                Option<SqlDataTypeList> dataTypes, 
                Option<SqlKeyword> aas, 
                ISqlStatement statement,
                int __filler)
                : base(prepare, statementName, from, statementVariable, 0)
        {
            // Reading InitToken forces the static constructor to run, so language services are
            // initialized before any node of this type exists.
            _ = PgPrepareStatement.InitToken;
            this.DataTypes = dataTypes;
            this.Aas = aas;
            this.Statement = statement;
        }

        [ExcludeFromCodeCoverage]
        internal PgPrepareStatement(SqlKeyword prepare, SqlName statementName, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable, Option<SqlDataTypeList> dataTypes, Option<SqlKeyword> aas, ISqlStatement statement, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  PgPrepareStatement.MemberValidation(prepare, statementName, statement) ? prepare : null, 
                  statementName, 
                  from, 
                  statementVariable, 
                  dataTypes, 
                  aas, 
                  statement)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgPrepareStatement(
                ref LocationInfo locationInfo, 
                SqlKeyword prepare, 
                SqlName statementName, 
                Option<SqlKeyword> from, 
                Option<SqlStatementVariable> statementVariable, 
                Option<SqlDataTypeList> dataTypes, 
                Option<SqlKeyword> aas, 
                ISqlStatement statement)
                : base(ref locationInfo, prepare, statementName, from, statementVariable)
        {
            _ = PgPrepareStatement.InitToken;
            this.DataTypes = dataTypes;
            this.Aas = aas;
            this.Statement = statement;
        }

        [ExcludeFromCodeCoverage]
        protected PgPrepareStatement(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
            _ = PgPrepareStatement.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgPrepareStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = PgPrepareStatement.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgPrepareStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = PgPrepareStatement.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgPrepareStatement(PlainAtom node)
                : base(node)
        {
            _ = PgPrepareStatement.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.PrepareStatement;
            }
        }

        /// <summary>
        /// Slot indexes follow source order, 0 to 6; SlotCount, WriteChildren and Replace must
        /// follow the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Prepare);
                case 1: return slot.Fill(this.StatementName);
                // Optional members fill the slot through their Option, which presumably handles
                // the empty case.
                case 2: return this.From.Fill(ref slot);
                case 3: return StatementVariable.Fill(ref slot);
                case 4: return DataTypes.Fill(ref slot);
                case 5: return Aas.Fill(ref slot);
                case 6: return slot.Fill(this.Statement);
                // Indexes outside 0..6 throw, matching SlotCount of 7.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 7; }
        }

        /// <summary>
        /// Created lazily with no locking; two threads can each create a factory, and one
        /// overwrites the other. This is harmless because NodeFactory has no state.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgPrepareStatement, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgPrepareStatement, Builder>
        {
            protected override PgPrepareStatement CreateErrorNode(ref LocationInfo location)
            {
                return new PgPrepareStatement(ref location);
            }

            protected override PgPrepareStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgPrepareStatement(text);
            }

            public override Builder CreateBuilder(PgPrepareStatement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Identifies this node type in serialized data; changing it breaks reading data written
        /// with the old value, and it must stay distinct from every other serializer's key.
        /// </summary>
        const long uniqueKey = 639276723731841605;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgPrepareStatement>
        {
            public override long Key
            {
                get { return PgPrepareStatement.uniqueKey; }
            }

            /// <summary>
            /// Children are written in slot order; CreateObject reads them back in exactly this
            /// order, so the two methods must change together or deserialization will mix up
            /// members.
            /// </summary>
            protected override void WriteChildren(PgPrepareStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Prepare);
                ctx.Write(node.StatementName);
                node.From.Serialize(ctx);
                node.StatementVariable.Serialize(ctx);
                node.DataTypes.Serialize(ctx);
                node.Aas.Serialize(ctx);
                ctx.Write(node.Statement);
            }

            protected override PgPrepareStatement CreateObject(SerializerContext ctx)
            {
                // Uses the protected constructor with the filler argument, so the null checks in
                // MemberValidation are not run on deserialized data.
                return new PgPrepareStatement(
                    (SqlKeyword) ctx.Read(),
                    (SqlName) ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlStatementVariable>.Read(ctx),
                    Option<SqlDataTypeList>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    (ISqlStatement) ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// A null argument keeps the current value. For from and aas, true sets the keyword and
        /// false clears it. For the optional members, pass a nullable Option holding an empty
        /// option to clear them. Prepare is always kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgPrepareStatement Copy(SqlName statementName = null, bool? from = null, Option<SqlStatementVariable>? statementVariable = null, Option<SqlDataTypeList>? dataTypes = null, bool? aas = null, ISqlStatement statement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreatePrepareStatement(
                this.Prepare,
                statementName != null ? statementName : this.StatementName,
                from != null ? (from.Value ? (SqlKeyword)AnsiSql.AST.Keyword.From : Option<SqlKeyword>.Empty) : this.From,
                statementVariable.HasValue ? statementVariable.Value : this.StatementVariable,
                dataTypes.HasValue ? dataTypes.Value : this.DataTypes,
                aas != null ? (aas.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Aas : Option<SqlKeyword>.Empty) : this.Aas,
                statement != null ? statement : this.Statement);
            // Registers the copy relationship with the given token source, or with the default
            // when it is null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and the node is rebuilt through
            // PgEmit so any validation there also applies here.
            return PgEmit.Instance.CreatePrepareStatement(
                ctx.Apply(this.Prepare),
                ctx.Apply(this.StatementName),
                ctx.Apply(this.From),
                ctx.Apply(this.StatementVariable),
                ctx.Apply(this.DataTypes),
                ctx.Apply(this.Aas),
                ctx.Apply(this.Statement));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return PgLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Copies the language-services token so that touching InitToken in constructors triggers
        /// language initialization.
        /// </summary>
        static PgPrepareStatement()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgPrepareStatement>
        {
            Member<SqlName> statementName;
            bool? from;
            Member<SqlStatementVariable> statementVariable;
            Member<SqlDataTypeList> dataTypes;
            bool? aas;
            Member<ISqlStatement> statement;

            public Builder(PgPrepareStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.statementName.Value = origin.StatementName;
                    // Only a present keyword is recorded as true; an absent one leaves the field
                    // null rather than false, so BuildImpl keeps the origin's value.
                    if (origin.From.HasValue)
                    {
                        this.from =  origin.From.HasValue;
                    }
                    if (origin.StatementVariable.HasValue)
                    {
                        this.statementVariable.Value = origin.StatementVariable.Value;
                    }
                    if (origin.DataTypes.HasValue)
                    {
                        this.dataTypes.Value = origin.DataTypes.Value;
                    }
                    if (origin.Aas.HasValue)
                    {
                        this.aas =  origin.Aas.HasValue;
                    }
                    // The required members are copied unconditionally; for an origin built through
                    // the validating constructors they are non-null.
                    this.statement.Value = origin.Statement;
                }
            }

            public override int TypeId
            {
                get { return PgConstants.PrepareStatement; }
            }

            #region statementName
            public SqlName StatementName
            {
                get
                {
                    return this.statementName.Value;
                }
                set
                {
                   // Required member: null is rejected at once instead of at build time.
                   this.statementName.SetValue(value ?? throw new System.ArgumentNullException("value", "StatementName value can't be null."), this); 
                }
            }

            /// <summary>
            /// Gets a builder instance for the <see cref="PgPrepareStatement.StatementName"/>. 
            /// If the current instance of dom-type node have an instance of builder, 
            /// then it'll be used, otherwise a new instance of builder will be created by using factory.
            /// The builder is stored in the current builder.
            /// </summary>
            /// <typeparam name="TNode"> Node type of tarGet builder instance</typeparam>
            /// <typeparam name="TBuilder"> Type of tarGet builder instance</typeparam>
            /// <param name="factory"> Builder factory instance that is used in order to create a new instance of builder if needed. </param>
            /// <returns>Builder instance for the <see cref="PgPrepareStatement.StatementName"/>.</returns>
            public TBuilder GetStatementNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder) this).GetBuilder(factory, ref this.statementName);
            }

            /// <summary>
            /// Sets a builder instance in order to be used for building the 
            /// <see cref="PgPrepareStatement.StatementName"/>.  The provided builder will be used in order 
            /// to create a new instance of the specified type when needed.
            /// The builder is stored in the current builder. 
            /// </summary>
            /// <typeparam name="TNode"> The tarGet node type of the builder to set.</typeparam>
            /// <param name="builder"> A builder instance to be used for building the specified slot instance.</param>
            public void SetStatementNameBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlName
            {
                this.statementName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a member proxy delegate for referencing the <see cref="PgPrepareStatement.StatementName"/> slot.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlName> GetStatementNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.statementName);
            }
            #endregion statementName

            #region from
            public bool? From
            {
                get
                {
                    return this.from;
                }
                set
                {
                   // Null means keep the origin's keyword, true means emit FROM, and false means
                   // omit it.
                   this.from = value; 
                   SetModified();
                }
            }
            #endregion from

            #region statementVariable
            public SqlStatementVariable StatementVariable
            {
                get
                {
                    return this.statementVariable.Value;
                }
                set
                {
                   // Optional member: null is accepted and means the variable is absent.
                   this.statementVariable.SetValue(value, this); 
                }
            }

            /// <summary>
            /// Gets a builder instance for the <see cref="PgPrepareStatement.StatementVariable"/>. 
            /// If the current instance of dom-type node have an instance of builder, 
            /// then it'll be used, otherwise a new instance of builder will be created by using factory.
            /// The builder is stored in the current builder.
            /// </summary>
            /// <typeparam name="TNode"> Node type of tarGet builder instance</typeparam>
            /// <typeparam name="TBuilder"> Type of tarGet builder instance</typeparam>
            /// <param name="factory"> Builder factory instance that is used in order to create a new instance of builder if needed. </param>
            /// <returns>Builder instance for the <see cref="PgPrepareStatement.StatementVariable"/>.</returns>
            public TBuilder GetStatementVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlStatementVariable
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder) this).GetBuilder(factory, ref this.statementVariable);
            }

            /// <summary>
            /// Sets a builder instance in order to be used for building the 
            /// <see cref="PgPrepareStatement.StatementVariable"/>.  The provided builder will be used in order 
            /// to create a new instance of the specified type when needed.
            /// The builder is stored in the current builder. 
            /// </summary>
            /// <typeparam name="TNode"> The tarGet node type of the builder to set.</typeparam>
            /// <param name="builder"> A builder instance to be used for building the specified slot instance.</param>
            public void SetStatementVariableBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlStatementVariable
            {
                this.statementVariable.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a member proxy delegate for referencing the <see cref="PgPrepareStatement.StatementVariable"/> slot.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlStatementVariable> GetStatementVariableSlot()
            {
                return CreateMemberProxy<Builder, SqlStatementVariable>(this, builder => ref builder.statementVariable);
            }
            #endregion statementVariable

            #region dataTypes
            public SqlDataTypeList DataTypes
            {
                get
                {
                    return this.dataTypes.Value;
                }
                set
                {
                   this.dataTypes.SetValue(value, this); 
                }
            }

            /// <summary>
            /// Gets a builder instance for the <see cref="PgPrepareStatement.DataTypes"/>. 
            /// If the current instance of dom-type node have an instance of builder, 
            /// then it'll be used, otherwise a new instance of builder will be created by using factory.
            /// The builder is stored in the current builder.
            /// </summary>
            /// <typeparam name="TNode"> Node type of tarGet builder instance</typeparam>
            /// <typeparam name="TBuilder"> Type of tarGet builder instance</typeparam>
            /// <param name="factory"> Builder factory instance that is used in order to create a new instance of builder if needed. </param>
            /// <returns>Builder instance for the <see cref="PgPrepareStatement.DataTypes"/>.</returns>
            public TBuilder GetDataTypesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder) this).GetBuilder(factory, ref this.dataTypes);
            }

            /// <summary>
            /// Gets a builder instance for the <see cref="PgPrepareStatement.DataTypes"/>. 
            /// If the current instance of dom-type node have an instance of builder, 
            /// then it'll be used, otherwise a new instance of builder will be created with default factory.
            /// The builder is stored in the current builder.
            /// </summary>
            /// <returns>Builder instance for the <see cref="PgPrepareStatement.DataTypes"/>.</returns>
            public SqlDataTypeList.Builder GetDataTypesBuilder()
            {
                return GetDataTypesBuilder<SqlDataTypeList, SqlDataTypeList.Builder>(SqlDataTypeList.Factory);
            }

            /// <summary>
            /// Sets a builder instance in order to be used for building the 
            /// <see cref="PgPrepareStatement.DataTypes"/>.  The provided builder will be used in order 
            /// to create a new instance of the specified type when needed.
            /// The builder is stored in the current builder. 
            /// </summary>
            /// <typeparam name="TNode"> The tarGet node type of the builder to set.</typeparam>
            /// <param name="builder"> A builder instance to be used for building the specified slot instance.</param>
            public void SetDataTypesBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlDataTypeList
            {
                this.dataTypes.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a member proxy delegate for referencing the <see cref="PgPrepareStatement.DataTypes"/> slot.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlDataTypeList> GetDataTypesSlot()
            {
                return CreateMemberProxy<Builder, SqlDataTypeList>(this, builder => ref builder.dataTypes);
            }
            #endregion dataTypes

            #region aas
            public bool? Aas
            {
                get
                {
                    return this.aas;
                }
                set
                {
                   // Same three-state meaning as From, for the AS keyword.
                   this.aas = value; 
                   SetModified();
                }
            }
            #endregion aas

            #region statement
            public ISqlStatement Statement
            {
                get
                {
                    return this.statement.Value;
                }
                set
                {
                   // Required member: null is rejected at once.
                   this.statement.SetValue(value ?? throw new System.ArgumentNullException("value", "Statement value can't be null."), this); 
                }
            }

            /// <summary>
            /// Gets a builder instance for the <see cref="PgPrepareStatement.Statement"/>. 
            /// If the current instance of dom-type node have an instance of builder, 
            /// then it'll be used, otherwise a new instance of builder will be created by using factory.
            /// The builder is stored in the current builder.
            /// </summary>
            /// <typeparam name="TNode"> Node type of tarGet builder instance</typeparam>
            /// <typeparam name="TBuilder"> Type of tarGet builder instance</typeparam>
            /// <param name="factory"> Builder factory instance that is used in order to create a new instance of builder if needed. </param>
            /// <returns>Builder instance for the <see cref="PgPrepareStatement.Statement"/>.</returns>
            public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder) this).GetBuilder(factory, ref this.statement);
            }

            /// <summary>
            /// Sets a builder instance in order to be used for building the 
            /// <see cref="PgPrepareStatement.Statement"/>.  The provided builder will be used in order 
            /// to create a new instance of the specified type when needed.
            /// The builder is stored in the current builder. 
            /// </summary>
            /// <typeparam name="TNode"> The tarGet node type of the builder to set.</typeparam>
            /// <param name="builder"> A builder instance to be used for building the specified slot instance.</param>
            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : class, ISqlStatement
            {
                this.statement.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a member proxy delegate for referencing the <see cref="PgPrepareStatement.Statement"/> slot.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<ISqlStatement> GetStatementSlot()
            {
                return CreateMemberProxy<Builder, ISqlStatement>(this, builder => ref builder.statement);
            }
            #endregion statement

            protected override PgPrepareStatement BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is built through Copy so the copy tracker token
                    // links the new node to the original. A null from or aas keeps the origin's
                    // keyword, and true or false sets or drops it.
                    return this.Origin.Copy(
                            this.statementName.GetValue(),
                            from, //from
                            Option.New<SqlStatementVariable>(((IBuilder<SqlStatementVariable>)this.statementVariable.Builder)?.Build() ?? this.statementVariable.Value),
                            Option.New<SqlDataTypeList>(((IBuilder<SqlDataTypeList>)this.dataTypes.Builder)?.Build() ?? this.dataTypes.Value),
                            aas, //aas
                            this.statement.GetValue(),
                            this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin the node is created from scratch; a missing required
                    // member surfaces as ArgumentNullException and is rethrown as a missing-member
                    // error.
                    return PgEmit.Instance.PrepareStatement(
                            this.statementName.GetValue(),
                            this.statement.GetValue(),
                            from,
                            ((IBuilder<SqlStatementVariable>)this.statementVariable.Builder)?.Build() ?? this.statementVariable.Value,
                            ((IBuilder<SqlDataTypeList>)this.dataTypes.Builder)?.Build() ?? this.dataTypes.Value,
                            aas,
                            this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
