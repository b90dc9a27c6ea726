/*
 * Record tying a label to an index, a column and a row action.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptWorkbookLabelRow(
    string Label,
    int Index,
    string Column,
    TestbedScriptRowAction Action);
