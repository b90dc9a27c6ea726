/*
 * Holds the five property matchers for an OraInsertIntoBody pattern. Into, Alias, InsertBody and
 * ErrorLogging use OptionMatchers, and InsertionTarget uses a general IMatcher. The constructor
 * stores the arguments as given.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  { 
    public partial class OraInsertIntoBodyMatcher : BaseTypeMatcher
    {
      private OptionMatcher IntoPropMatcher = null;
      /// <summary>
      /// InsertionTarget uses a plain IMatcher, so unlike the other four properties it has no
      /// Specified flag to express absence.
      /// </summary>
      private IMatcher InsertionTargetPropMatcher = null;
      private OptionMatcher AliasPropMatcher = null;
      private OptionMatcher InsertBodyPropMatcher = null;
      private OptionMatcher ErrorLoggingPropMatcher = null;
      public OraInsertIntoBodyMatcher(OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher AliasPropMatcher, OptionMatcher InsertBodyPropMatcher, OptionMatcher ErrorLoggingPropMatcher)
      {
        this.IntoPropMatcher = IntoPropMatcher;
        this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;
        this.AliasPropMatcher = AliasPropMatcher;
        this.InsertBodyPropMatcher = InsertBodyPropMatcher;
        this.ErrorLoggingPropMatcher = ErrorLoggingPropMatcher;
      }
    }
  }
}
