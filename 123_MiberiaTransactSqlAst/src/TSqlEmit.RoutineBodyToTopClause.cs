/*
 * Builds T-SQL syntax tree nodes, from routine bodies and SET statements to TOP clauses, through
 * paired factory methods. Each public method turns plain arguments into the node's parts and
 * passes them to an internal Create method, which only calls the node constructor. Nullable bool
 * arguments are tri-state: true adds the token, false leaves the option empty, and null falls back
 * to a per-node default field on this instance. Null sequences become Sequence.Empty and nullable
 * references are wrapped with Option.New. Methods taking comments pass that same value to each
 * keyword, punctuator and operator they create.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// Call "TSqlEmit.Instance" for the singleton instance on which the "Emit" methods can be called.
  /// </summary>
  public partial class TSqlEmit : Emit
  {

    /// <summary>
    /// For aas, begin and end_, the tri-state rule uses routineBodyAasDefaultValue,
    /// routineBodyBeginDefaultValue and routineBodyEnd_DefaultValue. For example,
    /// RoutineBody(begin: true, end_: false) creates BEGIN and leaves END empty whatever the end
    /// default is. Whether aas is present then depends only on its default field. A null statements
    /// argument gives an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlRoutineBody RoutineBody(bool? aas = null, bool? begin = null, TSqlExternalNameOption externalName = null, TSqlAtomicBlock atomicBlock = null, Sequence<ISqlStatement> statements = null, bool? end_ = null, Comments comments = default(Comments))
    {
      // In the default branch the keyword is cast to Option<SqlKeyword> so both arms of the
      // conditional share one type. In the explicit branch the Option<SqlKeyword>.Empty arm
      // already fixes that type.
      return CreateRoutineBody(aas.HasValue ? (aas.Value ? AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty) : (this.routineBodyAasDefaultValue ? (Option<SqlKeyword>)AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty), begin.HasValue ? (begin.Value ? AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Begin, comments) : Option<SqlKeyword>.Empty) : (this.routineBodyBeginDefaultValue ? (Option<SqlKeyword>)AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Begin, comments) : Option<SqlKeyword>.Empty), Option.New<TSqlExternalNameOption>(externalName), Option.New<TSqlAtomicBlock>(atomicBlock), statements == null ? Sequence<ISqlStatement>.Empty : statements, end_.HasValue ? (end_.Value ? AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.End_, comments) : Option<SqlKeyword>.Empty) : (this.routineBodyEnd_DefaultValue ? (Option<SqlKeyword>)AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.End_, comments) : Option<SqlKeyword>.Empty));
    }

    /// <summary>
    /// Chooses between two TSqlRoutineBody constructors depending on whether the body has any part
    /// at all.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlRoutineBody CreateRoutineBody(Option<SqlKeyword> aas, Option<SqlKeyword> begin, Option<TSqlExternalNameOption> externalName, Option<TSqlAtomicBlock> atomicBlock, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_)
    {
      // This holds only when all five options are empty and the statement sequence is empty. A
      // single present keyword or statement sends the call to the ordinary constructor below.
      if (!aas.HasValue
        && !begin.HasValue
        && !externalName.HasValue
        && !atomicBlock.HasValue
        && statements.IsEmpty
        && !end_.HasValue
        )
      {
        // A node with no parts is given a freshly constructed default LocationInfo through the ref
        // overload. A node with any part uses the constructor that takes no location.
        var location = new LocationInfo();
        return new TSqlRoutineBody(aas, begin, externalName, atomicBlock, statements, end_, ref location);
      }
      return new TSqlRoutineBody(aas, begin, externalName, atomicBlock, statements, end_);
    }

    /// <summary>
    /// The SAVE keyword is always created from the T-SQL keyword set and carries the comments. The
    /// transaction keyword and the transaction name are optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSaveTransaction SaveTransaction(SqlWorkTransactionKeyword transaction = null, SqlName transactionName = null, Comments comments = default(Comments))
    {
      return CreateSaveTransaction(Instance.Keyword(Transact.Sql.Ast.Keyword.Save, comments), Option.New<SqlWorkTransactionKeyword>(transaction), Option.New<SqlName>(transactionName));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSaveTransaction CreateSaveTransaction(TSqlKeyword save, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName)
    {
      return new TSqlSaveTransaction(save, transaction, transactionName);
    }

    /// <summary>
    /// Takes no comments and creates no tokens of its own; it only replaces null sequences with
    /// empty ones before delegating.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSelectBody SelectBody(Sequence<ISqlSelectBodyStartOption> startOptions = null, Sequence<SqlExpr, SqlComma> columns = null, Sequence<SqlSelectBodyClause> selectBodyClauses = null)
    {
      return CreateSelectBody(startOptions == null ? Sequence<ISqlSelectBodyStartOption>.Empty : startOptions, columns == null ? Sequence<SqlExpr, SqlComma>.Empty : columns, selectBodyClauses == null ? Sequence<SqlSelectBodyClause>.Empty : selectBodyClauses);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSelectBody CreateSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses)
    {
      // Follows the same rule as CreateRoutineBody. When the start options, columns and clauses
      // are all empty, the node goes through the ref LocationInfo overload; otherwise it uses the
      // plain constructor.
      if (startOptions.IsEmpty
        && columns.IsEmpty
        && columns.IsEmpty
        && selectBodyClauses.IsEmpty
        )
      {
        var location = new LocationInfo();
        return new TSqlSelectBody(startOptions, columns, selectBodyClauses, ref location);
      }
      return new TSqlSelectBody(startOptions, columns, selectBodyClauses);
    }

    /// <summary>
    /// SEND, ON and CONVERSATION are always emitted. lpar, rpar, message and type each follow the
    /// tri-state rule with their own sendStatement default field. The two parentheses are decided
    /// independently of each other and of whether arguments is empty. name and expression are
    /// optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSendStatement SendStatement(bool? lpar = null, Sequence<SqlExpr, SqlComma> arguments = null, bool? rpar = null, bool? message = null, bool? type = null, SqlName name = null, SqlParenthesizedExpr expression = null, Comments comments = default(Comments))
    {
      // The three fixed keywords come from this class's T-SQL keyword set through Instance. The
      // parentheses are ANSI punctuators from SqlEmit.Instance.
      return CreateSendStatement(Instance.Keyword(Transact.Sql.Ast.Keyword.Send, comments), Instance.Keyword(Transact.Sql.Ast.Keyword.On, comments), Instance.Keyword(Transact.Sql.Ast.Keyword.Conversation, comments), lpar.HasValue ? (lpar.Value ? AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty) : (this.sendStatementLparDefaultValue ? (Option<SqlPunctuator>)AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty), arguments == null ? Sequence<SqlExpr, SqlComma>.Empty : arguments, rpar.HasValue ? (rpar.Value ? AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty) : (this.sendStatementRparDefaultValue ? (Option<SqlPunctuator>)AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty), message.HasValue ? (message.Value ? (Option<TSqlKeyword>)Instance.Keyword(Transact.Sql.Ast.Keyword.Message, comments) : Option<TSqlKeyword>.Empty) : (this.sendStatementMessageDefaultValue ? (Option<TSqlKeyword>)Instance.Keyword(Transact.Sql.Ast.Keyword.Message, comments) : Option<TSqlKeyword>.Empty), type.HasValue ? (type.Value ? (Option<TSqlKeyword>)Instance.Keyword(Transact.Sql.Ast.Keyword.Type, comments) : Option<TSqlKeyword>.Empty) : (this.sendStatementTypeDefaultValue ? (Option<TSqlKeyword>)Instance.Keyword(Transact.Sql.Ast.Keyword.Type, comments) : Option<TSqlKeyword>.Empty), Option.New<SqlName>(name), Option.New<SqlParenthesizedExpr>(expression));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSendStatement CreateSendStatement(TSqlKeyword send, TSqlKeyword on, TSqlKeyword conversation, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> arguments, Option<SqlPunctuator> rpar, Option<TSqlKeyword> message, Option<TSqlKeyword> type, Option<SqlName> name, Option<SqlParenthesizedExpr> expression)
    {
      return new TSqlSendStatement(send, on, conversation, lpar, arguments, rpar, message, type, name, expression);
    }

    /// <summary>
    /// Both parentheses are always created, even for an empty settings list. For example,
    /// SessionSettings() yields lpar, an empty sequence and rpar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSessionSettings SessionSettings(Sequence<TSqlSessionSettingsArgument, SqlComma> sessionSettings = null, Comments comments = default(Comments))
    {
      return CreateSessionSettings(AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), sessionSettings == null ? Sequence<TSqlSessionSettingsArgument, SqlComma>.Empty : sessionSettings, AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSessionSettings CreateSessionSettings(SqlPunctuator lpar, Sequence<TSqlSessionSettingsArgument, SqlComma> sessionSettings, SqlPunctuator rpar)
    {
      return new TSqlSessionSettings(lpar, sessionSettings, rpar);
    }

    /// <summary>
    /// An ANSI Equal operator token is always placed between the required setting and the
    /// expression, so callers supply only the two operands.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSessionSettingsArgument SessionSettingsArgument(TSqlRequiredAtomicBlockSetting requiredSetting, SqlExpr expression, Comments comments = default(Comments))
    {
      return CreateSessionSettingsArgument(requiredSetting, AnsiSql.AST.SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments), expression);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSessionSettingsArgument CreateSessionSettingsArgument(TSqlRequiredAtomicBlockSetting requiredSetting, SqlOperator equals, SqlExpr expression)
    {
      return new TSqlSessionSettingsArgument(requiredSetting, equals, expression);
    }

    /// <summary>
    /// SET comes from the ANSI keyword set and DATEFORMAT from the T-SQL set. The value is passed
    /// through as a name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSetDateformatStatement SetDateformatStatement(SqlName dateformatValue, Comments comments = default(Comments))
    {
      return CreateSetDateformatStatement(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), Instance.Keyword(Transact.Sql.Ast.Keyword.Dateformat, comments), dateformatValue);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSetDateformatStatement CreateSetDateformatStatement(SqlKeyword set, TSqlKeyword dateformat, SqlName dateformatValue)
    {
      return new TSqlSetDateformatStatement(set, dateformat, dateformatValue);
    }

    /// <summary>
    /// priority is either an expression or a low/normal/high keyword node and is stored as given.
    /// The method adds only the SET and DEADLOCK_PRIORITY keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSetDeadlockPriority SetDeadlockPriority(Choice<SqlExpr, TSqlLowNormalHighKeyword> priority, Comments comments = default(Comments))
    {
      return CreateSetDeadlockPriority(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), Instance.Keyword(Transact.Sql.Ast.Keyword.Deadlock_Priority, comments), priority);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSetDeadlockPriority CreateSetDeadlockPriority(SqlKeyword set, TSqlKeyword deadlock_Priority, Choice<SqlExpr, TSqlLowNormalHighKeyword> priority)
    {
      return new TSqlSetDeadlockPriority(set, deadlock_Priority, priority);
    }

    /// <summary>
    /// Adds SET and IDENTITY_INSERT keywords ahead of the caller's table name and argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSetIdentityInsertStatement SetIdentityInsertStatement(SqlName tableName, SqlExpr argument, Comments comments = default(Comments))
    {
      return CreateSetIdentityInsertStatement(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), Instance.Keyword(Transact.Sql.Ast.Keyword.Identity_insert, comments), tableName, argument);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSetIdentityInsertStatement CreateSetIdentityInsertStatement(SqlKeyword set, TSqlKeyword identity_insert, SqlName tableName, SqlExpr argument)
    {
      return new TSqlSetIdentityInsertStatement(set, identity_insert, tableName, argument);
    }

    /// <summary>
    /// Only the SET keyword is created here. The transaction keyword and isolation mode must
    /// already be built by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSetIsolationLevelStatement SetIsolationLevelStatement(SqlWorkTransactionKeyword transaction, SqlTransactionMode transactionIsolationLevel, Comments comments = default(Comments))
    {
      return CreateSetIsolationLevelStatement(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), transaction, transactionIsolationLevel);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSetIsolationLevelStatement CreateSetIsolationLevelStatement(SqlKeyword set, SqlWorkTransactionKeyword transaction, SqlTransactionMode transactionIsolationLevel)
    {
      return new TSqlSetIsolationLevelStatement(set, transaction, transactionIsolationLevel);
    }

    /// <summary>
    /// A null operator gives an empty option. Otherwise the enum value is turned into a token by
    /// Instance.CompoundAssignmentOperator with the same comments. The expression is optional, so
    /// SET with just a variable name is expressible.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSetLocalVariableStatement SetLocalVariableStatement(SqlName variableName, CompoundAssignmentOperator? @operator = null, SqlExpr expr = null, Comments comments = default(Comments))
    {
      return CreateSetLocalVariableStatement(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), variableName, !@operator.HasValue ? Option<TSqlCompoundAssignmentOperator>.Empty : (Option<TSqlCompoundAssignmentOperator>)Instance.CompoundAssignmentOperator(@operator.Value, comments), Option.New<SqlExpr>(expr));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSetLocalVariableStatement CreateSetLocalVariableStatement(SqlKeyword set, SqlName variableName, Option<TSqlCompoundAssignmentOperator> @operator, Option<SqlExpr> expr)
    {
      return new TSqlSetLocalVariableStatement(set, variableName, @operator, expr);
    }

    /// <summary>
    /// argument comes first in this signature because it is required and value has a default. The
    /// internal call restores node order, passing the value list before the argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSetStatisticsStatement SetStatisticsStatement(SqlExpr argument, Sequence<SqlName, SqlComma> value = null, Comments comments = default(Comments))
    {
      // A null value list becomes an empty sequence, so the node then holds SET STATISTICS
      // followed directly by the argument.
      return CreateSetStatisticsStatement(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Statistics, comments), value == null ? Sequence<SqlName, SqlComma>.Empty : value, argument);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSetStatisticsStatement CreateSetStatisticsStatement(SqlKeyword set, SqlKeyword statistics, Sequence<SqlName, SqlComma> value, SqlExpr argument)
    {
      return new TSqlSetStatisticsStatement(set, statistics, value, argument);
    }

    /// <summary>
    /// SETUSER is always created. The user name is optional, and with and noreset follow the
    /// tri-state rule with setUserStatementWithDefaultValue and
    /// setUserStatementNoresetDefaultValue, independently of each other.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSetUserStatement SetUserStatement(SqlExpr userName = null, bool? @with = null, bool? noreset = null, Comments comments = default(Comments))
    {
      return CreateSetUserStatement(Instance.Keyword(Transact.Sql.Ast.Keyword.Setuser, comments), Option.New<SqlExpr>(userName), @with.HasValue ? (@with.Value ? AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty) : (this.setUserStatementWithDefaultValue ? (Option<SqlKeyword>)AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty), noreset.HasValue ? (noreset.Value ? (Option<TSqlKeyword>)Instance.Keyword(Transact.Sql.Ast.Keyword.Noreset, comments) : Option<TSqlKeyword>.Empty) : (this.setUserStatementNoresetDefaultValue ? (Option<TSqlKeyword>)Instance.Keyword(Transact.Sql.Ast.Keyword.Noreset, comments) : Option<TSqlKeyword>.Empty));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSetUserStatement CreateSetUserStatement(TSqlKeyword setuser, Option<SqlExpr> userName, Option<SqlKeyword> with, Option<TSqlKeyword> noreset)
    {
      return new TSqlSetUserStatement(setuser, userName, with, noreset);
    }

    /// <summary>
    /// Prefixes the caller's direct invocation with an ANSI SET keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSetVariableMethod SetVariableMethod(SqlDirectInvocation value, Comments comments = default(Comments))
    {
      return CreateSetVariableMethod(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), value);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSetVariableMethod CreateSetVariableMethod(SqlKeyword set, SqlDirectInvocation value)
    {
      return new TSqlSetVariableMethod(set, value);
    }

    /// <summary>
    /// The optional sign is placed before the literal and the T-SQL E keyword after it. The
    /// signature order differs from node order because the literal is required.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSignedNumericELiteral SignedNumericELiteral(SqlLiteral literal, SqlSign sign = null, Comments comments = default(Comments))
    {
      return CreateSignedNumericELiteral(Option.New<SqlSign>(sign), literal, Instance.Keyword(Transact.Sql.Ast.Keyword.E, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSignedNumericELiteral CreateSignedNumericELiteral(Option<SqlSign> sign, SqlLiteral literal, TSqlKeyword e)
    {
      return new TSqlSignedNumericELiteral(sign, literal, e);
    }

    /// <summary>
    /// Builds SET followed by the caller's name and argument without any validation of either.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSimpleSetStatement SimpleSetStatement(SqlName value, SqlExpr argument, Comments comments = default(Comments))
    {
      return CreateSimpleSetStatement(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), value, argument);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSimpleSetStatement CreateSimpleSetStatement(SqlKeyword set, SqlName value, SqlExpr argument)
    {
      return new TSqlSimpleSetStatement(set, value, argument);
    }

    /// <summary>
    /// Wraps any statement with an optional semicolon. When semicolon is null,
    /// statSemicolonDefaultValue decides whether the terminator is emitted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlStat Stat(ISqlStatement stat, bool? semicolon = null, Comments comments = default(Comments))
    {
      return CreateStat(stat, semicolon.HasValue ? (semicolon.Value ? AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty) : (this.statSemicolonDefaultValue ? (Option<SqlPunctuator>)AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlStat CreateStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
    {
      return new TSqlStat(stat, semicolon);
    }

    /// <summary>
    /// The optional comma is stored before the hint in the node. tableHintLimitedCommaDefaultValue
    /// applies when comma is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlTableHintLimited TableHintLimited(SqlName hint, bool? comma = null, Comments comments = default(Comments))
    {
      return CreateTableHintLimited(comma.HasValue ? (comma.Value ? AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty) : (this.tableHintLimitedCommaDefaultValue ? (Option<SqlPunctuator>)AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty), hint);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlTableHintLimited CreateTableHintLimited(Option<SqlPunctuator> comma, SqlName hint)
    {
      return new TSqlTableHintLimited(comma, hint);
    }

    /// <summary>
    /// VALUES is always emitted. A null expression list becomes an empty sequence rather than a
    /// null part.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlTableValueConstructor TableValueConstructor(Sequence<SqlParenthesizedExpr, SqlComma> expressionList = null, Comments comments = default(Comments))
    {
      return CreateTableValueConstructor(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Values, comments), expressionList == null ? Sequence<SqlParenthesizedExpr, SqlComma>.Empty : expressionList);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlTableValueConstructor CreateTableValueConstructor(SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> expressionList)
    {
      return new TSqlTableValueConstructor(values, expressionList);
    }

    /// <summary>
    /// Accepts an existing constructor or builds a default one, and treats null options as an empty
    /// sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlTableValueConstructorTableFactor TableValueConstructorTableFactor(TSqlTableValueConstructor tableValueConstructor = null, Sequence<ISqlTableFactorOption> options = null)
    {
      // Without an argument, the factor is built on Instance.TableValueConstructor(): VALUES with
      // default comments and an empty expression list.
      var byTableValueConstructor = tableValueConstructor != null
        ? tableValueConstructor
        : Instance.TableValueConstructor();

      return CreateTableValueConstructorTableFactor(byTableValueConstructor, options == null ? Sequence<ISqlTableFactorOption>.Empty : options);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlTableValueConstructorTableFactor CreateTableValueConstructorTableFactor(TSqlTableValueConstructor tableValueConstructor, Sequence<ISqlTableFactorOption> options)
    {
      return new TSqlTableValueConstructorTableFactor(tableValueConstructor, options);
    }

    /// <summary>
    /// THROW is always created. A null expression sequence gives an empty one, so the node can hold
    /// THROW with no arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlThrowStatement ThrowStatement(Sequence<SqlExpr, SqlComma> exprSequence = null, Comments comments = default(Comments))
    {
      return CreateThrowStatement(Instance.Keyword(Transact.Sql.Ast.Keyword.Throw, comments), exprSequence == null ? Sequence<SqlExpr, SqlComma>.Empty : exprSequence);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlThrowStatement CreateThrowStatement(TSqlKeyword @throw, Sequence<SqlExpr, SqlComma> exprSequence)
    {
      return new TSqlThrowStatement(@throw, exprSequence);
    }

    /// <summary>
    /// TOP comes from the T-SQL keyword set, while PERCENT comes from the ANSI set. percent follows
    /// the tri-state rule with topClausePercentDefaultValue, and withTies is optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlTopClause TopClause(SqlExpr expression, bool? percent = null, SqlWithTies withTies = null, Comments comments = default(Comments))
    {
      // Example: TopClause(expr, percent: true) creates TOP, the expression and PERCENT. withTies
      // stays empty because its argument defaulted to null.
      return CreateTopClause(Instance.Keyword(Transact.Sql.Ast.Keyword.Top, comments), expression, percent.HasValue ? (percent.Value ? AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Percent, comments) : Option<SqlKeyword>.Empty) : (this.topClausePercentDefaultValue ? (Option<SqlKeyword>)AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Percent, comments) : Option<SqlKeyword>.Empty), Option.New<SqlWithTies>(withTies));
    }
  }
}
