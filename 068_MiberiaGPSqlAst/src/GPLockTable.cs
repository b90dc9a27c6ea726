/*
 * A LOCK TABLE syntax node that extends the Pg lock-table node with an optional coordinator
 * clause, so it has seven children instead of six. The public-facing constructors check that Lock
 * and TableName are non-null and then chain to protected overloads, which pass the six inherited
 * members to the base and store Coordinator here. GetSlot, the Serializer and Replace all walk the
 * children in one fixed order, from Lock through Coordinator. Copy and Replace rebuild nodes
 * through GPEmit.Instance.CreateLockTable. Builder keeps mutable member state and, in BuildImpl,
 * either copies its origin or emits a new node.
 */
namespace Miberia.GP.Sql.Ast
{
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Miberia.AnsiSql.AST;
  using Miberia.Pg.Sql.Ast;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;

  public class GPLockTable : PgLockTable
  {
    /// <summary>
    /// Optional coordinator clause. It is declared with new, so it hides an inherited member of the
    /// same name, and code holding the node as PgLockTable does not reach this value.
    /// </summary>
    public new readonly Option<GPCoordinatorOption> Coordinator;
    public new const string NodeName = "LockTable";
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Value reported by Serializer.Key for this node type, which pairs WriteChildren and
    /// CreateObject with GPLockTable.
    /// </summary>
    private const long uniqueKey = 639276723828083385L;
    [ExcludeFromCodeCoverage]
    internal GPLockTable(Miberia.Pg.Sql.Ast.PgKeyword @lock, Option<Miberia.AnsiSql.AST.SqlKeyword> table, Option<Miberia.AnsiSql.AST.SqlKeyword> only, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName, Option<PgLockMode> lockMode, Option<Miberia.Pg.Sql.Ast.PgKeyword> nowait, Option<GPCoordinatorOption> coordinator) : this((GPLockTable.MemberValidation(@lock, tableName) ? @lock : null), table, only, tableName, lockMode, nowait, coordinator, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.Pg.Sql.Ast.PgKeyword @lock, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName)
    {
      // Lock is checked before TableName, so when both are null the exception names "Lock". The
      // object casts make the null tests skip any overloaded == operator.
      var propertyName = (object)@lock == null ? "Lock" : (object)tableName == null ? "TableName" : null;
      if (propertyName != null)
      {
        throw new ArgumentNullException(propertyName, "GPLockTable must not contain null members.");
      }
      
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected GPLockTable(Miberia.Pg.Sql.Ast.PgKeyword @lock, Option<Miberia.AnsiSql.AST.SqlKeyword> table, Option<Miberia.AnsiSql.AST.SqlKeyword> only, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName, Option<PgLockMode> lockMode, Option<Miberia.Pg.Sql.Ast.PgKeyword> nowait, Option<GPCoordinatorOption> coordinator, int __filler) : base(@lock, table, only, tableName, lockMode, nowait, 0) 
    { 
      _ = InitToken;
      this.Coordinator = coordinator;
    }
    [ExcludeFromCodeCoverage]
    internal GPLockTable(Miberia.Pg.Sql.Ast.PgKeyword @lock, Option<Miberia.AnsiSql.AST.SqlKeyword> table, Option<Miberia.AnsiSql.AST.SqlKeyword> only, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName, Option<PgLockMode> lockMode, Option<Miberia.Pg.Sql.Ast.PgKeyword> nowait, Option<GPCoordinatorOption> coordinator, ref LocationInfo locationInfo) : this(ref locationInfo, GPLockTable.MemberValidation(@lock, tableName) ? @lock : null, table, only, tableName, lockMode, nowait, coordinator)
    {
    }
    [ExcludeFromCodeCoverage]
    protected GPLockTable(ref LocationInfo locationInfo, Miberia.Pg.Sql.Ast.PgKeyword @lock, Option<Miberia.AnsiSql.AST.SqlKeyword> table, Option<Miberia.AnsiSql.AST.SqlKeyword> only, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName, Option<PgLockMode> lockMode, Option<Miberia.Pg.Sql.Ast.PgKeyword> nowait, Option<GPCoordinatorOption> coordinator) : base(ref locationInfo, @lock, table, only, tableName, lockMode, nowait) 
    { 
      _ = InitToken;
      this.Coordinator = coordinator;
    }
    [ExcludeFromCodeCoverage]
    protected GPLockTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
    { 
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal GPLockTable(Sequence<PlainAtom> text) : base(text) 
    { 
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal GPLockTable(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
    { 
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected GPLockTable(PlainAtom node) : base(node) 
    { 
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return GPConstants.LockTable;
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill((Atom)this.Lock);
        case 1:
          return this.Table.Fill(ref slot);
        case 2:
          return this.Only.Fill(ref slot);
        case 3:
          return this.TableName.Fill(ref slot);
        case 4:
          return this.LockMode.Fill(ref slot);
        case 5:
          return this.Nowait.Fill(ref slot);
        case 6:
          return this.Coordinator.Fill(ref slot);
        default:
          // Any index outside 0–6, negative ones included, throws.
          throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 7;
      }
    }
    [ExcludeFromCodeCoverage]
    public new static Factory<GPLockTable, GPLockTable.Builder> Factory
    {
      get
      {
        // The factory is created on first access and then cached in the static field.
        return factory ?? (factory = new NodeFactory());
      }
    }
    /// <summary>
    /// A null argument keeps the current member. For the bool? flags, true inserts the canonical
    /// keyword, such as Keyword.Table, false makes the member empty, and null keeps the existing
    /// one. For example, Copy(nowait: false) returns a node that matches this one except that
    /// Nowait is empty. Lock is always carried over and cannot be changed here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new GPLockTable Copy(bool? table = null, bool? only = null, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName = null, Option<PgLockMode>? lockMode = null, bool? nowait = null, Option<GPCoordinatorOption>? coordinator = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      GPLockTable copy = GPEmit.Instance.CreateLockTable(this.Lock, (table.HasValue ? (table.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Table : (Option<Miberia.AnsiSql.AST.SqlKeyword>)Option.Empty) : this.Table), (only.HasValue ? (only.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Only : (Option<Miberia.AnsiSql.AST.SqlKeyword>)Option.Empty) : this.Only), (tableName ?? this.TableName), (lockMode.HasValue ? lockMode.Value : this.LockMode), (nowait.HasValue ? (nowait.Value ? (Option<Miberia.Pg.Sql.Ast.PgKeyword>)(Miberia.Pg.Sql.Ast.PgKeyword)Miberia.Pg.Sql.Ast.Keyword.Nowait : (Option<Miberia.Pg.Sql.Ast.PgKeyword>)Option.Empty) : this.Nowait), (coordinator.HasValue ? coordinator.Value : this.Coordinator));
      // Registers the new node with the tracker token source passed in.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Passes every child, in slot order, through ctx.Apply and rebuilds the node through
      // CreateLockTable, so a replacement in any one child shows up in the result.
      return GPEmit.Instance.CreateLockTable(ctx.Apply(this.Lock), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Table), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Only), ctx.Apply<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>(this.TableName), ctx.Apply(this.LockMode), ctx.Apply(this.Nowait), ctx.Apply(this.Coordinator));
    }
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        return GPLanguageServices.Instance;
      }
    }
    static GPLockTable()
    {
      // Every instance constructor reads InitToken, which ties creating a node to this assignment
      // from GPLanguageServices.InitToken.
      InitToken = GPLanguageServices.InitToken;
    }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<GPLockTable, GPLockTable.Builder>
    {
      /// <summary>
      /// Location-only error nodes go through the constructor that passes isError as true.
      /// </summary>
      protected override GPLockTable CreateErrorNode(ref LocationInfo location)
      {
        return new GPLockTable(ref location);
      }
      protected override GPLockTable CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new GPLockTable(text);
      }
      public override GPLockTable.Builder CreateBuilder(GPLockTable node)
      {
        return new GPLockTable.Builder(node);
      }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    new internal class Serializer : Compound.CompoundSerializer<GPLockTable>
    {
      public override long Key
      {
        get { return GPLockTable.uniqueKey; }
      }
      /// <summary>
      /// The write order must match the read order in CreateObject, or members would be read into
      /// the wrong positions.
      /// </summary>
      protected override void WriteChildren(GPLockTable node, SerializerContext ctx)
      {
        ctx.Write(node.Lock);
        node.Table.Serialize(ctx);
        node.Only.Serialize(ctx);
        node.TableName.Serialize(ctx);
        node.LockMode.Serialize(ctx);
        node.Nowait.Serialize(ctx);
        node.Coordinator.Serialize(ctx);
      }
      protected override GPLockTable CreateObject(SerializerContext ctx)
      {
        // The trailing 0 selects the protected overload that takes __filler, so deserialized nodes
        // do not go through MemberValidation.
        return new GPLockTable((Miberia.Pg.Sql.Ast.PgKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), Option<PgLockMode>.Read(ctx), Option<Miberia.Pg.Sql.Ast.PgKeyword>.Read(ctx), Option<GPCoordinatorOption>.Read(ctx), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<GPLockTable>
    {
      /// <summary>
      /// The flags are three-valued: null means unset, which Copy treats as keeping the origin's
      /// member, while true and false add or remove the keyword.
      /// </summary>
      private bool? table;
      private bool? only;
      private Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName;
      /// <summary>
      /// Created lazily from tableName. When present, BuildImpl prefers it over tableName.
      /// </summary>
      private SequenceBuilder<SqlName, SqlComma> tableNameBuilder;
      /// <summary>
      /// Holds either a plain value or a nested builder, and BuildImpl builds the nested builder in
      /// preference to the value.
      /// </summary>
      private Member<PgLockMode> lockMode;
      private bool? nowait;
      private Member<GPCoordinatorOption> coordinator;
      
      public Builder(GPLockTable origin = null) : base(origin) 
      {
        if (origin != null)
        {
          // A flag is set only when the origin has the keyword, and absent members stay null. A
          // set flag makes Copy insert the canonical keyword. For example, an origin with TABLE
          // gets table = true, and BuildImpl's Copy(true, ...) puts Keyword.Table in place of the
          // origin's own keyword object.
          if (origin.Table.HasValue) this.table = origin.Table.HasValue;
          if (origin.Only.HasValue) this.only = origin.Only.HasValue;
          this.tableName = origin.TableName;
          if (origin.LockMode.HasValue) this.lockMode.Value = origin.LockMode.Value;
          if (origin.Nowait.HasValue) this.nowait = origin.Nowait.HasValue;
          if (origin.Coordinator.HasValue) this.coordinator.Value = origin.Coordinator.Value;
        }
      }
      public override int TypeId
      {
        get { return GPConstants.LockTable; }
      }
      public bool? Table
      {
        get
        {
          return this.table;
        }
        set
        {
          this.table = value;
          this.SetModified();
        }
      }
      public bool? Only
      {
        get
        {
          return this.only;
        }
        set
        {
          this.only = value;
          this.SetModified();
        }
      }
      public SequenceBuilder<SqlName, SqlComma> TableNameBuilder
      {
        get 
        {
          // Built lazily from whatever tableName holds on first access.
          return this.tableNameBuilder ?? (this.tableNameBuilder = base.CreateSequenceBuilder(this.tableName));
        }
      }
      public Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> TableName
      {
        get
        {
          return this.tableName;
        }
        set
        {
          this.tableName = value;
          this.SetModified();
          // Drops the old sequence builder so that, when BuildImpl prefers a builder over
          // tableName, stale edits do not override the value just assigned.
          this.tableNameBuilder = null;
        }
      }
      public PgLockMode LockMode {
        get { return this.lockMode.Value; }
        set { this.lockMode.SetValue(value, this); }
      }
      public TBuilder GetLockModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgLockMode where TBuilder : BaseBuilder, IAstBuilder<TNode> 
      {
        // Works on the field by ref, so the nested builder it returns or creates is stored in
        // lockMode itself.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PgLockMode, TNode, TBuilder>(factory, ref this.lockMode);
      }
      public void SetLockModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgLockMode 
      {
        this.lockMode.SetBuilder(builder, this);
      }
      public MemberProxy<PgLockMode> GetLockModeSlot()
      {
        // The ref-returning lambda lets the proxy read and write the lockMode field of this
        // builder directly.
        return BaseBuilder.CreateMemberProxy(this, ((builder) => ref builder.lockMode));
      }
      public bool? Nowait
      {
        get
        {
          return this.nowait;
        }
        set
        {
          this.nowait = value;
          this.SetModified();
        }
      }
      public GPCoordinatorOption Coordinator {
        get { return this.coordinator.Value; }
        set { this.coordinator.SetValue(value, this); }
      }
      public TBuilder GetCoordinatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPCoordinatorOption where TBuilder : BaseBuilder, IAstBuilder<TNode> 
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<GPCoordinatorOption, TNode, TBuilder>(factory, ref this.coordinator);
      }
      public void SetCoordinatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPCoordinatorOption 
      {
        this.coordinator.SetBuilder(builder, this);
      }
      public MemberProxy<GPCoordinatorOption> GetCoordinatorSlot()
      {
        return BaseBuilder.CreateMemberProxy(this, ((builder) => ref builder.coordinator));
      }
      protected override GPLockTable BuildImpl() 
      {
        if (this.Origin != null)
        {
          // Lock is taken from the origin by Copy. Option.New wraps either the built nested node
          // or the stored value for lockMode and coordinator.
          return this.Origin.Copy(this.table, this.only, this.tableNameBuilder?.Build() ?? this.tableName, lockMode: Option.New(this.lockMode.Builder?.Build() ?? this.lockMode.Value), nowait: this.nowait, coordinator: Option.New(this.coordinator.Builder?.Build() ?? this.coordinator.Value), trackerTokenSource: this.CopyTrackerToken);
        }
        else 
        {
          try 
          {
            // With no origin, the flags and comments go to GPEmit.Instance.LockTable. An
            // ArgumentNullException raised for a required member is turned into a missing-member
            // exception through GetMissingMemberException.
            return GPEmit.Instance.LockTable(this.table, this.only, this.tableNameBuilder?.Build() ?? this.tableName, (this.lockMode.Builder?.Build() ?? this.lockMode.Value), this.nowait, (this.coordinator.Builder?.Build() ?? this.coordinator.Value), comments: this.Comments);
          } 
          catch (System.ArgumentNullException error) 
          {
            throw GetMissingMemberException(error);
          }
        }
      }
    }
  }
}
