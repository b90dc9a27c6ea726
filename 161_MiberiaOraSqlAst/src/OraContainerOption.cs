/*
 * Defines an immutable syntax-tree node with three children (a keyword, an operator and an
 * all-or-current keyword), along with its factory, serializer and builder. Validating constructors
 * reject any null child. Other constructors assign without checks or produce error nodes whose
 * children stay null. GetSlot, the serializer and Replace all visit the children in the same
 * order. The builder exposes only the last child, so it can change that one alone: built from an
 * existing node it copies the other two, and built fresh it hands the last child and the comments
 * to the emitter.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
/// <summary>
/// Represents a AST node for 'Ora Container Option' declaration.
/// </summary>
public class OraContainerOption : OraCompound, ISqlDataControlStatementOption
{
  /// <summary>
  /// Slot 0. It is null only in error nodes or when set through a constructor that skips
  /// validation.
  /// </summary>
  public readonly OraKeyword Container;
  public readonly SqlOperator Equal;
  public readonly OraAllCurrentKeyword AllCurrent;
  public const string NodeName = "ContainerOption";
  /// <summary>
  /// Created on the first read of Factory and cached here.
  /// </summary>
  static OraContainerOption.NodeFactory factory;
  /// <summary>
  /// Serializer Key identifying this node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723779691789L;

  /// <summary>
  /// Validation happens inside the chained call and either throws or returns true, so container
  /// always reaches the filler constructor.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal OraContainerOption(OraKeyword container, SqlOperator equal, OraAllCurrentKeyword allCurrent)
      : this(MemberValidation(container, equal, allCurrent) ? container : null, equal, allCurrent, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static Boolean MemberValidation(OraKeyword container, SqlOperator equal, OraAllCurrentKeyword allCurrent)
  {
    // Reports only the first null in field order. For example, a null Equal together with a null
    // AllCurrent yields an exception naming Equal.
    var member = container == null ? "Container" : equal == null ? "Equal" : allCurrent == null ? "AllCurrent" : null;
    if (member != null)
    {
      throw new ArgumentNullException(member, "OraContainerOption must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// The trailing Int32 is ignored and only separates this unchecked overload from the validating
  /// one. The serializer passes 0 here.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraContainerOption(OraKeyword container, SqlOperator equal, OraAllCurrentKeyword allCurrent, Int32 __filler): base(0)
  {
    this.Container = container;
    this.Equal = equal;
    this.AllCurrent = allCurrent;
  }

  [ExcludeFromCodeCoverage]
  internal OraContainerOption(OraKeyword container, SqlOperator equal, OraAllCurrentKeyword allCurrent, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(container, equal, allCurrent) ? container : null, equal, allCurrent)
  {
  }

  /// <summary>
  /// Unchecked assignment, reached from the internal location overload after validation.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraContainerOption(ref LocationInfo locationInfo, OraKeyword container, SqlOperator equal, OraAllCurrentKeyword allCurrent)
      :base(ref locationInfo, false)
  {
      this.Container = container;
      this.Equal = equal;
      this.AllCurrent = allCurrent;
  }

  [ExcludeFromCodeCoverage]
  protected OraContainerOption(ref LocationInfo locationInfo, Boolean isError)
    : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal OraContainerOption(Sequence<PlainAtom> text):base(text)
  {
  }

  /// <summary>
  /// Error node at a location. It passes true to the base, and all three children remain null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal OraContainerOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected OraContainerOption(PlainAtom node) : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override Int32 AstType
  {
    get { return OraConstants.ContainerOption; }
  }

  /// <summary>
  /// Indexes 0 to 2 map to Container, Equal and AllCurrent, matching SlotCount of 3. Any other
  /// index throws.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Int32 GetSlot(Int32 index, ref Slot slot)
  {
    switch(index)
    {
    case 0:
      return slot.Fill(this.Container);
    case 1:
      return slot.Fill(this.Equal);
    case 2:
      return slot.Fill(this.AllCurrent);
    }
    throw new ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override Int32 SlotCount
  {
    get { return 3; }
  }


  [ExcludeFromCodeCoverage]
  public static Factory<OraContainerOption, Builder> Factory
  {
    get
    {
        return factory ?? (factory = new NodeFactory());
    }
  }

  /// <summary>
  /// A null allCurrent keeps the current child, so Copy() with no arguments reproduces the same
  /// three children. Container and Equal are always carried over.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public OraContainerOption Copy(OraAllCurrentKeyword allCurrent = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  {
      var result = OraEmit.Instance.CreateContainerOption(this.Container, this.Equal, allCurrent == null ? this.AllCurrent : allCurrent);
      this.TrackCopy(result, trackerTokenSource);
      return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
  {
      // Each child goes through the replacer context in slot order before a new node is emitted.
      return OraEmit.Instance.CreateContainerOption(ctx.Apply(this.Container), ctx.Apply(this.Equal), ctx.Apply(this.AllCurrent));
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<OraContainerOption, Builder>
  {
    protected override OraContainerOption CreateErrorNode(ref LocationInfo location)
    {
      return new OraContainerOption(ref location);
    }

    protected override OraContainerOption CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new OraContainerOption(text);
    }

    public override Builder CreateBuilder(OraContainerOption node)
    {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<OraContainerOption>
  {
    public override Int64 Key
    {
      get { return uniqueKey; }
    }

    /// <summary>
    /// Order here must match CreateObject, whose casts read the children back in left-to-right
    /// argument order.
    /// </summary>
    protected override void WriteChildren(OraContainerOption node, SerializerContext ctx)
    {
        ctx.Write(node.Container);
        ctx.Write(node.Equal);
        ctx.Write(node.AllCurrent);
    }
    
    protected override OraContainerOption CreateObject(SerializerContext ctx)
    {
      return new OraContainerOption(
        (OraKeyword)ctx.Read(),
        (SqlOperator)ctx.Read(),
        (OraAllCurrentKeyword)ctx.Read(),
        0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<OraContainerOption>
  {
    /// <summary>
    /// Starts as the origin's AllCurrent when the builder was opened on a node, and stays null
    /// otherwise.
    /// </summary>
    private OraAllCurrentKeyword allCurrent;

    public Builder(OraContainerOption origin = null)
    : base(origin)
    {
      if (origin != null)
      {
        this.allCurrent = origin.AllCurrent;
      }
    }

    public override Int32 TypeId
    {
      get { return OraConstants.ContainerOption; }
    }

    public OraAllCurrentKeyword AllCurrent
    {
      get { return this.allCurrent;}
      // Null is refused only for a fresh builder. With an origin, null is accepted, and
      // BuildImpl's Copy then falls back to the origin's AllCurrent. Each accepted value marks the
      // builder modified.
      set 
      { 
        if (this.Origin == null && value == null)
        {
          throw new ArgumentNullException("value", "AllCurrent value can't be null.");
        }
        this.allCurrent = value;
        this.SetModified();
      }
    }

    /// <summary>
    /// With an origin, the node is copied with the builder's AllCurrent. Otherwise the emitter
    /// builds from AllCurrent and the comments, and any ArgumentNullException, for example when
    /// AllCurrent was never set, is rethrown as the missing-member exception.
    /// </summary>
    protected override OraContainerOption BuildImpl()
    {
      if (this.Origin != null)
      {
          return this.Origin.Copy(this.allCurrent, this.CopyTrackerToken);
      }
      try
      {  
          return OraEmit.Instance.ContainerOption(this.allCurrent, this.Comments);
      }
      catch(ArgumentNullException ex)
      {
          throw GetMissingMemberException(ex);
      }
      }
  }
}
}
