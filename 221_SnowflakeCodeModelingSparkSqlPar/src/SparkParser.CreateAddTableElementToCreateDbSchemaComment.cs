/*
 * Factory methods that turn raw tokens and already-built subtrees from the generated Coco parser
 * into Spark SQL AST nodes, mostly by wrapping each token with ToAtom and the keyword or
 * punctuator it must stand for. Optional keyword helpers return null when their token is absent,
 * so callers may pass null for keywords that were not in the input. Comma-separated lists are
 * rebuilt by pairing items with their separators through ToCommaSeq. The partial class also adds
 * Spark statement starters to the base error-recovery set and overrides statement parsing so that
 * a statement is only accepted when a semicolon follows it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Snowflake.CodeModeling.Spark.Sql.AST;
using System.Collections.Generic;
using KW = Miberia.AnsiSql.AST.Keyword;
using P = Miberia.AnsiSql.AST.Punctuator;
using SP = Snowflake.CodeModeling.Spark.Sql.AST.Punctuator;
using AnsiSqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;

namespace Snowflake.CodeModeling.Spark.Sql.Parser;

public partial class SparkParser : SqlParser
{
    #region Syntactic constructions

    #region Data Definition

    /// <summary>
    /// Builds ADD COLUMN(...) with its parenthesised list; for "(a INT, b INT)" the lists hold two
    /// elements and one comma, which ToCommaSeq merges into a single separated sequence.
    /// </summary>
    protected virtual SqlAddTableElement CreateAddTableElementDefinition(
                                     Token tkAdd,
                                     SqlColumnKeyword tkColumn,
                                     Token lp,
                                     IList<SqlAddColumnElement> elements,
                                     IList<Token> commas,
                                     Token rp
     ) => new SparkAddTableElement(ToAtom(tkAdd, KW.Add),
                                           tkColumn,
                                           ToAtom(lp, P.Lpar),
                                           ToCommaSeq(elements, commas),
                                           ToAtom(rp, P.Rpar));
    #region Column

    /// <summary>
    /// The parameter mode, name, type and default clause are passed through unchanged; only the
    /// Spark node type is chosen here.
    /// </summary>
    protected SqlParameterDeclarationValue CreateParameterDeclarationValue(
                                         SqlBaseParameterMode paramMode,
                                         SqlName columnName,
                                         SqlDataType columnType,
                                         SqlDefaultClause defaultClause
         ) => new SparkParameterDeclarationValue(paramMode, columnName, columnType, defaultClause);
    #endregion
    #region Basic INSERT statement

    /// <summary>
    /// Returns null when no OVERWRITE/INTO token was read, so the insert body can carry an absent
    /// keyword.
    /// </summary>
    private SparkOverwriteIntoKeyword CreateOverwriteIntoKeywordAST(Token token)
    {
        if (token is not null)
        {
            // The enum's type name is handed to the mapper together with the token so the token
            // text can be resolved to a member of that enum.
            string enumName = typeof(SparkOverwriteIntoKeywords).Name;
            // The atom metadata (position data) comes from CreateAtomMetadata by reference and is
            // attached to the keyword node along with the raw token text.
            return new SparkOverwriteIntoKeyword(token.val, mapper.GetKeyword<SparkOverwriteIntoKeywords>(token, enumName), ref CreateAtomMetadata(token));
        }
        return null;
    }

     /// <summary>
     /// The OnlyTable slot is always empty for Spark inserts, while the overwrite/into keyword may
     /// be null when the token was missing.
     /// </summary>
     protected virtual SparkInsertIntoBody CreateInsertIntoBody(
                                            Token overwriteInto,
                                            Token table,
                                            SqlInsertionTarget insertionTarget,
                                            SparkPartitionClause partitionClause,
                                            SqlInsertIntoValues intoValues
         ) => new SparkInsertIntoBody(CreateOverwriteIntoKeywordAST(overwriteInto), //Overwrite Into
                                  ToAtom(table, KW.Table), // Table
                                  Option.Empty, //OnlyTable
                                  insertionTarget,
                                  partitionClause,
                                  intoValues);

    #endregion
    #region Manage Database
    #region CREATE DATABASE/SCHEMA
    /// <summary>
    /// DBPROPERTIES keyword plus its argument list, used inside WITH DBPROPERTIES.
    /// </summary>
    protected SparkDatabaseProperties CreateDatabaseProperties(
                                      Token tkDbProperties,
                                      SqlArgumentList args
        ) => new (ToAtom(tkDbProperties, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.DbProperties), args);

    protected virtual SparkWithDatabaseProperties CreateWithDatabaseProperties(
                                                  Token tkWith,
                                                  SparkDatabaseProperties dbProperties
        ) => new (ToAtom(tkWith, KW.With), dbProperties);

    /// <summary>
    /// The option list of CREATE DATABASE/SCHEMA is converted to a sequence in the order the parser
    /// collected it, with no separators.
    /// </summary>
    protected virtual SparkCreateDatabaseSchema CreateDatabaseSchema(
                                                Token tkCreate,
                                                SparkDatabaseSchemaKeyword kwDbSchema,
                                                SqlIfNotExists ifExists,
                                                SqlName name,
                                                IList<ISparkCreateDbSchemaOption> options
        ) => new (ToAtom(tkCreate, KW.Create),
                  kwDbSchema,
                  ifExists,
                  name,
                  options.ToSeq());
    #endregion
    #endregion
    #region COMMON TABLE_EXPRESSION
    /// <summary>
    /// SET with one or more items; the commas between items are kept so the node can reproduce the
    /// source text.
    /// </summary>
    protected virtual SparkSetStatement CreateSetStatement(
                     Token set,
                     IList<SparkSetItem> items,
                     IList<Token> commas
        ) => new (ToAtom(set, KW.Set),
                  ToCommaSeq(items, commas));
    #endregion
    #region SET and LOCAL VARIABLE

    /// <summary>
    /// Single-variable assignment, name = expression, with the assignment token typed as the ANSI
    /// Assign operator.
    /// </summary>
    protected virtual SparkLocalVariableSet CreateLocalVariableSet(
                                            SqlName name,
                                            Token assi,
                                            SqlExpr expression
        ) => new (name, ToAtom(assi, Miberia.AnsiSql.AST.Operator.Assign), expression);

    /// <summary>
    /// Tuple assignment of the form (a, b) = (x, y); both parenthesis pairs are kept, but only the
    /// value list keeps its commas here, because the names arrive already built as an SqlNameList.
    /// </summary>
    protected virtual SparkLocalVariableSetParen CreateLocalVariableSetParen(
                                                 Token lpar,
                                                 SqlNameList names,
                                                 Token rpar,
                                                 Token assi,
                                                 Token lpar2,
                                                 IList<SqlExpr> items,
                                                 IList<Token> commas,
                                                 Token rpar2
        ) => new (ToAtom(lpar, P.Lpar),
                  names,
                  ToAtom(rpar, P.Rpar),
                  ToAtom(assi, Miberia.AnsiSql.AST.Operator.Assign),
                  ToAtom(lpar2, P.Lpar),
                  ToCommaSeq(items, commas),
                  ToAtom(rpar2, P.Rpar));
    #endregion
    #region Widget

    /// <summary>
    /// CREATE WIDGET TEXT name with an optional default clause.
    /// </summary>
    protected virtual SparkCreateWidget CreateWidget(
                                        Token tkCreate,
                                        Token tkWidget,
                                        Token tkText,
                                        SqlName name,
                                        SqlDefaultClause defaultClause
        ) => new (ToAtom(tkCreate, KW.Create),
                  ToAtom(tkWidget, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Widget),
                  ToAtom(tkText, KW.Text),
                  name,
                  defaultClause);

    /// <summary>
    /// REMOVE WIDGET name.
    /// </summary>
    protected virtual SparkRemoveWidget CreateRemoveWidget(
                                        Token tkRemove,
                                        Token tkWidget,
                                        SqlName name
        ) => new (ToAtom(tkRemove, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Remove),
                  ToAtom(tkWidget, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Widget),
                  name);
    #endregion

    /// <summary>
    /// A query parameter written as a literal between double braces, for example {{ name }}.
    /// </summary>
    protected SparkExpr CreateQueryParameter(
                        Token dblLBrac,
                        SqlLiteral literal,
                        Token dblRBrac
        ) => new SparkQueryParameter(ToAtom(dblLBrac, SP.DoubleLBraces),
                                                  literal,
                                                  ToAtom(dblRBrac, SP.DoubleRBraces));

    /// <summary>
    /// Wraps the single token as a literal of kind ShowCase.
    /// </summary>
    protected SqlLiteral CreateQueryParamBlock(
                         Token tk
        ) => ToAtom(tk, LiteralKind.ShowCase);

    /// <summary>
    /// Same pattern as the overwrite keyword: null token gives null, otherwise the token text is
    /// mapped onto the function-kind enum.
    /// </summary>
    protected SparkFunctionKindKeyword ToFunctionKindKeyword(Token keyword)
    {
        if (keyword is not null)
        {
            string enumName = typeof(SparkFunctionKindKeywords).Name;
            return new(keyword.val, mapper.GetKeyword<SparkFunctionKindKeywords>(keyword, enumName), ref CreateAtomMetadata(keyword));
        }
        return null;
    }
    protected SparkFromOrInKeyword ToFromOrInKeyword(Token keyword)
    {
        if (keyword is not null)
        {
            // The type name passed to the mapper is taken from the node class, while the generic
            // argument is the keyword enum.
            string enumName = typeof(SparkFromOrInKeyword).Name;
            return new SparkFromOrInKeyword(keyword.val, mapper.GetKeyword<FromOrInKeyword>(keyword, enumName), ref CreateAtomMetadata(keyword));
        }
        return null;
    }
    /// <summary>
    /// Pairs the FROM/IN keyword with the schema name for SHOW statements.
    /// </summary>
    protected SparkFromInSchema CreateFromInSchema(SparkFromOrInKeyword kwFromIn, SqlName name)
    {
        return new(kwFromIn, name);
    }
    /// <summary>
    /// LIKE followed by either a name or a literal pattern, held as a two-way choice.
    /// </summary>
    protected SparkLikeSqlNameOrRegex CreateLikeSqlNameOrRegex(Token tkLike, Choice<SqlName, SqlLiteralExpr> value)
    {
        return new(ToAtom(tkLike, KW.Like), value);
    }
    /// <summary>
    /// SHOW [kind] FUNCTIONS [FROM|IN schema] [LIKE pattern]; the kind, schema and pattern parts
    /// arrive already built and may be absent.
    /// </summary>
    protected SparkShowFunctions CreateShowFunctions(
            Token tkS,
            SparkFunctionKindKeyword fK,
            Token tkF,
            SparkFromInSchema fIS,
            SparkLikeSqlNameOrRegex sqlNORx
        )
    {
        return new(ToAtom(tkS, KW.Show), fK, ToAtom(tkF, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Functions), fIS, sqlNORx);
    }
    /// <summary>
    /// SHOW TABLES or VIEWS with the same optional schema and LIKE parts as SHOW FUNCTIONS.
    /// </summary>
    protected SparkShowTablesViews CreateShowTablesViews(Token tkShow,
                                                  SparkTablesViewsKeyword kwTablesViews,
                                                  SparkFromInSchema fromInSchema,
                                                  SparkLikeSqlNameOrRegex sqlNORx
        )
    {
        return new(ToAtom(tkShow, KW.Show), kwTablesViews, fromInSchema, sqlNORx);
    }
    #region SELECT

    /// <summary>
    /// LATERAL followed by a derived table and its table-factor options.
    /// </summary>
    protected virtual SparkLateralTableFactor CreateLateralTableFactor(
                                              Token lateralToken,
                                              SqlExpr derivedTable,
                                              IList<ISqlTableFactorOption> options
    ) => new ( ToAtom(lateralToken, KW.Lateral),
                                                        derivedTable,
                                                        options.ToSeq());
    #endregion

    #region DELETE

    /// <summary>
    /// The optional trailing concat token becomes a node only when present; null otherwise.
    /// </summary>
    private SparkConcatStat CreateConcatStat(Token concat)
    {
        if (concat is not null)
        {
            return new SparkConcatStat(ToAtom(concat));
        }
        return null;
    }
    /// <summary>
    /// DELETE keeps FROM, WHERE and USING clauses as given and appends the optional concat node.
    /// </summary>
    protected virtual SqlDelete CreateDelete(
                                Token delete,
                                SqlFromClause fromClause,
                                SqlWhereClause whereClause,
                                SqlUsing usingClause,
                                Token concat
        ) => new SparkDeleteStatement(ToAtom(delete, KW.Delete),
                                fromClause,
                                whereClause,
                                usingClause,
                                CreateConcatStat(concat));
    #endregion
    #region view
    /// <summary>
    /// Wraps an OWNER TO clause so it can be used as an ALTER VIEW action.
    /// </summary>
    protected virtual SparkAlterViewOwnerTo CreateAlterViewOwnerTo(SqlOwnerTo ownerTo)
    {
        return new(ownerTo);
    }
    #endregion

    #region data_source clause
    /// <summary>
    /// DESC/DESCRIBE [TABLE] [EXTENDED] name with optional partition and column name; the TABLE and
    /// EXTENDED tokens may be missing.
    /// </summary>
    protected virtual SparkDescribeTable CreateDescribeTable(SparkDescOrDescribeKeyword descKw,
                                                              Token tableTk,
                                                              Token extendedTk,
                                                              SqlName name,
                                                              SparkPartitionClause partition,
                                                              SqlName colName)
    {
        return new(descKw, ToAtom(tableTk, KW.Table),
                        ToAtom(extendedTk, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Extended), name, partition, colName);
    }
    /// <summary>
    /// Refresh
    /// </summary>
    protected virtual SparkRefresh CreateRefresh(
                                  Token refresh,
                                  Token table,
                                  SqlName name
                    ) => new(ToAtom(refresh, KW.Refresh),
                             ToAtom(table, KW.Table),
                             name);
    /// <summary>
    /// Lateral View
    /// https://cwiki.apache.org/confluence/display/Hive/LanguageManual+LateralView
    /// </summary>
    protected SparkLateralView CreateLateralView(
                               Token lat,
                               Token vw,
                               Token ot,
                               SqlExpr exp,
                               SqlName nm,
                               IList<SqlAsClause> asCls,
                               IList<Token> commas
                    ) => new(ToAtom(lat, KW.Lateral),
                             ToAtom(vw, KW.View),
                             ot is not null ? Option.New(ToAtom(ot, KW.Outer)) : Option<SqlKeyword>.Empty,
                             exp,
                             Option.New(nm),
                             ToCommaSeq(asCls, commas));
    #endregion
    #region data_source
    /// <summary>
    /// Building the data-source options node also resets the shared IsDataSource flag to false, so
    /// parsing code that reads the flag sees it cleared from here on.
    /// </summary>
    protected virtual SparkDataSourceOptions CreateDataSourceOptions(
                                             SparkUsing usingDataSource,
                                             SparkOptions options
        )
    {
        IsDataSource = false;
        return new SparkDataSourceOptions(usingDataSource, options);
    }
    #endregion

    /// <summary>
    /// Represents an argument made of a left and right expression, such as a key and value in an
    /// option list.
    /// </summary>
    protected virtual SqlArgumentBase CreateBinaryArgument(SqlExpr left, SqlExpr right) => new SparkBinaryArgumentExpr(left, right);

    /// <summary>
    /// OPTIONS keyword followed by its argument list.
    /// </summary>
    protected virtual SparkOptions CreateOptions(
                                  Token options,
                                  SqlArgumentList args
        ) => new(ToAtom(options, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Options), args);
    #region Others

    /// <summary>
    /// Wraps a comment clause so it can appear as an ALTER COLUMN action.
    /// </summary>
    protected SparkAlterColumnComment CreateAlterColumnComment(
                                      SqlCommentClause cmt
        ) => new(cmt);

    /// <summary>
    /// Wraps a comment clause so it can appear as a CREATE DATABASE/SCHEMA option.
    /// </summary>
    protected SparkCreateDbSchemaComment CreateCreateDbSchemaComment(
                                      SqlCommentClause cmt
        ) => new(cmt); // Create schema
    #endregion

    #endregion

    #endregion
    #region Recovery set

    /// <summary>
    /// Tokens that start Spark statements; a new set is built on each read of this property.
    /// </summary>
    protected static FollowSet SparkInitializerTokens => new FollowSet.Builder
    {
        Miberia.AnsiSql.Parser.Tokens._ANALYZE ,
        Miberia.AnsiSql.Parser.Tokens._FROM_ ,
        Miberia.AnsiSql.Parser.Tokens._GET ,
        Miberia.AnsiSql.Parser.Tokens._GRANT ,
        Miberia.AnsiSql.Parser.Tokens._HOLD ,
        Miberia.AnsiSql.Parser.Tokens._INCLUDE ,
        Miberia.AnsiSql.Parser.Tokens._REFRESH ,
        Miberia.AnsiSql.Parser.Tokens._REPLACE ,
        Miberia.AnsiSql.Parser.Tokens._SAVEPOINT ,
        Miberia.AnsiSql.Parser.Tokens._SET ,
        Miberia.AnsiSql.Parser.Tokens._SHOW ,
        Tokens._TBLPROPERTIES
    };

    /// <summary>
    /// Spark starters are joined with the base recovery set, so recovery after optional parts can
    /// also stop at these statement starters.
    /// </summary>
    protected override FollowSet OptionalsLastRecovery => SparkInitializerTokens + base.OptionalsLastRecovery;
    #endregion

    #region Custom parsing

    /// <summary>
    /// Reconoce una sentencia Sql seguida de su punto y coma.
    /// </summary>
    /// <param name="s">Fragmento de la entrada a reconocer.</param>
    /// <param name="follow">Toque terminales que se reiniciar antes</param>
    /// <returns>Orden Sql valido.</returns>
    protected override ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow)
    {
        // The cursor tracks the parser position inside the fragment and supports save, rollback
        // and commit of trial parses.
        var cursor = new CursorForFragment<Token>();
        // Stays 0 if allocation fails, so the final reset then goes to index 0.
        var index = 0;

        // Only when a cursor can be allocated over the fragment is any parsing attempted;
        // otherwise the method goes straight to reset and returns null.
        if (s.MλAlloc(ref cursor))
        {
            // Remembers the starting position so every failure path can rewind to it.
            index = cursor.c.RootIndex;
            // SqlStat        
            cursor.c.Save();

            var cur = cursor.c.CreateFragment();
            // Parses one statement from a fresh fragment at the saved position.
            var stat = Statement(in cur, follow);
            if (stat.MλIsFail())
            {
                // On failure the saved state is restored and control falls through to reset,
                // giving null.
                cursor.c.Rollback();
            }
            else
            {
                // Syncs the cursor to the position reached by the statement parse, then commits it
                // before trying the semicolon.
                cursor.c.Sync();
                cursor.c.Commit();

                var result = stat;
                // Semicolon
                cursor.c.Save();

                cur = cursor.c.CreateFragment();
                // The semicolon parse receives the statement and returns the node that becomes the
                // result.
                var comma = Semicolon(in cur, result);
                if (comma.MλIsFail())
                {
                    // A missing semicolon also ends in reset and null, even though the statement
                    // itself parsed.
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    // The returned statement is the one produced by the semicolon step, not the
                    // bare statement.
                    result = comma;

                    // Pushes the consumed position up to the parent cursor so the caller continues
                    // after the semicolon.
                    cursor.c.SyncParent();
                    // Local function that only returns the captured result.
                    ISqlStatement ToMicrosoft()
                    {
                        return result;
                    }
                    return ToMicrosoft();
                }
            }
        }
        // Rewinds to the starting index on every path that did not return a statement.
        cursor.c.Reset(index);

        return null;
    }
    #endregion
}
