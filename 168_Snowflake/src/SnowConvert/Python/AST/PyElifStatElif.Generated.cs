/*
 * Represents an elif clause whose tail is another chained PyElifStat, holding the keyword, the
 * condition expression, the colon, the block and that next node. The public-facing constructors
 * first run MemberValidation, which rejects any null member, and then delegate to protected
 * constructors that pass four members to the base and keep the chained node in ElifStat. GetSlot,
 * Replace and the Serializer all visit the five children in the same order: Elif, NamedExpr,
 * Colon, Block, ElifStat. Copy and Replace build new nodes through PyEmit rather than mutating
 * this one. The nested Builder collects changed members and produces a node either by copying an
 * origin node or by emitting a fresh one.
 */
namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>
  /// This class is used to represent a compount node "ElifStatElif" which is part of the PyAST.
  /// </summary>
  public class PyElifStatElif : Snowflake.SnowConvert.Python.AST.PyElifStat
  {
    /// <summary>
    /// The chained <see cref="PyElifStat"/> member.
    /// </summary>
    public readonly PyElifStat ElifStat;
    /// <summary>
    /// Name of the node.
    /// </summary>
    public new const string NodeName = "ElifStatElif";

    #pragma warning disable CS0169
    /// <summary>
    /// Backing store for the Factory property below, which creates a single Factory431 on first
    /// access and reuses it afterwards.
    /// </summary>
    private static Snowflake.SnowConvert.Python.AST.PyElifStatElif.Factory431 factory;

    #pragma warning restore CS0169
    /// <summary>
    /// Unique key used to identify this compound class.
    /// </summary>
    private const long uniqueKey = 638309936253300210L;
    /// <summary>
    /// Return the rule name that this node represents.
    /// </summary>
    public override string GetName()
    {
      // The reported name comes from the chained node, not from this one. On error instances,
      // which never set ElifStat, the null-conditional makes this return null.
      return ElifStat?.GetName();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PyElifStatElif" /> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyElifStatElif(PyKeyword @elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat) : this(MemberValidation(@elif, namedExpr, colon, block, elifStat) ? @elif : default, namedExpr, colon, block, elifStat, default)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyKeyword @elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat)
    {
      // A null elifStat is reported under PyElifStat.NodeName instead of a literal name like the
      // other members.
      string paramName = @elif is default(PyKeyword) ? "Elif" : namedExpr is default(PyNamedExpr) ? "NamedExpr" : colon is default(PyPunctuator) ? "Colon" : block is default(PyBlock) ? "Block" : elifStat is default(PyElifStat) ? PyElifStat.NodeName : default;
      if (paramName != default)
        throw new System.ArgumentNullException(paramName, "PyElifStatElif must not contain null members.");

      return true;
    }

    /// <summary>
    /// The int parameter only gives this overload a signature distinct from the five-argument
    /// internal constructor. The base receives default as its fifth argument, and the chained node
    /// is stored in this class's own field. No null check runs on this path.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyElifStatElif(PyKeyword @elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat, int __filler): base(@elif, namedExpr, colon, block, default)
    {
      ElifStat = elifStat;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="PyElifStatElif" /> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyElifStatElif(PyKeyword @elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@elif, namedExpr, colon, block, elifStat) ? @elif : default, namedExpr, colon, block, elifStat)
    {
    }

    /// <summary>
    /// Location-carrying counterpart of the constructor above. The base gets four members, and
    /// ElifStat is assigned here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyElifStatElif(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKeyword @elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat): base(ref locationInfo, @elif, namedExpr, colon, block)
    {
      ElifStat = elifStat;
    }
    /// <summary>
    /// Initializes an error instance of the <see cref="PyElifStatElif" /> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyElifStatElif(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {

    }

    /// <summary>
    /// Error node built from raw text. Every member, including ElifStat, stays unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyElifStatElif(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node at a source location. It passes true as the base's isError flag and leaves all
    /// members unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyElifStatElif(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    /// <summary>
    /// Copy constructor of <see cref="PyElifStatElif" /> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyElifStatElif(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }
    /// <inheritdoc/>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.ElifStatElif;

    /// <summary>
    /// Slot indices must stay in step with the order used by the Serializer and by Replace.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Elif);
        case 1: return slot.Fill(NamedExpr);
        case 2: return slot.Fill(Colon);
        case 3: return slot.Fill(Block);
        case 4: return slot.Fill(ElifStat);
        // Any index outside 0 to 4 throws, which matches SlotCount of 5.
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    /// <inheritdoc/>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;
    /// <summary>
    /// Gets the associated node Factory.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyElifStatElif, Snowflake.SnowConvert.Python.AST.PyElifStatElif.Builder> Factory => factory ?? (factory = new());

    /// <summary>
    /// Forwards to Copy with a default elifStat, which Copy treats as keeping the current chained
    /// node. Only the condition and block can change through this path.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Snowflake.SnowConvert.Python.AST.PyElifStat CopyElifStat(Snowflake.SnowConvert.Python.AST.PyNamedExpr namedExpr, Snowflake.SnowConvert.Python.AST.PyBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(namedExpr, block, default, trackerTokenSource);
    }
    /// <summary>
    /// Creates a copy from this <see cref="PyElifStatElif" />.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Snowflake.SnowConvert.Python.AST.PyElifStatElif Copy(Snowflake.SnowConvert.Python.AST.PyNamedExpr namedExpr = default, Snowflake.SnowConvert.Python.AST.PyBlock block = default, Snowflake.SnowConvert.Python.AST.PyElifStat elifStat = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // Null arguments fall back to this node's current values, so Copy can replace members but
      // never clear them. Elif and Colon are always reused. For example, Copy(block: b) yields the
      // same keyword, condition, colon and tail, with b as the block.
      var copy = Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateElifStatElif(Elif, namedExpr ?? NamedExpr, Colon, block ?? Block, elifStat ?? ElifStat);
      // The new node is handed to TrackCopy together with the token source, which may be default.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Each of the five children is passed through the replacer context in slot order, and a new
      // node is emitted from the results.
      return Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateElifStatElif(ctx.Apply<Snowflake.SnowConvert.Python.AST.PyKeyword>(Elif), ctx.Apply<Snowflake.SnowConvert.Python.AST.PyNamedExpr>(NamedExpr), ctx.Apply<Snowflake.SnowConvert.Python.AST.PyPunctuator>(Colon), ctx.Apply<Snowflake.SnowConvert.Python.AST.PyBlock>(Block), ctx.Apply<Snowflake.SnowConvert.Python.AST.PyElifStat>(ElifStat));
    }

    /// <summary>
    /// Supplies error nodes through the two error constructors, and builders seeded from an
    /// existing node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory431 : Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyElifStatElif, Snowflake.SnowConvert.Python.AST.PyElifStatElif.Builder>
    {
      protected override Snowflake.SnowConvert.Python.AST.PyElifStatElif CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        // Uses the location-only constructor, which marks the node as an error.
        return new Snowflake.SnowConvert.Python.AST.PyElifStatElif(ref location);
      }

      protected override Snowflake.SnowConvert.Python.AST.PyElifStatElif CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new Snowflake.SnowConvert.Python.AST.PyElifStatElif(text);
      }

      public override Snowflake.SnowConvert.Python.AST.PyElifStatElif.Builder CreateBuilder(Snowflake.SnowConvert.Python.AST.PyElifStatElif node)
      {
        return new Snowflake.SnowConvert.Python.AST.PyElifStatElif.Builder(node);
      }
    }
    /// <summary>
    /// Binary serializer for PyElifStatElif compound.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Snowflake.SnowConvert.Python.AST.PyElifStatElif>
    {
      /// <summary>
      /// Gets the serializer key used to record this node class.
      /// </summary>
      public override long Key => uniqueKey;
      /// <inheritdoc/>
      protected override void WriteChildren(Snowflake.SnowConvert.Python.AST.PyElifStatElif node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Write order defines the binary layout and must match the read order in CreateObject.
        ctx.Write<PyKeyword>(node.Elif);
        ctx.Write<PyNamedExpr>(node.NamedExpr);
        ctx.Write<PyPunctuator>(node.Colon);
        ctx.Write<PyBlock>(node.Block);
        ctx.Write<PyElifStat>(node.ElifStat);
      }
      /// <inheritdoc/>
      protected override Snowflake.SnowConvert.Python.AST.PyElifStatElif CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads the children in the order they were written. Passing default as the last argument
        // selects the protected six-argument constructor, so deserialized members bypass
        // MemberValidation.
        return new Snowflake.SnowConvert.Python.AST.PyElifStatElif((Snowflake.SnowConvert.Python.AST.PyKeyword)ctx.Read(), (Snowflake.SnowConvert.Python.AST.PyNamedExpr)ctx.Read(), (Snowflake.SnowConvert.Python.AST.PyPunctuator)ctx.Read(), (Snowflake.SnowConvert.Python.AST.PyBlock)ctx.Read(), (Snowflake.SnowConvert.Python.AST.PyElifStat)ctx.Read(), default);
      }
    }
    /// <summary>
    /// Builder class used to create a new <see cref="PyElifStatElif"/> instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<Snowflake.SnowConvert.Python.AST.PyElifStatElif>
    {
      /// <summary>
      /// Position for the <see cref="NamedExpr"/> member.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Python.AST.PyNamedExpr> namedExpr;
      /// <summary>
      /// Position for the <see cref="Block"/> member.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Python.AST.PyBlock> block;
      /// <summary>
      /// Position for the <see cref="ElifStat"/> member.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Python.AST.PyElifStat> elifStat;
      /// <summary>
      /// Initializes a new instance of the <see cref="PyElifStatElif.Builder"/> class.
      /// </summary>
      public Builder(Snowflake.SnowConvert.Python.AST.PyElifStatElif origin = null) : base(origin)
      {
        // Without an origin, all three member positions stay empty until they are set.
        if (origin == null) return;
        // Only NamedExpr, Block and ElifStat are copied. The keyword and colon are not editable
        // through this builder.
        this.namedExpr.Value = origin.NamedExpr;
        this.block.Value = origin.Block;
        this.elifStat.Value = origin.ElifStat;
      }
      /// <inheritdoc/>
      public override int TypeId => PyConstants.ElifStatElif;
      /// <summary>
      /// Gets or sets the <see cref="PyElifStatElif.NamedExpr"/> value.
      /// </summary>
      public Snowflake.SnowConvert.Python.AST.PyNamedExpr NamedExpr { get => namedExpr.Value; set => namedExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "NamedExpr value can't be null."), this); }
      /// <summary>
      /// Gets the <see cref="PyElifStatElif.NamedExpr"/> builder.
      /// </summary>
      public TBuilder GetNamedExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Python.AST.PyNamedExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref namedExpr);

      /// <summary>
      /// Attaches a child builder to the condition position, so the condition can be supplied by
      /// that builder instead of a fixed value.
      /// </summary>
      public void SetNamedExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Python.AST.PyNamedExpr => namedExpr.SetBuilder(builder, this);

      /// <summary>
      /// Returns a proxy over the namedExpr position. The lambda returns the field by reference, so
      /// the proxy reads and writes the builder's own member.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Python.AST.PyNamedExpr> GetNamedExprSlot() => CreateMemberProxy(this, (builder) => ref builder.namedExpr);

      /// <summary>
      /// Gets or sets the <see cref="PyElifStatElif.Block"/> value.
      /// </summary>
      public Snowflake.SnowConvert.Python.AST.PyBlock Block { get => block.Value; set => block.SetValue(value ?? throw new System.ArgumentNullException("value", "Block value can't be null."), this); }
      /// <summary>
      /// Gets the <see cref="PyElifStatElif.Block"/> builder.
      /// </summary>
      public TBuilder GetBlockBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Python.AST.PyBlock where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref block);

      /// <summary>
      /// Convenience overload that uses PyBlock.Factory to obtain a block builder.
      /// </summary>
      public Snowflake.SnowConvert.Python.AST.PyBlock.Builder GetBlockBuilder() => GetBlockBuilder(Snowflake.SnowConvert.Python.AST.PyBlock.Factory);

      /// <summary>
      /// Attaches a child builder to the block position.
      /// </summary>
      public void SetBlockBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Python.AST.PyBlock => block.SetBuilder(builder, this);

      /// <summary>
      /// Proxy over the block position, resolved by reference like the condition slot.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Python.AST.PyBlock> GetBlockSlot() => CreateMemberProxy(this, (builder) => ref builder.block);

      /// <summary>
      /// Gets or sets the <see cref="PyElifStatElif.ElifStat"/> value.
      /// </summary>
      public Snowflake.SnowConvert.Python.AST.PyElifStat ElifStat { get => elifStat.Value; set => elifStat.SetValue(value ?? throw new System.ArgumentNullException("value", "ElifStat value can't be null."), this); }
      /// <summary>
      /// Gets the <see cref="PyElifStatElif.ElifStat"/> builder.
      /// </summary>
      public TBuilder GetElifStatBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Python.AST.PyElifStat where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref elifStat);

      /// <summary>
      /// Attaches a child builder to the chained-elif position.
      /// </summary>
      public void SetElifStatBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Python.AST.PyElifStat => elifStat.SetBuilder(builder, this);

      /// <summary>
      /// Proxy over the elifStat position, resolved by reference.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Python.AST.PyElifStat> GetElifStatSlot() => CreateMemberProxy(this, (builder) => ref builder.elifStat);

      /// <inheritdoc/>
      protected override Snowflake.SnowConvert.Python.AST.PyElifStatElif BuildImpl()
      {
        // When an origin exists, its Copy keeps any member passed as null, so unset positions keep
        // the origin's values. For the block, a nested builder's result takes precedence over a
        // stored value.
        if (Origin != null)
          return Origin.Copy(namedExpr.GetValue(), block.Builder?.Build() ?? block.Value, elifStat.GetValue(), CopyTrackerToken);

        try
        {
          // Arguments go in the order condition, chained node, block, comments, which differs from
          // the constructor order. No keyword or colon is passed here.
          return Snowflake.SnowConvert.Python.AST.PyEmit.Instance.ElifStatElif(namedExpr.GetValue(), elifStat.GetValue(), block.Builder?.Build() ?? block.Value, Comments);
        }
        catch (System.ArgumentNullException ex)
        {
          // A null member reported by PyEmit is rethrown through GetMissingMemberException instead
          // of as the raw ArgumentNullException.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
