using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Common.Collections;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment
{
  /// <summary>
  /// Receives every value that reaches a shell-variable site.
  /// </summary>
  public interface IParameterizedReferenceCollector
  {
    /// <summary>Receives one value referenced at a site in the named file.</summary>
    /// <param name="scriptFilePath">The file that references the value.</param>
    /// <param name="site">The shell-variable reference.</param>
    void Accept(string scriptFilePath, ShellVariableSite site);
  }

  /// <summary>
  /// Recovers the full name of a shell variable site.
  /// </summary>
  public interface IQualifiedNameSegmentRefiner
  {
    /// <summary>Returns the site whose value is the complete shell identifier.</summary>
    /// <param name="raw">The ShellVariable site.</param>
    /// <param name="parents">The parse tree above the site.</param>
    ShellVariableSite Refine(ShellVariableSite raw, ArrayList<Compound>.Array parents);
  }

  /// <summary>The receiver of shell-variable references found in scripts.</summary>
  public interface IScriptBindingCollector : Miberia.Snow.Assessment.IAssessmentComponent
  {
    /// <summary>Receives one parameterized reference extracted from a script.</summary>
    /// <param name="script">The script file the reference appears in.</param>
    /// <param name="site">The shell-variable reference site.</param>
    void Accept(Miberia.Snow.Assessment.ScriptItem script, ShellVariableSite site);
  }
}
