/*
 * Defines an immutable syntax-tree node with two keyword children, plus what is needed to create,
 * walk, copy, rewrite, serialize and build it. The validating constructors reject null children by
 * name. The filler and location constructors only assign, and the error constructors leave both
 * children null. Tree walkers read the children through GetSlot and SlotCount in a fixed order,
 * and the serializer writes and reads them in that same order. The nested builder either copies
 * the node it was opened on or asks the shared emitter for a new one.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{

/// <summary>
/// Represents a AST node for 'Ora Cascade Constraints Option' declaration.
/// </summary>
public class OraCascadeConstraintsOption : OraCompound, ISqlDataControlStatementOption
{
  /// <summary>
  /// Slot 0. It can be null only in error nodes or when set through a constructor that skips
  /// MemberValidation.
  /// </summary>
  public readonly SqlKeyword Cascade;
  public readonly SqlKeyword Constraints;
  public const string NodeName = "CascadeConstraintsOption";
  /// <summary>
  /// Filled on the first read of Factory and reused on later reads.
  /// </summary>
  static OraCascadeConstraintsOption.NodeFactory factory;
  /// <summary>
  /// Returned as the serializer Key that tags data written for this node type.
  /// </summary>
  private const long uniqueKey = 639276723779689548L;

  /// <summary>
  /// MemberValidation runs inside the chained call, so a null child throws before the base
  /// constructor runs. It returns true or throws, so the conditional always passes cascade through
  /// unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal OraCascadeConstraintsOption(SqlKeyword cascade, SqlKeyword constraints)
      : this(MemberValidation(cascade, constraints) ? cascade : null, constraints, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static Boolean MemberValidation(SqlKeyword cascade, SqlKeyword constraints)
  {
    // Checks the children in field order and reports only the first null. With both null, the
    // exception names Cascade.
    var member = cascade == null ? "Cascade" : constraints == null ? "Constraints" : null;
    if (member != null)
    {
      throw new ArgumentNullException(member, "OraCascadeConstraintsOption must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// The Int32 is never read. It only gives this unvalidated constructor a signature distinct from
  /// the validating one, and the serializer calls it with 0.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraCascadeConstraintsOption(SqlKeyword cascade, SqlKeyword constraints, Int32 __filler): base(0)
  {
    this.Cascade = cascade;
    this.Constraints = constraints;
  }

  [ExcludeFromCodeCoverage]
  internal OraCascadeConstraintsOption(SqlKeyword cascade, SqlKeyword constraints, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(cascade, constraints) ? cascade : null, constraints)
  {
  }

  /// <summary>
  /// Assigns without checking. The internal location overload reaches it only after validation.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraCascadeConstraintsOption(ref LocationInfo locationInfo, SqlKeyword cascade, SqlKeyword constraints)
      :base(ref locationInfo, false)
  {
      this.Cascade = cascade;
      this.Constraints = constraints;
  }

  /// <summary>
  /// Lets a derived type choose whether a location-based node counts as an error. The children stay
  /// null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraCascadeConstraintsOption(ref LocationInfo locationInfo, Boolean isError)
    : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal OraCascadeConstraintsOption(Sequence<PlainAtom> text):base(text)
  {
  }

  /// <summary>
  /// Error node for a source location. It passes true to the base and leaves both children null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal OraCascadeConstraintsOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected OraCascadeConstraintsOption(PlainAtom node) : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override Int32 AstType
  {
    get { return OraConstants.CascadeConstraintsOption; }
  }

  /// <summary>
  /// Index 0 yields Cascade and index 1 yields Constraints, matching SlotCount of 2. Any other
  /// index throws ArgumentException.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Int32 GetSlot(Int32 index, ref Slot slot)
  {
    switch(index)
    {
    case 0:
      return slot.Fill(this.Cascade);
    case 1:
      return slot.Fill(this.Constraints);
    }
    throw new ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override Int32 SlotCount
  {
    get { return 2; }
  }


  [ExcludeFromCodeCoverage]
  public static Factory<OraCascadeConstraintsOption, Builder> Factory
  {
    get
    {
        return factory ?? (factory = new NodeFactory());
    }
  }

  /// <summary>
  /// Emits a new node from the same children, then hands it and the token source to TrackCopy so
  /// the copy is linked to this node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public OraCascadeConstraintsOption Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  {
      var result = OraEmit.Instance.CreateCascadeConstraintsOption(this.Cascade, this.Constraints);
      this.TrackCopy(result, trackerTokenSource);
      return result;
  }

  /// <summary>
  /// Runs each child through the replacer context in slot order and emits a new node from the
  /// results.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
  {
      return OraEmit.Instance.CreateCascadeConstraintsOption(ctx.Apply(this.Cascade), ctx.Apply(this.Constraints));
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<OraCascadeConstraintsOption, Builder>
  {
    protected override OraCascadeConstraintsOption CreateErrorNode(ref LocationInfo location)
    {
      return new OraCascadeConstraintsOption(ref location);
    }

    protected override OraCascadeConstraintsOption CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new OraCascadeConstraintsOption(text);
    }

    public override Builder CreateBuilder(OraCascadeConstraintsOption node)
    {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<OraCascadeConstraintsOption>
  {
    public override Int64 Key
    {
      get { return uniqueKey; }
    }

    /// <summary>
    /// Writes in slot order. CreateObject reads in the same order, because C# evaluates the
    /// constructor arguments left to right.
    /// </summary>
    protected override void WriteChildren(OraCascadeConstraintsOption node, SerializerContext ctx)
    {
        ctx.Write(node.Cascade);
        ctx.Write(node.Constraints);
    }
    
    protected override OraCascadeConstraintsOption CreateObject(SerializerContext ctx)
    {
      return new OraCascadeConstraintsOption(
        (SqlKeyword)ctx.Read(),
        (SqlKeyword)ctx.Read(),
        0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<OraCascadeConstraintsOption>
  {
    public Builder(OraCascadeConstraintsOption origin = null)
    : base(origin)
    {
    }

    public override Int32 TypeId
    {
      get { return OraConstants.CascadeConstraintsOption; }
    }

    /// <summary>
    /// A builder opened on an existing node returns a copy of it. Otherwise only the collected
    /// comments go to the emitter, and any ArgumentNullException it raises is rethrown as the base
    /// builder's missing-member exception.
    /// </summary>
    protected override OraCascadeConstraintsOption BuildImpl()
    {
      if (this.Origin != null)
      {
          return this.Origin.Copy(this.CopyTrackerToken);
      }
      try
      {  
          return OraEmit.Instance.CascadeConstraintsOption( this.Comments);
      }
      catch(ArgumentNullException ex)
      {
          throw GetMissingMemberException(ex);
      }
      }
  }
}
}
