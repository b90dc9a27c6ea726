/*
 * Builds RS syntax-tree nodes through pairs of factory methods. Each public method creates the
 * fixed keyword and punctuator tokens for its construct, attaching the caller's comments to them,
 * and fills in optional parts: a nullable bool picks between a keyword and an empty option, a null
 * sequence becomes the empty sequence, and an optional node is wrapped with Option.New. It then
 * hands everything to an internal Create method, which only calls the node constructor with the
 * arguments in the same order. RS-specific words come from Instance.Keyword as RSKeyword, and ANSI
 * words come from SqlEmit.Instance.Keyword as SqlKeyword.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
namespace Miberia.RS.Sql.Ast
{
	public partial class RSEmit : Emit
	{
		/// <summary>
		/// Create a RSUnpivotObjectClause
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSUnpivotObjectClause UnpivotObjectClause(SqlExpr expression, SqlAsClause asClause, bool? unpivot = null, RSAtAttributeAlias attributeAlias = null, Sequence<ISqlTableFactorOption> options = null, Comments comments = default)
		{
			// When unpivot is null, the class field unpivotObjectClauseUnpivotDefaultValue
			// decides. For example, unpivot: false always yields an empty keyword, while true
			// yields UNPIVOT carrying the comments. A null options sequence is replaced by the
			// empty sequence, so the node never holds null there.
			return CreateUnpivotObjectClause((!unpivot.HasValue ? unpivotObjectClauseUnpivotDefaultValue : unpivot.Value) ? SqlEmit.Instance.Keyword(AnsiKeyword.Unpivot, comments) : Option<SqlKeyword>.Empty, expression, asClause, Option.New(attributeAlias), options == null ? Sequence<ISqlTableFactorOption>.Empty : options);
		}

		/// <summary>
		/// Create a RSUnpivotObjectClause
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSUnpivotObjectClause CreateUnpivotObjectClause(Option<SqlKeyword> unpivot, SqlExpr expression, SqlAsClause asClause, Option<RSAtAttributeAlias> attributeAlias, Sequence<ISqlTableFactorOption> options)
		{
			// The internal Create methods expect every token already built and every optional part
			// already normalized. They pass values through unchanged, so callers that use them
			// directly must supply Option and empty values themselves.
			return new RSUnpivotObjectClause(unpivot, expression, asClause, attributeAlias, options);
		}

		/// <summary>
		/// Create a RSExternalIdRoleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSExternalIdRoleOption ExternalIdRoleOption(SqlName name, Comments comments = default)
		{
			// EXTERNALID comes from the RS keyword set, so the factory returns an RSKeyword, which
			// is what CreateExternalIdRoleOption's signature requires.
			return CreateExternalIdRoleOption(Instance.Keyword(Ast.Keyword.ExternalId, comments), name);
		}

		/// <summary>
		/// Create a RSExternalIdRoleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSExternalIdRoleOption CreateExternalIdRoleOption(RSKeyword externalId, SqlName name)
		{
			// Arguments keep the order in which the tokens appear: keyword first, then the name.
			return new RSExternalIdRoleOption(externalId, name);
		}

		/// <summary>
		/// Create a RSSessionTimeoutRoleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSSessionTimeoutRoleOption SessionTimeoutRoleOption(SqlExpr name, Comments comments = default)
		{
			// SESSION is an ANSI keyword and TIMEOUT is an RS keyword. The same comments value is
			// passed to both, so a supplied comment is attached to each of the two tokens.
			return CreateSessionTimeoutRoleOption(SqlEmit.Instance.Keyword(AnsiKeyword.Session, comments), Instance.Keyword(Ast.Keyword.Timeout, comments), name);
		}

		/// <summary>
		/// Create a RSSessionTimeoutRoleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSSessionTimeoutRoleOption CreateSessionTimeoutRoleOption(SqlKeyword session, RSKeyword timeout, SqlExpr name)
		{
			// The constructor takes the SESSION keyword, the TIMEOUT keyword and the expression in
			// that order.
			return new RSSessionTimeoutRoleOption(session, timeout, name);
		}

		/// <summary>
		/// Create a RSSyslogRoleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSSyslogRoleOption SyslogRoleOption(RSRestrictedOrUnrestrictedKeyword restrictedOrUnrestricted, Comments comments = default)
		{
			// SYSLOG is built from the RS set and ACCESS from the ANSI set. The caller supplies
			// the RESTRICTED or UNRESTRICTED keyword already built, so the comments reach only the
			// first two tokens.
			return CreateSyslogRoleOption(Instance.Keyword(Ast.Keyword.Syslog, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Access, comments), restrictedOrUnrestricted);
		}

		/// <summary>
		/// Create a RSSyslogRoleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSSyslogRoleOption CreateSyslogRoleOption(RSKeyword syslog, SqlKeyword access, RSRestrictedOrUnrestrictedKeyword restrictedOrUnrestricted)
		{
			return new RSSyslogRoleOption(syslog, access, restrictedOrUnrestricted);
		}

		/// <summary>
		/// Create a RSWithRoleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSWithRoleOption WithRoleOption(RSUserPasswordOption userPassword, bool? with = null, Sequence<IPgRoleOption> roleOption = null, Comments comments = default)
		{
			// For example, with: null defers to withRoleOptionWithDefaultValue, and with: true
			// produces the WITH keyword. A null roleOption sequence becomes the empty sequence,
			// while userPassword is passed as given.
			return CreateWithRoleOption((!with.HasValue ? withRoleOptionWithDefaultValue : with.Value) ? SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty, userPassword, roleOption == null ? Sequence<IPgRoleOption>.Empty : roleOption);
		}

		/// <summary>
		/// Create a RSWithRoleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSWithRoleOption CreateWithRoleOption(Option<SqlKeyword> with, RSUserPasswordOption userPassword, Sequence<IPgRoleOption> roleOption)
		{
			// The optional WITH keyword stays first in the arguments, ahead of the password option
			// and the role options.
			return new RSWithRoleOption(with, userPassword, roleOption);
		}

		/// <summary>
		/// Create a RSAllKeywordExpr
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSAllKeywordExpr AllKeywordExpr(Comments comments = default)
		{
			// The node holds only the ALL keyword, so the comments end up on that one token.
			return CreateAllKeywordExpr(SqlEmit.Instance.Keyword(AnsiKeyword.All, comments));
		}

		/// <summary>
		/// Create a RSAllKeywordExpr
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSAllKeywordExpr CreateAllKeywordExpr(SqlKeyword all)
		{
			return new RSAllKeywordExpr(all);
		}

		/// <summary>
		/// Create a RSAnalyzeStatement
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSAnalyzeStatement AnalyzeStatement(PgAnalyseOrAnalyzeKeyword analyze, RSAllOrPredicateKeyword allOrPredicate, Sequence<IPgAnalyzeOption> analyzeOptions = null, Sequence<IPgAnalyzeTableColumn> tableColumn = null, Comments comments = default)
		{
			// Arguments are reordered here. The public signature lists allOrPredicate second, but
			// the constructor takes the options and table columns before it. The COLUMNS keyword
			// is always created and goes last.
			return CreateAnalyzeStatement(analyze, analyzeOptions == null ? Sequence<IPgAnalyzeOption>.Empty : analyzeOptions, tableColumn == null ? Sequence<IPgAnalyzeTableColumn>.Empty : tableColumn, allOrPredicate, SqlEmit.Instance.Keyword(AnsiKeyword.Columns, comments));
		}

		/// <summary>
		/// Create a RSAnalyzeStatement
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSAnalyzeStatement CreateAnalyzeStatement(PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn, RSAllOrPredicateKeyword allOrPredicate, SqlKeyword columns)
		{
			return new RSAnalyzeStatement(analyze, analyzeOptions, tableColumn, allOrPredicate, columns);
		}

		/// <summary>
		/// Create a RSApproximateCountFunction
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSApproximateCountFunction ApproximateCountFunction(SqlArgumentList argumentList = null, Comments comments = default)
		{
			// The RS keyword APPROXIMATE is built before the ANSI COUNT, and each receives the
			// caller's comments.
			RSKeyword approximate = Instance.Keyword(Ast.Keyword.Approximate, comments);
			SqlKeyword count = SqlEmit.Instance.Keyword(AnsiKeyword.Count, comments);
			// The argument list starts as the caller's value and is replaced only when it is null.
			SqlArgumentList arguments = argumentList;
			if (argumentList == null)
			{
				// The substituted list is built from null with default comments, so the caller's
				// comments are never attached to it. For example, ApproximateCountFunction()
				// yields APPROXIMATE, COUNT and an empty argument list.
				arguments = SqlEmit.Instance.ArgumentList(null, default(Comments));
			}
			// Token order follows the surface form: APPROXIMATE, then COUNT, then the argument
			// list.
			return CreateApproximateCountFunction(approximate, count, arguments);
		}

		/// <summary>
		/// Create a RSApproximateCountFunction
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSApproximateCountFunction CreateApproximateCountFunction(RSKeyword approximate, SqlKeyword count, SqlArgumentList argumentList)
		{
			// The node stores the two keywords and whichever argument list was chosen.
			return new RSApproximateCountFunction(approximate, count, argumentList);
		}

		/// <summary>
		/// Create a RSApproximatePercentileDiscFunction
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSApproximatePercentileDiscFunction ApproximatePercentileDiscFunction(SqlCompositeFunction percentileDisc, Comments comments = default)
		{
			// Only APPROXIMATE is generated here. The composite function is taken whole from the
			// caller, so any comments inside it stay as they were built.
			return CreateApproximatePercentileDiscFunction(Instance.Keyword(Ast.Keyword.Approximate, comments), percentileDisc);
		}

		/// <summary>
		/// Create a RSApproximatePercentileDiscFunction
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSApproximatePercentileDiscFunction CreateApproximatePercentileDiscFunction(RSKeyword approximate, SqlCompositeFunction percentileDisc)
		{
			return new RSApproximatePercentileDiscFunction(approximate, percentileDisc);
		}

		/// <summary>
		/// Create a RSAtAttributeAlias
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSAtAttributeAlias AtAttributeAlias(SqlName attribute, Comments comments = default)
		{
			// The AT keyword is built from the ANSI set and precedes the attribute name.
			// UnpivotObjectClause accepts the resulting node as its optional alias.
			return CreateAtAttributeAlias(SqlEmit.Instance.Keyword(AnsiKeyword.At, comments), attribute);
		}

		/// <summary>
		/// Create a RSAtAttributeAlias
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSAtAttributeAlias CreateAtAttributeAlias(SqlKeyword at, SqlName attribute)
		{
			return new RSAtAttributeAlias(at, attribute);
		}

		/// <summary>
		/// Create a RSBackUpOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSBackUpOption BackUpOption(RSYesOrNoKeyword yesOrNo, Comments comments = default)
		{
			// BACKUP is an ANSI keyword. The yes or no keyword comes from the caller, unchanged.
			return CreateBackUpOption(SqlEmit.Instance.Keyword(AnsiKeyword.Backup, comments), yesOrNo);
		}

		/// <summary>
		/// Create a RSBackUpOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSBackUpOption CreateBackUpOption(SqlKeyword backup, RSYesOrNoKeyword yesOrNo)
		{
			return new RSBackUpOption(backup, yesOrNo);
		}

		/// <summary>
		/// Create a RSCancelCommand
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSCancelCommand CancelCommand(SqlLiteral processId, SqlLiteral message = null, Comments comments = default)
		{
			// The process id is required, while the message is optional and wrapped through
			// Option.New. CANCEL comes from the RS set.
			return CreateCancelCommand(Instance.Keyword(Ast.Keyword.Cancel, comments), processId, Option.New(message));
		}

		/// <summary>
		/// Create a RSCancelCommand
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSCancelCommand CreateCancelCommand(RSKeyword cancel, SqlLiteral processId, Option<SqlLiteral> message)
		{
			return new RSCancelCommand(cancel, processId, message);
		}

		/// <summary>
		/// Create a RSContinueOrExitHandler
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSContinueOrExitHandler ContinueOrExitHandler(RSContinueExitHandlerKeyword continueExitHandler)
		{
			// There is no comments parameter because no token is created here; the caller's
			// keyword is the whole node.
			return CreateContinueOrExitHandler(continueExitHandler);
		}

		/// <summary>
		/// Create a RSContinueOrExitHandler
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSContinueOrExitHandler CreateContinueOrExitHandler(RSContinueExitHandlerKeyword continueExitHandler)
		{
			return new RSContinueOrExitHandler(continueExitHandler);
		}

		/// <summary>
		/// Create a RSCreateIdentityProvider
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSCreateIdentityProvider CreateIdentityProvider(SqlName name, SqlName typeName, SqlName namespaceName, SqlLiteral parametersString, Comments comments = default)
		{
			// Ten parts are built in this order: CREATE, IDENTITY, PROVIDER, name, TYPE, typeName,
			// NAMESPACE, namespaceName, PARAMETERS and the parameters string. CREATE, IDENTITY,
			// TYPE and PARAMETERS come from the ANSI set, and PROVIDER and NAMESPACE from the RS
			// set. The same comments value goes to each of the six keywords.
			return CreateCreateIdentityProvider(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Identity, comments), Instance.Keyword(Ast.Keyword.Provider, comments), name, SqlEmit.Instance.Keyword(AnsiKeyword.Type, comments), typeName, Instance.Keyword(Ast.Keyword.Namespace, comments), namespaceName, SqlEmit.Instance.Keyword(AnsiKeyword.Parameters, comments), parametersString);
		}

		/// <summary>
		/// Create a RSCreateIdentityProvider
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSCreateIdentityProvider CreateCreateIdentityProvider(SqlKeyword create, SqlKeyword identity, RSKeyword provider, SqlName name, SqlKeyword type, SqlName typeName, RSKeyword @namespace, SqlName namespaceName, SqlKeyword parameters, SqlLiteral parametersString)
		{
			// @namespace is escaped because namespace is a C# keyword.
			return new RSCreateIdentityProvider(create, identity, provider, name, type, typeName, @namespace, namespaceName, parameters, parametersString);
		}

		/// <summary>
		/// Create a RSDataFileInputFormat
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSDataFileInputFormat DataFileInputFormat(SqlLiteralExpr inputClassName, SqlLiteralExpr outputClassName, Comments comments = default)
		{
			// INPUTFORMAT and OUTPUTFORMAT are both RS keywords. Each is placed directly before
			// its class-name literal.
			return CreateDataFileInputFormat(Instance.Keyword(Ast.Keyword.Inputformat, comments), inputClassName, Instance.Keyword(Ast.Keyword.Outputformat, comments), outputClassName);
		}

		/// <summary>
		/// Create a RSDataFileInputFormat
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSDataFileInputFormat CreateDataFileInputFormat(RSKeyword inputformat, SqlLiteralExpr inputClassName, RSKeyword outputformat, SqlLiteralExpr outputClassName)
		{
			return new RSDataFileInputFormat(inputformat, inputClassName, outputformat, outputClassName);
		}

		/// <summary>
		/// Create a RSDataFileTypeFormat
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSDataFileTypeFormat DataFileTypeFormat(RSDataFileFormatKeyword fileFormat)
		{
			// There is no comments parameter because the file format keyword is supplied already
			// built.
			return CreateDataFileTypeFormat(fileFormat);
		}

		/// <summary>
		/// Create a RSDataFileTypeFormat
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSDataFileTypeFormat CreateDataFileTypeFormat(RSDataFileFormatKeyword fileFormat)
		{
			return new RSDataFileTypeFormat(fileFormat);
		}

		/// <summary>
		/// Create a RSDistkeyOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSDistkeyOption DistkeyOption(SqlName column, Comments comments = default)
		{
			// The parentheses are real punctuator tokens from the ANSI set. They receive the same
			// comments as DISTKEY and wrap the single column name.
			return CreateDistkeyOption(Instance.Keyword(Ast.Keyword.Distkey, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), column, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}

		/// <summary>
		/// Create a RSDistkeyOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSDistkeyOption CreateDistkeyOption(RSKeyword distkey, SqlPunctuator lpar, SqlName column, SqlPunctuator rpar)
		{
			return new RSDistkeyOption(distkey, lpar, column, rpar);
		}

		/// <summary>
		/// Create a RSDistStyleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSDistStyleOption DistStyleOption(RSDistStyleOptionKeyword distStyleOptionKeyword, Comments comments = default)
		{
			// DISTSTYLE is generated, and the style keyword comes from the caller.
			return CreateDistStyleOption(Instance.Keyword(Ast.Keyword.Diststyle, comments), distStyleOptionKeyword);
		}

		/// <summary>
		/// Create a RSDistStyleOption
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSDistStyleOption CreateDistStyleOption(RSKeyword diststyle, RSDistStyleOptionKeyword distStyleOptionKeyword)
		{
			return new RSDistStyleOption(diststyle, distStyleOptionKeyword);
		}

		/// <summary>
		/// Create a RSDropSchema
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSDropSchema DropSchema(SqlIfNotExists ifExists = null, Sequence<SqlName, SqlComma> schemaNames = null, SqlDropBehavior dropBehavior = null, Comments comments = default)
		{
			// Every argument is optional. The if-exists part uses the SqlIfNotExists type, and
			// both it and dropBehavior go through Option.New. A null schemaNames becomes an empty
			// comma-separated sequence, so DropSchema() yields only DROP and SCHEMA.
			return CreateDropSchema(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Schema, comments), Option.New(ifExists), schemaNames == null ? Sequence<SqlName, SqlComma>.Empty : schemaNames, Option.New(dropBehavior));
		}

		/// <summary>
		/// Create a RSDropSchema
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSDropSchema CreateDropSchema(SqlKeyword drop, SqlKeyword schema, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> schemaNames, Option<SqlDropBehavior> dropBehavior)
		{
			return new RSDropSchema(drop, schema, ifExists, schemaNames, dropBehavior);
		}

		/// <summary>
		/// Create a RSMergeRemoveDuplicates
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSMergeRemoveDuplicates MergeRemoveDuplicates(Comments comments = default)
		{
			// The node has only two tokens, REMOVE and DUPLICATES, both from the RS set and both
			// given the same comments.
			return CreateMergeRemoveDuplicates(Instance.Keyword(Ast.Keyword.Remove, comments), Instance.Keyword(Ast.Keyword.Duplicates, comments));
		}

		/// <summary>
		/// Create a RSMergeRemoveDuplicates
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSMergeRemoveDuplicates CreateMergeRemoveDuplicates(RSKeyword remove, RSKeyword duplicates)
		{
			return new RSMergeRemoveDuplicates(remove, duplicates);
		}

		/// <summary>
		/// Create a RSMergeStatement
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSMergeStatement MergeStatement(SqlMergeTarget target, SqlMergeUsing mergeUsing, SqlExpr searchCondition, bool? into = null, SqlAsCorrelationName asCorrelationName = null, Sequence<ISqlMergeMatchOperation> mergeOperation = null, SqlOutputClause outputClause = null, Comments comments = default)
		{
			// MERGE, USING and ON are always created. INTO depends on the into flag, falling back
			// to mergeStatementIntoDefaultValue when it is null. The correlation name and output
			// clause are optional, and a null merge-operation sequence becomes empty.
			return CreateMergeStatement(SqlEmit.Instance.Keyword(AnsiKeyword.Merge, comments), (!into.HasValue ? mergeStatementIntoDefaultValue : into.Value) ? SqlEmit.Instance.Keyword(AnsiKeyword.Into, comments) : Option<SqlKeyword>.Empty, target, Option.New(asCorrelationName), SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments), mergeUsing, SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), searchCondition, mergeOperation == null ? Sequence<ISqlMergeMatchOperation>.Empty : mergeOperation, Option.New(outputClause));
		}

		/// <summary>
		/// Create a RSMergeStatement
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSMergeStatement CreateMergeStatement(SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<SqlOutputClause> outputClause)
		{
			// @using is escaped because using is a C# keyword. Argument order mirrors the
			// statement text, with ON placed before the search condition.
			return new RSMergeStatement(merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, outputClause);
		}

		/// <summary>
		/// Create a RSNameAndParameters
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSNameAndParameters NameAndParameters(SqlName name, SqlParameterList parameterList = null)
		{
			// This method builds no token, so it takes no comments. The parameter list is optional
			// and wrapped through Option.New.
			return CreateNameAndParameters(name, Option.New(parameterList));
		}

		/// <summary>
		/// Create a RSNameAndParameters
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSNameAndParameters CreateNameAndParameters(SqlName name, Option<SqlParameterList> parameterList)
		{
			return new RSNameAndParameters(name, parameterList);
		}

		/// <summary>
		/// Create a RSNonAtomic
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSNonAtomic NonAtomic(Comments comments = default)
		{
			// NONATOMIC comes from the RS set and is the node's only token.
			return CreateNonAtomic(Instance.Keyword(Ast.Keyword.Nonatomic, comments));
		}

		/// <summary>
		/// Create a RSNonAtomic
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSNonAtomic CreateNonAtomic(RSKeyword nonatomic)
		{
			return new RSNonAtomic(nonatomic);
		}

		/// <summary>
		/// Create a RSObjectTransformFunction
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSObjectTransformFunction ObjectTransformFunction(SqlExpr input, bool? keep = null, Sequence<SqlExpr, SqlComma> keepValues = null, bool? @set = null, Sequence<SqlExpr, SqlComma> setValues = null, Comments comments = default)
		{
			// The KEEP and SET flags are independent of their value sequences. For example, keep:
			// false with keepValues [a, b] still passes a and b but no KEEP keyword. Null flags
			// fall back to their own default fields, and the parentheses receive the caller's
			// comments.
			return CreateObjectTransformFunction(Instance.Keyword(Ast.Keyword.ObjectTransform, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), input, (!keep.HasValue ? objectTransformFunctionKeepDefaultValue : keep.Value) ? SqlEmit.Instance.Keyword(AnsiKeyword.Keep, comments) : Option<SqlKeyword>.Empty, keepValues == null ? Sequence<SqlExpr, SqlComma>.Empty : keepValues, (!@set.HasValue ? objectTransformFunctionSetDefaultValue : @set.Value) ? SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments) : Option<SqlKeyword>.Empty, setValues == null ? Sequence<SqlExpr, SqlComma>.Empty : setValues, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}

		/// <summary>
		/// Create a RSObjectTransformFunction
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSObjectTransformFunction CreateObjectTransformFunction(RSKeyword objectTransform, SqlPunctuator lpar, SqlExpr input, Option<SqlKeyword> keep, Sequence<SqlExpr, SqlComma> keepValues, Option<SqlKeyword> @set, Sequence<SqlExpr, SqlComma> setValues, SqlPunctuator rpar)
		{
			// The eight arguments run from the function keyword, through the parentheses and both
			// optional clauses, to the closing parenthesis.
			return new RSObjectTransformFunction(objectTransform, lpar, input, keep, keepValues, @set, setValues, rpar);
		}

		/// <summary>
		/// Create a RSPartitionLocation
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSPartitionLocation PartitionLocation(SqlLiteralExpr locationExpr, SqlParenthesizedExpr partitionExpr = null, Comments comments = default)
		{
			// PARTITION is always created, even when no partition expression is given.
			SqlKeyword partition = SqlEmit.Instance.Keyword(AnsiKeyword.Partition, comments);
			// The partition values start as the caller's expression and are replaced only when it
			// is null.
			SqlParenthesizedExpr partitionValues = partitionExpr;
			if (partitionExpr == null)
			{
				// The fallback is an empty parenthesized expression with default comments. For
				// example, PartitionLocation(loc) yields PARTITION, an empty parenthesized
				// expression, LOCATION and loc.
				partitionValues = SqlEmit.Instance.ParenthesizedExpr(null, default(Comments));
			}
			// LOCATION is built after the partition values, and the location literal goes last.
			return CreatePartitionLocation(partition, partitionValues, SqlEmit.Instance.Keyword(AnsiKeyword.Location, comments), locationExpr);
		}
	}
}
