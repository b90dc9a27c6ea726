/*
 * Record holding the read-only list of names excluded from a subfolder walk.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptSubfolderWalk(
    IReadOnlyList<string> Excluded);
