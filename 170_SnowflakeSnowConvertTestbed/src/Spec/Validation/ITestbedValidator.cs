/*
 * Validates a workspace asynchronously in one of three ways: the whole workspace into a report,
 * one object request into a scoped result, or each of several requests into a batch. All three
 * return a Result and accept an optional cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

public interface ITestbedValidator
{
    Task<Result<ValidationReport>> ValidateAsync(string workspace, CancellationToken cancellationToken = default);

    Task<Result<ScopedValidation>> ValidateScopedAsync(string workspace, string objectRequest, CancellationToken cancellationToken = default);

    Task<Result<ScopedValidationBatch>> ValidateEachAsync(string workspace, IReadOnlyCollection<string> objectRequests, CancellationToken cancellationToken = default);
}
