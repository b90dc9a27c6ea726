/*
 * Defines a callback that reports a named issue against a SQL compound.
 */
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public delegate SqlCompound EtlIssueReporter(
    SqlCompound compound,
    Miberia.Snow.Issues.IssueName issueName,
    params object[] args);
