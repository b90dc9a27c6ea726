/*
 * These OraParser factory methods turn scanned tokens and sub-nodes the parser has already built
 * into Oracle AST nodes for partitioning, SELECT statements, analytic functions, table references
 * and JSON_TABLE columns. Single tokens become atoms through ToAtom, each paired with the keyword
 * or punctuator it is expected to be. Token lists that come with their separating commas go
 * through ToCommaSeq, and plain lists go through ToSeq. Keywords that can take several spellings
 * are resolved through the shared mapper against an enum. Some builders return default when an
 * optional part is missing, and CreateSelect falls back to the base SqlParser factory.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Miberia.Ora.Sql.Ast;
using KeywordNames = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Builds PARTITION BY ( ... ), where the partition expressions and the comma tokens
        /// between them are merged into a single comma-separated sequence.
        /// </summary>
        protected virtual OraQueryPartitionClause CreateQueryPartitionClause(Token pat, Token by, Token lpar, IList<SqlExpr> items, IList<Token> commas, Token rpar)
        {
            return new OraQueryPartitionClause(ToAtom(pat, Miberia.AnsiSql.AST.Keyword.Partition), ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), 
                ToCommaSeq(items, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
        /// <summary>
        /// The declared return type is SqlSearchOderName, but the node is always an
        /// OraSearchOderName, and ToAscDescKeyword converts the optional ASC/DESC token.
        /// </summary>
        protected virtual SqlSearchOderName CreateSearchElement(SqlName cAlias, Token AscDesc, SqlNullsFirstLast nfl)
        {
            return new OraSearchOderName(cAlias, ToAscDescKeyword(AscDesc), nfl); 
        }
        //
        // Summary:
        //     Creates a new SqlCycleClause.
        //
        // Returns:
        //     A new instance of SqlCycleClause.
        protected virtual SqlCycleClause CreateCycleClause(Token cycle, IList<SqlName> columnNames, IList<Token> commas, Token set, SqlName cycleMarkColumn, Token to, SqlExpr cycleMarkValue, Token tkdef, SqlExpr nonCyclemarkvalue)
        {
            // This overload takes no arguments for the last two parameters of the base
            // CreateCycleClause, so it passes null for both and leaves the rest of the node to the
            // base builder.
            return base.CreateCycleClause(cycle, columnNames, commas, set, cycleMarkColumn, to, cycleMarkValue, tkdef, nonCyclemarkvalue, null, null);
        }

        //
        // Summary:
        //     Creates a new SqlSelect instance.
        //
        // Returns:
        //     A new instance of SqlSelect.
        protected virtual SqlSelect CreateSelect(Token tkselect, SqlSelectBody so, SqlOrderBy obc, SqlResultOffsetClause rs, SqlFetchFirstClause ft, SqlForUpdate forUpdate)
        {
            // The Oracle node is needed only for FOR UPDATE, so a query without it stays a plain
            // base SqlSelect.
            if (forUpdate == null)
            {
                return base.CreateSelect(tkselect, so, obc, rs, ft);
            }
            else
            {
                return new OraSelect(ToAtom(tkselect, Miberia.AnsiSql.AST.Keyword.Select), so, obc, rs, ft, forUpdate);
            }
        }

        /// <summary>
        /// The leading start options and the trailing clauses become plain sequences, while the
        /// select list expr0 is paired with its commas0 separators.
        /// </summary>
        protected virtual OraSelectBody CreateSelectBody(IList<ISqlSelectBodyStartOption> selectBodyStart, IList<SqlExpr> expr0, IList<Token> commas0, IList<SqlSelectBodyClause> selectBodyClauses)
        {
            return new OraSelectBody(selectBodyStart.ToSeq(), ToCommaSeq(expr0, commas0), selectBodyClauses.ToSeq());
        }

        protected virtual OraRowLimitingClause CreateRowLimitingClause(SqlResultOffsetClause resultOffsetClause, SqlFetchFirstClause fetchFirstClause)
        {
            // When both OFFSET and FETCH FIRST are absent, default is returned, so the caller gets
            // no clause instead of an empty one. If only one is present, the other field is null.
            if (resultOffsetClause == null && fetchFirstClause == null)
                return default;
            return new OraRowLimitingClause(resultOffsetClause, fetchFirstClause);
        }

        /// <summary>
        /// Combines an aggregate keyword with its parenthesised argument, an optional set
        /// quantifier and an optional OVER analytic clause.
        /// </summary>
        protected virtual SqlGeneralSetFunction CreateOraGeneralSetFunction(Token aggregateFunctionKeyword, Token lpar, SqlSetQuantifier setQuantifier, SqlExpr expr, Token rpar, OraOverAnalyticClause overAnalyticClause)
        {
            return new OraGeneralSetFunction(ToAggregateFuncKeyword(aggregateFunctionKeyword), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), setQuantifier, expr, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), overAnalyticClause);
        }
        /// <summary>
        /// Unlike ToAtom, this keeps the raw token text (token.val) together with the
        /// AggregateFuncKeywords value the mapper finds for it, and passes the enum type's name to
        /// the mapper along with the token. A null token gives default.
        /// </summary>
        OraAggregateFuncKeyword ToAggregateFuncKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(AggregateFuncKeywords).Name;

                return new OraAggregateFuncKeyword(token.val, mapper.GetKeyword<AggregateFuncKeywords>(token, typeName), ref CreateAtomMetadata(token));
            }

            return default;
        }

        protected virtual OraOverAnalyticClause CreateOverAnalyticClause(Token over, Token lpar, OraAnalyticClause analyC, Token rpar)
        {
            return new OraOverAnalyticClause(ToAtom(over, Miberia.AnsiSql.AST.Keyword.Over), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), analyC, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Window names or partitions are joined with their commas, and the ORDER BY with its
        /// windowing part is attached as a single node.
        /// </summary>
        protected virtual OraAnalyticClause CreateAnalyticClause(IList<OraWindowNameOrPartition> windowNameOrPartitions, IList<Token> commas, OraOrderByClauseWithWindowingClause orderByClauseWithWindowingClause)
        {
            return new OraAnalyticClause(ToCommaSeq(windowNameOrPartitions, commas), orderByClauseWithWindowingClause);
        }

        protected virtual OraWindowNameOrPartition CreateWindowNameOrPartition(SqlName ident, SqlWindowPartitionClause windPartC)
        {
            // If ident is set, the choice holds the window name and windPartC is ignored.
            // Otherwise it holds windPartC, even when that is null too.
            return new OraWindowNameOrPartition(ident != null ? ((Choice<SqlName, SqlWindowPartitionClause>)ident) : windPartC);
        }
        protected virtual OraOrderByClauseWithWindowingClause CreateOrderByClauseWithWindowingClause(SqlOrderBy orderBy, SqlWindowFrameClause windowFrameClause)
        {
            return new OraOrderByClauseWithWindowingClause(orderBy, windowFrameClause);
        }
        protected virtual SqlExpr CreateFirstOrLastFunction(SqlExpr generalSetFunction, Token keep, Token lpar, Token denseRank, Token firstOrLastKeyword, SqlOrderBy orderBy, Token rpar, OraOverWindowPartitionClause overWindowPartitionClause)
        {
            // generalSetFunction is declared as SqlExpr but is cast to SqlGeneralSetFunction, so
            // passing any other expression type throws InvalidCastException. The FIRST/LAST
            // keyword is resolved through ToFirstOrLastKeyword and not through ToAtom.
            return new OraFirstOrLastFunction((SqlGeneralSetFunction)generalSetFunction, ToAtom(keep, Miberia.AnsiSql.AST.Keyword.Keep), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToAtom(denseRank, Miberia.AnsiSql.AST.Keyword.Dense_Rank), ToFirstOrLastKeyword(firstOrLastKeyword), orderBy, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), overWindowPartitionClause);
        }
        protected virtual OraOverWindowPartitionClause CreateOverPartitionClause(Token over, Token lpar, SqlWindowPartitionClause windowPartitionClause, Token rpar)
        {
            return new OraOverWindowPartitionClause(ToAtom(over, Miberia.AnsiSql.AST.Keyword.Over), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), windowPartitionClause, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));                                    
        }

        /// <summary>
        /// Same pattern as ToAggregateFuncKeyword, but mapped against the FirstOrLast enum. A null
        /// token yields default.
        /// </summary>
        OraFirstOrLastKeyword ToFirstOrLastKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(FirstOrLast).Name;

                return new OraFirstOrLastKeyword(token.val, mapper.GetKeyword<FirstOrLast>(token, typeName), ref CreateAtomMetadata(token));
            }

            return default;
        }

        /// <summary>
        /// Wraps a named object together with the table-factor options that follow it, such as an
        /// alias.
        /// </summary>
        protected virtual OraNameObjectReference CreateNameObjectReference(SqlName name, IList<ISqlTableFactorOption> options)
        {
            return new OraNameObjectReference(name, options.ToSeq());
        }

        /// <summary>
        /// LATERAL ( subquery ) keeps an optional restriction clause sq inside the parentheses and
        /// the table-factor options after them.
        /// </summary>
        protected virtual OraLateralSubquery CreateLateralSubquery(Token lat, Token lpar, SqlSubQuery sb, OraSubQueryRestrictionClause sq, Token rpar, IList<ISqlTableFactorOption> options)
        {
            return new OraLateralSubquery(ToAtom(lat, Miberia.AnsiSql.AST.Keyword.Lateral), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), sb, sq, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), options.ToSeq());
        }

        protected virtual OraOnlyTableReference CreateOnlyQueryTableExpression(Token onl, Token lpar, SqlTableFactor qte, Token rpar, IList<ISqlTableFactorOption> options)
        {
            return new OraOnlyTableReference(ToAtom(onl, Miberia.AnsiSql.AST.Keyword.Only), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), qte, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), options.ToSeq());
        }        
                
        /// <summary>
        /// Resolves an INCLUDE or EXCLUDE token through the mapper against the IncludeOrExclude
        /// enum, keeping the raw text. A null token yields default.
        /// </summary>
        OraIncludeOrExcludeKeyword ToIncludeOrExcludeKeyword(Token token)
        {
            if (token != null)
            {
                string typeName = typeof(IncludeOrExclude).Name;

                return new OraIncludeOrExcludeKeyword(token.val, mapper.GetKeyword<IncludeOrExclude>(token, typeName), ref CreateAtomMetadata(token));
            }

            return default;
        }
        /// <summary>
        /// Has the same KEEP ( DENSE_RANK FIRST|LAST ORDER BY ... ) layout as
        /// CreateFirstOrLastFunction but without the leading aggregate, and it is public, unlike
        /// most builders here.
        /// </summary>
        public virtual OraKeepDenseRank CreateKeepDenseRank(Token keep, Token lpar, Token denseRnk, Token keyw, SqlOrderBy ob, Token rpar, OraOverWindowPartitionClause opc)
        { 
            return new OraKeepDenseRank(ToAtom(keep, Miberia.AnsiSql.AST.Keyword.Keep), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToAtom(denseRnk, Miberia.AnsiSql.AST.Keyword.Dense_Rank), ToFirstOrLastKeyword(keyw), ob, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), opc);
        }
        public virtual OraOverAvWindowClause CreateOverAvWindowClause(Token ovr, Token lpar, OraAvWindowClause awc, Token rpar)
        {
            return new OraOverAvWindowClause(ToAtom(ovr, Miberia.AnsiSql.AST.Keyword.Over), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), awc, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The modified token is wrapped as Keyword.Modifies, and the directory, location,
        /// access-parameter and reject-limit parts are passed through unchanged.
        /// </summary>
        protected virtual OraModifiedExternalTable CreateModifiedExternalTable(Token external, Token modified, Token lpar, OraDefaultDirectory defaultDirectory, OraDirectoryLocation directoryLocation, OraModifiedExternalAccessParameters modifiedExternalAccessParameters, OraRejectLimitValue rejectLimitValue, Token rpar)
        {
            return new OraModifiedExternalTable(ToAtom(external, Miberia.AnsiSql.AST.Keyword.External), ToAtom(modified, Miberia.AnsiSql.AST.Keyword.Modifies), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), defaultDirectory, directoryLocation, modifiedExternalAccessParameters, rejectLimitValue, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual SqlJsonTableRegularColumnDefinition CreateOraJsonRegularColumnDefinitions(SqlName nm, SqlDataType typ, Token tk, Token path, SqlLiteralExpr exp, IList<SqlJsonTableBehavior> tcb)
        {
            // A missing token or a TRUNCATE token produces a value column, and any other token
            // produces an exists column. For example, with tk null ToAtom gets null and an
            // OraJsonValueColumn is built. With an EXISTS token the else branch is taken.
            if (tk is null || tk is not null && tk.kind.Equals(Tokens._TRUNCATE))
            {
                return new OraJsonValueColumn(nm, typ, ToAtom(tk, KeywordNames.Truncate), ToAtom(path, Miberia.AnsiSql.AST.Keyword.Path), exp, tcb.ToSeq());
            }
            else
            {
                // In this branch tk is known to be non-null and not TRUNCATE, and it is wrapped as
                // the EXISTS keyword whatever its actual kind.
                return new OraJsonExistsColumn(nm, typ, ToAtom(tk, Miberia.AnsiSql.AST.Keyword.Exists), ToAtom(path, Miberia.AnsiSql.AST.Keyword.Path), exp, tcb.ToSeq());
            }
        }

        /// <summary>
        /// tk is wrapped as TRUNCATE, and the FORMAT JSON input clause fj and the wrapper behavior
        /// wc go between it and PATH.
        /// </summary>
        protected virtual OraJsonQueryColumn CreateJsonQueryColumn(SqlName nm, SqlDataType typ, Token tk, SqlJsonInputClause fj, SqlJsonColumnWrapperBehavior wc, Token path, SqlLiteralExpr exp, IList<SqlJsonTableBehavior> tcb)
        {
            return new OraJsonQueryColumn(nm, typ, ToAtom(tk, KeywordNames.Truncate), fj, wc, ToAtom(path, Miberia.AnsiSql.AST.Keyword.Path), exp, tcb.ToSeq());
        }

        /// <summary>
        /// Collects the behaviors that come before the COLUMNS clause into a sequence and pairs
        /// them with that clause.
        /// </summary>
        protected virtual SqlJsonTableColumnsContainer CreateOraJsonTableColumnsValue(IList<SqlJsonTableBehavior> jteb, SqlJsonTableColumnsClause clms)
        {
            return new OraJsonTableColumnsValue(jteb.ToSeq(), clms);
        }

        /// <summary>
        /// TRUE and FALSE behavior starts each wrap a single keyword atom.
        /// </summary>
        protected virtual SqlJsonTableBehaviorStart CreateTrueBehavior(Token tk)
        {
            return new OraTrueBehavior(ToAtom(tk, Miberia.AnsiSql.AST.Keyword.True));
        }

        protected virtual SqlJsonTableBehaviorStart CreateFalseBehavior(Token tk)
        {
            return new OraFalseBehavior(ToAtom(tk, Miberia.AnsiSql.AST.Keyword.False));
        }         
        /// <summary>
        /// Unlike CreateOraJsonRegularColumnDefinitions, this builder makes no choice based on the
        /// token and always builds an exists column with tk as EXISTS.
        /// </summary>
        protected virtual OraJsonExistsColumn CreateJsonExistsColumn(SqlName nm, SqlDataType typ, Token tk, Token path, SqlLiteralExpr exp, IList<SqlJsonTableBehavior> tcb)
        {
            return new OraJsonExistsColumn(nm, typ, ToAtom(tk, Miberia.AnsiSql.AST.Keyword.Exists), ToAtom(path, Miberia.AnsiSql.AST.Keyword.Path), exp, tcb.ToSeq());
        }

        /// <summary>
        /// Always builds a value column and treats tk as the optional TRUNCATE keyword.
        /// </summary>
        protected virtual OraJsonValueColumn CreateJsonValueColumn(SqlName nm, SqlDataType typ, Token tk, Token path, SqlLiteralExpr exp, IList<SqlJsonTableBehavior> tcb)
        {
            return new OraJsonValueColumn(nm, typ, ToAtom(tk, KeywordNames.Truncate), ToAtom(path, Miberia.AnsiSql.AST.Keyword.Path), exp, tcb.ToSeq());
        }

    }
}
