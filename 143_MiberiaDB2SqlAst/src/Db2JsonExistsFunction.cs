/*
 * Models a DB2 JSON_EXISTS call as an immutable syntax tree node with nine ordered children:
 * keyword, parentheses, comma, two required expressions and three optional clauses. Internal
 * constructors check the required children and then hand off to protected constructors that only
 * store them, while error and text constructors leave the children unset. The serializer writes
 * the children in slot order and reads them back in that same order. Copy, Replace and the nested
 * Builder all rebuild nodes through Db2Emit instead of the constructors, and the Builder turns
 * into a Copy call when it was started from an existing node.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using global::Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>JSON_EXISTS(<expr> ...)</summary>
    ///
    /// <rule>JsonExistsFunction
    /// 	: <see cref="Db2Keyword"/> Lpar
    /// 		JsonExpr:<see cref="Miberia.AnsiSql.AST.SqlExpr"/> FormatNode:<see cref="Db2FormatJsonBson"/>?
    /// 		Comma PathExpression:<see cref="Miberia.AnsiSql.AST.SqlExpr"/> AsPathName:<see cref="global::Miberia.AnsiSql.AST.SqlAsClause"/>?
    /// 		OnErrorNode:<see cref="Db2OnErrorClause"/>?
    /// 	Rpar
    /// 	;
    /// </rule>
    /// <seealso cref="Db2Ast">node types</seealso>
    /// <seealso cref="Db2Constants">node type IDs</seealso>
    public class Db2JsonExistsFunction
        : SqlExpr
        , IDb2Ast
    {
        /// <summary>
        /// Holds the grammar rule name shown in the class summary, as a compile-time string
        /// constant.
        /// </summary>
        public const string NodeName =
            "JsonExistsFunction"
            ;

        /// <summary>
        /// Read at the start of every instance constructor; the static constructor fills it from
        /// Db2LanguageServices.InitToken, so that type is touched before any node of this type
        /// exists.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Serializer.Key returns this value, so it is what ties this node type to its serializer
        /// in the serialization layer.
        /// </summary>
        private const long uniqueKey = 639276723740552774L;

        #region Children
        /// <summary>
        /// The child field order matches the grammar rule, the GetSlot indices 0 to 8 and the order
        /// used by the serializer, so a new child must be added in the same place in all three.
        /// </summary>
        public readonly Db2Keyword JSON_EXISTS;		// <see cref="Db2Keyword"/>
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr JsonExpr;			// <see cref="Miberia.AnsiSql.AST.SqlExpr"/>
        /// <summary>
        /// Optional children are wrapped in Option so an absent clause is a value without content
        /// rather than a null field.
        /// </summary>
        public readonly Option<Db2FormatJsonBson> FormatNode;		// <see cref="Db2FormatJsonBson"/>
        public readonly SqlPunctuator Comma;
        public readonly SqlExpr PathExpression;		// <see cref="Miberia.AnsiSql.AST.SqlExpr"/>
        public readonly Option<SqlAsClause> AsPathName;		// <see cref="global::Miberia.AnsiSql.AST.SqlAsClause"/>
        public readonly Option<Db2OnErrorClause> OnErrorNode;		// <see cref="Db2OnErrorClause"/>
        public readonly SqlPunctuator Rpar;
        #endregion Children

        /// <summary>
        /// Runs once before the first use of the type and copies the shared token that each
        /// constructor then reads.
        /// </summary>
        static Db2JsonExistsFunction()
        {
            // The value is only read for its side effect of touching Db2LanguageServices; nothing
            // else in this class uses it.
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// Reports primary precedence, the level of a self-contained call that is already wrapped
        /// in its own parentheses.
        /// </summary>
        protected override Precedence Precedence
        { get { return Precedence.Primary; } }

        #region Ctors
        /// <summary>
        /// Manual ctor
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        [ExcludeFromCodeCoverage]
        internal Db2JsonExistsFunction(
                Db2Keyword jSON_EXISTS,
                SqlPunctuator lpar,
                SqlExpr jsonExpr,
                Option<Db2FormatJsonBson> formatNode,
                SqlPunctuator comma,
                SqlExpr pathExpression,
                Option<SqlAsClause> asPathName,
                Option<Db2OnErrorClause> onErrorNode,
                SqlPunctuator rpar
            )
            : this(
				  MemberValidation(jSON_EXISTS, lpar, jsonExpr, comma, pathExpression, rpar)
				  ? jSON_EXISTS : null,
				lpar,
				jsonExpr,
				formatNode,
				comma,
				pathExpression,
				asPathName,
				onErrorNode,
				rpar
				, 0
            )
        { }

        #region Member validation
        /// <summary>
        /// Validates the children set of the node.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown if not valid.</exception>
        /// <returns>Always <b>true</b>. If the validation fails an
        /// exception is thrown instead of returning a value.</returns>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
 Db2Keyword jSON_EXISTS,

	        SqlPunctuator lpar,

	        SqlExpr jsonExpr,

 	        SqlPunctuator comma,

	        SqlExpr pathExpression,

	        SqlPunctuator rpar)
        {
            // Checks only the six required children, in grammar order, and picks the name of the
            // first null one; for example, with both lpar and comma null the result is "Lpar". The
            // three optional children are never checked, because an Option value can't be null.
            var argName = jSON_EXISTS == null ? "JSON_EXISTS" : lpar == null ? "Lpar" : jsonExpr == null ? "JsonExpr" : comma == null ? "Comma" : pathExpression == null ? "PathExpression" : rpar == null ? "Rpar" : null;
            // A non-null name means a required child is missing, and the exception carries that
            // child's name as its parameter name.
            if (argName != null)
                throw new ArgumentNullException(argName
                                      , nameof(Db2JsonExistsFunction) + " must not contain null members."
                                      );
            // Returns true so the call can sit inside the conditional expression of a constructor
            // initializer, where no statements are allowed; the true branch always passes the
            // keyword through unchanged.
            return true;
        }

        #endregion Member validation

        /// <summary>
        /// Data ctor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2JsonExistsFunction(
        Db2Keyword jSON_EXISTS,
        SqlPunctuator lpar,
        SqlExpr jsonExpr,
        Option<Db2FormatJsonBson> formatNode,
        SqlPunctuator comma,
        SqlExpr pathExpression,
        Option<SqlAsClause> asPathName,
        Option<Db2OnErrorClause> onErrorNode,
        SqlPunctuator rpar
        , int __filler)
            : base(0)
        {
            // The data constructor stores its arguments without any null check; the serializer
            // calls it directly, and the manual constructor calls it only after validation.
            _ = InitToken;
            // Fields are readonly, so these assignments are the only place the children are set on
            // this path.
            JSON_EXISTS = jSON_EXISTS;
            Lpar = lpar;
            JsonExpr = jsonExpr;
            FormatNode = formatNode;
            Comma = comma;
            PathExpression = pathExpression;
            AsPathName = asPathName;
            OnErrorNode = onErrorNode;
            Rpar = rpar;
        }


        /// <summary>
        /// Manual ctor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2JsonExistsFunction(
              Db2Keyword jSON_EXISTS,
                SqlPunctuator lpar,
                SqlExpr jsonExpr,
                Option<Db2FormatJsonBson> formatNode,
                SqlPunctuator comma,
                SqlExpr pathExpression,
                Option<SqlAsClause> asPathName,
                Option<Db2OnErrorClause> onErrorNode,
                SqlPunctuator rpar
            , ref LocationInfo locationInfo
        )
            : this(
                ref locationInfo,
				  MemberValidation(jSON_EXISTS, lpar, jsonExpr, comma, pathExpression, rpar)
				  ? jSON_EXISTS : null,
				lpar,
				jsonExpr,
				formatNode,
				comma,
				pathExpression,
				asPathName,
				onErrorNode,
				rpar
			)
        { }

        /// <summary>
        /// Error node ctor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2JsonExistsFunction(
              ref LocationInfo locationInfo,

                Db2Keyword jSON_EXISTS,

                SqlPunctuator lpar,

                SqlExpr jsonExpr,

                Option<Db2FormatJsonBson> formatNode,

                SqlPunctuator comma,

                SqlExpr pathExpression,

                Option<SqlAsClause> asPathName,

                Option<Db2OnErrorClause> onErrorNode,

                SqlPunctuator rpar
        )
            : base(ref locationInfo, false)
        {
            // The error node constructor passes false as the error flag to the base, yet still
            // stores every child as given, without validation.
            _ = InitToken;
            // The manual constructor that takes a location reaches these assignments only after
            // MemberValidation has passed.
            JSON_EXISTS = jSON_EXISTS;
            Lpar = lpar;
            JsonExpr = jsonExpr;
            FormatNode = formatNode;
            Comma = comma;
            PathExpression = pathExpression;
            AsPathName = asPathName;
            OnErrorNode = onErrorNode;
            Rpar = rpar;
        }

		/// <summary>
		/// AST error node ctor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2JsonExistsFunction(
			  ref LocationInfo locationInfo
            , bool isError
		)
            : base(
                ref locationInfo,
                isError
				)
        {
            // Builds a node with an explicit error flag and no children, so every child field
            // keeps its default value.
            _ = InitToken;
        }

        /// <summary>
        /// Built from a raw text sequence; NodeFactory uses it for error nodes, and all child
        /// fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2JsonExistsFunction(
            Zenletia.Common.AST.Sequence<PlainAtom> text
            ) : base(text)
        {
            // Children are not assigned here, so code walking such a node must allow null
            // children.
            _ = InitToken;
        }

        /// <summary>
        /// This location-only constructor always passes true as the error flag; NodeFactory uses it
        /// for error nodes created at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2JsonExistsFunction(
              ref LocationInfo locationInfo
            ) : base(
                  ref locationInfo, true
                  )
        {
            // As with the other error constructors, only the init token is read, and no child is
            // set.
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single atom node through the base constructor, leaving every child unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2JsonExistsFunction(
            PlainAtom node
            ) : base(node)
        {
            _ = InitToken;
        }
        #endregion Ctors

        #region Db2Ast members

        /// <summary>
        /// Returns the same type id as Builder.TypeId, so a node and its builder report the same
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return Db2Constants.JsonExistsFunction; } }


        /// <summary>
        /// Maps a child index to its field and returns the result of filling the slot. The index
        /// order must match the child field order and the serializer order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes run from 0 to 8; SlotCount gives the upper bound that callers iterate to.
            switch (index)
            {

                case 0: return slot.Fill(JSON_EXISTS);

                case 1: return slot.Fill(Lpar);

                // The expression children are cast to ICompound before filling, while the token
                // children are passed as they are.
                case 2: return slot.Fill((ICompound)JsonExpr);

                // An optional child fills the slot through its Option, so what an absent clause
                // yields is decided by Option.Fill.
                case 3: return FormatNode.Fill(ref slot);

                case 4: return slot.Fill(Comma);

                case 5: return slot.Fill((ICompound)PathExpression);

                case 6: return AsPathName.Fill(ref slot);

                case 7: return OnErrorNode.Fill(ref slot);

                case 8: return slot.Fill(Rpar);

                // Any index outside 0 to 8, including negative ones, throws ArgumentException.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; with nine children, index 8 is the last valid
        /// slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 9; } }

        #endregion
        #region Factory

        /// <summary>
        /// Created lazily on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The factory that allows creation and building of <see cref="Db2JsonExistsFunction"/>.
        /// </summary>
        /// <example>
        /// <code>
        /// var builder = Db2JsonExistsFunction.Factory.CreateBuilder();
        /// </code>
        /// </example>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2JsonExistsFunction, Builder> Factory
        {
            // Returns the stored factory, or creates and stores one on the first call.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies the two error-node shapes and the builders for this node type to the generic
        /// factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<Db2JsonExistsFunction, Builder>
        {
            /// <summary>
            /// Uses the location-only constructor, which marks the node as an error and leaves its
            /// children unset.
            /// </summary>
            protected override Db2JsonExistsFunction CreateErrorNode(ref LocationInfo location)
            {
                return new Db2JsonExistsFunction(ref location);
            }
            /// <summary>
            /// Uses the text constructor, which also leaves the children unset.
            /// </summary>
            protected override Db2JsonExistsFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2JsonExistsFunction(text);
            }

            /// <summary>
            /// The given node becomes the builder's origin, so the builder starts with that node's
            /// expression and clause values.
            /// </summary>
            public override Builder CreateBuilder(Db2JsonExistsFunction node)
            {
                return new Builder(node);
            }
        }
        #endregion Factory

        #region Node Serializer
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can find it
        /// without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Zenletia.Common.AST.Compound.CompoundSerializer<Db2JsonExistsFunction>
        {
            /// <summary>
            /// Identifies this serializer by the class constant; any change means data written
            /// under the old key is no longer matched to this type.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the nine children in slot order. Required children go through ctx.Write,
            /// while optional ones write themselves through Option.Serialize.
            /// </summary>
            protected override void WriteChildren(Db2JsonExistsFunction node, SerializerContext ctx)
            {

                ctx.Write<Db2Keyword>(node.JSON_EXISTS);

                ctx.Write<SqlPunctuator>(node.Lpar);

                ctx.Write<SqlExpr>(node.JsonExpr);

                // Optional children are serialized by their Option, so an absent clause is still
                // recorded and the read side stays aligned.
                node.FormatNode.Serialize(ctx);

                ctx.Write<SqlPunctuator>(node.Comma);

                ctx.Write<SqlExpr>(node.PathExpression);

                node.AsPathName.Serialize(ctx);

                node.OnErrorNode.Serialize(ctx);

                ctx.Write<SqlPunctuator>(node.Rpar);
            }
            /// <summary>
            /// Reads in exactly the order WriteChildren writes. C# evaluates arguments from left to
            /// right, so each Read call matches the child at the same position.
            /// </summary>
            protected override Db2JsonExistsFunction CreateObject(SerializerContext ctx)
            {
                // Calls the data constructor with a filler of 0, so deserialized children are
                // stored without null validation.
                return new Db2JsonExistsFunction(
                                      (Db2Keyword)ctx.Read(),

                                      (SqlPunctuator)ctx.Read(),

                                      (SqlExpr)ctx.Read(),

                                      Option<Db2FormatJsonBson>.Read(ctx),

                                      (SqlPunctuator)ctx.Read(),

                                      (SqlExpr)ctx.Read(),

                                      Option<SqlAsClause>.Read(ctx),

                                      Option<Db2OnErrorClause>.Read(ctx),

                                      (SqlPunctuator)ctx.Read() 
                                      , 0
                );
            }
        }
        #endregion Node Serializer

        #region Copy

        /// <summary>
        /// Each argument left at its default keeps the current child. The optional ones are
        /// nullable Options, so null means keep, while an Option without a value replaces the
        /// clause with an absent one. The keyword, parentheses and comma are always reused from
        /// this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2JsonExistsFunction Copy(
            SqlExpr jsonExpr = default
            , Option<Db2FormatJsonBson>? formatNode = default
            , SqlExpr pathExpression = default
            , Option<SqlAsClause>? asPathName = default
            , Option<Db2OnErrorClause>? onErrorNode = default
            , ICopyTrackerTokenSource trackerTokenSource = default
        )
        {
            // For example, Copy(pathExpression: p) gives a node whose path is p and whose other
            // children are this node's children.
            var copy = Db2Emit.Instance.CreateJsonExistsFunction(
                JSON_EXISTS,
                Lpar,
                jsonExpr ?? JsonExpr,
                formatNode.HasValue ? formatNode.Value : FormatNode,
                Comma,
                pathExpression ?? PathExpression,
                asPathName.HasValue ? asPathName.Value : AsPathName,
                onErrorNode.HasValue ? onErrorNode.Value : OnErrorNode,
                 
                Rpar
            );

            // Hands the new node and the optional token source to TrackCopy before the copy is
            // returned.
            TrackCopy(copy, trackerTokenSource);
            // The original node is not changed; the copy is a separate node.
            return copy;
        }

        /// <summary>
        /// Passes every child, tokens included, through the replacer context in slot order and
        /// builds the result through Db2Emit, not through the constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateJsonExistsFunction(
  ctx.Apply(JSON_EXISTS),

  ctx.Apply(Lpar),
  ctx.Apply(JsonExpr),
  ctx.Apply(FormatNode),
  ctx.Apply(Comma),
  ctx.Apply(PathExpression),
  ctx.Apply(AsPathName),
  ctx.Apply(OnErrorNode),

  ctx.Apply(Rpar)

);
        }
        #endregion Copy

        #region LanguageServices

        /// <summary>
        /// Links the node to the DB2 language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }
        #endregion LanguageServices

        #region Builder
        /// <summary>
        /// Collects the five replaceable children. The keyword, parentheses and comma are never
        /// held here, so they come either from Origin by way of Copy or from Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<Db2JsonExistsFunction>
        {
            /// <summary>
            /// Members are kept as fields and passed by ref to GetBuilder and CreateMemberProxy, so
            /// those helpers update this builder's own state.
            /// </summary>
            BaseBuilder.Member<SqlExpr> jsonExpr;
            BaseBuilder.Member<Db2FormatJsonBson> formatNode;
            BaseBuilder.Member<SqlExpr> pathExpression;
            BaseBuilder.Member<SqlAsClause> asPathName;
            BaseBuilder.Member<Db2OnErrorClause> onErrorNode;

            /// <summary>
            /// Constructs a new ad hoc builder for this node type.
            /// </summary>
            public Builder(Db2JsonExistsFunction origin = null) : base(origin)
            {
                // With no origin the builder starts empty, and the two required expressions must
                // be set before Build.
                if (origin == null) return;

                // Required children are copied directly, since the constructor that built the
                // origin requires them.
                jsonExpr.Value = origin.JsonExpr;

                // Optional children are copied only when present, so an absent clause leaves the
                // member unset.
                if (origin.FormatNode.HasValue) { formatNode.Value = origin.FormatNode.Value; }

                pathExpression.Value = origin.PathExpression;

                if (origin.AsPathName.HasValue) { asPathName.Value = origin.AsPathName.Value; }

                if (origin.OnErrorNode.HasValue) { onErrorNode.Value = origin.OnErrorNode.Value; }
            }

            /// <summary>
            /// Matches the node's AstType, so the builder reports the same node kind.
            /// </summary>
            public override int TypeId
            { get { return Db2Constants.JsonExistsFunction; } }

            /// <summary>
            /// JsonExpr is required, so the setter rejects null instead of storing it.
            /// </summary>
            public SqlExpr JsonExpr
                        {
                            get { return jsonExpr.Value; }
                            set
                            {
                                // The null check runs before SetValue, so a rejected value leaves
                                // the member unchanged.
                                jsonExpr.SetValue(
                                    value ?? throw new ArgumentNullException("value", "JsonExpr value can't be null."),
                                    this);
                            }
                        }
            /// <returns><see cref="IAstBuilder{TNode}"/></returns>
            /// <typeparam name="TNode">Type of node being built. (Eg. <see cref="FQN"/>)</typeparam>
            /// <typeparam name="TBuilder">Type of updated builder instance. </typeparam>
            public TBuilder GetJsonExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a typed sub-builder for this member, created through the given factory;
                // the ref lets the helper store it in the member field.
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref jsonExpr);
            }
    /// <summary>Sets the current builder to act as a proxy for <paramref cref="builder"/>.</summary>
    /// <typeparam name="TNode">Tye type of the <see cref="IAstBuilder{SqlExpr}"/>.</typeparam>
    /// <param name="builder"><see cref="IAstBuilder{SqlExpr}"/>The builder instance that will be assignd to the node.</param>
    public void SetJsonExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr
    {
        // Makes the given builder the source for this member; BuildImpl later calls its Build for
        // the optional members.
        this.jsonExpr.SetBuilder(builder, this);
    }

    /// <returns>Returns this builder's <see cref="T:MemberProxy`1"/>.</returns>
    public MemberProxy<SqlExpr> GetJsonExprSlot()
    {
        // The ref-returning lambda lets the proxy read and write this builder's field directly,
        // not a copy of it.
        return BaseBuilder.CreateMemberProxy<Db2JsonExistsFunction.Builder, SqlExpr>(
            this, builder => ref builder.jsonExpr);
    }

            /// <summary>
            /// Optional, so the setter accepts null, which leaves the format clause out of the
            /// built node.
            /// </summary>
            public Db2FormatJsonBson FormatNode
                        {
                            get { return formatNode.Value; }
                            set
                            {
                                // No null check here, unlike the required expression members.
                                formatNode.SetValue(value, this);
                            }
                        }
            /// <returns><see cref="IAstBuilder{TNode}"/></returns>
            /// <typeparam name="TNode">Type of node being built. (Eg. <see cref="FQN"/>)</typeparam>
            /// <typeparam name="TBuilder">Type of updated builder instance. </typeparam>
            public TBuilder GetFormatNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : Db2FormatJsonBson where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Db2FormatJsonBson, TNode, TBuilder>(factory, ref formatNode);
            }
    /// <summary>Sets the current builder to act as a proxy for <paramref cref="builder"/>.</summary>
    /// <typeparam name="TNode">Tye type of the <see cref="IAstBuilder{Db2FormatJsonBson}"/>.</typeparam>
    /// <param name="builder"><see cref="IAstBuilder{Db2FormatJsonBson}"/>The builder instance that will be assignd to the node.</param>
    public void SetFormatNodeBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : Db2FormatJsonBson
    {
        this.formatNode.SetBuilder(builder, this);
    }

    /// <returns>Returns this builder's <see cref="T:MemberProxy`1"/>.</returns>
    public MemberProxy<Db2FormatJsonBson> GetFormatNodeSlot()
    {
        return BaseBuilder.CreateMemberProxy<Db2JsonExistsFunction.Builder, Db2FormatJsonBson>(
            this, builder => ref builder.formatNode);
    }

            /// <summary>
            /// PathExpression is required, so the setter rejects null just as JsonExpr does.
            /// </summary>
            public SqlExpr PathExpression
                        {
                            get { return pathExpression.Value; }
                            set
                            {
                                pathExpression.SetValue(
                                    value ?? throw new ArgumentNullException("value", "PathExpression value can't be null."),
                                    this);
                            }
                        }
            /// <returns><see cref="IAstBuilder{TNode}"/></returns>
            /// <typeparam name="TNode">Type of node being built. (Eg. <see cref="FQN"/>)</typeparam>
            /// <typeparam name="TBuilder">Type of updated builder instance. </typeparam>
            public TBuilder GetPathExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref pathExpression);
            }
    /// <summary>Sets the current builder to act as a proxy for <paramref cref="builder"/>.</summary>
    /// <typeparam name="TNode">Tye type of the <see cref="IAstBuilder{SqlExpr}"/>.</typeparam>
    /// <param name="builder"><see cref="IAstBuilder{SqlExpr}"/>The builder instance that will be assignd to the node.</param>
    public void SetPathExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr
    {
        this.pathExpression.SetBuilder(builder, this);
    }

    /// <returns>Returns this builder's <see cref="T:MemberProxy`1"/>.</returns>
    public MemberProxy<SqlExpr> GetPathExpressionSlot()
    {
        return BaseBuilder.CreateMemberProxy<Db2JsonExistsFunction.Builder, SqlExpr>(
            this, builder => ref builder.pathExpression);
    }

            /// <summary>
            /// Optional, so null is accepted and the AS clause is left out.
            /// </summary>
            public SqlAsClause AsPathName
                        {
                            get { return asPathName.Value; }
                            set
                            {
                                asPathName.SetValue(value, this);
                            }
                        }
            /// <returns><see cref="IAstBuilder{TNode}"/></returns>
            /// <typeparam name="TNode">Type of node being built. (Eg. <see cref="FQN"/>)</typeparam>
            /// <typeparam name="TBuilder">Type of updated builder instance. </typeparam>
            public TBuilder GetAsPathNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlAsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlAsClause, TNode, TBuilder>(factory, ref asPathName);
            }
    /// <summary>Sets the current builder to act as a proxy for <paramref cref="builder"/>.</summary>
    /// <typeparam name="TNode">Tye type of the <see cref="IAstBuilder{SqlAsClause}"/>.</typeparam>
    /// <param name="builder"><see cref="IAstBuilder{SqlAsClause}"/>The builder instance that will be assignd to the node.</param>
    public void SetAsPathNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlAsClause
    {
        this.asPathName.SetBuilder(builder, this);
    }

    /// <returns>Returns this builder's <see cref="T:MemberProxy`1"/>.</returns>
    public MemberProxy<SqlAsClause> GetAsPathNameSlot()
    {
        return BaseBuilder.CreateMemberProxy<Db2JsonExistsFunction.Builder, SqlAsClause>(
            this, builder => ref builder.asPathName);
    }

            /// <summary>
            /// Optional, so null is accepted and the ON ERROR clause is left out.
            /// </summary>
            public Db2OnErrorClause OnErrorNode
                        {
                            get { return onErrorNode.Value; }
                            set
                            {
                                // Stored without validation, like the other optional members.
                                onErrorNode.SetValue(value, this);
                            }
                        }
            /// <returns><see cref="IAstBuilder{TNode}"/></returns>
            /// <typeparam name="TNode">Type of node being built. (Eg. <see cref="FQN"/>)</typeparam>
            /// <typeparam name="TBuilder">Type of updated builder instance. </typeparam>
            public TBuilder GetOnErrorNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : Db2OnErrorClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Db2OnErrorClause, TNode, TBuilder>(factory, ref onErrorNode);
            }
    /// <summary>Sets the current builder to act as a proxy for <paramref cref="builder"/>.</summary>
    /// <typeparam name="TNode">Tye type of the <see cref="IAstBuilder{Db2OnErrorClause}"/>.</typeparam>
    /// <param name="builder"><see cref="IAstBuilder{Db2OnErrorClause}"/>The builder instance that will be assignd to the node.</param>
    public void SetOnErrorNodeBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : Db2OnErrorClause
    {
        this.onErrorNode.SetBuilder(builder, this);
    }

    /// <returns>Returns this builder's <see cref="T:MemberProxy`1"/>.</returns>
    public MemberProxy<Db2OnErrorClause> GetOnErrorNodeSlot()
    {
        return BaseBuilder.CreateMemberProxy<Db2JsonExistsFunction.Builder, Db2OnErrorClause>(
            this, builder => ref builder.onErrorNode);
    }
            #region Node build implementation
            /// <summary>
            /// Builds a new instance of <see cref="Db2JsonExistsFunction"/>.
            /// </summary>
            /// <returns>The built node instance.</returns>
            /// <exception cref="System.InvalidOperationException">A required member is missing in the current builder instance.</exception>
            protected override Db2JsonExistsFunction BuildImpl()
            {
                // With an origin, the build becomes a Copy. The origin's tokens are kept and the
                // copy tracker token is passed along. Each optional member prefers the result of
                // its sub-builder over its stored value, and the result is wrapped in Option.New
                // so Copy treats it as a replacement.
                if (Origin != null)
                {
                    // Because the optional arguments are always given as Options, Copy never falls
                    // back to the origin's clauses; a cleared member clears the clause in the
                    // result.
                    return Origin.Copy(
                        jsonExpr: jsonExpr.GetValue(),
                        formatNode: Option.New<Db2FormatJsonBson>((formatNode.Builder as IBuilder<Db2FormatJsonBson>)?.Build() ?? formatNode.Value),
                        pathExpression: pathExpression.GetValue(),
                        asPathName: Option.New<SqlAsClause>((asPathName.Builder as IBuilder<SqlAsClause>)?.Build() ?? asPathName.Value),
                        onErrorNode: Option.New<Db2OnErrorClause>((onErrorNode.Builder as IBuilder<Db2OnErrorClause>)?.Build() ?? onErrorNode.Value),
                        trackerTokenSource: CopyTrackerToken);
                }

                // Without an origin, Db2Emit creates the tokens, and the builder's comments are
                // attached to the new node.
                try
                {
                    // A missing required expression surfaces as an ArgumentNullException, which is
                    // rethrown as the builder's missing-member exception so the caller sees which
                    // member was not set.
                    return Db2Emit.Instance.JsonExistsFunction(
                        jsonExpr: jsonExpr.GetValue(),
                        pathExpression: pathExpression.GetValue(),
                        formatNode: (formatNode.Builder as IBuilder<Db2FormatJsonBson>)?.Build() ?? formatNode.Value,
                        asPathName: (asPathName.Builder as IBuilder<SqlAsClause>)?.Build() ?? asPathName.Value,
                        onErrorNode: (onErrorNode.Builder as IBuilder<Db2OnErrorClause>)?.Build() ?? onErrorNode.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A required member is missing. Throw "The Right Exception"
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion Node build implementation
        }
        #endregion Builder
    }
}
