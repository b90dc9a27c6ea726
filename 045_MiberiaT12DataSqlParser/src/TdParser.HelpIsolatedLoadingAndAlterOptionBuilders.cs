using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using TdKeywords = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.T12Data.Sql.Parser;

/// <summary>
/// Provides Teradata-specific parsing functionality by converting parse tree nodes into AST nodes
/// </summary>
/// <remarks>
/// The TdParser class contains methods that are invoked by the generated SQL parser to construct 
/// Teradata-specific AST nodes from parse tree elements. This class handles the semantic actions 
/// associated with Teradata SQL grammar rules.
/// </remarks>
public partial class TdParser : SqlParser
{
    #region AST related Methods
    /// <summary>
    /// Creates a HelpStatistics AST node from parsed tokens
    /// </summary>
    /// <param name="help">The HELP keyword token</param>
    /// <param name="current">The CURRENT keyword token (optional)</param>
    /// <param name="statistics">The STATISTICS keyword token</param>
    /// <param name="on">The ON keyword token (optional)</param>
    /// <param name="onTemporary">The temporary table reference (required if 'on' is present)</param>
    /// <returns>A TdHelpStatistics AST node</returns>
    protected virtual TdHelpStatistics CreateHelpStatistics(Token help, Token current, Token statistics, Token on, TdTemporary onTemporary)
    {
        // HELP and STATISTICS come from the dialect keyword set, while CURRENT and ON come from
        // the ANSI set. Mixing up the two Keyword aliases would label the atoms with the wrong
        // enum.
        return new TdHelpStatistics(
            ToAtom(help, TdKeywords.Help),
            ToAtom(current, Keyword.Current),
            ToAtom(statistics, TdKeywords.Statistics),
            ToAtom(on, Keyword.On),
            onTemporary);
    }

    /// <summary>
    /// Creates a HelpSession AST node from parsed tokens
    /// </summary>
    /// <param name="help">The HELP keyword token</param>
    /// <param name="session">The SESSION keyword token</param>
    /// <returns>A TdHelpSession AST node</returns>
    protected virtual TdHelpSession CreateHelpSession(Token help, Token session)
    {
        return new TdHelpSession(
            ToAtom(help, TdKeywords.Help),
            ToAtom(session, Keyword.Session));
    }

    /// <summary>
    /// Creates a DropConstraint AST node from parsed tokens
    /// </summary>
    /// <param name="drop">The DROP keyword token</param>
    /// <param name="constraint">The CONSTRAINT keyword token</param>
    /// <param name="id">The constraint name identifier</param>
    /// <returns>A TdDropConstraint AST node</returns>
    protected virtual TdDropConstraint CreateDropConstraint(Token drop, Token constraint, SqlName id)
    {
        // The constraint name is stored as a referenced name, not a declared one, because the
        // statement points at an existing constraint.
        return new TdDropConstraint(
            ToAtom(drop, Keyword.Drop),
            ToAtom(constraint, Keyword.Constraint),
            ToReferencedName(id));
    }

    /// <summary>
    /// Creates a HelpColumn AST node from parsed tokens with an expression or asterisk
    /// </summary>
    /// <param name="help">The HELP keyword token</param>
    /// <param name="column">The COLUMN keyword token</param>
    /// <param name="all">The expression or asterisk target</param>
    /// <param name="from">The optional FROM table clause</param>
    /// <returns>A TdHelpColumn AST node</returns>
    protected virtual TdHelpColumn CreateHelpColumn(Token help, Token column, SqlExpr all, TdFromHelpTable from)
    {
        // A lone expression or asterisk is wrapped in a one-element comma sequence with no
        // separators. This gives it the same node shape as the multi-column overload, so later
        // code handles both forms alike.
        var exprs = Sequence.Create<TdExprOrNameAsterisk, SqlComma>(CreateExpr(
            all));
        return new TdHelpColumn(
            ToAtom(help, TdKeywords.Help),
            ToAtom(column, Keyword.Column),
            exprs,
            from
            );
    }

    /// <summary>
    /// Creates a HelpColumn AST node from parsed tokens with multiple columns
    /// </summary>
    /// <param name="help">The HELP keyword token</param>
    /// <param name="column">The COLUMN keyword token</param>
    /// <param name="columns">The list of column expressions or asterisks</param>
    /// <param name="commas">The comma separators between columns</param>
    /// <param name="from">The optional FROM table clause</param>
    /// <returns>A TdHelpColumn AST node</returns>
    protected virtual TdHelpColumn CreateHelpColumn(Token help, Token column, IList<TdExprOrNameAsterisk> columns, IList<Token> commas, TdFromHelpTable from)
    {
        // Column targets and their separating commas are paired into one sequence, so commas
        // should number one fewer than the columns.
        return new TdHelpColumn(
             ToAtom(help, TdKeywords.Help),
             ToAtom(column, Keyword.Column),
             this.ToCommaSeq(columns, commas),
             from
             );
    }

