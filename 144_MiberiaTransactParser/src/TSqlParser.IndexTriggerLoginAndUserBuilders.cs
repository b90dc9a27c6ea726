/*
 * Turns tokens and already-built subtrees into T-SQL syntax tree nodes for index, trigger, login,
 * user, role and database statements. Each builder wraps raw tokens with ToAtom, tagging them with
 * the keyword, operator or punctuator they stand for. Item lists are paired with their separating
 * commas through ToCommaSeq. Keyword groups such as SPLIT/MERGE or CHECK_POLICY/CHECK_EXPIRATION
 * go through the keyword mapper, which records both the enum value and the source text. A few
 * boolean helpers keep parser state (a procedure-return flag and bracketed-alias permission with a
 * select nesting depth) and return true, so a call does not change the outcome of a condition it
 * sits in.
 */
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

using Keyword = Miberia.AnsiSql.AST.Keyword;
using TSqlKeyword = Miberia.Transact.Sql.Ast.Keyword;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {     
        /// <summary>
        /// A spatial index kind fills only the third slot of the kind node; the first two stay
        /// empty.
        /// </summary>
        protected virtual TSqlCreateIndexKind CreateSpatialIndexKind(Token spatial)
        {
            return new TSqlCreateIndexKind(
                Option.Empty,
                Option.Empty,
                ToAtom(spatial, TSqlKeyword.Spatial));
        }

        /// <summary>
        /// The single secondaryType token is spread over three slots (VALUE, PATH, PROPERTY), and
        /// TokenOfKind passes it only to the slot whose kind it matches. For example, a PATH token
        /// yields null for the VALUE and PROPERTY slots, so at most one of the three is built from
        /// a real token.
        /// </summary>
        protected virtual TSqlIndexUsingClause CreateIndexUsingXmlIndex(
            Token usingTk, Token xml, Token index, SqlName xmlIndexName,
            Token forTk, Token secondaryType)
        {
            return new TSqlIndexUsingClause(
                ToAtom(usingTk, Keyword.Using), // using_clause
                ToAtom(xml, Keyword.Xml), // using_clause
                ToAtom(index, Keyword.Index), // using_clause
                xmlIndexName,
                ToAtom(forTk, Keyword.For), // xml_index_type
                ToAtom(TokenOfKind(secondaryType, Miberia.AnsiSql.Parser.Tokens._VALUE), Keyword.Value), // xml_index_type
                ToAtom(TokenOfKind(secondaryType, Miberia.AnsiSql.Parser.Tokens._PATH), Keyword.Path), // xml_index_type
                ToAtom(TokenOfKind(secondaryType, Tokens._PROPERTY), TSqlKeyword.Property)); // xml_index_type
        }

        /// <summary>
        /// Returns the token only when it is non-null and its kind equals the given kind; every
        /// other case gives null.
        /// </summary>
        private static Token TokenOfKind(Token token, int kind)
        {
            if(token != null && token.kind == kind)
            {
                return token;
            }
            return null;
        }

        /// <summary>
        /// Uses the same node type as the XML form, but only USING and the scheme name are set; the
        /// XML, INDEX, FOR and secondary-type slots are empty.
        /// </summary>
        protected virtual TSqlIndexUsingClause CreateIndexUsingTessellation(
            Token usingTk, SqlName tessellationScheme)
        {
            return new TSqlIndexUsingClause(
                ToAtom(usingTk, Keyword.Using),
                Option.Empty,
                Option.Empty,
                tessellationScheme,
                Option.Empty,
                Option.Empty,
                Option.Empty,
                Option.Empty);
        }

        /// <summary>
        /// Builds the single-expression form of an index option, name = value.
        /// </summary>
        protected virtual TSqlIndexOptionValue CreateIndexOptionValue(
            SqlName indexOption, Token equal, SqlExpr value)
        {
            return new TSqlIndexOptionValue(indexOption, ToAtom(equal, Operator.Equal), value);
        }

        /// <summary>
        /// Builds the parenthesized list form, name = (v1, v2, ...). ToCommaSeq pairs the values
        /// with the commas between them, for example three values with two commas.
        /// </summary>
        protected virtual TSqlIndexOptionValueList CreateIndexOptionValueList(
            SqlName indexOption, Token equal, Token lpar,
            IList<SqlExpr> values, IList<Token> commas, Token rpar)
        {
            return new TSqlIndexOptionValueList(
                indexOption, ToAtom(equal, Operator.Equal), ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(values, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The SPLIT or MERGE token is resolved through SplitOrMergeKeyword, so it carries its enum
        /// value as well as its text.
        /// </summary>
        protected virtual TSqlRangeOptionStatement CreateRangeOptionStatement(Token splitOrMergeKeyword, Token range, SqlExpr boundary)
        {
            return new TSqlRangeOptionStatement(
                this.SplitOrMergeKeyword(splitOrMergeKeyword), ToAtom(range, Keyword.Range), boundary);
        }

        /// <summary>
        /// A null token gives a null keyword, so a missing SPLIT/MERGE is tolerated here. Otherwise
        /// the mapper resolves the token against the TSqlSplitOrMerge enum, looked up by its type
        /// name, and alias.val keeps the text as written.
        /// </summary>
        protected virtual TSqlSplitOrMergeKeyword SplitOrMergeKeyword(Token alias)
        {
            if (alias == null)
                return null;

            var keyword = mapper.GetKeyword<TSqlSplitOrMerge>(
                alias, typeof(TSqlSplitOrMerge).Name);
            return new TSqlSplitOrMergeKeyword(
                alias.val, keyword, ref CreateAtomMetadata(alias));
        }

        /// <summary>
        /// The '=' here is recorded as Operator.Assign, whereas the other option builders in this
        /// file use Operator.Equal.
        /// </summary>
        protected virtual TSqlTableOptionLockEscalation CreateAlterTableOptionLockEscalation(
            Token lockEsclation, Token equals, Token alias)
        {
            return new TSqlTableOptionLockEscalation(
                ToAtom(lockEsclation,
                       TSqlKeyword.Lock_Escalation),
                       ToAtom(equals, Operator.Assign),
                       EscalationMethodKeyword(alias)
                       );
        }

        /// <summary>
        /// The LOCK_ESCALATION value (TABLE, AUTO or DISABLE) as its keyword node, through the keyword
        /// mapper like the other keyword groups.
        /// </summary>
        protected virtual TSqlLockEscalationMethodKeyword EscalationMethodKeyword(Token alias)
        {
            // Unlike SplitOrMergeKeyword there is no null check; alias.val is read directly, so
            // the caller must pass a token.
            return new TSqlLockEscalationMethodKeyword(alias.val,
                mapper.GetKeyword<TSqlLockEscalationMethodKeywordEnum>(alias, nameof(TSqlLockEscalationMethodKeywordEnum)),
                ref CreateAtomMetadata(alias));
        }

        /// <summary>
        /// The ENABLE or DISABLE part is built by CreateEnableDisableKeyword, and the
        /// FILETABLE_NAMESPACE token becomes a plain keyword atom.
        /// </summary>
        protected virtual TSqlEnableDisableFileTableNamespaceAction CreateEnableDisableFileTableNamespace(Token enableDisable, Token name)
        {
            return new TSqlEnableDisableFileTableNamespaceAction(
                CreateEnableDisableKeyword(enableDisable),
                ToAtom(name, TSqlKeyword.Filetable_Namespace));
        }

        /// <summary>
        /// Every token is passed to ToAtom, including the OR and ALTER tokens.
        /// </summary>
        protected virtual TSqlCreateOrAlterTriggerStart CreateCreateOrAlterTriggerStart(Token create, Token orTk, Token alterTk, Token trigger, SqlName name)
        {
            return new TSqlCreateOrAlterTriggerStart(
                ToAtom(create, Keyword.Create),
                ToAtom(orTk, Keyword.Or),
                ToAtom(alterTk, Keyword.Alter),
                ToAtom(trigger, Keyword.Trigger),
                name
                );
        }

        protected virtual TSqlWithAppend CreateWithAppend(Token withTk, Token appendTk)
        {
            return new TSqlWithAppend(
                ToAtom(withTk, Keyword.With),
                ToAtom(appendTk, TSqlKeyword.Append));
        }

        /// <summary>
        /// Pairs the trigger events with their separating commas into one comma sequence.
        /// </summary>
        protected virtual TSqlMultipleTriggerEvent CreateMultipleTriggerEvent(
            IList<SqlTriggerEvent> triggerEvents, IList<Token> commas)
        {
            return new TSqlMultipleTriggerEvent(ToCommaSeq(triggerEvents, commas));
        }

        protected virtual TSqlLogonTriggerClause CreateLogonTriggerClause(Token logonTk)
        {
            return new TSqlLogonTriggerClause(ToAtom(logonTk, Keyword.Logon));
        }

        /// <summary>
        /// Target clause for ON ALL SERVER triggers.
        /// </summary>
        protected virtual TSqlTriggerOnAllServerClause CreateTriggerOnAllServerClause(Token on, Token allTk, Token serverTk)
        {
            return new TSqlTriggerOnAllServerClause(
                ToAtom(on, Keyword.On),
                ToAtom(allTk, Keyword.All),
                ToAtom(serverTk, Keyword.Server));
        }

        /// <summary>
        /// Target clause for ON DATABASE triggers.
        /// </summary>
        protected virtual TSqlTriggerOnDatabaseClause CreateTriggerOnDatabaseClause(Token on, Token databaseTk)
        {
            return new TSqlTriggerOnDatabaseClause(
                ToAtom(on, Keyword.On),
                ToAtom(databaseTk, Keyword.Database));
        }

        /// <summary>
        /// The declared return type is the base SqlActionTime, but the value is always the T-SQL
        /// FOR variant.
        /// </summary>
        protected virtual SqlActionTime CreateForActionTime(Token forTk)
        {
            return new TSqlForActionTime(ToAtom(forTk, Keyword.For));
        }

        /// <summary>
        /// Wraps an already-built ENABLE/DISABLE keyword in a status option node.
        /// </summary>
        protected virtual TSqlStatusOption CreateStatusOption(SqlEnableDisableKeyword tk)
        {
            return new TSqlStatusOption(tk);
        }

        /// <summary>
        /// Maps the token through the TSqlMustChangeUnlockEnum keyword group. tk.val is read
        /// without a null check, so tk must be present.
        /// </summary>
        protected virtual TSqlMustChangeUnlockKeyword ToMustChangeUnlockKeyword(Token tk)
        {
            var keyword = mapper.GetKeyword<TSqlMustChangeUnlockEnum>(
                tk, typeof(TSqlMustChangeUnlockEnum).Name);
            return new TSqlMustChangeUnlockKeyword(
                tk.val, keyword, ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// Holds two MUST_CHANGE/UNLOCK keywords, the first and second values in the order they
        /// were parsed.
        /// </summary>
        protected virtual TSqlPasswordOption CreatePasswordOption(TSqlMustChangeUnlockKeyword firstValue, TSqlMustChangeUnlockKeyword secondValue)
        {
            return new TSqlPasswordOption(firstValue, secondValue);
        }

        protected virtual TSqlNoCredential CreateNoCredential(Token tkno, Token tkcredential)
        {
            return new TSqlNoCredential(
                ToAtom(tkno, Keyword.No),
                ToAtom(tkcredential, TSqlKeyword.Credential)
                );
        }

        /// <summary>
        /// Builds CHECK_POLICY or CHECK_EXPIRATION = ON|OFF; the option name is resolved by
        /// ToCheckPolicyExpirationKeyword and the ON/OFF keyword comes in already built.
        /// </summary>
        protected virtual TSqlCheckOnOff CreateCheckOnOff(Token tk, Token tkeq, SqlOnOffKeyword onOff)
        {
            return new TSqlCheckOnOff(ToCheckPolicyExpirationKeyword(tk), ToAtom(tkeq, Operator.Equal), onOff);
        }

        /// <summary>
        /// Same mapper pattern as ToMustChangeUnlockKeyword, against the
        /// TSqlCheckPolicyExpirationEnum group.
        /// </summary>
        protected virtual TSqlCheckPolicyExpirationKeyword ToCheckPolicyExpirationKeyword(Token tk)
        {
            var keyword = mapper.GetKeyword<TSqlCheckPolicyExpirationEnum>(
                tk, typeof(TSqlCheckPolicyExpirationEnum).Name);
            return new TSqlCheckPolicyExpirationKeyword(
                tk.val, keyword, ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// The ADD or DROP keyword arrives already built; only the CREDENTIAL token is wrapped
        /// here.
        /// </summary>
        protected virtual TSqlAddDropCredential CreateAddDropCredential(TSqlAddDropKeyword keyword, Token tkcredential, SqlName credentialName)
        {
            return new TSqlAddDropCredential(keyword, ToAtom(tkcredential, TSqlKeyword.Credential), credentialName);
        }

        /// <summary>
        /// Builds OLD_PASSWORD = literal; the value is restricted to a literal expression, while
        /// CreateSetPassword accepts any expression.
        /// </summary>
        protected virtual TSqlOldPassword CreateOldPassword(Token tk, Token tkeq, SqlLiteralExpr expr)
        {
            return new TSqlOldPassword(ToAtom(tk, TSqlKeyword.Old_password), ToAtom(tkeq, Operator.Equal), expr);
        }

        /// <summary>
        /// The option name is resolved by ToSetOptionAssignKeyword; the assigned value is a name,
        /// not an expression.
        /// </summary>
        protected virtual TSqlSetOptionAssign CreateSetOptionAssign(Token tk, Token tkeq, SqlName value)
        {
            return new TSqlSetOptionAssign(ToSetOptionAssignKeyword(tk), ToAtom(tkeq, Operator.Equal), value);
        }

        protected virtual TSqlSetOptionAssignKeyword ToSetOptionAssignKeyword(Token tk)
        {
            var keyword = mapper.GetKeyword<TSqlSetOptionAssignEnum>(
                tk, typeof(TSqlSetOptionAssignEnum).Name);
            return new TSqlSetOptionAssignKeyword(
                tk.val, keyword, ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// The HASHED token and the trailing password option are passed through as given.
        /// </summary>
        protected virtual TSqlSetPassword CreateSetPassword(Token tkpassword, Token tkeq, SqlExpr expr, Token tkhashed, TSqlSetPasswordOption passOp)
        {
            return new TSqlSetPassword(ToAtom(tkpassword, TSqlKeyword.Password), ToAtom(tkeq, Operator.Equal),
                expr,
                ToAtom(tkhashed, TSqlKeyword.Hashed),
                passOp);
        }

        /// <summary>
        /// Pairs the login option list with its commas under a single WITH atom. The same node is
        /// used by CreateCreateLoginStatement.
        /// </summary>
        protected virtual TSqlWithAlterLoginOption CreateWithAlterLoginOption(Token tkwith, IList<ISqlSetOption> opList, IList<Token> commas)
        {
            return new TSqlWithAlterLoginOption(ToAtom(tkwith, Keyword.With), ToCommaSeq(opList, commas));
        }

        /// <summary>
        /// The body is any ISqlAlterLoginBody built elsewhere, so this node only adds ALTER LOGIN
        /// and the login name.
        /// </summary>
        protected virtual TSqlAlterLoginStatement CreateAlterLoginStatement(Token tkalter, Token tklogin, SqlName loginName, ISqlAlterLoginBody body)
        {
            return new TSqlAlterLoginStatement(ToAtom(tkalter, Keyword.Alter), ToAtom(tklogin, TSqlKeyword.Login), loginName, body);
        }

        /// <summary>
        /// Takes both a WITH option node and an external provider node, each as given by the
        /// caller.
        /// </summary>
        protected virtual TSqlCreateLoginStatement CreateCreateLoginStatement(Token tkcreate, Token tklogin, SqlName loginName, TSqlWithAlterLoginOption withOption, TSqlExternalProvider externalProvider)
        {
            return new TSqlCreateLoginStatement(ToAtom(tkcreate, Keyword.Create), ToAtom(tklogin, TSqlKeyword.Login), loginName, withOption, externalProvider);
        }

        /// <summary>
        /// Builds ADD|DROP MEMBER principal for ALTER ROLE.
        /// </summary>
        protected virtual TSqlAlterRoleMember CreateAlterRoleMember(TSqlAddDropKeyword addOrDrop, Token member, ISqlName databasePrincipal)
        {
            return new TSqlAlterRoleMember(addOrDrop, ToAtom(member, Keyword.Member), databasePrincipal);
        }

        /// <summary>
        /// Builds WITH NAME = newName for ALTER ROLE.
        /// </summary>
        protected virtual TSqlAlterRoleWithName CreateAlterRoleWithName(Token with, Token name, Token equal, ISqlName newName)
        {
            return new TSqlAlterRoleWithName(
                ToAtom(with, Keyword.With),
                ToAtom(name, Keyword.Name),
                ToAtom(equal, Operator.Equal),
                newName);
        }

        /// <summary>
        /// Reads the flag that SetProcedureReturn writes.
        /// </summary>
        protected bool IsProcedureReturn()
        {
            return isProcedureReturn;
        }

        /// <summary>
        /// Stores the flag and returns true, so the call can be used as a condition without
        /// changing its result.
        /// </summary>
        protected bool SetProcedureReturn(bool value)
        {
            isProcedureReturn = value;
            return true;
        }

        /// <summary>
        /// Calls must come in pairs, true then false, around each nested select. With true, the
        /// flag is set and the depth goes up; with false, the flag is cleared only at depth 1 and
        /// the depth goes down. For example, with two nested selects the depth goes 1, 2, then 1
        /// with the flag still set, then 0 with the flag cleared. Only the outermost close turns
        /// bracketed aliases off.
        /// </summary>
        protected bool AllowAliasWithSquaredBrackets(bool allowBrackets)
        {
            if (allowBrackets)
            {
                isSquaredAlias = allowBrackets;
                selectRecursionDepth = selectRecursionDepth + 1;
            }
            else
            {
                if (selectRecursionDepth == 1)
                    isSquaredAlias = allowBrackets;
                selectRecursionDepth = selectRecursionDepth - 1;
            }
            return true;
        }

        /// <summary>
        /// FOR or FROM is resolved by ToForOrFromKeyword, then followed by LOGIN and the login
        /// name.
        /// </summary>
        protected virtual TSqlForOrFromLogin CreateForOrFromLogin
            (Token forOrFrom, Token login, SqlName loginName)
        {
            return new TSqlForOrFromLogin(
                ToForOrFromKeyword(forOrFrom), ToAtom(login, TSqlKeyword.Login), loginName);
        }

        /// <summary>
        /// Pairs the limited option lists with their commas after a single WITH atom.
        /// </summary>
        protected virtual TSqlWithLimitedOptions CreateWithLimitedOptionsList
            (Token with, IList<TSqlLimitedOptionsList> limitedOptionsList, IList<Token> commas)
        {
            return new TSqlWithLimitedOptions(
                ToAtom(with, Keyword.With), ToCommaSeq(limitedOptionsList, commas));
        }

        /// <summary>
        /// All parts of CREATE USER after the user name (login, external provider, WITHOUT LOGIN,
        /// WITH options) are passed through exactly as given.
        /// </summary>
        protected virtual TSqlCreateUser CreateCreateUser
            (Token create, Token user, SqlName userName,
            TSqlForOrFromLogin forOrFromLogin, TSqlExternalProvider externalProvider,
            TSqlWithoutLogin withoutLogin, TSqlWithLimitedOptions withLimitedOptions)
        {
            return new TSqlCreateUser(
                ToAtom(create, Keyword.Create), ToAtom(user, Keyword.User),
                userName, forOrFromLogin, externalProvider, withoutLogin, withLimitedOptions);
        }

        /// <summary>
        /// Builds WITHOUT LOGIN from its two keyword tokens.
        /// </summary>
        protected virtual TSqlWithoutLogin CreateWithoutLogin(Token without, Token login)
        {
            return new TSqlWithoutLogin(
                ToAtom(without, Keyword.Without), ToAtom(login, TSqlKeyword.Login));
        }

        /// <summary>
        /// Shares ToForOrFromKeyword with CreateForOrFromLogin, so FOR and FROM are handled the
        /// same way in both.
        /// </summary>
        protected virtual TSqlExternalProvider CreateExternalProvider(
            Token forOrFrom, Token external, Token provider)
        {
            return new TSqlExternalProvider(
                ToForOrFromKeyword(forOrFrom),
                ToAtom(external, Keyword.External), ToAtom(provider, TSqlKeyword.Provider));
        }

        /// <summary>
        /// Builds DEFAULT_SCHEMA = schemaName.
        /// </summary>
        protected virtual TSqlDefaultSchemaName CreateDefaultSchemaName
            (Token defaultSchema, Token equal, SqlName schemaName)
        {
            return new TSqlDefaultSchemaName(
                ToAtom(defaultSchema, TSqlKeyword.Default_Schema),
                ToAtom(equal, Operator.Equal), schemaName);
        }

        /// <summary>
        /// The value is either a keyword or a language name, carried as a Choice built by the
        /// caller.
        /// </summary>
        protected virtual TSqlDefaultLanguage CreateDefaultLanguage
            (Token defaultLanguage, Token equal, Choice<SqlKeyword, SqlName> noneOrLanguageName)
        {
            return new TSqlDefaultLanguage(
                ToAtom(defaultLanguage, TSqlKeyword.Default_Language),
                ToAtom(equal, Operator.Equal), noneOrLanguageName);
        }

        /// <summary>
        /// The ON/OFF token is turned into a keyword by CreateOnOffKeyword.
        /// </summary>
        protected virtual TSqlAllowEncryptedValue CreateAllowEncryptedValueModifications(
            Token allowEncrypValModif, Token equal, Token onOrOff)
        {
            return new TSqlAllowEncryptedValue(ToAtom(allowEncrypValModif, TSqlKeyword.Allow_Encrypted_Value_Modifications),
                ToAtom(equal, Operator.Equal), CreateOnOffKeyword(onOrOff));
        }

        /// <summary>
        /// Has no access modifier, so it is private and not virtual, unlike the other builders. The
        /// database is either a name or a keyword, carried as a Choice.
        /// </summary>
        TSqlAlterDatabase CreateAlterDatabase(
                Token alter, Token database,
                Choice<SqlName, SqlKeyword> currentOrDatabaseName,
                ITSqlAlterDatabaseOptions databaseOptions)
        {
            return new TSqlAlterDatabase(
                ToAtom(alter, Keyword.Alter), ToAtom(database, Keyword.Database),
                currentOrDatabaseName, databaseOptions);
        }
    }
}
