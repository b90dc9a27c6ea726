/*
 * Rewrites qualified `qualifier.column` references that point at built-in system catalog views or
 * tables into the mapped target columns, and is exported under two contract names. IsApplicable
 * decides whether to claim a node. It first drops nodes decorated for other rewrites, then checks
 * either the resolved column symbol's parent or the builtin source mapped to the qualifier alias,
 * and records a binding and select body in the local context. NewNode reads that context: an
 * unprovable binding takes its own path; otherwise a reroute scope picks the mapping object key
 * and a fixed sequence of builders is tried, the first success winning. When none succeeds, the
 * reference is marked untranslated with a warning decoration.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.PreProcessRules;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Exportable instance of <see cref="TSqlSystemQualifiedColumnsReplacer"/>
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemQualifiedColumnsReplacer
	: TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext, TSqlSystemColumnContext>
{
	/// <summary>
	/// Catalog mapper shared by both phases: it tests builtin views or tables and maps objects,
	/// columns and tables to their target names.
	/// </summary>
	internal readonly ISystemCatalogMapper SystemCatalogMapper;
	/// <summary>
	/// Used only for the emitted-source qualifier check and by the index type column builder.
	/// </summary>
	private readonly TSqlToSnowNameTransformer nameTransformer;
	/// <summary>
	/// The T-SQL emitter
	/// </summary>
	private static TSqlEmit TSql => TSqlEmit.Instance;

	/// <inheritdoc />
	public override PriorityLevel SCPriority => PriorityLevel.L3;

	/// <summary />
	[ImportingConstructor]
	public TSqlSystemQualifiedColumnsReplacer(
		ISystemCatalogMapper systemCatalogMapper, TSqlToSnowNameTransformer nameTransformer)
	{
		SystemCatalogMapper = systemCatalogMapper;
		this.nameTransformer = nameTransformer;
	}

	/// <inheritdoc />
	protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx, out TSqlSystemColumnContext localCtx)
	{
		// Starting from default means every early false return leaves Binding and SelectBody at
		// their default values.
		localCtx = default;

		// Skip legacy-catalog markers, constraint-existence predicates, and the
		// foreign-key/referential-constraint argument operands. These have their
		// dedicated replacers and their own metadata resolution.
		if (!string.IsNullOrEmpty(node.GetLegacyCatalogRerouteKey(ctx.ItemInstance)) ||
			node.GetLegacyCatalogJoinPredicateKind(ctx.ItemInstance) != LegacyCatalogJoinPredicateKind.None ||
			node.GetColumnCatalogLookupRole(ctx.ItemInstance) != ColumnCatalogLookupRole.None ||
			node.IsDefaultConstraintKeyJoin(ctx.ItemInstance))
		{
			return false;
		}

		// Skip predicates on shipped user views.
		if (Miberia.Snow.TSqlToSnow.SystemTables.SystemShippedUserObjectFilter.IsAdmittedOperand(
			node, ctx, SystemCatalogMapper))
		{
			return false;
		}

		// Skip a foreign-key introspection join's own object id column leg.
		if (TSqlDecorations.IsForeignKeyObjectIdIdentity(node, ctx.ItemInstance))
		{
			return false;
		}

		// Skip the operands of a view object id join.
		if (Miberia.Snow.TSqlToSnow.SystemTables.TSqlViewObjectIdJoinDecorations.IsViewObjectIdJoinOperand(node, ctx.ItemInstance))
		{
			return false;
		}

		// The whole qualified name is resolved first; when it names a column symbol, that symbol's
		// parent decides the claim.
		var fullName = node.GetName();
		if (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(fullName) is { } columnSymbol)
		{
			// This node is a reference to a column
			if (!SystemCatalogMapper.IsBuiltinViewOrTable(columnSymbol.Parent))
				return false;

			// SelectBody is filled as an out parameter of this same call, so NewNode later sees
			// the binding and the select body from this phase.
			localCtx.Binding = SystemColumnSourceScope.ResolveBinding(
				ctx,
				SystemCatalogMapper,
				node.Left.GetName(),
				node.Right.GetName(),
				out localCtx.SelectBody);
			return SystemColumnSourceScope.IsClaimable(localCtx.Binding);
		}
		else
		{
			// No column symbol resolved, so the qualifier is treated as an alias that may stand
			// for a mapped builtin source.
			var leftName = node.Left.GetName();
			var rightName = node.Right.GetName();
			if (SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(
				ctx,
				SystemCatalogMapper,
				leftName,
				out var mappedAliasTarget))
			{
				var mappedSymbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(mappedAliasTarget);
				// When the alias source resolves and the mapper maps this column, the node is
				// claimed whatever binding is recorded.
				if (mappedSymbol is not null &&
					SystemCatalogMapper.TryToMapColumn(mappedSymbol, rightName, out _, out _))
				{
					ResolveBinding(node, ctx, SystemCatalogMapper, ref localCtx);
					return true;
				}

				// The alias has claimed the source. A column the source does not
				// declare is not claimed.
				if (mappedSymbol is null ||
					!SystemColumnSourceScope.DeclaresColumn(mappedSymbol, rightName))
					return false;

				// A column the source declares but the mapper does not map is claimed only for a
				// claimable binding; such claims can reach the untranslated fallback in NewNode.
				ResolveBinding(node, ctx, SystemCatalogMapper, ref localCtx);
				return SystemColumnSourceScope.IsClaimable(localCtx.Binding);
			}
			else if (SystemColumnRerouteScope.IsRerouted(ctx) &&
				SystemColumnSourceScope.IsBuiltinSourceForAlias(ctx, SystemCatalogMapper, leftName))
			{
				// In a rerouted scope, an alias over a builtin source is claimed without checking
				// the binding.
				ResolveBinding(node, ctx, SystemCatalogMapper, ref localCtx);
				return true;
			}
			return false;
		}
	}

	/// <inheritdoc />
	protected override SqlExpr NewNode(
		TSqlQualifiedNameExpr node,
		TSqlToSnowContext ctx,
		ref TSqlSystemColumnContext localCtx)
	{
		var columnName = node.Right.GetName();
		var qualifierName = node.Left.GetName();
		// The current database id column is checked before any binding is read; a match yields
		// only a renamed column node, with none of the flag, JSON, derived or numeric text
		// wrapping applied by BuildMappedColumn.
		if (SystemDatabasesCurrentIdFilter.TryMapCurrentIdColumn(
			node, node.GetName(), ctx, SystemCatalogMapper, out var mappedColumn))
		{
			return CreateMappedNode(node, mappedColumn, ctx);
		}

		// A claim whose source could not be proven is resolved here without
		// re-resolving the binding.
		if (localCtx.Binding == SystemColumnSourceScope.SystemColumnBinding.Unprovable)
		{
			// The column symbol is looked up again here; a missing symbol or a parent that is not
			// a ddl symbol passes null to the helpers below.
			var unprovableSymbol = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(node.GetName());
			var unprovableTableSymbol = unprovableSymbol?.Parent as IDdlSymbol;
			// The bitwise flag-projection idiom runs before the name checks below.
			if (TSqlSystemDatabasesUnusedFlagColumn.TryRewriteProjectedArithmetic(
				qualifierName, columnName, ctx, out var flagArithmeticRewrite) &&
				flagArithmeticRewrite is not null)
			{
				return flagArithmeticRewrite;
			}
			if (TSqlSystemDatabasesUnusedFlagColumn.KeepsProjectedName(
				unprovableTableSymbol, qualifierName, columnName, ctx))
			{
				// Returning the node itself leaves the reference unchanged, with no warning.
				return node;
			}
			if (SystemColumnProjectedName.IsReprojectedUnderOwnName(
				SystemCatalogMapper, unprovableTableSymbol, columnName))
			{
				// The column is kept when the nearest relation projects it under
				// its own name; otherwise it is marked as untranslated.
				if (SystemColumnSourceScope.NearestRelationProjectsName(
					ctx, qualifierName, columnName))
				{
					return node;
				}
				return MarkUntranslated(
					node, ctx, columnName, SourceObjectName(ctx, node.GetName(), columnName));
			}
			if (SystemColumnSourceScope.TryMapUnderOwnName(
				SystemCatalogMapper, unprovableTableSymbol, columnName, out var unprovableMapped))
			{
				// Unlike the scoped paths below, this bypasses the emitted-source qualifier check
				// and builds the column directly.
				return BuildMappedColumn(
					node, unprovableMapped, qualifierName,
					SourceObjectName(ctx, node.GetName(), columnName), ctx);
			}
			return MarkUntranslated(
				node, ctx, columnName, SourceObjectName(ctx, node.GetName(), columnName));
		}

		// The reference resolves outside the catalog subquery: either it is
		// correlated with the scope that carries the mapping, or it names a
		// shadowed twin of some other table. Decline without a warning.
		var rerouteScope = SystemColumnRerouteScope.Classify(
			node.GetName(),
			ctx,
			out var mappedObject);

		// The reference belongs to another source, so it is declined under the column's owning
		// object name rather than the mapping key.
		if (rerouteScope == RerouteScope.NotThisColumnsSource)
		{
			return SystemColumnTranslationWarning.Decline(
				node, ctx, this.EwiProcessor, columnName, this.OwningObjectName(node, ctx));
		}
		// The key is derived from the reroute scope, the select body recorded in IsApplicable and
		// the object found by Classify.
		var mappingObjectKey = SystemColumnRerouteScope.MappingObjectKey(
			rerouteScope, localCtx.SelectBody, mappedObject, ctx.ItemInstance);
		// A binding supplied by a correlated subquery is used only when it
		// resolves here.
		if (rerouteScope == RerouteScope.NoReroute &&
			SystemColumnRerouteScope.ClassifyCorrelated(qualifierName, node.GetName(), ctx, out var correlatedScheme) == RerouteScope.ResolvesHere)
		{
			// With no reroute, a correlated scheme that resolves at this level replaces the
			// derived key.
			mappingObjectKey = correlatedScheme;
		}

		// Holds the key from the last TryToMapColumn call that runs in the conditions below, or
		// stays empty when none runs, and is passed to the later builders and the final fallback.
		var ownerObjectKey = string.Empty;
		// The unused-flag builder is tried on the builtin owner before any kind handling.
		if (TSqlSystemDatabasesUnusedFlagColumn.TryBuild(
			SystemColumnSourceScope.BuiltinOwner(ctx, SystemCatalogMapper, node.GetName(), qualifierName, string.Empty),
			columnName,
			ctx,
			out var flagColumn) &&
			flagColumn is not null)
		{
			return flagColumn;
		}

		// Under a kind reroute only the category projection and the kind column resolution can
		// succeed; every later branch fails on the kindReroute test.
		var kindReroute = TSqlSystemObjectKindColumns.IsKindReroute(mappingObjectKey);
		if (kindReroute &&
			TSqlSystemObjectCategoryColumn.TryBuildProjection(columnName, qualifierName, ctx, out var categoryColumn) &&
			categoryColumn is not null)
		{
			return categoryColumn;
		}

		if (kindReroute &&
			TSqlSystemObjectKindColumns.TryResolveColumn(
			mappingObjectKey,
			columnName,
			node,
			ctx,
			SystemCatalogMapper,
			out var kindMappedColumns) &&
			SystemColumnTextSubstitutionScope.AdmitsSubstitution(
			mappingObjectKey, columnName, ctx, SystemCatalogMapper))
		{
			var kindColumn = this.BuildMappedColumnUnderQualifier(
				node, kindMappedColumns, qualifierName, mappingObjectKey, ctx);
			// The admitted marker is set only when a new node was actually built and the original
			// carries an object id identity comparand catalog.
			if (kindColumn != node &&
				!string.IsNullOrEmpty(TSqlSystemObjectKindIdentityDecorations.GetObjectIdIdentityComparandCatalog(node, ctx.ItemInstance)))
			{
				TSqlSystemObjectKindIdentityDecorations.SetObjectIdIdentityAdmitted(kindColumn, ctx.ItemInstance);
			}
			return kindColumn;
		}

		// Once a mapping key maps the column, the result is either the mapped column or a decline;
		// this branch never falls through to the owner-based paths.
		if (!kindReroute && !string.IsNullOrEmpty(mappingObjectKey) && SystemCatalogMapper.TryToMapColumn(
			mappingObjectKey,
			columnName,
			out var mappedColumns))
		{
			return SystemColumnTextSubstitutionScope.AdmitsSubstitution(
				mappingObjectKey, columnName, ctx, SystemCatalogMapper)
				? this.BuildMappedColumnUnderQualifier(node, mappedColumns, qualifierName, mappingObjectKey, ctx)
				: SystemColumnTranslationWarning.Decline(node, ctx, this.EwiProcessor, columnName, mappingObjectKey);
		}

		// No scope supplied the mapping. Resolve through the column's owning
		// ddl symbol, and only when it names a known stand-in source in scope.
		var columnOwner = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(node.GetName())?.Parent as IDdlSymbol;
		// `!kindReroute` is tested last, so the owner mapping still runs under a kind reroute and
		// can set ownerObjectKey for the final untranslated marker.
		if (columnOwner is not null &&
			SystemCatalogMapper.TryToMapColumn(columnOwner, columnName, out ownerObjectKey, out var ownerMappedColumns) &&
			SystemCatalogStandInColumns.SourceAnswers(columnOwner, ownerMappedColumns, localCtx.SelectBody, ctx.ItemInstance) &&
			SystemColumnTextSubstitutionScope.AdmitsSubstitution(ownerObjectKey, columnName, ctx, SystemCatalogMapper) && !kindReroute)
		{
			return this.BuildMappedColumnUnderQualifier(node, ownerMappedColumns, qualifierName, ownerObjectKey, ctx);
		}

		// The alias source is consulted only after the column's own owner failed; a success
		// overwrites ownerObjectKey.
		if (!kindReroute && SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(
			ctx,
			SystemCatalogMapper,
			qualifierName,
			out var aliasSource) &&
			ctx.SymbolResolver.GetSymbol<IDdlSymbol>(aliasSource) is { } aliasSourceSymbol &&
			SystemCatalogMapper.TryToMapColumn(aliasSourceSymbol, columnName, out ownerObjectKey, out var aliasSourceColumns) &&
			SystemCatalogStandInColumns.SourceAnswers(aliasSourceSymbol, aliasSourceColumns, localCtx.SelectBody, ctx.ItemInstance) &&
			SystemColumnTextSubstitutionScope.AdmitsSubstitution(ownerObjectKey, columnName, ctx, SystemCatalogMapper))
		{
			return this.BuildMappedColumnUnderQualifier(node, aliasSourceColumns, qualifierName, ownerObjectKey, ctx);
		}

		// An index type column of a catalog stand-in table.
		if (!kindReroute &&
			SystemCatalogIndexTypeColumn.TryBuild(
				ownerObjectKey, columnName, qualifierName,
				localCtx.SelectBody, node, ctx, this.SystemCatalogMapper,
				this.nameTransformer, out var indexTypeColumn) &&
			indexTypeColumn is not null)
		{
			// The remaining builders receive whichever owner key the earlier conditions left
			// behind.
			return indexTypeColumn;
		}

		if (!kindReroute &&
			SystemCatalogFeatureAbsentColumn.TryBuild(ownerObjectKey, columnName, node, ctx, this.EwiProcessor, out var featureColumn) &&
			featureColumn is not null)
		{
			return featureColumn;
		}

		// The user session builder gets no EwiProcessor, unlike the feature-absent builder above.
		if (!kindReroute &&
			SystemCatalogUserSessionColumn.TryBuild(ownerObjectKey, columnName, node, ctx, out var userSessionColumn) &&
			userSessionColumn is not null)
		{
			return userSessionColumn;
		}

		// Every other path ended without a result, so the original node is kept with an
		// untranslated warning.
		return this.MarkUntranslated(node, ctx, columnName, ownerObjectKey);
	}

	/// <summary>
	/// Records the same binding and select body as the column-symbol branch of IsApplicable, for
	/// the alias branches.
	/// </summary>
	private static void ResolveBinding(
		TSqlQualifiedNameExpr node,
		TSqlToSnowContext ctx,
		ISystemCatalogMapper systemCatalogMapper,
		ref TSqlSystemColumnContext localCtx)
	{
		localCtx.Binding = SystemColumnSourceScope.ResolveBinding(
			ctx,
			systemCatalogMapper,
			node.Left.GetName(),
			node.Right.GetName(),
			out localCtx.SelectBody);
	}

	/// <summary>
	/// The boolean result of TryToMapColumn is ignored; the returned key is whatever the out
	/// parameter holds, even when the column symbol is missing and null is passed.
	/// </summary>
	private string SourceObjectName(TSqlToSnowContext ctx, string qualifiedName, string columnName)
	{
		var columnSymbol = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(qualifiedName);
		this.SystemCatalogMapper.TryToMapColumn(
			columnSymbol?.Parent as IDdlSymbol,
			columnName,
			out var objectKey,
			out _);
		return objectKey;
	}

	/// <summary>
	/// Adds the QualifiedUntranslated decoration to the right of the node and returns that same
	/// node, so the source reference stays in the output.
	/// </summary>
	private SqlExpr MarkUntranslated(
		TSqlQualifiedNameExpr node,
		TSqlToSnowContext ctx,
		string columnName,
		string targetObjectName)
	{
		this.EwiProcessor.AddEwiDecoration(
			node,
			ctx,
			Miberia.Snow.Issues.IssueName.QualifiedUntranslated,
			CommentPos.Right,
			columnName,
			targetObjectName);
		return node;
	}

	/// <summary>
	/// Prefers `schema.object` from the column's owning ddl symbol, for example schema `sys` and
	/// object `tables` give `sys.tables`; otherwise the alias's builtin source key, otherwise an
	/// empty string.
	/// </summary>
	private string OwningObjectName(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
	{
		var columnSymbol = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(node.GetName());
		if (columnSymbol?.Parent is IDdlSymbol ownerSymbol)
			return $"{ownerSymbol.SchemaName}.{ownerSymbol.ObjectName}";
		if (SystemColumnSourceScope.TryGetBuiltinSourceForAlias(
			ctx, SystemCatalogMapper, node.Left.GetName(), out var sourceKey))
		{
			return sourceKey;
		}
		return string.Empty;
	}

	/// <summary>
	/// The qualifier must name the emitted source of the mapped table's schema; an unmapped table
	/// or another qualifier declines with the owning object name.
	/// </summary>
	private SqlExpr BuildMappedColumnUnderQualifier(
		TSqlQualifiedNameExpr node,
		IReadOnlyList<string> targetColumns,
		string alias,
		string objectKey,
		TSqlToSnowContext ctx)
	{
		// The mapped column is built only when the qualifier names the emitted
		// source of the mapped table; otherwise the translation is declined.
		if (!this.SystemCatalogMapper.TryToMapTable(objectKey, out var mappedSchema) ||
			!SystemColumnSourceScope.QualifierNamesEmittedSource(
				ctx, this.SystemCatalogMapper, this.nameTransformer, alias, mappedSchema))
			return SystemColumnTranslationWarning.Decline(
				node, ctx, this.EwiProcessor, node.Right.GetName(), this.OwningObjectName(node, ctx));

		return BuildMappedColumn(node, targetColumns, alias, objectKey, ctx);
	}

	/// <summary>
	/// The three single-target special cases are checked in order flag, JSON key, derived; a match
	/// returns early without the mapped-column marker, the substitution disclosure and the numeric
	/// text projection.
	/// </summary>
	private SqlExpr BuildMappedColumn(
		TSqlQualifiedNameExpr node,
		IReadOnlyList<string> targetColumns,
		string alias,
		string sourceObjectKey,
		TSqlToSnowContext ctx)
	{
		var source = node.Right.GetName();
		if (targetColumns.Count == 1 &&
			SystemCatalogFlagColumn.IsYesNoFlag(sourceObjectKey, source))
		{
			return SystemCatalogFlagColumn.Build(CreateMappedNode(node, targetColumns[0], ctx), source, ctx);
		}

		if (targetColumns.Count == 1 &&
			SystemCatalogJsonKeyColumn.IsJsonKey(sourceObjectKey, source))
		{
			return SystemCatalogJsonKeyColumn.Build(CreateMappedNode(node, targetColumns[0], ctx), sourceObjectKey, source, ctx);
		}

		if (targetColumns.Count == 1 &&
			SystemCatalogDerivedColumn.IsDerived(sourceObjectKey, source))
		{
			// A derived column under a `[`-wrapped qualifier cannot carry an
			// inline cast, so it is kept untranslated.
			if (alias.StartsWith('['))
				return this.MarkUntranslated(node, ctx, source, sourceObjectKey ?? string.Empty);
			// Only a qualifier that does not start with `[` reaches the derived builder.
			return SystemCatalogDerivedColumn.Build(CreateMappedNode(node, targetColumns[0], ctx), sourceObjectKey, source, ctx, this.EwiProcessor);
		}

		// Several target columns are combined into one composite expression under the alias; one
		// target becomes a renamed qualified node.
		var mappedNode = targetColumns.Count == 1
			? CreateMappedNode(node, targetColumns[0], ctx)
			: SystemCatalogCompositeColumn.Build(targetColumns, alias);
		// The mapped node is marked and the substitution disclosed before the case fold and
		// numeric text projection wrap it.
		mappedNode.SetSystemCatalogMappedColumn(ctx.ItemInstance);
		SystemColumnTranslationWarning.DiscloseSubstitution(
			mappedNode, ctx, this.EwiProcessor, sourceObjectKey, source, this.OwningObjectName(node, ctx));

		// Key constraint name comparisons are case folded before the numeric
		// text projection is applied.
		return SystemColumnNumericText.Project(
			Miberia.Snow.TSqlToSnow.SystemTables.KeyConstraintNameCaseFold.FoldComparedProjection(
				mappedNode, ctx),
			targetColumns,
			source,
			ctx);
	}

	private TSqlQualifiedNameExpr CreateMappedNode(
		TSqlQualifiedNameExpr originalNode,
		string mappedColumn,
		TSqlToSnowContext ctx)
	{
		// The copy passes null for the first two arguments and a single-name identifier for the
		// mapped column as the third, and the result is still a TSqlQualifiedNameExpr.
		var newNode = originalNode.Copy(
			null,
			null,
			TSql.SingleNameExpr(Sql.Ident(mappedColumn)),
			ctx);

		return newNode;
	}

	/// <inheritdoc />
	protected override void BeforeChildren(
		TSqlQualifiedNameExpr node,
		TSqlToSnowContext ctx,
		ref TSqlSystemColumnContext localCtx)
	{
		// Passing false keeps the visitor descending into the children of a claimed node.
		ctx.Visitor.SkipChildren(false);
	}
}
