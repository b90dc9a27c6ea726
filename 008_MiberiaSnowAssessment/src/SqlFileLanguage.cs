/*
 * Describes SQL source files and recognises the .sql, .dml and .ddl extensions regardless of
 * letter case.
 */
using System.Collections.Immutable;

namespace Miberia.Snow.Assessment;

public class SqlFileLanguage : FileLanguage
{
	public override FileExtensions Kind => FileExtensions.Sql;

	public override ImmutableHashSet<string> Extensions => ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, ".sql", ".dml", ".ddl");

	public override string SearchPattern => "*.**l";
}
