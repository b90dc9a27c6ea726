/*
 * Represents a DB2 correlation clause as an immutable tree node: an optional AS keyword, an
 * optional correlation name and an optional column-name list. It extends the ANSI SQL correlation
 * node, which holds the keyword and the name, and adds ColumnNameList, exposing the three members
 * as slots 0 to 2. New nodes come from Db2Emit in several ways: directly, through Copy, through
 * Replace during tree rewriting, or through the Builder, which edits a mutable view and turns it
 * back into a node. The nested Serializer writes and reads the three members in one fixed order.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
  /* This class is auto-generated */
  public class Db2AsCorrelationName : Miberia.AnsiSql.AST.SqlAsCorrelationName
  {
    /// <summary>The constant for the fixed version of a complete Db2AsCorrelationName node.</summary>
    public const string NodeName = "AsCorrelationName";

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation ()
    {
      string memberValidationError = null;
      if (memberValidationError != null)
      {
        throw new ArgumentNullException (memberValidationError, "Db2AsCorrelationName must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Both internal constructors run MemberValidation inside the conditional, so the check happens
    /// before chaining to a protected constructor and aas passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AsCorrelationName(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> correlationName, Zenletia.Common.AST.Option<Db2ColumnList> columnNameList) : this(MemberValidation() ? aas : default, correlationName, columnNameList, 0) { }

    [ExcludeFromCodeCoverage]
    internal Db2AsCorrelationName(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> correlationName, Zenletia.Common.AST.Option<Db2ColumnList> columnNameList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? aas : default, correlationName, columnNameList) { }

    /// <summary>
    /// The int parameter only separates this overload from the internal one with the same member
    /// types; its value is not used, and the serializer calls this overload to skip
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AsCorrelationName (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> correlationName, Zenletia.Common.AST.Option<Db2ColumnList> columnNameList, int __filler)
      : base (aas, correlationName, 0)
    {
      // Discarding InitToken reads the static field set by the static constructor, which pulls in
      // Db2LanguageServices' initialization; each constructor repeats this.
      _ = InitToken;
      this.ColumnNameList = columnNameList;
    }

    [ExcludeFromCodeCoverage]
    protected Db2AsCorrelationName (ref LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> correlationName, Zenletia.Common.AST.Option<Db2ColumnList> columnNameList)
      : base (ref locationInfo, aas, correlationName)
    {
      _ = InitToken;
      this.ColumnNameList = columnNameList;
    }

    [ExcludeFromCodeCoverage]
    protected Db2AsCorrelationName (ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error node holding the raw text of the clause; NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AsCorrelationName (Sequence<PlainAtom> text)
      : base (text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Passes true for isError, giving the error node that NodeFactory creates at a source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AsCorrelationName (ref LocationInfo locationInfo)
      : base (ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2AsCorrelationName (PlainAtom node)
      : base (node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.AsCorrelationName; } }

    /// <summary>
    /// Slot order is 0 Aas, 1 CorrelationName, 2 ColumnNameList, matching SlotCount of 3 and the
    /// serializer's order; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot (int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
        {
          var member = this.Aas;
          return member.Fill (ref slot);
        }

        case 1:
        {
          var member = this.CorrelationName;
          return member.Fill (ref slot);
        }

        case 2: return this.ColumnNameList.Fill (ref slot);
        default: throw new ArgumentException ("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>The node factory.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<Db2AsCorrelationName, Db2AsCorrelationName.Builder> Factory
    {
      // The factory is created on first access and cached in the static field.
      get { return factory ?? (factory = new NodeFactory ()); }
    }

    /// <summary>Creates a rewritable sub-tree.</summary>
    [ExcludeFromCodeCoverage]
    public Db2AsCorrelationName Copy (
      bool? aas = null,
      Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>? correlationName = null,
      Zenletia.Common.AST.Option<Db2ColumnList>? columnNameList = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Each null argument keeps the current member; for aas, true creates a new AS keyword and
      // false removes it. Example: Copy(aas: false) on a node written as AS t gives a node with
      // only the name t.
      var node = Db2Emit.Instance.CreateAsCorrelationName(
        aas: aas.HasValue ? aas.Value ? (Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty : this.Aas,
        correlationName: correlationName.HasValue ? correlationName.Value : this.CorrelationName,
        columnNameList: columnNameList.HasValue ? columnNameList.Value : this.ColumnNameList);

      // Records the link from this node to its copy for the given token source.
      TrackCopy (node, trackerTokenSource);

      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
    {
      // Rebuilds the node with each member passed through the replacer context, so rewritten
      // children end up in a new parent.
      return Db2Emit.Instance.CreateAsCorrelationName (
        aas: ctx.Apply (this.Aas),
        correlationName: ctx.Apply (this.CorrelationName),
        columnNameList: ctx.Apply (this.ColumnNameList));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2AsCorrelationName, Db2AsCorrelationName.Builder>
    {
      protected override Db2AsCorrelationName CreateErrorNode (ref LocationInfo location)
      {
        return new Db2AsCorrelationName (ref location);
      }

      protected override Db2AsCorrelationName CreateErrorNode (Sequence<PlainAtom> text)
      {
        return new Db2AsCorrelationName (text);
      }

      public override Db2AsCorrelationName.Builder CreateBuilder (Db2AsCorrelationName node)
      {
        return new Db2AsCorrelationName.Builder (node);
      }
    }

    /// <summary>Class responsible for de-serializing Db2AsCorrelationName instances.</summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export (typeof (ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2AsCorrelationName>
    {
      /// <summary>
      /// Constant identifying this node type in serialized data.
      /// </summary>
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren (Db2AsCorrelationName node,
                                             SerializerContext ctx)
      {
        // Writes Aas, CorrelationName and ColumnNameList in this order; CreateObject reads them
        // back in the same order, so both must change together.
        var childBldr0 = node.Aas;
        childBldr0.Serialize (ctx);
        var childBldr1 = node.CorrelationName;
        childBldr1.Serialize (ctx);
        node.ColumnNameList.Serialize (ctx);
      }

      protected override Db2AsCorrelationName CreateObject (SerializerContext ctx)
      {
        // Uses the unchecked constructor, so deserialized members go straight into the node
        // without MemberValidation.
        return new Db2AsCorrelationName (
          Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
          Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx),
          Zenletia.Common.AST.Option<Db2ColumnList>.Read(ctx),
          0);
      }
    }

    /// <summary>
    /// The builder for a 'Db2AsCorrelationName' node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2AsCorrelationName>
    {
      /// <summary>
      /// Copies the origin's members into the builder; an absent AS keyword leaves aas null rather
      /// than false, so a later build keeps the origin's empty keyword.
      /// </summary>
      public Builder (Db2AsCorrelationName origin = null)
        : base (origin)
      {
        if (origin != null)
        {
          // Only presence is kept: the builder stores true, not the keyword token, so building
          // re-creates AS as a new keyword.
          if (origin.Aas.HasValue)
          {
            this.aas = origin.Aas.HasValue;
          }

          if (origin.CorrelationName.HasValue)
          {
            this.correlationName.Value = origin.CorrelationName.Value;
          }

          if (origin.ColumnNameList.HasValue)
          {
            this.columnNameList.Value = origin.ColumnNameList.Value;
          }
        }
      }

      public override int TypeId { get { return Db2Constants.AsCorrelationName; } }

      /// <summary>Indicates the optional AS keyword.</summary>
      public bool? Aas
      {
        get { return this.aas; }
        set
        {
          this.aas = value;
          SetModified ();
        }
      }

      public Miberia.AnsiSql.AST.SqlName CorrelationName
      {
        get { return this.correlationName.Value; }
        set { correlationName.SetValue (value, this); }
      }

      /// <summary>
      /// Obtains a child builder for the correlation name from the given factory through the member
      /// slot, so the name can be edited in place.
      /// </summary>
      public TBuilder GetCorrelationNameBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Miberia.AnsiSql.AST.SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder (factory, ref correlationName);
      }

      public void SetCorrelationNameBuilder<TNode> (IAstBuilder<TNode> builder)
        where TNode : Miberia.AnsiSql.AST.SqlName
      {
        correlationName.SetBuilder (builder, this);
      }

      /// <summary>
      /// The proxy reads and writes the correlationName member by reference through the accessor
      /// lambda.
      /// </summary>
      public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetCorrelationNameSlot ()
      {
        return CreateMemberProxy (this, new MemberAccessor<Miberia.AnsiSql.AST.SqlName, Db2AsCorrelationName.Builder> (builder => ref builder.correlationName));
      }

      public Db2ColumnList ColumnNameList
      {
        get { return this.columnNameList.Value; }
        set { columnNameList.SetValue (value, this); }
      }

      public TBuilder GetColumnNameListBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Db2ColumnList
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder (factory, ref columnNameList);
      }

      public Db2ColumnList.Builder GetColumnNameListBuilder ()
      {
        return GetColumnNameListBuilder (Db2ColumnList.Factory);
      }

      public void SetColumnNameListBuilder<TNode> (IAstBuilder<TNode> builder)
        where TNode : Db2ColumnList
      {
        columnNameList.SetBuilder (builder, this);
      }

      public MemberProxy<Db2ColumnList> GetColumnNameListSlot ()
      {
        return CreateMemberProxy (this, new MemberAccessor<Db2ColumnList, Db2AsCorrelationName.Builder> (builder => ref builder.columnNameList));
      }

      /// <summary>
      /// With an origin, building is a Copy of it, so untouched parts and copy tracking carry over
      /// and the AS flag follows Copy's null, true and false rule. Without an origin, Db2Emit
      /// builds a new node that also gets the builder's comments.
      /// </summary>
      protected override Db2AsCorrelationName BuildImpl ()
      {
        if (this.Origin != null)
        {
          return Origin.Copy (
            aas: this.Aas, 
            correlationName: Zenletia.Common.AST.Option.New (this.CorrelationName),
            columnNameList: Zenletia.Common.AST.Option.New (this.ColumnNameList),
            trackerTokenSource: CopyTrackerToken);
        }

        try
        {
          return Db2Emit.Instance.AsCorrelationName (
            aas: this.Aas,
            correlationName: this.CorrelationName,
            columnNameList: this.ColumnNameList,
            comments: this.Comments);
        }
        catch (ArgumentNullException e)
        {
          // A null required member surfaces from Db2Emit as an ArgumentNullException and is
          // rethrown as the builder's missing-member exception.
          throw GetMissingMemberException (e);
        }
      }

      /// <summary>
      /// Three states: null keeps the current keyword, true adds AS and false removes it.
      /// </summary>
      private bool? aas;

      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> correlationName;
      private BaseBuilder.Member<Db2ColumnList> columnNameList;

    }

    /// <summary>
    /// Runs once before the type is first used and copies the language services' token into
    /// InitToken.
    /// </summary>
    static Db2AsCorrelationName ()
    {
      InitToken = Db2LanguageServices.InitToken;
    }

    private static readonly Zenletia.Common.Nil InitToken;
    /// <summary>The factory instance.</summary>
    private static NodeFactory factory;
    /// <summary>Unique key value used on serialization.</summary>
    private const long uniqueKey = 639276723740307142L;
    /// <summary>The slot containing the ColumnNameList member.</summary>
    public readonly Zenletia.Common.AST.Option<Db2ColumnList> ColumnNameList;
  }
} // end of namespace
