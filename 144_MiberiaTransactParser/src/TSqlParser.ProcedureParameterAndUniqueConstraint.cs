/*
 * Parses T-SQL procedure parameter declarations, their "= expression" defaults, and UNIQUE table
 * constraints from token fragments, returning AST nodes or null. Each rule allocates a cursor over
 * its fragment and hands sub-rules a child fragment through Save, CreateFragment, Sync and Commit.
 * Optional elements are handled with goto-based backtracking: a failure jumps to the label of the
 * nearest earlier optional element, which retries the parse without that element. CS0162
 * (unreachable code) is disabled because some statements after the goto jumps can never run.
 */
#pragma warning disable CS0162

using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using AST = Miberia.Transact.Sql.Ast;
using Miberia.Transact.Parser;
using SimpleParser = Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser
    {
        #region ProcedureParameter

        /// <summary>
        /// Tries two alternatives in turn and returns the first that parses. The first requires
        /// NotNullClause followed by ProcedureParameterDefault. The second makes both optional and
        /// tries the default before the not-null clause. Both build the node with
        /// CreateProcedureParameter, passing the same argument order. The method returns null when
        /// neither alternative parses.
        /// </summary>
        protected virtual
        AST.TSqlProcedureParameter
        ProcedureParameter(in Fragment<Token> s)
        {
            // One cursor is declared for both alternative blocks, and each block allocates it
            // again from s.
            CursorForFragment<Token> c = default;
            {
                // One bit per optional element: 8 is AS, 4 is VARYING, 2 is OUT/OUTPUT and 1 is
                // READONLY. A set bit means the element is already treated as absent, so a later
                // failure that reaches its label gives up on it instead of retrying.
                uint     flags = 0;
                int      rootIndex = 0;
                SqlName  nameResult = null;
                SqlName  name = null;
                Token    asToken = null;
                SqlDataType typeResult = null;
                SqlDataType dataType = null;
                Token    varyingToken = null;
                SqlNotNullClause notNullResult = null;
                SqlNotNullClause notNull = null;
                ISqlParameterDefaultValue defaultResult = null;
                ISqlParameterDefaultValue defaultValue = null;
                AST.TSqlOutOrOutput outResult = null;
                AST.TSqlOutOrOutput outOrOutput = null;
                Token    readOnlyToken = null;

                // These hold each optional element's value from just before it was tried, so a
                // backtrack can put that value back.
                Token savedReadOnlyToken = readOnlyToken;
                AST.TSqlOutOrOutput savedOutOrOutput = outOrOutput;
                Token savedVaryingToken = varyingToken;
                Token savedAsToken = asToken;

                if (!s.MλAlloc(out c)) goto expandB5;
                // The root index is recorded so that, if every retry fails, Reset can return the
                // cursor to where this rule started.
                rootIndex = c.RootIndex;
                c.Save();
                nameResult = AtName(c.CreateFragment());
                // No optional element has been tried yet, so an AtName failure skips the retry
                // chain and goes straight to the second alternative.
                if (nameResult.MλIsFail()) { c.Rollback(); goto expandB9; }
                c.Sync();
                c.Commit();
                name = nameResult;
                // This checkpoint is left open. If a later step fails, expandB8 restores the
                // cursor to it and skips AS.
                c.Save();
                // With no token left, AS is marked absent at once. Control then falls through to
                // the type, which will fail against the empty input.
                if (!c.MoveNext())
                    flags |= 8;
                else
                {
                    // Clearing the bit marks AS as present and still open to a later retry without
                    // it.
                    flags &= ~8u;
                {
                    savedAsToken = asToken;
                    if (!(c.Value != null
                                && c.Value.MλMatch(Tokens._AS, this)))
                    {
                        MλFailed(c.Value);
                        // For "@p int", the token "int" is not AS. expandB8 then restores the
                        // cursor, sets bit 8 and parses "int" as the type at expandB2.
                        goto expandB8;
                    }
                    MλMatched(c.Value);
                    asToken = c.Value;
                }
                } //End on Optional case.
            expandB2: ; // SubP_Expand_OR
                c.Save();
                typeResult = Type(c.CreateFragment());
                // The nearest earlier optional is AS, so a type failure is retried with AS
                // dropped. If AS was never present, bit 8 is already set and the alternative
                // fails.
                if (typeResult.MλIsFail()) { c.Rollback(); goto expandB8; }
                c.Sync();
                c.Commit();
                dataType = typeResult;
                c.Save();
                if (!c.MoveNext())
                    flags |= 4;
                else
                {
                    flags &= ~4u;
                {
                    savedVaryingToken = varyingToken;
                    if (!(c.Value != null
                                && c.Value.MλMatch(Tokens._VARYING, this)))
                    {
                        MλFailed(c.Value);
                        // If the token after the type is not VARYING, expandB7 restores the cursor
                        // to before it, sets bit 4 and resumes at the not-null clause.
                        goto expandB7;
                    }
                    MλMatched(c.Value);
                    varyingToken = c.Value;
                }
                } //End on Optional case.
            expandB3: ; // SubP_Expand_OR
                c.Save();
                // In this alternative the not-null clause is required. A failure here backtracks
                // through VARYING and then AS. Once both bits are set, the block ends at expandB9
                // and the second alternative runs.
                notNullResult = NotNullClause(c.CreateFragment());
                if (notNullResult.MλIsFail()) { c.Rollback(); goto expandB7; }
                c.Sync();
                c.Commit();
                notNull = notNullResult;
                c.Save();
                // The default is also required here. Whether a bare parameter passes depends on
                // ProcedureParameterDefault and EqualDefault, which need an "=" token.
                defaultResult = ProcedureParameterDefault(c.CreateFragment());
                if (defaultResult.MλIsFail()) { c.Rollback(); goto expandB7; }
                c.Sync();
                c.Commit();
                defaultValue = defaultResult;
                c.Save();
                // OUT/OUTPUT is parsed by a sub-rule, so there is no end-of-input check. The bit
                // is cleared before the attempt.
                flags &= ~2u;
                {
                    savedOutOrOutput = outOrOutput;
                    c.Save();
                    outResult = OutOrOutput(c.CreateFragment());
                    // A failed OUT/OUTPUT goes to expandB6, which resumes at READONLY with OUT
                    // marked absent.
                    if (outResult.MλIsFail()) { c.Rollback(); goto expandB6; }
                    c.Sync();
                    c.Commit();
                    outOrOutput = outResult;
                }
            expandB4: ; // SubP_Expand_OR
                c.Save();
                // Reaching the end of input here marks READONLY absent, so the parameter is
                // accepted without it.
                if (!c.MoveNext())
                    flags |= 1;
                else
                {
                    flags &= ~1u;
                {
                    savedReadOnlyToken = readOnlyToken;
                    if (!(c.Value != null
                                && c.Value.MλMatch(Tokens._READONLY, this)))
                    {
                        MλFailed(c.Value);
                        // A token that is not READONLY lands on expandB5. Bit 1 is still clear, so
                        // the cursor returns to before that token, and the parameter ends without
                        // consuming it.
                        goto expandB5;
                    }
                    MλMatched(c.Value);
                    readOnlyToken = c.Value;
                }
                } //End on Optional case.
                // All elements are settled, so the retry chain below is skipped.
                goto expandA6; //Break expanded subpath
            // Each of these labels handles one optional element, from last to first. If its bit is
            // clear, it moves the cursor back to the element's checkpoint, marks the element
            // absent, restores its saved value and resumes just after it. Otherwise Rollback drops
            // that checkpoint and control falls to the earlier element's label.
            expandB5: ; // SubP_Expand_OR
                if ((flags & 1) == 0)
                {
                    c.Restore();
                    flags |= 1;
                    readOnlyToken = savedReadOnlyToken;
                    goto expandA6; //Break expanded subpath
                }
                // READONLY was already given up, so its checkpoint is discarded and the retry
                // moves on to OUT.
                c.Rollback();
            expandB6: ; // SubP_Expand_OR
                if ((flags & 2) == 0)
                {
                    c.Restore();
                    flags |= 2;
                    outOrOutput = savedOutOrOutput;
                    // After dropping OUT, READONLY is tried again from the restored position.
                    goto expandB4;
                }
                c.Rollback();
            expandB7: ; // SubP_Expand_OR
                if ((flags & 4) == 0)
                {
                    c.Restore();
                    flags |= 4;
                    varyingToken = savedVaryingToken;
                    // After dropping VARYING, parsing resumes at the required not-null clause.
                    goto expandB3;
                }
                c.Rollback();
            expandB8: ; // SubP_Expand_OR
                if ((flags & 8) == 0)
                {
                    c.Restore();
                    flags |= 8;
                    asToken = savedAsToken;
                    // After dropping AS, the type is parsed from the restored position.
                    goto expandB2;
                }
                c.Rollback();
            // Every optional combination has failed, so the cursor is reset to the rule's start
            // and the second alternative is tried.
            expandB9: ;
                c.Reset(rootIndex);
                goto expandA10; //Break expanded subpath
            expandA6:;
                // The position reached is propagated to the parent fragment, so the caller
                // continues after the parameter.
                c.SyncParent();
                return CreateProcedureParameter(name, asToken, dataType, varyingToken, defaultValue, notNull, outOrOutput, readOnlyToken);
            }
            // The second alternative matches name, optional AS, type, optional VARYING, optional
            // default, optional not-null clause, optional OUT/OUTPUT and optional READONLY, in
            // that order.
            expandA10:;
            {
                // Bits here are 512 for AS, 256 for VARYING, 128 for the default, 64 for the
                // not-null clause, 32 for OUT/OUTPUT and 16 for READONLY. They follow the same
                // rule: a set bit means absent.
                uint     flags = 0;
                int      rootIndex = 0;
                SqlName  nameResult = null;
                SqlName  name = null;
                Token    asToken = null;
                SqlDataType typeResult = null;
                SqlDataType dataType = null;
                Token    varyingToken = null;
                ISqlParameterDefaultValue defaultResult = null;
                ISqlParameterDefaultValue defaultValue = null;
                SqlNotNullClause notNullResult = null;
                SqlNotNullClause notNull = null;
                AST.TSqlOutOrOutput outResult = null;
                AST.TSqlOutOrOutput outOrOutput = null;
                Token    readOnlyToken = null;

                Token savedReadOnlyToken = readOnlyToken;
                AST.TSqlOutOrOutput savedOutOrOutput = outOrOutput;
                // The default and the not-null clause are optional in this alternative, so their
                // earlier values are saved as well.
                SqlNotNullClause savedNotNull = notNull;
                ISqlParameterDefaultValue savedDefaultValue = defaultValue;
                Token savedVaryingToken = varyingToken;
                Token savedAsToken = asToken;

                if (!s.MλAlloc(out c)) goto expandC5;
                rootIndex = c.RootIndex;
                c.Save();
                nameResult = AtName(c.CreateFragment());
                // A missing name ends the whole method with null through expandC11 and expandC13.
                if (nameResult.MλIsFail()) { c.Rollback(); goto expandC11; }
                c.Sync();
                c.Commit();
                name = nameResult;
                c.Save();
                if (!c.MoveNext())
                    flags |= 512;
                else
                {
                    flags &= ~512u;
                {
                    savedAsToken = asToken;
                    if (!(c.Value != null
                                && c.Value.MλMatch(Tokens._AS, this)))
                    {
                        MλFailed(c.Value);
                        goto expandC10;
                    }
                    MλMatched(c.Value);
                    asToken = c.Value;
                }
                } //End on Optional case.
            expandC0: ; // SubP_Expand_OR
                c.Save();
                typeResult = Type(c.CreateFragment());
                // A type failure retries without AS, or ends this alternative if AS is already
                // marked absent.
                if (typeResult.MλIsFail()) { c.Rollback(); goto expandC10; }
                c.Sync();
                c.Commit();
                dataType = typeResult;
                c.Save();
                if (!c.MoveNext())
                    flags |= 256;
                else
                {
                    flags &= ~256u;
                {
                    savedVaryingToken = varyingToken;
                    if (!(c.Value != null
                                && c.Value.MλMatch(Tokens._VARYING, this)))
                    {
                        MλFailed(c.Value);
                        goto expandC9;
                    }
                    MλMatched(c.Value);
                    varyingToken = c.Value;
                }
                } //End on Optional case.
            expandC1: ; // SubP_Expand_OR
                c.Save();
                // The default is tried before the not-null clause, unlike the first alternative.
                // So "@p int = 1" can parse here even when the first alternative requires a
                // not-null clause.
                flags &= ~128u;
                {
                    savedDefaultValue = defaultValue;
                    c.Save();
                    defaultResult = ProcedureParameterDefault(c.CreateFragment());
                    // A failed default goes to expandC8, which marks it absent and resumes at the
                    // not-null clause.
                    if (defaultResult.MλIsFail()) { c.Rollback(); goto expandC8; }
                    c.Sync();
                    c.Commit();
                    defaultValue = defaultResult;
                }
            expandC2: ; // SubP_Expand_OR
                c.Save();
                flags &= ~64u;
                {
                    savedNotNull = notNull;
                    c.Save();
                    notNullResult = NotNullClause(c.CreateFragment());
                    // A failed not-null clause goes to expandC7, which marks it absent and resumes
                    // at OUT/OUTPUT.
                    if (notNullResult.MλIsFail()) { c.Rollback(); goto expandC7; }
                    c.Sync();
                    c.Commit();
                    notNull = notNullResult;
                }
            expandC3: ; // SubP_Expand_OR
                c.Save();
                flags &= ~32u;
                {
                    savedOutOrOutput = outOrOutput;
                    c.Save();
                    outResult = OutOrOutput(c.CreateFragment());
                    if (outResult.MλIsFail()) { c.Rollback(); goto expandC6; }
                    c.Sync();
                    c.Commit();
                    outOrOutput = outResult;
                }
            expandC4: ; // SubP_Expand_OR
                c.Save();
                if (!c.MoveNext())
                    flags |= 16;
                else
                {
                    flags &= ~16u;
                {
                    savedReadOnlyToken = readOnlyToken;
                    if (!(c.Value != null
                                && c.Value.MλMatch(Tokens._READONLY, this)))
                    {
                        MλFailed(c.Value);
                        goto expandC5;
                    }
                    MλMatched(c.Value);
                    readOnlyToken = c.Value;
                }
                } //End on Optional case.
                // All elements are settled, so the retry chain is skipped.
                goto expandC12; //Break expanded subpath
            // This chain works like the first alternative's, with six levels. A level with its bit
            // clear retries without its element, and a level with its bit set rolls back and falls
            // through.
            expandC5: ; // SubP_Expand_OR
                if ((flags & 16) == 0)
                {
                    c.Restore();
                    flags |= 16;
                    readOnlyToken = savedReadOnlyToken;
                    goto expandC12; //Break expanded subpath
                }
                c.Rollback();
            expandC6: ; // SubP_Expand_OR
                if ((flags & 32) == 0)
                {
                    c.Restore();
                    flags |= 32;
                    outOrOutput = savedOutOrOutput;
                    goto expandC4;
                }
                c.Rollback();
            expandC7: ; // SubP_Expand_OR
                if ((flags & 64) == 0)
                {
                    c.Restore();
                    flags |= 64;
                    notNull = savedNotNull;
                    goto expandC3;
                }
                c.Rollback();
            expandC8: ; // SubP_Expand_OR
                if ((flags & 128) == 0)
                {
                    c.Restore();
                    flags |= 128;
                    defaultValue = savedDefaultValue;
                    // After dropping the default, the not-null clause is retried from the restored
                    // position.
                    goto expandC2;
                }
                c.Rollback();
            expandC9: ; // SubP_Expand_OR
                if ((flags & 256) == 0)
                {
                    c.Restore();
                    flags |= 256;
                    varyingToken = savedVaryingToken;
                    goto expandC1;
                }
                c.Rollback();
            expandC10: ; // SubP_Expand_OR
                if ((flags & 512) == 0)
                {
                    c.Restore();
                    flags |= 512;
                    asToken = savedAsToken;
                    goto expandC0;
                }
                c.Rollback();
            // Both alternatives have now failed, so the cursor is reset and the method falls
            // through to return null.
            expandC11: ;
                c.Reset(rootIndex);
                goto expandC13; //Break expanded subpath
            expandC12:;
                c.SyncParent();
                return CreateProcedureParameter(name, asToken, dataType, varyingToken, defaultValue, notNull, outOrOutput, readOnlyToken);
            }
            expandC13:;

            return null;
        }


        #endregion ProcedureParameter

        #region ProcedureParameterDefault

        /// <summary>
        /// Accepts exactly one EqualDefault and returns it. It returns null when EqualDefault fails
        /// or the cursor cannot be allocated.
        /// </summary>
        protected virtual
        ISqlParameterDefaultValue
        ProcedureParameterDefault(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            {
                int          rootIndex = 0;
                AST.TSqlEqualDefault equalDefaultResult = null;
                AST.TSqlEqualDefault equalDefault = null;


                // If allocation fails, control falls to expandA3, resets to the unset root index
                // and returns null.
                if (s.MλAlloc(out c))
                {
                    rootIndex = c.RootIndex;
                    c.Save();
                    equalDefaultResult = EqualDefault(c.CreateFragment());
                    // A failed EqualDefault resets the cursor to the start, so no tokens are
                    // consumed.
                    if (equalDefaultResult.MλIsFail()) { c.Rollback(); goto expandA3; }
                    c.Sync();
                    c.Commit();
                    equalDefault = equalDefaultResult;
                    goto expandA1;
                }
                expandA3:;
                c.Reset(rootIndex);
                goto expandA5;
            expandA1:;
                // The position is pushed to the parent only on success.
                c.SyncParent();
                return equalDefault;
            }
            expandA5:;

            return null;
        }


        #endregion ProcedureParameterDefault

        #region EqualDefault

        /// <summary>
        /// Matches an "=" token followed by an Expression, and builds the node from both. For "=
        /// 5", eqToken is "=" and expr is parsed from "5".
        /// </summary>
        protected virtual
        AST.TSqlEqualDefault
        EqualDefault(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            {
                int      rootIndex = 0;
                Token    eqToken = null;
                SqlExpr  exprResult = null;
                SqlExpr  expr = null;


                if (s.MλAlloc(out c))
                {
                    rootIndex = c.RootIndex;
                    // Empty input fails without calling MλFailed, because there is no token to
                    // report.
                    if (!c.MoveNext())
                        goto expandA4;
                    if (!(c.Value != null
                                && c.Value.MλMatch(Tokens._EQ, this)))
                    {
                        MλFailed(c.Value);
                        // Any first token other than "=" fails the rule and resets the cursor.
                        goto expandA4;
                    }
                    MλMatched(c.Value);
                    eqToken = c.Value;
                    c.Save();
                    // The expression is parsed from the token after "=". If it fails, the "="
                    // match is discarded by the reset below.
                    exprResult = Expression(c.CreateFragment());
                    if (exprResult.MλIsFail()) { c.Rollback(); goto expandA4; }
                    c.Sync();
                    c.Commit();
                    expr = exprResult;
                    goto expandA1;
                }
                expandA4:;
                c.Reset(rootIndex);
                goto expandA6;
            expandA1:;
                c.SyncParent();
                // Success returns the built node. Every failure path returns null.
                return CreateEqualDefault(eqToken, expr);
            }
            expandA6:;

            return null;
        }


        #endregion EqualDefault

        #region UniqueConstraintDefinition

        /// <summary>
        /// Parses a unique specification, an optional clustered/nonclustered keyword, a
        /// parenthesised column list with commas, an optional WITH clause and an optional ON
        /// clause. It returns CreateUniqueConstraintDefinition, or null on failure.
        /// </summary>
        protected override
        SqlTableConstraint
        UniqueConstraintDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            {
                // Bits are 4 for the clustered keyword, 2 for WITH and 1 for ON. A set bit means
                // the element is treated as absent.
                uint    flags = 0;
                int     rootIndex = 0;
                SqlUniqueSpecification uniqueResult = null;
                SqlUniqueSpecification unique = null;
                AST.TSqlClusteredNonClusteredKeyword clusteredResult = null;
                AST.TSqlClusteredNonClusteredKeyword clustered = null;
                Token   leftParen = null;
                SqlColumnNameElement columnResult = null;
                IList<SqlColumnNameElement> columns = null;
                Token   comma = null;
                SqlColumnNameElement column = null;
                IList<Token> commas = null;
                Token   rightParen = null;
                AST.TSqlUniqueColumnConstraintWith withResult = null;
                AST.TSqlUniqueColumnConstraintWith withClause = null;
                AST.TSqlOnPartitionOrExpr onPartitionResult = null;
                AST.TSqlOnPartitionOrExpr onPartition = null;

                // These saved values let a backtrack clear an optional clause that parsed but led
                // to a later failure.
                AST.TSqlOnPartitionOrExpr savedOnPartition = onPartition;
                AST.TSqlUniqueColumnConstraintWith savedWithClause = withClause;
                (int commas, int name, Token comma) listState = default;
                AST.TSqlClusteredNonClusteredKeyword savedClustered = clustered;

                if (!s.MλAlloc(out c)) goto expandB3;
                rootIndex = c.RootIndex;
                c.Save();
                uniqueResult = UniqueSpecification(c.CreateFragment());
                // No optional element has been tried yet, so a failed unique specification goes
                // straight to the reset.
                if (uniqueResult.MλIsFail()) { c.Rollback(); goto expandB6; }
                c.Sync();
                c.Commit();
                unique = uniqueResult;
                // This checkpoint is left open, so expandB5 can return to it and retry the column
                // list without the clustered keyword.
                c.Save();
                flags &= ~4u;
                {
                    savedClustered = clustered;
                    c.Save();
                    clusteredResult = ClusteredNonClusteredKeyword(c.CreateFragment());
                    if (clusteredResult.MλIsFail()) { c.Rollback(); goto expandB5; }
                    c.Sync();
                    c.Commit();
                    clustered = clusteredResult;
                }
            // This is the resume point for both paths, with and without the clustered keyword.
            expandA0: ; // SubP_Expand_OR
                // A missing "(" backtracks to the clustered keyword. If that was already dropped,
                // the whole rule fails.
                if (!c.MoveNext()) goto expandB5;
                if (!(c.Value != null
                            && c.Value.MλMatch(Tokens._LPAR, this)))
                {
                    MλFailed(c.Value);
                    goto expandB5;
                }
                MλMatched(c.Value);
                leftParen = c.Value;
                c.Save();
                // At least one column is required before any comma.
                columnResult = IndexColumnItem(c.CreateFragment());
                if (columnResult.MλIsFail()) { c.Rollback(); goto expandB5; }
                c.Sync();
                c.Commit();
                column = columnResult;
                MatcherOps.AddBinding<SqlColumnNameElement, SqlColumnNameElement>(ref columns, column);

                // Each pass tries one ", column" pair and stops at the first pair that does not
                // fully match.
                while (true)
                {

                    // The checkpoint is taken before the comma, so a rejected pair can be undone
                    // at expandA1.
                    c.Save();
                    // With no token left, the trimming below is skipped. At expandA1, the ")"
                    // check fails and the rule backtracks.
                    if (!c.MoveNext()) goto expandA1;
                    // Records list counts and the last comma before this pair. For "(a, b)", the
                    // second pass records (1, 2, ",").
                    listState = (commas == null ? 0 : commas.Count, columns == null ? 0 : columns.Count, comma);
                    if (!(c.Value != null
                                && c.Value.MλMatch(Tokens._COMMA, this)))
                    {
                        MλFailed(c.Value);
                        break;
                    }
                    MλMatched(c.Value);
                    comma = c.Value;
                    c.Save();
                    columnResult = IndexColumnItem(c.CreateFragment());
                    // A comma not followed by a column ends the list. For "(a, )", the comma is
                    // later undone and ")" is then matched.
                    if (columnResult.MλIsFail()) { c.Rollback(); break; }
                    c.Sync();
                    c.Commit();
                    column = columnResult;
                    MatcherOps.AddBinding<SqlColumnNameElement, SqlColumnNameElement>(ref columns, column);
                    if (comma.MλIsFail()) break;

                    // The comma is appended only after its column, so the list holds one comma
                    // fewer than columns.
                    MatcherOps.AddBinding<Token, Token>(ref commas, comma);
                    // The pair is accepted, so the checkpoint taken at the start of this pass is
                    // closed.
                    c.Commit();
                }
                // The lists are cut back to the counts taken before the failed pair, and the last
                // comma is restored. For "(a, b)", the counts stay 1 and 2.
                MatcherOps.SetLength<Token>(commas, listState.commas);
                MatcherOps.SetLength<SqlColumnNameElement>(columns, listState.name);
                comma = listState.comma;

            expandA1: ;
                // Returns the cursor to the checkpoint from the last pass, so the unmatched token
                // is read again as ")".
                c.Rollback();
                if (!c.MoveNext()) goto expandB5;
                if (!(c.Value != null
                            && c.Value.MλMatch(Tokens._RPAR, this)))
                {
                    MλFailed(c.Value);
                    // A non-")" token backtracks to the clustered keyword through expandB5.
                    goto expandB5;
                }
                MλMatched(c.Value);
                rightParen = c.Value;
                c.Save();
                // WITH is optional. Its bit is cleared before the attempt, and a failure goes to
                // expandB4.
                flags &= ~2u;
                {
                    savedWithClause = withClause;
                    c.Save();
                    withResult = UniqueColumnConstraintWith(c.CreateFragment());
                    if (withResult.MλIsFail()) { c.Rollback(); goto expandB4; }
                    c.Sync();
                    c.Commit();
                    withClause = withResult;
                }
            // ON is optional. A failure goes to expandB3, which accepts the constraint without it.
            expandA2: ; // SubP_Expand_OR
                c.Save();
                flags &= ~1u;
                {
                    savedOnPartition = onPartition;
                    c.Save();
                    onPartitionResult = OnPartitionOrExpr(c.CreateFragment());
                    if (onPartitionResult.MλIsFail()) { c.Rollback(); goto expandB3; }
                    c.Sync();
                    c.Commit();
                    onPartition = onPartitionResult;
                }
                // The constraint is complete, so the retry chain below is skipped.
                goto expandA7; //Break expanded subpath
            // The ON clause is marked absent and the constraint finishes with the cursor before
            // the unmatched tokens.
            expandB3: ; // SubP_Expand_OR
                if ((flags & 1) == 0)
                {
                    flags |= 1;
                    c.Restore();
                    onPartition = savedOnPartition;
                    goto expandA7; //Break expanded subpath
                }
                c.Rollback();
            expandB4: ; // SubP_Expand_OR
                if ((flags & 2) == 0)
                {
                    flags |= 2;
                    c.Restore();
                    withClause = savedWithClause;
                    // After dropping WITH, the ON clause is retried from the restored position.
                    goto expandA2;
                }
                c.Rollback();
            expandB5: ; // SubP_Expand_OR
                if ((flags & 4) == 0)
                {
                    flags |= 4;
                    c.Restore();
                    clustered = savedClustered;
                    // After dropping the clustered keyword, "(" and the column list are parsed
                    // again from the restored position.
                    goto expandA0;
                }
                c.Rollback();
            // All options have failed, so the cursor is reset to the rule's start before returning
            // null.
            expandB6: ;
                c.Reset(rootIndex);
                goto expandA8; //Break expanded subpath
            expandA7:;
                // The position after the constraint is passed to the parent fragment before the
                // node is built.
                c.SyncParent();
                return CreateUniqueConstraintDefinition(unique, clustered, leftParen, columns, commas, rightParen, withClause, onPartition);
            }
            expandA8:;

            // Reached only through expandA8, after the reset.
            return null;
        }
        #endregion UniqueConstraintDefinition

    }
}
