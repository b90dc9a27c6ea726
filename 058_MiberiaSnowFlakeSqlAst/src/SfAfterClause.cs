/*
 * Represents an AFTER clause: a keyword followed by a comma-separated sequence of names, usable as
 * a create-task option. The internal constructors check that both children are non-null and then
 * hand off to protected constructors that store them. Error-node constructors leave both children
 * null. The tree machinery sees the two children as slots 0 and 1, and the nested Serializer
 * writes and reads them in that same order. Copy, Replace and Builder.BuildImpl each rebuild the
 * node through SfEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST.Interfaces;
using System.ComponentModel.Composition;
namespace Miberia.SnowFlake.Sql.Ast
{
public class SfAfterClause : SfCompound, ISfCreateTaskOption
{
  public readonly SfKeyword After;
  public readonly Sequence<ISqlName, SqlComma> Names;
  public const string NodeName = "AfterClause";
  /// <summary>
  /// Validation runs inside the this(...) argument list, so a null member throws before the base
  /// constructor runs. The trailing 0 only selects the protected overload that takes no location.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SfAfterClause(SfKeyword after, Sequence<ISqlName, SqlComma> names)
  : this(MemberValidation(after, names) ? after : null, names, 0)
   {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SfKeyword after, Sequence<ISqlName, SqlComma> names)
  {
  // After is checked first, so when both members are null the exception names After.
  var message =
  after == null ? "After"
  : names == null ? "Names"
  : null;
  if(message !=  null)
   throw new ArgumentNullException(message, "SfAfterClause must not contain null members.");
   return  true;
  }

  /// <summary>
  /// Stores the children without validation. Serializer.CreateObject calls this constructor
  /// directly, so deserialized nodes skip the null check.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SfAfterClause(SfKeyword after, Sequence<ISqlName, SqlComma> names, int __filler)
  : base(0)
  {
    this.After = after;
    this.Names = names;
}

  /// <summary>
  /// Performs the same validation as the first internal constructor, but also carries the caller's
  /// source location into the base.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SfAfterClause(SfKeyword after, Sequence<ISqlName, SqlComma> names, ref LocationInfo locationInfo)
  : this(ref locationInfo, MemberValidation(after, names) ? after : null, names)
   {
  }

  [ExcludeFromCodeCoverage]
  protected SfAfterClause(ref LocationInfo locationInfo, SfKeyword after, Sequence<ISqlName, SqlComma> names)
  : base(ref locationInfo, false)
   {
    this.After = after;
    this.Names = names;
  }

  [ExcludeFromCodeCoverage]
  protected SfAfterClause(ref LocationInfo locationInfo, bool isError)
  : base(ref locationInfo, isError)
  {
}

  [ExcludeFromCodeCoverage]
  protected internal SfAfterClause(Sequence<PlainAtom> text)
  : base(text)
  {
}

  /// <summary>
  /// NodeFactory.CreateErrorNode uses this constructor. It marks the node as an error and leaves
  /// After and Names null, so code that reads an error node's children must allow for null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal SfAfterClause(ref LocationInfo locationInfo)
  : base(ref locationInfo, true)
  {
}

  [ExcludeFromCodeCoverage]
  protected SfAfterClause(PlainAtom node)
  : base(node)
  {
}

  [ExcludeFromCodeCoverage]
  protected override int AstType => SfConstants.AfterClause;
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // The slot order must agree with SlotCount and with the serializer's order: 0 is the keyword
    // and 1 is the name sequence, which fills the slot itself. Any other index throws.
    switch(index)
    {
      case 0:      return slot.Fill(After);
      case 1:      return Names.Fill(ref slot);
      default:      throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 2;
  [ExcludeFromCodeCoverage]
  public static Factory<SfAfterClause, Builder> Factory
  {
    get
    {
      // Creates the factory on first access and caches it in the static factory field.
      return factory ?? (factory = new NodeFactory());
    }
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<SfAfterClause, Builder>
  {
    protected override SfAfterClause CreateErrorNode(ref LocationInfo location)
    {
      return new SfAfterClause(ref location);
    }

    protected override SfAfterClause CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new SfAfterClause(text);
    }

    public override Builder CreateBuilder(SfAfterClause node)
    {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfAfterClause>
  {
    public override long Key { get { return uniqueKey; } }
    /// <summary>
    /// Writes After before Names, and CreateObject reads them back in that order, so the two
    /// methods must change together.
    /// </summary>
    protected override void WriteChildren(SfAfterClause node, SerializerContext ctx)
    {
      ctx.Write(node.After);
      node.Names.Serialize(ctx);
    }

    protected override SfAfterClause CreateObject(SerializerContext ctx)
    {
      return new SfAfterClause((SfKeyword)ctx.Read(), Sequence<ISqlName, SqlComma>.Read(ctx), 0);
    }
  }
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<SfAfterClause>
  {
    private Sequence<ISqlName, SqlComma> names;
    private SequenceBuilder<ISqlName, SqlComma> namesBuilder;
    /// <summary>
    /// Only the name sequence can be edited here. After is not held by the builder; it comes from
    /// Origin or from SfEmit at build time.
    /// </summary>
    public Builder(SfAfterClause origin = null)
    : base(origin)
    {
      if(origin != null)
      {
        names = origin.Names;
      }
    }

    public override int TypeId => SfConstants.AfterClause;
    /// <summary>
    /// Created on first use from the current names. Later edits go to this builder until Names is
    /// assigned again.
    /// </summary>
    public SequenceBuilder<ISqlName, SqlComma> NamesBuilder => namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names));
    public Sequence<ISqlName, SqlComma> Names
    {
      get
      {
        return names;
      }
      set
      {
        names = value;
        SetModified();
        // Dropping the sequence builder makes BuildImpl use the newly assigned sequence instead of
        // the old builder's contents.
        namesBuilder = null;
      }
    }

    protected override SfAfterClause BuildImpl()
    {
      // With an origin, the node is copied so its After is kept and only Names changes. The
      // sequence builder's result takes precedence over names when a builder exists.
      if(Origin != null)
      {
        return Origin.Copy(namesBuilder?.Build() ?? names, CopyTrackerToken);
      }
      try
      {
        return SfEmit.Instance.AfterClause(namesBuilder?.Build() ?? names, Comments);
      }
      catch(ArgumentNullException x)
      {
        throw GetMissingMemberException(x);
      }
    }
  }

  [ExcludeFromCodeCoverage]
  public SfAfterClause Copy(Sequence<ISqlName, SqlComma> names = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // A null names argument keeps the current sequence, so calling Copy() with no arguments
    // duplicates the node. The copy is then recorded against the tracker source.
    var copy = SfEmit.Instance.CreateAfterClause(After, names ?? Names);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Applies the replacer context to each child and builds a new node from the results.
    return SfEmit.Instance.CreateAfterClause(ctx.Apply(After), ctx.Apply(Names));
  }

  static NodeFactory factory;
  new const long uniqueKey = 639276724022642678;
}
}
