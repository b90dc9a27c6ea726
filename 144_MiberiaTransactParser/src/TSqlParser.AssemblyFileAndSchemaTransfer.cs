/*
 * Parses the T-SQL clauses ALTER ASSEMBLY … ADD FILE FROM and ALTER SCHEMA … TRANSFER, and
 * overrides how a return value is recognised, on top of the base SqlParser. Each rule follows one
 * backtracking scheme on a cursor over a token fragment. It matches keywords one at a time, with
 * MλMatched or MλFailed recording each try. Before a sub-rule it calls Save, and it calls Rollback
 * if that sub-rule fails or Sync and Commit if it succeeds. On success it calls SyncParent and
 * builds the node through a Create… factory. On failure it calls Reset back to the root index
 * taken at entry and returns null. AlterAssemblyAddFile calls AssemblyFile for each list item, and
 * AlterSchemaTransfer calls TransferEntityType.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /* ALTER ASSEMBLY assembly_name
        ADD FILE FROM <client_file_specifier> [,...n] [ AS file_name ] */
        protected virtual TSqlAlterAssemblyAddFile AlterAssemblyAddFile(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            // When MλAlloc yields no cursor, the rule skips every match attempt and returns null
            // straight away.
            if (s.MλAlloc(out c))
            {
                int rootIndex = c.RootIndex;
                if (c.MoveNext())
                {
                    // The rule starts at ADD, so ALTER ASSEMBLY and the assembly name have to be
                    // consumed before this method is called.
                    if (!c.Value.MλMatch(Tokens._ADD, this, default(RObjectType)))
                        MλFailed(c.Value);
                    else
                    {
                        MλMatched(c.Value);
                        Token _addToken = c.Value;
                        if (c.MoveNext())
                        {
                            if (!c.Value.MλMatch(Tokens._FILE, this, default(RObjectType)))
                                MλFailed(c.Value);
                            else
                            {
                                MλMatched(c.Value);
                                Token _fileToken = c.Value;
                                if (c.MoveNext())
                                {
                                    if (!c.Value.MλMatch(Tokens._FROM_, this, default(RObjectType)))
                                        MλFailed(c.Value);
                                    else
                                    {
                                        MλMatched(c.Value);
                                        Token _fromToken = c.Value;
                                        // The position after FROM is saved so that a failed list
                                        // parse can be rolled back to it.
                                        c.Save();
                                        IList<TSqlAssemblyFile> files = default;
                                        IList<Token> comaTokens = default;
                                        // The list is read as one or more AssemblyFile items
                                        // separated by commas, with no upper bound. The items fill
                                        // files and the separators fill comaTokens. For example,
                                        // 'a.dll' AS 'a', 'b.dll' gives two files and one comma
                                        // token. The lambda calls the virtual AssemblyFile, so a
                                        // subclass override is used for every item.
                                        if (!Seq<TSqlAssemblyFile, TSqlParser>(this, c.CreateFragment(), (TSqlParser p, Fragment<Token> s2) => p.AssemblyFile(in s2), Tokens._COMMA, ref files, ref comaTokens, false, 1, int.MaxValue).MλIsFail())
                                        {
                                            // Sync followed by Commit keeps the tokens the list
                                            // consumed before the node is built.
                                            c.Sync();
                                            c.Commit();
                                            // (((((_addToken)_fileToken)_fromToken) { files } / { comaTokens }))
                                            {
                                                c.SyncParent();
                                                return CreateAlterAssemblyAddFile(_addToken, _fileToken, _fromToken, files, comaTokens);
                                            }
                                        }
                                        // This point is reached only when the list failed, so the
                                        // saved position after FROM is rolled back.
                                        c.Rollback();
                                    }
                                }
                            }
                        }
                    }
                }
                // Every failed match in the ADD FILE FROM chain falls through to here, which
                // rewinds to the entry index before returning null.
                c.Reset(rootIndex);
            }
            return null;
        }

        /* client_file_specifier ::= <path> | FILEBYTES = ...
        client_file_specifier [ AS file_name ] */
        protected virtual TSqlAssemblyFile AssemblyFile(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            if (s.MλAlloc(out c))
            {
                int rootIndex = c.RootIndex;
                c.Save();
                // The file specifier is any expression, for example a string path or a FILEBYTES
                // value. If it fails, the whole rule fails.
                SqlExpr file1s = Expression(c.CreateFragment());
                if (file1s.MλIsFail())
                    c.Rollback();
                else
                {
                    c.Sync();
                    c.Commit();
                    SqlExpr fileName = default(SqlExpr);
                    Token _asToken = default(Token);
                    // This saves the position just after the specifier, so that a partial AS
                    // clause can be undone.
                    c.Save();
                    // When no token follows the specifier, the item ends there with no AS token
                    // and no file name.
                    if (!c.MoveNext())
                    {
                        c.SyncParent();
                        return CreateAssemblyFile(file1s, _asToken, fileName);
                    }
                    // Both values are still their defaults at this point. Restoring them later
                    // leaves the node with no AS part.
                    SqlExpr savedFileName = fileName;
                    Token savedAsToken = _asToken;
                    // A token that is not AS, such as the comma of the enclosing list, is not an
                    // error. It just means this item has no alias.
                    if (!c.Value.MλMatch(Tokens._AS, this, default(RObjectType)))
                        MλFailed(c.Value);
                    else
                    {
                        MλMatched(c.Value);
                        _asToken = c.Value;
                        c.Save();
                        // Whatever follows AS must parse as an expression. If it does not, the AS
                        // token is given up as well, not only the name.
                        SqlExpr asName = Expression(c.CreateFragment());
                        if (asName.MλIsFail())
                            c.Rollback();
                        else
                        {
                            c.Sync();
                            c.Commit();
                            fileName = asName;
                            c.SyncParent();
                            return CreateAssemblyFile(file1s, _asToken, fileName);
                        }
                    }
                    /* client_file_specifier without AS file_name */
                    c.Restore();
                    // After Restore, the node is built from the specifier alone, so the unmatched
                    // token stays for the caller. In a list, that caller is Seq reading the next
                    // comma.
                    fileName = savedFileName;
                    _asToken = savedAsToken;
                    c.SyncParent();
                    return CreateAssemblyFile(file1s, _asToken, fileName);
                }
                // This is reached only when the leading expression failed.
                c.Reset(rootIndex);
            }
            return null;
        }

        /* ALTER SCHEMA schema_name TRANSFER entity_type::securable_name */
        protected virtual TSqlAlterSchemaTransfer AlterSchemaTransfer(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            // Bit 0 of rems records whether the fallback alternative (a plain name) has already
            // been tried. This keeps the fallback to a single attempt.
            uint rems = 0u;
            if (s.MλAlloc(out c))
            {
                /* (relaxed)
                ALTER SCHEMA schema_name TRANSFER <securable_transfer>
                securable_transfer::= entity_type :: securable_name */
                int rootIndex = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!c.Value.MλMatch(Tokens._ALTER, this, default(RObjectType)))
                        MλFailed(c.Value);
                    else
                    {
                        MλMatched(c.Value);
                        Token _alterToken = c.Value;
                        if (c.MoveNext())
                        {
                            if (!c.Value.MλMatch(Tokens._SCHEMA, this, default(RObjectType)))
                                MλFailed(c.Value);
                            else
                            {
                                MλMatched(c.Value);
                                Token _schemaToken = c.Value;
                                c.Save();
                                // The schema name is parsed as a Name sub-rule and is committed
                                // before TRANSFER is looked for.
                                SqlName _schemaName = Name(c.CreateFragment());
                                if (_schemaName.MλIsFail())
                                    c.Rollback();
                                else
                                {
                                    c.Sync();
                                    c.Commit();
                                    Token _transferToken = default(Token);
                                    // If the tokens end after the schema name, or the next token
                                    // is not TRANSFER, the whole statement fails and is reset.
                                    if (c.MoveNext())
                                    {
                                        if (!c.Value.MλMatch(Tokens._TRANSFER, this, default(RObjectType)))
                                            MλFailed(c.Value);
                                        else
                                        {
                                            MλMatched(c.Value);
                                            _transferToken = c.Value;
                                        /* ALTER SCHEMA schema_name TRANSFER (securable_transfer) */
                                        // <securable_transfer> ::= <relaxed>
                                        // <securable_transfer> ::= entity_type :: securable_name
                                        // <relaxed> ::= ortho_name
                                        // <entity_type> ::= OBJECT
                                        // <entity_type> ::= XML SCHEMA COLLECTION
                                        // <entity_type> ::= TYPE
                                        // <ortho_name> ::= Name
                                            c.Save();
                                            /* <entity_type> :: securable_name */
                                            rems &= ~1u;
                                            TSqlTransferEntityType entityTypeToken = default(TSqlTransferEntityType);
                                            // The first alternative is an entity type with its
                                            // trailing double colon, followed by a securable name.
                                            // For example, OBJECT :: dbo.T yields the entity type
                                            // node and the name dbo.T.
                                            c.Save();
                                            TSqlTransferEntityType parsedEntityType = TransferEntityType(c.CreateFragment());
                                            // If no entity type matches, control goes to the
                                            // fallback below without trying a securable name.
                                            if (parsedEntityType.MλIsFail())
                                                c.Rollback();
                                            else
                                            {
                                                c.Sync();
                                                c.Commit();
                                                entityTypeToken = parsedEntityType;
                                                c.Save();
                                                // An entity type that is not followed by a valid
                                                // name also leads to the fallback. The entity type
                                                // is discarded when the position is restored.
                                                SqlName securableName = Name(c.CreateFragment());
                                                if (securableName.MλIsFail())
                                                    c.Rollback();
                                                else
                                                {
                                                    c.Sync();
                                                    c.Commit();
                                                    c.SyncParent();
                                                    return CreateAlterSchemaTransfer(_alterToken, _schemaToken, _schemaName, _transferToken, entityTypeToken, securableName);
                                                }
                                            }
                                            // The bit is clear on the first arrival, so the
                                            // relaxed form is tried once. For example, TRANSFER
                                            // dbo.T has no entity type and is parsed here as a
                                            // bare name.
                                            if ((rems & 1u) == 0)
                                            {
                                                rems |= 1u;
                                                // Restore returns to the position saved right after
                                                // TRANSFER, and the entity type is cleared so the
                                                // node reports none.
                                                c.Restore();
                                                entityTypeToken = default(TSqlTransferEntityType);
                                                /* ortho_name */
                                                c.Save();
                                                // The relaxed form passes a default entity type to
                                                // the same factory. That is how it differs from the
                                                // typed form in the resulting node.
                                                SqlName _orthoName = Name(c.CreateFragment());
                                                if (_orthoName.MλIsFail())
                                                    c.Rollback();
                                                else
                                                {
                                                    c.Sync();
                                                    c.Commit();
                                                    c.SyncParent();
                                                    return CreateAlterSchemaTransfer(_alterToken, _schemaToken, _schemaName, _transferToken, entityTypeToken, _orthoName);
                                                }
                                            }
                                            // Both alternatives failed, so the position saved
                                            // after TRANSFER is rolled back before the outer
                                            // reset.
                                            c.Rollback();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                c.Reset(rootIndex);
            }
            return null;
        }

        /* <entity_type> ::= OBJECT */
        /* <entity_type> ::= TYPE*/
        /* <entity_type> ::= XML SCHEMA COLLECTION::  */
        protected virtual TSqlTransferEntityType TransferEntityType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            // Bit 0 of rems marks that the TYPE keyword has been tried. The loop below therefore
            // runs at most twice.
            uint rems = 0u;
            if (s.MλAlloc(out c))
            {
                /* <entity_type> ::= [ OBJECT ] :: 
                | TYPE :: */
                int rootIndex = c.RootIndex;
                if (c.MoveNext())
                {
                    // The position of the first token is saved so that an OBJECT that lacks its
                    // double colon can be undone before TYPE is tried.
                    c.Save();
                    rems &= ~1u;
                    bool keywordMatched;
                    if (!c.Value.MλMatch(Tokens._OBJECT, this, default(RObjectType)))
                    {
                        MλFailed(c.Value);
                        keywordMatched = false;
                    }
                    else
                    {
                        MλMatched(c.Value);
                        keywordMatched = true;
                    }
                    // The first pass handles OBJECT. The second pass handles TYPE, which is
                    // matched at the end of the loop. Both passes share the same double-colon
                    // check.
                    while (true)
                    {
                        if (keywordMatched)
                        {
                            // Despite its name, this variable holds whichever keyword matched,
                            // OBJECT or TYPE. Either one becomes the first argument of
                            // CreateTransferEntityType.
                            Token objectToken = c.Value;
                            if (c.MoveNext())
                            {
                                if (!c.Value.MλMatch(Tokens._DOUBLECOLON, this, default(RObjectType)))
                                    MλFailed(c.Value);
                                else
                                {
                                    MλMatched(c.Value);
                                    Token doubleColonToken = c.Value;
                                    c.SyncParent();
                                    return CreateTransferEntityType(objectToken, null, null, null, doubleColonToken);
                                }
                            }
                            // A keyword without a following double colon is undone here, so the
                            // next alternative starts from the saved position.
                            c.Restore();
                        }
                        // Once TYPE has also been tried, the loop stops and falls to the rollback.
                        if ((rems & 1u) != 0)
                            break;
                        rems |= 1u;
                        // Example with TYPE :: x. OBJECT fails on the first pass, the bit is set,
                        // TYPE matches here, and the next pass finds the double colon and returns.
                        keywordMatched = c.Value.MλMatch(Tokens._TYPE, this, default(RObjectType));
                        if (keywordMatched)
                            MλMatched(c.Value);
                        else
                            MλFailed(c.Value);
                    }
                    // Neither OBJECT :: nor TYPE :: matched, so the saved position is rolled back
                    // and the cursor is reset. Then the XML form is tried on a freshly allocated
                    // cursor over the same fragment.
                    c.Rollback();
                }
                c.Reset(rootIndex);
            }
            // These three tokens are filled step by step as XML SCHEMA COLLECTION is matched. They
            // are passed to the factory only when the whole sequence, including the double colon,
            // is present.
            Token xmlToken = default(Token);
            Token schemaToken = default(Token);
            Token collectionToken = default(Token);
            /* XML SCHEMA COLLECTION */
            if (s.MλAlloc(out c))
            {
                int rootIndex = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!c.Value.MλMatch(Tokens._XML, this, default(RObjectType)))
                        MλFailed(c.Value);
                    else
                    {
                        MλMatched(c.Value);
                        xmlToken = c.Value;
                        if (c.MoveNext())
                        {
                            if (!c.Value.MλMatch(Tokens._SCHEMA, this, default(RObjectType)))
                                MλFailed(c.Value);
                            else
                            {
                                MλMatched(c.Value);
                                schemaToken = c.Value;
                                if (c.MoveNext())
                                {
                                    if (!c.Value.MλMatch(Tokens._COLLECTION, this, default(RObjectType)))
                                        MλFailed(c.Value);
                                    else
                                    {
                                        MλMatched(c.Value);
                                        collectionToken = c.Value;
                                        if (c.MoveNext())
                                        {
                                            // The double colon is part of the entity type in every
                                            // alternative, so the securable name that
                                            // AlterSchemaTransfer parses next starts right after
                                            // it.
                                            if (!c.Value.MλMatch(Tokens._DOUBLECOLON, this, default(RObjectType)))
                                                MλFailed(c.Value);
                                            else
                                            {
                                                MλMatched(c.Value);
                                                Token doubleColonToken = c.Value;
                                                c.SyncParent();
                                                // The first argument is null here, which marks the
                                                // three-keyword form in the node instead of the
                                                // single-keyword form.
                                                return CreateTransferEntityType(null, xmlToken, schemaToken, collectionToken, doubleColonToken);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // If any of XML, SCHEMA, COLLECTION or the double colon is missing, this
                // alternative fails and the method returns null.
                c.Reset(rootIndex);
            }
            return null;
        }

        /// <summary>
        /// Adds a T-SQL case ahead of the base rule. When the fragment opens with SELECT and
        /// IsProcedureReturn reports true, this rule returns the default value after SyncParent
        /// without asking the base parser. In every other case the base rule decides.
        /// </summary>
        protected override ISqlReturnValue ReturnValue(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            if (s.MλAlloc(out c))
            {
                var rootIndex = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!c.Value.MλMatch(Tokens._SELECT, this, default(RObjectType)))
                        MλFailed(c.Value);
                    else
                    {
                        MλMatched(c.Value);
                        // The SELECT keyword alone is not enough. IsProcedureReturn must also
                        // agree before the base parser is bypassed.
                        if (IsProcedureReturn())
                        {
                            c.SyncParent();
                            return default(ISqlReturnValue);
                        }
                    }
                }

                // The cursor moved over the first token, so it is reset before the unchanged
                // fragment is handed to the base parser.
                c.Reset(rootIndex);
            }

            // If MλAlloc fails, the base rule is still tried, because this call is outside the
            // allocation check.
            return base.ReturnValue(in s);
        }
    }
}
