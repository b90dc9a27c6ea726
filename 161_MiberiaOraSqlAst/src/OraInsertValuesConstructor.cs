/*
 * Represents an INSERT values-constructor syntax node that extends SqlInsertValuesConstructor with
 * an optional ReturningClause child placed between Rpar and UsingClause. Public construction goes
 * through constructors that reject a null Values or TableValueConstructor, while the Serializer
 * uses an unvalidated overload. GetSlot, Replace, the Serializer and BuildImpl all walk the eight
 * children in the same fixed order, so a change to one of them must be mirrored in the others.
 * Copy and Builder.BuildImpl produce new nodes through OraEmit and never mutate an existing node.
 */
using System;
namespace Miberia.Ora.Sql.Ast {
  using System = global::System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Visitor;
  using Miberia.AnsiSql.AST;

  /// <summary>InsertValuesConstructor</summary>
  public class OraInsertValuesConstructor : SqlInsertValuesConstructor, IOraAst {
    /// <summary>
    /// Places ReturningClause after Rpar in the compound layout; slot 6 in GetSlot and the
    /// Serializer order follow this position. The field hides any base member of the same name.
    /// </summary>
    [Zenletia.Common.AST.Compound.AfterAttribute("Rpar")]
    public new readonly Zenletia.Common.AST.Option<OraReturningClause> ReturningClause;

    public new const string NodeName = @"InsertValuesConstructor";

    /// <summary>
    /// Holds the NodeFactory, which the Factory property creates on first access and then reuses.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723780179894L;
  
    /// <summary>
    /// Reports the first null required member by name and otherwise returns true, so it can run
    /// inside a constructor-chaining expression, where statements are not allowed.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword values, global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> tableValueConstructor) {
      // Values is checked before TableValueConstructor, so when both are null the exception names
      // "Values".
      string paramName = values is null ? "Values" : tableValueConstructor is null ? "TableValueConstructor" : null;
      if (paramName != null) {
        throw new global::System.ArgumentNullException(paramName, "OraInsertValuesConstructor must not contain null members.");
      }
      return true;
    }
  
    /// <summary>Create a 'InsertValuesConstructor' node.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraInsertValuesConstructor(Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, SqlKeyword values, Option<SqlPunctuator> lpar, global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> tableValueConstructor, Option<SqlPunctuator> rpar, Option<OraReturningClause> returningClause, Option<SqlUsing> usingClause) : this(MemberValidation(values, tableValueConstructor) ? columnList : default, overrideClause, values, lpar, tableValueConstructor, rpar, returningClause, usingClause, 0) { }

    /// <summary>
    /// Validates the required members like the overload above, then chains to the location-aware
    /// protected constructor with the caller's location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraInsertValuesConstructor(Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, SqlKeyword values, Option<SqlPunctuator> lpar, global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> tableValueConstructor, Option<SqlPunctuator> rpar, Option<OraReturningClause> returningClause, Option<SqlUsing> usingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(values, tableValueConstructor) ? columnList : default, overrideClause, values, lpar, tableValueConstructor, rpar, returningClause, usingClause) { }

