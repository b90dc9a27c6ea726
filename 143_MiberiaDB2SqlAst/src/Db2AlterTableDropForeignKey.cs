/*
 * Models a drop-table-element syntax node with three children: the Foreign and Key keywords and a
 * constraint name. The checked internal constructors reject any null child, naming the first one
 * found, and delegate to protected constructors that store the children. Other protected
 * constructors create error nodes with no children. Slots, replacement and serialization all visit
 * the children in the same order: Foreign, Key, ConstraintName. The nested builder tracks only the
 * constraint name, which is either seeded from an existing node or set directly or through a child
 * builder. BuildImpl then either copies the origin with that name or asks Db2Emit for a fresh
 * node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2AlterTableDropForeignKey : AnsiSql.AST.SqlDropTableElement, IDb2Ast
  {
    public readonly SqlKeyword Foreign;
    public readonly SqlKeyword Key;
    public readonly SqlName ConstraintName;
    public const string NodeName = "AlterTableDropForeignKey";
    private const long uniqueKey = 639276723740005200L;

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropForeignKey(SqlKeyword foreign, SqlKeyword key, SqlName constraintName) : this(MemberValidation(foreign, key, constraintName) ? foreign : null, key, constraintName, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword foreign, SqlKeyword key, SqlName constraintName)
    {
      // Checks run in declaration order. For example, with foreign present and both key and
      // constraintName null, the exception names "Key".
      var nullMember =
        foreign is null ? "Foreign" : 
        key is null ? "Key" : 
        constraintName is null ? "ConstraintName" :
         null;
      if (nullMember != null)
        throw new System.ArgumentNullException(nullMember, "Db2AlterTableDropForeignKey must not contain null members.");
      return true;
    }

    /// <summary>
    /// __filler only distinguishes this unchecked overload. The serializer calls it directly, so
    /// deserialized nodes bypass MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterTableDropForeignKey(SqlKeyword foreign, SqlKeyword key, SqlName constraintName, int __filler)
      : base(0)
    {
      _ = InitToken;
      Foreign = foreign;
      Key = key;
      ConstraintName = constraintName;
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropForeignKey(SqlKeyword foreign, SqlKeyword key, SqlName constraintName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(foreign, key, constraintName) ? foreign : null, key, constraintName)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2AlterTableDropForeignKey(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword key, SqlName constraintName)
      : base(ref locationInfo, false)
    {
      // Discarding the read only forces the static InitToken field to be initialized before the
      // node is built.
      _ = InitToken;
      Foreign = foreign;
      Key = key;
      ConstraintName = constraintName;
    }

    /// <summary>
    /// This and the following error constructors leave all three members null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterTableDropForeignKey(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2AlterTableDropForeignKey(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2AlterTableDropForeignKey(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2AlterTableDropForeignKey(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return Db2Constants.AlterTableDropForeignKey; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indexes 0 to 2 follow the child order used by serialization, consistent with a SlotCount
      // of 3, and any other index throws.
      switch (index)
      {
        case 0:
          return slot.Fill(Foreign);
        case 1:
          return slot.Fill(Key);
        case 2:
          return slot.Fill(ConstraintName);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 3; }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2AlterTableDropForeignKey, Builder>
    {
      protected override Db2AlterTableDropForeignKey CreateErrorNode(ref LocationInfo location)
      {
        return new Db2AlterTableDropForeignKey(ref location);
      }

      protected override Db2AlterTableDropForeignKey CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2AlterTableDropForeignKey(text);
      }

      public override Db2AlterTableDropForeignKey.Builder CreateBuilder(Db2AlterTableDropForeignKey node)
      {
        return new Builder(node);
      }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<Db2AlterTableDropForeignKey, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropForeignKey Copy(SqlName constraintName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null constraintName argument keeps the current name, so Copy() duplicates the node while
      // Copy(newName) swaps only the name. Both keywords are reused as they are.
      var copy = Db2Emit.Instance.CreateAlterTableDropForeignKey(Foreign, Key, constraintName??ConstraintName);
      base.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child passes through ctx.Apply, so a replacement anywhere among the three children
      // appears in the rebuilt node.
      return Db2Emit.Instance.CreateAlterTableDropForeignKey(ctx.Apply(Foreign), ctx.Apply(Key), ctx.Apply(ConstraintName));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2AlterTableDropForeignKey>
    {
      /// <summary>
      /// This Key is the serializer's type key taken from uniqueKey, and it is unrelated to the
      /// node's Key keyword field.
      /// </summary>
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(Db2AlterTableDropForeignKey node, SerializerContext ctx)
      {
        ctx.Write(node.Foreign);
        ctx.Write(node.Key);
        ctx.Write(node.ConstraintName);
      }

      protected override Db2AlterTableDropForeignKey CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the three reads consume the children in the
        // order WriteChildren wrote them.
        return new Db2AlterTableDropForeignKey((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2AlterTableDropForeignKey>
    {
      /// <summary>
      /// Only the constraint name is held by the builder. The keywords come from the origin when
      /// copying, or from Db2Emit when building fresh.
      /// </summary>
      private Member<SqlName> constraintName;

      public Builder(Db2AlterTableDropForeignKey origin = null) : base(origin)
      {
        // Seeding from the origin means a builder that is never changed rebuilds the node with its
        // existing name.
        if (origin is object)
        {
          constraintName.Value = origin.ConstraintName;
        }
      }

      public override int TypeId
      {
        get { return Db2Constants.AlterTableDropForeignKey; }
      }

      public SqlName ConstraintName
      {
        get { return this.constraintName.Value; }
        // Null is refused here, so the name cannot be cleared through this setter.
        set { this.constraintName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ConstraintName value can't be null."), this); }
      }

      public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // The child builder is attached to the constraintName member through its reference, so the
        // builder and the member stay linked.
        return this.GetBuilder(factory, ref constraintName);
      }

      public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.constraintName.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetConstraintNameSlot()
      {
        // The static lambda returns a reference to the field, so the proxy can read and write this
        // builder's member without capturing any state.
        return CreateMemberProxy<Builder, SqlName>(this, static (Builder builder) => ref builder.constraintName);
      }

      protected override Db2AlterTableDropForeignKey BuildImpl()
      {
        // With an origin, Copy replaces the origin's name with the builder's current name and
        // keeps the origin's keywords.
        if (this.Origin != null)
          return Origin.Copy(constraintName.GetValue(), base.CopyTrackerToken);
        try
        {
          // An ArgumentNullException raised while emitting is rethrown as the builder's
          // missing-member exception.
          return Db2Emit.Instance.AlterTableDropForeignKey(constraintName.GetValue(), Comments);
        }
        catch (System.ArgumentNullException e) { throw this.GetMissingMemberException(e); }
      }
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return Db2LanguageServices.Instance; }
    }

    ///<summary>Token for triggering initialization load of Db2LanguageServices instance.</summary>
    private static readonly Nil InitToken =
      Db2LanguageServices.InitToken;
  }
}
