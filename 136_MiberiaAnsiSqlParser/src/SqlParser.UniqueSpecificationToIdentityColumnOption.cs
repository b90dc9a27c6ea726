/*
 * Rule methods of a recursive-descent SQL parser that match table-constraint keywords, column
 * definitions, parenthesized boolean expressions and an identity column option from a token
 * stream. Each method allocates a cursor over its input fragment, tries its alternatives in order
 * and builds an AST node through a Create factory. Sub-rules run on child fragments bracketed by
 * Save, then either Rollback on failure or Sync and Commit on success. A matched rule calls
 * SyncParent before returning its node. A failed rule calls Reset to its root index and returns
 * null.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Matches either a lone UNIQUE keyword or a PRIMARY KEY pair, in that order of preference,
        /// and returns the node for the first alternative that succeeds. The SqlPrimaryKey result
        /// is returned directly as the SqlUniqueSpecification, so it must be assignable to that
        /// type. Null means neither alternative matched.
        /// </summary>
        protected virtual SqlUniqueSpecification UniqueSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token uniqueToken;
            // First alternative: exactly one token, which must be UNIQUE.
            if (s.MλAlloc(out cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._UNIQUE, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        uniqueToken = cursor.c.Value;
                        // SyncParent hands the position after UNIQUE back to the caller's fragment
                        // before the node is built.
                        cursor.c.SyncParent();
                        return CreateUniqueSpecification(uniqueToken);
                    }
                }
            }
            // Rewinds to the root so the PRIMARY KEY alternative starts at the same token the
            // UNIQUE test looked at.
            cursor.c.Reset(root);

            SqlPrimaryKey primaryKey = null;
            if (s.MλAlloc(out cursor))
            {
                root = cursor.c.RootIndex;
                // Checkpoint so a failed PrimaryKey attempt can be rolled back without leaving the
                // cursor partway through.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                primaryKey = PrimaryKey(in fragment);
                // A failed PrimaryKey result undoes the attempt. Control then falls to the final
                // reset and null.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(primaryKey))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // Sync moves this cursor to where the child fragment stopped, and Commit drops
                    // the checkpoint taken before the call.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return primaryKey;
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Needs PRIMARY immediately followed by KEY. For example, with the input PRIMARY followed
        /// by a left parenthesis, PRIMARY matches, the KEY test fails, and the cursor is reset so
        /// that neither token counts as consumed.
        /// </summary>
        protected virtual SqlPrimaryKey PrimaryKey(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token primaryToken;
            Token keyToken;
            if (s.MλAlloc(out cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._PRIMARY, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        primaryToken = cursor.c.Value;
                        // The second keyword is read only after the first one matched. Running out
                        // of tokens here also ends in the reset below.
                        if (cursor.c.MoveNext())
                        {
                            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._KEY, this, default(RObjectType))))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                keyToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreatePrimaryKeySpecification(primaryToken, keyToken);
                            }
                        }
                    }
                }
            }
            // Reached on every failure path, including an input with no tokens, so the caller
            // always gets its fragment back at the root position.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// The flag picks between two grammars. When it is false, a definition is a name, an
        /// optional type and any number of options. When it is true, the definition must also be
        /// followed by a comma or a right parenthesis. Only the branch whose flag test matches does
        /// any token work. The other branch records a failed match and is skipped.
        /// </summary>
        protected virtual SqlColumnDefinition ColumnDefinition(in Fragment<Token> s, bool isInCreateTableElementSequence)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;
            SqlName columnName = null;
            SqlDataType dataType = null;
            IList<ISqlColumnDefinitionOption> options = null;
            int count;
            // Snapshot of the type used when the optional Type attempt is abandoned. At this point
            // it is always null.
            SqlDataType savedType = dataType;
            // Standalone form, used when the definition is not inside a create-table element list.
            if (!MatchOps.MλMatch(isInCreateTableElementSequence, false, this, default(RStructType)))
            {
                MatchOps.MλFailed(this, isInCreateTableElementSequence);
            }
            else
            {
                MatchOps.MλMatched(this, isInCreateTableElementSequence);
                bool nameFailed = false;
                if (s.MλAlloc(out cursor))
                {
                    root = cursor.c.RootIndex;
                    // A column name is required. Its attempt is checkpointed so a failure can be
                    // undone.
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlName name = Name(in fragment);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                        nameFailed = true;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        columnName = name;
                        // Two checkpoints are taken here. The inner one is undone by Rollback if
                        // Type fails. The outer one, taken right after the name, is then returned
                        // to by Restore.
                        cursor.c.Save();
                        savedType = dataType;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlDataType type = Type(in fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(type))
                        {
                            // No type: the cursor goes back to just after the name and dataType
                            // stays null, so options are parsed from there.
                            cursor.c.Rollback();
                            cursor.c.Restore();
                            dataType = savedType;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            dataType = type;
                        }
                    }
                }
                else
                {
                    cursor.c.Restore();
                    dataType = savedType;
                }
                // Without a name the cursor is reset. Control then falls into the list-element
                // branch, whose flag test fails for false, so the method returns null.
                if (nameFailed)
                {
                    cursor.c.Reset(root);
                }
                else
                {
                    count = options == null ? 0 : options.Count;
                    // Zero or more options, each tried in its own checkpoint. The first option
                    // that fails is rolled back and ends the loop, leaving the cursor after the
                    // last good option.
                    while (true)
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        ISqlColumnDefinitionOption option = ColumnDefinitionOption(in fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // options is passed by ref and is never assigned otherwise, so it reaches
                        // CreateColumnDefinition as null when no option matched.
                        MatcherOps.AddBinding(ref options, option);
                        count = options == null ? 0 : options.Count;
                    }
                    // count is re-read after every AddBinding, so SetLength receives the number of
                    // options actually bound.
                    MatcherOps.SetLength(options, count);
                    cursor.c.SyncParent();
                    // dataType may be null here if the type was omitted.
                    return CreateColumnDefinition(columnName, dataType, options);
                }
            }

            int elementRoot = 0;
            SqlName elementName = null;
            SqlDataType elementType = null;
            Slice<Token> optionsSlice;
            optionsSlice = default;
            IList<ISqlColumnDefinitionOption> elementOptions = null;
            Token separator = null;
            int elementCount;
            int sliceStart;
            SqlDataType savedElementType = elementType;
            // List-element form: the same name, type and options sequence, which must be followed
            // by a separator token.
            if (!MatchOps.MλMatch(isInCreateTableElementSequence, true, this, default(RStructType)))
            {
                MatchOps.MλFailed(this, isInCreateTableElementSequence);
            }
            else
            {
                MatchOps.MλMatched(this, isInCreateTableElementSequence);
                bool nameFailed = false;
                // Set only when Type succeeded. It tells the retry loop that the first pass may
                // parse options after the type.
                bool parseOptions = false;
                if (s.MλAlloc(out cursor))
                {
                    elementRoot = cursor.c.RootIndex;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlName name = Name(in fragment);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                        nameFailed = true;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        elementName = name;
                        // Outer checkpoint right after the name. Restore returns here if the
                        // column is re-read without a type.
                        cursor.c.Save();
                        savedElementType = elementType;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlDataType type = Type(in fragment);
                        // Only the inner checkpoint is undone here. parseOptions stays false, so
                        // the loop below starts in the no-type reading.
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(type))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            elementType = type;
                            parseOptions = true;
                        }
                    }
                }
                else
                {
                    MλFailed(separator);
                }
                // At most two readings are tried: first with the parsed type, then with no type
                // and options read directly after the name. A reading succeeds only if a comma or
                // right parenthesis follows its options. If a typed reading has no such separator,
                // the loop restores to just after the name and retries without the type. If the
                // untyped reading also fails, it rolls back and exits.
                if (!nameFailed)
                {
                    bool retried = false;
                    while (true)
                    {
                        if (!parseOptions)
                        {
                            // A second missing separator ends the search.
                            if (retried)
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            retried = true;
                            // Switches to the untyped reading. The type and any options bound by
                            // the earlier pass are discarded before re-parsing.
                            cursor.c.Restore();
                            elementType = savedElementType;
                            elementOptions = null;
                        }
                        parseOptions = false;
                        // sliceStart is one past the root index at the start of this options run.
                        // Each accepted option refreshes optionsSlice to cover the tokens from
                        // there.
                        sliceStart = cursor.c.RootIndex + 1;
                        elementCount = elementOptions == null ? 0 : elementOptions.Count;
                        // Options are collected greedily, with the same checkpoint discipline as
                        // the standalone form.
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            ISqlColumnDefinitionOption option = ColumnDefinitionOption(in fragment);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding(ref elementOptions, option);
                            cursor.c.CreateSlice(sliceStart, out optionsSlice);
                            elementCount = elementOptions == null ? 0 : elementOptions.Count;
                        }
                        MatcherOps.SetLength(elementOptions, elementCount);
                        // The token at relative offset 1 decides whether this reading ends a list
                        // element.
                        if (MatcherOps.GetRelativeItem(ref cursor.c, 1, ref separator))
                        {
                            // A comma means more elements follow. The definition is returned with
                            // whichever type and options this reading produced.
                            if (separator != null && separator.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                            {
                                MλMatched(separator);
                                cursor.c.SyncParent();
                                return CreateColumnDefinition(elementName, elementType, elementOptions);
                            }
                            MλFailed(separator);
                            // A right parenthesis means this is the last element of the list.
                            if (separator != null && separator.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                            {
                                MλMatched(separator);
                                cursor.c.SyncParent();
                                return CreateColumnDefinition(elementName, elementType, elementOptions);
                            }
                            // Neither separator matched, so the outer loop goes round again: it
                            // either retries without the type or gives up.
                            MλFailed(separator);
                        }
                    }
                }
                // Both readings failed, or the name failed, so the cursor is rewound to the
                // element's root.
                cursor.c.Reset(elementRoot);
            }
            return null;
        }

        /// <summary>
        /// Matches a left parenthesis, one Expression and a right parenthesis, in that order. The
        /// opening and closing tokens are kept for the node. Any missing piece resets the cursor
        /// and returns null.
        /// </summary>
        protected virtual SqlParenthesizedBooleanValueExpression ParenthesizedBooleanValueExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token openToken;
            SqlExpr parsedExpression;
            SqlExpr expression;
            Token closeToken;
            if (s.MλAlloc(out cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        openToken = cursor.c.Value;
                        // The inner expression is parsed on a child fragment so that a failure can
                        // be rolled back before the reset.
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        parsedExpression = Expression(in fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedExpression))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            expression = parsedExpression;
                            // The closing parenthesis must come directly after the tokens the
                            // expression consumed.
                            if (cursor.c.MoveNext())
                            {
                                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    closeToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateParenthesizedBooleanValueExpression(openToken, expression, closeToken);
                                }
                            }
                        }
                    }
                }
            }
            // Shared failure exit for a missing left parenthesis, a failed expression or a missing
            // right parenthesis.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Same two-form grammar and retry order as the two-argument overload. The only difference
        /// is that invalidColumnNames is forwarded to Name, so whether a name is accepted can
        /// depend on that set.
        /// </summary>
        protected virtual SqlColumnDefinition ColumnDefinition(in Fragment<Token> s, bool isInCreateTableElementSequence, HashSet<int> invalidColumnNames)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;
            SqlName columnName = null;
            SqlDataType dataType = null;
            IList<ISqlColumnDefinitionOption> options = null;
            int count;
            SqlDataType savedType = dataType;
            if (!MatchOps.MλMatch(isInCreateTableElementSequence, false, this, default(RStructType)))
            {
                MatchOps.MλFailed(this, isInCreateTableElementSequence);
            }
            else
            {
                MatchOps.MλMatched(this, isInCreateTableElementSequence);
                bool nameFailed = false;
                if (s.MλAlloc(out cursor))
                {
                    root = cursor.c.RootIndex;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // The set is forwarded to Name unchanged. This method neither reads nor
                    // changes it.
                    SqlName name = Name(in fragment, invalidColumnNames);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                        nameFailed = true;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        columnName = name;
                        cursor.c.Save();
                        savedType = dataType;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlDataType type = Type(in fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(type))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                            dataType = savedType;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            dataType = type;
                        }
                    }
                }
                else
                {
                    cursor.c.Restore();
                    dataType = savedType;
                }
                // A rejected name resets the cursor. Control then reaches the list-element branch,
                // which fails for a false flag and returns null.
                if (nameFailed)
                {
                    cursor.c.Reset(root);
                }
                else
                {
                    count = options == null ? 0 : options.Count;
                    while (true)
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        ISqlColumnDefinitionOption option = ColumnDefinitionOption(in fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        MatcherOps.AddBinding(ref options, option);
                        count = options == null ? 0 : options.Count;
                    }
                    MatcherOps.SetLength(options, count);
                    cursor.c.SyncParent();
                    // Standalone result: the name, an optional type and an options list that is
                    // null when none matched.
                    return CreateColumnDefinition(columnName, dataType, options);
                }
            }

            int elementRoot = 0;
            SqlName elementName = null;
            SqlDataType elementType = null;
            Slice<Token> optionsSlice;
            optionsSlice = default;
            IList<ISqlColumnDefinitionOption> elementOptions = null;
            Token separator = null;
            int elementCount;
            int sliceStart;
            SqlDataType savedElementType = elementType;
            if (!MatchOps.MλMatch(isInCreateTableElementSequence, true, this, default(RStructType)))
            {
                MatchOps.MλFailed(this, isInCreateTableElementSequence);
            }
            else
            {
                MatchOps.MλMatched(this, isInCreateTableElementSequence);
                bool nameFailed = false;
                bool parseOptions = false;
                if (s.MλAlloc(out cursor))
                {
                    elementRoot = cursor.c.RootIndex;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // The name in the list-element form is also checked against the set.
                    SqlName name = Name(in fragment, invalidColumnNames);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                        nameFailed = true;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        elementName = name;
                        cursor.c.Save();
                        savedElementType = elementType;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlDataType type = Type(in fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(type))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            elementType = type;
                            parseOptions = true;
                        }
                    }
                }
                else
                {
                    MλFailed(separator);
                }
                if (!nameFailed)
                {
                    bool retried = false;
                    // Gives up after two readings, as in the other overload. For example, tokens
                    // that first parse as a type but are not followed by a comma or right
                    // parenthesis are re-read as options directly after the name.
                    while (true)
                    {
                        if (!parseOptions)
                        {
                            if (retried)
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            retried = true;
                            cursor.c.Restore();
                            elementType = savedElementType;
                            elementOptions = null;
                        }
                        parseOptions = false;
                        sliceStart = cursor.c.RootIndex + 1;
                        elementCount = elementOptions == null ? 0 : elementOptions.Count;
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            ISqlColumnDefinitionOption option = ColumnDefinitionOption(in fragment);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding(ref elementOptions, option);
                            cursor.c.CreateSlice(sliceStart, out optionsSlice);
                            elementCount = elementOptions == null ? 0 : elementOptions.Count;
                        }
                        MatcherOps.SetLength(elementOptions, elementCount);
                        // Separator check that ends a list element. Only a comma or a right
                        // parenthesis is accepted.
                        if (MatcherOps.GetRelativeItem(ref cursor.c, 1, ref separator))
                        {
                            if (separator != null && separator.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                            {
                                MλMatched(separator);
                                cursor.c.SyncParent();
                                return CreateColumnDefinition(elementName, elementType, elementOptions);
                            }
                            MλFailed(separator);
                            if (separator != null && separator.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                            {
                                MλMatched(separator);
                                cursor.c.SyncParent();
                                return CreateColumnDefinition(elementName, elementType, elementOptions);
                            }
                            MλFailed(separator);
                        }
                    }
                }
                // Rewinds to the element's root after both readings fail.
                cursor.c.Reset(elementRoot);
            }
            return null;
        }

        /// <summary>
        /// Requires the IDENTITY keyword and then tries an optional parenthesized seed. Null is
        /// returned only when there is no token or the first token is not IDENTITY. Once IDENTITY
        /// matches, an option node is always built, with a null seed if no parenthesized expression
        /// follows.
        /// </summary>
        protected virtual SqlIdentityColumnOption IdentityColumnOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token identityToken = null;
            SqlExpr seedExpression;
            SqlParenthesizedExpr seed = null;
            SqlParenthesizedExpr savedSeed = seed;
            if (s.MλAlloc(out cursor))
            {
                root = cursor.c.RootIndex;
                // An empty fragment cannot hold IDENTITY, so the method resets and returns null.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._IDENTITY, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                identityToken = cursor.c.Value;
                // The outer checkpoint marks the position just after IDENTITY and is returned to
                // when no seed is kept. The inner checkpoint guards the
                // ParenthesizedValueExpression attempt.
                cursor.c.Save();
                savedSeed = seed;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                seedExpression = ParenthesizedValueExpression(in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(seedExpression))
                {
                    // Undoes only the inner checkpoint. Control then falls to the Restore below.
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // The parsed expression is kept as the seed only if it is a
                    // SqlParenthesizedExpr. Any other result type falls through to the seedless
                    // path.
                    SqlParenthesizedExpr parenthesized = seedExpression as SqlParenthesizedExpr;
                    if (parenthesized != null)
                    {
                        seed = parenthesized;
                        cursor.c.SyncParent();
                        return CreateIdentityColumnOption(identityToken, seed);
                    }
                }
            }
            // Seedless path. For example, with IDENTITY followed by NOT, the seed attempt fails,
            // the cursor returns to just after IDENTITY, and the option is created with a null
            // seed.
            cursor.c.Restore();
            seed = savedSeed;
            cursor.c.SyncParent();
            return CreateIdentityColumnOption(identityToken, seed);
        }
    }
}
