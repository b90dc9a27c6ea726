using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    partial class OraEmit
    {
        #region Create methods (code generated)

        /* === start of OraEmit Create methods === */

        // It is assumed that all emitted compounds have their corresponding
        // Syntactic Context classes, so the following methods
        // are simply stubs that do no do extra Context management (e.g., nested locations etc.),
        // but they may be manually extended with more Context management code.
        

        /// <summary>
        /// This implementation additionally ensure the plRangeBoundsClauseLowerUpper has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlRangeBoundsClauseLowerUpper CreatePlRangeBoundsClauseLowerUpper(SqlKeyword range, OraPlBoundsClauseLowerUpper boundsClauseLowerUpper)
        {
            return new OraPlRangeBoundsClauseLowerUpper(range, boundsClauseLowerUpper);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plRecordCall has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlRecordCall PlRecordCall(SqlExpr recordCall)
        {
            return CreatePlRecordCall(recordCall);
        }

        /// <summary>
        /// This implementation additionally ensure the plRecordCall has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlRecordCall CreatePlRecordCall(SqlExpr recordCall)
        {
            return new OraPlRecordCall(recordCall);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plResultCacheClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlResultCacheClause PlResultCacheClause(OraPlResultReliesOn reliesOn = null,
            Comments comments = default)
        {
            // A null relies-on clause yields RESULT_CACHE on its own.
            return CreatePlResultCacheClause(
                Instance.Keyword(Ast.Keyword.Result_cache, comments),
                Option.New(reliesOn));
        }
        
        /// <summary>
        /// This implementation additionally ensure the plResultCacheClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlResultCacheClause CreatePlResultCacheClause(OraKeyword result_cache, Option<OraPlResultReliesOn> reliesOn)
        {
            return new OraPlResultCacheClause(result_cache, reliesOn);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plResultReliesOn has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlResultReliesOn PlResultReliesOn(SqlNameList datasourceList = default,
            Comments comments = default)
        {
            // The same comments value is passed to the keyword and both parentheses; a null data
            // source list gives RELIES_ON with empty parentheses.
            return CreatePlResultReliesOn(
                Instance.Keyword(Ast.Keyword.Relies_on, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                Option.New(datasourceList),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// This implementation additionally ensure the plResultReliesOn has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlResultReliesOn CreatePlResultReliesOn(OraKeyword relies_on,
            SqlPunctuator lpar, Option<SqlNameList> datasourceList,
            SqlPunctuator rpar)
        {
            return new OraPlResultReliesOn(relies_on, lpar, datasourceList, rpar);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plBulkCollectIntoClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlBulkCollectIntoClause PlBulkCollectIntoClause(Sequence<SqlArgumentBase, SqlComma> arguments = null,
            Comments comments = default)
        {
            // BULK comes from the Oracle keyword set while COLLECT and INTO come from the ANSI
            // set; a null argument list becomes an empty sequence so the node never holds null.
            return CreatePlBulkCollectIntoClause(
                Instance.Keyword(Ast.Keyword.Bulk, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Collect, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Into, comments),
                arguments ?? Sequence<SqlArgumentBase, SqlComma>.Empty);
        }
        
        /// <summary>
        /// This implementation additionally ensure the plBulkCollectIntoClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlBulkCollectIntoClause CreatePlBulkCollectIntoClause(OraKeyword bulk, SqlKeyword collect, SqlKeyword into, Sequence<SqlArgumentBase, SqlComma> arguments)
        {
            return new OraPlBulkCollectIntoClause(bulk, collect, into, arguments);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plBulkCollectionItem has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlBulkCollectionItem PlBulkCollectionItem(Choice<SqlHostParameterName, SqlName, SqlExpr> item)
        {
            return CreatePlBulkCollectionItem(item);
        }
        
        /// <summary>
        /// This implementation additionally ensure the plBulkCollectionItem has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlBulkCollectionItem CreatePlBulkCollectionItem(Choice<SqlHostParameterName, SqlName, SqlExpr> item)
        {
            return new OraPlBulkCollectionItem(item);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plDynamicReturningClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlDynamicReturningClause PlDynamicReturningClause(OraReturnReturningKeyword keyword, SqlInto retuningIntoClause = null)
        {
            // A missing returning-into clause is replaced by an INTO node built from null, so the
            // node always holds an SqlInto and never a null reference.
            return CreatePlDynamicReturningClause(keyword, retuningIntoClause ?? SqlEmit.Instance.Into(null));
        }

        /// <summary>
        /// This implementation additionally ensure the plDynamicReturningClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlDynamicReturningClause CreatePlDynamicReturningClause(OraReturnReturningKeyword keyword, SqlInto retuningIntoClause)
        {
            return new OraPlDynamicReturningClause(keyword, retuningIntoClause);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plReturnType has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlReturnTypeAttribute PlReturnTypeAttribute(SqlTypeAttribute type)
        {
            return CreatePlReturnTypeAttribute(type);
        }

        /// <summary>
        /// This implementation additionally ensure the plReturnType has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlReturnTypeAttribute CreatePlReturnTypeAttribute(SqlTypeAttribute type)
        {
            return new OraPlReturnTypeAttribute(type);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plRoutineBody has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlRoutineBody PlRoutineBody(OraIsAsKeyword isAsKeyword, SqlRoutineBody sourceBody)
        {
            return CreatePlRoutineBody(isAsKeyword, sourceBody);
        }

        /// <summary>
        /// This implementation additionally ensure the plRoutineBody has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlRoutineBody CreatePlRoutineBody(OraIsAsKeyword isAsKeyword, SqlRoutineBody sourceBody)
        {
            return new OraPlRoutineBody(isAsKeyword, sourceBody);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plSharingClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlSharingClause PlSharingClause(OraMetadataNoneKeyword keyword, Comments comments = default)
        {
            // The Eq operator is emitted as the assignment sign between SHARING and the
            // metadata/none keyword.
            return CreatePlSharingClause(
                Instance.Keyword(Ast.Keyword.Sharing, comments),
                SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments),
                keyword);
        }

        /// <summary>
        /// This implementation additionally ensure the plSharingClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSharingClause CreatePlSharingClause(OraKeyword sharing, SqlOperator assign, OraMetadataNoneKeyword keyword)
        {
            return new OraPlSharingClause(sharing, assign, keyword);
        }

        // ====

        /// <summary>
        /// This implementation additionally ensure the plSqlBlock has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlSqlBlock PlSqlBlock(SqlDeclareStatement declareSection = null, OraPlBody body = null)
        {
            // A missing body is replaced by an empty PlBody made from three nulls, so every block
            // holds a body even when the caller gives only a declare section.
            return CreatePlSqlBlock(Option.New(declareSection), body ?? Instance.PlBody(null, null, null));
        }

        /// <summary>
        /// This implementation additionally ensure the plSqlBlock has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSqlBlock CreatePlSqlBlock(Option<SqlDeclareStatement> declareSection, OraPlBody body)
        {
            return new OraPlSqlBlock(declareSection, body);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plSqlFunctionDeclaration has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlSqlFunctionDeclaration PlSqlFunctionDeclaration(OraPlFunctionDefinition functionDeclaration,
            Comments comments = default)
        {
            // A semicolon is always appended after the function definition and carries the given
            // comments.
            return CreatePlSqlFunctionDeclaration(functionDeclaration,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Semicolon, comments));
        }

        /// <summary>
        /// This implementation additionally ensure the plSqlFunctionDeclaration has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSqlFunctionDeclaration CreatePlSqlFunctionDeclaration(OraPlFunctionDefinition functionDeclaration, SqlPunctuator semicolon)
        {
            return new OraPlSqlFunctionDeclaration(functionDeclaration, semicolon);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plSqlMacroClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlSqlMacroClause PlSqlMacroClause(OraSqlMacroType macroType = null, Comments comments = default)
        {
            // A null macro type yields SQL_MACRO with no parenthesised type.
            return CreatePlSqlMacroClause(
                Instance.Keyword(Ast.Keyword.Sql_macro, comments),
                Option.New(macroType));
        }

        /// <summary>
        /// This implementation additionally ensure the plSqlMacroClause has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSqlMacroClause CreatePlSqlMacroClause(OraKeyword sql_macro, Option<OraSqlMacroType> macroType)
        {
            return new OraPlSqlMacroClause(sql_macro, macroType);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plSqlProcedureDeclaration has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlSqlProcedureDeclaration PlSqlProcedureDeclaration(Comments comments = default)
        {
            // The node is built from a SELECT keyword, whatever its name suggests; the comments
            // are attached to that keyword.
            return CreatePlSqlProcedureDeclaration(
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Select, comments));
        }

        /// <summary>
        /// This implementation additionally ensure the plSqlProcedureDeclaration has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSqlProcedureDeclaration CreatePlSqlProcedureDeclaration(SqlKeyword select)
        {
            return new OraPlSqlProcedureDeclaration(select);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plTypeAttributeAccess has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlTypeAttributeAccess PlTypeAttributeAccess(SqlName name,
            OraRowTypeTypeKeyword keyword,
            Comments comments = default)
        {
            // The Modulus punctuator is emitted as the percent sign between the name and the
            // ROWTYPE/TYPE keyword.
            return CreatePlTypeAttributeAccess(name, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Percent, comments), keyword);
        }

        /// <summary>
        /// This implementation additionally ensure the plTypeAttributeAccess has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlTypeAttributeAccess CreatePlTypeAttributeAccess(SqlName name, SqlPunctuator percent, OraRowTypeTypeKeyword keyword)
        {
            return new OraPlTypeAttributeAccess(name, percent, keyword);
        }


        // ===

        /// <summary>
        /// This implementation additionally ensure the plUsingClauseItem has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlUsingClauseItem PlUsingClauseItem(SqlExpr argument,
            bool? @in = default,
            bool? @out = default,
            Comments comments = default)
        {
            // A null flag takes the class-level default; the IN and OUT keywords are each emitted
            // only when their flag resolves to true, so both, one or neither may appear.
            return CreatePlUsingClauseItem(
                (@in ?? this.plUsingClauseItemInDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.In, comments)
                    : Option<SqlKeyword>.Empty,
                (@out ?? this.plUsingClauseItemOutDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Out, comments)
                    : Option<SqlKeyword>.Empty,
                argument);
        }

        /// <summary>
        /// This implementation additionally ensure the plUsingClauseItem has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlUsingClauseItem CreatePlUsingClauseItem(Option<SqlKeyword> @in, Option<SqlKeyword> @out, SqlExpr argument)
        {
            return new OraPlUsingClauseItem(@in, @out, argument);
        }

        // ===
        
        /// <summary>
        /// This implementation additionally ensure the plVariableDeclaration has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlVariableDeclaration PlVariableDeclaration(
            SqlNameList variablesNames = null,
            SqlTypeAttribute dataType = null,
            SqlNotNullClause notNull = null,
            SqlLocalVariableAssignExpression assignExpression = null)
        {
            // A missing name list becomes an empty list rather than null;
            // CreatePlVariableDeclaration calls GetStart on it, so it must not be null.
            return CreatePlVariableDeclaration(
                variablesNames ?? SqlEmit.Instance.NameList(null),
                Option.New(dataType),
                Option.New(notNull),
                Option.New(assignExpression));
        }

        /// <summary>
        /// This implementation additionally ensure the plVariableDeclaration has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlVariableDeclaration CreatePlVariableDeclaration(SqlNameList variablesNames, Option<SqlTypeAttribute> dataType,
            Option<SqlNotNullClause> notNull, Option<SqlLocalVariableAssignExpression> assignExpression)
        {
            // An empty name list with no type, NOT NULL or default leaves the declaration with no
            // tokens, so it gets an explicit empty location instead of one computed from its
            // children.
            if (
                variablesNames.GetStart() is null
                && !dataType.HasValue
                && !notNull.HasValue
                && !assignExpression.HasValue
                )
            {
                // The location is left at its default because there is no source token for it to
                // span; the constructor taking it by reference is used only for this empty case.
                LocationInfo li = default;

                return new OraPlVariableDeclaration(
                    variablesNames,
                    dataType,
                    notNull,
                    assignExpression,
                    ref li);
            }

            // At least one part is present here, so the constructor without a location is used and
            // the node's position comes from its parts.
            return new OraPlVariableDeclaration(
                variablesNames,
                dataType,
                notNull,
                assignExpression
                );
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the sqlMacroType has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSqlMacroType SqlMacroType(OraScalarTableKeyword scalarTable,
            bool? type = default,
            bool? namedAnnotation = default,
            Comments comments = default)
        {
            // TYPE and the named-annotation operator are optional tokens chosen by flag, with null
            // flags falling back to class-level defaults; the parentheses and the scalar/table
            // keyword are always emitted.
            return CreateSqlMacroType(
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                (type ?? this.sqlMacroTypeTypeDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Type, comments)
                    : Option<SqlKeyword>.Empty,
                (namedAnnotation ?? this.sqlMacroTypeNamedAnnotationDefaultValue)
                    ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.NamedAnnotation, comments)
                    : Option<SqlOperator>.Empty,
                scalarTable,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// This implementation additionally ensure the sqlMacroType has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSqlMacroType CreateSqlMacroType(SqlPunctuator lpar, Option<SqlKeyword> type, Option<SqlOperator> namedAnnotation, OraScalarTableKeyword scalarTable, SqlPunctuator rpar)
        {
            return new OraSqlMacroType(lpar, type, namedAnnotation, scalarTable, rpar);
        }


        // ===

        /// <summary>
        /// This implementation additionally ensure the plCursorIterationControl has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCursorIterationControl PlCursorIterationControl(OraPlIterationValue value)
        {
            return CreatePlCursorIterationControl(value);
        }

        /// <summary>
        /// This implementation additionally ensure the plCursorIterationControl has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCursorIterationControl CreatePlCursorIterationControl(OraPlIterationValue value)
        {
            return new OraPlCursorIterationControl(value);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plIterandDeclarator has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterandDeclarator PlIterandDeclarator(SqlName plsIdentifier, OraMutableImmutableKeyword keyword = default,
            SqlDataType constrainedType = null)
        {
            // A default keyword value is wrapped as an option like the nullable type, so both may
            // be absent in the node.
            return CreatePlIterandDeclarator(plsIdentifier, Option.New(keyword), Option.New(constrainedType));
        }

        /// <summary>
        /// This implementation additionally ensure the plIterandDeclarator has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlIterandDeclarator CreatePlIterandDeclarator(SqlName plsIdentifier, Option<OraMutableImmutableKeyword> keyword, Option<SqlDataType> constrainedType)
        {
            return new OraPlIterandDeclarator(plsIdentifier, keyword, constrainedType);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plIterationOfControl has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterationOfControl PlIterationOfControl(OraValuesIndicesPairsKeyword values, OraPlIterationOfControlValue value,
            Comments comments = default)
        {
            // OF is always emitted between the values/indices/pairs keyword and the iterated
            // value.
            return CreatePlIterationOfControl(values, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Of, comments), value);
        }

        /// <summary>
        /// This implementation additionally ensure the plIterationOfControl has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlIterationOfControl CreatePlIterationOfControl(OraValuesIndicesPairsKeyword values, SqlKeyword of, OraPlIterationOfControlValue value)
        {
            return new OraPlIterationOfControl(values, of, value);
        }

        // ===
        
        /// <summary>
        /// This implementation additionally ensure the plIterationOfControlExpr has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterationOfControlExpr PlIterationOfControlExpr(SqlExpr expr)
        {
            return CreatePlIterationOfControlExpr(expr);
        }

        /// <summary>
        /// This implementation additionally ensure the plIterationOfControlExpr has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlIterationOfControlExpr CreatePlIterationOfControlExpr(SqlExpr expr)
        {
            return new OraPlIterationOfControlExpr(expr);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plIterationOfControlParenthesize has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterationOfControlParenthesize PlIterationOfControlParenthesize(OraPlIterationValue value)
        {
            return CreatePlIterationOfControlParenthesize(value);
        }

        /// <summary>
        /// This implementation additionally ensure the plIterationOfControlParenthesize has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlIterationOfControlParenthesize CreatePlIterationOfControlParenthesize(OraPlIterationValue value)
        {
            return new OraPlIterationOfControlParenthesize(value);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plIterationValueDynamicSql has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterationValueDynamicSql PlIterationValueDynamicSql(SqlQuery dynamicSql, Comments comments = default)
        {
            // The dynamic SQL query is always wrapped in a pair of parentheses, each carrying the
            // same comments.
            return CreatePlIterationValueDynamicSql(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), dynamicSql,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// This implementation additionally ensure the plIterationValueDynamicSql has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlIterationValueDynamicSql CreatePlIterationValueDynamicSql(SqlPunctuator lpar, SqlQuery dynamicSql, SqlPunctuator rpar)
        {
            return new OraPlIterationValueDynamicSql(lpar, dynamicSql, rpar);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plIterationValueExpr has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterationValueExpr PlIterationValueExpr(SqlExpr expr, Comments comments = default)
        {
            // The expression is always wrapped in parentheses, both carrying the given comments.
            return CreatePlIterationValueExpr(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), expr, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// This implementation additionally ensure the plIterationValueExpr has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlIterationValueExpr CreatePlIterationValueExpr(SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
        {
            return new OraPlIterationValueExpr(lpar, expr, rpar);
        }

        // ===
        
        /// <summary>
        /// This implementation additionally ensure the plIterationValueStat has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterationValueStat PlIterationValueStat(ISqlStatement sqlStatement, Comments comments = default)
        {
            // The statement is always wrapped in parentheses, both carrying the given comments.
            return CreatePlIterationValueStat(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), sqlStatement, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// This implementation additionally ensure the plIterationValueStat has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlIterationValueStat CreatePlIterationValueStat(SqlPunctuator lpar, ISqlStatement sqlStatement, SqlPunctuator rpar)
        {
            return new OraPlIterationValueStat(lpar, sqlStatement, rpar);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plIterator has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterator PlIterator(OraPlIterandDeclarator iterandDecl, bool? comma = default, OraPlIterandDeclarator iterandDecl2 = null,
            Sequence<OraPlQualIterationCtl, SqlComma> iterationCtlSeq = null, Comments comments = default)
        {
            // The comma is emitted only when its flag resolves to true and is independent of
            // whether a second iterand is given, so a caller can build a comma with no second
            // iterand or the reverse.
            return CreatePlIterator(iterandDecl,
                (comma ?? this.plIteratorCommaDefaultValue)
                ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
                : Option<SqlPunctuator>.Empty,
                Option.New(iterandDecl2), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.In, comments),
                iterationCtlSeq ?? Sequence<OraPlQualIterationCtl, SqlComma>.Empty
            );
        }

        /// <summary>
        /// This implementation additionally ensure the plIterator has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlIterator CreatePlIterator(OraPlIterandDeclarator iterandDecl, Option<SqlPunctuator> comma, Option<OraPlIterandDeclarator> iterandDecl2, SqlKeyword @in, Sequence<OraPlQualIterationCtl, SqlComma> iterationCtlSeq)
        {
            return new OraPlIterator(iterandDecl, comma, iterandDecl2, @in, iterationCtlSeq);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plPredClauseSeqWhen has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlPredClauseSeqWhen PlPredClauseSeqWhen(SqlExpr booleanExpr, Comments comments = default)
        {
            // The WHEN keyword carries the given comments; the boolean expression is stored as
            // given.
            return CreatePlPredClauseSeqWhen(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.When, comments), booleanExpr);
        }

        /// <summary>
        /// This implementation additionally ensure the plPredClauseSeqWhen has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlPredClauseSeqWhen CreatePlPredClauseSeqWhen(SqlKeyword when, SqlExpr booleanExpr)
        {
            return new OraPlPredClauseSeqWhen(when, booleanExpr);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plPredClauseSeqWhile has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlPredClauseSeqWhile PlPredClauseSeqWhile(SqlExpr booleanExpr, Comments comments = default)
        {
            // The WHILE keyword carries the given comments; the boolean expression is stored as
            // given.
            return CreatePlPredClauseSeqWhile(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.While, comments), booleanExpr);
        }

        /// <summary>
        /// This implementation additionally ensure the plPredClauseSeqWhile has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlPredClauseSeqWhile CreatePlPredClauseSeqWhile(SqlKeyword @while, SqlExpr booleanExpr)
        {
            return new OraPlPredClauseSeqWhile(@while, booleanExpr);
        }

        // ===

        /// <summary>
        /// This implementation additionally ensure the plQualIterationCtl has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlQualIterationCtl PlQualIterationCtl(OraPlIterationControl iterationControl,
            bool? reverse = default,
            OraPlPredClauseSeqWhile predClauseWhile = null,
            OraPlPredClauseSeqWhen predClauseWhen = null,
            Comments comments = default)
        {
            // REVERSE is emitted only when the flag resolves to true; WHILE and WHEN clauses are
            // optional and kept in that order after the control.
            return CreatePlQualIterationCtl(
                (reverse ?? this.plQualIterationCtlReverseDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Reverse, comments)
                    : Option<SqlKeyword>.Empty,
               iterationControl, Option.New(predClauseWhile), Option.New(predClauseWhen));
        }

        /// <summary>
        /// This implementation additionally ensure the plQualIterationCtl has a valid Syntactic Context class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlQualIterationCtl CreatePlQualIterationCtl(Option<SqlKeyword> reverse, OraPlIterationControl iterationControl, Option<OraPlPredClauseSeqWhile> predClauseWhile, Option<OraPlPredClauseSeqWhen> predClauseWhen)
        {
            return new OraPlQualIterationCtl(reverse, iterationControl, predClauseWhile, predClauseWhen);
        }
        #endregion
    }
}
