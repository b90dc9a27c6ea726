/*
 * Represents an action node for a DML label, holding six keyword members in the order Do, Insert,
 * For, Missing, Update, Rows, of which Missing and Update are optional. The validating internal
 * constructors reject null required keywords. The serializer rebuilds nodes through the
 * unvalidated constructor, reading children in the same order it writes them. Changes always
 * produce new nodes: Copy and the Builder toggle only the two optional keywords through bool?
 * flags, and Replace passes every member through a ReplacerContext. The nested factory supplies
 * error nodes and builders.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
  /// <summary>
  /// Derives from TdsTPumpDmlLabelAction, so an instance can be stored in the Action member of a
  /// DML label node.
  /// </summary>
  public class TdsTPumpDmlLabelDoInsert : TdsTPumpDmlLabelAction
  {
    /// <summary>
    /// So it can be searched in the AST as a unique node.
    /// This value should never change for this node type.
    /// </summary>
    public const string NodeName = "TPumpDmlLabelDoInsert";

    /// <summary>
    /// Cached NodeFactory, created on the first read of Factory.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Node serialization Id. Shouldn't ever change.
    /// </summary>
    private const long uniqueKey = 639276723739343537L;
    /// <summary>
    /// Do, Insert, For and Rows are required and checked by MemberValidation. Missing and Update
    /// are optional keywords held as Option values.
    /// </summary>
    public readonly TdsKeyword Do;
    public readonly TdsKeyword Insert;
    public readonly TdsKeyword For;
    public readonly Option<TdsKeyword> Missing;
    public readonly Option<TdsKeyword> Update;
    public readonly TdsKeyword Rows;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelDoInsert(TdsKeyword @do, TdsKeyword insert, TdsKeyword @for, Option<TdsKeyword> missing, Option<TdsKeyword> update, TdsKeyword rows)
    : this(MemberValidation(@do, insert, @for, rows) ? @do : null, insert, @for, missing, update, rows, 0) { }
    
    /// <summary>
    /// Reports the first null among Do, Insert, For and Rows, checked in that order, as an
    /// ArgumentNullException. The optional keywords are not checked.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword @do, TdsKeyword insert, TdsKeyword @for, TdsKeyword rows)
    {
      string error = null;

      if (@do == null) error = "Do";
      else if (insert == null) error = "Insert";
      else if (@for == null) error = "For";
      else if (rows == null) error = "Rows";

      if (error != null) throw new ArgumentNullException(error, "TdsTPumpDmlLabelDoInsert must not contain null members.");

      return true;
    }


    /// <summary>
    /// Assigns fields without validation. The int parameter only distinguishes this overload, and
    /// it is the one the serializer calls.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTPumpDmlLabelDoInsert(TdsKeyword @do, TdsKeyword insert, TdsKeyword @for, Option<TdsKeyword> missing, Option<TdsKeyword> update, TdsKeyword rows, int __filler) 
      : base(0)
    {
      this.Do = @do;
      this.Insert = insert;
      this.For = @for;
      this.Missing = missing;
      this.Update = update;
      this.Rows = rows;
    }

    /// <summary>
    /// Validating overload that also keeps the source location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelDoInsert(TdsKeyword @do, TdsKeyword insert, TdsKeyword @for, Option<TdsKeyword> missing, Option<TdsKeyword> update, TdsKeyword rows, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@do, insert, @for, rows) ? @do : null, insert, @for, missing, update, rows)
    { }

    /// <summary>
    /// Passes isError false to the base, marking a well-formed node, unlike the location-only error
    /// constructor below, which passes true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTPumpDmlLabelDoInsert(ref LocationInfo locationInfo, TdsKeyword @do, TdsKeyword insert, TdsKeyword @for, Option<TdsKeyword> missing, Option<TdsKeyword> update, TdsKeyword rows) 
      : base(ref locationInfo, false)
    {
      this.Do = @do;
      this.Insert = insert;
      this.For = @for;
      this.Missing = missing;
      this.Update = update;
      this.Rows = rows;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTPumpDmlLabelDoInsert(ref LocationInfo locationInfo, bool isError) 
      : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsTPumpDmlLabelDoInsert(Sequence<PlainAtom> text) 
      : base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsTPumpDmlLabelDoInsert(ref LocationInfo locationInfo) 
      : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTPumpDmlLabelDoInsert(PlainAtom node) 
      : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.TPumpDmlLabelDoInsert; } }

    /// <summary>
    /// Slot positions follow field order from 0 to 5. Optional keywords fill their slot through
    /// Option, and other indexes throw, consistent with SlotCount 6.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill((Atom) Do);
        case 1: return slot.Fill((Atom) Insert);
        case 2: return slot.Fill((Atom) For);
        case 3: return Missing.Fill(ref slot);
        case 4: return Update.Fill(ref slot);
        case 5: return slot.Fill((Atom) Rows);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    /// <summary>
    /// Returns the cached factory, building it on first access.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdsTPumpDmlLabelDoInsert, Builder> Factory 
    {
      get
      {
        return factory != null ? factory : (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Rebuilds the node through the emitter, keeping the four required keywords. Each flag works
    /// the same way: null keeps the current Option, true puts in Keyword.Missing or Keyword.Update,
    /// and false empties it. For example, Copy(missing: true, update: false) on a node holding only
    /// Update gives a node holding only Missing. The new node is then handed to TrackCopy with
    /// trackerTokenSource.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabelDoInsert Copy(bool? missing = null, bool? update = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var ret = TdsEmit.Instance.CreateTPumpDmlLabelDoInsert((this.Do), (this.Insert), (this.For), (missing.HasValue ? (missing.Value ? Option.New<TdsKeyword>((TdsKeyword) Keyword.Missing) : Option.Empty) : this.Missing), (update.HasValue ? (update.Value ? Option.New<TdsKeyword>((TdsKeyword) Keyword.Update) : Option.Empty) : this.Update), (this.Rows));
      TrackCopy(ret, trackerTokenSource);
      return ret;
    }


    /// <summary>
    /// Passes every member, required and optional, through ctx.Apply and creates a new node from
    /// the results.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateTPumpDmlLabelDoInsert(
            ctx.Apply<TdsKeyword>(Do), 
            ctx.Apply<TdsKeyword>(Insert), 
            ctx.Apply<TdsKeyword>(For), 
            ctx.Apply<TdsKeyword>(Missing), 
            ctx.Apply<TdsKeyword>(Update), 
            ctx.Apply<TdsKeyword>(Rows));

    }

    /// <summary>
    /// Supplies error nodes built from a location or from raw text, and builders seeded from an
    /// existing node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTPumpDmlLabelDoInsert, Builder>
    {
      protected override TdsTPumpDmlLabelDoInsert CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTPumpDmlLabelDoInsert(ref location);
      }

      protected override TdsTPumpDmlLabelDoInsert CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTPumpDmlLabelDoInsert(text);
      }

      public override Builder CreateBuilder(TdsTPumpDmlLabelDoInsert node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported as ISerializerDelegate so that composition can discover it. Key identifies this
    /// node type in serialized data.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTPumpDmlLabelDoInsert>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes the six children in field order. CreateObject must read them in the same order for
      /// a round trip to rebuild the node.
      /// </summary>
      protected override void WriteChildren(TdsTPumpDmlLabelDoInsert node, SerializerContext ctx)
      {
        ctx.Write(node.Do);
        ctx.Write(node.Insert);
        ctx.Write(node.For);
        node.Missing.Serialize(ctx);
        node.Update.Serialize(ctx);
        ctx.Write(node.Rows);
      }

      /// <summary>
      /// Uses the unvalidated constructor, so a stored node is rebuilt without null checks on its
      /// required keywords.
      /// </summary>
      protected override TdsTPumpDmlLabelDoInsert CreateObject(SerializerContext ctx)
      {
        return new TdsTPumpDmlLabelDoInsert(
            (TdsKeyword) ctx.Read(),
            (TdsKeyword) ctx.Read(),
            (TdsKeyword) ctx.Read(),
            Option<TdsKeyword>.Read(ctx),
            Option<TdsKeyword>.Read(ctx),
            (TdsKeyword) ctx.Read(),
            0);
      }
    }

    /// <summary>
    /// Builder class for ''TdsTPumpDmlLabelDoInsert'' node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTPumpDmlLabelDoInsert>
    {
      /// <summary>
      /// Flags for the optional keywords. When building from an origin, null leaves the origin's
      /// choice unchanged.
      /// </summary>
      private bool? missing;
      private bool? update;
      /// <summary>
      /// From an origin, a present keyword sets its flag to true. An absent one leaves the flag
      /// null rather than false, which Copy treats as keeping the empty Option.
      /// </summary>
      public Builder(TdsTPumpDmlLabelDoInsert origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Missing.HasValue) this.missing = origin.Missing.HasValue;
          if (origin.Update.HasValue) this.update = origin.Update.HasValue;
        }
      }
      public override int TypeId { get { return TdsConstants.TPumpDmlLabelDoInsert; } }
      public bool? Missing 
      { 
        get 
        { 
          return this.missing; 
        } 
        set 
        {
          this.missing = value;
          this.SetModified();
        }
      }
      public bool? Update 
      { 
        get 
        { 
          return this.update; 
        } 
        set 
        {
          this.update = value;
          this.SetModified();
        }
      }
      /// <summary>
      /// With an origin, only the two flags reach Copy, so the required keywords always come from
      /// the origin. Without one, the emitter receives just the flags and Comments. An
      /// ArgumentNullException it throws is replaced by the exception from
      /// GetMissingMemberException.
      /// </summary>
      protected override TdsTPumpDmlLabelDoInsert BuildImpl()
      {
        if (this.Origin != null)
          return this.Origin.Copy(missing, update, this.CopyTrackerToken);
        try
        {
          return TdsEmit.Instance.TPumpDmlLabelDoInsert(missing, update, Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
