/*
 * Builds a YAML string, with a separate argument-free Write.
 */
namespace Miberia.Snow.Common.Interfaces;

public interface IBindableDatabaseYamlWriter
{
    void Write();
    string BuildYaml();
}
