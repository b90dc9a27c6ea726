/*
 * Holds a keyword-only grant as an immutable syntax tree node with three children in fixed order:
 * Create, Any and Directory, the last being an OraKeyword. The internal constructors reject a null
 * child. The protected constructors either store children without any check, which deserialization
 * uses, or build error nodes from a location or from raw text. GetSlot, Copy, Replace, the
 * serializer and the builder all depend on that same child order, so a change to the member list
 * has to be made in each of them.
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
 * The AST node class OraCreateAnyDirectoryGrant.
 */
  [ExcludeFromCodeCoverage]
  public class OraCreateAnyDirectoryGrant : OraCompound, ISqlGrant
  {
    /// <summary>
    /// The fields are set only by constructors; on nodes built by the error constructors they stay
    /// null.
    /// </summary>
    public readonly SqlKeyword Create;
    public readonly SqlKeyword Any;
    public readonly OraKeyword Directory;

    public const string NodeName = "CreateAnyDirectoryGrant";

    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723779202583L;

    /// <summary>
    /// MemberValidation either throws or returns true, so the ternary always forwards create
    /// unchanged; it exists only to run the check before delegating to the unchecked constructor.
    /// </summary>
    internal OraCreateAnyDirectoryGrant( SqlKeyword create, SqlKeyword any, OraKeyword directory ) : this(MemberValidation(create, any, directory) ? create : null, any, directory, 0)
    {
    }

    /// <summary>
    /// Checks Create, then Any, then Directory and names only the first null. For example, with
    /// create set and both any and directory null, the parameter name is "Any".
    /// </summary>
    private static bool MemberValidation( SqlKeyword create, SqlKeyword any, OraKeyword directory )
    {
      string param = create == null ? "Create" : (any == null ? "Any" : (directory == null ? "Directory" : null));
      if (param != null)
      {
        throw new global::System.ArgumentNullException(param, "OraCreateAnyDirectoryGrant must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int parameter only separates this unchecked overload from the validating one; the
    /// serializer passes 0, so deserialized nodes skip the null check.
    /// </summary>
    protected OraCreateAnyDirectoryGrant( SqlKeyword create, SqlKeyword any, OraKeyword directory, int __filler ) : base(0)
    {
      this.Create = create;
      this.Any = any;
      this.Directory = directory;
    }

    /// <summary>
    /// Uses the same validate-then-delegate pattern, keeping the location and building a non-error
    /// node.
    /// </summary>
    internal OraCreateAnyDirectoryGrant( SqlKeyword create, SqlKeyword any, OraKeyword directory, ref LocationInfo locationInfo ) : this(ref locationInfo, MemberValidation(create, any, directory) ? create : null, any, directory)
    {
    }

    protected OraCreateAnyDirectoryGrant( ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword any, OraKeyword directory ) : base(ref locationInfo, false)
    {
      this.Create = create;
      this.Any = any;
      this.Directory = directory;
    }

    protected OraCreateAnyDirectoryGrant( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// The factory builds error nodes from raw text through this constructor; the children stay
    /// null.
    /// </summary>
    protected internal OraCreateAnyDirectoryGrant( Sequence<PlainAtom> text ) : base(text)
    {
    }

    /// <summary>
    /// Always flags the node as an error at the given location.
    /// </summary>
    protected internal OraCreateAnyDirectoryGrant( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
    {
    }

    protected OraCreateAnyDirectoryGrant( PlainAtom node ) : base(node)
    {
    }

    protected override int AstType => OraConstants.CreateAnyDirectoryGrant;

    /// <summary>
    /// Index 0 is Create, 1 is Any and 2 is Directory, matching SlotCount; any other index,
    /// negative ones included, throws ArgumentException.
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
            return slot.Fill(this.Directory);
          }

        default:
          throw new global::System.ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount => 3;

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    public static Factory<OraCreateAnyDirectoryGrant, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Emits a new node from the current children, then passes it with the optional token source to
    /// TrackCopy.
    /// </summary>
    public OraCreateAnyDirectoryGrant Copy( ICopyTrackerTokenSource trackerTokenSource = null )
    {
      var copy = OraEmit.Instance.CreateCreateAnyDirectoryGrant(this.Create, this.Any, this.Directory);
      base.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Each child goes through ctx.Apply before a new node is emitted; this node itself is not
    /// modified.
    /// </summary>
    protected override Compound Replace( ReplacerContext ctx )
    {
      return OraEmit.Instance.CreateCreateAnyDirectoryGrant(ctx.Apply(this.Create), ctx.Apply(this.Any), ctx.Apply(this.Directory));
    }

    private class NodeFactory : Factory<OraCreateAnyDirectoryGrant, Builder>
    {
      protected override OraCreateAnyDirectoryGrant CreateErrorNode( ref LocationInfo location )
      {
        return new OraCreateAnyDirectoryGrant(ref location);
      }

      protected override OraCreateAnyDirectoryGrant CreateErrorNode( Sequence<PlainAtom> text )
      {
        return new OraCreateAnyDirectoryGrant(text);
      }

      public override Builder CreateBuilder( OraCreateAnyDirectoryGrant node )
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// The Export attribute makes this class discoverable through MEF as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraCreateAnyDirectoryGrant>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// This write order must match the read order in CreateObject, because the children are
      /// stored by position.
      /// </summary>
      protected override void WriteChildren( OraCreateAnyDirectoryGrant node, SerializerContext ctx )
      {
        ctx.Write<SqlKeyword>(node.Create);
        ctx.Write<SqlKeyword>(node.Any);
        ctx.Write<OraKeyword>(node.Directory);
      }

      protected override OraCreateAnyDirectoryGrant CreateObject( SerializerContext ctx )
      {
        // C# evaluates arguments left to right, so the three reads fill Create, Any and Directory
        // in written order.
        return new OraCreateAnyDirectoryGrant(ctx.Read<SqlKeyword>(), ctx.Read<SqlKeyword>(), ctx.Read<OraKeyword>(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraCreateAnyDirectoryGrant>
    {
      public Builder( OraCreateAnyDirectoryGrant origin = null ) : base(origin)
      {
      }

      public override int TypeId => OraConstants.CreateAnyDirectoryGrant;

      protected override OraCreateAnyDirectoryGrant BuildImpl()
      {
        // With an origin, the builder returns a tracked copy of it. Without one, it emits from
        // Comments and converts an ArgumentNullException into the builder's missing-member
        // exception.
        if (this.Origin != (null))
        {
          return this.Origin.Copy(base.CopyTrackerToken);
        }
        try
        {
          return OraEmit.Instance.CreateAnyDirectoryGrant(this.Comments);
        }
        catch (ArgumentNullException at)
        {
          throw this.GetMissingMemberException(at);
        }
      }
    }
  }
}
