/*
 * Defines two immutable syntax-tree nodes for PL bounds clauses: a BETWEEN lower AND upper pair,
 * and an INDICES OF collection clause that may carry such a pair as an optional child. Each node
 * keeps its children in readonly fields and exposes them to generic tree walking through numbered
 * slots. It rebuilds itself through OraEmit for Copy and Replace, and round-trips through a nested
 * Serializer identified by a fixed long key. The public constructors run MemberValidation before
 * any field is set, while the error-node constructors leave every child null. Each nested Builder
 * holds mutable members and either copies its origin node with new values or asks OraEmit for a
 * fresh node.
 */
namespace Miberia.Ora.Sql.Ast
{

  public class OraPlBoundsClauseBetween
            : OraCompound
  {
    /// <summary>
    /// Field order here is the slot order in GetSlot (0 to 3) and the write and read order in
    /// Serializer; changing one means changing all three.
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlKeyword Between;

    public readonly Miberia.AnsiSql.AST.SqlExpr LowerBound;

    public readonly Miberia.AnsiSql.AST.SqlKeyword And;

    public readonly Miberia.AnsiSql.AST.SqlExpr UpperBound;

    public const string NodeName = "PlBoundsClauseBetween";
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data;
    /// OraPlBoundsClauseIndices uses a different value.
    /// </summary>
    private const long uniqueKey = 639276723780284254L;

    /// <summary>
    /// The conditional in the this(...) call makes MemberValidation run before the field-assigning
    /// constructor. Validation either throws or returns true, so between always passes through
    /// unchanged. The trailing 0 only selects the overload that has the __filler parameter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraPlBoundsClauseBetween(Miberia.AnsiSql.AST.SqlKeyword between, Miberia.AnsiSql.AST.SqlExpr lowerBound, Miberia.AnsiSql.AST.SqlKeyword and, Miberia.AnsiSql.AST.SqlExpr upperBound)
                : this((MemberValidation(between, lowerBound, and, upperBound) ? between : null), lowerBound, and, upperBound, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword between, Miberia.AnsiSql.AST.SqlExpr lowerBound, Miberia.AnsiSql.AST.SqlKeyword and, Miberia.AnsiSql.AST.SqlExpr upperBound)
    {
      // Checks the members in declaration order and reports only the first null one; for example,
      // with both and and upperBound null the exception names "And".
      string paramName = (between == null ? "Between" : (lowerBound == null ? "LowerBound" : (and == null ? "And" : (upperBound == null ? "UpperBound" : null))));
      if (paramName != null)
      {
        throw new System.ArgumentNullException(paramName, "OraPlBoundsClauseBetween must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Assigns the fields with no null checks. Serializer.CreateObject reaches this overload, so
    /// deserialized children are not validated again.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlBoundsClauseBetween(Miberia.AnsiSql.AST.SqlKeyword between, Miberia.AnsiSql.AST.SqlExpr lowerBound, Miberia.AnsiSql.AST.SqlKeyword and, Miberia.AnsiSql.AST.SqlExpr upperBound, int __filler)
                : base(0)
    {
      this.Between = between;
      this.LowerBound = lowerBound;
      this.And = and;
      this.UpperBound = upperBound;
    }

    /// <summary>
    /// Same validation as the first constructor, but it also records source location by forwarding
    /// to the location-first overload below.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraPlBoundsClauseBetween(Miberia.AnsiSql.AST.SqlKeyword between, Miberia.AnsiSql.AST.SqlExpr lowerBound, Miberia.AnsiSql.AST.SqlKeyword and, Miberia.AnsiSql.AST.SqlExpr upperBound, ref Zenletia.Common.AST.LocationInfo locationInfo)
                : this(ref locationInfo, (MemberValidation(between, lowerBound, and, upperBound) ? between : null), lowerBound, and, upperBound)
    {
    }

    /// <summary>
    /// Passes isError false to the base, because all four members have been validated by the
    /// caller.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlBoundsClauseBetween(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword between, Miberia.AnsiSql.AST.SqlExpr lowerBound, Miberia.AnsiSql.AST.SqlKeyword and, Miberia.AnsiSql.AST.SqlExpr upperBound)
                : base(ref locationInfo, false)
    {
      this.Between = between;
      this.LowerBound = lowerBound;
      this.And = and;
      this.UpperBound = upperBound;
    }

    /// <summary>
    /// Base error-node shape: it only sets location and the error flag, so all four child fields
    /// stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlBoundsClauseBetween(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text; NodeFactory.CreateErrorNode(text) uses it, and the children
    /// stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraPlBoundsClauseBetween(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                : base(text)
    {
    }

    /// <summary>
    /// Error node at a location with isError forced to true; NodeFactory.CreateErrorNode(ref
    /// location) uses it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraPlBoundsClauseBetween(ref Zenletia.Common.AST.LocationInfo locationInfo)
                : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlBoundsClauseBetween(Zenletia.Common.AST.PlainAtom node)
                : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.PlBoundsClauseBetween;

    /// <summary>
    /// Maps a slot index to a child in field order, matching SlotCount of 4. Any index outside 0 to
    /// 3 throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      return index switch {
        0 => slot.Fill(this.Between),
        1 => slot.Fill(this.LowerBound),
        2 => slot.Fill(this.And),
        3 => slot.Fill(this.UpperBound),
        _ => throw new System.ArgumentException("Index out of bounds"),
      };
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Returns the shared NodeFactory, creating it lazily on first access.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<OraPlBoundsClauseBetween, Builder> Factory
    {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Only the two expressions can be swapped; both keywords are reused as they are. A null
    /// argument means "keep the current value", so Copy can never clear a bound. For example,
    /// Copy(lowerBound: x) yields BETWEEN x AND this.UpperBound. TrackCopy then links the copy to
    /// this node using the optional token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraPlBoundsClauseBetween Copy(Miberia.AnsiSql.AST.SqlExpr lowerBound = null, Miberia.AnsiSql.AST.SqlExpr upperBound = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OraPlBoundsClauseBetween copy = OraEmit.Instance.CreatePlBoundsClauseBetween(this.Between, lowerBound ?? this.LowerBound, this.And, upperBound ?? this.UpperBound);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Runs the replacer context over every child, keywords included, in slot order, and emits a
      // new node from the results.
      return OraEmit.Instance.CreatePlBoundsClauseBetween(ctx.Apply(this.Between), ctx.Apply(this.LowerBound), ctx.Apply(this.And), ctx.Apply(this.UpperBound));
    }

    /// <summary>
    /// Supplies error nodes for both error shapes, and builders that start from an existing node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory
              : Zenletia.Common.AST.Factory<OraPlBoundsClauseBetween, Builder>
    {
      protected override OraPlBoundsClauseBetween CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new OraPlBoundsClauseBetween(ref location);
      }

      protected override OraPlBoundsClauseBetween CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new OraPlBoundsClauseBetween(text);
      }

      public override Builder CreateBuilder(OraPlBoundsClauseBetween node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported for composition as an ISerializerDelegate. WriteChildren and CreateObject must
    /// agree on member order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer
              : Zenletia.Common.AST.Compound.CompoundSerializer<OraPlBoundsClauseBetween>
    {
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(OraPlBoundsClauseBetween node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Between);
        ctx.Write(node.LowerBound);
        ctx.Write(node.And);
        ctx.Write(node.UpperBound);
      }

      protected override OraPlBoundsClauseBetween CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the four reads happen in the order Between,
        // LowerBound, And, UpperBound, matching WriteChildren. The trailing 0 picks the
        // non-validating constructor.
        return new OraPlBoundsClauseBetween((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Only the two expressions are builder members. Without an origin,
    /// OraEmit.PlBoundsClauseBetween receives just those two and the comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder
              : Zenletia.Common.AST.CompoundBuilder<OraPlBoundsClauseBetween>
    {
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> lowerBound;

      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> upperBound;

      /// <summary>
      /// With an origin, both members are seeded from it, so BuildImpl can copy the node unchanged
      /// if nothing is set afterward.
      /// </summary>
      public Builder(OraPlBoundsClauseBetween origin = null)
                  : base(origin)
      {
        if (origin != null)
        {
          this.lowerBound.Value = origin.LowerBound;
          this.upperBound.Value = origin.UpperBound;
        }
      }

      public override int TypeId => OraConstants.PlBoundsClauseBetween;

      public Miberia.AnsiSql.AST.SqlExpr LowerBound
      {
        get {
          return this.lowerBound.Value;
        }

        set {
          // Null is rejected here at assignment time, not at build time; a bound that is never
          // assigned is reported only when the node is built without an origin.
          this.lowerBound.SetValue(value ?? throw new System.ArgumentNullException("value", "LowerBound value can't be null."), this);
        }

      }

      /// <summary>
      /// Delegates to the base GetBuilder, passing the member by ref so the child builder is stored
      /// in this builder's own field.
      /// </summary>
      public TBuilder GetLowerBoundBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.lowerBound);
      }

      /// <summary>
      /// Attaches an existing builder as the source of the lower bound, in place of a plain value.
      /// </summary>
      public void SetLowerBoundBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
      {
        this.lowerBound.SetBuilder(builder, this);
      }

      /// <summary>
      /// The lambda returns the field by ref, so the proxy reads and writes this builder's storage
      /// itself rather than a copy of the member.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLowerBoundSlot()
      {
        return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (builder) => {
                    return ref builder.lowerBound;
        });
      }

      public Miberia.AnsiSql.AST.SqlExpr UpperBound
      {
        get {
          return this.upperBound.Value;
        }

        set {
          this.upperBound.SetValue(value ?? throw new System.ArgumentNullException("value", "UpperBound value can't be null."), this);
        }

      }

      public TBuilder GetUpperBoundBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.upperBound);
      }

      public void SetUpperBoundBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
      {
        this.upperBound.SetBuilder(builder, this);
      }

      /// <summary>
      /// Same by-ref proxy pattern as GetLowerBoundSlot, for the upper bound.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetUpperBoundSlot()
      {
        return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (builder) => {
                    return ref builder.upperBound;
        });
      }

