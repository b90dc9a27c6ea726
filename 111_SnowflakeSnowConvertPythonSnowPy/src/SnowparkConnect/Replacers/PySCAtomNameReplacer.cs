/*
 * Registers a SnowparkConnect AST delegate that applies the default EWI replacement to atom-name
 * nodes.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers;

[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class PySCAtomNameReplacer : PySCDefaultEwiReplacer<PyAtomName>
{
}
