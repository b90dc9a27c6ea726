/*
 * Factory methods that turn matched tokens and already-built subtrees into DB2 syntax-tree nodes.
 * They cover comparison conditions, XML schema validation, continue handlers, table factors, row
 * change expressions and searched update statements with their options. Most methods wrap each raw
 * token as an atom tagged with a keyword, punctuator or operator kind through the ToAtom
 * overloads, pass child nodes through unchanged, and pair item lists with their separator tokens
 * through ToCommaSeq or ToSeq. The methods keep no state of their own; the larger factories expect
 * their parts to come from the smaller ones here, such as keyword atoms from the UriLocation and
 * TimestampToken helpers.
 */
namespace Miberia.DB2.Sql.Parser;

using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;

public partial class Db2Parser : SqlParser
{
  // 635) <condition> ::= <expression> ( <=C )
    protected virtual SqlExpr CreateLTEQC(SqlExpr l, Zenletia.Parsers.Coco.Token tk, Zenletia.Parsers.Coco.Token qua, SqlExpr r)
    {
        // The comparison token becomes an atom tagged with the DB2 operator kind LTEQC, and the
        // quantifier token goes through ToQuantified. Both operand expressions are stored
        // unchanged on either side, so the node keeps the source order left, operator, quantifier,
        // right.
        return new Db2LtEqC(l, ToAtom(tk, Ast.Operator.LTEQC), this.ToQuantified(qua), r);
    }

    // 636) <condition> ::= <expression> ( >=B )
    protected virtual SqlExpr CreateGTEQB(SqlExpr l, Zenletia.Parsers.Coco.Token tk, Zenletia.Parsers.Coco.Token qua, SqlExpr r)
    {
        // Same shape as CreateLTEQC; only the operator kind (GTEQB) and the node type differ, so
        // the two cannot be confused later.
        return new Db2GtEqB(l, ToAtom(tk, Ast.Operator.GTEQB), this.ToQuantified(qua), r);
    }

    // 636) <condition> ::= <expression> ( >=C )
    protected virtual SqlExpr CreateGTEQC(SqlExpr l, Zenletia.Parsers.Coco.Token tk, Zenletia.Parsers.Coco.Token qua, SqlExpr r)
    {
        // Same shape again, tagged GTEQC; each of these three variants has its own node class
        // rather than a shared one with a flag.
        return new Db2GtEqC(l, ToAtom(tk, Ast.Operator.GTEQC), this.ToQuantified(qua), r);
    }

    // 45) <type string constant>
    protected virtual Db2TypeStringConstant ToAtom(Zenletia.Parsers.Coco.Token tk, Miberia.DB2.Sql.Ast.LiteralKind kind)
    {
        // A null token yields a null atom instead of a node with empty text, so a token that is
        // absent stays absent in the parent node.
        if (tk is null)
            return null;
        // The metadata value is created locally and passed by reference into CreateAtomMetadata,
        // whose returned reference goes straight into the constructor. It must be a named local
        // for the ref to be taken.
        var md = new AtomMetadata();
        return new Db2TypeStringConstant(tk.val, kind, ref this.CreateAtomMetadata(tk, ref md));
    }

    // 45) <type string constant> <expr>
    protected virtual Db2TypeStringConstantExpr CreateTypeStringConstantExpr(Zenletia.Parsers.Coco.Token tk)
    {
        // Unlike ToAtom, this always builds the wrapper expression; with a null token the wrapper
        // simply holds a null atom, tagged TypeStringConstant when present.
        return new Db2TypeStringConstantExpr(ToAtom(tk, Miberia.DB2.Sql.Ast.LiteralKind.TypeStringConstant));
    }

