/*
 * Represents DB2's ATOMIC option as an immutable tree node with two slots: a required ATOMIC
 * keyword with an optional preceding NOT. MemberValidation rejects a null ATOMIC keyword with an
 * ArgumentNullException before the internal constructors chain to the protected ones. Copy can
 * only switch NOT on or off and keeps the existing ATOMIC keyword, and the Builder likewise
 * exposes only NOT. The nested Serializer writes NOT as an option and ATOMIC as a plain value,
 * then reads them back in that order.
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
  public class Db2AtomicOption : Db2Compound
  {
    /// <summary>The constant for the fixed version of a complete Db2AtomicOption node.</summary>
    public const string NodeName = "AtomicOption";

    /// <summary>
    /// Returns true so it can sit inside the constructors' conditional; a null atomic throws, with
    /// Atomic as the parameter name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation (Miberia.AnsiSql.AST.SqlKeyword atomic)
    {
      string memberValidationError = null;
      if (memberValidationError == null && atomic == null) memberValidationError = "Atomic";
      if (memberValidationError != null)
      {
        throw new ArgumentNullException (memberValidationError, "Db2AtomicOption must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Validation runs before the chained constructor, so these overloads never build a node with a
    /// null atomic.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AtomicOption(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword atomic) : this(MemberValidation(atomic) ? not : default, atomic, 0) { }

    [ExcludeFromCodeCoverage]
    internal Db2AtomicOption(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword atomic, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(atomic) ? not : default, atomic) { }

    /// <summary>
    /// The int only distinguishes this overload from the validating one; the serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AtomicOption (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword atomic, int __filler)
      : base (0)
    {
      this.Not = not;
      this.Atomic = atomic;
    }

    /// <summary>
    /// Passing false marks a regular, non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AtomicOption (ref LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword atomic)
      : base (ref locationInfo, false)
    {
      this.Not = not;
      this.Atomic = atomic;
    }

    [ExcludeFromCodeCoverage]
    protected Db2AtomicOption (ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2AtomicOption (Sequence<PlainAtom> text)
      : base (text)
    {
    }

    /// <summary>
    /// Error node at a location; NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AtomicOption (ref LocationInfo locationInfo)
      : base (ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2AtomicOption (PlainAtom node)
      : base (node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.AtomicOption; } }

    /// <summary>
    /// Not is optional, so it fills the slot itself; Atomic is required and is handed to slot.Fill
    /// directly. Indices other than 0 and 1 throw.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot (int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return this.Not.Fill (ref slot);
        case 1: return slot.Fill (this.Atomic);
        default: throw new ArgumentException ("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>The node factory.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<Db2AtomicOption, Db2AtomicOption.Builder> Factory
    {
      // The factory is created on first access and cached in the static field.
      get { return factory ?? (factory = new NodeFactory ()); }
    }

    /// <summary>Creates a rewritable sub-tree.</summary>
    [ExcludeFromCodeCoverage]
    public Db2AtomicOption Copy (
      bool? not = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps this.Not, true inserts a new NOT keyword and false drops it, while
      // Atomic is reused as is. Example: Copy(not: true) on ATOMIC gives NOT ATOMIC.
      var node = Db2Emit.Instance.CreateAtomicOption (
        not: not.HasValue ? not.Value ? (Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty : this.Not,
        atomic: this.Atomic);

      TrackCopy (node, trackerTokenSource);

      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
    {
      // Both members go through the replacer context, so a rewritten child gives a new parent.
      return Db2Emit.Instance.CreateAtomicOption (
        not: ctx.Apply (this.Not),
        atomic: ctx.Apply (this.Atomic));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2AtomicOption, Db2AtomicOption.Builder>
    {
      protected override Db2AtomicOption CreateErrorNode (ref LocationInfo location)
      {
        return new Db2AtomicOption (ref location);
      }

      protected override Db2AtomicOption CreateErrorNode (Sequence<PlainAtom> text)
      {
        return new Db2AtomicOption (text);
      }

      public override Db2AtomicOption.Builder CreateBuilder (Db2AtomicOption node)
      {
        return new Db2AtomicOption.Builder (node);
      }
    }

    /// <summary>Class responsible for de-serializing Db2AtomicOption instances.</summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export (typeof (ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2AtomicOption>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren (Db2AtomicOption node,
                                             SerializerContext ctx)
      {
        // The order must match CreateObject: first the NOT option, then the ATOMIC keyword as a
        // plain value.
        node.Not.Serialize (ctx);
        ctx.Write (node.Atomic);
      }

      protected override Db2AtomicOption CreateObject (SerializerContext ctx)
      {
        // The read value is cast to SqlKeyword, and the constructor used skips MemberValidation.
        return new Db2AtomicOption (
          Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
          (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read (),
          0);
      }
    }

    /// <summary>
    /// The builder for a 'Db2AtomicOption' node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2AtomicOption>
    {
      /// <summary>
      /// Keeps only whether NOT is present; an absent NOT leaves the flag null, so building from
      /// this origin keeps it absent.
      /// </summary>
      public Builder (Db2AtomicOption origin = null)
        : base (origin)
      {
        if (origin != null)
        {
          if (origin.Not.HasValue)
          {
            this.not = origin.Not.HasValue;
          }
        }
      }

      public override int TypeId { get { return Db2Constants.AtomicOption; } }

      /// <summary>Indicates the optional NOT keyword.</summary>
      public bool? Not
      {
        get { return this.not; }
        set
        {
          this.not = value;
          SetModified ();
        }
      }

      /// <summary>
      /// With an origin, Copy keeps Atomic and applies the NOT flag. Otherwise Db2Emit builds a new
      /// node from the flag and the comments, and a null-member error becomes the builder's
      /// missing-member exception.
      /// </summary>
      protected override Db2AtomicOption BuildImpl ()
      {
        if (this.Origin != null)
        {
          return Origin.Copy (
            not: this.Not, 
            trackerTokenSource: CopyTrackerToken);
        }

        try
        {
          return Db2Emit.Instance.AtomicOption (
            not: this.Not,
            comments: this.Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException (e);
        }
      }

      /// <summary>
      /// A null value leaves NOT as it is, true adds it and false removes it.
      /// </summary>
      private bool? not;

    }

    /// <summary>The factory instance.</summary>
    private static NodeFactory factory;
    /// <summary>Unique key value used on serialization.</summary>
    private const long uniqueKey = 639276723740308803L;
    /// <summary>The slot containing the Not member.</summary>
    public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Not;
    /// <summary>The slot containing the Atomic member.</summary>
    public readonly Miberia.AnsiSql.AST.SqlKeyword Atomic;
  }
} // end of namespace
