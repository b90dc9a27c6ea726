/*
 * Builds T-SQL syntax-tree nodes for the grammar, extending the ANSI SQL parser. Most factories
 * turn raw tokens into atoms tagged with the keyword, punctuator or operator kind expected at that
 * position, using ToAtom. Lists are paired with their separator tokens through ToCommaSeq, and
 * then the pieces are handed to a node constructor. A few methods do real work: ValidateExpression
 * rejects bare reserved function names, CreateDropSynonym falls back to the ANSI node when no IF
 * EXISTS is present, and the FOR-clause factories rebuild a select body so ORDER BY and FOR become
 * its trailing clauses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Operator = Miberia.AnsiSql.AST.Operator;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using TSqlKeywordKind = Miberia.Transact.Sql.Ast.Keyword;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
    /// <summary>
    /// Every token becomes an atom in source order, while the max-duration option and the
    /// abort-after-wait name stay as already-built child nodes.
    /// </summary>
    protected TSqlWaitAtLowPriority CreateWaitAtLowPriority(Token waitAtLowPriority, Token lpar,
        TSqlMaxDurationOption maxDurationOption, Token comma, SqlNameExprValue abortAfterWait, Token rpar)
        => new TSqlWaitAtLowPriority(
            ToAtom(waitAtLowPriority, TSqlKeywordKind.Wait_At_Low_Priority),
            ToAtom(lpar, Punctuator.Lpar), maxDurationOption,
            ToAtom(comma, Punctuator.Comma), abortAfterWait,
            ToAtom(rpar, Punctuator.Rpar));

    /// <summary>
    /// The partition keyword is tagged with the ANSI Partition kind, and the partition expression
    /// is passed through untouched.
    /// </summary>
    protected TSqlPartitionAlterTableClause CreatePartitionAlterTableClause(Token partitionKeyword,
        SqlExpr partitionExpression) => new TSqlPartitionAlterTableClause(
        ToAtom(partitionKeyword, AnsiKeyword.Partition), partitionExpression);

    /// <summary>
    /// The abort, disable and pause actions below each carry only their single keyword atom.
    /// </summary>
    protected TSqlAbortAlterAction CreateAbortAlterAction(Token abortToken) => new TSqlAbortAlterAction(
        ToAtom(abortToken, TSqlKeywordKind.Abort));

    protected TSqlDisableAlterAction CreateDisableAlterAction(Token disableToken) => new(ToAtom(disableToken,
        TSqlKeywordKind.Disable));

    protected TSqlPauseAlterAction CreatePauseAlterAction(Token pauseToken) => new TSqlPauseAlterAction(
        ToAtom(pauseToken, TSqlKeywordKind.Pause));

    /// <summary>
    /// One rebuild compound is shared by the index and table forms, and the two wrappers below
    /// differ only in the node type that holds it.
    /// </summary>
    protected TSqlRebuildAlterCompound CreateRebuildAlterCompound(Token rebuildToken, TSqlIndexPartition partition,
        TSqlWithIndexOption withIndexOption) => new TSqlRebuildAlterCompound(
        ToAtom(rebuildToken, TSqlKeywordKind.Rebuild), partition, withIndexOption);

    protected TSqlRebuildAlterIndexAction CreateRebuildAlterIndexAction(TSqlRebuildAlterCompound rebuild)
        => new TSqlRebuildAlterIndexAction(rebuild);

    protected TSqlRebuildAlterTableAction CreateRebuildAlterTableAction(TSqlRebuildAlterCompound rebuild)
        => new TSqlRebuildAlterTableAction(rebuild);

    protected TSqlReorganizeAlterAction CreateReorganizeAlterAction(Token reorganizeToken, TSqlIndexPartition partition,
        TSqlWithIndexOption withIndexOption) => new TSqlReorganizeAlterAction(
        ToAtom(reorganizeToken, TSqlKeywordKind.Reorganize), partition, withIndexOption);

    protected TSqlResumeAlterAction CreateResumeAlterAction(Token resumeToken, TSqlWithIndexOption withIndexOption)
        => new TSqlResumeAlterAction(ToAtom(resumeToken, TSqlKeywordKind.Resume),
            withIndexOption);

    /// <summary>
    /// The options are joined with the comma tokens collected between them, and the whole list sits
    /// between the parenthesis atoms.
    /// </summary>
    protected TSqlSetAlterAction CreateSetAlterAction(Token setToken, Token leftBracketToken,
        IList<TSqlIndexOption> indexOptions, IList<Token> commas, Token rightBracketToken) => new TSqlSetAlterAction(
        ToAtom(setToken, AnsiKeyword.Set),
        ToAtom(leftBracketToken, Punctuator.Lpar), ToCommaSeq(indexOptions, commas),
        ToAtom(rightBracketToken, Punctuator.Rpar));

    /// <summary>
    /// The value is a Choice, so it holds either a literal partition number or the node built by
    /// CreatePartitionAll.
    /// </summary>
    protected TSqlIndexPartition CreatePartitionNumber(Token partitionToken, Token equalToken,
        Choice<SqlLiteralExpr, TSqlPartitionAll> value) => new TSqlIndexPartition(
        ToAtom(partitionToken, AnsiKeyword.Partition),
        ToAtom(equalToken, Operator.Equal), value);

    protected TSqlPartitionAll CreatePartitionAll(Token allToken) => new TSqlPartitionAll(
        ToAtom(allToken, AnsiKeyword.All));

    /// <summary>
    /// The time literal stays an expression, and the trailing token is tagged with the Minutes
    /// keyword kind.
    /// </summary>
    protected TSqlMaxDurationOption CreateMaxDuration(Token maxDurationToken, Token equalToken, SqlLiteralExpr time,
        Token minutes) => new TSqlMaxDurationOption(
        ToAtom(maxDurationToken, TSqlKeywordKind.Max_Duration),
        ToAtom(equalToken, Operator.Equal), time, ToAtom(minutes,
            TSqlKeywordKind.Minutes));

    /// <summary>
    /// This factory is virtual so a subclass can build a different hint node, and the AS and JSON
    /// tokens are tagged with ANSI keyword kinds.
    /// </summary>
    protected virtual TSqlColumnJsonPathHint CreateWithElementColumnJsonPath(SqlExpr columnName, SqlDataType columnType,
        SqlExpr jsonPath, Token aas, Token json) => new TSqlColumnJsonPathHint(columnName, columnType, jsonPath,
        ToAtom(aas, AnsiKeyword.Aas), ToAtom(json,
            AnsiKeyword.Json));

    /// <summary>
    /// The IF EXISTS node and the WITH NO DEPENDENTS node are passed through as built, and the
    /// assembly names are joined with their commas.
    /// </summary>
    protected TSqlDropAssembly CreateDropAssembly(Token drop, Token assemblyToken, SqlIfNotExists ifExists,
        IList<SqlName> assemblyNames, IList<Token> commas, TSqlWithNoDependents withNoDependents)
        => new TSqlDropAssembly(ToAtom(drop, AnsiKeyword.Drop),
            ToAtom(assemblyToken, TSqlKeywordKind.Assembly), ifExists,
            ToCommaSeq(assemblyNames, commas), withNoDependents);

    protected TSqlWithNoDependents CreateWithNoDependents(Token withToken, Token noToken, Token dependentsToken)
        => new TSqlWithNoDependents(
            ToAtom(withToken, AnsiKeyword.With),
            ToAtom(noToken, AnsiKeyword.No),
            ToAtom(dependentsToken, TSqlKeywordKind.Dependents));

    /// <summary>
    /// The statement list is converted to a sequence, and the label node is kept as given.
    /// </summary>
    protected TSqlLabeledMultiStat CreateLabeledMultiStat(SqlLabelNameColon label,
        IList<ISqlStatement> statements)
        => new TSqlLabeledMultiStat(label, statements.ToSeq());

    /// <summary>
    /// This override returns null for a single-name expression whose simple name matches an entry
    /// in ReservedFunctionNamesValues, ignoring case. For example, a name written in any casing of
    /// a listed entry is rejected. Any other expression is returned unchanged.
    /// </summary>
    protected override SqlExpr ValidateExpression(SqlExpr expr)
    {
        if (expr is TSqlSingleNameExpr name)
        {
            // The simple format gives the plain name text, which is what the reserved-name list is
            // compared against.
            var nameText = name.GetName(NameFormat.Simple);
            if (ReservedFunctionNamesValues.Contains(nameText, StringComparer.OrdinalIgnoreCase))
            {
                return null;
            }
        }

        return expr;
    }

    protected TSqlAsDataTypePostArgument CreateAsDataTypePostArgument(Token aas, SqlDataType type)
        => new TSqlAsDataTypePostArgument(ToAtom(aas, AnsiKeyword.Aas), type);

    /// <summary>
    /// The time-or-delay token goes through TSqlToTimeOrDelay rather than ToAtom with a fixed kind.
    /// </summary>
    protected TSqlWaitForTimeOrDelay CreateWaitForTimeOrDelay(Token timeOrDelay, SqlExpr expr)
        => new TSqlWaitForTimeOrDelay(
            TSqlToTimeOrDelay(timeOrDelay), expr);
    
    /// <summary>
    /// The WAITFOR keyword, the comma and the TIMEOUT token each become atoms, and the wait item
    /// and the timeout expression are kept as built.
    /// </summary>
    protected TSqlWaitFor CreateWaitFor(Token waitFor, TSqlWaitForItem item, Token comma, Token timeout,
        SqlExpr expr)
        => new TSqlWaitFor(ToAtom(waitFor, TSqlKeywordKind.Waitfor),
            item, ToAtom(comma, Punctuator.Comma),
            ToAtom(timeout, TSqlKeywordKind.Timeout), expr);

    /// <summary>
    /// The parenthesized RECEIVE keeps its TOP, FROM, INTO and WHERE parts as given, and its
    /// columns are joined with their commas.
    /// </summary>
    protected TSqlWaitForStatementReceive CreateWaitForStatementReceive(Token lp, Token rec,
        TSqlTopClause top, IList<SqlExpr> col, IList<Token> commas,
        SqlFromClause from, SqlInto into, SqlWhereClause wher, Token rp)
        => new TSqlWaitForStatementReceive(ToAtom(lp, Punctuator.Lpar),
            ToAtom(rec, TSqlKeywordKind.Receive), top, ToCommaSeq(col, commas), from,
            into, wher, ToAtom(rp, Punctuator.Rpar));

    /// <summary>
    /// The GET and GROUP tokens use ANSI keyword kinds, and CONVERSATION uses the T-SQL kind.
    /// </summary>
    protected TSqlWaitForStatementGetConversationGroup CreateWaitForStatementGetConversationGroup(Token lp, Token gt,
        Token conv, Token grp, SqlName name, SqlFromClause from, Token rp)
        => new TSqlWaitForStatementGetConversationGroup(
            ToAtom(lp, Punctuator.Lpar),
            ToAtom(gt, AnsiKeyword.Get),
            ToAtom(conv, TSqlKeywordKind.Conversation),
            ToAtom(grp, AnsiKeyword.Group), name, from,
            ToAtom(rp, Punctuator.Rpar));

    protected virtual SqlDropSynonym CreateDropSynonym(Token drop, Token synonymToken, SqlIfNotExists ifExists,
      SqlName synonymName)
    {
      // Without IF EXISTS, the plain ANSI drop-synonym node is built by the base class.
      if (ifExists is null)
      {
        return base.CreateDropSynonym(drop, synonymToken, synonymName);
      }

      // With IF EXISTS, the T-SQL node keeps that clause, and the synonym name is converted
      // through ToReferencedName.
      return new TSqlDropSynonym(ToAtom(drop, AnsiKeyword.Drop),
          ToAtom(synonymToken, AnsiKeyword.Synonym), ifExists,
          ToReferencedName(synonymName));
    }
    /// <summary>
    /// The ordering, offset and fetch parts are optional and default to null when the grammar
    /// supplies only the parenthesized query.
    /// </summary>
    protected virtual TSqlParenthesizedSelect CreateParenthesizedSelect(Token lpar, ISqlSetQuery setQuery, Token rpar,
        SqlOrderBy groupBy = null, SqlResultOffsetClause resultSet = null, SqlFetchFirstClause fetchFirst = null)
        => new TSqlParenthesizedSelect(ToAtom(lpar, Punctuator.Lpar), setQuery,
            ToAtom(rpar, Punctuator.Rpar), groupBy, resultSet, fetchFirst);

    /// <summary>
    /// The parenthesized query is unwrapped into its select and last ORDER BY, and both are rebuilt
    /// with the FOR clause appended at the end.
    /// </summary>
    protected virtual SqlSelect CreateSelectWithForClause(ISqlSetQuery parenthesized, TSqlForClause forClause)
    {
        TryGetParenthesizedSelect(parenthesized, out var select, out var lastOrderBy);
        return CreateSelectWithTrailingClauses(select, lastOrderBy, forClause);
    }

    /// <summary>
    /// Only the last right-hand operand receives the ORDER BY and FOR clause, so right must hold at
    /// least one query. With three right operands, index 2 is rebuilt and indexes 0 and 1 are kept
    /// as they are.
    /// </summary>
    protected virtual SqlSetOperation CreateSetOperationWithForClause(ISqlSetQuery left, IList<SqlSetOperator> op,
        IList<ISqlSetQuery> right, SqlOrderBy orderBy, TSqlForClause forClause)
    {
        var rightLastIndex = right.Count - 1;
        TryGetParenthesizedSelect(right[rightLastIndex], out var lastSelect, out var lastOrderBy);

        // The list is copied so the caller's right list is left unchanged while its last slot is
        // replaced.
        var rightWithClause = new List<ISqlSetQuery>(right)
        {
            [rightLastIndex] = CreateSelectWithTrailingClauses(lastSelect, orderBy, forClause)
        };

        // The ORDER BY has already moved into the last select, so the set operation is rebuilt
        // from the original left and operators plus the new right list, with null for the other
        // arguments.
        return CreateSetOperatorQuery(left, op, null, null, null, rightWithClause);
    }

    /// <summary>
    /// The select is copied with a new body that keeps the original start options and columns. The
    /// existing clauses come first, then the ORDER BY if one is given, then the FOR clause. For
    /// example, a body holding only WHERE becomes WHERE, ORDER BY, FOR.
    /// </summary>
    private static SqlSelect CreateSelectWithTrailingClauses(SqlSelect select, SqlOrderBy orderBy,
        TSqlForClause forClause)
    {
        var originalBody = select.SelectBody;
        // Copying the clause list means the original select body is not modified when clauses are
        // appended.
        var clauses = new List<SqlSelectBodyClause>(originalBody.SelectBodyClauses);

        if (orderBy is not null)
        {
            clauses.Add(orderBy);
        }

        clauses.Add(forClause);
        return select.Copy(new TSqlSelectBody(originalBody.StartOptions, originalBody.Columns, clauses.ToSeq()));
    }
    /// <summary>
    /// Column definitions and table constraints stay as two separate comma sequences, each with its
    /// own list of commas.
    /// </summary>
    protected TSqlTableElementList CreateTSqlTableElementList(Token lp,
        IList<ISqlTableElement> columnDefinitions, IList<Token> commas, IList<ISqlTableElement> tableConstraints,
        IList<Token> commas2, Token rp) => new TSqlTableElementList(ToAtom(lp,
        Punctuator.Lpar), ToCommaSeq(columnDefinitions, commas),
        ToCommaSeq(tableConstraints, commas2), ToAtom(rp, Punctuator.Rpar));
    
    protected TSqlColumnDefinitionTableHint CreateColumnDefinitionTableHint(SqlName name, SqlDataType type, IList<ISqlColumnDefinitionOption> options)
        => new TSqlColumnDefinitionTableHint(name, type, options.ToSeq());

    protected TSqlCreateStatisticsStatement CreateCreateStatisticsStatement(Token create,
        Token statistics, SqlName statisticsName, Token on, SqlName tableName, SqlColumnNameList columnNameList,
        SqlWhereClause whereFilterPredicate, TSqlUpdateStatisticsWith updateStatisticsWith)
        => new TSqlCreateStatisticsStatement(ToAtom(create, AnsiKeyword.Create),
            ToAtom(statistics, AnsiKeyword.Statistics), statisticsName,
            ToAtom(on, AnsiKeyword.On), tableName, columnNameList, whereFilterPredicate,
            updateStatisticsWith);

    /// <summary>
    /// Option.Empty fills two node positions that this grammar rule does not produce.
    /// </summary>
    protected TSqlAddTableElement CreateAddTableElementDefinition(TSqlWithCheckNoCheck withCheckNoCheck,
        Token addToken, Token columnToken, IList<SqlAddColumnElement> tableElements, IList<Token> commas)
        => new TSqlAddTableElement(withCheckNoCheck,
            ToAtom(addToken, AnsiKeyword.Add),
            ToAtom(columnToken, AnsiKeyword.Column), Option.Empty, ToCommaSeq(tableElements, commas),
            Option.Empty);
    
    /// <summary>
    /// The leading token is converted through ToAlterModifyKeyword rather than given a fixed
    /// keyword kind.
    /// </summary>
    protected TSqlAlterColumnDefinition CreateAlterColumnDefinition(Token alterModify,
        Token column, SqlName columnName, SqlAlterColumnAction action, TSqlWithOnlineClause onlineClause)
        => new TSqlAlterColumnDefinition(ToAlterModifyKeyword(alterModify),
            ToAtom(column, AnsiKeyword.Column), columnName, action, onlineClause);
    
    /// <summary>
    /// The online option node sits between the parenthesis atoms that follow WITH.
    /// </summary>
    protected TSqlWithOnlineClause CreateWithOnlineClause(Token with, Token lpar, TSqlOnlineIndexOption online,
        Token rpar)
        => new TSqlWithOnlineClause(
            ToAtom(with, AnsiKeyword.With), ToAtom(lpar, Punctuator.Lpar), online,
            ToAtom(rpar, Punctuator.Rpar));
}
