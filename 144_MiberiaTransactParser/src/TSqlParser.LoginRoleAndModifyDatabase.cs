/*
 * Parses the T-SQL forms for creating logins, changing role membership or names, renaming a
 * database, setting a database collation and the dialect's extra DDL options, and builds AST nodes
 * from them. Every rule method gets a token fragment, sets up a cursor with MλAlloc, and matches
 * its pieces strictly in order. Each piece is either a single token via MλMatch or a sub-rule
 * parsed from a fresh fragment between Save and Rollback, or Sync and Commit. A rule returns a
 * node only if its last piece matched. Otherwise it calls Reset on the recorded root and either
 * tries its next alternative or returns null.
 */
namespace Miberia.Transact.Parser;
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0104
using System.Collections;
using Zenletia.Common.Tools.Parser;
using System.Collections.Immutable;
using AST = Miberia.Transact.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.Transact.Sql.Ast;
using TSqlBaseParser = Zenletia.Common.Tools.Parser.BaseParser;
using RC = Zenletia.Matchine.Runtime.Collections;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;

public partial class TSqlParser : SqlParser
{

    /// <summary>
    /// Parses sequence CreateLoginStatement. Yields either TSqlCreateLoginStatement, or null.
    /// </summary>
    protected virtual TSqlCreateLoginStatement? CreateLoginStatement(
    in RC::Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // The cursor starts at default and root at 0. If MλAlloc returns false, nothing below
        // runs, every local stays null, and Reset is called with root 0.
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        var root = 0;
        /* i0 = _CREATE */
        Zenletia.Parsers.Coco.Token? l0 = null;
        /* i1 = _LOGIN */
        Zenletia.Parsers.Coco.Token? l1 = null;
        /* i2 = Name */
        SqlName? l2 = null;
        /* i3 = WithAlterLoginOption */
        TSqlWithAlterLoginOption? l3 = null;

        // The first alternative is CREATE LOGIN Name WithAlterLoginOption. Each step runs only
        // inside the success branch of the step before it, so a failure at any point leaves all
        // later locals null.
        if (s.MλAlloc(ref c)) {

            // This root index is what Reset receives after this alternative fails. The second
            // alternative records its own root the same way.
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // If the current value is null, the match counts as failed and MλFailed is called
                // with null. The same guard appears before every token match in the file.
                bool success0 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._CREATE, this, default);
                if (!success0)
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    l0 = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        // LOGIN is matched against the dialect's own Tokens set, while CREATE
                        // comes from AnsiTokens.
                        bool success1 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LOGIN, this, default);
                        if (!success1)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            l1 = c.c.Value;
                            // Every sub-rule in this file uses the same pattern. Save comes first,
                            // and the callee gets its own fragment from CreateFragment rather than
                            // the outer s. A null result is paired with Rollback, and a node is
                            // paired with Sync then Commit. Keep that pairing when adding steps.
                            c.c.Save();
                            var nameFragment = c.c.CreateFragment();
                            SqlName? r2 = Name(in nameFragment);
                            if (r2 is null) {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                l2 = r2;
                                c.c.Save();
                                var optionFragment = c.c.CreateFragment();
                                // The option clause is required in this alternative. If it yields
                                // null, the whole alternative fails even though CREATE LOGIN Name
                                // already matched.
                                TSqlWithAlterLoginOption? r3 = WithAlterLoginOption(in optionFragment);
                                if (r3 is null) {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    l3 = r3;
                                }
                            }
                        }
                    }
                }
            }
        }

        // Success is tested on the last piece only. l3 is assigned at the deepest nesting level,
        // so a non-null l3 means l0, l1 and l2 were all set.
        if (l3 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            // The option goes into the fourth argument and null into the provider slot. The second
            // alternative does the reverse.
            return CreateCreateLoginStatement(l0, l1, l2, l3, null);
        }
        // The second alternative calls MλAlloc again on the same s and matches CREATE from
        // scratch. It does not reuse the tokens or nodes matched above.
        c.c.Reset(root);

        /* i5 = _CREATE */
        Zenletia.Parsers.Coco.Token? l5 = null;
        /* i6 = _LOGIN */
        Zenletia.Parsers.Coco.Token? l6 = null;
        /* i7 = Name */
        SqlName? l7 = null;
        /* i8 = ExternalProvider */
        TSqlExternalProvider? l8 = null;

        // The second alternative has the same CREATE LOGIN Name prefix, followed by
        // ExternalProvider instead of WithAlterLoginOption.
        if (s.MλAlloc(ref c)) {

            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                bool success5 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._CREATE, this, default);
                if (!success5)
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    l5 = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        bool success6 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LOGIN, this, default);
                        if (!success6)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            l6 = c.c.Value;
                            c.c.Save();
                            var nameFragment = c.c.CreateFragment();
                            SqlName? r7 = Name(in nameFragment);
                            if (r7 is null) {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                l7 = r7;
                                c.c.Save();
                                var providerFragment = c.c.CreateFragment();
                                // The provider parse follows the same Save, Rollback or Sync and
                                // Commit pairing as the name above. A null result makes this
                                // alternative fail.
                                TSqlExternalProvider? r8 = ExternalProvider(in providerFragment);
                                if (r8 is null) {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    l8 = r8;
                                }
                            }
                        }
                    }
                }
            }
        }

        // When a statement is returned, exactly one of the option or provider arguments is
        // non-null. The first alternative passes l3 with a null provider, and this one passes null
        // with l8.
        if (l8 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            return CreateCreateLoginStatement(l5, l6, l7, null, l8);
        }
        // Both alternatives failed, so the cursor is reset and null is returned to the caller.
        c.c.Reset(root);

        return null; 
    }

    /// <summary>
    /// Parses sequence AlterRoleMember. Yields either TSqlAlterRoleMember, or null.
    /// </summary>
    protected virtual TSqlAlterRoleMember? AlterRoleMember(
    in RC::Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // The sequence is AddDropKeyword MEMBER Name, and it produces a TSqlAlterRoleMember.
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        var root = 0;
        /* i0 = AddDropKeyword */
        TSqlAddDropKeyword? l0 = null;
        /* i1 = _MEMBER */
        Zenletia.Parsers.Coco.Token? l1 = null;
        /* i2 = Name */
        SqlName? l2 = null;

        if (s.MλAlloc(ref c)) {

            // The first piece is a sub-rule, not a token, so the cursor is saved straight away
            // with no MoveNext. The MEMBER token is read only after the keyword node has been
            // committed.
            root = c.c.RootIndex;
            c.c.Save();
            var keywordFragment = c.c.CreateFragment();
            TSqlAddDropKeyword? r0 = AddDropKeyword(in keywordFragment);
            if (r0 is null) {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                l0 = r0;

                if (c.c.MoveNext())
                {
                    // MEMBER is matched from AnsiTokens, unlike the dialect-specific LOGIN and
                    // SNAPSHOT.
                    bool success1 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._MEMBER, this, default);
                    if (!success1)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        l1 = c.c.Value;
                        c.c.Save();
                        var nameFragment = c.c.CreateFragment();
                        SqlName? r2 = Name(in nameFragment);
                        if (r2 is null) {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            l2 = r2;
                        }
                    }
                }
            }
        }

        // A non-null l2 can only have been set after l0 and l1 were both assigned. That is why the
        // null-forgiving operators on the next call hold.
        if (l2 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            return CreateAlterRoleMember(l0!, l1!, l2!);
        }
        c.c.Reset(root);

        return null; 
    }

    /// <summary>
    /// Parses sequence AlterRoleWithName. Yields either TSqlAlterRoleWithName, or null.
    /// </summary>
    protected virtual TSqlAlterRoleWithName? AlterRoleWithName(
    in RC::Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // The sequence is WITH NAME = Name, the renaming form of a role alteration.
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        var root = 0;
        /* i0 = _WITH */
        Zenletia.Parsers.Coco.Token? l0 = null;
        /* i1 = _NAME */
        Zenletia.Parsers.Coco.Token? l1 = null;
        /* i2 = _EQ */
        Zenletia.Parsers.Coco.Token? l2 = null;
        /* i3 = Name */
        SqlName? l3 = null;

        if (s.MλAlloc(ref c)) {

            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                bool success0 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._WITH, this, default);
                if (!success0)
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    l0 = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        bool success1 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._NAME, this, default);
                        if (!success1)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            l1 = c.c.Value;

                            if (c.c.MoveNext())
                            {
                                // The equals token must come directly after NAME. Any other token
                                // ends the sequence through MλFailed and leaves l3 null.
                                bool success2 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._EQ, this, default);
                                if (!success2)
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    l2 = c.c.Value;
                                    c.c.Save();
                                    var nameFragment = c.c.CreateFragment();
                                    SqlName? r3 = Name(in nameFragment);
                                    if (r3 is null) {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        l3 = r3;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // l3 is only ever set at the innermost level, after WITH, NAME and = have matched, so the
        // four-argument call receives no nulls.
        if (l3 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            return CreateAlterRoleWithName(l0, l1, l2, l3);
        }
        c.c.Reset(root);

        return null; 
    }

    /// <summary>
    /// Parses sequence AlterRoleBody. Yields either AlterRoleMember, AlterRoleWithName, or null.
    /// </summary>
    protected override ISqlAlterRoleBody? AlterRoleBody(
    in RC::Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // The body of an ALTER ROLE is tried as two alternatives in a fixed order. The membership
        // form comes first, and the rename form is tried only after it fails.
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        var root = 0;
        /* i0 = AlterRoleMember */
        TSqlAlterRoleMember? l0 = null;

        if (s.MλAlloc(ref c)) {

            root = c.c.RootIndex;
            c.c.Save();
            var memberFragment = c.c.CreateFragment();
            // The member rule receives a fragment created under this cursor, not s itself. Its own
            // Reset and SyncParent act on that inner fragment.
            TSqlAlterRoleMember? r0 = AlterRoleMember(in memberFragment);
            if (r0 is null) {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                l0 = r0;
            }
        }

        if (l0 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            // The sub-rule's node is returned as is, with no wrapper, because both result types
            // fit the ISqlAlterRoleBody return type.
            return l0;
        }
        // This reset happens before the rename alternative calls MλAlloc on s again, so that
        // attempt starts without the member attempt's partial state.
        c.c.Reset(root);

        /* i1 = AlterRoleWithName */
        TSqlAlterRoleWithName? l1 = null;

        if (s.MλAlloc(ref c)) {

            root = c.c.RootIndex;
            c.c.Save();
            var withNameFragment = c.c.CreateFragment();
            TSqlAlterRoleWithName? r1 = AlterRoleWithName(in withNameFragment);
            if (r1 is null) {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                l1 = r1;
            }
        }

        if (l1 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            return l1;
        }
        // Neither body form matched, so the method returns null.
        c.c.Reset(root);

        return null; 
    }

    /// <summary>
    /// Parses sequence ModifyDatabaseName. Yields either TSqlModifyDatabaseName, or null.
    /// </summary>
    protected virtual TSqlModifyDatabaseName? ModifyDatabaseName(
    in RC::Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // The sequence is MODIFY NAME = Name. It has the same shape as AlterRoleWithName, but
        // starts with MODIFY instead of WITH.
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        var root = 0;
        /* i0 = _MODIFY */
        Zenletia.Parsers.Coco.Token? l0 = null;
        /* i1 = _NAME */
        Zenletia.Parsers.Coco.Token? l1 = null;
        /* i2 = _EQ */
        Zenletia.Parsers.Coco.Token? l2 = null;
        /* i3 = Name */
        SqlName? l3 = null;

        if (s.MλAlloc(ref c)) {

            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                bool success0 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._MODIFY, this, default);
                if (!success0)
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    l0 = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        bool success1 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._NAME, this, default);
                        if (!success1)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            l1 = c.c.Value;

                            if (c.c.MoveNext())
                            {
                                bool success2 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._EQ, this, default);
                                if (!success2)
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    l2 = c.c.Value;
                                    c.c.Save();
                                    var nameFragment = c.c.CreateFragment();
                                    // The new name is the only sub-rule here. Everything before it
                                    // is single tokens read with MoveNext.
                                    SqlName? r3 = Name(in nameFragment);
                                    if (r3 is null) {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        l3 = r3;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // As in the other sequences, a non-null l3 means the MODIFY, NAME and = tokens are all in
        // l0 to l2.
        if (l3 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            return CreateModifyDatabaseName(l0, l1, l2, l3);
        }
        c.c.Reset(root);

        return null; 
    }

    /// <summary>
    /// Parses sequence AlterDatabaseCollate. Yields either TSqlAlterDatabaseCollateName, or null.
    /// </summary>
    protected virtual TSqlAlterDatabaseCollateName? AlterDatabaseCollate(
    in RC::Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // A single Collate sub-rule is wrapped in a TSqlAlterDatabaseCollateName, so an
        // alter-database collation gets its own node type.
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        var root = 0;
        /* i0 = Collate */
        SqlCollate? l0 = null;

        if (s.MλAlloc(ref c)) {

            root = c.c.RootIndex;
            c.c.Save();
            var collateFragment = c.c.CreateFragment();
            SqlCollate? r0 = Collate(in collateFragment);
            if (r0 is null) {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                l0 = r0;
            }
        }

        if (l0 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            // The result is wrapped here. DdlOption below returns the same Collate result
            // unwrapped.
            return CreateAlterDatabaseCollateName(l0!);
        }
        c.c.Reset(root);

        return null; 
    }

    /// <summary>
    /// Parses sequence DdlOption. Yields either SqlCollate, TSqlDatabaseSnapshotClause, or the base option.
    /// </summary>
    protected override ISqlDdlOption? DdlOption(
    in RC::Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // This override tries three alternatives in order: Collate, DatabaseSnapshotClause, and
        // the inherited DdlOption. The first non-null result wins.
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        var root = 0;
        /* i0 = Collate */
        SqlCollate? l0 = null;

        if (s.MλAlloc(ref c)) {

            root = c.c.RootIndex;
            c.c.Save();
            var collateFragment = c.c.CreateFragment();
            SqlCollate? r0 = Collate(in collateFragment);
            if (r0 is null) {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                l0 = r0;
            }
        }

        if (l0 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            // The bare SqlCollate is returned as the option, with no wrapper.
            return l0;
        }
        c.c.Reset(root);

        /* i1 = DatabaseSnapshotClause */
        TSqlDatabaseSnapshotClause? l1 = null;

        if (s.MλAlloc(ref c)) {

            root = c.c.RootIndex;
            c.c.Save();
            var snapshotFragment = c.c.CreateFragment();
            TSqlDatabaseSnapshotClause? r1 = DatabaseSnapshotClause(in snapshotFragment);
            if (r1 is null) {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                l1 = r1;
            }
        }

        if (l1 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            return l1;
        }
        c.c.Reset(root);

        // This is reached only after both dialect alternatives failed and reset. The base parser
        // gets the original s, not a fragment from this cursor.
        return base.DdlOption(in s); 
    }

    /// <summary>
    /// Parses sequence DatabaseSnapshotClause. Yields either TSqlDatabaseSnapshotClause, or null.
    /// </summary>
    protected virtual TSqlDatabaseSnapshotClause? DatabaseSnapshotClause(
    in RC::Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // The sequence is ON, a comma-separated list of DatabaseFileSpec, then AS SNAPSHOT OF
        // Name.
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        var root = 0;
        /* i0 = _ON */
        Zenletia.Parsers.Coco.Token? l0 = null;
        /* i1 = DatabaseFileSpec */
        System.Collections.Generic.IList<TSqlDatabaseFileSpec>? l1 = null;
        // This token list has no marker comment. Seq fills it through its second ref argument
        // alongside the spec list in l1, and both lists are passed on to
        // CreateDatabaseSnapshotClause.
        System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>? l2 = null;
        /* i3 = _AS */
        Zenletia.Parsers.Coco.Token? l3 = null;
        /* i4 = _SNAPSHOT */
        Zenletia.Parsers.Coco.Token? l4 = null;
        /* i5 = _OF */
        Zenletia.Parsers.Coco.Token? l5 = null;
        /* i6 = Name */
        SqlName? l6 = null;

        if (s.MλAlloc(ref c)) {

            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                bool success0 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._ON, this, default);
                if (!success0)
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    l0 = c.c.Value;
                    c.c.Save();
                    var fileSpecFragment = c.c.CreateFragment();
                    // Seq parses DatabaseFileSpec elements with AnsiTokens._COMMA as the separator
                    // argument, writing through ref into l1 and l2. The trailing 1 and
                    // int.MaxValue bound how many elements are accepted. The lambda calls
                    // DatabaseFileSpec on the parser instance it is given, with the fragment Seq
                    // supplies.
                    bool? fileSpecs = Seq<TSqlDatabaseFileSpec, TSqlParser>(this, ref fileSpecFragment,
                        new TSqlBaseParser.SequenceElementParser<TSqlDatabaseFileSpec, TSqlParser>((p, fragment) => p.DatabaseFileSpec(in fragment)),
                        AnsiTokens._COMMA, ref l1, ref l2, false, 1, int.MaxValue);
                    // Only a null result counts as failure. Both true and false lead to Sync and
                    // Commit and continue with AS.
                    if (fileSpecs is null)
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        // No local holds the list result. l1 and l2 already got their values
                        // through the ref arguments.
                        c.c.Commit();

                        if (c.c.MoveNext())
                        {
                            bool success3 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._AS, this, default);
                            if (!success3)
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                l3 = c.c.Value;

                                if (c.c.MoveNext())
                                {
                                    // SNAPSHOT is matched against the dialect's Tokens set. ON, AS
                                    // and OF come from AnsiTokens.
                                    bool success4 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._SNAPSHOT, this, default);
                                    if (!success4)
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        l4 = c.c.Value;

                                        if (c.c.MoveNext())
                                        {
                                            bool success5 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._OF, this, default);
                                            if (!success5)
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                l5 = c.c.Value;
                                                c.c.Save();
                                                var nameFragment = c.c.CreateFragment();
                                                // The database named after OF is the last piece.
                                                // Only its success assigns l6, which decides whether
                                                // the whole clause is returned.
                                                SqlName? r6 = Name(in nameFragment);
                                                if (r6 is null) {
                                                    c.c.Rollback();
                                                }
                                                else
                                                {
                                                    c.c.Sync();
                                                    c.c.Commit();
                                                    l6 = r6;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // A non-null l6 means ON, AS, SNAPSHOT and OF matched and Seq did not return null. l1 and
        // l2 hold whatever Seq wrote into them.
        if (l6 is not null)
        {
            /* *EndSeq* */
            c.c.SyncParent();
            // All seven pieces are passed in order, including the token list l2.
            return CreateDatabaseSnapshotClause(l0, l1, l2, l3, l4, l5, l6);
        }
        c.c.Reset(root);

        return null; 
    }
}
