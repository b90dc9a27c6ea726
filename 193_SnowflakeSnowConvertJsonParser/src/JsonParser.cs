/*
 * Parses a token stream into a JSON syntax tree by recursive descent with backtracking, and plugs
 * that parser into the host's loader and serialization framework. ParseSource feeds the filtered
 * tokens to ParseDocument, which descends through Element into the value, array, object, member
 * and list rules. Each rule opens a cursor on its caller's fragment, hands a child fragment to its
 * sub-rules, commits on success, and on failure resets to its start index and returns null. The
 * Create* and ToAtom factories turn matched tokens into atoms and nodes. Parse errors and node
 * locations are queued in two lists and later written into the source as decorations by
 * AddCommentDecorationsForErrorNodes, which then clears both lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.Common.IO;
using Snowflake.SnowConvert.Json.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Snowflake.SnowConvert.Json.Parser
{
    /// <summary>
    /// Every rule method returns null to signal failure. The four public Parse* methods are the
    /// only ones that take a raw token enumerable; the other rules work on a fragment of an
    /// enclosing cursor.
    /// </summary>
    public class JsonParser : BaseParser<JsonSource>
    {
        /// <summary>
        /// Key of the decoration that holds each queued node's (Line, Column, Line2, Column2) span,
        /// stored as the same four-int tuple type that TupleSerializer writes and reads.
        /// </summary>
        public const long NotebookCellLocationDecorationId = 638580215149252970L;

        /// <summary>
        /// Errors queued by RegisterCellParsingErrors. Each one becomes a comment-out decoration in
        /// AddCommentDecorationsForErrorNodes, which clears the list afterwards.
        /// </summary>
        protected readonly ICollection<ParseError> pendingParseErrors = new List<ParseError>();

        /// <summary>
        /// Shared signature of the public entry points. They return concrete node types, which fit
        /// this delegate because its return type is the IJson interface.
        /// </summary>
        private delegate IJson ParseNode(IEnumerable<Token> tokens);

        /// <summary>
        /// Maps a requested node type to the entry point that parses it. The constructor fills it
        /// once, with four entries.
        /// </summary>
        private Dictionary<Type, ParseNode> parseByType;

        /// <summary>
        /// Compound nodes whose source span LoadLocationCellNodes resolved, waiting to be stored as
        /// location decorations. This list is cleared together with pendingParseErrors.
        /// </summary>
        private readonly ICollection<((int Line, int Column, int Line2, int Column2) location, ICompound node)> pendingLocationNode =
            new List<((int Line, int Column, int Line2, int Column2) location, ICompound node)>();

        public JsonParser() : base(1)
        {
            // The lookup table is built here, so it is ready before any caller can ask for a
            // parser by type.
            InitParseByType();
        }

        /// <summary>
        /// Queues every error that points to a node and reports it through AddError. Errors with no
        /// node are skipped, because the comment-out decoration added later needs a node to attach
        /// to.
        /// </summary>
        protected void RegisterCellParsingErrors(ImmutableArray<ParseError> parsedSourceErrors)
        {
            foreach (var parseError in parsedSourceErrors)
            {
                if (parseError.Node is not null)
                {
                    pendingParseErrors.Add(parseError);
                    // AddError takes its argument by ref, and a foreach variable can't be passed
                    // by ref, so it is copied into a local first.
                    ParseError error = parseError;
                    AddError(ref error);
                }
            }

        }

        /// <summary>
        /// Returns the given source unchanged when both queues are empty. Otherwise it rebuilds the
        /// source through a builder so the queued items become decorations. For example, two queued
        /// errors and five located nodes give two comment-out entries and five location entries in
        /// the returned source.
        /// </summary>
        protected JsonSource AddCommentDecorationsForErrorNodes(JsonSource mainSource)
        {
            if (pendingParseErrors.Count > 0 || pendingLocationNode.Count > 0)
            {
                var completeSourceBuilder = mainSource.ToBuilder();
                foreach (var parseError in pendingParseErrors)
                {
                    var commentDecoration = completeSourceBuilder.GetCommentOutDecoration();
                    // Error nodes must be compound nodes; the cast throws InvalidCastException for
                    // any other kind.
                    commentDecoration.Save((ICompound)parseError.Node, parseError.Message);
                }

                foreach (var locationTuple in pendingLocationNode)
                {
                    var (location, node) = locationTuple;
                    var locationStructure = (location.Line, location.Column, location.Line2, location.Column2);
                    // All locations go under the single NotebookCellLocationDecorationId key, with
                    // one entry per node.
                    completeSourceBuilder.GetDecoration<(int, int, int, int)>(NotebookCellLocationDecorationId)
                        .Save(node, locationStructure);
                }

                // Because both queues are cleared, a second call with no new registrations returns
                // its input untouched instead of adding the same decorations again.
                pendingParseErrors.Clear();
                pendingLocationNode.Clear();
                mainSource = (JsonSource)completeSourceBuilder.ToSource();
            }

            return mainSource;
        }
        
        #region >> Creation of AtomCarriers <<
        
        /// <summary>
        /// Wraps a punctuation token in an atom of the given kind. A null token gives a null atom,
        /// so optional punctuators pass through without a check at the caller.
        /// </summary>
        public JsonPunctuator ToAtom(Token tk, Punctuator kind)
        {
            if (tk is null) return null;
            return new JsonPunctuator(kind, ref CreateAtomMetadata(tk));
        }
        
        /// <summary>
        /// Builds an object from atoms that already exist, whereas CreateObject starts from raw
        /// tokens.
        /// </summary>
        public JsonObject ToJsonObject(JsonPunctuator lbrace, Option<JsonMembers> members, JsonPunctuator rbrace)
        {
            return new JsonObject(lbrace, members, rbrace);
        }
        
        public virtual JsonSource CreateSource(JsonDocument unit)
        {
            // When parsing failed and unit is null, the root comes from CreateCommentedRoot
            // instead, so a JsonSource is still produced. The metadata is built from unit in both
            // cases.
            var commentedRoot = (Compound)unit ?? CreateCommentedRoot();
            return new JsonSource(CreateSourceMetadata(unit), commentedRoot);
        }
        
        /// <summary>
        /// CreateMember routes through this after it has made the key and colon atoms.
        /// </summary>
        public JsonMember ToJsonMember(JsonString str, JsonPunctuator colon, JsonElement element)
        {
            return new JsonMember(str, colon, element);
        }
        
        #endregion
        
        #region >> ========= BaseParser Overrides ========== <<
        
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            // The scanner argument is not passed on; the filter is built from the parser itself.
            return new CommentsFilter(this);
        }

        protected override JsonSource ParseSource()
        {
            // ScanAll gathers the filtered tokens of the whole input, and ParseDocument reads them
            // as one JSON value. A null result still yields a source through CreateSource.
            var parsedCompilationUnit = ParseDocument(CommentsFilter.ScanAll());
            return CreateSource(parsedCompilationUnit);
        }
        
        protected override bool IsIdent(Token tk)
        {
            // No token counts as an identifier in this grammar, so this always answers false.
            return false;
        }

        /// <summary>
        /// Walks the parsed tree with a Searcher whose spec fires for the ICompound nodes it
        /// visits. It queues the full span of each node whose location the source's locator can
        /// resolve, and skips nodes without one. Call it before AddCommentDecorationsForErrorNodes,
        /// which turns the queue into decorations.
        /// </summary>
        protected void LoadLocationCellNodes(AstSource parsedSource)
        {
            var searcher = new Searcher();
            searcher.Spec = Spec.New<ICompound>(
                node =>
                {
                    // The locator token is fetched again for each visited node.
                    AstLocatorToken locatorToken = parsedSource.GetLocatorToken();

                    if (node.GetLocation(locatorToken, out FullLocation location))
                    {
                        var locationStructure = (location.Line, location.Column, location.Line2, location.Column2);
                        pendingLocationNode.Add((locationStructure, node));
                    }
                });

            searcher.Execute(parsedSource.Root);
        }
        #endregion

        private static Zenletia.Common.AST.Sequence<TItem, TSep> ToKeywordSeq<TItem, TSep>(IList<TItem> items, IList<Token> seps, Func<Token, TSep> func)
            where TItem : class, IAst
            where TSep : Atom
        {
            // Uses the whole of both lists, from index 0 up to each one's count. Items pass
            // through Nop unchanged, and separator tokens are converted by func.
            return SequenceExt.ToSeq<TItem, Token, TItem, TSep>(items, 0, Count(items), seps, 0, Count(seps), Nop, func);
        }

        private static int Count<T>(IList<T> list)
        {
            // Null counts as empty. The binding lists in Elements and Members stay null until
            // something is bound, so a single element with no comma arrives here with a null
            // separator list.
            return list?.Count ?? 0;
        }

        private static T Nop<T>(T x)
        {
            // Identity conversion for items, which are already the node type the sequence stores.
            return x;
        }

        /// <summary>
        /// Turns a separator token into a comma atom; a null token gives null.
        /// </summary>
        private JsonComma ToComma(Token tk)
        {
            if (tk is null) return null;
            return new JsonComma(ref CreateAtomMetadata(tk));
        }

        private void InitParseByType()
        {
            // Registers each of the four public entry points under the node type it returns.
            parseByType = new Dictionary<Type, ParseNode>
            {
                [typeof(JsonDocument)] = ParseDocument,
                [typeof(JsonElements)] = ParseElements,
                [typeof(JsonMember)] = ParseMember,
                [typeof(JsonMembers)] = ParseMembers
            };
        }

        /// <summary>
        /// Keyword counterpart of the public punctuator ToAtom, used for the null, false and true
        /// literals.
        /// </summary>
        private JsonKeyword ToAtom(Token tk, Keyword kind)
        {
            if (tk is null) return null;
            return new JsonKeyword(kind, ref CreateAtomMetadata(tk));
        }

        protected JsonDocument CreateDocument(JsonElement element)
        {
            return new JsonDocument(element);
        }
        protected JsonNullElement CreateNullElement(Token nullToken)
        {
            return new JsonNullElement(ToAtom(nullToken, Keyword.Null));
        }
        protected JsonFalseElement CreateFalseElement(Token falseToken)
        {
            return new JsonFalseElement(ToAtom(falseToken, Keyword.False));
        }
        protected JsonTrueElement CreateTrueElement(Token trueElement)
        {
            return new JsonTrueElement(ToAtom(trueElement, Keyword.True));
        }
        protected JsonNumberElement CreateNumberElement(Token token)
        {
            // The token's text (val) goes to JsonNumber unchanged; nothing here converts it to a
            // numeric value.
            if (token is null) return null; return new JsonNumberElement(new JsonNumber(token.val, ref CreateAtomMetadata(token)));
        }
        protected JsonStringElement CreateStringElement(Token token)
        {
            // The token's text (val) goes to JsonString unchanged.
            if (token is null) return null; return new JsonStringElement(new JsonString(token.val, ref CreateAtomMetadata(token)));
        }
        protected JsonArray CreateArray(Token lbracket, JsonElements elements, Token rbracket)
        {
            // elements is null when the brackets are empty. For example, [] gives an array with
            // two punctuators and null elements.
            return new JsonArray(ToAtom(lbracket, Punctuator.Lbracket), elements, ToAtom(rbracket, Punctuator.Rbracket));
        }
        protected JsonElements CreateElements(IList<JsonElement> elements, IList<Token> commas)
        {
            // On the paths through Elements, commas holds one entry fewer than elements, or is
            // null when there is a single element.
            return new JsonElements(ToKeywordSeq(elements, commas, ToComma));
        }
        protected virtual JsonMember CreateMember(Token tokenString, Token colon, JsonElement element)
        {
            // The key token is used as is. This method and CreateObject are virtual, so a subclass
            // can build different nodes from the same matches.
            return ToJsonMember(new JsonString(tokenString.val, ref CreateAtomMetadata(tokenString)), ToAtom(colon, Punctuator.Colon), element);
        }
        protected JsonMembers CreateMembers(IList<JsonMember> members, IList<Token> commas)
        {
            return new JsonMembers(ToKeywordSeq(members, commas, ToComma));
        }
        protected virtual JsonObject CreateObject(Token lbrace, JsonMembers members, Token rbrace)
        {
            // members is null for {}.
            return new JsonObject(ToAtom(lbrace, Punctuator.Lbrace), members, ToAtom(rbrace, Punctuator.Rbrace));
        }
        /// <summary>
        /// Public entry point for a whole document. It wraps the token enumerable in a cursor and
        /// runs Element on a child fragment. On success it commits the consumed tokens and wraps
        /// the value in a JsonDocument; on failure it resets the cursor to its start and returns
        /// null.
        /// </summary>
        public JsonDocument ParseDocument(IEnumerable<Token> s)
        {
            var cursor = default(CursorForEnum<Token>);
            var startIndex = default(int);
            var rule_ParseDocument1 = default(JsonElement);
            // If MλAlloc returns false, no rule runs and the method falls through to the reset and
            // null.
            if (AllocOps.MλAlloc(s, ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                // This Save pairs with either the Rollback below, which undoes whatever a failing
                // sub-rule consumed, or the Commit on success.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_ParseDocument1 = Element(in fragment);
                if (false == FailOps.MλIsFail(rule_ParseDocument1))
                {
                    // The same Sync, Commit, SyncParent sequence ends every successful sub-rule
                    // call in this class. It closes the Save taken before the call.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateDocument(rule_ParseDocument1);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Tries the seven value forms in a fixed order (null, false, true, number, object, array,
        /// string) and returns the first that matches. Each try reallocates the cursor from the
        /// same fragment, and Reset(startIndex) puts it back after a failure, so every alternative
        /// starts from the same token. If none matches, the result is null. Example: for tokens [ 1
        /// ], the four single-token rules fail on [, Object fails on it too, and Array succeeds.
        /// </summary>
        protected JsonElement Element(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var startIndex = default(int);
            var rule_Element1 = default(JsonNullElement);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_Element1 = NullElement(in fragment);
                if (false == FailOps.MλIsFail(rule_Element1))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_Element1;
                }
                cursor.c.Rollback();
            }
            // Without this reset, the next alternative would start after whatever token the failed
            // one read.
            cursor.c.Reset(startIndex);

            var rule_Element3 = default(JsonFalseElement);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_Element3 = FalseElement(in fragment);
                if (false == FailOps.MλIsFail(rule_Element3))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_Element3;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);

            var rule_Element5 = default(JsonTrueElement);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_Element5 = TrueElement(in fragment);
                if (false == FailOps.MλIsFail(rule_Element5))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_Element5;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);

            var rule_Element7 = default(JsonNumberElement);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_Element7 = NumberElement(in fragment);
                if (false == FailOps.MλIsFail(rule_Element7))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_Element7;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);

            var rule_Element9 = default(JsonObject);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var obj = this;
                var fragment = cursor.c.CreateFragment();
                // Object is virtual, so a subclass override is the one called here.
                rule_Element9 = obj.Object(in fragment);
                if (false == FailOps.MλIsFail(rule_Element9))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_Element9;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);

            var rule_Element11 = default(JsonArray);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_Element11 = Array(in fragment);
                if (false == FailOps.MλIsFail(rule_Element11))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_Element11;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);

            var rule_Element13 = default(JsonStringElement);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_Element13 = StringElement(in fragment);
                if (false == FailOps.MλIsFail(rule_Element13))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_Element13;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);
            // No alternative matched; callers treat null as failure.
            return null;
        }
        /// <summary>
        /// Terminal rule: it reads exactly one token and succeeds only if that token matches the
        /// null token kind. MλFailed or MλMatched records the outcome for that token. On a match,
        /// SyncParent moves the caller past the token; otherwise the cursor is reset and null is
        /// returned. Running out of tokens also gives null.
        /// </summary>
        private JsonNullElement NullElement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var startIndex = default(int);
            var term_NullElement0 = default(Token);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A null token counts as a mismatch.
                    if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._Null, this, default(RObjectType))))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        term_NullElement0 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateNullElement(term_NullElement0);
                    }
                }
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Same one-token pattern as NullElement, for the false token kind.
        /// </summary>
        private JsonFalseElement FalseElement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var startIndex = default(int);
            var term_FalseElement0 = default(Token);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._False, this, default(RObjectType))))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        term_FalseElement0 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateFalseElement(term_FalseElement0);
                    }
                }
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Same one-token pattern as NullElement, for the true token kind.
        /// </summary>
        private JsonTrueElement TrueElement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var startIndex = default(int);
            var term_TrueElement0 = default(Token);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._True, this, default(RObjectType))))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        term_TrueElement0 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateTrueElement(term_TrueElement0);
                    }
                }
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Same one-token pattern as NullElement, for the number token kind.
        /// </summary>
        private JsonNumberElement NumberElement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var startIndex = default(int);
            var term_NumberElement0 = default(Token);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._Number, this, default(RObjectType))))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        term_NumberElement0 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateNumberElement(term_NumberElement0);
                    }
                }
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Same one-token pattern as NullElement, for the string token kind.
        /// </summary>
        private JsonStringElement StringElement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var startIndex = default(int);
            var term_StringElement0 = default(Token);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._String, this, default(RObjectType))))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        term_StringElement0 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateStringElement(term_StringElement0);
                    }
                }
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Matches [ followed by an optional Elements and then ]. The element list is tried first.
        /// If it fails, or succeeds but is not followed by ], the loop restores the position saved
        /// right after [ and tries ] once more with no elements. The passed bit allows only one
        /// such retry.
        /// </summary>
        private JsonArray Array(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 0 records that the no-elements retry has been used.
            var passed = 0u;
            var startIndex = default(int);
            var term_Array0 = default(Token);
            var rule_Array1 = default(JsonElements);
            var rule_Array2 = default(JsonElements);
            var term_Array3 = default(Token);
            // rule_Array4 keeps the value rule_Array2 had before the optional list was tried
            // (null), so a retry can drop a list that was matched.
            var rule_Array4 = rule_Array2;
            // Stays true while no element list is bound. It makes the loop skip straight to the
            // retry without reading a token.
            var backtrack = true;
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                // A fragment with no tokens can't hold [, so the rule fails at once.
                if (false == cursor.c.MoveNext())
                {
                    cursor.c.Reset(startIndex);
                    return null;
                }
                if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LBRACKET, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(startIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                term_Array0 = cursor.c.Value;
                // This Save is the point the retry restores to: just after [.
                cursor.c.Save();
                passed &= 0xfffffffe;
                rule_Array4 = rule_Array2;
                // A second Save, paired with the Rollback or Commit around the optional Elements
                // call.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_Array1 = Elements(in fragment);
                if (true == FailOps.MλIsFail(rule_Array1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    rule_Array2 = rule_Array1;
                    backtrack = false;
                }
            }
            // Trace for [ ]: Elements fails on ], backtrack stays true, so the first pass only
            // sets bit 0 and restores; the second pass reads ] and returns an array with null
            // elements. Trace for [ 1 2 ]: Elements returns one element, and the next token 2 is
            // not ]. The retry from after [ reads 1, which is not ] either, and with bit 0 already
            // set the loop breaks.
            while (true)
            {
                // backtrack is checked first, so no token is consumed on a pass that has no
                // matched list.
                if (false == backtrack && cursor.c.MoveNext())
                {
                    if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RBRACKET, this, default(RObjectType))))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        term_Array3 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateArray(term_Array0, rule_Array2, term_Array3);
                    }
                }
                // Second failure, so the rule gives up.
                if ((passed & 0x1) != 0)
                    break;
                passed |= 0x1;
                // Back to just after [; any list matched on the first pass is discarded.
                cursor.c.Restore();
                rule_Array2 = rule_Array4;
                backtrack = false;
            }
            // Undoes the Save taken after [ and returns to the start, so the caller can try
            // another alternative.
            cursor.c.Rollback();
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Public entry point for a comma-separated list of values on its own. It uses the same
        /// wrapping as ParseDocument and returns the list itself.
        /// </summary>
        public JsonElements ParseElements(IEnumerable<Token> s)
        {
            var cursor = default(CursorForEnum<Token>);
            var startIndex = default(int);
            var rule_ParseElements1 = default(JsonElements);
            if (AllocOps.MλAlloc(s, ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_ParseElements1 = Elements(in fragment);
                if (false == FailOps.MλIsFail(rule_ParseElements1))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_ParseElements1;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Matches one Element, then as many comma-and-Element pairs as follow, binding values into
        /// one list and commas into another. The loop stops at end of input, at a token that is not
        /// a comma, or at a comma with no valid Element after it. In the last two cases the lists
        /// are cut back to their sizes from before that token, so a dangling comma is not kept.
        /// Example: 1 , 2 , ] gives elements [1, 2] and one comma, and leaves the cursor before the
        /// second comma.
        /// </summary>
        private JsonElements Elements(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var startIndex = default(int);
            var rule_Elements0 = default(JsonElement);
            var rule_Elements1 = default(IList<JsonElement>);
            var rule_Elements2 = default(IList<Token>);
            var rule_Elements4 = default(JsonElement);
            // Sizes of both lists, taken just before each comma is read. The cut-back after the
            // loop uses the last snapshot.
            var backtrack_Elements5 = new { elements = 0, commas = 0 };
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_Elements0 = Element(in fragment);
                if (false == FailOps.MλIsFail(rule_Elements0))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // The list is passed by ref because it starts out null.
                    MatcherOps.AddBinding(ref rule_Elements1, rule_Elements0);
                    var endOfInput = false;
                    while (true)
                    {
                        cursor.c.Save();
                        if (false == cursor.c.MoveNext())
                        {
                            // At end of input no comma was read on this pass, so there is nothing
                            // to cut back.
                            endOfInput = true;
                            break;
                        }
                        backtrack_Elements5 = new { elements = (null == rule_Elements1 ? 0 : rule_Elements1.Count), commas = (null == rule_Elements2 ? 0 : rule_Elements2.Count) };
                        if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType))))
                        {this.MλFailed(cursor.c.Value); break;}
                        else
                            this.MλMatched(cursor.c.Value);
                        MatcherOps.AddBinding(ref rule_Elements2, cursor.c.Value);
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        rule_Elements4 = Element(in fragment);
                        if (false == FailOps.MλIsFail(rule_Elements4))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding(ref rule_Elements1, rule_Elements4);
                            // This second Commit matches the Save at the top of the pass, so the
                            // comma and element stay consumed.
                            cursor.c.Commit();
                            continue;
                        }
                        else
                        {
                            cursor.c.Rollback();
                            break;
                        }
                    }
                    if (false == endOfInput)
                    {
                        // Drops a comma bound on the last pass whose following Element failed.
                        // When the stopping token was not a comma, the sizes are unchanged.
                        MatcherOps.SetLength(rule_Elements1, backtrack_Elements5.elements);
                        MatcherOps.SetLength(rule_Elements2, backtrack_Elements5.commas);
                    }
                    // Undoes the Save from the top of the last pass, so the token that stopped the
                    // loop is left unread for the caller.
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return CreateElements(rule_Elements1, rule_Elements2);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Public entry point for a single key: value pair, following the same pattern as
        /// ParseDocument.
        /// </summary>
        public JsonMember ParseMember(IEnumerable<Token> s)
        {
            var cursor = default(CursorForEnum<Token>);
            var startIndex = default(int);
            var rule_ParseMember1 = default(JsonMember);
            if (AllocOps.MλAlloc(s, ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var obj = this;
                var fragment = cursor.c.CreateFragment();
                rule_ParseMember1 = obj.Member(in fragment);
                if (false == FailOps.MλIsFail(rule_ParseMember1))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_ParseMember1;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Matches a string token, a colon and an Element, in that order. Any missing or wrong
        /// piece resets the cursor to the start and returns null. For "a" : 1 it returns a member
        /// built by CreateMember from the two tokens and the number element. The method is virtual,
        /// and Members calls it through this, so an override changes the member grammar used inside
        /// objects as well.
        /// </summary>
        protected virtual JsonMember Member(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var startIndex = default(int);
            var term_Member0 = default(Token);
            var term_Member1 = default(Token);
            var rule_Member2 = default(JsonElement);
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The key must be a string token; no other value kind is accepted before the
                    // colon.
                    if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._String, this, default(RObjectType))))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        term_Member0 = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType))))
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                term_Member1 = cursor.c.Value;
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                rule_Member2 = Element(in fragment);
                                if (false == FailOps.MλIsFail(rule_Member2))
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateMember(term_Member0, term_Member1, rule_Member2);
                                }
                                else
                                {
                                    cursor.c.Rollback();
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Public entry point for a comma-separated member list, following the same pattern as
        /// ParseDocument.
        /// </summary>
        public JsonMembers ParseMembers(IEnumerable<Token> s)
        {
            var cursor = default(CursorForEnum<Token>);
            var startIndex = default(int);
            var rule_ParseMembers1 = default(JsonMembers);
            if (AllocOps.MλAlloc(s, ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_ParseMembers1 = Members(in fragment);
                if (false == FailOps.MλIsFail(rule_ParseMembers1))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rule_ParseMembers1;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Same list loop as Elements, built from Member instead of Element. So for {"a":1,}
        /// Members keeps one member and no comma and leaves the cursor on the comma, and Object
        /// then fails because it finds the comma where } should be.
        /// </summary>
        protected JsonMembers Members(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var startIndex = default(int);
            var rule_Members0 = default(JsonMember);
            var rule_Members1 = default(IList<JsonMember>);
            var rule_Members2 = default(IList<Token>);
            var rule_Members4 = default(JsonMember);
            var backtrack_Members5 = new { member = 0, commas = 0 };
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var obj = this;
                var fragment = cursor.c.CreateFragment();
                rule_Members0 = obj.Member(in fragment);
                if (false == FailOps.MλIsFail(rule_Members0))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref rule_Members1, rule_Members0);
                    var endOfInput = false;
                    while (true)
                    {
                        cursor.c.Save();
                        if (false == cursor.c.MoveNext())
                        {
                            endOfInput = true;
                            break;
                        }
                        backtrack_Members5 = new { member = (null == rule_Members1 ? 0 : rule_Members1.Count), commas = (null == rule_Members2 ? 0 : rule_Members2.Count) };
                        if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType))))
                        {this.MλFailed(cursor.c.Value); break;}
                        else
                            this.MλMatched(cursor.c.Value);
                        MatcherOps.AddBinding(ref rule_Members2, cursor.c.Value);
                        cursor.c.Save();
                        obj = this;
                        fragment = cursor.c.CreateFragment();
                        rule_Members4 = obj.Member(in fragment);
                        if (false == FailOps.MλIsFail(rule_Members4))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding(ref rule_Members1, rule_Members4);
                            cursor.c.Commit();
                            continue;
                        }
                        else
                        {
                            cursor.c.Rollback();
                            break;
                        }
                    }
                    if (false == endOfInput)
                    {
                        MatcherOps.SetLength(rule_Members1, backtrack_Members5.member);
                        MatcherOps.SetLength(rule_Members2, backtrack_Members5.commas);
                    }
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return CreateMembers(rule_Members1, rule_Members2);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Same shape as Array, with { and } around an optional Members. {} gives an object with
        /// null members. A member list not followed by } is dropped in favor of one retry with no
        /// members.
        /// </summary>
        protected virtual JsonObject Object(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var passed = 0u;
            var startIndex = default(int);
            var term_Object0 = default(Token);
            var rule_Object1 = default(JsonMembers);
            var rule_Object2 = default(JsonMembers);
            var term_Object3 = default(Token);
            var rule_Object4 = rule_Object2;
            var backtrack = true;
            if (s.MλAlloc(ref cursor))
            {
                startIndex = cursor.c.RootIndex;
                if (false == cursor.c.MoveNext())
                {
                    cursor.c.Reset(startIndex);
                    return null;
                }
                if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(startIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                term_Object0 = cursor.c.Value;
                cursor.c.Save();
                passed &= 0xfffffffe;
                rule_Object4 = rule_Object2;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                rule_Object1 = Members(in fragment);
                if (true == FailOps.MλIsFail(rule_Object1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    rule_Object2 = rule_Object1;
                    backtrack = false;
                }
            }
            while (true)
            {
                if (false == backtrack && cursor.c.MoveNext())
                {
                    if (false == (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RBRACE, this, default(RObjectType))))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        term_Object3 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateObject(term_Object0, rule_Object2, term_Object3);
                    }
                }
                if ((passed & 0x1) != 0)
                    break;
                passed |= 0x1;
                cursor.c.Restore();
                rule_Object2 = rule_Object4;
                backtrack = false;
            }
            cursor.c.Rollback();
            cursor.c.Reset(startIndex);
            return null;
        }
        /// <summary>
        /// Writes the four ints in order Item1 to Item4 and reads them back in the same order, so a
        /// location tuple round-trips. The write and read sides must stay in step. The export
        /// attribute lets MEF composition find it under the serializer-delegate contract name.
        /// </summary>
        [ExportAttribute("Zenletia.Common.Serialization.ISerializerDelegate")]
        public static readonly ISerializerDelegate TupleSerializer = new ValueSerializer<(int, int, int, int)>(
            638581033408844680,
            (tuple, context) =>
            {
                context.Writer.Write(tuple.Item1);
                context.Writer.Write(tuple.Item2);
                context.Writer.Write(tuple.Item3);
                context.Writer.Write(tuple.Item4);
            },
            (context) => (context.Reader.ReadInt32(), context.Reader.ReadInt32(), context.Reader.ReadInt32(), context.Reader.ReadInt32())
        );

        /// <summary>
        /// Exported to MEF as a LoaderProvider, so the host can discover it through composition.
        /// </summary>
        [ExportAttribute(typeof(LoaderProvider))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Provider: LoaderProvider
        {
            /// <summary>
            /// This provider claims only the .json extension.
            /// </summary>
            protected override IEnumerable<string>SupportedExtensions
            {
                get
                {
                    yield return ".json";
                }
            }

            /// <summary>
            /// The item name, host and file system arguments are not used by this method.
            /// </summary>
            protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, FileSystem fileSystem)
            {
                // Each call gets a new parser, so the pending error and location queues, which are
                // instance fields, are never shared between loaders.
                return new JsonParser();
            }
        }
    }
}
