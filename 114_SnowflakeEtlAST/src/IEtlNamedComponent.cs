/*
 * Declares the one name accessor that named ETL components share.
 */
namespace Snowflake.Etl.AST;

public interface IEtlNamedComponent
{
	string GetName();
}
