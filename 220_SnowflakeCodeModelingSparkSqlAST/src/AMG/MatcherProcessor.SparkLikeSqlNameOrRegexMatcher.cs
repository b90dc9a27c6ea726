using Zenletia.Common.Tools.Matching;

namespace Snowflake.CodeModeling.Spark.Sql.AST.AMG;

/// CodeModeler Sql93 AMG file
public abstract partial class MatcherProcessor
{
  /// <summary>
  /// This is a matcher class.
  /// It compares a ast against a pattern for trees that have
  /// a top node <c>SparkLikeSqlNameOrRegex</c> as root, with 
  /// <c>Like, Name</c> matching <c>_</c>.
  /// </summary>
  public partial class SparkLikeSqlNameOrRegexMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Like uses an option matcher and Name a choice matcher.
    /// </summary>
    private OptionMatcher LikePropMatcher;
    private ChoiceMatcher NamePropMatcher;
    public SparkLikeSqlNameOrRegexMatcher(OptionMatcher LikePropMatcher, ChoiceMatcher NamePropMatcher)
    {
      this.LikePropMatcher = LikePropMatcher;
      this.NamePropMatcher = NamePropMatcher;
    }
  }
}

//
// end of file
