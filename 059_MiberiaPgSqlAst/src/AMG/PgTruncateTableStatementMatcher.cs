/*
 * Holds the property matchers for a PgTruncateTableStatement pattern, one per node property. The
 * constructor takes them in property order and stores them for the class's other members.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;


namespace Miberia.Pg.Sql.Ast.AMG;

abstract public partial class MatcherProcessor : BaseMatcherProcessor
{
  public partial class PgTruncateTableStatementMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// The Table, Only, Lpar and Rpar parts are optional, so each gets an OptionMatcher with its
    /// own Specified flag.
    /// </summary>
    private OptionMatcher TablePropMatcher;
    private OptionMatcher OnlyPropMatcher;
    private OptionMatcher LparPropMatcher;
    /// <summary>
    /// Names and Options are sequences, matched by sequence matchers typed to SqlName and
    /// ISqlTruncateTableOption.
    /// </summary>
    private ISeqMatcher<SqlName> NamesPropMatcher;
    private OptionMatcher RparPropMatcher;
    private ISeqMatcher<ISqlTruncateTableOption> OptionsPropMatcher;

    public PgTruncateTableStatementMatcher(OptionMatcher TablePropMatcher, OptionMatcher OnlyPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlName> NamesPropMatcher, OptionMatcher RparPropMatcher, ISeqMatcher<ISqlTruncateTableOption> OptionsPropMatcher)
    {
      this.TablePropMatcher = TablePropMatcher;
      this.OnlyPropMatcher = OnlyPropMatcher;
      this.LparPropMatcher = LparPropMatcher;
      this.NamesPropMatcher = NamesPropMatcher;
      this.RparPropMatcher = RparPropMatcher;
      this.OptionsPropMatcher = OptionsPropMatcher;
    }
  }
}
