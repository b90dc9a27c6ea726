/*
 * Scans every table for column and table constraints that no generated data could meet, collecting
 * one UnsatisfiedConstraintIssue per finding without stopping at the first. For each column it
 * checks for an empty enum domain and for must_include values outside the enum. It also checks for
 * null fractions that clash with a non-nullable or primary-key column, for CHECK constraints whose
 * clauses were all dropped, and for must_include values that CheckEvaluator finds in conflict with
 * the column CHECK. Table-level CHECKs are then tested for all-dropped clauses.
 */
using System.Globalization;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

internal static class ConstraintSatisfiabilityChecker
{
    private const string IdPrefix = "unsatisfied";

    internal static IReadOnlyList<UnsatisfiedConstraintIssue> Check(IReadOnlyList<TestbedTableState> tables)
    {
        List<UnsatisfiedConstraintIssue> issues = new();

        foreach (var table in tables)
        {
            // Primary-key membership is matched to column names case-insensitively.
            var pkCols = new HashSet<string>(table.PrimaryKey, StringComparer.OrdinalIgnoreCase);

            foreach (var col in table.Columns)
            {
                // Only a present but empty enum is flagged; a null Enum means no enum restriction
                // and is skipped.
                if (col.Enum is { Count: 0 })
                {
                    issues.Add(Unsat(table, col.Name,
                        "empty_enum_domain",
                        "Enum domain is empty; no value can satisfy it."));
                }

                if (col.Enum is { Count: > 0 } allowed && col.MustInclude is { Count: > 0 })
                {
                    // Enum membership is case-sensitive ordinal, so a must_include value "a" does
                    // not match an enum value "A".
                    var domain = new HashSet<string>(col.Enum, StringComparer.Ordinal);
                    if (col.MustInclude.Any(v => !domain.Contains(v)))
                    {
                        issues.Add(Unsat(table, col.Name,
                            "must_include_outside_enum",
                            "A must_include value is not in the enum domain."));
                    }
                }

                // True when the column is declared non-nullable or belongs to the primary key.
                var mustBeNull = !col.Nullable || pkCols.Contains(col.Name);
                if (col.NullFraction is { } nf)
                {
                    // A fraction of 1 or more demands all nulls, while a fraction strictly between
                    // 0 and 1 demands some. For example, 0.2 on a primary-key column yields
                    // nullable_contradicts_not_null, while 0 or no fraction yields nothing.
                    if (nf >= 1.0 && mustBeNull)
                    {
                        issues.Add(Unsat(table, col.Name,
                            "all_null_required",
                            "NullFraction == 1 on a NOT NULL / PK / NOT NULL-FK-child column; unsatisfiable."));
                    }
                    else if (mustBeNull && nf > 0 && nf < 1)
                    {
                        issues.Add(Unsat(table, col.Name,
                            "nullable_contradicts_not_null",
                            "NOT NULL column carries a positive null fraction; null_fraction_override is rejected on NOT NULL."));
                    }
                }

                if (IsAllDropped(col.Check))
                {
                    issues.Add(Unsat(table, col.Name,
                        "check_all_clauses_dropped",
                        "Every CHECK clause was dropped as undecidable."));
                }

                // Adds at most one issue per column from the comparison of must_include values
                // with the CHECK.
                var crossed = EvaluateMustIncludeAgainstCheck(table, col);
                if (crossed is not null)
                {
                    issues.Add(crossed);
                }
            }

            for (var i = 0; i < table.TableChecks.Count; i++)
            {
                if (IsAllDropped(table.TableChecks[i]))
                {
                    // Table-level issues have no column, so the check index i is appended to the
                    // id to keep ids distinct when several checks on one table are flagged.
                    issues.Add(new UnsatisfiedConstraintIssue
                    {
                        Id = IssueId.Compose(
                            IdPrefix,
                            "check_all_clauses_dropped",
                            table.Object,
                            string.Empty,
                            i.ToString(CultureInfo.InvariantCulture)),
                        Object = table.Object,
                        Table = table.Object,
                        Column = null,
                        Kind = "check_all_clauses_dropped",
                        Detail = $"Table-level CHECK #{i} had every clause dropped as undecidable."
                    });
                }
            }
        }

        return issues;
    }

    private static bool IsAllDropped(CheckConstraintState? check)
    {
        // Flags a check only when its root is gone and at least one diagnostic was recorded; a
        // null check, or a null root without diagnostics, is not reported.
        return check is { Root: null } && (check.Diagnostics?.Count ?? 0) > 0;
    }

    private static UnsatisfiedConstraintIssue? EvaluateMustIncludeAgainstCheck(TestbedTableState table, ColumnState col)
    {
        // Nothing to compare without must_include values or a surviving CHECK root.
        if (col.MustInclude is not { Count: > 0 } || col.Check?.Root is not { } check)
        {
            return null;
        }

        var hasUnknown = false;
        var hasViolated = false;
        var evaluator = new CheckEvaluator();

        // Every value is evaluated with no early exit, and a violation outranks an undecidable
        // result. If one value gives Violated and another Undecidable, only
        // must_include_violates_check is reported.
        foreach (var value in col.MustInclude)
        {
            var result = evaluator.Evaluate(check, col.Name, col, value);
            if (result == CheckEvalResult.Undecidable)
            {
                hasUnknown = true;
            }
            else if (result == CheckEvalResult.Violated)
            {
                hasViolated = true;
            }
        }

        if (hasViolated)
        {
            return Unsat(table, col.Name,
                "must_include_violates_check",
                "A must_include value violates the column CHECK predicate.");
        }

        if (hasUnknown)
        {
            return Unsat(table, col.Name,
                "check_not_evaluable",
                "CHECK predicate present but not deterministically evaluable for a must_include value.");
        }

        return null;
    }

    /// <summary>
    /// Builds a column-level issue whose id combines the prefix, kind, table object and column
    /// name.
    /// </summary>
    private static UnsatisfiedConstraintIssue Unsat(TestbedTableState table, string column, string kind, string detail)
    {
        return new UnsatisfiedConstraintIssue
        {
            Id = IssueId.Compose(IdPrefix, kind, table.Object, column),
            Object = table.Object,
            Table = table.Object,
            Column = column,
            Kind = kind,
            Detail = detail
        };
    }
}
