/*
 * Parses the column-partitioning part of a partitioning clause by recursive descent over token
 * fragments, building nodes through the parser's Create* methods. Each rule allocates a cursor
 * from its fragment, then either returns a node after SyncParent or calls Reset with its root
 * index and returns null, which callers detect with IsFail(). A sub-rule gets a child fragment
 * from CreateFragment after a Save, followed by Sync and Commit on success or Rollback on failure.
 * Optional parts take an extra Save that is balanced by Restore. Alternatives are tried in a fixed
 * order, so the first match wins.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Ordered choice among three forms. The first is the COLUMN keyword with optional AUTO
        /// COMPRESS, column-partition list and ADD constant. The second is a name followed by a
        /// built-in type. The third is a general expression with an optional ADD constant. The
        /// name-and-type form is tried before Expression, so a name followed by a type becomes a
        /// derived-column level rather than a bare expression. Returns null only when all three
        /// fail.
        /// </summary>
        private TdPartitioningLevel PartitioningLevel(in Fragment<Token> s)
        {
            CursorForFragment<Token> __rh_Cursor;
            #region Original
            //      PartitioningLevel
            //	=    	
            //	     (
            //	     	"COLUMN"	 [AutoCompress] [ColumnPartition] [AddConstant]
            //	     	| Name BuiltInType
            //	     	| Expression [AddConstant]
            //	     )
            //	✹
            //	;
            #endregion

            __rh_Cursor = s.Allocate();

            // The root index is kept so each failed alternative can Reset the cursor to where this
            // rule started before the next one is tried.
            int IDX = __rh_Cursor.RootIndex;
            // These hold the parts found in the COLUMN branch; any part that is not found is
            // passed as null to CreatePartitionByColumn.
            Token column_Token = null;
            TdAutoCompress col_opt_AutoCompress = null;
            TdColumnPartition col_opt_ColumnPartition = null;
            TdAddConstant col_opt_AddConstant = null;
            Fragment<Token> __rh_par;
            // If the fragment is empty, MoveNext fails and control falls straight to the second
            // alternative.
            if (__rh_Cursor.MoveNext())
            {
                if (__rh_Cursor.Value is not null &&
                    Miberia.AnsiSql.Parser.Tokens._COLUMN.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                {
                    this.Matched(__rh_Cursor.Value);
                    column_Token = __rh_Cursor.Value;

                    // Each optional part below follows the same pattern of two Saves. On failure,
                    // Rollback and Restore balance them and the part's variable stays null. On
                    // success, Sync and Commit balance them and the node is kept.
                    __rh_Cursor.Save();
                    __rh_Cursor.Save();
                    __rh_par = __rh_Cursor.CreateFragment();
                    TdAutoCompress autoCompress = this.AutoCompress(__rh_par);
                    if (autoCompress.IsFail())
                    {
                        __rh_Cursor.Rollback();
                        __rh_Cursor.Restore();
                    }
                    else
                    {
                        __rh_Cursor.Sync();
                        __rh_Cursor.Commit();
                        col_opt_AutoCompress = autoCompress;
                    }

                    __rh_Cursor.Save();
                    __rh_Cursor.Save();
                    __rh_par = __rh_Cursor.CreateFragment();
                    TdColumnPartition columnPartition = this.ColumnPartition(__rh_par);
                    if (columnPartition.IsFail())
                    {
                        __rh_Cursor.Rollback();
                        __rh_Cursor.Restore();
                    }
                    else
                    {
                        __rh_Cursor.Sync();
                        __rh_Cursor.Commit();
                        col_opt_ColumnPartition = columnPartition;
                    }

                    __rh_Cursor.Save();
                    __rh_Cursor.Save();
                    __rh_par = __rh_Cursor.CreateFragment();
                    TdAddConstant addConstant = this.AddConstant(__rh_par);
                    if (addConstant.IsFail())
                    {
                        __rh_Cursor.Rollback();
                        __rh_Cursor.Restore();
                    }
                    else
                    {
                        __rh_Cursor.Sync();
                        __rh_Cursor.Commit();
                        col_opt_AddConstant = addConstant;
                    }

                    // Once COLUMN has matched, this branch succeeds whichever optional parts were
                    // found. For example, a bare COLUMN yields a node with all three options null.
                    __rh_Cursor.SyncParent();
                    return this.CreatePartitionByColumn(column_Token, col_opt_AutoCompress, col_opt_ColumnPartition, col_opt_AddConstant);
                }
                // Failed is reached when the first token is not COLUMN. Either way the cursor is
                // reset to the root index before the next alternative.
                this.Failed(__rh_Cursor.Value);
            }
            __rh_Cursor.Reset(IDX);

            // A fresh cursor is allocated from the same input fragment for each alternative, so
            // every alternative starts at the fragment's first token.
            __rh_Cursor = s.Allocate();
            IDX = __rh_Cursor.RootIndex;
            __rh_Cursor.Save();
            __rh_par = __rh_Cursor.CreateFragment();
            SqlName name = this.Name(ref __rh_par);
            if (name.IsFail())
            {
                __rh_Cursor.Rollback();
            }
            else
            {
                __rh_Cursor.Sync();
                __rh_Cursor.Commit();
                __rh_Cursor.Save();
                __rh_par = __rh_Cursor.CreateFragment();
                // Both Name and BuiltInType must succeed. If the type fails after a name matched,
                // only that attempt is rolled back, and control falls through to the Expression
                // alternative, which can then re-read the name.
                SqlDataType builtInType = this.BuiltInType(in __rh_par);
                if (builtInType.IsFail())
                {
                    __rh_Cursor.Rollback();
                }
                else
                {
                    __rh_Cursor.Sync();
                    __rh_Cursor.Commit();
                    __rh_Cursor.SyncParent();
                    // Returned only when a name is directly followed by a built-in type.
                    return this.CreatePartitionByDerivedColumnLevel(name, builtInType);
                }
            }
            __rh_Cursor.Reset(IDX);

            __rh_Cursor = s.Allocate();
            IDX = __rh_Cursor.RootIndex;
            __rh_Cursor.Save();
            __rh_par = __rh_Cursor.CreateFragment();
            // Expression is the last alternative, so its failure makes the whole rule return null
            // after resetting the cursor.
            SqlExpr expression = this.Expression(ref __rh_par);
            if (expression.IsFail())
            {
                __rh_Cursor.Rollback();
                __rh_Cursor.Reset(IDX);
                return null;
            }
            __rh_Cursor.Sync();
            __rh_Cursor.Commit();

            // Unlike the COLUMN branch, only the ADD constant is optional here. An expression
            // followed by ADD 10 gives a level with that constant, and an expression alone gives
            // one with a null constant.
            TdAddConstant expression_AddConstant = null;
            __rh_Cursor.Save();
            __rh_Cursor.Save();
            __rh_par = __rh_Cursor.CreateFragment();
            TdAddConstant expressionConstant = this.AddConstant(__rh_par);
            if (expressionConstant.IsFail())
            {
                __rh_Cursor.Rollback();
                __rh_Cursor.Restore();
            }
            else
            {
                __rh_Cursor.Sync();
                __rh_Cursor.Commit();
                expression_AddConstant = expressionConstant;
            }
            __rh_Cursor.SyncParent();
            return this.CreatePartitioningLevelByExpression(expression, expression_AddConstant);
        }
        /// <summary>
        /// Matches an optional NO followed by AUTO and COMPRESS. The loop makes at most two passes:
        /// the first with NO taken if present, the second with NO skipped. Input is rejected only
        /// after both readings fail.
        /// </summary>
        private TdAutoCompress AutoCompress(in Fragment<Token> s)
        {
            #region Original
            //      AutoCompress
            //	=    	
            //	     	["NO"]	
            //	     	"AUTO"	
            //	     	"COMPRESS"	
            //	✹
            //	;
            #endregion

            CursorForFragment<Token> __rh_Cursor = s.Allocate();
            int IDX = __rh_Cursor.RootIndex;
            Token no_Token = null;
            Token auto_Token = null;
            Token compress_Token = null;
            // noSkipped is true once a pass has run without NO. It is the loop's exit condition on
            // failure, so no third pass happens.
            bool noSkipped = false;

            // This Save marks the position before the optional NO, so Restore can return there
            // when NO is absent or the first pass fails.
            __rh_Cursor.Save();
            // An empty fragment counts as NO being skipped. The loop then finds no AUTO and the
            // rule fails.
            if (!__rh_Cursor.MoveNext())
            {
                noSkipped = true;
            }
            else if (__rh_Cursor.Value is not null &&
                Miberia.AnsiSql.Parser.Tokens._NO.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
            {
                this.Matched(__rh_Cursor.Value);
                no_Token = __rh_Cursor.Value;
            }
            else
            {
                // The token is not NO, so the cursor goes back to before it and the same token is
                // re-read as AUTO in the loop. For AUTO COMPRESS, the first read sees AUTO,
                // restores, and the loop then matches AUTO and COMPRESS.
                this.Failed(__rh_Cursor.Value);
                __rh_Cursor.Restore();
                noSkipped = true;
            }

            while (true)
            {
                if (__rh_Cursor.MoveNext())
                {
                    if (__rh_Cursor.Value is not null &&
                        Tokens._AUTO.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                    {
                        this.Matched(__rh_Cursor.Value);
                        auto_Token = __rh_Cursor.Value;
                        // AUTO must be immediately followed by COMPRESS. If it is not, the pass
                        // fails after Failed records the token found instead.
                        if (__rh_Cursor.MoveNext())
                        {
                            if (__rh_Cursor.Value is not null &&
                                Tokens._COMPRESS.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                            {
                                this.Matched(__rh_Cursor.Value);
                                compress_Token = __rh_Cursor.Value;
                                __rh_Cursor.SyncParent();
                                return this.CreateAutoCompress(no_Token, auto_Token, compress_Token);
                            }
                            this.Failed(__rh_Cursor.Value);
                        }
                    }
                    else
                    {
                        this.Failed(__rh_Cursor.Value);
                    }
                }
                if (noSkipped)
                    break;
                // Second pass: go back to before the NO token and clear no_Token, so
                // CreateAutoCompress never receives a NO from the failed pass. Trace NO AUTO X:
                // the first pass fails at X, the second reads NO where AUTO is required and fails,
                // and the loop exits.
                __rh_Cursor.Restore();
                noSkipped = true;
                no_Token = null;
            }
            // Rollback balances the Save taken before the optional NO, and Reset returns the
            // cursor to the root index.
            __rh_Cursor.Rollback();
            __rh_Cursor.Reset(IDX);

            return null;
        }
        /// <summary>
        /// Matches ADD followed by a literal expression. LiteralExpression returns a SqlExpr, so
        /// the node is also checked to be a SqlLiteralExpr. A missing ADD, a failed literal or a
        /// non-literal node makes the rule return null.
        /// </summary>
        private TdAddConstant AddConstant(in Fragment<Token> s)
        {
            CursorForFragment<Token> __rh_Cursor;
            #region Original
            //      AddConstant
            //	=    	
            //	     "ADD"	 LiteralExpression✹
            //	;
            #endregion

            __rh_Cursor = s.Allocate();

            int IDX = __rh_Cursor.RootIndex;
            Token add_Token = null;
            SqlLiteralExpr m_LiteralExpression = null;
            if (__rh_Cursor.MoveNext())
            {
                if (__rh_Cursor.Value is not null &&
                    Miberia.AnsiSql.Parser.Tokens._ADD.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                {
                    this.Matched(__rh_Cursor.Value);
                    add_Token = __rh_Cursor.Value;
                    __rh_Cursor.Save();
                    Fragment<Token> __rh_par = __rh_Cursor.CreateFragment();
                    SqlExpr node_LiteralExpression = this.LiteralExpression(ref __rh_par);
                    if (node_LiteralExpression.IsFail())
                    {
                        __rh_Cursor.Rollback();
                    }
                    else
                    {
                        __rh_Cursor.Sync();
                        __rh_Cursor.Commit();
                        // Only a SqlLiteralExpr builds the constant; any other SqlExpr result
                        // falls through to the Reset below.
                        if (node_LiteralExpression is SqlLiteralExpr node_literal)
                        {
                            m_LiteralExpression = node_literal;
                            __rh_Cursor.SyncParent();
                            return this.CreateAddConstant(add_Token, m_LiteralExpression);
                        }
                    }
                }
                else
                {
                    this.Failed(__rh_Cursor.Value);
                }
            }
            __rh_Cursor.Reset(IDX);

            return null;
        }
        /// <summary>
        /// Matches an optional ALL BUT, then a parenthesized, comma-separated list of one or more
        /// column partition definitions. As in AutoCompress, the loop runs at most twice: once with
        /// ALL BUT if it matched, then once without it after restoring to before those tokens.
        /// </summary>
        private TdColumnPartition ColumnPartition(in Fragment<Token> s)
        {
            CursorForFragment<Token> __rh_Cursor;
            #region Original
            //      ColumnPartition
            //	=    	
            //	     		[AllBut] "("	 Seq(ColumnPartitionDefinition ["," ${1} ~ MAX]) ")"	
            //	✹
            //	;
            #endregion

            __rh_Cursor = s.Allocate();

            int IDX = __rh_Cursor.RootIndex;
            Token lPar_Token = null;
            IList<TdColumnPartitionDefinition> seq_ColumnPartitionDefinition = null;
            IList<Token> seq_commaColumn = null;
            Token rPar_Token = null;
            TdAllBut opt_AllBut = null;
            bool allButSkipped = false;

            // The first Save marks the position before the optional ALL BUT for the retry's
            // Restore. The second pairs with the sub-rule's Rollback or Commit.
            __rh_Cursor.Save();
            __rh_Cursor.Save();
            Fragment<Token> __rh_par = __rh_Cursor.CreateFragment();
            TdAllBut allBut = this.AllBut(__rh_par);
            if (allBut.IsFail())
            {
                __rh_Cursor.Rollback();
                __rh_Cursor.Restore();
                allButSkipped = true;
            }
            else
            {
                __rh_Cursor.Sync();
                __rh_Cursor.Commit();
                opt_AllBut = allBut;
            }

            while (true)
            {
                if (__rh_Cursor.MoveNext())
                {
                    if (__rh_Cursor.Value is not null &&
                        Miberia.AnsiSql.Parser.Tokens._LPAR.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                    {
                        this.Matched(__rh_Cursor.Value);
                        lPar_Token = __rh_Cursor.Value;
                        __rh_Cursor.Save();
                        __rh_par = __rh_Cursor.CreateFragment();
                        // Seq parses ColumnPartitionDefinition items separated by commas,
                        // requiring at least 1 and allowing up to int.MaxValue. It fills both
                        // lists through ref: the definitions and the comma tokens between them,
                        // which are passed on together to CreateColumnPartition.
                        if (this.Seq<TdColumnPartitionDefinition, TdParser>(this, ref __rh_par,
                                new BaseParser.SequenceElementParser<TdColumnPartitionDefinition, TdParser>((p, s2) => p.ColumnPartitionDefinition(in s2)),
                                Miberia.AnsiSql.Parser.Tokens._COMMA,
                                ref seq_ColumnPartitionDefinition, ref seq_commaColumn,
                                false, 1, int.MaxValue).IsFail())
                        {
                            __rh_Cursor.Rollback();
                        }
                        else
                        {
                            __rh_Cursor.Sync();
                            // The definition list is checked with IsFail() as well as the Seq
                            // result, before Commit is called.
                            if (seq_ColumnPartitionDefinition.IsFail())
                            {
                                __rh_Cursor.Rollback();
                            }
                            else
                            {
                                __rh_Cursor.Commit();
                                // The list must be closed by a right parenthesis. A missing or
                                // different token makes this pass fail, as with "(" followed by
                                // definitions and then end of input.
                                if (__rh_Cursor.MoveNext())
                                {
                                    if (__rh_Cursor.Value is not null &&
                                        Miberia.AnsiSql.Parser.Tokens._RPAR.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                                    {
                                        this.Matched(__rh_Cursor.Value);
                                        rPar_Token = __rh_Cursor.Value;
                                        __rh_Cursor.SyncParent();
                                        return this.CreateColumnPartition(opt_AllBut, lPar_Token, seq_ColumnPartitionDefinition, seq_commaColumn, rPar_Token);
                                    }
                                    this.Failed(__rh_Cursor.Value);
                                }
                            }
                        }
                    }
                    else
                    {
                        this.Failed(__rh_Cursor.Value);
                    }
                }
                // After a failed pass that used ALL BUT, the flag is set, the cursor restores to
                // before ALL, and opt_AllBut is cleared, so the second pass expects "(" at that
                // point.
                if (allButSkipped)
                    break;
                allButSkipped = true;
                __rh_Cursor.Restore();
                opt_AllBut = null;
            }
            // Rollback balances the outer Save taken before the optional ALL BUT.
            __rh_Cursor.Rollback();
            __rh_Cursor.Reset(IDX);

            return null;
        }
        /// <summary>
        /// Matches the two keywords ALL and BUT in order. ALL without a following BUT fails, and
        /// the cursor is reset to the root index.
        /// </summary>
        private TdAllBut AllBut(in Fragment<Token> s)
        {
            #region Original
            //      AllBut
            //	=    	"ALL"	"BUT"	
            //	✹
            //	;
            #endregion

            CursorForFragment<Token> __rh_Cursor = s.Allocate();
            int IDX = __rh_Cursor.RootIndex;
            Token all_Token = null;
            Token but_Token = null;
            if (__rh_Cursor.MoveNext())
            {
                if (__rh_Cursor.Value is not null &&
                    Miberia.AnsiSql.Parser.Tokens._ALL.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                {
                    this.Matched(__rh_Cursor.Value);
                    all_Token = __rh_Cursor.Value;
                    if (__rh_Cursor.MoveNext())
                    {
                        if (__rh_Cursor.Value is not null &&
                            Tokens._BUT.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                        {
                            this.Matched(__rh_Cursor.Value);
                            but_Token = __rh_Cursor.Value;
                            __rh_Cursor.SyncParent();
                            return this.CreateAllBut(all_Token, but_Token);
                        }
                        this.Failed(__rh_Cursor.Value);
                    }
                }
                else
                {
                    this.Failed(__rh_Cursor.Value);
                }
            }
            __rh_Cursor.Reset(IDX);

            return null;
        }
        /// <summary>
        /// Parses one list item: an optional COLUMN or ROW keyword, a required columns-partitioning
        /// part and an optional AUTO COMPRESS. If the keyword matched but the required part then
        /// fails, a second pass starts again from before the keyword, treating it as absent so
        /// ColumnsPartitioning can read that token itself.
        /// </summary>
        private TdColumnPartitionDefinition ColumnPartitionDefinition(in Fragment<Token> s)
        {
            #region Original
            //      ColumnPartitionDefinition
            //	=    	
            //	     		[ColumnOrRow]	 ColumnsPartitioning 	 [AutoCompress]
            //	✹
            //	;
            #endregion

            CursorForFragment<Token> __rh_Cursor = s.Allocate();

            int IDX = __rh_Cursor.RootIndex;
            TdColumnOrRowKeyword col_opt_ColumnOrRow = null;
            TdAutoCompress col_opt_AutoCompress = null;
            bool columnOrRowSkipped = false;

            __rh_Cursor.Save();
            __rh_Cursor.Save();
            Fragment<Token> __rh_par = __rh_Cursor.CreateFragment();
            TdColumnOrRowKeyword columnOrRow = this.ColumnOrRow(__rh_par);
            if (columnOrRow.IsFail())
            {
                __rh_Cursor.Rollback();
                __rh_Cursor.Restore();
                columnOrRowSkipped = true;
            }
            else
            {
                __rh_Cursor.Sync();
                __rh_Cursor.Commit();
                col_opt_ColumnOrRow = columnOrRow;
            }

            // The loop runs at most twice. Success on either pass returns, and failure with the
            // keyword already skipped breaks out.
            while (true)
            {
                __rh_Cursor.Save();
                __rh_par = __rh_Cursor.CreateFragment();
                TdColumnsPartitioning columnsPartitioning = this.ColumnsPartitioning(__rh_par);
                if (!columnsPartitioning.IsFail())
                {
                    __rh_Cursor.Sync();
                    __rh_Cursor.Commit();

                    // AUTO COMPRESS is optional here too. Its failure is balanced by Rollback and
                    // Restore and leaves col_opt_AutoCompress null.
                    __rh_Cursor.Save();
                    __rh_Cursor.Save();
                    __rh_par = __rh_Cursor.CreateFragment();
                    TdAutoCompress autoCompress = this.AutoCompress(__rh_par);
                    if (autoCompress.IsFail())
                    {
                        __rh_Cursor.Rollback();
                        __rh_Cursor.Restore();
                    }
                    else
                    {
                        __rh_Cursor.Sync();
                        __rh_Cursor.Commit();
                        col_opt_AutoCompress = autoCompress;
                    }
                    __rh_Cursor.SyncParent();
                    return this.CreateColumnPartitionDefinition(col_opt_ColumnOrRow, columnsPartitioning, col_opt_AutoCompress);
                }
                // Rollback balances the Save taken before ColumnsPartitioning. The retry then
                // restores to the outer Save and drops the keyword node.
                __rh_Cursor.Rollback();
                if (columnOrRowSkipped)
                    break;
                columnOrRowSkipped = true;
                __rh_Cursor.Restore();
                col_opt_ColumnOrRow = null;
            }
            __rh_Cursor.Rollback();
            __rh_Cursor.Reset(IDX);

            return null;
        }
        /// <summary>
        /// Ordered choice of COLUMN or ROW, each a single token. The cursor is reset and
        /// reallocated between the two attempts, so ROW is tested against the same first token.
        /// </summary>
        private TdColumnOrRowKeyword ColumnOrRow(in Fragment<Token> s)
        {
            #region Original
            //      ColumnOrRow
            //	=    	
            //	     	"COLUMN"	
            //	     	| "ROW"	
            //	✹
            //	;
            #endregion

            CursorForFragment<Token> __rh_Cursor = s.Allocate();

            int IDX = __rh_Cursor.RootIndex;
            Token col_Token = null;
            Token row_Token = null;
            if (__rh_Cursor.MoveNext())
            {
                if (__rh_Cursor.Value is not null &&
                    Miberia.AnsiSql.Parser.Tokens._COLUMN.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                {
                    this.Matched(__rh_Cursor.Value);
                    col_Token = __rh_Cursor.Value;
                    __rh_Cursor.SyncParent();
                    return this.CreateColumnKeyword(col_Token);
                }
                this.Failed(__rh_Cursor.Value);
            }
            __rh_Cursor.Reset(IDX);

            __rh_Cursor = s.Allocate();
            IDX = __rh_Cursor.RootIndex;
            if (__rh_Cursor.MoveNext())
            {
                if (__rh_Cursor.Value is not null &&
                    Miberia.AnsiSql.Parser.Tokens._ROW.Match(__rh_Cursor.Value, this, new Zenletia.Matchine.Runtime.Matcher.RObjectType()))
                {
                    this.Matched(__rh_Cursor.Value);
                    row_Token = __rh_Cursor.Value;
                    __rh_Cursor.SyncParent();
                    return this.CreateRowKeyword(row_Token);
                }
                this.Failed(__rh_Cursor.Value);
            }
            __rh_Cursor.Reset(IDX);

            return null;
        }
        /// <summary>
        /// Ordered choice: MultipleColumns is tried first and a single Name only if it fails. Any
        /// input that MultipleColumns accepts is therefore never read as a single name.
        /// </summary>
        private TdColumnsPartitioning ColumnsPartitioning(in Fragment<Token> s)
        {
            CursorForFragment<Token> __rh_Cursor;
            #region Original
            //      ColumnsPartitioning
            //	=    	
            //	     (	 MultipleColumns	
            //	     	| Name	
            //	     )
            //	✹
            //	;
            #endregion

            __rh_Cursor = s.Allocate();
            int IDX = __rh_Cursor.RootIndex;
            __rh_Cursor.Save();
            Fragment<Token> __rh_par = __rh_Cursor.CreateFragment();
            TdMultipleColumns __rh_rule_MultipleColumns = this.MultipleColumns(in __rh_par);
            if (__rh_rule_MultipleColumns.IsFail())
            {
                __rh_Cursor.Rollback();
            }
            else
            {
                __rh_Cursor.Sync();
                __rh_Cursor.Commit();
                __rh_Cursor.SyncParent();
                return this.CreateMultipleColumnsPartitioning(__rh_rule_MultipleColumns);
            }
            __rh_Cursor.Reset(IDX);

            // The cursor is reset and a new one allocated, so Name starts from the fragment's
            // first token.
            __rh_Cursor = s.Allocate();
            IDX = __rh_Cursor.RootIndex;
            __rh_Cursor.Save();
            __rh_par = __rh_Cursor.CreateFragment();
            SqlName __rh_rule_Name = this.Name(ref __rh_par);
            if (__rh_rule_Name.IsFail())
            {
                __rh_Cursor.Rollback();
            }
            else
            {
                __rh_Cursor.Sync();
                __rh_Cursor.Commit();
                __rh_Cursor.SyncParent();
                return this.CreateSingleColumnPartitioning(__rh_rule_Name);
            }
            __rh_Cursor.Reset(IDX);

            // Neither form matched, and the cursor has already been reset to the root index.
            return null;
        }
    }
}
