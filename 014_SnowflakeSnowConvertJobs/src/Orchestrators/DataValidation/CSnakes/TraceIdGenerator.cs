using System;
using System.Diagnostics;
using System.Security.Cryptography;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;

/// <summary>
/// Mints the per-invocation trace ID that links a user-reported error code
/// to the logs of that data validation run.
/// </summary>
public static class TraceIdGenerator
{
    /// <summary>
    /// This alphabet omits I, L, O and U; its 32 characters map one-to-one onto 5-bit values.
    /// </summary>
    private const string CrockfordAlphabet = "0123456789ABCDEFGHJKMNPQRSTVWXYZ";

    /// <summary>
    /// Returns the trace ID to thread through a run's <c>ValidationConfig</c>.
    ///
    /// When an Activity is current, its trace ID is reused. Otherwise a fresh
    /// 128-bit ID is minted as a ULID (Crockford base32, time-ordered).
    /// </summary>
    public static string Create()
    {
        // Reusing the ambient trace ID lets the error code join distributed traces; a default,
        // all-zero ID means there is no usable current trace.
        ActivityTraceId activityTraceId = Activity.Current?.TraceId ?? default;
        if (activityTraceId != default)
        {
            return activityTraceId.ToHexString();
        }

        return MintUlid();
    }

    private static string MintUlid()
    {
        long unixTimeMilliseconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        // Ten random bytes give the 80 bits of entropy in the layout described below.
        Span<byte> randomBytes = stackalloc byte[10];
        RandomNumberGenerator.Fill(randomBytes);

        // ULID layout: 48 bits of Unix time (ms) followed by 80 bits of entropy, encoded
        // as 26 Crockford base32 characters. ToUnixTimeMilliseconds() is never negative,
        // so the time component fits in 48 bits.
        Span<char> chars = stackalloc char[26];
        ulong timeBits = (ulong)unixTimeMilliseconds;
        // Ten characters hold 50 bits, so the top two bits of the first character are always zero
        // for a 48-bit time.
        for (int i = 9; i >= 0; i--)
        {
            chars[i] = CrockfordAlphabet[(int)(timeBits & 0x1F)];
            timeBits >>= 5;
        }

        ulong entropyHigh = 0;
        for (int i = 0; i < 5; i++)
        {
            // The entropy splits into two 40-bit halves, each encoded as exactly 8 characters,
            // since 8 × 5 = 40.
            entropyHigh = (entropyHigh << 8) | randomBytes[i];
        }

        ulong entropyLow = 0;
        for (int i = 5; i < 10; i++)
        {
            entropyLow = (entropyLow << 8) | randomBytes[i];
        }

        // Characters are filled from the right, so the least significant 5 bits land last, keeping
        // lexical order equal to numeric order.
        for (int i = 17; i >= 10; i--)
        {
            chars[i] = CrockfordAlphabet[(int)(entropyHigh & 0x1F)];
            entropyHigh >>= 5;
        }

        for (int i = 25; i >= 18; i--)
        {
            chars[i] = CrockfordAlphabet[(int)(entropyLow & 0x1F)];
            entropyLow >>= 5;
        }

        return new string(chars);
    }
}
