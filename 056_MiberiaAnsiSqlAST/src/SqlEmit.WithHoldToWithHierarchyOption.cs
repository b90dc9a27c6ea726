/*
 * Builds syntax-tree nodes for SQL cursor clauses, the OPEN and MOVE statements, and GRANT/REVOKE
 * privilege statements, using paired factory methods on the partial SqlEmit class. Each public
 * method takes the variable parts of a node plus an optional Comments value. It creates the fixed
 * keyword and punctuator tokens through Instance, wraps optional parts with Option.New, replaces
 * null sequences with their Empty values, and passes everything to an internal Create method. Most
 * Create methods only call the node constructor, in an argument order that for several nodes
 * differs from the public parameter order. The three exceptions choose a constructor overload with
 * a default location when their list is empty or has no start. Omitted boolean flags are resolved
 * from default-value fields.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using TokenInfo = Zenletia.Common.AST.LocationInfo;
namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Produces the WITH HOLD pair. The same comments value is handed to both Instance.Keyword
        /// calls, so whatever that call does with it applies to each of the two tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithHold WithHold(Comments comments = null)
        {
            return CreateWithHold(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hold, comments));
        }
        /// <summary>
        /// Internal counterpart that takes ready-made tokens and forwards them unchanged. The
        /// public wrapper above is the part that creates them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithHold CreateWithHold(SqlKeyword with, SqlKeyword hold)
        {
            return new SqlWithHold(with, hold);
        }
        /// <summary>
        /// Mirrors WithHold with WITHOUT as the first keyword. A fresh HOLD token is built on each
        /// call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithoutHold WithoutHold(Comments comments = null)
        {
            return CreateWithoutHold(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Without, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hold, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlWithoutHold CreateWithoutHold(SqlKeyword without, SqlKeyword hold)
        {
            return new SqlWithoutHold(without, hold);
        }
        /// <summary>
        /// The cursor name is first in the public signature because it has no default.
        /// CreateCursorMoveStatement receives MOVE, then the wrapped fetch orientation, then the
        /// name. The direction goes through Option.New whether or not it was supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCursorMoveStatement CursorMoveStatement(SqlName cursorName, SqlCursorFetchOrientation direction = null, Comments comments = null)
        {
            return CreateCursorMoveStatement(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Move, comments), Option.New(direction), cursorName);
        }
        [ExcludeFromCodeCoverage]
        internal SqlCursorMoveStatement CreateCursorMoveStatement(SqlKeyword move, Option<SqlCursorFetchOrientation> direction, SqlName cursorName)
        {
            return new SqlCursorMoveStatement(move, direction, cursorName);
        }
        /// <summary>
        /// Sensitivity and scrollability are wrapped as options and placed before the CURSOR
        /// keyword, with the option list after it. A null option list is replaced by
        /// Sequence&lt;SqlCursorOption&gt;.Empty, so the constructor never gets null for that
        /// argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCursorProperties CursorProperties(SqlCursorSensitivity sensitivity = null, SqlCursorScrollability scrollability = null, Sequence<SqlCursorOption> cursorOptions = null, Comments comments = null)
        {
            return CreateCursorProperties(Option.New(sensitivity), Option.New(scrollability), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cursor, comments), cursorOptions is null ? Sequence<SqlCursorOption>.Empty : cursorOptions);
        }
        [ExcludeFromCodeCoverage]
        internal SqlCursorProperties CreateCursorProperties(Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions)
        {
            return new SqlCursorProperties(sensitivity, scrollability, cursor, cursorOptions);
        }
        /// <summary>
        /// Produces WITH RETURN, giving both keywords the same comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithReturn WithReturn(Comments comments = null)
        {
            return CreateWithReturn(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Return, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlWithReturn CreateWithReturn(SqlKeyword with, SqlKeyword @return)
        {
            return new SqlWithReturn(with, @return);
        }
        /// <summary>
        /// Produces WITHOUT RETURN; it is shaped like WithReturn and differs only in the first
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithoutReturn WithoutReturn(Comments comments = null)
        {
            return CreateWithoutReturn(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Without, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Return, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlWithoutReturn CreateWithoutReturn(SqlKeyword without, SqlKeyword @return)
        {
            return new SqlWithoutReturn(without, @return);
        }
        /// <summary>
        /// A null flag falls back to cursorScrollabilityNoDefaultValue. When the resolved flag is
        /// true a NO keyword is created; otherwise Option&lt;SqlKeyword&gt;.Empty is passed. SCROLL
        /// is created on every call. So no: true yields NO SCROLL and no: false yields SCROLL
        /// alone, whatever the default field holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCursorScrollability CursorScrollability(bool? no = default(bool?), Comments comments = null)
        {
            return CreateCursorScrollability((no ?? cursorScrollabilityNoDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Scroll, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlCursorScrollability CreateCursorScrollability(Option<SqlKeyword> no, SqlKeyword scroll)
        {
            return new SqlCursorScrollability(no, scroll);
        }
        /// <summary>
        /// SensitiveCursor, InsensitiveCursor and AsensitiveCursor each create one keyword and wrap
        /// it in its own node type, so the three sensitivity forms differ only in node type and
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSensitiveCursor SensitiveCursor(Comments comments = null)
        {
            return CreateSensitiveCursor(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sensitive, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlSensitiveCursor CreateSensitiveCursor(SqlKeyword sensitive)
        {
            return new SqlSensitiveCursor(sensitive);
        }
        [ExcludeFromCodeCoverage]
        public SqlInsensitiveCursor InsensitiveCursor(Comments comments = null)
        {
            return CreateInsensitiveCursor(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Insensitive, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlInsensitiveCursor CreateInsensitiveCursor(SqlKeyword insensitive)
        {
            return new SqlInsensitiveCursor(insensitive);
        }
        [ExcludeFromCodeCoverage]
        public SqlAsensitiveCursor AsensitiveCursor(Comments comments = null)
        {
            return CreateAsensitiveCursor(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Asensitive, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlAsensitiveCursor CreateAsensitiveCursor(SqlKeyword asensitive)
        {
            return new SqlAsensitiveCursor(asensitive);
        }
        /// <summary>
        /// Passes the query-or-name Choice through unchanged. No tokens are built here, which is
        /// why there is no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCursorSetQueryOrName CursorSetQueryOrName(Choice<ISqlQuery, SqlName> expr)
        {
            return CreateCursorSetQueryOrName(expr);
        }
        [ExcludeFromCodeCoverage]
        internal SqlCursorSetQueryOrName CreateCursorSetQueryOrName(Choice<ISqlQuery, SqlName> expr)
        {
            return new SqlCursorSetQueryOrName(expr);
        }
        /// <summary>
        /// OPEN is created here, followed by the cursor name and then the USING part wrapped by
        /// Option.New. The public signature lists the name first because it is the argument without
        /// a default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlOpenStatement OpenStatement(SqlName cursorName, SqlUsing @using = null, Comments comments = null)
        {
            return CreateOpenStatement(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Open, comments), cursorName, Option.New(@using));
        }
        [ExcludeFromCodeCoverage]
        internal SqlOpenStatement CreateOpenStatement(SqlKeyword open, SqlName cursorName, Option<SqlUsing> @using)
        {
            return new SqlOpenStatement(open, cursorName, @using);
        }
        /// <summary>
        /// The action keyword arrives already built, so only the optional parenthesized name list
        /// is wrapped before forwarding.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlActionKeywordValue ActionKeywordValue(SqlActionKeyword keyword, SqlParenthesizedNameList nameList = null)
        {
            return CreateActionKeywordValue(keyword, Option.New(nameList));
        }
        [ExcludeFromCodeCoverage]
        internal SqlActionKeywordValue CreateActionKeywordValue(SqlActionKeyword keyword, Option<SqlParenthesizedNameList> nameList)
        {
            return new SqlActionKeywordValue(keyword, nameList);
        }
        /// <summary>
        /// A null action list becomes the Empty sequence before CreateActionPrivileges runs. That
        /// method reads IsEmpty on it and so needs a non-null value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlActionPrivileges ActionPrivileges(Sequence<ISqlAction, SqlComma> action = null)
        {
            return CreateActionPrivileges(action is null ? Sequence<ISqlAction, SqlComma>.Empty : action);
        }
        [ExcludeFromCodeCoverage]
        internal SqlActionPrivileges CreateActionPrivileges(Sequence<ISqlAction, SqlComma> action)
        {
            // For an empty list, the constructor overload that takes a TokenInfo by reference gets
            // a default location. A list with at least one action uses the plain constructor. A
            // ref argument must be a variable, which is why info is declared as a local first.
            if (action.IsEmpty && action.IsEmpty)
            {
                TokenInfo info = default(TokenInfo);
                return new SqlActionPrivileges(action, ref info);
            }
            else
            {
                return new SqlActionPrivileges(action);
            }
        }
        /// <summary>
        /// Produces SELECT followed by the method list in parentheses. The keyword and both
        /// punctuators receive the same comments value. A null list becomes the Empty sequence
        /// between the two parentheses, so ActionSelectMethodList() gives an empty pair of
        /// parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlActionSelectMethodList ActionSelectMethodList(Sequence<SqlRoutineDesignator, SqlComma> methodList = null, Comments comments = null)
        {
            return CreateActionSelectMethodList(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments), Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), methodList is null ? Sequence<SqlRoutineDesignator, SqlComma>.Empty : methodList, Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlActionSelectMethodList CreateActionSelectMethodList(SqlKeyword select, SqlPunctuator lpar, Sequence<SqlRoutineDesignator, SqlComma> methodList, SqlPunctuator rpar)
        {
            return new SqlActionSelectMethodList(select, lpar, methodList, rpar);
        }
        /// <summary>
        /// Creates three keywords in fixed order, ADMIN, Option_ and FOR, each with the same
        /// comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAdminOptionFor AdminOptionFor(Comments comments = null)
        {
            return CreateAdminOptionFor(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Admin, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Option_, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlAdminOptionFor CreateAdminOptionFor(SqlKeyword admin, SqlKeyword option_, SqlKeyword @for)
        {
            return new SqlAdminOptionFor(admin, option_, @for);
        }
        /// <summary>
        /// ALL is built on every call. PRIVILEGES is added only when the flag is true, or, for a
        /// null flag, when allPrivilegesPrivilegesDefaultValue is true. For example,
        /// AllPrivileges(false) gives ALL with an empty option and AllPrivileges(true) gives ALL
        /// PRIVILEGES.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAllPrivileges AllPrivileges(bool? privileges = default(bool?), Comments comments = null)
        {
            return CreateAllPrivileges(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments), (privileges ?? allPrivilegesPrivilegesDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Privileges, comments) : Option<SqlKeyword>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal SqlAllPrivileges CreateAllPrivileges(SqlKeyword all, Option<SqlKeyword> privileges)
        {
            return new SqlAllPrivileges(all, privileges);
        }
        /// <summary>
        /// The caller's object sits between ALL and IN SCHEMA, so the constructor receives ALL, the
        /// object, IN and SCHEMA in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAllSchemaPrivileges AllSchemaPrivileges(SqlAllSchemaPrivilegesObject @object, Comments comments = null)
        {
            return CreateAllSchemaPrivileges(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments), @object, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlAllSchemaPrivileges CreateAllSchemaPrivileges(SqlKeyword all, SqlAllSchemaPrivilegesObject @object, SqlKeyword @in, SqlKeyword schema)
        {
            return new SqlAllSchemaPrivileges(all, @object, @in, schema);
        }
        /// <summary>
        /// Wraps the character set directly; no keyword is created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCharacterSetPrivileges CharacterSetPrivileges(SqlCharacterSet characterSet)
        {
            return CreateCharacterSetPrivileges(characterSet);
        }
        [ExcludeFromCodeCoverage]
        internal SqlCharacterSetPrivileges CreateCharacterSetPrivileges(SqlCharacterSet characterSet)
        {
            return new SqlCharacterSetPrivileges(characterSet);
        }
        /// <summary>
        /// Builds the parentheses around the type list and replaces a null list with the Empty
        /// sequence. DataTypeList() therefore gives an empty pair of parentheses, not a node
        /// without them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDataTypeList DataTypeList(Sequence<SqlDataType, SqlComma> dataTypeList = null, Comments comments = null)
        {
            return CreateDataTypeList(Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), dataTypeList is null ? Sequence<SqlDataType, SqlComma>.Empty : dataTypeList, Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlDataTypeList CreateDataTypeList(SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> dataTypeList, SqlPunctuator rpar)
        {
            return new SqlDataTypeList(lpar, dataTypeList, rpar);
        }
        /// <summary>
        /// Takes the grantor name expression as is and creates no keywords, so there is no comments
        /// parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGrantedByDefaultOption GrantedByDefaultOption(SqlSingleNameExpr grantor)
        {
            return CreateGrantedByDefaultOption(grantor);
        }
        [ExcludeFromCodeCoverage]
        internal SqlGrantedByDefaultOption CreateGrantedByDefaultOption(SqlSingleNameExpr grantor)
        {
            return new SqlGrantedByDefaultOption(grantor);
        }
        /// <summary>
        /// GRANTED and BY are created here and placed before the grantor body supplied by the
        /// caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGrantedByGrantor GrantedByGrantor(SqlGrantedByBody grantor, Comments comments = null)
        {
            return CreateGrantedByGrantor(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Granted, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), grantor);
        }
        [ExcludeFromCodeCoverage]
        internal SqlGrantedByGrantor CreateGrantedByGrantor(SqlKeyword granted, SqlKeyword by, SqlGrantedByBody grantor)
        {
            return new SqlGrantedByGrantor(granted, by, grantor);
        }
        /// <summary>
        /// Creates GRANT, Option_ and FOR in that order. The shape matches AdminOptionFor except
        /// for the first keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGrantOptionFor GrantOptionFor(Comments comments = null)
        {
            return CreateGrantOptionFor(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Grant, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Option_, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlGrantOptionFor CreateGrantOptionFor(SqlKeyword grant, SqlKeyword option_, SqlKeyword @for)
        {
            return new SqlGrantOptionFor(grant, option_, @for);
        }
        /// <summary>
        /// The FROM/TO choice arrives as a FromToKeyword value and Instance.FromToKeyword turns it
        /// into a token using the same comments. Null role and option sequences become their Empty
        /// values, so a statement can be built from the privileges and the keyword choice alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGrantStatement GrantStatement(ISqlPrivilegesBody privileges, FromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role = null, Sequence<ISqlDataControlStatementOption> options = null, Comments comments = null)
        {
            return CreateGrantStatement(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Grant, comments), privileges, Instance.FromToKeyword(fromTo, comments), role is null ? Sequence<ISqlDataControlRole, SqlComma>.Empty : role, options is null ? Sequence<ISqlDataControlStatementOption>.Empty : options);
        }
        [ExcludeFromCodeCoverage]
        internal SqlGrantStatement CreateGrantStatement(SqlKeyword grant, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options)
        {
            return new SqlGrantStatement(grant, privileges, fromTo, role, options);
        }
        /// <summary>
        /// Instance.ObjectNameKeyword turns the keyword value into a token with the comments. The
        /// object name is then paired with it unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlObjectName ObjectName(ObjectNameKeyword keyword, SqlName objectName, Comments comments = null)
        {
            return CreateObjectName(Instance.ObjectNameKeyword(keyword, comments), objectName);
        }
        [ExcludeFromCodeCoverage]
        internal SqlObjectName CreateObjectName(SqlObjectNameKeyword keyword, SqlName objectName)
        {
            return new SqlObjectName(keyword, objectName);
        }
        /// <summary>
        /// Builds the same kind of keyword token as ObjectName, but with no accompanying name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlObjectPrivilege ObjectPrivilege(ObjectNameKeyword keyword, Comments comments = null)
        {
            return CreateObjectPrivilege(Instance.ObjectNameKeyword(keyword, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlObjectPrivilege CreateObjectPrivilege(SqlObjectNameKeyword keyword)
        {
            return new SqlObjectPrivilege(keyword);
        }
        /// <summary>
        /// The object type is required. A null name list is replaced by the Empty sequence before
        /// the node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPrivilegedObject PrivilegedObject(ISqlPrivilegedObjectType @object, Sequence<SqlName, SqlComma> names = null)
        {
            return CreatePrivilegedObject(@object, names is null ? Sequence<SqlName, SqlComma>.Empty : names);
        }
        [ExcludeFromCodeCoverage]
        internal SqlPrivilegedObject CreatePrivilegedObject(ISqlPrivilegedObjectType @object, Sequence<SqlName, SqlComma> names)
        {
            return new SqlPrivilegedObject(@object, names);
        }
        /// <summary>
        /// A null list becomes the Empty sequence. The internal method needs a non-null value
        /// because it reads IsEmpty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPrivilegedObjectNames PrivilegedObjectNames(Sequence<SqlName, SqlComma> objectNames = null)
        {
            return CreatePrivilegedObjectNames(objectNames is null ? Sequence<SqlName, SqlComma>.Empty : objectNames);
        }
        [ExcludeFromCodeCoverage]
        internal SqlPrivilegedObjectNames CreatePrivilegedObjectNames(Sequence<SqlName, SqlComma> objectNames)
        {
            // Follows the same rule as CreateActionPrivileges. An empty name list goes to the
            // overload taking a default TokenInfo by reference, which needs the local variable; a
            // non-empty list uses the plain constructor.
            if (objectNames.IsEmpty && objectNames.IsEmpty)
            {
                TokenInfo info = default(TokenInfo);
                return new SqlPrivilegedObjectNames(objectNames, ref info);
            }
            else
            {
                return new SqlPrivilegedObjectNames(objectNames);
            }
        }
        /// <summary>
        /// ON is created between the privilege node and the object name. Neither of those has a
        /// default or is wrapped, so both must be supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPrivileges Privileges(ISqlObjectPrivileges privilegesNode, ISqlObjectNamePrivileges objectName, Comments comments = null)
        {
            return CreatePrivileges(privilegesNode, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), objectName);
        }
        [ExcludeFromCodeCoverage]
        internal SqlPrivileges CreatePrivileges(ISqlObjectPrivileges privilegesNode, SqlKeyword on, ISqlObjectNamePrivileges objectName)
        {
            return new SqlPrivileges(privilegesNode, on, objectName);
        }
        /// <summary>
        /// Wraps a single PUBLIC keyword carrying the comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPublicRole PublicRole(Comments comments = null)
        {
            return CreatePublicRole(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Public, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlPublicRole CreatePublicRole(SqlKeyword @public)
        {
            return new SqlPublicRole(@public);
        }
        /// <summary>
        /// The CASCADE/RESTRICT choice arrives as an enum value and Instance.CascadeRestrictKeyword
        /// converts it to a token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRevokeOperationOption RevokeOperationOption(CascadeRestrictKeyword revokeOperation, Comments comments = null)
        {
            return CreateRevokeOperationOption(Instance.CascadeRestrictKeyword(revokeOperation, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlRevokeOperationOption CreateRevokeOperationOption(SqlCascadeRestrictKeyword revokeOperation)
        {
            return new SqlRevokeOperationOption(revokeOperation);
        }
        /// <summary>
        /// The public parameters put revokeOption after fromTo, but CreateRevokeStatement takes it
        /// right after REVOKE and before privileges. The constructor receives the arguments by
        /// position, so any change must keep that order. All three optional sequences are replaced
        /// by their Empty values when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRevokeStatement RevokeStatement(ISqlPrivilegesBody privileges, FromToKeyword fromTo, Sequence<ISqlRevokeOption> revokeOption = null, Sequence<ISqlDataControlRole, SqlComma> role = null, Sequence<ISqlDataControlStatementOption> options = null, Comments comments = null)
        {
            return CreateRevokeStatement(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Revoke, comments), revokeOption is null ? Sequence<ISqlRevokeOption>.Empty : revokeOption, privileges, Instance.FromToKeyword(fromTo, comments), role is null ? Sequence<ISqlDataControlRole, SqlComma>.Empty : role, options is null ? Sequence<ISqlDataControlStatementOption>.Empty : options);
        }
        [ExcludeFromCodeCoverage]
        internal SqlRevokeStatement CreateRevokeStatement(SqlKeyword revoke, Sequence<ISqlRevokeOption> revokeOption, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options)
        {
            return new SqlRevokeStatement(revoke, revokeOption, privileges, fromTo, role, options);
        }
        /// <summary>
        /// Wraps the role name directly, with no keyword or comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRoleName RoleName(SqlName roleName)
        {
            return CreateRoleName(roleName);
        }
        [ExcludeFromCodeCoverage]
        internal SqlRoleName CreateRoleName(SqlName roleName)
        {
            return new SqlRoleName(roleName);
        }
        /// <summary>
        /// A null list is replaced by Instance.NameList(null) rather than an Empty sequence,
        /// because the node holds a SqlNameList. CreateRolePrivileges then checks where that list
        /// starts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRolePrivileges RolePrivileges(SqlNameList names = null)
        {
            return CreateRolePrivileges(names ?? Instance.NameList(null));
        }
        [ExcludeFromCodeCoverage]
        internal SqlRolePrivileges CreateRolePrivileges(SqlNameList names)
        {
            // When GetStart() returns null, the overload taking a default location by reference is
            // used. Otherwise the plain constructor is used.
            if (names.GetStart() is null)
            {
                TokenInfo info = default(TokenInfo);
                return new SqlRolePrivileges(names, ref info);
            }
            else
            {
                return new SqlRolePrivileges(names);
            }
        }
        /// <summary>
        /// A null specific flag falls back to routineDesignatorSpecificDefaultValue and a null for
        /// flag to routineDesignatorForDefaultValue. The for flag and forName are resolved
        /// separately, so for: true without a forName still produces FOR, while a forName whose
        /// resolved flag is false gets no FOR keyword. The constructor order is SPECIFIC, type,
        /// name, parameters, FOR, forName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRoutineDesignator RoutineDesignator(SqlRoutineType routineType, SqlName name, bool? specific = default(bool?), SqlParameterList parameterList = null, bool? @for = default(bool?), SqlName forName = null, Comments comments = null)
        {
            return CreateRoutineDesignator((specific ?? routineDesignatorSpecificDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Specific, comments) : Option<SqlKeyword>.Empty, routineType, name, Option.New(parameterList), (@for ?? routineDesignatorForDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments) : Option<SqlKeyword>.Empty, Option.New(forName));
        }
        [ExcludeFromCodeCoverage]
        internal SqlRoutineDesignator CreateRoutineDesignator(Option<SqlKeyword> specific, SqlRoutineType routineType, SqlName name, Option<SqlParameterList> parameterList, Option<SqlKeyword> @for, Option<SqlName> forName)
        {
            return new SqlRoutineDesignator(specific, routineType, name, parameterList, @for, forName);
        }
        /// <summary>
        /// Wraps an already built routine designator; no tokens are created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRoutinePrivileges RoutinePrivileges(SqlRoutineDesignator routine)
        {
            return CreateRoutinePrivileges(routine);
        }
        [ExcludeFromCodeCoverage]
        internal SqlRoutinePrivileges CreateRoutinePrivileges(SqlRoutineDesignator routine)
        {
            return new SqlRoutinePrivileges(routine);
        }
        /// <summary>
        /// The optional keyword is the second public parameter but goes first to CreateRoutineType,
        /// ahead of the routine keyword. A null keyword still goes through Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRoutineType RoutineType(SqlRoutineKeyword routineType, SqlInstanceStaticConstructorKeyword keyword = null)
        {
            return CreateRoutineType(Option.New(keyword), routineType);
        }
        [ExcludeFromCodeCoverage]
        internal SqlRoutineType CreateRoutineType(Option<SqlInstanceStaticConstructorKeyword> keyword, SqlRoutineKeyword routineType)
        {
            return new SqlRoutineType(keyword, routineType);
        }
        /// <summary>
        /// Wraps a single TABLES keyword carrying the comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTablePrivileges TablePrivileges(Comments comments = null)
        {
            return CreateTablePrivileges(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tables, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlTablePrivileges CreateTablePrivileges(SqlKeyword tables)
        {
            return new SqlTablePrivileges(tables);
        }
        /// <summary>
        /// Creates WITH, GRANT and Option_ in that order, all with the same comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithGrantOption WithGrantOption(Comments comments = null)
        {
            return CreateWithGrantOption(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Grant, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Option_, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlWithGrantOption CreateWithGrantOption(SqlKeyword with, SqlKeyword grant, SqlKeyword option_)
        {
            return new SqlWithGrantOption(with, grant, option_);
        }
        /// <summary>
        /// Has the same three-keyword shape as WithGrantOption, with HIERARCHY in the middle
        /// position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithHierarchyOption WithHierarchyOption(Comments comments = null)
        {
            return CreateWithHierarchyOption(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hierarchy, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Option_, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SqlWithHierarchyOption CreateWithHierarchyOption(SqlKeyword with, SqlKeyword hierarchy, SqlKeyword option_)
        {
            return new SqlWithHierarchyOption(with, hierarchy, option_);
        }
    }
}
