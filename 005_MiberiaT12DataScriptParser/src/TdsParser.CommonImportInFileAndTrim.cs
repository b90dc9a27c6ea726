/*
 * Parses import and trim clauses of the script grammar from a token fragment into AST nodes. Each
 * method allocates a cursor over its input fragment, tests keyword tokens with MλMatch, and
 * reports every attempt through MλMatched or MλFailed. Sub-rules get a fresh fragment between a
 * Save and either Sync plus Commit on success or Rollback on failure, and sub-rule results are
 * tested with FailOps.MλIsFail. A rule that cannot match resets the cursor to its root index and
 * returns null. The choice rules try their alternatives in a fixed order and return the first one
 * that succeeds. Optional trailing clauses record their earlier values in a memo tuple, so a
 * partial match can be undone while the required prefix is still returned.
 */
namespace Miberia.T12Data.Script.Parser;

using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
    /// <summary>
    /// Matches INFILE and a required file path, then an optional AXSMOD clause made of a module
    /// identifier and an optional format literal. For INFILE p AXSMOD m f all five parts are
    /// filled. For INFILE p alone, only tk and path are set and the rest stay null.
    /// </summary>
    protected TdsCommonImportInFile CommonImportInFile(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        // Each part starts null and stays null when its optional clause is absent, so
        // CreateCommonImportInFile receives null for every missing part.
        Zenletia.Parsers.Coco.Token tk = null;
        TdsPath path = null;
        Zenletia.Parsers.Coco.Token tkaxsmod = null;
        Zenletia.Parsers.Coco.Token axsmodName = null;
        TdsLiteralExpr formatStatement = null;

        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateCommonImportInFile(tk, path, tkaxsmod, axsmodName, formatStatement);
        }

        // The root index is kept so that any failure before the path is parsed can put the cursor
        // back where this rule began.
        int rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(rootIndex);
            return null;
        }
        // The first token must be INFILE; any other token, or a null one, fails the whole rule.
        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._INFILE, this, default))
        {
            this.MλFailed(cursor.c.Value);
            cursor.c.Reset(rootIndex);
            return null;
        }

        this.MλMatched(cursor.c.Value);
        tk = cursor.c.Value;
        // Save marks the position before the sub-rule so that Rollback can undo what FilePath
        // consumed if it fails.
        cursor.c.Save();

        Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
        // FilePath is called with both flags true. The path is required, so its failure ends the
        // rule with null.
        TdsPath filePath = FilePath(in fragment, true, true);
        if (FailOps.MλIsFail(filePath))
        {
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        // On success, Sync and then Commit adopt what the sub-rule consumed before the result is
        // stored. The following Save marks the start of the optional AXSMOD clause.
        cursor.c.Sync();
        cursor.c.Commit();
        path = filePath;
        cursor.c.Save();

        // Running out of tokens after the path is not an error. Restore returns to the saved mark,
        // and the node is built with only INFILE and the path.
        if (!cursor.c.MoveNext())
        {
            cursor.c.Restore();
        }
        else
        {
            // Memo holds the AXSMOD parts as they were before the attempt, still null here, so a
            // partial match can be undone below.
            var memo = (axsmodName, tkaxsmod);
            bool axsmodMatched = false;

            // A token other than AXSMOD only reports the failure; axsmodMatched stays false and
            // the clause is dropped.
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._AXSMOD, this, default))
            {
                this.MλFailed(cursor.c.Value);
            }
            else
            {
                this.MλMatched(cursor.c.Value);
                tkaxsmod = cursor.c.Value;
                cursor.c.Save();

                fragment = cursor.c.CreateFragment();
                Zenletia.Parsers.Coco.Token identifier = Identifier(in fragment);
                // AXSMOD without a following identifier counts as no AXSMOD clause. The identifier
                // attempt is rolled back, and the block after the branch restores tkaxsmod from
                // memo.
                if (FailOps.MλIsFail(identifier))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    axsmodName = identifier;
                    cursor.c.Save();

                    // The format literal is optional inside the AXSMOD clause, so its previous
                    // value is kept and put back if LiteralExpr fails.
                    TdsLiteralExpr previousFormat = formatStatement;
                    cursor.c.Save();

                    fragment = cursor.c.CreateFragment();
                    TdsLiteralExpr literal = LiteralExpr(in fragment);
                    if (FailOps.MλIsFail(literal))
                    {
                        // Both the sub-rule and the extra Save are undone, and formatStatement
                        // returns to its earlier value.
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        formatStatement = previousFormat;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        formatStatement = literal;
                    }
                    // This is set whether or not the literal matched: once AXSMOD and a name are
                    // read, the clause counts as present.
                    axsmodMatched = true;
                }
            }

            // Restore goes back to the mark taken after the path, and memo resets both AXSMOD
            // fields, so the node never carries the keyword without its name.
            if (!axsmodMatched)
            {
                cursor.c.Restore();
                axsmodName = memo.axsmodName;
                tkaxsmod = memo.tkaxsmod;
            }
        }

        // SyncParent is called on every path that returns a node, just before the node is built.
        cursor.c.SyncParent();

        return CreateCommonImportInFile(tk, path, tkaxsmod, axsmodName, formatStatement);
    }
    /// <summary>
    /// Ordered choice: HOLD/FREE is tried first, and INMOD only if that fails. Each attempt uses a
    /// fresh allocation from the same fragment after a reset to the root index, and null is
    /// returned when neither matches.
    /// </summary>
    protected TdsCommonImportInModOrHoldFree CommonImportInModOrHoldFree(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        Fragment<Zenletia.Parsers.Coco.Token> fragment;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            TdsCommonImportHoldFree holdFree = CommonImportHoldFree(in fragment);
            if (FailOps.MλIsFail(holdFree))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return holdFree;
            }
        }
        // Resetting here undoes a failed first alternative, so the INMOD attempt starts from the
        // same position.
        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            TdsCommonImportInMod inMod = CommonImportInMod(in fragment);
            if (FailOps.MλIsFail(inMod))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return inMod;
            }
        }
        cursor.c.Reset(rootIndex);

        return null;
    }
    /// <summary>
    /// Matches a single HOLD or FREE token and wraps it. HOLD is tested first, and FREE only after
    /// HOLD fails.
    /// </summary>
    protected TdsCommonImportHoldFree CommonImportHoldFree(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        Zenletia.Parsers.Coco.Token tk = null;
        bool matched;

        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            matched = false;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            cursor.c.Save();
            matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._HOLD, this, default);
            if (matched)
            {
                this.MλMatched(cursor.c.Value);
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }

        // No MoveNext happens between the two tests, so FREE is compared with the same token that
        // failed as HOLD.
        if (!matched)
        {
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._FREE, this, default))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }

        // Neither keyword matched: the attempt is undone, the cursor is reset to the root index
        // and null is returned.
        if (!matched)
        {
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        // tk holds whichever of HOLD or FREE matched.
        tk = cursor.c.Value;
        cursor.c.SyncParent();

        return CreateCommonImportHoldFree(tk);
    }
    /// <summary>
    /// Matches INMOD and a required module name, then an optional USING ( ... ) clause that needs
    /// at least one UsingParameter and a closing RPAR. For INMOD m USING (a b) the result holds
    /// both parameters and all four tokens. For INMOD m USING (a with no closing parenthesis, the
    /// clause is discarded and the node holds only INMOD and m.
    /// </summary>
    protected TdsCommonImportInMod CommonImportInMod(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        Zenletia.Parsers.Coco.Token tk = null;
        Zenletia.Parsers.Coco.Token ddname = null;
        Zenletia.Parsers.Coco.Token tkusing = null;
        Zenletia.Parsers.Coco.Token lpar = null;
        Zenletia.Parsers.Coco.Token rpar = null;
        IList<ITdsUsingParameter> parameters = null;
        // The count is refreshed after each added parameter and is passed to SetLength once the
        // repetition ends.
        int parametersLength = 0;
        (Zenletia.Parsers.Coco.Token rpar, int param, Zenletia.Parsers.Coco.Token lpar, Zenletia.Parsers.Coco.Token tkusing) memo = default;

        if (s.MλAlloc(ref cursor))
        {
            int rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._INMOD, this, default))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }

            this.MλMatched(cursor.c.Value);
            tk = cursor.c.Value;
            cursor.c.Save();

            Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
            Zenletia.Parsers.Coco.Token identifier = Identifier(in fragment);
            if (FailOps.MλIsFail(identifier))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            ddname = identifier;
            cursor.c.Save();

            // No token after the module name: the node is returned without a USING clause.
            if (!cursor.c.MoveNext())
            {
                cursor.c.SyncParent();
                return CreateCommonImportInMod(tk, ddname, tkusing, lpar, parameters, rpar);
            }

            // Memo records the USING tokens and the parameter count before the optional clause
            // (all null and 0 at this point), so an incomplete clause can be rolled back at the
            // end.
            memo = (rpar, parameters == null ? 0 : parameters.Count, lpar, tkusing);

            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._USING, this, default))
            {
                this.MλFailed(cursor.c.Value);
            }
            else
            {
                this.MλMatched(cursor.c.Value);
                tkusing = cursor.c.Value;

                // USING must be followed by LPAR. If tokens run out or the next token differs,
                // control falls through to the restore block.
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        lpar = cursor.c.Value;
                        cursor.c.Save();

                        fragment = cursor.c.CreateFragment();
                        // The first parameter inside the parentheses is required; if it fails, the
                        // whole USING clause is dropped.
                        ITdsUsingParameter parameter = UsingParameter(in fragment);
                        if (FailOps.MλIsFail(parameter))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding(ref parameters, parameter);
                            parametersLength = parameters == null ? 0 : parameters.Count;

                            // Further parameters are read until UsingParameter fails. Each failed
                            // try is rolled back and ends the loop, so only successfully parsed
                            // parameters are added.
                            while (true)
                            {
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                ITdsUsingParameter nextParameter = UsingParameter(in fragment);
                                if (FailOps.MλIsFail(nextParameter))
                                {
                                    cursor.c.Rollback();
                                    break;
                                }
                                cursor.c.Sync();
                                cursor.c.Commit();
                                MatcherOps.AddBinding(ref parameters, nextParameter);
                                parametersLength = parameters == null ? 0 : parameters.Count;
                            }
                            // SetLength receives the count reached at the last successful
                            // parameter.
                            MatcherOps.SetLength(parameters, parametersLength);

                            // Only a matching RPAR completes the clause and returns the full node.
                            // Its absence, or any earlier miss after USING, ends at the restore
                            // block.
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    rpar = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateCommonImportInMod(tk, ddname, tkusing, lpar, parameters, rpar);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Restore returns to the mark taken after the module name. Memo then puts back the USING
        // tokens and passes the recorded count to SetLength, so the result holds only the INMOD
        // part.
        cursor.c.Restore();
        rpar = memo.rpar;
        MatcherOps.SetLength(parameters, memo.param);
        lpar = memo.lpar;
        tkusing = memo.tkusing;

        cursor.c.SyncParent();

        return CreateCommonImportInMod(tk, ddname, tkusing, lpar, parameters, rpar);
    }
    /// <summary>
    /// Wraps a single literal expression as a format expression, or resets to the root index and
    /// returns null when LiteralExpr fails.
    /// </summary>
    protected TdsCommonImportFormatExpr CommonImportFormatExpr(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();

            Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
            TdsLiteralExpr literal = LiteralExpr(in fragment);
            if (FailOps.MλIsFail(literal))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateCommonImportFormatExpr(literal);
            }
        }
        cursor.c.Reset(rootIndex);

        return null;
    }
    /// <summary>
    /// Matches DISPLAY followed directly by ERRORS, both required, then an optional EFILE and a
    /// name. For DISPLAY ERRORS EFILE d the node holds all four tokens. For DISPLAY ERRORS EFILE
    /// with no name, EFILE is dropped and only the first two tokens are kept.
    /// </summary>
    protected TdsCommonImportFormatDisplay CommonImportFormatDisplay(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        Zenletia.Parsers.Coco.Token tk1 = null;
        Zenletia.Parsers.Coco.Token tk2 = null;
        Zenletia.Parsers.Coco.Token tkefile = null;
        Zenletia.Parsers.Coco.Token ddname = null;
        (Zenletia.Parsers.Coco.Token ddname, Zenletia.Parsers.Coco.Token tkefile) memo = default;

        if (s.MλAlloc(ref cursor))
        {
            int rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._DISPLAY, this, default))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }

            this.MλMatched(cursor.c.Value);
            tk1 = cursor.c.Value;

            // ERRORS must come right after DISPLAY; a missing or different token fails the whole
            // rule.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ERRORS, this, default))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }

            this.MλMatched(cursor.c.Value);
            tk2 = cursor.c.Value;
            cursor.c.Save();

            // End of input after ERRORS yields a node without an EFILE clause.
            if (!cursor.c.MoveNext())
            {
                cursor.c.SyncParent();
                return CreateCommonImportFormatDisplay(tk1, tk2, tkefile, ddname);
            }

            // Memo keeps the EFILE parts, still null here, for the rollback at the end.
            memo = (ddname, tkefile);

            // A token other than EFILE falls through to the restore block, which keeps only
            // DISPLAY ERRORS.
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._EFILE, this, default))
            {
                this.MλFailed(cursor.c.Value);
            }
            else
            {
                this.MλMatched(cursor.c.Value);
                tkefile = cursor.c.Value;
                cursor.c.Save();

                Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Zenletia.Parsers.Coco.Token identifier = Identifier(in fragment);
                if (FailOps.MλIsFail(identifier))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    ddname = identifier;
                    cursor.c.SyncParent();
                    return CreateCommonImportFormatDisplay(tk1, tk2, tkefile, ddname);
                }
            }
        }

        // Restore returns to the mark taken after ERRORS, and memo clears the EFILE fields.
        cursor.c.Restore();
        ddname = memo.ddname;
        tkefile = memo.tkefile;

        cursor.c.SyncParent();

        return CreateCommonImportFormatDisplay(tk1, tk2, tkefile, ddname);
    }
    /// <summary>
    /// Matches a single NONE token. Any other token, or no token, resets to the root index and
    /// yields null.
    /// </summary>
    protected TdsCommonTrimNone CommonTrimNone(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._NONE, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    Zenletia.Parsers.Coco.Token token = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateCommonTrimNone(token);
                }
            }
        }
        cursor.c.Reset(rootIndex);

        return null;
    }
    /// <summary>
    /// Matches one of LEADING, TRAILING or BOTH, followed by a required literal. For TRAILING x,
    /// option 0 fails and reports the token, option 1 matches, and the literal x completes the
    /// node.
    /// </summary>
    protected TdsCommonTrimLeadingTrailingBoth CommonTrimLeadingTrailingBoth(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        int firstOption = 0;

        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            firstOption = 1;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // The mark saved here lets each loop pass return to the keyword token after a failed
            // literal.
            cursor.c.Save();
        }

        // Options are tried in order: LEADING, TRAILING, BOTH.
        for (int option = firstOption; option < 3; option++)
        {
            // Every option is tested against the same current token; there is no MoveNext inside
            // the loop.
            bool keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(
                option == 0 ? Tokens._LEADING : option == 1 ? Tokens._TRAILING : Tokens._BOTH, this, default);
            if (!keywordMatched)
            {
                // A non-matching keyword only reports the failure and moves on to the next option.
                this.MλFailed(cursor.c.Value);
                continue;
            }

            this.MλMatched(cursor.c.Value);
            Zenletia.Parsers.Coco.Token tk = cursor.c.Value;
            cursor.c.Save();

            Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
            TdsLiteralExpr literal = LiteralExpr(in fragment);
            if (!FailOps.MλIsFail(literal))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateCommonTrimLeadingTrailingBoth(tk, literal);
            }

            // The keyword matched but no literal followed. Both the literal attempt and the Save
            // are undone, and the remaining options are tried.
            cursor.c.Rollback();
            cursor.c.Restore();
        }

        // None of the options produced a keyword plus literal, so the attempt is undone and null
        // is returned.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);

        return null;
    }
    /// <summary>
    /// Ordered choice between NONE and LEADING/TRAILING/BOTH with a literal. NONE is tried first,
    /// and each alternative starts from a fresh allocation after a reset to the root index.
    /// </summary>
    protected TdsCommonTrimOption CommonTrimOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        Fragment<Zenletia.Parsers.Coco.Token> fragment;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            TdsCommonTrimNone trimNone = CommonTrimNone(in fragment);
            if (FailOps.MλIsFail(trimNone))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return trimNone;
            }
        }
        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            TdsCommonTrimLeadingTrailingBoth trimLeadingTrailingBoth = CommonTrimLeadingTrailingBoth(in fragment);
            if (FailOps.MλIsFail(trimLeadingTrailingBoth))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return trimLeadingTrailingBoth;
            }
        }
        cursor.c.Reset(rootIndex);

        return null;
    }
    /// <summary>
    /// Matches TRIM followed by a required trim option. The keyword token and the chosen option
    /// form the node, and a missing or failing option yields null.
    /// </summary>
    protected TdsCommonImportFormatTrim CommonImportFormatTrim(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._TRIM, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    Zenletia.Parsers.Coco.Token tk = cursor.c.Value;
                    cursor.c.Save();

                    Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                    // The option is parsed from a fresh fragment. If it fails, the attempt is
                    // rolled back and the rule ends at the reset below.
                    TdsCommonTrimOption option = CommonTrimOption(in fragment);
                    if (FailOps.MλIsFail(option))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateCommonImportFormatTrim(tk, option);
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);

        return null;
    }
}
