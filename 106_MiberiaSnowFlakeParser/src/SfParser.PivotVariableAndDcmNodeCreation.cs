/*
 * Turns tokens and sub-nodes that the grammar has already matched into Snowflake syntax tree
 * nodes. It covers PIVOT with DEFAULT ON NULL, IDENTIFIER(...) names, SET variable statements, DCM
 * definitions and clauses, raw blocks, project creation, GRANT OWNERSHIP, and semantic table,
 * relationship, dimension and metric lists. Each factory turns raw tokens into atoms with ToAtom,
 * often tagged with the keyword or punctuator expected at that spot. Item lists are paired with
 * their separator tokens through ToCommaSeq, so the source punctuation stays in the tree. Small
 * static helpers collect DCM kind tokens, test tokens for raw and endraw markers or a clause word,
 * and turn a null clause list into an empty sequence.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.SnowFlake.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Operator = Miberia.AnsiSql.AST.Operator;
using SfKeyword = Miberia.SnowFlake.Sql.Ast.Keyword;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Builds the DEFAULT ON NULL ( value ) clause of a pivot; the value expression sits
        /// between the two parenthesis atoms.
        /// </summary>
        protected virtual SfPivotDefaultOnNull CreateSfPivotDefaultOnNull(Token def, Token on, Token nul, Token lpar, SqlExpr value, Token rpar)
        {
            return new SfPivotDefaultOnNull(
                ToAtom(def, Keyword.Default),
                ToAtom(on, Keyword.On),
                ToAtom(nul, Keyword.Null),
                ToAtom(lpar, Punctuator.Lpar),
                value,
                ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Snowflake PIVOT ( agg_fns FOR col IN ( ... ) ).
        /// </summary>
        protected virtual SfPivotOperation CreateSfPivotOperation(Token pivotUnpivot, Token lpar, IList<SqlAggregateExpressionAs> aggregateFunction, IList<Token> commas, SqlPivotForClause forClause, SqlWithAggregateFunctionList withAggregateFunctionList, SfPivotDefaultOnNull defaultOnNull, Token rpar, SqlAsClause asClause, SqlColumnNameList derivedColumnList)
        {
            // The leading token goes through ToPivotUnpivotKeyword rather than a fixed-keyword
            // ToAtom call, so one factory serves both words; the aggregate functions are joined
            // with their comma tokens by ToCommaSeq.
            return new SfPivotOperation(ToPivotUnpivotKeyword(pivotUnpivot), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(aggregateFunction, commas), forClause, withAggregateFunctionList, defaultOnNull, ToAtom(rpar, Punctuator.Rpar), asClause, derivedColumnList);
        }

        /// <summary>
        /// Snowflake identifier function, e.g. IDENTIFIER('db.'||t).
        /// </summary>
        protected virtual SfIdentifierName CreateSfIdentifierName(Token identifier, Token lpar, SqlExpr argument, Token rpar)
        {
            // The argument is kept as an expression node, so a concatenation such as 'db.'||t
            // stays an operator tree and is not resolved to a name here.
            return new SfIdentifierName(ToAtom(identifier, SfKeyword.Identifier), ToAtom(lpar, Punctuator.Lpar), argument, ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Snowflake SET v = expr.
        /// </summary>
        protected virtual SfSetSingleVariable CreateSfSetSingleVariable(Token @set, SqlName name, Token assign, SqlExpr expression)
        {
            // The assignment token is tagged as Operator.Assign; the name and expression pass
            // through unchanged.
            return new SfSetSingleVariable(ToAtom(@set, Keyword.Set), name, ToAtom(assign, Operator.Assign), expression);
        }

        /// <summary>
        /// Snowflake SET (v1, v2, ...) = (expr1, expr2, ...).
        /// </summary>
        protected virtual SfSetMultipleVariables CreateSfSetMultipleVariables(Token @set, Token lpar, IList<SqlName> names, IList<Token> nameCommas, Token rpar, Token assign, Token lpar2, IList<SqlExpr> expressions, IList<Token> exprCommas, Token rpar2)
        {
            // Names and expressions become two separate comma sequences, each with its own commas.
            // Nothing here compares their lengths, so (a, b) = (1) still builds a node.
            return new SfSetMultipleVariables(ToAtom(@set, Keyword.Set), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(names, nameCommas), ToAtom(rpar, Punctuator.Rpar), ToAtom(assign, Operator.Assign), ToAtom(lpar2, Punctuator.Lpar), ToCommaSeq(expressions, exprCommas), ToAtom(rpar2, Punctuator.Rpar));
        }

        /// <summary>
        /// These overloads wrap one, two or three kind tokens in a list, the shape that
        /// CreateDcmDefine takes as its kind argument.
        /// </summary>
        private static List<Token> DcmKinds(Token first) { return new List<Token> { first }; }
        private static List<Token> DcmKinds(Token first, Token second) { return new List<Token> { first, second }; }
        private static List<Token> DcmKinds(Token first, Token second, Token third) { return new List<Token> { first, second, third }; }

        /// <summary>
        /// Returns false for a null token; otherwise the scanner's IsJinjaWord check decides
        /// whether the token text is the "raw" marker.
        /// </summary>
        private static bool IsDcmRawOpen(Token token) { return token != null && Miberia.SnowFlake.Parser.Scanner.IsJinjaWord(token.val, "raw"); }
        /// <summary>
        /// Same test as IsDcmRawOpen, but for the "endraw" marker.
        /// </summary>
        private static bool IsDcmRawClose(Token token) { return token != null && Miberia.SnowFlake.Parser.Scanner.IsJinjaWord(token.val, "endraw"); }
        /// <summary>
        /// Uses an ordinal case-insensitive comparison, so "from" and "FROM" both match the word
        /// "FROM"; a null token gives false.
        /// </summary>
        private static bool IsDcmClauseName(Token token, string word) { return token != null && string.Equals(token.val, word, System.StringComparison.OrdinalIgnoreCase); }

        /// <summary>
        /// Converts each kind token, in order, into an untagged atom. A null list gives an empty
        /// sequence instead of failing in the loop.
        /// </summary>
        private Sequence<SqlIdent> DcmKindAtoms(IList<Token> kinds)
        {
            var list = new List<SqlIdent>();
            if (kinds != null)
            {
                foreach (Token kind in kinds)
                {
                    list.Add(ToAtom(kind));
                }
            }
            return list.ToSeq();
        }

        private static Sequence<SfDcmClause> DcmClauseSeq(IList<SfDcmClause> clauses)
        {
            // A null clause list maps to Sequence.Empty, so callers get an empty sequence rather
            // than null.
            if (clauses == null) { return Sequence<SfDcmClause>.Empty; }
            return clauses.ToSeq();
        }

        /// <summary>
        /// The define token and every kind token use the one-argument ToAtom, with no expected
        /// keyword; a missing clause list becomes empty through DcmClauseSeq.
        /// </summary>
        private SfDcmDefine CreateDcmDefine(Token define, IList<Token> kind, SqlName name, SfDcmSignature signature, IList<SfDcmClause> clauses)
        {
            return new SfDcmDefine(
                ToAtom(define),
                DcmKindAtoms(kind),
                name,
                signature,
                DcmClauseSeq(clauses));
        }

        private SfDcmRawBlock CreateDcmRawBlock(Token open, Token body, Token close)
        {
            // The body token is converted with ToMultiLineAtom and then cast to SqlIdent; if that
            // call ever returns another node type, the cast throws InvalidCastException.
            return new SfDcmRawBlock(ToAtom(open), (SqlIdent)ToMultiLineAtom(body), ToAtom(close));
        }

        /// <summary>
        /// CREATE and PROJECT carry fixed keywords, while the dcm token becomes an untagged atom;
        /// orReplace is passed on as given.
        /// </summary>
        private SfCreateDcmProject CreateDcmProject(Token create, SqlOrReplace orReplace, Token dcm, Token project, SqlName name, IList<SfDcmClause> clauses)
        {
            return new SfCreateDcmProject(
                ToAtom(create, Keyword.Create),
                orReplace,
                ToAtom(dcm),
                ToAtom(project, SfKeyword.Project),
                name,
                DcmClauseSeq(clauses));
        }

        /// <summary>
        /// GRANT, ON, TO and ROLE are tagged with fixed keywords; the ownership token and the
        /// object kind token are untagged atoms. The granted object's name and the role name pass
        /// through.
        /// </summary>
        private SfGrantOwnership CreateGrantOwnership(Token grant, Token ownership, Token on, Token objectKind, SqlName name, Token to, Token role, SqlName roleName)
        {
            return new SfGrantOwnership(
                ToAtom(grant, Keyword.Grant),
                ToAtom(ownership),
                ToAtom(on, Keyword.On),
                ToAtom(objectKind),
                name,
                ToAtom(to, Keyword.To),
                ToAtom(role, Keyword.Role),
                roleName);
        }

        private SfDcmParameters CreateDcmParameters(SqlParameterList parameters)
        {
            // Wraps the already-parsed parameter list unchanged in a DCM node.
            return new SfDcmParameters(parameters);
        }

        /// <summary>
        /// Matches the shape ( name TABLE ( column type ) ): two nested parenthesis pairs, the
        /// outer pair being lpar and rpar2.
        /// </summary>
        private SfDcmMetricParameters CreateDcmMetricParameters(Token lpar, SqlName name, Token table, Token lpar2, SqlName columnName, SqlDataType columnType, Token rpar, Token rpar2)
        {
            return new SfDcmMetricParameters(ToAtom(lpar, Punctuator.Lpar), name, ToAtom(table, Keyword.Table), ToAtom(lpar2, Punctuator.Lpar), columnName, columnType, ToAtom(rpar, Punctuator.Rpar), ToAtom(rpar2, Punctuator.Rpar));
        }

        private SfDcmViewColumns CreateDcmViewColumns(Token lpar, IList<SfDcmViewColumn> columns, IList<Token> commas, Token rpar)
        {
            // The view columns are joined with their commas inside one parenthesis pair.
            return new SfDcmViewColumns(ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(columns, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        private SfDcmViewColumn CreateDcmViewColumn(SqlName name, SfCommentClause comment)
        {
            // Pairs a column name with its comment clause without changing either.
            return new SfDcmViewColumn(name, comment);
        }

        private SfDcmTableColumns CreateDcmTableColumns(Token lpar, IList<SfDcmTableColumn> columns, IList<Token> commas, Token rpar)
        {
            // Same layout as CreateDcmViewColumns, but the items are typed table columns.
            return new SfDcmTableColumns(ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(columns, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        private SfDcmTableColumn CreateDcmTableColumn(SqlName name, SqlDataType dataType, SqlDefaultClause defaultClause, SfCommentClause comment)
        {
            // The data type, default clause and comment clause are stored as given.
            return new SfDcmTableColumn(name, dataType, defaultClause, comment);
        }

        private SfDcmFromClause CreateDcmFromClause(Token from, SqlExpr value)
        {
            // FROM is tagged as a keyword, and any expression may follow it.
            return new SfDcmFromClause(ToAtom(from, Keyword.From), value);
        }

        private SfDcmOnTable CreateDcmOnTable(Token on, Token table, SqlName name)
        {
            // Builds ON TABLE name, with both leading words tagged as fixed keywords.
            return new SfDcmOnTable(ToAtom(on, Keyword.On), ToAtom(table, Keyword.Table), name);
        }

        private SfDcmReturns CreateDcmReturns(SqlReturnsClause returnsClause)
        {
            // Reuses the generic RETURNS clause node inside a DCM wrapper.
            return new SfDcmReturns(returnsClause);
        }

        private SfDcmLanguage CreateDcmLanguage(SqlLanguageClause languageClause)
        {
            // Reuses the generic LANGUAGE clause node inside a DCM wrapper.
            return new SfDcmLanguage(languageClause);
        }

        private SfDcmWord CreateDcmWord(Token word)
        {
            // Wraps a single word token as an untagged atom.
            return new SfDcmWord(ToAtom(word));
        }

        private SfDcmAllowedValues CreateDcmAllowedValues(Token allowedValues, SqlExpr value)
        {
            // The allowed-values token is an untagged atom, followed by one expression.
            return new SfDcmAllowedValues(ToAtom(allowedValues), value);
        }

        private SfDcmTaskDefaults CreateDcmTaskDefaults(Token taskDefaults, Token lpar, IList<SfDcmAssignment> assignments, IList<Token> commas, Token rpar)
        {
            // The task-defaults token is untagged, and the assignments inside the parentheses are
            // comma-separated.
            return new SfDcmTaskDefaults(ToAtom(taskDefaults), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(assignments, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        private SfDcmSemanticTable CreateDcmSemanticTable(SqlName alias, Token asToken, SqlName source, Token primary, Token key, Token lpar, SqlName keyColumn, Token rpar)
        {
            // Matches alias AS source PRIMARY KEY ( column ). The AS token is tagged Keyword.Aas,
            // and only one key column is held.
            return new SfDcmSemanticTable(alias, ToAtom(asToken, Keyword.Aas), source, ToAtom(primary, Keyword.Primary), ToAtom(key, Keyword.Key), ToAtom(lpar, Punctuator.Lpar), keyColumn, ToAtom(rpar, Punctuator.Rpar));
        }

        private SfDcmSemanticTables CreateDcmSemanticTables(Token tables, Token lpar, IList<SfDcmSemanticTable> entries, IList<Token> commas, Token rpar)
        {
            // TABLES is tagged as a keyword, and its entries are comma-separated inside the
            // parentheses.
            return new SfDcmSemanticTables(ToAtom(tables, Keyword.Tables), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(entries, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        private SfDcmSemanticRelationship CreateDcmSemanticRelationship(SqlName name, Token asToken, SqlName leftAlias, Token lpar, SqlName leftColumn, Token rpar, Token references, SqlName rightAlias, Token lpar2, SqlName rightColumn, Token rpar2)
        {
            // Matches name AS left ( column ) REFERENCES right ( column ), with one parenthesized
            // column on each side of REFERENCES.
            return new SfDcmSemanticRelationship(name, ToAtom(asToken, Keyword.Aas), leftAlias, ToAtom(lpar, Punctuator.Lpar), leftColumn, ToAtom(rpar, Punctuator.Rpar), ToAtom(references, Keyword.References), rightAlias, ToAtom(lpar2, Punctuator.Lpar), rightColumn, ToAtom(rpar2, Punctuator.Rpar));
        }

        private SfDcmSemanticRelationships CreateDcmSemanticRelationships(Token relationships, Token lpar, IList<SfDcmSemanticRelationship> items, IList<Token> commas, Token rpar)
        {
            // Unlike TABLES, the relationships token is an untagged atom.
            return new SfDcmSemanticRelationships(ToAtom(relationships), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        private SfDcmSemanticDimension CreateDcmSemanticDimension(SqlName name, Token asToken, SqlName source)
        {
            // Matches name AS source, with the AS token tagged Keyword.Aas.
            return new SfDcmSemanticDimension(name, ToAtom(asToken, Keyword.Aas), source);
        }

        private SfDcmSemanticDimensions CreateDcmSemanticDimensions(Token dimensions, Token lpar, IList<SfDcmSemanticDimension> items, IList<Token> commas, Token rpar)
        {
            // The dimensions token is untagged, and the items are comma-separated inside the
            // parentheses.
            return new SfDcmSemanticDimensions(ToAtom(dimensions), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        private SfDcmSemanticMetric CreateDcmSemanticMetric(SqlName name, Token asToken, Token function, Token lpar, SqlName argument, Token rpar)
        {
            // Matches name AS function ( argument ). The function token is an untagged atom, and
            // the argument is a single name.
            return new SfDcmSemanticMetric(name, ToAtom(asToken, Keyword.Aas), ToAtom(function), ToAtom(lpar, Punctuator.Lpar), argument, ToAtom(rpar, Punctuator.Rpar));
        }

        private SfDcmSemanticMetrics CreateDcmSemanticMetrics(Token metrics, Token lpar, IList<SfDcmSemanticMetric> items, IList<Token> commas, Token rpar)
        {
            // The metrics token is untagged, and the items are comma-separated inside the
            // parentheses.
            return new SfDcmSemanticMetrics(ToAtom(metrics), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        private SfDcmAfter CreateDcmAfter(Token after, SqlName predecessor)
        {
            // AFTER is tagged as a keyword and is followed by the predecessor's name.
            return new SfDcmAfter(ToAtom(after, Keyword.After), predecessor);
        }
    }
}
