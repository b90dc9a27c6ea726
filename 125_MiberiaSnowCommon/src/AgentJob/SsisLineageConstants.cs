/*
 * String constants for the SSIS package node type and the execute relation.
 */
namespace Miberia.Snow.Common.AgentJob;

public static class SsisLineageConstants
{
    public const string SsisPackageType = "SSIS PACKAGE";
    public const string ExecuteRelation = "EXECUTE";
}
