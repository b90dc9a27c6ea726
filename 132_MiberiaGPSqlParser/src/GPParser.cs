/*
 * Extends the Pg parser with GP-specific SQL syntax. Factory methods turn matched tokens and
 * already built sub-nodes into GP syntax tree nodes, tagging each token with the keyword or
 * punctuator it stands for. Start and follow token sets for view options, routine characteristics
 * and table options are joined with the base sets, so the base grammar's lookahead also accepts GP
 * clauses. The statement and column-option rules are overridden as backtracking matchers: each
 * alternative saves the cursor and tries a sub-rule, then either rolls back or syncs and commits
 * before returning.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.GP.Sql.Ast;
using Miberia.GP.Sql.KeywordMapping;

using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;

using KEYWORD = Miberia.AnsiSql.AST.Keyword;
using PUNCTUATOR = Miberia.AnsiSql.AST.Punctuator;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using GPKeywords = Miberia.GP.Sql.Ast.Keyword;
using PgKeywords = Miberia.Pg.Sql.Ast.Keyword;

namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser : PgParser
    {
        #region Factory Methods

        /// <summary>
        /// Each token is passed to ToAtom with the keyword it stands for, so the node keeps both
        /// the source token and its kind; the partition value and the new name arrive already
        /// parsed and are passed through unchanged.
        /// </summary>
        protected virtual GPRenamePartition CreateRenamePartition(
            Token tkrename,
            Token tkdefault,
            Token tkpartition,
            GPAlterPartitionChoiceValue value,
            Token tkto,
            SqlName newName)
        {
            return new GPRenamePartition(
                ToAtom(tkrename, KEYWORD.Rename),
                ToAtom(tkdefault, KEYWORD.Default),
                ToAtom(tkpartition, KEYWORD.Partition),
                value,
                ToAtom(tkto, KEYWORD.To),
                newName);
        }

        /// <summary>
        /// The existence check and the chosen partition value arrive already parsed; only the four
        /// keyword tokens are wrapped here, in the DROP, DEFAULT, PARTITION, CASCADE order the
        /// constructor takes.
        /// </summary>
        protected virtual GPDropPartition CreateDropPartition(
            Token tkdrop,
            Token tkdefault,
            Token tkpartition,
            SqlIfNotExists ifExists,
            GPAlterPartitionChoiceValue value,
            Token tkcascade)
        {
            return new GPDropPartition(
                ToAtom(tkdrop, KEYWORD.Drop),
                ToAtom(tkdefault, KEYWORD.Default),
                ToAtom(tkpartition, KEYWORD.Partition),
                ifExists,
                value,
                ToAtom(tkcascade, KEYWORD.Cascade));
        }

        /// <summary>
        /// Both parentheses and the comma are kept as punctuator atoms next to the two partition
        /// names, so the INTO node holds every token of its clause.
        /// </summary>
        protected virtual GPIntoPartition CreateIntoPartition(
            Token tkinto,
            Token tklpar,
            GPPartitionName partitionName,
            Token tkcomma,
            GPPartitionName partitionName2,
            Token tkrpar)
        {
            return new GPIntoPartition(
                ToAtom(tkinto, KEYWORD.Into),
                ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                partitionName,
                ToAtom(tkcomma, Miberia.AnsiSql.AST.Punctuator.Comma),
                partitionName2,
                ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }


        /// <summary>
        /// Name, partition element and subpartition list pass through unchanged; only the three
        /// leading keyword tokens are wrapped.
        /// </summary>
        protected virtual GPAddPartition CreateAddPartition(
            Token tkadd,
            Token tkdefault,
            Token tkpartition,
            SqlName name,
            GPPartitionElement partitionElement,
            GPSubpartitionElements subpartitionSpec
            )
        {
            return new GPAddPartition(
                ToAtom(tkadd, KEYWORD.Add),
                ToAtom(tkdefault, KEYWORD.Default),
                ToAtom(tkpartition, KEYWORD.Partition),
                name,
                partitionElement,
                subpartitionSpec);
        }

        /// <summary>
        /// SUBPARTITION is tagged from the GP keyword set, while SET and TEMPLATE are tagged from
        /// the ANSI keyword set.
        /// </summary>
        protected virtual GPSetSubpartition CreateSetSubpartition(Token tkset, Token tksubpartition, Token tktemplate, GPSubpartitionElements subpartitionSpec)
        {
            return new GPSetSubpartition(ToAtom(tkset, KEYWORD.Set), ToAtom(tksubpartition, GPKeywords.Subpartition), ToAtom(tktemplate, KEYWORD.Template), subpartitionSpec);
        }

        /// <summary>
        /// The AT value and INTO clause are nodes already built by CreateAtValue and
        /// CreateIntoPartition, so this factory runs after both of them.
        /// </summary>
        protected virtual GPSplitPartition CreateSplitPartition(Token tksplit, Token tkpartition, GPAlterPartitionChoiceValue value, GPAtValue atValue, GPIntoPartition intoPartition)
        {
            return new GPSplitPartition(ToAtom(tksplit, GPKeywords.Split), ToAtom(tkpartition, KEYWORD.Partition), value, atValue, intoPartition);
        }

        protected virtual GPAtValue CreateAtValue(Token tkat, SqlParenthesizedExpr expr)
        {
            return new GPAtValue(ToAtom(tkat, KEYWORD.At), expr);
        }

        /// <summary>
        /// Takes an AT value and START and END elements side by side; the constructor receives all
        /// three in the order given here.
        /// </summary>
        protected virtual GPSplitDefaultPartition CreateSplitDefaultPartition(Token tksplit, Token tkdefault, Token tkpartition, GPAtValue at, GPStartOrEndPartitionElement start, GPStartOrEndPartitionElement end, GPIntoPartition intoPartition)
        {
            return new GPSplitDefaultPartition(ToAtom(tksplit, GPKeywords.Split), ToAtom(tkdefault, KEYWORD.Default), ToAtom(tkpartition, KEYWORD.Partition), at, start, end, intoPartition);
        }

        /// <summary>
        /// Maps a group or queue keyword token to a GPGroupQueueKeywords value through the shared
        /// mapper, using the enum type's name as the kind label for the lookup. A null token yields
        /// null rather than a node, so CreateCommentOnResource can pass an absent keyword straight
        /// through.
        /// </summary>
        GPGroupQueueKeyword CreateGroupQueueKeywordAST(Token tk)
        {
            if (tk == null) return null;
            var kind = typeof(GPGroupQueueKeywords).Name;
            var keyword = mapper.GetKeyword<GPGroupQueueKeywords>(tk, kind);
            // The metadata starts as a default value and is filled from the token by
            // CreateAtomMetadata; the result is passed by reference to the constructor.
            var meta = default(AtomMetadata);

            return new GPGroupQueueKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref meta));
        }

        /// <summary>
        /// The second token goes through CreateGroupQueueKeywordAST instead of ToAtom because its
        /// keyword kind is looked up by the mapper rather than fixed here.
        /// </summary>
        protected virtual GPCommentOnResource CreateCommentOnResource(
            Token tkresource, Token tkkeyword,  SqlName objectName)
        {
            return new GPCommentOnResource(
                ToAtom(tkresource, KEYWORD.Resource),
                CreateGroupQueueKeywordAST(tkkeyword),
                objectName);
        }

        /// <summary>
        /// ToCommaSeq merges the actions and the commas between them into one comma-separated
        /// sequence, so both lists must come from the same parse in matching order; the table name
        /// is turned into a referenced name.
        /// </summary>
        protected virtual GPAlterExternalTable CreateAlterExternalTable(
            Token alter, 
            Token tkexternal, 
            Token tbl, 
            SqlName tblName, 
            System.Collections.Generic.IList<SqlAlterTableAction> actions,
            System.Collections.Generic.IList<Token> commas)
        {
            return new GPAlterExternalTable(
                ToAtom(alter, KEYWORD.Alter),
                ToAtom(tkexternal, KEYWORD.External),
                ToAtom(tbl, KEYWORD.Table),
                ToReferencedName(tblName),
                ToCommaSeq(actions, commas));
        }

        /// <summary>
        /// The protocol name is stored as a referenced name, and the single alter action is passed
        /// through unchanged.
        /// </summary>
        protected virtual GPAlterProtocol CreateAlterProtocol(Token alter, Token tkprotocol, SqlName protocolName, ISqlAlterStatementAction action)
        {
            return new GPAlterProtocol(ToAtom(alter, KEYWORD.Alter), ToAtom(tkprotocol, GPKeywords.Protocol), ToReferencedName(protocolName), action);
        }

        protected virtual GPAlterTableSetEncoding CreateAlterTableSetEncoding(
            Token set, 
            Token tkDefault, 
            GPEncoding encoding)
        {
            return new GPAlterTableSetEncoding(
                ToAtom(set, KEYWORD.Set),
                ToAtom(tkDefault, KEYWORD.Default),
                encoding);
        }

        /// <summary>
        /// The name is carried as a Choice, so the option can hold either a keyword or an SQL name
        /// in that position.
        /// </summary>
        protected virtual GPAnalyzeRootPartitionOption CreateAnalyzeRootpartition(
            Token tkRootpartition, 
            Choice<SqlKeyword, SqlName> name,
            SqlColumnNameList columns)
        {
            return new GPAnalyzeRootPartitionOption(
                ToAtom(tkRootpartition, GPKeywords.Rootpartition),
                name,
                columns);
        }

        /// <summary>
        /// Returns the ALL atom typed as SqlKeyword, the type used on the keyword side of the
        /// Choice that CreateAnalyzeRootpartition accepts.
        /// </summary>
        protected virtual SqlKeyword CreateAllKeyword(Token tk)
        {
            return ToAtom(tk, KEYWORD.All);
        }

        protected virtual GPCopyOnSegmentOption CreateCopyOnSegmentOption(Token tkOn, Token tkSegment)
        {
            return new GPCopyOnSegmentOption(
                ToAtom(tkOn,KEYWORD.On),
                ToAtom(tkSegment, GPKeywords.Segment));
        }

        /// <summary>
        /// OIDS is tagged from the Pg keyword set, not the GP or ANSI one.
        /// </summary>
        protected virtual GPCopyWithOids CreateCopyWithOids(Token tkOids, SqlLiteralExpr expr)
        {
            return new GPCopyWithOids(
                ToAtom(tkOids, PgKeywords.Oids),
                expr);
        }

        /// <summary>
        /// KEYWORD.Aas tags the token between NEWLINE and the expression.
        /// </summary>
        protected virtual GPCopyNewLineOption CreateCopyNewLineOption(Token tkNewline, Token tkAs, SqlExpr expr)
        {
            return new GPCopyNewLineOption(
                ToAtom(tkNewline, GPKeywords.Newline),
                ToAtom(tkAs, KEYWORD.Aas),
                expr);
        }

        protected virtual GPCopyWithIgnoreExternal CreateCopyWithIgnoreExternal(Token tkIgnore, Token tkExternal, Token tkPartitions)
        {
            return new GPCopyWithIgnoreExternal(
                ToAtom(tkIgnore, KEYWORD.Ignore),
                ToAtom(tkExternal, KEYWORD.External),
                ToAtom(tkPartitions, KEYWORD.Partitions));
        }

        protected virtual GPCoordinatorOption GenerateCoordinatorOnly(Token tkCoord, Token tkOnly)
        {
            return new GPCoordinatorOption(
                ToAtom(tkCoord, GPKeywords.Coordinator),
                ToAtom(tkOnly, KEYWORD.Only));
        }

        /// <summary>
        /// Declared to return PgLockTable but builds a GPLockTable, so callers typed against the
        /// base parser receive the GP node carrying the coordinator option. The local named table
        /// holds the LOCK keyword atom.
        /// </summary>
        protected virtual PgLockTable CreateLockTable(
            Token tkLock,
            Token tkTable,
            Token tkOnly,
            Sequence<SqlName, SqlComma> seqName,
            PgLockMode lockMode,
            Token tkNoWait,
            GPCoordinatorOption coord
            )
        {
            var table = ToAtom(tkLock, PgKeywords.Lock);
            var tableKeyword = ToAtom(tkTable, KEYWORD.Table);
            var onlyKeyword = ToAtom(tkOnly, KEYWORD.Only);
            var nowaitKeyword = ToAtom(tkNoWait, PgKeywords.Nowait);

            return new GPLockTable(
                table,
                tableKeyword,
                onlyKeyword,
                seqName,
                lockMode,
                nowaitKeyword,
                coord);

        }



        #endregion

        #region New Handlers

        /// <summary>
        /// Lookahead set with DISTRIBUTED as its only entry; because the property is
        /// expression-bodied, a new set is built on every read.
        /// </summary>
        protected static new StartSet GPViewOptionsStart => (StartSet)new StartSet.Builder()
                            {
                                // GP
                                Tokens._DISTRIBUTED //By
			                };

        protected static new FollowSet GPViewOptionsFollows => (FollowSet)new FollowSet.Builder()
                            {
                                // GP
                                Tokens._DISTRIBUTED //By
			                };
        /// <summary>
        /// The union lets the view-option rule start on DISTRIBUTED as well as on every token the
        /// base set already admits.
        /// </summary>
        protected override StartSet ViewOptionsStart
            => GPViewOptionsStart + base.ViewOptionsStart;

        protected override FollowSet ViewOptionsFollows
            => GPViewOptionsFollows + base.ViewOptionsFollows;

        /// <summary>
        /// EXECUTE and WITH are added to the tokens that may begin a routine characteristic.
        /// </summary>
        protected static new StartSet GPRoutineCharacteristicsStart => (StartSet)new StartSet.Builder()
                            {
                                // GP
                                Miberia.AnsiSql.Parser.Tokens._EXECUTE,
                                Miberia.AnsiSql.Parser.Tokens._WITH
			                };

        protected static new FollowSet GPRoutineCharacteristicsFollows => (FollowSet)new FollowSet.Builder()
                            {
                                // GP
                                Miberia.AnsiSql.Parser.Tokens._EXECUTE,
                                Miberia.AnsiSql.Parser.Tokens._WITH
			                };
        protected override StartSet RoutineCharacteristicsStart
            => GPRoutineCharacteristicsStart + base.RoutineCharacteristicsStart;

        protected override FollowSet RoutineCharacteristicsFollows
            => GPRoutineCharacteristicsFollows + base.RoutineCharacteristicsFollows;


        /// <summary>
        /// The qualified entries name tokens from the AnsiSql and Pg token classes; the unqualified
        /// ones (DISTRIBUTED, SUBPARTITION, PERSISTENTLY, SEGMENT) come from the Tokens class in
        /// scope in this namespace.
        /// </summary>
        protected static new StartSet GPTableOptionsStart => (StartSet)new StartSet.Builder()
                            {
                                // GP
                                Tokens._DISTRIBUTED,
                                Miberia.AnsiSql.Parser.Tokens._PARTITION,
                                Tokens._SUBPARTITION,
                                Miberia.AnsiSql.Parser.Tokens._FORMAT,
                                Miberia.AnsiSql.Parser.Tokens._LOCATION,
                                Miberia.AnsiSql.Parser.Tokens._ON,
                                Miberia.AnsiSql.Parser.Tokens._EXECUTE,
                                Miberia.AnsiSql.Parser.Tokens._LOG,
                                Tokens._PERSISTENTLY,
                                Tokens._SEGMENT,
                                Miberia.Pg.Sql.Parser.Tokens._ENCODING,
                                Miberia.Pg.Sql.Parser.Tokens._OPTIONS
			                };

        /// <summary>
        /// Lists the same tokens as GPTableOptionsStart; a token added to one set should also be
        /// added to the other so starts and follows stay in step.
        /// </summary>
        protected static new FollowSet GPTableOptionsFollows => (FollowSet)new FollowSet.Builder()
                            {
                                // GP
                                Tokens._DISTRIBUTED,
                                Miberia.AnsiSql.Parser.Tokens._PARTITION,
                                Tokens._SUBPARTITION,
                                Miberia.AnsiSql.Parser.Tokens._FORMAT,
                                Miberia.AnsiSql.Parser.Tokens._LOCATION,
                                Miberia.AnsiSql.Parser.Tokens._ON,
                                Miberia.AnsiSql.Parser.Tokens._EXECUTE,
                                Miberia.AnsiSql.Parser.Tokens._LOG,
                                Tokens._PERSISTENTLY,
                                Tokens._SEGMENT,
                                Miberia.Pg.Sql.Parser.Tokens._ENCODING,
                                Miberia.Pg.Sql.Parser.Tokens._OPTIONS
			                };

        protected override StartSet TableOptionsStart => GPTableOptionsStart + base.TableOptionsStart;

        protected override FollowSet TableOptionsFollows => GPTableOptionsFollows + base.TableOptionsFollows;



        /// <summary>
        /// Tries a labeled statement first, then a plain statement followed by an optional
        /// semicolon, and returns the first one that matches. If neither matches, it returns null.
        /// Because labeled statements are tried first, input that parses both ways becomes a
        /// labeled statement.
        /// </summary>
        protected override SqlStat LanguageStatement(in Fragment<Token> s, FollowSet follow)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;

            #region [Alternative 1]
            // MλAlloc fills the cursor for this fragment, and Save marks the position so that
            // Rollback can undo any tokens the sub-rule consumed.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var labeled = this.LabeledStat(ref fragment);
                if (MatcherOps.MλIsFail(labeled))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // On success, Sync and Commit keep the consumed tokens, and SyncParent moves
                    // the caller's fragment past them before returning.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return labeled;
                }
            }
            // Resetting to the remembered root index makes the second alternative start at the
            // same token as the first; root stays 0 if allocation failed.
            cursor.c.Reset(root);
            #endregion

            #region [Alternative 2]
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The follow set is passed on so the statement rule knows which tokens may end it.
                var statement = this.Statement(ref fragment, follow);
                if (MatcherOps.MλIsFail(statement))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // A second save point means a failing semicolon step can be undone on its own
                    // without discarding the statement already committed.
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var result = this.Semicolon(in fragment, statement);
                    if (MatcherOps.MλIsFail(result))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return result;
                    }
                }
            }
            cursor.c.Reset(root);
            #endregion
            // Reached only when both alternatives fail, after the cursor has been reset to the
            // root.
            return null;
        }

        /// <summary>
        /// Consumes a trailing ';' when the next token is one and wraps stat with it. Otherwise the
        /// token is reported through MλFailed, the position is restored, and the statement is still
        /// wrapped with a null semicolon, so a missing semicolon does not reject the statement.
        /// </summary>
        GPStat Semicolon(in Fragment<Token> s, ISqlStatement stat)
        {
            var cursor = default(CursorForFragment<Token>);
            Token semicolon = null;
            #region [Alternative 1]
            // optional ';'
            if (s.MλAlloc(ref cursor))
            {
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    var token = cursor.c.Value;
                    // The token must match the AnsiSql SCOLON kind; any other kind, or a null
                    // token, takes the failure branch.
                    if (token != null && token.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default))
                    {
                        this.MλMatched(token);
                        semicolon = token;
                    }
                    else
                    {
                        this.MλFailed(token);
                        cursor.c.Restore();
                    }
                }
            }
            else
            {
                cursor.c.Restore();
            }
            #endregion
            // SyncParent runs on every path, so the caller's fragment moves past a consumed ';'
            // and stays at the restored position when no ';' was found.
            cursor.c.SyncParent();
            return CreateLanguageStatement(stat, semicolon);
        }
        #endregion

        /// <summary>
        /// The GP encoding option is tried before the base column options, so an input the encoding
        /// rule accepts never reaches the base rule.
        /// </summary>
        protected override ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Token> s )
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            #region [Alternative 1]
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var encoding = this.EncodingOption(in fragment);
                if (MatcherOps.MλIsFail(encoding))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return encoding;
                }
            }
            // Resetting to root before delegating lets the base rule read the column option from
            // its first token, with no trace of the failed encoding attempt.
            cursor.c.Reset(root);
            #endregion
            #region [Creation]
            return base.ColumnDefinitionOption( in s );
            #endregion
        }
    }
}
