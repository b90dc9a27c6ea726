/*
 * Pairs an ordering number and a name regex with a parameter kind.
 */
using System.Text.RegularExpressions;

namespace Miberia.Snow.Assessment.Testbed;

public sealed record ParameterKindRule(int Order, Regex NamePattern, string ParamKind) : IParameterKindRule;
