/*
 * Defines a DB2 INSERT statement node that wraps an ANSI SQL insert statement and adds an optional
 * isolation clause. Internal constructors check members for null, while the filler and error
 * constructors skip those checks. The two children are always visited in the same order by
 * GetSlot, the serializer and Replace. A nested mutable Builder holds the children, optionally
 * seeded from an existing node, and its BuildImpl either copies that origin or asks Db2Emit for a
 * new node. Copy and Replace also go through Db2Emit rather than calling constructors directly.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2DataInsertStatement: SqlDataInsertStatement
  {
    /// <summary>
    /// Optional trailing clause: slot 1 in GetSlot and the second child written by the serializer.
    /// </summary>
    public readonly Option<Db2IsolationClause> IsolationClause;
    /// <summary>
    /// The name of this AST node (DataInsertStatement).
    /// To be used with GetChildByName.
    /// </summary>
    public const string NodeName = "DataInsertStatement";
    #region Factory
    /// <summary>
    /// Cached factory, created on the first read of the Factory property.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Validating constructor: MemberValidation runs before the chained call and throws
    /// ArgumentNullException naming "Insert" when insert is null. Otherwise it returns true, so
    /// insert passes through unchanged; isolationClause is not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DataInsertStatement(SqlInsertStatement insert, Option<Db2IsolationClause> isolationClause) : this(MemberValidation(insert)? insert : null, isolationClause, 0)
    {
    }

    /// <summary>
    /// Either throws or returns true and never returns false, so callers using it in a ternary
    /// always pass the original argument on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlInsertStatement insert)
    {
      string nullMember = null;
      if (insert == null) nullMember = "Insert";
      if (nullMember != null) throw new ArgumentNullException(nullMember, "Db2DataInsertStatement must not contain null members.");

      return true;
    }

    /// <summary>
    /// Each constructor reads this through v, so this static field, and with it
    /// Db2LanguageServices.InitToken, has been initialised before any instance exists.
    /// </summary>
    private static readonly Nil InitToken = Db2LanguageServices.InitToken;
    /// <summary>
    /// The int parameter only tells this overload apart from the validating one. It skips the null
    /// checks, and it is the one the serializer calls, so deserialised children are taken as read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2DataInsertStatement(SqlInsertStatement insert, Option<Db2IsolationClause> isolationClause, int __filler): base(insert, 0)
    {
      var v = InitToken;
      this.IsolationClause = isolationClause;
    }

    /// <summary>
    /// Same validation as the first constructor, but routes through the location-aware overload so
    /// the base records source position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DataInsertStatement(SqlInsertStatement insert, Option<Db2IsolationClause> isolationClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(insert)? insert : null, isolationClause)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2DataInsertStatement(ref LocationInfo locationInfo, SqlInsertStatement insert, Option<Db2IsolationClause> isolationClause): base(ref locationInfo, insert)
    {
      var v = InitToken;
      this.IsolationClause = isolationClause;
    }

    /// <summary>
    /// Error-node constructors from here on set no members of this class, so IsolationClause keeps
    /// its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2DataInsertStatement(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
      var v = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2DataInsertStatement(Sequence<PlainAtom> text): base(text)
    {
      var v = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory.CreateErrorNode; passes isError true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2DataInsertStatement(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
      var v = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2DataInsertStatement(PlainAtom node) : base(node)
    {
      var v = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.DataInsertStatement; } }
    /// <summary>
    /// Maps child index to member: 0 is Insert and 1 is the optional clause, with Option.Fill
    /// handling an empty option. Any other index throws, which matches SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(this.Insert);
      if (index == 1) return this.IsolationClause.Fill(ref slot);

      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    [ExcludeFromCodeCoverage]
    public static Factory<Db2DataInsertStatement, Builder> Factory {get { return factory ?? (factory = new NodeFactory()); }}
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2DataInsertStatement, Builder>
    {
      protected override Db2DataInsertStatement CreateErrorNode(ref LocationInfo location) { return new Db2DataInsertStatement(ref location); }
      protected override Db2DataInsertStatement CreateErrorNode(Sequence<PlainAtom> text) { return new Db2DataInsertStatement(text); }
      public override Builder CreateBuilder(Db2DataInsertStatement node) { return new Builder(node); }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate so a MEF host can discover it. WriteChildren and
    /// CreateObject must use the same order: Insert first, then the clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<Db2DataInsertStatement>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(Db2DataInsertStatement node, SerializerContext ctx)
      {
         ctx.Write(node.Insert);
         node.IsolationClause.Serialize(ctx);
      }

      protected override Db2DataInsertStatement CreateObject(SerializerContext ctx)
      {
         // Reads children in write order and uses the non-validating filler constructor.
         return new Db2DataInsertStatement((SqlInsertStatement) ctx.Read(), Option<Db2IsolationClause>.Read(ctx), 0);
      }
    }
    #endregion Factory

    /// <summary>
    /// Mutable counterpart of the node; each member may hold either a plain value or a nested
    /// builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<Db2DataInsertStatement>
    {
      [ExcludeFromCodeCoverage]
      public Builder(Db2DataInsertStatement origin = null): base(origin)
      {
        // When seeding from a node, the clause is copied only if present, so an empty option
        // leaves the builder member unset.
        if (origin != null)
        {
          this.insert.Value = origin.Insert;
          if (origin.IsolationClause.HasValue) this.isolationClause.Value = origin.IsolationClause.Value;
        }

      }
      [ExcludeFromCodeCoverage]
      public override int TypeId { get { return Db2Constants.DataInsertStatement; } }
      private BaseBuilder.Member<SqlInsertStatement> insert;
      private static MemberAccessor<SqlInsertStatement, Builder> insertAccessor;
      [ExcludeFromCodeCoverage]
      public SqlInsertStatement Insert
      {
        get { return insert.Value; }
        // Insert is mandatory, so null is rejected here, unlike the IsolationClause setter, which
        // accepts null.
        set { insert.SetValue(value ?? throw new ArgumentNullException("value", "Insert value can't be null."), this); }
      }
      [ExcludeFromCodeCoverage]
      public TBuilder GetInsertBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode> where TNode: SqlInsertStatement
      {
        return GetBuilder(factory, ref this.insert);
      }

      [ExcludeFromCodeCoverage]
      public void SetInsertBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlInsertStatement
      {
        this.insert.SetBuilder(builder, this);
      }

      [ExcludeFromCodeCoverage]
      public MemberProxy<SqlInsertStatement> GetInsertSlot()
      {
        // The accessor is created once and shared by all builders. It returns a ref to a given
        // builder's insert member so the proxy can read and write it in place.
        return CreateMemberProxy(this, insertAccessor ?? (insertAccessor = new MemberAccessor<SqlInsertStatement, Builder>(builder => ref builder.insert)));
      }
      private BaseBuilder.Member<Db2IsolationClause> isolationClause;
      private static MemberAccessor<Db2IsolationClause, Builder> isolationClauseAccessor;
      [ExcludeFromCodeCoverage]
      public Db2IsolationClause IsolationClause
      {
        get { return isolationClause.Value; }
        set { isolationClause.SetValue(value, this); }
      }
      [ExcludeFromCodeCoverage]
      public TBuilder GetIsolationClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode> where TNode: Db2IsolationClause
      {
        return GetBuilder(factory, ref this.isolationClause);
      }

      [ExcludeFromCodeCoverage]
      public void SetIsolationClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Db2IsolationClause
      {
        this.isolationClause.SetBuilder(builder, this);
      }

      [ExcludeFromCodeCoverage]
      public MemberProxy<Db2IsolationClause> GetIsolationClauseSlot()
      {
        return CreateMemberProxy(this, isolationClauseAccessor ?? (isolationClauseAccessor = new MemberAccessor<Db2IsolationClause, Builder>(builder => ref builder.isolationClause)));
      }


      /// <summary>
      /// For the clause, a nested builder wins over a plain value: its Build result is used if a
      /// builder is set, otherwise the stored Value.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Db2DataInsertStatement BuildImpl()
      {
        // With an origin, the result is a Copy of that node carrying the builder's copy-tracker
        // token.
        if (this.Origin != null) return this.Origin.Copy(this.insert.GetValue(), Option.New(((IBuilder<Db2IsolationClause>)this.isolationClause.Builder)?.Build() ?? this.isolationClause.Value), this.CopyTrackerToken);
        try
        {
          // Without an origin, a missing required member surfaces from Db2Emit as
          // ArgumentNullException. The catch turns it into the builder's missing-member exception.
          return Db2Emit.Instance.DataInsertStatement(this.insert.GetValue(), ((IBuilder<Db2IsolationClause>)this.isolationClause.Builder)?.Build() ?? this.isolationClause.Value);
      }

        catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
    /// <summary>
    /// Key reported by Serializer.Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723740340046L;

    /// <summary>
    /// Arguments left null keep this node's values. Because isolationClause is a nullable Option,
    /// null keeps the current clause, while any Option value, including an empty one, replaces it.
    /// TrackCopy then links this node to the result through the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DataInsertStatement Copy(SqlInsertStatement insert = null, Option<Db2IsolationClause>? isolationClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = Db2Emit.Instance.CreateDataInsertStatement(insert ?? this.Insert, isolationClause ?? this.IsolationClause);

      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Rebuilds the node with ctx applied to both children, creating it through Db2Emit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.CreateDataInsertStatement(ctx.Apply(Insert), ctx.Apply(IsolationClause));
    }
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => Db2LanguageServices.Instance;
  }
}
