/*
 * Builds the PostgreSQL-specific AST nodes for the parser from matched tokens and from subnodes
 * that are already built. It covers UPDATE targets, INSERT with ON CONFLICT and RETURNING, SELECT
 * INTO, DISTINCT ON, and the clauses of CREATE FUNCTION and CREATE PROCEDURE. The factories wrap
 * raw tokens into typed atoms with ToAtom, pair item lists with their separating comma tokens
 * through ToCommaSeq, and turn plain lists into sequences with ToSeq. Several factories first
 * check whether any Pg-only part is present and call the base SqlParser factory when none is, so
 * plain ANSI input still yields the base node types.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.KeywordMapping;
using Token = Zenletia.Parsers.Coco.Token;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using PgKeywordKind = Miberia.Pg.Sql.Ast.Keyword;
using PgPunctuator = Miberia.Pg.Sql.Ast.Punctuator;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// A Pg node is built only when a star token follows the name, because the base factory has
        /// no parameter that could hold it; with no star the base target is returned.
        /// </summary>
        protected virtual SqlUpdateTarget CreateUpdateTargetName(SqlName name, Token asterisk, SqlAsCorrelationName alias)
        {
            if (asterisk != null)
            {
                // The star token is stored as an atom of kind Operator.Multiply rather than as a
                // Pg keyword.
                return new PgUpdateTargetName(name, ToAtom(asterisk, Miberia.AnsiSql.AST.Operator.Multiply), alias);
            }
            
            return base.CreateUpdateTargetName(name, alias);
        }
    
        /// <summary>
        /// Builds ROW ( e1, e2 ): ToCommaSeq joins the expressions with their comma tokens, so
        /// three expressions arrive with two commas.
        /// </summary>
        protected virtual PgUpdateRowClause CreateRowClause(Token row, Token lpar, IList<SqlExpr> expr, IList<Token> commas, Token rpar)
        {
            return new PgUpdateRowClause(ToAtom(row, Keyword.Row), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(expr, commas), ToAtom(rpar, Punctuator.Rpar));
        }
    
        protected virtual PgEStringLiteralExpr CreateEstringLiteralExpr(Token estring)
        {
            return new PgEStringLiteralExpr(ToEString(estring, Miberia.Pg.Sql.Ast.LiteralKind.EStringLiteral));
        }

        /// <summary>
        /// Pg-only keyword kinds in this file, here Variadic and later Conflict, Stable, Leakproof,
        /// Support and SetOf, are passed to ToAtom with false as the third argument, while ANSI
        /// Keyword kinds use the two-argument form.
        /// </summary>
        protected virtual PgVariadicFunctionExpr CreateVariadicFunctionExpr(Token variadic, SqlArrayExpression collection)
        {
            return new PgVariadicFunctionExpr(ToAtom(variadic, PgKeywordKind.Variadic, false), collection);
        }

        /// <summary>
        /// Returns null for a missing token, so an absent optional literal stays null. Otherwise
        /// the raw token text tk.val is kept as the literal value, tagged with the given kind.
        /// </summary>
        protected virtual PgEStringLiteral ToEString(Token tk, Miberia.Pg.Sql.Ast.LiteralKind kind)
        {
            if (tk == null)
            {
                return null;
            }

            // The metadata starts as a default struct. CreateAtomMetadata fills it through the ref
            // parameter and returns a reference, which is handed straight to the constructor.
            var metadata = default(AtomMetadata);

            return new PgEStringLiteral(tk.val, kind, ref base.CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// With neither the option token nor the TABLE token, the base INTO node is returned. If
        /// either is present, for example INTO TABLE t, a PgIntoClause carries both optional parts.
        /// </summary>
        protected virtual SqlInto CreateIntoClause(Token tkint, Token selectIntoOptions, Token table,
            IList<SqlArgumentBase> args, IList<Token> commas)
        {
            if (selectIntoOptions == null && table == null)
            {
                return base.CreateInto(tkint, args, commas);
            }
            
            return new PgIntoClause(
                ToAtom(tkint, Keyword.Into),
                ToSelectIntoKeyword(selectIntoOptions),
                ToAtom(table, Keyword.Table),
                ToCommaSeq(args, commas));
        }

        /// <summary>
        /// Builds the ON ( expr, ... ) part that CreateSetQuantifierDistinct attaches to DISTINCT.
        /// </summary>
        protected virtual PgOnExpression CreateOnExpression(Token on, Token lpar, IList<SqlExpr> expr, IList<Token> commas,
            Token rpar)
        {
            return new PgOnExpression(ToAtom(on, Keyword.On), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(expr, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Plain DISTINCT with no ON expression goes to the base factory; only DISTINCT ON produces
        /// the Pg node.
        /// </summary>
        protected virtual SqlSetQuantifierDistinct CreateSetQuantifierDistinct(Token tkdistinct, PgOnExpression onExpression)
        {
            if (onExpression == null)
            {
                return base.CreateSetQuantifierDistinct(tkdistinct);
            }
            
            return new PgSetQuantifierDistinct(ToAtom(tkdistinct, Keyword.Distinct), onExpression);
        }

        protected virtual PgOutputExpression CreateOutputExpression(IList<SqlExpr> outputExpression, IList<Token> commas)
        {
            return new PgOutputExpression(ToCommaSeq(outputExpression, commas));
        }

        /// <summary>
        /// Keeps the column list cl alongside the DEFAULT and VALUES atoms, which the Pg node can
        /// hold.
        /// </summary>
        protected virtual SqlInsertValuesDefaultValues InsertColumnListDefaultValuesConstructor(SqlInsertColumnList cl, Token tkd, Token tkv)
        {
            return new PgInsertValuesDefaultValues(cl, ToAtom(tkd, Keyword.Default), ToAtom(tkv, Keyword.Values));
        }

        /// <summary>
        /// The base overload takes no alias, conflict clause or returning clause, so it is used
        /// only when all three are null. If any of them is present, the Pg body is built so that
        /// part is not dropped.
        /// </summary>
        protected virtual SqlInsertIntoBody CreateInsertIntoBody(Token tkinto, SqlInsertionTarget tn,
            SqlAsCorrelationName correlationName, SqlInsertIntoValues ib, PgOnConflictClause conflictClause, PgReturningClause returningClause)
        {
            if (correlationName != null || conflictClause != null || returningClause != null)
            {
                return new PgInsertIntoBody(ToAtom(tkinto, Keyword.Into), tn, correlationName, ib, conflictClause, returningClause);
            }
            
            return base.CreateInsertIntoBody(tkinto, tn, ib);
        }

        /// <summary>
        /// Combines ON CONFLICT with an optional target and the action; target is passed through as
        /// given.
        /// </summary>
        protected virtual PgOnConflictClause CreateConflictClause(Token on, Token conflict, PgConflictTarget target, PgConflictAction action)
        {
            return new PgOnConflictClause(ToAtom(on, Keyword.On), ToAtom(conflict, PgKeywordKind.Conflict, false), target, action);
        }

        /// <summary>
        /// Each of the three parts may be null; the node takes them as given and does not check
        /// which combination is present.
        /// </summary>
        protected virtual PgConflictTarget CreateConflictTarget(PgIndexExpressionName indexExpressionName, SqlWhereClause whereClause, PgOnConstraintClause onConstraintClause)
        {
            return new PgConflictTarget(indexExpressionName, whereClause, onConstraintClause);
        }

        protected virtual PgIndexExpressionName CreateIndexExpressionName(SqlExpr indexExpr, SqlCollate collate)
        {
            return new PgIndexExpressionName(indexExpr, collate);
        }

        protected virtual PgOnConstraintClause CreateOnConstraintClause(Token on, SqlConstraintNameDefinition constraintNameDefinition)
        {
            return new PgOnConstraintClause(ToAtom(on, Keyword.On), constraintNameDefinition);
        }

        /// <summary>
        /// The action is a Choice: either a bare keyword or a full UPDATE statement, prefixed by
        /// the DO atom.
        /// </summary>
        protected virtual PgConflictAction CreateConflictAction(Token @do, Choice<PgKeyword, SqlUpdateStatement> action)
        {
            return new PgConflictAction(ToAtom(@do, Keyword.Do), action);
        }

        /// <summary>
        /// Characteristics may appear both before and after the body; the two lists become separate
        /// sequences, each keeping its source order.
        /// </summary>
        protected virtual PgCreateProcedure CreatePgCreateProcedure(SqlProcedureStart st, SqlName name, SqlParameterList paramL, IList<ISqlRoutineCharacteristic> routineCharacteristics, SqlRoutineBody body, IList<ISqlRoutineCharacteristic> routineCharacteristics2)
        {
            return new PgCreateProcedure(st, name, paramL, routineCharacteristics.ToSeq(), body, routineCharacteristics2.ToSeq());
        }

        protected virtual PgAtomicProcedureBody CreateAtomicProcedureBody(SqlCompoundStat compoundStat)
        {
            return new PgAtomicProcedureBody(compoundStat);
        }

        /// <summary>
        /// The Pg node is needed only for BEGIN ATOMIC; without the ATOMIC token the base compound
        /// statement is built.
        /// </summary>
        protected virtual SqlCompoundStat CreateCompoundStat(Token begin, Token atomic, IList<ISqlStatement> statscolon, SqlExceptionHandlerSection exception, Token end_, SqlName label)
        {
            if (atomic == null)
            {
                return base.CreateCompoundStat(begin, statscolon, exception, end_, label);
            }
            
            return new PgCompoundStat(ToAtom(begin, Keyword.Begin), ToAtom(atomic, Keyword.Atomic), statscolon.ToSeq(), exception, ToAtom(end_, Keyword.End_), label);
        }

        /// <summary>
        /// The CONSTANT token is optional; the remaining parts are passed through as given.
        /// </summary>
        protected virtual PgLocalVariableDeclare CreateLocalVariableDeclare(SqlNameList names, Token constant, SqlTypeAttribute type, SqlCollate collate, SqlNotNullClause notnull, SqlLocalVariableAssignExpression AssignExpression)
        {
            return new PgLocalVariableDeclare(names, ToAtom(constant, Keyword.Constant), type, collate, notnull, AssignExpression);
        }

        /// <summary>
        /// Short form for a declaration that has only names and an assignment; constant, type,
        /// collate and not-null are filled with Option.Empty.
        /// </summary>
        protected virtual PgLocalVariableDeclare CreateLocalVariableDeclare(SqlNameList names,
            SqlLocalVariableAssignExpression localVariableAssignExpression)
        {
            return new PgLocalVariableDeclare(names, Option.Empty, Option.Empty, Option.Empty, Option.Empty, localVariableAssignExpression);
        }

        /// <summary>
        /// A second parameter mode or a default value forces the Pg node, because the base overload
        /// accepts neither. Otherwise the base factory receives only the first mode, the name and
        /// the type.
        /// </summary>
        protected virtual SqlParameterDeclarationValue CreateParameterDeclarationValue(SqlBaseParameterMode parameterMode, SqlName name, SqlBaseParameterMode parameterMode2, SqlDataType type, PgParameterDefaultExpr defaultValue)
        {
            if (parameterMode2 != null || defaultValue != null)
            {
                return new PgParameterDeclarationValue(parameterMode, name, parameterMode2, type, defaultValue);
            }
            
            return base.CreateParameterDeclarationValue(parameterMode, name, type);
        }

        protected virtual PgWindowRoutineClause CreateWindowRoutineClause(Token tkWindow)
        {
            return new PgWindowRoutineClause(ToAtom(tkWindow, Keyword.Window));
        }

        /// <summary>
        /// The token is always stored with kind PgKeywordKind.Stable, whatever its text.
        /// </summary>
        protected virtual PgReturnBehaviorClause CreateReturnBehaviorClause(Token stable)
        {
            return new PgReturnBehaviorClause(ToAtom(stable, PgKeywordKind.Stable, false));
        }

        protected virtual PgLeakproofClause CreateLeakproofClause(Token @not, Token leakproof)
        {
            return new PgLeakproofClause(ToAtom(@not, Keyword.Not), ToAtom(leakproof, PgKeywordKind.Leakproof, false));
        }

        /// <summary>
        /// The Choice holds either the DEFAULT keyword or the = operator that introduces the
        /// default expression.
        /// </summary>
        protected virtual PgParameterDefaultExpr CreateParameterDefaultExpr(Choice<SqlOperator, SqlKeyword> defaultOrEqual, SqlExpr expr)
        {
            return new PgParameterDefaultExpr(defaultOrEqual, expr);
        }

        /// <summary>
        /// The mode token is converted by ToParallelKeyword rather than by ToAtom with a fixed
        /// kind.
        /// </summary>
        protected virtual PgParallelClause CreateParallelClause(Token parallel, Token parallelMode)
        {
            return new PgParallelClause(ToAtom(parallel, Keyword.Parallel), ToParallelKeyword(parallelMode));
        }

        protected virtual PgCostClause CreateCostClause(Token cost, SqlSignedNumericLiteral executionCost)
        {
            return new PgCostClause(ToAtom(cost, Keyword.Cost), executionCost);
        }

        protected virtual PgRowsClause CreateRowsClause(Token rows, SqlSignedNumericLiteral resultRows)
        {
            return new PgRowsClause(ToAtom(rows, Keyword.Rows), resultRows);
        }

        protected virtual PgSupportFunctionClause CreateSupportFunctionClause(Token support, SqlName functionName)
        {
            return new PgSupportFunctionClause(ToAtom(support, PgKeywordKind.Support, false), functionName);
        }

        /// <summary>
        /// Each FOR TYPE clause is joined with its separating comma token.
        /// </summary>
        protected virtual PgTransformClause CreateTransformClause(Token transform, IList<PgForTypeClause> forTypeClauses, IList<Token> commas)
        {
            return new PgTransformClause(ToAtom(transform, Keyword.Transform), ToCommaSeq(forTypeClauses, commas));
        }

        protected virtual PgForTypeClause CreateForTypeClause(Token tkfor, Token type, SqlName name)
        {
            return new PgForTypeClause(ToAtom(tkfor, Keyword.For), ToAtom(type, Keyword.Type), name);
        }

        /// <summary>
        /// Returns null when the token is missing. Otherwise the keyword kind is looked up through
        /// mapper.GetKeyword over PgRowTypeOrTypeKeywords, and the token text is kept as written.
        /// </summary>
        protected PgRowTypeOrTypeKeyword ToRowTypeOrTypeKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }

            // The enum's type name is passed to the mapper as a string together with the token.
            var classType = typeof(PgRowTypeOrTypeKeywords).Name;
            var metadata = default(AtomMetadata);

            return new PgRowTypeOrTypeKeyword(
                token.val,
                mapper.GetKeyword<PgRowTypeOrTypeKeywords>(token, classType),
                ref base.CreateAtomMetadata(token, ref metadata, false));
        }
        
        /// <summary>
        /// Builds name%ROWTYPE or name%TYPE: the percent sign becomes a Percent atom and the
        /// following word goes through ToRowTypeOrTypeKeyword.
        /// </summary>
        protected virtual PgPercRowTypeOrTypeAttribute CreatePercRowtypeOrTypeAttribute(SqlName name, Token perc, Token type)
        {
            return new PgPercRowTypeOrTypeAttribute(name, ToAtom(perc, Punctuator.Percent),
                ToRowTypeOrTypeKeyword(type));
        }

        /// <summary>
        /// Both the opening and the closing tag tokens become DollarTag atoms, and the statements
        /// between them are kept in order.
        /// </summary>
        protected virtual PgRoutineBodyDollarTag CreateRoutineBodyDollarTag(Token dollarTag, IList< ISqlStatement > statements, Token dollarTag2)
        {
            return new PgRoutineBodyDollarTag(ToAtom(dollarTag, PgPunctuator.DollarTag), statements.ToSeq(), ToAtom(dollarTag2, PgPunctuator.DollarTag));
        }

        /// <summary>
        /// As with procedures, the characteristic lists before and after the routine body are
        /// stored as separate sequences.
        /// </summary>
        protected virtual PgCreateFunction CreateFunctionDefinition(SqlFunctionDefinitionStart function, SqlName name, SqlParameterList pl, SqlReturnsClause rt, IList< ISqlRoutineCharacteristic > characteristics, SqlDispatchClause dis, SqlRoutineBody routine, IList< ISqlRoutineCharacteristic > characteristics2)
        {
            return new PgCreateFunction(function, name, pl, rt, characteristics.ToSeq(), dis, routine, characteristics2.ToSeq());
        }

        /// <summary>
        /// SETOF requires the Pg node; without it the base returns-data-type node is built.
        /// </summary>
        protected virtual SqlReturnsDataType CreateReturnsDataType(Token setof, SqlDataType type, SqlLocatorIndication locator)
        {
            if (setof != null)
            {
                return new PgReturnsDataType(ToAtom(setof, PgKeywordKind.SetOf, false), type, locator);
            }
            
            return base.CreateReturnsDataType(type, locator);
        }

        protected virtual PgUsingItem CreateUsingItem(SqlExpr argument, SqlAsCorrelationName correlationName)
        {
            return new PgUsingItem(argument, correlationName);
        }

        protected virtual PgExternalSecurityClause CreateSecurityClause(Token external, SqlSecurityClause securityClause)
        {
            return new PgExternalSecurityClause(ToAtom(external, Keyword.External), securityClause);
        }

        protected virtual PgSetClause CreateSetClause(Token @set, PgConfigurationParameterClause configurationParameter)
        {
            return new PgSetClause(ToAtom(@set, Keyword.Set), configurationParameter);
        }

        /// <summary>
        /// RESET is represented as a PgSetClause whose parameter clause holds only the name, with
        /// the assignment and FROM CURRENT options left empty through default Option values.
        /// </summary>
        protected virtual PgSetClause CreateResetClause(Token reset, SqlName name)
        {
            return new PgSetClause(this.ToAtom(reset, Keyword.Set), new PgConfigurationParameterClause(name, default(Option<PgAssignmentExpression>), default(Option<PgFromCurrentClause>)));
        }

        /// <summary>
        /// Wraps a SET or RESET clause so that it can sit among a routine's other characteristics.
        /// </summary>
        protected virtual PgSetClauseRoutineCharacteristic CreateSetClauseRoutineCharacteristic(PgSetClause setClause)
        {
            return new PgSetClauseRoutineCharacteristic(setClause);
        }
    }
}
