/*
 * Retries an async action with doubling delays until it succeeds or the attempts run out, then
 * returns the fallback value.
 */
using System;
using System.Threading.Tasks;

namespace Snowflake.SnowConvertDesktop.Utils;

public static class ErrorManagement {
    public static async Task<T> Retry<T>(
        Func<Task<(bool actionSucceeded, T result)>> action,
        T valueAfterFailedRetries,
        int maxTimes = 3,
        int minTimeBeforeRetry = 1_000,
        Predicate<T>? assertion = null
    ) {
        // With the defaults, the action runs at most 3 times, waiting 1000, 2000 and then 4000 ms
        // after each failure; the final call with 0 returns the fallback.
        if (maxTimes == 0) return valueAfterFailedRetries;
        try {
            var (actionSucceeded, result) = await action();
            if (!actionSucceeded || (assertion != null && !assertion(result)))
                throw new Exception("Action did not succeed, a retry is needed.");
            return result;
        } catch (Exception) {
            await Task.Delay(minTimeBeforeRetry);
            return await Retry(action, valueAfterFailedRetries, maxTimes - 1, minTimeBeforeRetry * 2, assertion);
        }
    }

    /// <summary>
    /// In the bool form, a false result counts as a failure, and false is also the fallback value.
    /// </summary>
    public static Task<bool> Retry(
        Func<Task<bool>> action,
        int maxTimes = 3,
        int minTimeBeforeRetry = 1_000
    ) => Retry(
        async () => {
            var result = await action();
            return (result, result);
        },
        false,
        maxTimes,
        minTimeBeforeRetry,
        result => result == true
    );
}
