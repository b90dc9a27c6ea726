/*
 * Adds factory, serialization, copying and rewriting support for the DO statement node.
 * NodeFactory makes error nodes and builders for the Factory property. Serializer writes the four
 * children in slot order and reads them back in the same order. Copy and Replace both rebuild the
 * node through PgEmit.CreateDoStatement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using CommonSqlAst = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast;

partial class PgDoStatement
{
  #region Builder

  /// <summary>
  /// Instance returned by the Factory property.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<PgDoStatement, Builder>
  {
    protected override PgDoStatement CreateErrorNode(ref LocationInfo location)
    {
      return new PgDoStatement(ref location);
    }

    protected override PgDoStatement CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new PgDoStatement(text);
    }

    public override Builder CreateBuilder(PgDoStatement node)
    {
      return new Builder(node);
    }
  }

  #endregion

  #region  Serializer
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<PgDoStatement>
  {
    public override long Key { get { return PgDoStatement.uniqueKey; } }

    /// <summary>
    /// The write order must match the read order in CreateObject.
    /// </summary>
    protected override void WriteChildren(PgDoStatement node, SerializerContext ctx)
    {
      ctx.Write(node.Do);
      node.LanguageClause1.Serialize(ctx);
      ctx.Write(node.RoutineBodyOptions);
      node.LanguageClause2.Serialize(ctx);
    }

    protected override PgDoStatement CreateObject(SerializerContext ctx)
    {
      // The filler overload is used, so deserialized members skip the null check.
      return new PgDoStatement(
        (SqlKeyword)ctx.Read(),
        Option<SqlLanguageClause>.Read(ctx),
        (SqlRoutineBodyOptions)ctx.Read(),
        Option<SqlLanguageClause>.Read(ctx),
        0
        );
    }
  }
  #endregion

  #region PgEmit Methods

#pragma warning disable CS0108
  /// <summary>
  /// A null argument keeps this node's value, and Do always comes from this node; TrackCopy then
  /// links the new node to the token source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public PgDoStatement Copy(
    Option<SqlLanguageClause>? languageClause1 = null,
    SqlRoutineBodyOptions routineBodyOptions = null,
    Option<SqlLanguageClause>? languageClause2 = null,
    ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var compound = PgEmit.Instance.CreateDoStatement(
      this.Do,
      languageClause1 ?? this.LanguageClause1,
      routineBodyOptions ?? this.RoutineBodyOptions,
      languageClause2 ?? this.LanguageClause2 );
    TrackCopy(compound, trackerTokenSource);
    return compound;
  }
#pragma warning restore CS0108

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Unlike Copy, every child including Do passes through ctx.Apply, so a replacer can swap the
    // keyword as well.
    return PgEmit.Instance.CreateDoStatement(
      ctx.Apply(Do),
      ctx.Apply(LanguageClause1),
      ctx.Apply(RoutineBodyOptions),
      ctx.Apply(LanguageClause2));
  }
  #endregion

  #region Language Services
  [ExcludeFromCodeCoverage]
  public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
  #endregion
}
