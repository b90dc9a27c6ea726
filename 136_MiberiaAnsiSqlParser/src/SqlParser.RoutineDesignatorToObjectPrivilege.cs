/*
 * Implements recursive-descent rules of the SQL grammar that cover routine designators, data type
 * lists, character sets and the kinds and names of objects a privilege applies to. Each rule takes
 * a token fragment, allocates a cursor over it and tries its parts in order, using Save, Commit,
 * Rollback and Restore to undo partial matches. On success it builds an AST node through a Create
 * method. On failure it resets the cursor to the root index it recorded and returns null. Higher
 * rules call lower ones on child fragments made with CreateFragment; for example,
 * RoutinePrivileges calls RoutineDesignator and PrivilegedObject calls PrivilegedObjectType.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using SqlAST = Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
    /// <summary>
    /// BaseParser-based implementation of <see cref="ISqlParser"/>.
    /// </summary>
    public partial class SqlParser : BaseParser<SqlAST.SqlSource>, ISqlParser
    {
        /// <summary>
        /// Parses <c>[SPECIFIC] routine_type name [parameter_list] [FOR name]</c>.
        /// When the routine type or name cannot be parsed after a leading
        /// <c>SPECIFIC</c>, the rule is retried without it.
        /// </summary>
        protected virtual SqlAST.SqlRoutineDesignator RoutineDesignator(in Fragment<Token> s)
        {
            // The cursor starts as a default value and is only usable once MλAlloc succeeds.
            // parent records the root index so the Reset at the end can return the cursor there on
            // every failure path, and also when allocation itself fails.
            var cursor = default(CursorForFragment<Token>);
            int parent = 0;

            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                Token specific = null;
                var specificSkipped = false;
                // Saved before the optional SPECIFIC so a failed keyword match can be undone and
                // the token handed to RoutineType instead.
                cursor.c.Save();
                // With no token at all there is no SPECIFIC to drop, so the retry pass is switched
                // off and the loop runs once.
                if (!cursor.c.MoveNext())
                {
                    specificSkipped = true;
                }
                else if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SPECIFIC, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    // specificSkipped stays false here, which is what permits the second,
                    // keyword-free pass if the rest of the rule fails.
                    specific = cursor.c.Value;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                    // The token that was not SPECIFIC is given back so the routine type parse
                    // starts on it.
                    cursor.c.Restore();
                    specificSkipped = true;
                }

                // The loop runs at most twice: first with SPECIFIC consumed if present, then,
                // after a failure, from the position before SPECIFIC with no keyword.
                while (true)
                {
                    cursor.c.Save();
                    // Routine type and name are both required. If either fails, control drops to
                    // the rollback after this block instead of returning.
                    SqlAST.SqlRoutineType type = RoutineType(cursor.c.CreateFragment());
                    if (!AnyFail.MλIsFail(type))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.Save();
                        SqlAST.SqlName name = Name(cursor.c.CreateFragment());
                        if (!AnyFail.MλIsFail(name))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();

                            // The parameter list is optional. Two saves are taken so that on
                            // failure both the Rollback and the Restore have a saved point to
                            // undo, leaving the cursor where it was before the attempt and
                            // parameters null.
                            SqlAST.SqlParameterList parameters = null;
                            cursor.c.Save();
                            cursor.c.Save();
                            SqlAST.SqlParameterList parameterList = ParameterList(cursor.c.CreateFragment());
                            if (AnyFail.MλIsFail(parameterList))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                parameters = parameterList;
                            }

                            // The FOR clause is optional and all-or-nothing. If FOR matches but no
                            // name follows, the work is undone and _for is reset to null, so the
                            // node gets either both FOR and its name or neither.
                            Token _for = null;
                            SqlAST.SqlName nameFor = null;
                            cursor.c.Save();
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType)))
                                {
                                    MλMatched(cursor.c.Value);
                                    _for = cursor.c.Value;
                                    cursor.c.Save();
                                    SqlAST.SqlName forName = Name(cursor.c.CreateFragment());
                                    if (AnyFail.MλIsFail(forName))
                                    {
                                        cursor.c.Rollback();
                                        cursor.c.Restore();
                                        _for = null;
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        nameFor = forName;
                                    }
                                }
                                else
                                {
                                    // A token other than FOR ends the designator. It is restored
                                    // so the caller can still read it.
                                    MλFailed(cursor.c.Value);
                                    cursor.c.Restore();
                                }
                            }

                            // Reached whether or not the parameter list and FOR clause matched,
                            // since both are optional.
                            cursor.c.SyncParent();
                            return CreateRoutineDesignator(specific, type, name, parameters, _for, nameFor);
                        }
                    }

                    // Reached when the routine type or the name failed, on either pass.
                    cursor.c.Rollback();
                    // Stops when no SPECIFIC was consumed on this pass, or when this is already
                    // the retry, so the rule never loops forever.
                    if (specificSkipped)
                        break;
                    // Goes back to the save taken before SPECIFIC. For input such as SPECIFIC
                    // followed by tokens that RoutineType or Name rejects, the second pass offers
                    // the SPECIFIC token itself to RoutineType, and specific is cleared so the
                    // node does not record it.
                    cursor.c.Restore();
                    specificSkipped = true;
                    specific = null;
                }
                cursor.c.Rollback();
            }
            // Every failure path ends here and returns null.
            cursor.c.Reset(parent);
            return null;
        }

        /// <summary>
        /// Parenthesized, comma-separated list of <see cref="SqlAST.SqlDataType"/>s.
        /// </summary>
        protected virtual SqlAST.SqlDataTypeList DataTypeList(in Fragment<Token> s)
        {
            // Matches LPAR, a comma-separated sequence of types and RPAR in that order. Any
            // mismatch skips to the Reset below and returns null.
            var cursor = default(CursorForFragment<Token>);
            int parent = 0;
            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        Token lpar = cursor.c.Value;
                        cursor.c.Save();
                        IList<SqlAST.SqlDataType> datatypes = null;
                        IList<Token> commas = null;
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // The minimum count is 0, so a pair of parentheses with no types between
                        // them can still reach the RPAR check. The data types and the commas are
                        // gathered into separate lists so the node keeps both.
                        if (NullableFail.MλIsFail(base.Seq<SqlAST.SqlDataType, SqlParser>(this, ref fragment,
                                new BaseParser.SequenceElementParser<SqlAST.SqlDataType, SqlParser>((SqlParser p, Fragment<Token> s2) => p.Type(in s2)),
                                Tokens._COMMA, ref datatypes, ref commas, false, 0, int.MaxValue)))
                        {
                            // A failed sequence is rolled back and the rule then falls through to
                            // the Reset.
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // The closing parenthesis is required. If the tokens run out or RPAR
                            // is absent, no node is built.
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                                {
                                    MλMatched(cursor.c.Value);
                                    Token rpar = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateDataTypeList(lpar, datatypes, commas, rpar);
                                }
                                MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(parent);
            return null;
        }

        /// <summary>
        /// Privileges on a routine, given by its routine designator.
        /// </summary>
        protected virtual SqlAST.SqlRoutinePrivileges RoutinePrivileges(in Fragment<Token> s)
        {
            // RoutinePrivileges accepts exactly what RoutineDesignator accepts and only wraps the
            // designator in a privileges node.
            var cursor = default(CursorForFragment<Token>);
            int parent = 0;
            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                cursor.c.Save();
                SqlAST.SqlRoutineDesignator designator = RoutineDesignator(cursor.c.CreateFragment());
                // On failure the child parse is rolled back and the rule returns null through the
                // Reset below.
                if (AnyFail.MλIsFail(designator))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateRoutinePrivileges(designator);
                }
            }
            cursor.c.Reset(parent);
            return null;
        }

        /// <summary>
        /// Privileges on a character set.
        /// </summary>
        protected virtual SqlAST.SqlCharacterSetPrivileges CharacterSetPrivileges(in Fragment<Token> s)
        {
            // Same wrapping pattern as RoutinePrivileges, applied to CharacterSet.
            var cursor = default(CursorForFragment<Token>);
            int parent = 0;
            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                cursor.c.Save();
                SqlAST.SqlCharacterSet set = CharacterSet(cursor.c.CreateFragment());
                if (AnyFail.MλIsFail(set))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateCharacterSetPrivileges(set);
                }
            }
            cursor.c.Reset(parent);
            return null;
        }

        /// <summary>
        /// Parses <c>CHARACTER SET name</c>.
        /// </summary>
        protected virtual SqlAST.SqlCharacterSet CharacterSet(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int parent = 0;

            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                // CHARACTER and SET are matched as two consecutive tokens and must come in that
                // order. A mismatch on either is reported through MλFailed and ends the rule.
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CHARACTER, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        Token character = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType)))
                            {
                                MλMatched(cursor.c.Value);
                                Token set = cursor.c.Value;
                                cursor.c.Save();
                                // The name after SET is required. If it fails, the rule returns
                                // null even though both keywords matched.
                                SqlAST.SqlName nameForCharacter = Name(cursor.c.CreateFragment());
                                if (AnyFail.MλIsFail(nameForCharacter))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    SqlAST.SqlName name = nameForCharacter;
                                    cursor.c.SyncParent();
                                    return CreateCharacterSet(character, set, name);
                                }
                            }
                            else
                            {
                                MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(parent);
            return null;
        }

        /// <summary>
        /// Kind of object a privilege applies to: the all-schemas form first,
        /// then a single object kind.
        /// </summary>
        protected virtual SqlAST.ISqlPrivilegedObjectType PrivilegedObjectType(in Fragment<Token> s)
        {
            // Tries its alternatives in order and returns the first that succeeds. Because
            // AllSchemaPrivileges is tried first, an input it accepts never reaches
            // ObjectPrivilege.
            var cursor = default(CursorForFragment<Token>);
            int parent = 0;

            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                cursor.c.Save();
                SqlAST.SqlAllSchemaPrivileges allSchemas = AllSchemaPrivileges(cursor.c.CreateFragment());
                if (AnyFail.MλIsFail(allSchemas))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return allSchemas;
                }
            }
            // Resetting to the recorded root index lets the second alternative start from the same
            // place as the first. It allocates again from the same fragment s.
            cursor.c.Reset(parent);

            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                cursor.c.Save();
                SqlAST.SqlObjectPrivilege objectPrivilege = ObjectPrivilege(cursor.c.CreateFragment());
                if (AnyFail.MλIsFail(objectPrivilege))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return objectPrivilege;
                }
            }
            // Both alternatives failed, so null is returned.
            cursor.c.Reset(parent);

            return null;
        }

        /// <summary>
        /// Comma-separated list of at least one object name.
        /// </summary>
        protected virtual SqlAST.SqlPrivilegedObjectNames PrivilegedObjectNames(in Fragment<Token> s)
        {
            // The sequence needs at least one name, so an empty list fails and returns null. Names
            // and separating commas are gathered into parallel lists for the node.
            var cursor = default(CursorForFragment<Token>);
            int parent = 0;

            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                cursor.c.Save();
                IList<SqlAST.SqlName> names = null;
                IList<Token> commas = null;
                Fragment<Token> fragment = cursor.c.CreateFragment();
                if (!NullableFail.MλIsFail(base.Seq<SqlAST.SqlName, SqlParser>(this, ref fragment,
                        new BaseParser.SequenceElementParser<SqlAST.SqlName, SqlParser>((SqlParser p, Fragment<Token> s2) => p.Name(in s2)),
                        Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreatePrivilegedObjectNames(names, commas);
                }
                // Undoes the failed sequence before the Reset.
                cursor.c.Rollback();
            }
            cursor.c.Reset(parent);
            return null;
        }

        /// <summary>
        /// Privileged object kind followed by a comma-separated list of names.
        /// </summary>
        protected virtual SqlAST.SqlPrivilegedObject PrivilegedObject(in Fragment<Token> s)
        {
            // The object kind must parse first. If it fails, the name list is never attempted.
            var cursor = default(CursorForFragment<Token>);
            int parent = 0;

            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                cursor.c.Save();
                SqlAST.ISqlPrivilegedObjectType privilegedObjectType = PrivilegedObjectType(cursor.c.CreateFragment());
                if (AnyFail.MλIsFail(privilegedObjectType))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // The type is held in a local because the name sequence below reuses the
                    // cursor before the node is built.
                    SqlAST.ISqlPrivilegedObjectType type = privilegedObjectType;
                    cursor.c.Save();
                    IList<SqlAST.SqlName> names = null;
                    IList<Token> commas = null;
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // Like PrivilegedObjectNames, this sequence has a minimum of 1, so the
                    // object kind must be followed by at least one name.
                    if (!NullableFail.MλIsFail(base.Seq<SqlAST.SqlName, SqlParser>(this, ref fragment,
                            new BaseParser.SequenceElementParser<SqlAST.SqlName, SqlParser>((SqlParser p, Fragment<Token> s2) => p.Name(in s2)),
                            Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreatePrivilegedObject(type, names, commas);
                    }
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(parent);
            return null;
        }

        /// <summary>
        /// Single object-kind keyword: DOMAIN, COLLATION, DATABASE, LANGUAGE,
        /// PARAMETER, SCHEMA, SEQUENCE, TABLESPACE, TRANSLATION, TYPE or TABLE.
        /// </summary>
        protected virtual SqlAST.SqlObjectPrivilege ObjectPrivilege(in Fragment<Token> s)
        {
            // ObjectPrivilege consumes exactly one token, and only when that token is one of the
            // listed object kinds.
            var cursor = default(CursorForFragment<Token>);
            int parent = 0;

            if (s.MλAlloc(ref cursor))
            {
                parent = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    cursor.c.Save();
                    var objectKinds = new[]
                    {
                        Tokens._DOMAIN,
                        Tokens._COLLATION,
                        Tokens._DATABASE,
                        Tokens._DOMAIN,
                        Tokens._LANGUAGE,
                        Tokens._PARAMETER,
                        Tokens._SCHEMA,
                        Tokens._SEQUENCE,
                        Tokens._TABLESPACE,
                        Tokens._TRANSLATION,
                        Tokens._TYPE,
                        Tokens._TABLE,
                    };
                    // The same current token is compared with each entry in array order, and the
                    // first match wins. Each kind checked before a match, or every kind when none
                    // matches, is reported through MλFailed.
                    foreach (var kind in objectKinds)
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(kind, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            Token objectKind = cursor.c.Value;
                            // The match is taken straight from the current token, so no separate
                            // Commit follows before the node is built.
                            cursor.c.SyncParent();
                            return CreateObjectPrivilege(objectKind);
                        }
                        MλFailed(cursor.c.Value);
                    }
                    // No kind matched, so the save taken before the loop is rolled back and the
                    // rule returns null.
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(parent);
            return null;
        }
    }
}
