/*
 * Builds T-SQL syntax tree nodes, from FOR clauses and local variable declarations to MERGE
 * statements, in pairs of methods. Each public method takes plain values, nullable flags and
 * optional child nodes. It makes the fixed keyword, operator and punctuator tokens through
 * SqlEmit.Instance or this class's Instance, wraps optional children with Option.New and replaces
 * null sequences with their Empty value. It then hands everything to an internal Create method,
 * which only calls the node constructor. A flag left null falls back to this class's matching
 * DefaultValue field, and every token made in one call carries the same comments.
 */
#pragma warning disable RS0016 // Add public types and members to the declared API
#pragma warning disable RS0017 // Members of attribute-decorated API should be marked as shipped.
#pragma warning disable CS8002 // Reference to strong named are not resollved
#pragma warning disable CS1591 
#pragma warning disable CS8019
#pragma warning disable CS8981
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
namespace Miberia.Transact.Sql.Ast
{
   public partial class TSqlEmit:Emit
   {
      /// <summary>
      /// The left name is an Option, so a double-dot identifier may lack the name before the
      /// operator, while the right name is always given.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal TSqlDoubleDotIdentifier CreateDoubleDotIdentifier(Option<SqlSimpleName> left, SqlOperator doubleDot, SqlSimpleName right)
    
      {
         return new TSqlDoubleDotIdentifier(left, doubleDot, right);
      }

      [ExcludeFromCodeCoverage]
      public TSqlEmptyStat EmptyStat(Comments comments = default) 
      {
         // The empty statement is just a semicolon token, and the caller's comments are attached
         // to that token.
         return CreateEmptyStat(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments));
      }

      [ExcludeFromCodeCoverage]
      internal TSqlEmptyStat CreateEmptyStat(SqlPunctuator semicolon)
    
      {
         return new TSqlEmptyStat(semicolon);
      }

      [ExcludeFromCodeCoverage]
      public TSqlEqualDefault EqualDefault(SqlExpr @default, Comments comments = default) 
      {
         // This uses the Assign operator, whereas KeywordEqualsExpr and IndexPartition below use
         // the Equal operator for their "=" token.
         return CreateEqualDefault(SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), @default);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlEqualDefault CreateEqualDefault(SqlOperator assign, SqlExpr @default)
    
      {
         return new TSqlEqualDefault(assign, @default);
      }

