/*
 * Defines an immutable password-option node with three required children: Old_password, Equal and
 * Value. Only Value can be varied when copying or building. Validating constructors reject null
 * children, GetSlot exposes the children as three indexed slots, and Replace rebuilds the node
 * through TSqlEmit.Instance. A nested serializer writes and reads the three children in matching
 * order. The nested Builder holds only a Value member, which can be set directly or supplied by a
 * plugged-in child builder; building either copies the origin with that Value or emits a new node
 * from Value and Comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;




namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// def N TSqlOldPassword : TSqlSetPasswordOption {
  ///   type : name
  ///   TSqlKeyword value : readonly TSqlKeyword old_password [null]
  ///   SqlOperator value : readonly SqlOperator equal [null]
  ///   SqlLiteralExpr value : readonly SqlLiteralExpr value [null]
  /// }
  /// </summary>
  public class TSqlOldPassword :
    TSqlSetPasswordOption
  {
    public readonly TSqlKeyword Old_password;
    public readonly SqlOperator Equal;
    public readonly SqlLiteralExpr Value;

    public const string NodeName = "OldPassword";

    [ExcludeFromCodeCoverage]
    internal TSqlOldPassword(TSqlKeyword old_password, SqlOperator equal, SqlLiteralExpr value) : this(MemberValidation(old_password, equal, value) ? old_password : default, equal, value, 0) {}
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TSqlKeyword old_password, SqlOperator equal, SqlLiteralExpr value)
    {
      // Only the first null in declaration order is reported: with old_password set and both equal
      // and value null, the parameter name is Equal.
      var who = old_password is null ? "Old_password" : equal is null ? "Equal" : value is null ? "Value" : null;
      if (who != null)
      {
        throw new global::System.ArgumentNullException(who, "TSqlOldPassword must not contain null members.");
      }
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TSqlOldPassword(TSqlKeyword old_password, SqlOperator equal, SqlLiteralExpr value, int __filler) : base(0)
    {
      Old_password = old_password;
      Equal = equal;
      Value = value;
    }
    [ExcludeFromCodeCoverage]
    internal TSqlOldPassword(TSqlKeyword old_password, SqlOperator equal, SqlLiteralExpr value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(old_password, equal, value) ? old_password : default, equal, value) {}

    [ExcludeFromCodeCoverage]
    protected TSqlOldPassword(ref LocationInfo locationInfo, TSqlKeyword old_password, SqlOperator equal, SqlLiteralExpr value) : base(ref locationInfo, false)
    {
      Old_password = old_password;
      Equal = equal;
      Value = value;
    }
    [ExcludeFromCodeCoverage]
    protected TSqlOldPassword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [ExcludeFromCodeCoverage]
    protected internal TSqlOldPassword(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage]
    protected internal TSqlOldPassword(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
    protected TSqlOldPassword(PlainAtom node) : base(node) {}
    

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.OldPassword; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indexes 0 to 2 follow declaration order, matching a SlotCount of 3; any other index
      // throws.
      return index switch
      {
        0 => slot.Fill(Old_password),
        1 => slot.Fill(Equal),
        2 => slot.Fill(Value),
        _ => throw new ArgumentException("Index out of bounds"),
      };
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlOldPassword, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlOldPassword, Builder>
    {
      protected override TSqlOldPassword CreateErrorNode(ref LocationInfo location) { return new TSqlOldPassword(ref location); }
      protected override TSqlOldPassword CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlOldPassword(text); }
      public override TSqlOldPassword.Builder CreateBuilder(TSqlOldPassword node) { return new TSqlOldPassword.Builder(node); }
    }
    [ExcludeFromCodeCoverage]
    public TSqlOldPassword Copy(SqlLiteralExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null value argument keeps the current Value, so Copy() with no arguments yields a node
      // with the same three children. Old_password and Equal are always taken from this node.
      var copy = TSqlEmit.Instance.CreateOldPassword(Old_password, Equal, value ?? Value);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Applies the replacer context to each child in slot order and emits a new node; this node's
      // readonly fields are not changed.
      return TSqlEmit.Instance.CreateOldPassword
      	(
        	ctx.Apply(Old_password),
        	ctx.Apply(Equal),
        	ctx.Apply(Value)
      	);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlOldPassword>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(TSqlOldPassword node, SerializerContext ctx)
      {
        // Children are written in slot order, and CreateObject must read them back in exactly this
        // order.
        ctx.Write(node.Old_password);
        ctx.Write(node.Equal);
        ctx.Write(node.Value);
      }

      protected override TSqlOldPassword CreateObject(SerializerContext ctx)
      {
        // Calls the filler constructor, which performs no null validation on the read children.
        return new TSqlOldPassword
        	(
            (TSqlKeyword)ctx.Read(),
            (SqlOperator)ctx.Read(),
            (SqlLiteralExpr)ctx.Read(),
            0
        );
      } 
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlOldPassword>
    {

      public Builder(TSqlOldPassword origin = null) : base(origin)
      {
        // Seeding Value from the origin lets BuildImpl's copy keep the origin's Value unless the
        // caller replaces it.
        if (origin != null)
        {
          value.Value = origin.Value;
        }
      }

      /// <summary>
      /// This backing member for Value is passed by ref to GetBuilder and returned by ref from the
      /// slot lambda, so it has to remain a field.
      /// </summary>
      BaseBuilder.Member<SqlLiteralExpr> value;
      public override int TypeId { get { return TSqlConstants.OldPassword; } }
      public SqlLiteralExpr Value
      {
        get
        {
          return value.Value;
        }
        set
        {
          // Null is rejected here whether or not the builder has an origin.
          this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
        }
      }
      /// <summary>
      /// Getter for the Value member's builder.
      /// </summary>
      /// <remarks>
      /// It will return the builder seet thorugh SetValueBuilder or assigns
      /// the value built by Value builder.
      /// If no builder has been associated to the Value member,
      /// it will create, return and assign a new builder using the factory
      /// </remarks>
      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      	where TNode: SqlLiteralExpr
      	where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Passing the member by ref lets GetBuilder update this builder's field itself.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref value);
      }
      /// <summary>
      /// Setter for the value's builder.
      /// </summary>
      /// <remarks>
      /// Allows to "plug" a builder for value member
      /// </remarks>
      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
      	where TNode: SqlLiteralExpr
      {
        value.SetBuilder(builder, this);
      }
      public MemberProxy<SqlLiteralExpr> GetValueSlot()
      {
        // The lambda returns a ref to the value field, so the proxy reads and writes this
        // builder's member directly.
        return CreateMemberProxy<Builder, SqlLiteralExpr>(this, (Builder b) => ref b.value);
      }

      protected override TSqlOldPassword BuildImpl()
      {
        if (Origin != null)
        {
          // With an origin, Copy keeps the origin's Old_password and Equal. Only Value comes from
          // the builder, and CopyTrackerToken is passed as the token source.
          return Origin.Copy(value.GetValue(), CopyTrackerToken);
        }
        try
        {
          // Without an origin, only Value and Comments are passed; the keyword and operator are
          // not taken from the builder.
          return TSqlEmit.Instance.OldPassword
          	(
          		value.GetValue(),
          		Comments
          	);
        }
        catch (ArgumentNullException ex)
        {
          // An ArgumentNullException raised while emitting is replaced by the exception
          // GetMissingMemberException returns.
          throw GetMissingMemberException(ex);
        }
      }
    }
    private const long uniqueKey = 639276723842008567; //TSqlOldPassword
  }
}
