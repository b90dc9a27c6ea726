/*
 * Represents an Oracle PARTITION BY list as an immutable syntax node with five members: two
 * keywords, optional opening and closing parentheses, and a comma-separated expression sequence.
 * The internal constructors reject a null Partition, By or Items before delegating to the
 * protected constructors that assign fields; the serializer skips that check by calling the
 * filler-int overload directly. Tree walkers reach the members through GetSlot, which uses the
 * same order the serializer writes them in. Changes always produce new nodes, through Copy,
 * through Replace during a rewrite, or through the nested Builder, which ends in Copy when it has
 * an origin node.
 */
#pragma warning disable

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Immutable;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// QueryPartitionClause
  /// 
  /// Grammar production:
  /// 
  ///   queryPartitionClause :
  ///       PARTITION BY [ LPAR ] ( expr T_COMMA )+ [ RPAR ]
  ///   ;
  /// </summary>
  public class OraQueryPartitionClause: OraCompound
  {
    /// <summary>
    /// Required keyword, exposed as slot 0 and written first by the serializer.
    /// </summary>
    public readonly SqlKeyword Partition;
    public readonly SqlKeyword By;
    /// <summary>
    /// Present only when the list is parenthesised; Lpar and Rpar are separate options, and Copy
    /// and the Builder set them independently.
    /// </summary>
    public readonly Option<SqlPunctuator> Lpar;
    /// <summary>
    /// Required: the validating constructors throw ArgumentNullException naming Items when it is
    /// null.
    /// </summary>
    public readonly Sequence<SqlExpr, SqlComma> Items;
    public readonly Option<SqlPunctuator> Rpar;

    public const string NodeName = "QueryPartitionClause";

    #region Constructors

    /// <summary>
    /// MemberValidation runs inside the chained-constructor argument, so a null member throws
    /// before any field is set; the trailing 0 selects the protected assigning overload instead of
    /// recursing into this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraQueryPartitionClause(
      SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> items, Option<SqlPunctuator> rpar
    ) : this(MemberValidation(partition, by, items) ? partition : null, by, lpar, items, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword partition, SqlKeyword by, Sequence<SqlExpr, SqlComma> items)
    {
      // Reports only the first null found, checked in the order Partition, By, Items; for example,
      // with both By and Items null the exception names By. Lpar and Rpar are options and are not
      // checked.
      string param = partition == null ? "Partition" :
                     by == null ? "By" :
                     items == null ? "Items" :
                     null;

      if (param != null)
      {
        throw new ArgumentNullException(param, "OraQueryPartitionClause must not contain null members.");
      }

      // Returning true lets the call sit inside the conditional in the constructor initializer,
      // which then passes partition through unchanged.
      return true;
    }

    /// <summary>
    /// The __filler parameter only distinguishes this signature from the validating internal
    /// overload; its value is ignored.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraQueryPartitionClause(
      SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> items, Option<SqlPunctuator> rpar, int __filler
    ) : base(0)
    {
      Partition = partition;
      By = by;
      Lpar = lpar;
      Items = items;
      Rpar = rpar;
    }

    ///<inheritdoc />
    [ExcludeFromCodeCoverage]
    internal OraQueryPartitionClause(
      SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> items, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo
    ) : this(ref locationInfo, MemberValidation(partition, by, items) ? partition : null, by, lpar, items, rpar)
    {
    }

    ///<inheritdoc />
    [ExcludeFromCodeCoverage]
    protected OraQueryPartitionClause(
      ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> items, Option<SqlPunctuator> rpar
    ) : base(ref locationInfo, isError: false)
    {
      Partition = partition;
      By = by;
      Lpar = lpar;
      Items = items;
      Rpar = rpar;
    }

    ///<inheritdoc />
    [ExcludeFromCodeCoverage]
    protected OraQueryPartitionClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    ///<summary>
    ///Creates an Error node with the given <paramref name="text"/> as its content.
    ///</summary>
    [ExcludeFromCodeCoverage]
    protected internal OraQueryPartitionClause(Sequence<PlainAtom> text) : base(text) {}

    ///<summary>
    ///Creates an Error node with the given <paramref name="locationInfo"/> as its content.
    ///</summary>
    [ExcludeFromCodeCoverage]
    protected internal OraQueryPartitionClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

    ///<summary>
    ///Creates an Error node from a single plain atom. If the node is not a plain atom, changes it for an Error node with <paramref name="text"/> as its content
    ///</summary>
    [ExcludeFromCodeCoverage]
    protected OraQueryPartitionClause(PlainAtom node): base(node)
    {
    }
    #endregion

    #region Public and protected methods

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.QueryPartitionClause; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill(Partition);
        case 1: return slot.Fill(By);
        // Options and sequences fill the slot through their own Fill method, while the required
        // keywords are passed to slot.Fill.
        case 2: return Lpar.Fill(ref slot);
        case 3: return Items.Fill(ref slot);
        case 4: return Rpar.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must stay equal to the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    /// <summary>
    /// Returned as Serializer.Key to tag this node type's serializer.
    /// </summary>
    private const long uniqueKey = 639276723780742820;

    private static OraQueryPartitionClause.NodeFactory factory = null;
    [ExcludeFromCodeCoverage]
    public static Factory<OraQueryPartitionClause, OraQueryPartitionClause.Builder> Factory
    {
      // Created on first access and reused after that.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OraQueryPartitionClause, OraQueryPartitionClause.Builder>
    {
      [ExcludeFromCodeCoverage]
      protected override OraQueryPartitionClause CreateErrorNode(ref LocationInfo location)
      {
        return new OraQueryPartitionClause(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override OraQueryPartitionClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraQueryPartitionClause(text);
      }

      public override OraQueryPartitionClause.Builder CreateBuilder(OraQueryPartitionClause node)
      {
        return new OraQueryPartitionClause.Builder(node);
      }
    }

    ///<summary>
    ///Creates a modified copy of the node.
    ///Null parameters will be replaced by their corresponding current value of the node.
    ///</summary>
    ///<param name="lpar">Since this is a nullable feature, pass a boolean to specify if you want the null or a new value(node or string) as in the constructors.</param>
    [ExcludeFromCodeCoverage]
    public OraQueryPartitionClause Copy(
      bool? lpar = null, Sequence<SqlExpr, SqlComma> items = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      // Partition and By always come from this node, because Copy has no parameters for them. For
      // lpar, null keeps the current option, true supplies a fresh Lpar punctuator and false gives
      // an empty option. For example, Copy(lpar: false) on a parenthesised clause drops the
      // opening parenthesis and keeps Rpar as it is. Items is replaced only when a non-null
      // sequence is passed.
      var node = OraEmit.Instance.CreateQueryPartitionClause(Partition, By,
        lpar != null ? ( lpar.Value ? Option.New((SqlPunctuator)AnsiSql.AST.Punctuator.Lpar) : (Option<SqlPunctuator>)Option.Empty ) : Lpar,
        items != null ? items : Items, rpar != null ? ( rpar.Value ? Option.New((SqlPunctuator)AnsiSql.AST.Punctuator.Rpar) : (Option<SqlPunctuator>)Option.Empty ) : Rpar);
      // Records the copy against the given tracker token source, which may be null.
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every member, including the keywords, passes through the replacer, and the result is a new
      // node from the factory method; this node is left unchanged.
      return OraEmit.Instance.CreateQueryPartitionClause(ctx.Apply(Partition), ctx.Apply(By), ctx.Apply(Lpar), ctx.Apply(Items), ctx.Apply(Rpar));
    }
    #endregion

    #region Nested Types

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraQueryPartitionClause>
    {
      [ExcludeFromCodeCoverage]
      public override long Key { get { return uniqueKey; } }

      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(OraQueryPartitionClause node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject: Partition, By, Lpar, Items,
        // Rpar.
        ctx.Write(node.Partition);
        ctx.Write(node.By);
        node.Lpar.Serialize(ctx);
        node.Items.Serialize(ctx);
        node.Rpar.Serialize(ctx);
      }

      [ExcludeFromCodeCoverage]
      protected override OraQueryPartitionClause CreateObject(SerializerContext ctx)
      {
        // Arguments are evaluated left to right, so each Read consumes the next written member;
        // the filler overload skips the null check on the deserialized values.
        return new OraQueryPartitionClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OraQueryPartitionClause>
    {
      /// <summary>
      /// Null means keep the origin's value when the builder has an origin; true or false set or
      /// clear the parenthesis, as in Copy.
      /// </summary>
      private bool? lpar;
      private Sequence<SqlExpr, SqlComma> items;
      private SequenceBuilder<SqlExpr, SqlComma> itemsBuilder;
      private bool? rpar;

      public Builder(OraQueryPartitionClause origin = null) : base(origin)
      {
        if(origin != null)
        {
          // Only a present parenthesis is recorded, as true; an absent one leaves lpar null, which
          // Copy also treats as keeping the origin's empty option.
          if(origin.Lpar.HasValue)
            lpar = origin.Lpar.HasValue;
          items = origin.Items;
          if(origin.Rpar.HasValue)
            rpar = origin.Rpar.HasValue;
        }
      }

      public override int TypeId { get { return OraConstants.QueryPartitionClause; } }

      public System.Nullable<bool> Lpar
      {
        get { return lpar; }
        set
        {
          lpar = value;
          SetModified();
        }
      }

      public SequenceBuilder<SqlExpr, SqlComma> ItemsBuilder
      {
        // Created from the current items on first use; once it exists, BuildImpl builds from it
        // and ignores the items field.
        get { return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items)); }
      }
      public Sequence<SqlExpr, SqlComma> Items
      {
        get { return items; }
        set
        {
          items = value;
          SetModified();
          // Discards any pending sequence builder so that the assigned sequence is used at build
          // time.
          itemsBuilder = null;
        }
      }

      public System.Nullable<bool> Rpar
      {
        get { return rpar; }
        set
        {
          rpar = value;
          SetModified();
        }
      }

      [ExcludeFromCodeCoverage]
      protected override OraQueryPartitionClause BuildImpl()
      {
        // With an origin, the result is a Copy, so Partition and By come from the origin node.
        if(Origin != null)
          return Origin.Copy(lpar, (itemsBuilder != null ? itemsBuilder.Build() : items), rpar, CopyTrackerToken);

        try
        {
          // Without an origin, the node comes from the builder's parenthesis flags, items and
          // Comments; the builder itself holds no Partition or By.
          return OraEmit.Instance.QueryPartitionClause(
            lpar, (itemsBuilder != null ? itemsBuilder.Build() : items), rpar, Comments);
        }
        catch(ArgumentNullException ex)
        {
          // Converts the null-member exception into the builder's missing-member error.
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
#pragma warning restore
#pragma warning restore 1591
