// The rule helpers the hand-written Vertica rules call (VtParser.TableOptionsAndColumnDefinitionOptions.cs: MλMatched/MλMatchedAndSaveContext
// with the matched token as out value; VtParser.TableStartFetchAndAlterTableSet.cs: MOptional, MOrOptional, MAnyTimes, MTest, MIsFail on a
// fragment cursor the rule holds in a using block) are not in the first commit. Written from those
// rules on the framework's cursor and separated-list parsing.
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Token = Zenletia.Parsers.Coco.Token;

namespace Miberia.Vt.Sql.Parser
{
    internal static class RuleResultExtensions
    {
        /// <summary>The outcome of a token test, as it is.</summary>
        public static bool MTest(this bool matched) => matched;

        /// <summary>True when a rule result stands for a failed match (null).</summary>
        public static bool MIsFail<T>(this T result) => result is null;
    }

    public partial class VtParser
    {
        /// <summary>
        /// Tests <paramref name="token"/> against the kind <paramref name="kind"/>: on a match it is noted
        /// as matched and handed out in <paramref name="matched"/>; otherwise it is noted as failed and
        /// <paramref name="matched"/> is null.
        /// </summary>
        protected bool MλMatched(Token token, int kind, out Token matched)
        {
            if (token != null && MatchToken(token, kind))
            {
                MλMatched(token);
                matched = token;
                return true;
            }
            MλFailed(token);
            matched = null;
            return false;
        }

        /// <summary>
        /// As <see cref="MλMatched(Token, int, out Token)"/>; on a match the position after the token is
        /// also saved in <paramref name="context"/>, so the rule can Restore to it later.
        /// </summary>
        protected bool MλMatchedAndSaveContext(Token token, int kind, out Token matched, ref CursorForFragment<Token> context)
        {
            if (!MλMatched(token, kind, out matched))
                return false;
            context.Save();
            return true;
        }

        /// <summary>
        /// Tries <paramref name="rule"/> at the position of <paramref name="cursor"/>: on success the cursor
        /// moves past what it read; on failure the cursor stays and the result is null.
        /// </summary>
        protected T MOptional<T>(FragmentCursor<Token> cursor, Func<Fragment<Token>, T> rule)
        {
            cursor.Save();
            var result = rule(cursor.CreateFragment());
            if (result is null)
            {
                cursor.Rollback();
            }
            else
            {
                cursor.Sync();
                cursor.Commit();
            }
            return result;
        }

        /// <summary>
        /// An optional token of kind <paramref name="kind"/> or <paramref name="orKind"/> at the position of
        /// <paramref name="cursor"/> (the form <c>MλMatch(kind, this).MOrOptional(orKind, this)</c>): when the
        /// next token is one of them the cursor moves past it and it is handed out; otherwise the cursor
        /// stays and <paramref name="matched"/> is null. Always true (the part is optional).
        /// </summary>
        protected bool MOrOptional(FragmentCursor<Token> cursor, int kind, int orKind, out Token matched)
        {
            int start = cursor.RootIndex;
            if (cursor.MoveNext() && cursor.Value != null && (MatchToken(cursor.Value, kind) || MatchToken(cursor.Value, orKind)))
            {
                MλMatched(cursor.Value);
                matched = cursor.Value;
                return true;
            }
            if (cursor.Value != null)
                MλFailed(cursor.Value);
            cursor.Reset(start);
            matched = null;
            return true;
        }

        /// <summary>
        /// Reads a list of <paramref name="element"/>s separated by <paramref name="separator"/> tokens at the
        /// position of <paramref name="cursor"/> (at least one when <paramref name="requireFirst"/>); an
        /// element that does not parse is recovered with <paramref name="recovery"/> into an error node
        /// made by <paramref name="factory"/>. The cursor moves past the list; when the list is not there
        /// it stays and both lists are empty.
        /// </summary>
        protected (IList<TItem> tableElements, IList<Token> commas) MAnyTimes<TItem, TError>(FragmentCursor<Token> cursor,
            Func<Fragment<Token>, TItem> element, int separator, RecoverySetup recovery, Factory<TError> factory, bool requireFirst = false)
            where TError : class, TItem
        {
            IList<TItem> items = new List<TItem>();
            IList<Token> separators = new List<Token>();
            cursor.Save();
            var fragment = cursor.CreateFragment();
            if (Seq<TItem, VtParser, TError>(this, in fragment, (p, f) => element(f), separator, recovery, factory, ref items, ref separators, false, requireFirst ? 1 : 0, int.MaxValue) == true)
            {
                cursor.Sync();
                cursor.Commit();
            }
            else
            {
                cursor.Rollback();
            }
            return (items, separators);
        }
    }
}
