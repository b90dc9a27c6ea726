/*
 * Builds T-SQL syntax-tree nodes for restore options, opening and closing keys, RAISERROR, REVOKE
 * class types, ending conversations, and the WAITFOR, RECEIVE and GET CONVERSATION GROUP forms.
 * Each public factory creates the fixed keyword, operator and punctuator tokens itself. It takes
 * ANSI keywords from SqlEmit.Instance and T-SQL keywords from Instance, and passes the caller's
 * comments value to every token it creates. It then normalizes the optional arguments: it wraps
 * them with Option.New, replaces null with an empty Sequence or a freshly built default clause, or
 * resolves nullable bool flags against the matching DefaultValue fields. Everything then goes to
 * an internal Create method, which only calls the node constructor with the same arguments in the
 * same order, so it expects values that are already normalized.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiOperator = Miberia.AnsiSql.AST.Operator;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {

        /// <summary>
        /// Create TSqlWithRestoreOption
        /// </summary>
        /// <param name="restoreOption"> Restore Option </param>
        /// <param name="comments"> TSqlWithRestoreOption Comments </param>
        /// <returns> TSqlWithRestoreOption </returns>
        [ExcludeFromCodeCoverage]
        public TSqlWithRestoreOption WithRestoreOption(Sequence<TSqlRestoreOption, SqlComma> restoreOption = null, Comments comments = default)
        {
            // The WITH keyword receives the comments. A null option list becomes Sequence.Empty,
            // so WithRestoreOption() with no arguments builds WITH followed by an empty list
            // rather than a null one.
            return CreateWithRestoreOption(@with: SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), restoreOption: restoreOption is null ? Sequence<TSqlRestoreOption, SqlComma>.Empty : restoreOption);;
        }

        /// <summary>
        /// This overload takes a WITH token that is already built and substitutes nothing. A null
        /// list passed here reaches the constructor unchanged. The attribute keeps the method out
        /// of code-coverage reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlWithRestoreOption CreateWithRestoreOption(SqlKeyword @with, Sequence<TSqlRestoreOption, SqlComma> restoreOption)
        {
            // The constructor arguments follow the order in which the tokens are written.
            return new TSqlWithRestoreOption(@with, restoreOption);
        }

        /// <summary>
        /// Create TSqlDefaultCache
        /// </summary>
        /// <param name="comments"> TSqlDefaultCache Comments </param>
        /// <returns> TSqlDefaultCache </returns>
        [ExcludeFromCodeCoverage]
        public TSqlDefaultCache DefaultCache(Comments comments = default)
        {
            // Only a single CACHE keyword is built, so the comments value goes to that one token.
            return CreateDefaultCache(@cache: SqlEmit.Instance.Keyword(AnsiKeyword.Cache, comments));;
        }

        /// <summary>
        /// Accepts an existing CACHE token instead of creating one, so the token is stored with
        /// whatever comments it already carries.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlDefaultCache CreateDefaultCache(SqlKeyword cache)
        {
            return new TSqlDefaultCache(cache);
        }

        /// <summary>
        /// Create TSqlElseIfStartDefinition
        /// </summary>
        /// <param name="comments"> TSqlElseIfStartDefinition Comments </param>
        /// <returns> TSqlElseIfStartDefinition </returns>
        [ExcludeFromCodeCoverage]
        public TSqlElseIfStartDefinition ElseIfStartDefinition(Comments comments = default)
        {
            // ELSE and IF are created as two separate ANSI keyword tokens, in that order, and both
            // are given the same comments value. The node holds them as a pair rather than as one
            // combined keyword.
            return CreateElseIfStartDefinition(@else: SqlEmit.Instance.Keyword(AnsiKeyword.Else, comments), @if: SqlEmit.Instance.Keyword(AnsiKeyword.If, comments));;
        }

        /// <summary>
        /// Parameter order matches the constructor: ELSE first, then IF.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlElseIfStartDefinition CreateElseIfStartDefinition(SqlKeyword @else, SqlKeyword @if)
        {
            return new TSqlElseIfStartDefinition(@else, @if);
        }

        /// <summary>
        /// Create TSqlAllSymmetricKeys
        /// </summary>
        /// <param name="comments"> TSqlAllSymmetricKeys Comments </param>
        /// <returns> TSqlAllSymmetricKeys </returns>
        [ExcludeFromCodeCoverage]
        public TSqlAllSymmetricKeys AllSymmetricKeys(Comments comments = default)
        {
            // Builds the three ANSI keywords ALL, SYMMETRIC and KEYS in reading order, and each
            // receives the same comments value.
            return CreateAllSymmetricKeys(all: SqlEmit.Instance.Keyword(AnsiKeyword.All, comments), symmetric: SqlEmit.Instance.Keyword(AnsiKeyword.Symmetric, comments), keys: SqlEmit.Instance.Keyword(AnsiKeyword.Keys, comments));;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlAllSymmetricKeys CreateAllSymmetricKeys(SqlKeyword all, SqlKeyword symmetric, SqlKeyword keys)
        {
            // The node has no operand; its three keyword tokens make up all of it.
            return new TSqlAllSymmetricKeys(all, symmetric, keys);
        }

        /// <summary>
        /// Create TSqlCertificateDecryptionMechanism
        /// </summary>
        /// <param name="certificateName"> Certificate Name </param>
        /// <param name="withPasswordSet"> With Password </param>
        /// <param name="comments"> TSqlCertificateDecryptionMechanism Comments </param>
        /// <returns> TSqlCertificateDecryptionMechanism </returns>
        [ExcludeFromCodeCoverage]
        public TSqlCertificateDecryptionMechanism CertificateDecryptionMechanism(SqlName certificateName, TSqlWithPassword withPasswordSet = null, Comments comments = default)
        {
            // CERTIFICATE comes from the T-SQL keyword set rather than the ANSI one, which is why
            // Instance is used instead of SqlEmit.Instance. The optional password clause, null by
            // default, is wrapped with Option.New, and the certificate name is passed through as
            // given.
            return CreateCertificateDecryptionMechanism(certificate: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Certificate, comments), certificateName: certificateName, withPasswordSet: Option.New(withPasswordSet));;
        }

        /// <summary>
        /// Takes the password clause already wrapped in an Option, so the caller of this overload
        /// decides whether it is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlCertificateDecryptionMechanism CreateCertificateDecryptionMechanism(TSqlKeyword certificate, SqlName certificateName, Option<TSqlWithPassword> withPasswordSet)
        {
            return new TSqlCertificateDecryptionMechanism(certificate, certificateName, withPasswordSet);
        }

        /// <summary>
        /// Create TSqlCloseMasterKey
        /// </summary>
        /// <param name="comments"> TSqlCloseMasterKey Comments </param>
        /// <returns> TSqlCloseMasterKey </returns>
        [ExcludeFromCodeCoverage]
        public TSqlCloseMasterKey CloseMasterKey(Comments comments = default)
        {
            // Creates the three ANSI keywords CLOSE, MASTER and KEY. There is no operand, so the
            // node consists only of these tokens.
            return CreateCloseMasterKey(close: SqlEmit.Instance.Keyword(AnsiKeyword.Close, comments), master: SqlEmit.Instance.Keyword(AnsiKeyword.Master, comments), key: SqlEmit.Instance.Keyword(AnsiKeyword.Key, comments));;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlCloseMasterKey CreateCloseMasterKey(SqlKeyword close, SqlKeyword master, SqlKeyword key)
        {
            return new TSqlCloseMasterKey(close, master, key);
        }

        /// <summary>
        /// Create TSqlCloseSymmetricKey
        /// </summary>
        /// <param name="closeSymmetricOption"> Close Symmetric Option </param>
        /// <param name="comments"> TSqlCloseSymmetricKey Comments </param>
        /// <returns> TSqlCloseSymmetricKey </returns>
        [ExcludeFromCodeCoverage]
        public TSqlCloseSymmetricKey CloseSymmetricKey(ITSqlCloseSymmetricOption closeSymmetricOption, Comments comments = default)
        {
            // Only CLOSE is created here. Everything after it comes whole through
            // closeSymmetricOption, which is neither checked nor defaulted.
            return CreateCloseSymmetricKey(close: SqlEmit.Instance.Keyword(AnsiKeyword.Close, comments), closeSymmetricOption: closeSymmetricOption);;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlCloseSymmetricKey CreateCloseSymmetricKey(SqlKeyword close, ITSqlCloseSymmetricOption closeSymmetricOption)
        {
            // The close option is stored as the interface type, so any implementation of
            // ITSqlCloseSymmetricOption is accepted.
            return new TSqlCloseSymmetricKey(close, closeSymmetricOption);
        }

        /// <summary>
        /// Create TSqlOpenMasterKey
        /// </summary>
        /// <param name="passwordValue"> Password Value </param>
        /// <param name="comments"> TSqlOpenMasterKey Comments </param>
        /// <returns> TSqlOpenMasterKey </returns>
        [ExcludeFromCodeCoverage]
        public TSqlOpenMasterKey OpenMasterKey(SqlExpr passwordValue, Comments comments = default)
        {
            // Builds eight children in statement order: OPEN, MASTER, KEY, DECRYPTION, BY,
            // PASSWORD, the = operator, and then the caller's expression. DECRYPTION and PASSWORD
            // come from the T-SQL keyword set while the rest are ANSI, and the one comments value
            // goes to all seven generated tokens. Unlike the password forms below, the value here
            // is any SqlExpr rather than a literal.
            return CreateOpenMasterKey(open: SqlEmit.Instance.Keyword(AnsiKeyword.Open, comments), master: SqlEmit.Instance.Keyword(AnsiKeyword.Master, comments), key: SqlEmit.Instance.Keyword(AnsiKeyword.Key, comments), decryption: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Decryption, comments), by: SqlEmit.Instance.Keyword(AnsiKeyword.By, comments), password: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Password, comments), equal: SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), passwordValue: passwordValue);;
        }

        /// <summary>
        /// Parameter types mix SqlKeyword and TSqlKeyword in the same positions where the public
        /// method builds them, so a T-SQL keyword placed in an ANSI slot will not compile.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlOpenMasterKey CreateOpenMasterKey(SqlKeyword open, SqlKeyword master, SqlKeyword key, TSqlKeyword decryption, SqlKeyword by, TSqlKeyword password, SqlOperator equal, SqlExpr passwordValue)
        {
            return new TSqlOpenMasterKey(open, master, key, decryption, by, password, equal, passwordValue);
        }

        /// <summary>
        /// Create TSqlOpenSymmetricKey
        /// </summary>
        /// <param name="keyName"> Key Name </param>
        /// <param name="decryptionMechanism"> Decryption Mechanism </param>
        /// <param name="comments"> TSqlOpenSymmetricKey Comments </param>
        /// <returns> TSqlOpenSymmetricKey </returns>
        [ExcludeFromCodeCoverage]
        public TSqlOpenSymmetricKey OpenSymmetricKey(SqlName keyName, ITSqlDecryptionMechanism decryptionMechanism, Comments comments = default)
        {
            // Produces OPEN SYMMETRIC KEY, the key name, DECRYPTION BY, and then the caller's
            // mechanism node. Both the name and the mechanism are required and are passed through
            // with no default.
            return CreateOpenSymmetricKey(open: SqlEmit.Instance.Keyword(AnsiKeyword.Open, comments), symmetric: SqlEmit.Instance.Keyword(AnsiKeyword.Symmetric, comments), key: SqlEmit.Instance.Keyword(AnsiKeyword.Key, comments), keyName: keyName, decryption: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Decryption, comments), by: SqlEmit.Instance.Keyword(AnsiKeyword.By, comments), decryptionMechanism: decryptionMechanism);;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlOpenSymmetricKey CreateOpenSymmetricKey(SqlKeyword open, SqlKeyword symmetric, SqlKeyword key, SqlName keyName, TSqlKeyword decryption, SqlKeyword by, ITSqlDecryptionMechanism decryptionMechanism)
        {
            // The constructor argument order follows the emitted token order, with the key name
            // between KEY and DECRYPTION.
            return new TSqlOpenSymmetricKey(open, symmetric, key, keyName, decryption, by, decryptionMechanism);
        }

        /// <summary>
        /// Create TSqlPasswordDecryptionMechanism
        /// </summary>
        /// <param name="passwordValue"> Password Value </param>
        /// <param name="comments"> TSqlPasswordDecryptionMechanism Comments </param>
        /// <returns> TSqlPasswordDecryptionMechanism </returns>
        [ExcludeFromCodeCoverage]
        public TSqlPasswordDecryptionMechanism PasswordDecryptionMechanism(SqlLiteralExpr passwordValue, Comments comments = default)
        {
            // Builds PASSWORD and = around the value. The parameter type limits the password to a
            // SqlLiteralExpr, so an arbitrary expression cannot be given here.
            return CreatePasswordDecryptionMechanism(password: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Password, comments), equal: SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), passwordValue: passwordValue);;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlPasswordDecryptionMechanism CreatePasswordDecryptionMechanism(TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue)
        {
            // The stored parts are the T-SQL PASSWORD keyword, the ANSI = operator and the
            // literal, in that order.
            return new TSqlPasswordDecryptionMechanism(password, equal, passwordValue);
        }

        /// <summary>
        /// Create TSqlSymmetricKeyDecryptionMechanism
        /// </summary>
        /// <param name="asymmetricSymmetricKeyword"> Asymmetric Symmetric Keyword </param>
        /// <param name="asymKeyName"> Asym Key Name </param>
        /// <param name="withPasswordSet"> With Password </param>
        /// <param name="comments"> TSqlSymmetricKeyDecryptionMechanism Comments </param>
        /// <returns> TSqlSymmetricKeyDecryptionMechanism </returns>
        [ExcludeFromCodeCoverage]
        public TSqlSymmetricKeyDecryptionMechanism SymmetricKeyDecryptionMechanism(AsymmetricSymmetricKeyword asymmetricSymmetricKeyword, SqlName asymKeyName, TSqlWithPassword withPasswordSet = null, Comments comments = default)
        {
            // The asymmetricSymmetricKeyword value is turned into a token by
            // SqlEmit.Instance.AsymmetricSymmetricKeyword with the same comments. It is followed
            // by KEY, the key name and the optional password clause wrapped with Option.New.
            return CreateSymmetricKeyDecryptionMechanism(asymmetricSymmetricKeyword: SqlEmit.Instance.AsymmetricSymmetricKeyword(asymmetricSymmetricKeyword, comments), key: SqlEmit.Instance.Keyword(AnsiKeyword.Key, comments), asymKeyName: asymKeyName, withPasswordSet: Option.New(withPasswordSet));;
        }

        /// <summary>
        /// Receives the already converted SqlAsymmetricSymmetricKeyword token, not the raw value
        /// the public overload takes.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlSymmetricKeyDecryptionMechanism CreateSymmetricKeyDecryptionMechanism(SqlAsymmetricSymmetricKeyword asymmetricSymmetricKeyword, SqlKeyword key, SqlName asymKeyName, Option<TSqlWithPassword> withPasswordSet)
        {
            return new TSqlSymmetricKeyDecryptionMechanism(asymmetricSymmetricKeyword, key, asymKeyName, withPasswordSet);
        }

        /// <summary>
        /// Create TSqlWithPassword
        /// </summary>
        /// <param name="passwordValue"> Password Value </param>
        /// <param name="comments"> TSqlWithPassword Comments </param>
        /// <returns> TSqlWithPassword </returns>
        [ExcludeFromCodeCoverage]
        public TSqlWithPassword WithPassword(SqlLiteralExpr passwordValue, Comments comments = default)
        {
            // Builds WITH PASSWORD = literal. WITH and = are ANSI tokens and PASSWORD is the T-SQL
            // keyword. CertificateDecryptionMechanism and SymmetricKeyDecryptionMechanism take
            // this node type as their optional password clause.
            return CreateWithPassword(with: SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), password: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Password, comments), equal: SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), passwordValue: passwordValue);;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlWithPassword CreateWithPassword(SqlKeyword with, TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue)
        {
            return new TSqlWithPassword(with, password, equal, passwordValue);
        }

        /// <summary>
        /// Create TSqlRaiserrorStatement
        /// </summary>
        /// <param name="arguments"> Arguments </param>
        /// <param name="withRaiserrorOption"> With Raiseerror Option </param>
        /// <param name="comments"> TSqlRaiserrorStatement Comments </param>
        /// <returns> TSqlRaiserrorStatement </returns>
        [ExcludeFromCodeCoverage]
        public TSqlRaiserrorStatement RaiserrorStatement(SqlArgumentList arguments = null, TSqlWithRaiserrorOption withRaiserrorOption = null, Comments comments = default)
        {
            // A null argument list is replaced by SqlEmit.Instance.ArgumentList(arguments: null),
            // so RaiserrorStatement() called with nothing still gets an argument-list node in that
            // position. The WITH options part is only wrapped with Option.New.
            return CreateRaiserrorStatement(raiserror: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Raiserror, comments), arguments: arguments is null ? SqlEmit.Instance.ArgumentList(arguments: null) : arguments, withRaiserrorOption: Option.New(withRaiserrorOption));;
        }

        /// <summary>
        /// Expects an argument list that is already built, because the replacement for null happens
        /// only in the public overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlRaiserrorStatement CreateRaiserrorStatement(TSqlKeyword raiserror, SqlArgumentList arguments, Option<TSqlWithRaiserrorOption> withRaiserrorOption)
        {
            return new TSqlRaiserrorStatement(raiserror, arguments, withRaiserrorOption);
        }

        /// <summary>
        /// Create TSqlWithRaiserrorOption
        /// </summary>
        /// <param name="raiseErrorOptions"> Raiserror Options </param>
        /// <param name="comments"> TSqlWithRaiserrorOption Comments </param>
        /// <returns> TSqlWithRaiserrorOption </returns>
        [ExcludeFromCodeCoverage]
        public TSqlWithRaiserrorOption WithRaiserrorOption(Sequence<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptions = null, Comments comments = default)
        {
            // Follows the same pattern as WithRestoreOption: WITH plus a comma-separated option
            // sequence, with null turned into Sequence.Empty.
            return CreateWithRaiserrorOption(@with: SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), raiseErrorOptions: raiseErrorOptions is null ? Sequence<TSqlRaiserrorOptionKeyword, SqlComma>.Empty : raiseErrorOptions);;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlWithRaiserrorOption CreateWithRaiserrorOption(SqlKeyword @with, Sequence<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptions)
        {
            return new TSqlWithRaiserrorOption(@with, raiseErrorOptions);
        }

        /// <summary>
        /// Create TSqlRevokeClassType
        /// </summary>
        /// <param name="class"> Class </param>
        /// <param name="securable"> Securable </param>
        /// <param name="scopeResolution"> ScopeResolution </param>
        /// <param name="comments"> TSqlRevokeClassType Comments </param>
        /// <returns> TSqlRevokeClassType </returns>
        [ExcludeFromCodeCoverage]
        public TSqlRevokeClassType RevokeClassType(SqlName securable, TSqlSecurableClassKeyword @class = null, bool? scopeResolution = default, Comments comments = default)
        {
            // @class is wrapped with Option.New, while scopeResolution is a three-state flag. True
            // adds the ScopeResolution operator token, false gives Option<TSqlOperator>.Empty, and
            // null falls back to revokeClassTypeScopeResolutionDefaultValue. The flag does not
            // depend on @class: RevokeClassType(name, cls, false) stores a class but no operator.
            return CreateRevokeClassType(@class: Option.New(@class), scopeResolution: (scopeResolution ?? revokeClassTypeScopeResolutionDefaultValue)? Instance.Operator(Miberia.Transact.Sql.Ast.Operator.ScopeResolution, comments) : Option<TSqlOperator>.Empty, securable: securable);;
        }

        /// <summary>
        /// Parameters run class, operator, securable, which is the written order, even though the
        /// public method takes securable first.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlRevokeClassType CreateRevokeClassType(Option<TSqlSecurableClassKeyword> @class, Option<TSqlOperator> scopeResolution, SqlName securable)
        {
            return new TSqlRevokeClassType(@class, scopeResolution, securable);
        }

        /// <summary>
        /// Create TSqlEndConversationStatement
        /// </summary>
        /// <param name="conversationHandle"> Conversation Handle </param>
        /// <param name="endConversationWith"> End Conversation With </param>
        /// <param name="withCleanup"> Cleanup </param>
        /// <param name="comments"> TSqlEndConversationStatement Comments </param>
        /// <returns> TSqlEndConversationStatement </returns>
        [ExcludeFromCodeCoverage]
        public TSqlEndConversationStatement EndConversationStatement(SqlName conversationHandle, TSqlEndConversationWith endConversationWith = null, TSqlWithCleanupStatement withCleanup = null, Comments comments = default)
        {
            // END (the ANSI End_ keyword) and CONVERSATION are created first, then the required
            // handle name. Two independent optional parts follow, each wrapped with Option.New.
            return CreateEndConversationStatement(@end_: SqlEmit.Instance.Keyword(AnsiKeyword.End_, comments), conversation: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Conversation, comments), conversationHandle: conversationHandle, endConversationWith: Option.New(endConversationWith), withCleanup: Option.New(withCleanup));;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlEndConversationStatement CreateEndConversationStatement(SqlKeyword @end_, TSqlKeyword conversation, SqlName conversationHandle, Option<TSqlEndConversationWith> endConversationWith, Option<TSqlWithCleanupStatement> withCleanup)
        {
            // The constructor receives five parts; the two Option parts may be present or absent
            // independently of each other.
            return new TSqlEndConversationStatement(@end_, conversation, conversationHandle, endConversationWith, withCleanup);
        }

        /// <summary>
        /// Create TSqlEndConversationWith
        /// </summary>
        /// <param name="keyword"> Keyword </param>
        /// <param name="value"> Value </param>
        /// <param name="description"> Error </param>
        /// <param name="comments"> TSqlEndConversationWith Comments </param>
        /// <returns> TSqlEndConversationWith </returns>
        [ExcludeFromCodeCoverage]
        public TSqlEndConversationWith EndConversationWith(SqlName keyword, SqlExpr value, TSqlErrorDescription description = null, Comments comments = default)
        {
            // The caller supplies the option name as a SqlName rather than a keyword token, so no
            // fixed keyword is chosen here. Only WITH and = are generated, and the error
            // description part is optional.
            return CreateEndConversationWith(@with: SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), keyword: keyword, equal: SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value: value, description: Option.New(description));;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlEndConversationWith CreateEndConversationWith(SqlKeyword @with, SqlName keyword, SqlOperator equal, SqlExpr value, Option<TSqlErrorDescription> description)
        {
            return new TSqlEndConversationWith(@with, keyword, equal, value, description);
        }

        /// <summary>
        /// Create TSqlErrorDescription
        /// </summary>
        /// <param name="description"> Description </param>
        /// <param name="value"> Value </param>
        /// <param name="comments"> TSqlErrorDescription Comments </param>
        /// <returns> TSqlErrorDescription </returns>
        [ExcludeFromCodeCoverage]
        public TSqlErrorDescription ErrorDescription(SqlName description, SqlExpr value, Comments comments = default)
        {
            // Only the = operator is generated, so the comments value is passed only to that
            // operator. The description name and the value are the caller's nodes.
            return CreateErrorDescription(description: description, equal: SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value: value);;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlErrorDescription CreateErrorDescription(SqlName description, SqlOperator equal, SqlExpr value)
        {
            return new TSqlErrorDescription(description, equal, value);
        }

        /// <summary>
        /// Create TSqlReceiveStatement
        /// </summary>
        /// <param name="receiveStatement"> Receive </param>
        /// <returns> TSqlReceiveStatement </returns>
        [ExcludeFromCodeCoverage]
        public TSqlReceiveStatement ReceiveStatement(TSqlWaitForStatementReceive receiveStatement = null)
        {
            // This is the only method here with no comments parameter. A null argument is replaced
            // by Instance.WaitForStatementReceive() with every default. That call uses the
            // parenthesis default fields, an empty column list, a fresh
            // SqlEmit.Instance.FromClause(), and Option.New for TOP, INTO and WHERE, with the
            // default Comments value passed to its tokens.
            return CreateReceiveStatement(receiveStatement: receiveStatement is null ? Instance.WaitForStatementReceive() : receiveStatement);;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlReceiveStatement CreateReceiveStatement(TSqlWaitForStatementReceive receiveStatement)
        {
            // Takes the receive node as given and stores it as the statement's only child.
            return new TSqlReceiveStatement(receiveStatement);
        }

        /// <summary>
        /// Create TSqlWaitFor
        /// </summary>
        /// <param name="item"> Item </param>
        /// <param name="comma"> Comma </param>
        /// <param name="timeout"> Timeout </param>
        /// <param name="expression"> Expression </param>
        /// <param name="comments"> TSqlWaitFor Comments </param>
        /// <returns> TSqlWaitFor </returns>
        [ExcludeFromCodeCoverage]
        public TSqlWaitFor WaitFor(TSqlWaitForItem item, bool? comma = default, bool? timeout = default, SqlExpr expression = null, Comments comments = default)
        {
            // WAITFOR is always created and item is required. For comma and timeout, true adds the
            // token (a comma punctuator or the TIMEOUT keyword), false leaves the option empty,
            // and null uses waitForCommaDefaultValue or waitForTimeoutDefaultValue. These flags do
            // not depend on expression: WaitFor(item, timeout: true) builds a TIMEOUT token while
            // the expression option comes from null.
            return CreateWaitFor(waitfor: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Waitfor, comments), item: item, comma: (comma ?? waitForCommaDefaultValue)? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, timeout: (timeout ?? waitForTimeoutDefaultValue)? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Timeout, comments) : Option<TSqlKeyword>.Empty, expression: Option.New(expression));;
        }

        [ExcludeFromCodeCoverage]
		internal TSqlWaitFor CreateWaitFor(TSqlKeyword waitfor, TSqlWaitForItem item, Option<SqlPunctuator> comma, Option<TSqlKeyword> timeout, Option<SqlExpr> expression)
        {
            // The stored order is WAITFOR, item, optional comma, optional TIMEOUT, and then the
            // optional expression.
            return new TSqlWaitFor(waitfor, item, comma, timeout, expression);
        }

        /// <summary>
        /// Create TSqlWaitForStatementGetConversationGroup
        /// </summary>
        /// <param name="groupId"> Identifier </param>
        /// <param name="lpar"> Lpar </param>
        /// <param name="fromClause"> From Clause </param>
        /// <param name="rpar"> Rpar </param>
        /// <param name="comments"> TSqlWaitForStatementGetConversationGroup Comments </param>
        /// <returns> TSqlWaitForStatementGetConversationGroup </returns>
        [ExcludeFromCodeCoverage]
        public TSqlWaitForStatementGetConversationGroup WaitForStatementGetConversationGroup(SqlName groupId, bool? lpar = default, SqlFromClause fromClause = null, bool? rpar = default, Comments comments = default)
        {
            // lpar and rpar are resolved separately against their own default fields, so one can
            // be present without the other. Between them come GET CONVERSATION GROUP, the group id
            // name and a from clause, with null replaced by a fresh SqlEmit.Instance.FromClause().
            return CreateWaitForStatementGetConversationGroup(lpar: (lpar ?? waitForStatementGetConversationGroupLparDefaultValue)? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, @get: SqlEmit.Instance.Keyword(AnsiKeyword.Get, comments), conversation: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Conversation, comments), group: SqlEmit.Instance.Keyword(AnsiKeyword.Group, comments), groupId: groupId, fromClause: fromClause is null ? SqlEmit.Instance.FromClause() : fromClause, rpar: (rpar ?? waitForStatementGetConversationGroupRparDefaultValue)? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);;
        }

        /// <summary>
        /// lpar comes first and rpar last, matching where the punctuators sit around the statement;
        /// the from clause here is required, not optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlWaitForStatementGetConversationGroup CreateWaitForStatementGetConversationGroup(Option<SqlPunctuator> lpar, SqlKeyword @get, TSqlKeyword conversation, SqlKeyword group, SqlName groupId, SqlFromClause fromClause, Option<SqlPunctuator> rpar)
        {
            return new TSqlWaitForStatementGetConversationGroup(lpar, @get, conversation, group, groupId, fromClause, rpar);
        }

        /// <summary>
        /// Create TSqlWaitForStatementReceive
        /// </summary>
        /// <param name="topClause"> Top Clause </param>
        /// <param name="columns"> Columns </param>
        /// <param name="fromClause"> From Clause </param>
        /// <param name="intoClause"> Into Clause </param>
        /// <param name="whereClause"> Where Clause </param>
        /// <param name="comments"> TSqlWaitForStatementReceive Comments </param>
        /// <returns> TSqlWaitForStatementReceive </returns>
        [ExcludeFromCodeCoverage]
        public TSqlWaitForStatementReceive WaitForStatementReceive(bool? lpar = default, TSqlTopClause topClause = null, Sequence<SqlExpr, SqlComma> columns = null, SqlFromClause fromClause = null, SqlInto intoClause = null, SqlWhereClause whereClause = null, bool? rpar = default, Comments comments = default)
        {
            // Parentheses are handled as in the conversation-group form. A null column list
            // becomes Sequence.Empty and a null from clause becomes a fresh default FromClause,
            // while TOP, INTO and WHERE are only wrapped with Option.New. ReceiveStatement calls
            // this builder when it is given null.
            return CreateWaitForStatementReceive(lpar: (lpar ?? waitForStatementReceiveLparDefaultValue)? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, receive: Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Receive, comments), topClause: Option.New(topClause), columns: columns is null ? Sequence<SqlExpr, SqlComma>.Empty : columns, fromClause: fromClause is null ? SqlEmit.Instance.FromClause() : fromClause, intoClause: Option.New(intoClause), whereClause: Option.New(whereClause), rpar: (rpar ?? waitForStatementReceiveRparDefaultValue)? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);;
        }

        /// <summary>
        /// The eight parameters are in statement order: the optional lpar, RECEIVE, TOP, columns,
        /// FROM, INTO, WHERE, and the optional rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlWaitForStatementReceive CreateWaitForStatementReceive(Option<SqlPunctuator> lpar, TSqlKeyword receive, Option<TSqlTopClause> topClause, Sequence<SqlExpr, SqlComma> columns, SqlFromClause fromClause, Option<SqlInto> intoClause, Option<SqlWhereClause> whereClause, Option<SqlPunctuator> rpar)
        {
            // The constructor receives every part unchanged, so it needs the empty sequence and
            // default from clause that the public overload supplies.
            return new TSqlWaitForStatementReceive(lpar, receive, topClause, columns, fromClause, intoClause, whereClause, rpar);
        }

    }
}
