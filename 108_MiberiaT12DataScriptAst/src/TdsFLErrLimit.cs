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
  /// <summary>
  /// Syntax node for the ERRLIMIT statement: a keyword and a literal maximum, both required.
  /// </summary>
  [Category("Fast Load", true, false)]
  [GrammarElement("ERRLIMIT", true, false)]
  public class TdsFLErrLimit
    : TdsStat, IFLoadAst
  {
    public readonly TdsKeyword ErrLimit;
    public readonly TdsLiteralExpr Maximum;
    public const string NodeName = "FLErrLimit";
    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; it must be unique among the exported serializers.
    /// </summary>
    private const long uniqueKey = 639276723738927337L;

    #region Parse Node definition
    [ExcludeFromCodeCoverage]
    public new static Factory<TdsFLErrLimit, Builder> Factory
      => factory ?? (factory = new NodeFactory());
    #endregion

    #region Robust Internal Constructors
    /// <summary>Constructor ensuring a valid instance.</summary>
    [ExcludeFromCodeCoverage]
    internal TdsFLErrLimit(TdsKeyword errLimit, TdsLiteralExpr maximum)
        : this(MemberValidation(errLimit, maximum) ? errLimit : default, maximum, 0) { }
    /// <summary>Ensures that no member is null.</summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword errLimit, TdsLiteralExpr maximum)
    {
        // Checks ErrLimit first, so it is the one reported when both are null.
        var nullMember 
            = errLimit == null ? nameof(ErrLimit)
            : maximum == null ? nameof(Maximum)
            : default;
        if (nullMember != default)
        {
            throw new ArgumentNullException(nullMember, $"{nameof(TdsFLErrLimit)} must not contain null members.");
        }
        return true;
    }
    /// <summary>The '__filler' argument is a dummy used for overloading.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLErrLimit(TdsKeyword errLimit, TdsLiteralExpr maximum, int __filler)
        : base(0)
    {
        // Unchecked path used by deserialization, so the stream must already hold non-null
        // members.
        ErrLimit = errLimit; Maximum = maximum; 
    }
    #endregion
    #region Location Internal Constructors
    /// <summary>Constructor ensuring a valid instance.</summary>
    [ExcludeFromCodeCoverage]
    internal TdsFLErrLimit(TdsKeyword errLimit, TdsLiteralExpr maximum, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(errLimit, maximum) ? errLimit : default, maximum) { }
    /// <summary>This constructor is used internally to create a copy of this node during editing or replace operations.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLErrLimit(ref LocationInfo locationInfo, TdsKeyword errLimit, TdsLiteralExpr maximum)
        : base(ref locationInfo, isError: false)
    {
        ErrLimit = errLimit; Maximum = maximum; 
    }
    /// <summary>Constructor with an explicit error flag.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLErrLimit(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    #endregion
    #region Error Constructors
    [ExcludeFromCodeCoverage]
    protected internal TdsFLErrLimit(Sequence<PlainAtom> text)
        : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdsFLErrLimit(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true) { }
    #endregion
    #region Prototype Constructor
    [ExcludeFromCodeCoverage]
    protected TdsFLErrLimit(PlainAtom node)
        : base(node) { }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.FLErrLimit;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is ErrLimit and 1 is Maximum, matching the serializer's order.
        return index == 0 ? slot.Fill(ErrLimit)
            : index == 1 ? slot.Fill(Maximum)
            : throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public TdsFLErrLimit Copy(TdsLiteralExpr maximum = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // A null maximum keeps the current one, so Copy cannot be used to clear Maximum. ErrLimit is
      // always reused.
      var copy = TdsAstBuilder.Instance.CreateFLErrLimit(ErrLimit, maximum ?? Maximum);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsAstBuilder.Instance.CreateFLErrLimit(ctx.Apply(ErrLimit), ctx.Apply(Maximum));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory
      : Factory<TdsFLErrLimit, Builder>
    {
      protected override TdsFLErrLimit CreateErrorNode(ref LocationInfo location)
      {
        return new TdsFLErrLimit(ref location);
      }

      protected override TdsFLErrLimit CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsFLErrLimit(text);
      }

      public override Builder CreateBuilder(TdsFLErrLimit node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer
      : Compound.CompoundSerializer<TdsFLErrLimit>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(TdsFLErrLimit node, SerializerContext ctx)
      {
        ctx.Write(node.ErrLimit);
        ctx.Write(node.Maximum);
      }

      protected override TdsFLErrLimit CreateObject(SerializerContext ctx)
      {
        // Read order must mirror WriteChildren: keyword first, then literal.
        return new TdsFLErrLimit((TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder
      : CompoundBuilder<TdsFLErrLimit>
    {
      public Builder(TdsFLErrLimit origin = default)
          : base(origin)
      {
        if (origin != null)
        {
          // Only Maximum is editable. ErrLimit is not held by the builder and comes from the
          // origin or the emitter.
          maximum.Value = origin.Maximum;
        }
      }

      public override int TypeId => TdsConstants.FLErrLimit;

      #region Properties
      /// <summary>Gets or sets the <see cref="TdsFLErrLimit.Maximum"/> member value. This property supports object initializers.</summary>
      /// <value>An <see cref="TdsLiteralExpr"/> instance or <b>null</b>.</value>
      /// <seealso cref="GetMaximumBuilder{TNode, TBuilder}"/>
      /// <seealso cref="SetMaximumBuilder{TNode}"/>
      /// <seealso cref="GetMaximumSlot"/>
      public TdsLiteralExpr Maximum
      {
        get => maximum.Value;
        // Null is rejected even when there is an origin, unlike the TdsFLExit builder, which
        // allows null when an origin exists.
        set => maximum.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Maximum)} value can't be null."), this);
      }
      Member<TdsLiteralExpr> maximum;
      /// <summary>Gets the <see cref="IAstBuilder{T}"/> for a <see cref="Maximum"/> node of the specified type using the specified factory.</summary>
      /// <returns>An <see cref="IAstBuilder{T}"/> for the <see cref="Maximum"/> node.</returns>
      /// <remarks>
      /// If the <see cref="Maximum"/> member already has a builder, this method will cast that builder; otherwise the specified factory
      /// will be used to create and assign a builder to the member.
      /// </remarks>
      /// <seealso cref="Maximum"/>
      /// <seealso cref="GetMaximumSlot"/>
      public TBuilder GetMaximumBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdsLiteralExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Reuses the member's existing builder when it has one; otherwise the factory creates one
        // and stores it in the member.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref maximum);
      }
      /// <summary>Sets the <see cref="Maximum"/> member with a builder.</summary>
      /// <seealso cref="Maximum"/>
      /// <seealso cref="GetMaximumBuilder{TNode, TBuilder}"/>
      /// <seealso cref="GetMaximumSlot"/>
      public void SetMaximumBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdsLiteralExpr
      {
        maximum.SetBuilder((IAstBuilder<TdsLiteralExpr>)builder, this); 
      }
      #endregion

      /// <summary>
      /// Gets a <see cref="MemberProxy{T}"/> to the <see cref="Maximum"/> member.
      /// </summary>
      /// <returns>A <see cref="MemberProxy{T}"/> for the <see cref="Maximum"/> member.</returns>
      /// <seealso cref="Maximum"/>
      public MemberProxy<TdsLiteralExpr> GetMaximumSlot()
      {
        // Uses a ref accessor so the proxy edits this builder's field itself, not a copy of the
        // Member struct.
        var accessor = new MemberAccessor<TdsLiteralExpr, Builder>((Builder builder) => ref builder.maximum);
        return CreateMemberProxy<Builder, TdsLiteralExpr>(this, accessor);
      }

      protected override TdsFLErrLimit BuildImpl()
      {
        if (Origin != null)
        {
          // A null value from GetValue falls back to the origin's Maximum inside Copy.
          return Origin.Copy(maximum.GetValue(), CopyTrackerToken);
        }
        try
        {
          // Without an origin, a missing Maximum makes the emitter throw ArgumentNullException,
          // which is turned into a missing-member error below.
          return TdsAstBuilder.Instance.FLErrLimit(maximum.GetValue(), Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
