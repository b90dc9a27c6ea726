/*
 * Defines a syntax-tree node for an add-column scope clause, made of two keywords and a table
 * name, plus its abstract base for alter-column actions. The internal constructors check that no
 * member is null and then hand off to protected constructors that store the readonly fields. Other
 * constructors build error nodes from a location or from raw text. Children are exposed in a fixed
 * order through GetSlot and SlotCount, and the Serializer writes and reads them in that same
 * order. A cached factory makes error nodes and Builders, and a Builder changes only the table
 * name.
 */
#pragma warning disable 219
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST {
  /* SqlAddColumnScopeClause */

  public class SqlAddColumnScopeClause : SqlAlterColumnAction
  {
    public readonly SqlKeyword Add;
    public readonly SqlKeyword Scope;
    public readonly SqlName TableName;
    /// <summary>
    /// MemberValidation runs inside the chained-constructor argument, so the null check happens
    /// before any base constructor runs; it either throws or returns true, so add is passed on
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlAddColumnScopeClause (SqlKeyword add, SqlKeyword scope, SqlName tableName) : this (MemberValidation(add, scope, tableName) ? add : null, scope, tableName, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword add, SqlKeyword scope, SqlName tableName){
      // Members are checked in order Add, Scope, TableName, and only the first null one is named;
      // with scope and tableName both null the exception names "Scope".
      string nullMember = add == null ? "Add" : scope == null ? "Scope" : tableName == null ? "TableName" : null;
      if (nullMember != null) {
        throw new System.ArgumentNullException(nullMember, "SqlAddColumnScopeClause must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int parameter separates this storing constructor from the validating one with the
    /// same three parameters; it does no null check, and the Serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected    SqlAddColumnScopeClause (SqlKeyword add, SqlKeyword scope, SqlName tableName, int __filler) : base (0)
    {
      Add = add;
      Scope = scope;
      TableName = tableName;
    }

    /// <summary>
    /// Same validation as the unlocated constructor, then the location is passed on with isError
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlAddColumnScopeClause (SqlKeyword add, SqlKeyword scope, SqlName tableName, ref LocationInfo locationInfo) : this (ref locationInfo, (MemberValidation(add, scope, tableName)? add : null), scope, tableName)
    {
    }

    [ExcludeFromCodeCoverage]
    protected    SqlAddColumnScopeClause (ref LocationInfo locationInfo , SqlKeyword add, SqlKeyword scope, SqlName tableName) : base (ref locationInfo, false)
    {
      Add = add;
      Scope = scope;
      TableName = tableName;
    }

    [ExcludeFromCodeCoverage]
    protected  SqlAddColumnScopeClause (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal   SqlAddColumnScopeClause (Sequence<PlainAtom> text) : base (text)
    {
    }

    /// <summary>
    /// Error-node constructor: it passes isError true and leaves Add, Scope and TableName null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlAddColumnScopeClause (ref LocationInfo locationInfo) : base (ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAddColumnScopeClause (PlainAtom node) : base (node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SqlConstants.AddColumnScopeClause;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot (int index, ref Slot slot)
    {
      // Slot order 0 Add, 1 Scope, 2 TableName must agree with SlotCount and with the Serializer's
      // write order; any other index throws.
      switch (index)
      {
        case 0:
          return slot.Fill (Add);
        case 1:
          return slot.Fill (Scope);
        case 2:
          return slot.Fill (TableName);
        default:
          throw new System.ArgumentException ("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 3;
      }
    }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static SqlAddColumnScopeClause.NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlAddColumnScopeClause, SqlAddColumnScopeClause.Builder> Factory {
      get{
        return factory ?? (factory = new SqlAddColumnScopeClause.NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlAddColumnScopeClause, SqlAddColumnScopeClause.Builder>
    {
      protected override SqlAddColumnScopeClause CreateErrorNode (ref LocationInfo location)
      {
        return new SqlAddColumnScopeClause(ref location);
      }

      protected override SqlAddColumnScopeClause CreateErrorNode (Sequence<PlainAtom> text)
      {
        return new SqlAddColumnScopeClause(text);
      }

      public override SqlAddColumnScopeClause.Builder CreateBuilder (SqlAddColumnScopeClause node)
      {
        return new SqlAddColumnScopeClause.Builder (node);
      }
    }

    /// <summary>
    /// Only the table name can be replaced; a null argument keeps the current TableName, and the
    /// Add and Scope keywords are reused. TrackCopy then links the new node to this one through the
    /// optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAddColumnScopeClause Copy (SqlName tableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlAddColumnScopeClause newNode = SqlEmit.Instance.CreateAddColumnScopeClause (Add, Scope, tableName ?? TableName);
      TrackCopy (newNode, trackerTokenSource);
      return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
    {
      // Each child is passed through the replacer context in slot order, and a new node is emitted
      // from the results.
      return SqlEmit.Instance.CreateAddColumnScopeClause (ctx.Apply (Add), ctx.Apply (Scope), ctx.Apply (TableName));
    }

    public const string NodeName = "AddColumnScopeClause";
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlAddColumnScopeClause>
    {
      /// <summary>
      /// Only the table name is held, so a Builder cannot change the Add or Scope keywords.
      /// </summary>
      private BaseBuilder.Member<SqlName> tableName;
      
      public Builder (SqlAddColumnScopeClause origin = null) : base (origin)
      {
        if (origin!=null)
          {
            tableName.Value = origin.TableName;
          }
      }

      public override int TypeId
      {
        get
        {
          return SqlConstants.AddColumnScopeClause;
        }
      }

      public SqlName TableName
      {
        get {
          return this.tableName.Value;
        }
        set {
          this.tableName.SetValue ((value ?? throw new System.ArgumentNullException ("value", "TableName value can't be null.")), this);
        }
      }

      public TBuilder GetTableNameBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder<SqlName, TNode, TBuilder> (factory, ref tableName);
      }

      public void SetTableNameBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.tableName.SetBuilder (builder, this);
      }

      public MemberProxy<SqlName> GetTableNameSlot ()
         {
           // The ref-returning lambda lets the proxy read and write this builder's tableName field
           // in place rather than a copy.
           return CreateMemberProxy (this, (Builder builder) => ref builder.tableName);
         }


      /// <summary>
      /// With an origin, the result is a copy that keeps the origin's keywords and takes the
      /// builder's table name. Without one, the emitter builds a node from the table name and
      /// Comments, and any ArgumentNullException is rethrown through GetMissingMemberException.
      /// </summary>
      protected override SqlAddColumnScopeClause BuildImpl ()
      {
        if (Origin != null)
        {
          return Origin.Copy (tableName.GetValue(), CopyTrackerToken);
        }
        else
        {
        try
        {
          return SqlEmit.Instance.AddColumnScopeClause (tableName.GetValue(), Comments);
        }
        catch (System.ArgumentNullException ex)
        {
          throw GetMissingMemberException (ex);
        }
        }
      }
    }

    [ExcludeFromCodeCoverage]
    [Export (typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlAddColumnScopeClause>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren (SqlAddColumnScopeClause node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject.
        ctx.Write (node.Add);
        ctx.Write (node.Scope);
        ctx.Write (node.TableName);
      }

      protected override SqlAddColumnScopeClause CreateObject (Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // The three children are read back in written order and cast to their member types; the
        // filler constructor skips null validation.
        return new SqlAddColumnScopeClause ((SqlKeyword)ctx.Read (), (SqlKeyword)ctx.Read (), (SqlName)ctx.Read (), 0);
      }
    }
    /// <summary>
    /// Returned by Key to identify this serializer.
    /// </summary>
    private const long uniqueKey = 639276723485070085L;
  }

  /* SqlAlterColumnAction */

  public abstract class SqlAlterColumnAction : SqlCompound
  {
    public const string NodeName = "AlterColumnAction";
    /// <summary>
    /// These constructors only forward their arguments to SqlCompound; the filler overload ignores
    /// its value and always passes 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected    SqlAlterColumnAction (int __filler) : base (0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected  SqlAlterColumnAction (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected   SqlAlterColumnAction (Sequence<PlainAtom> text) : base (text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAlterColumnAction (ref LocationInfo locationInfo) : base (ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAlterColumnAction (PlainAtom node) : base (node)
    {
    }
  }
}