    /// <summary>
    /// Creates a TdNameAsterisk AST node from an identifier with optional asterisk
    /// </summary>
    /// <param name="name">The identifier period asterisk expression</param>
    /// <returns>A TdNameAsterisk AST node</returns>
    protected virtual TdNameAsterisk CreateNameAsterisk(SqlIdentifierPeriodAsterisk name)
    {
        return new TdNameAsterisk(name);
    }

    /// <summary>
    /// Creates a TdExpr AST node wrapping an SQL expression
    /// </summary>
    /// <param name="expr">The SQL expression to wrap</param>
    /// <returns>A TdExpr AST node</returns>
    protected virtual TdExpr CreateExpr(SqlExpr expr)
    {
        return new TdExpr(expr);
    }

    /// <summary>
    /// Creates a TdFromHelpErrorTable AST node from parsed tokens for Error Table references
    /// </summary>
    /// <param name="from">The FROM keyword token</param>
    /// <param name="error">The ERROR keyword token</param>
    /// <param name="table">The TABLE keyword token</param>
    /// <param name="for">The FOR keyword token</param>
    /// <param name="name">The name of the main table for which the error table is associated</param>
    /// <returns>A TdFromHelpErrorTable AST node</returns>
    protected virtual TdFromHelpErrorTable CreateFromHelpErrorTable(Token from, Token error, Token table, Token @for, SqlName name)
    {
        // The name is kept as given, not turned into a referenced name. It is the main table that
        // the error table belongs to.
        return new TdFromHelpErrorTable(
             ToAtom(from, Keyword.From),
             ToAtom(error, Keyword.Error),
             ToAtom(table, Keyword.Table),
             ToAtom(@for, Keyword.For),
             name
             );
    }

    /// <summary>
    /// Creates a TdFromHelpTableName AST node from parsed tokens with multiple table names
    /// </summary>
    /// <param name="from">The FROM keyword token</param>
    /// <param name="names">The list of table names</param>
    /// <param name="commas">The comma separators between table names</param>
    /// <returns>A TdFromHelpTableName AST node</returns>
    protected virtual TdFromHelpTableName CreateFromHelpTableName(Token from, IList<SqlName> names, IList<Token> commas)
    {
        // Several tables can follow FROM and are kept with their commas in source order.
        return new TdFromHelpTableName(
            ToAtom(from, Keyword.From),
            this.ToCommaSeq(names, commas)
            );
    }

    /// <summary>
    /// Creates a TdBeginLoading AST node.
    /// </summary>
    /// <param name="begin">The SQL "BEGIN" keyword token from the parsed statement.</param>
    /// <param name="concurrent">The SQL "CONCURRENT" keyword token from the parsed statement. (TdOptional)</param>
    /// <param name="isolated">The SQL "ISOLATED" keyword token from the parsed statement.</param>
    /// <param name="loading">The SQL "LOADING" keyword token from the parsed statement.</param>
    /// <param name="on">The SQL "ON" keyword token from the parsed statement.</param>
    /// <param name="tableNames">List of tableNames</param>
    /// <param name="using">The SQL "USING" keyword token from the parsed statement. (TdOptional)</param>
    /// <param name="queryBandValue">The literal expression representing the QUERY_BAND block from the parsed statement. (TdOptional)</param>
    /// <returns>A new <see cref="TdBeginIsolatedLoading"/> instance representing the parsed BEGIN ISOLATED LOADING statement.</returns>
    protected virtual TdBeginIsolatedLoading CreateBeginIsolatedLoading(Token begin, Token concurrent, Token isolated, Token loading, Token on, IList<SqlName> tableNames, IList<Token> commas, Token @using, Token queryBand, SqlLiteralExpr queryBandValue, TdIsolatedLoadingInSession inSingleOrMultipleSession)
    {
        // Argument order follows the statement text: BEGIN, CONCURRENT, ISOLATED, LOADING, ON,
        // tables, USING, QUERY_BAND, value, session clause. The table names and commas are paired
        // into one sequence, so commas should number one fewer than the names.
        return new TdBeginIsolatedLoading
            (
            ToAtom(begin, Keyword.Begin),
            ToAtom(concurrent, TdKeywords.Concurrent),
            ToAtom(isolated, TdKeywords.Isolated),
            ToAtom(loading, TdKeywords.Loading),
            ToAtom(on, Keyword.On),
            this.ToCommaSeq(tableNames, commas),
            ToAtom(@using, Keyword.Using),
            ToAtom(queryBand, TdKeywords.Query_Band),
            queryBandValue,
            inSingleOrMultipleSession
            );
    }

