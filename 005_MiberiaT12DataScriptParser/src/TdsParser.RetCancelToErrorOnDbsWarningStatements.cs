/*
 * Parses keyword-led settings statements from a token fragment, turning each statement form into
 * its AST node through a matching Create call. Six of the methods share one shape: the statement
 * keyword, then ON, or else OFF (also ERRORONLY in EchoreqStatement), with a null state when
 * neither follows. AutoKeyRetStatement requires ROW, OFF or COLUMN after its keyword, and
 * WidthStatement requires an INTCON token; both return null without it. Every method walks a
 * cursor filled by MλAlloc, reports each tested token through MλMatched or MλFailed, and calls
 * SyncParent before returning a node, while each null return comes after Reset with the root
 * index.
 */
namespace Miberia.T12Data.Script.Parser {
    using Zenletia.Common.Tools.Parser;
    using Miberia.T12Data.Script.Ast;
    using SnowFlake.Common.Script.Ast;
    
    
    public partial class TdsParser : BaseParser<TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
    {
        /// <summary>
        /// Returns null only when the first token is missing or is not the RETCANCEL token. Once
        /// the keyword matches, a TdsRetCancel is always built, with state holding the ON token,
        /// the OFF token or null. The point and set arguments pass through unchanged to
        /// CreateRetCancel. Example: for RETCANCEL OFF, the keyword matches, Save runs, and
        /// MoveNext reaches OFF. That token fails the ON test, falls through, passes the OFF test
        /// and becomes state.
        /// </summary>
        private Miberia.T12Data.Script.Ast.TdsRetCancel RetCancelStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token keyword = null;
            global::Zenletia.Parsers.Coco.Token state = null;
            // The keyword is read only when MλAlloc returns true. In the else branch, keyword
            // stays null and control goes straight to the OFF test below.
            if (s.MλAlloc(ref cursor)) {
                // Holds the index that Reset rewinds to on each path that returns null.
                int root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(root);
                    return null;
                }
                // A first token that is not RETCANCEL is a plain non-match: it is reported through
                // MλFailed, the cursor is reset and null is returned.
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RETCANCEL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                // Save is paired with the Restore calls below, which run on every path where no
                // state token is taken.
                cursor.c.Save();
                // A keyword at the end of the fragment is still a valid statement: the node is
                // built with a null state.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateRetCancel(point, set, keyword, state);
                }
                // ON ends the statement at once, so the OFF test is skipped.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    state = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateRetCancel(point, set, keyword, state);
                }
                // A failed ON test does not end the method. The same token is tested against OFF
                // next, without another MoveNext.
                this.MλFailed(cursor.c.Value);
            }
            else {
                cursor.c.Restore();
            }
            // Reached after the ON test fails, or directly when MλAlloc returned false.
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this.MλMatched(cursor.c.Value);
                state = cursor.c.Value;
            }
            else {
                // When the token is neither ON nor OFF, Restore runs and state stays null, but the
                // node is still returned. A following unrelated token therefore does not make the
                // statement fail.
                this.MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return CreateRetCancel(point, set, keyword, state);
        }
        
        /// <summary>
        /// Same steps as RetCancelStatement, with REPEATSTOP as the keyword, producing
        /// TdsRepeatStop. The possible results are the keyword alone, the keyword with ON, or the
        /// keyword with OFF. Null is returned only when the first token is missing or is not
        /// REPEATSTOP.
        /// </summary>
        private Miberia.T12Data.Script.Ast.TdsRepeatStop RepeatStopStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token keyword = null;
            global::Zenletia.Parsers.Coco.Token state = null;
            if (s.MλAlloc(ref cursor)) {
                int root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._REPEATSTOP, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.Save();
                // No token after REPEATSTOP gives a node whose state is null.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateRepeatStop(point, set, keyword, state);
                }
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    state = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateRepeatStop(point, set, keyword, state);
                }
                // A non-ON token falls through to the OFF test below.
                this.MλFailed(cursor.c.Value);
            }
            else {
                cursor.c.Restore();
            }
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this.MλMatched(cursor.c.Value);
                state = cursor.c.Value;
            }
            else {
                // Neither ON nor OFF: the node keeps a null state after Restore.
                this.MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return CreateRepeatStop(point, set, keyword, state);
        }
        
        /// <summary>
        /// Same steps as RetCancelStatement, with STATEMENTINDEPENDENCE as the keyword, producing
        /// TdsStatementIndependence through CreateStatementIndependence. State is the ON token, the
        /// OFF token or null.
        /// </summary>
        private Miberia.T12Data.Script.Ast.TdsStatementIndependence StatementIndependenceStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token keyword = null;
            global::Zenletia.Parsers.Coco.Token state = null;
            if (s.MλAlloc(ref cursor)) {
                int root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._STATEMENTINDEPENDENCE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.Save();
                // Running out of tokens after the keyword still yields a node, with state null.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateStatementIndependence(point, set, keyword, state);
                }
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    state = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateStatementIndependence(point, set, keyword, state);
                }
                // The failed ON test is reported, and the same token is then checked against OFF.
                this.MλFailed(cursor.c.Value);
            }
            else {
                cursor.c.Restore();
            }
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this.MλMatched(cursor.c.Value);
                state = cursor.c.Value;
            }
            else {
                this.MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return CreateStatementIndependence(point, set, keyword, state);
        }
        
        /// <summary>
        /// Same steps as RetCancelStatement, with RETRY as the keyword, producing TdsRetry.
        /// Example: RETRY followed by ON returns at the ON test with state set to ON; RETRY
        /// followed by any other token returns with state null.
        /// </summary>
        private Miberia.T12Data.Script.Ast.TdsRetry RetryStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token keyword = null;
            global::Zenletia.Parsers.Coco.Token state = null;
            if (s.MλAlloc(ref cursor)) {
                int root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RETRY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.Save();
                // No following token is allowed; state stays null.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateRetry(point, set, keyword, state);
                }
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    state = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateRetry(point, set, keyword, state);
                }
                this.MλFailed(cursor.c.Value);
            }
            else {
                cursor.c.Restore();
            }
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this.MλMatched(cursor.c.Value);
                state = cursor.c.Value;
            }
            else {
                // The token after RETRY matched neither ON nor OFF, so Restore runs and state
                // stays null.
                this.MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return CreateRetry(point, set, keyword, state);
        }
        
        /// <summary>
        /// Unlike the ON/OFF methods, the option here is required. After the AUTOKEYRETRIEVE token,
        /// the next token is tested against ROW, then OFF, then COLUMN. The first match becomes
        /// option and the node is returned. If none matches, the method rolls back, resets to root
        /// and returns null. Example: AUTOKEYRETRIEVE COLUMN fails ROW, fails OFF and then matches
        /// COLUMN.
        /// </summary>
        private Miberia.T12Data.Script.Ast.TdsAutoKeyRetrieve AutoKeyRetStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // Declared outside the if so that the final Reset can use it. It stays 0 when MλAlloc
            // returns false.
            int root = 0;
            global::Zenletia.Parsers.Coco.Token keyword = null;
            global::Zenletia.Parsers.Coco.Token option = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._AUTOKEYRETRIEVE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                // A missing token after the keyword is a failure here, not a node with a null
                // option.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(root);
                    return null;
                }
                // Save runs after the move onto the option token, which is the reverse of the
                // order in the ON/OFF methods.
                cursor.c.Save();
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ROW, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    option = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateAutoKeyRetrieve(point, set, keyword, option);
                }
                this.MλFailed(cursor.c.Value);
            }
            else {
                cursor.c.Restore();
            }
            // OFF is tested on the same token after ROW fails, or directly when MλAlloc returned
            // false.
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this.MλMatched(cursor.c.Value);
                option = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateAutoKeyRetrieve(point, set, keyword, option);
            }
            this.MλFailed(cursor.c.Value);
            // COLUMN is the last option tried. Failing it leads to the null return below.
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._COLUMN, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this.MλMatched(cursor.c.Value);
                option = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateAutoKeyRetrieve(point, set, keyword, option);
            }
            this.MλFailed(cursor.c.Value);
            // Rollback comes before Reset(root) only on this failure path; no other return in the
            // method calls it.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }
        
        /// <summary>
        /// Requires the WIDTH token followed by an INTCON token. Every other case, including
        /// running out of tokens, falls out of the nested ifs to the single Reset(root) and null
        /// return. Example: WIDTH ON reaches the INTCON test, fails it, and returns null.
        /// </summary>
        private Miberia.T12Data.Script.Ast.TdsWidth WidthStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // Stays 0 if MλAlloc returns false, and the Reset below then uses 0.
            int root = 0;
            global::Zenletia.Parsers.Coco.Token keyword = null;
            global::Zenletia.Parsers.Coco.Token width = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                // No Save or Restore is used here, because neither token is optional.
                if (cursor.c.MoveNext()) {
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._WIDTH, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                        this.MλFailed(cursor.c.Value);
                    }
                    else {
                        this.MλMatched(cursor.c.Value);
                        keyword = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            // Only an INTCON token is accepted as the width. A failed test is
                            // reported and then drops through to the reset.
                            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INTCON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                                this.MλFailed(cursor.c.Value);
                            }
                            else {
                                this.MλMatched(cursor.c.Value);
                                width = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateWidth(point, set, keyword, width);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        
        /// <summary>
        /// Same shape as RetCancelStatement, except that the fallback test accepts OFF or
        /// ERRORONLY. The results are the ECHOREQ keyword alone, or with ON, OFF or ERRORONLY as
        /// argument. Null is returned only when the first token is missing or is not ECHOREQ.
        /// </summary>
        private Miberia.T12Data.Script.Ast.TdsEchoreq EchoreqStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token keyword = null;
            global::Zenletia.Parsers.Coco.Token argument = null;
            if (s.MλAlloc(ref cursor)) {
                int root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ECHOREQ, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.Save();
                // ECHOREQ as the last token gives a node with a null argument.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateEchoreq(point, set, keyword, argument);
                }
                // ON is tested first and returns immediately, so OFF and ERRORONLY are checked
                // only when ON fails.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    argument = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateEchoreq(point, set, keyword, argument);
                }
                this.MλFailed(cursor.c.Value);
            }
            else {
                cursor.c.Restore();
            }
            // From here on the OFF or ERRORONLY result decides whether the token is taken as the argument.
            if (cursor.c.Value is not null && (cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) || cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ERRORONLY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                this.MλMatched(cursor.c.Value);
                argument = cursor.c.Value;
            }
            else {
                this.MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
            // The argument is the OFF or ERRORONLY token when it matched. Otherwise Restore leaves the token
            // after the keyword for the caller, and the argument stays null.
            cursor.c.SyncParent();
            return CreateEchoreq(point, set, keyword, argument);
        }
        
        /// <summary>
        /// Same steps as RetCancelStatement, with ERRORONDBSWARNING as the keyword, producing
        /// TdsErrorOnDBSWarning. State is the ON token, the OFF token or null, and the node is
        /// built whenever the keyword matches.
        /// </summary>
        private Miberia.T12Data.Script.Ast.TdsErrorOnDBSWarning ErrorOnDBSWarningStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set) {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token keyword = null;
            global::Zenletia.Parsers.Coco.Token state = null;
            if (s.MλAlloc(ref cursor)) {
                int root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ERRORONDBSWARNING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                cursor.c.Save();
                // Keyword with no following token: state is null, and Restore runs before
                // SyncParent.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateErrorOnDBSWarning(point, set, keyword, state);
                }
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    state = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateErrorOnDBSWarning(point, set, keyword, state);
                }
                // A token other than ON is reported and then retested against OFF.
                this.MλFailed(cursor.c.Value);
            }
            else {
                cursor.c.Restore();
            }
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                this.MλMatched(cursor.c.Value);
                state = cursor.c.Value;
            }
            else {
                // Neither ON nor OFF matched, so state stays null when CreateErrorOnDBSWarning is
                // called.
                this.MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return CreateErrorOnDBSWarning(point, set, keyword, state);
        }
    }
}
