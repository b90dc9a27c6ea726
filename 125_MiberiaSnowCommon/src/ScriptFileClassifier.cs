/*
 * Exports ScriptFileNaming.IsScriptFile as a service: it is true only for paths ending in
 * ".script.sql", ignoring case.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common
{
  [Export(typeof(IScriptFileClassifier))]
  public class ScriptFileClassifier : IScriptFileClassifier
  {
    public bool IsScriptFile(string path) => ScriptFileNaming.IsScriptFile(path);
  }
}
