namespace Miberia.T12Data.Sql.Parser;

using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using TdKeywords = Miberia.T12Data.Sql.Ast.Keyword;

/// <summary>
/// Parser factories for T12Data-specific Q-L feature extensions.
/// </summary>
public partial class TdParser
{
    // ================================================================
    // Query Logging extension (T12Data-specific)
    // ================================================================
    // Factory methods needed by the parser actions defined in the
    // T12Data SQL grammar for QUERY LOGGING DDL syntax.

    /// <summary>
    /// T12Data-specific factory for BEGIN QUERY LOGGING.
    /// </summary>
    protected TdBeginQueryLogging CreateBeginQueryLogging(
        Token begin,
        Token query,
        Token logging,
        TdBegingQueryLoggingWithOptions? withOptions,
        TdQueryLoggingMode? mode,
        TdQueryLoggingLimit? limit,
        TdQueryLoggingOn on)
    {
        // Shared words are tagged with the ANSI keyword set and dialect-only words with
        // TdKeywords, so each atom keeps its token position and its keyword kind.
        return new TdBeginQueryLogging(
            ToAtom(begin, Keyword.Begin),
            ToAtom(query, Keyword.Query),
            ToAtom(logging, TdKeywords.Logging),
            withOptions,
            mode,
            limit,
            on);
    }

    /// <summary>
    /// T12Data-specific factory for REPLACE QUERY LOGGING.
    /// </summary>
    protected TdReplaceQueryLogging CreateReplaceQueryLogging(
        Token replace,
        Token query,
        Token logging,
        TdBegingQueryLoggingWithOptions? withOptions,
        TdQueryLoggingMode? mode,
        TdQueryLoggingLimit? limit,
        TdQueryLoggingOn on)
    {
        // REPLACE takes the same clause list as BEGIN, so both statements carry identical optional
        // parts.
        return new TdReplaceQueryLogging(
            ToAtom(replace, Keyword.REPLACE),
            ToAtom(query, Keyword.Query),
            ToAtom(logging, TdKeywords.Logging),
            withOptions,
            mode,
            limit,
            on);
    }

    /// <summary>
    /// T12Data-specific factory for SHOW QUERY LOGGING.
    /// </summary>
    protected TdShowQueryLogging CreateShowQueryLogging(
        Token show,
        Token query,
        Token logging,
        TdQueryLoggingOn on)
    {
        // SHOW takes only the ON target; the WITH, MODE and LIMIT clauses do not apply.
        return new TdShowQueryLogging(
            ToAtom(show, Keyword.Show),
            ToAtom(query, Keyword.Query),
            ToAtom(logging, TdKeywords.Logging),
            on);
    }

    /// <summary>
    /// T12Data-specific factory for END QUERY LOGGING.
    /// </summary>
    protected TdEndQueryLogging CreateEndQueryLogging(
        Token end,
        Token query,
        Token logging,
        TdQueryLoggingOn on)
    {
        // END, like SHOW, takes only the ON target.
        return new TdEndQueryLogging(
            ToAtom(end, Keyword.End_),
            ToAtom(query, Keyword.Query),
            ToAtom(logging, TdKeywords.Logging),
            on);
    }

    /// <summary>
    /// T12Data-specific factory for END QUERY CAPTURE.
    /// </summary>
    protected TdEndQueryCapture CreateEndQueryCapture(
        Token end,
        Token query,
        Token capture)
    {
        // END QUERY CAPTURE has no clauses, only its three keyword atoms.
        return new TdEndQueryCapture(
            ToAtom(end, Keyword.End_),
            ToAtom(query, Keyword.Query),
            ToAtom(capture, TdKeywords.Capture));
    }

    /// <summary>
    /// T12Data-specific factory for WITH options.
    /// </summary>
    protected TdBegingQueryLoggingWithOptions CreateQueryLoggingWithOptions(
        Token with,
        IList<TdBeginQueryLoggingOption> options,
        IList<Token> commas)
    {
        // Options and their comma tokens are combined into one comma sequence, so the separators
        // survive in the tree.
        return new TdBegingQueryLoggingWithOptions(
            ToAtom(with, Keyword.With),
            ToCommaSeq(options, commas));
    }

    /// <summary>
    /// T12Data-specific factory for logging keyword options.
    /// </summary>
    protected TdLoggingKeywordOption CreateLoggingKeywordOption(Token token)
    {
        // The single option token is mapped through CreateTdLoggingOptionKeyword rather than
        // tagged with a fixed keyword, so one factory covers every plain keyword option.
        return new TdLoggingKeywordOption(CreateTdLoggingOptionKeyword(token));
    }

