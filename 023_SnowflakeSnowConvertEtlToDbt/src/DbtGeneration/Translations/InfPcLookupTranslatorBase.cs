using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Shared translation logic between the InfPc static and dynamic lookup iterators.
/// This class provides the common LookupTranslatorBase contract and IReusableMacroPolicy
/// plus the toolkit template methods that the two family iterators rely on:
/// <para>- <see cref="BuildJoinedTableReference"/>: the input CTE LEFT OUTER JOINed with the lookup CTE.</para>
/// <para>- <see cref="BuildLookupCteQuery"/>: not supported here; it throws <see cref="NotSupportedException"/>.</para>
/// <para>- <see cref="BuildQualifiedInputColumns"/>: qualifies input columns with the input CTE alias.</para>
/// </summary>
public abstract class InfPcLookupTranslatorBase :
  LookupTranslatorBase<InfPcConnectedLookup>,
  IReusableMacroPolicy
{
  /// <summary>
  /// Display names for the multi-match policies. All has no entry, so ResolvePolicyName must return
  /// before indexing when the policy is All, or the lookup throws KeyNotFoundException.
  /// </summary>
  private readonly Dictionary<InfPcLookupPolicyMultipleMatchType, string>
    policyToName = new()
    {
      { InfPcLookupPolicyMultipleMatchType.First, "Use First Value" },
      { InfPcLookupPolicyMultipleMatchType.Last, "Use Last Value" },
      { InfPcLookupPolicyMultipleMatchType.ReportError, "Report Error" },
      { InfPcLookupPolicyMultipleMatchType.Any, "Use Any Value" }
    };

  protected InfPcLookupTranslatorBase(IEtlSqlProcessor sqlProcessor) : base(sqlProcessor)
  {
  }

  /// <inheritdoc />
  public bool ShouldGenerateReusableMacro(
    Transformation transformation,
    IEtlIrToDbtContext context,
    IInfPcReusableTransformationTracker tracker) => false;

  /// <inheritdoc />
  public bool ShouldReportReusableDuplication(
    Transformation transformation,
    IEtlIrToDbtContext context,
    IInfPcReusableTransformationTracker tracker) => true;

  /// <summary>
  /// Resolves the human-readable policy name from the lookup's <see cref="InfPcLookupPolicyMultipleMatchType"/>.
  /// </summary>
  protected string? ResolvePolicyName(InfPcConnectedLookup transformation)
  {
    var policyType = transformation.PolicyMultipleMatch;

    // The All policy has no single-value name, so null is returned and no policy name is reported.
    if (policyType == InfPcLookupPolicyMultipleMatchType.All)
    {
      return null;
    }

    return policyToName[policyType];
  }

  /// <summary>
  /// Maps the Informatica multi-match policy name to its value-resolution issue: the "any value"
  /// policy raises its own issue, the other policies share a common one.
  /// </summary>
  protected static IssueName MultiMatchIssueName(string policyName) =>
    policyName == PolicyUseAnyValue
      ? IssueName.MULTI_MATCHPOLICY_ANY_VALUE_FOUND
      : IssueName.MULTI_MATCHPOLICY_FOUND;

  /// <inheritdoc />
  protected override SqlJoinedTable BuildJoinedTableReference(SqlExpr joinCondition)
  {
    // InfPc emits: <input cte> LEFT OUTER JOIN <lookup cte> ON cond.
    var lookupCteName = BaseEtlElementTranslator.Sql.SimpleName(LookupCteAliasName!);
    var inputCteAlias = BaseEtlElementTranslator.Sql.SimpleName(InputCteAliasName);

    // The input CTE is on the left side, so every input row is kept whether or not a lookup row
    // matches.
    return BaseEtlElementTranslator.Sql.JoinedTable(
      BaseEtlElementTranslator.Sql.TableOrQueryFactor(inputCteAlias),
      BaseEtlElementTranslator.Sql.NaturalQualifiedJoin(
        null,
        null,
        BaseEtlElementTranslator.Sql.JoinTypeOuter(
          BaseEtlElementTranslator.Sql.OuterJoinTypeKeyword(OuterJoinType.Left)
        ),
        BaseEtlElementTranslator.Sql.TableOrQueryFactor(lookupCteName),
        null,
        BaseEtlElementTranslator.Sql.OnCondition(joinCondition)
      )
    );
  }

  /// <inheritdoc />
  protected override (SqlSelect, IReadOnlySet<string>) BuildLookupCteQuery(
    IEnumerable<SqlExpr> inputColumnProjections,
    SqlWindowFunctionExpr windowFunction,
    InfPcConnectedLookup transformation,
    IEtlIrToDbtContext ctx
  ) => throw new NotSupportedException(
    "InfPcLookupTranslatorBase builds its dedup window internally; use the target-specific Translate pipeline."
  );

  /// <inheritdoc />
  protected override IEnumerable<SqlExpr> BuildQualifiedInputColumns(
    InfPcConnectedLookup transformation)
  {
    // Output columns whose names also belong to lookup columns come from the lookup side. They are
    // excluded here so that each name is projected only once. Name matching is case-sensitive.
    var lookupColumnNames = transformation.LookupColumns
      .Select(col => col.Name)
      .ToHashSet();

    return transformation.OutputColumns
      .Where(outputColumn => !lookupColumnNames.Contains(outputColumn.Name))
      .Select(column =>
      {
        // The column is qualified with the input CTE alias so it does not clash with columns of
        // the same name in the joined lookup CTE.
        var qualified = BaseEtlElementTranslator.Sql.QualifiedNameExpr(
          BaseEtlElementTranslator.Sql.SingleNameExpr(InputCteAliasName),
          BaseEtlElementTranslator.Sql.SingleNameExpr(column.Name));
        return BaseEtlElementTranslator.Sql.ExprAlias(qualified);
      });
  }

  /// <summary>
  /// Builds the dynamic-lookup row-indicator expression for a batched dynamic lookup CTE.
  /// <para>Each input row emits one of three indicator values: 0 = no match found or nothing changed,
  /// 1 = match found on the first row of its key partition, 2 = match found and at least one
  /// non-ignored comparison port differs from the input value.</para>
  /// <para>The key window partitions by the input-side column of the first equality condition.</para>
  /// </summary>
  protected SqlExpr BuildNewLookupRowExpr(
    InfPcConnectedLookup transformation
  )
  {
    var comparedPorts = new List<(string outputPort, string inputPort)>();

    // Ports marked IgnoreInCompare, and ports with no associated input port, never take part in
    // the change test.
    foreach (var port in transformation.DynamicPorts)
    {
      if (port.IgnoreInCompare)
      {
        continue;
      }

      var inputPort = port.AssociatedInputPort;

      if (inputPort is null)
      {
        continue;
      }

      comparedPorts.Add((port.OutputPort, inputPort));
    }

    var caseOptions = new List<SqlCaseOption>();
    // Only the first equality condition keys the batch window. Any further conditions, and every
    // non-equality condition, play no part in the indicator. With no equality condition, only the
    // lookup-side changed branch and the ELSE 0 are emitted.
    var keyCondition = transformation.Conditions.FirstOrDefault(condition => condition.Operator == "=");

    if (keyCondition is not null)
    {
      // The condition may name the lookup column on either side. Left counts as the lookup column
      // only when it matches a lookup column name, ignoring case; otherwise Right is used. The
      // input column is whichever side is left over.
      var keyLookupColumn = transformation.LookupColumns.Any(col => string.Equals(col.Name, keyCondition.Left, StringComparison.OrdinalIgnoreCase)) ? keyCondition.Left : keyCondition.Right;
      var keyInputColumn = string.Equals(keyLookupColumn, keyCondition.Left, StringComparison.OrdinalIgnoreCase) ? keyCondition.Right : keyCondition.Left;

      SqlExpr LookupMatchedExpr()
      {
        // A match is detected by the lookup_reference key column being non-null. This relies on
        // the LEFT OUTER JOIN leaving lookup columns null for unmatched input rows.
        return BaseEtlElementTranslator.Sql.NullPredicate(
          BaseEtlElementTranslator.Sql.QualifiedNameExpr(
            BaseEtlElementTranslator.Sql.SingleNameExpr("lookup_reference"),
            BaseEtlElementTranslator.Sql.SingleNameExpr(keyLookupColumn)
          ),
          BaseEtlElementTranslator.Sql.NullPredicateIsNotNull(null)
        );
      }

      SqlExpr FirstValueOverKeyExpr((string outputPort, string inputPort) port)
      {
        var arguments = new List<SqlArgumentBase>
        {
          BaseEtlElementTranslator.Sql.Argument(
            BaseEtlElementTranslator.Sql.QualifiedNameExpr(
              BaseEtlElementTranslator.Sql.SingleNameExpr("input_data"),
              BaseEtlElementTranslator.Sql.SingleNameExpr(port.inputPort)))
        };

        var postFunctions = new ISqlPostFunction[]
        {
          BaseEtlElementTranslator.Sql.OverExpression(BuildBatchKeyWindow(keyInputColumn))
        };

        return BaseEtlElementTranslator.Sql.CompositeFunction(
          BaseEtlElementTranslator.Sql.SingleNameExpr("FIRST_VALUE"),
          BaseEtlElementTranslator.Sql.ArgumentList(arguments),
          postFunctions);
      }

      var rowNumberOverKeyExpr = BaseEtlElementTranslator.Sql.WindowFunctionExpr(
        BaseEtlElementTranslator.Sql.FunctionExpr(BaseEtlElementTranslator.Sql.SingleNameExpr("ROW_NUMBER")),
        BuildBatchKeyWindow(keyInputColumn)
      );

      // 1: matched by key on the first row of the key partition.
      var keyRowNumberEqualsOne = BaseEtlElementTranslator.Sql.Eql(
        rowNumberOverKeyExpr,
        BaseEtlElementTranslator.Sql.LiteralExpr(
          BaseEtlElementTranslator.Sql.Literal(1)));

      // WHEN order decides the result. A matched first row of its key partition yields 1 even if
      // its compare ports differ. For example, three input rows with the same key that all match
      // yield 1 for the first row, then 2 or 0 for the others.
      caseOptions.Add(
        BaseEtlElementTranslator.Sql.CaseWhen(
          BaseEtlElementTranslator.Sql.And(
            LookupMatchedExpr(),
            keyRowNumberEqualsOne),
          BaseEtlElementTranslator.Sql.LiteralExpr(
            BaseEtlElementTranslator.Sql.Literal(1))));

      // 2: matched and at least one (non-ignored) compare port differs.
      var changedExpr = BuildChangedExpr(
        comparedPorts,
        FirstValueOverKeyExpr
      );

      // This is null when every dynamic port is ignored or lacks an input port. In that case no
      // WHEN 2 branch exists, and matched rows other than the first fall through to 0.
      if (changedExpr is not null)
      {
        caseOptions.Add(
          BaseEtlElementTranslator.Sql.CaseWhen(
            BaseEtlElementTranslator.Sql.And(LookupMatchedExpr(), changedExpr),
            BaseEtlElementTranslator.Sql.LiteralExpr(
              BaseEtlElementTranslator.Sql.Literal(2))));
      }

      // 0: matched by key with no compare port activated.
      caseOptions.Add(
        BaseEtlElementTranslator.Sql.CaseWhen(
          LookupMatchedExpr(),
          BaseEtlElementTranslator.Sql.LiteralExpr(
            BaseEtlElementTranslator.Sql.Literal(0))));
    }

    // 2: lookup-side values differ from input across at least one compare port.
    var lookupChangedExpr = BuildChangedExpr(
      comparedPorts,
      (port) => BaseEtlElementTranslator.Sql.QualifiedNameExpr(
        BaseEtlElementTranslator.Sql.SingleNameExpr(LookupCteAliasName),
        BaseEtlElementTranslator.Sql.SingleNameExpr(port.outputPort))
    );

    if (keyCondition is null && lookupChangedExpr is not null)
    {
      caseOptions.Add(
        BaseEtlElementTranslator.Sql.CaseWhen(
          lookupChangedExpr,
          BaseEtlElementTranslator.Sql.LiteralExpr(
            BaseEtlElementTranslator.Sql.Literal(2))));
    }

    // Unmatched rows, and rows with no change detected, end here with 0.
    caseOptions.Add(
      BaseEtlElementTranslator.Sql.CaseElse(
        BaseEtlElementTranslator.Sql.LiteralExpr(
          BaseEtlElementTranslator.Sql.Literal(0)))
    );

    return BaseEtlElementTranslator.Sql.CaseExpr(null, caseOptions.ToArray());
  }

  private SqlWindowNameOrSpecification BuildBatchKeyWindow(string keyInputColumn)
  {
    var partitionByExprs = new List<SqlExpr>
    {
      BaseEtlElementTranslator.Sql.QualifiedNameExpr(
        BaseEtlElementTranslator.Sql.SingleNameExpr(InputCteAliasName),
        BaseEtlElementTranslator.Sql.SingleNameExpr(keyInputColumn)
      )
    };

    // The window is ordered by the constant subquery (SELECT NULL). This gives no real order, so
    // which row ranks first within a key partition is left to the engine.
    var orderBy = BaseEtlElementTranslator.Sql.OrderBy(
      new List<SqlOrderByValue>
      {
        BaseEtlElementTranslator.Sql.OrderDirection(
          BaseEtlElementTranslator.Sql.SubQuery(
            BaseEtlElementTranslator.Sql.Select(
              BaseEtlElementTranslator.Sql.SelectBody(
                null,
                new List<SqlExpr> { BaseEtlElementTranslator.Sql.LiteralExpr(BaseEtlElementTranslator.Sql.Literal(LiteralValue.Null)) }
              )),
            true,
            true
          )
        )
      });

    return BaseEtlElementTranslator.Sql.WindowNameOrSpecification(
      BaseEtlElementTranslator.Sql.WindowSpecification(
        null,
        BaseEtlElementTranslator.Sql.WindowPartitionClause(
          null,
          partitionByExprs
        ),
        orderBy
      )
    );
  }

  /// <summary>
  /// Builds the big boolean OR expression that evaluates whether any compared port's
  /// cache-side value differs from the input-side value, treating NULLs as equal.
  /// </summary>
  private SqlExpr? BuildChangedExpr(
    List<(string outputPort, string inputPort)> comparedPorts,
    Func<(string outputPort, string inputPort), SqlExpr> cachedSideFactory)
  {
    // This stays null when comparedPorts is empty, so callers must check for null before building
    // a WHEN from it.
    SqlExpr? changedExpr = null;

    foreach (var port in comparedPorts)
    {
      var inputColumnExpr = BaseEtlElementTranslator.Sql.QualifiedNameExpr(
        BaseEtlElementTranslator.Sql.SingleNameExpr(InputCteAliasName),
        BaseEtlElementTranslator.Sql.SingleNameExpr(port.inputPort)
      );

      // Each term is NOT EQUAL_NULL(cache, input). Two NULLs count as equal, and NULL against a
      // value counts as a change. The terms are combined with OR, so one differing port is enough.
      var notEqualExactlyExpr = BaseEtlElementTranslator.Sql.Not(
        BaseEtlElementTranslator.Sql.FunctionExpr(
          BaseEtlElementTranslator.Sql.SingleNameExpr("EQUAL_NULL"),
          BaseEtlElementTranslator.Sql.ArgumentList(
            new List<SqlArgumentBase>
            {
              BaseEtlElementTranslator.Sql.Argument(cachedSideFactory(port)),
              BaseEtlElementTranslator.Sql.Argument(inputColumnExpr)
            }
          )
        )
      );

      // The terms are folded left. For ports a, b and c the result is ((a OR b) OR c).
      changedExpr = changedExpr is null
        ? notEqualExactlyExpr
        : BaseEtlElementTranslator.Sql.Or(changedExpr, notEqualExactlyExpr);
    }

    return changedExpr;
  }
}
