/*
 * Represents a schema-object privilege target as a node whose single required child is the Object
 * keyword. The internal constructors reject a null Object. The serializer and the error-node
 * constructors do no check. Copy, Replace and the nested Builder all create nodes through
 * PgEmit.Instance. The Builder copies its origin when it has one and otherwise asks the emitter
 * for a new node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Pg.Sql.Ast
{
  /// <summary>
  /// all_schema_privileges_object
  ///   : ALL_k_SQL99? all_schema_object
  ///    ;
  /// </summary>
  public class PgAllSchemaPrivilegesObject : SqlAllSchemaPrivilegesObject
  {
    /// <summary>
    /// Required; it is null only in nodes built by the error-node constructors.
    /// </summary>
    public readonly PgAllSchemaObjectKeyword Object;

    public const string NodeName = "AllSchemaPrivilegesObject";

    private static readonly Nil InitToken;
    /// <summary>
    /// Returned as the Serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723731820875L;

    static PgAllSchemaPrivilegesObject()
    {
      InitToken = PgLanguageServices.InitToken;
    }

    internal PgAllSchemaPrivilegesObject(PgAllSchemaObjectKeyword @object)
      : this(MemberValidation(@object) ? @object : null, 0)
    { }
    private static bool MemberValidation(PgAllSchemaObjectKeyword @object)
    {
      // Object is the only member checked, so it is the only name the exception can carry.
      var __argument_name = @object == null ? "Object" : null;
      if (__argument_name != null)
        throw new System.ArgumentNullException(__argument_name, "PgAllSchemaPrivilegesObject must not contain null members.");
      return true;
    }
    /// <summary>
    /// Unvalidated; the int argument only sets this signature apart, and the serializer calls this
    /// constructor directly.
    /// </summary>
    protected PgAllSchemaPrivilegesObject(PgAllSchemaObjectKeyword @object, int __filler)
      : base(0)
    {
      var _ = InitToken;
      this.Object = @object;
    }

    internal PgAllSchemaPrivilegesObject(PgAllSchemaObjectKeyword @object, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(@object) ? @object : null)
    { }
    /// <summary>
    /// The base receives isError false because this path has passed validation.
    /// </summary>
    protected PgAllSchemaPrivilegesObject(ref LocationInfo locationInfo, PgAllSchemaObjectKeyword @object)
      : base(ref locationInfo, false)
    {
      var _ = InitToken;
      this.Object = @object;
    }

    protected PgAllSchemaPrivilegesObject(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      var _ = InitToken;
    }

    protected internal PgAllSchemaPrivilegesObject(Sequence<PlainAtom> text)
      : base(text)
    {
      var _ = InitToken;
    }

    protected internal PgAllSchemaPrivilegesObject(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      var _ = InitToken;
    }

    protected PgAllSchemaPrivilegesObject(PlainAtom node)
      : base(node)
    {
      var _ = InitToken;
    }

    protected override int AstType { get { return PgConstants.AllSchemaPrivilegesObject; } }

    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        // Object is the one slot, matching SlotCount 1; any other index throws.
        case 0: return slot.Fill(this.Object);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount { get { return 1; } }

    private static NodeFactory factory;
    private class NodeFactory : global::Zenletia.Common.AST.Factory<PgAllSchemaPrivilegesObject, Builder>
    {
      protected override PgAllSchemaPrivilegesObject CreateErrorNode(ref LocationInfo location)
      {
        return new PgAllSchemaPrivilegesObject(ref location);
      }

      protected override PgAllSchemaPrivilegesObject CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgAllSchemaPrivilegesObject(text);
      }

      public override Builder CreateBuilder(PgAllSchemaPrivilegesObject node)
      {
        return new Builder(node);
      }
    }

    /// <returns>The singleton factory for the AllSchemaPrivilegesObject node.
    /// The factory is a singleton object unique for each <see cref="AST.INodeFactory"/> type.</returns>
    public static Factory<PgAllSchemaPrivilegesObject, Builder> Factory
    {
      get
      {
        // Created on first access and reused after that.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAllSchemaPrivilegesObject>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PgAllSchemaPrivilegesObject node, SerializerContext ctx)
      {
        ctx.Write(node.Object);
      }

      protected override PgAllSchemaPrivilegesObject CreateObject(SerializerContext ctx)
      {
        // Reads back the single child written by WriteChildren, using the unvalidated constructor.
        return new PgAllSchemaPrivilegesObject((PgAllSchemaObjectKeyword)ctx.Read(), 0);
      }
    }

    /// <param name="object">The Object member value for the new AST node.</param>
    public PgAllSchemaPrivilegesObject Copy(PgAllSchemaObjectKeyword @object = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current Object, so Copy() with no arguments gives an equal node
      // that is tracked as a copy.
      var newNode = PgEmit.Instance.CreateAllSchemaPrivilegesObject(@object == null ? this.Object : @object);

      this.TrackCopy(newNode, trackerTokenSource);

      return newNode;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node from Object after the replacer context is applied to it.
      return PgEmit.Instance.CreateAllSchemaPrivilegesObject(ctx.Apply(this.Object));
    }

    public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

    public class Builder : CompoundBuilder<PgAllSchemaPrivilegesObject>
    {
      /// <summary>
      /// Starts as the origin's Object, or as null when there is no origin.
      /// </summary>
      private PgAllSchemaObjectKeyword @object;

      public Builder(PgAllSchemaPrivilegesObject origin = null)
        : base(origin)
      {
        if (origin != null)
          this.@object = origin.Object;
      }

      public override int TypeId { get { return PgConstants.AllSchemaPrivilegesObject; } }

      public PgAllSchemaObjectKeyword Object
      {
        get { return this.@object; }
        set
        {
          // Null is allowed only with an origin, because Copy then treats null as keeping the
          // origin's Object; a new node has nothing to fall back on.
          if (this.Origin == null && value == null)
            throw new ArgumentNullException("value", "Object value can't be null.");
          this.@object = value;
          this.SetModified();
        }
      }

      protected override PgAllSchemaPrivilegesObject BuildImpl()
      {
        // With an origin, the stored Object, or null, goes to Copy together with the builder's
        // tracker token.
        if (this.Origin != null)
          return this.Origin.Copy(this.@object, this.CopyTrackerToken);
        try
        {
          return PgEmit.Instance.AllSchemaPrivilegesObject(this.@object);
        }
        catch (ArgumentNullException ex)
        {
          // A missing Object reported by the emitter as ArgumentNullException becomes the
          // builder's missing-member exception.
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
