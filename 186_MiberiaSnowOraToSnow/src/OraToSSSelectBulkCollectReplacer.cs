/*
 * Rewrites an Oracle SELECT ... BULK COLLECT INTO into a Snowflake SELECT that aggregates every
 * row into one value per target and assigns it through a plain INTO of host parameters.
 * CustomIsApplicable admits a query through one of three classifiers. NewNode tries them in a
 * fixed order: first the wrapped shape, then the same shape classified on ctx.OriginalNode, and
 * last the single-level path that replaces the projection with ARRAY_AGG or
 * ARRAY_AGG(OBJECT_CONSTRUCT ...). The wrapped shape is an outer aggregate over a derived table
 * that is numbered with ROW_NUMBER when needed. Classification results reach the builders through
 * the immutable WrappedBulkCollectShape, and EWI decorations are added after each result is built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public partial class OraToSSSelectBulkCollectReplacer(
    OraTypeEvolutionRegistry typeRegistry,
    [Import(AllowDefault = true)]
    IPackageForAllCollectionReferences? packageForAllCollectionReferences)
    : OraToSSSingleReplaceAstDelegate<SqlSelect, SqlSelect, OraToSnowContext>
{
    /// <summary>
    /// Alias of the derived table that the outer aggregate reads from in the wrapped form.
    /// </summary>
    internal const string SubqueryAlias = "BULK_COLLECT_SRC";
    /// <summary>
    /// Alias of the innermost derived table, used when the source must be materialized before
    /// ROW_NUMBER is computed over it.
    /// </summary>
    private const string MaterializedSubqueryAlias = "BULK_COLLECT_MATERIALIZED";
    /// <summary>
    /// Name of the ROW_NUMBER column. TryGetExposedColumnNames reserves it so no projection can
    /// take it, and ApplyRowOrder and BuildKeyedObjectAgg refer to it.
    /// </summary>
    private const string RowNumberAlias = "rn";
    /// <summary>
    /// Prefix of generated projection aliases, numbered from 1 by column position; for example, the
    /// second column gets BULK_COLLECT_COL_2.
    /// </summary>
    private const string WrappedColumnAliasPrefix = "BULK_COLLECT_COL_";
    /// <summary>
    /// Prefix of aliases for ORDER BY expressions that are not in the projection and are carried as
    /// extra hidden columns, numbered from 1 in order of appearance.
    /// </summary>
    private const string WrappedOrderAliasPrefix = "BULK_COLLECT_ORDER_";
    /// <summary>
    /// Lambda parameter name used in the TRANSFORM that decodes aggregated array elements.
    /// </summary>
    private const string ElementParameterName = "BULK_COLLECT_ELEMENT";
    /// <summary>
    /// Column name used as the ROW_NUMBER window order when the source has no ORDER BY.
    /// </summary>
    private const string UnconstrainedOrderName = "NULL";
    /// <summary>
    /// With AllowDefault the import may be null; every IsCollection call then goes through ?. and
    /// yields null, which the == true tests treat as not a collection.
    /// </summary>
    private readonly IPackageForAllCollectionReferences? PackageForAllCollectionReferences = packageForAllCollectionReferences;

    public override PriorityLevel SCPriority => (PriorityLevel)100;

    /// <summary>
    /// Applies when any classifier accepts the node: a single plain-name column into a dense scalar
    /// collection, a projection that pairs with the fields of a dense record or object collection,
    /// or a wrapped shape.
    /// </summary>
    protected override bool CustomIsApplicable(
        SqlSelect node, OraToSnowContext context)
    {
        // A SELECT whose parent is a WITH clause or a set operation is never rewritten here, even
        // when a classifier would accept it.
        if (context.Parent is SqlWithCte or SqlSetOperation)
        {
            return false;
        }

        return IsArrayAggEligibleSelect(node, context, PackageForAllCollectionReferences)
            || IsRecordObjectAggEligibleSelect(
                node, context, PackageForAllCollectionReferences, typeRegistry)
            || TryClassifyWrappedShape(
                node, context, PackageForAllCollectionReferences, typeRegistry,
                out _);
    }

    /// <summary>
    /// The wrapped classifier runs first because it accepts DISTINCT, grouped, multi-target and
    /// associative queries that the single-level fence rejects. It declines the plain single dense
    /// target, so that case falls through to the one-level ARRAY_AGG path below. Null is returned
    /// when no path can bind the targets.
    /// </summary>
    protected override SqlSelect? NewNode(SqlSelect node, OraToSnowContext ctx)
    {
        if (TryClassifyWrappedShape(
            node, ctx, PackageForAllCollectionReferences, typeRegistry,
            out var shape))
        {
            return BuildWrappedBulkCollect(node, ctx, shape!);
        }

        // When the current node no longer carries the original projection,
        // classify the original node and reuse its projected values.
        if (ctx.OriginalNode is SqlSelect originalNode
            && TryClassifyWrappedShape(
                originalNode,
                ctx,
                PackageForAllCollectionReferences,
                typeRegistry,
                out var movedLimitShape)
            && movedLimitShape is not null)
        {
            // Only the projection is taken from the original node. For DenseRecordObjectArray the
            // shape's SourceValues already hold the paired field values, such as the arguments of
            // an element-type constructor, so they stay. For the other aggregations the original
            // columns replace them. Exposed names, row order and hidden columns all come from the
            // original classification.
            return BuildWrappedBulkCollect(
                node,
                ctx,
                movedLimitShape.WithSourceValues(
                    movedLimitShape.Aggregation
                        == WrappedBulkCollectAggregation.DenseRecordObjectArray
                        ? movedLimitShape.SourceValues
                        : originalNode.SelectBody.Columns.ToList()));
        }

        // The single-level path binds only the first BULK COLLECT target and takes the first
        // projected column as the scalar aggregate argument.
        if (!TryBuildHostBoundInto(node, out var plainInto, out var projectedColumn))
        {
            return null;
        }

        if (plainInto is null || projectedColumn is null)
        {
            return null;
        }

        IReadOnlyList<string>? recordFieldNames = null;
        List<SqlExpr>? recordFieldValues = null;
        // When the projection pairs with a record or object element type, each row becomes one
        // object; otherwise the single projected column is aggregated as a scalar.
        if (TryPairElementFieldsWithValues(
                node, ctx, typeRegistry, out var pairedFieldNames,
                out var pairedFieldValues))
        {
            recordFieldNames = pairedFieldNames;
            recordFieldValues = pairedFieldValues;
        }

        SqlFunctionExpr arrayAggCall;

        if (recordFieldNames is not null)
        {
            // Snowflake's OBJECT_CONSTRUCT omits keys whose value is NULL.
            // OBJECT_CONSTRUCT_KEEP_NULL is chosen only when the context lists the single named
            // target as an aggregate target; a null BulkCollectIntoTargets counts as not listed.
            var keepNullObjectFields =
                TryGetDenseBulkCollectTargetName(
                    node, out var denseBulkCollectTargetName)
                && ctx.BulkCollectIntoTargets
                    ?.IsAggregateTarget(denseBulkCollectTargetName) == true;
            arrayAggCall = BuildObjectArrayAgg(
                recordFieldValues!, recordFieldNames, keepNullObjectFields);
        }
        else
        {
            // Row-id projections are converted to text inside BuildArrayAgg; any other column is
            // aggregated as written.
            arrayAggCall = BuildArrayAgg(projectedColumn);
        }

        // The aggregate's element order must come from WITHIN GROUP. For example, SELECT id BULK
        // COLLECT INTO v FROM t ORDER BY id becomes SELECT ARRAY_AGG(id) WITHIN GROUP (ORDER BY
        // id) INTO the host parameter for v FROM t.
        if (node.SelectBody.OrderByClause is SqlOrderBy orderBy)
        {
            arrayAggCall = Sql.CompositeFunction(
                arrayAggCall.Name,
                arrayAggCall.ArgumentList,
                new List<ISqlPostFunction>
                {
                    Sql.WithinGroup(true, true, orderBy),
                });
        }

        // Clauses are re-added in their original order, so FROM, WHERE and the rest keep their
        // positions relative to the new INTO.
        var bodyClauses = new SequenceBuilder<SqlSelectBodyClause>(null);
        foreach (var clause in node.SelectBody.SelectBodyClauses)
        {
            // Skip an ORDER BY clause so it is not emitted again; the
            // ordering is carried by ARRAY_AGG WITHIN GROUP above.
            if (clause is SqlOrderBy)
            {
                continue;
            }
            // Swap the BULK COLLECT INTO clause for the plain SQL INTO built
            // above. Every other clause is emitted unchanged.
            var emittedClause = clause is OraPlBulkCollectIntoClause
                ? plainInto
                : clause;
            bodyClauses.Add(emittedClause);
        }

        // The projection list is replaced by the single aggregate call, and the start options of
        // the source body are kept.
        var body = Sql.SelectBody(
            node.SelectBody.StartOptions,
            Sequence.Create<SqlExpr, SqlComma>(arrayAggCall),
            bodyClauses.Build());

        // The offset and fetch-first parts of the source SELECT are carried onto the new one as
        // they are.
        var result = Sql.Select(
            body,
            null,
            node.ResultOffset.HasValue ? node.ResultOffset.Value : null,
            node.FetchFirstClause.HasValue ? node.FetchFirstClause.Value : null);
        // Decorations attached to the source node are copied onto the new SELECT so they are
        // emitted with it.
        ctx.CurrentItem.SourceBuilder.CopyDecorations(result, node);
        if (recordFieldNames is null)
        {
            // Only the scalar ARRAY_AGG gets the value-coercion issue; the object form builds each
            // element from named fields.
            EwiProcessor.AddEwiDecoration(
                arrayAggCall, ctx,
                Miberia.Snow.Issues.IssueName.BulkCollectIntoValueCoercion);
        }

        // The unverified-marker issue goes on every scalar aggregate, and on an object aggregate
        // unless the context reports its single named target as marker-free. A null
        // BulkCollectIntoTargets counts as not marker-free.
        if (recordFieldNames is null
            || !TryGetDenseBulkCollectTargetName(node, out var markerTargetName)
            || ctx.BulkCollectIntoTargets?.IsMarkerFreeObjectArrayTarget(
                markerTargetName) != true)
        {
            EwiProcessor.AddEwiDecoration(
                arrayAggCall,
                ctx,
                Miberia.Snow.Issues.IssueName
                    .BulkCollectObjectTargetAggregateMarkerUnverified);
        }

        return result;
    }

    /// <summary>
    /// Gate shared by the two single-level classifiers. It needs a BULK COLLECT INTO with exactly
    /// one named target that resolves to a dense collection and that the optional package service
    /// does not report. It also needs only clauses OraCollectionHelper supports, no ORDER BY,
    /// offset or fetch-first on the SqlSelect node itself, and no DISTINCT.
    /// </summary>
    private static bool PassesDenseBulkCollectFence(
        SqlSelect node,
        OraToSnowContext context,
        IPackageForAllCollectionReferences? packageForAllCollectionReferences)
    {
        if (node.SelectBody?.IntoClause
            is not OraPlBulkCollectIntoClause bulkInto
            || !TryGetDenseBulkCollectTargetName(
                node, out var targetName)
            || !OraCollectionHelper.IsDenseCollection(
                context.SymbolResolver, targetName)
            || packageForAllCollectionReferences?.IsCollection(
                bulkInto, out _) == true)
        {
            return false;
        }

        return node.SelectBody.SelectBodyClauses.All(
                OraCollectionHelper.IsSupportedDenseBulkCollectClause)
            && !node.OrderBy.HasValue
            && !node.ResultOffset.HasValue
            && !node.FetchFirstClause.HasValue
            && !node.SelectBody.StartOptions.Any(
                option => option is SqlSetQuantifierDistinct);
    }

    /// <summary>
    /// Yields the full name of the sole BULK COLLECT target. It fails with an empty name when the
    /// INTO is not a bulk collect, lists more or fewer than one target, or the target is not a
    /// plain name; INTO a, b fails, for example.
    /// </summary>
    private static bool TryGetDenseBulkCollectTargetName(
        SqlSelect node, out string targetName)
    {
        targetName = string.Empty;

        if (node.SelectBody?.IntoClause
                is not OraPlBulkCollectIntoClause bulkInto
            || bulkInto.Arguments.Count != 1
            || bulkInto.Arguments.First is not OraPlBulkCollectionItem target
            || target.Item.Value is not ISqlName targetNameNode)
        {
            return false;
        }

        targetName = targetNameNode.GetName(NameFormat.Full);
        return true;
    }

    /// <summary>
    /// Accepts the plain ARRAY_AGG case: one bare-name column going into a dense collection whose
    /// element is not a record, as in SELECT ename BULK COLLECT INTO names FROM emp.
    /// </summary>
    internal static bool IsArrayAggEligibleSelect(
        SqlSelect node,
        OraToSnowContext context,
        IPackageForAllCollectionReferences? packageForAllCollectionReferences)
    {
        return PassesDenseBulkCollectFence(
                node, context, packageForAllCollectionReferences)
            && node.IsSingleColumnQuery()
            && node.SelectBody.Columns.First is SqlExprName
            && (!TryGetDenseBulkCollectTargetName(
                    node, out var targetName)
                || !OraCollectionHelper.TryGetRecordCollectionFieldNames(
                    context.SymbolResolver, targetName, out _));
    }

    /// <summary>
    /// Accepts the object-per-row case: the fence passes and the projection pairs one to one with
    /// the element's fields.
    /// </summary>
    internal static bool IsRecordObjectAggEligibleSelect(
        SqlSelect node,
        OraToSnowContext context,
        IPackageForAllCollectionReferences? packageForAllCollectionReferences,
        OraTypeEvolutionRegistry typeRegistry)
    {
        return PassesDenseBulkCollectFence(
                node, context, packageForAllCollectionReferences)
            && TryPairElementFieldsWithValues(
                node, context, typeRegistry,
                out _, out _);
    }

    /// <summary>
    /// Pairs element field names with projected values by one of two routes. For a record
    /// collection, the resolver supplies the fields, and the values are the expanded columns of a
    /// lone star or the projection taken position by position, with equal counts. Otherwise an
    /// element type name from the resolver or registry drives TryPairObjectConstructorArguments. On
    /// failure both outputs are empty.
    /// </summary>
    internal static bool TryPairElementFieldsWithValues(
        SqlSelect node, OraToSnowContext context,
        OraTypeEvolutionRegistry typeRegistry,
        out IReadOnlyList<string> fieldNames,
        out List<SqlExpr> values)
    {
        fieldNames = Array.Empty<string>();
        values = new List<SqlExpr>();
        if (!TryGetDenseBulkCollectTargetName(
            node, out var targetName))
        {
            return false;
        }

        var columns = node.SelectBody.Columns;
        if (OraCollectionHelper.TryGetRecordCollectionFieldNames(
            context.SymbolResolver, targetName, out var recordFieldNames))
        {
            // A lone star such as SELECT * or SELECT e.* is accepted only when its columns can be
            // listed from the single source and their count equals the record's field count.
            if (columns.Count == 1 && columns.First is ISqlSelectAllColumns
                {
                    HasAsterisk: true
                } star)
            {
                if (!TryExpandDeterminableStar(
                        node, context, star, out var expandedValues)
                    || expandedValues.Count != recordFieldNames.Count)
                {
                    return false;
                }
                fieldNames = recordFieldNames;
                values = expandedValues;
                return true;
            }
            // A star mixed with other columns cannot be counted, so it fails. Otherwise pairing is
            // positional: fields (id, name) with SELECT empno, ename give id to empno and name to
            // ename.
            if (columns.Any(column => column is ISqlSelectAllColumns
                {
                    HasAsterisk: true
                })
                || recordFieldNames.Count != columns.Count)
            {
                return false;
            }
            fieldNames = recordFieldNames;
            values = columns.ToList();
            return true;
        }
        // The resolver is asked first; the registry lookup through the collection type is only
        // tried when the resolver finds no structured element type.
        if (!OraCollectionHelper.TryGetStructuredCollectionElementTypeName(
                context.SymbolResolver, targetName, out var elementTypeName)
            && !TryGetRegisteredStructuredElementTypeName(
                targetName, context, typeRegistry, out elementTypeName))
        {
            return false;
        }
        return TryPairObjectConstructorArguments(
            columns, elementTypeName,
            typeRegistry, out fieldNames, out values);
    }

    /// <summary>
    /// Looks up the element of the target's collection type in the registry by the type's
    /// unqualified name; SCHEMA.EMP_TAB is looked up as EMP_TAB, for example. Only a
    /// SqlUserDefinedType element with a non-empty full name counts.
    /// </summary>
    private static bool TryGetRegisteredStructuredElementTypeName(
        string targetName,
        OraToSnowContext context,
        OraTypeEvolutionRegistry typeRegistry,
        out string elementTypeName)
    {
        elementTypeName = string.Empty;
        var collectionTypeName = OraCollectionHelper.GetCollectionTypeName(
            context.SymbolResolver, targetName);
        var collectionTypeSimpleName =
            CommonUtils.SplitQualifiedName(collectionTypeName).LastOrDefault()
            ?? string.Empty;
        if (string.IsNullOrEmpty(collectionTypeSimpleName)
            || typeRegistry.TryGetCollectionElement(collectionTypeSimpleName)
                is not SqlUserDefinedType elementType)
        {
            return false;
        }

        elementTypeName = elementType.TypeName.GetName(NameFormat.Full);
        return !string.IsNullOrEmpty(elementTypeName);
    }

    /// <summary>
    /// Lists the columns a star stands for when one FROM source determines them. A derived table
    /// yields its select's output names, each present and unique under Snowflake comparison; a
    /// resolved base table yields its symbol's element names. Several FROM items, a foreign
    /// qualifier or an empty list fail.
    /// </summary>
    private static bool TryExpandDeterminableStar(
        SqlSelect node,
        OraToSnowContext context,
        ISqlSelectAllColumns star,
        out List<SqlExpr> values)
    {
        values = new();
        var emittedNames = new HashSet<string>(
            Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer.Instance);
        var tables = node.SelectBody.FromClause?.Tables;
        if (tables is null || tables.Count != 1)
        {
            return false;
        }

        // For a subquery that is a set operation, FindDerivedSelect searches its left branch,
        // whose columns give the output names.
        if (tables[0] is SqlDerivedTableFactor derivedFactor
            && FindDerivedSelect(derivedFactor.DerivedTable) is { } derivedSelect)
        {
            var derivedAlias = derivedFactor.GetName()?.GetName(NameFormat.Simple)
                ?? string.Empty;
            if (!QualifierMatches(star.ReferencedTable, derivedAlias))
            {
                return false;
            }
            foreach (var column in derivedSelect.SelectBody.Columns)
            {
                if (!TryGetProjectionOutputName(column, out var name)
                    || !emittedNames.Add(name))
                {
                    return false;
                }
                values.Add(SqlEmit.Instance.SingleNameExpr((SqlIdent)name));
            }
            return values.Count > 0;
        }

        // The star's qualifier may match the table alias, its simple name or its full name.
        if (tables[0] is not ISqlSingleTableReference tableReference
            || !TryResolveSingleTableSymbol(
                tableReference, context, out var tableSymbol,
                out var alias, out var simpleName, out var fullName)
            || tableSymbol is null
            || !QualifierMatches(star.ReferencedTable, alias, simpleName, fullName)
            || tableSymbol.TypeElementNameList.Count == 0)
        {
            return false;
        }

        // Each element name becomes an unqualified column reference; duplicates are not checked on
        // this branch.
        values.AddRange(tableSymbol.TypeElementNameList.Select(name =>
            Sql.SingleNameExpr((SqlIdent)name) as SqlExpr));
        return true;
    }

    /// <summary>
    /// An empty qualifier matches any source. Otherwise it must equal one of the non-empty source
    /// names under Snowflake identifier comparison; e matches the alias of EMP e, and EMP matches
    /// its simple name.
    /// </summary>
    private static bool QualifierMatches(
        string qualifier, params string[] sourceNames)
    {
        return string.IsNullOrEmpty(qualifier)
            || sourceNames.Any(name => !string.IsNullOrEmpty(name)
                && Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer
                    .Instance.Equals(qualifier, name));
    }

    /// <summary>
    /// The output name is the alias when there is one, else the simple name of a plain column
    /// reference. Stars and other unaliased expressions have no name and return false.
    /// </summary>
    private static bool TryGetProjectionOutputName(
        SqlExpr projection, out string outputName)
    {
        outputName = string.Empty;
        if (projection is ISqlSelectAllColumns { HasAsterisk: true })
        {
            return false;
        }
        if (projection is SqlExprAliasBase alias)
        {
            outputName = alias.GetAliasName();
        }
        else if (projection is SqlExprName name)
        {
            outputName = name.GetName(NameFormat.Simple);
        }
        return !string.IsNullOrEmpty(outputName);
    }

    /// <summary>
    /// Finds the SELECT behind a derived table; for a set-operation subquery only the left branch
    /// is searched.
    /// </summary>
    private static SqlSelect? FindDerivedSelect(
        ISqlDerivedTableItem derivedTable)
    {
        if (derivedTable is SqlSubQuery sub)
        {
            return sub.QueryExpression is SqlSetOperation setOperation
                ? OraRowIdTransformationUtils.FindSelectIn(setOperation.Left)
                : OraRowIdTransformationUtils.FindSelect(sub.QueryExpression);
        }
        return derivedTable is ISqlQuery query
            ? OraRowIdTransformationUtils.FindSelect(query)
            : OraRowIdTransformationUtils.FindSelectIn(derivedTable);
    }

    /// <summary>
    /// Pairs the single projected column with the fields of a registered element type. The registry
    /// must report no members for the type and at least one column definition. After any alias is
    /// removed, the projection must be a call with only positional arguments. It may be the type's
    /// own constructor with one argument per field, or OBJECT_CONSTRUCT or
    /// OBJECT_CONSTRUCT_KEEP_NULL with a key and a value per field.
    /// </summary>
    private static bool TryPairObjectConstructorArguments(
        Sequence<SqlExpr, SqlComma> columns,
        string elementTypeName,
        OraTypeEvolutionRegistry typeRegistry,
        out IReadOnlyList<string> fieldNames,
        out List<SqlExpr> values)
    {
        fieldNames = Array.Empty<string>();
        values = new();
        var elementTypeSimpleName =
            CommonUtils.SplitQualifiedName(elementTypeName)
            .LastOrDefault() ?? string.Empty;
        if (columns.Count != 1
            || string.IsNullOrEmpty(elementTypeSimpleName)
            || typeRegistry.HasMembers(elementTypeSimpleName)
            || typeRegistry.TryGet(elementTypeSimpleName) is not { Count: > 0 }
                columnDefinitions)
        {
            return false;
        }
        // Field names come from the registry's column definitions in their listed order, and an
        // unnamed definition fails the pairing.
        var recordFieldNames = columnDefinitions
            .Select(attribute => attribute.ColumnName.GetName(NameFormat.Simple)).ToList();
        if (recordFieldNames.Any(string.IsNullOrEmpty))
        {
            return false;
        }
        var projection = columns.First;
        if (projection is SqlExprAlias alias)
        {
            projection = alias.GetExpression();
        }
        if (projection is not SqlFunctionExpr functionCall
            || !TryGetPositionalArguments(
                functionCall, out var constructorArguments))
        {
            return false;
        }
        // For element type EMP_T(id, name), SELECT emp_t(e.empno, e.ename) gives fields id, name
        // with values e.empno, e.ename.
        if (IsElementTypeConstructor(
            functionCall.GetName()?.GetName(NameFormat.Full) ?? string.Empty,
            elementTypeSimpleName,
            typeRegistry))
        {
            if (constructorArguments.Count != recordFieldNames.Count)
            {
                return false;
            }
            fieldNames = recordFieldNames;
            values = constructorArguments;
            return true;
        }
        // The object-constructor arguments alternate key and value, so two fields require exactly
        // four arguments.
        if ((!"OBJECT_CONSTRUCT".Equals(
                    FunctionArgumentUtils.GetFunctionName(functionCall, NameFormat.Simple),
                    StringComparison.OrdinalIgnoreCase)
                && !"OBJECT_CONSTRUCT_KEEP_NULL".Equals(
                    FunctionArgumentUtils.GetFunctionName(functionCall, NameFormat.Simple),
                    StringComparison.OrdinalIgnoreCase))
            || constructorArguments.Count != recordFieldNames.Count * 2)
        {
            return false;
        }
        var objectFieldValues = new List<SqlExpr>();
        // Each even position must be a literal key and the next odd position is taken as the
        // value. The literal's text is not compared with the field name; the names come from the
        // registry in order.
        for (var i = 0; i < recordFieldNames.Count; i++)
        {
            if (constructorArguments[i * 2] is not SqlLiteralExpr)
            {
                return false;
            }
            objectFieldValues.Add(constructorArguments[(i * 2) + 1]);
        }
        fieldNames = recordFieldNames;
        values = objectFieldValues;
        return true;
    }

    /// <summary>
    /// Collects the call's arguments in order, failing as soon as one is not a plain SqlArgument or
    /// carries a Colon, so such an argument rejects the whole call.
    /// </summary>
    private static bool TryGetPositionalArguments(
        SqlFunctionExpr call,
        out List<SqlExpr> arguments)
    {
        arguments = new List<SqlExpr>();
        foreach (var argumentBase in call.ArgumentList.Arguments)
        {
            if (argumentBase is SqlArgument argument && !argument.Colon.HasValue)
            {
                arguments.Add(argument.Expr);
                continue;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the plain INTO for the single-level path from the first BULK COLLECT target only, and
    /// returns the first projected column with it. Both outputs stay null when false is returned.
    /// </summary>
    internal static bool TryBuildHostBoundInto(
        SqlSelect leftOrStandalone,
        out SqlInto? plainInto,
        out SqlExpr? projectedColumn)
    {
        plainInto = null;
        projectedColumn = null;

        if (leftOrStandalone.SelectBody.IntoClause
                is not OraPlBulkCollectIntoClause bulkInto
            || bulkInto.Arguments.First is not OraPlBulkCollectionItem targetItem)
        {
            return false;
        }

        var hostParameter = BindIntoHostParameter(targetItem);

        if (hostParameter is null)
        {
            return false;
        }

        var plainArgs = new List<SqlArgumentBase>
        {
            SqlEmit.Instance.Argument(hostParameter, null),
        };
        plainInto = SqlEmit.Instance.Into(plainArgs);
        projectedColumn = leftOrStandalone.SelectBody.Columns.First;
        return true;
    }

    /// <summary>
    /// A target already written as a host parameter is returned as is, and a plain name becomes a
    /// host parameter of that name. Any other item yields null, which callers treat as unbindable.
    /// </summary>
    internal static SqlExpr? BindIntoHostParameter(
        OraPlBulkCollectionItem item)
    {
        return item.Item.Value switch
        {
            SqlHostParameterName hostParameter => hostParameter,
            SqlName name => SqlEmit.Instance.HostParameterName(
                CommonUtils.NameToExprName(name)),
            _ => null,
        };
    }

    /// <summary>
    /// Wraps one value in a single-argument ARRAY_AGG call.
    /// </summary>
    internal static SqlFunctionExpr BuildArrayAgg(SqlExpr projectedColumn)
    {
        var argument = projectedColumn;
        // An alias on the row-id column is removed first, so only the expression itself goes into
        // the text conversion.
        if (OraRowIdConversionUtils.IsScRowUidExpr(projectedColumn))
        {
            // Stringify each row-id element.
            var inner = projectedColumn is SqlExprAliasBase alias
                ? alias.Expr
                : projectedColumn;
            argument = OraRowIdConversionUtils.WrapAsVarchar(inner);
        }

        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr((SqlIdent)"ARRAY_AGG"),
            SqlEmit.Instance.ArgumentList(new List<SqlArgumentBase>
            {
                SqlEmit.Instance.Argument(argument)
            }));
    }

    /// <summary>
    /// Builds ARRAY_AGG(OBJECT_CONSTRUCT(key1, value1, key2, value2, ...)) with one pair per
    /// column. Columns are matched to fieldNames by position, so fieldNames needs at least as many
    /// entries as columns. For example, columns (e.empno, e.ename AS n) with fields (id, name) give
    /// keys from id and name and values e.empno and e.ename.
    /// </summary>
    internal static SqlFunctionExpr BuildObjectArrayAgg(
        IEnumerable<SqlExpr> columns,
        IReadOnlyList<string> fieldNames,
        bool keepNullObjectFields)
    {
        var objectConstructorArguments = new List<SqlArgumentBase>();
        var index = 0;
        foreach (var column in columns)
        {
            // RecordObjectKeyLiteral formats the key text. A SqlExprAlias column loses its alias
            // because the key already names the field.
            var fieldName = OraCollectionHelper.RecordObjectKeyLiteral(
                fieldNames[index]);
            var fieldValue = column is SqlExprAlias alias ? alias.GetExpression() : column;
            objectConstructorArguments.Add(SqlEmit.Instance.Argument(
                SqlEmit.Instance.LiteralExpr((SqlLiteral)fieldName)));
            objectConstructorArguments.Add(
                SqlEmit.Instance.Argument(fieldValue));
            index++;
        }
        var objectConstructorName =
            keepNullObjectFields
                ? "OBJECT_CONSTRUCT_KEEP_NULL"
                : "OBJECT_CONSTRUCT";
        var objectConstructor = SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr((SqlIdent)objectConstructorName),
            SqlEmit.Instance.ArgumentList(objectConstructorArguments));
        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr((SqlIdent)"ARRAY_AGG"),
            SqlEmit.Instance.ArgumentList(new List<SqlArgumentBase>
            {
                SqlEmit.Instance.Argument(objectConstructor),
            }));
    }

    /// <summary>
    /// Classifies queries that need an outer aggregate over a derived table. The source must be a
    /// bulk collect the package service does not report, with only INTO, FROM, WHERE, ORDER BY,
    /// GROUP BY and HAVING clauses. It must have no node-level ORDER BY, offset or fetch-first,
    /// only plain-name targets, and an aggregation from TryGetWrappedAggregation. The shape records
    /// whether rows need numbering and whether the source needs its own layer.
    /// </summary>
    private static bool TryClassifyWrappedShape(
        SqlSelect node,
        OraToSnowContext context,
        IPackageForAllCollectionReferences? packageForAllCollectionReferences,
        OraTypeEvolutionRegistry typeRegistry,
        out WrappedBulkCollectShape? shape)
    {
        shape = null;
        if (node.SelectBody?.IntoClause is not OraPlBulkCollectIntoClause bulkInto
            || packageForAllCollectionReferences?.IsCollection(
                bulkInto, out _) == true
            || node.SelectBody.SelectBodyClauses.Any(clause => clause is not
                (OraPlBulkCollectIntoClause or SqlFromClause or SqlWhereClause
                or SqlOrderBy or SqlGroupBy or SqlHavingClause))
            || node.OrderBy.HasValue
            || node.ResultOffset.HasValue
            || node.FetchFirstClause.HasValue
            || !TryGetBulkCollectTargets(bulkInto, out var targets)
            || !TryGetWrappedAggregation(
                node, context, targets, typeRegistry,
                out var aggregation,
                out var recordFieldNames,
                out var sourceValues))
        {
            return false;
        }

        var values = Sequence.Create<SqlExpr, SqlComma>(sourceValues);
        var hasDistinct = node.SelectBody.StartOptions.Any(option =>
            option is SqlSetQuantifierDistinct);
        var hasGroupingOrHaving =
            node.SelectBody.GroupByClause is not null
            || node.SelectBody.HavingClause is not null;
        var orderBy = node.SelectBody.OrderByClause;
        // Rows are numbered when element order matters, when several arrays must line up position
        // by position, or when the row number supplies associative keys.
        var requiresRowNumber = orderBy is not null
            || targets.Count > 1
            || aggregation == WrappedBulkCollectAggregation.AssociativeObject;
        // A single dense target without DISTINCT or grouping is left to the single-level path,
        // which handles it with one ARRAY_AGG.
        if (aggregation != WrappedBulkCollectAggregation.AssociativeObject
            && targets.Count == 1
            && !hasDistinct
            && !hasGroupingOrHaving)
        {
            return false;
        }
        var exposedColumnNames = Array.Empty<string>() as IReadOnlyList<string>;
        var rowOrder = orderBy;
        var hiddenOrderColumns = Array.Empty<WrappedOrderColumn>()
            as IReadOnlyList<WrappedOrderColumn>;
        // Window functions are evaluated before DISTINCT, so ROW_NUMBER beside DISTINCT would make
        // every row unique. Such a source is therefore materialized first and numbered in an outer
        // layer.
        var materializeSource = hasDistinct && requiresRowNumber;
        if (!materializeSource)
        {
            // Otherwise the direct single-layer form is used, unless an exposed name is missing or
            // repeated, or the ORDER BY cannot be copied unchanged into the ROW_NUMBER window.
            materializeSource =
                !TryGetExposedColumnNames(
                    values, requiresRowNumber, out exposedColumnNames)
                || !CanUseDirectRowOrder(orderBy, values);
        }
        if (materializeSource)
        {
            // The materialized form renames every column to a generated alias and rewrites ORDER
            // BY items to those aliases or to hidden columns; a failure here rejects the whole
            // shape.
            if (!TryGetWrappedProjectionAliases(
                    values, out exposedColumnNames)
                || !TryMapWrappedOrderBy(
                    orderBy, values, exposedColumnNames, hasDistinct, context,
                    out rowOrder, out hiddenOrderColumns))
            {
                return false;
            }
        }

        shape = new WrappedBulkCollectShape(
            aggregation, targets, recordFieldNames, sourceValues, requiresRowNumber,
            materializeSource, exposedColumnNames, rowOrder, hiddenOrderColumns);
        return true;
    }

    /// <summary>
    /// Chooses one outer-visible name per column, failing on a star or on a repeat under Snowflake
    /// comparison. When rows are numbered, rn is reserved first, so a projection named rn forces
    /// materialization. For example, a, b + 1, c AS x gives a, BULK_COLLECT_COL_2, x. A user alias
    /// BULK_COLLECT_COL_2 elsewhere in that list would collide and fail.
    /// </summary>
    private static bool TryGetExposedColumnNames(
        Sequence<SqlExpr, SqlComma> columns,
        bool requiresRowNumber,
        out IReadOnlyList<string> names)
    {
        var result = new List<string>();
        var used = new HashSet<string>(
            Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer.Instance);
        if (requiresRowNumber)
        {
            used.Add(RowNumberAlias);
        }
        var position = 0;
        foreach (var column in columns)
        {
            var name = GetExposedColumnName(column, position);
            if (name is null || !used.Add(name))
            {
                names = Array.Empty<string>();
                return false;
            }
            result.Add(name);
            position++;
        }
        names = result;
        return result.Any();
    }

    /// <summary>
    /// A single-part unquoted name or an unquoted alias is kept. Any other expression gets a
    /// generated name from its one-based position, and a star returns null.
    /// </summary>
    private static string? GetExposedColumnName(
        SqlExpr column, int position)
    {
        if (column is SqlQualifiedAsterisk or ISqlSelectAllColumns
            {
                HasAsterisk: true
            })
        {
            return null;
        }
        if (column is SqlExprName name
            && name.Names.Count() == 1
            && IsUnquotedIdentifier(name.Names.First()))
        {
            return name.Names.First();
        }
        if (column is SqlExprAliasBase alias
            && IsUnquotedIdentifier(alias.GetAliasName()))
        {
            return alias.GetAliasName();
        }
        return $"{WrappedColumnAliasPrefix}{position + 1}";
    }

    /// <summary>
    /// The direct form copies ORDER BY into the ROW_NUMBER window of the same SELECT, where items
    /// must resolve as source columns. Only column names made of unquoted parts whose last part is
    /// no projection alias pass. ORDER BY 2, an expression, or an alias from the list forces the
    /// materialized form, while no ORDER BY always passes.
    /// </summary>
    private static bool CanUseDirectRowOrder(
        SqlOrderBy? orderBy, Sequence<SqlExpr, SqlComma> columns)
    {
        if (orderBy is null)
        {
            return true;
        }
        var aliases = new HashSet<string>(
            Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer.Instance);
        foreach (var column in columns)
        {
            if (column is SqlExprAliasBase alias)
            {
                aliases.Add(alias.GetAliasName());
            }
        }
        return orderBy.Columns.All(column =>
            column is SqlOrderDirection { Expr: SqlExprName name }
            && name.Names.Any()
            && name.Names.All(IsUnquotedIdentifier)
            && !aliases.Contains(name.Names.Last()));
    }

    /// <summary>
    /// Accepts an ASCII letter or underscore first, then ASCII letters, digits, dollar signs or
    /// underscores. For example, emp_1$ passes, while 1emp, an empty string and names with spaces
    /// or quotes fail.
    /// </summary>
    private static bool IsUnquotedIdentifier(string? value)
    {
        return !string.IsNullOrEmpty(value)
            && (char.IsAsciiLetter(value[0]) || value[0] == '_')
            && value.Skip(1).All(character =>
                char.IsAsciiLetterOrDigit(character)
                || character == '$' || character == '_');
    }

    /// <summary>
    /// In the materialized form every column gets BULK_COLLECT_COL_n by one-based position,
    /// whatever its own name, so the generated names cannot collide. A star or an empty list fails.
    /// </summary>
    private static bool TryGetWrappedProjectionAliases(
        Sequence<SqlExpr, SqlComma> columns,
        out IReadOnlyList<string> aliases)
    {
        var result = new List<string>();
        var position = 0;
        foreach (var column in columns)
        {
            if (column is SqlQualifiedAsterisk or ISqlSelectAllColumns
                {
                    HasAsterisk: true
                })
            {
                aliases = Array.Empty<string>();
                return false;
            }
            result.Add($"{WrappedColumnAliasPrefix}{position + 1}");
            position++;
        }
        aliases = result;
        return result.Any();
    }

    /// <summary>
    /// Rewrites each ORDER BY item to a name visible above the materialized layer, copying the
    /// original item with the new name as its expression. Items found in the projection map to that
    /// column's alias, and items not found become hidden BULK_COLLECT_ORDER_n columns. For columns
    /// (id, name), ORDER BY 2 DESC, UPPER(name) maps to BULK_COLLECT_COL_2 and
    /// BULK_COLLECT_ORDER_1. No ORDER BY yields a null order.
    /// </summary>
    private static bool TryMapWrappedOrderBy(
        SqlOrderBy? orderBy,
        Sequence<SqlExpr, SqlComma> columns,
        IReadOnlyList<string> projectionAliases,
        bool hasDistinct,
        OraToSnowContext context,
        out SqlOrderBy? rowOrder,
        out IReadOnlyList<WrappedOrderColumn> hiddenOrderColumns)
    {
        var orderColumns = new List<SqlOrderByValue>();
        var hiddenColumns = new List<WrappedOrderColumn>();
        if (orderBy is null)
        {
            rowOrder = null;
            hiddenOrderColumns = hiddenColumns;
            return true;
        }
        foreach (var orderValue in orderBy.Columns)
        {
            if (orderValue is not SqlOrderDirection orderDirection
                || !TryFindOrderProjection(
                    orderDirection.Expr, columns, out var projectionPosition))
            {
                rowOrder = null;
                hiddenOrderColumns = Array.Empty<WrappedOrderColumn>();
                return false;
            }
            string mappedName;
            if (projectionPosition >= 0)
            {
                mappedName = projectionAliases[projectionPosition];
            }
            else if (hasDistinct)
            {
                // A DISTINCT source cannot carry a hidden ordering column.
                rowOrder = null;
                hiddenOrderColumns = Array.Empty<WrappedOrderColumn>();
                return false;
            }
            else
            {
                mappedName = $"{WrappedOrderAliasPrefix}{hiddenColumns.Count + 1}";
                hiddenColumns.Add(new WrappedOrderColumn(
                    orderDirection.Expr, mappedName));
            }
            orderColumns.Add(orderDirection.Copy(
                Sql.SingleNameExpr((SqlIdent)mappedName), null, null, context));
        }
        rowOrder = Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(orderColumns));
        hiddenOrderColumns = hiddenColumns;
        return true;
    }

    /// <summary>
    /// Locates an ORDER BY item in the projection and leaves -1 when a valid item is not there. An
    /// integer literal is a one-based ordinal that must lie in 1 to the column count. A single-part
    /// name is first matched against aliases. Otherwise each projected value is compared, names
    /// through NamesReferToSameColumn and anything else structurally through SEquals; the first
    /// match wins.
    /// </summary>
    private static bool TryFindOrderProjection(
        SqlExpr orderExpression,
        Sequence<SqlExpr, SqlComma> columns,
        out int projectionPosition)
    {
        projectionPosition = -1;
        if (orderExpression is SqlLiteralExpr
            {
                Literal: { Kind: LiteralKind.Integer } literal
            }
            && int.TryParse(literal.Text, out var ordinal))
        {
            if (ordinal < 1 || ordinal > columns.Count)
            {
                return false;
            }
            projectionPosition = ordinal - 1;
            return true;
        }
        if (orderExpression is SqlExprName orderName
            && orderName.Names.Count() == 1)
        {
            var orderColumnName = orderName.Names.First();
            var index = 0;
            foreach (var projectionColumn in columns)
            {
                if (projectionColumn is SqlExprAliasBase alias
                    && Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer
                        .Instance.Equals(
                            alias.GetAliasName(), orderColumnName))
                {
                    // Two projections with the same alias make the reference ambiguous, so the
                    // item cannot be mapped.
                    if (projectionPosition >= 0)
                    {
                        return false;
                    }
                    projectionPosition = index;
                }
                index++;
            }
            if (projectionPosition >= 0)
            {
                return true;
            }
        }

        var projectedExpressionPosition = 0;
        foreach (var column in columns)
        {
            var projectionValue = GetProjectionValue(column);
            if ((orderExpression is SqlExprName orderColumn
                    && projectionValue is SqlExprName projectionColumn
                    && NamesReferToSameColumn(orderColumn, projectionColumn))
                || projectionValue.SEquals(orderExpression))
            {
                projectionPosition = projectedExpressionPosition;
                return true;
            }
            projectedExpressionPosition++;
        }
        // Not finding the item still counts as success: the position stays -1 and the caller may
        // add a hidden column for it.
        return true;
    }

    /// <summary>
    /// Two column names refer to the same column when their last parts match as Snowflake
    /// identifiers and, where both are qualified, their qualifiers match as well.
    /// </summary>
    private static bool NamesReferToSameColumn(SqlExprName first, SqlExprName second)
    {
        var firstNames = first.Names.ToList();
        var secondNames = second.Names.ToList();
        if (firstNames.Count == 0 || secondNames.Count == 0)
        {
            return false;
        }
        var comparer = Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer.Instance;
        // Only as many parts as the shorter name has are compared, from the end: t.a matches a and
        // t.a, but not s.a.
        var qualifierCount = Math.Min(firstNames.Count, secondNames.Count) - 1;
        for (var i = 0; i <= qualifierCount; i++)
        {
            if (!comparer.Equals(firstNames[firstNames.Count - 1 - i], secondNames[secondNames.Count - 1 - i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A call is the element type's constructor when its unqualified name is the element type's.
    /// </summary>
    private static bool IsElementTypeConstructor(string functionName, string elementTypeSimpleName, OraTypeEvolutionRegistry typeRegistry)
    {
        // For example, SCHEMA.EMP_T(...) matches element type EMP_T.
        var functionSimpleName = CommonUtils.SplitQualifiedName(functionName).LastOrDefault() ?? string.Empty;
        return !string.IsNullOrEmpty(functionSimpleName)
            && Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer.Instance.Equals(functionSimpleName, elementTypeSimpleName);
    }

    /// <summary>
    /// Removes an alias so comparisons and rewrites see the underlying expression.
    /// </summary>
    private static SqlExpr GetProjectionValue(SqlExpr projection)
    {
        return projection is SqlExprAliasBase alias
            ? alias.GetExpression()
            : projection;
    }

    /// <summary>
    /// Functions admitted inside multi-target scalar projections, compared case-insensitively by
    /// simple name.
    /// </summary>
    private static readonly HashSet<string> SupportedScalarProjectionFunctions =
        new(StringComparer.OrdinalIgnoreCase)
        {
            "ABS", "CONCAT", "NVL", "TO_CHAR",
        };

    /// <summary>
    /// Lookups that IsResolvedSourceColumn uses to reject bare names known as single-access
    /// functions.
    /// </summary>
    private static readonly OraSingleAccessFunctionMapper
        SourceSingleAccessFunctionMapper = new();
    private static readonly OraMappings SourceMappings = new();

    /// <summary>
    /// Picks the wrapped aggregation and the values to aggregate, starting from all projected
    /// columns. Several targets need one admitted scalar projection per target, and every target
    /// must be a dense non-record collection. A single target is tried as a record object array,
    /// then a dense scalar, then an integer-indexed associative scalar. The last two need exactly
    /// one non-star column.
    /// </summary>
    private static bool TryGetWrappedAggregation(
        SqlSelect node,
        OraToSnowContext context,
        IReadOnlyList<OraPlBulkCollectionItem> targets,
        OraTypeEvolutionRegistry typeRegistry,
        out WrappedBulkCollectAggregation aggregation,
        out IReadOnlyList<string>? recordFieldNames,
        out List<SqlExpr> sourceValues)
    {
        aggregation = WrappedBulkCollectAggregation.DenseScalarArray;
        recordFieldNames = null;
        sourceValues = node.SelectBody.Columns.ToList();

        // With several targets, each dense scalar target receives its own
        // projected value per row.
        if (targets.Count > 1)
        {
            // Top-level bare names are admitted without resolution, while names nested in
            // expressions must resolve to the source. For SELECT a, ABS(b) + 1 BULK COLLECT INTO
            // x, y, only b needs resolving.
            return sourceValues.Count == targets.Count
                && sourceValues.All(column =>
                    IsAdmittedScalarProjection(
                        GetProjectionValue(column), node, context,
                        requiresSourceProof: false))
                && targets.All(target =>
                    IsDenseScalarTarget(context, GetBulkCollectTargetName(target)));
        }

        var targetName = GetBulkCollectTargetName(targets[0]);
        if (OraCollectionHelper.IsDenseCollection(context.SymbolResolver, targetName)
            && TryPairElementFieldsWithValues(
                node, context, typeRegistry,
                out var fields, out var values))
        {
            aggregation = WrappedBulkCollectAggregation.DenseRecordObjectArray;
            recordFieldNames = fields;
            sourceValues = values;
            return true;
        }

        var singleOutput = sourceValues.Count == 1
            && sourceValues[0] is not ISqlSelectAllColumns
            {
                HasAsterisk: true
            };
        if (IsDenseScalarTarget(context, targetName) && singleOutput)
        {
            aggregation = WrappedBulkCollectAggregation.DenseScalarArray;
            return true;
        }
        if (IsIntegerIndexedAssociativeScalarTarget(context, targetName)
            && singleOutput)
        {
            aggregation = WrappedBulkCollectAggregation.AssociativeObject;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Recursively admits literals, column names, arithmetic, unary operators, casts, and calls to
    /// the listed functions whose arguments are all positional and admitted. Every nested operand
    /// is checked with source proof, and anything else fails, composite functions included.
    /// </summary>
    private static bool IsAdmittedScalarProjection(
        SqlExpr expression,
        SqlSelect source,
        OraToSnowContext context,
        bool requiresSourceProof = false)
    {
        switch (expression)
        {
            case SqlExprName name:
                return !requiresSourceProof
                    || IsResolvedSourceColumn(name, source, context);
            case SqlLiteralExpr:
                return true;
            case SqlCalculationOperation operation:
                return IsAdmittedScalarProjection(
                        operation.Left, source, context, true)
                    && IsAdmittedScalarProjection(
                        operation.Right, source, context, true);
            case SqlUnaryExpr unary:
                return IsAdmittedScalarProjection(
                    unary.Expr, source, context, true);
            case SqlExplicitCast cast:
                return IsAdmittedScalarProjection(
                    cast.Expr, source, context, true);
            // Only the first operand form of a CAST specification is followed; other forms reach
            // the default branch and fail.
            case SqlCastSpecification
            {
                CastOperand:
                {
                    Operand: { HasValue1: true } implicitOperand
                }
            }:
                return IsAdmittedScalarProjection(
                    implicitOperand.Value1, source, context, true);
            case SqlFunctionExpr
            {
                ArgumentList.Arguments: var arguments
            } functionCall:
                return functionCall is not SqlCompositeFunction
                    && SupportedScalarProjectionFunctions.Contains(
                        FunctionArgumentUtils.GetFunctionName(functionCall, NameFormat.Simple))
                    && arguments.All(argument =>
                        argument is SqlArgument positional
                        && !positional.Colon.HasValue
                        && IsAdmittedScalarProjection(
                            positional.Expr, source, context, true));
            default:
                return false;
        }
    }

    /// <summary>
    /// Decides whether a name is a column of the single FROM source. Bare names known as
    /// single-access functions are rejected first, and a name the resolver knows as a column is
    /// accepted at once. Otherwise its qualifier must match the source, and its last part must be
    /// among the derived select's output names or the base table's element names.
    /// </summary>
    private static bool IsResolvedSourceColumn(
        SqlExprName expression,
        SqlSelect source,
        OraToSnowContext context)
    {
        var fullName = expression.GetName(NameFormat.Full);
        if (expression is SqlSingleNameExpr
            && (SourceSingleAccessFunctionMapper
                    .IsValidSingleAccessFunction(fullName)
                || SourceMappings.PredefinedSingleAccess
                    .ContainsKey(fullName)))
        {
            return false;
        }
        if (context.SymbolResolver.GetSymbol<IColumnSymbol>(fullName)
            is not null)
        {
            return true;
        }
        var sourceTables = source.SelectBody.FromClause?.Tables;
        if (sourceTables is null || sourceTables.Count != 1)
        {
            return false;
        }
        // For example, e.sal splits into qualifier e and column sal, and a three-part s.e.sal
        // keeps s.e as its qualifier.
        var nameParts = Miberia.Snow.Common.CommonUtils.SplitQualifiedName(fullName);
        var columnName = nameParts.LastOrDefault() ?? string.Empty;
        var qualifier = string.Empty;
        if (nameParts.Count > 1)
        {
            qualifier = string.Join(
                '.', nameParts.Take(nameParts.Count - 1));
        }
        if (sourceTables[0] is SqlDerivedTableFactor derivedFactor
            && FindDerivedSelect(derivedFactor.DerivedTable) is { } derivedSelect)
        {
            var derivedAlias = derivedFactor.GetName()?.GetName(NameFormat.Simple)
                ?? string.Empty;
            return QualifierMatches(qualifier, derivedAlias)
                && derivedSelect.SelectBody.Columns.Any(column =>
                    TryGetProjectionOutputName(column, out var outputName)
                    && Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer
                        .Instance.Equals(columnName, outputName));
        }
        if (sourceTables[0] is not ISqlSingleTableReference tableReference
            || !TryResolveSingleTableSymbol(
                tableReference, context, out var tableSymbol,
                out var alias, out var simpleName, out var qualifiedName)
            || tableSymbol is null
            || !QualifierMatches(qualifier, alias, simpleName, qualifiedName))
        {
            return false;
        }
        return tableSymbol.TypeElementNameList.Any(name =>
            Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer.Instance.Equals(
                columnName, name));
    }

    /// <summary>
    /// Tries the name node, then the full name, the simple name, and the simple name under the
    /// current implicit schema; the first symbol found wins. The alias and both names are returned
    /// even when no symbol is found.
    /// </summary>
    private static bool TryResolveSingleTableSymbol(
        ISqlSingleTableReference tableReference,
        OraToSnowContext context,
        out ITableSymbol? tableSymbol,
        out string alias, out string simpleName, out string fullName)
    {
        var baseTableName = tableReference.GetBaseTableName();
        alias = tableReference.GetTableAlias()?.GetName(NameFormat.Simple) ?? string.Empty;
        simpleName = baseTableName.GetName(NameFormat.Simple);
        fullName = baseTableName.GetName(NameFormat.Full);
        tableSymbol = context.SymbolResolver.GetSymbol<ITableSymbol>(
                baseTableName, false)
            ?? context.SymbolResolver.GetSymbol<ITableSymbol>(fullName)
            ?? context.SymbolResolver.GetSymbol<ITableSymbol>(simpleName)
            ?? context.SymbolResolver.GetSymbol<ITableSymbol>(
                context.CurrentImplicitSchema + "." + simpleName);
        return tableSymbol is not null;
    }

    /// <summary>
    /// A dense collection whose element is not a record.
    /// </summary>
    private static bool IsDenseScalarTarget(
        OraToSnowContext context, string targetName)
    {
        return OraCollectionHelper.IsDenseCollection(
                context.SymbolResolver, targetName)
            && !OraCollectionHelper.TryGetRecordCollectionFieldNames(
                context.SymbolResolver, targetName, out _);
    }

    /// <summary>
    /// An integer-indexed associative collection whose element is not a record; its values are
    /// rebuilt by BuildKeyedObjectAgg.
    /// </summary>
    private static bool IsIntegerIndexedAssociativeScalarTarget(
        OraToSnowContext context, string targetName)
    {
        return OraCollectionHelper.IsIntegerIndexedAssociativeCollection(
                context.SymbolResolver, targetName)
            && !OraCollectionHelper.TryGetRecordCollectionFieldNames(
                context.SymbolResolver, targetName, out _);
    }

    /// <summary>
    /// Every target must be a collection item holding a plain name; any other argument, or no
    /// argument at all, fails.
    /// </summary>
    private static bool TryGetBulkCollectTargets(
        OraPlBulkCollectIntoClause bulkInto,
        out List<OraPlBulkCollectionItem> targets)
    {
        targets = new List<OraPlBulkCollectionItem>();
        foreach (var argument in bulkInto.Arguments)
        {
            if (argument is not OraPlBulkCollectionItem item
                || item.Item.Value is not ISqlName)
            {
                return false;
            }
            targets.Add(item);
        }
        return targets.Any();
    }

    /// <summary>
    /// Full target name, or empty when the item is not a name.
    /// </summary>
    private static string GetBulkCollectTargetName(
        OraPlBulkCollectionItem item)
    {
        return item.Item.Value is ISqlName name
            ? name.GetName(NameFormat.Full)
            : string.Empty;
    }

    /// <summary>
    /// Builds SELECT aggregates INTO targets FROM (inner) BULK_COLLECT_SRC. In the direct form,
    /// inner is the source SELECT with exposed names and rn. In the materialized form, the source
    /// is first projected with generated aliases and hidden order columns, then wrapped once more
    /// to add rn when numbering is needed. Direct example: SELECT ARRAY_AGG(...) WITHIN GROUP
    /// (ORDER BY rn) ... FROM (SELECT a, ROW_NUMBER() OVER (ORDER BY ...) AS rn FROM t)
    /// BULK_COLLECT_SRC.
    /// </summary>
    private SqlSelect BuildWrappedBulkCollect(
        SqlSelect node,
        OraToSnowContext ctx,
        WrappedBulkCollectShape shape)
    {
        if (!TryBuildHostBoundIntoTargets(
            shape.Targets, out var plainInto))
        {
            return null!;
        }

        var body = node.SelectBody;
        SqlFromClause innerFrom;
        List<SqlExpr> derivedAggregateValues;
        if (shape.MaterializeSource)
        {
            var materializedColumns = new List<SqlExpr>();
            var position = 0;
            foreach (var column in shape.SourceValues)
            {
                materializedColumns.Add(BuildAliasedProjection(
                    column, shape.ExposedColumnNames[position]));
                position++;
            }
            foreach (var hiddenOrderColumn in shape.HiddenOrderColumns)
            {
                materializedColumns.Add(BuildAliasedProjection(
                    hiddenOrderColumn.Expression, hiddenOrderColumn.Alias));
            }
            // The source's FROM, WHERE, GROUP BY and HAVING are kept but its ORDER BY is not;
            // element order is carried only through rn.
            var materializedBody = body.Copy(
                null,
                Sequence.Create<SqlExpr, SqlComma>(materializedColumns),
                Sql.SelectBodySequence(new SqlSelectBodyClause[]
                {
                    body.FromClause, body.WhereClause, body.GroupByClause, body.HavingClause,
                }),
                ctx);
            var materializedSelect = Sql.Select(
                materializedBody, null, null, null);
            // Numbering in a separate layer runs after the inner DISTINCT and grouping. That layer
            // selects only the exposed names plus rn, while hidden order columns serve only the
            // window order.
            if (shape.RequiresRowNumber)
            {
                var wrappedColumns = shape.ExposedColumnNames.Select(alias =>
                    Sql.SingleNameExpr((SqlIdent)alias) as SqlExpr).ToList();
                wrappedColumns.Add(BuildRowNumberColumn(shape.RowOrder));
                var wrappedBody = Sql.SelectBody(
                    null,
                    Sequence.Create<SqlExpr, SqlComma>(wrappedColumns),
                    Sequence.Create<SqlSelectBodyClause>(
                        BuildDerivedFrom(materializedSelect,
                            MaterializedSubqueryAlias)));
                innerFrom = BuildDerivedFrom(
                    Sql.Select(wrappedBody, null, null, null),
                    SubqueryAlias);
            }
            else
            {
                innerFrom = BuildDerivedFrom(materializedSelect, SubqueryAlias);
            }
            // The outer aggregates read the generated aliases, which are the same whichever
            // layering was used.
            derivedAggregateValues = shape.ExposedColumnNames.Select(name =>
                Sql.SingleNameExpr((SqlIdent)name) as SqlExpr).ToList();
        }
        else
        {
            var innerColumns = new List<SqlExpr>();
            derivedAggregateValues = new List<SqlExpr>();
            var position = 0;
            // Each column is kept or renamed to its exposed name, and the outer aggregate refers
            // to that name.
            foreach (var column in shape.SourceValues)
            {
                innerColumns.Add(BuildInnerColumn(
                    column, shape.ExposedColumnNames[position], out var reference));
                derivedAggregateValues.Add(reference);
                position++;
            }
            // Here rn is computed beside the columns, with the source order copied into the window
            // as CanUseDirectRowOrder allowed.
            if (shape.RequiresRowNumber)
            {
                innerColumns.Add(BuildRowNumberColumn(shape.RowOrder));
            }
            var innerBody = body.Copy(
                null,
                Sequence.Create<SqlExpr, SqlComma>(innerColumns),
                Sql.SelectBodySequence(new SqlSelectBodyClause[]
                {
                    body.FromClause, body.WhereClause, body.GroupByClause, body.HavingClause,
                }),
                ctx);
            innerFrom = BuildDerivedFrom(
                Sql.Select(innerBody, null, null, null), SubqueryAlias);
        }
        var aggregates = BuildWrappedAggregates(shape, derivedAggregateValues);
        // INTO precedes FROM in the outer clause sequence.
        var outerBody = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(aggregates),
            Sequence.Create<SqlSelectBodyClause>(plainInto!, innerFrom));
        var result = Sql.Select(outerBody, null, null, null);
        ctx.CurrentItem.SourceBuilder.CopyDecorations(result, node);
        AddWrappedAggregateMarkers(aggregates, shape, ctx);
        return result;
    }

    /// <summary>
    /// Wraps a select as a subquery in a FROM clause under the given correlation name.
    /// </summary>
    private static SqlFromClause BuildDerivedFrom(
        SqlSelect select, string aliasName)
    {
        var derivedTable = Sql.SubQuery(select, true, true);
        var alias = Sql.AsCorrelationName(
            false, Sql.SimpleName((SqlIdent)aliasName));
        var tableFactor = Sql.DerivedTableFactor(
            derivedTable,
            TableFactorOptionEmitter.CreateSequence(alias));
        return Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(tableFactor));
    }

    /// <summary>
    /// Record arrays give one ARRAY_AGG of objects with KEEP_NULL always on, and associative
    /// targets give one OBJECT_AGG keyed by rn. Dense scalars give one ARRAY_AGG per reference, so
    /// with several targets each INTO argument gets its own array in the same rn order.
    /// </summary>
    private static List<SqlExpr> BuildWrappedAggregates(
        WrappedBulkCollectShape shape, List<SqlExpr> columnReferences)
    {
        var aggregates = new List<SqlExpr>();
        switch (shape.Aggregation)
        {
            case WrappedBulkCollectAggregation.DenseRecordObjectArray:
                aggregates.Add(
                    ApplyRowOrder(
                        BuildObjectArrayAgg(
                            columnReferences, shape.RecordFieldNames!, true),
                        shape.RequiresRowNumber));
                break;
            case WrappedBulkCollectAggregation.AssociativeObject:
                aggregates.Add(BuildKeyedObjectAgg(columnReferences[0]));
                break;
            default:
                foreach (var reference in columnReferences)
                {
                    aggregates.Add(BuildScalarArrayAggregate(reference, shape));
                }
                break;
        }
        return aggregates;
    }

    /// <summary>
    /// Snowflake's ARRAY_AGG skips NULL inputs, so the value is prepared by
    /// BuildProtectedSemiStructuredValue before aggregation, and the array is decoded afterwards by
    /// BuildNullDecodingTransform.
    /// </summary>
    private static SqlExpr BuildScalarArrayAggregate(
        SqlExpr reference, WrappedBulkCollectShape shape)
    {
        var prepared = OraCollectionExpressionBuilder
            .BuildProtectedSemiStructuredValue(reference);
        return BuildNullDecodingTransform(
            ApplyRowOrder(BuildArrayAgg(prepared), shape.RequiresRowNumber));
    }

    /// <summary>
    /// Adds the unverified-marker issue to the first aggregate only. It is skipped for associative
    /// targets and for record arrays whose first target the context reports as marker-free.
    /// </summary>
    private void AddWrappedAggregateMarkers(
        List<SqlExpr> aggregates,
        WrappedBulkCollectShape shape,
        OraToSnowContext ctx)
    {
        if (shape.Aggregation == WrappedBulkCollectAggregation.AssociativeObject)
        {
            return;
        }
        if (shape.Aggregation == WrappedBulkCollectAggregation.DenseRecordObjectArray
            && (ctx.BulkCollectIntoTargets
                ?.IsMarkerFreeObjectArrayTarget(
                GetBulkCollectTargetName(shape.Targets[0])) ?? false))
        {
            return;
        }

        EwiProcessor.AddEwiDecoration(
            aggregates.First(), ctx,
            Miberia.Snow.Issues.IssueName
                .BulkCollectObjectTargetAggregateMarkerUnverified);
    }

    /// <summary>
    /// Adds WITHIN GROUP (ORDER BY rn) when rows are numbered; otherwise the aggregate is returned
    /// unchanged.
    /// </summary>
    private static SqlExpr ApplyRowOrder(
        SqlFunctionExpr aggregate, bool requiresRowNumber)
    {
        if (!requiresRowNumber)
        {
            return aggregate;
        }

        return Sql.CompositeFunction(
            aggregate.Name,
            aggregate.ArgumentList,
            new List<ISqlPostFunction>
            {
                Sql.WithinGroup(true, true, BuildOrderByName(RowNumberAlias)),
            });
    }

    private static SqlExpr BuildRowNumberColumn(SqlOrderBy? sourceOrder)
    {
        // Oracle gives no ordering when ORDER BY is absent. ROW_NUMBER()
        // requires *some* window order; NULL is a constant placeholder and
        // preserves that unconstrained marshalling.
        var windowOrder = sourceOrder ?? BuildOrderByName(UnconstrainedOrderName);
        var rowNumber = Sql.CompositeFunction(
            Sql.SingleNameExpr(Sql.Ident("ROW_NUMBER")),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                new List<SqlArgumentBase>())),
            new List<ISqlPostFunction>
            {
                Sql.OverExpression(
                    Sql.WindowNameOrSpecification(
                        Sql.WindowSpecification(null, null, windowOrder, null))),
            });
        // The alias rn lets the outer WITHIN GROUP and the OBJECT_AGG key refer to this column.
        return Sql.ExprAlias(rowNumber, Sql.AsClause(
            Sql.SimpleName((SqlIdent)RowNumberAlias), true));
    }

    /// <summary>
    /// Builds ORDER BY name with no explicit direction.
    /// </summary>
    private static SqlOrderBy BuildOrderByName(string name)
    {
        var emit = Sql;
        return emit.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(
            emit.OrderDirection(emit.SingleNameExpr((SqlIdent)name), null, null)));
    }

    /// <summary>
    /// For example, three rows numbered 1, 2 and 3 give an object with keys '1', '2' and '3'. The
    /// rn column always exists here because associative shapes require row numbers.
    /// </summary>
    private static SqlFunctionExpr BuildKeyedObjectAgg(SqlExpr valueReference)
    {
        // The row number, as text, becomes the object key of each value.
        var keyVarchar = BuildCall(
            "TO_VARCHAR", Sql.SingleNameExpr((SqlIdent)RowNumberAlias));
        return BuildCall(
            "OBJECT_AGG",
            keyVarchar,
            OraCollectionExpressionBuilder
                .BuildProtectedSemiStructuredValue(valueReference));
    }

    /// <summary>
    /// Produces TRANSFORM(array, BULK_COLLECT_ELEMENT -&gt; decoded element).
    /// </summary>
    private static SqlExpr BuildNullDecodingTransform(SqlExpr aggregatedArray)
    {
        var element = Sql.SingleNameExpr((SqlIdent)ElementParameterName);
        // Each JSON null element is decoded back to an SQL NULL.
        var decodedElement = OraCollectionExpressionBuilder
            .DecodeJsonNullToSqlNull(element);
        return BuildCall(
            "TRANSFORM",
            aggregatedArray,
            Sf.LambdaArrowExpression(element, decodedElement));
    }

    /// <summary>
    /// Emits name(arg1, arg2, ...) with positional arguments only.
    /// </summary>
    private static SqlFunctionExpr BuildCall(
        string functionName, params SqlExpr[] arguments)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)functionName),
            Sql.ArgumentList(arguments.Select(argument =>
                Sql.Argument(argument)).Cast<SqlArgumentBase>().ToList()));
    }

    /// <summary>
    /// Keeps the column as is when its bare name or alias already equals exposedName exactly, so no
    /// extra alias is added; otherwise its value is aliased. The returned reference is always the
    /// bare exposed name.
    /// </summary>
    private static SqlExpr BuildInnerColumn(
        SqlExpr column, string exposedName, out SqlExpr reference)
    {
        reference = Sql.SingleNameExpr((SqlIdent)exposedName);
        if (column is SqlExprName directName
            && directName.Names.Count() == 1
            && exposedName.Equals(directName.Names.First(), StringComparison.Ordinal))
        {
            return column;
        }
        if (column is SqlExprAliasBase alias
            && exposedName.Equals(alias.GetAliasName(), StringComparison.Ordinal))
        {
            return column;
        }
        return BuildAliasedProjection(column, exposedName);
    }

    /// <summary>
    /// Replaces any existing alias; for example, x AS y with BULK_COLLECT_COL_1 becomes x AS
    /// BULK_COLLECT_COL_1.
    /// </summary>
    private static SqlExpr BuildAliasedProjection(SqlExpr projection, string alias)
    {
        return Sql.ExprAlias(GetProjectionValue(projection), Sql.AsClause(Sql.SimpleName((SqlIdent)alias), true));
    }

    /// <summary>
    /// One host parameter per target in target order, so the n-th aggregate lands in the n-th
    /// target. A single unbindable target fails the whole INTO.
    /// </summary>
    private static bool TryBuildHostBoundIntoTargets(
        IReadOnlyList<OraPlBulkCollectionItem> targets, out SqlInto? plainInto)
    {
        plainInto = null;
        var arguments = new List<SqlArgumentBase>();
        foreach (var target in targets)
        {
            var parameter = BindIntoHostParameter(target);
            if (parameter is null)
            {
                return false;
            }
            arguments.Add(Sql.Argument(parameter));
        }
        plainInto = Sql.Into(arguments);
        return true;
    }

    /// <summary>
    /// Immutable result of TryClassifyWrappedShape. ExposedColumnNames runs parallel to
    /// SourceValues, and HiddenOrderColumns is non-empty only in the materialized form.
    /// </summary>
    private sealed class WrappedBulkCollectShape(
        WrappedBulkCollectAggregation aggregation,
        IReadOnlyList<OraPlBulkCollectionItem> targets,
        IReadOnlyList<string>? recordFieldNames,
        IReadOnlyList<SqlExpr> sourceValues,
        bool requiresRowNumber,
        bool materializeSource,
        IReadOnlyList<string> exposedColumnNames,
        SqlOrderBy? rowOrder,
        IReadOnlyList<WrappedOrderColumn> hiddenOrderColumns)
    {
        public WrappedBulkCollectAggregation Aggregation => aggregation;
        public IReadOnlyList<OraPlBulkCollectionItem> Targets => targets;
        public IReadOnlyList<string>? RecordFieldNames => recordFieldNames;
        public IReadOnlyList<SqlExpr> SourceValues => sourceValues;
        public bool RequiresRowNumber => requiresRowNumber;
        public bool MaterializeSource => materializeSource;
        public IReadOnlyList<string> ExposedColumnNames => exposedColumnNames;
        public SqlOrderBy? RowOrder => rowOrder;
        public IReadOnlyList<WrappedOrderColumn> HiddenOrderColumns =>
            hiddenOrderColumns;

        /// <summary>
        /// Copy with only the source values replaced. BuildWrappedBulkCollect indexes
        /// ExposedColumnNames by each source value's position, so the new list needs no more
        /// entries than there are exposed names.
        /// </summary>
        public WrappedBulkCollectShape WithSourceValues(
            IReadOnlyList<SqlExpr> sourceValues)
        {
            return new WrappedBulkCollectShape(
                Aggregation, Targets, RecordFieldNames, sourceValues,
                RequiresRowNumber, MaterializeSource, ExposedColumnNames,
                RowOrder, HiddenOrderColumns);
        }
    }

    /// <summary>
    /// An ORDER BY expression absent from the projection, with the alias it gets in the
    /// materialized select.
    /// </summary>
    private sealed class WrappedOrderColumn(SqlExpr expression, string alias)
    {
        public SqlExpr Expression => expression;
        public string Alias => alias;
    }

    /// <summary>
    /// DenseScalarArray gives one ARRAY_AGG per target, DenseRecordObjectArray gives an ARRAY_AGG
    /// of objects, and AssociativeObject gives an OBJECT_AGG keyed by row number.
    /// </summary>
    private enum WrappedBulkCollectAggregation
    {
        DenseScalarArray,
        DenseRecordObjectArray,
        AssociativeObject,
    }
}