    /// <summary>
    /// T12Data-specific factory for objects option (with optional NO COLUMNS).
    /// </summary>
    protected TdLoggingObjectsOption CreateLoggingObjectsOption(
        TdNoColumns? noColumns,
        Token objects)
    {
        // NO COLUMNS is optional and precedes OBJECTS, and null means OBJECTS appeared on its own.
        return new TdLoggingObjectsOption(
            noColumns,
            ToAtom(objects, TdKeywords.Objects));
    }

    /// <summary>
    /// T12Data-specific factory for NO COLUMNS.
    /// </summary>
    protected TdNoColumns CreateNoColumns(Token no, Token columns)
    {
        return new TdNoColumns(
            ToAtom(no, Keyword.No),
            ToAtom(columns, Keyword.Columns));
    }

    /// <summary>
    /// T12Data-specific factory for DETAILED STATSUSAGE option.
    /// </summary>
    protected TdLoggingDetailedStatsUsageOption CreateLoggingStatUsageOption(
        Token detailed,
        Token statUsage)
    {
        return new TdLoggingDetailedStatsUsageOption(
            ToAtom(detailed, TdKeywords.Detailed),
            ToAtom(statUsage, TdKeywords.StatsUsage));
    }

    /// <summary>
    /// T12Data-specific factory for BEGIN logging XML PLAN option.
    /// </summary>
    protected TdLoggingXmlPlanOption CreateLoggingXmlPlanOption(
        Token verbose,
        Token xmlPlan)
    {
        return new TdLoggingXmlPlanOption(
            ToAtom(verbose, TdKeywords.Verbose),
            ToAtom(xmlPlan, TdKeywords.XmlPlan));
    }

    /// <summary>
    /// T12Data-specific factory for mode.
    /// </summary>
    protected TdQueryLoggingMode CreateQueryLoggingMode(
        Token mode,
        TdAssignNumber? assignNumber)
    {
        // MODE may appear without a value, in which case the assignment node is null.
        return new TdQueryLoggingMode(
            ToAtom(mode, TdKeywords.Mode),
            assignNumber);
    }