      /// <summary>
      /// With an origin, the node is built by copying it with the current member values and the
      /// copy-tracker token. Without an origin, a new node is emitted with the builder's comments.
      /// </summary>
      protected override OraPlBoundsClauseBetween BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.lowerBound.GetValue(), this.upperBound.GetValue(), this.CopyTrackerToken);
        }
        else
        {
          try {
            return OraEmit.Instance.PlBoundsClauseBetween(this.lowerBound.GetValue(), this.upperBound.GetValue(), this.Comments);
          }
          catch (System.ArgumentNullException e) {
            // A missing bound surfaces from OraEmit as ArgumentNullException and is rethrown as
            // the builder's missing-member exception. The origin branch above is not wrapped this
            // way.
            throw this.GetMissingMemberException(e);
          }
        }  
      }
    }
  }

  /// <summary>
  /// Node for INDICES OF collection with an optional BETWEEN pair. Unlike the between node it
  /// derives from OraPlBoundsClause, not directly from OraCompound.
  /// </summary>
  public class OraPlBoundsClauseIndices
            : OraPlBoundsClause
  {
    public readonly OraKeyword Indices;

    public readonly Miberia.AnsiSql.AST.SqlKeyword Of;

    public readonly Miberia.AnsiSql.AST.SqlName Collection;

    /// <summary>
    /// Wrapped in Option because the between pair may be absent; for that reason MemberValidation
    /// does not check it.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<OraPlBoundsClauseBetween> BetweenNode;

    public const string NodeName = "PlBoundsClauseIndices";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723780287060L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraPlBoundsClauseIndices(OraKeyword indices, Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName collection, Zenletia.Common.AST.Option<OraPlBoundsClauseBetween> betweenNode)
                : this((MemberValidation(indices, of, collection) ? indices : null), of, collection, betweenNode, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword indices, Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName collection)
    {
      // Checks the three required members in order and names the first null one; betweenNode is
      // never checked.
      string paramName = (indices == null ? "Indices" : (of == null ? "Of" : (collection == null ? "Collection" : null)));
      if (paramName != null)
      {
        throw new System.ArgumentNullException(paramName, "OraPlBoundsClauseIndices must not contain null members.");
      }

      return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlBoundsClauseIndices(OraKeyword indices, Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName collection, Zenletia.Common.AST.Option<OraPlBoundsClauseBetween> betweenNode, int __filler)
                : base(0)
    {
      this.Indices = indices;
      this.Of = of;
      this.Collection = collection;
      this.BetweenNode = betweenNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraPlBoundsClauseIndices(OraKeyword indices, Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName collection, Zenletia.Common.AST.Option<OraPlBoundsClauseBetween> betweenNode, ref Zenletia.Common.AST.LocationInfo locationInfo)
                : this(ref locationInfo, (MemberValidation(indices, of, collection) ? indices : null), of, collection, betweenNode)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlBoundsClauseIndices(ref Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword indices, Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName collection, Zenletia.Common.AST.Option<OraPlBoundsClauseBetween> betweenNode)
                : base(ref locationInfo, false)
    {
      this.Indices = indices;
      this.Of = of;
      this.Collection = collection;
      this.BetweenNode = betweenNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlBoundsClauseIndices(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraPlBoundsClauseIndices(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                : base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraPlBoundsClauseIndices(ref Zenletia.Common.AST.LocationInfo locationInfo)
                : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlBoundsClauseIndices(Zenletia.Common.AST.PlainAtom node)
                : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.PlBoundsClauseIndices;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      // Slot 3 is filled by the Option itself, which covers the case where no between pair is
      // present.
      return index switch {
        0 => slot.Fill(this.Indices),
        1 => slot.Fill(this.Of),
        2 => slot.Fill(this.Collection),
        3 => this.BetweenNode.Fill(ref slot),
        _ => throw new System.ArgumentException("Index out of bounds"),
      };
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<OraPlBoundsClauseIndices, Builder> Factory
    {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// The between pair is passed as Nullable of Option so that "not given" (null, keep the current
    /// pair) differs from an explicit Option. This lets a caller pass an Option without a value to
    /// drop the pair. A null collection keeps the current one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraPlBoundsClauseIndices Copy(Miberia.AnsiSql.AST.SqlName collection = null, System.Nullable<Zenletia.Common.AST.Option<OraPlBoundsClauseBetween>> betweenNode = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OraPlBoundsClauseIndices copy = OraEmit.Instance.CreatePlBoundsClauseIndices(this.Indices, this.Of, collection ?? this.Collection, (betweenNode.HasValue ? betweenNode.Value : this.BetweenNode));
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Applies the replacer to the Option as a whole, so replacement can handle an absent between
      // pair.
      return OraEmit.Instance.CreatePlBoundsClauseIndices(ctx.Apply(this.Indices), ctx.Apply(this.Of), ctx.Apply(this.Collection), ctx.Apply(this.BetweenNode));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory
              : Zenletia.Common.AST.Factory<OraPlBoundsClauseIndices, Builder>
    {
      protected override OraPlBoundsClauseIndices CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new OraPlBoundsClauseIndices(ref location);
      }

      protected override OraPlBoundsClauseIndices CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new OraPlBoundsClauseIndices(text);
      }

      public override Builder CreateBuilder(OraPlBoundsClauseIndices node)
      {
        return new Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer
              : Zenletia.Common.AST.Compound.CompoundSerializer<OraPlBoundsClauseIndices>
    {
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(OraPlBoundsClauseIndices node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Indices);
        ctx.Write(node.Of);
        ctx.Write(node.Collection);
        // The Option serializes itself, including whether a value is present. CreateObject reads
        // it back with Option.Read at the same position.
        node.BetweenNode.Serialize(ctx);
      }

      protected override OraPlBoundsClauseIndices CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads in write order and uses the non-validating constructor, as the between node's
        // serializer does.
        return new OraPlBoundsClauseIndices((OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), Zenletia.Common.AST.Option<OraPlBoundsClauseBetween>.Read(ctx), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder
              : Zenletia.Common.AST.CompoundBuilder<OraPlBoundsClauseIndices>
    {
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> collection;

      /// <summary>
      /// Optional member; unlike Collection, its setter below accepts null.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<OraPlBoundsClauseBetween> betweenNode;

      public Builder(OraPlBoundsClauseIndices origin = null)
                  : base(origin)
      {
        if (origin != null)
        {
          this.collection.Value = origin.Collection;
          // The between member is seeded only when the origin has one; otherwise it is left unset.
          if (origin.BetweenNode.HasValue)
          {
            this.betweenNode.Value = origin.BetweenNode.Value;
          }
        }
      }

      public override int TypeId => OraConstants.PlBoundsClauseIndices;

      public Miberia.AnsiSql.AST.SqlName Collection
      {
        get {
          return this.collection.Value;
        }

        set {
          this.collection.SetValue(value ?? throw new System.ArgumentNullException("value", "Collection value can't be null."), this);
        }

      }

      public TBuilder GetCollectionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.collection);
      }

      public void SetCollectionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
      {
        this.collection.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetCollectionSlot()
      {
        return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (builder) => {
                    return ref builder.collection;
        });
      }

      public OraPlBoundsClauseBetween BetweenNode
      {
        get {
          return this.betweenNode.Value;
        }

        set {
          // No null check, because the between pair is optional.
          this.betweenNode.SetValue(value, this);
        }

      }

      public TBuilder GetBetweenNodeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlBoundsClauseBetween where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return this.GetBuilder<OraPlBoundsClauseBetween, TNode, TBuilder>(factory, ref this.betweenNode);
      }

      public void SetBetweenNodeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraPlBoundsClauseBetween
      {
        this.betweenNode.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<OraPlBoundsClauseBetween> GetBetweenNodeSlot()
      {
        return CreateMemberProxy<Builder, OraPlBoundsClauseBetween>(this, (builder) => {
                    return ref builder.betweenNode;
        });
      }

      protected override OraPlBoundsClauseIndices BuildImpl()
      {
        if (this.Origin != null)
        {
          // If a nested builder is attached, the between node is built from it; otherwise the
          // stored value is used. The result is always wrapped with Option.New, so Copy always
          // sees HasValue true and takes this value instead of the origin's pair.
          return this.Origin.Copy(this.collection.GetValue(), Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<OraPlBoundsClauseBetween>)this.betweenNode.Builder)?.Build() ?? this.betweenNode.Value), this.CopyTrackerToken);
        }
        else
        {
          try {
            // The same resolution as above, passed without an Option wrapper. A missing collection
            // raises ArgumentNullException, which the catch below converts.
            return OraEmit.Instance.PlBoundsClauseIndices(this.collection.GetValue(), ((Zenletia.Common.AST.IBuilder<OraPlBoundsClauseBetween>)this.betweenNode.Builder)?.Build() ?? this.betweenNode.Value, this.Comments);
          }
          catch (System.ArgumentNullException e) {
            throw this.GetMissingMemberException(e);
          }
        }  
      }
    }
  }
}
