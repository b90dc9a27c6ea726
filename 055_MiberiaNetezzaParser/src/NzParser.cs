/*
 * Extends a PostgreSQL-derived SQL parser with Netezza grammar. It adds statements with an
 * optional trailing semicolon, the CREATE TABLE options DISTRIBUTE ON, ORGANIZE ON, ROW SECURITY,
 * DATA_VERSION_RETENTION_TIME and USING (...), external table SAMEAS and ON sources, double-dot
 * names, SET CATALOG, CREATE DOMAIN ... AS type, and colon-prefixed identifiers. Every rule method
 * takes a cursor from its fragment and records the root index. It saves a position, runs a
 * sub-rule on a child fragment, and on failure rolls back and resets to the root; on success it
 * syncs, commits and syncs the parent. Alternatives are tried in order, the first match wins, and
 * unmatched input falls through to the base rule. The protected Create* factories turn matched
 * tokens into keyword atoms, so subclasses can change the nodes that get built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Netezza.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using System.Collections.Generic;
using System.Collections.Immutable;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Keyword = Miberia.Netezza.Sql.Ast.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using Token = Zenletia.Parsers.Coco.Token;


namespace Miberia.Netezza.Parser
{
    /// <summary>
    /// Parser for Netezza Stored Procedure Language
    /// </summary>
    public class NzParser : PgParser
    {
        #region Static Initialization code
        /// <summary>
        /// Compared case-insensitively against a token's text in IsSqlStart, so a hit there marks
        /// the token as starting SQL whatever the base parser decides.
        /// </summary>
        private static readonly HashSet<string> SqlDataStartTokens = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Shared keyword mapper that ToSqlTypeAlias queries for Netezza type aliases before
        /// falling back to the base mapping.
        /// </summary>
        private static NzKeywordMapper mapper = NzKeywordMapper.Instance;
        /// <summary>
        /// Follow set of DDL starters (CREATE, DROP, TRUNCATE, ALTER), filled in by the static
        /// constructor.
        /// </summary>
        private static Zenletia.Common.Tools.Parser.FollowSet DDLFollows;
        /// <summary>
        /// Follow set holding only the semicolon token kind, filled in by the static constructor.
        /// </summary>
        private static Zenletia.Common.Tools.Parser.FollowSet SemicolonSet;
        /// <summary>
        /// Start set of statement-opening keywords, filled in by the static constructor.
        /// </summary>
        private static Zenletia.Common.Tools.Parser.StartSet StatementStart;
        /// <summary>
        /// Expected-token setup for a missing semicolon, built in the static constructor from the
        /// semicolon error code.
        /// </summary>
        private static readonly ExpectedTokenSetup SemicolonExpect;
        #endregion Static Initialization code

        // Identifier alternatives accepted after a colon, in matching order
        private static readonly int[] ColonIdentKinds =
        {
            SqlTokens._IDENT, SqlTokens._QUOTEDIDENTIFIER, SqlTokens._QUOTEDMULTILINEIDENTIFIER, SqlTokens._NAMEREPLACEMENT, SqlTokens._DOLLARIDENT
        };

        // Keywords that cannot be used as alias when followed by ON
        private static readonly int[] AliasBreakingKinds = { Tokens._DISTRIBUTE, Tokens._ORGANIZE };

        /// <summary>
        /// Netezza reserved function name token kinds; the constructor merges them once into the
        /// inherited ReservedFunctionNames, so entries added after construction do not reach that
        /// set.
        /// </summary>
        protected virtual HashSet<int> NzReservedFunctionNames { get; set; } = new HashSet<int>();
        /// <summary>
        /// String counterpart of NzReservedFunctionNames, merged once into
        /// ReservedFunctionNamesValues by the constructor.
        /// </summary>
        protected virtual HashSet<string> NzReservedFunctionNamesValues { get; set; } = new HashSet<string>();

        /// <summary>
        /// Token kinds the scanner reports as keywords but IsIdent still accepts as identifiers, so
        /// a column or table can be called DISTRIBUTE, ORGANIZE, RANDOM or
        /// DATA_VERSION_RETENTION_TIME.
        /// </summary>
        private HashSet<int> idents = new HashSet<int> { Tokens._DATA_VERSION_RETENTION_TIME, Tokens._DISTRIBUTE, Tokens._ORGANIZE, Tokens._RANDOM };

        /// <summary>
        /// Passes the error customizer and dynamic-SQL flag to the base parser, then extends its
        /// reserved-name sets with the Netezza ones.
        /// </summary>
        public NzParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null,
            bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, isDynamicSqlContext)
        {
            // Runs after the base constructor has finished, so the inherited sets exist when the
            // union is applied.
            SetReservedFunctionNames();
        }

        /// <summary>
        /// Lets text-based Netezza start tokens be recognized in addition to whatever the base
        /// parser treats as a statement start.
        /// </summary>
        public override bool IsSqlStart(Token token)
        {
            // The set lookup uses the token text, not its kind, so any casing of a listed word
            // matches.
            return SqlDataStartTokens.Contains(token.val) || base.IsSqlStart(token);
        }

        /// <summary>
        /// Adds to the inherited sets rather than replacing them, so base reserved names stay
        /// reserved.
        /// </summary>
        private void SetReservedFunctionNames()
        {
            ReservedFunctionNames.UnionWith(NzReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(NzReservedFunctionNamesValues);
        }

        /// <summary>
        /// Kinds in idents are accepted first; every other token goes through the base identifier
        /// test unchanged.
        /// </summary>
        protected override bool IsIdent(Token token)
        {
            if (idents.Contains(token.kind))
            {
                return true;
            }
            return base.IsIdent(token);
        }


        /// <summary>
        /// Both scanner factories return this namespace's Scanner, so both base hierarchies
        /// tokenize with Netezza token kinds such as _DISTRIBUTE and _TIMESPAN.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer)
        {
            return new Scanner(buffer);
        }

        /// <summary>
        /// Same scanner as GetScanner, returned through the other scanner base type.
        /// </summary>
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
        {
            return new Scanner(buffer);
        }

        /// <summary>
        /// A null token gives the default atom instead of failing. Optional words that were not
        /// written, such as an absent semicolon or an omitted HASH, therefore still produce a node.
        /// </summary>
        protected virtual NzKeyword ToAtom(Token tk, Keyword kind)
        {
            AtomMetadata meta;
            // The atom keeps the token's text and the position metadata filled by
            // CreateAtomMetadata, tagged with the keyword kind passed by the caller.
            return tk == null ? default : new NzKeyword(tk.val, kind, ref CreateAtomMetadata(tk, out meta));
        }

        /// <summary>
        /// semicolon is null when the statement had none; ToAtom then supplies a default atom.
        /// </summary>
        protected override NzStat CreateLanguageStatement(ISqlStatement stat, Token semicolon)
        {
            return new NzStat(stat, ToAtom(semicolon, Punctuator.Semicolon));
        }

        /// <summary>
        /// Each factory below wraps its tokens as atoms of the keyword kind they stand for and
        /// passes any sub-nodes through untouched, so the tree keeps the original spelling and
        /// positions.
        /// </summary>
        protected virtual NzOrganizeOnNone CreateOrganizeOnNone(Token none)
        {
            return new NzOrganizeOnNone(ToAtom(none, AnsiKeyword.None));
        }

        /// <summary>
        /// Wraps the column list parsed after ORGANIZE ON; no tokens are involved, so no atoms are
        /// made.
        /// </summary>
        protected virtual INzOrganizeOnType CreateOrganizeOnColumn(SqlColumnNameList columns)
        {
            return new NzOrganizeOnColumn(columns);
        }

        protected virtual NzOrganizeOn CreateOrganizeOn(Token organize, Token on, INzOrganizeOnType organizeOnType)
        {
            return new NzOrganizeOn(ToAtom(organize, Keyword.Organize), ToAtom(on, AnsiKeyword.On), organizeOnType);
        }

        /// <summary>
        /// hash is null for the DISTRIBUTE ON (columns) form without the HASH word, giving a
        /// default atom around the same column list.
        /// </summary>
        protected virtual NzDistributeOnHash CreateDistributeOnHash(Token hash, SqlColumnNameList columns)
        {
            return new NzDistributeOnHash(ToAtom(hash, AnsiKeyword.Hash), columns);
        }

        /// <summary>
        /// Wraps the single RANDOM token of DISTRIBUTE ON RANDOM.
        /// </summary>
        protected virtual NzDistributeOnRandom CreateDistributeOnRandom(Token random)
        {
            return new NzDistributeOnRandom(ToAtom(random, Keyword.Random));
        }

        protected virtual NzDistributeOn CreateDistributeOn(Token distribute, Token on, INzDistributeOnType distributeOnType)
        {
            return new NzDistributeOn(ToAtom(distribute, Keyword.Distribute), ToAtom(on, AnsiKeyword.On), distributeOnType);
        }

        /// <summary>
        /// Both words are kept as separate atoms, in source order.
        /// </summary>
        protected virtual NzRowSecurity CreateRowSecurity(Token row, Token security)
        {
            return new NzRowSecurity(ToAtom(row, AnsiKeyword.Row), ToAtom(security, AnsiKeyword.Security));
        }

        /// <summary>
        /// days is the already-parsed signed literal that follows the keyword, for example 30 in
        /// DATA_VERSION_RETENTION_TIME 30.
        /// </summary>
        protected virtual NzDataVersionRetentionTime CreateDataVersionRetentionTime(Token dataRetention, SqlSignedNumericLiteral days)
        {
            return new NzDataVersionRetentionTime(ToAtom(dataRetention, Keyword.DataVersionRetentionTime), days);
        }

        /// <summary>
        /// Looks the token up among Netezza type aliases first; the mapper returning 0 means no
        /// Netezza alias, and the base conversion is used instead.
        /// </summary>
        protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
        {
            var tok = mapper.GetKeyword<NzTypeAlias>(tk, "NzTypeAlias");

            if (tok == 0)
                return base.ToSqlTypeAlias(tk);

            AtomMetadata meta;
            // Netezza alias found: the keyword node keeps the token text and the mapped alias
            // value.
            return new NzTypeAliasKeyword(tk.val, tok, ref CreateAtomMetadata(tk, out meta));
        }


        /// <summary>
        /// Converts the collected option list to a sequence and keeps the USING keyword and both
        /// parentheses as atoms around it.
        /// </summary>
        private NzExternalTableOptions CreateExternalTableOptions(Token tkusing, Token lpar, IList<SqlNameExprValue> optionsList, Token rpar)
        {
            return new NzExternalTableOptions(
                ToAtom(tkusing, AnsiKeyword.Using),
                ToAtom(lpar, Punctuator.Lpar),
                 optionsList.ToSeq(),
                ToAtom(rpar, Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Keeps the SAMEAS keyword and the name of the table whose layout is copied.
        /// </summary>
        private NzExternalTableSameas CreateExternalTableSameas(Token sameas, SqlName name)
        {
            return new NzExternalTableSameas(
                ToAtom(sameas, Keyword.Sameas),
                name
                );
        }

        /// <summary>
        /// Keeps the ON keyword and the name that follows it in an external table source.
        /// </summary>
        private NzExternalTableOnClause CreateExternalTableOnClause(Token on, SqlName name)
        {
            return new NzExternalTableOnClause(
                ToAtom(on, AnsiKeyword.On),
                name
                );
        }

        /// <summary>
        /// For input a..b, firstIdent is a, doubleDot is the .. operator and secondIdent is b; each
        /// side becomes a simple name.
        /// </summary>
        private NzDoubleDotIdentifier CreateDoubleDotName(Token firstIdent, Token doubleDot, Token secondIdent)
        {
            return new NzDoubleDotIdentifier(
                CreateSimpleName(firstIdent),
                ToAtom(doubleDot, Operator.DoubleDot),
                CreateSimpleName(secondIdent)
                );
        }

        /// <summary>
        /// Builds the SET CATALOG node from both keyword tokens and the catalog name.
        /// </summary>
        private NzSetCatalogStatement CreateSetCatalogStatement(Token set, Token catalog,  SqlName name)
        {
            return new NzSetCatalogStatement(
                ToAtom(set, AnsiKeyword.Set),
                ToAtom(catalog, AnsiKeyword.Catalog),
                name
                );
        }


        /// <summary>
        /// parts holds the colon token followed by the identifier token; the joined token is
        /// returned by TokenIdent in place of both.
        /// </summary>
        protected virtual Token GetColonToken(IList<Token> ident)
        {
            return Zenletia.Common.Tools.Parser.CommentsFilter.Concat(ident);
        }

        /// <summary>
        /// Tries to match the token against the given kind and reports the outcome to the matcher.
        /// </summary>
        private bool MatchToken(Token token, int kind)
        {
            // A null token counts as a failed match without calling MλMatch, so reaching the end
            // of input is handled like a mismatch.
            bool matched = token is not null && token.MλMatch<RObjectType>(kind, this, default);
            // Every attempt is reported to the matcher, success through MλMatched and failure
            // through MλFailed, including the null case.
            if (matched)
                MλMatched(token);
            else
                MλFailed(token);
            return matched;
        }


        /// <summary>
        /// Two alternatives in order: a labeled statement, then a plain statement with an optional
        /// semicolon; returns null when neither matches.
        /// </summary>
        protected override ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow)
        {
            var aux2 = default(CursorForFragment<Token>);
            int root = 0;
            #region labeledStat
            // If no cursor can be taken from the fragment, the alternative is skipped and the
            // reset below still runs.
            if (s.MλAlloc(out aux2))
            {
                // root marks where this attempt started, so Reset can undo everything it consumed.
                root = aux2.c.RootIndex;
                // The save point lets Rollback drop whatever LabeledStat consumed if it fails,
                // leaving the cursor where it was.
                aux2.c.Save();
                var fragment = aux2.c.CreateFragment();
                var labeledStat = LabeledStat(fragment);
                if (FailOps.MλIsFail(labeledStat))
                {
                    aux2.c.Rollback();
                }
                else
                {
                    // Sync takes the child fragment's end position, Commit drops the save point,
                    // and SyncParent hands the position back to s, so the caller continues after
                    // the labeled statement.
                    aux2.c.Sync();
                    aux2.c.Commit();
                    aux2.c.SyncParent();
                    return labeledStat;
                }
            }
            // Both alternatives start from the same token because of this reset.
            aux2.c.Reset(root);
            #endregion
            #region matcher
            if (s.MλAlloc(out aux2))
            {
                root = aux2.c.RootIndex;
                aux2.c.Save();
                var fragment = aux2.c.CreateFragment();
                // The follow set is passed through unchanged for the base statement rule.
                var statement = Statement(fragment, follow);
                if (FailOps.MλIsFail(statement))
                {
                    aux2.c.Rollback();
                }
                else
                {
                    aux2.c.Sync();
                    aux2.c.Commit();
                    // A fresh save point after the statement, so a failed semicolon step can be
                    // undone without losing the statement.
                    aux2.c.Save();
                    fragment = aux2.c.CreateFragment();
                    // Semicolon wraps the statement whether or not a semicolon follows, so this
                    // step is what produces the NzStat returned.
                    var languageStat = Semicolon(fragment, statement);
                    if (FailOps.MλIsFail(languageStat))
                    {
                        aux2.c.Rollback();
                    }
                    else
                    {
                        aux2.c.Sync();
                        aux2.c.Commit();
                        aux2.c.SyncParent();
                        return languageStat;
                    }
                }
            }
            aux2.c.Reset(root);
            #endregion
            // Null tells the caller that no language statement starts here.
            return null;
        }

        // The semicolon is optional: the statement is wrapped with or without it
        private NzStat Semicolon(in Fragment<Token> s, ISqlStatement stat)
        {
            // Looks at one token; only a semicolon is consumed, and any other token is put back.
            var aux_saved = default(CursorForFragment<Token>);
            if (s.MλAlloc(out aux_saved))
            {
                // Saved before moving so Restore can return to the token after the statement.
                aux_saved.c.Save();
                if (aux_saved.c.MoveNext())
                {
                    if (MatchToken(aux_saved.c.Value, SqlTokens._SCOLON))
                    {
                        // The semicolon is consumed and the position passed up before the wrapper
                        // is built, so the caller continues after it.
                        aux_saved.c.SyncParent();
                        return CreateLanguageStatement(stat, aux_saved.c.Value);
                    }
                    // Not a semicolon: the token stays unread for the next statement.
                    aux_saved.c.Restore();
                }
            }
            else
            {
                aux_saved.c.Restore();
            }
            aux_saved.c.SyncParent();
            // No semicolon was read, so the statement is wrapped with a null token and the parent
            // position is unchanged.
            return CreateLanguageStatement(stat, null);
        }

        /// <summary>
        /// Forwards to the base rule. This is the FollowSet overload; the SET CATALOG alternative
        /// is added in the isNested overload further down.
        /// </summary>
        protected override ISqlStatement Statement(in Fragment<Token> s, FollowSet follow)
        {
            return base.Statement(s, follow);
        }

        /// <summary>
        /// Tries DISTRIBUTE ON, ORGANIZE ON, ROW SECURITY, DATA_VERSION_RETENTION_TIME and USING
        /// (...) in that order and returns the first that matches. Only when all five fail does the
        /// base rule run, and enableRecovery is used only there. For example, DISTRIBUTE ON RANDOM
        /// is taken by the first branch.
        /// </summary>
        protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
        {
            var aux3 = default(CursorForFragment<Token>);
            int root = 0;
            #region distributeOn
            // The same allocate, save, try, commit-or-rollback pattern repeats for each option
            // below.
            if (s.MλAlloc(out aux3))
            {
                root = aux3.c.RootIndex;
                aux3.c.Save();
                var fragment = aux3.c.CreateFragment();
                var distributeOn = DistributeOn(fragment);
                if (FailOps.MλIsFail(distributeOn))
                {
                    aux3.c.Rollback();
                }
                else
                {
                    aux3.c.Sync();
                    aux3.c.Commit();
                    aux3.c.SyncParent();
                    return distributeOn;
                }
            }
            // Resetting between branches lets each option start from the same token.
            aux3.c.Reset(root);
            #endregion
            #region organizeOn
            if (s.MλAlloc(out aux3))
            {
                root = aux3.c.RootIndex;
                aux3.c.Save();
                var fragment = aux3.c.CreateFragment();
                var organizeOn = OrganizeOn(fragment);
                if (FailOps.MλIsFail(organizeOn))
                {
                    aux3.c.Rollback();
                }
                else
                {
                    aux3.c.Sync();
                    aux3.c.Commit();
                    aux3.c.SyncParent();
                    return organizeOn;
                }
            }
            aux3.c.Reset(root);
            #endregion
            #region rowSecurity
            if (s.MλAlloc(out aux3))
            {
                root = aux3.c.RootIndex;
                aux3.c.Save();
                var fragment = aux3.c.CreateFragment();
                var rowSecurity = RowSecurity(fragment);
                if (FailOps.MλIsFail(rowSecurity))
                {
                    aux3.c.Rollback();
                }
                else
                {
                    aux3.c.Sync();
                    aux3.c.Commit();
                    aux3.c.SyncParent();
                    return rowSecurity;
                }
            }
            aux3.c.Reset(root);
            #endregion
            #region dataVersionRetentionTime
            if (s.MλAlloc(out aux3))
            {
                root = aux3.c.RootIndex;
                aux3.c.Save();
                var fragment = aux3.c.CreateFragment();
                var retentionTime = DataVersionRetentionTime(fragment);
                if (FailOps.MλIsFail(retentionTime))
                {
                    aux3.c.Rollback();
                }
                else
                {
                    aux3.c.Sync();
                    aux3.c.Commit();
                    aux3.c.SyncParent();
                    return retentionTime;
                }
            }
            aux3.c.Reset(root);
            #endregion
            #region externalTableOptions
            if (s.MλAlloc(out aux3))
            {
                root = aux3.c.RootIndex;
                aux3.c.Save();
                var fragment = aux3.c.CreateFragment();
                var externalOptions = ExternalTableOptions(fragment);
                if (FailOps.MλIsFail(externalOptions))
                {
                    aux3.c.Rollback();
                }
                else
                {
                    aux3.c.Sync();
                    aux3.c.Commit();
                    aux3.c.SyncParent();
                    return externalOptions;
                }
            }
            aux3.c.Reset(root);
            #endregion
            // The Netezza options take precedence over any base option that would accept the same
            // opening token.
            return base.CreateTableOptions(s, enableRecovery);
        }

        // DISTRIBUTE ON { RANDOM | [HASH] ( columns ) }
        protected virtual NzDistributeOn DistributeOn(in Fragment<Token> s)
        {
            // DISTRIBUTE and ON are required in sequence; a mismatch at either falls through to
            // Reset(root) and null.
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, Tokens._DISTRIBUTE))
                {
                    Token dist = aux_run.c.Value;
                    if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._ON))
                    {
                        Token on = aux_run.c.Value;
                        // Saved after ON so a failed type parse rolls back only the type, before
                        // the whole attempt is reset.
                        aux_run.c.Save();
                        var fragment = aux_run.c.CreateFragment();
                        var distributeOnType = DistributeOnType(fragment);
                        if (FailOps.MλIsFail(distributeOnType))
                        {
                            aux_run.c.Rollback();
                        }
                        else
                        {
                            aux_run.c.Sync();
                            aux_run.c.Commit();
                            aux_run.c.SyncParent();
                            // For DISTRIBUTE ON (a, b) the type is the hash form with no HASH
                            // token; for DISTRIBUTE ON RANDOM it is the random form.
                            return CreateDistributeOn(dist, on, distributeOnType);
                        }
                    }
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// RANDOM is tried before the hash form, so a following RANDOM is never read as a column
        /// list.
        /// </summary>
        protected virtual INzDistributeOnType DistributeOnType(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            #region distributeOnRandom
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                aux_run.c.Save();
                var fragment = aux_run.c.CreateFragment();
                var random = DistributeOnRandom(fragment);
                if (FailOps.MλIsFail(random))
                {
                    aux_run.c.Rollback();
                }
                else
                {
                    aux_run.c.Sync();
                    aux_run.c.Commit();
                    aux_run.c.SyncParent();
                    return random;
                }
            }
            // Resetting to root puts the cursor back on the token after ON before the hash form is
            // tried.
            aux_run.c.Reset(root);
            #endregion
            #region distributeOnHash
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                aux_run.c.Save();
                var fragment = aux_run.c.CreateFragment();
                var hash = DistributeOnHash(fragment);
                if (FailOps.MλIsFail(hash))
                {
                    aux_run.c.Rollback();
                }
                else
                {
                    aux_run.c.Sync();
                    aux_run.c.Commit();
                    aux_run.c.SyncParent();
                    return hash;
                }
            }
            aux_run.c.Reset(root);
            #endregion
            // Null when the text after ON is neither RANDOM nor a column list, which makes
            // DistributeOn fail too.
            return null;
        }

        /// <summary>
        /// Matches the single RANDOM token and consumes nothing else.
        /// </summary>
        protected virtual INzDistributeOnType DistributeOnRandom(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, Tokens._RANDOM))
                {
                    Token random = aux_run.c.Value;
                    aux_run.c.SyncParent();
                    return CreateDistributeOnRandom(random);
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        // The HASH keyword is optional
        protected virtual INzDistributeOnType DistributeOnHash(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            // Stays null when HASH is omitted, which ToAtom later turns into a default atom.
            Token hash = null;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                // Saved before the optional HASH check so a different token, such as an opening
                // parenthesis, can be put back with Restore.
                aux_run.c.Save();
                if (aux_run.c.MoveNext())
                {
                    if (MatchToken(aux_run.c.Value, SqlTokens._HASH))
                        hash = aux_run.c.Value;
                    else
                        aux_run.c.Restore();
                }
            }
            else
            {
                aux_run.c.Restore();
            }
            // Separate save point for the column list, taken after HASH has been consumed or put
            // back.
            aux_run.c.Save();
            var fragment = aux_run.c.CreateFragment();
            var columns = ColumnNameList(fragment);
            if (!FailOps.MλIsFail(columns))
            {
                aux_run.c.Sync();
                aux_run.c.Commit();
                aux_run.c.SyncParent();
                // HASH (id) yields the HASH token and the list id; a bare (id) yields a null hash
                // token and the same list.
                return CreateDistributeOnHash(hash, columns);
            }
            aux_run.c.Rollback();
            aux_run.c.Rollback();
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Same shape as DistributeOn: ORGANIZE and ON are required, then OrganizeOnType decides
        /// the rest.
        /// </summary>
        protected virtual NzOrganizeOn OrganizeOn(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, Tokens._ORGANIZE))
                {
                    Token organize = aux_run.c.Value;
                    if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._ON))
                    {
                        Token on = aux_run.c.Value;
                        // Saved after ON so a failed type parse rolls back only the part after ON.
                        aux_run.c.Save();
                        var fragment = aux_run.c.CreateFragment();
                        var organizeOnType = OrganizeOnType(fragment);
                        if (FailOps.MλIsFail(organizeOnType))
                        {
                            aux_run.c.Rollback();
                        }
                        else
                        {
                            aux_run.c.Sync();
                            aux_run.c.Commit();
                            aux_run.c.SyncParent();
                            return CreateOrganizeOn(organize, on, organizeOnType);
                        }
                    }
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// NONE is tried before a column list, so ORGANIZE ON NONE never reaches ColumnNameList.
        /// </summary>
        protected virtual INzOrganizeOnType OrganizeOnType(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            #region organizeOnNone
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                aux_run.c.Save();
                var fragment = aux_run.c.CreateFragment();
                var none = OrganizeOnNone(fragment);
                if (FailOps.MλIsFail(none))
                {
                    aux_run.c.Rollback();
                }
                else
                {
                    aux_run.c.Sync();
                    aux_run.c.Commit();
                    aux_run.c.SyncParent();
                    return none;
                }
            }
            // Reset before the column-list attempt so it starts on the token after ON.
            aux_run.c.Reset(root);
            #endregion
            #region organizeOnColumn
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                aux_run.c.Save();
                var fragment = aux_run.c.CreateFragment();
                var columns = OrganizeOnColumn(fragment);
                if (FailOps.MλIsFail(columns))
                {
                    aux_run.c.Rollback();
                }
                else
                {
                    aux_run.c.Sync();
                    aux_run.c.Commit();
                    aux_run.c.SyncParent();
                    return columns;
                }
            }
            aux_run.c.Reset(root);
            #endregion
            return null;
        }

        /// <summary>
        /// Matches the NONE token alone.
        /// </summary>
        protected virtual INzOrganizeOnType OrganizeOnNone(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._NONE))
                {
                    Token none = aux_run.c.Value;
                    aux_run.c.SyncParent();
                    return CreateOrganizeOnNone(none);
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Wraps a column list such as (a, b) as the column form of ORGANIZE ON.
        /// </summary>
        protected virtual INzOrganizeOnType OrganizeOnColumn(in Fragment<Token> s)
        {
            var aux_saved = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_saved))
            {
                root = aux_saved.c.RootIndex;
                aux_saved.c.Save();
                var fragment = aux_saved.c.CreateFragment();
                var columns = ColumnNameList(fragment);
                if (FailOps.MλIsFail(columns))
                {
                    aux_saved.c.Rollback();
                }
                else
                {
                    aux_saved.c.Sync();
                    aux_saved.c.Commit();
                    aux_saved.c.SyncParent();
                    return CreateOrganizeOnColumn(columns);
                }
            }
            aux_saved.c.Reset(root);
            return null;
        }

        /// <summary>
        /// ROW and SECURITY must be adjacent; no sub-rule runs, so no save point is needed before
        /// returning.
        /// </summary>
        protected virtual NzRowSecurity RowSecurity(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._ROW))
                {
                    Token row = aux_run.c.Value;
                    if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._SECURITY))
                    {
                        Token security = aux_run.c.Value;
                        aux_run.c.SyncParent();
                        return CreateRowSecurity(row, security);
                    }
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// The keyword must be followed by a signed numeric literal; the keyword alone does not
        /// match.
        /// </summary>
        protected virtual NzDataVersionRetentionTime DataVersionRetentionTime(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, Tokens._DATA_VERSION_RETENTION_TIME))
                {
                    Token dataRetention = aux_run.c.Value;
                    // Saved after the keyword so a missing or non-numeric value rolls back only
                    // the value attempt.
                    aux_run.c.Save();
                    var fragment = aux_run.c.CreateFragment();
                    var days = SignedNumericLiteral(fragment);
                    if (FailOps.MλIsFail(days))
                    {
                        aux_run.c.Rollback();
                    }
                    else
                    {
                        aux_run.c.Sync();
                        aux_run.c.Commit();
                        aux_run.c.SyncParent();
                        return CreateDataVersionRetentionTime(dataRetention, days);
                    }
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Checks the Netezza type names INT1 and TIMESPAN before the base type alias rule and
        /// converts a match through ToSqlTypeAlias.
        /// </summary>
        protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<Token> s)
        {
            var aux_saved = default(CursorForFragment<Token>);
            int root = 0;
            bool allocated = s.MλAlloc(out aux_saved);
            if (allocated)
            {
                root = aux_saved.c.RootIndex;
                // With no token left, the base rule decides on the original fragment.
                if (!aux_saved.c.MoveNext())
                {
                    aux_saved.c.Reset(root);
                    return base.TypeAliasKeyword(s);
                }
                aux_saved.c.Save();
            }
            else
            {
                aux_saved.c.Restore();
            }
            if ((allocated && MatchToken(aux_saved.c.Value, Tokens._INT1)) || MatchToken(aux_saved.c.Value, Tokens._TIMESPAN))
            {
                Token timespan = aux_saved.c.Value;
                aux_saved.c.SyncParent();
                // ToSqlTypeAlias maps the token to a Netezza alias when the mapper knows it,
                // otherwise to the base alias.
                return ToSqlTypeAlias(timespan);
            }
            aux_saved.c.Rollback();
            aux_saved.c.Reset(root);
            // The cursor is reset to root first, so the base rule sees the same starting token.
            return base.TypeAliasKeyword(s);
        }

        /// <summary>
        /// Reads USING, an opening parenthesis, any number of name/expression/value entries, then a
        /// closing parenthesis; without the closing parenthesis the whole option fails.
        /// </summary>
        protected virtual NzExternalTableOptions ExternalTableOptions(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            IList<SqlNameExprValue> optionsList = null;
            int optionsListAux = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._USING))
                {
                    Token tkusing = aux_run.c.Value;
                    if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._LPAR))
                    {
                        Token lpar = aux_run.c.Value;
                        // optionsListAux tracks how many entries have been bound so far, starting
                        // at 0 while the list is still null.
                        optionsListAux = optionsList == null ? 0 : optionsList.Count;
                        while (true)
                        {
                            // Each entry gets its own save point, so the first entry that fails to
                            // parse is rolled back and ends the loop without losing earlier
                            // entries.
                            aux_run.c.Save();
                            var fragment = aux_run.c.CreateFragment();
                            var nameExprValue = NameExprValue(fragment);
                            if (FailOps.MλIsFail(nameExprValue))
                            {
                                aux_run.c.Rollback();
                                break;
                            }
                            aux_run.c.Sync();
                            aux_run.c.Commit();
                            // AddBinding appends to optionsList, creating the list on the first
                            // successful entry.
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref optionsList, nameExprValue);
                            optionsListAux = optionsList == null ? 0 : optionsList.Count;
                        }
                        // Sets the list length to the count recorded after the last successful
                        // entry.
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(optionsList, optionsListAux);
                        if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._RPAR))
                        {
                            Token rpar = aux_run.c.Value;
                            aux_run.c.SyncParent();
                            return CreateExternalTableOptions(tkusing, lpar, optionsList, rpar);
                        }
                    }
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches SAMEAS followed by a name, for example SAMEAS src, as a table contents source.
        /// </summary>
        protected virtual NzExternalTableSameas ExternalTableSameas(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, Tokens._SAMEAS))
                {
                    Token sameas = aux_run.c.Value;
                    // Saved after SAMEAS so a missing name rolls back only the name attempt before
                    // the reset.
                    aux_run.c.Save();
                    var fragment = aux_run.c.CreateFragment();
                    var name = Name(fragment);
                    if (FailOps.MλIsFail(name))
                    {
                        aux_run.c.Rollback();
                    }
                    else
                    {
                        aux_run.c.Sync();
                        aux_run.c.Commit();
                        aux_run.c.SyncParent();
                        return CreateExternalTableSameas(sameas, name);
                    }
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches ON followed by a name in a table contents source.
        /// </summary>
        protected virtual NzExternalTableOnClause ExternalTableOnClause(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._ON))
                {
                    Token on = aux_run.c.Value;
                    aux_run.c.Save();
                    var fragment = aux_run.c.CreateFragment();
                    var name = Name(fragment);
                    if (FailOps.MλIsFail(name))
                    {
                        aux_run.c.Rollback();
                    }
                    else
                    {
                        aux_run.c.Sync();
                        aux_run.c.Commit();
                        aux_run.c.SyncParent();
                        return CreateExternalTableOnClause(on, name);
                    }
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Tries SAMEAS and then ON before the base table contents rules, so these Netezza forms
        /// are recognized before the base parser sees those tokens.
        /// </summary>
        protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
        {
            var aux = default(CursorForFragment<Token>);
            int root = 0;
            #region externalTableSameas
            if (s.MλAlloc(out aux))
            {
                root = aux.c.RootIndex;
                aux.c.Save();
                var fragment = aux.c.CreateFragment();
                var sameas = ExternalTableSameas(fragment);
                if (FailOps.MλIsFail(sameas))
                {
                    aux.c.Rollback();
                }
                else
                {
                    aux.c.Sync();
                    aux.c.Commit();
                    aux.c.SyncParent();
                    return sameas;
                }
            }
            // Reset so the ON branch starts from the same token as the SAMEAS branch.
            aux.c.Reset(root);
            #endregion
            #region externalTableOnClause
            if (s.MλAlloc(out aux))
            {
                root = aux.c.RootIndex;
                aux.c.Save();
                var fragment = aux.c.CreateFragment();
                var onClause = ExternalTableOnClause(fragment);
                if (FailOps.MλIsFail(onClause))
                {
                    aux.c.Rollback();
                }
                else
                {
                    aux.c.Sync();
                    aux.c.Commit();
                    aux.c.SyncParent();
                    return onClause;
                }
            }
            aux.c.Reset(root);
            #endregion
            return base.TableContentsSource(s);
        }

        /// <summary>
        /// Tries the double-dot form first. For db..t it builds a double-dot identifier of db and
        /// t; for db.t or a lone db it resets and the base rule parses the name again from the
        /// start, so the first identifier is read twice.
        /// </summary>
        protected override SqlName Name(in Fragment<Token> s, HashSet<int> forbidden)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                aux_run.c.Save();
                var fragment = aux_run.c.CreateFragment();
                // forbidden applies to both parts, so a token kind barred as a name is rejected on
                // either side of the double dot.
                Token firstIdent = TokenIdent(fragment, forbidden);
                if (FailOps.MλIsFail(firstIdent))
                {
                    aux_run.c.Rollback();
                }
                else
                {
                    aux_run.c.Sync();
                    aux_run.c.Commit();
                    // Only a double-dot token right after the first identifier continues this
                    // form; anything else falls through to the base rule.
                    if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._DOUBLEDOT))
                    {
                        Token doubleDot = aux_run.c.Value;
                        aux_run.c.Save();
                        fragment = aux_run.c.CreateFragment();
                        Token secondIdent = TokenIdent(fragment, forbidden);
                        if (FailOps.MλIsFail(secondIdent))
                        {
                            aux_run.c.Rollback();
                        }
                        else
                        {
                            aux_run.c.Sync();
                            aux_run.c.Commit();
                            aux_run.c.SyncParent();
                            return CreateDoubleDotName(
                                firstIdent,
                                doubleDot,
                                secondIdent);
                        }
                    }
                }
            }
            aux_run.c.Reset(root);
            // Reached after any failure in the double-dot attempt, with the cursor back at root.
            return base.Name(s, forbidden);
        }

        /// <summary>
        /// Matches SET CATALOG followed by a name, such as SET CATALOG sales.
        /// </summary>
        protected virtual NzSetCatalogStatement SetCatalogStatement(in Fragment<Token> s)
        {
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._SET))
                {
                    Token set = aux_run.c.Value;
                    if (aux_run.c.MoveNext() && MatchToken(aux_run.c.Value, SqlTokens._CATALOG))
                    {
                        Token catalog = aux_run.c.Value;
                        // Saved after CATALOG so a missing name rolls back only the name part
                        // before the reset.
                        aux_run.c.Save();
                        var fragment = aux_run.c.CreateFragment();
                        var name = Name(fragment);
                        if (FailOps.MλIsFail(name))
                        {
                            aux_run.c.Rollback();
                        }
                        else
                        {
                            aux_run.c.Sync();
                            aux_run.c.Commit();
                            aux_run.c.SyncParent();
                            return CreateSetCatalogStatement(set, catalog, name);
                        }
                    }
                }
            }
            aux_run.c.Reset(root);
            return null;
        }

        /// <summary>
        /// SET CATALOG is tried before every base statement, so it is recognized before any base
        /// rule that also starts with SET; isNested is used only by the base rule.
        /// </summary>
        protected override ISqlTopLevelStatement Statement(in Fragment<Token> s, bool isNested)
        {
            var aux = default(CursorForFragment<Token>);
            int root = 0;
            #region setCatalogStatement
            if (s.MλAlloc(out aux))
            {
                root = aux.c.RootIndex;
                aux.c.Save();
                var fragment = aux.c.CreateFragment();
                var setCatalog = SetCatalogStatement(fragment);
                if (FailOps.MλIsFail(setCatalog))
                {
                    aux.c.Rollback();
                }
                else
                {
                    aux.c.Sync();
                    aux.c.Commit();
                    aux.c.SyncParent();
                    return setCatalog;
                }
            }
            // The base rule starts from the original token because of this reset.
            aux.c.Reset(root);
            #endregion
            return base.Statement(s, isNested);
        }

        /// <summary>
        /// The CREATE token is already consumed by the caller; here only DOMAIN is matched, which
        /// yields a type start with an empty option list and the Domain keyword kind.
        /// </summary>
        protected override SqlCreateTypeStart TypeStart(Token create, in Fragment<Token> s)
        {
            var aux_saved = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_saved))
            {
                root = aux_saved.c.RootIndex;
                if (aux_saved.c.MoveNext() && MatchToken(aux_saved.c.Value, SqlTokens._DOMAIN))
                {
                    Token domain = aux_saved.c.Value;
                    aux_saved.c.SyncParent();
                    return CreateCreateTypeStart(
                        create, new List<SqlStartOption>(), domain, TypeOrDomainKeyword.Domain);
                }
            }
            aux_saved.c.Reset(root);
            // Anything other than DOMAIN, such as TYPE, is left to the base rule from the same
            // position.
            return base.TypeStart(create, s);
        }

        /// <summary>
        /// Handles the AS type body, for example AS INTEGER, as a predefined type definition; the
        /// first and last parts of the body are null.
        /// </summary>
        protected override SqlCreateTypeBaseBody TypeBody(in Fragment<Token> s)
        {
            var aux_saved = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(out aux_saved))
            {
                root = aux_saved.c.RootIndex;
                if (aux_saved.c.MoveNext() && MatchToken(aux_saved.c.Value, SqlTokens._AS))
                {
                    Token aS = aux_saved.c.Value;
                    // Saved after AS so a failed type parse rolls back only the type before the
                    // reset.
                    aux_saved.c.Save();
                    var fragment = aux_saved.c.CreateFragment();
                    SqlDataType type = Type(fragment);
                    if (FailOps.MλIsFail(type))
                    {
                        aux_saved.c.Rollback();
                    }
                    else
                    {
                        aux_saved.c.Sync();
                        aux_saved.c.Commit();
                        aux_saved.c.SyncParent();
                        return CreateCreateTypeBody(null, CreateTypeDefinition(aS, CreatePredefinedTypeDefinition(type)), null);
                    }
                }
            }
            aux_saved.c.Reset(root);
            // Bodies that do not start with AS followed by a valid type go to the base rule.
            return base.TypeBody(s);
        }

        #region Token keyword extensions
        /// <summary>
        /// Accepts a colon followed by one identifier token, for example :x. The two tokens are
        /// joined into one by GetColonToken; any other input is passed unchanged to the base
        /// identifier rule.
        /// </summary>
        protected override Token TokenIdent(in Fragment<Token> s, HashSet<int> forbidden)
        {
            #region identColon
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            int first = 0;
            IList<Token> parts = null;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                // No colon: reset and let the base rule read the identifier from the start.
                if (!aux_run.c.MoveNext() || !MatchToken(aux_run.c.Value, SqlTokens._COLON))
                {
                    aux_run.c.Reset(root);
                    return base.TokenIdent(s, forbidden);
                }
                // The colon is kept as the first part so the joined token includes it.
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref parts, aux_run.c.Value);
                // A colon at the end of input does not form an identifier, so the base rule is
                // asked instead.
                if (!aux_run.c.MoveNext())
                {
                    aux_run.c.Reset(root);
                    return base.TokenIdent(s, forbidden);
                }
                // Saved on the token after the colon so each identifier kind can be tested and
                // undone in turn.
                aux_run.c.Save();
            }
            else
            {
                aux_run.c.Restore();
                first = 1;
            }
            // Kinds are tried in ColonIdentKinds order; the first kind that matches and is not
            // forbidden wins.
            for (int i = first; i < ColonIdentKinds.Length; i++)
            {
                if (MatchToken(aux_run.c.Value, ColonIdentKinds[i]))
                {
                    // A null forbidden set means every listed kind is allowed.
                    if (forbidden == null || !forbidden.Contains(aux_run.c.Value.kind))
                    {
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref parts, aux_run.c.Value);
                        aux_run.c.SyncParent();
                        return GetColonToken(parts);
                    }
                    // A matching but forbidden kind is undone, so the remaining kinds can still be
                    // tried.
                    aux_run.c.Restore();
                }
            }
            // No allowed identifier followed the colon: both the save point and the colon are
            // undone before the base rule runs.
            aux_run.c.Rollback();
            aux_run.c.Reset(root);
            #endregion
            return base.TokenIdent(s, forbidden);
        }

        /// <summary>
        /// Determines whether [if ident is invalid for alias] [in the specified s].
        /// </summary>
        /// <param name="s">The in <see cref="Fragment{Token}"/></param>
        /// <returns>
        ///   <c>true</c> if DISTRIBUTE or ORGANIZE is followed by ON; otherwise the result of the base parser.
        /// </returns>
        protected override bool? IsInvalidIdentForAlias(in Fragment<Token> s)
        {
            #region organize_distribute
            // This rule only peeks; on success the current token is passed up, and ON is looked at
            // without being consumed.
            var aux_run = default(CursorForFragment<Token>);
            int root = 0;
            int first = 0;
            Token next = null;
            if (s.MλAlloc(out aux_run))
            {
                root = aux_run.c.RootIndex;
                // With no token left, the base check decides.
                if (!aux_run.c.MoveNext())
                {
                    aux_run.c.Reset(root);
                    return base.IsInvalidIdentForAlias(s);
                }
                aux_run.c.Save();
            }
            else
            {
                aux_run.c.Restore();
                first = 1;
            }
            // DISTRIBUTE and ORGANIZE are identifiers through IsIdent, so without this check FROM
            // t DISTRIBUTE ON (a) would read DISTRIBUTE as an alias of t.
            for (int i = first; i < AliasBreakingKinds.Length; i++)
            {
                if (MatchToken(aux_run.c.Value, AliasBreakingKinds[i]))
                {
                    // GetRelativeItem fetches the item one position on into next without moving
                    // the cursor; only a following ON makes the word unusable as an alias.
                    if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref aux_run.c, 1, ref next) && MatchToken(next, SqlTokens._ON))
                    {
                        aux_run.c.SyncParent();
                        // True tells the caller not to treat the current token as an alias.
                        return true;
                    }
                    // The keyword without ON can still be an alias, so the position is restored
                    // and the other kind is tried.
                    aux_run.c.Restore();
                }
            }
            aux_run.c.Rollback();
            aux_run.c.Reset(root);
            #endregion
            // May be null, which a bool? result allows; the base parser decides when neither
            // keyword is followed by ON.
            return base.IsInvalidIdentForAlias(s);
        }
        #endregion
        #region static
        /// <summary>
        /// Builds the shared token sets once for all instances, before any parser is constructed.
        /// </summary>
        static NzParser()
        {
            // Token kinds that start DDL statements: CREATE, DROP, TRUNCATE and ALTER.
            DDLFollows = new FollowSet.Builder
            {
                    { SqlTokens._CREATE }, { SqlTokens._DROP }, { SqlTokens._TRUNCATE }, { SqlTokens._ALTER }
                };

            // Holds the semicolon kind alone.
            SemicolonSet = new FollowSet.Builder
            {{ SqlTokens._SCOLON }
                };

            // Nine kinds that open a statement: ALTER, BEGIN, CALL, CREATE, DELETE, DROP, INSERT,
            // SELECT and UPDATE.
            StatementStart = new StartSet.Builder
            {{ SqlTokens._ALTER}, { SqlTokens._BEGIN }, { SqlTokens._CALL }, { SqlTokens._CREATE }, { SqlTokens._DELETE }, { SqlTokens._DROP }, { SqlTokens._INSERT }, { SqlTokens._SELECT }, { SqlTokens._UPDATE }
            };

    // Pairs the semicolon error code with the display name Semicolon, the semicolon token kind,
    // its text ; and an empty set of extra token kinds.
    SemicolonExpect = new ExpectedTokenSetup(NzParser.RecoveryErrorCodes._SEMICOLON_EXPECT, "Semicolon", SqlTokens._SCOLON, ";", ImmutableHashSet<int>.Empty);
        
}
        #endregion

        /// <summary>
        /// Error codes for recovery, consecutive from 101; _LAST_ERROR_CODE holds the highest value
        /// in the class.
        /// </summary>
        public static class RecoveryErrorCodes
        {
            public const int _FORCED_RECOVERY = 101;
            public const int _STATEMENT_RECOVERY = 102;
            public const int _END_EXPECT = 103;
            /// <summary>
            /// The code passed to SemicolonExpect in the static constructor.
            /// </summary>
            public const int _SEMICOLON_EXPECT = 104;
            public const int _LAST_ERROR_CODE = 105;
        }
}
}
