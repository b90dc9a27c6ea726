/*
 * Holds one immutable syntax-tree node for an EXECUTE body shaped as a keyword, a parenthesised
 * pair of literals split by a comma, a dot, a procedure name and its arguments, with an optional
 * return-status name and assignment operator in front. The internal constructors reject null
 * required children, and then the field-assigning constructors store them. GetSlot and SlotCount
 * expose the twelve children in source order, and the serializer writes and reads them in that
 * same order. Copy, Replace and the nested Builder all make new nodes through TSqlEmit rather than
 * by changing fields, so a node never changes after construction.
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
namespace Miberia.Transact.Sql.Ast
{
  public class TSqlExecuteOpenDataSourceBody : SqlExecuteBody, ITSqlAst, IAst, IVisitable<IAst>, ILocatable
  {
    /// <summary>
    /// Optional children come first and may be empty, while every child from Opendatasource onward
    /// is required, as MemberValidation enforces.
    /// </summary>
    public readonly Option<SqlName> ReturnStatusName;
    public readonly Option<SqlOperator> Assign;
    public readonly TSqlKeyword Opendatasource;
    public readonly SqlPunctuator Lpar;
    public readonly SqlLiteralExpr ProviderName;
    public readonly SqlPunctuator Comma;
    public readonly SqlLiteralExpr InitString;
    public readonly SqlPunctuator Rpar;
    public readonly SqlOperator Dot;
    public readonly SqlName ProcedureName;
    public readonly Sequence<TSqlExecuteArg> Parameters;
    public const string NodeName = "ExecuteOpenDataSourceBody";
    private static readonly Nil InitToken;
    private static TSqlExecuteOpenDataSourceBody.NodeFactory factory;
    /// <summary>
    /// Serializer.Key returns this value, so it must stay the same for data written earlier to be
    /// read back as this node type.
    /// </summary>
    private const long uniqueKey = 639288341337458414;
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName procedureName, Sequence<TSqlExecuteArg> parameters, Sequence<SqlExecuteBodyOption> executeOptions)
    {
      // The nested conditionals name the first null argument in declaration order. For example, if
      // both lpar and dot are null, the exception names "Lpar". ReturnStatusName and Assign are
      // not checked because they are Option values.
      string str = opendatasource == null ? "Opendatasource" : (lpar == null ? "Lpar" : (providerName == null ? "ProviderName" : (comma == null ? "Comma" : (initString == null ? "InitString" : (rpar == null ? "Rpar" : (dot == null ? "Dot" : (procedureName == null ? "ProcedureName" : (parameters == null ? "Parameters" : (executeOptions == null ? "ExecuteOptions" : null)))))))));
      if (str != null)
        throw new ArgumentNullException(str, "TSqlExecuteOpenDataSourceBody must not contain null members.");
      return true;
    }

    /// <summary>
    /// The validation runs inside the chained-constructor argument, so it throws before any base or
    /// field initialisation. It never returns false, so the default branch of the conditional is
    /// never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlExecuteOpenDataSourceBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName procedureName, Sequence<TSqlExecuteArg> parameters, Sequence<SqlExecuteBodyOption> executeOptions) : this(MemberValidation(opendatasource, lpar, providerName, comma, initString, rpar, dot, procedureName, parameters, executeOptions) ? returnStatusName : default, assign, opendatasource, lpar, providerName, comma, initString, rpar, dot, procedureName, parameters, executeOptions, 0) { }

    [ExcludeFromCodeCoverage]
    internal TSqlExecuteOpenDataSourceBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName procedureName, Sequence<TSqlExecuteArg> parameters, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(opendatasource, lpar, providerName, comma, initString, rpar, dot, procedureName, parameters, executeOptions) ? returnStatusName : default, assign, opendatasource, lpar, providerName, comma, initString, rpar, dot, procedureName, parameters, executeOptions) { }

    /// <summary>
    /// The unused int parameter only gives this constructor a signature distinct from the
    /// validating one. The serializer and the validating constructor reach the fields through it,
    /// and it performs no null checks of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlExecuteOpenDataSourceBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName procedureName, Sequence<TSqlExecuteArg> parameters, Sequence<SqlExecuteBodyOption> executeOptions, int __filler)
      : base(executeOptions, 0)
    {
      Nil initToken = TSqlExecuteOpenDataSourceBody.InitToken;
      this.ReturnStatusName = returnStatusName;
      this.Assign = assign;
      this.Opendatasource = opendatasource;
      this.Lpar = lpar;
      this.ProviderName = providerName;
      this.Comma = comma;
      this.InitString = initString;
      this.Rpar = rpar;
      this.Dot = dot;
      this.ProcedureName = procedureName;
      this.Parameters = parameters;
    }

    /// <summary>
    /// This mirrors the __filler constructor but hands the location to the base class, which
    /// receives the execute options together with it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlExecuteOpenDataSourceBody(ref LocationInfo locationInfo, Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName procedureName, Sequence<TSqlExecuteArg> parameters, Sequence<SqlExecuteBodyOption> executeOptions)
      : base(ref locationInfo, executeOptions)
    {
      Nil initToken = TSqlExecuteOpenDataSourceBody.InitToken;
      this.ReturnStatusName = returnStatusName;
      this.Assign = assign;
      this.Opendatasource = opendatasource;
      this.Lpar = lpar;
      this.ProviderName = providerName;
      this.Comma = comma;
      this.InitString = initString;
      this.Rpar = rpar;
      this.Dot = dot;
      this.ProcedureName = procedureName;
      this.Parameters = parameters;
    }

    /// <summary>
    /// This builds an error node with only location data, so every child field keeps its default
    /// null or empty value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlExecuteOpenDataSourceBody(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      Nil initToken = TSqlExecuteOpenDataSourceBody.InitToken;
    }

    /// <summary>
    /// This builds an error node from raw text atoms, used when the factory creates an error node
    /// from unparsed text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlExecuteOpenDataSourceBody(Sequence<PlainAtom> text)
      : base(text)
    {
      Nil initToken = TSqlExecuteOpenDataSourceBody.InitToken;
    }

    /// <summary>
    /// This is the location-only error node the factory creates. It always passes true as the error
    /// flag to the base class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlExecuteOpenDataSourceBody(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      Nil initToken = TSqlExecuteOpenDataSourceBody.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlExecuteOpenDataSourceBody(PlainAtom node)
      : base(node)
    {
      Nil initToken = TSqlExecuteOpenDataSourceBody.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TSqlConstants.ExecuteOpenDataSourceBody;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return this.ReturnStatusName.Fill(ref slot);
        case 1:
          return this.Assign.Fill(ref slot);
        case 2:
          return slot.Fill((Atom) this.Opendatasource);
        case 3:
          return slot.Fill((Atom) this.Lpar);
        case 4:
          return slot.Fill((ICompound) this.ProviderName);
        case 5:
          return slot.Fill((Atom) this.Comma);
        case 6:
          return slot.Fill((ICompound) this.InitString);
        case 7:
          return slot.Fill((Atom) this.Rpar);
        case 8:
          return slot.Fill((Atom) this.Dot);
        case 9:
          return slot.Fill((ICompound) this.ProcedureName);
        case 10:
          return this.Parameters.Fill(ref slot);
        case 11:
          return this.ExecuteOptions.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // This must equal the number of cases in GetSlot. With 12 slots, the valid indexes are 0
        // through 11, and any other index throws.
        return 12;
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlExecuteOpenDataSourceBody, TSqlExecuteOpenDataSourceBody.Builder> Factory
    {
      get
      {
        // The NodeFactory is created on first access and then reused for later calls.
        return TSqlExecuteOpenDataSourceBody.factory ?? (TSqlExecuteOpenDataSourceBody.factory = new TSqlExecuteOpenDataSourceBody.NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    protected override SqlExecuteBody CopyExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource)
    {
      // This override lets the base class swap only the execute options. Every null or unset
      // argument makes Copy keep this node's current child.
      return this.Copy(new Option<SqlName>?(), new bool?(), null, null, null, null, executeOptions, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public TSqlExecuteOpenDataSourceBody Copy(Option<SqlName>? returnStatusName = null, bool? assign = null, SqlLiteralExpr providerName = null, SqlLiteralExpr initString = null, SqlName procedureName = null, Sequence<TSqlExecuteArg> parameters = null, Sequence<SqlExecuteBodyOption> executeOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the existing child. For assign, true inserts the assignment
      // operator, false makes it empty, and null keeps the current one. The keyword, parentheses,
      // comma and dot tokens always come from this node, because Copy offers no parameters for
      // them.
      TSqlExecuteOpenDataSourceBody executeBody = TSqlEmit.Instance.CreateExecuteOpenDataSourceBody(returnStatusName.HasValue ? returnStatusName.Value : this.ReturnStatusName, assign.HasValue ? (assign.Value ? (Option<SqlOperator>) (SqlOperator) Miberia.AnsiSql.AST.Operator.Assign : Option.Empty) : this.Assign, this.Opendatasource, this.Lpar, providerName ?? this.ProviderName, this.Comma, initString ?? this.InitString, this.Rpar, this.Dot, procedureName ?? this.ProcedureName, parameters ?? this.Parameters, executeOptions ?? this.ExecuteOptions);
      // The new node is registered with the copy tracker so that tooling following the token
      // source can relate it to this node.
      this.TrackCopy(executeBody, trackerTokenSource);
      return executeBody;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child, including the optional and sequence ones, passes through the replacer in
      // constructor order. The node is rebuilt from the results, so a replaced descendant yields a
      // new node rather than a mutation.
      return TSqlEmit.Instance.CreateExecuteOpenDataSourceBody(ctx.Apply<SqlName>(this.ReturnStatusName), ctx.Apply<SqlOperator>(this.Assign), ctx.Apply<TSqlKeyword>(this.Opendatasource), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlLiteralExpr>(this.ProviderName), ctx.Apply<SqlPunctuator>(this.Comma), ctx.Apply<SqlLiteralExpr>(this.InitString), ctx.Apply<SqlPunctuator>(this.Rpar), ctx.Apply<SqlOperator>(this.Dot), ctx.Apply<SqlName>(this.ProcedureName), ctx.Apply<TSqlExecuteArg>(this.Parameters), ctx.Apply<SqlExecuteBodyOption>(this.ExecuteOptions));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        return TSqlLanguageServices.Instance;
      }
    }

    static TSqlExecuteOpenDataSourceBody()
    {
      // This captures the language-services init token once per type, before any instance
      // constructor reads it.
      TSqlExecuteOpenDataSourceBody.InitToken = TSqlLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlExecuteOpenDataSourceBody, TSqlExecuteOpenDataSourceBody.Builder>
    {
      protected override TSqlExecuteOpenDataSourceBody CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlExecuteOpenDataSourceBody(ref location);
      }

      protected override TSqlExecuteOpenDataSourceBody CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlExecuteOpenDataSourceBody(text);
      }

      public override TSqlExecuteOpenDataSourceBody.Builder CreateBuilder(TSqlExecuteOpenDataSourceBody node)
      {
        return new TSqlExecuteOpenDataSourceBody.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlExecuteOpenDataSourceBody>
    {
      public override long Key
      {
        get
        {
          return TSqlExecuteOpenDataSourceBody.uniqueKey;
        }
      }

      protected override void WriteChildren(TSqlExecuteOpenDataSourceBody node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject exactly. Optional and sequence
        // children serialize themselves, so an empty option still writes its marker.
        node.ReturnStatusName.Serialize(ctx);
        node.Assign.Serialize(ctx);
        ctx.Write<TSqlKeyword>(node.Opendatasource);
        ctx.Write<SqlPunctuator>(node.Lpar);
        ctx.Write<SqlLiteralExpr>(node.ProviderName);
        ctx.Write<SqlPunctuator>(node.Comma);
        ctx.Write<SqlLiteralExpr>(node.InitString);
        ctx.Write<SqlPunctuator>(node.Rpar);
        ctx.Write<SqlOperator>(node.Dot);
        ctx.Write<SqlName>(node.ProcedureName);
        node.Parameters.Serialize(ctx);
        node.ExecuteOptions.Serialize(ctx);
      }

      protected override TSqlExecuteOpenDataSourceBody CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the reads follow the order of WriteChildren.
        // This uses the __filler constructor, so deserialized children are not null-checked.
        return new TSqlExecuteOpenDataSourceBody(Option<SqlName>.Read(ctx), Option<SqlOperator>.Read(ctx), (TSqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlLiteralExpr) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlLiteralExpr) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlOperator) ctx.Read(), (SqlName) ctx.Read(), Sequence<TSqlExecuteArg>.Read(ctx), Sequence<SqlExecuteBodyOption>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlExecuteOpenDataSourceBody>
    {
      private BaseBuilder.Member<SqlName> returnStatusName;
      /// <summary>
      /// Null means "not set". In BuildImpl with an origin, null keeps the origin's operator, while
      /// true or false forces it on or off.
      /// </summary>
      private bool? assign;
      private BaseBuilder.Member<SqlLiteralExpr> providerName;
      private BaseBuilder.Member<SqlLiteralExpr> initString;
      private BaseBuilder.Member<SqlName> procedureName;
      private Sequence<TSqlExecuteArg> parameters;
      private SequenceBuilder<TSqlExecuteArg> parametersBuilder;
      private Sequence<SqlExecuteBodyOption> executeOptions;
      private SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder;

      /// <summary>
      /// With no origin, the builder starts empty, and its required members must be set before
      /// Build. When an origin is given, its children are copied in. An empty ReturnStatusName
      /// leaves the member unset, and an empty Assign leaves assign null.
      /// </summary>
      public Builder(TSqlExecuteOpenDataSourceBody origin = null)
        : base(origin)
      {
        if (origin == null)
          return;
        if (origin.ReturnStatusName.HasValue)
          this.returnStatusName.Value = origin.ReturnStatusName.Value;
        if (origin.Assign.HasValue)
          this.assign = new bool?(origin.Assign.HasValue);
        this.providerName.Value = origin.ProviderName;
        this.initString.Value = origin.InitString;
        this.procedureName.Value = origin.ProcedureName;
        this.parameters = origin.Parameters;
        this.executeOptions = origin.ExecuteOptions;
      }

      public override int TypeId
      {
        get
        {
          return TSqlConstants.ExecuteOpenDataSourceBody;
        }
      }

      public SqlName ReturnStatusName
      {
        get
        {
          return this.returnStatusName.Value;
        }
        set
        {
          // Unlike the required members, this setter accepts null, because the return-status name
          // is optional.
          this.returnStatusName.SetValue(value, this);
        }
      }

      public TBuilder GetReturnStatusNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // This returns a child builder for the return-status name, created through the given
        // factory, which the member then holds in place of a plain value.
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.returnStatusName);
      }

      public void SetReturnStatusNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.returnStatusName.SetBuilder((IAstBuilder<SqlName>) builder, this);
      }

      public MemberProxy<SqlName> GetReturnStatusNameSlot()
      {
        // The ref-returning lambda lets the proxy read and write the builder's own member storage
        // rather than a copy of it.
        return BaseBuilder.CreateMemberProxy<TSqlExecuteOpenDataSourceBody.Builder, SqlName>(this, (TSqlExecuteOpenDataSourceBody.Builder builder) => ref builder.returnStatusName);
      }

      public bool? Assign
      {
        get
        {
          return this.assign;
        }
        set
        {
          this.assign = value;
          // SetModified is called here by hand, because this plain nullable field has no Member
          // wrapper to record the change.
          this.SetModified();
        }
      }

      public SqlLiteralExpr ProviderName
      {
        get
        {
          return this.providerName.Value;
        }
        set
        {
          // A null value throws at once, so a missing required child shows up at the assignment
          // instead of at Build time.
          this.providerName.SetValue(value ?? throw new ArgumentNullException(nameof (value), "ProviderName value can't be null."), this);
        }
      }

      public TBuilder GetProviderNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.providerName);
      }

      public void SetProviderNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
      {
        this.providerName.SetBuilder((IAstBuilder<SqlLiteralExpr>) builder, this);
      }

      public MemberProxy<SqlLiteralExpr> GetProviderNameSlot()
      {
        return BaseBuilder.CreateMemberProxy<TSqlExecuteOpenDataSourceBody.Builder, SqlLiteralExpr>(this, (TSqlExecuteOpenDataSourceBody.Builder builder) => ref builder.providerName);
      }

      public SqlLiteralExpr InitString
      {
        get
        {
          return this.initString.Value;
        }
        set
        {
          // The same null rule as ProviderName applies here, because InitString is also a required
          // literal child.
          this.initString.SetValue(value ?? throw new ArgumentNullException(nameof (value), "InitString value can't be null."), this);
        }
      }

      public TBuilder GetInitStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.initString);
      }

      public void SetInitStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
      {
        this.initString.SetBuilder((IAstBuilder<SqlLiteralExpr>) builder, this);
      }

      public MemberProxy<SqlLiteralExpr> GetInitStringSlot()
      {
        return BaseBuilder.CreateMemberProxy<TSqlExecuteOpenDataSourceBody.Builder, SqlLiteralExpr>(this, (TSqlExecuteOpenDataSourceBody.Builder builder) => ref builder.initString);
      }

      public SqlName ProcedureName
      {
        get
        {
          return this.procedureName.Value;
        }
        set
        {
          // The procedure name is required too, so null is rejected before the member records the
          // change.
          this.procedureName.SetValue(value ?? throw new ArgumentNullException(nameof (value), "ProcedureName value can't be null."), this);
        }
      }

      public TBuilder GetProcedureNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.procedureName);
      }

      public void SetProcedureNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.procedureName.SetBuilder((IAstBuilder<SqlName>) builder, this);
      }

      public MemberProxy<SqlName> GetProcedureNameSlot()
      {
        return BaseBuilder.CreateMemberProxy<TSqlExecuteOpenDataSourceBody.Builder, SqlName>(this, (TSqlExecuteOpenDataSourceBody.Builder builder) => ref builder.procedureName);
      }

      public SequenceBuilder<TSqlExecuteArg> ParametersBuilder
      {
        get
        {
          // The sequence builder is created on first access, seeded with the current parameters,
          // and cached until Parameters is assigned again.
          return this.parametersBuilder ?? (this.parametersBuilder = this.CreateSequenceBuilder<TSqlExecuteArg>(this.parameters));
        }
      }

      public Sequence<TSqlExecuteArg> Parameters
      {
        get
        {
          return this.parameters;
        }
        set
        {
          // Assigning the whole sequence drops any cached ParametersBuilder. Without that,
          // BuildImpl would prefer the stale builder's contents over the new value.
          this.parameters = value;
          this.SetModified();
          this.parametersBuilder = null;
        }
      }

      public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder
      {
        get
        {
          // This works the same way as ParametersBuilder: it is seeded from the current execute
          // options and kept until ExecuteOptions is replaced.
          return this.executeOptionsBuilder ?? (this.executeOptionsBuilder = this.CreateSequenceBuilder<SqlExecuteBodyOption>(this.executeOptions));
        }
      }

      public Sequence<SqlExecuteBodyOption> ExecuteOptions
      {
        get
        {
          return this.executeOptions;
        }
        set
        {
          this.executeOptions = value;
          this.SetModified();
          // The cached builder is cleared so that the newly assigned sequence, and not older edits
          // made through the builder, is what BuildImpl uses.
          this.executeOptionsBuilder = (SequenceBuilder<SqlExecuteBodyOption>) null;
        }
      }

      protected override TSqlExecuteOpenDataSourceBody BuildImpl()
      {
        // When the builder came from an existing node, Copy keeps that node's fixed tokens and
        // merges the edits. A child builder, if present, is built and takes priority over the
        // stored value, and the same holds for the two sequence builders.
        if ((object) this.Origin != null)
          return this.Origin.Copy(new Option<SqlName>?((Option<SqlName>) Option.New<SqlName>((SqlName) ((IBuilder<SqlName>) this.returnStatusName.Builder)?.Build() ?? this.returnStatusName.Value)), this.assign, this.providerName.GetValue(), this.initString.GetValue(), this.procedureName.GetValue(), (Sequence<TSqlExecuteArg>) ((BaseBuilder<Sequence<TSqlExecuteArg>>) this.parametersBuilder)?.Build() ?? this.parameters, (Sequence<SqlExecuteBodyOption>) ((BaseBuilder<Sequence<SqlExecuteBodyOption>>) this.executeOptionsBuilder)?.Build() ?? this.executeOptions, this.CopyTrackerToken);
        try
        {
          // Without an origin, the node is made from scratch through TSqlEmit, which takes the
          // required members first and the optional ones after, along with the builder's comments.
          return TSqlEmit.Instance.ExecuteOpenDataSourceBody(this.providerName.GetValue(), this.initString.GetValue(), this.procedureName.GetValue(), (SqlName) ((IBuilder<SqlName>) this.returnStatusName.Builder)?.Build() ?? this.returnStatusName.Value, this.assign, (Sequence<TSqlExecuteArg>) ((BaseBuilder<Sequence<TSqlExecuteArg>>) this.parametersBuilder)?.Build() ?? this.parameters, (Sequence<SqlExecuteBodyOption>) ((BaseBuilder<Sequence<SqlExecuteBodyOption>>) this.executeOptionsBuilder)?.Build() ?? this.executeOptions, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // An ArgumentNullException from a required member that was never set is rethrown as the
          // builder's missing-member exception, with the original as its cause.
          throw this.GetMissingMemberException((Exception) ex);
        }
      }
    }
  }
}
