/*
 * Builds AST nodes for a SQL dialect out of Coco scanner tokens and subtrees that have already
 * been parsed. Most builders wrap each raw token with ToAtom and a fixed keyword or punctuator,
 * then hand those atoms and the child nodes to a node constructor. The temporal builders add a
 * time option to a DML statement or select that is already built. The COLLECT builders assemble
 * statistics statements from options, targets and separated lists through ToCommaSeq and
 * ToSeparatorSeq. The sample and threshold variants all go through two shared methods with
 * optional parameters, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

using Keyword = Miberia.AnsiSql.AST.Keyword;
using TdKeyword = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        #region CREATE
        protected TdSubstrFunctionSeparator CreateSubstrFunctionSeparator(TdSubstrFunctionSeparatorKeyword s, Zenletia.Parsers.Coco.Token c)
        {
            // The separator is the keyword node s when one was parsed. Otherwise the comma token c
            // is turned into a comma atom, so the node always holds one of the two forms.
            return new TdSubstrFunctionSeparator(s != null ? s : this.ToAtom(c, Punctuator.Comma));
        }

        protected TdTryCast CreateTryCast(Zenletia.Parsers.Coco.Token tc, Zenletia.Parsers.Coco.Token lpar, SqlExpr expr, Zenletia.Parsers.Coco.Token asTk, SqlDataType type, Zenletia.Parsers.Coco.Token rpar)
        {
            // Each token is tied to the keyword or punctuator it must represent. The expression
            // and target type pass through unchanged, in source order.
            return new TdTryCast(
                ToAtom(tc, TdKeyword.TryCast),
                ToAtom(lpar, Punctuator.Lpar),
                expr,
                ToAtom(asTk, Keyword.Aas),
                type,
                ToAtom(rpar, Punctuator.Rpar));
        }

        protected TdUserValueFunction CreateUserValueFunction(Zenletia.Parsers.Coco.Token usr)
        {
            // The single token is stored as the USER keyword atom, with no arguments or
            // parentheses.
            return new TdUserValueFunction(ToAtom(usr, Keyword.User));
        }

        protected TdGeneralSetFunction CreateTDGeneralSetFunction(Zenletia.Parsers.Coco.Token t, Zenletia.Parsers.Coco.Token lpar, SqlSetQuantifier sq, SqlExpr expr, Zenletia.Parsers.Coco.Token rpar)
        {
            // The function name token goes through CreateTdComputationalOperationAlias rather than
            // ToAtom, so that helper decides which name node is stored. The set quantifier sq is
            // passed on as given.
            return new TdGeneralSetFunction(CreateTdComputationalOperationAlias(t),
                ToAtom(lpar, Punctuator.Lpar),
                sq,
                expr,
                ToAtom(rpar, Punctuator.Rpar));
        }

        protected TdPeriodLiteral CreatePeriodLiteral(Zenletia.Parsers.Coco.Token p, SqlExpr l)
        {
            // The period keyword atom is paired with the literal expression l that follows it.
            return new TdPeriodLiteral(ToAtom(p, Keyword.Period), l);
        }

        protected TdHandlerMultipleStatements CreateHandlerMultipleStatements(Zenletia.Parsers.Coco.Token bg,
               IList<ISqlStatement> st,
            Zenletia.Parsers.Coco.Token nd)
        {
            // The parsed statement list is converted with ToSeq and placed between the BEGIN and
            // END atoms.
            return new TdHandlerMultipleStatements(ToAtom(bg, Keyword.Begin), st.ToSeq<ISqlStatement>(), ToAtom(nd, Keyword.End_));
        }

        protected TdConditionHandlerStatement CreateHandlerSingleStatement(ISqlStatement st)
        {
            // Builds a single-statement handler node but returns it as
            // TdConditionHandlerStatement.
            return new TdHandlerSingleStatement(st);
        }

        protected TdAssignmentStat CreateAssignmentStat(Zenletia.Parsers.Coco.Token st, SqlName name, Zenletia.Parsers.Coco.Token eq, SqlExpr expr)
        {
            // Builds SET name = expr, with the equals token stored as the ANSI equals operator
            // atom.
            return new TdAssignmentStat(ToAtom(st, Keyword.Set), name, ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Equals), expr);
        }

        protected virtual ISqlDml CreateDelete(Zenletia.Parsers.Coco.Token delete, TdWithIsolatedLoading withIsolatedLoading, SqlName tableName, SqlFromClause fromClause, Zenletia.Parsers.Coco.Token all, SqlWhereClause whereClause, SqlUsing usingClause, Zenletia.Parsers.Coco.Token user, Zenletia.Parsers.Coco.Token database)
        {
            // The constructor order differs from the parameter order. The database and user atoms
            // come before tableName, and the ALL atom comes last, so a new argument must be placed
            // by the constructor's order, not the parameter list.
            return new TdDelete(ToAtom(delete, Keyword.Delete), withIsolatedLoading, ToAtom(database, Keyword.Database), ToAtom(user, Keyword.User), tableName, fromClause, whereClause, usingClause, ToAtom(all, Keyword.All));
        }
        #endregion

        #region Extension

        protected virtual ISqlTopLevelStatement CreateTemporalDelete(TdTimeOptionValidTime timeOptionValidTime, SqlDelete delete)
        {
            // Pairs the valid-time option with a delete that is already built. The method is
            // virtual so a derived parser can return a different top-level node.
            return new TdTemporalDelete(timeOptionValidTime, delete);
        }

        protected virtual SqlQuery CreateTemporalSelect(
           TdTimeOptionExpression timeOptionExpression,
           SqlSelect select,
           SqlOrderBy orderBy,
           SqlResultOffsetClause resultOffsetClause,
           SqlFetchFirstClause fetchFirstClause)
        {
            // Wraps the select together with its ORDER BY, offset and fetch-first clauses under
            // one time option. It returns a SqlQuery, so the result can stand where any query is
            // expected.
            return new TdTemporalSelect(timeOptionExpression, select, orderBy, resultOffsetClause, fetchFirstClause);
        }

        protected virtual ISqlTopLevelStatement CreateTemporalInsert(TdTimeOptionValidTime timeOptionValidTime, SqlInsertStatement insertStatement)
        {
            // Pairs the valid-time option with an insert statement that is already built.
            return new TdTemporalInsert(timeOptionValidTime, insertStatement);
        }

        protected virtual ISqlTopLevelStatement CreateTemporalUpdate(TdTimeOptionValidTime timeOptionValidTime, SqlUpdateStatement updateStatement)
        {
            // Pairs the valid-time option with an update statement that is already built.
            return new TdTemporalUpdate(timeOptionValidTime, updateStatement);
        }

        protected virtual ISqlTopLevelStatement CreateTemporalMerge(TdTimeOptionValidTime timeOptionValidTime, TdMergeStatement mergeStatement)
        {
            // Pairs the valid-time option with a merge statement that is already built.
            return new TdTemporalMerge(timeOptionValidTime, mergeStatement);
        }

        protected virtual TdTemporalAbort CreateTemporalAbort(TdTimeOptionExpression timeOptionExpression, TdAbort abort)
        {
            // Unlike the DML wrappers, this one takes the general time option expression rather
            // than only a valid-time option.
            return new TdTemporalAbort(timeOptionExpression, abort);
        }

        TdPrimaryIndex CreatePrimaryIndex(Zenletia.Parsers.Coco.Token comma, Zenletia.Parsers.Coco.Token unique, Zenletia.Parsers.Coco.Token primary, Zenletia.Parsers.Coco.Token index, SqlName name, TdMultipleColumns multipleColumns)
        {
            // The leading comma comes first among the parameters but last in the constructor. The
            // UNIQUE, PRIMARY and INDEX atoms come before the name and columns.
            return new TdPrimaryIndex(ToAtom(unique, Keyword.Unique), ToAtom(primary, Keyword.Primary), ToAtom(index, Keyword.Index), name, multipleColumns, ToAtom(comma, Punctuator.Comma));
        }

        TdNoPrimaryIndex CreateNoPrimaryIndex(Zenletia.Parsers.Coco.Token comma, Zenletia.Parsers.Coco.Token n, Zenletia.Parsers.Coco.Token p, Zenletia.Parsers.Coco.Token i)
        {
            // Keeps NO, PRIMARY and INDEX as separate atoms, plus the comma, in constructor order.
            return new TdNoPrimaryIndex(ToAtom(n, Keyword.No), ToAtom(p, Keyword.Primary), ToAtom(i, Keyword.Index), ToAtom(comma, Punctuator.Comma));
        }

        TdPrimaryAMP CreatePrimaryAMP(Zenletia.Parsers.Coco.Token comma, Zenletia.Parsers.Coco.Token primary, Zenletia.Parsers.Coco.Token amp, Zenletia.Parsers.Coco.Token index, SqlName name, TdMultipleColumns multipleColumns)
        {
            // Follows the same layout as CreatePrimaryIndex, with the AMP keyword in the slot
            // UNIQUE takes there.
            return new TdPrimaryAMP(ToAtom(primary, Keyword.Primary), ToAtom(amp, TdKeyword.AMP), ToAtom(index, Keyword.Index), name, multipleColumns, ToAtom(comma, Punctuator.Comma));
        }

        TdStatisticsKeyword CreateStatisticsKeyword(Zenletia.Parsers.Coco.Token statistics)
        {
            // Wraps the token as the STATISTICS keyword atom.
            return new TdStatisticsKeyword(ToAtom(statistics, TdKeyword.Statistics));
        }

        TdCollect CreateCollect(Zenletia.Parsers.Coco.Token collect, Zenletia.Parsers.Coco.Token summary, TdStatisticsStat statisticsStat, TdCollectUsing collectUsing, IList<TdCollectExpr> collectExprs, IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token on, TdTemporary temporary, TdCollectFromOption collectFromOption)
        {
            // This overload puts the parsed expression list in the slot before ON and an empty
            // comma sequence in the slot after the temporary node. The node therefore records that
            // the list was written before ON.
            return new TdCollect(ToAtom(collect, Keyword.Collect),
                                 ToAtom(summary, TdKeyword.Summary),
                                 statisticsStat,
                                 collectUsing,
                                 ToCommaSeq(collectExprs, commas),
                                 ToAtom(on, Keyword.On),
                                 temporary,
                                 ToCommaSeq(new List<TdCollectExpr>(), new List<Zenletia.Parsers.Coco.Token>()),
                                 collectFromOption);
        }

        TdCollect CreateCollect(Zenletia.Parsers.Coco.Token collect, Zenletia.Parsers.Coco.Token summary, TdStatisticsStat statisticsStat, TdCollectUsing collectUsing, Zenletia.Parsers.Coco.Token on, TdTemporary temporary, IList<TdCollectExpr> collectExprs, IList<Zenletia.Parsers.Coco.Token> commas, TdCollectFromOption collectFromOption)
        {
            // This mirror overload puts an empty sequence before ON and the parsed list after the
            // temporary node. The two overloads are told apart by where the IList parameters sit
            // relative to the on token.
            return new TdCollect(ToAtom(collect, Keyword.Collect),
                                  ToAtom(summary, TdKeyword.Summary),
                                  statisticsStat,
                                  collectUsing,
                                    ToCommaSeq<TdCollectExpr>(new List<TdCollectExpr>(), new List<Zenletia.Parsers.Coco.Token>()),
                                  ToAtom(on, Keyword.On),
                                  temporary,
                                  ToCommaSeq(collectExprs, commas),
                                  collectFromOption);
        }

        TdCollectStatisticsAlternateOptimizerForm CreateCollectStatisticsAlternateOptimizerForm(Zenletia.Parsers.Coco.Token cl, Zenletia.Parsers.Coco.Token sum, TdStatisticsStat stat, TdCollectUsing cu, Zenletia.Parsers.Coco.Token on, Zenletia.Parsers.Coco.Token tov, SqlName sqn, TdCollectExpr ce, TdCollectFromOption fromOption)
        {
            // The form holds one collect expression ce and one name sqn rather than a list. The
            // tov token goes through CreateTdTemporaryVolatileKeyword, so that helper picks the
            // keyword node.
            return new TdCollectStatisticsAlternateOptimizerForm(ToAtom(cl, Keyword.Collect),
                                                                ToAtom(sum, TdKeyword.Summary),
                                                                stat,
                                                                cu,
                                                                ToAtom(on, Keyword.On),
                                                                CreateTdTemporaryVolatileKeyword(tov),
                                                                sqn,
                                                                ce,
                                                                fromOption);
        }

        TdCollectColumn CreateCollectColumn(Zenletia.Parsers.Coco.Token colu, TdCollectColumnOptions co)
        {
            // Pairs the COLUMN atom with its parsed column options.
            return new TdCollectColumn(ToAtom(colu, Keyword.Column), co);
        }

        TdCollectIndex CreateCollectIndex(Zenletia.Parsers.Coco.Token unique, Zenletia.Parsers.Coco.Token index, SqlName name)
        {
            // The UNIQUE and INDEX atoms come before the index name.
            return new TdCollectIndex(ToAtom(unique, Keyword.Unique), ToAtom(index, Keyword.Index), name);
        }

        TdCollectIndexDefinition CreateCollectIndexDefinition(TdIndexDefinition indexDefinition)
        {
            // Wraps an index definition that is already parsed as a collect target.
            return new TdCollectIndexDefinition(indexDefinition);
        }

        TdCollectColumnAsStatistics CreateCollectColumnAsStatistics(Zenletia.Parsers.Coco.Token aas, SqlName name)
        {
            // Stores AS and the statistics name that follows it.
            return new TdCollectColumnAsStatistics(ToAtom(aas, Keyword.Aas), name);
        }

        TdCollectUsing CreateCollectUsing(Zenletia.Parsers.Coco.Token u, IList<TdCollectUsingOptions> collectUsingOptions, IList<Zenletia.Parsers.Coco.Token> ands)
        {
            // The USING options are separated by AND tokens, not commas. ToSeparatorSeq pairs each
            // option with the following AND, turning every AND token into a keyword node through
            // ToAndKeyword.
            return new TdCollectUsing(ToAtom(u, Keyword.Using), ToSeparatorSeq(collectUsingOptions, ands, ToAndKeyword));
        }

        TdExplainClause CreateExplainClause(Zenletia.Parsers.Coco.Token tkexplain, ISqlStatement statement)
        {
            // Stores the EXPLAIN keyword atom ahead of the statement it applies to.
            return new TdExplainClause(ToAtom(tkexplain, Keyword.Explain), statement);
        }

        TdCollectFromOption CreateCollectFromOption(Zenletia.Parsers.Coco.Token from, TdTemporary tableOrIndex, TdCollectColumn collectColumn)
        {
            // The FROM atom comes before the source table or index node and the column target.
            return new TdCollectFromOption(ToAtom(from, Keyword.From), tableOrIndex, collectColumn);
        }

        TdForCurrent CreateForCurrent(Zenletia.Parsers.Coco.Token @for, Zenletia.Parsers.Coco.Token current)
        {
            // Stores FOR and CURRENT as two separate keyword atoms.
            return new TdForCurrent(ToAtom(@for, Keyword.For), ToAtom(current, Keyword.Current));
        }

        TdCollectUsingSampleOption CreateCollectUsingSampleOption(Zenletia.Parsers.Coco.Token sample, Zenletia.Parsers.Coco.Token system = null, Zenletia.Parsers.Coco.Token no = null, Zenletia.Parsers.Coco.Token number = null, Zenletia.Parsers.Coco.Token percent = null, TdForCurrent forCurrent = null)
        {
            // Sample is the only required token, so it is the first parameter, yet it is the third
            // constructor argument after system and no. The null check on number keeps ToLiteral
            // from being called when no number was parsed, and that slot then stays null.
            return new TdCollectUsingSampleOption(ToAtom(system, Keyword.System),
                                                  ToAtom(no, Keyword.No),
                                                  ToAtom(sample, TdKeyword.Sample),
                                                  number == null ? null : ToAtom(number, ToLiteral(number)),
                                                  ToAtom(percent, Keyword.Percent),
                                                  forCurrent);
        }

        TdCollectUsingSampleOption CreateCollectUsingSample(Zenletia.Parsers.Coco.Token system, Zenletia.Parsers.Coco.Token sample, TdForCurrent forCurrent)
        {
            // Fills only system besides sample and forCurrent, leaving number and percent null.
            return CreateCollectUsingSampleOption(sample, system, forCurrent: forCurrent);
        }

        TdCollectUsingSampleOption CreateCollectUsingNoSample(Zenletia.Parsers.Coco.Token no, Zenletia.Parsers.Coco.Token sample, TdForCurrent forCurrent)
        {
            // Named arguments fill the no slot and leave system, number and percent at null.
            return CreateCollectUsingSampleOption(sample, no: no, forCurrent: forCurrent);
        }

        TdCollectUsingSampleOption CreateCollectUsingSamplePercent(Zenletia.Parsers.Coco.Token sample, Zenletia.Parsers.Coco.Token number, Zenletia.Parsers.Coco.Token percent, TdForCurrent forCurrent)
        {
            // For SAMPLE 10 PERCENT, the number token 10 and the percent token are filled, while
            // system and no stay null.
            return CreateCollectUsingSampleOption(sample, number: number, percent: percent, forCurrent: forCurrent);
        }

        TdCollectUsingThresholdOption CreateCollectUsingThresholdOption(Zenletia.Parsers.Coco.Token threshold, Zenletia.Parsers.Coco.Token system = null, Zenletia.Parsers.Coco.Token no = null, Zenletia.Parsers.Coco.Token number = null, Zenletia.Parsers.Coco.Token daysOrPercent = null, TdForCurrent forCurrent = null)
        {
            // The days-or-percent token goes through CreateDaysOrPercentKeyword instead of ToAtom
            // with a fixed keyword, so that helper chooses the keyword node.
            var keyDaysOrPercent = CreateDaysOrPercentKeyword(daysOrPercent);
            // The layout matches the sample option, with the threshold atom in the sample slot.
            // The same null guard keeps ToLiteral off a missing number.
            return new TdCollectUsingThresholdOption(
                                                  ToAtom(system, Keyword.System),
                                                  ToAtom(no, Keyword.No),
                                                  ToAtom(threshold, TdKeyword.Threshold),
                                                  number == null ? null : ToAtom(number, ToLiteral(number)),
                                                  keyDaysOrPercent,
                                                  forCurrent);
        }
        #endregion
    }
}
