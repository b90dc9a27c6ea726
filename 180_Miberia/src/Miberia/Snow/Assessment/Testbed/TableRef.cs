/*
 * Pairs a table name with the alias used for it.
 */
namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Refs compare equal when both table and alias match.
/// </summary>
public sealed record TableRef(
	string Table,
	string Alias
);
