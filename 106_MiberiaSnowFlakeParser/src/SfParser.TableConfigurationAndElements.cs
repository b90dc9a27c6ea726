/*
 * Parses the table-configuration and table-header pieces of a CREATE TABLE statement for this SQL
 * dialect, plus a table-element form that is tried before the inherited ones. Every rule method
 * follows the same pattern: it opens a cursor on the incoming token fragment with MλAlloc,
 * remembers the root index in start, and advances token by token, testing each one with MλMatch
 * and reporting it through MλMatched or MλFailed. Sub-rules such as Name, OrReplace, TableScope or
 * IfNotExists run on c.c.CreateFragment() between Save and either Rollback or Sync plus Commit.
 * Each successful return calls SyncParent before building its node, and each null return resets
 * the cursor to start first. A uint choice bitmask records which alternatives or optional parts
 * have already been tried, so backtracking never repeats one.
 */
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.SnowFlake.Parser;
public partial class SfParser : SqlParser
{

    /// <summary>
    /// Matches REFRESH_MODE = followed by one of AUTO, FULL or INCREMENTAL and returns the setting
    /// node, or null with the cursor reset to start. All three mode alternatives test the same
    /// current token without advancing, so the order only decides which match is reported first.
    /// </summary>
    private SfSimpleDdlConfigurationElement RefreshModeConfigurationElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint choice = 0;
        int start = 0;
        global::Zenletia.Parsers.Coco.Token? keyword = null;
        global::Zenletia.Parsers.Coco.Token? equalsSign = null;
        global::Zenletia.Parsers.Coco.Token? mode = null;
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            // A missing REFRESH_MODE keyword fails the rule straight away, because there is no
            // other alternative for the keyword.
            if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._REFRESH_MODE, this, default(RObjectType)) ?? false))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            keyword = c.c.Value;
            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ?? false))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            equalsSign = c.c.Value;
            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            // Save marks the mode token position, and the bits are cleared so that FULL (bit 1)
            // and INCREMENTAL (bit 2) are both still open after AUTO is tried.
            c.c.Save();
            choice &= ~2u;
            choice &= ~1u;
            // AUTO is the first alternative and needs no bit, because it is tested exactly once on
            // this path.
            if (c.c.Value?.MλMatch<RObjectType>(Tokens._AUTO, this, default(RObjectType)) ?? false)
            {
                MλMatched(c.c.Value);
                mode = c.c.Value;
                c.c.SyncParent();
                return CreateRefreshModeSetting(keyword, equalsSign, mode);
            }
            MλFailed(c.c.Value);
        }
        else
        {
            c.c.Restore();
        }
        // For example, with REFRESH_MODE = INCREMENTAL the AUTO test fails, this FULL test fails
        // and sets bit 1, and the INCREMENTAL test below matches.
        if ((choice & 1u) == 0u)
        {
            choice |= 1u;
            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FULL, this, default(RObjectType)) ?? false)
            {
                MλMatched(c.c.Value);
                mode = c.c.Value;
                c.c.SyncParent();
                return CreateRefreshModeSetting(keyword, equalsSign, mode);
            }
            MλFailed(c.c.Value);
        }
        if ((choice & 2u) == 0u)
        {
            choice |= 2u;
            if (c.c.Value?.MλMatch<RObjectType>(Tokens._INCREMENTAL, this, default(RObjectType)) ?? false)
            {
                MλMatched(c.c.Value);
                mode = c.c.Value;
                c.c.SyncParent();
                return CreateRefreshModeSetting(keyword, equalsSign, mode);
            }
            MλFailed(c.c.Value);
        }
        // Reached only when no mode keyword matched, so the saved point is dropped and the whole
        // rule reports failure.
        c.c.Rollback();
        c.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches one of CATALOG, EXTERNAL_VOLUME, BASE_LOCATION or CATALOG_SYNC, then =, then a
    /// string constant, and returns a string-property node built from those three tokens. A keyword
    /// that matches but is not followed by = and a string does not end the rule; the next keyword
    /// is then tried on the same token.
    /// </summary>
    private SfSimpleDdlConfigurationElement IcebergStringPropertyElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint choice = 0;
        int start = 0;
        global::Zenletia.Parsers.Coco.Token? property = null;
        global::Zenletia.Parsers.Coco.Token? equalsSign = null;
        global::Zenletia.Parsers.Coco.Token? value = null;
        // Set when the current token matched one of the property keywords, telling the loop to go
        // on and parse = and the string value.
        bool propertyMatched = false;
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            // Save records the property-keyword position that Restore returns to. Bits 1, 2 and 4
            // stand for EXTERNAL_VOLUME, BASE_LOCATION and CATALOG_SYNC, and CATALOG is tried
            // first without a bit.
            c.c.Save();
            choice &= ~4u;
            choice &= ~2u;
            choice &= ~1u;
            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CATALOG, this, default(RObjectType)) ?? false)
            {
                MλMatched(c.c.Value);
                propertyMatched = true;
            }
            else
            {
                MλFailed(c.c.Value);
            }
        }
        else
        {
            c.c.Restore();
        }
        // Each pass either finishes the = and string tail for the keyword just matched, or tries
        // the next untried keyword. For example, BASE_LOCATION = 'x' fails CATALOG and
        // EXTERNAL_VOLUME, then matches BASE_LOCATION and continues into the tail on the next
        // pass.
        while (true)
        {
            if (propertyMatched)
            {
                // The property token is taken from the current position, which is still the
                // keyword because the keyword tests do not advance the cursor.
                property = c.c.Value;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ?? false)
                    {
                        MλMatched(c.c.Value);
                        equalsSign = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType)) ?? false)
                            {
                                MλMatched(c.c.Value);
                                value = c.c.Value;
                                c.c.SyncParent();
                                return CreateIcebergStringProperty(property, equalsSign, value);
                            }
                            MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                // The tail failed after a keyword matched, for example CATALOG = 5 where the value
                // is not a string. Restore goes back to the keyword token so the remaining
                // keywords are tested against it.
                c.c.Restore();
            }
            // Cleared so that a later pass does not re-run the tail unless a new keyword matches.
            propertyMatched = false;
            if ((choice & 1u) == 0u)
            {
                choice |= 1u;
                if (c.c.Value?.MλMatch<RObjectType>(Tokens._EXTERNAL_VOLUME, this, default(RObjectType)) ?? false)
                {
                    MλMatched(c.c.Value);
                    propertyMatched = true;
                    continue;
                }
                MλFailed(c.c.Value);
            }
            if ((choice & 2u) == 0u)
            {
                choice |= 2u;
                if (c.c.Value?.MλMatch<RObjectType>(Tokens._BASE_LOCATION, this, default(RObjectType)) ?? false)
                {
                    MλMatched(c.c.Value);
                    propertyMatched = true;
                    continue;
                }
                MλFailed(c.c.Value);
            }
            if ((choice & 4u) == 0u)
            {
                choice |= 4u;
                if (c.c.Value?.MλMatch<RObjectType>(Tokens._CATALOG_SYNC, this, default(RObjectType)) ?? false)
                {
                    MλMatched(c.c.Value);
                    propertyMatched = true;
                    continue;
                }
                MλFailed(c.c.Value);
            }
            // Once every bit is set and nothing matched, the loop ends and the rule fails. The
            // bits guarantee at most four keyword tests, so the loop always terminates.
            break;
        }
        c.c.Rollback();
        c.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches STORAGE_SERIALIZATION_POLICY = followed by a name parsed by the Name rule, and
    /// returns the setting node holding the keyword, the equals sign and that name.
    /// </summary>
    private SfSimpleDdlConfigurationElement StorageSerializationPolicyElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int start = 0;
        global::Zenletia.Parsers.Coco.Token? keyword = null;
        global::Zenletia.Parsers.Coco.Token? equalsSign = null;
        SqlName? parsedName = null;
        SqlName? policy = null;
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._STORAGE_SERIALIZATION_POLICY, this, default(RObjectType)) ?? false))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    keyword = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ?? false))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            equalsSign = c.c.Value;
                            // The policy value is delegated to Name on a child fragment. On
                            // failure the saved point is rolled back, and on success Sync and
                            // Commit keep the tokens Name consumed before the node is built.
                            c.c.Save();
                            parsedName = Name(c.c.CreateFragment());
                            if (MatcherOps.MλIsFail(parsedName))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                policy = parsedName;
                                c.c.SyncParent();
                                return CreateStorageSerializationPolicySetting(keyword, equalsSign, policy);
                            }
                        }
                    }
                }
            }
        }
        // Every failed step above falls through to here, so a partial match such as the keyword
        // without = leaves no tokens consumed.
        c.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Parses the start of a CREATE TABLE statement in two successive attempts that share one
    /// cursor and one choice mask. The first attempt matches CREATE [OR REPLACE] [scope] ICEBERG
    /// TABLE [IF NOT EXISTS] and builds an iceberg table start. If it fails, the cursor is reset
    /// and the second attempt matches CREATE [OR REPLACE] [scope] [READ ONLY] [HYBRID] TABLE [IF
    /// NOT EXISTS] and builds a standard table start.
    /// </summary>
    protected override Miberia.AnsiSql.AST.ISqlCreateTableStart TableStart(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        // Bits 4 and 2 belong to the iceberg attempt (OR REPLACE, scope); bits 128, 64, 32 and 16
        // belong to the standard attempt (OR REPLACE, scope, READ ONLY, HYBRID); bit 8 is that
        // attempt's IF NOT EXISTS. A set bit means the "without this optional part" branch has
        // already been taken.
        uint choice = 0;
        int start = 0;
        global::Zenletia.Parsers.Coco.Token? createKeyword = null;
        SqlOrReplace? parsedOrReplace = null;
        SqlOrReplace? orReplace = null;
        SqlTableScope? parsedTableScope = null;
        SqlTableScope? tableScope = null;
        global::Zenletia.Parsers.Coco.Token? icebergKeyword = null;
        global::Zenletia.Parsers.Coco.Token? tableKeyword = null;
        SqlIfNotExists? parsedIfNotExists = null;
        SqlIfNotExists? ifNotExists = null;
        // The Backup locals hold the value an optional part had before it was tried. When
        // backtracking drops that part, the field is put back to its earlier value, which is null
        // here.
        SqlIfNotExists? ifNotExistsBackup = ifNotExists;
        SqlTableScope? tableScopeBackup = tableScope;
        SqlOrReplace? orReplaceBackup = orReplace;
        if (!s.MλAlloc(ref c))
        {
            c.c.Restore();
            ifNotExists = ifNotExistsBackup;
            c.c.SyncParent();
            return CreateCreateIcebergTableStart(createKeyword, orReplace, tableScope, icebergKeyword, tableKeyword, ifNotExists);
        }
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)) ?? false)
            {
                MλMatched(c.c.Value);
                createKeyword = c.c.Value;
                // The outer Save marks the point before OR REPLACE, so a later retry without it
                // can return there. The inner Save is the one that the sub-rule's Rollback or
                // Commit settles.
                c.c.Save();
                choice &= ~4u;
                orReplaceBackup = orReplace;
                c.c.Save();
                parsedOrReplace = OrReplace(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(parsedOrReplace))
                {
                    // OrReplace did not match, so bit 4 is set at once: the without-OR-REPLACE
                    // branch is the one being taken now, and there is nothing left to retry for
                    // it.
                    c.c.Rollback();
                    choice |= 4u;
                    c.c.Restore();
                    orReplace = orReplaceBackup;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    orReplace = parsedOrReplace;
                }
                // Each loop level owns one optional part. A continue re-runs the level below after
                // dropping this part, and a break passes the failure up to the next outer level.
                while (true)
                {
                    c.c.Save();
                    choice &= ~2u;
                    tableScopeBackup = tableScope;
                    c.c.Save();
                    parsedTableScope = TableScope(c.c.CreateFragment());
                    if (MatcherOps.MλIsFail(parsedTableScope))
                    {
                        c.c.Rollback();
                        choice |= 2u;
                        c.c.Restore();
                        tableScope = tableScopeBackup;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        tableScope = parsedTableScope;
                    }
                    // This loop exists so that, if TableScope consumed a token that ICEBERG
                    // actually needed, the scope can be dropped and ICEBERG tried again at the
                    // earlier position.
                    while (true)
                    {
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<RObjectType>(Tokens._ICEBERG, this, default(RObjectType)) ?? false)
                            {
                                MλMatched(c.c.Value);
                                icebergKeyword = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)) ?? false)
                                    {
                                        MλMatched(c.c.Value);
                                        tableKeyword = c.c.Value;
                                        // IF NOT EXISTS is optional and is the last part, so its
                                        // failure is simply undone and the rule still succeeds
                                        // with ifNotExists left at its earlier value.
                                        c.c.Save();
                                        choice &= ~1u;
                                        ifNotExistsBackup = ifNotExists;
                                        c.c.Save();
                                        parsedIfNotExists = IfNotExists(c.c.CreateFragment());
                                        if (MatcherOps.MλIsFail(parsedIfNotExists))
                                        {
                                            c.c.Rollback();
                                            c.c.Restore();
                                            ifNotExists = ifNotExistsBackup;
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            ifNotExists = parsedIfNotExists;
                                        }
                                        c.c.SyncParent();
                                        return CreateCreateIcebergTableStart(createKeyword, orReplace, tableScope, icebergKeyword, tableKeyword, ifNotExists);
                                    }
                                    MλFailed(c.c.Value);
                                }
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                        // For example, CREATE TEMPORARY TABLE t would fail here because TABLE is
                        // not ICEBERG. Bit 2 is then set, the scope is dropped, and the next pass
                        // fails as well, since the token after CREATE is not ICEBERG either.
                        if ((choice & 2u) == 0u)
                        {
                            choice |= 2u;
                            c.c.Restore();
                            tableScope = tableScopeBackup;
                            continue;
                        }
                        c.c.Rollback();
                        break;
                    }
                    // This is the same retry one level out: if OR REPLACE matched and everything
                    // after it failed, the attempt is repeated without OR REPLACE before giving up
                    // on the iceberg form.
                    if ((choice & 4u) == 0u)
                    {
                        choice |= 4u;
                        c.c.Restore();
                        orReplace = orReplaceBackup;
                        continue;
                    }
                    c.c.Rollback();
                    break;
                }
            }
            else
            {
                MλFailed(c.c.Value);
            }
        }
        // The iceberg form failed in every combination, so the cursor returns to the statement
        // start before the standard form is tried.
        c.c.Reset(start);

        global::Zenletia.Parsers.Coco.Token? standardCreateKeyword = null;
        SqlOrReplace? parsedStandardOrReplace = null;
        SqlOrReplace? standardOrReplace = null;
        SqlTableScope? parsedStandardTableScope = null;
        SqlTableScope? standardTableScope = null;
        SfReadOnlyTableType? parsedReadOnly = null;
        SfReadOnlyTableType? readOnly = null;
        SfHybridTableType? parsedHybrid = null;
        SfHybridTableType? hybrid = null;
        global::Zenletia.Parsers.Coco.Token? standardTableKeyword = null;
        SqlIfNotExists? parsedStandardIfNotExists = null;
        SqlIfNotExists? standardIfNotExists = null;
        SqlIfNotExists? standardIfNotExistsBackup = standardIfNotExists;
        SfHybridTableType? hybridBackup = hybrid;
        SfReadOnlyTableType? readOnlyBackup = readOnly;
        SqlTableScope? standardTableScopeBackup = standardTableScope;
        SqlOrReplace? standardOrReplaceBackup = standardOrReplace;
        if (!s.MλAlloc(ref c))
        {
            if ((choice & 8u) == 0u)
            {
                c.c.Restore();
                standardIfNotExists = standardIfNotExistsBackup;
                c.c.SyncParent();
                return CreateCreateTableStart(standardCreateKeyword, standardOrReplace, standardTableScope, readOnly, hybrid, standardTableKeyword, standardIfNotExists);
            }
            c.c.Rollback();
            c.c.Reset(start);
            return null;
        }
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)) ?? false)
            {
                MλMatched(c.c.Value);
                standardCreateKeyword = c.c.Value;
                c.c.Save();
                // The standard form repeats the iceberg pattern with four optional parts instead
                // of two, in the fixed order OR REPLACE, scope, READ ONLY, HYBRID, then TABLE.
                choice &= ~128u;
                standardOrReplaceBackup = standardOrReplace;
                c.c.Save();
                parsedStandardOrReplace = OrReplace(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(parsedStandardOrReplace))
                {
                    c.c.Rollback();
                    choice |= 128u;
                    c.c.Restore();
                    standardOrReplace = standardOrReplaceBackup;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    standardOrReplace = parsedStandardOrReplace;
                }
                while (true)
                {
                    c.c.Save();
                    choice &= ~64u;
                    standardTableScopeBackup = standardTableScope;
                    c.c.Save();
                    parsedStandardTableScope = TableScope(c.c.CreateFragment());
                    if (MatcherOps.MλIsFail(parsedStandardTableScope))
                    {
                        c.c.Rollback();
                        choice |= 64u;
                        c.c.Restore();
                        standardTableScope = standardTableScopeBackup;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        standardTableScope = parsedStandardTableScope;
                    }
                    // If READ ONLY is not found, or a later part fails after it matched, this
                    // level retries without it before the scope level above is revisited.
                    while (true)
                    {
                        c.c.Save();
                        choice &= ~32u;
                        readOnlyBackup = readOnly;
                        c.c.Save();
                        parsedReadOnly = ReadOnlyType(c.c.CreateFragment());
                        if (MatcherOps.MλIsFail(parsedReadOnly))
                        {
                            c.c.Rollback();
                            choice |= 32u;
                            c.c.Restore();
                            readOnly = readOnlyBackup;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            readOnly = parsedReadOnly;
                        }
                        // HYBRID is the innermost optional part, so its retry is tested first
                        // whenever TABLE is not found at the current position.
                        while (true)
                        {
                            c.c.Save();
                            choice &= ~16u;
                            hybridBackup = hybrid;
                            c.c.Save();
                            parsedHybrid = HybridType(c.c.CreateFragment());
                            if (MatcherOps.MλIsFail(parsedHybrid))
                            {
                                c.c.Rollback();
                                choice |= 16u;
                                c.c.Restore();
                                hybrid = hybridBackup;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                hybrid = parsedHybrid;
                            }
                            // For example, CREATE HYBRID TABLE t: OrReplace, TableScope and
                            // ReadOnlyType all fail and set their bits, HybridType matches, and
                            // then TABLE matches here and the node is returned.
                            while (true)
                            {
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)) ?? false)
                                    {
                                        MλMatched(c.c.Value);
                                        standardTableKeyword = c.c.Value;
                                        c.c.Save();
                                        choice &= ~8u;
                                        standardIfNotExistsBackup = standardIfNotExists;
                                        c.c.Save();
                                        parsedStandardIfNotExists = IfNotExists(c.c.CreateFragment());
                                        if (MatcherOps.MλIsFail(parsedStandardIfNotExists))
                                        {
                                            c.c.Rollback();
                                            c.c.Restore();
                                            standardIfNotExists = standardIfNotExistsBackup;
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            standardIfNotExists = parsedStandardIfNotExists;
                                        }
                                        c.c.SyncParent();
                                        return CreateCreateTableStart(standardCreateKeyword, standardOrReplace, standardTableScope, readOnly, hybrid, standardTableKeyword, standardIfNotExists);
                                    }
                                    MλFailed(c.c.Value);
                                }
                                // Dropping HYBRID and returning to the point saved before it lets
                                // the TABLE test run again on the token that HYBRID consumed.
                                if ((choice & 16u) == 0u)
                                {
                                    choice |= 16u;
                                    c.c.Restore();
                                    hybrid = hybridBackup;
                                    continue;
                                }
                                c.c.Rollback();
                                break;
                            }
                            if ((choice & 32u) == 0u)
                            {
                                choice |= 32u;
                                c.c.Restore();
                                readOnly = readOnlyBackup;
                                continue;
                            }
                            c.c.Rollback();
                            break;
                        }
                        if ((choice & 64u) == 0u)
                        {
                            choice |= 64u;
                            c.c.Restore();
                            standardTableScope = standardTableScopeBackup;
                            continue;
                        }
                        c.c.Rollback();
                        break;
                    }
                    if ((choice & 128u) == 0u)
                    {
                        choice |= 128u;
                        c.c.Restore();
                        standardOrReplace = standardOrReplaceBackup;
                        continue;
                    }
                    // All optional combinations have been exhausted for this CREATE, so control
                    // falls to the reset and the null result.
                    c.c.Rollback();
                    break;
                }
            }
            else
            {
                MλFailed(c.c.Value);
            }
        }
        // A token other than CREATE at the start, or any fully failed combination, ends here with
        // no tokens consumed.
        c.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches the two-token sequence READ ONLY and returns a read-only table-type node, or null
    /// with the cursor reset. TableStart uses it as the optional part after the scope.
    /// </summary>
    private SfReadOnlyTableType ReadOnlyType(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int start = 0;
        global::Zenletia.Parsers.Coco.Token? readKeyword = null;
        global::Zenletia.Parsers.Coco.Token? onlyKeyword = null;
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._READ, this, default(RObjectType)) ?? false))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    readKeyword = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ONLY, this, default(RObjectType)) ?? false))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            onlyKeyword = c.c.Value;
                            c.c.SyncParent();
                            return CreateReadOnlyTableType(readKeyword, onlyKeyword);
                        }
                    }
                }
            }
        }
        c.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches the single HYBRID keyword and returns a hybrid table-type node, or null with the
    /// cursor reset. TableStart tries it right before TABLE.
    /// </summary>
    private SfHybridTableType HybridType(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int start = 0;
        global::Zenletia.Parsers.Coco.Token? hybridKeyword = null;
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._HYBRID, this, default(RObjectType)) ?? false))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    hybridKeyword = c.c.Value;
                    c.c.SyncParent();
                    return CreateHybridTableType(hybridKeyword);
                }
            }
        }
        c.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Extends the inherited table-element rule by first trying a secondary index definition and
    /// returning it if it matches.
    /// </summary>
    protected override ISqlTableElement TableElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int start = 0;
        SqlSecondaryIndex? parsedIndex = null;
        SqlSecondaryIndex? secondaryIndex = null;
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            // SecondaryIndex is tried before the inherited forms, so any input it accepts is
            // parsed as a secondary index even if a base form could also accept it.
            c.c.Save();
            parsedIndex = SecondaryIndex(c.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedIndex))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                secondaryIndex = parsedIndex;
                c.c.SyncParent();
                return secondaryIndex;
            }
        }
        c.c.Reset(start);
        // The base rule gets the original fragment s rather than the cursor, so it starts from the
        // same position the secondary-index attempt began at.
        return base.TableElement(in s);
    }

}
