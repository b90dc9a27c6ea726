/*
 * Immutable record for one name test: subject, operator and comparison value.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptNameCondition(
    TestbedScriptNameSubject Subject,
    TestbedScriptNameOperator Operator,
    string Value);
