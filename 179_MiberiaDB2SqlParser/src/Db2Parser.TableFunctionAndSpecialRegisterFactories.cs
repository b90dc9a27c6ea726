/*
 * Builds DB2-specific syntax tree nodes: table functions with cardinality clauses, options such as
 * skip rows or trim blanks, partition options, VALUES clauses, and CURRENT special registers. Each
 * factory takes the tokens and sub-nodes that a parse rule has collected. It turns each token into
 * an atom tagged with the keyword or punctuator it stands for, then passes everything to one node
 * constructor. Comma-separated items are paired with their separator tokens through ToCommaSeq,
 * and option lists become sequences through ToSeq. Most factories are virtual, so a subclass can
 * change the node type produced.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : SqlParser
    {
        /// <summary>
        /// The option token becomes a REQUIREQUOTES atom and the mode goes through
        /// CreateOnOffModeKeyword, the same helper the strict-numeric, time, truncate-string and
        /// boolean-predicate factories use.
        /// </summary>
        protected virtual Db2RequiredQuotesOption CreateRequireQuotesOption(Token tk, Token mode)
        {
            return new Db2RequiredQuotesOption(ToAtom(tk, Db2Keyword.REQUIREQUOTES), CreateOnOffModeKeyword(mode));
        }

        /// <summary>
        /// Unlike the other option factories, the node gets only the keyword built by
        /// CreateSkipRowsKeyword, with no separate mode or value argument.
        /// </summary>
        protected virtual Db2SkipRowsOption CreateSkipRowsOption(Token tk)
        {
            return (new Db2SkipRowsOption(CreateSkipRowsKeyword(tk)));
        }

        /// <summary>
        /// The buffer size arrives as an already-parsed expression, so no numeric check happens
        /// here and the value is stored as given.
        /// </summary>
        protected virtual Db2SocketBufSizeOption CreateSocketBufSizeOption(Token tk, SqlExpr literal)
        {
            return new Db2SocketBufSizeOption(ToAtom(tk, Db2Keyword.SOCKETBUFSIZE), literal);
        }

        protected virtual Db2StrictNumericOption CreateStrictNumericOption(Token tk, Token mode)
        {
            return new Db2StrictNumericOption(ToAtom(tk, Db2Keyword.STRICTNUMERIC), CreateOnOffModeKeyword(mode));
        }

        /// <summary>
        /// One node type covers both options named in the method, and the node from
        /// CreateTimeRoundNanosTimeExtraZerosKeyword carries which keyword was written.
        /// </summary>
        protected virtual Db2TimeRoundNanosOrTimeExtraZerosOption CreateTimeRoundNanosOrTimeExtraZerosOption(Token tk, Token mode)
        {
            return new Db2TimeRoundNanosOrTimeExtraZerosOption(CreateTimeRoundNanosTimeExtraZerosKeyword(tk), CreateOnOffModeKeyword(mode));
        }

        /// <summary>
        /// The mode here is not on/off: it goes through CreateLeadingTrailingBothNoneKeyword.
        /// </summary>
        protected virtual Db2TrimBlanksOption CreateTrimBlanksOption(Token tk, Token mode)
        {
            return (new Db2TrimBlanksOption(ToAtom(tk, Db2Keyword.TRIMBLANKS), CreateLeadingTrailingBothNoneKeyword(mode)));
        }

        /// <summary>
        /// Assembles TABLE ( function-expression cardinality ) followed by table-factor options.
        /// The cardinality clause sits inside the parentheses next to the function expression, and
        /// the options keep their given order in the sequence.
        /// </summary>
        protected virtual Db2TableFunctionReference CreateTableFunctionReference(Token tktable,
            Token lpar,
            Db2TableFunctionExpr functionexpr,
            Db2CardinalityClause cardinalityclause,
            Token rpar,
            IList<ISqlTableFactorOption> options)
        {
            var funcTableRef = new Db2TableFunctionReference(ToAtom(tktable, Keyword.Table), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), functionexpr, cardinalityclause, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), options.ToSeq());
            return funcTableRef;
        }

        /// <summary>
        /// Represents CARDINALITY MULTIPLIER followed by a signed numeric literal, so a sign
        /// written before the number stays part of the literal node.
        /// </summary>
        protected virtual Db2CardinalityClause CreateCardinalityClause(Token cardinality,
         Token multiplier,
         SqlSignedNumericLiteral signedNumericLiteral)
        {
            return new Db2CardinalityClause(ToAtom(cardinality, Db2Keyword.CARDINALITY), ToAtom(multiplier, Db2Keyword.MULTIPLIER), signedNumericLiteral);
        }

        /// <summary>
        /// Arguments and the commas between them are kept together by ToCommaSeq, so for f(a, b)
        /// the lists hold two expressions and one comma.
        /// </summary>
        protected virtual Db2TableFunctionExpr CreateTableFunctionExpr(
         SqlName functionName,
         Token lpar,
         IList<SqlExpr> expr,
         IList<Token> c,
         Token rpar)
        {
            return new Db2TableFunctionExpr(functionName, ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(expr, c), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Pairs a column name expression with its declared type, as an element of the column list
        /// built below.
        /// </summary>
        protected virtual Db2Column CreateTypedColumn(SqlExpr colName, SqlDataType colType)
        {
            Db2Column typedCol = new Db2Column(colName, colType);
            return typedCol;
        }

        /// <summary>
        /// Wraps typed columns in parentheses, and the result is the column list that
        /// CreateAsCorrelationName accepts.
        /// </summary>
        protected virtual Db2ColumnList CreateColumList(Token lpar, IList<Db2Column> cols, IList<Token> comma, Token rpar)
        {
            Db2ColumnList l = new Db2ColumnList(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(cols, comma), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
            return l;
        }

        /// <summary>
        /// Returns the DB2 delete node under the general SqlDelete type. It carries DB2 parts such
        /// as included columns, a SET clause and a USING clause alongside FROM and WHERE.
        /// </summary>
        protected virtual SqlDelete CreateDelete(Token tkdelete, SqlFromClause fromClause, SqlAsCorrelationName correlationClause,
                                                 Db2IncludeColumns includeColumns, SqlUpdateSetClause updateSetClause,
                                                 SqlWhereClause whereClause, IList<SqlUpdateOption> deleteOptions, SqlUsing usingClause)
        {
            return (new Db2DeleteStatement(ToAtom(tkdelete, Keyword.Delete),
            fromClause,
            correlationClause,
            includeColumns,
            updateSetClause,
            whereClause,
            deleteOptions.ToSeq(),
            usingClause));
        }

        /// <summary>
        /// Wraps a standard date-time value function in a DB2 node without adding any token of its
        /// own.
        /// </summary>
        protected virtual SqlExpr CreateDateTimeExpression(SqlDateTimeValueFunction dateTime)
        {
            return (new Db2DateTimeExpression(dateTime));
        }

        /// <summary>
        /// The partition argument is built beforehand and is only placed between the two
        /// parenthesis atoms after PARTITION.
        /// </summary>
        protected virtual Db2PartitionOption CreatePartitionOption(Token partition,
            Token lpar,
            Db2PartitionArgument arg,
            Token rpar)
        {
            return new Db2PartitionOption(ToAtom(partition, Keyword.Partition), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), arg, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Represents the ALL form of a partition argument as a single atom.
        /// </summary>
        protected virtual Db2AllArgument CreateAllArgument(Token all)
        {
            return new Db2AllArgument(ToAtom(all, Keyword.All));
        }

        /// <summary>
        /// Holds a range written as start TO end, for example 1 TO 4 gives init 1 and final 4. No
        /// ordering between the bounds is checked here.
        /// </summary>
        protected virtual Db2NToNArgument CreateNToNAgument(SqlExpr init, Token to, SqlExpr final)
        {
            return new Db2NToNArgument(init, ToAtom(to, Keyword.To), final);
        }

        /// <summary>
        /// A comma list without parentheses: for 1, 2, 3 there are three items and two commas.
        /// </summary>
        protected virtual Db2PartitionList CreatePartitionList(IList<SqlExpr> items, IList<Token> commas)
        {
            return new Db2PartitionList(ToCommaSeq(items, commas));
        }

        /// <summary>
        /// Differs from CreateCardinalityClause: there is no MULTIPLIER keyword, and the value is
        /// any expression rather than a signed literal.
        /// </summary>
        protected virtual Db2CardinalityOption CreateCardinalityOption(Token cardinality,
            SqlExpr literal)
        {
            return new Db2CardinalityOption(ToAtom(cardinality, Db2Keyword.CARDINALITY), literal);
        }

        protected virtual Db2ContainerOption CreateContainerOption(SqlFunctionExpr func)
        {
            return new Db2ContainerOption(func);
        }

        /// <summary>
        /// The keyword comes from CreateTruncStringKeyword, and the mode from the shared on/off
        /// helper.
        /// </summary>
        protected virtual Db2TruncStringTrucateStringOption CreateTruncStringOption(Token keyword, Token mode)
        {
            return new Db2TruncStringTrucateStringOption(CreateTruncStringKeyword(keyword), CreateOnOffModeKeyword(mode));
        }

        /// <summary>
        /// The CURRENT SERVER special register becomes an expression node, so it can appear
        /// wherever an expression is accepted.
        /// </summary>
        protected virtual SqlExpr CreateCurrentServerExpr(Token tkcurrent, Token tkserver)
        {
            return new Db2CurrentServerExpr(ToAtom(tkcurrent, Keyword.Current), ToAtom(tkserver, Keyword.Server));
        }

        /// <summary>
        /// Not virtual. Without a column list it defers to the base two-argument version, so a
        /// plain AS name keeps the standard node, and only AS name (columns) produces the DB2 node.
        /// </summary>
        protected SqlAsCorrelationName CreateAsCorrelationName(Token aas, SqlName id, Db2ColumnList columnsName)
        {
            if (columnsName == null)
            {
                return base.CreateAsCorrelationName(aas, id);
            }

            var corrNameAndColums = new Db2AsCorrelationName(ToAtom(aas, Keyword.Aas), id, columnsName);
            return corrNameAndColums;
        }

        /// <summary>
        /// The truth value after IS [NOT] goes through the on/off mode helper rather than a
        /// dedicated boolean keyword.
        /// </summary>
        protected virtual SqlExpr CreateBooleanPredicate(SqlExpr expr, Token tkis, Token tknot, Token tk)
        {
            return new Db2BooleanPredicate(expr, ToAtom(tkis, Keyword.Is), ToAtom(tknot, Keyword.Not), CreateOnOffModeKeyword(tk));

        }

        /// <summary>
        /// Each row is a parenthesized comma list: VALUES (1, 2), (3, 4) gives two rows of two
        /// items each.
        /// </summary>
        protected virtual Db2ValuesRow CreateDb2ValuesRow(Token lpar, IList<SqlExpr> items, IList<Token> commas, Token rpar)
        {
            return new Db2ValuesRow(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Rows are joined with their own commas, one for two rows, and the INTO part is passed
        /// through unchanged.
        /// </summary>
        protected virtual Db2ValuesClause CreateDb2ValuesClause(Token values, IList<Db2ValuesRow> items, IList<Token> commas, SqlInto intoClause)
        {
            return new Db2ValuesClause(ToAtom(values, Keyword.Values), ToCommaSeq(items, commas), intoClause);
        }

        /// <summary>
        /// The concatenation operator token is tagged with the DB2 CONCAT keyword, between the left
        /// and right operands.
        /// </summary>
        protected virtual SqlExpr CreateConcatExpr(SqlExpr left, Token tkconcat, SqlExpr right)
        {
            return new Db2ConcatExpr(left, ToAtom(tkconcat, Db2Keyword.CONCAT), right);
        }

        protected virtual Db2NestedTableExpression CreateNestedTableExpression(
            Token tktable,
            SqlSubQuery selectQuery,
            SqlAsCorrelationName asCorrelationName)
        {
            // With no correlation name the option sequence is empty rather than holding a null
            // entry; otherwise it holds exactly that one correlation name.
            Sequence<ISqlTableFactorOption> options = asCorrelationName == null ? Sequence.Create<ISqlTableFactorOption>() : Sequence.Create<ISqlTableFactorOption>(asCorrelationName);
            return new Db2NestedTableExpression(ToAtom(tktable, Keyword.Table), selectQuery, options);

        }

        protected virtual Db2AnchoredDataType CreateAnchoredDataType(Token tkanchor,
            Token tkdata,
            Token tktype,
            Token tkto,
            Token tkrow,
            Token tkof,
            SqlName name)
        {
            // Maps seven inputs to ANCHOR DATA TYPE TO ROW OF name, turning each keyword token
            // into an atom in that order.
            return new Db2AnchoredDataType(ToAtom(tkanchor, Db2Keyword.ANCHOR), ToAtom(tkdata, Keyword.Data), ToAtom(tktype, Keyword.Type),
                ToAtom(tkto, Keyword.To), ToAtom(tkrow, Keyword.Row), ToAtom(tkof, Keyword.Of), name);
        }

        /// <summary>
        /// Not virtual. Returns the DB2 parameter declaration node under the general declaration
        /// type.
        /// </summary>
        protected SqlParameterDeclarationValue CreateParameterDeclarationValue(SqlBaseParameterMode md, SqlName id, SqlDataType tp, SqlDefaultClause defaultClause)
        {
            return new Db2ParameterDeclarationValue(md, id, tp, defaultClause);
        }

        protected virtual Db2CurrentDbpartitionnum CreateCurrentDbpartitionnum(Token tkcurrent, Token tk)
        {
            return new Db2CurrentDbpartitionnum(ToAtom(tkcurrent, Keyword.Current), ToAtom(tk, Db2Keyword.DBPARTITIONNUM));
        }

        private Db2ClientKeywordValue CreateClientKeywordValueAST(Token token)
        {
            // A null token yields null, so an absent value passes through as null.
            if (token != null)
            {
                // The mapper receives the token and the name of the ClientKeyword type. The node
                // keeps the raw token text next to the mapped keyword and metadata from
                // CreateAtomMetadata, whose out result is discarded.
                string keyKind = typeof(DB2.Sql.Ast.ClientKeyword).Name;
                return new Db2ClientKeywordValue(token.val, mapper.GetKeyword<DB2.Sql.Ast.ClientKeyword>(token, keyKind), ref CreateAtomMetadata(token, out var _));
            }

            return null;
        }

        protected virtual Db2ClientKeyword CreateClientKeyword(Token tkc, Token tk)
        {
            // The value after CLIENT is null when the value token is null, because the helper
            // above returns null for it.
            return new Db2ClientKeyword(ToAtom(tkc, Db2Keyword.CLIENT), CreateClientKeywordValueAST(tk));
        }

        /// <summary>
        /// Same pattern as CreateClientKeywordValueAST, but mapped against CurrentClientKeyword.
        /// </summary>
        private Db2CurrentClientKeywordValue CreateCurrentClientKeywordValueAST(Token token)
        {
            if (token != null)
            {
                string keyKind = typeof(DB2.Sql.Ast.CurrentClientKeyword).Name;
                return new Db2CurrentClientKeywordValue(token.val, mapper.GetKeyword<DB2.Sql.Ast.CurrentClientKeyword>(token, keyKind), ref CreateAtomMetadata(token, out var _));
            }

            return null;
        }


        /// <summary>
        /// Private factory for DECLARE TYPE name AS data-type, with each keyword token wrapped as
        /// an atom.
        /// </summary>
        private Db2TypeDeclaration CreateTypeDeclaration(Token declare,
         Token type,
         SqlName typeName,
         Token @as,
         SqlDataType dataType)
        {
            return new Db2TypeDeclaration(
                ToAtom(declare, Keyword.Declare),
                ToAtom(type, Keyword.Type),
                typeName,
                ToAtom(@as, Keyword.Aas),
                dataType);
        }

        /// <summary>
        /// A null value token gives a null value node after the CURRENT atom.
        /// </summary>
        protected virtual Db2CurrentClientKeyword CreateCurrentClientKeyword(Token tkcurrent, Token tk)
        {
            return new Db2CurrentClientKeyword(ToAtom(tkcurrent, Keyword.Current), CreateCurrentClientKeywordValueAST(tk));
        }

        /// <summary>
        /// CURRENT and DECFLOAT come from the standard keyword set, while ROUNDING and MODE come
        /// from the DB2 set.
        /// </summary>
        protected virtual Db2CurrentDecfloatRoundingMode CreateCurrentDecfloatRoundingMode(Token tkcurrent, Token tkdecfloat, Token tkrounding, Token tkmode)
        {
            return new Db2CurrentDecfloatRoundingMode(ToAtom(tkcurrent, Keyword.Current),
                                        ToAtom(tkdecfloat, Keyword.Decfloat),
                                        ToAtom(tkrounding, Db2Keyword.ROUNDING),
                                        ToAtom(tkmode,
                                        Db2Keyword.MODE));
        }

        protected virtual Db2CurrentDefaultTransformGroup CreateCurrentDefaultTransformGroup(Token tkcurrent, Token tkdefault, Token tktransform, Token tkgroup)
        {
            return new Db2CurrentDefaultTransformGroup(ToAtom(tkcurrent, Keyword.Current), ToAtom(tkdefault, Keyword.Default), ToAtom(tktransform, Keyword.Transform),
                ToAtom(tkgroup, Keyword.Group));
        }

        protected virtual Db2CurrentDegree CreateCurrentDegree(Token tkcurrent, Token tkdegree)
        {
            return new Db2CurrentDegree(ToAtom(tkcurrent, Keyword.Current), ToAtom(tkdegree, Db2Keyword.DEGREE));
        }

        protected virtual Db2CurrentExplainMode CreateCurrentExplainMode(Token tkcurrent, Token tkexplain, Token tkmode)
        {
            return new Db2CurrentExplainMode(ToAtom(tkcurrent, Keyword.Current), ToAtom(tkexplain, Db2Keyword.EXPLAIN), ToAtom(tkmode, Db2Keyword.MODE));
        }

        /// <summary>
        /// Builds CURRENT, MODE and SNAPSHOT atoms in that order from its three tokens.
        /// </summary>
        protected virtual Db2CurrentExplainSnapshot CreateCurrentExplainSnapshot(Token tkcurrent, Token tkmode, Token tksnapshot)
        {
            return new Db2CurrentExplainSnapshot(ToAtom(tkcurrent, Keyword.Current), ToAtom(tkmode, Db2Keyword.MODE), ToAtom(tksnapshot, Db2Keyword.SNAPSHOT));
        }

        protected virtual Db2CurrentFederatedAsynchrony CreateCurrentFederatedAsynchrony(Token tkcurrent, Token tkfederated, Token tkasynchrony)
        {
            return new Db2CurrentFederatedAsynchrony(ToAtom(tkcurrent, Keyword.Current), ToAtom(tkfederated, Db2Keyword.FEDERATED), ToAtom(tkasynchrony, Db2Keyword.ASYNCHRONY));
        }

        protected virtual Db2CurrentImplicitXmlparseOption CreateCurrentImplicitXmlparseOption(Token tkcurrent, Token tkimplicit, Token tkxmlparse, Token tkoption)
        {
            // IMPLICIT and XMLPARSE come from the DB2 keyword set, and the final token uses the
            // standard Option_ keyword.
            return new Db2CurrentImplicitXmlparseOption(ToAtom(tkcurrent, Keyword.Current), ToAtom(tkimplicit, Db2Keyword.IMPLICIT), ToAtom(tkxmlparse, Db2Keyword.XMLPARSE), ToAtom(tkoption, Keyword.Option_));
        }

        protected virtual Db2CurrentIsolation CreateCurrentIsolation(Token tkcurrent, Token tkisolation)
        {
            // ISOLATION comes from the standard keyword set, unlike DEGREE in CreateCurrentDegree.
            return new Db2CurrentIsolation(ToAtom(tkcurrent, Keyword.Current), ToAtom(tkisolation, Keyword.Isolation));
        }
    }
}