    /// <summary>
    /// Builds the IN SINGLE|MULTIPLE SESSION clause that is passed to CreateBeginIsolatedLoading as
    /// its final argument.
    /// </summary>
    protected virtual TdIsolatedLoadingInSession CreateInSingleOrMultipleSession(Token inToken, Token singleOrMultiple, Token session)
    {

        // The map is keyed by token kind from the generated Tokens class, so a change to the
        // grammar's token numbering is picked up here without touching this method. The map is
        // rebuilt on every call.
        var optionMap = new Dictionary<int, SingleOrMultipleKeyword>
        {
            { Tokens._SINGLE, SingleOrMultipleKeyword.Single },
            { Tokens._MULTIPLE, SingleOrMultipleKeyword.Multiple }
        };

        // Only a SINGLE or MULTIPLE token gets a keyword atom, and any other token kind leaves the
        // option null, so the session clause then carries just IN and SESSION. The kind is read
        // without a null check, so callers must always pass a token here.
        var opt = optionMap.ContainsKey(singleOrMultiple.kind) ? ToAtom(singleOrMultiple, optionMap[singleOrMultiple.kind]) : null;

        return new TdIsolatedLoadingInSession
            (
            ToAtom(inToken, Keyword.In),
            opt,
            ToAtom(session, Keyword.Session)
            );
    }

    /// <summary>
    /// CHECKPOINT shares the CONCURRENT, ISOLATED, LOADING and QUERY_BAND layout with BEGIN and
    /// END, but takes FOR in place of ON and has no table list or session clause.
    /// </summary>
    protected virtual TdCheckpointIsolatedLoading CreateCheckpointIsolatedLoading(Token checkpoint, Token concurrent, Token isolated, Token loading, Token @for, Token queryBand, SqlLiteralExpr queryBandValue)
    {
        return new TdCheckpointIsolatedLoading(
            ToAtom(checkpoint, TdKeywords.Checkpoint),
            ToAtom(concurrent, TdKeywords.Concurrent),
            ToAtom(isolated, TdKeywords.Isolated),
            ToAtom(loading, TdKeywords.Loading),
            ToAtom(@for, Keyword.For),
            ToAtom(queryBand, TdKeywords.Query_Band),
            queryBandValue);
    }
    protected virtual TdAlterFunctionValuesOption CreateAlterFunctionValuesOption(TdFunctionValuesKeyword functionValue, SqlName name)
    {
        return new TdAlterFunctionValuesOption(functionValue, name);
    }

    /// <summary>
    /// The comma after the data type and the comma after the values option are separate tokens from
    /// the commas list. The commas list only separates entries of valuesOption, so each token must
    /// be passed in its own slot to keep source positions right.
    /// </summary>
    protected virtual TdCreateConstraint CreateCreateConstraint(Token create, Token constraint, SqlName tableName, SqlDataType dataType, Token comma, TdConstraintNotNull notNull, TdAlterOption alterOption, Token commaAfterValues, IList<TdAlterFunctionValuesOption> valuesOption, IList<Token> commas)
    {
        return new TdCreateConstraint(
            ToAtom(create, Keyword.Create),
            ToAtom(constraint, Keyword.Constraint),
            tableName,
            dataType,
            ToAtom(comma, Punctuator.Comma),
            notNull,
            alterOption,
            ToAtom(commaAfterValues, Punctuator.Comma),
            this.ToCommaSeq(valuesOption, commas));
    }
    /// <summary>
    /// END is the only isolated-loading statement that takes an OVERRIDE SESSION clause, built by
    /// CreateOverrideSession.
    /// </summary>
    protected virtual TdEndIsolatedLoading CreateEndIsolatedLoading(Token end, Token concurrent, Token isolated, Token loading, Token @for, Token queryBand, SqlLiteralExpr queryBandValue, TdOverrideSession overrideSession)
    {
        return new TdEndIsolatedLoading(
            ToAtom(end, Keyword.End_),
            ToAtom(concurrent, TdKeywords.Concurrent),
            ToAtom(isolated, TdKeywords.Isolated),
            ToAtom(loading, TdKeywords.Loading),
            ToAtom(@for, Keyword.For),
            ToAtom(queryBand, TdKeywords.Query_Band),
            queryBandValue,
            overrideSession
            );
    }

