/*
 * Represents a parenthesised field list as an immutable syntax node with three required children:
 * an opening punctuator, a sequence of items and a closing punctuator. Slot access, serialization
 * and Replace all walk these children in the order Lpar, Items, Rpar. Internal constructors check
 * all three for null, while the serializer and the error paths use protected constructors that
 * skip the check. The Builder exposes only the item sequence, either as a whole or through a
 * lazily created sequence builder. It rebuilds from an origin through Copy, which keeps the
 * origin's parentheses, or otherwise through OraEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// The EBNF production for FieldList is
  /// <code>lpar : SqlPunctuator items : Sequence&lt;FieldListItem> rpar : SqlPunctuator</code>.
  /// </summary>
  public class OraFieldList : OraCompound
  {
    /// <summary>
    /// Slot 0: the opening punctuator.
    /// </summary>
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// Slot 1: the items; it is filled through the sequence's own Fill rather than as a single
    /// child.
    /// </summary>
    public readonly Sequence<OraFieldListItem> Items;
    /// <summary>
    /// Slot 2: the closing punctuator.
    /// </summary>
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// Validation runs before chaining, so a null member throws and no node is made.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraFieldList(SqlPunctuator lpar, Sequence<OraFieldListItem> items, SqlPunctuator rpar)
      : this(MemberValidation(lpar, items, rpar) ? lpar : null, items, rpar, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<OraFieldListItem> items, SqlPunctuator rpar)
    {
      // Checks run in field order, so only the first null is named: with items and rpar both null,
      // the exception names Items.
      var __name = lpar == null ? "Lpar" : items == null ? "Items" : rpar == null ? "Rpar" : null;
      if (__name != null)
        throw new ArgumentNullException(__name, "OraFieldList must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only separates this overload; it stores its arguments without any null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraFieldList(SqlPunctuator lpar, Sequence<OraFieldListItem> items, SqlPunctuator rpar, int __filler) :
      base(0)
    {
      this.Lpar = lpar;
      this.Items = items;
      this.Rpar = rpar;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraFieldList(SqlPunctuator lpar, Sequence<OraFieldListItem> items, SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(lpar, items, rpar) ? lpar : null, items, rpar)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraFieldList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<OraFieldListItem> items, SqlPunctuator rpar)
      : base(ref locationInfo, false)
    {
      this.Lpar = lpar;
      this.Items = items;
      this.Rpar = rpar;
    }

    /// <summary>
    /// The error constructors below set no children, so Lpar, Items and Rpar stay null on error
    /// nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraFieldList(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraFieldList(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraFieldList(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraFieldList(PlainAtom node)
      : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.FieldList; } }
    /// <summary>
    /// Valid indexes are 0 to 2, matching SlotCount of 3; index 1 hands the slot to the sequence,
    /// and any other index throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
      case 0:
        return slot.Fill(Lpar);
      case 1:
        return Items.Fill(ref slot);
      case 2:
        return slot.Fill(Rpar);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    public const string NodeName = "FieldList";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OraFieldList, OraFieldList.Builder> Factory
    {
      // Created on first access and reused after that.
      get { return factory ?? (factory = new OraFieldList.NodeFactory()); }
    }
    private static OraFieldList.NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraFieldList, OraFieldList.Builder>
    {
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override OraFieldList CreateErrorNode(ref LocationInfo location)
      {
        return new OraFieldList(ref location);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override OraFieldList CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraFieldList(text);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public override OraFieldList.Builder CreateBuilder(OraFieldList node)
      {
        return new OraFieldList.Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF as a serializer delegate and selected by Key.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraFieldList>
    {
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
      public override long Key { get { return OraFieldList.uniqueKey; } }
      protected override void WriteChildren(OraFieldList node, SerializerContext ctx)
      {
        // Write order is Lpar, Items, Rpar; CreateObject reads in the same order, so changing one
        // side alone would misread the stream.
        ctx.Write(node.Lpar);
        node.Items.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      protected override OraFieldList CreateObject(SerializerContext ctx)
      {
        // Goes through the filler constructor, so deserialized members are not checked for null.
        return new OraFieldList((SqlPunctuator)ctx.Read(), Sequence<OraFieldListItem>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
      }
    }
    private const long uniqueKey = 639276723778535954L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraFieldList>
    {
      /// <summary>
      /// Only the items are copied from the origin; the punctuators are not held by the builder.
      /// </summary>
      public Builder(OraFieldList origin = null)
        : base(origin)
      {
        if(origin != null)
        {
          this.items = origin.Items;
        }
      }

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
      public override int TypeId { get { return OraConstants.FieldList; } }
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
      public SequenceBuilder<OraFieldListItem> ItemsBuilder
      { get { return this.itemsBuilder ?? (this.itemsBuilder = CreateSequenceBuilder(this.items)); } }
      public Sequence<OraFieldListItem> Items
      {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        get { return this.items; }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        set
        {
          this.items = value;
          SetModified();
          this.itemsBuilder = null;
        }
      }

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
      protected override OraFieldList BuildImpl()
      {
        // A sequence builder, if one was created, takes precedence over items; a null result from
        // it falls back to items.
        if(this.Origin != null)
        {
          // Copy keeps the origin's Lpar and Rpar and replaces only the items.
          return this.Origin.Copy((this.itemsBuilder == null ? null : this.itemsBuilder.Build()) ?? this.items, CopyTrackerToken);
        }
        else
        {
          try
          {
            // Without an origin, only the items and the builder's Comments are passed to the emit
            // call; an ArgumentNullException from it becomes the missing-member exception.
            return OraEmit.Instance.FieldList((this.itemsBuilder == null ? null : this.itemsBuilder.Build()) ?? this.items, Comments);
          }
          catch(ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
      }

      /// <summary>
      /// Holds the sequence as set directly or copied from the origin; it is overridden by
      /// itemsBuilder when that exists.
      /// </summary>
      private Sequence<OraFieldListItem> items;
      private SequenceBuilder<OraFieldListItem> itemsBuilder;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraFieldList Copy(Sequence<OraFieldListItem> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = OraEmit.Instance.CreateFieldList(this.Lpar, items ?? this.Items, this.Rpar);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateFieldList(ctx.Apply(this.Lpar), ctx.Apply(this.Items), ctx.Apply(this.Rpar));
    }
  }
}
