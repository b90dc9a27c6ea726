/*
 * Represents a HASHAMP call in the syntax tree as five children in source order: keyword, left
 * parenthesis, optional value expression, optional map option and right parenthesis. The internal
 * constructors check the three required tokens before chaining to the base class. The slot
 * accessors, the serializer, Copy and Replace all walk the children in that same order. New nodes
 * come from TdEmit.Instance, and Builder either copies an origin node or emits a fresh one from
 * its two optional members.
 */
namespace Miberia.T12Data.Sql.Ast
{
  using Miberia.AnsiSql.AST;
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using Ansi_sql = Miberia.AnsiSql.AST;
  /// <summary>
  /// Represents an Hashamp function.
  /// </summary>
  public class TdHashampFunction : TdBaseHashFunction
  {
    /// <summary>
    /// The name of this node type.
    /// </summary>
    public const string NodeName = "HashampFunction";
    /// <summary>
    /// Created on first read of Factory and reused after that.
    /// </summary>
    private static TdHashampFunction.NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723623621136L;
    /// <summary>
    /// Exposes the base class Keyword under this function's name.
    /// </summary>
    public TdKeyword Hashamp
    {
      get
      {
        return this.Keyword;
      }
    }

    /// <summary>Initializes a new instance of the <see cref="TdHashampFunction"/> class.</summary>
    [ExcludeFromCodeCoverage]
    internal TdHashampFunction(
      TdKeyword keyword,
      Ansi_sql::SqlPunctuator lpar,
      Option<Miberia.AnsiSql.AST.SqlExpr> value,
      Option<TdMapOption> mapOption,
      Ansi_sql::SqlPunctuator rpar) : this(
      MemberValidation(keyword, lpar, rpar) ? keyword : null,
      lpar,
      value,
      mapOption,
      rpar,
      0)
    {
    }

    /// <summary>
    /// Checks keyword, then lpar, then rpar, and throws on the first null, so the value and map
    /// option are never checked here. It returns true so it can sit inside a constructor chain; the
    /// null branch of "? keyword : null" is never reached because a failed check throws first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      TdKeyword keyword,
      Ansi_sql::SqlPunctuator lpar,
      Ansi_sql::SqlPunctuator rpar)
    {
      // For example, with a keyword present and both lpar and rpar null, the exception names only
      // "Lpar".
      string paramName = keyword == null ? "Keyword" : (lpar == null ? "Lpar" : (rpar == null ? "Rpar" : null));
      if (paramName != null)
        throw new ArgumentNullException(paramName, "TdHashampFunction must not contain null members.");
      return true;
    }

