/*
 * Holds contract names whose targets vary in spelling ("SqlSnow", "Python", "Javascript"), and two
 * source sides read "Script" instead of T12, so none of them can be built by joining a common
 * prefix.
 */
namespace Miberia.Snow.Constants.T12;

public static class T12ContractNames
{
    public const string T12ToSnow = "T12->SqlSnow";
    public const string T12ToPython = "Script->Python";
    public const string T12ToJs = "T12->Javascript";
    public const string ReplaceLocalVariables = "ReplaceLocalVariables";
    /// <summary>
    /// These values carry a "Contract" suffix that their member names lack.
    /// </summary>
    public const string RecursiveView = "RecursiveViewContract";
    public const string AliasReference = "AliasReferenceContract";
    public const string VisitPotentialAliasReference = "VisitPotentialAliasReference";
    public const string ScriptsToSnow = "Script->Snow";
}
