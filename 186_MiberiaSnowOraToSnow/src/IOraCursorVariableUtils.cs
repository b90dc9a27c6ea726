/*
 * Declares a method that returns a name with a result-set suffix appended.
 */
namespace Miberia.Snow.OraToSnow;

public interface IOraCursorVariableUtils
{
	string AddResultsetSuffix(string originalName);
}
