/*
 * Serializable value holding a code processor's name, version and assembly name.
 */
namespace Miberia.Common.Contracts.CodeProcessor;
using System;

[Serializable]
public struct CodeProcessorDescriptor
{
    public string Name { get; set; }
    public string Version { get; set; }
    public string AssemblyName { get; set; }
}
