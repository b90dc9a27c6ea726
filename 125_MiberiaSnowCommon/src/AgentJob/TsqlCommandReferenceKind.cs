/*
 * What a T-SQL command references: Procedure, the zero default, or Table.
 */
namespace Miberia.Snow.Common.AgentJob;

public enum TsqlCommandReferenceKind
{
    Procedure = 0,
    Table = 1,
}
