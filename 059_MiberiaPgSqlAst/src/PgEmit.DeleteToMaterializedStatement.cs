/*
 * Builds PostgreSQL-specific syntax-tree nodes through paired factory methods. Each public method
 * takes the meaningful parts, with optional ones defaulting to null. It wraps every optional node
 * in Option.New, swaps a null Sequence for its Empty value, creates the fixed keyword and
 * punctuator tokens itself, and passes the same Comments value to each token it creates. It then
 * calls the internal Create counterpart, which takes every token and option explicitly and hands
 * them unchanged to the node constructor. Nullable bool flags that are left out fall back to
 * per-node default-value fields, and a true flag turns into the matching keyword token.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Produces a DELETE node whose DELETE keyword carries the given comments; every clause is
        /// optional and becomes an empty Option when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDelete Delete(Miberia.AnsiSql.AST.SqlFromClause fromClause = null, Miberia.AnsiSql.AST.SqlUsing usingClause = null, Miberia.AnsiSql.AST.SqlWhereClause whereClause = null, PgReturningClause returning = null, Miberia.AnsiSql.AST.SqlWhereClause where = null, Miberia.AnsiSql.AST.SqlUsing @using = null, Comments comments = default)
        {
            // The seven values go to CreateDelete by position, so whereClause and where, like
            // usingClause and @using, stay in separate slots in this exact order; swapping
            // arguments here would move a clause into the other slot.
            return CreateDelete(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments),
                Option.New(fromClause), Option.New(usingClause), Option.New(whereClause), Option.New(returning), Option.New(where), Option.New(@using));
        }

        /// <summary>
        /// Takes already-built parts so callers that hold real tokens, with their own positions and
        /// comments, can skip the synthesis done by Delete.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgDelete CreateDelete(Miberia.AnsiSql.AST.SqlKeyword delete, Option<Miberia.AnsiSql.AST.SqlFromClause> fromClause, Option<Miberia.AnsiSql.AST.SqlUsing> usingClause, Option<Miberia.AnsiSql.AST.SqlWhereClause> whereClause, Option<PgReturningClause> returning, Option<Miberia.AnsiSql.AST.SqlWhereClause> where, Option<Miberia.AnsiSql.AST.SqlUsing> @using)
        {
            return new PgDelete(delete, fromClause, usingClause, whereClause, returning, where, @using);
        }

        /// <summary>
        /// Builds a DO statement around a required routine body; a language clause may sit before
        /// it, after it, or both, each becoming an empty Option when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDoStatement DoStatement(Miberia.AnsiSql.AST.SqlRoutineBodyOptions routineBodyOptions, Miberia.AnsiSql.AST.SqlLanguageClause languageClause1 = null, Miberia.AnsiSql.AST.SqlLanguageClause languageClause2 = null, Comments comments = default)
        {
            // The argument order (keyword, first language clause, body, second language clause)
            // matches the left-to-right order expected by CreateDoStatement, not the parameter
            // order of this method.
            return CreateDoStatement(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Do, comments),
                Option.New(languageClause1), routineBodyOptions, Option.New(languageClause2));
        }

        [ExcludeFromCodeCoverage]
        internal PgDoStatement CreateDoStatement(Miberia.AnsiSql.AST.SqlKeyword @do, Option<Miberia.AnsiSql.AST.SqlLanguageClause> languageClause1, Miberia.AnsiSql.AST.SqlRoutineBodyOptions routineBodyOptions, Option<Miberia.AnsiSql.AST.SqlLanguageClause> languageClause2)
        {
            return new PgDoStatement(@do, languageClause1, routineBodyOptions, languageClause2);
        }

        /// <summary>
        /// Builds DROP FUNCTION with a name list and an argument list, both defaulting to empty
        /// sequences, so a call with no arguments still yields a node with non-null lists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDropFunction DropFunction(Miberia.AnsiSql.AST.SqlIfNotExists ifExists = null, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> functionNames = null, Sequence<Miberia.AnsiSql.AST.SqlParameterDeclarationValue, Miberia.AnsiSql.AST.SqlComma> arguments = null, Miberia.AnsiSql.AST.SqlDropBehavior dropBehavior = null, Comments comments = default)
        {
            // Drop, Function, Lpar and Rpar tokens are all synthesized here and each gets the same
            // comments value; the parentheses are always present even when the argument sequence
            // is empty.
            return CreateDropFunction(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments),
                Option.New(ifExists), functionNames ?? Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Empty,
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                arguments ?? Sequence<Miberia.AnsiSql.AST.SqlParameterDeclarationValue, Miberia.AnsiSql.AST.SqlComma>.Empty,
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                Option.New(dropBehavior));
        }

        /// <summary>
        /// Parameter order mirrors token order in the statement: DROP FUNCTION, optional IF EXISTS,
        /// names, '(', arguments, ')', optional drop behavior.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgDropFunction CreateDropFunction(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword function, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> functionNames, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.SqlParameterDeclarationValue, Miberia.AnsiSql.AST.SqlComma> arguments, Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<Miberia.AnsiSql.AST.SqlDropBehavior> dropBehavior)
        {
            return new PgDropFunction(drop, function, ifExists, functionNames, lpar, arguments, rpar, dropBehavior);
        }

        /// <summary>
        /// Builds DROP INDEX; concurrently and cascadeOrRestrict are nullable so that leaving them
        /// out differs from passing an explicit value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDropIndex DropIndex(bool? concurrently = null, Miberia.AnsiSql.AST.SqlIfNotExists ifExists = null, Sequence<Miberia.AnsiSql.AST.SqlIndexOnObject, Miberia.AnsiSql.AST.SqlComma> indexNames = null, Miberia.AnsiSql.AST.CascadeRestrictKeyword? cascadeOrRestrict = null, Comments comments = default)
        {
            // CONCURRENTLY uses this class's own Instance.Keyword with the Pg keyword enum, while
            // DROP and INDEX come from the ANSI emitter. When concurrently is null the value of
            // dropIndexConcurrentlyDefaultValue decides whether the keyword appears. The
            // conditional mixes a PgKeyword with Option<PgKeyword>.Empty, so it depends on the
            // keyword converting to the Option type.
            return CreateDropIndex(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments),
                (concurrently ?? dropIndexConcurrentlyDefaultValue) ? Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Concurrently, comments) : Option<PgKeyword>.Empty,
                Option.New(ifExists), indexNames ?? Sequence<Miberia.AnsiSql.AST.SqlIndexOnObject, Miberia.AnsiSql.AST.SqlComma>.Empty,
                !cascadeOrRestrict.HasValue ? Option<Miberia.AnsiSql.AST.SqlCascadeRestrictKeyword>.Empty
                    : Miberia.AnsiSql.AST.SqlEmit.Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgDropIndex CreateDropIndex(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword index, Option<PgKeyword> concurrently, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Sequence<Miberia.AnsiSql.AST.SqlIndexOnObject, Miberia.AnsiSql.AST.SqlComma> indexNames, Option<Miberia.AnsiSql.AST.SqlCascadeRestrictKeyword> cascadeOrRestrict)
        {
            return new PgDropIndex(
                drop, index, concurrently, ifExists, indexNames, cascadeOrRestrict);
        }

        /// <summary>
        /// Unlike DropFunction, the leading keywords arrive as a prebuilt procedureStart node, so
        /// only the parentheses are synthesized here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDropProcedure DropProcedure(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Miberia.AnsiSql.AST.SqlIfNotExists ifExists = null, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNames = null, Sequence<Miberia.AnsiSql.AST.SqlParameterDeclarationValue, Miberia.AnsiSql.AST.SqlComma> arguments = null, Miberia.AnsiSql.AST.SqlDropBehavior dropBehavior = null, Comments comments = default)
        {
            // Null name and argument lists become empty sequences, and the two parentheses are
            // created with the shared comments even when no arguments are given.
            return CreateDropProcedure(
                procedureStart, Option.New(ifExists),
                procedureNames ?? Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Empty,
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                arguments ?? Sequence<Miberia.AnsiSql.AST.SqlParameterDeclarationValue, Miberia.AnsiSql.AST.SqlComma>.Empty,
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                Option.New(dropBehavior));
        }

        [ExcludeFromCodeCoverage]
        internal PgDropProcedure CreateDropProcedure(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNames, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.SqlParameterDeclarationValue, Miberia.AnsiSql.AST.SqlComma> arguments, Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<Miberia.AnsiSql.AST.SqlDropBehavior> dropBehavior)
        {
            return new PgDropProcedure(procedureStart, ifExists, procedureNames, lpar, arguments, rpar, dropBehavior);
        }

        /// <summary>
        /// Every part is required and passed straight through; no tokens are synthesized and no
        /// Option wrapping happens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExprByQuery ExprByQuery(Miberia.AnsiSql.AST.SqlByQueryKeyword keyword, Miberia.AnsiSql.AST.SqlSubQuery subquery, Miberia.AnsiSql.AST.SqlAsClause asClause)
        {
            return CreateExprByQuery(keyword, subquery, asClause);
        }

        [ExcludeFromCodeCoverage]
        internal PgExprByQuery CreateExprByQuery(Miberia.AnsiSql.AST.SqlByQueryKeyword keyword, Miberia.AnsiSql.AST.SqlSubQuery subquery, Miberia.AnsiSql.AST.SqlAsClause asClause)
        {
            return new PgExprByQuery(keyword, subquery, asClause);
        }

        /// <summary>
        /// Builds a FOR locking clause from a lock strength plus optional OF marker, expression,
        /// name list and wait option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgForLockingClause ForLockingClause(Miberia.AnsiSql.AST.SqlLockStrengthBase lockStrength, bool? of = null, Miberia.AnsiSql.AST.SqlExpr expr = null, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> nameSequence = null, PgWaitOption waitOption = null, Comments comments = default)
        {
            // The OF keyword depends only on the of flag, or forLockingClauseOfDefaultValue when
            // it is null; expr and nameSequence are set independently, so OF can be emitted with
            // an empty name list or left out while names are present.
            return CreateForLockingClause(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                lockStrength,
                (of ?? forLockingClauseOfDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
                Option.New(expr), nameSequence ?? Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Empty,
                Option.New(waitOption));
        }

        [ExcludeFromCodeCoverage]
        internal PgForLockingClause CreateForLockingClause(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlLockStrengthBase lockStrength, Option<Miberia.AnsiSql.AST.SqlKeyword> of, Option<Miberia.AnsiSql.AST.SqlExpr> expr, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> nameSequence, Option<PgWaitOption> waitOption)
        {
            return new PgForLockingClause(@for, lockStrength, of, expr, nameSequence, waitOption);
        }

        /// <summary>
        /// Wraps a query or EXECUTE node with a synthesized FOR keyword; the query argument is
        /// passed on unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgForQueryOrExecute ForQueryOrExecute(Miberia.AnsiSql.AST.ISqlQuery forQueryOrExecute, Comments comments = default)
        {
            return CreateForQueryOrExecute(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), forQueryOrExecute);
        }

        [ExcludeFromCodeCoverage]
        internal PgForQueryOrExecute CreateForQueryOrExecute(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.ISqlQuery forQueryOrExecute)
        {
            return new PgForQueryOrExecute(@for, forQueryOrExecute);
        }

        /// <summary>
        /// Builds the range part of a FOR loop: optional REVERSE, lower bound, '..', upper bound,
        /// optional BY step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgForRangeBody ForRangeBody(Miberia.AnsiSql.AST.SqlExpr leftExpr, Miberia.AnsiSql.AST.SqlExpr rightExpr, bool? reverse = null, Miberia.AnsiSql.AST.SqlByExpr byExpr = null, Comments comments = default)
        {
            // REVERSE is added when reverse is true, or when it is null and
            // forRangeBodyReverseDefaultValue is true; the '..' punctuator between the two bounds
            // is always synthesized.
            return CreateForRangeBody(
                (reverse ?? forRangeBodyReverseDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Reverse, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
                leftExpr, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.DoubleDot, comments), rightExpr,
                Option.New(byExpr));
        }

        [ExcludeFromCodeCoverage]
        internal PgForRangeBody CreateForRangeBody(Option<Miberia.AnsiSql.AST.SqlKeyword> reverse, Miberia.AnsiSql.AST.SqlExpr leftExpr, Miberia.AnsiSql.AST.SqlPunctuator doubleDot, Miberia.AnsiSql.AST.SqlExpr rightExpr, Option<Miberia.AnsiSql.AST.SqlByExpr> byExpr)
        {
            return new PgForRangeBody(reverse, leftExpr, doubleDot, rightExpr, byExpr);
        }

        /// <summary>
        /// Builds FOR TYPE followed by the given name, with both keywords carrying the same
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgForTypeClause ForTypeClause(Miberia.AnsiSql.AST.SqlName name, Comments comments = default)
        {
            return CreateForTypeClause(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal PgForTypeClause CreateForTypeClause(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlName name)
        {
            return new PgForTypeClause(@for, type, name);
        }

        /// <summary>
        /// Takes no syntax parts, only comments; both keywords FROM and CURRENT are created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgFromCurrentClause FromCurrentClause(Comments comments = default)
        {
            return CreateFromCurrentClause(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgFromCurrentClause CreateFromCurrentClause(Miberia.AnsiSql.AST.SqlKeyword from, Miberia.AnsiSql.AST.SqlKeyword current)
        {
            return new PgFromCurrentClause(from, current);
        }

        /// <summary>
        /// Pairs an index expression with an optional COLLATE clause, which becomes an empty Option
        /// when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgIndexExpressionName IndexExpressionName(Miberia.AnsiSql.AST.SqlExpr indexExpr, Miberia.AnsiSql.AST.SqlCollate collate = null)
        {
            return CreateIndexExpressionName(indexExpr, Option.New(collate));
        }

        [ExcludeFromCodeCoverage]
        internal PgIndexExpressionName CreateIndexExpressionName(Miberia.AnsiSql.AST.SqlExpr indexExpr, Option<Miberia.AnsiSql.AST.SqlCollate> collate)
        {
            return new PgIndexExpressionName(indexExpr, collate);
        }

        /// <summary>
        /// Builds the body of an INSERT; insertionTarget is the only required part, and INTO is
        /// emitted according to into or insertIntoBodyIntoDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgInsertIntoBody InsertIntoBody(Miberia.AnsiSql.AST.SqlInsertionTarget insertionTarget, bool? into = null, Miberia.AnsiSql.AST.SqlAsCorrelationName correlationName = null, Miberia.AnsiSql.AST.SqlInsertIntoValues insertBody = null, PgOnConflictClause onConflictClause = null, PgReturningClause returning = null, Comments comments = default)
        {
            // The optional INTO keyword goes first because CreateInsertIntoBody takes it before
            // the target, matching the token order.
            return CreateInsertIntoBody(
                (into ?? insertIntoBodyIntoDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
                insertionTarget, Option.New(correlationName), Option.New(insertBody),
                Option.New(onConflictClause), Option.New(returning));
        }

        /// <summary>
        /// onConflictClause and returning are Pg node types, while the rest of the parts come from
        /// the ANSI AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgInsertIntoBody CreateInsertIntoBody(Option<Miberia.AnsiSql.AST.SqlKeyword> into, Miberia.AnsiSql.AST.SqlInsertionTarget insertionTarget, Option<Miberia.AnsiSql.AST.SqlAsCorrelationName> correlationName, Option<Miberia.AnsiSql.AST.SqlInsertIntoValues> insertBody, Option<PgOnConflictClause> onConflictClause, Option<PgReturningClause> returning)
        {
            return new PgInsertIntoBody(into, insertionTarget, correlationName, insertBody, onConflictClause, returning);
        }

        /// <summary>
        /// Thin wrapper that puts a language-name keyword inside a language node, with no comments
        /// or extra tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLanguageKeyword LanguageKeyword(PgLanguageNameKeyword keyword)
        {
            return CreateLanguageKeyword(keyword);
        }

        [ExcludeFromCodeCoverage]
        internal PgLanguageKeyword CreateLanguageKeyword(PgLanguageNameKeyword keyword)
        {
            return new PgLanguageKeyword(keyword);
        }

        /// <summary>
        /// Wraps a literal expression as a language node; no token is synthesized.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLanguageLiteral LanguageLiteral(Miberia.AnsiSql.AST.SqlLiteralExpr languageLiteral)
        {
            return CreateLanguageLiteral(languageLiteral);
        }

        [ExcludeFromCodeCoverage]
        internal PgLanguageLiteral CreateLanguageLiteral(Miberia.AnsiSql.AST.SqlLiteralExpr languageLiteral)
        {
            return new PgLanguageLiteral(languageLiteral);
        }

        /// <summary>
        /// Produces the ALL form of a LIMIT clause, containing just the ALL keyword with the given
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLimitClauseAll LimitClauseAll(Comments comments = default)
        {
            return CreateLimitClauseAll(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgLimitClauseAll CreateLimitClauseAll(Miberia.AnsiSql.AST.SqlKeyword all)
        {
            return new PgLimitClauseAll(all);
        }

        /// <summary>
        /// Builds a local variable declaration where every part is optional; a null name list
        /// becomes NameList(null) instead of a missing value, because the node takes the list
        /// directly, not as an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLocalVariableDeclare LocalVariableDeclare(Miberia.AnsiSql.AST.SqlNameList variablesNames = null, bool? constant = null, Miberia.AnsiSql.AST.SqlTypeAttribute dataType = null, Miberia.AnsiSql.AST.SqlCollate collate = null, Miberia.AnsiSql.AST.SqlNotNullClause notNull = null, Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression assignExpression = null, Comments comments = default)
        {
            // CONSTANT is emitted when constant is true, or when it is null and
            // localVariableDeclareConstantDefaultValue is true; the other optional parts are
            // wrapped with Option.New.
            return CreateLocalVariableDeclare(variablesNames ?? Miberia.AnsiSql.AST.SqlEmit.Instance.NameList(null),
                (constant ?? localVariableDeclareConstantDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constant, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
                Option.New(dataType), Option.New(collate), Option.New(notNull), Option.New(assignExpression));
        }

        [ExcludeFromCodeCoverage]
        internal PgLocalVariableDeclare CreateLocalVariableDeclare(Miberia.AnsiSql.AST.SqlNameList variablesNames, Option<Miberia.AnsiSql.AST.SqlKeyword> constant,
                Option<Miberia.AnsiSql.AST.SqlTypeAttribute> dataType, Option<Miberia.AnsiSql.AST.SqlCollate> collate, Option<Miberia.AnsiSql.AST.SqlNotNullClause> notNull, Option<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression)
        {
            // Picks the constructor overload. This branch is taken only when the name list reports
            // no start and every optional part is empty. For example, LocalVariableDeclare() with
            // every argument left out reaches it if NameList(null) has no start and the CONSTANT
            // default is false.
            if (variablesNames.GetStart() == null && !constant.HasValue && !dataType.HasValue && !collate.HasValue && !notNull.HasValue && !assignExpression.HasValue)
            {
                // Nothing in such a node supplies a location, so an explicit default LocationInfo
                // is passed by reference to the overload that accepts one.
                LocationInfo location = default;
                return new PgLocalVariableDeclare(variablesNames, constant, dataType, collate, notNull, assignExpression, ref location);
            }
            // Any name start or any present option leads to the overload that takes no location
            // argument.
            return new PgLocalVariableDeclare(variablesNames, constant, dataType, collate, notNull, assignExpression);
        }

        /// <summary>
        /// Builds the KEY SHARE lock strength; KEY comes from the ANSI keyword set while SHARE
        /// comes from the Pg keyword set through Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLockKeyShare LockKeyShare(Comments comments = default)
        {
            return CreateLockKeyShare(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments),
                Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Share, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgLockKeyShare CreateLockKeyShare(Miberia.AnsiSql.AST.SqlKeyword key, PgKeyword share)
        {
            return new PgLockKeyShare(key, share);
        }

        /// <summary>
        /// Builds the NO KEY UPDATE lock strength from three ANSI keywords, all carrying the same
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLockNoKeyUpdate LockNoKeyUpdate(Comments comments = default)
        {
            return CreateLockNoKeyUpdate(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgLockNoKeyUpdate CreateLockNoKeyUpdate(Miberia.AnsiSql.AST.SqlKeyword no, Miberia.AnsiSql.AST.SqlKeyword key, Miberia.AnsiSql.AST.SqlKeyword update)
        {
            return new PgLockNoKeyUpdate(no, key, update);
        }

        /// <summary>
        /// Builds the SHARE lock strength from a single Pg keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLockShare LockShare(Comments comments = default)
        {
            return CreateLockShare(Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Share, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgLockShare CreateLockShare(PgKeyword share)
        {
            return new PgLockShare(share);
        }

        /// <summary>
        /// Builds the optional-NOT MATERIALIZED marker; NOT is a Pg keyword and appears when not is
        /// true, or when it is null and materializedStatementNotDefaultValue is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgMaterializedStatement MaterializedStatement(bool? not = null, Comments comments = default)
        {
            return CreateMaterializedStatement(
                (not ?? materializedStatementNotDefaultValue) ? Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Not, comments) : Option<PgKeyword>.Empty,
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments));
        }

        /// <summary>
        /// NOT is optional and comes first, while MATERIALIZED is always required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgMaterializedStatement CreateMaterializedStatement(Option<PgKeyword> not, Miberia.AnsiSql.AST.SqlKeyword materialized)
        {
            return new PgMaterializedStatement(not, materialized);
        }
    }
}
