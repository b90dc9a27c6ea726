/*
 * Recursive-descent rules of the Oracle parser for index compression, partial-index and
 * index-property syntax. Each method takes a token fragment, opens a cursor over it, and either
 * returns a built AST node or, in most methods, null when its rule does not match. Alternatives
 * are tried in a fixed order. Before each attempt the cursor is saved and a child fragment is
 * handed to the sub-rule; a failure rolls the cursor back, and between alternatives Reset(root)
 * returns it to where the method began. Single keywords are checked with MλMatch against a token
 * constant and reported through MλMatched or MλFailed. Higher rules compose the lower ones:
 * IndexProperties takes either a sequence of partitioned-index and attribute items or an INDEXTYPE
 * IS clause carrying an XML or domain index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Parser
{
    public partial class OraParser: SqlParser
    {
        /// <summary>
        /// Chooses between two compression forms: a lone NOCOMPRESS is tried first, then COMPRESS
        /// ADVANCED with HIGH or LOW. Exactly one argument of the created node is non-null, which
        /// tells which form matched; null comes back when neither matches.
        /// </summary>
        protected virtual OraAdvancedIndexCompression AdvancedIndexCompression(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Fragment<Token> fragment;
            // The cursor position is saved first so that a failed sub-rule can be rolled back
            // without disturbing the second attempt.
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraPrefixCompressionNoCompress prefixCompressionNoCompressValue = PrefixCompressionNoCompress( in fragment );
                if (MatcherOps.MλIsFail(prefixCompressionNoCompressValue))
                {
                    c.c.Rollback();
                }
                else {
                    // As in the other methods here that delegate to a sub-rule, a success is
                    // closed by Sync, Commit and SyncParent in this order before the node is
                    // returned.
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateAdvancedIndexCompression(prefixCompressionNoCompressValue, null);
                }
            }
            // Returns the cursor to the rule's starting index so the second alternative reads the
            // same first token as the first did.
            c.c.Reset( root );
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraCompressAdvanced compressAdvancedValue = CompressAdvanced( in fragment );
                if (MatcherOps.MλIsFail(compressAdvancedValue))
                {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    // The first argument is null here, marking the COMPRESS ADVANCED form.
                    return CreateAdvancedIndexCompression(null, compressAdvancedValue);
                }
            }
            c.c.Reset( root );
            // Null signals that no form of the compression clause was found at this position.
            return null;
        }

        /// <summary>
        /// Matches exactly one token, the NOCOMPRESS keyword; on a match that token goes into the
        /// node and nothing further is read.
        /// </summary>
        protected virtual OraPrefixCompressionNoCompress PrefixCompressionNoCompress(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token nocompressToken = null;
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                if( c.c.MoveNext() )
                {
                    if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._NOCOMPRESS, this, default(RObjectType) ) )
                    {
                        MλMatched(c.c.Value);
                        nocompressToken = c.c.Value;
                        c.c.SyncParent();
                        return CreatePrefixCompressionNoCompress(nocompressToken);
                    }
                    // The mismatched token is reported before the cursor is reset, so the failure
                    // is recorded even though the caller may go on to another alternative.
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses COMPRESS ADVANCED followed by HIGH or LOW. Both closing keywords are tested
        /// against the same third token: HIGH first, and if it is not HIGH the tryLow flag sends
        /// control to the LOW test below without advancing. For COMPRESS ADVANCED LOW, the HIGH
        /// check fails on LOW, tryLow becomes true, and the LOW check then succeeds on that same
        /// token.
        /// </summary>
        protected virtual OraCompressAdvanced CompressAdvanced(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token compressToken = null, advancedToken = null, lowHighToken = null;
            bool tryLow = false;
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                if( c.c.MoveNext() ) {
                    if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._COMPRESS, this, default(RObjectType) ) )
                    {
                        MλMatched(c.c.Value);
                        compressToken = c.c.Value;
                        if( c.c.MoveNext() ) {
                            // A missing ADVANCED leaves tryLow false, so COMPRESS followed by
                            // anything else fails the whole rule instead of reaching the LOW test.
                            if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._ADVANCED, this, default(RObjectType) ) )
                            {
                                MλMatched(c.c.Value);
                                advancedToken = c.c.Value;
                                // If no token follows ADVANCED, tryLow stays false and the rule
                                // fails at the reset below.
                                if( c.c.MoveNext() ) {
                                    // This saved position belongs to the HIGH/LOW choice and is
                                    // rolled back if LOW also fails.
                                    c.c.Save();
                                    if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._HIGH, this, default(RObjectType) ) )
                                    {
                                        MλMatched(c.c.Value);
                                        lowHighToken = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateCompressAdvanced(compressToken, advancedToken, lowHighToken);
                                    }
                                    MλFailed(c.c.Value);
                                    tryLow = true;
                                }
                            }
                            else MλFailed(c.c.Value);
                        }
                    }
                    else MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
                tryLow = true;
            }
            // After COMPRESS ADVANCED with a third token that is not HIGH, c.c.Value still holds
            // that token, which is why no MoveNext precedes the LOW test.
            if( tryLow )
            {
                if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._LOW, this, default(RObjectType) ) )
                {
                    MλMatched(c.c.Value);
                    lowHighToken = c.c.Value;
                    c.c.SyncParent();
                    return CreateCompressAdvanced(compressToken, advancedToken, lowHighToken);
                }
                MλFailed(c.c.Value);
                // LOW failed as well, so the saved choice point is dropped before the cursor goes
                // back to root.
                c.c.Rollback();
            }
            // The failure paths meet here, returning the cursor to where the rule started.
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses INDEXING followed by PARTIAL or FULL, with the same one-token choice as
        /// CompressAdvanced: PARTIAL is tested first, and FULL is tested against that same token
        /// when it is not PARTIAL. INDEXING with nothing after it, or a first token other than
        /// INDEXING, fails the rule.
        /// </summary>
        protected virtual OraPartialIndexClause PartialIndexClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token indexingToken = null, fullPartialToken = null;
            bool tryFull = false;
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                if( c.c.MoveNext() ) {
                    if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._INDEXING, this, default(RObjectType) ) )
                    {
                        MλMatched(c.c.Value);
                        indexingToken = c.c.Value;
                        if( c.c.MoveNext() ) {
                            c.c.Save();
                            // PARTIAL and FULL are named through the fully qualified ANSI SQL
                            // token set, unlike INDEXING.
                            if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._PARTIAL, this, default(RObjectType) ) )
                            {
                                MλMatched(c.c.Value);
                                fullPartialToken = c.c.Value;
                                c.c.SyncParent();
                                return CreatePartialIndexClause(indexingToken, fullPartialToken);
                            }
                            MλFailed(c.c.Value);
                            tryFull = true;
                        }
                    }
                    else MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
                tryFull = true;
            }
            if( tryFull )
            {
                if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._FULL, this, default(RObjectType) ) )
                {
                    MλMatched(c.c.Value);
                    fullPartialToken = c.c.Value;
                    c.c.SyncParent();
                    return CreatePartialIndexClause(indexingToken, fullPartialToken);
                }
                MλFailed(c.c.Value);
                c.c.Rollback();
            }
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Tries a property sequence first and an INDEXTYPE clause second, returning the sub-rule's
        /// node as it is rather than wrapping it. Because the sequence comes first, it decides any
        /// input that both rules could start on.
        /// </summary>
        protected virtual OraIndexProperties IndexProperties(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Fragment<Token> fragment;
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraIndexPropertySequence xMLIndexPropertiesValue = IndexPropertySequence( in fragment );
                if (MatcherOps.MλIsFail(xMLIndexPropertiesValue))
                {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return xMLIndexPropertiesValue;
                }
            }
            // Reset before the INDEXTYPE attempt so it starts from the rule's first token, not
            // from wherever the failed sequence stopped.
            c.c.Reset( root );
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraIndexType indexTypeValue = IndexType( in fragment );
                if (MatcherOps.MλIsFail(indexTypeValue))
                {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return indexTypeValue;
                }
            }
            c.c.Reset( root );
            return null;
        }

        /// <summary>
        /// Greedy repetition of IndexPropertySequenceItem: items are collected until the first
        /// failing attempt, which is rolled back so its tokens stay unread. At least one item is
        /// required; with none the rule resets and returns null. For three attributes followed by
        /// an unrelated token, the loop adds three items, count becomes 3, and the fourth attempt
        /// fails and ends the loop.
        /// </summary>
        protected virtual OraIndexPropertySequence IndexPropertySequence(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            bool matchedAny = false;
            int root = 0, count = 0;
            SqlClause contentValue = null;
            IList<SqlClause> items = null;
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                // items is still null at this point, so count starts at 0.
                count = ((((items == null) ? (0) : (items).Count)));
                while( true )
                {
                    c.c.Save();
                    {
                        var fragment = c.c.CreateFragment();
                        contentValue = IndexPropertySequenceItem( in fragment );
                    }
                    if (MatcherOps.MλIsFail(contentValue))
                    {
                        // Rolling back the failed attempt leaves the cursor just after the last
                        // committed item.
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    {
                        // items starts as null and is passed by ref, so the list can be created by
                        // the first addition.
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlClause, SqlClause>(ref items, contentValue);
                    }
                    matchedAny = true;
                    // count tracks the size after the last committed item and is the length handed
                    // to SetLength below.
                    count = ((((items == null) ? (0) : (items).Count)));
                }
                // matchedAny stays false when the very first item fails, which sends control to
                // the reset and null return.
                if (matchedAny)
                {
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(items, count);
                    c.c.SyncParent();
                    return CreateIndexPropertySequence(items);
                }
            }
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Three alternatives in fixed order: a global partitioned index, a local partitioned
        /// index, then a general index attribute item. The first that matches wins, so reordering
        /// them changes which node is produced when more than one could match the same tokens.
        /// </summary>
        protected virtual SqlClause IndexPropertySequenceItem(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Fragment<Token> fragment;
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraGlobalPartitionedIndex globalPartitionedIndexValue = GlobalPartitionedIndex( in fragment );
                if (MatcherOps.MλIsFail(globalPartitionedIndexValue))
                {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return globalPartitionedIndexValue;
                }
            }
            c.c.Reset( root );
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraLocalPartitionedIndex localPartitionedIndexValue = LocalPartitionedIndex( in fragment );
                if (MatcherOps.MλIsFail(localPartitionedIndexValue))
                {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return localPartitionedIndexValue;
                }
            }
            // Reset before the last alternative so the attribute rule sees the same starting token
            // as the two partitioned-index rules.
            c.c.Reset( root );
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlClause indexAttributeItemValue = IndexAttributeItem( in fragment );
                if (MatcherOps.MλIsFail(indexAttributeItemValue))
                {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return indexAttributeItemValue;
                }
            }
            c.c.Reset( root );
            return null;
        }

        /// <summary>
        /// Both alternatives begin with INDEXTYPE IS; the first expects an XML index clause after
        /// them and the second a domain index clause. When the first fails, the cursor is reset to
        /// root and INDEXTYPE IS is read again into separate token variables, so nothing from the
        /// first attempt leaks into the node built by the second.
        /// </summary>
        protected virtual OraIndexType IndexType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Fragment<Token> fragment;
            Token indextypeToken = null, isToken = null;
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                if( c.c.MoveNext() ) {
                    if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._INDEXTYPE, this, default(RObjectType) ) )
                    {
                        MλMatched(c.c.Value);
                        indextypeToken = c.c.Value;
                        if( c.c.MoveNext() ) {
                            if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType) ) )
                            {
                                MλMatched(c.c.Value);
                                isToken = c.c.Value;
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                // The save before this call lets a failed XML index clause be
                                // rolled back, after which control falls through to the reset and
                                // the domain-index attempt.
                                OraXMLIndexClause xmlIndexValue = XMLIndexClause( in fragment );
                                if (MatcherOps.MλIsFail(xmlIndexValue))
                                {
                                    c.c.Rollback();
                                }
                                else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateIndexType(indextypeToken, isToken, xmlIndexValue);
                                }
                            }
                            else MλFailed(c.c.Value);
                        }
                    }
                    else MλFailed(c.c.Value);
                }
            }
            c.c.Reset( root );
            Token indextypeToken1 = null, isToken1 = null;
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                if( c.c.MoveNext() ) {
                    if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._INDEXTYPE, this, default(RObjectType) ) )
                    {
                        MλMatched(c.c.Value);
                        indextypeToken1 = c.c.Value;
                        if( c.c.MoveNext() ) {
                            if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType) ) )
                            {
                                MλMatched(c.c.Value);
                                isToken1 = c.c.Value;
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                OraDomainIndexClause domainIndexValue = DomainIndexClause( in fragment );
                                if (MatcherOps.MλIsFail(domainIndexValue))
                                {
                                    c.c.Rollback();
                                }
                                else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateIndexType(indextypeToken1, isToken1, domainIndexValue);
                                }
                            }
                            else MλFailed(c.c.Value);
                        }
                    }
                    else MλFailed(c.c.Value);
                }
            }
            c.c.Reset( root );
            return null;
        }

        /// <summary>
        /// Parses an optional XDB-dot prefix, the required XMLINDEX keyword, then up to three
        /// optional clauses. The prefix is tried first; if the keyword does not follow it, the
        /// cursor is restored to the start and the keyword is tried again as the first token with
        /// the prefix tokens cleared. On input starting with XMLINDEX, the XDB test fails,
        /// readyForKeyword stays false, the loop restores and then matches XMLINDEX on its second
        /// pass.
        /// </summary>
        protected virtual OraXMLIndexClause XMLIndexClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Fragment<Token> fragment;
            Token dotToken = null, xdbToken = null, xmlIndexToken = null;
            OraLocalXMLIndexClause localXMLIndexClause = null;
            OraParallelClause parallelClause = null;
            OraXMLIndexParameterClause xmlIndexParametersClause = null;
            if( s.MλAlloc( ref c ) )
            {
                root = c.c.RootIndex;
                c.c.Save();
                bool prefixDropped = false;
                bool readyForKeyword = false;
                // With no token at all, the method goes straight to the prefix-less pass, whose
                // MoveNext also fails, so null is returned.
                if( !c.c.MoveNext() ) {
                    prefixDropped = true;
                    readyForKeyword = true;
                }
                else if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._XDB, this, default(RObjectType) ) )
                {
                    MλMatched(c.c.Value);
                    xdbToken = c.c.Value;
                    if( c.c.MoveNext() ) {
                        if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType) ) )
                        {
                            MλMatched(c.c.Value);
                            dotToken = c.c.Value;
                            readyForKeyword = true;
                        }
                        else MλFailed(c.c.Value);
                    }
                }
                else MλFailed(c.c.Value);
                // The loop runs at most twice: once after the prefix and once without it, because
                // prefixDropped makes the second failure final.
                while( true )
                {
                    // readyForKeyword is false when the first token was not XDB or XDB was not
                    // followed by a dot; the keyword test is then skipped and control goes
                    // straight to the restore.
                    if( readyForKeyword && c.c.MoveNext() ) {
                        if( c.c.Value != null && c.c.Value.MλMatch<RObjectType>( Tokens._XMLINDEX, this, default(RObjectType) ) )
                        {
                            MλMatched(c.c.Value);
                            xmlIndexToken = c.c.Value;
                            break;
                        }
                        MλFailed(c.c.Value);
                    }
                    if( prefixDropped )
                    {
                        // Both passes failed, so the start-of-rule save is dropped and the cursor
                        // returns to root before reporting no match.
                        c.c.Rollback();
                        c.c.Reset(root);
                        return null;
                    }
                    // Back to the position saved at the start, so the next MoveNext rereads the
                    // first token as a possible XMLINDEX.
                    c.c.Restore();
                    prefixDropped = true;
                    readyForKeyword = true;
                    dotToken = null;
                    xdbToken = null;
                }
                // Each of the three clauses is optional and tried once in this order: local,
                // parallel, parameters. A failure rolls back and restores so the next clause
                // starts at the same token, while a success commits its tokens and stores the
                // node.
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraLocalXMLIndexClause localXMLIndexClauseValue = LocalXMLIndexClause( in fragment );
                if (MatcherOps.MλIsFail(localXMLIndexClauseValue))
                {
                    c.c.Rollback();
                    c.c.Restore();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    localXMLIndexClause = localXMLIndexClauseValue;
                }
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraParallelClause parallelClauseValue = ParallelClause( in fragment );
                if (MatcherOps.MλIsFail(parallelClauseValue))
                {
                    c.c.Rollback();
                    c.c.Restore();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    parallelClause = parallelClauseValue;
                }
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraXMLIndexParameterClause xmlIndexParametersClauseValue = XMLIndexParametersClause( in fragment );
                if (MatcherOps.MλIsFail(xmlIndexParametersClauseValue))
                {
                    c.c.Rollback();
                    c.c.Restore();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    xmlIndexParametersClause = xmlIndexParametersClauseValue;
                }
            }
            else
            {
                c.c.Restore();
            }
            c.c.SyncParent();
            // Any optional clause not found is passed as null, and the XDB and dot tokens are null
            // when the prefix was dropped.
            return CreateOraXMLIndexClause(xdbToken, dotToken, xmlIndexToken, localXMLIndexClause, parallelClause, xmlIndexParametersClause);
        }
    }
}
