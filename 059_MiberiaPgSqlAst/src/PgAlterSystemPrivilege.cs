/*
 * Represents the fixed ALTER SYSTEM privilege as a node with two required keyword children, Alter
 * and System. It derives from PgCompound and implements ISqlObjectPrivileges directly. Its content
 * is fixed, so Copy takes no member values and the Builder stores none. Building a new node passes
 * only the builder's comments to the emitter.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
  /// <summary>
  /// alter_system_privilege
  ///   : ALTER_k_SQL99 SYSTEM_k_SQL2011
  ///    ;
  /// </summary>
  public class PgAlterSystemPrivilege : PgCompound, ISqlObjectPrivileges
  {
    /// <summary>
    /// Required, like System; only the error-node constructors leave them null.
    /// </summary>
    public readonly SqlKeyword Alter;
    public readonly SqlKeyword System;

    public const string NodeName = "AlterSystemPrivilege";

    private const long uniqueKey = 639276723731822857L;

    /// <summary>
    /// Both keywords are checked inside the initializer argument before the unvalidated constructor
    /// stores them.
    /// </summary>
    internal PgAlterSystemPrivilege(SqlKeyword alter, SqlKeyword system)
      : this(MemberValidation(alter, system) ? alter : null, system, 0)
    { }
    private static bool MemberValidation(SqlKeyword alter, SqlKeyword system)
    {
      // Alter is checked first, so when both are null the exception names Alter.
      var __argument_name = alter == null ? "Alter" : null;
      __argument_name = __argument_name == null ? system == null ? "System" : null : __argument_name;
      if (__argument_name != null)
        throw new global::System.ArgumentNullException(__argument_name, "PgAlterSystemPrivilege must not contain null members.");
      return true;
    }
    /// <summary>
    /// Unvalidated; the int argument only sets this signature apart, and the serializer calls this
    /// constructor directly.
    /// </summary>
    protected PgAlterSystemPrivilege(SqlKeyword alter, SqlKeyword system, int __filler)
      : base(0)
    {
      this.Alter = alter;
      this.System = system;
    }

    internal PgAlterSystemPrivilege(SqlKeyword alter, SqlKeyword system, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(alter, system) ? alter : null, system)
    { }
    /// <summary>
    /// The base receives isError false because both keywords have passed validation.
    /// </summary>
    protected PgAlterSystemPrivilege(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword system)
      : base(ref locationInfo, false)
    {
      this.Alter = alter;
      this.System = system;
    }

    protected PgAlterSystemPrivilege(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    { }

    protected internal PgAlterSystemPrivilege(Sequence<PlainAtom> text)
      : base(text)
    { }

    protected internal PgAlterSystemPrivilege(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    { }

    protected PgAlterSystemPrivilege(PlainAtom node)
      : base(node)
    { }

    protected override int AstType { get { return PgConstants.AlterSystemPrivilege; } }

    /// <summary>
    /// Slot 0 is Alter and slot 1 is System, matching SlotCount 2; any other index throws.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.Alter);
        case 1: return slot.Fill(this.System);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount { get { return 2; } }

    private static NodeFactory factory;
    private class NodeFactory : global::Zenletia.Common.AST.Factory<PgAlterSystemPrivilege, Builder>
    {
      protected override PgAlterSystemPrivilege CreateErrorNode(ref LocationInfo location)
      {
        return new PgAlterSystemPrivilege(ref location);
      }

      protected override PgAlterSystemPrivilege CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgAlterSystemPrivilege(text);
      }

      public override Builder CreateBuilder(PgAlterSystemPrivilege node)
      {
        return new Builder(node);
      }
    }

    /// <returns>The singleton factory for the AlterSystemPrivilege node.
    /// The factory is a singleton object unique for each <see cref="AST.INodeFactory"/> type.</returns>
    public static Factory<PgAlterSystemPrivilege, Builder> Factory
    {
      get
      {
        // Created on first access and reused after that.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAlterSystemPrivilege>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PgAlterSystemPrivilege node, SerializerContext ctx)
      {
        // Writes Alter before System; CreateObject reads the two casts back in the same order.
        ctx.Write(node.Alter);
        ctx.Write(node.System);
      }

      protected override PgAlterSystemPrivilege CreateObject(SerializerContext ctx)
      {
        return new PgAlterSystemPrivilege((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
      }
    }

    public PgAlterSystemPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // There is nothing to change, so the new node reuses both keywords, and TrackCopy records it
      // as a copy of this node.
      var newNode = PgEmit.Instance.CreateAlterSystemPrivilege(this.Alter, this.System);

      this.TrackCopy(newNode, trackerTokenSource);

      return newNode;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node after the replacer context is applied to each keyword, in slot order.
      return PgEmit.Instance.CreateAlterSystemPrivilege(ctx.Apply(this.Alter), ctx.Apply(this.System));
    }

    /// <summary>
    /// Has no member fields, because the node's content is fixed.
    /// </summary>
    public class Builder : CompoundBuilder<PgAlterSystemPrivilege>
    {
      public Builder(PgAlterSystemPrivilege origin = null)
        : base(origin)
      { }

      public override int TypeId { get { return PgConstants.AlterSystemPrivilege; } }

      protected override PgAlterSystemPrivilege BuildImpl()
      {
        // With an origin, the build is a tracked copy of it.
        if (this.Origin != null)
          return this.Origin.Copy(this.CopyTrackerToken);
        try
        {
          // Only the builder's comments are passed; no keyword values come from the builder.
          return PgEmit.Instance.AlterSystemPrivilege(this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // An ArgumentNullException from the emitter becomes the builder's missing-member
          // exception.
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
