/*
 * Models an ALTER routine statement node holding the ALTER keyword, a routine designator and a
 * sequence of routine characteristics. Its code-unit category comes from the designator unless the
 * statement is out of scope. The statement is out of scope when it is not an error node and any
 * option flags itself out of scope; the category is then the fixed text "OUT OF SCOPE".
 */
using System.Linq;

using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST.Interfaces;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// Represents an ALTER routine statement.
  /// </summary>
  [CategoryAttribute("DDL", true, false), GrammarElementAttribute("ALTER FUNCTION", true, false)]
  public partial class SqlAlterRoutineStatement
    : SqlAlterStatement, ISqlCodeUnit, IScriptTopLevelElement, ISqlReferencingElement, ISqlNamedElement
  {
    public readonly SqlKeyword Alter;
    public readonly SqlRoutineDesignator RoutineDesignator;
    public readonly Sequence<ISqlRoutineCharacteristic> Options;

    public const string NodeName = "AlterRoutineStatement";
    /// <summary>
    /// <para>
    /// Section 8.6, "Syntax Rules" of [ISO-ANSI-DBL97]
    /// </para>
    /// </summary>
    public string CodeUnitCategory
    {
      get
      {
        if (IsOutOfScope())
        {
          return "OUT OF SCOPE";
        }
        return this.RoutineDesignator.CodeUnitCategory;
      }
    }

    public override ElementKind GetElementKind()
    {
      return ElementKind.AlterRoutine;
    }

    private bool IsOutOfScope()
    {
      // Error nodes never count as out of scope. Otherwise one flagged option is enough: with
      // three options where only the second reports IsOutOfScope, the whole statement is out of
      // scope.
      return !IsError && Options.Any(option => option is ISqlOutOfScopeFlagger beOutOfScope && beOutOfScope.IsOutOfScope);
    }
  }
}
