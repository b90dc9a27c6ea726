/*
 * Builds syntax-tree nodes for SQL labels, the LISTAGG function and its overflow clause, typed and
 * signed literals, sign operators, DROP statements and their options, transaction isolation
 * levels, and session characteristics. Each public method makes its fixed keyword, punctuator or
 * operator tokens through Instance and hands every one of them the caller's comments value. It
 * passes optional parts through New, turns a null sequence into the matching Empty sequence, and
 * forwards everything to an internal Create method. That Create method calls the node constructor
 * with the parts in written order. Apart from Instance, the only shared values read are the two
 * default-value fields used for the LISTAGG comma and the index ON keyword. Every method is marked
 * ExcludeFromCodeCoverage.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Option;
    using Option = Zenletia.Common.AST.Option;
    using StringBuilder = System.Text.StringBuilder;

    public partial class SqlEmit : Emit
    {
        ///<summary>
        ///<code>
        ///'<' '<' { SqlName } '>' '>'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlLabelTagged LabelTagged(SqlName labelName, Comments comments = default(Comments))
        {
            // Both angle-bracket punctuators are built from the same comments value, so a caller's
            // comments reach the opening token and the closing token alike. labelName arrives
            // already built and sits between them unchanged.
            return CreateLabelTagged(Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.DoubleLT, comments), labelName, Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.DoubleGT, comments));
        }
        ///<summary>
        ///<code>
        ///'<' '<' { SqlName } '>' '>'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlLabelTagged CreateLabelTagged(SqlPunctuator doubleLT, SqlName labelName, SqlPunctuator doubleGT)
        {
            // Stores the three parts in written order. Nothing here checks that doubleLT and
            // doubleGT really hold the angle-bracket punctuators, so internal callers passing
            // other tokens get them back as given.
            return new SqlLabelTagged(doubleLT, labelName, doubleGT);
        }
        ///<summary>
        ///<code>
        ///'LISTAGG' '(' [ 'DISTINCT' | 'ALL' ] { SqlCharacterValueExpr } [ ',' ] [ { SqlCharacterValueExpr } ] [ SqlListaggOverflowClause ] ')' { SqlWithinGroup }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlListaggFunction ListaggFunction(SqlExpr characterValueExpression, SqlSetQuantifier allOrDistinct = default(SqlSetQuantifier), bool? comma = null, SqlExpr listaggSeparator = default(SqlExpr), SqlListaggOverflowClause listaggOverflowClause = default(SqlListaggOverflowClause), SqlWithinGroup withinGroupSpecification = default(SqlWithinGroup), Comments comments = default(Comments))
        {
            // LISTAGG, '(' and ')' are made from comments, and the quantifier, separator, overflow
            // clause and WITHIN GROUP part each go through New. The comma comes from comma ??
            // listaggFunctionCommaDefaultValue. True gives an Option holding a new comma token,
            // false gives Option<SqlComma>.Empty, and null uses whatever the default field holds.
            // The comma decision does not look at listaggSeparator, so a separator with comma
            // false carries no comma token, and a comma with no separator keeps its token.
            return CreateListaggFunction(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Listagg, comments), Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), New(allOrDistinct), characterValueExpression, (comma ?? listaggFunctionCommaDefaultValue) ? (Option<SqlComma>)Instance.Comma(comments) : Option<SqlComma>.Empty, New(listaggSeparator), New(listaggOverflowClause), Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), New(withinGroupSpecification));
        }
        ///<summary>
        ///<code>
        ///'LISTAGG' '(' [ 'DISTINCT' | 'ALL' ] { SqlCharacterValueExpr } [ ',' ] [ { SqlCharacterValueExpr } ] [ SqlListaggOverflowClause ] ')' { SqlWithinGroup }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlListaggFunction CreateListaggFunction(SqlKeyword listagg, SqlPunctuator lpar, Option<SqlSetQuantifier> allOrDistinct, SqlExpr characterValueExpression, Option<SqlComma> comma, Option<SqlExpr> listaggSeparator, Option<SqlListaggOverflowClause> listaggOverflowClause, SqlPunctuator rpar, Option<SqlWithinGroup> withinGroupSpecification)
        {
            // Argument order follows the written form: keyword, '(', quantifier, value, comma,
            // separator, overflow clause, ')', and last the WITHIN GROUP part, which comes after
            // the closing parenthesis.
            return new SqlListaggFunction(listagg, lpar, allOrDistinct, characterValueExpression, comma, listaggSeparator, listaggOverflowClause, rpar, withinGroupSpecification);
        }
        ///<summary>
        ///<code>
        ///'ON' 'OVERFLOW' ( 'ERROR' | SqlListaggOverflowTruncate )
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlListaggOverflowClause ListaggOverflowClause(Choice<SqlKeyword, SqlListaggOverflowTruncate> overflowClause, Comments comments = default(Comments))
        {
            // Every call makes ON and OVERFLOW from comments. The caller's choice, either an ERROR
            // keyword or a truncate node, is passed through untouched, so any comments on that
            // branch must already be on it.
            return CreateListaggOverflowClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Overflow, comments), overflowClause);
        }
        ///<summary>
        ///<code>
        ///'ON' 'OVERFLOW' ( 'ERROR' | SqlListaggOverflowTruncate )
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlListaggOverflowClause CreateListaggOverflowClause(SqlKeyword on, SqlKeyword overflow, Choice<SqlKeyword, SqlListaggOverflowTruncate> overflowClause)
        {
            // Keeps on ahead of overflow and the chosen branch last, so the node holds its tokens
            // in the order they are written out.
            return new SqlListaggOverflowClause(on, overflow, overflowClause);
        }
        ///<summary>
        ///<code>
        ///'TRUNCATE' { Literal } [ ( 'WITH' | 'WITHOUT' ) 'COUNT' ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlListaggOverflowTruncate ListaggOverflowTruncate(SqlLiteral listaggFunctionFilter = default(SqlLiteral), SqlWithOrWithoutCount withOrWithoutCount = default(SqlWithOrWithoutCount), Comments comments = default(Comments))
        {
            // Only TRUNCATE is made from comments. The filler literal and the WITH or WITHOUT
            // COUNT part are both optional and each goes through New, so a call with no arguments
            // passes the default value of each type through New.
            return CreateListaggOverflowTruncate(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Truncate, comments), New(listaggFunctionFilter), New(withOrWithoutCount));
        }
        ///<summary>
        ///<code>
        ///'TRUNCATE' { Literal } [ ( 'WITH' | 'WITHOUT' ) 'COUNT' ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlListaggOverflowTruncate CreateListaggOverflowTruncate(SqlKeyword truncate, Option<SqlLiteral> listaggFunctionFilter, Option<SqlWithOrWithoutCount> withOrWithoutCount)
        {
            // Stores TRUNCATE first, then the optional literal, then the optional count part,
            // matching the written order.
            return new SqlListaggOverflowTruncate(truncate, listaggFunctionFilter, withOrWithoutCount);
        }
        ///<summary>
        ///<code>
        ///( 'WITH' | 'WITHOUT' ) 'COUNT'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlWithOrWithoutCount WithOrWithoutCount(SqlWithOrWithoutKeyword withOrWithoutKeyword, Comments comments = default(Comments))
        {
            // The WITH or WITHOUT keyword arrives already built, so the comments value given here
            // goes only to the COUNT keyword made on this line.
            return CreateWithOrWithoutCount(withOrWithoutKeyword, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Count, comments));
        }
        ///<summary>
        ///<code>
        ///( 'WITH' | 'WITHOUT' ) 'COUNT'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithOrWithoutCount CreateWithOrWithoutCount(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlKeyword count)
        {
            // Takes the chosen keyword first and COUNT second. Neither token kind is checked, so
            // internal callers must pass a COUNT keyword themselves.
            return new SqlWithOrWithoutCount(withOrWithoutKeyword, count);
        }
        ///<summary>
        ///<code>
        ///'DATE' SqlQuotedString
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDateLiteral DateLiteral(SqlLiteral literal, Comments comments = default(Comments))
        {
            // DATE is made from comments and placed before the caller's literal. The literal is
            // taken as given, and nothing here checks that it is a quoted string.
            return CreateDateLiteral(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Date, comments), literal);
        }
        ///<summary>
        ///<code>
        ///'DATE' SqlQuotedString
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDateLiteral CreateDateLiteral(SqlKeyword date, SqlLiteral literal)
        {
            // Stores the DATE keyword ahead of the literal, in written order.
            return new SqlDateLiteral(date, literal);
        }
        ///<summary>
        ///<code>
        ///'INTERVAL' [ SqlSign ] SqlQuotedString SqlIntervalQualifier
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlIntervalLiteral IntervalLiteral(SqlLiteral literal, SqlSign sign = default(SqlSign), SqlIntervalQualifier intervalQualifier = default(SqlIntervalQualifier), Comments comments = default(Comments))
        {
            // INTERVAL is made from comments, and the sign and qualifier each go through New. The
            // literal is required and passed directly. The order handed on is keyword, sign,
            // literal, qualifier, so in INTERVAL - '1' DAY the minus sits between the keyword and
            // the quoted string.
            return CreateIntervalLiteral(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Interval, comments), New(sign), literal, New(intervalQualifier));
        }
        ///<summary>
        ///<code>
        ///'INTERVAL' [ SqlSign ] SqlQuotedString SqlIntervalQualifier
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlIntervalLiteral CreateIntervalLiteral(SqlKeyword interval, Option<SqlSign> sign, SqlLiteral literal, Option<SqlIntervalQualifier> intervalQualifier)
        {
            // Stores the four parts in written order. The two Option parts may be empty, while
            // interval and literal are taken as they come.
            return new SqlIntervalLiteral(interval, sign, literal, intervalQualifier);
        }
        ///<summary>
        ///<code>
        ///SqlExactNumLit | SqlApprNumLit | SqlNcharStrLit | SqlCharStrLit | SqlBoolLit | SqlDateLiteral | SqlTimeLiteral | SqlTimestampLiteral | SqlIntervalLiteral
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlLiteralExpr LiteralExpr(SqlLiteral literal)
        {
            // Makes no tokens and takes no comments, because a literal expression only wraps a
            // literal. Any comments have to travel with the literal itself.
            return CreateLiteralExpr(literal);
        }
        ///<summary>
        ///<code>
        ///SqlExactNumLit | SqlApprNumLit | SqlNcharStrLit | SqlCharStrLit | SqlBoolLit | SqlDateLiteral | SqlTimeLiteral | SqlTimestampLiteral | SqlIntervalLiteral
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlLiteralExpr CreateLiteralExpr(SqlLiteral literal)
        {
            // Wraps the literal in the expression node without changing it or adding tokens.
            return new SqlLiteralExpr(literal);
        }
        ///<summary>
        ///<code>
        ///'+'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlPlusOperator PlusOperator(Comments comments = default(Comments))
        {
            // The '+' token comes from Instance.Operator rather than Keyword or Punctuator, and is
            // then wrapped in its own plus node.
            return CreatePlusOperator(Instance.Operator(Miberia.AnsiSql.AST.Operator.Plus, comments));
        }
        ///<summary>
        ///<code>
        ///'+'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlPlusOperator CreatePlusOperator(SqlOperator plus)
        {
            // Wraps whatever operator token is given. The token kind is not checked, so internal
            // callers are responsible for passing Plus.
            return new SqlPlusOperator(plus);
        }
        ///<summary>
        ///<code>
        ///'-'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlMinusOperator MinusOperator(Comments comments = default(Comments))
        {
            // The '-' token also comes from Instance.Operator with the caller's comments, and is
            // then wrapped in its own minus node.
            return CreateMinusOperator(Instance.Operator(Miberia.AnsiSql.AST.Operator.Minus, comments));
        }
        ///<summary>
        ///<code>
        ///'-'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlMinusOperator CreateMinusOperator(SqlOperator minus)
        {
            // Wraps whatever operator token is given. The token kind is not checked, so internal
            // callers are responsible for passing Minus.
            return new SqlMinusOperator(minus);
        }
        ///<summary>
        ///<code>
        ///[ SqlSign ] Literal
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlSignedNumericLiteral SignedNumericLiteral(SqlLiteral literal, SqlSign sign = default(SqlSign))
        {
            // Takes no comments and makes no token here. The optional sign arrives as a prebuilt
            // SqlSign and goes through New, and the required literal follows it.
            return CreateSignedNumericLiteral(New(sign), literal);
        }
        ///<summary>
        ///<code>
        ///[ SqlSign ] Literal
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlSignedNumericLiteral CreateSignedNumericLiteral(Option<SqlSign> sign, SqlLiteral literal)
        {
            // Sign comes before literal, so -5 is held as an optional sign followed by the literal
            // 5.
            return new SqlSignedNumericLiteral(sign, literal);
        }
        ///<summary>
        ///<code>
        ///'TIME' SqlQuotedString
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlTimeLiteral TimeLiteral(SqlLiteral literal, Comments comments = default(Comments))
        {
            // TIME is made from comments and paired with the caller's literal, which is passed on
            // unchecked.
            return CreateTimeLiteral(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Time, comments), literal);
        }
        ///<summary>
        ///<code>
        ///'TIME' SqlQuotedString
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlTimeLiteral CreateTimeLiteral(SqlKeyword time, SqlLiteral literal)
        {
            // Stores the TIME keyword ahead of the literal.
            return new SqlTimeLiteral(time, literal);
        }
        ///<summary>
        ///<code>
        ///'TIMESTAMP' SqlQuotedString [ SqlTimeZone ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlTimestampLiteral TimestampLiteral(SqlLiteral literal, Comments comments = default(Comments))
        {
            // TIMESTAMP is made from comments and paired with the literal. This builder takes no
            // time zone argument, so the node gets only these two parts.
            return CreateTimestampLiteral(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Timestamp, comments), literal);
        }
        ///<summary>
        ///<code>
        ///'TIMESTAMP' SqlQuotedString [ SqlTimeZone ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlTimestampLiteral CreateTimestampLiteral(SqlKeyword timestamp, SqlLiteral literal)
        {
            // Stores the TIMESTAMP keyword and then the literal. No third part is passed to the
            // constructor.
            return new SqlTimestampLiteral(timestamp, literal);
        }
        ///<summary>
        ///<code>
        ///( 'N' SqlCharacterStringLiteral ) | ( 'UESCAPE' SqlQuotedString )
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlUnicodeCharacterStringLiteral UnicodeCharacterStringLiteral(SqlLiteral literal, SqlUnicodeEscapeSpecifier escapeSpecifier = default(SqlUnicodeEscapeSpecifier))
        {
            // Makes no keyword token and takes no comments. The literal is passed as given, and
            // the escape specifier is optional and goes through New.
            return CreateUnicodeCharacterStringLiteral(literal, New(escapeSpecifier));
        }
        ///<summary>
        ///<code>
        ///( 'N' SqlCharacterStringLiteral ) | ( 'UESCAPE' SqlQuotedString )
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlUnicodeCharacterStringLiteral CreateUnicodeCharacterStringLiteral(SqlLiteral literal, Option<SqlUnicodeEscapeSpecifier> escapeSpecifier)
        {
            // Stores the literal first and the optional escape specifier second, so an escape
            // clause always follows the string it applies to.
            return new SqlUnicodeCharacterStringLiteral(literal, escapeSpecifier);
        }
        ///<summary>
        ///<code>
        ///'FORCE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlForceDropTableOption ForceDropTableOption(Comments comments = default(Comments))
        {
            // A single FORCE keyword, made from comments, is the entire option node.
            return CreateForceDropTableOption(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Force, comments));
        }
        ///<summary>
        ///<code>
        ///'FORCE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlForceDropTableOption CreateForceDropTableOption(SqlKeyword force)
        {
            // Wraps the given keyword without checking that it is FORCE.
            return new SqlForceDropTableOption(force);
        }
        ///<summary>
        ///<code>
        ///'PURGE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlPurgeDropTableOption PurgeDropTableOption(Comments comments = default(Comments))
        {
            // A single PURGE keyword, made from comments, is the entire option node.
            return CreatePurgeDropTableOption(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Purge, comments));
        }
        ///<summary>
        ///<code>
        ///'PURGE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlPurgeDropTableOption CreatePurgeDropTableOption(SqlKeyword purge)
        {
            // Wraps the given keyword without checking that it is PURGE.
            return new SqlPurgeDropTableOption(purge);
        }
        ///<summary>
        ///<code>
        ///'CASCADE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlCascadeDropBehavior CascadeDropBehavior(Comments comments = default(Comments))
        {
            // A single CASCADE keyword, made from comments, is the entire drop-behavior node.
            return CreateCascadeDropBehavior(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cascade, comments));
        }
        ///<summary>
        ///<code>
        ///'CASCADE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlCascadeDropBehavior CreateCascadeDropBehavior(SqlKeyword cascade)
        {
            // Wraps the given keyword without checking that it is CASCADE.
            return new SqlCascadeDropBehavior(cascade);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'FUNCTION' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDropFunction DropFunction(SqlIfNotExists ifExists = default(SqlIfNotExists), Sequence<SqlName, SqlComma> functionNames = null, Comments comments = default(Comments))
        {
            // DROP and FUNCTION are made from the same comments, and IF EXISTS goes through New. A
            // null name list is replaced by Sequence<SqlName, SqlComma>.Empty, so this path never
            // hands the constructor a null sequence. Leaving the list out produces a statement
            // with no names.
            return CreateDropFunction(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments), New(ifExists), functionNames ?? Sequence<SqlName, SqlComma>.Empty);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'FUNCTION' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropFunction CreateDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames)
        {
            // Stores the two keywords, the optional IF EXISTS part and the name sequence, in
            // written order.
            return new SqlDropFunction(drop, function, ifExists, functionNames);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'INDEX' SqlIndexOnObject { [ ',' ] SqlIndexOnObject }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDropIndex DropIndex(Sequence<SqlIndexOnObject, SqlComma> indexNames = null, Comments comments = default(Comments))
        {
            // This statement has no IF EXISTS part. Each entry is an index-on-object node, like
            // those from IndexOnObject, and the sequence holds the comma tokens between entries. A
            // null list becomes the empty sequence.
            return CreateDropIndex(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), indexNames ?? Sequence<SqlIndexOnObject, SqlComma>.Empty);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'INDEX' SqlIndexOnObject { [ ',' ] SqlIndexOnObject }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropIndex CreateDropIndex(SqlKeyword drop, SqlKeyword index, Sequence<SqlIndexOnObject, SqlComma> indexNames)
        {
            // Stores DROP, INDEX and the entry sequence in written order.
            return new SqlDropIndex(drop, index, indexNames);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'MATERIALIZED' 'VIEW' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } } { SqlDropMaterializedViewOption { [ ',' ] SqlDropMaterializedViewOption } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDropMaterializedView DropMaterializedView(SqlIfNotExists ifExists = default(SqlIfNotExists), Sequence<SqlName, SqlComma> viewNames = null, Sequence<ISqlDropMaterializedViewOption> options = null, Comments comments = default(Comments))
        {
            // DROP, MATERIALIZED and VIEW are all made from the same comments. A null view-name
            // list or a null options list each falls back to its Empty sequence. The options
            // sequence has no separator type, unlike the name list, which carries commas.
            return CreateDropMaterializedView(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments), New(ifExists), viewNames ?? Sequence<SqlName, SqlComma>.Empty, options ?? Sequence<ISqlDropMaterializedViewOption>.Empty);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'MATERIALIZED' 'VIEW' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } } { SqlDropMaterializedViewOption { [ ',' ] SqlDropMaterializedViewOption } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropMaterializedView CreateDropMaterializedView(SqlKeyword drop, SqlKeyword materialized, SqlKeyword view, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> viewNames, Sequence<ISqlDropMaterializedViewOption> options)
        {
            // Stores the three keywords, the optional IF EXISTS part, the names and then the
            // options, in written order.
            return new SqlDropMaterializedView(drop, materialized, view, ifExists, viewNames, options);
        }
        ///<summary>
        ///<code>
        ///SqlProcedureStart [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDropProcedure DropProcedure(SqlProcedureStart procedureStart, SqlIfNotExists ifExists = default(SqlIfNotExists), Sequence<SqlName, SqlComma> procedureNames = null)
        {
            // Unlike the other DROP builders, this one makes no keywords and takes no comments.
            // The DROP PROCEDURE prefix arrives as procedureStart, built beforehand by the caller.
            // A null procedureNames becomes the empty sequence.
            return CreateDropProcedure(procedureStart, New(ifExists), procedureNames ?? Sequence<SqlName, SqlComma>.Empty);
        }
        ///<summary>
        ///<code>
        ///SqlProcedureStart [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropProcedure CreateDropProcedure(SqlProcedureStart procedureStart, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> procedureNames)
        {
            // Stores the prefix node, the optional IF EXISTS part and the names, in written order.
            return new SqlDropProcedure(procedureStart, ifExists, procedureNames);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'PROCEDURE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDropProcedureStart DropProcedureStart(Comments comments = default(Comments))
        {
            // Builds the two-keyword DROP PROCEDURE prefix as a node of its own, with both tokens
            // made from the same comments.
            return CreateDropProcedureStart(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure, comments));
        }
        ///<summary>
        ///<code>
        ///'DROP' 'PROCEDURE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropProcedureStart CreateDropProcedureStart(SqlKeyword drop, SqlKeyword procedure)
        {
            // Stores DROP before PROCEDURE. Neither token kind is checked here.
            return new SqlDropProcedureStart(drop, procedure);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'SEQUENCE' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } } [ SqlDropBehavior ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDropSequenceStatement DropSequenceStatement(SqlIfNotExists ifExists = default(SqlIfNotExists), Sequence<SqlName, SqlComma> sequenceNames = null, SqlDropBehavior dropBehavior = default(SqlDropBehavior), Comments comments = default(Comments))
        {
            // Keyword.Sequence_ supplies the SEQUENCE keyword. IF EXISTS and the trailing drop
            // behavior are each optional and go through New, and a null name list becomes the
            // empty sequence.
            return CreateDropSequenceStatement(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sequence_, comments), New(ifExists), sequenceNames ?? Sequence<SqlName, SqlComma>.Empty, New(dropBehavior));
        }
        ///<summary>
        ///<code>
        ///'DROP' 'SEQUENCE' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } } [ SqlDropBehavior ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropSequenceStatement CreateDropSequenceStatement(SqlKeyword drop, SqlKeyword sequence_, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> sequenceNames, Option<SqlDropBehavior> dropBehavior)
        {
            // Stores the keywords, the optional IF EXISTS part, the names and the optional drop
            // behavior, in written order.
            return new SqlDropSequenceStatement(drop, sequence_, ifExists, sequenceNames, dropBehavior);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'TABLE' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } } { SqlDropTableOption { [ ',' ] SqlDropTableOption } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDropTableStatement DropTableStatement(SqlIfNotExists ifNotExists = default(SqlIfNotExists), Sequence<SqlName, SqlComma> tableNames = null, Sequence<ISqlDropTableOption> options = null, Comments comments = default(Comments))
        {
            // The IF EXISTS part comes in through the ifNotExists parameter. Null table names and
            // null options each become their Empty sequence. The options sequence carries no comma
            // type, so options are stored one after another.
            return CreateDropTableStatement(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), New(ifNotExists), tableNames ?? Sequence<SqlName, SqlComma>.Empty, options ?? Sequence<ISqlDropTableOption>.Empty);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'TABLE' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } } { SqlDropTableOption { [ ',' ] SqlDropTableOption } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropTableStatement CreateDropTableStatement(SqlKeyword drop, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Sequence<ISqlDropTableOption> options)
        {
            // Stores DROP, TABLE, the optional IF EXISTS part, the names and the options, in
            // written order.
            return new SqlDropTableStatement(drop, table, ifNotExists, tableNames, options);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'TRIGGER' { SqlName { [ ',' ] { SqlName } } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDropTrigger DropTrigger(Sequence<SqlName, SqlComma> triggerNames = null, Comments comments = default(Comments))
        {
            // Accepts neither IF EXISTS nor a drop behavior, only DROP, TRIGGER and the
            // comma-separated names. Null names become the empty sequence.
            return CreateDropTrigger(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trigger, comments), triggerNames ?? Sequence<SqlName, SqlComma>.Empty);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'TRIGGER' { SqlName { [ ',' ] { SqlName } } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropTrigger CreateDropTrigger(SqlKeyword drop, SqlKeyword trigger, Sequence<SqlName, SqlComma> triggerNames)
        {
            // Stores the two keywords and then the name sequence.
            return new SqlDropTrigger(drop, trigger, triggerNames);
        }
        ///<summary>
        ///<code>
        ///'DROP' 'VIEW' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } } [ SqlDropBehavior ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlDropViewStatement DropViewStatement(SqlIfNotExists ifExists = default(SqlIfNotExists), Sequence<SqlName, SqlComma> viewNames = null, SqlDropBehavior dropBehavior = default(SqlDropBehavior), Comments comments = default(Comments))
        {
            // DROP and VIEW are made from comments. IF EXISTS and the drop behavior each go
            // through New, and a null name list becomes the empty sequence.
            return CreateDropViewStatement(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments), New(ifExists), viewNames ?? Sequence<SqlName, SqlComma>.Empty, New(dropBehavior));
        }
        ///<summary>
        ///<code>
        ///'DROP' 'VIEW' [ 'IF' 'EXISTS' ] { SqlName { [ ',' ] { SqlName } } } [ SqlDropBehavior ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropViewStatement CreateDropViewStatement(SqlKeyword drop, SqlKeyword view, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> viewNames, Option<SqlDropBehavior> dropBehavior)
        {
            // Stores the keywords, the optional IF EXISTS part, the names and the optional drop
            // behavior, in written order.
            return new SqlDropViewStatement(drop, view, ifExists, viewNames, dropBehavior);
        }
        ///<summary>
        ///<code>
        ///SqlName [ [ 'ON' ] SqlName ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlIndexOnObject IndexOnObject(SqlName indexName, bool? on = null, SqlName objectName = default(SqlName), Comments comments = default(Comments))
        {
            // ON is included when on ?? indexOnObjectOnDefaultValue is true. Passing true adds an
            // ON keyword made from comments, false leaves Option<SqlKeyword>.Empty, and null uses
            // the default field. The decision does not depend on objectName, which goes through
            // New. Comments reach only the ON token, because indexName and objectName arrive
            // already built.
            return CreateIndexOnObject(indexName, (on ?? indexOnObjectOnDefaultValue) ? (Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments) : Option<SqlKeyword>.Empty, New(objectName));
        }
        ///<summary>
        ///<code>
        ///SqlName [ [ 'ON' ] SqlName ]
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlIndexOnObject CreateIndexOnObject(SqlName indexName, Option<SqlKeyword> on, Option<SqlName> objectName)
        {
            // Stores the index name, the optional ON keyword and the optional object name, in
            // written order.
            return new SqlIndexOnObject(indexName, on, objectName);
        }
        ///<summary>
        ///<code>
        ///'RESTRICT'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlRestrictDropBehavior RestrictDropBehavior(Comments comments = default(Comments))
        {
            // A single RESTRICT keyword, made from comments, is the entire drop-behavior node.
            return CreateRestrictDropBehavior(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Restrict, comments));
        }
        ///<summary>
        ///<code>
        ///'RESTRICT'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlRestrictDropBehavior CreateRestrictDropBehavior(SqlKeyword restrict)
        {
            // Wraps the given keyword without checking that it is RESTRICT.
            return new SqlRestrictDropBehavior(restrict);
        }
        ///<summary>
        ///<code>
        ///'READ' 'COMMITTED'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlIsolationLevelReadCommitted IsolationLevelReadCommitted(Comments comments = default(Comments))
        {
            // Makes READ and then COMMITTED, both from the same comments.
            return CreateIsolationLevelReadCommitted(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Read, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Committed, comments));
        }
        ///<summary>
        ///<code>
        ///'READ' 'COMMITTED'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlIsolationLevelReadCommitted CreateIsolationLevelReadCommitted(SqlKeyword read, SqlKeyword committed)
        {
            // Stores READ before COMMITTED.
            return new SqlIsolationLevelReadCommitted(read, committed);
        }
        ///<summary>
        ///<code>
        ///'READ' 'UNCOMMITTED'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlIsolationLevelReadUncommitted IsolationLevelReadUncommitted(Comments comments = default(Comments))
        {
            // Makes READ and then UNCOMMITTED, both from the same comments.
            return CreateIsolationLevelReadUncommitted(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Read, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Uncommitted, comments));
        }
        ///<summary>
        ///<code>
        ///'READ' 'UNCOMMITTED'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlIsolationLevelReadUncommitted CreateIsolationLevelReadUncommitted(SqlKeyword read, SqlKeyword uncommitted)
        {
            // Stores READ before UNCOMMITTED.
            return new SqlIsolationLevelReadUncommitted(read, uncommitted);
        }
        ///<summary>
        ///<code>
        ///'REPEATABLE' 'READ'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlIsolationLevelRepeatableRead IsolationLevelRepeatableRead(Comments comments = default(Comments))
        {
            // Here READ is the second keyword, the opposite position from the two READ levels
            // above, so the constructor takes repeatable first.
            return CreateIsolationLevelRepeatableRead(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Repeatable, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Read, comments));
        }
        ///<summary>
        ///<code>
        ///'REPEATABLE' 'READ'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlIsolationLevelRepeatableRead CreateIsolationLevelRepeatableRead(SqlKeyword repeatable, SqlKeyword read)
        {
            // Stores REPEATABLE before READ.
            return new SqlIsolationLevelRepeatableRead(repeatable, read);
        }
        ///<summary>
        ///<code>
        ///'SERIALIZABLE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlIsolationLevelSerializable IsolationLevelSerializable(Comments comments = default(Comments))
        {
            // A single SERIALIZABLE keyword, made from comments, is the entire isolation-level
            // node.
            return CreateIsolationLevelSerializable(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Serializable, comments));
        }
        ///<summary>
        ///<code>
        ///'SERIALIZABLE'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlIsolationLevelSerializable CreateIsolationLevelSerializable(SqlKeyword serializable)
        {
            // Wraps the given keyword without checking that it is SERIALIZABLE.
            return new SqlIsolationLevelSerializable(serializable);
        }
        ///<summary>
        ///<code>
        ///'TRANSACTION' { SqlTransactionMode { [ ',' ] SqlTransactionMode } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlSessionTransactionCharacteristics SessionTransactionCharacteristics(Sequence<SqlTransactionMode, SqlComma> transactionModes = null, Comments comments = default(Comments))
        {
            // TRANSACTION is made from comments, and the modes list is taken as given, or the
            // empty sequence when null. A call with no arguments therefore yields a node holding
            // the keyword and no modes.
            return CreateSessionTransactionCharacteristics(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Transaction, comments), transactionModes ?? Sequence<SqlTransactionMode, SqlComma>.Empty);
        }
        ///<summary>
        ///<code>
        ///'TRANSACTION' { SqlTransactionMode { [ ',' ] SqlTransactionMode } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlSessionTransactionCharacteristics CreateSessionTransactionCharacteristics(SqlKeyword transaction, Sequence<SqlTransactionMode, SqlComma> transactionModes)
        {
            // Stores the TRANSACTION keyword ahead of the mode sequence.
            return new SqlSessionTransactionCharacteristics(transaction, transactionModes);
        }
        ///<summary>
        ///<code>
        ///'SET' 'SESSION'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlSetSession SetSession(Comments comments = default(Comments))
        {
            // Makes SET and then SESSION, both from the same comments. This is the prefix that
            // SetSessionCharacteristics builds when it is given none.
            return CreateSetSession(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Session, comments));
        }
        ///<summary>
        ///<code>
        ///'SET' 'SESSION'
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlSetSession CreateSetSession(SqlKeyword set, SqlKeyword session)
        {
            // Stores SET before SESSION.
            return new SqlSetSession(set, session);
        }
        ///<summary>
        ///<code>
        ///[ SqlSetSession ] 'CHARACTERISTICS' 'AS' { SqlSessionCharacteristic { [ ',' ] SqlSessionCharacteristic } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SqlSetSessionCharacteristics SetSessionCharacteristics(SqlSetSession setSession = null, Sequence<SqlSessionCharacteristic, SqlComma> sessionCharacteristics = null, Comments comments = default(Comments))
        {
            // When setSession is null, a fresh prefix comes from Instance.SetSession() called with
            // no arguments, so the comments passed here reach CHARACTERISTICS and AS but not that
            // prefix. Keyword.Aas supplies the AS keyword. A null characteristics list becomes the
            // empty sequence.
            return CreateSetSessionCharacteristics(setSession ?? Instance.SetSession(), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Characteristics, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), sessionCharacteristics ?? Sequence<SqlSessionCharacteristic, SqlComma>.Empty);
        }
        ///<summary>
        ///<code>
        ///[ SqlSetSession ] 'CHARACTERISTICS' 'AS' { SqlSessionCharacteristic { [ ',' ] SqlSessionCharacteristic } }
        ///</code>
        ///</summary>
        [ExcludeFromCodeCoverage]
        internal SqlSetSessionCharacteristics CreateSetSessionCharacteristics(SqlSetSession setSession, SqlKeyword characteristics, SqlKeyword aas, Sequence<SqlSessionCharacteristic, SqlComma> sessionCharacteristics)
        {
            // The setSession parameter is a plain reference, not an Option, even though the
            // written form marks it optional. The public builder fills it in when it is null.
            return new SqlSetSessionCharacteristics(setSession, characteristics, aas, sessionCharacteristics);
        }
    }
}
