/*
 * Builds matcher objects for the Netezza-specific syntax nodes, with one virtual method per node
 * kind. Each method wraps the property matchers it receives into the matching MatcherProcessor
 * type and returns it as an IMatcher. Nothing is stored, and every call creates a new matcher. A
 * derived factory can therefore override any single method to supply its own product while callers
 * keep using the same entry points.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Netezza.Sql.Ast.AMG {
  /// <summary>
  /// Factory class to create context specific AST matchers.
  /// It may be overridden by derived languages
  /// to provide more specific products.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class ASTMatcherFactory {
    #region Built-Ins

    public virtual IMatcher CreateNzDataVersionRetentionTimeMatcher(IMatcher DaysPropMatcher) {
      return new MatcherProcessor.NzDataVersionRetentionTimeMatcher(DaysPropMatcher);
    }
    public virtual IMatcher CreateNzDistributeOnMatcher(IMatcher TypePropMatcher) {
      return new MatcherProcessor.NzDistributeOnMatcher(TypePropMatcher);
    }
    /// <summary>
    /// The hash flag arrives as an OptionMatcher rather than a plain IMatcher, while the hash
    /// columns use an ordinary IMatcher; both are forwarded in that order.
    /// </summary>
    public virtual IMatcher CreateNzDistributeOnHashMatcher(OptionMatcher HashPropMatcher, IMatcher HashColumnsPropMatcher) {
      return new MatcherProcessor.NzDistributeOnHashMatcher(HashPropMatcher, HashColumnsPropMatcher);
    }
    /// <summary>
    /// Random distribution has no properties to check, so its matcher takes no arguments, as with
    /// organize-on-none and row security below.
    /// </summary>
    public virtual IMatcher CreateNzDistributeOnRandomMatcher() {
      return new MatcherProcessor.NzDistributeOnRandomMatcher();
    }
    public virtual IMatcher CreateNzExternalTableOnClauseMatcher(IMatcher TableNamePropMatcher) {
      return new MatcherProcessor.NzExternalTableOnClauseMatcher(TableNamePropMatcher);
    }
    /// <summary>
    /// Options are matched as a sequence of SqlNameExprValue items through ISeqMatcher, unlike the
    /// single-property methods around it.
    /// </summary>
    public virtual IMatcher CreateNzExternalTableOptionsMatcher(ISeqMatcher<SqlNameExprValue> OptionsListPropMatcher) {
      return new MatcherProcessor.NzExternalTableOptionsMatcher(OptionsListPropMatcher);
    }
    public virtual IMatcher CreateNzExternalTableSameasMatcher(IMatcher TableNamePropMatcher) {
      return new MatcherProcessor.NzExternalTableSameasMatcher(TableNamePropMatcher);
    }
    public virtual IMatcher CreateNzOrganizeOnMatcher(IMatcher TypePropMatcher) {
      return new MatcherProcessor.NzOrganizeOnMatcher(TypePropMatcher);
    }
    public virtual IMatcher CreateNzOrganizeOnColumnMatcher(IMatcher ColumnNamePropMatcher) {
      return new MatcherProcessor.NzOrganizeOnColumnMatcher(ColumnNamePropMatcher);
    }
    public virtual IMatcher CreateNzOrganizeOnNoneMatcher() {
      return new MatcherProcessor.NzOrganizeOnNoneMatcher();
    }
    public virtual IMatcher CreateNzRowSecurityMatcher() {
      return new MatcherProcessor.NzRowSecurityMatcher();
    }
    public virtual IMatcher CreateNzDoubleDotIdentifierMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
      return new MatcherProcessor.NzDoubleDotIdentifierMatcher(LeftPropMatcher, RightPropMatcher);
    }
    public virtual IMatcher CreateNzSetCatalogStatementMatcher(IMatcher NamePropMatcher) {
      return new MatcherProcessor.NzSetCatalogStatementMatcher(NamePropMatcher);
    }
    /// <summary>
    /// The trailing semicolon is matched through an OptionMatcher, passed after the matcher for the
    /// wrapped statement.
    /// </summary>
    public virtual IMatcher CreateNzStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher) {
      return new MatcherProcessor.NzStatMatcher(StatPropMatcher, SemicolonPropMatcher);
    }
    #endregion
  }
}
