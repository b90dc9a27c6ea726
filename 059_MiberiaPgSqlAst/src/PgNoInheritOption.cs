/*
 * Represents an immutable syntax node made of two keyword children, No followed by Inherit, and
 * nothing else. Internal constructors null-check both children, while the protected constructors
 * and the serializer assign them unchecked, and error constructors start from a location or raw
 * text. GetSlot, the serializer pair and Replace all use the order No then Inherit. Because the
 * builder has no editable members, building yields either a copy of the origin or a fresh node
 * from PgEmit carrying only the builder's comments.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
public class PgNoInheritOption: PgCompound, IPgAst
{
  public readonly SqlKeyword No;
  public readonly PgKeyword Inherit;
  
  public const string NodeName = "NoInheritOption";
  #region Constructors
  
  internal PgNoInheritOption(SqlKeyword no, PgKeyword inherit)
    : this(MemberValidation (no, inherit) ? no : null, inherit, 0) {}
  
  static bool MemberValidation(SqlKeyword no, PgKeyword inherit)
  {
    // Only the first null is reported: with both children null, the exception names "No".
    var param = no == null ? "No"
              : inherit == null ? "Inherit"
              : null;
    if (param != null)
    {
      throw new ArgumentNullException (param, "PgNoInheritOption must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// The unused int parameter separates this unchecked overload from the validating one; the
  /// serializer passes 0.
  /// </summary>
  protected PgNoInheritOption(SqlKeyword no, PgKeyword inherit, int __filler)
    : base(0)
  {
    No = no;
    Inherit = inherit;
  }
  
  internal PgNoInheritOption(SqlKeyword no, PgKeyword inherit, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(no, inherit) ? no : null, inherit) {}

  protected PgNoInheritOption(ref LocationInfo locationInfo, SqlKeyword no, PgKeyword inherit)
    : base(ref locationInfo, false)
  {
    No = no;
    Inherit = inherit;
  }

  /// <summary>
  /// The caller decides the error flag here, whereas the other location-based constructors pass
  /// false when children are given and true when they are not.
  /// </summary>
  protected PgNoInheritOption(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  protected internal PgNoInheritOption(Sequence<PlainAtom> text)
    : base(text)
  {
  }

  protected internal PgNoInheritOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  protected PgNoInheritOption(PlainAtom node)
    : base(node)
  {
  }
  #endregion

  #region InternalAPI

  protected override int AstType => PgConstants.NoInheritOption;

  /// <summary>
  /// Index 0 yields No and 1 yields Inherit; anything else throws, matching SlotCount of 2.
  /// </summary>
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0:
        return slot.Fill(No);
      case 1:
        return slot.Fill(Inherit);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  protected override int SlotCount => 2;
  #endregion

  #region Factory

  private class NodeFactory : Factory<PgNoInheritOption, Builder>
  {
    protected override PgNoInheritOption CreateErrorNode(ref LocationInfo location)
    {
      return new PgNoInheritOption(ref location);
    }

    protected override PgNoInheritOption CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new PgNoInheritOption(text);
    }

    public override Builder CreateBuilder(PgNoInheritOption node)
    {
      return new Builder(node);
    }
  }

  public static Factory<PgNoInheritOption, Builder> Factory =>
    factory ?? (factory = new NodeFactory());
  
  static NodeFactory factory;
  
  #endregion

  #region Copy
  
  /// <summary>
  /// Takes no child replacements, so the copy always carries the same No and Inherit; TrackCopy
  /// links it to the optional tracker source.
  /// </summary>
  public PgNoInheritOption Copy(
    ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var node = PgEmit.Instance.CreateNoInheritOption(
      No,
      Inherit);
    
    TrackCopy(node, trackerTokenSource);
    
    return node;
  }
  
  /// <summary>
  /// Both keywords pass through ctx.Apply and a new node is built from the results, leaving this
  /// one untouched.
  /// </summary>
  protected override Compound Replace(ReplacerContext ctx)
  {
    return PgEmit.Instance.CreateNoInheritOption(
      ctx.Apply(No),
      ctx.Apply(Inherit));
  }
  #endregion

  #region Serializer
  private const long uniqueKey = 639276723731726270L;

  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<PgNoInheritOption>
  {
    public override long Key => uniqueKey;

    protected override void WriteChildren(PgNoInheritOption node, SerializerContext ctx)
    {
      ctx.Write(node.No);
      ctx.Write(node.Inherit);
    }

    /// <summary>
    /// Reads the keywords in the order WriteChildren wrote them and skips validation through the
    /// unchecked constructor.
    /// </summary>
    protected override PgNoInheritOption CreateObject(SerializerContext ctx)
    {
      return new PgNoInheritOption(
        (SqlKeyword)ctx.Read(),
        (PgKeyword)ctx.Read(),
        0);
    }
  }
  #endregion

  #region Builder

  public class Builder: CompoundBuilder<PgNoInheritOption>
  {
    /// <summary>
    /// The builder keeps no member state; the origin only decides whether BuildImpl copies or
    /// creates.
    /// </summary>
    public Builder(PgNoInheritOption origin = null): base(origin)
    {
    }

    public override int TypeId => PgConstants.NoInheritOption;

    protected override PgNoInheritOption BuildImpl()
    {
      if (Origin != null)
      {
        return Origin.Copy(CopyTrackerToken);
      }

      try
      {
        // Without an origin, PgEmit receives only the comments, and an ArgumentNullException it
        // throws is converted by GetMissingMemberException.
        return PgEmit.Instance.NoInheritOption(
          Comments);
      }
      catch (ArgumentNullException ex)
      {
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
}
