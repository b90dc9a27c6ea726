namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    using System.Diagnostics.CodeAnalysis;
    using Tools = Zenletia.Common.Tools;
    using Serialization = Zenletia.Common.Serialization;
    using AST = Zenletia.Common.AST;

  /// <summary>
  ///  GeneralSetFunction
  ///  &lt;DL&gt;
  ///    &lt;DT&gt;GrammarRule&lt;/DT&gt;
  ///    &lt;DD&gt;generalSetFunction returns [ Miberia.AnsiSql.AST.SqlGeneralSetFunction r ] : ( keyword = aggregateFuncKeyword LPAR ( setQuantifier = setQuantifier )? valueExpression = valueExpression RPAR | OVER ANALYTIC LPAR { analyticBuilder = new Miberia.Ora.Sql.Ast.Builders.OraAnalyticClauseBuilder() factory.CreateAnalyticFunction(analyticBuilder, rule, $r, i + 1, StackTop) } [overAnalyticClause = overAnalyticClause[analyticBuilder]] RPAR );&lt;/DD&gt;
  ///  &lt;/DL&gt;
  /// </summary>
  public class OraGeneralSetFunction : SqlGeneralSetFunction
  {
    /// <summary>
    ///  Child _keyword at index 0
    /// </summary>
    [First]
    public readonly OraAggregateFuncKeyword Keyword;

    /// <summary>
    ///  Child _overAnalyticClause at index 5
    /// </summary>
    [After("Rpar")]
    public readonly Option<OraOverAnalyticClause> OverAnalyticClause;

    private static readonly Zenletia.Common.Nil InitToken;

    /// <summary>
    ///  Creates an instance of type OraGeneralSetFunction and uses the respective inherited constructor.
    /// </summary>
    /// <param name="keyword">
    ///  Child _keyword at index 0
    /// </param>
    /// <param name="lpar">
    ///  Child lpar at index 1
    /// </param>
    /// <param name="setQuantifier">
    ///  Child _setQuantifier at index 2
    /// </param>
    /// <param name="valueExpression">
    ///  Child _valueExpression at index 3
    /// </param>
    /// <param name="rpar">
    ///  Child rpar at index 4
    /// </param>
    /// <param name="overAnalyticClause">
    ///  Child _overAnalyticClause at index 5
    /// </param>
    [ExcludeFromCodeCoverage]
    internal OraGeneralSetFunction(OraAggregateFuncKeyword keyword, SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar, Option<OraOverAnalyticClause> overAnalyticClause)
      : this(MemberValidation(keyword, lpar, valueExpression, rpar) ? keyword : default, lpar, setQuantifier, valueExpression, rpar, overAnalyticClause, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraAggregateFuncKeyword keyword, SqlPunctuator lpar, SqlExpr valueExpression, SqlPunctuator rpar) {
      string name;

      // The object casts compare references directly, so no user-defined equality operator on
      // these node types takes part in the null check.
      if ((object)keyword == null)
        name = "Keyword";
      else if ((object)lpar == null)
        name = "Lpar";
      else if ((object)valueExpression == null)
        name = "ValueExpression";
      else if ((object)rpar == null)
        name = "Rpar";
      else
        return true;

      // Only the first null is reported, checked in the order Keyword, Lpar, ValueExpression,
      // Rpar. SetQuantifier and OverAnalyticClause are Option values and are never checked here.
      throw new ArgumentNullException(name, "OraGeneralSetFunction must not contain null members.");
    }

    /// <summary>
    /// This overload skips MemberValidation. Deserialization uses it, so children read back from a
    /// stream are stored without null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraGeneralSetFunction(OraAggregateFuncKeyword keyword, SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar, Option<OraOverAnalyticClause> overAnalyticClause, int __filler)
      : base(lpar, setQuantifier, valueExpression, rpar, 0) {
      // Reading InitToken makes sure the static constructor, and so OraLanguageServices.InitToken,
      // has run before any instance exists.
      _ = InitToken;
      this.Keyword = keyword;
      this.OverAnalyticClause = overAnalyticClause;
    }

    /// <summary>
    ///  Creates an instance of type OraGeneralSetFunction and uses the respective inherited constructor.
    /// </summary>
    /// <param name="keyword">
    ///  Child _keyword at index 0
    /// </param>
    /// <param name="lpar">
    ///  Child lpar at index 1
    /// </param>
    /// <param name="setQuantifier">
    ///  Child _setQuantifier at index 2
    /// </param>
    /// <param name="valueExpression">
    ///  Child _valueExpression at index 3
    /// </param>
    /// <param name="rpar">
    ///  Child rpar at index 4
    /// </param>
    /// <param name="overAnalyticClause">
    ///  Child _overAnalyticClause at index 5
    /// </param>
    /// <param name="locationInfo">
    ///  Semantic location information
    /// </param>
    [ExcludeFromCodeCoverage]
    internal OraGeneralSetFunction(OraAggregateFuncKeyword keyword, SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar, Option<OraOverAnalyticClause> overAnalyticClause, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(keyword, lpar, valueExpression, rpar) ? keyword : default, lpar, setQuantifier, valueExpression, rpar, overAnalyticClause) {
    }

    /// <summary>
    /// Same as the overload above but keeps the given location information. Callers outside the
    /// class reach it only through the validating internal constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraGeneralSetFunction(ref LocationInfo locationInfo, OraAggregateFuncKeyword keyword, SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar, Option<OraOverAnalyticClause> overAnalyticClause)
      : base(ref locationInfo, lpar, setQuantifier, valueExpression, rpar) {
      _ = InitToken;
      this.Keyword = keyword;
      this.OverAnalyticClause = overAnalyticClause;
    }

    ///  <summary>
    ///  Creates an instance of type OraGeneralSetFunction that represents a definition that is incomplete or has errors.
    ///  </summary>
    ///  <param name="locationInfo">
    ///  Semantic location information
    ///  </param>
    ///  <param name="isError">Compiler resolution when overload is ambiguous</param>
    [ExcludeFromCodeCoverage]
    protected OraGeneralSetFunction(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
      _ = InitToken;
    }

    /// <summary>
    ///  Initializes an error node with text
    /// </summary>
    /// <param name="text">Sequence of no-parent tree atoms</param>
    [ExcludeFromCodeCoverage]
    protected internal OraGeneralSetFunction(Sequence<PlainAtom> text) : base(text) {
      _ = InitToken;
    }

    /// <summary>
    ///  Initializes an error node
    /// </summary>
    /// <param name="locationInfo">Semantic location information</param>
    [ExcludeFromCodeCoverage]
    protected internal OraGeneralSetFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      _ = InitToken;
    }

    /// <summary>
    ///  Initializes a node from a plain atom
    /// </summary>
    /// <param name="node">No-parent tree atom</param>
    [ExcludeFromCodeCoverage]
    protected OraGeneralSetFunction(PlainAtom node) : base(node) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.GeneralSetFunction; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // The indexes 0 to 5 must stay in step with SlotCount, the Serializer write order and the
      // grammar child order. Any index above 5 throws.
      switch(index) {
        case 0: return slot.Fill((Atom) this.Keyword);
        case 1: return slot.Fill((Atom) Lpar);
        // An empty SetQuantifier fills the slot through the Option, not through slot.Fill.
        case 2: var protoSetQuantifier = SetQuantifier; return protoSetQuantifier.Fill(ref slot);
        case 3: return slot.Fill((ICompound) ValueExpression);
        case 4: return slot.Fill((Atom) Rpar);
        case 5: return OverAnalyticClause.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// This must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public new static Factory<OraGeneralSetFunction, Builder> Factory { 
      get { 
        // The factory is created on first read. The check is not locked, so concurrent first reads
        // may each create one, and the last one stored is kept.
        return factory ?? (factory = new NodeFactory()); 
      } 
    }

    [ExcludeFromCodeCoverage]
    protected override SqlGeneralSetFunction CopyGeneralSetFunction(System.Nullable<Option<SqlSetQuantifier>> setQuantifier, SqlExpr valueExpression, Tools::ICopyTrackerTokenSource trackerTokenSource) {
   	  var __setQuantifier = setQuantifier;
   	  var _valueExpression = valueExpression;
   	  var __trackerTokenSource = trackerTokenSource;

      	// Passing default for keyword and overAnalyticClause keeps this node's own values. Only
      	// the base-class members may change through this path.
      	return Copy(default, __setQuantifier, _valueExpression, default, __trackerTokenSource);
    }

    /// <summary>
    /// A null or default argument means "keep the current child". Because the Option parameters are
    /// wrapped in Nullable, passing an empty Option clears the child, while passing null keeps it.
    /// For example, Copy(setQuantifier: Option none) drops DISTINCT or ALL, and Copy() copies
    /// everything as it is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new OraGeneralSetFunction Copy(OraAggregateFuncKeyword keyword = default, System.Nullable<Option<SqlSetQuantifier>> setQuantifier = default, SqlExpr valueExpression = default, System.Nullable<Option<OraOverAnalyticClause>> overAnalyticClause = default, Tools::ICopyTrackerTokenSource trackerTokenSource = default) {
      // Lpar and Rpar are always reused from this node and cannot be replaced through Copy.
      var node = OraEmit.Instance.CreateGeneralSetFunction(keyword != null ? keyword : this.Keyword, Lpar, setQuantifier.HasValue ? (Option<SqlSetQuantifier>) setQuantifier : SetQuantifier, valueExpression != null ? valueExpression : ValueExpression, Rpar, overAnalyticClause.HasValue ? (Option<OraOverAnalyticClause>) overAnalyticClause : OverAnalyticClause);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Tools::ReplacerContext ctx) {
      // Every child, including the punctuators and the empty Options, goes through the replacer
      // context in slot order.
      return OraEmit.Instance.CreateGeneralSetFunction(ctx.Apply(this.Keyword), ctx.Apply(Lpar), ctx.Apply(SetQuantifier), ctx.Apply(ValueExpression), ctx.Apply(Rpar), ctx.Apply(OverAnalyticClause));
    }

    /// <summary>
    ///  Services for this node
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override AST::LanguageServices Services { get { return OraLanguageServices.Instance; } }

    /// <summary>
    /// This forces OraLanguageServices to initialise before this type is first used.
    /// </summary>
    static OraGeneralSetFunction() {
      InitToken = OraLanguageServices.InitToken;
    }

    /// <summary>
    ///  Class NodeFactory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private new class NodeFactory : Factory<OraGeneralSetFunction, OraGeneralSetFunction.Builder> {
      protected override OraGeneralSetFunction CreateErrorNode(ref LocationInfo location) {
        return new OraGeneralSetFunction(ref location);
      }

      protected override OraGeneralSetFunction CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraGeneralSetFunction(text);
      }

      public override Builder CreateBuilder(OraGeneralSetFunction node) {
         return new OraGeneralSetFunction.Builder(node);
      }
    }

    /// <summary>
    ///  Node name for serialization.
    /// </summary>
    public new const string NodeName = "GeneralSetFunction";

    /// <summary>
    /// setted uid is: 639276723779810315
    /// </summary>
    private const long uniqueKey = 639276723779810315L;

    /// <summary>
    ///  Class SerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Serialization::ISerializerDelegate))]
    internal class Serializer : AST::Compound.CompoundSerializer<OraGeneralSetFunction> {

      /// <summary>
      /// The key identifies this node type in the serialized stream and must stay constant for
      /// existing data to be readable.
      /// </summary>
      public override long Key { get { return OraGeneralSetFunction.uniqueKey; } }

      /// <summary>
      /// This write order must match the read order in CreateObject exactly. Optional children are
      /// written through the Option so that an absent child is encoded too.
      /// </summary>
      protected override void WriteChildren(OraGeneralSetFunction node, Serialization::SerializerContext ctx) {
        ctx.Write(node.Keyword);
        ctx.Write(node.Lpar);
        var protoSetQuantifier = node.SetQuantifier;
        protoSetQuantifier.Serialize(ctx);
        ctx.Write(node.ValueExpression);
        ctx.Write(node.Rpar);
        node.OverAnalyticClause.Serialize(ctx);
      }

      protected override OraGeneralSetFunction CreateObject(Serialization::SerializerContext ctx) {
        // Arguments are read in the same order WriteChildren wrote them.
        return new OraGeneralSetFunction((OraAggregateFuncKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), Option<SqlSetQuantifier>.Read(ctx), (SqlExpr) ctx.Read(), (SqlPunctuator) ctx.Read(), Option<OraOverAnalyticClause>.Read(ctx), 0);
      }
    }

    /// <summary>
    ///  Class Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : AST::CompoundBuilder<OraGeneralSetFunction> {
      
      /// <summary>
      ///  Builds a new OraGeneralSetFunction instance, optionally using the provided OraGeneralSetFunction instance to initialize member uninitalized in the builder.
      /// </summary>
      /// <param name="origin">
      ///  An AST node to use as member initialization basis, when needed.
      /// </param>
      public Builder(OraGeneralSetFunction origin = default) : base(origin) {
        // With an origin, the builder starts from the origin's children. Option members are set
        // only when present, so an absent child stays unset rather than null.
        if(origin != null) {
          this.keyword = origin.Keyword;
          if (origin.SetQuantifier.HasValue)
            this.setQuantifier.Value = origin.SetQuantifier.Value;
          this.valueExpression.Value = origin.ValueExpression;
          if (origin.OverAnalyticClause.HasValue)
            this.overAnalyticClause.Value = origin.OverAnalyticClause.Value;
        }
      }

      public override int TypeId { get { return OraConstants.GeneralSetFunction; } }

      private OraAggregateFuncKeyword keyword;

      /// <summary>
      ///  Gets or sets _keyword at index 0
      /// </summary>
      public OraAggregateFuncKeyword Keyword {
        get { return this.keyword; }
        set {
          // A null keyword is accepted only when there is an origin, because BuildImpl then goes
          // through Copy, which falls back to the origin's keyword. Without an origin, the keyword
          // is required.
          if(Origin == default && value == default) {
            throw new ArgumentNullException("value", "Keyword value can't be null.");
          }
          this.keyword = value;
          SetModified();
        }
      }

      private AST::BaseBuilder.Member<SqlSetQuantifier> setQuantifier;

      /// <summary>
      ///  Gets or sets _setQuantifier at index 2
      /// </summary>
      public SqlSetQuantifier SetQuantifier {
        get { return this.setQuantifier.Value; }
        // The set quantifier is optional, so a null value is passed through rather than rejected.
        set { this.setQuantifier.SetValue(value, this); }
      }

      public TBuilder GetSetQuantifierBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSetQuantifier where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return GetBuilder<SqlSetQuantifier, TNode, TBuilder>(factory, ref this.setQuantifier);
      }

      public void SetSetQuantifierBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlSetQuantifier {
        this.setQuantifier.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<SqlSetQuantifier> GetSetQuantifierSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraGeneralSetFunction.Builder, SqlSetQuantifier>(this, (b) => ref b.setQuantifier);
      }

      private AST::BaseBuilder.Member<SqlExpr> valueExpression;

      /// <summary>
      ///  Gets or sets _valueExpression at index 3
      /// </summary>
      public SqlExpr ValueExpression {
        get { return this.valueExpression.Value; }
        // ValueExpression can never be set to null, with or without an origin.
        set { this.valueExpression.SetValue(value ?? throw new ArgumentNullException("value", "ValueExpression value can't be null."), this); }
      }

      public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.valueExpression);
      }

      public void SetValueExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr {
        this.valueExpression.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<SqlExpr> GetValueExpressionSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraGeneralSetFunction.Builder, SqlExpr>(this, (b) => ref b.valueExpression);
      }

      private AST::BaseBuilder.Member<OraOverAnalyticClause> overAnalyticClause;

      /// <summary>
      ///  Gets or sets _overAnalyticClause at index 5
      /// </summary>
      public OraOverAnalyticClause OverAnalyticClause {
        get { return this.overAnalyticClause.Value; }
        set { this.overAnalyticClause.SetValue(value, this); }
      }

      public TBuilder GetOverAnalyticClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOverAnalyticClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return GetBuilder<OraOverAnalyticClause, TNode, TBuilder>(factory, ref this.overAnalyticClause);
      }

      public void SetOverAnalyticClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraOverAnalyticClause {
        this.overAnalyticClause.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<OraOverAnalyticClause> GetOverAnalyticClauseSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraGeneralSetFunction.Builder, OraOverAnalyticClause>(this, (b) => ref b.overAnalyticClause);
      }

      /// <summary>
      ///  Creates an instance of type OraGeneralSetFunction and uses the respective respective to the type and origin member variable.
      /// </summary>
      /// <returns>A new instance.</returns>
      protected override OraGeneralSetFunction BuildImpl() {
        if(Origin != null) {
          // A pending sub-builder takes priority over a plain value. With an origin, unset members
          // fall back to the origin's children through Copy.
          return Origin.Copy(keyword, setQuantifier.Builder?.Build() ?? setQuantifier.Value, this.valueExpression.GetValue(), overAnalyticClause.Builder?.Build() ?? overAnalyticClause.Value, CopyTrackerToken);
        } else {
          try {
            // The argument order here differs from the constructor: keyword, valueExpression,
            // setQuantifier, overAnalyticClause, and then the comments.
            return OraEmit.Instance.GeneralSetFunction(this.keyword, this.valueExpression.GetValue(), setQuantifier.Builder?.Build() ?? setQuantifier.Value, overAnalyticClause.Builder?.Build() ?? overAnalyticClause.Value, this.Comments);
          } catch(ArgumentNullException exception) {
            // A null required child from the emitter is turned into the builder's missing-member
            // error.
            throw this.GetMissingMemberException(exception);
          }
        }
      }
    }
  }
}
