/*
 * Represents a syntax node that wraps a single TdKeyword child, held in the public readonly field
 * Uppercase, and derives from the same abstract base as TdUcKeyword. Constructors that take a
 * keyword validate it for null. Location, text and PlainAtom constructors forward to the base and
 * leave the child unset. Slot access, copying, replacement and serialization all handle just that
 * one child. The nested Builder edits nothing, so it either copies its origin or requests a new
 * node from TdEmit with the builder's comments.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
namespace Miberia.T12Data.Sql.Ast;

public partial class TdUppercaseKeyword : TdUppercaseKeywordAbstract
{

  /// <summary>
  /// Assigned only by the two constructors that receive a keyword; the error-node constructors
  /// leave it null.
  /// </summary>
  public readonly TdKeyword Uppercase;

  public const string NodeName = "UppercaseKeyword";
  private static NodeFactory factory;
  /// <summary>
  /// Returned by Serializer.Key to identify this node type; it differs from the keys of the other
  /// nodes in these files.
  /// </summary>
  const long uniqueKey = 639276723623846751l;

  /// <summary>
  /// Validation runs inside the initializer, so a null keyword throws ArgumentNullException before
  /// the filler constructor runs.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdUppercaseKeyword(TdKeyword uppercase)
    : this(MemberValidation(uppercase) ? uppercase : default(TdKeyword), 0)
  {
  }

  /// <summary>
  /// The ternary chain allows for a single member here, so any exception names "Uppercase"; the
  /// method never returns false.
  /// </summary>
  [ExcludeFromCodeCoverage]
  static bool MemberValidation(TdKeyword uppercase)
  {
    {
      string missingMember = uppercase == null? "Uppercase":
                             null;
      if (missingMember != null) {
        throw new System.ArgumentNullException(missingMember, "TdUppercaseKeyword must not contain null members.");
      }
    }
    return true;
  }

  /// <summary>
  /// Stores the keyword unchecked; the int argument only picks this overload, which the Serializer
  /// calls.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected
    TdUppercaseKeyword(TdKeyword uppercase, int __filler) : base(0)
  {
    this.Uppercase = uppercase;
  }

  [ExcludeFromCodeCoverage]
  internal TdUppercaseKeyword(TdKeyword uppercase, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(uppercase) ? uppercase : default(TdKeyword))
  {
  }

  /// <summary>
  /// False for isError marks a well-formed node that also records its location.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdUppercaseKeyword(ref LocationInfo locationInfo, TdKeyword uppercase) : base(ref locationInfo, false)
  {
    this.Uppercase = uppercase;
  }

  [ExcludeFromCodeCoverage]
  protected TdUppercaseKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TdUppercaseKeyword(Sequence<PlainAtom> text) : base(text)
  {
  }

  /// <summary>
  /// Creates an error node at a location by passing true for isError; NodeFactory calls it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal TdUppercaseKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdUppercaseKeyword(PlainAtom node) : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return TdConstants.UppercaseKeyword; } }


  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Index 0 is the only valid slot; any other index throws, in step with SlotCount of 1.
    switch (index)
    {
      case 0:
        return slot.Fill(this.Uppercase);
      default:
        throw new System.ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 1; } }


  [ExcludeFromCodeCoverage]
  public static Factory<TdUppercaseKeyword, Builder> Factory
  {
    get
    {
      // Built lazily on first access and reused afterwards.
      return factory ?? (factory = new NodeFactory());
    }
  }

  [ExcludeFromCodeCoverage]
  public TdUppercaseKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // The copy reuses the current Uppercase child, and TrackCopy ties it to this node through the
    // optional token source.
    var result = TdEmit.Instance.CreateUppercaseKeyword(this.Uppercase);
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // The child is passed through the replacer context and a new node is emitted from the result.
    return TdEmit.Instance.CreateUppercaseKeyword(ctx.Apply(this.Uppercase));
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<TdUppercaseKeyword, Builder>
  {
    protected override TdUppercaseKeyword CreateErrorNode(ref LocationInfo location)
    {
      return new TdUppercaseKeyword(ref location);
    }

    protected override TdUppercaseKeyword CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new TdUppercaseKeyword(text);
    }
    public override Builder CreateBuilder(TdUppercaseKeyword node)
    {
        return new Builder(node);
    }
  }


  [ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
  internal class Serializer: CompoundSerializer<TdUppercaseKeyword>
  {
    public override long Key
    {
      get
      {
        return uniqueKey;
      }
    }

    protected override void WriteChildren(TdUppercaseKeyword node, SerializerContext ctx)
    {
      // The single written child must match the single read in CreateObject.
      ctx.Write(node.Uppercase);
    }

    protected override TdUppercaseKeyword CreateObject(SerializerContext ctx)
    {
      // Uses the unvalidated filler constructor for the child read back.
      return new TdUppercaseKeyword((TdKeyword)ctx.Read(), 0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder: CompoundBuilder<TdUppercaseKeyword>
  {
    public Builder(TdUppercaseKeyword origin = null) : base(origin)
    {
    }

    public override int TypeId { get { return TdConstants.UppercaseKeyword; } }

    protected override TdUppercaseKeyword BuildImpl()
    {
      if (this.Origin != null) {
        // An origin is copied as is, because this builder holds no member of its own.
        return this.Origin.Copy(this.CopyTrackerToken);
      }
      try {
        // Without an origin, the emitter receives only the comments; an ArgumentNullException from
        // it is rethrown as the builder's missing-member exception.
        return TdEmit.Instance.UppercaseKeyword(this.Comments);
      }
      catch (System.ArgumentNullException e) {
        throw GetMissingMemberException(e);
      }
    }
  }
}
