/*
 * Builds Oracle PL/SQL syntax-tree nodes (collection method calls, cursor declarations and loops,
 * constants, exceptions, `%` cursor attributes, exponent and placeholder expressions) for the
 * `OraEmit` factory. Most public methods create the fixed tokens of their construct themselves:
 * keywords, punctuators and operators come from `SqlEmit.Instance` or the Ora-specific `Instance`,
 * each given the caller's `comments`. They then hand everything to a matching internal `Create*`
 * method, which only calls the node constructor. Optional parts are wrapped in `Option`, null
 * sequences become `Empty`, and nullable flags decide whether an optional token exists. All the
 * methods here are excluded from code coverage measurement.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\OraPLPart.ebnf"
        public OraPlCollectionMethodParam PlCollectionMethodParam(
            SqlName collectionName
            , OraCollectionMethodParamKeyword keyword
            , SqlName collectionVariable = default(SqlName)
            , OraPlCollectionMethodIndex index = default(OraPlCollectionMethodIndex)
            , SqlParenthesizedExpr outerElementIndex = default(SqlParenthesizedExpr)
            , SqlParenthesizedExpr elementIndex = default(SqlParenthesizedExpr)
            , SqlArgumentList argumentList = default(SqlArgumentList)
            , Comments comments = default(Comments)
        ) 
        {
            // The four optional parts are each wrapped in an `Option` so that a part left at its
            // default does not have to be given a placeholder node.
            Option<SqlName> by = Option.New<SqlName>(collectionVariable);
            Option<OraPlCollectionMethodIndex> @do = Option.New<OraPlCollectionMethodIndex>(index);
            SqlName id = collectionName;
            Option<SqlParenthesizedExpr> @if = Option.New<SqlParenthesizedExpr>(outerElementIndex);
            Option<SqlParenthesizedExpr> @in = Option.New<SqlParenthesizedExpr>(elementIndex);
            // `comments` are attached to the generated dot operator, because that is the only
            // token this method creates on its own.
            SqlOperator @is = SqlEmit.Instance.Operator(
                Miberia.AnsiSql.AST.Operator.Dot
                , comments
            );
            OraCollectionMethodParamKeyword kw = keyword;
            // A null argument list is replaced by a list built with `arguments: null`, so the node
            // always holds a list object even for a call written without arguments.
            SqlArgumentList no = argumentList ?? SqlEmit.Instance.ArgumentList(
                    arguments: null
            );
            // The positional order here follows `CreatePlCollectionMethodParam` and not the public
            // signature. The collection variable and index come before the collection name, so
            // swapping locals would compile but build a wrong tree.
            return this.CreatePlCollectionMethodParam(by, @do, id, @if, @in, @is, kw, no);
        }

#line hidden
        /// <summary>
        /// Passes its arguments unchanged to the node constructor in the same order. The public
        /// method above is the one that resolves defaults and creates tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCollectionMethodParam CreatePlCollectionMethodParam(
            Option<SqlName> collectionVariable
            , Option<OraPlCollectionMethodIndex> index
            , SqlName collectionName
            , Option<SqlParenthesizedExpr> outerElementIndex
            , Option<SqlParenthesizedExpr> elementIndex
            , SqlOperator dot
            , OraCollectionMethodParamKeyword keyword
            , SqlArgumentList argumentList
        ) 
        {
            return new OraPlCollectionMethodParam(collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot, keyword, argumentList);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\PlDefinition.ebnf"
        /// <summary>
        /// Declares a PL/SQL constant. The `CONSTANT` keyword is taken from the Ora-specific
        /// keyword set through `Instance` and carries `comments`. The name, data type and default
        /// assignment come from the caller, and `expressionDefault` is required.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlConstantDeclaration PlConstantDeclaration(
            SqlName constantName
            , SqlTypeAttribute dataType
            , OraPlDefaultExprAssign expressionDefault
            , Comments comments = default(Comments)
        ) 
        {
            // Named arguments are used only to label the generated keyword. It still sits second,
            // between the constant name and the data type, matching the constructor order.
            return this.CreatePlConstantDeclaration(
                    constantName
                    , constant: Instance.Keyword(
                        Ast.Keyword.Constant
                        , comments
                    )
                    , dataType
                    , expressionDefault
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlConstantDeclaration CreatePlConstantDeclaration(
            SqlName constantName
            , OraKeyword constant
            , SqlTypeAttribute dataType
            , OraPlDefaultExprAssign expressionDefault
        ) 
        {
            return new OraPlConstantDeclaration(constantName, constant, dataType, expressionDefault);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\PLDefinitionRestricted.ebnf"
        /// <summary>
        /// Wraps a choice between a precision without parentheses and a lower/upper range bounds
        /// clause. No tokens are added, so the caller's choice node is the whole content.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlConstraint PlConstraint(
            Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoice
        ) 
        {
            return this.CreatePlConstraint(constraintChoice);
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlConstraint CreatePlConstraint(
            Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoice
        ) 
        {
            return new OraPlConstraint(constraintChoice);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\PlDefinitionSpec.ebnf"
        /// <summary>
        /// Wraps a choice between a constraint and a character set, with nothing added. The
        /// parameter name `contraintOrCharacterSet` is spelled as it stands in the signature, so
        /// named calls must use that spelling.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlConstraintOrCharacterSet PlConstraintOrCharacterSet(
            Choice<OraPlConstraint, SqlCharacterSet> contraintOrCharacterSet
        ) 
        {
            return this.CreatePlConstraintOrCharacterSet(contraintOrCharacterSet);
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlConstraintOrCharacterSet CreatePlConstraintOrCharacterSet(
            Choice<OraPlConstraint, SqlCharacterSet> contraintOrCharacterSet
        ) 
        {
            return new OraPlConstraintOrCharacterSet(contraintOrCharacterSet);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\CursorDefinition.ebnf"
        /// <summary>
        /// Builds a cursor declaration that has a return type and no query. Both parts are required
        /// and no keyword is added here, because the `CURSOR` keyword belongs to the
        /// name-and-parameters node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCursorDeclaration PlCursorDeclaration(
            OraPlCursorNameParameters cursorNameParameters
            , OraPlCursorReturn returnType
        ) 
        {
            return this.CreatePlCursorDeclaration(cursorNameParameters, returnType);
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCursorDeclaration CreatePlCursorDeclaration(
            OraPlCursorNameParameters cursorNameParameters
            , OraPlCursorReturn returnType
        ) 
        {
            return new OraPlCursorDeclaration(cursorNameParameters, returnType);
        }
        /// <summary>
        /// Builds a cursor definition with a query. The return type is optional, wrapped in an
        /// `Option`, and the method creates an `IS` keyword carrying `comments`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCursorDefinition PlCursorDefinition(
            OraPlCursorNameParameters cursorNameParameters
            , SqlSubQuery selectQuery
            , OraPlCursorReturn returnType = default(OraPlCursorReturn)
            , Comments comments = default(Comments)
        ) 
        {
            // The order is name and parameters, optional return type, `IS`, then the query. This
            // puts `IS` between the return clause and the select, as in `CURSOR c RETURN t IS
            // SELECT ...`.
            return this.CreatePlCursorDefinition(
                cursorNameParameters
                , Option.New<OraPlCursorReturn>(returnType)
                , SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.Is
                    , comments
                )
                , selectQuery
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCursorDefinition CreatePlCursorDefinition(
            OraPlCursorNameParameters cursorNameParameters
            , Option<OraPlCursorReturn> returnType
            , SqlKeyword @is
            , SqlSubQuery selectQuery
        ) 
        {
            return new OraPlCursorDefinition(cursorNameParameters, returnType, @is, selectQuery);
        }
        /// <summary>
        /// Builds a cursor FOR loop. The source is either a named cursor with parameters or a set
        /// query, chosen by the caller through `Choice`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCursorForLoop PlCursorForLoop(
            SqlName cursorName
            , Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect
            , SqlBaseLoopBody loop
            , Comments comments = default(Comments)
        ) 
        {
            // The same `comments` object is given to both generated keywords, `FOR` and `IN`. The
            // node order is `FOR`, cursor name, `IN`, source, then loop body.
            return this.CreatePlCursorForLoop(SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.For
                    , comments
                ), cursorName, SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.In
                    , comments
                )
                , cursorOrSelect
                , loop
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCursorForLoop CreatePlCursorForLoop(
            SqlKeyword @for
            , SqlName cursorName
            , SqlKeyword @in
            , Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect
            , SqlBaseLoopBody loop
        ) 
        {
            return new OraPlCursorForLoop(@for, cursorName, @in, cursorOrSelect, loop);
        }
        /// <summary>
        /// Builds the `CURSOR name (params)` head shared by declarations and definitions. The
        /// method adds the `CURSOR` keyword with `comments`, and the parameter list is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCursorNameParameters PlCursorNameParameters(
            SqlName cursorName
            , OraPlCursorParameterSeq cursorParameters = default(OraPlCursorParameterSeq)
            , Comments comments = default(Comments)
        ) 
        {
            return this.CreatePlCursorNameParameters(SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.Cursor
                    , comments
                ), cursorName, Option.New<OraPlCursorParameterSeq>(cursorParameters));
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCursorNameParameters CreatePlCursorNameParameters(
            SqlKeyword cursor
            , SqlName cursorName
            , Option<OraPlCursorParameterSeq> cursorParameters
        ) 
        {
            return new OraPlCursorNameParameters(cursor, cursorName, cursorParameters);
        }
        /// <summary>
        /// Builds a parenthesized, comma-separated cursor parameter list. Both parentheses are
        /// always created, so a call with no parameters still yields a node holding `(` and `)`
        /// around an empty sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCursorParameterSeq PlCursorParameterSeq(
            Sequence<SqlParameterDeclaration, SqlComma> cursorParameters = default(Sequence<SqlParameterDeclaration, SqlComma>)
            , Comments comments = default(Comments)
        ) 
        {
            // A null `cursorParameters` is turned into `Sequence<SqlParameterDeclaration,
            // SqlComma>.Empty`, so the node never holds a null sequence. The same `comments` go to
            // both parentheses.
            return this.CreatePlCursorParameterSeq(SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Lpar
                    , comments
                ), cursorParameters == null ? Sequence<SqlParameterDeclaration, SqlComma>.Empty : cursorParameters, SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Rpar
                    , comments
                )
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCursorParameterSeq CreatePlCursorParameterSeq(
            SqlPunctuator lpar
            , Sequence<SqlParameterDeclaration, SqlComma> cursorParameters
            , SqlPunctuator rpar
        ) 
        {
            return new OraPlCursorParameterSeq(lpar, cursorParameters, rpar);
        }
        /// <summary>
        /// Builds the `RETURN type` clause used by cursor declarations and definitions. The method
        /// creates the `RETURN` keyword with `comments` and places it before the caller's type
        /// attribute.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCursorReturn PlCursorReturn(
            SqlTypeAttribute returnType
            , Comments comments = default(Comments)
        ) 
        {
            return this.CreatePlCursorReturn(SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.Return
                    , comments
                ), returnType);
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCursorReturn CreatePlCursorReturn(
            SqlKeyword @return
            , SqlTypeAttribute returnType
        ) 
        {
            return new OraPlCursorReturn(@return, returnType);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\DbmsSql.ebnf"
        /// <summary>
        /// Builds a call node from a name, an optional argument list and a chain of nested calls.
        /// No keyword or punctuator is created here, so this method takes no `comments` parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlDbmsSqlParseCall PlDbmsSqlParseCall(
            SqlName name
            , SqlArgumentList parameterList = default(SqlArgumentList)
            , Sequence<OraPlNestedCall> nestedCall = default(Sequence<OraPlNestedCall>)
        ) 
        {
            // The argument list goes into an `Option`, while a null nested-call sequence becomes
            // `Sequence<OraPlNestedCall>.Empty`. A call with no chained calls therefore holds an
            // empty sequence rather than null.
            return this.CreatePlDbmsSqlParseCall(name, Option.New<SqlArgumentList>(parameterList), nestedCall == null ? Sequence<OraPlNestedCall>.Empty : nestedCall);
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlDbmsSqlParseCall CreatePlDbmsSqlParseCall(
            SqlName name
            , Option<SqlArgumentList> parameterList
            , Sequence<OraPlNestedCall> nestedCall
        ) 
        {
            return new OraPlDbmsSqlParseCall(name, parameterList, nestedCall);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\OraPLPart.ebnf"
        /// <summary>
        /// Builds a default or assignment clause: optional `NOT`, optional `NULL`, the caller's
        /// assignment-or-default token, then the expression. Each nullable flag picks whether its
        /// keyword exists. A null flag falls back to the matching class field
        /// `plDefaultExprAssignNotDefaultValue` or `plDefaultExprAssignNullDefaultValue`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlDefaultExprAssign PlDefaultExprAssign(
            Choice<SqlKeyword, SqlOperator> assingOrDefault
            , SqlExpr expression
            , bool? not = null
            , bool? @null = null
            , Comments comments = default(Comments)
        ) 
        {
            // Each flag is resolved on its own. For example, `not: true, @null: false` gives
            // `Option` with `NOT` and `Option<SqlKeyword>.Empty` for `NULL`. With `not: null`, the
            // `NOT` keyword appears only if the field default is true. Both keywords carry the
            // same `comments`.
            return this.CreatePlDefaultExprAssign((not ?? plDefaultExprAssignNotDefaultValue) ? Option.New<SqlKeyword>(SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.Not
                    , comments
                )) : Option<SqlKeyword>.Empty, (@null ?? plDefaultExprAssignNullDefaultValue) ? Option.New<SqlKeyword>(SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.Null
                    , comments
                )) : Option<SqlKeyword>.Empty, assingOrDefault, expression);
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlDefaultExprAssign CreatePlDefaultExprAssign(
            Option<SqlKeyword> not
            , Option<SqlKeyword> @null
            , Choice<SqlKeyword, SqlOperator> assingOrDefault
            , SqlExpr expression
        ) 
        {
            return new OraPlDefaultExprAssign(not, @null, assingOrDefault, expression);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\PlDefinition.ebnf"
        /// <summary>
        /// Declares a user exception. The method creates the `EXCEPTION` keyword with `comments`.
        /// It places that keyword after the name, as in `name EXCEPTION`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlExceptionDeclaration PlExceptionDeclaration(
            SqlName exceptionName
            , Comments comments = default(Comments)
        ) 
        {
            return this.CreatePlExceptionDeclaration(
                    exceptionName
                    , exception: SqlEmit.Instance.Keyword(
                        Miberia.AnsiSql.AST.Keyword.Exception
                        , comments
                    )
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlExceptionDeclaration CreatePlExceptionDeclaration(
            SqlName exceptionName
            , SqlKeyword exception
        ) 
        {
            return new OraPlExceptionDeclaration(exceptionName, exception);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\GeneralizedInvocation.ebnf"
        /// <summary>
        /// Builds the `(SELF AS supertype)` target of a generalized invocation. Both parentheses
        /// and the `Aas` keyword come from the ANSI set, while `Self` comes from the Ora set, and
        /// all four carry `comments`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraGeneralizedInvocationTarget GeneralizedInvocationTarget(
            SqlName superType
            , Comments comments = default(Comments)
        ) 
        {
            // The named arguments follow the constructor order exactly: `lpar`, `self`, `aas`,
            // supertype, `rpar`. Only `superType` is supplied by the caller.
            return this.CreateGeneralizedInvocationTarget(
                    lpar: SqlEmit.Instance.Punctuator(
                        Miberia.AnsiSql.AST.Punctuator.Lpar
                        , comments
                    )
                    , self: Instance.Keyword(
                        Ast.Keyword.Self
                        , comments
                    )
                    , aas: SqlEmit.Instance.Keyword(
                        Miberia.AnsiSql.AST.Keyword.Aas
                        , comments
                    )
                    , superType
                    , rpar: SqlEmit.Instance.Punctuator(
                        Miberia.AnsiSql.AST.Punctuator.Rpar
                        , comments
                    )
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraGeneralizedInvocationTarget CreateGeneralizedInvocationTarget(
            SqlPunctuator lpar
            , OraKeyword self
            , SqlKeyword aas
            , SqlName superType
            , SqlPunctuator rpar
        ) 
        {
            return new OraGeneralizedInvocationTarget(lpar, self, aas, superType, rpar);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\CollectionMethodExpr.ebnf"
        /// <summary>
        /// Builds `collection.EXISTS(index)`. Only the collection expression and the index come
        /// from the caller. The dot, the `EXISTS` keyword and both parentheses are created here,
        /// each with `comments`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCollectionExists PlCollectionExists(
            SqlExpr collectionExpr
            , SqlExpr index
            , Comments comments = default(Comments)
        ) 
        {
            return this.CreatePlCollectionExists(collectionExpr, SqlEmit.Instance.Operator(
                    Miberia.AnsiSql.AST.Operator.Dot
                    , comments
                )
                , SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.Exists
                    , comments
                )
                , SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Lpar
                    , comments
                )
                , index
                , SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Rpar
                    , comments
                )
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCollectionExists CreatePlCollectionExists(
            SqlExpr collectionExpr
            , SqlOperator dot
            , SqlKeyword exists
            , SqlPunctuator lpar
            , SqlExpr index
            , SqlPunctuator rpar
        ) 
        {
            return new OraPlCollectionExists(collectionExpr, dot, exists, lpar, index, rpar);
        }
        /// <summary>
        /// Builds `collection.keyword` with an optional parenthesized index. The dot is always
        /// created, and the keyword is supplied by the caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCollectionNumericSubExpr PlCollectionNumericSubExpr(
            SqlExpr collectionExpr
            , OraCollectionSubExprKeyword keyword
            , bool? lpar = null
            , SqlExpr index = default(SqlExpr)
            , bool? rpar = null
            , Comments comments = default(Comments)
        ) 
        {
            // `lpar` and `rpar` are resolved separately. Each uses its own class default field
            // when it is null, so one parenthesis can be present without the other. For example,
            // `lpar: true, rpar: false` gives `(` with no `)`. The index is wrapped in an `Option`
            // regardless of the flags.
            return this.CreatePlCollectionNumericSubExpr(collectionExpr, SqlEmit.Instance.Operator(
                    Miberia.AnsiSql.AST.Operator.Dot
                    , comments
                )
                , keyword
                , (lpar ?? plCollectionNumericSubExprLparDefaultValue) ? Option.New<SqlPunctuator>(SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Lpar
                    , comments
                )) : Option<SqlPunctuator>.Empty
                , Option.New<SqlExpr>(index)
                , (rpar ?? plCollectionNumericSubExprRparDefaultValue) ? Option.New<SqlPunctuator>(SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Rpar
                    , comments
                )) : Option<SqlPunctuator>.Empty
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCollectionNumericSubExpr CreatePlCollectionNumericSubExpr(
            SqlExpr collectionExpr
            , SqlOperator dot
            , OraCollectionSubExprKeyword keyword
            , Option<SqlPunctuator> lpar
            , Option<SqlExpr> index
            , Option<SqlPunctuator> rpar
        ) 
        {
            return new OraPlCollectionNumericSubExpr(collectionExpr, dot, keyword, lpar, index, rpar);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\CompilationDirective.ebnf"
        /// <summary>
        /// Builds a conditional predicate from an inserting/deleting/updating keyword, followed by
        /// an optional parenthesized literal. The flags and literal are handled the same way as in
        /// the collection numeric form above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlConditionalPredicate PlConditionalPredicate(
            OraInsertingDeletingUpdatingKeyword keyword
            , bool? lpar = null
            , SqlLiteral literal = default(SqlLiteral)
            , bool? rpar = null
            , Comments comments = default(Comments)
        ) 
        {
            // Each parenthesis is an `Option` chosen by its own flag, with fallback to
            // `plConditionalPredicateLparDefaultValue` or
            // `plConditionalPredicateRparDefaultValue`. The literal is wrapped whether or not
            // parentheses are produced.
            return this.CreatePlConditionalPredicate(keyword, (lpar ?? plConditionalPredicateLparDefaultValue) ? Option.New<SqlPunctuator>(SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Lpar
                    , comments
                )) : Option<SqlPunctuator>.Empty, Option.New<SqlLiteral>(literal), (rpar ?? plConditionalPredicateRparDefaultValue) ? Option.New<SqlPunctuator>(SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Rpar
                    , comments
                )) : Option<SqlPunctuator>.Empty);
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlConditionalPredicate CreatePlConditionalPredicate(
            OraInsertingDeletingUpdatingKeyword keyword
            , Option<SqlPunctuator> lpar
            , Option<SqlLiteral> literal
            , Option<SqlPunctuator> rpar
        ) 
        {
            return new OraPlConditionalPredicate(keyword, lpar, literal, rpar);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\ExponentExpr.ebnf"
        /// <summary>
        /// Builds a binary exponent expression. It takes the operator from the Ora-specific
        /// operator set, which is why the constructor expects an `OraOperator` rather than a
        /// `SqlOperator`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlExponentExpr PlExponentExpr(
            SqlExpr firstExpr
            , SqlExpr secondExpr
            , Comments comments = default(Comments)
        ) 
        {
            // The operator goes between the two operands, and `comments` attach only to that
            // operator. No parentheses are added, so grouping depends on the operand nodes the
            // caller passes.
            return this.CreatePlExponentExpr(firstExpr, Instance.Operator(
                    Ast.Operator.Exponent
                    , comments
                )
                , secondExpr
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlExponentExpr CreatePlExponentExpr(
            SqlExpr firstExpr
            , OraOperator exponent
            , SqlExpr secondExpr
        ) 
        {
            return new OraPlExponentExpr(firstExpr, exponent, secondExpr);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\NamedCursorPercentBoolean.ebnf"
        /// <summary>
        /// Builds `cursor%keyword` for a named cursor, with the boolean attribute keyword supplied
        /// by the caller. Only the `%` punctuator is created here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlNamedCursorPercentBoolean PlNamedCursorPercentBoolean(
            SqlName namedCursor
            , OraSqlPercentKeyword keyword
            , Comments comments = default(Comments)
        ) 
        {
            return this.CreatePlNamedCursorPercentBoolean(namedCursor, SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Percent
                    , comments
                )
                , keyword
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlNamedCursorPercentBoolean CreatePlNamedCursorPercentBoolean(
            SqlName namedCursor
            , SqlPunctuator percent
            , OraSqlPercentKeyword keyword
        ) 
        {
            return new OraPlNamedCursorPercentBoolean(namedCursor, percent, keyword);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\NamedCursorPercentNumeric.ebnf"
        /// <summary>
        /// Builds `cursor%ROWCOUNT`. Unlike the boolean form, the attribute keyword is fixed: it is
        /// always `Rowcount` from the Ora keyword set. The `%` and that keyword both carry
        /// `comments`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlNamedCursorPercentNumeric PlNamedCursorPercentNumeric(
            SqlName namedCursor
            , Comments comments = default(Comments)
        ) 
        {
            return this.CreatePlNamedCursorPercentNumeric(namedCursor, SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Percent
                    , comments
                )
                , rowcount: Instance.Keyword(
                    Ast.Keyword.Rowcount
                    , comments
                )
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlNamedCursorPercentNumeric CreatePlNamedCursorPercentNumeric(
            SqlName namedCursor
            , SqlPunctuator percent
            , OraKeyword rowcount
        ) 
        {
            return new OraPlNamedCursorPercentNumeric(namedCursor, percent, rowcount);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\PlaceholderExpr.ebnf"
        /// <summary>
        /// Wraps a placeholder in an expression node with nothing added, so it can be used where an
        /// expression is expected.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlPlaceHolderExpr PlPlaceHolderExpr(
            OraPlPlaceHolder placeHolder
        ) 
        {
            return this.CreatePlPlaceHolderExpr(placeHolder);
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlPlaceHolderExpr CreatePlPlaceHolderExpr(
            OraPlPlaceHolder placeHolder
        ) 
        {
            return new OraPlPlaceHolderExpr(placeHolder);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\SqlPercentBoolean.ebnf"
        /// <summary>
        /// Builds `SQL%keyword` for the implicit cursor. The `SQL` keyword and the `%` are created
        /// here, and only the boolean attribute keyword comes from the caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlSqlPercentBoolean PlSqlPercentBoolean(
            OraSqlPercentKeyword keyword
            , Comments comments = default(Comments)
        ) 
        {
            return this.CreatePlSqlPercentBoolean(SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.Sql
                    , comments
                )
                , SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Percent
                    , comments
                )
                , keyword
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlSqlPercentBoolean CreatePlSqlPercentBoolean(
            SqlKeyword sql
            , SqlPunctuator percent
            , OraSqlPercentKeyword keyword
        ) 
        {
            return new OraPlSqlPercentBoolean(sql, percent, keyword);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\SqlPercentNumeric.ebnf"
        /// <summary>
        /// Builds `SQL%keyword` with an optional parenthesized index, where the keyword is a
        /// row-count or bulk row-count keyword. Each parenthesis flag falls back to its own class
        /// default field when null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlSqlPercentNumeric PlSqlPercentNumeric(
            OraRowCountBulkRowCountKeyword keyword
            , bool? lpar = null
            , SqlExpr index = default(SqlExpr)
            , bool? rpar = null
            , Comments comments = default(Comments)
        ) 
        {
            // The order is `SQL`, `%`, keyword, optional `(`, index wrapped in an `Option`,
            // optional `)`. Every generated token shares the same `comments`.
            return this.CreatePlSqlPercentNumeric(SqlEmit.Instance.Keyword(
                    Miberia.AnsiSql.AST.Keyword.Sql
                    , comments
                )
                , SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Percent
                    , comments
                )
                , keyword
                , (lpar ?? plSqlPercentNumericLparDefaultValue) ? Option.New<SqlPunctuator>(SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Lpar
                    , comments
                )) : Option<SqlPunctuator>.Empty
                , Option.New<SqlExpr>(index)
                , (rpar ?? plSqlPercentNumericRparDefaultValue) ? Option.New<SqlPunctuator>(SqlEmit.Instance.Punctuator(
                    Miberia.AnsiSql.AST.Punctuator.Rpar
                    , comments
                )) : Option<SqlPunctuator>.Empty
            );
        }

#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlSqlPercentNumeric CreatePlSqlPercentNumeric(
            SqlKeyword sql
            , SqlPunctuator percent
            , OraRowCountBulkRowCountKeyword keyword
            , Option<SqlPunctuator> lpar
            , Option<SqlExpr> index
            , Option<SqlPunctuator> rpar
        ) 
        {
            return new OraPlSqlPercentNumeric(sql, percent, keyword, lpar, index, rpar);
        }
#line 1 "..\..\MyParsers\Miberia.Ora.Sql\TargetExpression.ebnf"
        /// <summary>
        /// Forwards the expression to `CreatePlExpressionTarget` without creating any token. This
        /// is why the method takes no `comments` parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlExpressionTarget PlExpressionTarget(SqlExpr expr) 
        {
            return this.CreatePlExpressionTarget(expr);
        }
    }
}

#line default
