/*
 * Factory methods build immutable syntax nodes for Snowflake SQL clauses and statements: column
 * tokenization and aggregation, join, privacy and storage-lifecycle policies, contact and
 * privacy-domain clauses, ALTER SESSION SET/UNSET, CREATE TAG, CREATE STAGE, CREATE STREAM, and
 * small modifier nodes such as FORCE, OR ALTER and SECURE. Each public method creates the fixed
 * tokens of its construct. ANSI keywords, operators and punctuators come from SqlEmit.Instance,
 * and Snowflake-only keywords come from this class's Instance. The same Comments value is passed
 * to every token the method creates. Optional reference arguments are wrapped with Option.New, and
 * null sequences become the matching Empty sequence. The method then hands everything to an
 * internal Create* method, which only calls the node constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiOperator = Miberia.AnsiSql.AST.Operator;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfEmit : Emit
{
	/// <summary>
	/// Unlike the other public builders here, this internal factory has no public counterpart that
	/// creates its keywords, so the caller must supply the TOKENIZATION and POLICY tokens and
	/// decide whether WITH is present.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfColumnWithTokenizationPolicy CreateColumnWithTokenizationPolicy(Option<SqlKeyword> with, SfKeyword tokenization, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause)
	{
		return new SfColumnWithTokenizationPolicy(with, tokenization, policy, policyName, usingClause);
	}

	/// <summary>
	/// The assignment between purpose and contact name is an ANSI Equal operator token that carries
	/// the given comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfContactPurposePair ContactPurposePair(SqlName purpose, SqlName contactName, Comments comments = default)
	{
		return CreateContactPurposePair(purpose, SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), contactName);
	}

	[ExcludeFromCodeCoverage]
	internal SfContactPurposePair CreateContactPurposePair(SqlName purpose, SqlOperator assign, SqlName contactName)
	{
		return new SfContactPurposePair(purpose, assign, contactName);
	}

	/// <summary>
	/// The ENTITY keyword comes from the Snowflake set, while KEY and both parentheses are ANSI
	/// tokens. This gives a node shaped like ENTITY KEY ( column ), with the caller's column name
	/// placed between the parentheses.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfPrivacyPolicyEntityKey PrivacyPolicyEntityKey(SqlName columnName, Comments comments = default)
	{
		return CreatePrivacyPolicyEntityKey(Instance.Keyword(Ast.Keyword.Entity, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Key, comments), SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments), columnName, SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));
	}

	[ExcludeFromCodeCoverage]
	internal SfPrivacyPolicyEntityKey CreatePrivacyPolicyEntityKey(SfKeyword entity, SqlKeyword key, SqlPunctuator lpar, SqlName columnName, SqlPunctuator rpar)
	{
		return new SfPrivacyPolicyEntityKey(entity, key, lpar, columnName, rpar);
	}

	/// <summary>
	/// When the with flag is null, the class's withAggregationPolicyWithDefaultValue field decides
	/// instead. For example, with: true yields a WITH keyword and with: false yields
	/// Option&lt;SqlKeyword&gt;.Empty. The same flag-to-option pattern is repeated by every with,
	/// temporary and external flag below.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfWithAggregationPolicy WithAggregationPolicy(SqlName policyName, bool? @with = null, Comments comments = default)
	{
		return CreateWithAggregationPolicy(((!@with.HasValue) ? withAggregationPolicyWithDefaultValue : @with.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Aggregation, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Policy, comments), policyName);
	}

	[ExcludeFromCodeCoverage]
	internal SfWithAggregationPolicy CreateWithAggregationPolicy(Option<SqlKeyword> with, SfKeyword aggregation, SqlKeyword policy, SqlName policyName)
	{
		return new SfWithAggregationPolicy(with, aggregation, policy, policyName);
	}

	/// <summary>
	/// When purposePairs is null, it is replaced by an empty comma-separated sequence, so the node
	/// holds CONTACT ( ) with nothing between the parentheses rather than a null list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfWithContactClause WithContactClause(bool? @with = null, Sequence<SfContactPurposePair, SqlComma> purposePairs = null, Comments comments = default)
	{
		return CreateWithContactClause(((!@with.HasValue) ? withContactClauseWithDefaultValue : @with.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Contact, comments), SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments), (purposePairs == null) ? Sequence<SfContactPurposePair, SqlComma>.Empty : purposePairs, SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));
	}

	[ExcludeFromCodeCoverage]
	internal SfWithContactClause CreateWithContactClause(Option<SqlKeyword> with, SfKeyword contact, SqlPunctuator lpar, Sequence<SfContactPurposePair, SqlComma> purposePairs, SqlPunctuator rpar)
	{
		return new SfWithContactClause(with, contact, lpar, purposePairs, rpar);
	}

	/// <summary>
	/// Unlike the aggregation and privacy variants, both JOIN and POLICY are ANSI keywords here, so
	/// no Snowflake-specific keyword is created.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfWithJoinPolicy WithJoinPolicy(SqlName policyName, bool? @with = null, Comments comments = default)
	{
		return CreateWithJoinPolicy(((!@with.HasValue) ? withJoinPolicyWithDefaultValue : @with.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Join, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Policy, comments), policyName);
	}

	[ExcludeFromCodeCoverage]
	internal SfWithJoinPolicy CreateWithJoinPolicy(Option<SqlKeyword> with, SqlKeyword join, SqlKeyword policy, SqlName policyName)
	{
		return new SfWithJoinPolicy(with, join, policy, policyName);
	}

	/// <summary>
	/// The domain value is an arbitrary SqlExpr rather than a name, and it is stored after the
	/// PRIVACY and DOMAIN keywords.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfWithPrivacyDomain WithPrivacyDomain(SqlExpr property, bool? @with = null, Comments comments = default)
	{
		return CreateWithPrivacyDomain(((!@with.HasValue) ? withPrivacyDomainWithDefaultValue : @with.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Privacy, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Domain, comments), property);
	}

	[ExcludeFromCodeCoverage]
	internal SfWithPrivacyDomain CreateWithPrivacyDomain(Option<SqlKeyword> with, SfKeyword privacy, SqlKeyword domain, SqlExpr property)
	{
		return new SfWithPrivacyDomain(with, privacy, domain, property);
	}

	/// <summary>
	/// A null entityKey becomes an empty option through Option.New, so the ENTITY KEY part is
	/// simply absent from the node. A supplied key is usually built with PrivacyPolicyEntityKey.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfWithPrivacyPolicy WithPrivacyPolicy(SqlName policyName, bool? @with = null, SfPrivacyPolicyEntityKey entityKey = null, Comments comments = default)
	{
		return CreateWithPrivacyPolicy(((!@with.HasValue) ? withPrivacyPolicyWithDefaultValue : @with.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Privacy, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Policy, comments), policyName, Option.New(entityKey));
	}

	[ExcludeFromCodeCoverage]
	internal SfWithPrivacyPolicy CreateWithPrivacyPolicy(Option<SqlKeyword> with, SfKeyword privacy, SqlKeyword policy, SqlName policyName, Option<SfPrivacyPolicyEntityKey> entityKey)
	{
		return new SfWithPrivacyPolicy(with, privacy, policy, policyName, entityKey);
	}

	/// <summary>
	/// Unlike its siblings, this builder assembles its tokens in separate local variables before
	/// making the internal call, which makes the argument order explicit.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfWithStorageLifecyclePolicy WithStorageLifecyclePolicy(SqlName policyName, bool? @with = null, SqlColumnNameList columnNames = null, Comments comments = default)
	{
		Option<SqlKeyword> withKeyword = ((!@with.HasValue) ? withStorageLifecyclePolicyWithDefaultValue : @with.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty;
		SfKeyword storage = Instance.Keyword(Ast.Keyword.Storage, comments);
		SfKeyword lifecycle = Instance.Keyword(Ast.Keyword.Lifecycle, comments);
		SqlKeyword policy = SqlEmit.Instance.Keyword(AnsiKeyword.Policy, comments);
		SqlName policyName2 = policyName;
		SqlKeyword on = SqlEmit.Instance.Keyword(AnsiKeyword.On, comments);
		// A null column list is replaced by whatever SqlEmit.ColumnNameList(null) returns, so the
		// node is never handed a null list.
		SqlColumnNameList columnNames2 = columnNames ?? SqlEmit.Instance.ColumnNameList(null);
		return CreateWithStorageLifecyclePolicy(withKeyword, storage, lifecycle, policy, policyName2, on, columnNames2);
	}

	[ExcludeFromCodeCoverage]
	internal SfWithStorageLifecyclePolicy CreateWithStorageLifecyclePolicy(Option<SqlKeyword> with, SfKeyword storage, SfKeyword lifecycle, SqlKeyword policy, SqlName policyName, SqlKeyword on, SqlColumnNameList columnNames)
	{
		return new SfWithStorageLifecyclePolicy(with, storage, lifecycle, policy, policyName, on, columnNames);
	}

	/// <summary>
	/// The set-or-unset part is supplied whole by the caller, typically from AlterSessionSet or
	/// AlterSessionUnset. Only ALTER and SESSION are created here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfAlterSession AlterSession(SfAlterSessionSetOrUnset setStatement, Comments comments = default)
	{
		return CreateAlterSession(SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Session, comments), setStatement);
	}

	[ExcludeFromCodeCoverage]
	internal SfAlterSession CreateAlterSession(SqlKeyword alter, SqlKeyword session, SfAlterSessionSetOrUnset setStatement)
	{
		return new SfAlterSession(alter, session, setStatement);
	}

	/// <summary>
	/// A null parameter list becomes an empty sequence, leaving a bare SET keyword with no
	/// assignments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfAlterSessionSet AlterSessionSet(Sequence<SfAlterSessionSetParameter, SqlComma> setParameters = null, Comments comments = default)
	{
		return CreateAlterSessionSet(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), (setParameters == null) ? Sequence<SfAlterSessionSetParameter, SqlComma>.Empty : setParameters);
	}

	[ExcludeFromCodeCoverage]
	internal SfAlterSessionSet CreateAlterSessionSet(SqlKeyword set, Sequence<SfAlterSessionSetParameter, SqlComma> setParameters)
	{
		return new SfAlterSessionSet(set, setParameters);
	}

	/// <summary>
	/// Each parameter is stored as name, Equal operator, expression, matching the contact-pair
	/// layout but with an expression as the value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfAlterSessionSetParameter AlterSessionSetParameter(SqlName parameterName, SqlExpr expression, Comments comments = default)
	{
		return CreateAlterSessionSetParameter(parameterName, SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), expression);
	}

	[ExcludeFromCodeCoverage]
	internal SfAlterSessionSetParameter CreateAlterSessionSetParameter(SqlName parameterName, SqlOperator assign, SqlExpr expression)
	{
		return new SfAlterSessionSetParameter(parameterName, assign, expression);
	}

	/// <summary>
	/// UNSET is a Snowflake keyword, while the parameter names are plain names separated by commas.
	/// A null list becomes empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfAlterSessionUnset AlterSessionUnset(Sequence<SqlName, SqlComma> parameterNames = null, Comments comments = default)
	{
		return CreateAlterSessionUnset(Instance.Keyword(Ast.Keyword.Unset, comments), (parameterNames == null) ? Sequence<SqlName, SqlComma>.Empty : parameterNames);
	}

	[ExcludeFromCodeCoverage]
	internal SfAlterSessionUnset CreateAlterSessionUnset(SfKeyword unset, Sequence<SqlName, SqlComma> parameterNames)
	{
		return new SfAlterSessionUnset(unset, parameterNames);
	}

	/// <summary>
	/// The optional OR REPLACE, IF NOT EXISTS and comment clauses are wrapped with Option.New, so
	/// any of them passed as null is left out of the node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfCreateTag CreateTag(SqlName name, SqlOrReplace orReplace = null, SqlIfNotExists ifNotExists = null, SfCommentClause commentClause = null, Comments comments = default)
	{
		return CreateCreateTag(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), Option.New(orReplace), Instance.Keyword(Ast.Keyword.Tag, comments), Option.New(ifNotExists), name, Option.New(commentClause));
	}

	[ExcludeFromCodeCoverage]
	internal SfCreateTag CreateCreateTag(SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword tag, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SfCommentClause> commentClause)
	{
		return new SfCreateTag(create, orReplace, tag, ifNotExists, name, commentClause);
	}

	/// <summary>
	/// This has no inputs except comments and creates DEFAULT, NOT and NULL as three separate ANSI
	/// keywords.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDefaultNotNull DefaultNotNull(Comments comments = default)
	{
		return CreateDefaultNotNull(SqlEmit.Instance.Keyword(AnsiKeyword.Default, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Not, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Null, comments));
	}

	[ExcludeFromCodeCoverage]
	internal SfDefaultNotNull CreateDefaultNotNull(SqlKeyword @default, SqlKeyword @not, SqlKeyword @null)
	{
		return new SfDefaultNotNull(@default, @not, @null);
	}

	/// <summary>
	/// When temporary is null, createStageTemporaryDefaultValue decides whether the TEMPORARY
	/// keyword is created. A null options sequence becomes empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfCreateStage CreateStage(SqlName name, SqlOrReplace orReplace = null, bool? temporary = null, SqlIfNotExists ifNotExist = null, Sequence<ISfStageOption> options = null, Comments comments = default)
	{
		return CreateCreateStage(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), Option.New(orReplace), ((!temporary.HasValue) ? createStageTemporaryDefaultValue : temporary.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Temporary, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Stage, comments), Option.New(ifNotExist), name, (options == null) ? Sequence<ISfStageOption>.Empty : options);
	}

	[ExcludeFromCodeCoverage]
	internal SfCreateStage CreateCreateStage(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlKeyword> temporary, SfKeyword stage, Option<SqlIfNotExists> ifNotExist, SqlName name, Sequence<ISfStageOption> options)
	{
		return new SfCreateStage(create, orReplace, temporary, stage, ifNotExist, name, options);
	}

	/// <summary>
	/// This is a thin wrapper that adds no tokens: the name/expression value is passed through
	/// unchanged to become one stage option.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfNameExprStageOption NameExprStageOption(SqlNameExprValue value)
	{
		return CreateNameExprStageOption(value);
	}

	[ExcludeFromCodeCoverage]
	internal SfNameExprStageOption CreateNameExprStageOption(SqlNameExprValue value)
	{
		return new SfNameExprStageOption(value);
	}

	/// <summary>
	/// The node holds only the ANSI FORCE keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfForce Force(Comments comments = default)
	{
		return CreateForce(SqlEmit.Instance.Keyword(AnsiKeyword.Force, comments));
	}

	[ExcludeFromCodeCoverage]
	internal SfForce CreateForce(SqlKeyword force)
	{
		return new SfForce(force);
	}

	/// <summary>
	/// OR and ALTER are kept as two separate keyword tokens, both carrying the same comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfOrAlter OrAlter(Comments comments = default)
	{
		return CreateOrAlter(SqlEmit.Instance.Keyword(AnsiKeyword.Or, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments));
	}

	[ExcludeFromCodeCoverage]
	internal SfOrAlter CreateOrAlter(SqlKeyword or, SqlKeyword alter)
	{
		return new SfOrAlter(or, alter);
	}

	/// <summary>
	/// SECURE is taken from the Snowflake keyword set rather than the ANSI one.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfSecure Secure(Comments comments = default)
	{
		return CreateSecure(Instance.Keyword(Ast.Keyword.Secure, comments));
	}

	[ExcludeFromCodeCoverage]
	internal SfSecure CreateSecure(SfKeyword secure)
	{
		return new SfSecure(secure);
	}

	/// <summary>
	/// A null localOrGlobal gives an empty option, while a value is turned into a LOCAL or GLOBAL
	/// keyword token. A null scopedTemporary is replaced by the result of ScopedTemporary(null) on
	/// this class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfTemporaryType TemporaryType(LocalGlobalKeyword? localOrGlobal = null, SfScopedTemporary scopedTemporary = null, Comments comments = default)
	{
		Option<SqlLocalGlobalKeyword> localOrGlobal2 = (!localOrGlobal.HasValue) ? Option<SqlLocalGlobalKeyword>.Empty : (Option<SqlLocalGlobalKeyword>)SqlEmit.Instance.LocalGlobalKeyword(localOrGlobal.Value, comments);
		SfScopedTemporary scopedTemporary2 = scopedTemporary ?? Instance.ScopedTemporary(null);
		return CreateTemporaryType(localOrGlobal2, scopedTemporary2);
	}

	[ExcludeFromCodeCoverage]
	internal SfTemporaryType CreateTemporaryType(Option<SqlLocalGlobalKeyword> localOrGlobal, SfScopedTemporary scopedTemporary)
	{
		return new SfTemporaryType(localOrGlobal, scopedTemporary);
	}

	/// <summary>
	/// Eleven parts are passed to the internal factory. Required ones are the created keywords, the
	/// stream name, the source kind and the source name. Optional clauses are wrapped with
	/// Option.New, and a null configuration list becomes an empty sequence. The ON keyword is
	/// created here, so callers supply only what follows it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfCreateStream CreateStream(SqlName name, SfCreateStreamSource streamSource, SqlName sourceName, SqlOrReplace orReplace = null, SqlIfNotExists ifNotExists = null, SfCopyGrants copyGrants = null, SfAtBeforeTimeTravel atBeforeTimeTravel = null, Sequence<ISqlCreateTableOption> configurationElements = null, Comments comments = default)
	{
		return CreateCreateStream(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), Option.New(orReplace), Instance.Keyword(Ast.Keyword.Stream, comments), Option.New(ifNotExists), name, Option.New(copyGrants), SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), streamSource, sourceName, Option.New(atBeforeTimeTravel), (configurationElements == null) ? Sequence<ISqlCreateTableOption>.Empty : configurationElements);
	}

	[ExcludeFromCodeCoverage]
	internal SfCreateStream CreateCreateStream(SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword stream, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SfCopyGrants> copyGrants, SqlKeyword on, SfCreateStreamSource streamSource, SqlName sourceName, Option<SfAtBeforeTimeTravel> atBeforeTimeTravel, Sequence<ISqlCreateTableOption> configurationElements)
	{
		return new SfCreateStream(create, orReplace, stream, ifNotExists, name, copyGrants, on, streamSource, sourceName, atBeforeTimeTravel, configurationElements);
	}

	/// <summary>
	/// This source kind is just the Snowflake STAGE keyword, used as the streamSource argument of
	/// CreateStream.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfCreateStreamSourceStage CreateStreamSourceStage(Comments comments = default)
	{
		return CreateCreateStreamSourceStage(Instance.Keyword(Ast.Keyword.Stage, comments));
	}

	[ExcludeFromCodeCoverage]
	internal SfCreateStreamSourceStage CreateCreateStreamSourceStage(SfKeyword stage)
	{
		return new SfCreateStreamSourceStage(stage);
	}

	/// <summary>
	/// When external is null, createStreamSourceTableExternalDefaultValue decides whether an
	/// EXTERNAL keyword precedes the ANSI TABLE keyword. For example, external: true gives EXTERNAL
	/// TABLE and external: false gives TABLE alone.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfCreateStreamSourceTable CreateStreamSourceTable(bool? external = null, Comments comments = default)
	{
		return CreateCreateStreamSourceTable(((!external.HasValue) ? createStreamSourceTableExternalDefaultValue : external.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.External, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments));
	}
}
