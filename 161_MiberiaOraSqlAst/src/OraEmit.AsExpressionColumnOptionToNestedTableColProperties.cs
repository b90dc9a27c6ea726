/*
 * Builds Oracle DDL syntax-tree nodes through pairs of factory methods. Each public method takes
 * only the parts that vary and creates the fixed keywords and punctuators itself, attaching the
 * caller's comments to them. It also passes optional node references through Option.New. It turns
 * each nullable bool into either a keyword or punctuator token or an empty Option, and when the
 * bool is null a per-node field named like asSubqueryClauseAasDefaultValue decides. It then hands
 * everything, sometimes in a different order, to an internal Create method that calls the node
 * constructor. Keywords shared with standard SQL come from SqlEmit.Instance, and Oracle-only
 * keywords come from Instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.Ora.Sql.Ast;

public partial class OraEmit : Emit
{
	/// <summary>
	/// Builds AS followed by a parenthesised column expression; only the expression comes from the
	/// caller, while AS and both parentheses are created here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraAsExpressionColumnOption AsExpressionColumnOption(SqlExpr columnExpression, Comments comments = default(Comments))
	{
		// The same comments value goes to all three token factories, so each generated token
		// carries it.
		return CreateAsExpressionColumnOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), columnExpression, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
	}

	/// <summary>
	/// Takes tokens that are already built and performs no checks, so a caller of this internal
	/// method must supply AS, the left parenthesis, the expression and the right parenthesis in
	/// exactly these slots.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraAsExpressionColumnOption CreateAsExpressionColumnOption(
		SqlKeyword aas, 
		SqlPunctuator lpar, 
		SqlExpr columnExpression, 
		SqlPunctuator rpar)
				{
			return new OraAsExpressionColumnOption(aas, lpar, columnExpression, rpar);
		}

	/// <summary>
	/// The subquery is the only required argument; every other clause reference defaults to null
	/// and is passed through Option.New before construction.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraAsSubqueryClause AsSubqueryClause(
		SqlSubQuery tableSubquery,
		SqlColumnNameList columnNameList = null, 
		OraBlockchainTableClause blockchainClause = null, 
		OraRelationalTableDefaultCollation defaultCollation = null, 
		OraTableOnCommitDefinition onCommitDefinition = null, 
		OraTableOnCommitRows onCommitRows = null, 
		OraUsageQueue usageQueue = null, 
		OraPhysicalAndTableProperties properties = null, 
		bool? aas = null,
		SqlDataFillingOption withOrWithoutData = null, 
		Comments comments = default(Comments))
	{
		// The argument order differs from the signature: column list and table clauses, then the
		// optional AS, then the subquery, then WITH or WITHOUT DATA. For example, aas = true
		// always yields an AS keyword, aas = false always yields Option<SqlKeyword>.Empty, and aas
		// = null falls back to asSubqueryClauseAasDefaultValue.
		return CreateAsSubqueryClause(Option.New(columnNameList), Option.New(blockchainClause), Option.New(defaultCollation), Option.New(onCommitDefinition), Option.New(onCommitRows), Option.New(usageQueue), Option.New(properties), ((!aas.HasValue ? asSubqueryClauseAasDefaultValue : aas.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty), tableSubquery, Option.New(withOrWithoutData));
	}

	/// <summary>
	/// Parameter order here matches the OraAsSubqueryClause constructor, so callers that build
	/// tokens themselves must follow it rather than the public method's order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraAsSubqueryClause CreateAsSubqueryClause(
		Option<SqlColumnNameList> columnNameList, 
		Option<OraBlockchainTableClause> blockchainClause, 
		Option<OraRelationalTableDefaultCollation> defaultCollation, 
		Option<OraTableOnCommitDefinition> onCommitDefinition, 
		Option<OraTableOnCommitRows> onCommitRows, 
		Option<OraUsageQueue> usageQueue, 
		Option<OraPhysicalAndTableProperties> properties, 
		Option<SqlKeyword> aas, 
		SqlSubQuery tableSubquery, 
		Option<SqlDataFillingOption> withOrWithoutData)
				{
			return new OraAsSubqueryClause(columnNameList, blockchainClause, defaultCollation, onCommitDefinition, onCommitRows, usageQueue, properties, aas, tableSubquery, withOrWithoutData);
		}

	/// <summary>
	/// Combines the ANSI BINARY keyword with the Oracle XML keyword; the resulting node is one of
	/// the two choices accepted by FileWithClobOrBinaryAndLobParameter.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraBinaryXml BinaryXml(Comments comments = default(Comments))
	{
		// Both keywords receive the same comments value.
		return CreateBinaryXml(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Binary, comments), Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Xml, comments));
	}

	[ExcludeFromCodeCoverage]
	internal OraBinaryXml CreateBinaryXml(
		SqlKeyword binary, 
		OraKeyword xml)
				{
			return new OraBinaryXml(binary, xml);
		}

	/// <summary>
	/// Same AS ( expression ) shape as AsExpressionColumnOption, but preceded by a column name
	/// supplied by the caller.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraColumnAsExpr ColumnAsExpr(SqlName column, SqlExpr expr, Comments comments = default(Comments))
	{
		return CreateColumnAsExpr(column, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), expr, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
	}

	[ExcludeFromCodeCoverage]
	internal OraColumnAsExpr CreateColumnAsExpr(
		SqlName column, 
		SqlKeyword aas, 
		SqlPunctuator lpar, 
		SqlExpr expr, 
		SqlPunctuator rpar)
				{
			return new OraColumnAsExpr(column, aas, lpar, expr, rpar);
		}

	/// <summary>
	/// Wraps zero or more inline column constraints; a null argument is replaced with
	/// Sequence&lt;OraColumnInlineConstraint&gt;.Empty before construction.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraColumnConstraintSequence ColumnConstraintSequence(Sequence<OraColumnInlineConstraint> columnConstraint = default(Sequence<OraColumnInlineConstraint>))
	{
		// The cast to object makes the null test a reference comparison, so any == operator that
		// Sequence defines is bypassed here, unlike the plain == null tests in CtasColumnName and
		// IdentitySequenceOptions.
		return CreateColumnConstraintSequence(((object)columnConstraint == null) ? Sequence<OraColumnInlineConstraint>.Empty : columnConstraint);
	}

	[ExcludeFromCodeCoverage]
	internal OraColumnConstraintSequence CreateColumnConstraintSequence(
		Sequence<OraColumnInlineConstraint> columnConstraint)
				{
			// An empty sequence selects the constructor overload that receives a default
			// LocationInfo by reference; any non-empty sequence uses the plain overload.
			if (columnConstraint.IsEmpty)
			{
				LocationInfo source = default(LocationInfo);
				return new OraColumnConstraintSequence(columnConstraint, ref source);
			}
			return new OraColumnConstraintSequence(columnConstraint);
		}

	/// <summary>
	/// ENCRYPT is always emitted; the encryption specification is optional and passed through
	/// Option.New under its parameter name encryptSpect.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraColumnEncrypt ColumnEncrypt(OraEncryptionSpec encryptSpect = default(OraEncryptionSpec), Comments comments = default(Comments))
	{
		return CreateColumnEncrypt(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Encrypt, comments), Option.New(encryptSpect));
	}

	[ExcludeFromCodeCoverage]
	internal OraColumnEncrypt CreateColumnEncrypt(
		OraKeyword encrypt, 
		Option<OraEncryptionSpec> encryptSpect)
				{
			return new OraColumnEncrypt(encrypt, encryptSpect);
		}

	/// <summary>
	/// NO and LOG are chosen independently: no = true and log = true give the column followed by NO
	/// LOG, no = false and log = true give only LOG, and a null flag falls back to its own default
	/// field.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraColumnNoLog ColumnNoLog(
		SqlName columnName, 
		bool? no = null, 
		bool? log = null, 
		Comments comments = default(Comments))
	{
		// Each flag is resolved before the ternary picks a token, so an explicit false always
		// produces an empty Option whatever the default field holds.
		return CreateColumnNoLog(columnName, ((!no.HasValue ? columnNoLogNoDefaultValue : no.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty), ((!log.HasValue ? columnNoLogLogDefaultValue : log.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Log, comments) : Option<SqlKeyword>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal OraColumnNoLog CreateColumnNoLog(SqlName columnName, Option<SqlKeyword> no, Option<SqlKeyword> log)
				{
			return new OraColumnNoLog(columnName, no, log);
		}

	/// <summary>
	/// A column name for a create-as-select column list, with zero or more constraint sequences; a
	/// null sequence becomes Sequence&lt;OraColumnConstraintSequence&gt;.Empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraCtasColumnName CtasColumnName(SqlName name, Sequence<OraColumnConstraintSequence> inlineConstraints = default(Sequence<OraColumnConstraintSequence>))
	{
		return CreateCtasColumnName(name, (inlineConstraints == null) ? Sequence<OraColumnConstraintSequence>.Empty : inlineConstraints);
	}

	[ExcludeFromCodeCoverage]
	internal OraCtasColumnName CreateCtasColumnName(
		SqlName name, 
		Sequence<OraColumnConstraintSequence> inlineConstraints)
				{
			return new OraCtasColumnName(name, inlineConstraints);
		}

	/// <summary>
	/// DEFAULT is always created, while the ON NULL part and the default option are both optional
	/// and independent of each other.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraDefaultClause DefaultClause(OraOnNull onNull = default(OraOnNull), SqlDefaultOption defaultOption = default(SqlDefaultOption), Comments comments = default(Comments))
	{
		return CreateDefaultClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), Option.New(onNull), Option.New(defaultOption));
	}

	[ExcludeFromCodeCoverage]
	internal OraDefaultClause CreateDefaultClause(
		SqlKeyword @default, 
		Option<OraOnNull> onNull, 
		Option<SqlDefaultOption> defaultOption)
				{
			return new OraDefaultClause(@default, onNull, defaultOption);
		}

	/// <summary>
	/// The constraint target is required and is one of three forms: primary key, named constraint
	/// definition, or unique column list; VALIDATE or NOVALIDATE, USING INDEX, EXCEPTIONS and
	/// CASCADE are optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraEnableDisableClause EnableDisableClause(
		SqlEnableDisableKeyword enableDisableKeyword, 
		Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> constraint, 
		OraValidateNoValidateKeyword validateNoValidate = default(OraValidateNoValidateKeyword), 
		OraUsingIndexClause usingIndex = default(OraUsingIndexClause), 
		OraExceptionsClause exceptionsClause = default(OraExceptionsClause), 
		bool? cascade = null, 
		Comments comments = default(Comments))
	{
		// validateNoValidate moves ahead of the constraint here, matching the constructor order
		// rather than the public parameter order; CASCADE is resolved from the flag or
		// enableDisableClauseCascadeDefaultValue.
		return CreateEnableDisableClause(enableDisableKeyword, Option.New(validateNoValidate), constraint, Option.New(usingIndex), Option.New(exceptionsClause), ((!cascade.HasValue ? enableDisableClauseCascadeDefaultValue : cascade.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cascade, comments) : Option<SqlKeyword>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal OraEnableDisableClause CreateEnableDisableClause(
		SqlEnableDisableKeyword enableDisableKeyword, 
		Option<OraValidateNoValidateKeyword> validateNoValidate, 
		Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> constraint, 
		Option<OraUsingIndexClause> usingIndex, 
		Option<OraExceptionsClause> exceptionsClause, 
		Option<SqlKeyword> cascade)
				{
			return new OraEnableDisableClause(enableDisableKeyword, validateNoValidate, constraint, usingIndex, exceptionsClause, cascade);
		}

	/// <summary>
	/// Every part is optional: the USING keyword comes from a flag, and the algorithm literals,
	/// password clause and SALT or NO SALT choice come from nullable references.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraEncryptionSpec EncryptionSpec(
		bool? @using = null, 
		SqlLiteral encryptAlgorithm = default(SqlLiteral), 
		OraIdentifiedByPasswordClause identifiedByPassword = default(OraIdentifiedByPasswordClause), 
		SqlLiteral integrityAlgorithm = default(SqlLiteral), 
		OraSaltNoSalt saltOrNoSalt = default(OraSaltNoSalt), 
		Comments comments = default(Comments))
	{
		return CreateEncryptionSpec(((!@using.HasValue ? encryptionSpecUsingDefaultValue : @using.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments) : Option<SqlKeyword>.Empty), Option.New(encryptAlgorithm), Option.New(identifiedByPassword), Option.New(integrityAlgorithm), Option.New(saltOrNoSalt));
	}

	[ExcludeFromCodeCoverage]
	internal OraEncryptionSpec CreateEncryptionSpec(
		Option<SqlKeyword> @using, 
		Option<SqlLiteral> encryptAlgorithm, 
		Option<OraIdentifiedByPasswordClause> identifiedByPassword, 
		Option<SqlLiteral> integrityAlgorithm, 
		Option<OraSaltNoSalt> saltOrNoSalt)
				{
			// Only when none of the five parts has a value, for example when USING resolves to
			// false and every other Option is empty, does the node receive a default LocationInfo
			// through the ref overload.
			if (!(@using.HasValue || encryptAlgorithm.HasValue || identifiedByPassword.HasValue || integrityAlgorithm.HasValue || saltOrNoSalt.HasValue))
			{
				LocationInfo source = default(LocationInfo);
				return new OraEncryptionSpec(@using, encryptAlgorithm, identifiedByPassword, integrityAlgorithm, saltOrNoSalt, ref source);
			}
			return new OraEncryptionSpec(@using, encryptAlgorithm, identifiedByPassword, integrityAlgorithm, saltOrNoSalt);
		}

	/// <summary>
	/// Takes no comments parameter because it creates no tokens itself; the CLOB or BINARY XML
	/// choice is required, while the file keyword and LOB clause are optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraFileWithClobOrBinaryAndLobParameter FileWithClobOrBinaryAndLobParameter(Choice<SqlKeyword, OraBinaryXml> clobOrBinaryXml, OraSecureBasicFileKeyword fileKeyw = default(OraSecureBasicFileKeyword), OraLobSegnameOrLobParameters lobClause = default(OraLobSegnameOrLobParameters))
	{
		return CreateFileWithClobOrBinaryAndLobParameter(Option.New(fileKeyw), clobOrBinaryXml, Option.New(lobClause));
	}

	[ExcludeFromCodeCoverage]
	internal OraFileWithClobOrBinaryAndLobParameter CreateFileWithClobOrBinaryAndLobParameter(
		Option<OraSecureBasicFileKeyword> fileKeyw, 
		Choice<SqlKeyword, OraBinaryXml> clobOrBinaryXml, 
		Option<OraLobSegnameOrLobParameters> lobClause)
				{
			return new OraFileWithClobOrBinaryAndLobParameter(fileKeyw, clobOrBinaryXml, lobClause);
		}

	/// <summary>
	/// Emits the two ANSI keywords FOREIGN and KEY, in that order, sharing one comments value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraForeignKey ForeignKey(Comments comments = default(Comments))
	{
		return CreateForeignKey(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Foreign, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments));
	}

	[ExcludeFromCodeCoverage]
	internal OraForeignKey CreateForeignKey(SqlKeyword foreign, SqlKeyword key)
				{
			return new OraForeignKey(foreign, key);
		}

	/// <summary>
	/// Builds FOR EXCHANGE WITH TABLE followed by the caller's name; EXCHANGE is the only
	/// Oracle-specific keyword among the four.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraForExchange ForExchange(SqlName name, Comments comments = default(Comments))
	{
		return CreateForExchange(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Exchange, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), name);
	}

	[ExcludeFromCodeCoverage]
	internal OraForExchange CreateForExchange(
		SqlKeyword @for, 
		OraKeyword exchange, 
		SqlKeyword @with, 
		SqlKeyword table, 
		SqlName name)
				{
			return new OraForExchange(@for, exchange, @with, table, name);
		}

	/// <summary>
	/// Creates the AS and IDENTITY keywords; the common sequence generator options and the Oracle
	/// identity sequence options are both optional and may be given together.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraGeneratedAsIdentity GeneratedAsIdentity(
		SqlCommonSequenceGeneratorOptions commonSequence = default(SqlCommonSequenceGeneratorOptions), 
		OraIdentitySequenceOptions identitySequence = default(OraIdentitySequenceOptions), 
		Comments comments = default(Comments))
	{
		return CreateGeneratedAsIdentity(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Identity, comments), Option.New(commonSequence), Option.New(identitySequence));
	}

	[ExcludeFromCodeCoverage]
	internal OraGeneratedAsIdentity CreateGeneratedAsIdentity(
		SqlKeyword aas, 
		SqlKeyword identity, 
		Option<SqlCommonSequenceGeneratorOptions> commonSequence, 
		Option<OraIdentitySequenceOptions> identitySequence)
				{
			return new OraGeneratedAsIdentity(aas, identity, commonSequence, identitySequence);
		}

	/// <summary>
	/// Emits LIMIT VALUE, which IdentityStartWithOption accepts as the alternative to an explicit
	/// start value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraIdentityLimitValue IdentityLimitValue(Comments comments = default(Comments))
	{
		return CreateIdentityLimitValue(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Limit, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Value, comments));
	}

	[ExcludeFromCodeCoverage]
	internal OraIdentityLimitValue CreateIdentityLimitValue(SqlKeyword limit, SqlKeyword value)
				{
			return new OraIdentityLimitValue(limit, value);
		}

	/// <summary>
	/// The two parentheses are controlled by separate flags, each falling back to its own default
	/// field, and a null option sequence becomes
	/// Sequence&lt;ISqlCommonSequenceGeneratorOption&gt;.Empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraIdentitySequenceOptions IdentitySequenceOptions(
		bool? lpar = null, 
		Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption = default(Sequence<ISqlCommonSequenceGeneratorOption>), 
		bool? rpar = null, 
		Comments comments = default(Comments))
	{
		// Because lpar and rpar resolve separately, passing lpar = true with rpar = false yields a
		// node holding only the left parenthesis; nothing here pairs them.
		return CreateIdentitySequenceOptions(((!lpar.HasValue ? identitySequenceOptionsLparDefaultValue : lpar.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty), (commonSequenceOption == null) ? Sequence<ISqlCommonSequenceGeneratorOption>.Empty : commonSequenceOption, ((!rpar.HasValue ? identitySequenceOptionsRparDefaultValue : rpar.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal OraIdentitySequenceOptions CreateIdentitySequenceOptions(
		Option<SqlPunctuator> lpar, 
		Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, 
		Option<SqlPunctuator> rpar)
				{
			// The empty-node overload is chosen only when neither parenthesis is present and the
			// option sequence has no items.
			if (!(lpar.HasValue || !commonSequenceOption.IsEmpty || rpar.HasValue))
			{
				LocationInfo source = default(LocationInfo);
				return new OraIdentitySequenceOptions(lpar, commonSequenceOption, rpar, ref source);
			}
			return new OraIdentitySequenceOptions(lpar, commonSequenceOption, rpar);
		}

	/// <summary>
	/// Builds START WITH using the ANSI keyword named Startt, followed by either a sequence start
	/// value or a LIMIT VALUE node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraIdentityStartWithOption IdentityStartWithOption(Choice<SqlSequenceGeneratorStartValue, OraIdentityLimitValue> startWithOption, Comments comments = default(Comments))
	{
		return CreateIdentityStartWithOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Startt, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), startWithOption);
	}

	[ExcludeFromCodeCoverage]
	internal OraIdentityStartWithOption CreateIdentityStartWithOption(
		SqlKeyword startt, 
		SqlKeyword @with, 
		Choice<SqlSequenceGeneratorStartValue, OraIdentityLimitValue> startWithOption)
				{
			return new OraIdentityStartWithOption(startt, @with, startWithOption);
		}

	/// <summary>
	/// The enable or disable keyword comes from the caller; LOGICAL REPLICATION is always emitted,
	/// and ALL and KEYS are added only when their flags, or the matching default fields, resolve to
	/// true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraLogicalReplication LogicalReplication(SqlEnableDisableKeyword enableDisable, bool? all = null, bool? keys = null, Comments comments = default(Comments))
	{
		return CreateLogicalReplication(enableDisable, Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Logical, comments), Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Replication, comments), ((!all.HasValue ? logicalReplicationAllDefaultValue : all.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty), ((!keys.HasValue ? logicalReplicationKeysDefaultValue : keys.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Keys, comments) : Option<SqlKeyword>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal OraLogicalReplication CreateLogicalReplication(
		SqlEnableDisableKeyword enableDisable, 
		OraKeyword logical, 
		OraKeyword replication, 
		Option<SqlKeyword> all, 
		Option<SqlKeyword> keys)
				{
			return new OraLogicalReplication(enableDisable, logical, replication, all, keys);
		}

	/// <summary>
	/// Both the nested item, given as a name or a keyword, and the storage table name are required;
	/// substitutability, GLOBAL or LOCAL, nested table properties and RETURN AS are optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraNestedTableColProperties NestedTableColProperties(
		Choice<SqlName, OraKeyword> nestedItemOrKeyword, 
		SqlName storageTable, 
		OraSubstitutableColumnClause substitutable = default(OraSubstitutableColumnClause), 
		OraGlobalOrLocalKeyword globalOrLocal = default(OraGlobalOrLocalKeyword), 
		OraNestedTableProperties properties = default(OraNestedTableProperties), 
		OraReturnAs returnAs = default(OraReturnAs), 
		Comments comments = default(Comments))
	{
		// Token order is NESTED TABLE, item, the optional substitutable and GLOBAL or LOCAL parts,
		// STORE AS, the storage table, then the optional properties and RETURN AS; STORE is the
		// only Oracle-specific keyword created here.
		return CreateNestedTableColProperties(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Nested, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), nestedItemOrKeyword, Option.New(substitutable), Option.New(globalOrLocal), Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Store, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), storageTable, Option.New(properties), Option.New(returnAs));
	}

	[ExcludeFromCodeCoverage]
	internal OraNestedTableColProperties CreateNestedTableColProperties(
		SqlKeyword nested, 
		SqlKeyword table, 
		Choice<SqlName, OraKeyword> nestedItemOrKeyword, 
		Option<OraSubstitutableColumnClause> substitutable, 
		Option<OraGlobalOrLocalKeyword> globalOrLocal, 
		OraKeyword store, 
		SqlKeyword aas, 
		SqlName storageTable, 
		Option<OraNestedTableProperties> properties, 
		Option<OraReturnAs> returnAs)
				{
			// Arguments pass straight through in constructor order, so the fixed NESTED, TABLE,
			// STORE and AS tokens must already be present when this internal method is called
			// directly.
			return new OraNestedTableColProperties(nested, table, nestedItemOrKeyword, substitutable, globalOrLocal, store, aas, storageTable, properties, returnAs);
		}
}
