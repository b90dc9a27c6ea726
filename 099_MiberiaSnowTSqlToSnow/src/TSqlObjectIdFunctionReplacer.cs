using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Contracts;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces the SQL Server object-lookup function OBJECT_ID with a Snowflake
/// existence test over the mapped object catalogs.
///
/// The replacement is produced only where the call's value is consumed as an
/// existence test. Literal names are resolved to schema and object name; other
/// name expressions are reconstructed where they are used. Every other use is
/// left in place and marked as unsupported.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlObjectIdFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
	private const string DboSchemaName = "dbo";

	private static readonly string[] SystemModuleNamePrefixes = new[] { "sp_", "xp_", "fn_" };

	/// <summary>
	/// Built-in schema-owned queue names not exposed through catalog views.
	/// Bare current-schema interpretation is safe only for the exported catalog
	/// plus this explicit, local compatibility set; other bare OBJECT_ID values
	/// still fall back to CURRENT_SCHEMA().
	/// </summary>
	private static readonly HashSet<string> BuiltInDboQueueNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
	{
		"QueryNotificationErrorsQueue",
		"EventNotificationErrorsQueue",
		"ServiceBrokerQueue"
	};

	private readonly ISystemCatalogMapper systemCatalogMapper;
	private readonly ITSqlSysindexesObjectIdPredicate sysindexesObjectIdPredicate;
	private readonly ITSqlSysconstraintsObjectIdPredicate sysconstraintsObjectIdPredicate;

	[ImportingConstructor]
	public TSqlObjectIdFunctionReplacer(
		ISystemCatalogMapper systemCatalogMapper,
		ITSqlSysindexesObjectIdPredicate sysindexesObjectIdPredicate,
		ITSqlSysconstraintsObjectIdPredicate sysconstraintsObjectIdPredicate)
	{
		this.systemCatalogMapper = systemCatalogMapper;
		this.sysindexesObjectIdPredicate = sysindexesObjectIdPredicate;
		this.sysconstraintsObjectIdPredicate = sysconstraintsObjectIdPredicate;
	}

	public override PriorityLevel SCPriority => PriorityLevel.Low;

	protected override object SelectionKey => "OBJECT_ID";

	protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
	{
		// The four checks below stop this replacer when the call sits in a comparison that another
		// pattern rewrites as a whole; letting both act would rewrite the same OBJECT_ID twice.
		if (ctx.Parent is SqlEql sysobjectsComparison
			&& TSqlSystemObjectKindObjectIdPredicate.IsMatch(sysobjectsComparison, ctx, systemCatalogMapper))
		{
			return false;
		}

		if (ctx.Parent is SqlEql systemParameterComparison
			&& SystemParametersObjectIdPredicate.TryGetRoutineName(systemParameterComparison, ctx, systemCatalogMapper, out _, out _))
		{
			return false;
		}

		if (ctx.Parent is SqlEql sysindexesComparison
			&& sysindexesObjectIdPredicate.IsMatch(sysindexesComparison, ctx))
		{
			return false;
		}

		if (ctx.Parent is SqlEql sysconstraintsComparison
			&& sysconstraintsObjectIdPredicate.TryRead(sysconstraintsComparison, ctx, out _, out _))
		{
			return false;
		}

		return base.IsApplicable(node, ctx);
	}

	protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
	{
		// A comparison against a foreign-key object ID is left as it is.
		if (ctx.Parent is SqlEql foreignKeyComparison
			&& TSqlSystemTablesUtilities.IsComparisonOnForeignKeyObjectId(foreignKeyComparison))
		{
			return node;
		}

		// A comparison that reads a routine name from the system parameters is left as it is.
		if (ctx.Parent is SqlEql sysSqlModulesComparison
			&& SystemParametersObjectIdPredicate.TryGetRoutineName(sysSqlModulesComparison, ctx, systemCatalogMapper, out _, out _))
		{
			return node;
		}

		var arguments = node.ArgumentList.Arguments;
		// OBJECT_ID takes at most two arguments; any other count, or any use other than an
		// existence test, is flagged and left in place.
		if (!IsConsumedAsExistenceTest(ctx) || arguments.Count < 1 || arguments.Count > 2)
		{
			return Decline(node, ctx);
		}

		if (!TryGetCatalogs(node.ArgumentList, out IReadOnlyList<TSqlObjectIdCatalog> catalogs) || catalogs == null)
		{
			return Decline(node, ctx);
		}

		// An empty result means the name is not a literal, or is an empty literal, and both go
		// through the runtime-name path.
		var rawName = GetLiteralName(arguments[0]);
		if (string.IsNullOrEmpty(rawName))
		{
			return NewNodeForRuntimeName(node, arguments[0], catalogs, ctx);
		}

		if (!TryResolveLookupName(
			rawName, ctx, out var schemaExpression, out var nameExpression, out string? databaseName, out bool namesTemporaryObject))
		{
			return Decline(node, ctx);
		}

		if (namesTemporaryObject)
		{
			// The catalog list is narrowed to the one for temporary objects once the name is known
			// to be temporary.
			catalogs = TSqlObjectIdCatalogs.ForTemporaryObject(catalogs);
		}

		var replacement = TSqlObjectIdExistenceSynthesizer.Build(
			catalogs, schemaExpression, nameExpression, null, databaseName);
		if (replacement == null)
		{
			return Decline(node, ctx);
		}

		// Only a bare, non-temporary name gets the current-schema fallback, so that is the one
		// case flagged as an assumption; a temporary name resolved without a schema also yields
		// this expression but is not flagged.
		if (!namesTemporaryObject && schemaExpression == "UPPER(CURRENT_SCHEMA())")
		{
			EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.AssumedCurrentSchemaObjectId, CommentPos.AtNextLine);
		}

		return replacement;
	}

	/// <summary>
	/// True when the call is consumed as an existence test: by a SqlNullPredicate,
	/// an IS test against a boolean literal, a non-zero comparison, COUNT(expr), or
	/// ISNULL(expr, 0) compared as non-zero.
	/// </summary>
	private static bool IsConsumedAsExistenceTest(TSqlToSnowContext ctx)
	{
		var parents = ctx.GetParents();
		// Parentheses and single-value subqueries around the call are skipped first, so
		// (OBJECT_ID('t')) IS NULL is treated the same as OBJECT_ID('t') IS NULL.
		int skip = SkipValuePassThrough(parents, 0);
		if (skip >= parents.Count)
		{
			return false;
		}

		var consumer = parents[skip];
		// IS [NOT] NULL parses as 123's TSqlIs over a NULL literal.
		if (consumer is SqlNullPredicate or TSqlIs { Right: SqlLiteralExpr { Literal.Kind: LiteralKind.NULL } } || IsLiteralExistenceComparison(consumer))
		{
			return true;
		}

		var enclosingCall = GetEnclosingCall(parents, skip);
		if (enclosingCall == null)
		{
			return IsConsumedThroughBitCollapsedSign(ctx);
		}

		if (IsCountOfOneValue(enclosingCall))
		{
			return true;
		}

		if (IsFirstArgumentReplacedWithZero(enclosingCall, parents[skip]))
		{
			// The comparison is searched for just past the ISNULL call, so ISNULL(OBJECT_ID(...),
			// 0) <> 0 counts as an existence test while ISNULL used any other way does not.
			int compared = SkipValuePassThrough(parents, IndexAfter(parents, enclosingCall, skip));
			return compared < parents.Count
				&& parents[compared] is SqlComparisonOperation comparison
				&& TSqlObjectIdExistencePredicate.IsNonZeroComparison(comparison);
		}

		return IsConsumedThroughBitCollapsedSign(ctx);
	}

	/// <summary>
	/// Steps over expression context that adds no value to a call argument: a
	/// one-item parenthesized wrapper, or SqlSelect/SqlSubQuery resolving a scalar
	/// subquery through its single select item.
	/// </summary>
	private static int SkipValuePassThrough(ArrayList<Compound>.Array parents, int start)
	{
		int i = start;
		while (i < parents.Count)
		{
			if (parents[i] is SqlParenthesizedExpr { Expr.Count: 1 })
			{
				i++;
				continue;
			}

			if (TrySkipSingleValueSelect(parents, i, out int next))
			{
				i = next;
				continue;
			}

			break;
		}

		return i;
	}

	private static bool IsLiteralExistenceComparison(Compound parent)
	{
		return parent is TSqlIs { Right: SqlLiteralExpr { Literal.Kind: LiteralKind.Boolean } }
			|| parent is SqlComparisonOperation { Right: SqlDynamicParameterSpecification }
			|| (parent is SqlComparisonOperation comparison
				&& TSqlObjectIdExistencePredicate.IsNonZeroComparison(comparison));
	}

	/// <summary>
	/// The single-name function call that receives this argument, skipping the
	/// argument lists between them.
	/// </summary>
	private static SqlFunctionExpr? GetEnclosingCall(ArrayList<Compound>.Array parents, int index)
	{
		if (index >= parents.Count || !(parents[index] is SqlArgument))
		{
			return null;
		}

		for (int i = index + 1; i < parents.Count; i++)
		{
			if (parents[i] is SqlArgumentList)
			{
				continue;
			}

			// Only the first node past the argument lists counts; a call with a qualified name
			// returns null.
			return parents[i] is SqlFunctionExpr { Name: TSqlSingleNameExpr } function ? function : null;
		}

		return null;
	}

	/// <summary>Index just past <paramref name="target"/>, or the end when absent, searching from <paramref name="start"/>.</summary>
	private static int IndexAfter(ArrayList<Compound>.Array parents, Compound target, int start)
	{
		for (int i = start; i < parents.Count; i++)
		{
			if (ReferenceEquals(parents[i], target))
			{
				return i + 1;
			}
		}

		return parents.Count;
	}

	/// <summary>
	/// A SqlSelectBody whose sole select item it is and whose sole source is a
	/// SqlSubQuery: the select item is the only value the subquery yields, so
	/// stepping over the pair exposes how the subquery's value is consumed.
	/// </summary>
	private static bool TrySkipSingleValueSelect(ArrayList<Compound>.Array parents, int index, out int next)
	{
		next = index;
		if (index >= parents.Count || !(parents[index] is SqlSelectBody))
		{
			return false;
		}

		// SqlSelect nodes between the select body and the subquery are passed over.
		for (int i = index + 1; i < parents.Count; i++)
		{
			if (parents[i] is SqlSelect)
			{
				continue;
			}

			if (parents[i] is SqlSubQuery subQuery
				&& TSqlObjectIdExistencePredicate.IsSingleValueSelect(subQuery, out _))
			{
				next = i + 1;
				return true;
			}

			return false;
		}

		return false;
	}

	/// <summary>
	/// COUNT or COUNT_BIG with a single argument.
	/// </summary>
	private static bool IsCountOfOneValue(SqlFunctionExpr call)
	{
		return (call.CompareFunctionName("COUNT", System.StringComparison.OrdinalIgnoreCase)
				|| call.CompareFunctionName("COUNT_BIG", System.StringComparison.OrdinalIgnoreCase))
			&& call.ArgumentList.Arguments.Count == 1;
	}

	private static bool IsFirstArgumentReplacedWithZero(SqlFunctionExpr call, Compound argument)
	{
		return TSqlObjectIdExistencePredicate.TryUnwrapIsNullZero(call, out _)
			&& ReferenceEquals(call.ArgumentList.Arguments[0], argument);
	}

	/// <summary>
	/// SIGN receives OBJECT_ID's value and CONVERT(BIT, ...) collapses the result
	/// to 0 or 1. Any other instantiation of the pair stays declined.
	/// </summary>
	private static bool IsConsumedThroughBitCollapsedSign(TSqlToSnowContext ctx)
	{
		var parents = ctx.GetParents();
		int signIndex = SkipArgumentWrappers(parents, 0);
		if (signIndex >= parents.Count
			|| !(parents[signIndex] is SqlFunctionExpr sign
				&& sign.CompareFunctionName("SIGN", System.StringComparison.OrdinalIgnoreCase)
				&& sign.ArgumentList.Arguments.Count == 1))
		{
			return false;
		}

		int convertIndex = SkipArgumentWrappers(parents, signIndex + 1);
		if (convertIndex >= parents.Count
			|| !(parents[convertIndex] is SqlFunctionExpr convert
				&& convert.CompareFunctionName("CONVERT", System.StringComparison.OrdinalIgnoreCase)))
		{
			return false;
		}

		var convertArguments = convert.ArgumentList.Arguments;
		if (convertArguments.Count != 2
			|| !(convertArguments[0] is TSqlDataTypeArgument { DataType.Value: SqlType.Bit })
			|| convertIndex < 2)
		{
			return false;
		}

		// The parents run from the innermost node outward, so the node two below CONVERT is its
		// own argument's expression only when SIGN's result is CONVERT's second argument, not its
		// type argument.
		return ReferenceEquals(parents[convertIndex - 2], convertArguments[1]);
	}

	private static int SkipArgumentWrappers(ArrayList<Compound>.Array parents, int start)
	{
		int i = start;
		// Unlike SkipValuePassThrough, this step skips only argument nodes, so the SIGN and
		// CONVERT pair must not be wrapped in parentheses.
		while (i < parents.Count && (parents[i] is SqlArgumentBase || parents[i] is SqlArgumentList))
		{
			i++;
		}

		return i;
	}

	/// <summary>
	/// With a single argument every object class is searched; otherwise the second
	/// argument must be a literal type code that maps to a known catalog.
	/// </summary>
	private static bool TryGetCatalogs(
		SqlArgumentList argumentList,
		out IReadOnlyList<TSqlObjectIdCatalog>? catalogs)
	{
		catalogs = null;
		var arguments = argumentList.Arguments;
		if (arguments.Count == 1)
		{
			catalogs = TSqlObjectIdCatalogs.AllClasses;
			return true;
		}
		// A type code given as a variable or expression declines, because its catalog cannot be
		// chosen while converting.
		var typeArgument = FunctionArgumentUtils.GetExpression(arguments[1]) as SqlLiteralExpr;
		if (typeArgument == null)
		{
			return false;
		}

		string typeCode = TSqlStringLiteral.ReadValue(typeArgument.Literal.Text);
		if (!TSqlObjectIdCatalogs.TryGetByTypeCode(typeCode, out TSqlObjectIdCatalog? catalog) || catalog == null)
		{
			return false;
		}

		// With an explicit type code, only that one catalog is searched.
		catalogs = new[] { catalog };
		return true;
	}

	/// <summary>
	/// The value of a literal name argument, or an empty string when the argument is not a literal.
	/// </summary>
	private static string GetLiteralName(SqlArgumentBase argument)
	{
		var literal = FunctionArgumentUtils.GetExpression(argument) as SqlLiteralExpr;
		if (literal == null)
		{
			return string.Empty;
		}

		return TSqlStringLiteral.ReadValue(literal.Literal.Text);
	}

	/// <summary>
	/// The name is reconstructed where it is used, not bound to an earlier set
	/// expression.
	/// </summary>
	private SqlExpr NewNodeForRuntimeName(
		SqlFunctionExpr node, SqlArgumentBase nameArgument, IReadOnlyList<TSqlObjectIdCatalog> catalogs,
		TSqlToSnowContext ctx)
	{
		var expression = CommonUtils.PrettyPrint(
			FunctionArgumentUtils.GetExpression(nameArgument), ctx.CurrentFileLocator).Trim();
		// The name is checked against its printed text; a shape the runtime-name helpers cannot
		// split declines.
		if (!TSqlObjectIdRuntimeName.IsConvertibleNameExpression(expression))
		{
			return Decline(node, ctx);
		}

		var replacement = TSqlObjectIdExistenceSynthesizer.Build(
			catalogs,
			TSqlObjectIdRuntimeName.SchemaExpression(expression),
			TSqlObjectIdRuntimeName.ObjectNameExpression(expression),
			TSqlObjectIdRuntimeName.AnswerableGuard(expression),
			string.Empty);
		if (replacement == null)
		{
			return Decline(node, ctx);
		}

		return replacement;
	}

	/// <summary>
	/// Returns false for patterns intentionally left to existing syntax or analysis paths.
	/// </summary>
	private bool TryResolveLookupName(
		string objectName, TSqlToSnowContext ctx,
		out string schemaExpression, out string nameExpression, out string? databaseName, out bool namesTemporaryObject)
	{
		schemaExpression = string.Empty;
		nameExpression = string.Empty;
		databaseName = string.Empty;
		namesTemporaryObject = false;
		// A name holding a double quote declines rather than being split, since its parts cannot
		// be read reliably.
		if (objectName.Contains('"'))
		{
			return false;
		}

		var parts = TSqlObjectIdNameParts.Split(objectName);
		if (parts.Count == 3)
		{
			namesTemporaryObject = TryResolveTemporaryName(
				objectName, parts, ctx, out schemaExpression, out nameExpression, out databaseName);
			// A three-part name is accepted only when it names a temporary object in the temp
			// database; any other database-qualified name declines.
			return namesTemporaryObject;
		}

		if (!TSqlObjectIdNameParts.TryReadSchemaAndObject(parts, out string schemaPart, out string namePart))
		{
			return false;
		}

		// Names are upper-cased to match the upper-cased names in the catalog, for example
		// dbo.Orders becomes 'DBO' and 'ORDERS'.
		nameExpression = TSqlObjectIdExistenceSynthesizer.QuoteLiteral(namePart.ToUpperInvariant());
		if (schemaPart.Length > 0)
		{
			if (NamesSystemObject(schemaPart, namePart, ctx))
			{
				return false;
			}

			schemaExpression = TSqlObjectIdExistenceSynthesizer.QuoteLiteral(schemaPart.ToUpperInvariant());
			return true;
		}

		return TryGetUnqualifiedNameSchema(namePart, ctx, out schemaExpression);
	}

	private static bool NamesSystemObject(string schemaPart, string namePart, TSqlToSnowContext ctx)
	{
		var resolver = ctx.SymbolResolver;
		// When there is no symbol resolver this lookup is skipped, and only the dbo shipped-object
		// rule below applies.
		var schemaQualified = resolver?.GetSymbol<IDdlSymbol>(schemaPart + "." + namePart);
		if (schemaQualified?.IsBuiltInElement == true && string.IsNullOrEmpty(schemaQualified.DatabaseName))
		{
			// A built-in object has no entry in the exported catalog.
			return true;
		}

		// `sp_*` / `xp_*` / `fn_*` objects and the built-in queues are shipped
		// objects, so a `dbo.`-qualified name may still refer to one of them.
		return DboSchemaName.Equals(schemaPart, StringComparison.OrdinalIgnoreCase)
			&& MayNameShippedObject(namePart, resolver);
	}

	private static bool MayNameShippedObject(string namePart, IAnsiSymbolResolver? resolver)
	{
		return BuiltInDboQueueNames.Contains(namePart) || MayNameSystemModule(namePart, resolver);
	}

	private static bool MayNameSystemModule(string namePart, IAnsiSymbolResolver? resolver)
	{
		// A prefix match alone is enough to decline, even when no such system object is known; for
		// example dbo.sp_foo declines.
		if (Array.Exists(SystemModuleNamePrefixes, prefix => namePart.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
		{
			return true;
		}

		if (resolver == null)
		{
			return false;
		}

		var systemQualifiedName = "sys." + namePart;
		var symbol = resolver.GetSymbol<IDdlSymbol>(systemQualifiedName)
			?? resolver.GetAnyOverload<IDdlSymbol>(systemQualifiedName);
		// Only a built-in procedure or function in sys counts; a user object named sys.x does not.
		return symbol?.IsBuiltInElement == true
			&& (symbol is IProcedureSymbol || symbol is IFunctionSymbol)
			&& string.Equals(symbol.SchemaName, "sys", StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Resolves the schema of an unqualified name. CURRENT_SCHEMA() is used when
	/// no symbol is known or the symbol's schema is implicit; an explicit schema on
	/// the symbol is used as is. Names that may refer to a shipped object, and
	/// symbols without schema information, decline.
	/// </summary>
	private bool TryGetUnqualifiedNameSchema(
		string objectName, TSqlToSnowContext ctx, out string schemaExpression)
	{
		schemaExpression = "UPPER(CURRENT_SCHEMA())";
		var resolver = ctx.SymbolResolver;
		var defaultSchema = resolver?.DefaultSchema;
		// When no default schema is known, the current-schema fallback is used unless the name
		// could refer to a shipped object.
		if (resolver == null || string.IsNullOrEmpty(defaultSchema))
		{
			return !MayNameShippedObject(objectName, resolver);
		}

		var currentSchemaQualified = resolver.GetSymbol<IDdlSymbol>(defaultSchema + "." + objectName);
		// The name is first looked up in the default schema, and then under any overload of the
		// bare name.
		var symbol = currentSchemaQualified ?? resolver.GetAnyOverload<IDdlSymbol>(objectName);
		if (symbol == null)
		{
			return !MayNameShippedObject(objectName, resolver);
		}

		if (symbol is not IImplicitSchemaSymbol implicitSchemaSymbol)
		{
			// A symbol that cannot say whether its schema is implicit declines instead of
			// guessing.
			return false;
		}

		if (implicitSchemaSymbol.IsSchemaImplicit)
		{
			return true;
		}

		if (string.IsNullOrWhiteSpace(symbol.SchemaName))
		{
			return false;
		}

		schemaExpression = TSqlObjectIdExistenceSynthesizer.QuoteLiteral(symbol.SchemaName.ToUpperInvariant());
		return true;
	}

	private bool TryResolveTemporaryName(
		string objectName, IReadOnlyList<string> parts, TSqlToSnowContext ctx,
		out string schemaExpression, out string nameExpression, out string? databaseName)
	{
		schemaExpression = string.Empty;
		nameExpression = string.Empty;
		databaseName = string.Empty;

		var tempDatabaseName = ctx.SymbolResolver?.TempDatabase;
		if (string.IsNullOrEmpty(tempDatabaseName)
			|| !parts[0].Equals(tempDatabaseName, StringComparison.OrdinalIgnoreCase)
			|| !parts[2].StartsWith('#'))
		{
			return false;
		}

		// Use the already converted argument name rather than recomputing it.
		var convertedParts = TSqlObjectIdArgument.GetConvertedName(objectName, ctx).Split('.');
		// The converted name is split on dots; a name that comes back with an empty last part
		// declines.
		if (convertedParts.Length == 0 || string.IsNullOrWhiteSpace(convertedParts[^1]))
		{
			return false;
		}

		nameExpression = TSqlObjectIdExistenceSynthesizer.QuoteLiteral(convertedParts[^1]);
		if (convertedParts.Length == 3)
		{
			// The database is taken only from a three-part converted name; otherwise it stays
			// empty.
			databaseName = convertedParts[0];
		}

		if (convertedParts.Length >= 2 && !string.IsNullOrWhiteSpace(convertedParts[^2]))
		{
			schemaExpression = TSqlObjectIdExistenceSynthesizer.QuoteLiteral(convertedParts[^2]);
			return true;
		}

		// When the converted name has no schema, CURRENT_SCHEMA() is used.
		schemaExpression = "UPPER(CURRENT_SCHEMA())";
		return true;
	}

	private SqlExpr Decline(SqlFunctionExpr node, TSqlToSnowContext ctx)
	{
		// The call is kept in the output and marked so the unconverted OBJECT_ID can be found.
		EwiProcessor.AddEwiDecoration(
			node, ctx, IssueName.ScriptTemplateUnsupported,
			CommentPos.AtNextLine, "OBJECT_ID");
		return node;
	}
}