    /// <summary>
    /// Builds the OVERRIDE SESSION clause that is passed as the last argument of
    /// CreateEndIsolatedLoading.
    /// </summary>
    protected virtual TdOverrideSession CreateOverrideSession(Token @override, Token session)
    {
        return new TdOverrideSession(
            ToAtom(@override, TdKeywords.Override),
            ToAtom(session, Keyword.Session)
            );
    }

    /// <summary>
    /// The SET SESSION prefix arrives already built, so only the FOR keyword is turned into an atom
    /// here. The SESSION or REQUEST scope comes from CreateSessionKeyword or CreateRequestKeyword.
    /// </summary>
    protected virtual TdSetSessionAccount CreateSetSessionAccount(SqlSetSessionAbstract setSession, TdAccount account, Token @for, TdSessionOrRequestKeyword sessionOrRequest)
    {
        return new TdSetSessionAccount(
             setSession,
                account,
                ToAtom(@for, Keyword.For),
                sessionOrRequest)
                ;
    }

    /// <summary>
    /// Wraps SESSION so it can stand in the scope slot that CreateSetSessionAccount shares with
    /// REQUEST.
    /// </summary>
    protected TdSessionKeyword CreateSessionKeyword(Token session) => new TdSessionKeyword(ToAtom(session, Keyword.Session));

    /// <summary>
    /// REQUEST comes from the dialect keyword set, unlike SESSION, which comes from the ANSI set.
    /// </summary>
    protected TdRequestKeyword CreateRequestKeyword(Token request) => new TdRequestKeyword(ToAtom(request, TdKeywords.Request));

    /// <summary>
    /// Builds ADD followed by a column, row or system keyword and a parenthesised column list. The
    /// trailing INTO or AUTO COMPRESS part is kept as the caller built it.
    /// </summary>
    protected virtual TdAlterOptionsAddColumnName CreateAlterOptionsAddColumnName(Token tkad, TdColumnRowSystemKeyword tk, Token lpar, IList<SqlTableElement> columns, IList<Token> commas, Token rpar, TdIntoOrAutoCompress ioac)
    {
        return new TdAlterOptionsAddColumnName(
            ToAtom(tkad, Keyword.Add),
            tk,
            ToAtom(lpar, Punctuator.Lpar),
            this.ToCommaSeq(columns, commas),
            ToAtom(rpar, Punctuator.Rpar),
            ioac
            );
    }

    protected virtual TdSystemKeyword CreateSystemKeyword(Token tksys) => new TdSystemKeyword(ToAtom(tksys, Keyword.System));

    /// <summary>
    /// Here the name list comes before the CONSTRAINT keyword, matching the order of the source
    /// text.
    /// </summary>
    protected virtual TdAlterOptionsAddColumnNameConstraint CreateAlterOptionsAddColumnNameConstraint(Token tkad, IList<SqlName> cd, IList<Token> commas, Token tkc)
    {
        return new TdAlterOptionsAddColumnNameConstraint(
            ToAtom(tkad, Keyword.Add),
            this.ToCommaSeq(cd, commas),
            ToAtom(tkc, Keyword.Constraint)
            );
    }

    /// <summary>
    /// Several ALTER options separated by commas become one sequence.
    /// CreateAlterTableTableAlterOptions then pairs it with the table-level options.
    /// </summary>
    protected virtual TdAlterTableSequenceAlterOptions CreateAlterTableSequenceAlterOptions(IList<TdAlterTableAlterOptions> at, IList<Token> commas)
    {
        return new TdAlterTableSequenceAlterOptions(this.ToCommaSeq(at, commas));
    }

    protected virtual TdAlterTableTableAlterOptions CreateAlterTableTableAlterOptions(TdOptions to, TdAlterTableSequenceAlterOptions ap)
    {
        return new TdAlterTableTableAlterOptions(to, ap);
    }

    protected virtual TdAlterTableAddNormalize CreateAlterTableAddNormalize(Token tkad, TdNormalizeOption n)
    {
        return new TdAlterTableAddNormalize(ToAtom(tkad, Keyword.Add), n);
    }

