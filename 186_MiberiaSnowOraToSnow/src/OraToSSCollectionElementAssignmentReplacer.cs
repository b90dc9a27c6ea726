/*
 * Rewrites an Oracle PL/SQL assignment to one subscripted collection element, or to a record field
 * or object attribute of that element, into a Snow scripting assignment that rebuilds the whole
 * collection with that position replaced. IsApplicable filters on the node's assignment-rewrite
 * decoration and the target's shape, and stores the subscript and assigned value in the local
 * context. BeforeChildren refreshes that capture from the node. NewNode turns the captured
 * subscript into an index, applies any store domain to the value, and emits either a direct array
 * replace or a read-modify-write of one field. For object attribute writes, the injected resolver
 * can rename the field names held on the shared rewrite decoration, so NewNode builds with the
 * resolved names.
 */
namespace Miberia.Snow.OraToSnow;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities;

/// <summary>
/// Narrow synth replacer that lifts the supported direct
/// COLL(i) := V; assignment subset onto Snow collection indexing.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSCollectionElementAssignmentReplacer
	: OraToSSBaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext, CollectionElementWriteLocalContext>
{
	/// <summary>
	/// Admits object attribute stores and supplies the resolved attribute path and store domain
	/// that TryAdmitObjectAttributeStore writes back into the rewrite.
	/// </summary>
	private readonly OraObjectElementAccessResolver objectElementAccessResolver;

	/// <summary>Initializes a new instance of the <see cref="OraToSSCollectionElementAssignmentReplacer"/> class.</summary>
	/// <param name="objectElementAccessResolver">The object-variable access resolver.</param>
	[ImportingConstructor]
	public OraToSSCollectionElementAssignmentReplacer(
		OraObjectElementAccessResolver objectElementAccessResolver)
	{
		this.objectElementAccessResolver = objectElementAccessResolver;
	}

	/// <inheritdoc />
	public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

	/// <inheritdoc />
	protected override bool IsApplicable(
		OraPlAssignmentStatement node,
		OraToSnowContext context,
		out CollectionElementWriteLocalContext localCtx)
	{
		// Each early false return leaves Captured false.
		localCtx = default;

		if (!context.IsSnowScriptTarget())
		{
			return false;
		}

		var rewrite = OraDecorations.GetAssignmentRewrite(node, context.ItemInstance);

		// Needs a dense-write decoration, an expression target, and a collection call recoverable
		// from that target.
		if (rewrite is not { IsDenseWrite: true }
			|| node.AssigmentTarget is not OraPlExpressionTarget { Expr: SqlExpr targetExpr }
			|| !TryGetCollectionAccess(targetExpr, rewrite, out var collAccess))
		{
			return false;
		}

		// Only a bare collection name with exactly one subscript qualifies, so COLL(i, j) or a
		// qualified name falls through to other replacers.
		if (collAccess.Name is not SqlSingleNameExpr
			|| collAccess.ArgumentList.Arguments.Count != 1)
		{
			return false;
		}

		// A null type is passed on as an empty name, so the built-in package check runs on an
		// empty string instead of being skipped.
		var accessType = OraTypeSolver.Instance.GetType(
			collAccess,
			key => context.SymbolResolver.GetSymbol(key));

		if (OraBuiltInPackageUtils.IsBuiltInPackageCustomType(
				accessType is not null ? accessType.Name : string.Empty,
				context.SymbolResolver))
		{
			return false;
		}

		if (!string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(collAccess, context.ItemInstance)))
		{
			// Package-qualified collection access remains deferred.
			return false;
		}

		// Apart from the yes/no answer, this call renames the field names on the rewrite to their
		// resolved form, which NewNode later reads; the store domain is discarded here and
		// recomputed in NewNode.
		if (rewrite.IsDenseObjectAttributeWrite
			&& !TryAdmitObjectAttributeStore(rewrite, node.Expression, context, out _))
		{
			return false;
		}

		if (rewrite.IsDenseObjectAttributeWrite
			&& !OraObjectElementAccessResolver.IsAdmittedSubscript(
				collAccess,
				rewrite.CollectionName,
				context))
		{
			return false;
		}

		// Returns false and a default context if the single argument is not a SqlArgument.
		return TryCaptureLocalContext(
			collAccess,
			rewrite.CollectionName,
			node.Expression,
			out localCtx);
	}

	/// <inheritdoc />
	protected override void BeforeChildren(
		OraPlAssignmentStatement node,
		OraToSnowContext ctx,
		ref CollectionElementWriteLocalContext localCtx)
	{
		// If the decoration and target still match, index and value are re-read from the node
		// while the earlier collection name is kept. If the capture then fails, localCtx resets to
		// default, and NewNode returns the node unchanged.
		if (localCtx.Captured)
		{
			var rewrite = OraDecorations.GetAssignmentRewrite(node, ctx.ItemInstance);

			if (rewrite is not null
				&& node.AssigmentTarget is OraPlExpressionTarget { Expr: SqlExpr targetExpr }
				&& TryGetCollectionAccess(targetExpr, rewrite, out var collAccess))
			{
				TryCaptureLocalContext(
					collAccess,
					localCtx.CollectionName,
					node.Expression,
					out localCtx);
			}
		}

		base.BeforeChildren(node, ctx, ref localCtx);
	}

	/// <inheritdoc />
	protected override SqlStat NewNode(
		OraPlAssignmentStatement node,
		OraToSnowContext ctx,
		ref CollectionElementWriteLocalContext localCtx)
	{
		var rewrite = OraDecorations.GetAssignmentRewrite(node, ctx.ItemInstance);

		// Without a captured subscript, nothing is rewritten; only object attribute writes get an
		// untranslated-structure marker.
		if (!localCtx.Captured || localCtx.OracleIndex is null)
		{
			if (rewrite is { IsDenseObjectAttributeWrite: true })
			{
				EwiProcessor.AddEwiDecoration(
					node,
					ctx,
					Issues.IssueName.OraPlSqlUntranslatedStructure);
			}

			return node;
		}

		var storedValue = node.Expression;

		if (rewrite is { IsDenseObjectAttributeWrite: true })
		{
			// Admission is repeated against the value captured in BeforeChildren, because that
			// value can differ from the one checked in IsApplicable.
			if (localCtx.OracleValue is null
				|| !TryAdmitObjectAttributeStore(rewrite, localCtx.OracleValue, ctx, out var storeDomain))
			{
				EwiProcessor.AddEwiDecoration(
					node,
					ctx,
					Issues.IssueName.OraPlSqlUntranslatedStructure);

				return node;
			}

			storedValue = OraPackageTypeDomainEnforcer.Enforce(storedValue, storeDomain);
		}
		else
		{
			// Outside attribute writes, a store domain from the original node is enforced only
			// when exactly one is retained; with zero or several, the value is stored as is.
			var retainedStoreDomains =
				OraPackageTypeDomainEnforcer.TryGetStoreDomains(
					ctx.OriginalNode as Zenletia.Common.AST.ICompound,
					ctx.ItemInstance,
					out var collectionStoreDomains);

			if (retainedStoreDomains
				&& collectionStoreDomains!.Count == 1)
			{
				storedValue = OraPackageTypeDomainEnforcer.Enforce(
					storedValue,
					collectionStoreDomains[0]);
			}
		}

		// Field writes refer to the collection as a host parameter name; other writes use the
		// collection variable reference.
		SqlExpr collRef =
			rewrite is { IsElementFieldWrite: true }
				? Sql.HostParameterName(Sql.SingleNameExpr(localCtx.CollectionName))
				: OraCollectionExpressionBuilder.CollectionVariableReference(localCtx.CollectionName);

		// A subscript recognised as COLL.LAST or COLL.COUNT of this same collection maps to the
		// last index of collRef. For example, COLL(COLL.COUNT) := v replaces the final element
		// without arithmetic on the subscript. Attribute writes use the rounded conversion, and
		// all other writes use the plain one.
		SqlExpr dynamicIdx =
			OraCollectionExpressionBuilder.IsLastCollectionIndex(
				localCtx.OracleIndex,
				localCtx.CollectionName)
			|| OraCollectionExpressionBuilder.IsCountCollectionIndex(
				localCtx.OracleIndex,
				localCtx.CollectionName)
				? OraCollectionExpressionBuilder.ZeroBasedLastIndex(collRef)
				: rewrite is { IsDenseObjectAttributeWrite: true }
					? OraCollectionExpressionBuilder.ToRoundedZeroBasedIndex(localCtx.OracleIndex)
					: OraCollectionExpressionBuilder.ToZeroBasedIndex(localCtx.OracleIndex);

		if (rewrite is { IsElementFieldWrite: true })
		{
			// Read the existing element, replace the field, write back.
			var element = OraCollectionExpressionBuilder.BuildGet(collRef, dynamicIdx);
			var valueSql = OraCollectionExpressionBuilder.BuildProtectedSemiStructuredValue(storedValue);

			var fieldName = rewrite.ElementRecordFieldName;

			SqlExpr replacement;

			// For a nested attribute, the first-level attribute is read from the element, guarded
			// and cast to an object. The nested attribute is inserted into it, so valueSql becomes
			// the whole updated first-level attribute.
			if (rewrite.IsDenseObjectNestedAttributeWrite)
			{
				var outerExisting =
					OraCollectionExpressionBuilder.BuildGet(
						OraCollectionExpressionBuilder.BuildGet(collRef, dynamicIdx),
						Sql.LiteralExpr(Sql.Literal(fieldName)));

				var outerMissing =
					OraCollectionExpressionBuilder.BuildGet(
						OraCollectionExpressionBuilder.BuildGet(collRef, dynamicIdx),
						Sql.LiteralExpr(Sql.Literal(fieldName)));

				var uninitializedOuterObject =
					OraCollectionExpressionBuilder.CastToObject(
						OraCollectionExpressionBuilder.BuildUninitializedCompositeGuard(
							outerExisting,
							outerMissing));

				valueSql =
					OraCollectionExpressionBuilder.BuildObjectInsert(
						uninitializedOuterObject,
						Sql.LiteralExpr(Sql.Literal(rewrite.ElementNestedFieldName)),
						valueSql);
			}

			// Attribute writes start from a guarded element reference; record field writes start
			// from the coalesced existing element.
			if (rewrite is { IsDenseObjectAttributeWrite: true })
			{
				replacement =
					OraCollectionExpressionBuilder.BuildObjectInsert(
						OraCollectionExpressionBuilder.CastToObject(
							OraCollectionExpressionBuilder.BuildGuardedWriteElementReference(
								collRef,
								dynamicIdx)),
						Sql.LiteralExpr(Sql.Literal(fieldName)),
						valueSql);
			}
			else
			{
				replacement =
					OraCollectionExpressionBuilder.BuildCoalescedObjectInsert(
						OraCollectionExpressionBuilder.CastToObject(element),
						Sql.LiteralExpr(Sql.Literal(fieldName)),
						valueSql);
			}

			// The multiline replace and the formatting call share the current item's
			// SourceBuilder.
			var rebuild =
				OraCollectionExpressionBuilder.BuildMultilineArrayReplaceAtIndex(
					collRef,
					dynamicIdx,
					replacement,
					ctx.CurrentItem.SourceBuilder);

			OraCollectionExpressionBuilder.FormatNestedRebuild(
				ctx.CurrentItem.SourceBuilder,
				replacement);

			var fieldRebuild = Sf.AssignStat(
				Sql.SimpleName(localCtx.CollectionName),
				rebuild);

			// Receives the original Oracle subscript rather than dynamicIdx, after the statement
			// exists to attach to.
			OraCollectionExpressionBuilder.AddIndexAdjustedNorvevexIfLiteral(
				localCtx.OracleIndex,
				fieldRebuild,
				ctx,
				EwiProcessor);

			// Decorations move from the Oracle node to its replacement so later passes still find
			// them.
			ctx.CurrentItem.SourceBuilder.CopyDecorations(fieldRebuild, node);

			return fieldRebuild;
		}

		// Whole-element write: COLL(i) := v becomes COLL := COLL with v at the converted index.
		var newValue = OraCollectionExpressionBuilder.BuildArrayReplaceAtIndex(
			collRef,
			dynamicIdx,
			storedValue);

		var replaceStat = Sf.AssignStat(
			Sql.SimpleName(localCtx.CollectionName),
			newValue);

		OraCollectionExpressionBuilder.AddIndexAdjustedNorvevexIfLiteral(
			localCtx.OracleIndex,
			replaceStat,
			ctx,
			EwiProcessor);

		ctx.CurrentItem.SourceBuilder.CopyDecorations(replaceStat, node);

		return replaceStat;
	}

	/// <summary>
	/// Builds a one- or two-name attribute path and asks the resolver to admit it. On success, the
	/// rewrite's field names are overwritten with the resolved names, so every later reader of the
	/// same decoration sees the resolved form.
	/// </summary>
	private bool TryAdmitObjectAttributeStore(
		OraAssignmentRewrite rewrite,
		SqlExpr storedValue,
		OraToSnowContext ctx,
		[System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out OraPackageTypeDomain? storeDomain)
	{
		var requestedAttributePath = new List<string>
		{
			rewrite.ElementRecordFieldName
		};

		if (rewrite.IsDenseObjectNestedAttributeWrite)
		{
			requestedAttributePath.Add(rewrite.ElementNestedFieldName);
		}

		if (!objectElementAccessResolver.TryAdmitAttributeStore(
				rewrite.CollectionName,
				requestedAttributePath,
				storedValue,
				ctx,
				out var resolvedAttributePath,
				out storeDomain))
		{
			return false;
		}

		rewrite.ElementRecordFieldName = resolvedAttributePath[0];

		if (rewrite.IsDenseObjectNestedAttributeWrite)
		{
			rewrite.ElementNestedFieldName = resolvedAttributePath[1];
		}

		return true;
	}

	/// <summary>
	/// The checks run in order: a direct call target COLL(i), then the owning call of a record
	/// field for record-field writes, then the owning call of an attribute for attribute writes.
	/// </summary>
	private static bool TryGetCollectionAccess(
		SqlExpr targetExpr,
		OraAssignmentRewrite rewrite,
		[System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlFunctionExpr? collAccess)
	{
		if (targetExpr is SqlFunctionExpr functionTarget)
		{
			collAccess = functionTarget;
			return true;
		}

		if (rewrite.IsDenseRecordFieldWrite
			&& OraCollectionHelper.TryGetElementRecordFieldOwner(
				targetExpr,
				out var fieldOwner,
				out _)
			&& fieldOwner is not null)
		{
			collAccess = fieldOwner;

			return true;
		}

		if (rewrite.IsDenseObjectAttributeWrite
			&& OraObjectElementAccessResolver.TryGetElementAccessOwner(
				targetExpr,
				out var attributeOwner))
		{
			collAccess = attributeOwner;

			return true;
		}

		collAccess = null;

		return false;
	}

	/// <summary>
	/// Records the collection name, the subscript expression and the value, and marks the context
	/// Captured only when the call has one SqlArgument.
	/// </summary>
	private static bool TryCaptureLocalContext(
		SqlFunctionExpr collAccess,
		string collectionName,
		SqlExpr oracleValue,
		out CollectionElementWriteLocalContext localCtx)
	{
		localCtx = default;

		if (collAccess.ArgumentList.Arguments is not { Count: 1 } arguments
			|| arguments[0] is not SqlArgument subscriptArgument)
		{
			return false;
		}

		localCtx = new CollectionElementWriteLocalContext
		{
			CollectionName = collectionName,
			OracleIndex = subscriptArgument.Expr,
			OracleValue = oracleValue,
			Captured = true
		};

		return true;
	}
}
