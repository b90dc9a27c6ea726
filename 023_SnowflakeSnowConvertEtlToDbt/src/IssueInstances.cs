// Written from its caller (no file of the first commit holds it): SsisControlFlowConverter hands the member to
// AddIssueCommentToSqlNode as its (issueName, arguments) tuple and its issueName to RegisterEwi.
using System;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt;

public static class IssueInstances
{
    // The OnPreExecute procedure's name was sanitized for Snowflake.
    public static readonly (IssueName issueName, object[] arguments) SsisNameSanitizedWarning =
        (IssueName.ProcedureNameSanitizedForSnowflake, Array.Empty<object>());
}
