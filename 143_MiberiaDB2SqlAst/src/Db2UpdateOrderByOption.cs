/*
 * Represents a DB2 UPDATE option node whose only child is an ORDER BY clause, inside an immutable
 * syntax tree. Nodes come from the checked internal constructors, which reject a null clause, from
 * the error constructors that the nested factory uses, or from the serializer, which writes and
 * reads the single child under this class's key. The mutable Builder holds either a finished
 * clause or a nested builder for one, and on Build passes the result to Db2Emit to create the
 * node. Copy and Replace also create new nodes through Db2Emit, so the readonly child never
 * changes once a node exists.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
  /// <summary>
  /// Approximation of the BNF grammar:
  /// UpdateOrderByOption:
  ///   <u> UpdateOrderByOption </u>
  ///   -> <o> <b> sql_update_order_by_option </b> <t> SqlOrderBy </t>
  /// </summary>
  public class Db2UpdateOrderByOption : SqlUpdateOption, IDb2Ast
  {
    /// <summary>
    /// Checked entry point: MemberValidation either throws or returns true, so the conditional
    /// always forwards the given clause and its null branch is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2UpdateOrderByOption(SqlOrderBy orderByClause)
    : this(MemberValidation(orderByClause) ? orderByClause : null, 0)
    {
    }

    /// <summary>
    /// Returns true only so that it can sit inside a constructor-chaining expression; a null clause
    /// throws ArgumentNullException naming OrderByClause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlOrderBy orderByClause)
    {
      const string Text = "Db2UpdateOrderByOption must not contain null members.";
      if (orderByClause == null) throw new System.ArgumentNullException("OrderByClause", Text);
      return true;
    }

    /// <summary>
    /// The int parameter only tells this overload apart from the checked one with the same first
    /// argument; it stores the child without validation and passes 0 to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2UpdateOrderByOption(SqlOrderBy orderByClause, int __filler)
      : base(0)
    {
      // Reading the static token ties construction to the static constructor having copied
      // Db2LanguageServices.InitToken.
      _ = InitToken;
      this.OrderByClause = orderByClause;
    }

    /// <summary>
    /// Located form of the checked constructor: the clause is validated first, then the
    /// location-based constructor records it on a node marked as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2UpdateOrderByOption(SqlOrderBy orderByClause, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(orderByClause) ? orderByClause : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2UpdateOrderByOption(ref LocationInfo locationInfo, SqlOrderBy orderByClause)
    : base(ref locationInfo, false)
    {
      _ = InitToken;
      this.OrderByClause = orderByClause;
    }

    /// <summary>
    /// Takes a location and an explicit error flag but no child, so OrderByClause stays null on
    /// nodes built this way.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2UpdateOrderByOption(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error node built from raw text atoms; NodeFactory.CreateErrorNode calls it for text input.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2UpdateOrderByOption(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Always passes true as the error flag; NodeFactory uses it for location-based error nodes,
    /// which have no child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2UpdateOrderByOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
      {
        _ = InitToken;
      }

    [ExcludeFromCodeCoverage]
    protected Db2UpdateOrderByOption(PlainAtom node)
      : base(node)
      {
        _ = InitToken;
      }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
        {
          return Db2Constants.UpdateOrderByOption; 
        }
    }

    /// <summary>
    /// Exposes the single child by position: index 0 fills the slot with OrderByClause, and any
    /// other index, such as 1 or -1, throws, in line with SlotCount returning 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(this.OrderByClause);
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
        {
          return 1;
        }
    }

    /// <summary>
    /// The factory is created on first read and cached in the static field, so later reads return
    /// the same instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new static Factory<Db2UpdateOrderByOption, Builder> Factory
    {
      get
        {
          return factory ?? (factory = new NodeFactory());
        }
    }

    public readonly SqlOrderBy OrderByClause;

    /// <summary>
    /// Copies the ORDER BY clause, passing columns and the tracker source on to its Copy, builds a
    /// new node around it through Db2Emit, then records the copy with the tracker.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2UpdateOrderByOption Copy(Sequence<SqlOrderByValue, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      Db2UpdateOrderByOption copy = (Db2UpdateOrderByOption)Db2Emit.Instance.CreateUpdateOrderByOption(this.OrderByClause.Copy(columns, trackerTokenSource));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Applies the replacer context to the child and builds a fresh node from the result, leaving
    /// this node as it was.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound  Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.CreateUpdateOrderByOption(
        ctx.Apply<SqlOrderBy>(OrderByClause)
      );
    }

    /// <summary>
    /// Gets the language services provider instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
        {
          return Db2LanguageServices.Instance;
        }
    }
    /// <summary>
    /// The full text node name identifier.
    /// </summary>
    public const string NodeName = "UpdateOrderByOption";
    /// <summary>
    /// The unique key identifier.
    /// </summary>
    private const long uniqueKey = 639276723740837416;
    /// <summary>
    /// Placeholder for the static non deterministic initializer.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Holder for the node factory.
    /// </summary>
    private static NodeFactory factory;

    static Db2UpdateOrderByOption()
    {
      InitToken = Db2LanguageServices.InitToken;
    }

    /// <summary>
    /// Factory instance to create nodes and builders.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2UpdateOrderByOption, Builder>
    {
      protected override Db2UpdateOrderByOption CreateErrorNode(ref LocationInfo location)
      {
        return new Db2UpdateOrderByOption(ref location);
      }

      protected override Db2UpdateOrderByOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2UpdateOrderByOption(text);
      }

      public override Builder CreateBuilder(Db2UpdateOrderByOption node)
      {
        return new Builder(node);
      }
    }
    /// <summary>
    /// Exported so that MEF composition can find it; Key returns uniqueKey, and CreateObject reads
    /// back the one child in the order WriteChildren wrote it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2UpdateOrderByOption>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(Db2UpdateOrderByOption node, SerializerContext ctx)
      {
        ctx.Write<SqlOrderBy>(node.OrderByClause);
      }

      protected override Db2UpdateOrderByOption CreateObject(SerializerContext ctx)
      {
        return new Db2UpdateOrderByOption((SqlOrderBy)ctx.Read(),0);
      }
    }
    /// <summary>
    /// Starts from the origin's clause when one is given; otherwise the clause stays unset until a
    /// value or a nested builder is supplied.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2UpdateOrderByOption>
    {
      private BaseBuilder.Member<SqlOrderBy> orderByClause;

      public Builder(Db2UpdateOrderByOption origin= null)
      :base(origin)
      {
        if(origin != null)
        {
          orderByClause.Value = origin.OrderByClause;
        }
      }

      public override int TypeId
      {
        get
        {
          return Db2Constants.UpdateOrderByOption;
        }
      }

      public SqlOrderBy OrderByClause
      {
        get
        {
          return this.orderByClause.Value;
        }
        set
        {
          // Null is rejected here, so this setter cannot clear a clause once it has been set.
          this.orderByClause.SetValue(value ?? throw new System.ArgumentNullException("value", "OrderByClause value can't be null."), this);
        }
      }

      /// <summary>
      /// Gets or creates a nested builder for the clause from the given factory and keeps it in the
      /// same member, where BuildImpl will build it later.
      /// </summary>
      public TBuilder GetOrderByClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlOrderBy
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref this.orderByClause);
      }

      public SqlOrderBy.Builder GetOrderByClauseBuilder()
      {
        return GetOrderByClauseBuilder(SqlOrderBy.Factory);
      }

      public void SetOrderByClauseBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlOrderBy
      {
        this.orderByClause.SetBuilder(builder, this);
      }

      /// <summary>
      /// Wraps the member in a proxy through a ref-returning accessor, so the proxy reads and
      /// writes the builder's own field rather than a copy.
      /// </summary>
      public MemberProxy<SqlOrderBy> GetOrderByClauseSlot()
      {
        return CreateMemberProxy<Builder, SqlOrderBy>(this, (Builder builder) => ref builder.orderByClause);
      }

      /// <summary>
      /// A nested builder, when present, takes precedence over a stored value; if neither yields a
      /// clause and Db2Emit throws ArgumentNullException, it is rethrown as a missing-member error
      /// for this builder.
      /// </summary>
      protected override Db2UpdateOrderByOption BuildImpl()
      {
        try
          {
            return Db2Emit.Instance.UpdateOrderByOption(this.orderByClause.Builder?.Build() ?? this.orderByClause.Value);
          }
        catch (System.ArgumentNullException e)
          {
            throw this.GetMissingMemberException(e);
          }
      }

    }
  }
}
