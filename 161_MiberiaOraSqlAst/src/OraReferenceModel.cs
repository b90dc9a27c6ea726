/*
 * Holds one immutable syntax-tree node for a reference-model clause: a keyword, a name, an ON
 * keyword, a parenthesised subquery, model column clauses and optional cell reference options. The
 * internal constructors check the seven required children and then pass them to protected
 * constructors that store them. Error nodes are built from a location or from raw text instead.
 * GetSlot, the Serializer and Replace all walk the children in the same source order. Copy and the
 * nested Builder rebuild the node through OraEmit.Instance, replacing only the name, subquery,
 * column clauses and cell options, while the keywords and parentheses are reused.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using SqlOption = Zenletia.Common.AST.Option;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// Read-only node; every child field is readonly and set once in a constructor.
  /// </summary>
  public class OraReferenceModel
      : OraCompound
  {
    public readonly OraKeyword Reference;
    public readonly SqlName ReferenceModelName;
    public readonly SqlKeyword On;
    public readonly SqlPunctuator Lpar;
    public readonly SqlSubQuery SubQuery;
    public readonly SqlPunctuator Rpar;
    public readonly OraModelColumnClauses ModelColumnClauses;
    /// <summary>
    /// Optional child, so MemberValidation does not check it, and both GetSlot and the Serializer
    /// go through Option's own Fill and Serialize.
    /// </summary>
    public readonly Option<OraCellReferenceOptions> CellReferenceOptions;
    public const string NodeName = "ReferenceModel";
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key, which pairs serialized data with this node type.
    /// </summary>
    private const long uniqueKey = 639276723780679034L;
    /// <summary>
    /// Calls MemberValidation inside the constructor initializer, so null children throw before any
    /// base constructor runs; it only ever returns true, so reference passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraReferenceModel(OraKeyword reference, SqlName referenceModelName, SqlKeyword on, SqlPunctuator lpar, SqlSubQuery subQuery, SqlPunctuator rpar, OraModelColumnClauses modelColumnClauses, Option<OraCellReferenceOptions> cellReferenceOptions)
        : this(
            MemberValidation(reference, referenceModelName, on, lpar, subQuery, rpar, modelColumnClauses) ? reference : null,
            referenceModelName,
            on,
            lpar,
            subQuery,
            rpar,
            modelColumnClauses,
            cellReferenceOptions, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword reference, SqlName referenceModelName, SqlKeyword on, SqlPunctuator lpar, SqlSubQuery subQuery, SqlPunctuator rpar, OraModelColumnClauses modelColumnClauses)
    {
      // Reports only the first null child in declaration order, e.g. if both on and subQuery are
      // null the exception names "On"; cellReferenceOptions is never checked.
      var nullMemberName =
          reference == null ? "Reference" :
          referenceModelName == null ? "ReferenceModelName" :
          on == null ? "On" :
          lpar == null ? "Lpar" :
          subQuery == null ? "SubQuery" :
          rpar == null ? "Rpar" :
          modelColumnClauses == null ? "ModelColumnClauses" :
        /*otherwise*/ null;
      if (nullMemberName != null)
        throw new ArgumentNullException(nullMemberName, "OraReferenceModel must not contain null members.");
      return true;
    }
    /// <summary>
    /// The unused int parameter gives this overload a different signature from the internal one
    /// with the same children, and this path skips MemberValidation; the Serializer reaches it by
    /// passing 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraReferenceModel(OraKeyword reference, SqlName referenceModelName, SqlKeyword on, SqlPunctuator lpar, SqlSubQuery subQuery, SqlPunctuator rpar, OraModelColumnClauses modelColumnClauses, Option<OraCellReferenceOptions> cellReferenceOptions, int __filler) :
      base(0)
    {
      Reference = reference;
      ReferenceModelName = referenceModelName;
      On = on;
      Lpar = lpar;
      SubQuery = subQuery;
      Rpar = rpar;
      ModelColumnClauses = modelColumnClauses;
      CellReferenceOptions = cellReferenceOptions;
    }
    /// <summary>
    /// Same validation as the first internal constructor, but also records where the node lies in
    /// the source through locationInfo.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraReferenceModel(OraKeyword reference, SqlName referenceModelName, SqlKeyword on, SqlPunctuator lpar, SqlSubQuery subQuery, SqlPunctuator rpar, OraModelColumnClauses modelColumnClauses, Option<OraCellReferenceOptions> cellReferenceOptions, ref LocationInfo locationInfo)
      : this(
            ref locationInfo,
            MemberValidation(reference, referenceModelName, on, lpar, subQuery, rpar, modelColumnClauses) ? reference : null,
            referenceModelName,
            on,
            lpar,
            subQuery,
            rpar,
            modelColumnClauses,
            cellReferenceOptions)
    {
    }
    /// <summary>
    /// Passes isError false to the base, marking a well-formed node built from validated children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraReferenceModel(ref LocationInfo locationInfo, OraKeyword reference, SqlName referenceModelName, SqlKeyword on, SqlPunctuator lpar, SqlSubQuery subQuery, SqlPunctuator rpar, OraModelColumnClauses modelColumnClauses, Option<OraCellReferenceOptions> cellReferenceOptions)
      : base(ref locationInfo, false)
    {
      Reference = reference;
      ReferenceModelName = referenceModelName;
      On = on;
      Lpar = lpar;
      SubQuery = subQuery;
      Rpar = rpar;
      ModelColumnClauses = modelColumnClauses;
      CellReferenceOptions = cellReferenceOptions;
    }
    /// <summary>
    /// Lets a subclass choose the error flag; the child fields are left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraReferenceModel(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Builds an error node from a run of raw atoms; NodeFactory uses it when the text could not be
    /// parsed into children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraReferenceModel(Sequence<PlainAtom> text)
      : base(text)
    {
    }
    /// <summary>
    /// Error node at a location with every child field null; NodeFactory uses it for location-based
    /// error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraReferenceModel(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected OraReferenceModel(PlainAtom node)
      : base(node)
    {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.ReferenceModel; }
    }
    /// <summary>
    /// Slot indexes follow source order, 0 for the keyword through 7 for the cell options; any
    /// other index, including a negative one, throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Reference);
        case 1: return slot.Fill(ReferenceModelName);
        case 2: return slot.Fill(On);
        case 3: return slot.Fill(Lpar);
        case 4: return slot.Fill(SubQuery);
        case 5: return slot.Fill(Rpar);
        case 6: return slot.Fill(ModelColumnClauses);
        case 7: return CellReferenceOptions.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 8; } }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraReferenceModel, Builder>
    {
      protected override OraReferenceModel CreateErrorNode(ref LocationInfo location)
      {
        return new OraReferenceModel(ref location);
      }
      protected override OraReferenceModel CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraReferenceModel(text);
      }
      public override Builder CreateBuilder(OraReferenceModel node)
      {
        return new Builder(node);
      }
    }
    [ExcludeFromCodeCoverage]
    public static Factory<OraReferenceModel, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer
      : CompoundSerializer<OraReferenceModel>
    {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// The write order must match the order in which CreateObject reads the children back, or the
      /// casts there would get the wrong child.
      /// </summary>
      protected override void WriteChildren(OraReferenceModel node, SerializerContext ctx)
      {
        ctx.Write(node.Reference);
        ctx.Write(node.ReferenceModelName);
        ctx.Write(node.On);
        ctx.Write(node.Lpar);
        ctx.Write(node.SubQuery);
        ctx.Write(node.Rpar);
        ctx.Write(node.ModelColumnClauses);
        node.CellReferenceOptions.Serialize(ctx);
      }
      /// <summary>
      /// Goes through the filler constructor, so deserialised nodes are not checked for null
      /// children.
      /// </summary>
      protected override OraReferenceModel CreateObject(SerializerContext ctx)
      {
        return new OraReferenceModel(
            (OraKeyword)ctx.Read(),
            (SqlName)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (SqlPunctuator)ctx.Read(),
            (SqlSubQuery)ctx.Read(),
            (SqlPunctuator)ctx.Read(),
            (OraModelColumnClauses)ctx.Read(), Option<OraCellReferenceOptions>.Read(ctx), 0);
      }
    }
    /// <summary>
    /// Any argument left null keeps the current child; cellReferenceOptions is a nullable wrapper,
    /// so passing an Option with no value removes the cell options, while passing null keeps them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraReferenceModel Copy(SqlName referenceModelName = null, SqlSubQuery subQuery = null, OraModelColumnClauses modelColumnClauses = null, Option<OraCellReferenceOptions>? cellReferenceOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Reference, On, Lpar and Rpar are always reused from this node, because Copy has no
      // parameters for them.
      var copy = OraEmit.Instance.CreateReferenceModel(
          Reference,
          referenceModelName ?? ReferenceModelName,
          On,
          Lpar,
          subQuery ?? SubQuery,
          Rpar,
          modelColumnClauses ?? ModelColumnClauses,
          cellReferenceOptions.HasValue ? cellReferenceOptions.Value : CellReferenceOptions);
      // Records the new node against this one, using the token source if one is given.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    /// <summary>
    /// Applies the context to every child in slot order and builds a fresh node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateReferenceModel(
          ctx.Apply(Reference),
          ctx.Apply(ReferenceModelName),
          ctx.Apply(On),
          ctx.Apply(Lpar),
          ctx.Apply(SubQuery),
          ctx.Apply(Rpar),
          ctx.Apply(ModelColumnClauses),
          ctx.Apply(CellReferenceOptions));
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraReferenceModel>
    {
      /// <summary>
      /// Only these four children can be set; the keywords and parentheses come from the origin
      /// node or from OraEmit when the node is built.
      /// </summary>
      private Member<SqlName> referenceModelName;
      private Member<SqlSubQuery> subQuery;
      private Member<OraModelColumnClauses> modelColumnClauses;
      private Member<OraCellReferenceOptions> cellReferenceOptions;

      /// <summary>
      /// With an origin, the members start from its children; the cell options member stays unset
      /// when the origin has none.
      /// </summary>
      public Builder(OraReferenceModel origin = null)
        :base(origin)
      {
        if (origin != null)
        {
          referenceModelName.Value = origin.ReferenceModelName;
          subQuery.Value = origin.SubQuery;
          modelColumnClauses.Value = origin.ModelColumnClauses;
          if (origin.CellReferenceOptions.HasValue)
            cellReferenceOptions.Value = origin.CellReferenceOptions.Value;
        }
      }
      public override int TypeId
      {
        get { return OraConstants.ReferenceModel; }
      }
      public SqlName ReferenceModelName
      {
        get { return referenceModelName.Value; }
        set
        {
          // A throw expression rejects null, so a required child can't be cleared through this
          // setter.
          referenceModelName.SetValue(value ?? throw new ArgumentNullException("value", "ReferenceModelName value can't be null."), this);
        }
      }
      public TBuilder GetReferenceModelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlName
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Gets or makes a child builder for this member through the given factory.
        return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref referenceModelName);
      }
      public void SetReferenceModelNameBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlName
      {
        referenceModelName.SetBuilder(builder, this);
      }
      public MemberProxy<SqlName> GetReferenceModelNameSlot()
      {
        // The proxy reaches the field through a ref-returning lambda, so changes through the proxy
        // write into this builder's member.
        return CreateMemberProxy(this, (builder) => ref builder.referenceModelName);
      }

      public SqlSubQuery SubQuery
      {
        get { return subQuery.Value; }
        set
        {
          subQuery.SetValue(value ?? throw new ArgumentNullException("value", "SubQuery value can't be null."), this);
        }
      }
      public TBuilder GetSubQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlSubQuery
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<SqlSubQuery, TNode, TBuilder>(factory, ref subQuery);
      }
      public void SetSubQueryBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlSubQuery
      {
        subQuery.SetBuilder(builder, this);
      }
      public MemberProxy<SqlSubQuery> GetSubQuerySlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.subQuery);
      }

      public OraModelColumnClauses ModelColumnClauses
      {
        get { return modelColumnClauses.Value; }
        set
        {
          modelColumnClauses.SetValue(value ?? throw new ArgumentNullException("value", "ModelColumnClauses value can't be null."), this);
        }
      }
      public TBuilder GetModelColumnClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : OraModelColumnClauses
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<OraModelColumnClauses, TNode, TBuilder>(factory, ref modelColumnClauses);
      }
      public void SetModelColumnClausesBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : OraModelColumnClauses
      {
        modelColumnClauses.SetBuilder(builder, this);
      }
      public MemberProxy<OraModelColumnClauses> GetModelColumnClausesSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.modelColumnClauses);
      }

      public OraCellReferenceOptions CellReferenceOptions
      {
        get { return cellReferenceOptions.Value; }
        set
        {
          // Unlike the required members, null is accepted here because this child is optional.
          cellReferenceOptions.SetValue(value, this);
        }
      }
      public TBuilder GetCellReferenceOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : OraCellReferenceOptions
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<OraCellReferenceOptions, TNode, TBuilder>(factory, ref cellReferenceOptions);
      }
      public void SetCellReferenceOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : OraCellReferenceOptions
      {
        cellReferenceOptions.SetBuilder(builder, this);
      }
      public MemberProxy<OraCellReferenceOptions> GetCellReferenceOptionsSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.cellReferenceOptions);
      }

      /// <summary>
      /// A nested builder, if present, wins over a plain value for the cell options; with an origin
      /// the result goes through Copy, so the origin's keywords and tracking are kept.
      /// </summary>
      protected override OraReferenceModel BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(
              referenceModelName.GetValue(),
              subQuery.GetValue(),
              modelColumnClauses.GetValue(),
              Option.New((cellReferenceOptions.Builder?.Build() ?? cellReferenceOptions.Value)),
              CopyTrackerToken);

        // Without an origin, OraEmit.Instance.ReferenceModel creates the node and also receives
        // the builder's Comments.
        try
        {
          return OraEmit.Instance.ReferenceModel(
              referenceModelName.GetValue(),
              subQuery.GetValue(),
              modelColumnClauses.GetValue(),
              cellReferenceOptions.Builder?.Build() ?? cellReferenceOptions.Value,
              Comments);

        }
        catch (ArgumentNullException ex)
        {
          // Turns a null-argument failure, raised when a required member was never set, into the
          // base builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