    /// <summary>Initializes a new instance of the <see cref="TdHashampFunction"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected TdHashampFunction(
      TdKeyword keyword,
      Ansi_sql::SqlPunctuator lpar,
      Option<Miberia.AnsiSql.AST.SqlExpr> value,
      Option<TdMapOption> mapOption,
      Ansi_sql::SqlPunctuator rpar,
      int __filler)
      : base(keyword, lpar, value, mapOption, rpar, 0)
    {
    }

    /// <summary>
    /// Validates the required tokens and then forwards to the protected overload; placing the
    /// location first is what selects that overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdHashampFunction(
      TdKeyword keyword,
      Ansi_sql::SqlPunctuator lpar,
      Option<Miberia.AnsiSql.AST.SqlExpr> value,
      Option<TdMapOption> mapOption,
      Ansi_sql::SqlPunctuator rpar,
      ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(keyword, lpar, rpar) ? keyword : null, lpar, value, mapOption, rpar)
    {
    }

    /// <summary>
    /// Passes straight to the base class without validation. The internal overload calls it after
    /// its checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdHashampFunction(
      ref LocationInfo locationInfo,
      TdKeyword keyword,
      Ansi_sql::SqlPunctuator lpar,
      Option<Miberia.AnsiSql.AST.SqlExpr> value,
      Option<TdMapOption> mapOption,
      Ansi_sql::SqlPunctuator rpar)
      : base(ref locationInfo, keyword, lpar, value, mapOption, rpar)
    {
    }

    /// <summary>
    /// Builds a node from a location only, with the error flag chosen by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdHashampFunction(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Builds a node from a plain text sequence; NodeFactory uses it for error nodes made from
    /// text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdHashampFunction(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Builds a node from a location with the error flag always true; NodeFactory uses it for
    /// location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdHashampFunction(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdHashampFunction(PlainAtom node)
      : base(node)
    {
    }

    /// <summary>
    /// The same type id as Builder.TypeId, so nodes and their builders stay paired.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TdConstants.HashampFunction;
      }
    }

    /// <summary>
    /// Maps indexes 0 to 4 to the children in source order. The optional members fill the slot
    /// through their Option, and any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill((Atom)this.Keyword);
        case 1:
          return slot.Fill((Atom)this.Lpar);
        case 2:
          return this.Value.Fill(ref slot);
        case 3:
          return this.MapOption.Fill(ref slot);
        case 4:
          return slot.Fill((Atom)this.Rpar);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 5;
      }
    }

    /// <summary>The node factory for creating <see cref="TdHashampFunction"/> nodes.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdHashampFunction, TdHashampFunction.Builder> Factory
    {
      get
      {
        return TdHashampFunction.factory ?? (TdHashampFunction.factory = new TdHashampFunction.NodeFactory());
      }
    }

    /// <summary>
    /// Lets code that only knows the base hash function type copy this node; it forwards to Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdBaseHashFunction CopyBaseHashFunction(
      Option<Miberia.AnsiSql.AST.SqlExpr>? value,
      Option<TdMapOption>? mapOption,
      ICopyTrackerTokenSource trackerTokenSource)
    {
      return this.Copy(value, mapOption, trackerTokenSource);
    }

    /// <summary>
    ///   Creates a deep copy of this object.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdHashampFunction Copy(Option<Miberia.AnsiSql.AST.SqlExpr>? value = null, Option<TdMapOption>? mapOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps this node's member, and a supplied Option replaces it. For example,
      // Copy(mapOption: x) keeps Value and takes x as the map option. The keyword and both
      // parentheses are always taken from this node.
      TdHashampFunction copy = TdEmit.Instance.CreateHashampFunction(this.Keyword, this.Lpar, value.HasValue ? value.Value : this.Value, mapOption.HasValue ? mapOption.Value : this.MapOption, this.Rpar);
      // Passes the new node and the token source, null by default, to TrackCopy.
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the context to each of the five children in slot order and emits a new node from
      // the results.
      return TdEmit.Instance.CreateHashampFunction(ctx.Apply<TdKeyword>(this.Keyword), ctx.Apply<Ansi_sql::SqlPunctuator>(this.Lpar), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Value), ctx.Apply<TdMapOption>(this.MapOption), ctx.Apply<Ansi_sql::SqlPunctuator>(this.Rpar));
    }

    /// <summary>
    /// Produces error nodes from a location or from text, and builders that wrap an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdHashampFunction, TdHashampFunction.Builder>
    {
      protected override TdHashampFunction CreateErrorNode(ref LocationInfo location)
      {
        return new TdHashampFunction(ref location);
      }

      protected override TdHashampFunction CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdHashampFunction(text);
      }

      public override TdHashampFunction.Builder CreateBuilder(TdHashampFunction node)
      {
        return new TdHashampFunction.Builder(node);
      }
    }

    /// <summary>
    /// The Export attribute makes the serializer discoverable through composition as an
    /// ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdHashampFunction>
    {
      public override long Key
      {
        get
        {
          return TdHashampFunction.uniqueKey;
        }
      }

      protected override void WriteChildren(
        TdHashampFunction node,
        SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject; changing either one alone
        // breaks deserialization.
        ctx.Write<TdKeyword>(node.Keyword);
        ctx.Write<Ansi_sql::SqlPunctuator>(node.Lpar);
        node.Value.Serialize(ctx);
        node.MapOption.Serialize(ctx);
        ctx.Write<Ansi_sql::SqlPunctuator>(node.Rpar);
      }

      protected override TdHashampFunction CreateObject(SerializerContext ctx)
      {
        // Uses the constructor with the filler argument, so deserialized nodes skip
        // MemberValidation. Each cast expects the stream to yield children in the written order.
        return new TdHashampFunction((TdKeyword) ctx.Read(), (Ansi_sql::SqlPunctuator) ctx.Read(), Option<Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), Option<TdMapOption>.Read(ctx), (Ansi_sql::SqlPunctuator) ctx.Read(), 0);
      }
    }

    /// <summary>
    /// A class for building new <see cref="TdHashampFunction"/> nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdHashampFunction>
    {
      /// <summary>
      /// Each member can hold either a node or a nested builder; BuildImpl prefers the nested
      /// builder's output.
      /// </summary>
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> value;
      private BaseBuilder.Member<TdMapOption> mapOption;

      public Builder(TdHashampFunction origin = null)
        : base(origin)
      {
        // With no origin, both members start unset. With an origin, only members the origin has
        // are copied, and the tokens come from the origin at build time.
        if (origin == null)
          return;
        if (origin.Value.HasValue)
          this.value.Value = origin.Value.Value;
        if (!origin.MapOption.HasValue)
          return;
        this.mapOption.Value = origin.MapOption.Value;
      }

      public override int TypeId
      {
        get
        {
          return TdConstants.HashampFunction;
        }
      }

      public Miberia.AnsiSql.AST.SqlExpr Value
      {
        get
        {
          return this.value.Value;
        }
        set
        {
          // The builder passes itself as the owner of the member it sets.
          this.value.SetValue(value, this);
        }
      }

      public TBuilder GetValueBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Miberia.AnsiSql.AST.SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Passes the field by reference so the returned nested builder is stored in this builder's
        // member.
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.value);
      }

      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
      {
        this.value.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlExpr>) builder, this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot()
      {
        // The proxy receives a reference to the field, so reading or writing through it changes
        // this builder's member directly.
        return BaseBuilder.CreateMemberProxy<TdHashampFunction.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (builder =>
        {
            ref BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> valuePtr = ref builder.value;
            return ref valuePtr;
        }));
      }

      public TdMapOption MapOption
      {
        get
        {
          return this.mapOption.Value;
        }
        set
        {
          this.mapOption.SetValue(value, this);
        }
      }

      public TBuilder GetMapOptionBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdMapOption
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Works like GetValueBuilder, storing the nested builder in the map option member.
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<TdMapOption, TNode, TBuilder>(factory, ref this.mapOption);
      }

      public void SetMapOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdMapOption
      {
        this.mapOption.SetBuilder((IAstBuilder<TdMapOption>) builder, this);
      }

      public MemberProxy<TdMapOption> GetMapOptionSlot()
      {
        return BaseBuilder.CreateMemberProxy<TdHashampFunction.Builder, TdMapOption>(this, (builder =>
        {
            ref BaseBuilder.Member<TdMapOption> mapOptionPtr = ref builder.mapOption;
            return ref mapOptionPtr;
        }));
      }

      protected override TdHashampFunction BuildImpl()
      {
        // With an origin, both members are passed to Copy explicitly, so the result takes the
        // builder's state for them while keeping the origin's keyword and parentheses.
        if (this.Origin != null)
          return this.Origin.Copy(new Option<Miberia.AnsiSql.AST.SqlExpr>?(Option.New<Miberia.AnsiSql.AST.SqlExpr>(((IBuilder<Miberia.AnsiSql.AST.SqlExpr>) this.value.Builder)?.Build() ?? this.value.Value)), new Option<TdMapOption>?(Option.New<TdMapOption>(((IBuilder<TdMapOption>) this.mapOption.Builder)?.Build() ?? this.mapOption.Value)), this.CopyTrackerToken);
        try
        {
          // Without an origin, only the value, the map option and the builder's comments are
          // supplied to the emitter.
          return TdEmit.Instance.HashampFunction(((IBuilder<Miberia.AnsiSql.AST.SqlExpr>) this.value.Builder)?.Build() ?? this.value.Value, ((IBuilder<TdMapOption>) this.mapOption.Builder)?.Build() ?? this.mapOption.Value, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Turns a null-argument failure from the emitter into the builder's missing-member
          // exception.
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
