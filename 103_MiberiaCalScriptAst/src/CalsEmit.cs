/*
 * Builds syntax nodes for the script language through one shared instance, since the constructor
 * is private and callers go through Instance. Public methods take optional semicolon flags,
 * statement sequences and comments, fill in defaults, and hand off to internal Create methods that
 * pick a node constructor. Token factories (comma, identifier, keyword, literal, operator,
 * punctuator) pass CalsLanguageServices.Instance and the comments to CreateEmitMetadata and give
 * the result by reference to the token's constructor. Statement builders reuse Instance.Punctuator
 * to create their optional semicolon.
 */
#pragma warning disable 1591

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using InnerStatements = Zenletia.Common.AST.Sequence<SnowFlake.Common.Script.Ast.IScriptStat>;

namespace Miberia.Cal.Script.Ast
{
  [ExcludeFromCodeCoverage]
  public class CalsEmit : Emit
  {
    /// <summary>
    /// Both default to false, so EmptyStat and StatWithTermination called without a semicolon
    /// argument build nodes with no semicolon; an explicit true or false always overrides these
    /// values.
    /// </summary>
    bool
        emptyStatSemicolonDefaultValue = false,
        statWithTerminationSemicolonDefaultValue = false;
    public CalsEmptyStat EmptyStat(bool? semicolon = null,
        Comments comments = null)
    {
      // EmptyStat(true, c) builds a Semicolon punctuator that carries comments c, while
      // EmptyStat() or EmptyStat(false, c) passes Option.Empty, and the comments are dropped
      // because they only attach to the punctuator.
      return
          CreateEmptyStat(
              ((semicolon ?? emptyStatSemicolonDefaultValue)? Instance.Punctuator(Miberia.Cal.Script.Ast.Punctuator.Semicolon, comments) : Option<CalsPunctuator>.Empty));
    }
    internal CalsEmptyStat CreateEmptyStat(
        Option<CalsPunctuator> semicolon)
    {
       // A node with no semicolon gets a default LocationInfo passed by ref, while a node with a
       // semicolon uses the constructor overload that takes no location.
       if (!semicolon.HasValue)
       {
         LocationInfo locationInfo = default(LocationInfo);
         return new CalsEmptyStat(semicolon, ref locationInfo);
       }
      return new CalsEmptyStat(semicolon);
    }
    public CalsStatWithTermination StatWithTermination(IScriptTopLevelElement stat,
        bool? semicolon = null,
        Comments comments = null)
    {
      // Same rule as EmptyStat: comments attach only to the semicolon, so with no semicolon they
      // are dropped and stat is passed on unchanged.
      return
          CreateStatWithTermination(stat,
              ((semicolon ?? statWithTerminationSemicolonDefaultValue)? Instance.Punctuator(Miberia.Cal.Script.Ast.Punctuator.Semicolon, comments) : Option<CalsPunctuator>.Empty));
    }
    internal CalsStatWithTermination CreateStatWithTermination(IScriptTopLevelElement stat,
        Option<CalsPunctuator> semicolon)
    {
      return new CalsStatWithTermination(stat,
          semicolon);
    }
    public CalsUnit Unit(InnerStatements stats = null)
    {
      // A null argument becomes InnerStatements.Empty, so CreateUnit always receives a sequence it
      // can query with IsEmpty.
      return CreateUnit(stats is null? InnerStatements.Empty : stats);
    }
    internal CalsUnit CreateUnit(InnerStatements stats)
    {
       // Like an empty statement without a semicolon, an empty unit is built with a default
       // LocationInfo passed by ref.
       if (stats.IsEmpty)
       {
         LocationInfo locationInfo = default(LocationInfo);
         return new CalsUnit(stats, ref locationInfo);
       }
      return new CalsUnit(stats);
    }
    public Comments Comments(Sequence<IComment> above = null,
        Sequence<IComment> left = null, Sequence<IComment> right = null,
        Sequence<IComment> below = null)
    {
      // Starts from the default Comments value and adds the four position sequences, which may
      // each be null as passed.
      return
          default(Comments).Add(above, left, right, below);
    }

    public Comments Comments(string atomText,
        Sequence<IComment> above = null, Sequence<IComment> left = null,
        Sequence<IComment> right = null, Sequence<IComment> below = null)
    {
      return default(Comments).Add(atomText, above, left, right, below);
    }
    public CalsComma Comma(Comments comments = null)
    {
      // The result of CreateEmitMetadata, which holds the language services and comments, is
      // passed by reference into the token's constructor; the same pattern repeats in each token
      // factory below.
      return new CalsComma(ref CreateEmitMetadata(CalsLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public CalsIdent Ident(string text, Comments comments = null)
    {
      return new CalsIdent(text, ref CreateEmitMetadata(CalsLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public CalsKeyword Keyword(Keyword kind, Comments comments = null)
    {
      return new CalsKeyword(kind, ref CreateEmitMetadata(CalsLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public CalsLiteral Literal(string text, LiteralKind kind, Comments comments = null)
    {
      return new CalsLiteral(text, kind, ref CreateEmitMetadata(CalsLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public CalsOperator Operator(Operator kind, Comments comments = null)
    {
      return new CalsOperator(kind, ref CreateEmitMetadata(CalsLanguageServices.Instance, comments, out EmitMetadata metadata));
    }
    public CalsPunctuator Punctuator(Punctuator kind, Comments comments = null)
    {
      return new CalsPunctuator(kind, ref CreateEmitMetadata(CalsLanguageServices.Instance, comments, out EmitMetadata metadata));
    }

    [ExcludeFromCodeCoverage]
    private CalsEmit() { }
    /// <summary>
    /// The single instance used by all callers, and by EmptyStat and StatWithTermination to build
    /// their semicolons.
    /// </summary>
    public static readonly CalsEmit Instance = new CalsEmit();
  }
}
