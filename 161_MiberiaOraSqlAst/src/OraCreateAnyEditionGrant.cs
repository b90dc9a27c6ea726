/*
 * Holds a keyword-only grant as an immutable syntax tree node whose three children are Create, Any
 * and Edition, with Edition being an OraKeyword. Validating constructors throw on a null child,
 * while protected ones either store children unchecked for the serializer or create error nodes
 * from a location or text. Slot access, copying, replacement, serialization and building all
 * follow the same child order, so they must change together.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  /**
 * The AST node class OraCreateAnyEditionGrant.
 */
  [ExcludeFromCodeCoverage]
  public class OraCreateAnyEditionGrant : OraCompound, ISqlGrant
  {
    /// <summary>
    /// Assigned only in constructors; error nodes leave these null.
    /// </summary>
    public readonly SqlKeyword Create;
    public readonly SqlKeyword Any;
    public readonly OraKeyword Edition;

    public const string NodeName = "CreateAnyEditionGrant";

    /// <summary>
    /// Exposed as Serializer.Key to mark this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723779204569L;

    /// <summary>
    /// The ternary always yields create, because MemberValidation throws rather than returning
    /// false; it only forces the check to run first.
    /// </summary>
    internal OraCreateAnyEditionGrant( SqlKeyword create, SqlKeyword any, OraKeyword edition ) : this(MemberValidation(create, any, edition) ? create : null, any, edition, 0)
    {
    }

    /// <summary>
    /// The checks run in member order and report only the first null. For example, with create null
    /// and edition null, the exception names "Create".
    /// </summary>
    private static bool MemberValidation( SqlKeyword create, SqlKeyword any, OraKeyword edition )
    {
      string param = create == null ? "Create" : (any == null ? "Any" : (edition == null ? "Edition" : null));
      if (param != null)
      {
        throw new global::System.ArgumentNullException(param, "OraCreateAnyEditionGrant must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The extra int has no use other than choosing this unvalidated overload; CreateObject passes
    /// 0 here.
    /// </summary>
    protected OraCreateAnyEditionGrant( SqlKeyword create, SqlKeyword any, OraKeyword edition, int __filler ) : base(0)
    {
      this.Create = create;
      this.Any = any;
      this.Edition = edition;
    }

    /// <summary>
    /// Validates as the location-free constructor does, then builds a non-error node at the given
    /// location.
    /// </summary>
    internal OraCreateAnyEditionGrant( SqlKeyword create, SqlKeyword any, OraKeyword edition, ref LocationInfo locationInfo ) : this(ref locationInfo, MemberValidation(create, any, edition) ? create : null, any, edition)
    {
    }

    protected OraCreateAnyEditionGrant( ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword any, OraKeyword edition ) : base(ref locationInfo, false)
    {
      this.Create = create;
      this.Any = any;
      this.Edition = edition;
    }

    protected OraCreateAnyEditionGrant( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// The factory uses this constructor for error nodes made from raw text; the members remain
    /// null.
    /// </summary>
    protected internal OraCreateAnyEditionGrant( Sequence<PlainAtom> text ) : base(text)
    {
    }

    /// <summary>
    /// The error flag is forced to true here.
    /// </summary>
    protected internal OraCreateAnyEditionGrant( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
    {
    }

    protected OraCreateAnyEditionGrant( PlainAtom node ) : base(node)
    {
    }

    protected override int AstType => OraConstants.CreateAnyEditionGrant;

    /// <summary>
    /// Maps 0 to Create, 1 to Any and 2 to Edition, in line with SlotCount of 3; every other index
    /// throws ArgumentException.
    /// </summary>
    protected override int GetSlot( int index, ref Slot slot )
    {
      switch (index)
      {
        case 0:
          {
            return slot.Fill(this.Create);
          }

        case 1:
          {
            return slot.Fill(this.Any);
          }

        case 2:
          {
            return slot.Fill(this.Edition);
          }

        default:
          throw new global::System.ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount => 3;

    /// <summary>
    /// Built lazily by the Factory getter and then kept.
    /// </summary>
    private static NodeFactory factory;
    public static Factory<OraCreateAnyEditionGrant, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Passes the current children to OraEmit and then calls TrackCopy with the new node and the
    /// optional token source.
    /// </summary>
    public OraCreateAnyEditionGrant Copy( ICopyTrackerTokenSource trackerTokenSource = null )
    {
      var copy = OraEmit.Instance.CreateCreateAnyEditionGrant(this.Create, this.Any, this.Edition);
      base.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Runs every child through ctx.Apply and emits a fresh node; the original stays as it was.
    /// </summary>
    protected override Compound Replace( ReplacerContext ctx )
    {
      return OraEmit.Instance.CreateCreateAnyEditionGrant(ctx.Apply(this.Create), ctx.Apply(this.Any), ctx.Apply(this.Edition));
    }

    private class NodeFactory : Factory<OraCreateAnyEditionGrant, Builder>
    {
      protected override OraCreateAnyEditionGrant CreateErrorNode( ref LocationInfo location )
      {
        return new OraCreateAnyEditionGrant(ref location);
      }

      protected override OraCreateAnyEditionGrant CreateErrorNode( Sequence<PlainAtom> text )
      {
        return new OraCreateAnyEditionGrant(text);
      }

      public override Builder CreateBuilder( OraCreateAnyEditionGrant node )
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported via MEF so the serializer can be found as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraCreateAnyEditionGrant>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// Children are written by position; CreateObject has to read them back in exactly this
      /// order.
      /// </summary>
      protected override void WriteChildren( OraCreateAnyEditionGrant node, SerializerContext ctx )
      {
        ctx.Write<SqlKeyword>(node.Create);
        ctx.Write<SqlKeyword>(node.Any);
        ctx.Write<OraKeyword>(node.Edition);
      }

      protected override OraCreateAnyEditionGrant CreateObject( SerializerContext ctx )
      {
        // Left-to-right argument evaluation maps the reads onto Create, Any and Edition; the
        // filler overload skips validation.
        return new OraCreateAnyEditionGrant(ctx.Read<SqlKeyword>(), ctx.Read<SqlKeyword>(), ctx.Read<OraKeyword>(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraCreateAnyEditionGrant>
    {
      public Builder( OraCreateAnyEditionGrant origin = null ) : base(origin)
      {
      }

      public override int TypeId => OraConstants.CreateAnyEditionGrant;

      protected override OraCreateAnyEditionGrant BuildImpl()
      {
        // A builder with an origin returns a tracked copy. Otherwise it emits from Comments, and
        // any ArgumentNullException becomes the builder's missing-member exception.
        if (this.Origin != (null))
        {
          return this.Origin.Copy(base.CopyTrackerToken);
        }
        try
        {
          return OraEmit.Instance.CreateAnyEditionGrant(this.Comments);
        }
        catch (ArgumentNullException at)
        {
          throw this.GetMissingMemberException(at);
        }
      }
    }
  }
}
