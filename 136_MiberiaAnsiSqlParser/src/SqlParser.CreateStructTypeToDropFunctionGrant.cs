/*
 * Factory methods in a partial parser class that turn scanned tokens and already-built child nodes
 * into syntax tree nodes. They cover struct types and literals, CREATE SCHEMA and CREATE DATABASE,
 * ALTER column clauses, sequence and identity options, SIGNAL and RESIGNAL, grouping sets,
 * compound statements and privilege grants. Each method pairs every keyword, punctuator or
 * operator token with its expected enum value through ToAtom, turns list arguments into sequences
 * with ToSeq, and joins separate item and separator lists with ToCommaSeq. It then hands the parts
 * to the node constructor in source order. The methods share no state, so each result depends only
 * on its arguments, and most are virtual so a derived parser can return other node types.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser
    {

        /// <summary>
        /// Wraps the STRUCT token as a Keyword.Struct atom and pairs it with the field definition
        /// the caller has already parsed.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlStructType CreateStructType(global::Zenletia.Parsers.Coco.Token tkstruct, Miberia.AnsiSql.AST.SqlStructDefinition structDefinition)
        {
            return new Miberia.AnsiSql.AST.SqlStructType(ToAtom(tkstruct, global::Miberia.AnsiSql.AST.Keyword.Struct),structDefinition);
        }

        /// <summary>
        /// Both parts are already nodes, so no token is converted here; the struct type and the
        /// parenthesized tuple are simply combined into a literal.
        /// </summary>
        protected virtual SqlStructLiteralExpr CreateStructLiteralExpr(global::Miberia.AnsiSql.AST.SqlStructType structType, SqlParenthesizedExpr tuple)
        {
            return new Miberia.AnsiSql.AST.SqlStructLiteralExpr(structType, tuple);
        }

        /// <summary>
        /// The CREATE and SCHEMA tokens become keyword atoms, the if-not-exists node and name
        /// clause pass through unchanged, and the option list is turned into a sequence with ToSeq.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateSchema CreateSchema(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token schema, global::Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists, global::Miberia.AnsiSql.AST.SqlSchemaNameClause schemaNameClause, IList<global::Miberia.AnsiSql.AST.ISqlDdlOption> options)
        {
            return new Miberia.AnsiSql.AST.SqlCreateSchema(ToAtom(create, Keyword.Create), ToAtom(schema, Keyword.Schema), ifNotExists, schemaNameClause, options.ToSeq<Miberia.AnsiSql.AST.ISqlDdlOption>());
        }

        /// <summary>
        /// Not virtual, unlike most factories here, so a derived parser cannot replace how COMMENT
        /// clauses are built.
        /// </summary>
        protected  SqlCommentClause CreateCommentClause(Token cmt, SqlLiteralExpr expr)
        {
            return new Miberia.AnsiSql.AST.SqlCommentClause(ToAtom(cmt, Keyword.Comment),expr);
        }

        /// <summary>
        /// Builds the CREATE and DATABASE atoms first, then passes them with the unchanged
        /// if-not-exists node, name and the option list converted by ToSeq.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateDatabase CreateDatabase(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token databaseToken, global::Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists, global::Miberia.AnsiSql.AST.SqlName name, IList<global::Miberia.AnsiSql.AST.ISqlDdlOption> options)
        {
            var csa = ToAtom(create, global::Miberia.AnsiSql.AST.Keyword.Create);
            var dba = ToAtom(databaseToken, global::Miberia.AnsiSql.AST.Keyword.Database);
            return new Miberia.AnsiSql.AST.SqlCreateDatabase(csa, dba, ifNotExists, name, options.ToSeq<Miberia.AnsiSql.AST.ISqlDdlOption>());
        }

        /// <summary>
        /// Covers the form schemaName AUTHORIZATION name; only the middle keyword token is
        /// converted, and both names are used as given.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSchemaNameAuthorizationClause CreateSchemaNameAuthorizationClause(global::Miberia.AnsiSql.AST.SqlName schemaName, global::Zenletia.Parsers.Coco.Token authorization, global::Miberia.AnsiSql.AST.SqlName name)
        {
            return new Miberia.AnsiSql.AST.SqlSchemaNameAuthorizationClause(schemaName, ToAtom(authorization, Keyword.Authorization), name);
        }

        /// <summary>
        /// Wraps a bare schema name so it can stand where a schema name clause is expected.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSchemaNameClause CreateSchemaNameClause(global::Miberia.AnsiSql.AST.SqlName name)
        {
            return new Miberia.AnsiSql.AST.SqlSchemaNameClause(name);
        }

        /// <summary>
        /// Path specification first, character set second; the sibling CreateSchemaCharacterPath
        /// takes the reverse order, so the two node types record which clause came first in the
        /// source.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSchemaPathCharacter CreateSchemaPathCharacter(global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification schemaPathSpecification, global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification schemaCharacterSetSpecification)
        {
            return new Miberia.AnsiSql.AST.SqlSchemaPathCharacter(schemaPathSpecification, schemaCharacterSetSpecification);
        }

        /// <summary>
        /// Character set specification first, path second, mirroring CreateSchemaPathCharacter.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSchemaCharacterPath CreateSchemaCharacterPath(global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification schemaCharacterSetSpecification, global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification schemaPathSpecification)
        {
            return new Miberia.AnsiSql.AST.SqlSchemaCharacterPath(schemaCharacterSetSpecification, schemaPathSpecification);
        }

        /// <summary>
        /// The token is mapped to Keyword.Default, and the parsed character set node is attached to
        /// it.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification CreateSchemaCharacterSetSpecification(global::Zenletia.Parsers.Coco.Token def, global::Miberia.AnsiSql.AST.SqlCharacterSet charSet)
        {
            return new Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification(ToAtom(def, global::Miberia.AnsiSql.AST.Keyword.Default), charSet);
        }


        /// <summary>
        /// Not virtual. For input such as PATH a, b, c the names list holds a, b and c and the
        /// commas list holds the two separators; ToCommaSeq joins them into one sequence before the
        /// PATH atom is added.
        /// </summary>
        protected  SqlSchemaPathSpecification CreateSchemaPathSpecification(Token path, IList<SqlName> names, IList<Token> commas)
        {
            var comma = ToCommaSeq(names, commas);
            return new Miberia.AnsiSql.AST.SqlSchemaPathSpecification(ToAtom(path, Keyword.Path), comma);
        }


        /// <summary>
        /// Lifts a DROP DEFAULT clause into the table-level ALTER node without changing it.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAlterTableDropColumnDefaultClause CreateTableDropColumnDefaultClause(global::Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause dropdefault)
        {
            return new Miberia.AnsiSql.AST.SqlAlterTableDropColumnDefaultClause(dropdefault);
        }

        /// <summary>
        /// DROP DEFAULT: the two tokens become the Drop and Default keyword atoms, in that order.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause CreateDropColumnDefaultClause(global::Zenletia.Parsers.Coco.Token tkd, global::Zenletia.Parsers.Coco.Token tkde)
        {
            return new Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause(ToAtom(tkd, global::Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(tkde, global::Miberia.AnsiSql.AST.Keyword.Default));
        }

        /// <summary>
        /// SET NOT NULL: three tokens, each mapped to its keyword in source order.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSetColumnNotNullClause CreateSetColumnNotNullClause(global::Zenletia.Parsers.Coco.Token tks, global::Zenletia.Parsers.Coco.Token tkn, global::Zenletia.Parsers.Coco.Token tknu)
        {
            return new Miberia.AnsiSql.AST.SqlSetColumnNotNullClause(ToAtom(tks, global::Miberia.AnsiSql.AST.Keyword.Set), ToAtom(tkn, global::Miberia.AnsiSql.AST.Keyword.Not), ToAtom(tknu, global::Miberia.AnsiSql.AST.Keyword.Null));
        }

        /// <summary>
        /// DROP NOT NULL: the same shape as the SET form, with Drop in place of Set.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlDropColumnNotNullClause CreateDropColumnNotNullClause(global::Zenletia.Parsers.Coco.Token tkd, global::Zenletia.Parsers.Coco.Token tknot, global::Zenletia.Parsers.Coco.Token tkn)
        {
            return new Miberia.AnsiSql.AST.SqlDropColumnNotNullClause(ToAtom(tkd, global::Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(tknot, global::Miberia.AnsiSql.AST.Keyword.Not), ToAtom(tkn, global::Miberia.AnsiSql.AST.Keyword.Null));
        }

        /// <summary>
        /// ADD SCOPE followed by the referenced table name, which is kept as a name node.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAddColumnScopeClause CreateAddColumnScopeClause(global::Zenletia.Parsers.Coco.Token tka, global::Zenletia.Parsers.Coco.Token tks, global::Miberia.AnsiSql.AST.SqlName tn)
        {
            return new Miberia.AnsiSql.AST.SqlAddColumnScopeClause(ToAtom(tka, global::Miberia.AnsiSql.AST.Keyword.Add), ToAtom(tks, Keyword.Scope), tn);
        }

        /// <summary>
        /// DROP SCOPE followed by the parsed drop behavior node.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlDropColumnScopeClause CreateDropColumnScopeClause(global::Zenletia.Parsers.Coco.Token tkd, global::Zenletia.Parsers.Coco.Token tks, global::Miberia.AnsiSql.AST.SqlDropBehavior db)
        {
            return new Miberia.AnsiSql.AST.SqlDropColumnScopeClause(ToAtom(tkd, global::Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(tks, Keyword.Scope), db);
        }

        /// <summary>
        /// SET DATA TYPE: three keyword atoms in source order, then the new data type node.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAlterColumnDataTypeClause CreateAlterColumnDataTypeClause(global::Zenletia.Parsers.Coco.Token tks, global::Zenletia.Parsers.Coco.Token tkd, global::Zenletia.Parsers.Coco.Token tkt, global::Miberia.AnsiSql.AST.SqlDataType dt)
        {
            return new Miberia.AnsiSql.AST.SqlAlterColumnDataTypeClause(ToAtom(tks, global::Miberia.AnsiSql.AST.Keyword.Set), ToAtom(tkd, global::Miberia.AnsiSql.AST.Keyword.Data), ToAtom(tkt, global::Miberia.AnsiSql.AST.Keyword.Type), dt);
        }

        /// <summary>
        /// Builds SET GENERATED with either ALWAYS or BY DEFAULT in one slot.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSetIdentityColumnGenerationClause CreateSetIdentityColumnGenerationClause(global::Zenletia.Parsers.Coco.Token tks, global::Zenletia.Parsers.Coco.Token tkg, global::Zenletia.Parsers.Coco.Token tkalw, global::Miberia.AnsiSql.AST.SqlByDefault bd)
        {
            // A null ALWAYS token selects the BY DEFAULT node; otherwise the ALWAYS atom is used
            // and bd is not stored. For example, SET GENERATED ALWAYS supplies tkalw, while SET
            // GENERATED BY DEFAULT leaves tkalw null and supplies bd. The cast to Choice gives
            // both branches of the conditional one common type.
            return new Miberia.AnsiSql.AST.SqlSetIdentityColumnGenerationClause(ToAtom(tks, (Miberia.AnsiSql.AST.Keyword)Miberia.AnsiSql.AST.Keyword.Set), ToAtom(tkg, global::Miberia.AnsiSql.AST.Keyword.Generated), tkalw == null ? (Choice<SqlKeyword, SqlByDefault>)bd: ToAtom(tkalw, global::Miberia.AnsiSql.AST.Keyword.Always));
        }

        /// <summary>
        /// SET followed by a basic sequence generator option that is already parsed.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSetBasicSequenceGeneratorOption CreateSetBasicSequenceGeneratorOption(global::Zenletia.Parsers.Coco.Token tks, global::Miberia.AnsiSql.AST.SqlBasicSequenceGeneratorOption bsg)
        {
            return new Miberia.AnsiSql.AST.SqlSetBasicSequenceGeneratorOption(ToAtom(tks, (Miberia.AnsiSql.AST.Keyword)Miberia.AnsiSql.AST.Keyword.Set), bsg);
        }

        /// <summary>
        /// RESTART WITH and the restart value expression l, kept as given.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAlterSequenceGeneratorRestartOption CreateAlterSequenceGeneratorRestartOption(global::Zenletia.Parsers.Coco.Token tkr, global::Zenletia.Parsers.Coco.Token tkw, global::Miberia.AnsiSql.AST.SqlExpr l)
        {
            return new Miberia.AnsiSql.AST.SqlAlterSequenceGeneratorRestartOption(ToAtom(tkr, global::Miberia.AnsiSql.AST.Keyword.Restart), ToAtom(tkw, global::Miberia.AnsiSql.AST.Keyword.With), l);
        }

        /// <summary>
        /// RENAME TO and the new sequence generator name.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSequenceGeneratorRenameOption CreateSequenceGeneratorRenameOption(global::Zenletia.Parsers.Coco.Token tkrename, global::Zenletia.Parsers.Coco.Token tkto, global::Miberia.AnsiSql.AST.SqlName name)
        {
            return new Miberia.AnsiSql.AST.SqlSequenceGeneratorRenameOption(ToAtom(tkrename, global::Miberia.AnsiSql.AST.Keyword.Rename), ToAtom(tkto, global::Miberia.AnsiSql.AST.Keyword.To), name);
        }

        /// <summary>
        /// SET SCHEMA and the target schema name.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSequenceGeneratorSetSchemaOption CreateSequenceGeneratorSetSchemaOption(global::Zenletia.Parsers.Coco.Token tkset, global::Zenletia.Parsers.Coco.Token tkschema, global::Miberia.AnsiSql.AST.SqlName name)
        {
            return new Miberia.AnsiSql.AST.SqlSequenceGeneratorSetSchemaOption(ToAtom(tkset, Keyword.Set), ToAtom(tkschema, Keyword.Schema), name);
        }

        /// <summary>
        /// Variant with a SET GENERATED clause followed by further options; it returns subclass 1
        /// typed as the shared base.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification CreateAlterIdentityColumnSpecification1(global::Miberia.AnsiSql.AST.SqlSetIdentityColumnGenerationClause sic, IList<global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnOption> aic)
        {
            return new Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification1(sic, aic.ToSeq<Miberia.AnsiSql.AST.SqlAlterIdentityColumnOption>());
        }

        /// <summary>
        /// Variant with options only and no generation clause; it returns subclass 2 typed as the
        /// same base, so callers handle both forms alike.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification CreateAlterIdentityColumnSpecification2(IList<global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnOption> aic)
        {
            return new Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification2(aic.ToSeq<Miberia.AnsiSql.AST.SqlAlterIdentityColumnOption>());
        }

        /// <summary>
        /// DROP IDENTITY: two keyword atoms.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause CreateDropIdentityPropertyClause(global::Zenletia.Parsers.Coco.Token tkd, global::Zenletia.Parsers.Coco.Token tkid)
        {
            return new Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause(ToAtom(tkd, global::Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(tkid, global::Miberia.AnsiSql.AST.Keyword.Identity));
        }

        /// <summary>
        /// DROP EXPRESSION: the second token is mapped to Keyword.Expression.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause CreateDropGenerationExpressionClause(global::Zenletia.Parsers.Coco.Token tkd, global::Zenletia.Parsers.Coco.Token tke)
        {
            return new Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause(ToAtom(tkd, global::Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(tke, global::Miberia.AnsiSql.AST.Keyword.Expression));
        }
        
        /// <summary>
        /// Not virtual. The EXCEPTION keyword atom is followed by the condition number value and
        /// the information item.
        /// </summary>
        protected SqlGetDiagnosticsException CreateDiagnosticsException(Token tk, global::Miberia.AnsiSql.AST.SqlSimpleValueSpecification nm, global::Miberia.AnsiSql.AST.SqlInformationItem item)
        {
            return new Miberia.AnsiSql.AST.SqlGetDiagnosticsException(ToAtom(tk, Keyword.Exception), nm, item);
        }
        
        
        /// <summary>
        /// SIGNAL keyword plus the condition, given either by name or by SQLSTATE, and the signal
        /// set node.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSignal CreateSignal(global::Zenletia.Parsers.Coco.Token tk, global::Miberia.AnsiSql.AST.SqlConditionNameOrSqlState cnst, global::Miberia.AnsiSql.AST.SqlSignalSet ss)
        {
            return new Miberia.AnsiSql.AST.SqlSignal(ToAtom(tk, global::Miberia.AnsiSql.AST.Keyword.Signal), cnst, ss);
        }

        /// <summary>
        /// The SET atom precedes the comma-joined list of condition information items built by
        /// ToCommaSeq.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSignalSet CreateSignalSet(global::Zenletia.Parsers.Coco.Token tk, IList<global::Miberia.AnsiSql.AST.SqlSignalConditionInformationItem> items, IList<global::Zenletia.Parsers.Coco.Token> commas)
        {
            return new Miberia.AnsiSql.AST.SqlSignalSet(ToAtom(tk, Keyword.Set), ToCommaSeq(items, commas));
        }

        /// <summary>
        /// RESIGNAL uses the same condition and set node types as SIGNAL and differs only in its
        /// keyword.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlResignal CreateResignal(global::Zenletia.Parsers.Coco.Token tk, global::Miberia.AnsiSql.AST.SqlConditionNameOrSqlState cnst, global::Miberia.AnsiSql.AST.SqlSignalSet ss)
        {
            return new Miberia.AnsiSql.AST.SqlResignal(ToAtom(tk, Keyword.Resignal), cnst, ss);
        }

        /// <summary>
        /// Builds one item = value assignment inside a SIGNAL or RESIGNAL SET list.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlSignalConditionInformationItem CreateSignalConditionInformationItem(global::Zenletia.Parsers.Coco.Token id, global::Zenletia.Parsers.Coco.Token eq, global::Miberia.AnsiSql.AST.SqlExpr nm)
        {
            // The item-name token goes through CreateTdDiagnosticsExceptionKeyword rather than
            // ToAtom, and the equals sign becomes Operator.Assign.
            return new Miberia.AnsiSql.AST.SqlSignalConditionInformationItem(CreateTdDiagnosticsExceptionKeyword(id), ToAtom(eq, Operator.Assign), nm);
        }

        /// <summary>
        /// A condition given by a declared name.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlConditionName CreateConditionName(global::Miberia.AnsiSql.AST.SqlName tk)
        {
            return new Miberia.AnsiSql.AST.SqlConditionName(tk);
        }

        /// <summary>
        /// A condition given by a SQLSTATE error-state node.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlConditionSqlState CreateConditionSqlState(global::Miberia.AnsiSql.AST.SqlErrorStateCondition sc)
        {
            return new Miberia.AnsiSql.AST.SqlConditionSqlState(sc);
        }
        
        
        /// <summary>
        /// The empty grouping set "()" holds only its two parentheses as punctuator atoms.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlEmptyGroupingSet CreateEmptyGroupingSet(global::Zenletia.Parsers.Coco.Token lpar, global::Zenletia.Parsers.Coco.Token rpar)
        {
            return new Miberia.AnsiSql.AST.SqlEmptyGroupingSet(ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar), ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Wraps a plain expression used as a grouping element.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlGroupingExpr CreateGroupingExpr(Miberia.AnsiSql.AST.SqlExpr expr)
        {
            return new Miberia.AnsiSql.AST.SqlGroupingExpr(expr);
        }

        /// <summary>
        /// BEGIN, body statements, exception handler section, END, end label.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCompoundStat CreateCompoundStat(global::Zenletia.Parsers.Coco.Token begin,
                                                                                     IList<global::Miberia.AnsiSql.AST.ISqlStatement> stats,
                                                                                     global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection exception,
                                                                                     global::Zenletia.Parsers.Coco.Token end,
                                                                                     global::Miberia.AnsiSql.AST.SqlName endLabelName)
        {
            // The END token is mapped to Keyword.End_; the statement list is converted with ToSeq,
            // while the handler section and end label are passed as given.
            return new Miberia.AnsiSql.AST.SqlCompoundStat(ToAtom(begin, Keyword.Begin), stats.ToSeq<Miberia.AnsiSql.AST.ISqlStatement>(), exception, ToAtom(end, Keyword.End_), endLabelName);
        }

        /// <summary>
        /// GROUPING SETS ( element, ... ).
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlGroupingSets CreateGroupingSets(global::Zenletia.Parsers.Coco.Token tkg, global::Zenletia.Parsers.Coco.Token tks, global::Zenletia.Parsers.Coco.Token lpar, IList<global::Miberia.AnsiSql.AST.SqlGroupingElement> ge, IList<global::Zenletia.Parsers.Coco.Token> commas, global::Zenletia.Parsers.Coco.Token rpar)
        {
            // Joins the grouping elements with their separating commas before the keyword and
            // parenthesis atoms are built.
            var lst = ToCommaSeq(ge, commas);          
            return new global::Miberia.AnsiSql.AST.SqlGroupingSets(ToAtom(tkg, global::Miberia.AnsiSql.AST.Keyword.Grouping), ToAtom(tks, Keyword.Sets), ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar), lst, ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Pairs a value expression with the interval qualifier that follows it.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlValueExpressionInterval CreateValueExpressionInterval(global::Miberia.AnsiSql.AST.SqlExpr left, global::Miberia.AnsiSql.AST.SqlIntervalQualifier intq)
        {
            return new Miberia.AnsiSql.AST.SqlValueExpressionInterval(left, intq);
        }

        
        /// <summary>
        /// Turns a DELETE or UPDATE token into a keyword node carrying the matching
        /// UpdateDeleteKeyword value.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlUpdateDeleteKeyword ToUpdateDeleteKeyword(global::Zenletia.Parsers.Coco.Token tk)
        {
            // A null token yields null instead of an exception.
            if (tk == null)
            {
                return null;
            }

            UpdateDeleteKeyword kind;
            // The choice depends only on the token kind, so spelling or case in the text plays no
            // part.
            switch (tk.kind)
            {
                case Tokens.DELETE:
                    kind = UpdateDeleteKeyword.Delete;
                    break;
                case Tokens.UPDATE:
                    kind = UpdateDeleteKeyword.Update;
                    break;
                // Any other token kind throws, with the token text in the message.
                default:
                    throw new InvalidOperationException("Invalid Token " + tk.val);

            }

            // The node keeps the token's own text; for an UPDATE token with text update the result
            // has kind Update and text update. Atom metadata from CreateAtomMetadata is passed by
            // reference.
            return new Miberia.AnsiSql.AST.SqlUpdateDeleteKeyword(tk.val, kind, ref CreateAtomMetadata(tk));

        }
        
        /// <summary>
        /// Privilege-grant factories: each maps its tokens to keywords in source order and does
        /// nothing else. This one takes three tokens for ALTER EXTERNAL PROCEDURE.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAlterExternalProcedureGrant CreateAlterExternalProcedureGrant(
            global::Zenletia.Parsers.Coco.Token alter,
            global::Zenletia.Parsers.Coco.Token external,
            global::Zenletia.Parsers.Coco.Token procedure)
        {
            return new Miberia.AnsiSql.AST.SqlAlterExternalProcedureGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(external, Miberia.AnsiSql.AST.Keyword.External), ToAtom(procedure, Miberia.AnsiSql.AST.Keyword.Procedure));
        }

        /// <summary>
        /// ALTER FUNCTION grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAlterFunctionGrant CreateAlterFunctionGrant(
            global::Zenletia.Parsers.Coco.Token alter,
            global::Zenletia.Parsers.Coco.Token function)
        {
            return new Miberia.AnsiSql.AST.SqlAlterFunctionGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(function, Miberia.AnsiSql.AST.Keyword.Function));
        }

        /// <summary>
        /// ALTER PROCEDURE grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlAlterProcedureGrant CreateAlterProcedureGrant(global::Zenletia.Parsers.Coco.Token alter, global::Zenletia.Parsers.Coco.Token procedure)
        {
            return new Miberia.AnsiSql.AST.SqlAlterProcedureGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(procedure, Miberia.AnsiSql.AST.Keyword.Procedure));
        }

        /// <summary>
        /// CREATE AUTHORIZATION grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateAuthorizationGrant CreateCreateAuthorizationGrant(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token authorization)
        {
            return new Miberia.AnsiSql.AST.SqlCreateAuthorizationGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(authorization, Miberia.AnsiSql.AST.Keyword.Authorization));
        }

        /// <summary>
        /// CREATE EXTERNAL PROCEDURE grant, with three keyword atoms.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateExternalProcedureGrant CreateCreateExternalProcedureGrant(
            global::Zenletia.Parsers.Coco.Token create,
            global::Zenletia.Parsers.Coco.Token external,
            global::Zenletia.Parsers.Coco.Token procedure)
        {
            return new Miberia.AnsiSql.AST.SqlCreateExternalProcedureGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(external, Miberia.AnsiSql.AST.Keyword.External), ToAtom(procedure, Miberia.AnsiSql.AST.Keyword.Procedure));
        }

        /// <summary>
        /// CREATE FUNCTION grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateFunctionGrant CreateCreateFunctionGrant(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token function)
        {
            return new Miberia.AnsiSql.AST.SqlCreateFunctionGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(function, Miberia.AnsiSql.AST.Keyword.Function));
        }

        /// <summary>
        /// CREATE PROCEDURE grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateProcedureGrant CreateCreateProcedureGrant(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token procedure)
        {
            return new Miberia.AnsiSql.AST.SqlCreateProcedureGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(procedure, Miberia.AnsiSql.AST.Keyword.Procedure));
        }

        /// <summary>
        /// Not virtual: CREATE PROFILE grant.
        /// </summary>
        protected  global::Miberia.AnsiSql.AST.SqlCreateProfileGrant CreateCreateProfileGrant(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token profile)
        {
            return new Miberia.AnsiSql.AST.SqlCreateProfileGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(profile, Miberia.AnsiSql.AST.Keyword.Profile));
        }

        /// <summary>
        /// Not virtual: CREATE ROLE grant.
        /// </summary>
        protected  global::Miberia.AnsiSql.AST.SqlCreateRoleGrant CreateCreateRoleGrant(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token role)
        {
            return new Miberia.AnsiSql.AST.SqlCreateRoleGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(role, Miberia.AnsiSql.AST.Keyword.Role));
        }

        /// <summary>
        /// CREATE TABLE grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateTableGrant CreateCreateTableGrant(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token table)
        {
            return new Miberia.AnsiSql.AST.SqlCreateTableGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(table, Miberia.AnsiSql.AST.Keyword.Table));
        }

        /// <summary>
        /// CREATE TRIGGER grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateTriggerGrant CreateCreateTriggerGrant(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token trigger)
        {
            return new Miberia.AnsiSql.AST.SqlCreateTriggerGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(trigger, Miberia.AnsiSql.AST.Keyword.Trigger));
        }

        /// <summary>
        /// CREATE USER grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateUserGrant CreateCreateUserGrant(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token user)
        {
            return new Miberia.AnsiSql.AST.SqlCreateUserGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(user, Miberia.AnsiSql.AST.Keyword.User));
        }

        /// <summary>
        /// CREATE VIEW grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlCreateViewGrant CreateCreateViewGrant(global::Zenletia.Parsers.Coco.Token create, global::Zenletia.Parsers.Coco.Token view)
        {
            return new Miberia.AnsiSql.AST.SqlCreateViewGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(view, Miberia.AnsiSql.AST.Keyword.View));
        }

        /// <summary>
        /// A single-token grant: DELETE.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlDeleteGrant CreateDeleteGrant(global::Zenletia.Parsers.Coco.Token delete)
        {
            return new Miberia.AnsiSql.AST.SqlDeleteGrant(ToAtom(delete, Miberia.AnsiSql.AST.Keyword.Delete));
        }

        /// <summary>
        /// A single-token grant: DROP.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlDropGrant CreateDropGrant(global::Zenletia.Parsers.Coco.Token drop)
        {
            return new Miberia.AnsiSql.AST.SqlDropGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop));
        }

        /// <summary>
        /// DROP AUTHORIZATION grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlDropAuthorizationGrant CreateDropAuthorizationGrant(global::Zenletia.Parsers.Coco.Token drop, global::Zenletia.Parsers.Coco.Token authorization)
        {
            return new Miberia.AnsiSql.AST.SqlDropAuthorizationGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(authorization, Miberia.AnsiSql.AST.Keyword.Authorization));
        }

        /// <summary>
        /// DROP FUNCTION grant.
        /// </summary>
        protected virtual  global::Miberia.AnsiSql.AST.SqlDropFunctionGrant CreateDropFunctionGrant(global::Zenletia.Parsers.Coco.Token drop, global::Zenletia.Parsers.Coco.Token function)
        {
            return new Miberia.AnsiSql.AST.SqlDropFunctionGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(function, Miberia.AnsiSql.AST.Keyword.Function));
        }        
        
    }
}
