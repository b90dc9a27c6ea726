/*
 * Immutable record pairing child columns with a parent table's columns, optionally naming the
 * constraint.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedForeignKey(
    IEnumerable<string> ChildColumns,
    string ParentTable,
    IEnumerable<string> ParentColumns,
    string? ConstraintName = null);