    // 301) <uri location> ::= ASSIGNMENT | CORRELATION | ENTITYREWRITE | FEDSERVER | FEDWRAPPER | FENCED | NONFEDERATED | RANGEFEDERATION | ROUTINE | SQLENV | XSROBJECT
    Db2UriLocationKeyword CreateUriLocationKeywordAST(Zenletia.Parsers.Coco.Token token)
    {
        // A missing token gives a null keyword node, so optional location keywords need no check
        // by the caller.
        if (token is not null)
        {
            // The simple name of the UriLocation enum type is computed at run time and handed to
            // mapper.GetKeyword together with the token. The resulting UriLocation value is stored
            // beside the raw token text.
            var valtype = typeof(global::Miberia.DB2.Sql.Ast.UriLocation).Name;
            var md = new AtomMetadata();
            // The node keeps both the literal spelling (token.val) and the mapped UriLocation
            // value, plus position metadata built the same way as in ToAtom.
            return new Db2UriLocationKeyword(token.val, mapper.GetKeyword<global::Miberia.DB2.Sql.Ast.UriLocation>(token, valtype), ref this.CreateAtomMetadata(token, ref md));
        }
        return null;
    }
    // 308) <according to clause>
    protected virtual global::Miberia.DB2.Sql.Ast.Db2AccordingToClause CreateAccordingToClause(Zenletia.Parsers.Coco.Token tkaccording, Zenletia.Parsers.Coco.Token tkto, Zenletia.Parsers.Coco.Token tkxmlschema,
        Zenletia.Parsers.Coco.Token tkin, Zenletia.Parsers.Coco.Token tklpar, IList<global::Miberia.DB2.Sql.Ast.Db2XmlSchemaElement> elements, IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token tkrpar)
    {
        // ACCORDING and XMLSCHEMA are tagged from the DB2 keyword set, while TO, IN and the
        // parentheses come from the ANSI sets. The schema elements and their comma tokens are
        // merged into one comma-separated sequence, so the separators survive in the tree.
        return new global::Miberia.DB2.Sql.Ast.Db2AccordingToClause(this.ToAtom(tkaccording, global::Miberia.DB2.Sql.Ast.Keyword.ACCORDING), this.ToAtom(tkto, Miberia.AnsiSql.AST.Keyword.To), this.ToAtom(tkxmlschema, global::Miberia.DB2.Sql.Ast.Keyword.XMLSCHEMA),
            this.ToAtom(tkin, Miberia.AnsiSql.AST.Keyword.In), this.ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
            this.ToCommaSeq(elements, commas), this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
    }
    // 309) <validated predicate>
    protected virtual global::Miberia.DB2.Sql.Ast.Db2IsValidatedPredicate CreateValidatedPredicate(SqlExpr l, Zenletia.Parsers.Coco.Token tkis,
        Zenletia.Parsers.Coco.Token tknot, Zenletia.Parsers.Coco.Token tkvalidated, global::Miberia.DB2.Sql.Ast.Db2AccordingToClause accordingClause)
    {
        // The tested expression l is stored first, followed by the IS, NOT and VALIDATED atoms;
        // the according clause is passed through as built by CreateAccordingToClause.
        return new global::Miberia.DB2.Sql.Ast.Db2IsValidatedPredicate(l,
            this.ToAtom(tkis, Miberia.AnsiSql.AST.Keyword.Is), this.ToAtom(tknot, Miberia.AnsiSql.AST.Keyword.Not), this.ToAtom(tkvalidated, global::Miberia.DB2.Sql.Ast.Keyword.VALIDATED), accordingClause);
    }
    // 311) <xml schema element>
    protected virtual global::Miberia.DB2.Sql.Ast.Db2XmlSchemaElement CreateXmlSchemaNoNamespace(Zenletia.Parsers.Coco.Token tkno, Zenletia.Parsers.Coco.Token tknamespace)
    {
        // The NO NAMESPACE form of a schema element; NO comes from the ANSI keyword set and
        // NAMESPACE from the DB2 set.
        return new global::Miberia.DB2.Sql.Ast.Db2XmlSchemaNoNamespace(this.ToAtom(tkno, Miberia.AnsiSql.AST.Keyword.No), this.ToAtom(tknamespace, global::Miberia.DB2.Sql.Ast.Keyword.NAMESPACE));
    }
    protected virtual global::Miberia.DB2.Sql.Ast.Db2XmlSchemaElement CreateXmlSchemaUriLocationValue(Zenletia.Parsers.Coco.Token tk, SqlLiteralExpr literalExpr)
    {
        // The location keyword goes through CreateUriLocationKeywordAST, so a null token here
        // yields a null keyword inside an otherwise built element.
        return new global::Miberia.DB2.Sql.Ast.Db2XmlSchemaUriLocationValue(CreateUriLocationKeywordAST(tk), literalExpr);
    }
    protected virtual global::Miberia.DB2.Sql.Ast.Db2XmlSchemaElement CreateXmlSchemaUriNoNamespaceLocation(global::Miberia.DB2.Sql.Ast.Db2XmlSchemaElement firstEl, global::Miberia.DB2.Sql.Ast.Db2XmlSchemaUriLocationValue value)
    {
        // Combines an element built earlier (firstEl) with a URI location value into one element
        // node; neither part is changed.
        return new global::Miberia.DB2.Sql.Ast.Db2XmlSchemaUriNoNamespaceLocation(firstEl, value);
    }
    protected virtual global::Miberia.DB2.Sql.Ast.Db2XmlSchemaElement CreateXmlSchemaIdName(Zenletia.Parsers.Coco.Token tkid, SqlName value)
    {
        // ID is tagged from the DB2 set and the schema name is stored as given.
        return new global::Miberia.DB2.Sql.Ast.Db2XmlSchemaIdName(this.ToAtom(tkid, global::Miberia.DB2.Sql.Ast.Keyword.ID), value);
    }
    // 341) <specific continue value>
    protected virtual Db2SpecificContinueValue CreateSpecificContinueValue(Zenletia.Parsers.Coco.Token tkfederated, Zenletia.Parsers.Coco.Token tksqlstate,
        Zenletia.Parsers.Coco.Token tkvalue, SqlExpr stringConst, Zenletia.Parsers.Coco.Token tksqlcode, IList<SqlExpr> exprs, IList<Zenletia.Parsers.Coco.Token> commas)
    {
        // Holds an optional FEDERATED marker, a SQLSTATE part (with VALUE and the string
        // constant), and a SQLCODE part whose expressions are joined with their commas into one
        // sequence.
        return new Db2SpecificContinueValue(this.ToAtom(tkfederated, global::Miberia.DB2.Sql.Ast.Keyword.FEDERATED), this.ToAtom(tksqlstate, Miberia.AnsiSql.AST.Keyword.SqlState),
            this.ToAtom(tkvalue, Miberia.AnsiSql.AST.Keyword.Value), stringConst, this.ToAtom(tksqlcode, Miberia.AnsiSql.AST.Keyword.SqlCode), this.ToCommaSeq(exprs, commas));
    }
    // 340) <condition handler> ::= CONTINUE <return keyword> <data keyword> <until keyword> <specific continue value> [ VALUE ] <string constant> [ SQLCODE ]
    protected virtual Db2ContinueHandler CreateContinueHandler(Zenletia.Parsers.Coco.Token tkreturn, Zenletia.Parsers.Coco.Token tkdata, Zenletia.Parsers.Coco.Token tkuntil,
        IList<Db2SpecificContinueValue> values, IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token tkwithin)
    {
        // Each specific continue value is paired with its separating comma through ToCommaSeq,
        // between the RETURN, DATA and UNTIL atoms and the closing WITHIN atom.
        return new Db2ContinueHandler(this.ToAtom(tkreturn, Miberia.AnsiSql.AST.Keyword.Return), this.ToAtom(tkdata, Miberia.AnsiSql.AST.Keyword.Data),
            this.ToAtom(tkuntil, Miberia.AnsiSql.AST.Keyword.Until), this.ToCommaSeq(values, commas), this.ToAtom(tkwithin, Miberia.AnsiSql.AST.Keyword.Within));
    }
    // 698) <lateral table factor>
    protected virtual SqlLateralTableFactor CreateLateralTableFactor(Zenletia.Parsers.Coco.Token lateralToken, Db2ContinueHandler continueHandler,
        ISqlDerivedTableItem derivedTable, IList<ISqlTableFactorOption> options)
    {
        // Builds a DB2 node but returns it as the ANSI lateral table factor type, so callers typed
        // against SqlLateralTableFactor receive a node that also carries the continue handler; the
        // option list becomes a sequence.
        return new global::Miberia.DB2.Sql.Ast.Db2LateralTableFactor(this.ToAtom(lateralToken, Miberia.AnsiSql.AST.Keyword.Lateral),
            continueHandler, derivedTable, options.ToSeq());
    }
    // 830) <timestamp token> ::= INSERT_TIME | NORMAL_TIME | START_TIME | TERM_TIME
    Db2TimestampTokenKeyword CreateTimestampTokenKeyword(Zenletia.Parsers.Coco.Token token)
    {
        // Same conversion pattern as CreateUriLocationKeywordAST, applied to the TimestampToken
        // enum, with null when the token is missing.
        if (token is not null)
        {
            // The enum's simple name is passed to mapper.GetKeyword along with the token to select
            // the TimestampToken value.
            var valtype = typeof(global::Miberia.DB2.Sql.Ast.TimestampToken).Name;
            var md = new AtomMetadata();
            return new Db2TimestampTokenKeyword(token.val, mapper.GetKeyword<global::Miberia.DB2.Sql.Ast.TimestampToken>(token, valtype), ref this.CreateAtomMetadata(token, ref md));
        }
        return null;
    }
    // 828) <row change expression>
    protected virtual global::Miberia.DB2.Sql.Ast.Db2RowChangeExpression CreateRowChangeExpression(Zenletia.Parsers.Coco.Token tkrow,
        Zenletia.Parsers.Coco.Token tkchange, Zenletia.Parsers.Coco.Token tk, Zenletia.Parsers.Coco.Token tkfor, SqlName tableDesignator)
    {
        // The timestamp token goes through CreateTimestampTokenKeyword rather than ToAtom, so it
        // carries a TimestampToken value; ROW and FOR come from the ANSI set, CHANGE from the DB2
        // set.
        return new global::Miberia.DB2.Sql.Ast.Db2RowChangeExpression(this.ToAtom(tkrow, Miberia.AnsiSql.AST.Keyword.Row), this.ToAtom(tkchange, global::Miberia.DB2.Sql.Ast.Keyword.CHANGE), CreateTimestampTokenKeyword(tk), this.ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For), tableDesignator);
    }
    // 687) <analyze table factor> ::= <table name> ANALYZE ( IMPLEMENTATION <char string constant> )
    protected virtual Db2AnalyzeTableFactor CreateAnalyzeTableFactor(SqlName name, Zenletia.Parsers.Coco.Token tkanalyze,
        Zenletia.Parsers.Coco.Token tklpar, Zenletia.Parsers.Coco.Token tkimplementation, SqlLiteralExpr expr, Zenletia.Parsers.Coco.Token tkrpar)
    {
        // The ANALYZE token is tagged ANALYZE_TABLE, and the node always receives a new empty
        // option sequence, since this rule takes no table factor options.
        return new global::Miberia.DB2.Sql.Ast.Db2AnalyzeTableFactor(name, this.ToAtom(tkanalyze, global::Miberia.DB2.Sql.Ast.Keyword.ANALYZE_TABLE),
            this.ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), this.ToAtom(tkimplementation, global::Miberia.DB2.Sql.Ast.Keyword.IMPLEMENTATION), expr, this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar), Sequence.Create<ISqlTableFactorOption>());
    }

    // 353) <xml passing clause> ::= <expression> [ <byref> ]
    protected virtual SqlXmlPassingClauseExpr CreateXmlPassingClauseExpr(SqlExpr expr, Db2ByRef byref)
    {
        // The BY REF part may be whatever the caller passes; the expression and byref node are
        // stored together unchanged.
        return new Db2XmlPassingClauseExpr(expr, byref);
    }
    // 196) <byref> ::= BY REF 
    protected virtual Db2ByRef CreateByRef(Zenletia.Parsers.Coco.Token tkby, Zenletia.Parsers.Coco.Token tkref)
    {
        // Both words of BY REF come from the ANSI keyword set.
        return new Db2ByRef(this.ToAtom(tkby, Miberia.AnsiSql.AST.Keyword.By), this.ToAtom(tkref, Miberia.AnsiSql.AST.Keyword.Ref));
    }
    // 369) <xml regular column definition>
    protected virtual SqlXmlRegularColumnDefinition CreateXmlRegularColumnDefinition(SqlColumnDefinition cd, Db2ByRef byref, IList<SqlXmlRegularColumnDefinitionOption> rcde)
    {
        // The column definition and BY REF node pass through, and the option list is converted to
        // a sequence.
        return new Db2XmlRegularColumnDefinition(cd, byref, rcde.ToSeq());
    }
    // 488) <partition hash space>
    protected virtual Db2PartitionHashSpace CreatePartitionHashSpace(Zenletia.Parsers.Coco.Token tkhash,
        Zenletia.Parsers.Coco.Token tkspace, SqlLiteralExpr literalExpr)
    {
        // HASH and SPACE atoms are followed by the literal giving the space value.
        return new Db2PartitionHashSpace(this.ToAtom(tkhash, Miberia.AnsiSql.AST.Keyword.Hash), this.ToAtom(tkspace, Miberia.AnsiSql.AST.Keyword.Space), literalExpr);
    }
    // 621) <volatile option> ::= [ NOT ] VOLATILE [ CARDINALITY ]
    protected virtual Db2VolatileOption CreateVolatileOption(Zenletia.Parsers.Coco.Token tknot,
        Zenletia.Parsers.Coco.Token tkvolatile, Zenletia.Parsers.Coco.Token tkcardi)
    {
        // Tokens map in order to NOT, VOLATILE and CARDINALITY, the first two from the ANSI set
        // and the last from the DB2 set.
        return new Db2VolatileOption(this.ToAtom(tknot, Miberia.AnsiSql.AST.Keyword.Not), this.ToAtom(tkvolatile, Miberia.AnsiSql.AST.Keyword.Volatile), this.ToAtom(tkcardi, global::Miberia.DB2.Sql.Ast.Keyword.CARDINALITY));
    }
    // 645) <append option>
    protected virtual Db2AppendOption CreateAppendOption(Zenletia.Parsers.Coco.Token tkappend, Zenletia.Parsers.Coco.Token tk)
    {
        // The value after APPEND goes through CreateYesNoKeywordAST instead of ToAtom.
        return new Db2AppendOption(this.ToAtom(tkappend, global::Miberia.DB2.Sql.Ast.Keyword.APPEND), CreateYesNoKeywordAST(tk));
    }
    // 874) <update target only>
    protected virtual Db2UpdateTargetOnly CreateUpdateTargetOnly(Zenletia.Parsers.Coco.Token tkonly,
        Zenletia.Parsers.Coco.Token tklpar, SqlName name, Zenletia.Parsers.Coco.Token tkrpar, SqlAsCorrelationName @alias)
    {
        // ONLY and the parentheses surround the table name, and the correlation alias follows as
        // given.
        return new Db2UpdateTargetOnly(this.ToAtom(tkonly, Miberia.AnsiSql.AST.Keyword.Only), this.ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
            name, this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar), @alias);
    }
    // 880) <update target name>
    protected virtual Db2UpdateTargetName CreateUpdateTargetName(SqlName t, Db2ForPeriodClause pc, SqlAsCorrelationName @alias)
    {
        // Stores the table name, the optional period clause and the alias; no tokens are converted
        // here.
        return new Db2UpdateTargetName(t, pc, @alias);
    }
    // 878) <for period clause>
    protected virtual Db2ForPeriodClause CreateForPeriodClause(Zenletia.Parsers.Coco.Token tkfor, Zenletia.Parsers.Coco.Token tkportion, Zenletia.Parsers.Coco.Token tkof,
        Zenletia.Parsers.Coco.Token tkTime, Zenletia.Parsers.Coco.Token tkfrom, SqlExpr value1, Zenletia.Parsers.Coco.Token tkto, SqlExpr value2)
    {
        // The time token goes through ToSystemBusinessTimeKeyword, while value1 and value2 are the
        // FROM and TO bounds, kept in that order.
        return new Db2ForPeriodClause(this.ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For), this.ToAtom(tkportion, global::Miberia.DB2.Sql.Ast.Keyword.PORTION),
            this.ToAtom(tkof, Miberia.AnsiSql.AST.Keyword.Of), ToSystemBusinessTimeKeyword(tkTime), this.ToAtom(tkfrom, Miberia.AnsiSql.AST.Keyword.From),
            value1, this.ToAtom(tkto, Miberia.AnsiSql.AST.Keyword.To), value2);
    }
    // 198) <include columns>::= INCLUDE <left paren> <column name> [ { <comma> <column name>}...] <right paren>
    protected virtual global::Miberia.DB2.Sql.Ast.Db2IncludeColumns CreateIncludeColumns(Zenletia.Parsers.Coco.Token tkinclude,
        Zenletia.Parsers.Coco.Token tklpar, IList<global::Miberia.DB2.Sql.Ast.Db2Column> elements, IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token tkrpar)
    {
        // INCLUDE is tagged from the DB2 set, and the column list is merged with its commas into
        // one sequence between the parentheses.
        return new global::Miberia.DB2.Sql.Ast.Db2IncludeColumns(this.ToAtom(tkinclude, global::Miberia.DB2.Sql.Ast.Keyword.Include), this.ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
            this.ToCommaSeq(elements, commas), this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
    }
    // 872) <update statement: searched> ::= <update start> [ <update target> ] [ <include columns> ] <update set clause> ...
    protected virtual SqlUpdateStatement CreateUpdateStatement(SqlUpdateStart updateStart, ISqlUpdateTarget tableName, Db2IncludeColumns includeColumns, SqlUpdateSetClause usc, IList<SqlUpdateOption> updateOptions)
    {
        // A null target becomes the shared empty sequence, and any other target becomes a sequence
        // of one item. For example, an update with no target yields
        // Sequence<ISqlUpdateTarget>.Empty, while one with a target yields a sequence of count 1.
        return new Db2UpdateStatement(updateStart, tableName != null ? Sequence.Create<ISqlUpdateTarget>(tableName) : Sequence<ISqlUpdateTarget>.Empty, includeColumns, usc, updateOptions.ToSeq());
    }
    // 843) <no wait> ::= NOWAIT
    protected virtual Db2NoWait CreateNoWait(Zenletia.Parsers.Coco.Token tknowait)
    {
        // NOWAIT is tagged from the DB2 keyword set.
        return new Db2NoWait(this.ToAtom(tknowait, global::Miberia.DB2.Sql.Ast.Keyword.NOWAIT));
    }
    // 865) <skip locked> ::= SKIP LOCKED DATA
    protected virtual Db2SkipLocked CreateSkipLocked(Zenletia.Parsers.Coco.Token tkskip, Zenletia.Parsers.Coco.Token tklocked,
        Zenletia.Parsers.Coco.Token tkdata)
    {
        // SKIP and DATA come from the ANSI set and LOCKED from the DB2 set.
        return new Db2SkipLocked(this.ToAtom(tkskip, Miberia.AnsiSql.AST.Keyword.Skip), this.ToAtom(tklocked, global::Miberia.DB2.Sql.Ast.Keyword.LOCKED), this.ToAtom(tkdata, Miberia.AnsiSql.AST.Keyword.Data));
    }
    // 960) <wait for outcome> ::= WAIT FOR OUTCOME
    protected virtual Db2WaitForOutcome CreateWaitForOutcome(Zenletia.Parsers.Coco.Token tkwait, Zenletia.Parsers.Coco.Token tkfor, Zenletia.Parsers.Coco.Token tkoutcome)
    {
        // WAIT and OUTCOME are DB2 keywords and FOR is the ANSI keyword.
        return new Db2WaitForOutcome(this.ToAtom(tkwait, global::Miberia.DB2.Sql.Ast.Keyword.WAIT), this.ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For), this.ToAtom(tkoutcome, global::Miberia.DB2.Sql.Ast.Keyword.OUTCOME));
    }
    // 957) <wait time sec> ::= WAIT <time seconds> <seconds keyword> <time seconds> ::= <literal>
    protected virtual Db2WaitTimeSec CreateWaitTimeSec(Zenletia.Parsers.Coco.Token tkwait, SqlLiteralExpr literal)
    {
        // Only the WAIT token is converted; the seconds literal is stored as built by the caller.
        return new Db2WaitTimeSec(this.ToAtom(tkwait, global::Miberia.DB2.Sql.Ast.Keyword.WAIT), literal);
    }
    // Projection
    // 1155-1163) <xref> ::= <update no wait option>
    protected virtual Db2UpdateNoWaitOption CreateUpdateNoWaitOption(Db2NoWait nowait)
    {
        // Puts the NOWAIT node inside a one-child option node without changing it.
        return new Db2UpdateNoWaitOption(nowait);
    }
    // Projection
    // 1155-1163) <xref> ::= <update offset option>
    protected virtual Db2UpdateOffsetOption CreateUpdateOffsetOption(SqlResultOffsetClause offset)
    {
        // Puts an offset clause inside a one-child option node.
        return new Db2UpdateOffsetOption(offset);
    }
    // Projection
    // 1155-1163) <xref> ::= <update query target name>
    protected virtual Db2UpdateQueryTargetName CreateUpdateQueryTargetName(SqlSubQuery sq, SqlAsCorrelationName @alias)
    {
        // Pairs a subquery with its correlation alias as a query update target.
        return new Db2UpdateQueryTargetName(sq, @alias);
    }
    // Projection
    // 1155-1163) <xref> ::= <update skip locked option>
    protected virtual Db2UpdateSkipLockedOption CreateUpdateSkipLockedOption(Db2SkipLocked skipLocked)
    {
        // Puts the SKIP LOCKED DATA node inside a one-child option node.
        return new Db2UpdateSkipLockedOption(skipLocked);
    }
    // Projection
    // 1155-1163) <xref> ::= <update wait for option>
    protected virtual Db2UpdateWaitForOption CreateUpdateWaitForOption(Db2WaitForOutcome waitFor)
    {
        // Puts the WAIT FOR OUTCOME node inside a one-child option node.
        return new Db2UpdateWaitForOption(waitFor);
    }
    // Projection
    // 1155-1163) <xref> ::= <update wait time sec option>
    protected virtual Db2UpdateWaitTimeSecOption CreateUpdateWaitTimeSecOption(Db2WaitTimeSec waitTimeSec)
    {
        // Puts the WAIT seconds node inside a one-child option node.
        return new Db2UpdateWaitTimeSecOption(waitTimeSec);
    }
    // Projection
    // 1155-1163) <xref> ::= <update order by option>
    protected virtual Db2UpdateOrderByOption CreateUpdateOrderByOption(SqlOrderBy orderBy)
    {
        // Puts an ORDER BY node inside a one-child option node.
        return new Db2UpdateOrderByOption(orderBy);
    }
    // Projection
    // 1155-1163) <xref> ::= <update fetch option>
    protected virtual Db2UpdateFetchOption CreateUpdateFetchOption(SqlFetchFirstClause fetchClause)
    {
        // Puts a fetch first clause inside a one-child option node.
        return new Db2UpdateFetchOption(fetchClause);
    }
    // Projection
    // 1155-1163) <xref> ::= <update with option>
    protected virtual Db2UpdateWithOption CreateUpdateWithOption(Db2WithIsolationLevel w)
    {
        // Puts the isolation level node inside a one-child option node.
        return new Db2UpdateWithOption(w);
    }
    // 862) <with isolation level>
    protected virtual Db2WithIsolationLevel CreateWithIsolationLevel(Zenletia.Parsers.Coco.Token tkwith, Zenletia.Parsers.Coco.Token tk)
    {
        // WITH becomes an ANSI keyword atom, while the level token goes through
        // CreateIsolationLevelKeywordAST.
        return new Db2WithIsolationLevel(this.ToAtom(tkwith, Miberia.AnsiSql.AST.Keyword.With), CreateIsolationLevelKeywordAST(tk));
    }
    // 484) <partition by size> ::= PARTITION BY SIZE [ EVERY <size> ]
    protected virtual Db2PartitionBySize PartitionBySize(Zenletia.Parsers.Coco.Token partitionToken, Zenletia.Parsers.Coco.Token byToken, Zenletia.Parsers.Coco.Token tksize,
        Zenletia.Parsers.Coco.Token tkevery, SqlLiteralExpr expr)
    {
        // PARTITION goes through CreatePartitionKeywordAST, while BY, SIZE and EVERY are ANSI
        // atoms. The literal is the size that follows EVERY.
        return new global::Miberia.DB2.Sql.Ast.Db2PartitionBySize(this.CreatePartitionKeywordAST(partitionToken), this.ToAtom(byToken, Miberia.AnsiSql.AST.Keyword.By), this.ToAtom(tksize, Miberia.AnsiSql.AST.Keyword.Size), this.ToAtom(tkevery, Miberia.AnsiSql.AST.Keyword.Every), expr);
    }
}
