using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Zenletia.Common.AST;
using Miberia.SnowFlake.Script.Ast;
using Snowflake.SnowConvert.Testing.Coverage.History;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment;

/// <summary>
/// A Snowflake statement split by <see cref="SnowflakeSqlScanner"/>, projected into its
/// <see cref="StatementType"/> (the scanner's kind) plus the <see cref="Identifiers"/> it references.<br/>
/// <see cref="Key"/> is the structural key (kind plus the ordered identifier set), <see cref="CanonicalKey"/>
/// is the kind plus the SHA-256 of the canonical signature of the statement's node, and <see cref="ExactKey"/>
/// is the SHA-256 of the exactly re-emitted statement text (null when the statement carries a syntax error).
/// </summary>
internal sealed record StatementFingerprint(
    string StatementType,
    HashSet<string> Identifiers,
    string Key,
    string? CanonicalKey,
    string Text
)
{
    /// <summary>
    /// Set by From only when the statement span has no parse errors, so two statements with syntax
    /// errors never share an exact key; it stays null when the record is built directly.
    /// </summary>
    public string? ExactKey { get; init; }

    /// <summary>
    /// The <c>ALTER TABLE … ADD …</c> parts this statement expands into (<see cref="AlterAddExpansion"/>);
    /// <see langword="null"/> unless the statement is a <c>DDL_ALTER_TABLE</c>.
    /// </summary>
    public IReadOnlyList<string>? AlterAddParts { get; init; }

    /// <summary>
    /// Build from a scanned statement: scanner-computed kind plus the identifiers the statement
    /// references, the structural key, the exact key and (when <paramref name="withCanonicalKey"/>) the
    /// canonical key.
    /// </summary>
    public static StatementFingerprint From(
        SnowflakeSqlScanner.ScannedStatement stmt,
        bool withCanonicalKey
    )
    {
        // The same identifier set goes into the record and into the structural key, so the Key
        // always matches Identifiers.
        var identifiers = IdentifierExtractor.Extract(stmt.Node);
        // The canonical key is optional because computing the signature costs a full walk of the
        // node; target statements skip it and compute it later on demand.
        return new(
            stmt.Kind,
            identifiers,
            ComputeKey(stmt.Kind, identifiers),
            withCanonicalKey ? ComputeCanonicalKey(stmt.Kind, stmt.Node) : null,
            stmt.Text
        )
        {
            ExactKey = ParseErrors.Within(stmt.SpanNode)
                ? null
                : Convert.ToHexString(
                    SHA256.HashData(
                        Encoding.UTF8.GetBytes(CanonicalSignature.ComputeExact(stmt.SpanNode))
                    )
                ),
            AlterAddParts = stmt.Kind == "DDL_ALTER_TABLE"
                ? AlterAddExpansion.Parts(stmt.Node)
                : null
        };
    }

    /// <summary>
    /// The structural key: scanner-computed kind plus the ordinally sorted identifier set.
    /// </summary>
    public static string ComputeKey(string statementType, HashSet<string> identifiers) =>
        statementType + ":" + string.Join(",", identifiers.OrderBy(x => x, StringComparer.Ordinal));

    /// <summary>
    /// The canonical key: scanner-computed kind plus SHA-256 of <see cref="CanonicalSignature.Compute"/>.
    /// </summary>
    public static string ComputeCanonicalKey(string statementType, ICompound node) =>
        KeyFromSignature(statementType, CanonicalSignature.Compute(node));

    /// <summary>
    /// Builds a key from a kind and an already computed signature: the kind plus the SHA-256 of the signature.
    /// </summary>
    public static string KeyFromSignature(string statementType, string canonicalSignature) =>
        statementType + ":" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(canonicalSignature)));
}
