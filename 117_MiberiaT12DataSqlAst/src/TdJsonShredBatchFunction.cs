/*
 * Models a parsed JSON_SHRED_BATCH call as an immutable syntax-tree node holding an optional
 * SYSLIB prefix, the function-name token, parentheses, commas and three arguments. Nodes come from
 * constructors that null-check the required children through MemberValidation, from the
 * Serializer, which writes and reads the children in one fixed order, or from the nested Builder,
 * which either copies an existing node with changed arguments or asks TdEmit for a new one.
 * GetSlot and SlotCount expose the nine children by position, and Replace rebuilds the node from
 * rewritten children. Each constructor reads InitToken, which the static constructor copies from
 * TdLanguageServices.InitToken.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
  /// <summary>
  /// Represents the JSON_SHRED_BATCH table function call.
  /// Form: [SYSLIB.] JSON_SHRED_BATCH(InputQuery, ShredStatement, ResultCode)
  /// </summary>
  public class TdJsonShredBatchFunction: SqlExpr, IT12DataAst
  {

    /// <summary>
    /// Empty when the call has no SYSLIB prefix; GetSlot and the Serializer go through the Option's
    /// own Fill and Serialize, so the empty case needs no special handling there.
    /// </summary>
    public readonly Option<TdSysLibDot> TdSyslibDot;
    /// <summary>
    /// The function-name token. Unlike the arguments, the Builder keeps it as a plain field rather
    /// than a Member, so it cannot be given a nested builder.
    /// </summary>
    public readonly TdJsonShredBatchAlias JsonShredBatchAlias;
    public readonly SqlPunctuator Lpar;
    public readonly SqlLiteralExpr InputQuery;           // first argument
    public readonly SqlPunctuator Comma1;
    public readonly SqlLiteralExpr ShredStatement;       // second argument
    public readonly SqlPunctuator Comma2;
    public readonly SqlHostParameterName ResultCode;     // third argument
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "JsonShredBatchFunction";

    /// <summary>
    /// Only read, never used; the read in every constructor ties node creation to the value taken
    /// from TdLanguageServices in the static constructor.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// Set on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key, so it identifies this node type in serialized data and is
    /// what CreateObject is matched against.
    /// </summary>
    private const long uniqueKey = 639276723623629648L;

    static TdJsonShredBatchFunction()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    /// <summary>
    /// Primary is the tightest binding level, so a function call can stand as an operand without
    /// extra parentheses.
    /// </summary>
    protected override Precedence Precedence
    {
      get
      {
        return Precedence.Primary;
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TdJsonShredBatchFunction, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Checks every required child except the optional prefix and throws ArgumentNullException
    /// naming the first null member. It returns true rather than void so it can run inside a
    /// constructor-chaining argument, before any constructor body executes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      TdJsonShredBatchAlias jsonShredBatchAlias, SqlPunctuator lpar, SqlLiteralExpr inputQuery, SqlPunctuator comma1,
      SqlLiteralExpr shredStatement, SqlPunctuator comma2, SqlHostParameterName resultCode, SqlPunctuator rpar
    )
    {
      if (jsonShredBatchAlias == null) throw new ArgumentNullException("JsonShredBatchAlias", "TdJsonShredBatchFunction must not contain null members.");
      if (lpar == null) throw new ArgumentNullException("Lpar", "TdJsonShredBatchFunction must not contain null members.");
      if (inputQuery == null) throw new ArgumentNullException("InputQuery", "TdJsonShredBatchFunction must not contain null members.");
      if (comma1 == null) throw new ArgumentNullException("Comma1", "TdJsonShredBatchFunction must not contain null members.");
      if (shredStatement == null) throw new ArgumentNullException("ShredStatement", "TdJsonShredBatchFunction must not contain null members.");
      if (comma2 == null) throw new ArgumentNullException("Comma2", "TdJsonShredBatchFunction must not contain null members.");
      if (resultCode == null) throw new ArgumentNullException("ResultCode", "TdJsonShredBatchFunction must not contain null members.");
      if (rpar == null) throw new ArgumentNullException("Rpar", "TdJsonShredBatchFunction must not contain null members.");
      return true;
    }

    /// <summary>
    /// The conditional always yields tdSyslibDot, because MemberValidation either returns true or
    /// throws; the trailing 0 selects the overload that calls base(0) with no location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdJsonShredBatchFunction(Option<TdSysLibDot> tdSyslibDot, TdJsonShredBatchAlias jsonShredBatchAlias, SqlPunctuator lpar, SqlLiteralExpr inputQuery, SqlPunctuator comma1, SqlLiteralExpr shredStatement, SqlPunctuator comma2, SqlHostParameterName resultCode, SqlPunctuator rpar) : this(MemberValidation(jsonShredBatchAlias, lpar, inputQuery, comma1, shredStatement, comma2, resultCode, rpar) ? tdSyslibDot : default, jsonShredBatchAlias, lpar, inputQuery, comma1, shredStatement, comma2, resultCode, rpar, 0) { }

    /// <summary>
    /// Same validation as above, but chains to the overload that records source location and passes
    /// false as the error flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdJsonShredBatchFunction(Option<TdSysLibDot> tdSyslibDot, TdJsonShredBatchAlias jsonShredBatchAlias, SqlPunctuator lpar, SqlLiteralExpr inputQuery, SqlPunctuator comma1, SqlLiteralExpr shredStatement, SqlPunctuator comma2, SqlHostParameterName resultCode, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(jsonShredBatchAlias, lpar, inputQuery, comma1, shredStatement, comma2, resultCode, rpar) ? tdSyslibDot : default, jsonShredBatchAlias, lpar, inputQuery, comma1, shredStatement, comma2, resultCode, rpar) { }

    /// <summary>
    /// __filler carries no data; it only gives this overload a signature distinct from the internal
    /// validating one, so the Serializer can build nodes without repeating the null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdJsonShredBatchFunction(Option<TdSysLibDot> tdSyslibDot, TdJsonShredBatchAlias jsonShredBatchAlias, SqlPunctuator lpar, SqlLiteralExpr inputQuery, SqlPunctuator comma1, SqlLiteralExpr shredStatement, SqlPunctuator comma2, SqlHostParameterName resultCode, SqlPunctuator rpar, int __filler): base (0)
    {
      _ = InitToken;
      TdSyslibDot = tdSyslibDot;
      JsonShredBatchAlias = jsonShredBatchAlias;
      Lpar = lpar;
      InputQuery = inputQuery;
      Comma1 = comma1;
      ShredStatement = shredStatement;
      Comma2 = comma2;
      ResultCode = resultCode;
      Rpar = rpar;
    }

    /// <summary>
    /// Stores the children with a source location; the base receives false, so the node is not an
    /// error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdJsonShredBatchFunction(ref LocationInfo locationInfo, Option<TdSysLibDot> tdSyslibDot, TdJsonShredBatchAlias jsonShredBatchAlias, SqlPunctuator lpar, SqlLiteralExpr inputQuery, SqlPunctuator comma1, SqlLiteralExpr shredStatement, SqlPunctuator comma2, SqlHostParameterName resultCode, SqlPunctuator rpar): base (ref locationInfo, false)
    {
      _ = InitToken;
      TdSyslibDot = tdSyslibDot;
      JsonShredBatchAlias = jsonShredBatchAlias;
      Lpar = lpar;
      InputQuery = inputQuery;
      Comma1 = comma1;
      ShredStatement = shredStatement;
      Comma2 = comma2;
      ResultCode = resultCode;
      Rpar = rpar;
    }

    /// <summary>
    /// Builds a node with no children and a caller-chosen error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdJsonShredBatchFunction(ref LocationInfo locationInfo, bool isError): base (ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error node built from raw text; all child fields stay at their defaults, so code reading
    /// them must not assume they are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdJsonShredBatchFunction(Sequence<PlainAtom> text): base (text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error node at a location: true is passed as the error flag and every child field is left at
    /// its default. NodeFactory uses this for parse failures.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdJsonShredBatchFunction(ref LocationInfo locationInfo): base (ref locationInfo, true)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Node built from a single PlainAtom; children are left at their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdJsonShredBatchFunction(PlainAtom node): base (node)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Same id that Builder.TypeId reports, which ties a builder to the node type it produces.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TdConstants.JsonShredBatchFunction;
      }
    }

    /// <summary>
    /// Indices 0 to 8 follow source order: prefix, name, '(', InputQuery, ',', ShredStatement, ',',
    /// ResultCode, ')'. Slot 0 goes through the Option so an absent prefix is filled by the Option
    /// itself. Any index outside 0..8 throws, so this switch, SlotCount and the Serializer order
    /// must change together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return TdSyslibDot.Fill(ref slot);
        case 1:
          return slot.Fill(JsonShredBatchAlias);
        case 2:
          return slot.Fill(Lpar);
        case 3:
          return slot.Fill(InputQuery);
        case 4:
          return slot.Fill(Comma1);
        case 5:
          return slot.Fill(ShredStatement);
        case 6:
          return slot.Fill(Comma2);
        case 7:
          return slot.Fill(ResultCode);
        case 8:
          return slot.Fill(Rpar);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Nine = optional prefix + name + two parentheses + two commas + three arguments.
        return 9;
      }
    }

    /// <summary>
    /// A null argument keeps this node's current child; for the prefix the nullable wrapper lets a
    /// caller pass an empty Option to drop it, while null keeps it. Parentheses and commas are
    /// always reused. Example: Copy(inputQuery: q) yields a node equal to this one except that
    /// InputQuery is q. TrackCopy then records the new node against the tracker token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonShredBatchFunction Copy(Option<TdSysLibDot>? tdSyslibDot = null, TdJsonShredBatchAlias jsonShredBatchAlias = null, SqlLiteralExpr inputQuery = null, SqlLiteralExpr shredStatement = null, SqlHostParameterName resultCode = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = TdEmit.Instance.CreateJsonShredBatchFunction((tdSyslibDot.HasValue ? tdSyslibDot.Value: TdSyslibDot), (jsonShredBatchAlias == null) ? JsonShredBatchAlias : jsonShredBatchAlias, Lpar, inputQuery ?? InputQuery, Comma1, shredStatement ?? ShredStatement, Comma2, resultCode ?? ResultCode, Rpar);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Unlike Copy, every child, punctuation included, goes through ctx.Apply, so a replacer can
    /// rewrite tokens as well as arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateJsonShredBatchFunction(ctx.Apply<TdSysLibDot>(TdSyslibDot), ctx.Apply<TdJsonShredBatchAlias>(JsonShredBatchAlias), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlLiteralExpr>(InputQuery), ctx.Apply<SqlPunctuator>(Comma1), ctx.Apply<SqlLiteralExpr>(ShredStatement), ctx.Apply<SqlPunctuator>(Comma2), ctx.Apply<SqlHostParameterName>(ResultCode), ctx.Apply<SqlPunctuator>(Rpar));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    /// <summary>
    /// Supplies error nodes through the location and text constructors and wraps existing nodes in
    /// Builders for editing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<TdJsonShredBatchFunction, Builder>
    {
      protected override TdJsonShredBatchFunction CreateErrorNode(ref LocationInfo location)
      {
        return new TdJsonShredBatchFunction(ref location);
      }

      protected override TdJsonShredBatchFunction CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdJsonShredBatchFunction(text);
      }

      public override Builder CreateBuilder(TdJsonShredBatchFunction node)
      {
        return new Builder(node);
      }
    }   //class NodeFactory

    /// <summary>
    /// The Export attribute lets MEF composition find this serializer as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdJsonShredBatchFunction>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
      /// <summary>
      /// The write order here must match the read order in CreateObject exactly; reordering one
      /// without the other makes every later child deserialize into the wrong field or fail its
      /// cast.
      /// </summary>
      protected override void WriteChildren(TdJsonShredBatchFunction node, SerializerContext ctx)
      {
        node.TdSyslibDot.Serialize(ctx);
        ctx.Write(node.JsonShredBatchAlias);
        ctx.Write(node.Lpar);
        ctx.Write(node.InputQuery);
        ctx.Write(node.Comma1);
        ctx.Write(node.ShredStatement);
        ctx.Write(node.Comma2);
        ctx.Write(node.ResultCode);
        ctx.Write(node.Rpar);
      }

      /// <summary>
      /// Uses the filler constructor, so deserialized nodes skip MemberValidation and carry no
      /// source location; each cast fails if the stream holds a different node type at that
      /// position.
      /// </summary>
      protected override TdJsonShredBatchFunction CreateObject(SerializerContext ctx)
      {
        return new TdJsonShredBatchFunction(Option<TdSysLibDot>.Read(ctx), (TdJsonShredBatchAlias)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlHostParameterName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
      }
    }   //class Serializer

    /// <summary>
    /// Mutable counterpart of the node: it is seeded from an existing node (Origin) or left empty,
    /// edited through the properties and nested builders, and turned back into a node by BuildImpl.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TdJsonShredBatchFunction>
    {
      /// <summary>
      /// With an Origin the result is a Copy, so the original punctuation tokens are kept; without
      /// one, TdEmit builds the node from the arguments, the prefix and Comments. For the prefix, a
      /// nested builder's output takes priority over a stored value. A missing required member
      /// surfaces as ArgumentNullException and is rethrown as the builder's missing-member
      /// exception.
      /// </summary>
      protected override TdJsonShredBatchFunction BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(Option.New(tdSyslibDot.Builder?.Build() ?? tdSyslibDot.Value), jsonShredBatchAlias, inputQuery.GetValue(), shredStatement.GetValue(), resultCode.GetValue(), CopyTrackerToken);
        }
        else
        {
          try
          {
            return TdEmit.Instance.JsonShredBatchFunction(jsonShredBatchAlias, inputQuery.GetValue(), shredStatement.GetValue(), resultCode.GetValue(), tdSyslibDot.Builder?.Build() ?? tdSyslibDot.Value, Comments);
          }
          catch (ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
      }

      public override int TypeId
      {
        get
        {
          return TdConstants.JsonShredBatchFunction;
        }
      }

      public TdSysLibDot TdSyslibDot
      {
        get { return tdSyslibDot.Value; }
        set { tdSyslibDot.SetValue(value, this); }
      }

      public TBuilder GetTdSyslibDotBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdSysLibDot where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref tdSyslibDot);
      }

      public void SetTdSyslibDotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdSysLibDot
      {
        tdSyslibDot.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy gets a ref to this builder's own field, so reads and writes through it act on
      /// the builder directly.
      /// </summary>
      public MemberProxy<TdSysLibDot> GetTdSyslibDotSlot()
      {
        return CreateMemberProxy(this, (Builder builder) => ref builder.tdSyslibDot);
      }

      public TdJsonShredBatchAlias JsonShredBatchAlias
      {
        get { return jsonShredBatchAlias; }
        set
        {
          // Null is accepted only when editing an Origin, because Copy treats a null alias as
          // 'keep the original'; a fresh builder has nothing to fall back on.
          if ((Origin == null) && (value == null)) throw new ArgumentNullException ("value", "JsonShredBatchAlias value can't be null.");
          jsonShredBatchAlias = value;
          SetModified();
        }
      }

      public SqlLiteralExpr InputQuery
      {
        get { return inputQuery.Value; }
        // Null is rejected even with an Origin; to keep the original value, leave the property
        // unset instead.
        set { inputQuery.SetValue(value ?? throw new ArgumentNullException ("value", "InputQuery value can't be null."), this); }
      }

      public TBuilder GetInputQueryBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlLiteralExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref inputQuery);
      }

      public void SetInputQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlLiteralExpr
      {
        inputQuery.SetBuilder(builder, this);
      }

      public MemberProxy<SqlLiteralExpr> GetInputQuerySlot()
      {
        return CreateMemberProxy(this, (Builder builder) => ref builder.inputQuery);
      }

      public SqlLiteralExpr ShredStatement
      {
        get { return shredStatement.Value; }
        set { shredStatement.SetValue(value ?? throw new ArgumentNullException ("value", "ShredStatement value can't be null."), this); }
      }

      public TBuilder GetShredStatementBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlLiteralExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref shredStatement);
      }

      public void SetShredStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlLiteralExpr
      {
        shredStatement.SetBuilder(builder, this);
      }

      public MemberProxy<SqlLiteralExpr> GetShredStatementSlot()
      {
        return CreateMemberProxy(this, (Builder builder) => ref builder.shredStatement);
      }

      public SqlHostParameterName ResultCode
      {
        get { return resultCode.Value; }
        set { resultCode.SetValue(value ?? throw new ArgumentNullException ("value", "ResultCode value can't be null."), this); }
      }

      public TBuilder GetResultCodeBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlHostParameterName where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref resultCode);
      }

      public void SetResultCodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlHostParameterName
      {
        resultCode.SetBuilder(builder, this);
      }

      public MemberProxy<SqlHostParameterName> GetResultCodeSlot()
      {
        return CreateMemberProxy(this, (Builder builder) => ref builder.resultCode);
      }
      /// <summary>
      /// Each Member can hold either a finished child or a nested builder; BuildImpl reads them
      /// through GetValue, or through Builder and Value for the prefix.
      /// </summary>
      private Member<TdSysLibDot> tdSyslibDot;
      private TdJsonShredBatchAlias jsonShredBatchAlias;
      private Member<SqlLiteralExpr> inputQuery;
      private Member<SqlLiteralExpr> shredStatement;
      private Member<SqlHostParameterName> resultCode;

      /// <summary>
      /// Copies the origin's children into the builder, setting the prefix only when the origin has
      /// one. Punctuation is not copied here because BuildImpl takes it from Origin through Copy.
      /// </summary>
      public Builder(TdJsonShredBatchFunction origin = null):
        base (origin)
      {
        if (origin != null)
        {
          if (origin.TdSyslibDot.HasValue)
          {
            this.tdSyslibDot.Value = origin.TdSyslibDot.Value;
          }
          this.jsonShredBatchAlias = origin.JsonShredBatchAlias;
          this.inputQuery.Value = origin.InputQuery;
          this.shredStatement.Value = origin.ShredStatement;
          this.resultCode.Value = origin.ResultCode;
        }
      }
    }   //class Builder
  }   //class TdJsonShredBatchFunction
}   //namespace Miberia.T12Data.Sql.Ast
