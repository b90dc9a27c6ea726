/*
 * Represents a parsed character-set phrase as an immutable syntax node with two keywords and a
 * server character set, all stored through the TdAbstractCharacterDataType base. Validating
 * constructors reject null members before chaining on. The filler, location and text constructors
 * let the Serializer and the nested NodeFactory create regular or error nodes. GetSlot and
 * SlotCount expose the three children in a fixed order, and the Serializer writes and reads them
 * in that same order. The nested Builder edits only the server character set and produces a node
 * by copying its origin or by calling TdEmit.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
namespace Miberia.T12Data.Sql.Ast;

public partial class TdCharSetPhrase : TdAbstractCharacterDataType
{

  /// <summary>
  /// Returns the same keyword that GetSlot reports at index 0.
  /// </summary>
  public SqlKeyword Char { get { return Keyword; } }


  public const string NodeName = "CharSetPhrase";
  private static NodeFactory factory;
  /// <summary>
  /// Returned by Serializer.Key to tie serialized data to this node type; it differs from the keys
  /// of the two keyword nodes in the other files.
  /// </summary>
  const long uniqueKey = 639276723623844796l;

  /// <summary>
  /// MemberValidation sits inside the initializer so it runs, and can throw, before the filler
  /// constructor or any base constructor stores a member.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdCharSetPhrase(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet)
    : this(MemberValidation(keyword, set, serverCharacterSet) ? keyword : default(SqlKeyword), set, serverCharacterSet, 0)
  {
  }

  /// <summary>
  /// Reports only the first null member, checked in the order Keyword, Set, ServerCharacterSet:
  /// with keyword present and set null, the exception names "Set". It returns true or throws, so
  /// the caller's ternary always passes the given keyword on.
  /// </summary>
  [ExcludeFromCodeCoverage]
  static bool MemberValidation(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet)
  {
    {
      string missingMember = keyword == null? "Keyword":
                             set == null? "Set":
                             serverCharacterSet == null? "ServerCharacterSet":
                             null;
      if (missingMember != null) {
        throw new System.ArgumentNullException(missingMember, "TdCharSetPhrase must not contain null members.");
      }
    }
    return true;
  }

  /// <summary>
  /// Stores members without validation; the int argument only separates this overload from the
  /// validating one, and the Serializer's CreateObject relies on it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected
    TdCharSetPhrase(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet, int __filler) : base(keyword, set, serverCharacterSet, 0)
  {
  }

  /// <summary>
  /// Same validation as the first constructor, but the node also records a source location.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdCharSetPhrase(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(keyword, set, serverCharacterSet) ? keyword : default(SqlKeyword), set, serverCharacterSet)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdCharSetPhrase(ref LocationInfo locationInfo, SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet) : base(ref locationInfo,
    keyword, set, serverCharacterSet)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdCharSetPhrase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TdCharSetPhrase(Sequence<PlainAtom> text) : base(text)
  {
  }

  /// <summary>
  /// Passes true for isError to build an error node at a location; NodeFactory uses it and the text
  /// overload above when it creates error nodes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal TdCharSetPhrase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdCharSetPhrase(PlainAtom node) : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return TdConstants.CharSetPhrase; } }


  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Indexes 0 to 2 must agree with SlotCount and with the Serializer's order; any other index
    // throws ArgumentException.
    switch (index)
    {
      case 0:
        return slot.Fill(this.Keyword);
      case 1:
        return slot.Fill(this.Set);
      case 2:
        return slot.Fill(this.ServerCharacterSet);
      default:
        throw new System.ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 3; } }


  [ExcludeFromCodeCoverage]
  public static Factory<TdCharSetPhrase, Builder> Factory
  {
    get
    {
      // The factory is created on first access and reused afterwards.
      return factory ?? (factory = new NodeFactory());
    }
  }

  [ExcludeFromCodeCoverage]
  protected override TdAbstractCharacterDataType CopyAbstractCharacterDataType(TdServerCharacterSet serverCharacterSet, ICopyTrackerTokenSource trackerTokenSource)
  {
    // Forwards to Copy so that callers typed on the base class still receive a TdCharSetPhrase.
    return Copy(serverCharacterSet, trackerTokenSource);
  }

  [ExcludeFromCodeCoverage]
  public TdCharSetPhrase Copy(TdServerCharacterSet serverCharacterSet = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // A null argument keeps the current server character set; both keywords always come from this
    // node.
    var result = TdEmit.Instance.CreateCharSetPhrase(this.Keyword, this.Set, serverCharacterSet ?? this.ServerCharacterSet);
    // Links the new node to this one through the optional token source.
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Each child passes through the replacer context, and a new node is emitted from the three
    // results.
    return TdEmit.Instance.CreateCharSetPhrase(ctx.Apply(this.Keyword), ctx.Apply(this.Set), ctx.Apply(this.ServerCharacterSet));
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<TdCharSetPhrase, Builder>
  {
    protected override TdCharSetPhrase CreateErrorNode(ref LocationInfo location)
    {
      return new TdCharSetPhrase(ref location);
    }

    protected override TdCharSetPhrase CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new TdCharSetPhrase(text);
    }
    public override Builder CreateBuilder(TdCharSetPhrase node)
    {
        return new Builder(node);
    }
  }


  [ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
  internal class Serializer: CompoundSerializer<TdCharSetPhrase>
  {
    public override long Key
    {
      get
      {
        return uniqueKey;
      }
    }

    protected override void WriteChildren(TdCharSetPhrase node, SerializerContext ctx)
    {
      // The write order must match the read order in CreateObject.
      ctx.Write(node.Keyword);
      ctx.Write(node.Set);
      ctx.Write(node.ServerCharacterSet);
    }

    protected override TdCharSetPhrase CreateObject(SerializerContext ctx)
    {
      // C# evaluates arguments left to right, so the three reads return Keyword, Set and
      // ServerCharacterSet in the order they were written; this constructor does not run
      // MemberValidation.
      return new TdCharSetPhrase((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdServerCharacterSet)ctx.Read(), 0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder: CompoundBuilder<TdCharSetPhrase>
  {
    private Member<TdServerCharacterSet> serverCharacterSet;

    public Builder(TdCharSetPhrase origin = null) : base(origin)
    {
      if (origin != null) {
        // Seeds the editable member from the origin, so an unchanged builder reproduces the
        // origin's character set.
        this.serverCharacterSet.Value = origin.ServerCharacterSet;
      }
    }

    public override int TypeId { get { return TdConstants.CharSetPhrase; } }

    public TdServerCharacterSet ServerCharacterSet
    {
      get
      {
        return this.serverCharacterSet.Value;
      }
      set
      {
        // Null is rejected here, when the value is set, with ArgumentNullException.
        this.serverCharacterSet.SetValue(value ?? throw new System.ArgumentNullException("value", "ServerCharacterSet value can't be null."), this);
      }
    }

    public TBuilder GetServerCharacterSetBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdServerCharacterSet where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder(factory, ref this.serverCharacterSet);
    }
    public void SetServerCharacterSetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdServerCharacterSet
    {
      this.serverCharacterSet.SetBuilder(builder, this);
    }
    public MemberProxy<TdServerCharacterSet> GetServerCharacterSetSlot()
    {
      return CreateMemberProxy(this, member => ref member.serverCharacterSet);
    }

    protected override TdCharSetPhrase BuildImpl()
    {
      if (this.Origin != null) {
        // With an origin, the node is copied with the builder's character set and keeps the
        // origin's keywords; CopyTrackerToken links the copy to the origin.
        return this.Origin.Copy(this.serverCharacterSet.GetValue(), this.CopyTrackerToken);
      }
      try {
        return TdEmit.Instance.CharSetPhrase(this.serverCharacterSet.GetValue(), this.Comments);
      }
      catch (System.ArgumentNullException e) {
        // Turns a null-argument failure from the emitter into the builder's missing-member
        // exception.
        throw GetMissingMemberException(e);
      }
    }
  }
}
