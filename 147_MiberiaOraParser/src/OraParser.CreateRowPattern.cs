/*
 * Builds Oracle-dialect syntax tree nodes from scanner tokens and child nodes the grammar has
 * already built. The covered constructs include analytic-view subqueries, WITH with PL/SQL
 * declarations, ORDER SIBLINGS BY, FOR UPDATE locking options, CONNECT BY, pivot and unpivot,
 * SAMPLE, cross joins and MATCH_RECOGNIZE row patterns. Each factory turns its tokens into atoms
 * tagged with a keyword, punctuator or operator value through ToAtom. Element lists arrive
 * together with their separating comma tokens and are merged by ToCommaSeq before the node is
 * built. No state is kept between calls, and almost every factory is protected virtual, so a
 * derived parser can replace how any single node is made.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.Ora.Parser
{
    public partial class OraParser
    {

        /// <summary>
        /// Pairs the HIERARCHIES keyword atom with its alias column list, which is passed through
        /// as given.
        /// </summary>
        protected virtual Sql.Ast.OraHierarchiesClause CreateHierarchiesClause
            (
            Token tkhier,
            SqlColumnNameList hierAlias
            )
        {
            return new Sql.Ast.OraHierarchiesClause(
                ToAtom(tkhier,Sql.Ast.Keyword.Hierarchies),
                hierAlias
                );
        }

        /// <summary>
        /// Children are handed to the node in source order: USING, the view name, then the
        /// hierarchies, filter and added-calculation clauses built by the other factories.
        /// </summary>
        protected virtual Sql.Ast.OraSubAvClause CreateSubAvClause
            (
            Token tkusing,
            SqlName avName,
            Sql.Ast.OraHierarchiesClause hierClause,
            Sql.Ast.OraFilterClauses filterClauses,
            Sql.Ast.OraAddCalcsClause addCalcsClause
            )

        {
            return new Sql.Ast.OraSubAvClause(
                ToAtom(tkusing,Keyword.Using),
                avName,
                hierClause,
                filterClauses,
                addCalcsClause
                );
        }

        /// <summary>
        /// Builds the named ANALYTIC VIEW AS ( ... ) factoring clause around a sub-view clause from
        /// CreateSubAvClause; the AS token is tagged with Keyword.Aas, the tag used for AS
        /// throughout this file.
        /// </summary>
        protected virtual Sql.Ast.OraSubavFactoringClause
                    CreateSubavFactoringClause
            (
            SqlName subavName,
            Token tkanalytic,
            Token tkview,
            Token tkas,
            Token lpar,
            Sql.Ast.OraSubAvClause sac,
            Token rpar
            )
        {
            return new Sql.Ast.OraSubavFactoringClause(
                subavName,
                ToAtom(tkanalytic, Sql.Ast.Keyword.Analytic),
                ToAtom(tkview, Keyword.View),
                ToAtom(tkas, Keyword.Aas),
                ToAtom(lpar, Punctuator.Lpar),
                sac,
                ToAtom(rpar, Punctuator.Rpar)
                );
        }
        /// <summary>
        /// The declared return type is the base OraPlSqlDeclaration, which is the type
        /// CreateWithClause takes for its declaration argument.
        /// </summary>
        protected virtual Sql.Ast.OraPlSqlDeclaration
            CreatePlSqlFunctionDeclaration
            (
            Sql.Ast.OraPlFunctionDefinition functionD,
            Token sc
            )
        {
            return new Sql.Ast.OraPlSqlFunctionDeclaration(
                functionD,
                ToAtom(sc, Punctuator.Semicolon)
                );
        }
        /// <summary>
        /// Returns an Oracle WITH node through the generic SqlWithCte type, so callers that expect
        /// a plain WITH clause can hold it; the PL/SQL declaration sits between WITH and the
        /// comma-merged elements, and the final query is attached last.
        /// </summary>
        protected virtual SqlWithCte
                CreateWithClause
            (
            Token lpar,
            Token with,
            Sql.Ast.OraPlSqlDeclaration d,
            Token tkrec,
            IList<SqlWithElement> items,
            IList<Token> commas,
            Token rpar,
            ISqlDml query
            )
        {
            return new Sql.Ast.OraWithCte
                (
                ToAtom(lpar, Punctuator.Lpar),
                ToAtom(with,Keyword.With),
                d,
                ToCommaSeq(items,commas),
                ToAtom(rpar, Punctuator.Rpar),
                query
                );
        }

        /// <summary>
        /// Returns the Oracle ORDER BY node as a SqlOrderBy, so it can stand in wherever the
        /// generic ORDER BY is expected; the SIBLINGS token sits between ORDER and BY.
        /// </summary>
        protected virtual SqlOrderBy
        CreateOraOrderBy
            (
            Token order,
            Token siblings,
            Token by,
            IList<SqlOrderByValue> orderByValues,
            IList<Token> commas
            )
        {
            return new Sql.Ast.OraOrderBy
                (
                ToAtom(order,Keyword.Order),
                ToAtom(siblings, Sql.Ast.Keyword.Siblings),
                ToAtom(by, Keyword.By),
                ToCommaSeq(orderByValues, commas)
                );
        }

        /// <summary>
        /// Wraps FOR, the lock strength, OF, the locked names and the NOWAIT/WAIT/SKIP LOCKED
        /// choice into one clause.
        /// </summary>
        protected virtual Sql.Ast.OraForUpdateClause CreateForUpdateClause
            (
            Token @for,
            SqlLockStrengthBase update,
            Token of,
            IList<SqlName> items,
            IList<Token> commas,
            Sql.Ast.OraNowaitOrWaitOrSkipLocked ch
            )
        {
            // Option.Empty fills the fourth constructor slot, so that part of the node is never
            // set by this factory.
            return new Sql.Ast.OraForUpdateClause(
                ToAtom(@for, Keyword.For),
                update,
                ToAtom(of,Keyword.Of),
                Option.Empty,
                ToCommaSeq(items, commas),
                ch
                );
        }
        /// <summary>
        /// The token after WAIT becomes a literal node through CreateLiteral, not an atom.
        /// </summary>
        protected virtual Sql.Ast.OraWait CreateWait
            (
            Token wait, 
            Token li
            )
            
        {
            return new Sql.Ast.OraWait(
                ToAtom(wait, Sql.Ast.Keyword.Wait),
                CreateLiteral(li));

        }
        /// <summary>
        /// SKIP LOCKED is stored as two separate keyword atoms, keeping each token's own metadata.
        /// </summary>
        protected virtual Sql.Ast.OraSkipLocked CreateSkipLocked
            (
            Token skip, 
            Token locked
            )
        {
            return new Sql.Ast.OraSkipLocked(
                ToAtom(skip, Sql.Ast.Keyword.Skip),
                ToAtom(locked, Sql.Ast.Keyword.Locked)
                );
        }
        /// <summary>
        /// NOWAIT needs no wrapper node; the keyword atom itself is the result, typed as
        /// OraKeyword.
        /// </summary>
        protected virtual Sql.Ast.OraKeyword CreateNoWaitKeyword
            (
            Token nowait
            )
        {
            return ToAtom(nowait, Sql.Ast.Keyword.Nowait);
        }

        /// <summary>
        /// Returns an Oracle CONNECT BY node as SqlConnectBy; the NOCYCLE atom sits between BY and
        /// the condition expression.
        /// </summary>
        protected virtual SqlConnectBy CreateConnectBy
            (
            Token connect,
            Token by,
            Token nocycle,
            SqlExpr condition
            )
        {
            return new Sql.Ast.OraConnectBy
                (
                ToAtom(connect,Keyword.Connect),
                ToAtom(by, Keyword.By),
                ToAtom(nocycle, Sql.Ast.Keyword.Nocycle),
                condition
                );
        }


        /// <summary>
        /// Parenthesized expression list: the two parenthesis atoms surround the comma-merged
        /// expressions.
        /// </summary>
        protected virtual Sql.Ast.OraExprList CreateExprList
            (Token lpar, IList<SqlExpr> items,
            IList<Token> commas, Token rpar)
        {
            return new Sql.Ast.OraExprList(
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(rpar, Punctuator.Rpar)
                );
        }
        /// <summary>
        /// The first argument holds either one expression or a parenthesized list, already chosen
        /// by the caller; this factory does not inspect which one it holds.
        /// </summary>
        protected virtual Sql.Ast.OraExprAndAlias CreateExprAndAlias
            (Zenletia.Common.AST.Choice
                <SqlExpr, Sql.Ast.OraExprList> 
                exprOrExprList,
            Sql.Ast.OraAsAlias asAlias
            )
        {
            return new Sql.Ast.OraExprAndAlias(
                exprOrExprList,
                asAlias
                );
        }
        /// <summary>
        /// Merges expression/alias pairs with their commas into one sequence node, with no keyword
        /// of its own.
        /// </summary>
        protected virtual Sql.Ast.OraExprAliasSequence
            CreateExprAliasSequence
            (
            IList<Sql.Ast.OraExprAndAlias> items, 
            IList<Token> commas

            )
        {
            return new Sql.Ast.OraExprAliasSequence(
                ToCommaSeq(items, commas)
                );
        }
        /// <summary>
        /// Wraps a keyword that has already been converted into its own AST node so it can be
        /// listed as an element.
        /// </summary>
        protected virtual Sql.Ast.OraAnyKeywordAst CreateAnyKeywordAst
            (SqlKeyword tk)
        {
            return new Sql.Ast.OraAnyKeywordAst(
                tk
                );
        }
        /// <summary>
        /// Comma-merged list of the keyword nodes made by CreateAnyKeywordAst.
        /// </summary>
        protected virtual Sql.Ast.OraAnyKeywordSequence CreateAnyKeywordSequence
            (
            IList<Sql.Ast.OraAnyKeywordAst> items,
            IList<Token> commas
            )
        {
            return new Sql.Ast.OraAnyKeywordSequence(
                ToCommaSeq(items, commas)
                );
        }
        /// <summary>
        /// Parenthesized literal list; CreateUnPivotInAsLiteral accepts one of these in place of a
        /// single literal.
        /// </summary>
        protected virtual Sql.Ast.OraParenthesizedLiteralList
                    CreateParenthesizedLiteralList
            (
            Token lpar,
            IList<SqlLiteral> items,
            IList<Token> commas,
            Token rpar

            )
        {
            return new Sql.Ast.OraParenthesizedLiteralList(
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(rpar, Punctuator.Rpar)
                );
        }
        /// <summary>
        /// An unpivot IN item is a column name list or a single name, followed by an optional AS
        /// literal part; it is returned as the shared ISqlPivotInItem type.
        /// </summary>
        protected virtual ISqlPivotInItem
            CreateUnPivotInClauseItem
            (
            Zenletia.Common.AST.Choice
                <SqlColumnNameList,SqlName> 
                columNameListOrName,
            Sql.Ast.OraUnPivotInAsLiteral unPivotInAsLiteral
            )
        {
            return new Sql.Ast.OraUnPivotInClauseItem(
                columNameListOrName,
                unPivotInAsLiteral
                );
        }
        /// <summary>
        /// ToPivotUnpivotKeyword turns the first token into the matching PIVOT or UNPIVOT keyword,
        /// so one factory serves both operations.
        /// </summary>
        protected virtual Sql.Ast.OraPivotOperation CreatePivotOperation
                (
                Token pivotUnpivot,
                Token xml,
                Token lpar,
                IList<SqlAggregateExpressionAs> aggregateFunction,
                IList<Token> commas,
                SqlPivotForClause forClause,
                SqlWithAggregateFunctionList
                withAggregateFunctionList,
                Token rpar,
                SqlAsClause asClause
                )
        {
            // The last constructor slot always gets Option.Empty here, so that part of the
            // operation is never filled by this factory.
            return new Sql.Ast.OraPivotOperation(
                ToPivotUnpivotKeyword(pivotUnpivot),
                ToAtom(xml, Sql.Ast.Keyword.Xml),
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(aggregateFunction,commas),
                forClause,
                withAggregateFunctionList,
                ToAtom(rpar, Punctuator.Rpar),
                asClause,
                Option.Empty
                );
        }
        /// <summary>
        /// AS followed by either a parenthesized literal list or one literal, used for the value of
        /// an unpivot IN item.
        /// </summary>
        protected virtual Sql.Ast.OraUnPivotInAsLiteral 
                            CreateUnPivotInAsLiteral
                    (Token at, Zenletia.Common.AST.Choice
                        <Sql.Ast.OraParenthesizedLiteralList, 
                        SqlLiteral> lit)
        {
            return new Sql.Ast.OraUnPivotInAsLiteral(
                ToAtom
                (at,Keyword.Aas),
                lit
                );
        }
        /// <summary>
        /// Pairs an AS token with an alias name; the AS atom is tagged Keyword.Aas like every other
        /// AS in this file.
        /// </summary>
        protected virtual Sql.Ast.OraAsAlias CreateAsAlias
            (Token aas, SqlName name)
        {
            return new Sql.Ast.OraAsAlias(
                ToAtom(aas, Keyword.Aas),
                name
                );

        }
        /// <summary>
        /// An aggregate is either a function call or a general set function, chosen by the caller,
        /// with an alias that follows it.
        /// </summary>
        protected virtual Sql.Ast.OraAggregateFunctionAs
            CreateAggregateFunctionAs
            (
            Zenletia.Common.AST.Choice<SqlFunctionExpr, SqlGeneralSetFunction>
            FunctionExprOrGeneralSetFunction,
            Sql.Ast.OraAsAlias asAlias
            )
        {
            return new Sql.Ast.OraAggregateFunctionAs(
                FunctionExprOrGeneralSetFunction,
                asAlias
                );
        }
        /// <summary>
        /// ToPartitionSubPartitionKeyword picks PARTITION or SUBPARTITION from the first token; FOR
        /// and the parenthesized name list follow.
        /// </summary>
        protected virtual Sql.Ast.OraPartitionExtensionClause
            CreatePartitionExtensionClause
            (
            Token partitionOrSubpartitionKeyword,
            Token forToken,
            Token lpar,
            SqlNameList nameList,
            Token rpar
            )
        {
            return new Sql.Ast.OraPartitionExtensionClause(
                ToPartitionSubPartitionKeyword
                (partitionOrSubpartitionKeyword),
                ToAtom(forToken, Keyword.For),
                ToAtom(lpar, Punctuator.Lpar),
                nameList,
                ToAtom(rpar, Punctuator.Rpar)
                );
        }
        /// <summary>
        /// SAMPLE, BLOCK, the percentage expression in parentheses, and the seed clause built by
        /// CreateSeed.
        /// </summary>
        protected virtual Sql.Ast.OraSampleClause CreateSampleClause
            (
            Token sample,
            Token block,
            Token lpar,
            SqlExpr percent,
            Token rpar,
            Sql.Ast.OraSeed sd
            )
        {
            return new Sql.Ast.OraSampleClause(
                ToAtom(sample,Sql.Ast.Keyword.Sample),
                ToAtom(block, Sql.Ast.Keyword.Block),
                ToAtom(lpar, Punctuator.Lpar),
                percent,
                ToAtom(rpar, Punctuator.Rpar),
                sd
                );
        }
        /// <summary>
        /// SEED with its expression in parentheses; the result is passed into CreateSampleClause.
        /// </summary>
        protected virtual Sql.Ast.OraSeed CreateSeed
            (
            Token Seed,
            Token lpar,
            SqlExpr exp,
            Token rpar
            )
        {
            return new Sql.Ast.OraSeed(
                ToAtom(Seed,Sql.Ast.Keyword.Seed),
                ToAtom(lpar, Punctuator.Lpar),
                exp,
                ToAtom(rpar, Punctuator.Rpar)
                );

        }
        /// <summary>
        /// Builds the (+) marker from its three tokens, with the plus tagged as Operator.Plus.
        /// </summary>
        protected virtual Sql.Ast.OraParenthesizedPlus CreateParenthesizePlus
            (
            Token lpar2,
            Token plus,
            Token rpar2
            )
        {
            return new Sql.Ast.OraParenthesizedPlus(
                ToAtom(lpar2, Punctuator.Lpar),
                ToAtom(plus, Operator.Plus),
                ToAtom(rpar2, Punctuator.Rpar)
                );
        }
        /// <summary>
        /// The @ token becomes an At punctuator atom placed before the database link name.
        /// </summary>
        protected virtual Sql.Ast.OraArrobaDblink CreateArrobaDblink
            (
                Token arroba,
                SqlName dblink
            )
        {
            return new Sql.Ast.OraArrobaDblink(
                ToAtom(arroba,Punctuator.At),
                dblink
                );
        }

        /// <summary>
        /// Maps a FULL, LEFT or RIGHT token to a keyword node that records both the source text and
        /// which of the three it is.
        /// </summary>
        private Sql.Ast.OraFullLeftRightKeyword ToFullLeftRightKeyword
            (Token tk)
        {
            // A missing token gives a missing node, so callers can pass the absent keyword
            // straight through.
            if (tk == null)
                return null;
            Sql.Ast.FullLeftRight kind;
            // Classifies by token kind, not text: for example a token of kind _LEFT with text
            // "left" becomes FullLeftRight.Left and keeps "left" as its text; any other kind
            // throws and names the token text.
            if (tk.kind == Tokens._FULL)
                kind = Sql.Ast.FullLeftRight.Full;
            else if (tk.kind == Tokens._LEFT)
                kind = Sql.Ast.FullLeftRight.Left;
            else if (tk.kind == Tokens._RIGHT)
                kind = Sql.Ast.FullLeftRight.Right;
            else
                throw new InvalidOperationException("Invalid Token " + tk.val);
            // tk.val keeps the keyword exactly as written, and CreateAtomMetadata supplies the
            // token's metadata by reference.
            return new Sql.Ast.OraFullLeftRightKeyword
                (
                    tk.val,
                    kind,
                    ref CreateAtomMetadata(tk)
                );
        }

        /// <summary>
        /// Takes two NATURAL slots, one before CROSS and one before INNER, so each NATURAL atom
        /// stays in its own place in the source order.
        /// </summary>
        protected virtual SqlCrossJoin CreateCrossJoin
            (
                Token tkNatural,
                Token tkCross,
                Token tkNatural2,
                Token tkInner,
                Token tkJoin,
                SqlTableReference TableReference
            )
        {
            return new Sql.Ast.OraCrossJoin(
                ToAtom(tkNatural, Keyword.Natural),
                ToAtom(tkCross, Keyword.Cross),
                ToAtom(tkNatural2, Keyword.Natural),
                ToAtom(tkInner, Keyword.Inner),
                ToAtom(tkJoin, Keyword.Join),
                TableReference
                );
        }
        /// <summary>
        /// Wraps a finished MATCH_RECOGNIZE clause as a row pattern node.
        /// </summary>
        protected virtual Sql.Ast.OraRowPattern CreateRowPattern(
                Sql.Ast.OraRowPatternClause ch
            )
        {
            return new Sql.Ast.OraRowPattern(
                ch
                );
        }
        /// <summary>
        /// Puts the MATCH_RECOGNIZE parenthesis atoms around partition, order, MEASURES,
        /// rows-per-match, PATTERN and DEFINE parts, in that order.
        /// </summary>
        protected virtual Sql.Ast.OraRowPatternClause CreateRowPatternClause(
                Token matchRecognize,
                Token lpar,
                SqlWindowPartitionClause partitionBy,
               SqlOrderBy orderBy,
                Sql.Ast.OraRowPatternMeasures measures,
                Sql.Ast.OraRowPatternRowsPerMatch rowsPerMatch,
                Sql.Ast.OraRowPatternPattern pattern,
                Sql.Ast.OraRowPatternDefine define,
                Token rpar
            )
        {
            return new Sql.Ast.OraRowPatternClause(
                ToAtom(matchRecognize, Sql.Ast.Keyword.MatchRecognize),
                ToAtom(lpar, Punctuator.Lpar),
                partitionBy, orderBy, measures,
                rowsPerMatch,
                pattern, define,
                ToAtom(rpar, Punctuator.Rpar)
                );
        }
        /// <summary>
        /// ALL ROWS PER MATCH: PER arrives already as a name node, while ALL, ROWS and MATCH are
        /// turned into keyword atoms here.
        /// </summary>
        protected virtual Sql.Ast.OraRowPatternRowsPerMatch CreateRowPatternRowsPerMatch(
                Token all,
                Token rows,
                SqlName per,
                Token match
            )
        {
            return new Sql.Ast.OraRowPatternRowsPerMatch(
                ToAtom(all, Keyword.All),
                ToAtom(rows, Keyword.Rows),
                per,
                ToAtom(match, Keyword.Match)
                );
        }
        /// <summary>
        /// MEASURES followed by the comma-merged expression/alias pairs.
        /// </summary>
        protected virtual Sql.Ast.OraRowPatternMeasures CreateRowPatternMeasures(
                Token measures,
                IList<Sql.Ast.OraExprAndAlias> items,
                IList<Token> commas
            )
        {
            return new Sql.Ast.OraRowPatternMeasures(
                ToAtom(measures, Sql.Ast.Keyword.Measures),
                ToCommaSeq(items, commas)
                );
        }
        /// <summary>
        /// Pattern terms are separated by spaces, not commas, so the list goes through ToSeq rather
        /// than ToCommaSeq.
        /// </summary>
        protected virtual Sql.Ast.OraRowPatternPattern CreateRowPatternPattern(
                Token pattern,
                Token lpar,
                IList<Sql.Ast.OraRowPatternTerm> terms,
                Token rpar
            )
        {
            return new Sql.Ast.OraRowPatternPattern(
                ToAtom(pattern, Sql.Ast.Keyword.Pattern),
                ToAtom(lpar, Punctuator.Lpar),
                terms.ToSeq(),
                ToAtom(rpar, Punctuator.Rpar)
                );
        }
        /// <summary>
        /// Builds one pattern variable with an optional quantifier; for example in "A B* C+", A
        /// gets no operator, B gets a Multiply atom and C gets a Plus atom.
        /// </summary>
        protected virtual Sql.Ast.OraRowPatternTerm CreateRowPatternTerm(
                SqlName name,
                 Token quantifier
            )
        {
            // No quantifier token gives the default, empty Option of SqlOperator.
            if (quantifier == null)
                return new Sql.Ast.OraRowPatternTerm(
                    name,
                    default(Option<SqlOperator>)
            );
            // A token of kind _TIMES is stored as the Multiply operator.
            if(quantifier.kind == Tokens._TIMES)
                return new Sql.Ast.OraRowPatternTerm(
                    name,
                    ToAtom(quantifier,Miberia.AnsiSql.AST.Operator.Multiply)
                    );
            // Every other non-null quantifier token is stored as Operator.Plus.
            return new Sql.Ast.OraRowPatternTerm(
                    name,
                    ToAtom(quantifier, Operator.Plus)
                );
        }
        /// <summary>
        /// DEFINE followed by the comma-merged variable definitions.
        /// </summary>
        protected virtual Sql.Ast.OraRowPatternDefine CreateRowPatternDefine(
                Token define,
                IList<Sql.Ast.OraRowPatternDefinition> defs,
                IList<Token> commas
            )
        {
            return new Sql.Ast.OraRowPatternDefine(
                ToAtom(define, Sql.Ast.Keyword.Define),
                ToCommaSeq(defs,commas)
                );
        }
        /// <summary>
        /// Binds a pattern variable name to its condition through an AS atom.
        /// </summary>
        protected virtual Sql.Ast.OraRowPatternDefinition CreateRowPatternDefinition(
                SqlName name,
                Token aas,
                SqlExpr condition
            )
        {
            return new Sql.Ast.OraRowPatternDefinition(
                name,
                ToAtom(aas,Keyword.Aas),
                condition
                );
        }



    }
}
