/*
 * Represents a return value built from a keyword followed by a sub-query as an immutable syntax
 * tree node. It comes with validating and error constructors, a two-slot child view, a lazily
 * created factory, a serializer, copy and replace helpers and a builder. Copies, replacements and
 * builds all go through PgEmit.Instance, while deserialization calls the unvalidated filler
 * constructor directly. The child order, Query then SubQuery, must match across GetSlot,
 * WriteChildren and CreateObject.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast {
  public class PgReturnQuery : PgCompound, ISqlReturnValue {
    public readonly SqlKeyword Query;
    public readonly SqlSubQuery SubQuery;
    public const string NodeName = "ReturnQuery";
    //Members constructor for manual construction
    [ExcludeFromCodeCoverage]
    internal PgReturnQuery(SqlKeyword query, SqlSubQuery subQuery) : this(MemberValidation(query, subQuery) ? query : null, subQuery, default(int)) {}

    /// <summary>
    /// Returns true so that it fits inside a constructor initializer; otherwise it throws
    /// ArgumentNullException naming Query first, then SubQuery. With both members null, the
    /// exception reports Query.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword query, SqlSubQuery subQuery) {
      var name = query == null ? "Query" : subQuery == null ? "SubQuery" : null;
      if (!(name is null)) throw new System.ArgumentNullException(name, "PgReturnQuery must not contain null members.");
      return true;
    }
    
    //Default constructor for containing visitable children and child list or for deserializer use only
    [ExcludeFromCodeCoverage]
    protected PgReturnQuery(SqlKeyword query, SqlSubQuery subQuery, int __filler) : base(default(int)) {
      // Stores the children without checks because the serializer calls this directly; the int
      // only distinguishes the signature.
      this.Query = query;
      this.SubQuery = subQuery;
      
    }
    
    //LocatableNode error constructor
    [ExcludeFromCodeCoverage]
    internal PgReturnQuery(SqlKeyword query, SqlSubQuery subQuery, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(query, subQuery) ? query : null, subQuery) { }
    /// <summary>
    /// Produces a located, non-error node; the one-argument located constructor below marks its
    /// node as an error instead.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgReturnQuery(ref LocationInfo locationInfo, SqlKeyword query, SqlSubQuery subQuery) : base(ref locationInfo, false) {
      this.Query = query;
      this.SubQuery = subQuery;
    }
    
    [ExcludeFromCodeCoverage]
    protected PgReturnQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}


    //Const amb constructor
    [ExcludeFromCodeCoverage]
    protected internal PgReturnQuery(Sequence<PlainAtom> text) : base(text) { }
  
    /// <summary>
    /// Error node for the factory; Query and SubQuery remain null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgReturnQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected PgReturnQuery(PlainAtom node) : base(node) { }


    //Min Max Construction
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.ReturnQuery; } }

    //Fillable/Slots
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Index 0 is Query and 1 is SubQuery, in line with SlotCount of 2; other indexes throw
      // ArgumentException.
      if (index == 0) return slot.Fill(Query);
      if (index == 1) return slot.Fill(SubQuery);
      throw new System.ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    //Factory
    static NodeFactory factory;
    /// <summary>
    /// Lazily created on first use, then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PgReturnQuery, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PgReturnQuery, Builder> {
      protected override PgReturnQuery CreateErrorNode(ref LocationInfo location) { return new PgReturnQuery(ref location); }
      protected override PgReturnQuery CreateErrorNode(Sequence<PlainAtom> text) { return new PgReturnQuery(text); }
      
      public override Builder CreateBuilder(PgReturnQuery node) {
        return new Builder(node);
      }
    }

    //Serialization Key and Methods
    private const long uniqueKey = 639276723732184002;
    /// <summary>
    /// Exposed through MEF as an ISerializerDelegate whose Key is uniqueKey.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<PgReturnQuery> {
      public override long Key { get { return uniqueKey; } }
    
      protected override void WriteChildren(PgReturnQuery node, SerializerContext ctx) {
        ctx.Write(node.Query);
        ctx.Write(node.SubQuery);
      }
    
      /// <summary>
      /// Reads children back in write order, Query then SubQuery, through the filler constructor,
      /// so no null validation runs.
      /// </summary>
      protected override PgReturnQuery CreateObject(SerializerContext ctx) {
        return new PgReturnQuery((SqlKeyword)ctx.Read(), (SqlSubQuery)ctx.Read(), 0);
      }
    }

    //Copy Methods
    [ExcludeFromCodeCoverage]
    public PgReturnQuery Copy(SqlSubQuery subQuery = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // The keyword always comes from this node; a null subQuery argument keeps the existing
      // sub-query.
      PgReturnQuery result = PgEmit.Instance.CreateReturnQuery(Query, subQuery ?? this.SubQuery);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Each child passes through the replacer context before PgEmit builds the new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return PgEmit.Instance.CreateReturnQuery(ctx.Apply(Query), ctx.Apply(SubQuery));
    }
    
    //Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgReturnQuery> {
      /// <summary>
      /// The sub-query is the only builder member; the Query keyword cannot be set here.
      /// </summary>
      Member<SqlSubQuery> subQuery;

      public Builder(PgReturnQuery origin = null) : base(origin) {
        if (!ReferenceEquals(origin, null)) {
          subQuery.Value = origin.SubQuery;
        }
      }
    
      public override int TypeId => PgConstants.ReturnQuery;
      
      public SqlSubQuery SubQuery {
        get { return subQuery.Value; }
        // Null assignments throw at once, so the stored value is never an explicit null.
        set { subQuery.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SubQuery value can't be null."), this); }
      }
      public TBuilder GetSubQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref subQuery);
      }
      public void SetSubQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery {
        subQuery.SetBuilder(builder, this);
      }
      public MemberProxy<SqlSubQuery> GetSubQuerySlot() {
        return CreateMemberProxy(this, m => ref m.subQuery);
      }
      
      protected override PgReturnQuery BuildImpl() {
        if (!ReferenceEquals(Origin, null)) {
          // With an origin, the builder copies it so the Query keyword is preserved, takes the
          // sub-query from subQuery.GetValue() and tracks the copy with CopyTrackerToken.
          return Origin.Copy(subQuery.GetValue(), CopyTrackerToken);
        }
        try {
          // Without an origin, PgEmit.Instance.ReturnQuery gets only the sub-query and Comments;
          // an ArgumentNullException it raises becomes a missing-member error.
          return PgEmit.Instance.ReturnQuery(subQuery.GetValue(), Comments);
        } catch (System.ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
