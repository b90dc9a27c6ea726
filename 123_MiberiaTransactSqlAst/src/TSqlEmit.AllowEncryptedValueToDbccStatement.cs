/*
 * Builds T-SQL syntax-tree nodes for user creation, view options, cursor handling, XML schema
 * collections and DBCC commands as part of the TSqlEmit factory. Most nodes have a public builder
 * and an internal Create method. The builder makes the node's fixed keyword, operator and
 * punctuator tokens, turns optional arguments into Option values or empty sequences, and passes
 * everything on. The Create method then just calls the node's constructor. Keyword tokens come
 * either from the ANSI SQL emitter singleton or from this class's own Instance, depending on which
 * keyword set holds the word, and one builder hands the same Comments value to every token it
 * creates.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
namespace Miberia.Transact.Sql.Ast
{
	public partial class TSqlEmit : Emit

	{
		/// <summary>
		/// Receives all three tokens already built and only forwards them to the constructor in
		/// parameter order. No tokens are created here, so the caller is responsible for where any
		/// comments end up.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlAllowEncryptedValue CreateAllowEncryptedValue(TSqlKeyword allow_Encrypted_Value_Modifications, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlOnOffKeyword onOrOff)
		{
			return new TSqlAllowEncryptedValue(allow_Encrypted_Value_Modifications, equals, onOrOff);
		}
		[ExcludeFromCodeCoverage]
		public TSqlCreateUser CreateUser(Miberia.AnsiSql.AST.SqlName userName, TSqlForOrFromLogin forOrFromLogin = null, TSqlExternalProvider externalProvider = null, TSqlWithoutLogin withoutLogin = null, TSqlWithLimitedOptions withLimitedOptionsList = null, Comments comments = default(Comments))
		{
// CREATE and USER both come from the ANSI keyword set and carry the caller's comments. The four
// optional clauses default to null and each is wrapped with Option.New before CreateCreateUser
// gets it, so the node receives Option values rather than raw references.
var create = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Create
				,comments);
var user = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.User
				,comments);
			return CreateCreateUser(create,user,userName,Option.New<TSqlForOrFromLogin>(forOrFromLogin),Option.New<TSqlExternalProvider>(externalProvider),Option.New<TSqlWithoutLogin>(withoutLogin),Option.New<TSqlWithLimitedOptions>(withLimitedOptionsList));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCreateUser CreateCreateUser(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword user, Miberia.AnsiSql.AST.SqlName userName, Option<TSqlForOrFromLogin> forOrFromLogin, Option<TSqlExternalProvider> externalProvider, Option<TSqlWithoutLogin> withoutLogin, Option<TSqlWithLimitedOptions> withLimitedOptionsList)
		{
			return new TSqlCreateUser(create, user, userName, forOrFromLogin, externalProvider, withoutLogin, withLimitedOptionsList);
		}
		[ExcludeFromCodeCoverage]
		public TSqlDefaultLanguage DefaultLanguage(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlName> noneOrLanguageName, Comments comments = default(Comments))
		{
// DEFAULT_LANGUAGE is a T-SQL keyword from this class's Instance, while the Equals operator comes
// from the ANSI emitter. The Choice lets the value be either a keyword or a language name, and it
// is passed through untouched.
var default_Language = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Default_Language
				,comments);
var equals = Miberia.AnsiSql.AST.SqlEmit.Instance.Operator( Miberia.AnsiSql.AST.Operator.Equals
				,comments);
			return CreateDefaultLanguage(default_Language,equals,noneOrLanguageName);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlDefaultLanguage CreateDefaultLanguage(TSqlKeyword default_Language, Miberia.AnsiSql.AST.SqlOperator equals, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlName> noneOrLanguageName)
		{
			return new TSqlDefaultLanguage(default_Language, equals, noneOrLanguageName);
		}
		[ExcludeFromCodeCoverage]
		public TSqlDefaultSchemaName DefaultSchemaName(Miberia.AnsiSql.AST.SqlName schemaName, Comments comments = default(Comments))
		{
// Same shape as DefaultLanguage: a T-SQL DEFAULT_SCHEMA keyword and an ANSI Equals operator, both
// tagged with the caller's comments, followed by the schema name given by the caller.
var default_Schema = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Default_Schema
				,comments);
var equals = Miberia.AnsiSql.AST.SqlEmit.Instance.Operator( Miberia.AnsiSql.AST.Operator.Equals
				,comments);
			return CreateDefaultSchemaName(default_Schema,equals,schemaName);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlDefaultSchemaName CreateDefaultSchemaName(TSqlKeyword default_Schema, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName schemaName)
		{
			return new TSqlDefaultSchemaName(default_Schema, equals, schemaName);
		}
		[ExcludeFromCodeCoverage]
		public TSqlExternalProvider ExternalProvider(TSqlForOrFromKeyword forOrFrom, Comments comments = default(Comments))
		{
// EXTERNAL is an ANSI keyword but PROVIDER is a T-SQL one. The caller-built FOR/FROM token is
// placed first in the constructor call, so the children run forOrFrom, external, provider.
var external = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.External
				,comments);
var provider = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Provider
				,comments);
			return CreateExternalProvider(forOrFrom,external,provider);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlExternalProvider CreateExternalProvider(TSqlForOrFromKeyword forOrFrom, Miberia.AnsiSql.AST.SqlKeyword external, TSqlKeyword provider)
		{
			return new TSqlExternalProvider(forOrFrom, external, provider);
		}
		[ExcludeFromCodeCoverage]
		public TSqlForOrFromLogin ForOrFromLogin(TSqlForOrFromKeyword forOrFrom, Miberia.AnsiSql.AST.SqlName loginName, Comments comments = default(Comments))
		{
// Only the LOGIN token is made here. The FOR/FROM keyword and the login name are built by the
// caller, and the children end up in the order forOrFrom, login, loginName.
var login = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Login
				,comments);
			return CreateForOrFromLogin(forOrFrom,login,loginName);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlForOrFromLogin CreateForOrFromLogin(TSqlForOrFromKeyword forOrFrom, TSqlKeyword login, Miberia.AnsiSql.AST.SqlName loginName)
		{
			return new TSqlForOrFromLogin(forOrFrom, login, loginName);
		}
		[ExcludeFromCodeCoverage]
		public TSqlWithLimitedOptions WithLimitedOptions(Sequence<TSqlLimitedOptionsList, Miberia.AnsiSql.AST.SqlComma> limitedOptionsList = null, Comments comments = default(Comments))
		{
var with = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.With
				,comments);
			// A null options list is replaced by the sequence type's Empty value, so the node gets
			// a sequence object instead of null when the builder is called with WITH alone.
			return CreateWithLimitedOptions(with,limitedOptionsList == null ? Sequence<TSqlLimitedOptionsList, Miberia.AnsiSql.AST.SqlComma>.Empty : limitedOptionsList);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlWithLimitedOptions CreateWithLimitedOptions(Miberia.AnsiSql.AST.SqlKeyword with, Sequence<TSqlLimitedOptionsList, Miberia.AnsiSql.AST.SqlComma> limitedOptionsList)
		{
			return new TSqlWithLimitedOptions(with, limitedOptionsList);
		}
		[ExcludeFromCodeCoverage]
		public TSqlWithoutLogin WithoutLogin(Comments comments = default(Comments))
		{
// WITHOUT is taken from the ANSI keyword set and LOGIN from the T-SQL one. Both receive the same
// comments value.
var without = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Without
				,comments);
var login = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Login
				,comments);
			return CreateWithoutLogin(without,login);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlWithoutLogin CreateWithoutLogin(Miberia.AnsiSql.AST.SqlKeyword without, TSqlKeyword login)
		{
			return new TSqlWithoutLogin(without, login);
		}
		[ExcludeFromCodeCoverage]
		public TSqlOrAlter OrAlter(Comments comments = default(Comments))
		{
// Both OR and ALTER are ANSI keywords, and the node stores them in that order.
var or = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Or
				,comments);
var alter = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Alter
				,comments);
			return CreateOrAlter(or,alter);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlOrAlter CreateOrAlter(Miberia.AnsiSql.AST.SqlKeyword or, Miberia.AnsiSql.AST.SqlKeyword alter)
		{
			return new TSqlOrAlter(or, alter);
		}
		[ExcludeFromCodeCoverage]
		public TSqlViewAttributeItem ViewAttributeItem(TSqlViewAttributeKeyword itemKeyword)
		{
			// Takes no Comments argument, because the attribute keyword arrives already built and
			// nothing is created here.
			return CreateViewAttributeItem(itemKeyword);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlViewAttributeItem CreateViewAttributeItem(TSqlViewAttributeKeyword itemKeyword)
		{
			return new TSqlViewAttributeItem(itemKeyword);
		}
		[ExcludeFromCodeCoverage]
		public TSqlViewWithClause ViewWithClause(bool? lpar=default(bool?), Sequence<ITSqlViewAttribute, Miberia.AnsiSql.AST.SqlComma> withItem = null, bool? rpar=default(bool?), Comments comments = default(Comments))
		{
var with = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.With
				,comments);
			// The ?? operator binds tighter than ?:, so the test is (lpar ??
			// viewWithClauseLparDefaultValue). For example, lpar: true emits the left parenthesis
			// whatever the field holds, lpar: false omits it, and leaving it null lets the class
			// field decide. The left and right parentheses are decided separately, so a caller can
			// get one without the other.
			var tmpLpar = lpar ?? viewWithClauseLparDefaultValue ? Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar
				,comments)) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty;
			var tmpRpar = rpar ?? viewWithClauseRparDefaultValue ? Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar
				,comments)) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty;
			// A null item list becomes the Empty sequence, so WITH with no attributes still passes
			// a sequence object to the node.
			var tmpWithItem = withItem == null ? Sequence<ITSqlViewAttribute, Miberia.AnsiSql.AST.SqlComma>.Empty : withItem;
			// The children are ordered as they appear in the statement: WITH, optional left
			// parenthesis, the comma-separated items, then the optional right parenthesis.
			return CreateViewWithClause(with,tmpLpar,tmpWithItem,tmpRpar);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlViewWithClause CreateViewWithClause(Miberia.AnsiSql.AST.SqlKeyword with, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<ITSqlViewAttribute, Miberia.AnsiSql.AST.SqlComma> withItem, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
		{
			return new TSqlViewWithClause(with, lpar, withItem, rpar);
		}
		[ExcludeFromCodeCoverage]
		public TSqlCreateXmlSchemaCollection CreateXmlSchemaCollection(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlExpr content, Comments comments = default(Comments))
		{
// Five keywords are made with the caller's comments. The collection keyword comes from the T-SQL
// set and the rest come from the ANSI set.
var create = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Create
				,comments);
var xml = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Xml
				,comments);
var schema = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Schema
				,comments);
var collection = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Collection
				,comments);
var aas = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Aas
				,comments);
			// The schema name is inserted between the collection and aas keywords, so the children
			// run create, xml, schema, collection, name, aas, content, although name is the first
			// builder parameter.
			return CreateCreateXmlSchemaCollection(create,xml,schema,collection,name,aas,content);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCreateXmlSchemaCollection CreateCreateXmlSchemaCollection(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword xml, Miberia.AnsiSql.AST.SqlKeyword schema, TSqlKeyword collection, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr content)
		{
			return new TSqlCreateXmlSchemaCollection(create, xml, schema, collection, name, aas, content);
		}
		[ExcludeFromCodeCoverage]
		public TSqlCursorDynamism CursorDynamism(bool? @static=default(bool?), bool? keyset=default(bool?), bool? @dynamic=default(bool?), bool? fast_Forward=default(bool?), Comments comments = default(Comments))
		{
			// Each of the four flags is resolved independently against its own default field, and
			// nothing here limits how many may be set. For example, CursorDynamism(@static: true,
			// keyset: true) yields two keyword tokens. Static and Dynamic are ANSI keywords, while
			// Keyset and Fast_Forward are T-SQL ones.
			var tmpStatic = @static ?? cursorDynamismStaticDefaultValue ? Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Static
				,comments)) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty;
			var tmpKeyset = keyset ?? cursorDynamismKeysetDefaultValue ? Option.New(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Keyset
				,comments)) : Option<TSqlKeyword>.Empty;
			var tmpDynamic = @dynamic ?? cursorDynamismDynamicDefaultValue ? Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Dynamic
				,comments)) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty;
			var tmpFast_Forward = fast_Forward ?? cursorDynamismFast_ForwardDefaultValue ? Option.New(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Fast_Forward
				,comments)) : Option<TSqlKeyword>.Empty;
			return CreateCursorDynamism(tmpStatic,tmpKeyset,tmpDynamic,tmpFast_Forward);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCursorDynamism CreateCursorDynamism(Option<Miberia.AnsiSql.AST.SqlKeyword> @static, Option<TSqlKeyword> keyset, Option<Miberia.AnsiSql.AST.SqlKeyword> @dynamic, Option<TSqlKeyword> fast_Forward)
		{
			// When none of the four options holds a token, the constructor overload that takes a
			// LocationInfo by ref is used with a default value. With at least one token present,
			// the other overload is chosen. If every default field is false, CursorDynamism()
			// takes this branch, but CursorDynamism(keyset: true) does not.
			if (!@static.HasValue && !keyset.HasValue && !@dynamic.HasValue && !fast_Forward.HasValue)
			{
				// A local variable is needed because the argument is passed by ref. It holds the
				// default LocationInfo.
				var location = default(LocationInfo);
				return new TSqlCursorDynamism(@static, keyset, @dynamic, fast_Forward, ref location);
			}
			return new TSqlCursorDynamism(@static, keyset, @dynamic, fast_Forward);

		}
		[ExcludeFromCodeCoverage]
		public TSqlCursorForwardScroll CursorForwardScroll(bool? forward_Only=default(bool?), bool? scroll=default(bool?), Comments comments = default(Comments))
		{
			// Follows the same flag rule as CursorDynamism: each nullable bool falls back to its
			// own default field. FORWARD_ONLY comes from the T-SQL set and SCROLL from the ANSI
			// set, and the two can both be emitted.
			var tmpForward_Only = forward_Only ?? cursorForwardScrollForward_OnlyDefaultValue ? Option.New(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Forward_Only
				,comments)) : Option<TSqlKeyword>.Empty;
			var tmpScroll = scroll ?? cursorForwardScrollScrollDefaultValue ? Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Scroll
				,comments)) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty;
			return CreateCursorForwardScroll(tmpForward_Only,tmpScroll);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCursorForwardScroll CreateCursorForwardScroll(Option<TSqlKeyword> forward_Only, Option<Miberia.AnsiSql.AST.SqlKeyword> scroll)
		{
			// With neither token present, the by-ref LocationInfo overload gets a default value,
			// just as in CreateCursorDynamism. Otherwise the plain constructor is used.
			if (!forward_Only.HasValue && !scroll.HasValue)
			{
				var location = default(LocationInfo);
				return new TSqlCursorForwardScroll(forward_Only, scroll, ref location);
			}
			return new TSqlCursorForwardScroll(forward_Only, scroll);
		}
		[ExcludeFromCodeCoverage]
		public TSqlCursorGlobal CursorGlobal(Comments comments = default(Comments))
		{
// Each of these single-keyword cursor options creates exactly one token with the caller's
// comments. GLOBAL and LOCAL come from the ANSI set, while OPTIMISTIC, READ_ONLY and Scroll_Locks
// come from the T-SQL set.
var global = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Global
				,comments);
			return CreateCursorGlobal(global);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCursorGlobal CreateCursorGlobal(Miberia.AnsiSql.AST.SqlKeyword @global)
		{
			return new TSqlCursorGlobal(@global);
		}
		[ExcludeFromCodeCoverage]
		public TSqlCursorLocal CursorLocal(Comments comments = default(Comments))
		{
var local = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Local
				,comments);
			return CreateCursorLocal(local);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCursorLocal CreateCursorLocal(Miberia.AnsiSql.AST.SqlKeyword local)
		{
			return new TSqlCursorLocal(local);
		}
		[ExcludeFromCodeCoverage]
		public TSqlCursorOptimistic CursorOptimistic(Comments comments = default(Comments))
		{
var optimistic = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Optimistic
				,comments);
			return CreateCursorOptimistic(optimistic);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCursorOptimistic CreateCursorOptimistic(TSqlKeyword optimistic)
		{
			return new TSqlCursorOptimistic(optimistic);
		}
		[ExcludeFromCodeCoverage]
		public TSqlCursorReadOnly CursorReadOnly(Comments comments = default(Comments))
		{
var read_Only = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Read_Only
				,comments);
			return CreateCursorReadOnly(read_Only);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCursorReadOnly CreateCursorReadOnly(TSqlKeyword read_Only)
		{
			return new TSqlCursorReadOnly(read_Only);
		}
		[ExcludeFromCodeCoverage]
		public TSqlCursorScroll CursorScroll(Comments comments = default(Comments))
		{
// The token created here is the Scroll_Locks keyword, and the node stores it as its only child.
var scroll_Locks = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Scroll_Locks
				,comments);
			return CreateCursorScroll(scroll_Locks);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCursorScroll CreateCursorScroll(TSqlKeyword scroll_Locks)
		{
			return new TSqlCursorScroll(scroll_Locks);
		}
		[ExcludeFromCodeCoverage]
		public TSqlSetCursor SetCursor(Miberia.AnsiSql.AST.SqlName cursorName, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSetQuery, Miberia.AnsiSql.AST.SqlName> expr, Miberia.AnsiSql.AST.SqlCursorProperties cursorProperties=null, Miberia.AnsiSql.AST.SqlUpdatabilityClause updatabilityClause = null, Comments comments = default(Comments))
		{
// This builder uses Operator.Equal from the ANSI emitter, not the Operator.Equals used by the
// DEFAULT_LANGUAGE and DEFAULT_SCHEMA builders. SET and FOR are ANSI keywords.
var set = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Set
				,comments);
var equal = Miberia.AnsiSql.AST.SqlEmit.Instance.Operator( Miberia.AnsiSql.AST.Operator.Equal
				,comments);
var @for = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.For
				,comments);
			// A null cursorProperties is replaced by a properties node built by the ANSI emitter
			// with default Comments, so the caller's comments are not attached to it. The
			// updatability clause goes through Option.New even when left null. The children are
			// ordered set, name, equal, properties, for, expr, clause.
			return CreateSetCursor(set,cursorName,equal,cursorProperties??Miberia.AnsiSql.AST.SqlEmit.Instance.CursorProperties(comments:default(Comments)),@for,expr,Option.New(updatabilityClause));	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlSetCursor CreateSetCursor(Miberia.AnsiSql.AST.SqlKeyword @set, Miberia.AnsiSql.AST.SqlName cursorName, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlCursorProperties cursorProperties, Miberia.AnsiSql.AST.SqlKeyword @for, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSetQuery, Miberia.AnsiSql.AST.SqlName> expr, Option<Miberia.AnsiSql.AST.SqlUpdatabilityClause> updatabilityClause)
		{
			return new TSqlSetCursor(@set, cursorName, equal, cursorProperties, @for, expr, updatabilityClause);
		}
		[ExcludeFromCodeCoverage]
		public TSqlClose Close(Miberia.AnsiSql.AST.SqlCloseStatementValue value, bool? @global=default(bool?), Comments comments = default(Comments))
		{
var close = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Close
				,comments);
			// GLOBAL follows the nullable-flag rule with closeGlobalDefaultValue as the fallback.
			// In the node it sits between CLOSE and the closed value, even though the value is the
			// first builder parameter.
			var tmpGlobal = @global ?? closeGlobalDefaultValue ? Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Global
				,comments)) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty;
			return CreateClose(close,tmpGlobal,value);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlClose CreateClose(Miberia.AnsiSql.AST.SqlKeyword close, Option<Miberia.AnsiSql.AST.SqlKeyword> @global, Miberia.AnsiSql.AST.SqlCloseStatementValue value)
		{
			return new TSqlClose(close, @global, value);
		}
		[ExcludeFromCodeCoverage]
		public TSqlDeallocate Deallocate(Miberia.AnsiSql.AST.SqlName cursorName, bool? @global=default(bool?), Comments comments = default(Comments))
		{
var deallocate = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Deallocate
				,comments);
			// Same GLOBAL rule, with deallocateGlobalDefaultValue as the fallback. The children
			// run deallocate, global, cursorName, which reorders the builder's parameters.
			var tmpGlobal = @global ?? deallocateGlobalDefaultValue ? Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Global
				,comments)) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty;
			return CreateDeallocate(deallocate,tmpGlobal,cursorName);	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlDeallocate CreateDeallocate(Miberia.AnsiSql.AST.SqlKeyword deallocate, Option<Miberia.AnsiSql.AST.SqlKeyword> @global, Miberia.AnsiSql.AST.SqlName cursorName)
		{
			return new TSqlDeallocate(deallocate, @global, cursorName);
		}
		[ExcludeFromCodeCoverage]
		public TSqlFetchStatement FetchStatement(Miberia.AnsiSql.AST.SqlFetchTarget fetchTarget, Miberia.AnsiSql.AST.SqlCursorFetchOrientation orientationFrom=null, bool? @global=default(bool?), Miberia.AnsiSql.AST.SqlFetchStatementAction action = null, Comments comments = default(Comments))
		{
var fetch = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Fetch
				,comments);
			// The optional GLOBAL token is resolved against fetchStatementGlobalDefaultValue. The
			// children are reordered to fetch, orientation, global, target, action, and the
			// orientation and action are each wrapped with Option.New whether or not they are
			// null.
			var tmpGlobal = @global ?? fetchStatementGlobalDefaultValue ? Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Global
				,comments)) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty;
			return CreateFetchStatement(fetch,Option.New(orientationFrom),tmpGlobal,fetchTarget,Option.New(action));	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlFetchStatement CreateFetchStatement(Miberia.AnsiSql.AST.SqlKeyword fetch, Option<Miberia.AnsiSql.AST.SqlCursorFetchOrientation> orientationFrom, Option<Miberia.AnsiSql.AST.SqlKeyword> @global, Miberia.AnsiSql.AST.SqlFetchTarget fetchTarget, Option<Miberia.AnsiSql.AST.SqlFetchStatementAction> action)
		{
			return new TSqlFetchStatement(fetch, orientationFrom, @global, fetchTarget, action);
		}
		[ExcludeFromCodeCoverage]
		public TSqlOpen Open(Miberia.AnsiSql.AST.SqlName cursorName, bool? @global=default(bool?), Miberia.AnsiSql.AST.SqlUsing @using = null, Comments comments = default(Comments))
		{
var open = Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Open
				,comments);
			// The optional GLOBAL token is resolved against openGlobalDefaultValue and placed
			// before the cursor name. The USING part goes last, wrapped with Option.New.
			var tmpGlobal = @global ?? openGlobalDefaultValue ? Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Global
				,comments)) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty;
			return CreateOpen(open,tmpGlobal,cursorName,Option.New(@using));	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlOpen CreateOpen(Miberia.AnsiSql.AST.SqlKeyword open, Option<Miberia.AnsiSql.AST.SqlKeyword> @global, Miberia.AnsiSql.AST.SqlName cursorName, Option<Miberia.AnsiSql.AST.SqlUsing> @using)
		{
			return new TSqlOpen(open, @global, cursorName, @using);
		}
		[ExcludeFromCodeCoverage]
		public TSqlDbccStatement DbccStatement(Miberia.AnsiSql.AST.SqlExprName commandName, Miberia.AnsiSql.AST.SqlArgumentList commandArgumentList = null, TSqlDbccWithClause withClause = null, Comments comments = default(Comments))
		{
// DBCC is taken from the T-SQL keyword set. The argument list and the WITH clause both default to
// null and are wrapped with Option.New, so the node always receives Option values for them.
var dbcc = Instance.Keyword( Miberia.Transact.Sql.Ast.Keyword.Dbcc
				,comments);
			return CreateDbccStatement(dbcc,commandName,Option.New(commandArgumentList),Option.New(withClause));	
		}
		[ExcludeFromCodeCoverage]
		internal TSqlDbccStatement CreateDbccStatement(TSqlKeyword dbcc, Miberia.AnsiSql.AST.SqlExprName commandName, Option<Miberia.AnsiSql.AST.SqlArgumentList> commandArgumentList, Option<TSqlDbccWithClause> withClause)
		{
			return new TSqlDbccStatement(dbcc, commandName, commandArgumentList, withClause);
		}
	}
}
