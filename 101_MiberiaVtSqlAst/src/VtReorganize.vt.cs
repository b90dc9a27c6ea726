/*
 * Defines an immutable syntax-tree node for an ALTER TABLE action that holds a single keyword
 * child. Nodes come from the checking constructors, the error constructors, the Serializer or the
 * Builder. Copy, Replace and Builder.BuildImpl do not call constructors; they make new nodes
 * through VtEmit.Instance. Tree walkers see the one child as slot 0, and the Serializer writes and
 * reads it as its only item.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Vt.Sql.Ast
{
  public class VtReorganize : Miberia.AnsiSql.AST.SqlAlterTableAction, IVtAst
  {
    /// <summary>
    /// Every constructor reads this static field, so its initializer, which reads
    /// VtLanguageServices.InitToken, has run before any instance exists.
    /// </summary>
    static readonly Nil InitToken = VtLanguageServices.InitToken;
    public readonly VtKeyword Reorganize;

    public const String NodeName = "Reorganize";

    /// <summary>
    /// MemberValidation runs inside the argument list, so the null check happens before the base
    /// constructor. It either returns true or throws, so the null branch of the conditional is
    /// never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal VtReorganize(VtKeyword reorganize)
      : this(MemberValidation( reorganize) ? reorganize : null, 0)
    { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation( VtKeyword reorganize )
    {
      // The parameter name of the exception names the missing member, so a null keyword gives an
      // ArgumentNullException for Reorganize.
      string missing = reorganize == null ? "Reorganize" : null;
      if (missing != null)
        throw new ArgumentNullException(missing, "VtReorganize must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only sets this overload apart from the checking one. It stores the keyword
    /// without validation or location, and the Serializer's CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtReorganize(VtKeyword reorganize, int __filler)
      : base(0)
    {
      _ = InitToken;
      this.Reorganize = reorganize;
    }

    [ExcludeFromCodeCoverage]
    internal VtReorganize(VtKeyword reorganize, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation( reorganize) ? reorganize : null)
    { }

    [ExcludeFromCodeCoverage]
    protected VtReorganize(ref LocationInfo locationInfo, VtKeyword reorganize)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      this.Reorganize = reorganize;
    }

    /// <summary>
    /// This error form keeps only location and the error flag and leaves Reorganize null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtReorganize(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtReorganize(Zenletia.Common.AST.Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtReorganize(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected VtReorganize(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => VtConstants.Reorganize;

    /// <summary>
    /// Index 0 is the only valid slot, which matches SlotCount of 1; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot)
    {
      if (index == 0)
        return slot.Fill(Reorganize);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// The factory is created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Generated code.")]
    public static new Factory<VtReorganize, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<VtReorganize, Builder>
    {
      protected override VtReorganize CreateErrorNode( ref LocationInfo location)
      {
        return new VtReorganize( ref location);
      }
      protected override VtReorganize CreateErrorNode( Zenletia.Common.AST.Sequence<PlainAtom> text)
      {
        return new VtReorganize( text);
      }

      public override Builder CreateBuilder( VtReorganize node)
      {
        return new Builder( node);
      }
    }

    const long uniqueKey = 639276723730535297L;
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<VtReorganize>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order here must match the reads in CreateObject.
      /// </summary>
      protected override void WriteChildren( VtReorganize node, SerializerContext ctx)
      {
        ctx.Write(node.Reorganize);
      }

      protected override VtReorganize CreateObject( SerializerContext ctx)
      {
        return new VtReorganize((VtKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new VtReorganize Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The copy shares this node's keyword object, and TrackCopy then links it to this node using
      // the optional token source.
      VtReorganize copy = VtEmit.Instance.CreateReorganize(this.Reorganize);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx)
    {
      // Rebuilds the node from whatever the replacer context returns for the keyword child.
      return VtEmit.Instance.CreateReorganize(ctx.Apply<VtKeyword>(this.Reorganize));
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Generated code.")]
    public override LanguageServices Services
    {
      get
      {
        return VtLanguageServices.Instance;
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<VtReorganize>
    {
      public Builder( VtReorganize origin = null)
        : base(origin)
      { }

      public override int TypeId => VtConstants.Reorganize;

      protected override VtReorganize BuildImpl()
      {
        // With an origin, the builder returns a tracked copy of it. Without one, VtEmit makes a
        // fresh node from the builder's Comments alone, and any ArgumentNullException from that
        // call is rethrown through GetMissingMemberException.
        if (this.Origin != null)
          return this.Origin.Copy(this.CopyTrackerToken);
        try
        {
          return VtEmit.Instance.Reorganize(Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }

    }

  }

}
