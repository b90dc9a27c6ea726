using Zenletia.Common.AST;

namespace Snowflake.Etl.AST;

/// <summary>
/// A node of an ETL package AST (SSIS DTSX 037, Informatica PowerCenter 150): the mining interfaces
/// of Snowflake.Etl.AST.Mining describe such nodes, and the ETL assessment visitors (023) walk them.
/// </summary>
public interface IEtlCompound : ICompound
{
}
