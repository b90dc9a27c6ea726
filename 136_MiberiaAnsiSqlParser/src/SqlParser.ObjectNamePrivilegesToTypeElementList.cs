/*
 * Parsing routines for SQL privilege targets, CREATE statements and the CREATE TYPE syntax, each
 * turning a token fragment into a syntax node or null. Every routine opens a cursor over its
 * fragment with MλAlloc and tries each alternative in order from the same start position. Before
 * calling a sub-rule it saves the cursor and hands it a child fragment. If the sub-rule fails, the
 * cursor is rolled back; if it succeeds, the cursor is synced, committed and synced to the parent,
 * and the first success is returned. CreateCreateType calls TypeStart, Name and then TypeBody,
 * which tries SubtypeClause, TypeDefinition and TypeOptionList. TypeDefinition reaches
 * TypeElementList through TypeDefinitionClause, and SubtypeClause and TypeDefinition fall back to
 * TryRecover when a direct match fails.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{

    /// <summary>
    /// <b>OBJECT-NAME-PRIVILEGES</b> = CHARACTER-SET-PRIVILEGES
    ///   | ROUTINE-PRIVILEGES
    ///   | PRIVILEGED-OBJECT
    ///   | PRIVILEGED-OBJECT-NAMES
    /// </summary>
    protected virtual ISqlObjectNamePrivileges ObjectNamePrivileges(in Fragment<Token> s)
    {
        // The cursor is shared by all four alternatives, and start records each alternative's root
        // index so the next one can begin from the same token.
        CursorForFragment<Token> b = default;
        var start = 0;
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            var r = CharacterSetPrivileges(b.c.CreateFragment());
            // When this alternative fails, only the save taken just above is undone; control then
            // drops to the reset and the next alternative.
            if (r.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                // SyncParent runs only after the child's result is committed, so the caller's
                // fragment advances past exactly the tokens this alternative consumed.
                b.c.SyncParent();
                return r;
            }
        }

        // Each reset returns the cursor to the recorded root index so alternatives do not see
        // tokens eaten by a failed attempt. Because this is ordered choice, an earlier rule that
        // matches a prefix wins even if a later one would match more.
        b.c.Reset(start);
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            var r = RoutinePrivileges(b.c.CreateFragment());
            if (r.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                return r;
            }
        }

        b.c.Reset(start);
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            var r = PrivilegedObject(b.c.CreateFragment());
            if (r.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                return r;
            }
        }

        b.c.Reset(start);
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            var r = PrivilegedObjectNames(b.c.CreateFragment());
            if (r.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                return r;
            }
        }

        b.c.Reset(start);
        // Null tells the caller that none of the four forms matched; the cursor has already been
        // reset.
        return null;
    }

    /// <summary>
    /// <b>CREATE-DDL</b> = CREATE- (DATABASE-DEFINITION
    ///   | SEQUENCEGENERATORDEFINITION
    ///   | SCHEMA-DEFINITION
    ///   | TYPE-DEFINITION
    ///   | ROLE-DEFINITION )
    /// </summary>
    protected virtual ISqlDdl Create(Token ct, in Fragment<Token> s)
    {
        // The CREATE token ct is already consumed by the caller and is passed into every
        // alternative so each resulting node can carry it.
        CursorForFragment<Token> b = default;
        var start = 0;
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            // Database definitions are tried first, then sequence generators, schemas, types and
            // roles, and the first one that parses is returned without trying the rest.
            var r = CreateDatabase(ct, b.c.CreateFragment());
            if (r.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                return r;
            }
        }

        b.c.Reset(start);
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            var r = SequenceGeneratorDefinition(ct, b.c.CreateFragment());
            if (r.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                return r;
            }
        }

        b.c.Reset(start);
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            var r = CreateSchema(ct, b.c.CreateFragment());
            if (r.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                return r;
            }
        }

        b.c.Reset(start);
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            var r = CreateCreateType(ct, b.c.CreateFragment());
            if (r.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                return r;
            }
        }

        b.c.Reset(start);
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            var r = CreateRole(ct, b.c.CreateFragment());
            if (r.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                return r;
            }
        }

        b.c.Reset(start);
        // Null means the text after CREATE matched none of the five definition forms.
        return null;
    }

    /// <summary>
    /// <b>CREATE-TYPE-DEFINITION</b> = TYPE-START NAME [TYPE-BODY]
    /// </summary>
    protected virtual SqlCreateType CreateCreateType(Token create, in Fragment<Token> s)
    {
        CursorForFragment<Token> b = default;
        // Bit 0 of seq records whether the optional body has already been handled by the no-body
        // path.
        uint seq = 0;
        var start = 0;
        SqlCreateTypeStart r1 = null;
        SqlName r2 = null;
        SqlCreateTypeBaseBody r3 = null;
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            r1 = TypeStart(create, b.c.CreateFragment());
            // TYPE-START and NAME are both required, so failure of either rolls back, resets to
            // start and returns null at once.
            if (r1.MλIsFail())
            {
                b.c.Rollback();
                b.c.Reset(start);
                return null;
            }

            b.c.Sync();
            b.c.Commit();
            b.c.Save();
            r2 = Name(b.c.CreateFragment());
            if (r2.MλIsFail())
            {
                b.c.Rollback();
                b.c.Reset(start);
                return null;
            }

            b.c.Sync();
            b.c.Commit();
            b.c.Save();
            // Bit 0 is cleared before the optional body is tried. Starting from 0, 0 & 0xfffffffe
            // is 0, so the check below sees bit 0 clear.
            seq &= 0xfffffffe;
            // Two saves are stacked: the outer one at 225 marks the position after the name, and
            // this inner one is undone by Rollback if the body fails.
            b.c.Save();
            var body = TypeBody(b.c.CreateFragment());
            if (body.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                r3 = body;
                b.c.SyncParent();
                // With a body, the node is built from all three parts, and r3 is assigned only
                // after the commit.
                return CreateCreateType(r1, r2, r3);
            }
        }

        // Reached when TypeBody fails. Since the body is optional, bit 0 is set (0 | 1 = 1), the
        // cursor is restored to the position saved after the name, and the type is built with r3
        // still null.
        if ((seq & 0x1) == 0)
        {
            seq |= 0x1;
            b.c.Restore();
            b.c.SyncParent();
            return CreateCreateType(r1, r2, r3);
        }

        b.c.Rollback();
        b.c.Reset(start);
        return null;
    }

    /// <summary>
    /// <b>TYPE-START</b> = &lt;KW_TYPE&gt;
    /// </summary>
    protected virtual SqlCreateTypeStart TypeStart(Token create, in Fragment<Token> s)
    {
        CursorForFragment<Token> b = default;
        int start = 0;
        Token r7 = null;
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            // A single token is read and must be the TYPE keyword; anything else is reported
            // through MλFailed and yields null.
            if (b.c.MoveNext())
            {
                if (b.c.Value is not null && b.c.Value.MλMatch<RObjectType>(Tokens._TYPE, this, default(RObjectType)))
                {
                    MλMatched(b.c.Value);
                    r7 = b.c.Value;
                    b.c.SyncParent();
                    // The start node gets the CREATE token, an empty start-option list and the
                    // TYPE token.
                    return CreateCreateTypeStart(create, new List<SqlStartOption>(), r7);
                }

                MλFailed(b.c.Value);
            }
        }

        b.c.Reset(start);
        return null;
    }

    /// <summary>
    /// <b>TYPE-BODY</b> = [TYPE-SUBTYPE-CLAUSE] [TYPE-DEFINITION] [TYPE-OPTION]
    /// </summary>
    protected virtual SqlCreateTypeBaseBody TypeBody(in Fragment<Token> s)
    {
        CursorForFragment<Token> b = default;
        int start = 0;
        // start0 marks where the option list begins.
        int start0 = 0;
        SqlCreateTypeSubtypeClause r1 = null;
        SqlCreateTypeDefinition r2 = null;
        SqlCreateTypeOptionList r3 = null;
        Slice<Token> t2 = default;
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            // Each optional part uses a pair of saves: on failure the inner one is rolled back and
            // the outer one restored, so the cursor sits where it was before that part.
            b.c.Save();
            b.c.Save();
            r1 = SubtypeClause(b.c.CreateFragment());
            if (r1.MλIsFail())
            {
                b.c.Rollback();
                b.c.Restore();
                // Failed parts are set to null so the factory can tell which optional parts are
                // absent.
                r1 = null;
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
            }

            b.c.Save();
            b.c.Save();
            r2 = TypeDefinition(b.c.CreateFragment());
            if (r2.MλIsFail())
            {
                b.c.Rollback();
                b.c.Restore();
                r2 = null;
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
            }

            // RootIndex + 1 is taken as the index of the first token of the option list.
            start0 = b.c.RootIndex + 1;
            b.c.Save();
            b.c.Save();
            r3 = TypeOptionList(b.c.CreateFragment());
            if (r3.MλIsFail())
            {
                b.c.Rollback();
                b.c.Restore();
                r3 = null;
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
            }

            b.c.CreateSlice(start0, ref t2);
            // All three parts are optional, but an empty body is not accepted. If none matched,
            // the routine fails, and CreateCreateType then takes its no-body path.
            if (r1 is not null || r2 is not null || r3 is not null)
            {
                b.c.SyncParent();
                return CreateCreateTypeBody(r1, r2, r3);
            }

            // These three rollbacks unwind the outer saves taken before each optional part before
            // the cursor is reset.
            b.c.Rollback();
            b.c.Rollback();
            b.c.Rollback();
        }

        b.c.Reset(start);
        return null;
    }

    /// <summary>
    /// <b>TYPE-SUBTYPE-CLAUSE</b> = "UNDER" NAME
    /// </summary>
    protected virtual SqlCreateTypeSubtypeClause SubtypeClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> b = default;
        var start = 0;
        Token r2 = null;
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            if (b.c.MoveNext())
            {
                // The subtype clause must begin with UNDER; the name after it is parsed on a saved
                // child fragment.
                if (b.c.Value is not null && b.c.Value.MλMatch<RObjectType>(Tokens._UNDER, this, default(RObjectType)))
                {
                    MλMatched(b.c.Value);
                    r2 = b.c.Value;
                    b.c.Save();
                    SqlName r3 = Name(b.c.CreateFragment());
                    // A missing or invalid name after UNDER rolls back only the name attempt; the
                    // method then resets and tries recovery below.
                    if (r3.MλIsFail()) b.c.Rollback();
                    else
                    {
                        b.c.Sync();
                        b.c.Commit();
                        b.c.SyncParent();
                        return CreateTypeSubtypeClause(r2, r3);
                    }
                }
                else
                {
                    MλFailed(b.c.Value);
                }
            }
        }

        b.c.Reset(start);
        // After a failed direct match, TryRecover is given the original fragment,
        // TypeBodySubtypeRecovery and the node factory. A non-failing recovered node is returned,
        // so TypeBody counts the subtype clause as present.
        var recovered = base.TryRecover<SqlCreateTypeSubtypeClause>(in s, TypeBodySubtypeRecovery, SqlCreateTypeSubtypeClause.Factory);
        if (!recovered.MλIsFail())
        {
            return recovered;
        }

        return null;
    }

    /// <summary>
    /// <b>TYPE-DEFINITION</b> = &lt;KW_AS&gt; TYPE-DEFINITION-CLAUSE
    /// </summary>
    protected virtual SqlCreateTypeDefinition TypeDefinition(in Fragment<Token> s)
    {
        CursorForFragment<Token> b = default;
        var start = 0;
        Token r2 = null;
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            if (b.c.MoveNext())
            {
                // The definition must begin with AS, followed by a clause parsed by
                // TypeDefinitionClause.
                if (b.c.Value is not null && b.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType)))
                {
                    MλMatched(b.c.Value);
                    r2 = b.c.Value;
                    b.c.Save();
                    SqlCreateTypeDefinitionBody r3 = TypeDefinitionClause(b.c.CreateFragment());
                    if (r3.MλIsFail()) b.c.Rollback();
                    else
                    {
                        b.c.Sync();
                        b.c.Commit();
                        b.c.SyncParent();
                        return CreateTypeDefinition(r2, r3);
                    }
                }
                else
                {
                    MλFailed(b.c.Value);
                }
            }
        }

        b.c.Reset(start);
        // The recovery path is the same as in SubtypeClause, but with TypeBodyDefinitionRecovery
        // and the definition node's factory.
        var recovered = base.TryRecover<SqlCreateTypeDefinition>(in s, TypeBodyDefinitionRecovery, SqlCreateTypeDefinition.Factory);
        if (!recovered.MλIsFail())
        {
            return recovered;
        }

        return null;
    }

    /// <summary>
    /// <b>TYPE-DEFINITION-CLAUSE</b> = PREDEFINED-TYPE
    ///   | TYPE-ELEMENT-LIST
    /// </summary>
    protected virtual SqlCreateTypeDefinitionBody TypeDefinitionClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> b = default;
        var start = 0;
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            // A predefined type is tried before an element list, and on success it is wrapped by
            // CreatePredefinedTypeDefinition into the shared body type.
            var r1 = Type(b.c.CreateFragment());
            if (r1.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                return CreatePredefinedTypeDefinition(r1);
            }
        }

        b.c.Reset(start);
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            b.c.Save();
            var r2 = TypeElementList(b.c.CreateFragment());
            if (r2.MλIsFail()) b.c.Rollback();
            else
            {
                b.c.Sync();
                b.c.Commit();
                b.c.SyncParent();
                // The element list is returned unwrapped because TypeElementList already produces
                // the body type.
                return r2;
            }
        }

        b.c.Reset(start);
        return null;
    }

    /// <summary>
    /// <b>TYPE-ELEMENT-LIST</b> = "(" TYPE-ELEMENT ["," TYPE-ELEMENT] ")"
    /// </summary>
    protected virtual SqlCreateTypeDefinitionBody TypeElementList(in Fragment<Token> s)
    {
        CursorForFragment<Token> b = default;
        int start = 0;
        Token r1 = null;
        // t2 receives the parsed elements and t3 the tokens Seq collects alongside them, and both
        // are passed to the list node.
        System.Collections.Generic.IList<SqlCreateTypeElement> t2 = null;
        System.Collections.Generic.IList<Token> t3 = null;
        Token r3 = null;
        if (s.MλAlloc(ref b))
        {
            start = b.c.RootIndex;
            if (b.c.MoveNext())
            {
                if (b.c.Value is not null && b.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
                {
                    MλMatched(b.c.Value);
                    r1 = b.c.Value;
                    b.c.Save();
                    var elements = b.c.CreateFragment();
                    // Seq parses elements with FirstTypeElement, separated by COMMA tokens, within
                    // a count range of 0 to int.MaxValue. ColumnDefinitionRecovery and the element
                    // factory are used when an element cannot be parsed directly.
                    var r2 = Seq<SqlCreateTypeElement, SqlParser, SqlCreateTypeElement>(this, ref elements, (p, s2) => p.FirstTypeElement(s2), Tokens._COMMA, ColumnDefinitionRecovery, SqlCreateTypeElement.Factory, ref t2, ref t3, false, 0, int.MaxValue);
                    if (r2.MλIsFail())
                    {
                        b.c.Rollback();
                        b.c.Reset(start);
                        return null;
                    }

                    b.c.Sync();
                    // Both the Seq result and the collected element list are checked, and either
                    // one failing rolls back and resets to start.
                    if (t2.MλIsFail())
                    {
                        b.c.Rollback();
                        b.c.Reset(start);
                        return null;
                    }

                    b.c.Commit();
                    // The closing parenthesis is read only after the elements are committed. If it
                    // is missing or is another token, the failure is reported and the method falls
                    // through to reset and return null.
                    if (b.c.MoveNext())
                    {
                        if (b.c.Value is not null && b.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                        {
                            MλMatched(b.c.Value);
                            r3 = b.c.Value;
                            b.c.SyncParent();
                            // The list node receives the opening parenthesis, the elements, the
                            // tokens Seq collected and the closing parenthesis.
                            return CreateTypeElementList(r1, t2, t3, r3);
                        }

                        MλFailed(b.c.Value);
                    }
                }
                else
                {
                    MλFailed(b.c.Value);
                }
            }
        }

        b.c.Reset(start);
        return null;
    }
}
