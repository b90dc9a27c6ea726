/*
 * Defines the syntax-tree node for the END LOADING statement, whose only two children are the END
 * and LOADING keywords. Public construction goes through a validating constructor that rejects
 * null children before chaining to a constructor that stores them. GetSlot and SlotCount expose
 * the children by position, and Replace and Copy rebuild the node through the shared TdsEmit
 * instance. The nested Serializer writes and reads the children in the same fixed order, and the
 * Builder either copies an origin node or asks TdsEmit for a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using TdsAstBuilder = Miberia.T12Data.Script.Ast.TdsEmit;

namespace Miberia.T12Data.Script.Ast
{
  [Category("Fast Load", true, false)]
  [GrammarElement("END LOADING", true, false)]
  public class TdsFLEndLoading
    : TdsStat, IFLoadAst
  {
    public readonly TdsKeyword End_;
    public readonly TdsKeyword Loading;
    public const string NodeName = "FLEndLoading";
    /// <summary>
    /// Created on first read of Factory and reused on later reads.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to identify this node type.
    /// </summary>
    private const long uniqueKey = 639276723738926117L;

    #region Parse Node definition
    [ExcludeFromCodeCoverage]
    public new static Factory<TdsFLEndLoading, Builder> Factory
      => factory ?? (factory = new NodeFactory());
    #endregion

    #region Robust Internal Constructors
    /// <summary>Constructor ensuring a valid instance.</summary>
    [ExcludeFromCodeCoverage]
    internal TdsFLEndLoading(TdsKeyword end_, TdsKeyword loading)
        : this(MemberValidation(end_, loading) ? end_ : default, loading, 0) { }
    /// <summary>Ensures that no member is null.</summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword end_, TdsKeyword loading)
    {
        // Members are checked in order, so if both are null the exception names End_.
        var nullMember 
            = end_ == null ? nameof(End_)
            : loading == null ? nameof(Loading)
            : default;
        if (nullMember != default)
        {
            throw new ArgumentNullException(nullMember, $"{nameof(TdsFLEndLoading)} must not contain null members.");
        }
        return true;
    }
    /// <summary>The '__filler' argument is a dummy used for overloading.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLEndLoading(TdsKeyword end_, TdsKeyword loading, int __filler)
        : base(0)
    {
        // This overload does no null check; it is also the path the Serializer uses when reading a
        // node back.
        End_ = end_; Loading = loading; 
    }
    #endregion
    #region Location Internal Constructors
    /// <summary>Constructor ensuring a valid instance.</summary>
    [ExcludeFromCodeCoverage]
    internal TdsFLEndLoading(TdsKeyword end_, TdsKeyword loading, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(end_, loading) ? end_ : default, loading) { }
    /// <summary>This constructor is used internally to create a copy of this node during editing or replace operations.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLEndLoading(ref LocationInfo locationInfo, TdsKeyword end_, TdsKeyword loading)
        : base(ref locationInfo, isError: false)
    {
        End_ = end_; Loading = loading; 
    }
    /// <summary>Constructor with an explicit error flag.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLEndLoading(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    #endregion
    #region Error Constructors
    [ExcludeFromCodeCoverage]
    protected internal TdsFLEndLoading(Sequence<PlainAtom> text)
        : base(text) { }
    /// <summary>
    /// Builds a node flagged as an error that carries a location but no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsFLEndLoading(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true) { }
    #endregion
    #region Prototype Constructor
    [ExcludeFromCodeCoverage]
    protected TdsFLEndLoading(PlainAtom node)
        : base(node) { }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.FLEndLoading;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is End_ and index 1 is Loading; any other index throws, which matches SlotCount
        // of 2.
        return index == 0 ? slot.Fill(End_)
            : index == 1 ? slot.Fill(Loading)
            : throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public TdsFLEndLoading Copy(ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // The new node reuses the same keyword children.
      var copy = TdsAstBuilder.Instance.CreateFLEndLoading(End_, Loading);
      // Passes the copy and the optional token source to TrackCopy.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through the replacer context first, and a new node is built from the
      // results.
      return TdsAstBuilder.Instance.CreateFLEndLoading(ctx.Apply(End_), ctx.Apply(Loading));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory
      : Factory<TdsFLEndLoading, Builder>
    {
      protected override TdsFLEndLoading CreateErrorNode(ref LocationInfo location)
      {
        return new TdsFLEndLoading(ref location);
      }

      protected override TdsFLEndLoading CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsFLEndLoading(text);
      }

      public override Builder CreateBuilder(TdsFLEndLoading node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer
      : Compound.CompoundSerializer<TdsFLEndLoading>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(TdsFLEndLoading node, SerializerContext ctx)
      {
        // The order here must match the reads in CreateObject.
        ctx.Write(node.End_);
        ctx.Write(node.Loading);
      }

      protected override TdsFLEndLoading CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the first value read becomes End_ and the
        // second becomes Loading.
        return new TdsFLEndLoading((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder
      : CompoundBuilder<TdsFLEndLoading>
    {
      public Builder(TdsFLEndLoading origin = default)
          : base(origin) { }

      public override int TypeId => TdsConstants.FLEndLoading;

      protected override TdsFLEndLoading BuildImpl()
      {
        // When the builder was created from an existing node, building returns a copy of that node
        // that carries the builder's tracker token.
        if (Origin != null)
        {
          return Origin.Copy(CopyTrackerToken);
        }
        try
        {
          // Without an origin, only Comments is supplied, because this builder holds no child
          // members of its own.
          return TdsAstBuilder.Instance.FLEndLoading(Comments);
        }
        catch (ArgumentNullException ex)
        {
          // A null-argument failure from TdsEmit is rethrown as the exception that
          // GetMissingMemberException returns.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
