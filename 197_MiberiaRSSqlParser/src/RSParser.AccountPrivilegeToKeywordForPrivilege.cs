/*
 * Parses the privilege parts of data-control statements for this dialect: account and namespace
 * targets, the VIA DATA CATALOG suffix, object privilege lists, and a FOR clause listing
 * privileges. Each rule opens a cursor over its input fragment, records rootIndex and matches
 * keyword tokens with MλMatch. It passes sub-fragments to the other rules here, which signal
 * failure by returning null. On success a rule calls SyncParent and builds its node through the
 * matching Create method; on failure it resets the cursor to rootIndex and returns null so the
 * caller can try another alternative. The three overrides try the dialect's own forms first and
 * fall back to the PgParser rule when none match, while optional tokens and keyword choices are
 * handled by backtracking guided by bits in a local tried mask.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using System;
using System.Collections.Generic;

using Zenletia.Parsers.Coco;

namespace Miberia.RS.Sql.Parser
{
    public partial class RSParser : PgParser
    {
        /// <summary>
        /// Parses an optional TO, the ACCOUNT keyword, a literal account name and an optional VIA
        /// DATA CATALOG suffix, so both "TO ACCOUNT 'a'" and "ACCOUNT 'a' VIA DATA CATALOG" fit.
        /// toToken and viaCatalog stay null when their parts are absent and are passed that way to
        /// CreateAccountPrivilege. The rule returns null when ACCOUNT or a literal name cannot be
        /// found on either the TO path or the TO-less path.
        /// </summary>
        protected virtual ISqlDataControlRole AccountPrivilege(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            // Bit 0x2 records that the TO-less retry has been used, and bit 0x1 records that
            // parsing went on without the catalog option; each bit lets its fallback run only
            // once.
            uint tried = 0x0;
            var rootIndex = 0;
            var toToken = (Token)null;
            var accountToken = (Token)null;
            var expression = (SqlExpr)null;
            var accountName = (SqlLiteralExpr)null;
            var viaCatalogResult = (RSViaCatalogOption)null;
            var viaCatalog = (RSViaCatalogOption)null;
            // Values to restore when a branch is abandoned; both start null, so a retry returns to
            // the not-present state.
            var savedViaCatalog = viaCatalog;
            var savedToToken = toToken;
            var fragment = default(Fragment<Token>);

            // If no cursor can be allocated over s, the rule fails at once without touching any
            // position.
            if (!s.MλAlloc(ref cursor))
            {
                goto L5;
            }

            // Every failure path resets to rootIndex; the Save marks the start so the TO-less
            // retry can Restore to it.
            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();

            // With no first token there is nothing to make optional, so bit 0x2 is set up front
            // and control falls through to L1, whose own MoveNext then fails and ends the rule.
            if ((cursor.c).MoveNext() == false)
            {
                tried |= 0x2u;
            }
            else {
                tried &= ~0x2u;

                savedToToken = toToken;
                // A first token other than TO goes to L0, which restores to the start and retries
                // from L1 so that same token is read as ACCOUNT.
                if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)) == false)
                {
                    (this).MλFailed((cursor.c).Value);
                    goto L0;
                };
                (this).MλMatched((cursor.c).Value);

                // Kept so the node records the TO token; on the TO-less path it is reset to null
                // before L1.
                toToken = (cursor.c).Value;

            };

            // Shared entry for both paths. Example: for "ACCOUNT 'a'" the first pass fails to read
            // ACCOUNT as TO, and the retry matches it here.
            L1:;
            if ((cursor.c).MoveNext() == false)
            {
                goto L0;
            }
            // A failure here also goes to L0, so "TO X" is retried once with TO itself tested as
            // ACCOUNT, which fails too and ends the rule.
            if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Tokens._ACCOUNT, this, default(RObjectType)) == false)
            {
                (this).MλFailed((cursor.c).Value);
                goto L0;
            };
            (this).MλMatched((cursor.c).Value);

            accountToken = (cursor.c).Value;
            (cursor.c).Save();

            // The name is parsed in its own fragment after a Save, so a failed literal can be
            // rolled back before backtracking.
            fragment = (cursor.c).CreateFragment();
            expression = (this).LiteralExpression(in fragment);
            if (expression!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L0;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            // LiteralExpression returns a SqlExpr; anything that is not a SqlLiteralExpr is
            // treated as a missing account name.
            var literal = expression as SqlLiteralExpr;
            if (literal is null)
            {
                goto L0;
            }
            accountName = literal;
            (cursor.c).Save();


            // Clears the catalog bit so L2 can drop the optional suffix once.
            tried &= ~0x1u;
                    savedViaCatalog = viaCatalog;
                    (cursor.c).Save();

                    fragment = (cursor.c).CreateFragment();
                    // VIA DATA CATALOG is optional: a failure goes to L2, which restores to the
                    // point saved after the account name and finishes without it.
                    viaCatalogResult = (this).ViaCatalogOption(in fragment);
                    if (viaCatalogResult!.MλIsFail())
                    {
                        (cursor.c).Rollback();
                        goto L2;
                    }

                    (cursor.c).Sync();
                    (cursor.c).Commit();

                    viaCatalog = viaCatalogResult;
                    goto L4;
                

            // On the first arrival bit 0x1 is clear, so the account privilege succeeds with
            // viaCatalog set back to its saved null value.
            L2:;
            
            if ((tried & 0x1u) == 0x0) {
                tried |= 0x1u;
                (cursor.c).Restore();
                viaCatalog = savedViaCatalog;
                goto L4;
            }
            (cursor.c).Rollback();

            // Common failure point: retries once without TO while bit 0x2 is clear; otherwise it
            // rolls back, resets to rootIndex and returns null.
            L0:;
            
            if ((tried & 0x2u) == 0x0)
            {
                (cursor.c).Restore();
                tried |= 0x2u;
                // Puts toToken back to null so a TO matched on the first pass does not carry into
                // the retry.
                toToken = savedToToken;
                goto L1;
            }

            (cursor.c).Rollback();
            (cursor.c).Reset((rootIndex));
            goto L5;

            // Success: SyncParent runs before the node is built from the tokens and parts gathered
            // above.
            L4:;
            (cursor.c).SyncParent();
            return CreateAccountPrivilege(toToken, accountToken, accountName, viaCatalog);
            L5:;
            return null;
        }

        /// <summary>
        /// Same pattern as AccountPrivilege without the catalog suffix: an optional TO, the
        /// NAMESPACE keyword and a literal name. Here bit 0x1 of tried marks the TO-less retry; a
        /// failed NAMESPACE or literal goes to L0 for that retry or, once it has been used, to a
        /// null result.
        /// </summary>
        protected virtual ISqlDataControlRole NamespacePrivilege(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            uint tried = 0x0;
            var rootIndex = 0;
            var toToken = (Token)null;
            var namespaceToken = (Token)null;
            var expression = (SqlExpr)null;
            var namespaceName = (SqlLiteralExpr)null;
            var savedToToken = toToken;
            var fragment = default(Fragment<Token>);

            if (!s.MλAlloc(ref cursor))
            {
                goto L0;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();

            // No tokens at all: bit 0x1 is set so L0 will not retry, and the MoveNext at L1 then
            // fails.
            if ((cursor.c).MoveNext() == false)
            {
                tried |= 0x1u;
            }
            else {
                tried &= ~0x1u;

                savedToToken = toToken;
                // A first token other than TO fails here and is read again as NAMESPACE after L0
                // restores to the start.
                if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)) == false)
                {
                    (this).MλFailed((cursor.c).Value);
                    goto L0;
                };
                (this).MλMatched((cursor.c).Value);

                toToken = (cursor.c).Value;

            };

            L1:;
            if ((cursor.c).MoveNext() == false)
            {
                goto L0;
            }
            if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Tokens._NAMESPACE, this, default(RObjectType)) == false)
            {
                (this).MλFailed((cursor.c).Value);
                goto L0;
            };
            (this).MλMatched((cursor.c).Value);

            namespaceToken = (cursor.c).Value;
            (cursor.c).Save();

            fragment = (cursor.c).CreateFragment();
            expression = (this).LiteralExpression(in fragment);
            if (expression!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L0;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            // Only a SqlLiteralExpr is accepted as the namespace name; any other expression sends
            // control to L0.
            var literal = expression as SqlLiteralExpr;
            if (literal is null)
            {
                goto L0;
            }
            namespaceName = literal;
            goto L2;

            // Retries once without TO, then rolls back, resets to rootIndex and fails.
            L0:;
            
            if ((tried & 0x1u) == 0x0)
            {
                (cursor.c).Restore();
                tried |= 0x1u;
                toToken = savedToToken;
                goto L1;
            }

            (cursor.c).Rollback();
            (cursor.c).Reset((rootIndex));
            goto L3;

            L2:;
            (cursor.c).SyncParent();
            return CreateNamespacePrivilege(toToken, namespaceToken, namespaceName);
            L3:;
            return null;
        }

        /// <summary>
        /// Matches VIA, DATA and CATALOG in that order, with no alternatives and no backtracking.
        /// Any missing or different token resets to rootIndex and returns null, so "VIA DATA" alone
        /// fails; on success the three tokens go to CreateViaCatalogOption.
        /// </summary>
        protected virtual RSViaCatalogOption ViaCatalogOption(in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            var rootIndex = 0;
            var viaToken = (Token)null;
            var dataToken = (Token)null;
            var catalogToken = (Token)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }

            rootIndex = cursor.c.RootIndex;
            if ((cursor.c).MoveNext() == false)
            {
                goto L1;
            }
            if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Tokens._VIA, this, default(RObjectType)) == false)
            {
                (this).MλFailed((cursor.c).Value);
                goto L1;
            };
            (this).MλMatched((cursor.c).Value);

            viaToken = (cursor.c).Value;
            if ((cursor.c).MoveNext() == false)
            {
                goto L1;
            }
            if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATA, this, default(RObjectType)) == false)
            {
                (this).MλFailed((cursor.c).Value);
                goto L1;
            };
            (this).MλMatched((cursor.c).Value);

            dataToken = (cursor.c).Value;
            if ((cursor.c).MoveNext() == false)
            {
                goto L1;
            }
            if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CATALOG, this, default(RObjectType)) == false)
            {
                (this).MλFailed((cursor.c).Value);
                goto L1;
            };
            (this).MλMatched((cursor.c).Value);

            catalogToken = (cursor.c).Value;
            goto L0;

            L1:;
            
            cursor.c.Reset((rootIndex));
            goto L2;

            L0:;
            (cursor.c).SyncParent();
            return CreateViaCatalogOption(viaToken, dataToken, catalogToken);
            L2:;
            return null;
        }

        /// <summary>
        /// Tries the dialect's privilege forms in a fixed order, each starting from the beginning
        /// of s: ALL or DEFAULT followed by TO, then a comma-separated literal list, then
        /// RSObjectPrivilege, and finally the PgParser rule. The first that succeeds is returned.
        /// Because AllOrDefaultPrivilege comes first, "ALL TO r" is read as a keyword privilege,
        /// while ALL followed by anything else falls through to the later forms.
        /// </summary>
        protected override ISqlObjectNamePrivileges ObjectNamePrivileges(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            var rootIndex = 0;
            var fragment = default(Fragment<Token>);

            var allOrDefaultResult = (ISqlObjectNamePrivileges)null;
            var allOrDefault = (ISqlObjectNamePrivileges)null;

            // Each alternative allocates its own cursor from s and resets to rootIndex on failure,
            // so every later attempt starts at the same token.
            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();


            fragment = (cursor.c).CreateFragment();
            allOrDefaultResult = (this).AllOrDefaultPrivilege(in fragment);
            if (allOrDefaultResult!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L1;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            allOrDefault = allOrDefaultResult;
            goto L0;

            L1:;
            
            (cursor.c).Reset((rootIndex));
            goto L2;

            L0:;
            (cursor.c).SyncParent();
            return (allOrDefault);
            L2:;

            // Second alternative: one or more literal expressions separated by commas.
            var literalListResult = (ISqlObjectNamePrivileges)null;
            var literalList = (ISqlObjectNamePrivileges)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L5;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();


            fragment = (cursor.c).CreateFragment();
            literalListResult = (this).LiteralExprPrivilege(in fragment);
            if (literalListResult!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L5;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            literalList = literalListResult;
            goto L4;

            L5:;
            
            (cursor.c).Reset((rootIndex));
            goto L3;

            L4:;
            (cursor.c).SyncParent();
            return (literalList);
            L3:;

            // Third alternative; if it fails too, the base rule decides.
            var objectPrivilegeResult = (RSObjectPrivilege)null;
            var objectPrivilege = (RSObjectPrivilege)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L8;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();


            fragment = (cursor.c).CreateFragment();
            objectPrivilegeResult = (this).RSObjectPrivilege(in fragment);
            if (objectPrivilegeResult!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L8;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            objectPrivilege = objectPrivilegeResult;
            goto L7;

            L8:;
            
            (cursor.c).Reset((rootIndex));
            goto L9;

            L7:;
            (cursor.c).SyncParent();
            return (objectPrivilege);
            L9:;
            // None of the three dialect forms matched, so the PgParser grammar is tried on the
            // same input s.
            return base.ObjectNamePrivileges(in s);
        }

        /// <summary>
        /// Tries ExternalObjectPrivilege first and returns its node on success; otherwise resets to
        /// rootIndex and defers to the PgParser rule with the same input.
        /// </summary>
        protected override ISqlPrivilegedObjectType PrivilegedObjectType(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            var rootIndex = 0;

            var externalObjectResult = (RSExternalObjectPrivilege)null;
            var externalObject = (RSExternalObjectPrivilege)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();


            var fragment = (cursor.c).CreateFragment();
            externalObjectResult = (this).ExternalObjectPrivilege(in fragment);
            if (externalObjectResult!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L1;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            externalObject = externalObjectResult;
            goto L0;

            L1:;
            
            (cursor.c).Reset((rootIndex));
            goto L2;

            L0:;
            (cursor.c).SyncParent();
            return (externalObject);
            L2:;
            return base.PrivilegedObjectType(in s);
        }

        /// <summary>
        /// Accepts a single ALL or DEFAULT keyword only when the token after it is TO, and builds
        /// the node from the keyword token alone. Bit 0x1 of tried marks that DEFAULT has been
        /// tested. Example: "DEFAULT TO r" fails ALL, matches DEFAULT at L2, finds TO and succeeds;
        /// "ALL PRIVILEGES" matches ALL, but the next token is not TO, so the rule fails.
        /// </summary>
        protected virtual ISqlObjectNamePrivileges AllOrDefaultPrivilege(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            uint tried = 0x0;
            var rootIndex = 0;
            var keywordToken = (Token)null;
            var nextToken = (Token)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }

            rootIndex = cursor.c.RootIndex;
            // Empty input fails at once; the Save comes after the first token is read, so Restore
            // later returns to that same token.
            if ((cursor.c).MoveNext() == false)
            {
                goto L3;
            }
            (cursor.c).Save();

            tried &= ~0x1u;
            if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)) == false)
            {
                (this).MλFailed((cursor.c).Value);
                goto L2;
            };
            (this).MλMatched((cursor.c).Value);

            // Reached after ALL or DEFAULT matched: the current token becomes the keyword, and
            // GetRelativeItem with offset 1 fetches the token after it into nextToken for the TO
            // check.
            L0:;
            keywordToken = (cursor.c).Value;
            if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref cursor.c, 0x1, ref nextToken) == false)
            {
                goto L1;
            }
            if (nextToken is null
                    || nextToken.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)) == false)
            {
                (this).MλFailed(nextToken);
                goto L1;
            };
            (this).MλMatched(nextToken);

            goto L4;

            // The keyword was not followed by TO, so the cursor goes back to the saved token
            // before the other keyword is tried.
            L1:;
            
            (cursor.c).Restore();

            // DEFAULT is tested against the same current token that failed ALL; a second arrival,
            // with the bit already set, rolls back and fails.
            L2:;
            
            if ((tried & 0x1u) == 0x0)
            {
                tried |= 0x1u;
                if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)) == false)
                {
                    (this).MλFailed((cursor.c).Value);
                    goto L2;
                };
                (this).MλMatched((cursor.c).Value);

                goto L0;
            }
            (cursor.c).Rollback();

            L3:;
            cursor.c.Reset((rootIndex));
            goto L5;

            L4:;
            (cursor.c).SyncParent();
            return CreateAllOrDefaultPrivilege(keywordToken);
            L5:;
            return null;
        }

        /// <summary>
        /// Parses a comma-separated list of literal expressions. Seq fills expressions and commas
        /// through its ref arguments; if Seq reports failure, the Save is rolled back and the rule
        /// resets to rootIndex and returns null.
        /// </summary>
        protected virtual ISqlObjectNamePrivileges LiteralExprPrivilege(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            var rootIndex = 0;
            var expressions = (IList<SqlExpr>)null;
            var commas = (IList<Token>)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();


            var fragment = (cursor.c).CreateFragment();
            // The static lambda parses each list item with LiteralExpression on the fragment Seq
            // hands it, using only the parser passed in.
            if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<SqlExpr, RSParser>(this, ref fragment, static (RSParser parser, Fragment<Token> input) =>
            {
                return parser.LiteralExpression(in input);
            }
        , Miberia.AnsiSql.Parser.Tokens._COMMA, ref expressions, ref commas, false, 0x1, 0x7fffffff)))
            {
                (cursor.c).Sync();
                (cursor.c).Commit();
                goto L0;
            }
            
            (cursor.c).Rollback();

            L1:;
            cursor.c.Reset((rootIndex));
            goto L2;

            L0:;
            (cursor.c).SyncParent();
            // The parsed items and the separating comma tokens both go into the node.
            return CreateLiteralExprPrivilege(expressions, commas);
            L2:;
            return null;
        }

        /// <summary>
        /// Tries a FOR privilege clause first and returns it when it parses; otherwise resets to
        /// rootIndex and uses the PgParser option rule.
        /// </summary>
        protected override ISqlDataControlStatementOption DataControlStatementOption(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            var rootIndex = 0;

            var forClauseResult = (ISqlDataControlStatementOption)null;
            var forClause = (ISqlDataControlStatementOption)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();


            var fragment = (cursor.c).CreateFragment();
            forClauseResult = (this).ForPrivilegeClause(in fragment);
            if (forClauseResult!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L1;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            forClause = forClauseResult;
            goto L0;

            L1:;
            
            (cursor.c).Reset((rootIndex));
            goto L2;

            L0:;
            (cursor.c).SyncParent();
            return (forClause);
            L2:;
            return base.DataControlStatementOption(in s);
        }

        /// <summary>
        /// Requires the FOR keyword followed by a comma-separated list of ForPrivilege items parsed
        /// by Seq. The FOR token, the items and the commas go to CreateForPrivilegeClause. A
        /// missing FOR or a failed list resets to rootIndex and returns null.
        /// </summary>
        protected virtual ISqlDataControlStatementOption ForPrivilegeClause(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            var rootIndex = 0;
            var forToken = (Token)null;
            var privileges = (IList<IRSForPrivilege>)null;
            var commas = (IList<Token>)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }

            rootIndex = cursor.c.RootIndex;
            if ((cursor.c).MoveNext() == false)
            {
                goto L1;
            }
            if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)) == false)
            {
                (this).MλFailed((cursor.c).Value);
                goto L1;
            };
            (this).MλMatched((cursor.c).Value);

            // The Save after FOR lets a failed list be rolled back before the reset.
            forToken = (cursor.c).Value;
            (cursor.c).Save();


            var fragment = (cursor.c).CreateFragment();
            if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<IRSForPrivilege, RSParser>(this, ref fragment, static (RSParser parser, Fragment<Token> input) =>
            {
                return parser.ForPrivilege(in input);
            }
        , Miberia.AnsiSql.Parser.Tokens._COMMA, ref privileges, ref commas, false, 0x1, 0x7fffffff)))
            {
                (cursor.c).Sync();
                (cursor.c).Commit();
                goto L0;
            }
            
            (cursor.c).Rollback();

            L1:;
            cursor.c.Reset((rootIndex));
            goto L2;

            L0:;
            (cursor.c).SyncParent();
            return CreateForPrivilegeClause(forToken, privileges, commas);
            L2:;
            return null;
        }

        /// <summary>
        /// Returns the first of three item forms that parses, each tried from the start of s: a
        /// bare keyword, an external function privilege, then a create-model privilege. Returns
        /// null when none match.
        /// </summary>
        protected virtual IRSForPrivilege ForPrivilege(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            var rootIndex = 0;
            var fragment = default(Fragment<Token>);

            var keywordResult = (IRSForPrivilege)null;
            var keyword = (IRSForPrivilege)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();


            fragment = (cursor.c).CreateFragment();
            keywordResult = (this).KeywordForPrivilege(in fragment);
            if (keywordResult!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L1;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            keyword = keywordResult;
            goto L0;

            L1:;
            
            (cursor.c).Reset((rootIndex));
            goto L2;

            L0:;
            (cursor.c).SyncParent();
            return (keyword);
            L2:;

            // Second form, tried only after the keyword form has reset the cursor.
            var externalFunctionResult = (IRSForPrivilege)null;
            var externalFunction = (IRSForPrivilege)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L5;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();


            fragment = (cursor.c).CreateFragment();
            externalFunctionResult = (this).ExternalFunctionForPrivilege(in fragment);
            if (externalFunctionResult!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L5;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            externalFunction = externalFunctionResult;
            goto L4;

            L5:;
            
            (cursor.c).Reset((rootIndex));
            goto L6;

            L4:;
            (cursor.c).SyncParent();
            return (externalFunction);
            L6:;

            // Last form; if it fails, nothing else is tried.
            var createModelResult = (RSCreateModelPrivilege)null;
            var createModel = (RSCreateModelPrivilege)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L9;
            }

            rootIndex = cursor.c.RootIndex;
            (cursor.c).Save();


            fragment = (cursor.c).CreateFragment();
            createModelResult = (this).CreateModelPrivilege(in fragment);
            if (createModelResult!.MλIsFail())
            {
                (cursor.c).Rollback();
                goto L9;
            }

            (cursor.c).Sync();
            (cursor.c).Commit();

            createModel = createModelResult;
            goto L8;

            L9:;
            
            (cursor.c).Reset((rootIndex));
            goto L10;

            L8:;
            (cursor.c).SyncParent();
            return (createModel);
            L10:;
            // Unlike the overrides, this rule has no base rule to fall back on, so the result is
            // null.
            return null;
        }

        /// <summary>
        /// Matches one token that is ALL, COPY or UNLOAD, trying them in that order on the same
        /// current token. Bit 0x1 of tried marks COPY as tested and bit 0x2 marks UNLOAD. Example:
        /// for UNLOAD, ALL fails and goes to L1, COPY is tried and fails back to L1, then UNLOAD
        /// matches and jumps to L0, which stores it as keywordToken.
        /// </summary>
        protected virtual IRSForPrivilege KeywordForPrivilege(
            in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            uint tried = 0x0;
            var rootIndex = 0;
            var keywordToken = (Token)null;

            if (!s.MλAlloc(ref cursor))
            {
                goto L2;
            }

            rootIndex = cursor.c.RootIndex;
            if ((cursor.c).MoveNext() == false)
            {
                goto L3;
            }
            (cursor.c).Save();

            tried &= ~0x2u;
            tried &= ~0x1u;
            if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)) == false)
            {
                (this).MλFailed((cursor.c).Value);
                goto L1;
            };
            (this).MλMatched((cursor.c).Value);

            L0:;
            keywordToken = (cursor.c).Value;
            goto L4;

            // Each visit tries the next untested keyword; once both bits are set, every choice has
            // failed and the rule rolls back and resets to rootIndex.
            L1:;
            
            if ((tried & 0x1u) == 0x0)
            {
                tried |= 0x1u;
                if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COPY_, this, default(RObjectType)) == false)
                {
                    (this).MλFailed((cursor.c).Value);
                    goto L1;
                };
                (this).MλMatched((cursor.c).Value);

                goto L0;
            }

            if ((tried & 0x2u) == 0x0)
            {
                tried |= 0x2u;
                if ((cursor.c).Value is null
                    || (cursor.c).Value.MλMatch<RObjectType>(Tokens._UNLOAD, this, default(RObjectType)) == false)
                {
                    (this).MλFailed((cursor.c).Value);
                    goto L1;
                };
                (this).MλMatched((cursor.c).Value);

                goto L0;
            }
            (cursor.c).Rollback();

            L3:;
            cursor.c.Reset((rootIndex));
            goto L5;

            L2:;
            cursor.c.Restore();
            goto L1;

            L4:;
            (cursor.c).SyncParent();
            return CreateKeywordForPrivilege(keywordToken);
            L5:;
            return null;
        }
    }
}
