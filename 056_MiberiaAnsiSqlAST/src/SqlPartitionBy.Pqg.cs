/*
 * Models a PARTITION BY clause: the PARTITION and BY keywords, and a parenthesized,
 * comma-separated sequence of partitioning elements. Through its interfaces it can stand as a
 * create-table option, a create-table property or a DDL option. The internal constructors validate
 * all five members before delegating to protected constructors that only store them. The other
 * constructors create error nodes, which the nested factory uses. The node exposes five child
 * slots in source order. The serializer writes and reads them in that same order, and a sequence
 * serializes itself in slot 3. The Builder lets callers either replace Elements as a whole or edit
 * it through a lazily created SequenceBuilder, and building prefers the builder's result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Zenletia.Common.Tools;



namespace Miberia.AnsiSql.AST
{
  // @@ Node declaration

  public class SqlPartitionBy : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption
  {
    // @@ Node definition
    /// <summary>
    /// SQL PARTITION word.
    /// </summary>        
    public readonly SqlKeyword Partition;
    
    /// <summary>
    /// SQL BY word.
    /// </summary>        
    public readonly SqlKeyword By;
    
    /// <summary>
    /// '(' symbol.
    /// </summary>        
    public readonly SqlPunctuator Lpar;
    
    /// <summary>
    /// SQL partitioning element sequence.
    /// </summary>        
    public readonly Sequence<ISqlPartitionByElement, SqlComma> Elements;
    
    /// <summary>
    /// ')' symbol.
    /// </summary>        
    public readonly SqlPunctuator Rpar;
    

    /// <summary>
    /// SqlPartitionBy node name.
    /// </summary>
    public new const string NodeName = "PartitionBy";// @@ Alias

    // @@ Node creation

    [ExcludeFromCodeCoverage]
    internal SqlPartitionBy(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar)
      : this(MemberValidation(partition, by, lpar, elements, rpar) ? partition : null, by, lpar, elements, rpar, 0)
    {
    }

    /// <summary>
    /// Checks members in declaration order and names the first null one. For example, with both
    /// lpar and rpar null the exception names "Lpar". An empty Elements sequence is not null, so it
    /// passes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar)
    {
      var memberValidation =
        partition == null ? "Partition" :
        by == null ? "By" :
        lpar == null ? "Lpar" :
        elements == null ? "Elements" :
        rpar == null ? "Rpar" :
        null;

      if (memberValidation != null)
      {
        throw new ArgumentNullException(memberValidation, "SqlPartitionBy must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Stores all five members without validation. The serializer's CreateObject reaches this
    /// overload by passing 0 as the extra int.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlPartitionBy(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar, int __filler)
      : base(0)
    {
      this.Partition = partition;
      this.By = by;
      this.Lpar = lpar;
      this.Elements = elements;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Same validate-then-store path as the five-argument internal constructor, but it also carries
    /// the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlPartitionBy(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(partition, by, lpar, elements, rpar) ? partition : null, by, lpar, elements, rpar)
    {
    }

    /// <summary>
    /// Passes false to the base, so the node is not marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlPartitionBy(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar)
      : base(ref locationInfo, false)
    {
      this.Partition = partition;
      this.By = by;
      this.Lpar = lpar;
      this.Elements = elements;
      this.Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected SqlPartitionBy(ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text; no members are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlPartitionBy(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error node from a location only; all five members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlPartitionBy(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
    }

    /// <summary>
    /// Builds the node from a single PlainAtom; no members are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlPartitionBy(PlainAtom node)
      : base(node)
    {
    }


    //-@@ End of node declaration



    // @@ Factory

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlPartitionBy, SqlPartitionBy.Builder>
    {
      /// <summary>
      /// Factory hook that maps a location to the error-node constructor.
      /// </summary>
      protected override SqlPartitionBy CreateErrorNode(ref LocationInfo location)
      {
        return new SqlPartitionBy(ref location);
      }

      protected override SqlPartitionBy CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlPartitionBy(text);
      }

      /// <summary>
      /// Returns a builder seeded from the given node, so edits start from its Elements.
      /// </summary>
      public override SqlPartitionBy.Builder CreateBuilder(SqlPartitionBy node)
      {
        return new SqlPartitionBy.Builder(node);
      }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlPartitionBy, SqlPartitionBy.Builder> Factory
    {
      // Created lazily on first read, with no locking; concurrent first reads may each create an
      // instance.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    //-@@ End of factory


    // @@ Constants

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SqlConstants.PartitionBy; }
    }

    //-@@ End of constant

    // @@ Getters

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indices 0 to 4 follow source order, with Elements at 3. The sequence fills the slot itself
      // instead of going through slot.Fill. Any other index throws ArgumentException.
      switch (index)
      {
        case 0: return slot.Fill(Partition);
        case 1: return slot.Fill(By);
        case 2: return slot.Fill(Lpar);
        case 3: return this.Elements.Fill(ref slot);
        case 4: return slot.Fill(Rpar);
        default: throw new ArgumentException("Index out of bounds");
      }
    }


    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      // Must equal the number of cases GetSlot handles.
      get { return 5; }
    }

    //-@@ End of getters

    // @@ Construction

    [ExcludeFromCodeCoverage]
    public SqlPartitionBy Copy(
      Sequence<ISqlPartitionByElement, SqlComma> elements = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Only Elements can be replaced, and null keeps the current sequence. The keywords and both
      // parentheses are always taken from this node.
      var node = SqlEmit.Instance.CreatePartitionBy(this.Partition, this.By, this.Lpar, elements ?? this.Elements, this.Rpar);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node with every child, Elements included, passed through ctx.Apply in slot
      // order.
      return SqlEmit.Instance.CreatePartitionBy(
        ctx.Apply(this.Partition),
        ctx.Apply(this.By),
        ctx.Apply(this.Lpar),
        ctx.Apply(this.Elements),
        ctx.Apply(this.Rpar));
    }

    //-@@ End of construction

    // @@ Serialization

    private const long uniqueKey = 639276723485412925L;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<SqlPartitionBy>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(SqlPartitionBy node, SerializerContext ctx)
      {
        ctx.Write(node.Partition);
        ctx.Write(node.By);
        ctx.Write(node.Lpar);
        // The sequence writes itself here, and CreateObject reads it back with Sequence.Read at
        // the same position. Moving it breaks the round trip for Rpar too.
        node.Elements.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      protected override SqlPartitionBy CreateObject(SerializerContext ctx)
      {
        // Reads the five children in the order WriteChildren wrote them and uses the unvalidated
        // constructor through the trailing 0.
        return new SqlPartitionBy(
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlPunctuator)ctx.Read(),
          Sequence<ISqlPartitionByElement, SqlComma>.Read(ctx),
          (SqlPunctuator)ctx.Read(),
          0);
      }
    }
    //-@@ End of serialization
    
    // @@ Builder

    /// <summary>
    /// SqlPartitionBy builder class.    
    /// </summary>
    /// <remarks>
    /// Use instances of this class to represent SqlPartitionBy.<br />
    /// When a null value is assigned to a Sequence or a List the value is changed 
    /// to an empty sequence.<br />
    /// When a null value is assigned to a Compound parameter, the value is changed
    /// to an instance of a Missing node.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlPartitionBy>
    {
      /// <summary>
      /// Holds the whole Elements sequence; for a builder made from a node it starts as that node's
      /// sequence.
      /// </summary>
      private Sequence<ISqlPartitionByElement, SqlComma> elements;
      /// <summary>
      /// Editable view of elements, created only when ElementsBuilder is first read.
      /// </summary>
      private SequenceBuilder<ISqlPartitionByElement, SqlComma> elementsBuilder;
      public Builder(SqlPartitionBy origin = null) : base(origin)
      {
        if (origin != null) {
          this.elements = origin.Elements;
        }
      }

      /// <summary>
      /// Type id.
      /// </summary>
      /// <value>Type id of SqlPartitionBy nodes</value>    
      public override int TypeId {
        get { return SqlConstants.PartitionBy; }
      }

      public SequenceBuilder<ISqlPartitionByElement, SqlComma> ElementsBuilder {
        get {
          // The first read creates the SequenceBuilder from whatever elements holds at that
          // moment, and later reads return that same builder.
          return this.elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder(elements));
        }
      }

      public Sequence<ISqlPartitionByElement, SqlComma> Elements {
        get { return this.elements; }
        // Setting Elements discards any pending SequenceBuilder. That way the assigned sequence,
        // not earlier edits made through the builder, is what BuildImpl uses.
        set {
          this.elements = value;
          SetModified();
          elementsBuilder = null;
      }
      }

      protected override SqlPartitionBy BuildImpl()
      {
        if (Origin != null)
        {
          // If ElementsBuilder was ever read, its built result is used; otherwise the stored
          // sequence is used. If both are null, Copy keeps the origin's elements.
          return Origin.Copy(elementsBuilder?.Build() ?? elements, CopyTrackerToken);
        }

        try
        {
          // Without an origin, creation goes through SqlEmit with the chosen elements and the
          // builder's comments. A null-argument failure there becomes the builder's missing-member
          // exception.
          return SqlEmit.Instance.PartitionBy(elementsBuilder?.Build() ?? elements, Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
    //-@@ End of builder
  }
}
