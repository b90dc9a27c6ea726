/*
 * Turns tokens and already built sub-nodes from the parser into PostgreSQL syntax-tree nodes for
 * tablespace and access-method changes, ANALYZE, attribute and value alter actions, CREATE
 * AGGREGATE and a few query forms. Each factory wraps keyword and punctuation tokens into atoms
 * with ToAtom. It converts lists with ToSeq or ToCommaSeq and passes finished child nodes through
 * unchanged. Words from a closed set go through the To…Keyword helpers, which look the token up in
 * the shared mapper under the group type's name and attach metadata from CreateAtomMetadata. The
 * query factories build a Pg node only when a Pg-only clause is present; otherwise they hand off
 * to the shorter overload.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.Pg.Sql.KeywordMapping;

using _SqlKeyword_ = Miberia.AnsiSql.AST.Keyword;
using _PgKeyword_ = Miberia.Pg.Sql.Ast.Keyword;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// The target name is wrapped by ToReferencedName rather than stored as given, and the
        /// action list becomes a sequence with ToSeq, so the node never keeps the parser's mutable
        /// list.
        /// </summary>
        protected virtual PgAlterViewTablespaceStatement CreateAlterMaterializedViewTablespaceStatement(Token tkAlter, Token tkMaterialized, Token tkView, Token tkAll, Token tkIn, Token tkTablespace, SqlIfNotExists ifNotExists, SqlName name, PgOwnedByName owned, IList<ISqlAlterStatementAction> alterAction)
        {
            return new PgAlterViewTablespaceStatement(ToAtom(tkAlter, _SqlKeyword_.Alter), ToAtom(tkMaterialized, _SqlKeyword_.Materialized), ToAtom(tkView, _SqlKeyword_.View), ToAtom(tkAll, _SqlKeyword_.All), ToAtom(tkIn, _SqlKeyword_.In), ToAtom(tkTablespace, _SqlKeyword_.Tablespace), ifNotExists, ToReferencedName(name), owned, alterAction.ToSeq());
        }

        /// <summary>
        /// Builds a PgAlterTableSetTablespace node, the same node type used for tables. Consumers
        /// therefore see one shape for SET TABLESPACE whatever object is altered.
        /// </summary>
        protected virtual ISqlAlterStatementAction CreateAlterViewSetTablespace(Token tkset, Token tktablespace, SqlName newTablespace, PgNoWait noWait)
        {
            return new PgAlterTableSetTablespace(ToAtom(tkset, _SqlKeyword_.Set), ToAtom(tktablespace, _SqlKeyword_.Tablespace), newTablespace, noWait);
        }

        protected virtual PgAlterTableAccessMethod CreateAlterTableAccessMethod(Token tkSet, PgCommentOnAccess accessMethod, PgWithClause with)
        {
            return new PgAlterTableAccessMethod(ToAtom(tkSet, _SqlKeyword_.Set), accessMethod, with);
        }

        protected virtual PgAnalyzeStatement CreateAnalyzeStatement(Token token, IList<IPgAnalyzeOption> options, IList<IPgAnalyzeTableColumn> tableColumns)
        {
            // The leading token goes through ToAnalyzeOrAnalyse, which keeps the token's own text.
            // Either accepted spelling of the keyword can therefore be written back as it was
            // read.
            return new PgAnalyzeStatement(ToAnalyzeOrAnalyse(token), options.ToSeq(), tableColumns.ToSeq());
        }

        protected virtual IPgAnalyzeTableColumn CreateAnalyzeTableColumn(SqlName name, SqlColumnNameList tableColumns)
        {
            return new PgAnalyzeTableColumn(name, tableColumns);
        }

        protected virtual IPgAnalyzeOption CreateAnalyzeSpecification(Token lpar, IList<IPgAnalyzeOption> options, IList<Token> commas, Token rpar)
        {
            // ToCommaSeq builds one separated list from the option nodes and the comma tokens
            // between them. For three options the parser supplies two commas.
            return new PgAnalyzeSpecification(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq<IPgAnalyzeOption>(options, commas),
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual IPgAnalyzeOption CreateAnalyzeSkipLocked(Token tkSkip_locked)
        {
            // Pg-specific keywords such as SKIP_LOCKED and VERBOSE come from the Pg keyword set
            // and are passed to ToAtom with false as the third argument. The ANSI keywords
            // elsewhere in this file omit that argument.
            return new PgAnalyzeSkipLocked(ToAtom(tkSkip_locked, _PgKeyword_.Skip_locked, false));
        }

        protected virtual IPgAnalyzeOption CreateVerbose(Token tkVerbose)
        {
            return new PgAnalyzeVerbose(ToAtom(tkVerbose, _PgKeyword_.Verbose, false));
        }

        protected virtual PgAnalyseOrAnalyzeKeyword ToAnalyzeOrAnalyse(Token tk)
        {
            // A missing token yields a null keyword node, so callers can pass an optional token
            // straight through.
            if (tk == null)
                return null;
            // The group name is the simple type name of the keyword group and is handed to
            // mapper.GetKeyword together with the group type.
            var grpname = typeof(PgAnalyseOrAnalyzeKeywords).Name;
            AtomMetadata metadata;
            // CreateAtomMetadata fills the local through out and returns it by ref. The
            // constructor therefore receives the metadata built from this token.
            return new PgAnalyseOrAnalyzeKeyword(tk.val, mapper.GetKeyword<PgAnalyseOrAnalyzeKeywords>(tk, grpname), ref CreateAtomMetadata(tk, out metadata));
        }

        protected virtual PgSetData CreateSetData(Token tkSet, Token tkData)
        {
            return new PgSetData(ToAtom(tkSet, _SqlKeyword_.Set), ToAtom(tkData, _SqlKeyword_.Data));
        }

        protected virtual ISqlAlterStatementAction CreateAddAttributeElement(Token tkAlter, Token tkAttr, SqlName name, PgSetData setData, Token tkType, SqlDataType typeSpecification, SqlCollate coll, Token token)
        {
            // The trailing token is optional and becomes a cascade/restrict keyword via
            // ToCascadeRestrictKeyword. SET DATA and COLLATE arrive as finished nodes and may be
            // null when absent.
            return new PgAlterAttributeElement(ToAtom(tkAlter, _SqlKeyword_.Alter), ToAtom(tkAttr, _SqlKeyword_.Attribute), name, setData, ToAtom(tkType, _SqlKeyword_.Type), typeSpecification, coll, ToCascadeRestrictKeyword(token));
        }

        protected virtual ISqlAlterStatementAction CreateAddValue(Token tkAdd, Token tkValue, SqlIfNotExists ifExists, SqlExpr expression, PgAfterOrBeforeStatement afterOrBefore)
        {
            // The position clause is built separately by CreateAfterOrBefore and stored as given.
            return new PgAddValue(ToAtom(tkAdd, _SqlKeyword_.Add), ToAtom(tkValue, _SqlKeyword_.Value), ifExists, expression, afterOrBefore);
        }

        protected virtual ISqlAlterStatementAction CreateRenameAttributeTo(Token tkRename, Token tkAttribute, SqlName oldName, Token tkTo, SqlName newName, Token token)
        {
            // As in the attribute alter action, the trailing cascade/restrict token is converted
            // here, not by the caller.
            return new PgRenameAttributeTo(ToAtom(tkRename, _SqlKeyword_.Rename), ToAtom(tkAttribute, _SqlKeyword_.Attribute), oldName, ToAtom(tkTo, _SqlKeyword_.To), newName, ToCascadeRestrictKeyword(token));
        }

        protected virtual ISqlAlterStatementAction CreateRenameValue(Token tkRename, Token tkValue, SqlExpr oldExpression, Token tkTo, SqlExpr newExpression)
        {
            // Old and new values are expressions, not names, unlike the attribute rename above.
            return new PgRenameValue(ToAtom(tkRename, _SqlKeyword_.Rename), ToAtom(tkValue, _SqlKeyword_.Value), oldExpression, ToAtom(tkTo, _SqlKeyword_.To), newExpression);
        }

        protected virtual PgAfterOrBeforeStatement CreateAfterOrBefore(Token token, SqlExpr expression)
        {
            // The keyword token may be either of the two words in PgAfterOrBeforeKeywords.
            // ToAfterOrBeforeKeyword records which one it is.
            return new PgAfterOrBeforeStatement(ToAfterOrBeforeKeyword(token), expression);
        }

        protected PgAfterOrBeforeKeyword ToAfterOrBeforeKeyword(Token alias)
        {
            // Same null rule as the other To…Keyword helpers: a null token gives a null node
            // rather than an exception.
            if (alias == null)
                return null;
            var grpname = typeof(PgAfterOrBeforeKeywords).Name;
            AtomMetadata metadata;
            return new PgAfterOrBeforeKeyword(alias.val, mapper.GetKeyword<PgAfterOrBeforeKeywords>(alias, grpname), ref CreateAtomMetadata(alias, out metadata));
        }

        /// <summary>
        /// Each operand side is a Choice between a data type and a keyword, and the operator itself
        /// a Choice between a name and an operator. All of these are stored without conversion.
        /// </summary>
        protected PgCommentOnOperatorFunction CreateCommentOnOperatorFunction(Token tkOperator, Choice<SqlName, PgOperator> objectName, Token lpar, Choice<SqlDataType, SqlKeyword> leftType, Token comma, Choice<SqlDataType, SqlKeyword> rightToken, Token rpar)
        {
            return new PgCommentOnOperatorFunction(ToAtom(tkOperator, _PgKeyword_.Operator, false), objectName, ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), leftType, ToAtom(comma, Miberia.AnsiSql.AST.Punctuator.Comma), rightToken, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual SqlTimestampLiteral CreateTimestampLiteral(Token tsp, SqlWithWithoutTimeZone wtz, SqlLiteral l)
        {
            // Returns the Pg subtype while the declared result stays SqlTimestampLiteral, so
            // callers that expect the ANSI literal still accept it.
            return new PgTimestampLiteral(ToAtom(tsp, _SqlKeyword_.Timestamp), wtz, l);
        }
        
        protected virtual SqlDataDefinitionLanguage CreateCreateAggregateStatement(Token tkCreate, SqlOrReplace orReplace, Token tkAggregate, SqlName name, PgAggregateArgumentListClause argumentList, PgAggregateOptionClause option)
        {
            // The AGGREGATE keyword comes from the Pg keyword set, while CREATE comes from the
            // ANSI set.
            return new PgCreateAggregateStatement(ToAtom(tkCreate, _SqlKeyword_.Create), orReplace, ToAtom(tkAggregate, _PgKeyword_.Aggregate, false), name, argumentList, option);
        }

        protected virtual PgAggregateArgumentListClause CreateAggregateArgumentListClause(Token lpar, IList<PgAggregateArgument> args, IList<Token> commas, PgAggregateOrderBy orderBy, Token rpar)
        {
            // The optional ORDER BY part sits inside the parentheses and is stored between the
            // argument list and the closing parenthesis. It may be null.
            return new PgAggregateArgumentListClause(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq<PgAggregateArgument>(args, commas), orderBy,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual PgAggregateArgument CreateAggregateArgument(Token token, SqlName name, SqlDataType type)
        {
            // The mode token is optional; when it is null ToInOrVariadicKeyword returns null and
            // the argument has no mode.
            return new PgAggregateArgument(ToInOrVariadicKeyword(token), name, type);
        }
        
        protected virtual PgAggregateOrderBy CreateAggregateOrderBy(Token tkOrder, Token tkBy, IList<PgAggregateArgument> args, IList<Token> commas )
        {
            // The ORDER BY list uses the same argument node type as the main argument list and is
            // built with the same comma pairing.
            return new PgAggregateOrderBy(ToAtom(tkOrder, _SqlKeyword_.Order), ToAtom(tkBy, _SqlKeyword_.By), ToCommaSeq(args, commas));
        }

        protected virtual PgAggregateOptionClause CreateAggregateOptionClause(Token lpar, IList<IPgAggregateOption> args, IList<Token> commas, Token rpar)
        {
            return new PgAggregateOptionClause(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(args, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual IPgAggregateOption CreateAggregateExpressionOption(PgAggregateOptionKeyword token, Token tkEquals, Choice<SqlExpr, PgOperator> option)
        {
            // The value is a Choice between an expression and an operator. The equals sign is
            // typed as the Pg Equal operator, not as punctuation.
            return new PgAggregateExpressionOption(token, ToAtom(tkEquals, Miberia.Pg.Sql.Ast.Operator.Equal), option);
        }

        protected virtual IPgAggregateOption CreateAggregateTypeOption(PgAggregateOptionKeyword token, Token tkEquals, SqlDataType type)
        {
            return new PgAggregateTypeOption(token, ToAtom(tkEquals, Miberia.Pg.Sql.Ast.Operator.Equal), type);
        }

        protected virtual IPgAggregateOption CreateAggregateNameOption(PgAggregateOptionKeyword token, Token tkEquals, SqlName name)
        {
            return new PgAggregateNameOption(token, ToAtom(tkEquals, Miberia.Pg.Sql.Ast.Operator.Equal), name);
        }

        protected virtual IPgAggregateOption CreateAggregateParallelOption(Token token, Token tkEquals, PgParallelKeyword parallelOption)
        {
            // Unlike the sibling option factories, this one takes the raw option-name token and
            // converts it here with ToAggregateOptionKeyword.
            return new PgAggregateParallelOption(ToAggregateOptionKeyword(token), ToAtom(tkEquals, Miberia.Pg.Sql.Ast.Operator.Equal), parallelOption);
        }

        protected virtual IPgAggregateOption CreateAggregateFinalFuncModifyOption(PgAggregateOptionKeyword token, Token tkEquals, PgFinalFuncModifyKeyword finalFuncModifyOption)
        {
            return new PgAggregateFinalFuncModifyOption(token, ToAtom(tkEquals, Miberia.Pg.Sql.Ast.Operator.Equal), finalFuncModifyOption);
        }

        protected virtual IPgAggregateOption CreateAggregateOption(PgAggregateOptionKeyword token, Token tkEqual)
        {
            // Holds only the option keyword and equals token, with no value.
            return new PgAggregateOption(token, ToAtom(tkEqual, Miberia.Pg.Sql.Ast.Operator.Equal));
        }

        protected virtual PgAggregateOptionKeyword CreateAggregateOptionKeyword(Token token)
        {
            // The three Create…Keyword wrappers are virtual and delegate to the non-virtual To…
            // helpers. A subclass can therefore change keyword creation at these points.
            return ToAggregateOptionKeyword(token);
        }

        protected virtual PgParallelKeyword CreateAggregateParallelOptionKeyword(Token token)
        {
            return ToAggregateParallelOptionKeyword(token);
        }

        protected virtual PgFinalFuncModifyKeyword CreateAggregateFinalFuncModifyOptionKeyword(Token token)
        {
            return ToAggregateFinalFuncModifyOptionKeyword(token);
        }

        protected PgInOrVariadicKeyword ToInOrVariadicKeyword(Token alias)
        {
            if (alias == null)
                return null;
            var grpname = typeof(PgInOrVariadicKeywords).Name;
            AtomMetadata metadata;
            return new PgInOrVariadicKeyword(alias.val, mapper.GetKeyword<PgInOrVariadicKeywords>(alias, grpname), ref CreateAtomMetadata(alias, out metadata));
        }

        protected PgAggregateOptionKeyword ToAggregateOptionKeyword(Token alias)
        {
            if (alias == null)
                return null;
            var grpname = typeof(PgAggregateOptionKeywords).Name;
            AtomMetadata metadata;
            return new PgAggregateOptionKeyword(alias.val, mapper.GetKeyword<PgAggregateOptionKeywords>(alias, grpname), ref CreateAtomMetadata(alias, out metadata));
        }

        protected PgParallelKeyword ToAggregateParallelOptionKeyword(Token alias)
        {
            if (alias == null)
                return null;
            var grpname = typeof(PgParallelKeywords).Name;
            AtomMetadata metadata;
            // The result names the chosen parallel mode and is later used as the value of
            // CreateAggregateParallelOption.
            return new PgParallelKeyword(alias.val, mapper.GetKeyword<PgParallelKeywords>(alias, grpname), ref CreateAtomMetadata(alias, out metadata));
        }

        protected PgFinalFuncModifyKeyword ToAggregateFinalFuncModifyOptionKeyword(Token alias)
        {
            if (alias == null)
                return null;
            var grpname = typeof(PgFinalFuncModifyKeywords).Name;
            AtomMetadata metadata;
            // Produces the value keyword that CreateAggregateFinalFuncModifyOption stores after
            // the equals sign.
            return new PgFinalFuncModifyKeyword(alias.val, mapper.GetKeyword<PgFinalFuncModifyKeywords>(alias, grpname), ref CreateAtomMetadata(alias, out metadata));
        }

        protected virtual SqlSelectExpr CreateSelectExpr(Token lpar, ISqlSetQuery expr, Token rpar, SqlOrderBy orderBy)
        {
            // An ORDER BY written after the closing parenthesis requires the Pg node; without one
            // the three-argument overload builds the ordinary node.
            if (orderBy != null)
            {
                return new PgSelectExpr(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), expr, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), orderBy);
            }
            return CreateSelectExpr(lpar, expr, rpar);
        }

        protected virtual SqlSetQuery CreateNestedQuery(Token lpar, ISqlQuery select, SqlOrderBy orderBy, SqlResultOffsetClause ro, SqlFetchFirstClause fft, Token rpar, SqlOrderBy orderBy2)
        {
            // orderBy2 is the ORDER BY following the closing parenthesis, separate from orderBy
            // inside it. Only when orderBy2 is present is a PgNestedQuery built; otherwise the
            // six-argument overload is used with all other parts unchanged.
            if (orderBy2 != null)
            {
                return new PgNestedQuery(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), select, orderBy, ro, fft,
                    ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), orderBy2);
            }
            return CreateNestedQuery(lpar, select, orderBy, ro, fft, rpar);
        }
        protected virtual SqlExprByQuery CreatePgExprByQuery(Token startTk, SqlSubQuery subQuery, SqlAsClause asClause)
        {
            // An AS clause after the subquery needs the Pg node, whose start keyword comes from
            // ToByQueryKeyword. With no AS clause CreateExprByQuery gets only the token and the
            // subquery.
            if (asClause != null)
            {
                return new PgExprByQuery(ToByQueryKeyword(startTk), subQuery, asClause);
            }
            return CreateExprByQuery(startTk, subQuery);
        }

        protected PgWhenClause CreateWhenClause(Token tkWhen, SqlExpr expr)
        {
            // Not virtual, so subclasses cannot replace how WHEN clauses are built.
            return new PgWhenClause(ToAtom(tkWhen, _SqlKeyword_.When), expr);
        }

    }
}