    protected virtual TdAlterTableDropNormalize CreateAlterTableDropNormalize(Token tkd, Token tkn)
    {
        // Unlike ADD NORMALIZE, which takes a full option, DROP NORMALIZE holds only its two
        // keywords.
        return new TdAlterTableDropNormalize(ToAtom(tkd, Keyword.Drop), ToAtom(tkn, Keyword.Normalize));
    }

    protected virtual TdAlterOptionsModify CreateAlterOptionsModify(Token tkm, Token tkc, SqlName name, SqlCheckConstraintDefinition ccd)
    {
        return new TdAlterOptionsModify(ToAtom(tkm, Keyword.Modify), ToAtom(tkc, Keyword.Constraint), name, ccd);
    }

    protected virtual TdAlterOptionsRename CreateAlterOptionsRename(Token tkr, SqlName on, Token tk, SqlName nn)
    {
        return new TdAlterOptionsRename(ToAtom(tkr, Keyword.Rename),
            on,
            tk.kind == Miberia.AnsiSql.Parser.Tokens._TO_ ? CreateRenameToKeyword(tk) : CreateRenameAsKeyword(tk),
            nn);
    }

    /// <summary>
    /// The dropped PERIOD FOR specification is kept whole, so its name and columns stay available
    /// for migration.
    /// </summary>
    protected virtual TdAlterOptionsDropPeriodFor CreateAlterOptionsDropPeriodFor(Token tkd, SqlPeriodSpecification p)
    {
        return new
            TdAlterOptionsDropPeriodFor(
            ToAtom(tkd, Keyword.Drop),
            p
            );
    }

    protected virtual TdAlterOptionsDropIdentity CreateAlterOptionsDropIdentity(Token tkd, SqlName name, Token tkid)
    {
        return new TdAlterOptionsDropIdentity(
            ToAtom(tkd, Keyword.Drop),
            name,
            ToAtom(tkid, Keyword.Identity)
            );
    }

    /// <summary>
    /// The parameter named tkid holds the constraint name, not an identity token.
    /// </summary>
    protected virtual TdAlterOptionsDropConstraintName CreateAlterOptionsDropConstraintName(Token tkd, Token tkc, SqlName tkid)
    {
        return new TdAlterOptionsDropConstraintName(
            ToAtom(tkd, Keyword.Drop),
            ToAtom(tkc, Keyword.Constraint),
            tkid
            );
    }

    /// <summary>
    /// Both the constraint name and the full referential definition are kept, so a DROP of a
    /// foreign key keeps all its columns and references.
    /// </summary>
    protected virtual TdAlterOptionsDropForeign CreateAlterOptionsDropForeign(Token tkd, Token tkc, SqlName tkn, SqlReferentialConstraintDefinition r)
    {
        return new TdAlterOptionsDropForeign(
            ToAtom(tkd, Keyword.Drop),
            ToAtom(tkc, Keyword.Constraint),
            tkn,
            r
            );
    }

    /// <summary>
    /// CHECK follows the constraint name, so the name sits between CONSTRAINT and CHECK in the
    /// node.
    /// </summary>
    protected virtual TdAlterOptionsDropCheck CreateAlterOptionsDropCheck(Token tkd, Token tkc, SqlName name, Token tkch)
    {
        return new TdAlterOptionsDropCheck(
            ToAtom(tkd, Keyword.Drop),
            ToAtom(tkc, Keyword.Constraint),
            name,
            ToAtom(tkch, Keyword.Check));
    }

    protected virtual TdAlterOptionsDropInconsistent CreateAlterOptionsDropInconsistent(Token tkd, Token tkinc, Token tkr)
    {
        return new TdAlterOptionsDropInconsistent(
            ToAtom(tkd, Keyword.Drop),
            ToAtom(tkinc, TdKeywords.Inconsistent),
            ToAtom(tkr, Keyword.References)
            );
    }

    /// <summary>
    /// Like the ADD form, the name list comes before the CONSTRAINT keyword, and commas should
    /// number one fewer than the names.
    /// </summary>
    protected virtual TdAlterOptionsDropSequenceNameConstraint CreateAlterOptionsDropSequenceNameConstraint(Token tkd, IList<SqlName> ids, IList<Token> commas, Token tkc)
    {
        return new TdAlterOptionsDropSequenceNameConstraint(
            ToAtom(tkd, Keyword.Drop),
            this.ToCommaSeq(ids, commas),
            ToAtom(tkc, Keyword.Constraint));
    }
    #endregion


}
