/*
 * A port's name, optional type, size, precision and scale strings, and nullability and key flags.
 */
using Zenletia.Common.AST;

namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningPort : IEtlCompound
{
	string GetMiningPortName();

	string? GetMiningDataType();

	string? GetMiningDeclaredSize();

	string? GetMiningPrecision();

	string? GetMiningScale();

	bool GetMiningNullable();

	bool GetMiningIsPrimaryKey();
}