      [ExcludeFromCodeCoverage]
      public TSqlExprOrColumnPointer ExprOrColumnPointer(Choice<SqlExpr, TSqlColumnPointer> data) 
      {
         // The Choice holds either a general expression or a column pointer, and it passes through
         // unchanged.
         return CreateExprOrColumnPointer(data);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlExprOrColumnPointer CreateExprOrColumnPointer(Choice<SqlExpr, TSqlColumnPointer> data)
    
      {
         return new TSqlExprOrColumnPointer(data);
      }

      [ExcludeFromCodeCoverage]
      public TSqlForArguments ForArguments(TSqlForArgumentOptionKeyword browse, Sequence<TSqlForArgumentsMode, SqlComma> arguments = null) 
      {
         // A null argument list becomes the Empty sequence, so the Create method and the node are
         // never handed a null sequence.
         return CreateForArguments(browse, arguments == null ? Sequence<TSqlForArgumentsMode, SqlComma>.Empty : arguments);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlForArguments CreateForArguments(TSqlForArgumentOptionKeyword browse, Sequence<TSqlForArgumentsMode, SqlComma> arguments)
    
      {
         return new TSqlForArguments(browse, arguments);
      }

      [ExcludeFromCodeCoverage]
      public TSqlForArgumentsCallsOptions ForArgumentsCallsOptions(TSqlForOptionsModesKeyword auto = null, bool? lpar = default, SqlExpr name = null, bool? rpar = default, Comments comments = default) 
      {
         // Each parenthesis is decided on its own. A true flag makes a fresh token with the
         // comments, and false makes an empty Option. With lpar true and rpar left null, the
         // closing parenthesis depends only on forArgumentsCallsOptionsRparDefaultValue.
         return CreateForArgumentsCallsOptions(Option.New(auto), (lpar ?? forArgumentsCallsOptionsLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, Option.New(name), (rpar ?? forArgumentsCallsOptionsRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlForArgumentsCallsOptions CreateForArgumentsCallsOptions(Option<TSqlForOptionsModesKeyword> auto, Option<SqlPunctuator> lpar, Option<SqlExpr> name, Option<SqlPunctuator> rpar)
    
      {
         LocationInfo locationInfo = new LocationInfo();
         // The constructor overload taking a ref LocationInfo, fed the locally created blank
         // value, is used only when none of the four parts has a value. For example, four Empty
         // options take the first branch, while giving only rpar takes the second.
         return (!auto.HasValue && !lpar.HasValue && !name.HasValue && !rpar.HasValue) ? new TSqlForArgumentsCallsOptions(auto, lpar, name, rpar, ref locationInfo) : new TSqlForArgumentsCallsOptions(auto, lpar, name, rpar);
      }

      [ExcludeFromCodeCoverage]
      public TSqlForArgumentsOption ForArgumentsOption(TSqlForOptionsModesKeyword binary = null, SqlExpr mode = null) 
      {
         return CreateForArgumentsOption(Option.New(binary), Option.New(mode));
      }

      [ExcludeFromCodeCoverage]
      internal TSqlForArgumentsOption CreateForArgumentsOption(Option<TSqlForOptionsModesKeyword> binary, Option<SqlExpr> mode)
    
      {
         LocationInfo locationInfo = new LocationInfo();
         // Same selection as above: with neither binary nor mode present, the ref LocationInfo
         // overload is used; otherwise the plain constructor is used.
         return (!binary.HasValue && !mode.HasValue) ? new TSqlForArgumentsOption(binary, mode, ref locationInfo) : new TSqlForArgumentsOption(binary, mode);
      }

      [ExcludeFromCodeCoverage]
      public TSqlForClause ForClause(TSqlForClauseKeyword @for, TSqlForArguments arguments) 
      {
         // The FOR keyword node and its arguments are both required and are passed on as given.
         return CreateForClause(@for, arguments);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlForClause CreateForClause(TSqlForClauseKeyword @for, TSqlForArguments arguments)
    
      {
         return new TSqlForClause(@for, arguments);
      }

      [ExcludeFromCodeCoverage]
      public TSqlForSystemTimeAll ForSystemTimeAll(SystemBusinessTimeKeyword systemTime, Comments comments = default) 
      {
         // Three tokens are made in order: the ANSI FOR keyword, the system-or-business time
         // keyword converted from the enum, and ALL. All three share the caller's comments.
         return CreateForSystemTimeAll(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), SqlEmit.Instance.SystemBusinessTimeKeyword(systemTime, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments));
      }

      [ExcludeFromCodeCoverage]
      internal TSqlForSystemTimeAll CreateForSystemTimeAll(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword all)
    
      {
         return new TSqlForSystemTimeAll(@for, systemTime, all);
      }

      [ExcludeFromCodeCoverage]
      public TSqlForSystemTimeContainedIn ForSystemTimeContainedIn(SystemBusinessTimeKeyword systemTime, SqlParenthesizedExpr dates = null, Comments comments = default) 
      {
         // CONTAINED is taken from the T-SQL keyword set through Instance, while FOR and IN come
         // from the ANSI set through SqlEmit.Instance. When dates is null,
         // SqlEmit.Instance.ParenthesizedExpr(null) is built in its place, so the node always
         // receives a parenthesized expression object.
         return CreateForSystemTimeContainedIn(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), SqlEmit.Instance.SystemBusinessTimeKeyword(systemTime, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Contained, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments), dates == null ? SqlEmit.Instance.ParenthesizedExpr(null) : dates);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlForSystemTimeContainedIn CreateForSystemTimeContainedIn(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, TSqlKeyword contained, SqlKeyword @in, SqlParenthesizedExpr dates)
    
      {
         return new TSqlForSystemTimeContainedIn(@for, systemTime, contained, @in, dates);
      }

      [ExcludeFromCodeCoverage]
      public TSqlIfExists IfExists(Comments comments = default) 
      {
         // Both the IF and EXISTS tokens are always made; the caller supplies nothing but
         // comments.
         return CreateIfExists(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.If, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exists, comments));
      }

      [ExcludeFromCodeCoverage]
      internal TSqlIfExists CreateIfExists(SqlKeyword @if, SqlKeyword exists)
    
      {
         return new TSqlIfExists(@if, exists);
      }

      [ExcludeFromCodeCoverage]
      public TSqlIndexPartition IndexPartition(Choice<SqlLiteralExpr, TSqlPartitionAll> value, Comments comments = default) 
      {
         // Builds PARTITION = value, where value is either a literal expression or a
         // TSqlPartitionAll node. The PARTITION keyword and the Equal operator share the comments.
         return CreateIndexPartition(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), value);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlIndexPartition CreateIndexPartition(SqlKeyword partition, SqlOperator equal, Choice<SqlLiteralExpr, TSqlPartitionAll> value)
    
      {
         return new TSqlIndexPartition(partition, equal, value);
      }

      [ExcludeFromCodeCoverage]
      public TSqlInsertionTargetTableValuedFunctionCall InsertionTargetTableValuedFunctionCall(SqlTableValuedFunctionCall tableValued) 
      {
         // The table-valued function call is wrapped unchanged so it can serve as an insertion
         // target.
         return CreateInsertionTargetTableValuedFunctionCall(tableValued);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlInsertionTargetTableValuedFunctionCall CreateInsertionTargetTableValuedFunctionCall(SqlTableValuedFunctionCall tableValued)
    
      {
         return new TSqlInsertionTargetTableValuedFunctionCall(tableValued);
      }

      [ExcludeFromCodeCoverage]
      public TSqlKeywordEqualsExpr KeywordEqualsExpr(SqlName keyword, SqlExpr expr, Comments comments = default) 
      {
         // The left side is a SqlName node the caller supplies, not a token made here; only the
         // Equal operator is created.
         return CreateKeywordEqualsExpr(keyword, SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), expr);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlKeywordEqualsExpr CreateKeywordEqualsExpr(SqlName keyword, SqlOperator equal, SqlExpr expr)
    
      {
         return new TSqlKeywordEqualsExpr(keyword, equal, expr);
      }

      [ExcludeFromCodeCoverage]
      public TSqlLabeledMultiStat LabeledMultiStat(SqlLabelNameColon label, Sequence<ISqlStatement> statements = null) 
      {
         // A null statement list becomes the Empty sequence, so a label with no following
         // statements is still a valid node.
         return CreateLabeledMultiStat(label, statements == null ? Sequence<ISqlStatement>.Empty : statements);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlLabeledMultiStat CreateLabeledMultiStat(SqlLabelNameColon label, Sequence<ISqlStatement> statements)
    
      {
         return new TSqlLabeledMultiStat(label, statements);
      }

      [ExcludeFromCodeCoverage]
      public TSqlLanguageArgument LanguageArgument(SqlExpr languageName, Comments comments = default) 
      {
         // The LANGUAGE keyword is made here; the language name can be any expression.
         return CreateLanguageArgument(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Language, comments), languageName);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlLanguageArgument CreateLanguageArgument(SqlKeyword language, SqlExpr languageName)
    
      {
         return new TSqlLanguageArgument(language, languageName);
      }

      [ExcludeFromCodeCoverage]
      public TSqlLinenoStatement LinenoStatement(SqlExpr line, Comments comments = default) 
      {
         // LINENO comes from the T-SQL keyword set through Instance, not from the ANSI set.
         return CreateLinenoStatement(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Lineno, comments), line);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlLinenoStatement CreateLinenoStatement(TSqlKeyword lineno, SqlExpr line)
    
      {
         return new TSqlLinenoStatement(lineno, line);
      }

      [ExcludeFromCodeCoverage]
      public TSqlLocalVariableAssignExpression LocalVariableAssignExpression(SqlExpr variable, CompoundAssignmentOperator @operator, SqlExpr expression, Comments comments = default) 
      {
         // The compound assignment enum value is turned into an operator token by
         // Instance.CompoundAssignmentOperator, which receives the same comments.
         return CreateLocalVariableAssignExpression(variable, Instance.CompoundAssignmentOperator(@operator, comments), expression);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlLocalVariableAssignExpression CreateLocalVariableAssignExpression(SqlExpr variable, TSqlCompoundAssignmentOperator @operator, SqlExpr expression)
    
      {
         return new TSqlLocalVariableAssignExpression(variable, @operator, expression);
      }

      [ExcludeFromCodeCoverage]
      public TSqlLocalVariableDeclare LocalVariableDeclare(SqlNameList variablesNames = null, bool? aas = default, SqlTypeAttribute dataType = null, SqlLocalVariableAssignExpression assignExpression = null, Comments comments = default) 
      {
         // A null name list is replaced by SqlEmit.Instance.NameList(null) rather than an Option,
         // because the Create method takes the list directly. The AS token named Aas is present
         // only when the aas flag, or localVariableDeclareAasDefaultValue when the flag is null,
         // is true.
         return CreateLocalVariableDeclare(variablesNames ?? SqlEmit.Instance.NameList(null), (aas ?? localVariableDeclareAasDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, Option.New(dataType), Option.New(assignExpression));
      }

      [ExcludeFromCodeCoverage]
      internal TSqlLocalVariableDeclare CreateLocalVariableDeclare(SqlNameList variablesNames, Option<SqlKeyword> aas, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression)
    
      {
         LocationInfo locationInfo = new LocationInfo();
         // The name list is not an Option, so its emptiness is judged by GetStart() returning
         // null. The ref LocationInfo overload is chosen only when that holds and aas, dataType
         // and assignExpression all lack values.
         return (variablesNames.GetStart() == null && !aas.HasValue && !dataType.HasValue && !assignExpression.HasValue) ? new TSqlLocalVariableDeclare(variablesNames, aas, dataType, assignExpression, ref locationInfo) : new TSqlLocalVariableDeclare(variablesNames, aas, dataType, assignExpression);
      }

      [ExcludeFromCodeCoverage]
      public TSqlMergeHint MergeHint(Sequence<TSqlTableHintLimited, SqlComma> tableHintLimitedSequence = null, bool? comma = default, bool? index = default, bool? lpar = default, Sequence<SqlExpr, SqlComma> indexValSequence = null, bool? rpar = default, Comments comments = default) 
      {
         // Both sequences fall back to Empty when null. The comma, INDEX, opening and closing
         // parenthesis tokens are each controlled by their own flag and DefaultValue field, so any
         // combination of them can be produced.
         return CreateMergeHint(tableHintLimitedSequence == null ? Sequence<TSqlTableHintLimited, SqlComma>.Empty : tableHintLimitedSequence, (comma ?? mergeHintCommaDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, (index ?? mergeHintIndexDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments) : Option<SqlKeyword>.Empty, (lpar ?? mergeHintLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, indexValSequence == null ? Sequence<SqlExpr, SqlComma>.Empty : indexValSequence, (rpar ?? mergeHintRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
      }

      [ExcludeFromCodeCoverage]
      internal TSqlMergeHint CreateMergeHint(Sequence<TSqlTableHintLimited, SqlComma> tableHintLimitedSequence, Option<SqlPunctuator> comma, Option<SqlKeyword> index, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> indexValSequence, Option<SqlPunctuator> rpar)
    
      {
         LocationInfo locationInfo = new LocationInfo();
         // The ref LocationInfo overload is taken only when both sequences are empty and none of
         // the four optional tokens has a value.
         return (tableHintLimitedSequence.IsEmpty && tableHintLimitedSequence.IsEmpty && !comma.HasValue && !index.HasValue && !lpar.HasValue && indexValSequence.IsEmpty && indexValSequence.IsEmpty && !rpar.HasValue) ? new TSqlMergeHint(tableHintLimitedSequence, comma, index, lpar, indexValSequence, rpar, ref locationInfo) : new TSqlMergeHint(tableHintLimitedSequence, comma, index, lpar, indexValSequence, rpar);
      }

      [ExcludeFromCodeCoverage]
      public TSqlMergeSetQuery MergeSetQuery(SqlMergeStatement mergeStatement, SqlOrderBy orderBy = null, SqlResultOffsetClause resultOffset = null, SqlFetchFirstClause fetchFirstClause = null) 
      {
         // All three trailing clauses are optional and wrapped with Option.New. The merge
         // statement itself is required.
         return CreateMergeSetQuery(mergeStatement, Option.New(orderBy), Option.New(resultOffset), Option.New(fetchFirstClause));
      }

      [ExcludeFromCodeCoverage]
      internal TSqlMergeSetQuery CreateMergeSetQuery(SqlMergeStatement mergeStatement, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
    
      {
         return new TSqlMergeSetQuery(mergeStatement, orderBy, resultOffset, fetchFirstClause);
      }

      [ExcludeFromCodeCoverage]
      public TSqlMergeStatement MergeStatement(SqlMergeTarget target, SqlMergeUsing mergeUsing, SqlExpr searchCondition, TSqlWithExprSequence withCommonTableExpressions = null, TSqlTopClause topClause = null, bool? into = default, TSqlWithMergeHint withMergeHint = null, SqlAsCorrelationName asCorrelationName = null, Sequence<ISqlMergeMatchOperation> mergeOperation = null, SqlOutputClause outputClause = null, TSqlOptionClause optionClause = null, Comments comments = default) 
      {
         // The arguments follow the clause order of the statement: common table expressions,
         // MERGE, TOP, INTO, target, merge hint, alias, USING, source, ON, search condition, match
         // operations, OUTPUT and OPTION. The MERGE, USING and ON tokens are always made. INTO is
         // controlled by the into flag, or mergeStatementIntoDefaultValue when the flag is null,
         // and a null operation list becomes Empty.
         return CreateMergeStatement(Option.New(withCommonTableExpressions), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Merge, comments), Option.New(topClause), (into ?? mergeStatementIntoDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments) : Option<SqlKeyword>.Empty, target, Option.New(withMergeHint), Option.New(asCorrelationName), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), mergeUsing, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), searchCondition, mergeOperation == null ? Sequence<ISqlMergeMatchOperation>.Empty : mergeOperation, Option.New(outputClause), Option.New(optionClause));
      }

      [ExcludeFromCodeCoverage]
      internal TSqlMergeStatement CreateMergeStatement(Option<TSqlWithExprSequence> withCommonTableExpressions, SqlKeyword merge, Option<TSqlTopClause> topClause, Option<SqlKeyword> into, SqlMergeTarget target, Option<TSqlWithMergeHint> withMergeHint, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<SqlOutputClause> outputClause, Option<TSqlOptionClause> optionClause)
    
      {
         // Unlike the public method, this takes finished keyword tokens, so code in the same
         // assembly can pass tokens it already holds instead of fresh ones.
         return new TSqlMergeStatement(withCommonTableExpressions, merge, topClause, into, target, withMergeHint, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, outputClause, optionClause);
      }
   }
}
