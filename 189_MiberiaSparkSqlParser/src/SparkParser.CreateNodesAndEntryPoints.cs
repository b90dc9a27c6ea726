/*
 * Builds Spark SQL syntax-tree nodes from parsed tokens and child nodes, and overrides the
 * statement and expression entry points of the Hive-dialect base parser. The Create and To helpers
 * turn each token into a typed atom and wrap each optional child in an Option, so a missing clause
 * is carried as an empty value instead of failing. The entry points try grammar alternatives in a
 * fixed order on a cursor: each attempt saves its position, rolls back on failure, or syncs,
 * commits and returns on success. When every alternative fails, Statement falls back to token
 * recovery and Expression falls back to the base parser.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Operator = Miberia.AnsiSql.AST.Operator;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using SparkKeywordKind = Miberia.Spark.Sql.Ast.Keyword;
using SparkPunctuator = Miberia.Spark.Sql.Ast.Punctuator;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Spark.Sql.Parser;

public partial class SparkParser : HvParser
{
    /// <summary>
    /// The double-brace tokens are nullable and go to ToAtom with their punctuator kinds, so a
    /// parameter node is built from the literal alone and from whichever braces were matched.
    /// </summary>
    protected SparkQueryParameter CreateQueryParameter(Token? dblLBrac, SqlLiteral literal, Token? dblRBrac)
    {
        return new SparkQueryParameter(
            ToAtom(dblLBrac, SparkPunctuator.DoubleLBraces),
            literal,
            ToAtom(dblRBrac, SparkPunctuator.DoubleRBraces)
        );
    }

    /// <summary>
    /// The whole parameter block token becomes one literal of kind Any, so its text is kept as one
    /// unclassified value.
    /// </summary>
    protected SqlLiteral CreateQueryParamBlock(Token tk)
    {
        return base.ToAtom(tk, LiteralKind.Any);
    }

    /// <summary>
    /// Returns null when there is no keyword token, so callers can pass the result straight to an
    /// Option cast. Otherwise the node keeps the raw token text, the enum value mapped from the
    /// token, and metadata that CreateAtomMetadata fills into the local default struct passed by
    /// ref.
    /// </summary>
    protected SparkFunctionKindKeyword? ToFunctionKindKeyword(Token? keyword)
    {
        AtomMetadata metadata = default;
        if (keyword != null)
        {
            string propertyName = "SparkFunctionKindKeywords";
            return new SparkFunctionKindKeyword(keyword.val, mapper.GetKeyword<SparkFunctionKindKeywords>(keyword, propertyName), ref base.CreateAtomMetadata(keyword, ref metadata, false));
        }
        return null;
    }

    /// <summary>
    /// Same pattern as ToFunctionKindKeyword, but the token is mapped to the FromOrInKeyword enum
    /// under its own name string.
    /// </summary>
    protected SparkFromOrInKeyword? ToFromOrInKeyword(Token? keyword)
    {
        AtomMetadata metadata = default;
        if (keyword != null)
        {
            string propertyName = "SparkFromOrInKeyword";
            return new SparkFromOrInKeyword(keyword.val, mapper.GetKeyword<FromOrInKeyword>(keyword, propertyName), ref base.CreateAtomMetadata(keyword, ref metadata, false));
        }
        return null;
    }

    protected SparkFromInSchema CreateFromInSchema(SparkFromOrInKeyword kwFromIn, SqlName name)
    {
        return new SparkFromInSchema(kwFromIn, name);
    }

    /// <summary>
    /// The LIKE token may be null, and the value is either a plain name or a literal expression.
    /// </summary>
    protected SparkLikeSqlNameOrRegex CreateLikeSqlNameOrRegex(Token? tkLike, Choice<SqlName, SqlLiteralExpr> value)
    {
        return new SparkLikeSqlNameOrRegex((Option<SqlKeyword>)base.ToAtom(tkLike, Keyword.Like), value);
    }

    /// <summary>
    /// The function kind, the FROM or IN schema and the LIKE filter are optional and are wrapped as
    /// Options. SHOW and FUNCTIONS are required tokens.
    /// </summary>
    protected SparkShowFunctions CreateShowFunctions(Token tkS, SparkFunctionKindKeyword? fK, Token tkF, SparkFromInSchema? fIS, SparkLikeSqlNameOrRegex? sqlNORx)
    {
        return new SparkShowFunctions(base.ToAtom(tkS, Keyword.Show), 
        (Option<SparkFunctionKindKeyword>)fK, ToAtom(tkF, SparkKeywordKind.Functions), (Option<SparkFromInSchema>)fIS, (Option<SparkLikeSqlNameOrRegex>)sqlNORx);
    }

    protected SparkShowTablesViews CreateShowTablesViews(Token tkShow, SparkTablesViewsKeyword? kwTablesViews, SparkFromInSchema? fromInSchema, SparkLikeSqlNameOrRegex? sqlNORx)
    {
        return new SparkShowTablesViews(base.ToAtom(tkShow, Keyword.Show), 
        kwTablesViews,
        (Option<SparkFromInSchema>)fromInSchema,
        (Option<SparkLikeSqlNameOrRegex>)sqlNORx);
    }

    /// <summary>
    /// The options list is copied into a sequence with ToSeq; an empty list gives an empty
    /// sequence.
    /// </summary>
    protected virtual SparkLateralTableFactor CreateLateralTableFactor(Token lateralToken, SqlExpr derivedTable, IList<ISqlTableFactorOption> options)
    {
        return new SparkLateralTableFactor(base.ToAtom(lateralToken, Keyword.Lateral), derivedTable, options.ToSeq());
    }

    /// <summary>
    /// Maps a missing CONCAT token to null, so CreateDelete can wrap it as an empty Option.
    /// </summary>
    private SparkConcatStat? CreateConcatStat(Token? concat)
    {
        if (concat != null)
        {
            return new SparkConcatStat(ToAtom(concat));
        }
        return null;
    }

    /// <summary>
    /// The FROM, WHERE and USING clauses and the trailing concat marker are each optional in the
    /// node, so only the DELETE token must be present.
    /// </summary>
    protected virtual SqlDelete CreateDelete(Token delete, SqlFromClause fromClause, SqlWhereClause whereClause, SqlUsing usingClause, Token concat)
    {
        return new SparkDeleteStatement(
            base.ToAtom(delete, Keyword.Delete),
            (Option<SqlFromClause>)fromClause,
            (Option<SqlWhereClause>)whereClause,
            (Option<SqlUsing>)usingClause,
            (Option<SparkConcatStat>)CreateConcatStat(concat));
    }

    protected virtual SparkAlterViewOwnerTo CreateAlterViewOwnerTo(SqlOwnerTo ownerTo)
    {
        return new SparkAlterViewOwnerTo(ownerTo);
    }

    /// <summary>
    /// The TABLE and EXTENDED keywords, the partition clause and the column name are optional. The
    /// table name and the DESC or DESCRIBE keyword are required.
    /// </summary>
    protected virtual SparkDescribeTable CreateDescribeTable(SparkDescOrDescribeKeyword descKw, Token tableTk, Token extendedTk, SqlName name, HvPartitionClause? partition, SqlName colName)
    {
        return new SparkDescribeTable(
            descKw,
            (Option<SqlKeyword>)base.ToAtom(tableTk, Keyword.Table),
            (Option<SparkKeyword>)ToAtom(extendedTk, SparkKeywordKind.Extended),
            name,
            (Option<HvPartitionClause>)partition,
            (Option<SqlName>)colName);
    }

    protected virtual SparkRefresh CreateRefresh(Token refresh, Token? table, SqlName name)
    {
        return new SparkRefresh(
            base.ToAtom(refresh, Keyword.Refresh),
            (Option<SqlKeyword>)base.ToAtom(table, Keyword.Table),
            name);
    }

    /// <summary>
    /// Without an OUTER token this delegates to the overload that takes no outer keyword, so the
    /// plain form stays the Hive node type. Only LATERAL VIEW OUTER yields a SparkLateralView, and
    /// that path expects the expression to be non-null.
    /// </summary>
    protected HvLateralView CreateLateralView(Token? lat, Token? vw, Token? ot, SqlExpr? exp, SqlName? nm, IList<SqlAsClause> asCls, IList<Token> commas)
    {
        if (ot == null)
        {
            return this.CreateLateralView(lat, vw, exp, nm, asCls, commas);
        }
        return new SparkLateralView(
            base.ToAtom(lat, Keyword.Lateral),
            base.ToAtom(vw, Keyword.View),
            base.ToAtom(ot, Keyword.Outer),
            exp!,
            Option.New<SqlName>(nm),
            this.ToCommaSeq<SqlAsClause>(asCls, commas));
    }

    /// <summary>
    /// Clears the shared IsDataSource flag as a side effect of building the node, so any code that
    /// reads the flag after this call sees false.
    /// </summary>
    protected virtual SparkDataSourceOptions CreateDataSourceOptions(SparkUsing usingDataSource, SparkOptions options)
    {
        IsDataSource = false;
        return new SparkDataSourceOptions(usingDataSource, options);
    }

    protected virtual SqlArgumentBase? CreateBinaryArgument(SqlExpr left, SqlExpr right)
    {
        return new SparkBinaryArgumentExpr(left, right);
    }

    protected SparkAlterColumnComment CreateAlterColumnComment(SqlCommentClause cmt)
    { 
        return new SparkAlterColumnComment(cmt);
    }

    protected SparkCreateDbSchemaComment CreateCreateDbSchemaComment(SqlCommentClause cmt)
    { 
        return new SparkCreateDbSchemaComment(cmt);
    }

    /// <summary>
    /// Unlike the To helpers, there is no null check here: the format token must be present,
    /// because its val is read directly.
    /// </summary>
    protected SparkFileFormatKeyword? CreateFileFormatKeyword(Token format)
    {
        AtomMetadata metadata = default;
        return new SparkFileFormatKeyword(format.val, mapper.GetKeyword<SparkFileFormat>(format, "SparkFileFormat"), ref base.CreateAtomMetadata(format, ref metadata, false));
    }

    protected SparkFileFromElement CreateFileFromElement(SparkFileFormatKeyword fileFormat, Token dot, SqlLiteral filePath)
    { 
       return new SparkFileFromElement(fileFormat, base.ToAtom(dot, Operator.Dot), filePath);
    }

    protected SparkUsingCommandOrScript CreateUsingCommandOrScript(Token usingKeyword, SqlLiteral commandOrScript, SparkAsColumnNameTypes? columns)
    {
        return new SparkUsingCommandOrScript(base.ToAtom(usingKeyword, Keyword.Using), commandOrScript, (Option<SparkAsColumnNameTypes>)columns);
    }

    /// <summary>
    /// ToCommaSeq pairs each column definition with the commas that separate them, keeping the
    /// parentheses and the AS token as separate atoms.
    /// </summary>
    protected SparkAsColumnNameTypes CreateAsColumnNameTypes(Token aas, Token lpar, IList<SqlColumnNameDataType> columns, IList<Token> commas, Token rpar)
    {
        return new SparkAsColumnNameTypes(base.ToAtom(aas, Keyword.Aas), base.ToAtom(lpar, Punctuator.Lpar), this.ToCommaSeq<SqlColumnNameDataType>(columns, commas), base.ToAtom(rpar, Punctuator.Rpar));
    }

    /// <summary>
    /// The argument order follows the clause order: the first row format and the record writer come
    /// before USING, and the second row format and the record reader come after it. The TRANSFORM
    /// token becomes a name expression rather than a keyword atom.
    /// </summary>
    protected SparkTransformFunctionExpr CreateTransformFunctionExpr(Token transform, SqlArgumentList expressions, HvRowFormat? firstRowFormat, HvRecordReaderWriterClass? recordWriter, SparkUsingCommandOrScript usingClause, HvRowFormat? secondRowFormat, HvRecordReaderWriterClass? recordReader)
    {
        return new SparkTransformFunctionExpr(this.CreateAstNameExpr(transform), expressions, (Option<HvRowFormat>)firstRowFormat, (Option<HvRecordReaderWriterClass>)recordWriter, usingClause, (Option<HvRowFormat>)secondRowFormat, (Option<HvRecordReaderWriterClass>)recordReader);
    }

    protected SparkQueryParameterName CreateQueryParameterName(SparkQueryParameter parameter)
    {
        return new SparkQueryParameterName(parameter);
    }

    protected SparkQueryParameterNameExpr CreateQueryParameterNameExpr(SparkQueryParameter parameter)
    {
        return new SparkQueryParameterNameExpr(parameter);
    }

    /// <summary>
    /// The sign is optional, so a unit value such as 3 DAYS carries an empty sign Option.
    /// </summary>
    protected SparkIntervalUnitValue CreateIntervalUnitValue(SqlSign? sign, SqlLiteral value, SqlDateTimeKeyword unit)
    {
        return new SparkIntervalUnitValue(Option.New<SqlSign>(sign), value, unit);
    }

    protected SparkMultiUnitsIntervalExpr CreateMultiUnitsIntervalExpr(Token interval, IList<SparkIntervalUnitValue> units)
    {
        return new SparkMultiUnitsIntervalExpr(base.ToAtom(interval, Keyword.Interval), units.ToSeq());
    }

    /// <summary>
    /// Only tokens of kind _CONCATIDENT take the name-replacement path; every other identifier is
    /// built by the base parser.
    /// </summary>
    protected override SqlName CreateAstName(Token name)
    {
        if (!name.kind.Equals(Tokens._CONCATIDENT))
        {
            return base.CreateAstName(name);
        }
        return CreateNameReplacement(name);
    }

    /// <summary>
    /// Matches a statement and then its terminator as one unit. The matched statement is committed
    /// before Semicolon is tried, and Semicolon receives that statement to wrap. If Semicolon
    /// fails, Reset returns to the saved root index and null is returned, so the statement parsed
    /// so far is dropped as well.
    /// </summary>
    protected override ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow)
    {
        CursorForFragment<Token> cursor = default;
        int markerIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            markerIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> expected = cursor.c.CreateFragment();
            ISqlStatement matched = Statement(in expected, follow);
            if (MatcherOps.MλIsFail(matched))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                ISqlStatement alternativeInstance = matched;
                cursor.c.Save();
                expected = cursor.c.CreateFragment();
                // The returned node replaces the bare statement, so callers get the terminated
                // form.
                SparkStat terminated = Semicolon(in expected, alternativeInstance);
                if (MatcherOps.MλIsFail(terminated))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    alternativeInstance = terminated;
                    cursor.c.SyncParent();
                    return alternativeInstance;
                }
            }
        }
        cursor.c.Reset(markerIndex);
        return null;
    }

    /// <summary>
    /// Alternatives are tried in priority order, and the first success is returned without trying
    /// the rest. A base top-level statement is therefore preferred over IF, flow interruption and
    /// CASE forms that could also match. Each failed attempt rolls back and resets the cursor, so
    /// the next alternative starts from the same token.
    /// </summary>
    protected ISqlStatement Statement(in Fragment<Token> s, FollowSet follow)
    {
        CursorForFragment<Token> cursor = default;
        int markerIndex = 0;
        Fragment<Token> tokens;
        if (s.MλAlloc(ref cursor))
        {
            markerIndex = cursor.c.RootIndex;
            cursor.c.Save();
            tokens = cursor.c.CreateFragment();
            // The true argument goes to the base Statement overload together with the fragment
            // passed by ref.
            ISqlTopLevelStatement statement = base.Statement(ref tokens, true);
            if (MatcherOps.MλIsFail(statement))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return (ISqlStatement)statement;
            }
        }
        cursor.c.Reset(markerIndex);
        if (s.MλAlloc(ref cursor))
        {
            markerIndex = cursor.c.RootIndex;
            cursor.c.Save();
            tokens = cursor.c.CreateFragment();
            SqlBaseIf sqlBaseIf = IfStat(ref tokens);
            if (MatcherOps.MλIsFail(sqlBaseIf))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return sqlBaseIf;
            }
        }
        cursor.c.Reset(markerIndex);
        if (s.MλAlloc(ref cursor))
        {
            markerIndex = cursor.c.RootIndex;
            cursor.c.Save();
            tokens = cursor.c.CreateFragment();
            SqlFlowInterruptionStatement sqlFlowInterruptionStatement = FlowInterruptionStatement(ref tokens);
            if (MatcherOps.MλIsFail(sqlFlowInterruptionStatement))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return sqlFlowInterruptionStatement;
            }
        }
        cursor.c.Reset(markerIndex);
        if (s.MλAlloc(ref cursor))
        {
            markerIndex = cursor.c.RootIndex;
            cursor.c.Save();
            tokens = cursor.c.CreateFragment();
            SqlCaseStatement sqlCaseStatement = CaseStatement(ref tokens);
            if (MatcherOps.MλIsFail(sqlCaseStatement))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return sqlCaseStatement;
            }
        }
        cursor.c.Reset(markerIndex);
        // Reached only when all four alternatives fail. Recovery is set up with the STATEMENT
        // label, the statement start set, the caller's follow set and the standard nesting rules,
        // and its result comes from SqlStatementWithTermination.Factory; a failed recovery gives
        // null.
        RecoverySetup recovery = new RecoverySetup(64, "STATEMENT", StatementStart, follow, SqlParser.StandardNesting, false);
        SqlStatementWithTermination sqlStatementWithTermination = base.TryRecover<SqlStatementWithTermination>(in s, recovery, SqlStatementWithTermination.Factory);
        return MatcherOps.MλIsFail(sqlStatementWithTermination) ? null : sqlStatementWithTermination;
    }

    /// <summary>
    /// Spark-only expression forms are tried before the inherited grammar, so they win over any
    /// base rule that would also match the same tokens. The qualified parameter form comes before
    /// the bare QueryParameter because the first success is returned; in the other order, a bare
    /// parameter match would be returned even when a qualified one could have matched.
    /// </summary>
    protected override SqlExpr? Expression(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int markerIndex = 0;
        Fragment<Token> tokens;
        if (s.MλAlloc(ref cursor))
        {
            markerIndex = cursor.c.RootIndex;
            cursor.c.Save();
            tokens = cursor.c.CreateFragment();
            SqlExpr matched = QualifiedQueryParameterNameExpr(in tokens);
            if (MatcherOps.MλIsFail(matched))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return matched;
            }
        }
        cursor.c.Reset(markerIndex);
        if (s.MλAlloc(ref cursor))
        {
            markerIndex = cursor.c.RootIndex;
            cursor.c.Save();
            tokens = cursor.c.CreateFragment();
            SparkQueryParameter sparkQueryParameter = QueryParameter(in tokens);
            if (MatcherOps.MλIsFail(sparkQueryParameter))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return sparkQueryParameter;
            }
        }
        cursor.c.Reset(markerIndex);
        if (s.MλAlloc(ref cursor))
        {
            markerIndex = cursor.c.RootIndex;
            cursor.c.Save();
            tokens = cursor.c.CreateFragment();
            SparkTransformFunctionExpr sparkTransformFunctionExpr = TransformFunctionExpr(in tokens);
            if (MatcherOps.MλIsFail(sparkTransformFunctionExpr))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return sparkTransformFunctionExpr;
            }
        }
        cursor.c.Reset(markerIndex);
        if (s.MλAlloc(ref cursor))
        {
            markerIndex = cursor.c.RootIndex;
            cursor.c.Save();
            tokens = cursor.c.CreateFragment();
            SparkMultiUnitsIntervalExpr sparkMultiUnitsIntervalExpr = MultiUnitsIntervalExpr(in tokens);
            if (MatcherOps.MλIsFail(sparkMultiUnitsIntervalExpr))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return sparkMultiUnitsIntervalExpr;
            }
        }
        cursor.c.Reset(markerIndex);
        // Falls back to the base expression grammar when none of the Spark forms match.
        return base.Expression(in s);
    }

    /// <summary>
    /// The getter builds a new FollowSet on every access from a fresh builder. It mixes ANSI token
    /// kinds with Hive's TBLPROPERTIES.
    /// </summary>
    protected static FollowSet SparkInitializerTokens
    {
        get
        {
            FollowSet.Builder builder = default(FollowSet.Builder);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._ANALYZE);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._FROM_);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._GET);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._GRANT);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._HOLD);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._INCLUDE);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._REFRESH);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._REPLACE);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._SAVEPOINT);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._SET);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._SHOW);
            builder.Add(Miberia.Hv.Sql.Parser.Tokens._TBLPROPERTIES);
            return (FollowSet)builder;
        }
    }

    /// <summary>
    /// Adds the Spark keywords to the recovery set inherited from the base parser rather than
    /// replacing it.
    /// </summary>
    protected override FollowSet OptionalsLastRecovery => SparkInitializerTokens + base.OptionalsLastRecovery;
}