    /// <summary>
    /// The trailing int only distinguishes this overload from the validating internal one with the
    /// same leading parameters. Serializer.CreateObject calls it with 0, so deserialized nodes skip
    /// MemberValidation.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInsertValuesConstructor(
      Option<SqlInsertColumnList> columnList,
      Option<SqlOverrideClause> overrideClause,
      SqlKeyword values,
      Option<SqlPunctuator> lpar,
      global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> tableValueConstructor,
      Option<SqlPunctuator> rpar,
      Option<OraReturningClause> returningClause,
      Option<SqlUsing> usingClause,
      int __filler) : base(columnList, overrideClause, values, lpar, tableValueConstructor, rpar, usingClause, 0) {
      // Reads InitToken, which the static constructor copied from OraLanguageServices.InitToken,
      // so building a node always references that shared state; the discard drops the value.
      _= InitToken;
      // The base constructor has no parameter for the returning clause, so it is stored here after
      // the base members are set.
      ReturningClause = returningClause;
    }
  
    
    /// <summary>
    /// Same member assignment as above, but with the source location passed through to the base.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInsertValuesConstructor(
        ref LocationInfo locationInfo,
        Option<SqlInsertColumnList> columnList,
        Option<SqlOverrideClause> overrideClause,
        SqlKeyword values,
        Option<SqlPunctuator> lpar,
        global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> tableValueConstructor,
        Option<SqlPunctuator> rpar,
        Option<OraReturningClause> returningClause,
        Option<SqlUsing> usingClause)
        : base(ref locationInfo, columnList, overrideClause, values, lpar, tableValueConstructor, rpar, usingClause) {
      _= InitToken;
      ReturningClause = returningClause;
    }
  
    /// <summary>Initializes an error node.</summary>
    /// <param name="locationInfo">The location of the error.</param>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInsertValuesConstructor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
      // Error nodes carry no children of their own, so ReturningClause keeps its default value
      // here and in the other error constructors below.
      _= InitToken;
    }
  
    /// <summary>Initializes an error node.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraInsertValuesConstructor(Sequence<PlainAtom> text) : base(text) {
      _= InitToken;
    }
  
    /// <summary>Initializes an error node.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraInsertValuesConstructor(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
      _= InitToken;
    }
  
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInsertValuesConstructor(PlainAtom node) : base(node) {
      _=InitToken;
    }
  
    /// <summary>
    /// Uses the same type id that Builder.TypeId reports, so a node and its builder agree on their
    /// type.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.InsertValuesConstructor;
  
    /// <summary>
    /// Maps child positions 0 to 7 to members in source order. Optional members fill the slot
    /// through their Option, and the required Values keyword is filled directly.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return ColumnList.Fill(ref slot);
        case 1: return OverrideClause.Fill(ref slot);
        case 2: return slot.Fill(Values);
        case 3: return Lpar.Fill(ref slot);
        case 4: return TableValueConstructor.Fill(ref slot);
        case 5: return Rpar.Fill(ref slot);
        // The returning clause sits between Rpar (5) and UsingClause (7), matching its
        // AfterAttribute.
        case 6: return ReturningClause.Fill(ref slot);
        case 7: return UsingClause.Fill(ref slot);
      }
      // Reached for any index outside 0 to 7, for example 8 or -1.
      throw new global::System.ArgumentException("Index out of bounds");
    }
  
    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 8;
  
    /// <summary>
    /// Builds error nodes from either a location or raw text, and wraps an existing node in a
    /// Builder for editing.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraInsertValuesConstructor, OraInsertValuesConstructor.Builder> {
      protected override OraInsertValuesConstructor CreateErrorNode(ref LocationInfo location) {
        return new OraInsertValuesConstructor(ref location);
      }
  
      protected override OraInsertValuesConstructor CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraInsertValuesConstructor(text);
      }
  
      public override Builder CreateBuilder(OraInsertValuesConstructor node) {
        return new Builder(node);
      }
    }
  
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new static Factory<OraInsertValuesConstructor, OraInsertValuesConstructor.Builder> Factory => factory ?? (factory = new NodeFactory());
  
    /// <summary>
    /// Each nullable argument left at null keeps this node's current member. For lpar and rpar,
    /// true inserts a fresh punctuator and false removes it. Values is always kept. Example:
    /// Copy(rpar: false) returns a node identical to this one except that Rpar is empty.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new OraInsertValuesConstructor Copy(
        global::System.Nullable<Zenletia.Common.AST.Option<SqlInsertColumnList>> columnList = default,
        global::System.Nullable<Zenletia.Common.AST.Option<SqlOverrideClause>> overrideClause = default,
        global::System.Nullable<bool> lpar = default,
        global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> tableValueConstructor = default,
        global::System.Nullable<bool> rpar = default,
        global::System.Nullable<Zenletia.Common.AST.Option<OraReturningClause>> returningClause = default,
        global::System.Nullable<Zenletia.Common.AST.Option<SqlUsing>> usingClause = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default) {
      // Goes through OraEmit rather than a constructor, so the copy is created the same way as
      // nodes emitted elsewhere.
      var result = OraEmit.Instance.CreateInsertValuesConstructor(
          columnList.HasValue ? columnList.Value : ColumnList,
          overrideClause.HasValue ? overrideClause.Value : OverrideClause,
          Values,
          lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : Option.Empty : Lpar,
          tableValueConstructor ?? TableValueConstructor,
          rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : Option.Empty : Rpar,
          returningClause.HasValue ? returningClause.Value : ReturningClause,
          usingClause.HasValue ? usingClause.Value : UsingClause);

      // Records the link from this node to the copy using the optional tracker token source.
      TrackCopy(result, trackerTokenSource);
      return result;
    }
  
    /// <summary>
    /// Rebuilds the node with each child passed through the replacer context in slot order. The
    /// unchanged children are reused, and only the children the context rewrites are new.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      return OraEmit.Instance.CreateInsertValuesConstructor(
          ctx.Apply<SqlInsertColumnList>(ColumnList),
          ctx.Apply<SqlOverrideClause>(OverrideClause),
          ctx.Apply<SqlKeyword>(Values),
          ctx.Apply<SqlPunctuator>(Lpar),
          ctx.Apply<SqlExpr, SqlComma>(TableValueConstructor),
          ctx.Apply<SqlPunctuator>(Rpar),
          ctx.Apply<OraReturningClause>(ReturningClause),
          ctx.Apply<SqlUsing>(UsingClause));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override global::Zenletia.Common.AST.LanguageServices Services => OraLanguageServices.Instance;

    /// <summary>
    /// Set once by the static constructor and read by every instance constructor.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;

    static OraInsertValuesConstructor() {
      InitToken = OraLanguageServices.InitToken;
    }

    /// <summary>
    /// The export attribute lets a composition container discover this serializer as an
    /// ISerializerDelegate.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraInsertValuesConstructor> {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order must match the read order in CreateObject exactly. Values is written as a
      /// plain node because it is not an Option.
      /// </summary>
      protected override void WriteChildren(
          OraInsertValuesConstructor node, global::Zenletia.Common.Serialization.SerializerContext ctx) {
        node.ColumnList.Serialize(ctx);
        node.OverrideClause.Serialize(ctx);
        ctx.Write(node.Values);
        node.Lpar.Serialize(ctx);
        node.TableValueConstructor.Serialize(ctx);
        node.Rpar.Serialize(ctx);
        node.ReturningClause.Serialize(ctx);
        node.UsingClause.Serialize(ctx);
      }
      /// <summary>
      /// Reads children in the order WriteChildren wrote them and uses the filler overload, so
      /// MemberValidation does not run on deserialized input.
      /// </summary>
      protected override OraInsertValuesConstructor CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) {
        return new OraInsertValuesConstructor(
            Option<SqlInsertColumnList>.Read(ctx),
            Option<SqlOverrideClause>.Read(ctx),
            (SqlKeyword)ctx.Read(),
            Option<SqlPunctuator>.Read(ctx),
            Sequence<SqlExpr, SqlComma>.Read(ctx),
            Option<SqlPunctuator>.Read(ctx),
            Option<OraReturningClause>.Read(ctx),
            Option<SqlUsing>.Read(ctx),
            0
            );
      }
    }
  
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<OraInsertValuesConstructor> {
      /// <summary>
      /// Copies the origin's members into builder state. Lpar and Rpar become true only when the
      /// origin has them and otherwise stay null, so BuildImpl's Copy keeps the origin's value for
      /// them.
      /// </summary>
      public Builder(OraInsertValuesConstructor origin = null) : base(origin) {
        if (origin is not null) {
          if (origin.ColumnList.HasValue) columnList.Value = origin.ColumnList.Value;
          if (origin.OverrideClause.HasValue) overrideClause.Value = origin.OverrideClause.Value;
          if (origin.Lpar.HasValue) lpar = origin.Lpar.HasValue;
          // Copied without a presence check because a valid origin always has this required
          // sequence.
          tableValueConstructor = origin.TableValueConstructor;
          if (origin.Rpar.HasValue) rpar = origin.Rpar.HasValue;
          if (origin.ReturningClause.HasValue) returningClause.Value = origin.ReturningClause.Value;
          if (origin.UsingClause.HasValue) usingClause.Value = origin.UsingClause.Value;
        }
      }

      public override int TypeId => OraConstants.InsertValuesConstructor;

      // Builder: 'ColumnList'
      private BaseBuilder.Member<SqlInsertColumnList> columnList;
      public SqlInsertColumnList ColumnList {
        get => columnList.Value;
        set => columnList.SetValue(value, this);
      }
      /// <summary>
      /// Returns a child builder kept in the columnList member. BuildImpl later prefers that
      /// builder's output over the stored ColumnList value.
      /// </summary>
      public TBuilder GetColumnListBuilder<TNode,TBuilder>(
          Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
        where TNode : Miberia.AnsiSql.AST.SqlInsertColumnList
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref columnList);
      }

      /// <summary>
      /// Convenience overload that uses SqlInsertColumnList's own factory.
      /// </summary>
      public Miberia.AnsiSql.AST.SqlInsertColumnList.Builder GetColumnListBuilder() {
        return GetColumnListBuilder(Miberia.AnsiSql.AST.SqlInsertColumnList.Factory);
      }

      public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlInsertColumnList {
        columnList.SetBuilder(builder, this);
      }

      /// <summary>
      /// Exposes the member by reference so callers can read or replace the value or builder in
      /// place.
      /// </summary>
      public MemberProxy<Miberia.AnsiSql.AST.SqlInsertColumnList> GetColumnListSlot() {
        return CreateMemberProxy(this, m => ref m.columnList);
      }
      // Builder: 'OverrideClause'
      private BaseBuilder.Member<SqlOverrideClause> overrideClause;
      public SqlOverrideClause OverrideClause {
        get => overrideClause.Value;
        set => overrideClause.SetValue(value, this);
      }
      /// <summary>
      /// Works like the column-list variant: a builder obtained here overrides OverrideClause when
      /// BuildImpl runs.
      /// </summary>
      public TBuilder GetOverrideClauseBuilder<TNode,TBuilder>(
          Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
        where TNode : Miberia.AnsiSql.AST.SqlOverrideClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref overrideClause);
      }


      public void SetOverrideClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlOverrideClause {
        overrideClause.SetBuilder(builder, this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlOverrideClause> GetOverrideClauseSlot() {
        return CreateMemberProxy(this, m => ref m.overrideClause);
      }
      // Builder: 'Lpar'
      private bool? lpar;
      /// <summary>
      /// Three states: null keeps the origin's parenthesis when an origin exists, true adds one and
      /// false drops one.
      /// </summary>
      public bool? Lpar {
        get => lpar;
        set {
          lpar = value;
          SetModified();
        }
      }
      // Builder: 'TableValueConstructor'
      private SequenceBuilder<SqlExpr, SqlComma> tableValueConstructorBuilder;
      /// <summary>
      /// Created lazily from the current sequence. Once created, its Build result takes precedence
      /// over the stored TableValueConstructor in BuildImpl.
      /// </summary>
      public SequenceBuilder<SqlExpr, SqlComma> TableValueConstructorBuilder {
        get {
          return tableValueConstructorBuilder ?? (tableValueConstructorBuilder = CreateSequenceBuilder(tableValueConstructor));
        }
      }
      private global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> tableValueConstructor;

      public global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> TableValueConstructor {
        get => tableValueConstructor;
        // Assigning a sequence discards any sequence builder, so a stale builder cannot override
        // the new value and the next TableValueConstructorBuilder access starts from it.
        set {
          tableValueConstructor = value;
          SetModified();
          tableValueConstructorBuilder = null;
        }
      }
      // Builder: 'Rpar'
      private bool? rpar;
      /// <summary>
      /// Same three-state meaning as Lpar, applied to the closing parenthesis.
      /// </summary>
      public bool? Rpar {
        get => rpar;
        set {
          rpar = value;
          SetModified();
        }
      }
      // Builder: 'ReturningClause'
      private BaseBuilder.Member<OraReturningClause> returningClause;
      public OraReturningClause ReturningClause {
        get => returningClause.Value;
        set => returningClause.SetValue(value, this);
      }
      /// <summary>
      /// Any builder set or obtained here supplies ReturningClause at build time instead of the
      /// stored value.
      /// </summary>
      public TBuilder GetReturningClauseBuilder<TNode,TBuilder>(
          Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
        where TNode : OraReturningClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref returningClause);
      }

      public OraReturningClause.Builder GetReturningClauseBuilder() {
        return GetReturningClauseBuilder(OraReturningClause.Factory);
      }

      public void SetReturningClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReturningClause {
        returningClause.SetBuilder(builder, this);
      }

      public MemberProxy<OraReturningClause> GetReturningClauseSlot() {
        return CreateMemberProxy(this, m => ref m.returningClause);
      }
      // Builder: 'UsingClause'
      private BaseBuilder.Member<SqlUsing> usingClause;
      public SqlUsing UsingClause {
        get => usingClause.Value;
        set => usingClause.SetValue(value, this);
      }
      /// <summary>
      /// Like the other member builders, this one overrides the stored UsingClause when BuildImpl
      /// runs.
      /// </summary>
      public TBuilder GetUsingClauseBuilder<TNode,TBuilder>(
          Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
        where TNode : Miberia.AnsiSql.AST.SqlUsing
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref usingClause);
      }

      public Miberia.AnsiSql.AST.SqlUsing.Builder GetUsingClauseBuilder() {
        return GetUsingClauseBuilder(Miberia.AnsiSql.AST.SqlUsing.Factory);
      }

      public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlUsing {
        usingClause.SetBuilder(builder, this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlUsing> GetUsingClauseSlot() {
        return CreateMemberProxy(this, m => ref m.usingClause);
      }
  
      /// <summary>
      /// With an origin, it builds through Copy so that unchanged members and copy tracking carry
      /// over. Each member takes its child builder's output when one exists and the stored value
      /// otherwise.
      /// </summary>
      protected override OraInsertValuesConstructor BuildImpl() {
        if (Origin is not null) {
          // Each Option is wrapped so that the nullable argument always has a value, which means
          // Copy replaces those members rather than falling back to the origin's.
          return Origin.Copy(
              columnList: Option.New(((IBuilder<SqlInsertColumnList>)columnList.Builder)?.Build() ?? columnList.Value),
              overrideClause: Option.New(((IBuilder<SqlOverrideClause>)overrideClause.Builder)?.Build() ?? overrideClause.Value),
              lpar: lpar,
              tableValueConstructor: ((BaseBuilder<global::Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>>)tableValueConstructorBuilder)?.Build() ?? tableValueConstructor,
              rpar: rpar,
              returningClause: Option.New(((IBuilder<OraReturningClause>)returningClause.Builder)?.Build() ?? returningClause.Value),
              usingClause: Option.New(((IBuilder<SqlUsing>)usingClause.Builder)?.Build() ?? usingClause.Value),
              trackerTokenSource: CopyTrackerToken);
        }
        // Without an origin, it builds from scratch through OraEmit and attaches the builder's
        // comments.
        try {
          return OraEmit.Instance.InsertValuesConstructor(
              ((IBuilder<SqlInsertColumnList>)columnList.Builder)?.Build() ?? columnList.Value,
              ((IBuilder<SqlOverrideClause>)overrideClause.Builder)?.Build() ?? overrideClause.Value,
              lpar,
              ((BaseBuilder<global::Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>>)tableValueConstructorBuilder)?.Build() ?? tableValueConstructor,
              rpar,
              ((IBuilder<OraReturningClause>)returningClause.Builder)?.Build() ?? returningClause.Value,
              ((IBuilder<SqlUsing>)usingClause.Builder)?.Build() ?? usingClause.Value,
              Comments);
        } catch (ArgumentNullException e) {
          // A null required member surfaces from OraEmit as ArgumentNullException and is rethrown
          // in the form that GetMissingMemberException produces.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
