// Added: AnsisEmit of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsEmit of 103_MiberiaCalScriptAst.
#pragma warning disable 1591

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using InnerStatements = Zenletia.Common.AST.Sequence<SnowFlake.Common.Script.Ast.IScriptStat>;

namespace Miberia.Ansi.Script.Ast
{
  /// <summary>
  /// Single shared factory for Ansis nodes: the statement factories take nullable flags and
  /// optional sequences and turn them into the Option and Sequence values the internal Create
  /// methods pass to node constructors.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class AnsisEmit : Emit
  {
    /// <summary>
    /// Used when a caller passes null for the semicolon flag; false means no semicolon token is
    /// created.
    /// </summary>
    bool
        emptyStatSemicolonDefaultValue = false,
        statWithTerminationSemicolonDefaultValue = false;
    public AnsisEmptyStat EmptyStat(bool? semicolon = null,
        Comments comments = null)
    {
      // Comments are attached only to the semicolon token, so EmptyStat(null, c) gives an
      // Option.Empty child and c is not kept, while EmptyStat(true, c) gives a Semicolon
      // punctuator that carries c.
      return
          CreateEmptyStat(
              ((semicolon ?? emptyStatSemicolonDefaultValue)? Instance.Punctuator(Miberia.Ansi.Script.Ast.Punctuator.Semicolon, comments) : Option<AnsisPunctuator>.Empty));
    }
    internal AnsisEmptyStat CreateEmptyStat(
        Option<AnsisPunctuator> semicolon)
    {
       // With no semicolon, the node is built through the constructor that takes a default
       // LocationInfo and passes it on as a non-error node; with a semicolon, the plain
       // constructor is used.
       if (!semicolon.HasValue)
       {
         LocationInfo locationInfo = default(LocationInfo);
         return new AnsisEmptyStat(semicolon, ref locationInfo);
       }
      return new AnsisEmptyStat(semicolon);
    }
    public AnsisStatWithTermination StatWithTermination(IScriptTopLevelElement stat,
        bool? semicolon = null,
        Comments comments = null)
    {
      // Follows the same semicolon and comment rule as EmptyStat; stat is passed on unchanged.
      return
          CreateStatWithTermination(stat,
              ((semicolon ?? statWithTerminationSemicolonDefaultValue)? Instance.Punctuator(Miberia.Ansi.Script.Ast.Punctuator.Semicolon, comments) : Option<AnsisPunctuator>.Empty));
    }
    internal AnsisStatWithTermination CreateStatWithTermination(IScriptTopLevelElement stat,
        Option<AnsisPunctuator> semicolon)
    {
      return new AnsisStatWithTermination(stat,
          semicolon);
    }
    public AnsisUnit Unit(InnerStatements stats = null)
    {
      // Null becomes InnerStatements.Empty, so CreateUnit never reads IsEmpty on null.
      return CreateUnit(stats is null? InnerStatements.Empty : stats);
    }
    internal AnsisUnit CreateUnit(InnerStatements stats)
    {
       // Same pattern as CreateEmptyStat: a unit with no statements gets a default LocationInfo.
       if (stats.IsEmpty)
       {
         LocationInfo locationInfo = default(LocationInfo);
         return new AnsisUnit(stats, ref locationInfo);
       }
      return new AnsisUnit(stats);
    }
    public AnsisComma Comma(Comments comments = null)
    {
      // Every token factory below attaches metadata for AnsisLanguageServices.Instance along with
      // the given comments.
      return new AnsisComma(ref CreateEmitMetadata(AnsisLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public AnsisIdent Ident(string text, Comments comments = null)
    {
      return new AnsisIdent(text, ref CreateEmitMetadata(AnsisLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public AnsisKeyword Keyword(Keyword kind, Comments comments = null)
    {
      return new AnsisKeyword(kind, ref CreateEmitMetadata(AnsisLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public AnsisLiteral Literal(string text, LiteralKind kind, Comments comments = null)
    {
      return new AnsisLiteral(text, kind, ref CreateEmitMetadata(AnsisLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public AnsisOperator Operator(Operator kind, Comments comments = null)
    {
      return new AnsisOperator(kind, ref CreateEmitMetadata(AnsisLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public AnsisPunctuator Punctuator(Punctuator kind, Comments comments = null)
    {
      // EmptyStat and StatWithTermination build their semicolon through this method on Instance.
      return new AnsisPunctuator(kind, ref CreateEmitMetadata(AnsisLanguageServices.Instance, comments, out EmitMetadata metadata));
    }

    /// <summary>
    /// The constructor is private, so Instance is the only AnsisEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private AnsisEmit() { }
    /// <summary>
    /// AnsisEmptyStat's Copy and Replace call CreateEmptyStat through this field, and the implicit
    /// Keyword conversion on AnsisKeyword calls Keyword through it.
    /// </summary>
    public static readonly AnsisEmit Instance = new AnsisEmit();
  }
}
