/*
 * Holds a keyword-only grant as an immutable syntax tree node with three children, Create, Any and
 * Index, all of type SqlKeyword. Internal constructors validate that no child is null, while
 * protected ones store children unchecked for deserialization or produce error nodes from a
 * location or raw text. Positional slot access, Copy, Replace, the serializer and the builder all
 * rely on one shared child order.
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
 * The AST node class OraCreateAnyIndexGrant.
 */
  [ExcludeFromCodeCoverage]
  public class OraCreateAnyIndexGrant : OraCompound, ISqlGrant
  {
    /// <summary>
    /// Set only by constructors; null on error nodes.
    /// </summary>
    public readonly SqlKeyword Create;
    public readonly SqlKeyword Any;
    public readonly SqlKeyword Index;

    public const string NodeName = "CreateAnyIndexGrant";

    /// <summary>
    /// Serves as Serializer.Key, tagging this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723779207002L;

    /// <summary>
    /// MemberValidation returns true or throws, so create always passes through unchanged; the
    /// ternary just runs the check before the unchecked constructor.
    /// </summary>
    internal OraCreateAnyIndexGrant( SqlKeyword create, SqlKeyword any, SqlKeyword index ) : this(MemberValidation(create, any, index) ? create : null, any, index, 0)
    {
    }

    /// <summary>
    /// Only the first null child in the order Create, Any, Index is reported. For example, if only
    /// index is null, the parameter name is "Index".
    /// </summary>
    private static bool MemberValidation( SqlKeyword create, SqlKeyword any, SqlKeyword index )
    {
      string param = create == null ? "Create" : (any == null ? "Any" : (index == null ? "Index" : null));
      if (param != null)
      {
        throw new global::System.ArgumentNullException(param, "OraCreateAnyIndexGrant must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int argument exists only to pick this unvalidated overload; deserialization calls it
    /// with 0.
    /// </summary>
    protected OraCreateAnyIndexGrant( SqlKeyword create, SqlKeyword any, SqlKeyword index, int __filler ) : base(0)
    {
      this.Create = create;
      this.Any = any;
      this.Index = index;
    }

    /// <summary>
    /// Performs the same check as the location-free constructor, then keeps the location on a
    /// non-error node.
    /// </summary>
    internal OraCreateAnyIndexGrant( SqlKeyword create, SqlKeyword any, SqlKeyword index, ref LocationInfo locationInfo ) : this(ref locationInfo, MemberValidation(create, any, index) ? create : null, any, index)
    {
    }

    protected OraCreateAnyIndexGrant( ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword any, SqlKeyword index ) : base(ref locationInfo, false)
    {
      this.Create = create;
      this.Any = any;
      this.Index = index;
    }

    protected OraCreateAnyIndexGrant( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Used by the factory to create error nodes from raw text, with the children left null.
    /// </summary>
    protected internal OraCreateAnyIndexGrant( Sequence<PlainAtom> text ) : base(text)
    {
    }

    /// <summary>
    /// Always produces an error node at the given location.
    /// </summary>
    protected internal OraCreateAnyIndexGrant( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
    {
    }

    protected OraCreateAnyIndexGrant( PlainAtom node ) : base(node)
    {
    }

    protected override int AstType => OraConstants.CreateAnyIndexGrant;

    /// <summary>
    /// Slots 0, 1 and 2 are Create, Any and Index, which agrees with SlotCount; anything else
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
            return slot.Fill(this.Index);
          }

        default:
          throw new global::System.ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount => 3;

    /// <summary>
    /// Created on first access through Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    public static Factory<OraCreateAnyIndexGrant, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Emits a node from the current children and registers it through TrackCopy with the optional
    /// token source.
    /// </summary>
    public OraCreateAnyIndexGrant Copy( ICopyTrackerTokenSource trackerTokenSource = null )
    {
      var copy = OraEmit.Instance.CreateCreateAnyIndexGrant(this.Create, this.Any, this.Index);
      base.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Applies the replacer context to each child and returns a newly emitted node, leaving this
    /// one as it is.
    /// </summary>
    protected override Compound Replace( ReplacerContext ctx )
    {
      return OraEmit.Instance.CreateCreateAnyIndexGrant(ctx.Apply(this.Create), ctx.Apply(this.Any), ctx.Apply(this.Index));
    }

    private class NodeFactory : Factory<OraCreateAnyIndexGrant, Builder>
    {
      protected override OraCreateAnyIndexGrant CreateErrorNode( ref LocationInfo location )
      {
        return new OraCreateAnyIndexGrant(ref location);
      }

      protected override OraCreateAnyIndexGrant CreateErrorNode( Sequence<PlainAtom> text )
      {
        return new OraCreateAnyIndexGrant(text);
      }

      public override Builder CreateBuilder( OraCreateAnyIndexGrant node )
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// MEF export that makes the serializer discoverable as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraCreateAnyIndexGrant>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// Positional write; the order must match the reads in CreateObject.
      /// </summary>
      protected override void WriteChildren( OraCreateAnyIndexGrant node, SerializerContext ctx )
      {
        ctx.Write<SqlKeyword>(node.Create);
        ctx.Write<SqlKeyword>(node.Any);
        ctx.Write<SqlKeyword>(node.Index);
      }

      protected override OraCreateAnyIndexGrant CreateObject( SerializerContext ctx )
      {
        // Arguments are evaluated left to right, so the reads land in Create, Any and Index, and
        // no null check runs.
        return new OraCreateAnyIndexGrant(ctx.Read<SqlKeyword>(), ctx.Read<SqlKeyword>(), ctx.Read<SqlKeyword>(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraCreateAnyIndexGrant>
    {
      public Builder( OraCreateAnyIndexGrant origin = null ) : base(origin)
      {
      }

      public override int TypeId => OraConstants.CreateAnyIndexGrant;

      protected override OraCreateAnyIndexGrant BuildImpl()
      {
        // Returns a tracked copy when an origin exists. Otherwise it emits from Comments and
        // rethrows an ArgumentNullException as the builder's missing-member exception.
        if (this.Origin != (null))
        {
          return this.Origin.Copy(base.CopyTrackerToken);
        }
        try
        {
          return OraEmit.Instance.CreateAnyIndexGrant(this.Comments);
        }
        catch (ArgumentNullException at)
        {
          throw this.GetMissingMemberException(at);
        }
      }
    }
  }
}
