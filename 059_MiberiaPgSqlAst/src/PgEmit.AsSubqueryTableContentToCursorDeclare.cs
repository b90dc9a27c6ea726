/*
 * Builds PostgreSQL syntax-tree nodes for table contents, partition bounds, constraints, users,
 * view parameters and cursor declarations. Each node has a public builder that takes
 * caller-friendly arguments with defaults. The builder turns them into tokens, optional parts and
 * sequences, then hands them to an internal Create method. That method passes them unchanged and
 * in order to the node's constructor. ANSI keywords and punctuators come from SqlEmit.Instance and
 * Pg-only keywords from this class's own Instance, while nullable flags fall back to per-node
 * default fields to decide whether a keyword token exists.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgEmit : Emit
    {
        /// <summary>
        /// A null aas falls back to asSubqueryTableContentAasDefaultValue, and the resulting flag
        /// decides whether a Keyword.Aas token is made at all. For example, aas: false gives
        /// Option&lt;SqlKeyword&gt;.Empty whatever the default field holds, and aas: true builds
        /// the keyword with the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAsSubqueryTableContent AsSubqueryTableContent
        (
            SqlSubQuery tableSubquery,
            SqlColumnNameList? columnNameList = null,
            Sequence<ISqlCreateTableOption>? tableOptions = null,
            bool? aas = null,
            SqlDataFillingOption? withOrWithoutData = null,
            Comments comments = default
        )
        {
            // Arguments are reordered here: tableSubquery, first in the public signature, goes
            // fourth, after the Aas slot, to match the constructor. A null tableOptions becomes
            // the empty sequence instead of being passed on as null.
            return CreateAsSubqueryTableContent
            (
                Option.New<SqlColumnNameList>(columnNameList),
                (tableOptions == null ? Sequence<ISqlCreateTableOption>.Empty : tableOptions),
                ((aas.HasValue ? aas.Value : asSubqueryTableContentAasDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty),
                tableSubquery,
                Option.New<SqlDataFillingOption>(withOrWithoutData)
            );
        }

        /// <summary>
        /// Takes parts the public builder has already normalized and applies no defaults, so
        /// callers inside the assembly must supply Empty sequences and options themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAsSubqueryTableContent CreateAsSubqueryTableContent
        (
            Option<SqlColumnNameList> columnNameList,
            Sequence<ISqlCreateTableOption> tableOptions,
            Option<SqlKeyword> aas,
            SqlSubQuery tableSubquery,
            Option<SqlDataFillingOption> withOrWithoutData
        )
        {
            return new PgAsSubqueryTableContent
            (
                columnNameList,
                tableOptions,
                aas,
                tableSubquery,
                withOrWithoutData
            );
        }

        /// <summary>
        /// Wraps a required Choice holding either a PgMaxvalueOrMinvalueKeyword or an SqlExpr;
        /// there is nothing to default and no comments parameter, because no tokens are built here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBoundExpr BoundExpr
        (
            Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExpr
        )
        {
            return CreateBoundExpr
            (
                boundExpr
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgBoundExpr CreateBoundExpr
        (
            Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExpr
        )
        {
            return new PgBoundExpr
            (
                boundExpr
            );
        }

        /// <summary>
        /// Calling with no arguments yields From, an empty parenthesized body, To, and a second
        /// empty body. The caller's comments reach only the From and To keywords, because defaulted
        /// bodies are built with default comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBoundSpecFromTo BoundSpecFromTo
        (
            PgBoundSpecFromToBody? body = null,
            PgBoundSpecFromToBody? body2 = null,
            Comments comments = default
        )
        {
            // Each null body gets its own BoundSpecFromToBody call, so the two defaults are
            // separate node instances rather than one shared object.
            return CreateBoundSpecFromTo
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments),
                (body == null ? Instance.BoundSpecFromToBody() : body),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments),
                (body2 == null ? Instance.BoundSpecFromToBody() : body2)
            );
        }

        /// <summary>
        /// The From and To keywords arrive already built and interleave with the bodies, so the
        /// parameter order here is the node's token order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBoundSpecFromTo CreateBoundSpecFromTo
        (
            SqlKeyword from,
            PgBoundSpecFromToBody body,
            SqlKeyword to,
            PgBoundSpecFromToBody body2
        )
        {
            return new PgBoundSpecFromTo
            (
                from,
                body,
                to,
                body2
            );
        }

        /// <summary>
        /// A null expr becomes the empty comma-separated sequence, so the body always carries both
        /// parentheses even when it holds no bound expressions. The same comments value is given to
        /// Lpar and Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBoundSpecFromToBody BoundSpecFromToBody
        (
            Sequence<PgBoundExpr, SqlComma>? expr = null,
            Comments comments = default
        )
        {
            return CreateBoundSpecFromToBody
            (
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                (expr == null ? Sequence<PgBoundExpr, SqlComma>.Empty : expr),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgBoundSpecFromToBody CreateBoundSpecFromToBody
        (
            SqlPunctuator lpar,
            Sequence<PgBoundExpr, SqlComma> expr,
            SqlPunctuator rpar
        )
        {
            return new PgBoundSpecFromToBody
            (
                lpar,
                expr,
                rpar
            );
        }

        /// <summary>
        /// When exprs is null, the parenthesized expression is built from null content with default
        /// comments. In that case the caller's comments attach only to the In keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBoundSpecIn BoundSpecIn
        (
            SqlParenthesizedExpr? exprs = null,
            Comments comments = default
        )
        {
            return CreateBoundSpecIn
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments),
                (exprs == null ? SqlEmit.Instance.ParenthesizedExpr(null, default(Comments)) : exprs)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgBoundSpecIn CreateBoundSpecIn
        (
            SqlKeyword @in,
            SqlParenthesizedExpr exprs
        )
        {
            return new PgBoundSpecIn
            (
                @in,
                exprs
            );
        }

        /// <summary>
        /// Both literals are required. Eight tokens are made in fixed order: with literals 4 and 1
        /// the node reads With ( Modulus 4 , Remainder 1 ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBoundSpecWith BoundSpecWith
        (
            SqlLiteralExpr numLiteral1,
            SqlLiteralExpr numLiteral2,
            Comments comments = default
        )
        {
            // Modulus and Remainder are Pg keywords from Instance, while With, the parentheses and
            // the comma come from SqlEmit. All six built tokens receive the same comments value.
            return CreateBoundSpecWith
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Modulus, comments),
                numLiteral1,
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments),
                Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Remainder, comments),
                numLiteral2,
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }

        /// <summary>
        /// Parameter order mirrors token order, so swapping arguments here or in the constructor
        /// changes the child order of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBoundSpecWith CreateBoundSpecWith
        (
            SqlKeyword with,
            SqlPunctuator lpar,
            PgKeyword modulus,
            SqlLiteralExpr numLiteral1,
            SqlPunctuator comma,
            PgKeyword remainder,
            SqlLiteralExpr numLiteral2,
            SqlPunctuator rpar
        )
        {
            return new PgBoundSpecWith
            (
                with,
                lpar,
                modulus,
                numLiteral1,
                comma,
                remainder,
                numLiteral2,
                rpar
            );
        }

        /// <summary>
        /// Holds a single ANSI Default keyword token carrying the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDefault Default
        (
            Comments comments = default
        )
        {
            return CreateDefault
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgDefault CreateDefault
        (
            SqlKeyword @default
        )
        {
            return new PgDefault
            (
                @default
            );
        }

        /// <summary>
        /// Only the element choice is required. The opclass, direction and nulls clause are each
        /// wrapped with Option.New before being handed on, in that order after the element.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExcludeElement ExcludeElement
        (
            Choice<SqlName, SqlExpr> excludeElementOption,
            SqlName? opclass = null,
            SqlDirection? ascOrDesc = null,
            PgNullsClause? nulls = null
        )
        {
            return CreateExcludeElement
            (
                excludeElementOption,
                Option.New<SqlName>(opclass),
                Option.New<SqlDirection>(ascOrDesc),
                Option.New<PgNullsClause>(nulls)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgExcludeElement CreateExcludeElement
        (
            Choice<SqlName, SqlExpr> excludeElementOption,
            Option<SqlName> opclass,
            Option<SqlDirection> ascOrDesc,
            Option<PgNullsClause> nulls
        )
        {
            return new PgExcludeElement
            (
                excludeElementOption,
                opclass,
                ascOrDesc,
                nulls
            );
        }

        /// <summary>
        /// Builds For then Values, both with the caller's comments, ahead of the required bound
        /// spec; no part of this node is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgForValues ForValues
        (
            PgPartitionBoundySpec boundSpec,
            Comments comments = default
        )
        {
            return CreateForValues
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments),
                boundSpec
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgForValues CreateForValues
        (
            SqlKeyword @for,
            SqlKeyword values,
            PgPartitionBoundySpec boundSpec
        )
        {
            return new PgForValues
            (
                @for,
                values,
                boundSpec
            );
        }

        /// <summary>
        /// Both keyword nodes come ready-made and no tokens are built, which is why this builder
        /// has no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLikeOption LikeOption
        (
            SqlIncludingOrExcludingKeyword keyword,
            PgLikeOptionKeyword likeOptionKeyword
        )
        {
            return CreateLikeOption
            (
                keyword,
                likeOptionKeyword
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgLikeOption CreateLikeOption
        (
            SqlIncludingOrExcludingKeyword keyword,
            PgLikeOptionKeyword likeOptionKeyword
        )
        {
            return new PgLikeOption
            (
                keyword,
                likeOptionKeyword
            );
        }

        /// <summary>
        /// The Nulls keyword is built here and placed before the caller's first-or-last keyword
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgNullsClause NullsClause
        (
            PgFirstOrLastKeyword firstOrLast,
            Comments comments = default
        )
        {
            return CreateNullsClause
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Nulls, comments),
                firstOrLast
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgNullsClause CreateNullsClause
        (
            SqlKeyword nulls,
            PgFirstOrLastKeyword firstOrLast
        )
        {
            return new PgNullsClause
            (
                nulls,
                firstOrLast
            );
        }

        /// <summary>
        /// The parameter spelled elemets is optional; it is wrapped with Option.New and placed
        /// after the Of keyword and the type name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgOfTypeName OfTypeName
        (
            SqlName userDefinedTypeName,
            SqlTableElementList? elemets = null,
            Comments comments = default
        )
        {
            return CreateOfTypeName
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments),
                userDefinedTypeName,
                Option.New<SqlTableElementList>(elemets)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgOfTypeName CreateOfTypeName
        (
            SqlKeyword of,
            SqlName userDefinedTypeName,
            Option<SqlTableElementList> elemets
        )
        {
            return new PgOfTypeName
            (
                of,
                userDefinedTypeName,
                elemets
            );
        }

        /// <summary>
        /// forValuesOrDefault is required and elemets optional, so forValuesOrDefault comes first
        /// in the public signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgPartitionOf PartitionOf
        (
            SqlName tableName,
            PgForValuesOrDefault forValuesOrDefault,
            SqlTableElementList? elemets = null,
            Comments comments = default
        )
        {
            // In the node, elemets sits before forValuesOrDefault, the reverse of the public
            // order. Positional callers of CreatePartitionOf must therefore follow the constructor
            // order, not this method's.
            return CreatePartitionOf
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments),
                tableName,
                Option.New<SqlTableElementList>(elemets),
                forValuesOrDefault
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgPartitionOf CreatePartitionOf
        (
            SqlKeyword partition,
            SqlKeyword of,
            SqlName tableName,
            Option<SqlTableElementList> elemets,
            PgForValuesOrDefault forValuesOrDefault
        )
        {
            return new PgPartitionOf
            (
                partition,
                of,
                tableName,
                elemets,
                forValuesOrDefault
            );
        }

        /// <summary>
        /// Unlogged is taken from the Pg keyword set through Instance, not from SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgUnloggedTableScope UnloggedTableScope
        (
            Comments comments = default
        )
        {
            return CreateUnloggedTableScope
            (
                Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Unlogged, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgUnloggedTableScope CreateUnloggedTableScope
        (
            PgKeyword unlogged
        )
        {
            return new PgUnloggedTableScope
            (
                unlogged
            );
        }

        /// <summary>
        /// Combines the ANSI With keyword with the Pg Options keyword; both get the caller's
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgWithOptions WithOptions
        (
            Comments comments = default
        )
        {
            return CreateWithOptions
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
                Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Options, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgWithOptions CreateWithOptions
        (
            SqlKeyword with,
            PgKeyword options
        )
        {
            return new PgWithOptions
            (
                with,
                options
            );
        }

        /// <summary>
        /// Both parentheses are always built even when searchCondition is null, so a check with no
        /// condition still has Check ( ) tokens. noInherit is optional and sits after the closing
        /// parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCheckTableConstraint CheckTableConstraint
        (
            SqlSearchCondition? searchCondition = null,
            PgNoInheritOption? noInherit = null,
            Comments comments = default
        )
        {
            return CreateCheckTableConstraint
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                Option.New<SqlSearchCondition>(searchCondition),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                Option.New<PgNoInheritOption>(noInherit)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgCheckTableConstraint CreateCheckTableConstraint
        (
            SqlKeyword check,
            SqlPunctuator lpar,
            Option<SqlSearchCondition> searchCondition,
            SqlPunctuator rpar,
            Option<PgNoInheritOption> noInherit
        )
        {
            return new PgCheckTableConstraint
            (
                check,
                lpar,
                searchCondition,
                rpar,
                noInherit
            );
        }

        /// <summary>
        /// The operator is required, and the With keyword is built between the element and the
        /// operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExcludeBody ExcludeBody
        (
            PgExcludeElement excludeElement,
            PgExcludeOperatorProcessor @operator,
            Comments comments = default
        )
        {
            // The node order is element, With, operator, which differs from the public order where
            // element and operator are adjacent.
            return CreateExcludeBody
            (
                excludeElement,
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
                @operator
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgExcludeBody CreateExcludeBody
        (
            PgExcludeElement excludeElement,
            SqlKeyword with,
            PgExcludeOperatorProcessor @operator
        )
        {
            return new PgExcludeBody
            (
                excludeElement,
                with,
                @operator
            );
        }

        /// <summary>
        /// The Exclude keyword and both parentheses are always present. The index method goes
        /// before the opening parenthesis, index parameters and the where clause go after the
        /// closing one, and a null excludeBody becomes the empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExcludeConstraintDefinition ExcludeConstraintDefinition
        (
            PgUsingIndexMethod? usingIndexMethod = null,
            Sequence<PgExcludeBody, SqlComma>? excludeBody = null,
            PgIndexParameters? indexParameters = null,
            SqlWhereClause? wherePredicate = null,
            Comments comments = default
        )
        {
            // Seven parts are passed in token order; changing this order changes where the
            // optional clauses sit relative to the parentheses.
            return CreateExcludeConstraintDefinition
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exclude, comments),
                Option.New<PgUsingIndexMethod>(usingIndexMethod),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                (excludeBody == null ? Sequence<PgExcludeBody, SqlComma>.Empty : excludeBody),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                Option.New<PgIndexParameters>(indexParameters),
                Option.New<SqlWhereClause>(wherePredicate)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgExcludeConstraintDefinition CreateExcludeConstraintDefinition
        (
            SqlKeyword exclude,
            Option<PgUsingIndexMethod> usingIndexMethod,
            SqlPunctuator lpar,
            Sequence<PgExcludeBody, SqlComma> excludeBody,
            SqlPunctuator rpar,
            Option<PgIndexParameters> indexParameters,
            Option<SqlWhereClause> wherePredicate
        )
        {
            return new PgExcludeConstraintDefinition
            (
                exclude,
                usingIndexMethod,
                lpar,
                excludeBody,
                rpar,
                indexParameters,
                wherePredicate
            );
        }

        /// <summary>
        /// lpar and rpar each fall back to their own default field and are decided separately, so
        /// the node may carry either parenthesis, both or neither. For example, lpar: true with
        /// rpar: null makes the opening token and leaves the closing one to
        /// uniqueConstraintDefinitionRparDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgUniqueConstraintDefinition UniqueConstraintDefinition
        (
            SqlUniqueSpecification unique,
            bool? lpar = null,
            Sequence<SqlColumnNameElement, SqlComma>? columnList = null,
            SqlWithoutOverlapSpecification? overlapsSpecification = null,
            bool? rpar = null,
            PgIndexParameters? indexParameter = null,
            Comments comments = default
        )
        {
            // overlapsSpecification is placed between the column list and the closing parenthesis.
            // A null columnList becomes the empty sequence.
            return CreateUniqueConstraintDefinition
            (
                unique,
                ((lpar.HasValue ? lpar.Value : uniqueConstraintDefinitionLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty),
                (columnList == null ? Sequence<SqlColumnNameElement, SqlComma>.Empty : columnList),
                Option.New<SqlWithoutOverlapSpecification>(overlapsSpecification),
                ((rpar.HasValue ? rpar.Value : uniqueConstraintDefinitionRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty),
                Option.New<PgIndexParameters>(indexParameter)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgUniqueConstraintDefinition CreateUniqueConstraintDefinition
        (
            SqlUniqueSpecification unique,
            Option<SqlPunctuator> lpar,
            Sequence<SqlColumnNameElement, SqlComma> columnList,
            Option<SqlWithoutOverlapSpecification> overlapsSpecification,
            Option<SqlPunctuator> rpar,
            Option<PgIndexParameters> indexParameter
        )
        {
            return new PgUniqueConstraintDefinition
            (
                unique,
                lpar,
                columnList,
                overlapsSpecification,
                rpar,
                indexParameter
            );
        }

        /// <summary>
        /// Prefixes the required index method name with a Using keyword carrying the caller's
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgUsingIndexMethod UsingIndexMethod
        (
            SqlName indexMethod,
            Comments comments = default
        )
        {
            return CreateUsingIndexMethod
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
                indexMethod
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgUsingIndexMethod CreateUsingIndexMethod
        (
            SqlKeyword @using,
            SqlName indexMethod
        )
        {
            return new PgUsingIndexMethod
            (
                @using,
                indexMethod
            );
        }

        /// <summary>
        /// The Create and User keywords are always built; only the role option is optional and
        /// comes last, after the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCreateUser CreateUser
        (
            SqlName name,
            PgWithRoleOption? withRoleOption = null,
            Comments comments = default
        )
        {
            return CreateCreateUser
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.User, comments),
                name,
                Option.New<PgWithRoleOption>(withRoleOption)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgCreateUser CreateCreateUser
        (
            SqlKeyword create,
            SqlKeyword user,
            SqlName name,
            Option<PgWithRoleOption> withRoleOption
        )
        {
            return new PgCreateUser
            (
                create,
                user,
                name,
                withRoleOption
            );
        }

        /// <summary>
        /// A null argumentList becomes an argument list built from null with default comments. In
        /// that case only the With keyword carries the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgWithViewParameters WithViewParameters
        (
            SqlArgumentList? argumentList = null,
            Comments comments = default
        )
        {
            return CreateWithViewParameters
            (
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
                (argumentList == null ? SqlEmit.Instance.ArgumentList(null, default(Comments)) : argumentList)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PgWithViewParameters CreateWithViewParameters
        (
            SqlKeyword with,
            SqlArgumentList argumentList
        )
        {
            return new PgWithViewParameters
            (
                with,
                argumentList
            );
        }

        [ExcludeFromCodeCoverage]
        public PgCursorDeclare CursorDeclare
        (
            SqlName cursorName,
            bool? declare = null,
            SqlCursorProperties? cursorProperties = null,
            SqlParameterList? arguments = null,
            bool? @for = null,
            bool? @is = null,
            SqlCursorSetQueryOrName? setQueryOrName = null,
            SqlUpdatabilityClause? updatabilityClause = null,
            Comments comments = default
        )
        {
            // Node order is Declare, cursor name, properties, arguments, For, Is, query or name,
            // then updatability clause. cursorName, first in the public signature, moves to second
            // place here.
            return CreateCursorDeclare
            (
                ((declare.HasValue ? declare.Value : cursorDeclareDeclareDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Declare, comments) : Option<SqlKeyword>.Empty),
                cursorName,
                Option.New<SqlCursorProperties>(cursorProperties),
                Option.New<SqlParameterList>(arguments),
                ((@for.HasValue ? @for.Value : cursorDeclareForDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments) : Option<SqlKeyword>.Empty),
                ((@is.HasValue ? @is.Value : cursorDeclareIsDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments) : Option<SqlKeyword>.Empty),
                Option.New<SqlCursorSetQueryOrName>(setQueryOrName),
                Option.New<SqlUpdatabilityClause>(updatabilityClause)
            );
        }
    }
}
