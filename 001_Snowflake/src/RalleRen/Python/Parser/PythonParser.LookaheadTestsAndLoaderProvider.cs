/*
 * Recognises small lookahead patterns in Python token streams, each a sub-rule followed by one
 * fixed token (a colon, a dot or a right parenthesis), and sets up the parser's static
 * error-recovery tables and its file loader. Every fragment method has the same shape. It
 * allocates a cursor and saves a checkpoint, then runs the sub-rule on a child fragment. On
 * failure it rolls back; on success it commits and tests the next token. Any failure path resets
 * the cursor to its root index and returns default. The Parse wrappers run a fragment method over
 * a whole token sequence and succeed only when no token is left over. The static constructor
 * builds the nesting pairs and follow sets before the recovery setups that take them, and a nested
 * exported provider creates a parser for .py files.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<PySource>
    {

        /// <summary>
        ///  testDelStatNewLine: delStat ':' ;
        /// </summary> 
        private PyTestDelStatNewLine TestDelStatNewLine(in Fragment<Token> tokens)
        {
            // The cursor and root index start as defaults so they are in scope for the shared
            // reset at the end, which every failure path reaches.
            CursorForFragment<Token> cursor = default;
            int rootIndex = default;
            // When allocation returns false, no matching is tried; control falls through to the
            // reset and the method returns default.
            if (tokens.MλAlloc(ref cursor))
            {
                // The root index is recorded before any token is consumed, so the final reset puts
                // the stream back where this rule began.
                rootIndex = cursor.c.RootIndex;
                // This checkpoint is what Rollback returns to if the sub-rule fails and what
                // Commit keeps if it succeeds.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The sub-rule reads from its own child fragment; its progress is brought back
                // into this cursor by Sync only on success.
                PyDelStat delStat = DelStat(in fragment);
                if (FailOps.MλIsFail(delStat))
                {
                    // Nothing is returned here; control goes on to the reset below, so the caller
                    // sees default.
                    cursor.c.Rollback();
                }
                else
                {
                    // Sync and Commit run before MoveNext, so the colon test looks at the token
                    // after those taken by the statement.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // If no token follows the statement, the rule fails and the cursor is reset,
                    // so a statement without a trailing colon is not accepted.
                    if (cursor.c.MoveNext())
                    {
                        // A null token counts as a mismatch and is passed to MλFailed like any
                        // other wrong token.
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._COLON, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            Token colonToken = cursor.c.Value;
                            // SyncParent hands the consumed position up to the caller's cursor
                            // before the node is built; the failure paths skip it and reset
                            // instead.
                            cursor.c.SyncParent();
                            // The node keeps both the parsed statement and the colon token itself.
                            return CreateTestDelStatNewLine(delStat, colonToken);
                        }
                        else
                            MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        ///  Parse testTPrimaryDot: tPrimary '.' ;
        /// </summary>
        private PyTestTPrimaryDot ParseTestTPrimaryDot(IEnumerable<Token> tokens)
        {
            // Unlike the fragment methods, this entry takes a plain token sequence and allocates
            // its cursor through AllocOps.
            CursorForEnum<Token> cursor = default;
            int rootIndex = default;
            if (AllocOps.MλAlloc(tokens, ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The pattern itself is matched by the fragment method, which runs on a child
                // fragment of this cursor.
                PyTestTPrimaryDot testTPrimaryDot = TestTPrimaryDot(in fragment);
                if (FailOps.MλIsFail(testTPrimaryDot))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // Success needs MoveNext to return false: any token left after the pattern
                    // makes the whole parse fail. For a primary followed by a dot and nothing else
                    // the node is returned; with one more token after the dot, control goes to the
                    // reset and default comes back.
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        // The node from the fragment method is returned as is; this wrapper adds
                        // only the end-of-input check.
                        return testTPrimaryDot;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// testTPrimaryDot: tPrimary '.';
        /// </summary> 
        private PyTestTPrimaryDot TestTPrimaryDot(in Fragment<Token> tokens)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = default;
            if (tokens.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The primary must start at the fragment's first token; no tokens are skipped
                // before it.
                PyTPrimary tPrimary = TPrimary(in fragment);
                if (FailOps.MλIsFail(tPrimary))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (cursor.c.MoveNext())
                    {
                        // Only a dot completes the rule; any other token is reported to MλFailed
                        // and the whole attempt is undone by the reset.
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DOT, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            Token dotToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateTestTPrimaryDot(tPrimary, dotToken);
                        }
                        else
                            MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        ///  Parse testTPrimarySuffixDot: tPrimarySuffix '.' ;
        /// </summary>
        private PyTestTPrimarySuffixDot ParseTestTPrimarySuffixDot(IEnumerable<Token> tokens)
        {
            CursorForEnum<Token> cursor = default;
            int rootIndex = default;
            if (AllocOps.MλAlloc(tokens, ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // Same end-of-input wrapper as for the primary-dot rule, applied to the suffix
                // form.
                PyTestTPrimarySuffixDot testTPrimarySuffixDot = TestTPrimarySuffixDot(in fragment);
                if (FailOps.MλIsFail(testTPrimarySuffixDot))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        return testTPrimarySuffixDot;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// testTPrimarySuffixDot: tPrimarySuffix '.';
        /// </summary> 
        private PyTestTPrimarySuffixDot TestTPrimarySuffixDot(in Fragment<Token> tokens)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = default;
            if (tokens.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The suffix sub-rule replaces the primary here; everything after it matches the
                // primary-dot method step for step.
                PyTPrimarySuffix tPrimarySuffix = TPrimarySuffix(in fragment);
                if (FailOps.MλIsFail(tPrimarySuffix))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DOT, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            Token dotToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateTestTPrimarySuffixDot(tPrimarySuffix, dotToken);
                        }
                        else
                            MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        ///  Parse testArguments: arguments ')' ;
        /// </summary>
        private PyTestArguments ParseTestArguments(IEnumerable<Token> tokens)
        {
            CursorForEnum<Token> cursor = default;
            int rootIndex = default;
            if (AllocOps.MλAlloc(tokens, ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The wrapper succeeds only if the closing parenthesis is the last token in the
                // sequence.
                PyTestArguments testArguments = TestArguments(in fragment);
                if (FailOps.MλIsFail(testArguments))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        return testArguments;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// testArguments
        ///  : arguments ')'
        /// ;
        /// </summary>
        private PyTestArguments TestArguments(in Fragment<Token> tokens)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = default;
            if (tokens.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                PyArguments arguments = Arguments(in fragment);
                if (FailOps.MλIsFail(arguments))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (cursor.c.MoveNext())
                    {
                        // Only the closing parenthesis belongs to this rule, so the arguments must
                        // start at the fragment's first token.
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            Token rparToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            // Both the argument list and the closing parenthesis token go into the
                            // node.
                            return CreateTestArguments(arguments, rparToken);
                        }
                        else
                            MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Each recovery setup is given an integer, a label string, an optional start set, an
        /// optional follow set and the nesting pairs, as assigned in the static constructor.
        /// </summary>
        private static Zenletia.Common.Tools.Parser.RecoverySetup ProgramRecovery;
        /// <summary>
        /// Read once when the type is first used; being readonly, it cannot change after the static
        /// constructor.
        /// </summary>
        private static readonly int MaxRecursionDepth;
        private static Zenletia.Common.Tools.Parser.StartSet DefStartSet;
        /// <summary>
        /// Protected rather than private, so derived types can read the same bracket pairs.
        /// </summary>
        protected static Zenletia.Common.Tools.Parser.NestingPairs StandardNesting;
        private static Zenletia.Common.Tools.Parser.FollowSet BracketFollow;
        private static Zenletia.Common.Tools.Parser.FollowSet ClassMemberFollow;
        private static Zenletia.Common.Tools.Parser.RecoverySetup ClassMemberRecovery;
        private static Zenletia.Common.Tools.Parser.RecoverySetup DefRecovery;
        private static Zenletia.Common.Tools.Parser.RecoverySetup BracedSliceRecovery;

        /// <summary>
        /// Each recovery setup reads the nesting and follow fields as they stand at the moment it is
        /// constructed, so it is assigned after the fields it reads.
        /// </summary>
        static PythonParser()
        {
            // The key and 15 are both passed to Config.GetValue, keyed by this parser type.
            MaxRecursionDepth = Config.GetValue<PythonParser>("MaxRecursionDepth", 15);
            DefStartSet = new StartSet.Builder
            {
                Tokens._DEF
            };
            // Three bracket pairs are registered: round, curly and square.
            StandardNesting = new NestingPairs.Builder
            {
                {
                    Tokens._LPAR,
                    Tokens._RPAR
                },
                {
                    Tokens._LBRACE,
                    Tokens._RBRACE
                },
                {
                    Tokens._LBRACKET,
                    Tokens._RBRACKET
                }
            };
            // Program-level recovery passes neither a start set nor a follow set, only the nesting
            // pairs.
            ProgramRecovery = new(0, "PROGRAM", default, default, StandardNesting);
            BracketFollow = new FollowSet.Builder
            {
                {
                    FollowKind.ReferencePublic,
                    [Tokens._RBRACKET]
                }
            };
            // The follow set for class members is made up of def, class and async tokens.
            ClassMemberFollow = new FollowSet.Builder
            {
                {
                    FollowKind.ReferencePublic,
                    [
                        Tokens._DEF,
                        Tokens._CLASS,
                        Tokens._ASYNC
                    ]
                }
            };
            ClassMemberRecovery = new(0, "CODE STATEMENT", default, ClassMemberFollow, StandardNesting);
            // Def recovery differs from class-member recovery only in its label and in having a
            // start set made of the def token.
            DefRecovery = new(0, "DEF DECLARATION", DefStartSet, ClassMemberFollow, StandardNesting);
            // Braced-slice recovery is the only one given 1 as its first argument, and its follow
            // set is the closing square bracket.
            BracedSliceRecovery = new(1, "BRACED SLICE", default, BracketFollow, StandardNesting);
        }

        /// <summary>
        /// Puts the comments from the first entry of CommentsFilter.GetAllComments at the front of
        /// the builder, ahead of anything already there. When GetAllComments returns null, an empty
        /// range is inserted and the builder is unchanged.
        /// </summary>
        private void AddAboveComment(Sequence.Builder<IComment> aboveComments)
            => aboveComments.InsertRange(0, CommentsFilter.GetAllComments()?[0] ?? Enumerable.Empty<IComment>());

        /// <summary>
        /// Matches the shape of the Parse entry methods: a token sequence in, a node out.
        /// </summary>
        private delegate IPy ParseNode(IEnumerable<Token> tokens);

        private enum IndentationMode
        {
            Indent, Dedent
        }

        /// <summary>
        /// Export makes this class discoverable through MEF composition as a LoaderProvider;
        /// ExcludeFromCodeCoverage keeps it out of coverage figures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(LoaderProvider))]
        private class Provider : LoaderProvider
        {
            /// <summary>
            /// With AllowDefault, composition leaves this null when no IPythonParserParams export
            /// exists, and that null is then passed to the parser.
            /// </summary>
            [Import(AllowDefault = true)]
            private IPythonParserParams pythonParserParams = null;

            protected override IEnumerable<string> SupportedExtensions
            {
                // The only extension reported is .py, yielded lazily by an iterator.
                get { yield return ".py"; }
            }

            /// <summary>
            /// A new parser is built on every call; the item name, host and file system arguments
            /// are not used.
            /// </summary>
            protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, Miberia.Common.IO.FileSystem fileSystem) => new PythonParser(pythonParserParams);
        }
    }
}
