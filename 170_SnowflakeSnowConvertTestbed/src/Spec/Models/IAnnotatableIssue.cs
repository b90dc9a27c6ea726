/*
 * An issue with a kind, id, severity and remediation. The generic form returns a value of its own
 * type that carries the given severity and remediation.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public interface IAnnotatableIssue
{
    string Kind { get; }

    string Id { get; }

    string Severity { get; }

    Remediation Remediation { get; }
}

public interface IAnnotatableIssue<TSelf> : IAnnotatableIssue
    where TSelf : IAnnotatableIssue<TSelf>
{
    TSelf WithAnnotation(string severity, Remediation remediation);
}
