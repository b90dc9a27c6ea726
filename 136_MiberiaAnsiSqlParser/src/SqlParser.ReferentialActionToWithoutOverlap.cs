/*
 * Parses the referential-action, referenced-table, CHECK, UNIQUE and WITHOUT OVERLAPS parts of SQL
 * constraint definitions from a token fragment into AST nodes. Each method opens a cursor over its
 * fragment and matches keyword tokens directly. It passes sub-rules such as Name, NameList,
 * SearchCondition and UniqueSpecification to other methods by giving them a child fragment from
 * the cursor. Around every sub-rule call the cursor is saved, then synced and committed on success
 * or rolled back on failure. On success a method syncs the cursor to its parent and passes the
 * captured tokens and nodes to the matching Create factory. On failure it resets to its start
 * index and returns null.
 */
namespace Miberia.AnsiSql.Parser
{
    using System.Linq;
    using System.Collections.Generic;

    using Zenletia.Parsers;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    
    public partial class SqlParser
    {
        /// <summary>
        /// Tries five alternatives in a fixed order (CASCADE, RESTRICT, SET NULL, SET DEFAULT, NO
        /// ACTION) and returns the node for the first one whose tokens all match, or null if none
        /// does. Each alternative allocates the cursor again and, on failure, resets it to the
        /// start index, so the next alternative reads from the same first token. For example, with
        /// SET DEFAULT the first two alternatives fail on SET, SET NULL matches SET but fails on
        /// DEFAULT and resets, and the fourth alternative then matches both tokens.
        /// </summary>
        protected virtual SqlReferentialAction ReferentialAction(in Fragment<Token> s)
        {
            #line 2256 "AnsiSql.grammar"
            CursorForFragment<Token> cursor;
            #line default
            cursor = default(CursorForFragment<Token>);
            // start records the root index where the current alternative began; every failing
            // alternative resets to it.
            int start = 0;
            #line 1
            #line 2260 "AnsiSql.grammar"
            Token cascade;
            #line default
            cascade = null;
            if (s.MλAlloc(ref cursor)) 
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) 
                {
                    // A null current token counts as no match; otherwise the token is tested
                    // against the CASCADE kind.
                    if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._CASCADE ), this)) 
                    {
                        MλMatched(cursor.c.Value);
                        #line 2260 "AnsiSql.grammar"
                        cascade = cursor.c.Value;
                        #line default
                        goto cascadeMatched;
                    }
                    // The rejected token is reported before the method moves on to the next
                    // alternative.
                    this.MλFailed(cursor.c.Value);
                }
            }
            // Reached when allocation failed, no token was left or the token was not CASCADE;
            // resetting lets RESTRICT see the same first token.
            cursor.c.Reset(start);
            goto restrictAlternative;
            // On success only, the cursor is synced to its parent before the node is built.
            cascadeMatched: 
            cursor.c.SyncParent();
            #line 2261 "AnsiSql.grammar"
            return CreateReferentialActionCascade(cascade);
            #line default
            restrictAlternative:
            #line 1
            #line 2264 "AnsiSql.grammar"
            Token restrict;
            #line default
            restrict = null;
            if (s.MλAlloc(ref cursor)) 
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) 
                {
                    if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._RESTRICT ), this)) 
                    {
                        MλMatched(cursor.c.Value);
                        #line 2264 "AnsiSql.grammar"
                        restrict = cursor.c.Value;
                        #line default
                        goto restrictMatched;
                    }
                    this.MλFailed(cursor.c.Value);
                }
            }
            cursor.c.Reset(start);
            goto setNullAlternative;
            restrictMatched: 
            cursor.c.SyncParent();
            #line 2265 "AnsiSql.grammar"
            return CreateReferentialActionRestrict(restrict);
            #line default
            setNullAlternative:
            #line 2268 "AnsiSql.grammar"
            Token set_set, @null;
            #line default
            set_set = @null = null;
            if (s.MλAlloc(ref cursor)) 
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) 
                {
                    if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._SET ), this)) 
                    {
                        MλMatched(cursor.c.Value);
                        #line 2268 "AnsiSql.grammar"
                        set_set = cursor.c.Value;
                        #line default
                        // After SET, the second token must be NULL; if it is DEFAULT this
                        // alternative fails and the SET DEFAULT alternative below retries from the
                        // same SET.
                        if (cursor.c.MoveNext()) 
                        {
                            if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._NULL ), this)) 
                            {
                                MλMatched(cursor.c.Value);
                                #line 2268 "AnsiSql.grammar"
                                @null = cursor.c.Value;
                                #line default
                                goto setNullMatched;
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    else
                    {
                        // The first token was not SET, so neither SET alternative can apply here.
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Reset also discards the consumed SET, so the SET DEFAULT alternative starts again at
            // the first token.
            cursor.c.Reset(start);
            goto setDefaultAlternative;
            setNullMatched: 
            cursor.c.SyncParent();
            #line 2269 "AnsiSql.grammar"
            return CreateReferentialActionSetNull(set_set, @null);
            #line default
            setDefaultAlternative:
            #line 2271 "AnsiSql.grammar"
            Token set_setd, @defaultd;
            #line default
            set_setd = @defaultd = null;
            if (s.MλAlloc(ref cursor)) 
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) 
                {
                    if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._SET ), this)) 
                    {
                        MλMatched(cursor.c.Value);
                        #line 2271 "AnsiSql.grammar"
                        set_setd = cursor.c.Value;
                        #line default
                        // Here the token after SET must be DEFAULT; SET followed by anything else
                        // fails this alternative as well.
                        if (cursor.c.MoveNext()) 
                        {
                            if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._DEFAULT ), this)) 
                            {
                                MλMatched(cursor.c.Value);
                                #line 2271 "AnsiSql.grammar"
                                defaultd = cursor.c.Value;
                                #line default
                                goto setDefaultMatched;
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
            goto noActionAlternative;
            setDefaultMatched: 
            cursor.c.SyncParent();
            #line 2272 "AnsiSql.grammar"
            return CreateReferentialActionSetDefault(set_setd, defaultd);
            #line default
            noActionAlternative:
            #line 2274 "AnsiSql.grammar"
            Token no, action;
            #line default
            no = action = null;
            if (s.MλAlloc(ref cursor)) 
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) 
                {
                    if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._NO ), this)) 
                    {
                        MλMatched(cursor.c.Value);
                        #line 2274 "AnsiSql.grammar"
                        no = cursor.c.Value;
                        #line default
                        // NO must be followed directly by ACTION; NO on its own fails the whole
                        // rule.
                        if (cursor.c.MoveNext()) 
                        {
                            if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._ACTION ), this)) 
                            {
                                MλMatched(cursor.c.Value);
                                #line 2274 "AnsiSql.grammar"
                                action = cursor.c.Value;
                                #line default
                                goto noActionMatched;
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // The last alternative failed too, so the cursor goes back to start and the method
            // returns null.
            cursor.c.Reset(start);
            goto end;
            noActionMatched: 
            cursor.c.SyncParent();
            #line 2275 "AnsiSql.grammar"
            return CreateReferentialActionNoAction(no, action);
            #line default
            end:
            return null;
        }
        
        /// <summary>
        /// Parses a table name, optionally followed by a parenthesised column list that may end
        /// with a comma and a period specification before the closing parenthesis. The two optional
        /// groups are tracked in flags: bit value 2 marks the column group as given up and bit
        /// value 1 marks the period part as given up. When a group fails, its variables are
        /// restored from a backup and parsing resumes as if the group were absent. So if the
        /// closing parenthesis is missing, the method still returns a node holding only the table
        /// name.
        /// </summary>
        protected virtual SqlReferencedTableAndColumns ReferencedTableAndColumns(in Fragment<Token> s)
        {
            #line 1
            #line 935 "AnsiSql.grammar"
            CursorForFragment<Token> cursor;
            #line default
            cursor = default(CursorForFragment<Token>);
            // flags starts at 0, meaning neither optional group has been given up yet.
            uint flags = 0u;
            int start = 0;
            #line 1
            #line 1
            #line 942 "AnsiSql.grammar"
            SqlName tbl_name;
            #line default
            tbl_name = null;
            #line 1
            #line 944 "AnsiSql.grammar"
            SqlName tbl_name1;
            #line default
            tbl_name1 = null;
            #line 1
            #line 945 "AnsiSql.grammar"
            Token lpar;
            #line default
            lpar = null;
            #line 1
            #line 946 "AnsiSql.grammar"
            SqlNameList cnl;
            #line default
            cnl = null;
            #line 1
            #line 940 "AnsiSql.grammar"
            SqlNameList cnl1;
            #line default
            cnl1 = null;
            #line 1
            #line 949 "AnsiSql.grammar"
            Token comma;
            #line default
            comma = null;
            #line 1
            #line 953 "AnsiSql.grammar"
            SqlReferencePeriodSpecification rps;
            #line default
            rps = null;
            #line 1
            #line 950 "AnsiSql.grammar"
            SqlReferencePeriodSpecification rps1;
            #line default
            rps1 = null;
            #line 1
            #line 941 "AnsiSql.grammar"
            Token rpar;
            #line default
            rpar = null;
            #line default
            // periodBackup and columnsBackup hold the values of the variables an optional group
            // overwrites, taken just before that group starts.
            ap<SqlReferencePeriodSpecification, Token> periodBackup = null;
            aq<Token, SqlNameList, Token> columnsBackup = null;
            if (!s.MλAlloc(ref cursor)) 
            {
                goto notAllocated;
            }
            start = cursor.c.RootIndex;
            // The table name is the only required part; if Name fails the cursor is rolled back
            // and the whole rule fails.
            cursor.c.Save();
            tbl_name1 = Name(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(tbl_name1))
            {
                cursor.c.Rollback();
                goto failed;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            #line 1
            tbl_name = tbl_name1;
            // This Save marks the point before the optional parenthesised group, which
            // columnsFailed returns to.
            cursor.c.Save();
            // No token after the name: the column group is marked as skipped with bit 2 and the
            // rule succeeds with the name alone.
            if (!cursor.c.MoveNext()) 
            {
                cursor.c.Restore();
                flags |= 2u;
                goto matched;
            }
            // 4294967293u is ~2u, so only bit 2 is cleared (flags 3 becomes 1), marking the column
            // group as in progress.
            flags = flags &4294967293u;
            // Backs up rpar, cnl and lpar, all still null here, so columnsFailed can put them back
            // if the group is dropped.
            columnsBackup = new aq<Token, SqlNameList, Token>(rpar, cnl, lpar);
            if (!((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._LPAR ), this))) 
            {
                this.MλFailed(cursor.c.Value);
                goto columnsFailed;
            }
            MλMatched(cursor.c.Value);
            #line 935 "AnsiSql.grammar"
            lpar = cursor.c.Value;
            #line default
            cursor.c.Save();
            // The column names are parsed by NameList in a child fragment; a failure there drops
            // the whole parenthesised group.
            cnl1 = NameList(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(cnl1))
            {
                cursor.c.Rollback();
                goto columnsFailed;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            #line 1
            cnl = cnl1;
            // Save before the optional comma and period part; periodFailed restores to it.
            cursor.c.Save();
            if (!cursor.c.MoveNext()) 
            {
                // The input ends after the list, so the period part is marked as given up. The
                // search for the closing parenthesis below then fails and the whole group is
                // dropped.
                flags |= 1u;
            }
            else
            {
                // 4294967294u is ~1u, clearing only bit 1 so the period part counts as in
                // progress.
                flags = flags &4294967294u;
                // Keeps rps1 and comma, both null at this point, for periodFailed to restore.
                periodBackup = new ap<SqlReferencePeriodSpecification, Token>(rps1, comma);
                if (!((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._COMMA ), this))) 
                {
                    this.MλFailed(cursor.c.Value);
                    goto periodFailed;
                }
                MλMatched(cursor.c.Value);
                #line 935 "AnsiSql.grammar"
                comma = cursor.c.Value;
                #line default
                cursor.c.Save();
                // The period specification must follow the comma directly; if it fails, the comma
                // is given back as well.
                rps = ReferencePeriodSpecification(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(rps))
                {
                    cursor.c.Rollback();
                    goto periodFailed;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                #line 1
                rps1 = rps;
            }
            // Both the full period path and a dropped period part arrive here to require the
            // closing parenthesis.
            matchRpar:
            if (cursor.c.MoveNext()) 
            {
                if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._RPAR ), this)) 
                {
                    MλMatched(cursor.c.Value);
                    #line 935 "AnsiSql.grammar"
                    rpar = cursor.c.Value;
                    #line default
                    goto matched;
                }
                this.MλFailed(cursor.c.Value);
            }
            // First failure in the period part (bit 1 still clear): the cursor goes back to before
            // the comma, rps1 and comma are restored, bit 1 is set and only the parenthesis is
            // retried. For t (a) the token ) is not a comma, so this branch backtracks and
            // matchRpar then accepts it.
            periodFailed:
            if ((flags &1u) == 0u) 
            {
                cursor.c.Restore();
                flags |= 1u;
                rps1 = periodBackup.rps;
                comma = periodBackup.comma;
                goto matchRpar;
            }
            // The period part was already given up and the parenthesis still failed, so the column
            // group is dropped as well.
            cursor.c.Rollback();
            // Dropping the column group still counts as a match: lpar, cnl and rpar are restored
            // from the backup and the node holds just the table name.
            columnsFailed:
            if ((flags &2u) == 0u) 
            {
                flags |= 2u;
                cursor.c.Restore();
                rpar = columnsBackup.rpar;
                cnl = columnsBackup.cnl;
                lpar = columnsBackup.lpar;
                goto matched;
            }
            // Reached only when the column group was already given up; the rule then fails.
            cursor.c.Rollback();
            failed:
            cursor.c.Reset(start);
            goto end;
            notAllocated: 
            if ((flags &2u) == 0u) 
            {
                cursor.c.Restore();
                goto periodFailed;
            }
            cursor.c.Rollback();
            goto failed;
            // comma and rps1 are null unless the period part matched; lpar, cnl and rpar are null
            // when the column group was dropped.
            matched: 
            cursor.c.SyncParent();
            #line 936 "AnsiSql.grammar"
            return CreateReferencedTableAndColumns(tbl_name, lpar, cnl, comma, rps1, rpar);
            #line default
            end:
            return null;
        }
        
        /// <summary>
        /// Parses CHECK, an opening parenthesis, a search condition and a closing parenthesis. All
        /// four parts are required, and any failure resets to start and returns null.
        /// </summary>
        protected virtual SqlCheckConstraintDefinition CheckConstraintDefinition(in Fragment<Token> s)
        {
            #line 1
            #line 2182 "AnsiSql.grammar"
            CursorForFragment<Token> cursor;
            #line default
            cursor = default(CursorForFragment<Token>);
            int start = 0;
            #line 1
            #line 2184 "AnsiSql.grammar"
            Token check;
            #line default
            check = null;
            #line 2185 "AnsiSql.grammar"
            Token lpar;
            #line default
            lpar = null;
            #line 2188 "AnsiSql.grammar"
            SqlSearchCondition sc;
            #line default
            sc = null;
            #line 2185 "AnsiSql.grammar"
            SqlSearchCondition sc1;
            #line default
            sc1 = null;
            #line 2187 "AnsiSql.grammar"
            Token rpar;
            #line default
            rpar = null;
            if (s.MλAlloc(ref cursor)) 
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) 
                {
                    if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._CHECK ), this)) 
                    {
                        MλMatched(cursor.c.Value);
                        #line 2184 "AnsiSql.grammar"
                        check = cursor.c.Value;
                        #line default
                        if (cursor.c.MoveNext()) 
                        {
                            if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._LPAR ), this)) 
                            {
                                MλMatched(cursor.c.Value);
                                #line 2185 "AnsiSql.grammar"
                                lpar = cursor.c.Value;
                                #line default
                                cursor.c.Save();
                                // The search condition is parsed in a child fragment; only on
                                // success is the cursor synced and committed and the result kept
                                // in sc.
                                sc1 = SearchCondition(cursor.c.CreateFragment());
                                if (!FailOps.MλIsFail(sc1))
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    #line 2185 "AnsiSql.grammar"
                                    sc = sc1;
                                    #line default
                                    if (cursor.c.MoveNext()) 
                                    {
                                        if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._RPAR ), this)) 
                                        {
                                            MλMatched(cursor.c.Value);
                                            #line 2187 "AnsiSql.grammar"
                                            rpar = cursor.c.Value;
                                            #line default
                                            goto matched;
                                        }
                                        // The token after the search condition was not a closing
                                        // parenthesis, so the whole definition fails.
                                        this.MλFailed(cursor.c.Value);
                                    }
                                }
                                else
                                {
                                    // Rolls back the Save taken before the search condition, then
                                    // falls through to the reset below.
                                    cursor.c.Rollback();
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
            goto end;
            matched: 
            cursor.c.SyncParent();
            #line 2179 "AnsiSql.grammar"
            return CreateCheckConstraintDefinition(check, lpar, sc, rpar);
            #line default
            end:
            return null;
        }
        
        /// <summary>
        /// Builds a column constraint from a UNIQUE specification and attaches the constraint name
        /// definition cndef that the caller passes in. cndef is handed to the factory as given.
        /// </summary>
        protected virtual SqlColumnConstraint UniqueColumnConstraint(SqlConstraintNameDefinition cndef, in Fragment<Token> s)
        {
            #line 902 "AnsiSql.grammar"
            CursorForFragment<Token> cursor;
            #line default
            cursor = default(CursorForFragment<Token>);
            int start = 0;
            #line 1
            #line 903 "AnsiSql.grammar"
            SqlUniqueSpecification us;
            #line default
            us = null;
            #line 903 "AnsiSql.grammar"
            SqlUniqueSpecification us1;
            #line default
            us1 = null;
            if (s.MλAlloc(ref cursor)) 
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                // The whole constraint rests on UniqueSpecification; if it fails there is nothing
                // else to try.
                us = UniqueSpecification(cursor.c.CreateFragment());
                if (!FailOps.MλIsFail(us))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    #line 902 "AnsiSql.grammar"
                    us1 = us;
                    #line default
                    goto matched;
                }
                cursor.c.Rollback();
            }
            // Reached when allocation or the specification failed; the reset and null return
            // signal no match.
            cursor.c.Reset(start);
            goto end;
            matched: 
            cursor.c.SyncParent();
            #line 900 "AnsiSql.grammar"
            return CreateUniqueColumnConstraint(cndef, us1);
            #line default
            end:
            return null;
        }
        
        /// <summary>
        /// Parses a UNIQUE specification, optionally followed by a parenthesised, comma-separated
        /// list of column names that may end with WITHOUT OVERLAPS. As in
        /// ReferencedTableAndColumns, bit 2 of flags covers the list group and bit 1 covers the
        /// WITHOUT OVERLAPS part, and backups let a failed group be dropped instead of failing the
        /// rule. Elements go into eles and separators into commas, so a kept list has one more
        /// element than commas: for (a, b, c), eles has 3 entries and commas has 2.
        /// </summary>
        protected virtual SqlTableConstraint UniqueConstraintDefinition(in Fragment<Token> s)
        {
            #line 909 "AnsiSql.grammar"
            CursorForFragment<Token> cursor;
            #line default
            cursor = default(CursorForFragment<Token>);
            uint flags = 0u;
            int start = 0;
            #line 1
            #line 912 "AnsiSql.grammar"
            SqlUniqueSpecification us;
            #line default
            us = null;
            #line 912 "AnsiSql.grammar"
            SqlUniqueSpecification us1;
            #line default
            us1 = null;
            #line 913 "AnsiSql.grammar"
            Token lpar;
            #line default
            lpar = null;
            #line 1
            #line 914 "AnsiSql.grammar"
            SqlColumnNameElement ele;
            #line default
            ele = null;
            #line 1
            #line 1
            #line 916 "AnsiSql.grammar"
            SqlColumnNameElement ele1;
            #line default
            ele1 = null;
            #line 1
            #line 914 "AnsiSql.grammar"
            IList<SqlColumnNameElement> eles;
            #line default
            eles = null;
            #line 1
            #line 917 "AnsiSql.grammar"
            IList<Token> commas;
            #line default
            commas = null;
            #line 1
            #line 1
            #line 916 "AnsiSql.grammar"
            Token comma;
            #line default
            comma = null;
            #line 1
            #line 923 "AnsiSql.grammar"
            SqlWithoutOverlapSpecification wos;
            #line default
            wos = null;
            #line 923 "AnsiSql.grammar"
            SqlWithoutOverlapSpecification wos1;
            #line default
            wos1 = null;
            #line 918 "AnsiSql.grammar"
            Token rpar;
            #line default
            rpar = null;
            #line 915 "AnsiSql.grammar"
            SqlWithoutOverlapSpecification wos2;
            #line default
            // wos2 keeps the value wos1 falls back to when WITHOUT OVERLAPS does not match.
            wos2 = wos1;
            #line default
            // loopBackup holds the commas count, eles count and comma from the start of the latest
            // loop pass; listBackup holds rpar, the eles count and lpar from before the list
            // group.
            au<int, int, Token> loopBackup = null;
            av<Token, int, Token> listBackup = null;
            if (!s.MλAlloc(ref cursor)) 
            {
                goto notAllocated;
            }
            start = cursor.c.RootIndex;
            // The unique specification is required; its failure fails the whole rule.
            cursor.c.Save();
            us = UniqueSpecification(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(us))
            {
                cursor.c.Rollback();
                goto failed;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            #line 1
            us1 = us;
            cursor.c.Save();
            // No token after the specification: the list group is marked as skipped and the node
            // holds only the specification.
            if (!cursor.c.MoveNext()) 
            {
                cursor.c.Restore();
                flags |= 2u;
                goto matched;
            }
            flags = flags &4294967293u;
            // eles is still null here, so the recorded element count is 0.
            listBackup = new av<Token, int, Token>(rpar, eles == null ? 0 : eles.Count, lpar);
            if (!((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._LPAR ), this))) 
            {
                this.MλFailed(cursor.c.Value);
                goto listFailed;
            }
            MλMatched(cursor.c.Value);
            #line 912 "AnsiSql.grammar"
            lpar = cursor.c.Value;
            #line default
            cursor.c.Save();
            ele1 = ColumnNameElement(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(ele1))
            {
                cursor.c.Rollback();
                goto listFailed;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            #line 916 "AnsiSql.grammar"
            // The first element is required once the opening parenthesis is seen; every later
            // element needs a comma before it.
            MatcherOps.AddBinding<SqlColumnNameElement, SqlColumnNameElement>(ref eles, ele1);
            #line default
            // Each pass saves the cursor, then needs a comma followed by another element; the
            // element is added before its comma, and the closing Commit ends the pass.
            while (true)
            {
                cursor.c.Save();
                // The input ran out after a complete element, so the truncation below is skipped.
                if (!cursor.c.MoveNext()) 
                {
                    goto columnsDone;
                }
                // The counts are taken before this pass adds anything, so a partial pass can be
                // undone.
                loopBackup = new au<int, int, Token>(commas == null ? 0 : commas.Count, eles == null ? 0 : eles.Count, comma);
                if (!((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._COMMA ), this))) 
                {
                    this.MλFailed(cursor.c.Value);
                    // The next token is not a comma, so the list ends here.
                    break;
                }
                MλMatched(cursor.c.Value);
                #line 912 "AnsiSql.grammar"
                comma = cursor.c.Value;
                #line default
                cursor.c.Save();
                ele = ColumnNameElement(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(ele))
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                #line 916 "AnsiSql.grammar"
                MatcherOps.AddBinding<SqlColumnNameElement, SqlColumnNameElement>(ref eles, ele);
                #line default
                if (FailOps.MλIsFail(comma)) 
                {
                    break;
                }
                MatcherOps.AddBinding<Token, Token>(ref commas, comma);
                cursor.c.Commit();
            }
            #line 921 "AnsiSql.grammar"
            // After a break, both lists are cut back to their sizes at the start of the failed
            // pass and comma is restored. For (a, b) the third pass fails on ), and the counts 1
            // and 2 leave the lists unchanged.
            MatcherOps.SetLength(commas, loopBackup.commas);
            MatcherOps.SetLength(eles, loopBackup.ele);
            comma = loopBackup.comma;
            #line default
            // Rolls back the Save from the unfinished pass, then saves again as the point
            // overlapFailed returns to.
            columnsDone:
            cursor.c.Rollback();
            cursor.c.Save();
            // ~1u: only bit 1 is cleared, marking WITHOUT OVERLAPS as being tried.
            flags = flags &4294967294u;
            wos2 = wos1;
            cursor.c.Save();
            wos = WithoutOverlapSpecification(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(wos))
            {
                cursor.c.Rollback();
                goto overlapFailed;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            #line 1
            wos1 = wos;
            // Both a matched WITHOUT OVERLAPS and a dropped one arrive here to require the closing
            // parenthesis.
            matchRpar:
            if (cursor.c.MoveNext()) 
            {
                if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._RPAR ), this)) 
                {
                    MλMatched(cursor.c.Value);
                    #line 912 "AnsiSql.grammar"
                    rpar = cursor.c.Value;
                    #line default
                    goto matched;
                }
                this.MλFailed(cursor.c.Value);
            }
            // First failure after the list: WITHOUT OVERLAPS is dropped, wos1 goes back to wos2
            // and only the parenthesis is retried. For (a), the ) fails as WITHOUT and is then
            // matched here.
            overlapFailed:
            if ((flags &1u) == 0u) 
            {
                flags |= 1u;
                cursor.c.Restore();
                wos1 = wos2;
                goto matchRpar;
            }
            // The parenthesis failed even without WITHOUT OVERLAPS, so the list group is dropped
            // too.
            cursor.c.Rollback();
            // Dropping the list: eles is cut to its length before the group, commas is emptied,
            // and lpar and rpar are restored. The node then keeps only the unique specification.
            listFailed:
            if ((flags &2u) == 0u) 
            {
                flags |= 2u;
                cursor.c.Restore();
                rpar = listBackup.rpar;
                #line 921 "AnsiSql.grammar"
                MatcherOps.SetLength(eles, listBackup.ele);
                MatcherOps.SetLength(commas, 0);
                #line default
                #line 912 "AnsiSql.grammar"
                lpar = listBackup.lpar;
                #line default
                goto matched;
            }
            // Only reached if the list group was already given up, in which case the rule fails.
            cursor.c.Rollback();
            failed:
            cursor.c.Reset(start);
            goto end;
            notAllocated: 
            if ((flags &2u) == 0u) 
            {
                cursor.c.Restore();
                goto overlapFailed;
            }
            cursor.c.Rollback();
            goto failed;
            // wos1 is non-null only when WITHOUT OVERLAPS matched inside a list that closed
            // properly.
            matched: 
            cursor.c.SyncParent();
            #line 910 "AnsiSql.grammar"
            return CreateUniqueConstraintDefinition(us1, lpar, eles, commas, wos1, rpar);
            #line default
            end:
            return null;
        }
        
        /// <summary>
        /// Wraps a single Name parse as a column-name element and returns null when Name fails.
        /// </summary>
        protected virtual SqlColumnNameElement ColumnNameElement(in Fragment<Token> s)
        {
            #line 1
            #line 1918 "AnsiSql.grammar"
            CursorForFragment<Token> cursor;
            #line default
            cursor = default(CursorForFragment<Token>);
            int start = 0;
            #line 1
            #line 1919 "AnsiSql.grammar"
            SqlName sdne;
            #line default
            sdne = null;
            #line 1
            #line 1919 "AnsiSql.grammar"
            SqlName sdne1;
            #line default
            sdne1 = null;
            if (s.MλAlloc(ref cursor)) 
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                sdne = Name(cursor.c.CreateFragment());
                if (!FailOps.MλIsFail(sdne))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    #line 1918 "AnsiSql.grammar"
                    sdne1 = sdne;
                    #line default
                    goto matched;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            goto end;
            matched: 
            cursor.c.SyncParent();
            #line 1916 "AnsiSql.grammar"
            return CreateColumnNameElement(sdne1);
            #line default
            end:
            return null;
        }
        
        /// <summary>
        /// Matches WITHOUT followed by OVERLAPS; if either token is missing the cursor resets to
        /// start and the method returns null.
        /// </summary>
        protected virtual SqlWithoutOverlapSpecification WithoutOverlapSpecification(in Fragment<Token> s)
        {
            #line 1
            #line 2676 "AnsiSql.grammar"
            CursorForFragment<Token> cursor;
            #line default
            cursor = default(CursorForFragment<Token>);
            int start = 0;
            #line 1
            #line 2677 "AnsiSql.grammar"
            Token without;
            #line default
            without = null;
            #line 1
            #line 2678 "AnsiSql.grammar"
            Token overlaps;
            #line default
            overlaps = null;
            if (s.MλAlloc(ref cursor)) 
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) 
                {
                    if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._WITHOUT ), this)) 
                    {
                        MλMatched(cursor.c.Value);
                        #line 2677 "AnsiSql.grammar"
                        without = cursor.c.Value;
                        #line default
                        // OVERLAPS must come directly after WITHOUT; any other token fails the
                        // rule.
                        if (cursor.c.MoveNext()) 
                        {
                            if ((cursor.c.Value is null) ? false : cursor.c.Value.MλMatch(( Tokens._OVERLAPS ), this)) 
                            {
                                MλMatched(cursor.c.Value);
                                #line 2678 "AnsiSql.grammar"
                                overlaps = cursor.c.Value;
                                #line default
                                goto matched;
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Reset undoes a consumed WITHOUT, so callers that backtrack see the cursor at its
            // starting token.
            cursor.c.Reset(start);
            goto end;
            matched: 
            cursor.c.SyncParent();
            #line 2675 "AnsiSql.grammar"
            return CreateWithoutOverlapSpecification(without, overlaps);
            #line default
            end:
            return null;
        }
    }
}
