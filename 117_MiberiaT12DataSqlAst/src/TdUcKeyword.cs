/*
 * Represents a syntax node that wraps a single TdKeyword child, held in the public readonly field
 * Uc. Validating constructors reject a null keyword, while filler, location and text constructors
 * serve the Serializer and the nested NodeFactory. Error-node constructors leave Uc null. GetSlot,
 * Copy, Replace and the Serializer all handle that one child. The Builder has no members of its
 * own, so it copies an origin or asks TdEmit for a node with only the collected comments.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
namespace Miberia.T12Data.Sql.Ast;

public partial class TdUcKeyword : TdUppercaseKeywordAbstract
{

  /// <summary>
  /// Set once by the constructors that take a keyword; it stays null on error nodes built from a
  /// location or from text.
  /// </summary>
  public readonly TdKeyword Uc;

  public const string NodeName = "UcKeyword";
  private static NodeFactory factory;
  /// <summary>
  /// Serializer key for this node type; it is distinct from the other two keys in these files.
  /// </summary>
  const long uniqueKey = 639276723623845759l;

  /// <summary>
  /// Runs MemberValidation in the initializer, so a null keyword throws before the filler
  /// constructor stores it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdUcKeyword(TdKeyword uc)
    : this(MemberValidation(uc) ? uc : default(TdKeyword), 0)
  {
  }

  /// <summary>
  /// Returns true or throws ArgumentNullException naming "Uc"; the caller's ternary therefore
  /// always yields the given keyword.
  /// </summary>
  [ExcludeFromCodeCoverage]
  static bool MemberValidation(TdKeyword uc)
  {
    {
      string missingMember = uc == null? "Uc":
                             null;
      if (missingMember != null) {
        throw new System.ArgumentNullException(missingMember, "TdUcKeyword must not contain null members.");
      }
    }
    return true;
  }

  /// <summary>
  /// Stores uc without validation; the Serializer's CreateObject uses this overload.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected
    TdUcKeyword(TdKeyword uc, int __filler) : base(0)
  {
    this.Uc = uc;
  }

  [ExcludeFromCodeCoverage]
  internal TdUcKeyword(TdKeyword uc, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(uc) ? uc : default(TdKeyword))
  {
  }

  /// <summary>
  /// Passes false for isError, so the node is well formed but carries a location.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdUcKeyword(ref LocationInfo locationInfo, TdKeyword uc) : base(ref locationInfo, false)
  {
    this.Uc = uc;
  }

  [ExcludeFromCodeCoverage]
  protected TdUcKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TdUcKeyword(Sequence<PlainAtom> text) : base(text)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TdUcKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdUcKeyword(PlainAtom node) : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return TdConstants.UcKeyword; } }


  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Only index 0 is valid, which matches the SlotCount of 1.
    switch (index)
    {
      case 0:
        return slot.Fill(this.Uc);
      default:
        throw new System.ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 1; } }


  [ExcludeFromCodeCoverage]
  public static Factory<TdUcKeyword, Builder> Factory
  {
    get
    {
      return factory ?? (factory = new NodeFactory());
    }
  }

  [ExcludeFromCodeCoverage]
  public TdUcKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // Rebuilds the node from the same Uc and links the result to this node through TrackCopy.
    var result = TdEmit.Instance.CreateUcKeyword(this.Uc);
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // The single child goes through the replacer context before a new node is emitted.
    return TdEmit.Instance.CreateUcKeyword(ctx.Apply(this.Uc));
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<TdUcKeyword, Builder>
  {
    protected override TdUcKeyword CreateErrorNode(ref LocationInfo location)
    {
      return new TdUcKeyword(ref location);
    }

    protected override TdUcKeyword CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new TdUcKeyword(text);
    }
    public override Builder CreateBuilder(TdUcKeyword node)
    {
        return new Builder(node);
    }
  }


  [ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
  internal class Serializer: CompoundSerializer<TdUcKeyword>
  {
    public override long Key
    {
      get
      {
        return uniqueKey;
      }
    }

    protected override void WriteChildren(TdUcKeyword node, SerializerContext ctx)
    {
      ctx.Write(node.Uc);
    }

    protected override TdUcKeyword CreateObject(SerializerContext ctx)
    {
      // Reads back the one child written by WriteChildren; this constructor skips
      // MemberValidation.
      return new TdUcKeyword((TdKeyword)ctx.Read(), 0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder: CompoundBuilder<TdUcKeyword>
  {
    public Builder(TdUcKeyword origin = null) : base(origin)
    {
    }

    public override int TypeId { get { return TdConstants.UcKeyword; } }

    protected override TdUcKeyword BuildImpl()
    {
      if (this.Origin != null) {
        // With an origin, the builder simply copies it, since it holds no editable member.
        return this.Origin.Copy(this.CopyTrackerToken);
      }
      try {
        // Without an origin, only the builder's comments reach the emitter; an
        // ArgumentNullException from the emitter becomes a missing-member exception.
        return TdEmit.Instance.UcKeyword(this.Comments);
      }
      catch (System.ArgumentNullException e) {
        throw GetMissingMemberException(e);
      }
    }
  }
}