    /// <summary>
    /// T12Data-specific factory for assign number.
    /// </summary>
    protected TdAssignNumber CreateAssignNumber(Token assign, Token number)
    {
        // The number atom takes its literal value from the same token that supplies its position,
        // so the tree keeps the text exactly as written.
        return new TdAssignNumber(
            ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Equal),
            ToAtom(number, ToLiteral(number)));
    }

    /// <summary>
    /// T12Data-specific factory for query logging limit.
    /// </summary>
    protected TdQueryLoggingLimit CreateQueryLoggingLimit(
        Token limit,
        TdQueryLoggingLimitCondition condition1,
        TdQueryLoggingLimitCondition? condition2)
    {
        // The second limit condition is optional, and null means only one condition was written.
        return new TdQueryLoggingLimit(
            ToAtom(limit, Keyword.Limit),
            condition1,
            condition2);
    }

    /// <summary>
    /// T12Data-specific factory for SQLTEXT limit.
    /// </summary>
    protected TdLoggingLimitSqlText CreateLoggingLimitSqlText(
        Token and,
        Token sqlText,
        TdAssignNumber? assignNumber)
    {
        // The SQLTEXT value is optional, and null means no '= number' followed SQLTEXT.
        return new TdLoggingLimitSqlText(
            ToAtom(and, Keyword.And),
            ToAtom(sqlText, TdKeywords.SqlText),
            assignNumber);
    }

    /// <summary>
    /// T12Data-specific factory for SUMMARY limit.
    /// </summary>
    protected TdLoggingLimitSummary CreateLoggingLimitSummary(
        Token and,
        Token summary,
        Token assign,
        Token number1,
        Token comma1,
        Token number2,
        Token comma2,
        Token number3,
        TdIOUnitsKeyword? units)
    {
        // The three numbers and both commas are kept as separate atoms in source order. For
        // SUMMARY = 5, 10, 15, the atoms are 5, comma, 10, comma, 15, followed by the optional
        // units keyword.
        return new TdLoggingLimitSummary(
            ToAtom(and, Keyword.And),
            ToAtom(summary, TdKeywords.Summary),
            ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Equal),
            ToAtom(number1, ToLiteral(number1)),
            ToAtom(comma1, Punctuator.Comma),
            ToAtom(number2, ToLiteral(number2)),
            ToAtom(comma2, Punctuator.Comma),
            ToAtom(number3, ToLiteral(number3)),
            units);
    }

    /// <summary>
    /// T12Data-specific factory for THRESHOLD limit.
    /// </summary>
    protected TdLoggingLimitThreshold CreateLoggingLimitThreshold(
        Token @and,
        Token threshold,
        TdAssignNumber? assignNumber,
        TdIOUnitsKeyword? units)
    {
        // The threshold value and the units keyword are each optional and independent of each
        // other.
        return new TdLoggingLimitThreshold(
            ToAtom(and, Keyword.And),
            ToAtom(threshold, TdKeywords.Threshold),
            assignNumber,
            units);
    }

    /// <summary>
    /// T12Data-specific factory for ON ALL user logging.
    /// </summary>
    protected TdQueryLoggingOnAllUser CreateQueryLoggingOnAllUser(
        Token on,
        Token? all,
        SqlName username,
        TdQueryLoggingOnAllUserAccount? account)
    {
        // ALL wins whenever its token is present, and the user name is used only when ALL is
        // absent. The cast gives both branches of the conditional the common type
        // Choice<SqlKeyword, SqlName>.
        return new TdQueryLoggingOnAllUser(
            ToAtom(on, Keyword.On),
            all != null
            ? (Choice<SqlKeyword, SqlName>)ToAtom(all, Keyword.All)
            : username,
            account);
    }

    /// <summary>
    /// T12Data-specific factory for account list.
    /// </summary>
    protected TdQueryLoggingOnAllUserAccount CreateQueryLoggingOnAllUserAccount(
        Token account,
        Token assign,
        SqlLiteralExpr? accountName,
        TdExpressionSequence? accountNames)
    {
        // A single account literal takes precedence over a parenthesised list. If both are null,
        // the Choice is built from a null sequence.
        return new TdQueryLoggingOnAllUserAccount(
            ToAtom(account, TdKeywords.Account),
            ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Equal),
            accountName != null
            ? (Choice<TdExpressionSequence, SqlLiteralExpr>)accountName
            : accountNames);
    }

    /// <summary>
    /// T12Data-specific factory for ON user or database.
    /// </summary>
    protected TdQueryLoggingOnUserOrDatabase CreateQueryLoggingOnUserOrDatabase(
        Token on,
        IList<SqlName> userOrDatabases,
        IList<Token> commas)
    {
        // User and database names share one list because the grammar does not tell them apart at
        // this point.
        return new TdQueryLoggingOnUserOrDatabase(
            ToAtom(on, Keyword.On),
            ToCommaSeq(userOrDatabases, commas));
    }

    /// <summary>
    /// T12Data-specific factory for ON APPL NAME.
    /// </summary>
    protected TdQueryLoggingOnApplName CreateQueryLoggingApplName(
        Token on,
        Token applNameKeyword,
        Token assign,
        SqlLiteralExpr? appName,
        TdExpressionSequence? appNames)
    {
        // Same rule as the account list: a single application-name literal takes precedence over a
        // sequence of names, and the sequence is used only when the literal is null.
        return new TdQueryLoggingOnApplName(
            ToAtom(on, Keyword.On),
            ToAtom(applNameKeyword, TdKeywords.ApplName),
            ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Equal),
            appName != null
            ? (Choice<TdExpressionSequence, SqlLiteralExpr>)appName
            : appNames);
    }

    /// <summary>
    /// T12Data-specific factory for BEGIN QUERY CAPTURE.
    /// </summary>
    protected TdBeginQueryCapture CreateBeginQueryCapture(
        Token begin,
        Token query,
        Token capture,
        TdQueryCaptureForIndezalnoTiais? forIndezalnoTiais,
        TdQueryCaptureWith? with,
        TdQueryCaptureInto? into,
        TdQueryCaptureAsWorkload? asWorkload)
    {
        // All four capture clauses are optional, and each one that is absent stays null in the
        // node.
        return new TdBeginQueryCapture(
            ToAtom(begin, Keyword.Begin),
            ToAtom(query, Keyword.Query),
            ToAtom(capture, TdKeywords.Capture),
            forIndezalnoTiais,
            with, into, asWorkload);
    }

    /// <summary>
    /// T12Data-specific factory for query capture FOR INDEX ANALYSIS.
    /// </summary>
    protected TdQueryCaptureForIndezalnoTiais CreateQueryCaptureForIndezalnoTiais(
        Token @for,
        Token indezalnoTiais)
    {
        return new TdQueryCaptureForIndezalnoTiais(
            ToAtom(@for, Keyword.For),
            ToAtom(indezalnoTiais, TdKeywords.Index_Analysis));
    }

    /// <summary>
    /// T12Data-specific factory for query capture WITH options.
    /// </summary>
    protected TdQueryCaptureWith CreateQueryLoggingWithOptions(
        Token with,
        IList<TdQueryCaptureWithOption> options,
        IList<Token> commas)
    {
        // Same comma-sequence pairing as the logging WITH options, but holding capture options.
        // The method shares its name with the logging overload and is chosen by the element type
        // of the list.
        return new TdQueryCaptureWith(
            ToAtom(with, Keyword.With),
            ToCommaSeq(options, commas));
    }

    /// <summary>
    /// T12Data-specific factory for capture detailed stat usage option.
    /// </summary>
    protected TdQueryCaptureDetailedStatUsageOption CreateQueryCaptureStatUsageOption(
        Token detailed,
        Token statUsage)
    {
        // The capture option wraps the query-logging DETAILED STATSUSAGE node, so both statements
        // share one node shape for these two keywords.
        return new TdQueryCaptureDetailedStatUsageOption(
            CreateLoggingStatUsageOption(detailed, statUsage));
    }

    /// <summary>
    /// T12Data-specific factory for capture verbose option.
    /// </summary>
    protected TdQueryCaptureVerboseOption CreateQueryCaptureVerboseOption(Token verbose)
    {
        return new TdQueryCaptureVerboseOption(
            ToAtom(verbose, TdKeywords.Verbose));
    }

    /// <summary>
    /// T12Data-specific factory for capture INTO.
    /// </summary>
    protected TdQueryCaptureInto CreateQueryCaptureInto(
        Token into,
        SqlName name)
    {
        return new TdQueryCaptureInto(
            ToAtom(into, Keyword.Into),
            name);
    }

    /// <summary>
    /// T12Data-specific factory for capture AS WORKLOAD.
    /// </summary>
    protected TdQueryCaptureAsWorkload CreateQueryCaptureAsWorkload(
        Token aas,
        Token workload,
        SqlName name)
    {
        return new TdQueryCaptureAsWorkload(
            ToAtom(aas, Keyword.Aas),
            ToAtom(workload, TdKeywords.Workload),
            name);
    }

    // ================================================================
    // DATABASE extension (T12Data-specific)
    // ================================================================
    // Factory methods needed by the parser actions defined in the
    // T12Data SQL grammar for CD / CREATE DATABASE / MODIFY DATABASE.

    /// <summary>
    /// T12Data-specific factory for CREATE DATABASE / CREATE DB.
    /// </summary>
    protected TdCreateDatabase CreateCreateDatabaseStatement(
        TdCreateDatabaseKeywordAbstract createDatabase,
        SqlName name,
        SqlFromClause? from,
        Token aas,
        IList<TdOption> options,
        IList<Token> commas)
    {
        // The option list is paired with its comma tokens so the tree keeps the separators exactly
        // as they appeared in the source.
        return new TdCreateDatabase(
            createDatabase,
            name,
            from,
            ToAtom(aas, Keyword.Aas),
            ToCommaSeq(options, commas));
    }

    /// <summary>
    /// T12Data-specific factory for MODIFY DATABASE.
    /// </summary>
    protected TdModifyDatabase CreateModifyDatabase(
        Token modify,
        Token database,
        SqlName name,
        Token aas,
        IList<TdOption> options,
        IList<Token> commas)
    {
        // MODIFY DATABASE keeps the same name, AS and option-list layout as CREATE DATABASE; only
        // the leading keywords differ.
        return new TdModifyDatabase(
            ToAtom(modify, Keyword.Modify),
            ToAtom(database, Keyword.Database),
            name,
            ToAtom(aas, Keyword.Aas),
            ToCommaSeq(options, commas));
    }

    /// <summary>
    /// T12Data-specific factory for CD keyword.
    /// </summary>
    protected TdCreateDatabaseKeywordAbstract CreateCD(Token cd)
    {
        // CD is returned as the abstract keyword type so CreateCreateDatabaseStatement can accept
        // either CD or CREATE DATABASE through one parameter.
        return new TdCDKeyword(ToAtom(cd, TdKeywords.Cd));
    }

    /// <summary>
    /// T12Data-specific factory for CREATE DATABASE keyword.
    /// </summary>
    protected TdCreateDatabaseKeywordAbstract CreateDatabaseKeyword(
        Token create,
        Token database)
    {
        // The two-token CREATE DATABASE form shares the abstract return type with CD, so both
        // spellings produce the same TdCreateDatabase node.
        return new TdCreateDatabaseKeyword(
            ToAtom(create, Keyword.Create),
            ToAtom(database, Keyword.Database));
    }

    /// <summary>
    /// T12Data-specific factory for DEFAULT JOURNAL TABLE.
    /// </summary>
    protected TdDefaultJournalTable CreateDefaultJournalTable(
        Token @default,
        Token journal,
        Token table,
        Token assign,
        SqlName name)
    {
        // The '=' here is tagged Operator.ASGN, while the query-logging '=' atoms in this file use
        // Operator.EQ. Consumers that match on the operator kind see different values for the two
        // statement families.
        return new TdDefaultJournalTable(
            ToAtom(@default, Keyword.Default),
            ToAtom(journal, TdKeywords.Journal),
            ToAtom(table, Keyword.Table),
            ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Assign),
            name);
    }

    /// <summary>
    /// T12Data-specific factory for DROP DEFAULT JOURNAL TABLE.
    /// </summary>
    protected TdDropDefaultJournalTable CreateDropDefaultJournalTable(
        Token drop,
        Token @default,
        Token journal,
        Token table,
        Token assign,
        SqlName name)
    {
        // The DROP form repeats the DEFAULT JOURNAL TABLE atoms with DROP in front, so it keeps
        // the same '=' tagging as CreateDefaultJournalTable.
        return new TdDropDefaultJournalTable(
            ToAtom(drop, Keyword.Drop),
            ToAtom(@default, Keyword.Default),
            ToAtom(journal, TdKeywords.Journal),
            ToAtom(table, Keyword.Table),
            ToAtom(assign, global::Miberia.AnsiSql.AST.Operator.Assign),
            name);
    }

    /// <summary>
    /// Virtual factory for an after-journal value keyword; returns null
    /// when no keyword was given.
    /// </summary>
    protected virtual TdAfterJournalValues CreateAfterJournalEnum(Token afterJournalValue)
    {
        // Only a present token is mapped to a keyword node; a null token never reaches
        // CreateTdAfterJournalValuesKeyword.
        if (afterJournalValue != null)
            return new TdAfterJournalValuesEnums(
                CreateTdAfterJournalValuesKeyword(afterJournalValue));

        // Returning null here lets callers pass an absent keyword token straight through. The
        // null-forgiving operator only silences the non-nullable return type, so callers must
        // treat the result as possibly null.
        return null!;
    }

    /// <summary>
    /// T12Data-specific (non-virtual) factory for 'NOT LOCAL'.
    /// </summary>
    protected TdAfterJournalValues CreateAfterJournalValuesNotLocal(
        Token not,
        Token local)
    {
        return new TdAfterJournalValuesNotLocal(
            ToAtom(not, Keyword.Not),
            ToAtom(local, Keyword.Local));
    }

    /// <summary>
    /// T12Data-specific factory for AFTER JOURNAL.
    /// </summary>
    protected TdAfterJournal CreateAfterJournal(
        TdAfterJournalValues? afterJournalValue,
        Token after,
        Token journal)
    {
        // The optional journal value comes before AFTER in the source, and the argument order
        // follows that.
        return new TdAfterJournal(
            afterJournalValue,
            ToAtom(after, Keyword.After),
            ToAtom(journal, TdKeywords.Journal));
    }

    /// <summary>
    /// T12Data-specific factory for JOURNAL (after or before form).
    /// </summary>
    protected TdJournal CreateJournal(
        Token? afterJournalValue,
        Token? before,
        Token journal)
    {
        // The base CreateAfterJournalEnum returns either a TdAfterJournalValuesEnums or null, and
        // both pass this cast (null stays null). An override that returns any other
        // TdAfterJournalValues subtype would make this cast throw InvalidCastException.
        return new TdJournal(
            (TdAfterJournalValuesEnums)CreateAfterJournalEnum(afterJournalValue!),
            ToAtom(before!, Keyword.Before),
            ToAtom(journal, TdKeywords.Journal));
    }
}
