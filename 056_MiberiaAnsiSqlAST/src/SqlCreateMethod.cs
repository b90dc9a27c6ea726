/*
 * Represents a CREATE METHOD statement as an immutable syntax-tree node with twelve children in
 * source order: keywords, the method name, parentheses around a comma-separated parameter list, an
 * optional returns clause, the FOR keyword, a type name and an optional body. The internal
 * constructors reject null required children before any field is set, while the protected
 * constructors assign without checks or build error nodes. GetSlot, the Serializer and Replace all
 * walk the children in the same fixed order. Copy and Builder.BuildImpl both produce new nodes
 * through SqlEmit rather than changing an existing one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;


namespace Miberia.AnsiSql.AST {
  /// <summary>
  /// Node for one CREATE METHOD statement. Its fields are readonly, so any change means building a
  /// new node through Copy, Replace or Builder.
  /// </summary>
  public class SqlCreateMethod : SqlDataDefinitionLanguage {
    public readonly SqlKeyword Create;
    public readonly SqlKeyword Specific;
    /// <summary>
    /// Optional children are stored as Option values, not nulls, so MemberValidation never checks
    /// them.
    /// </summary>
    public readonly Option<SqlInstanceStaticConstructorKeyword> InstanceStaticConstructor;
    public readonly SqlKeyword Method;
    public readonly SqlName MethodName;
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<SqlParameterDeclaration,SqlComma> ParametersDeclarionList;
    public readonly SqlPunctuator Rpar;
    public readonly Option<SqlReturnsClause> ReturnsClause;
    public readonly SqlKeyword For;
    public readonly SqlName SchemaResolvedUserDefinedTypeName;
    public readonly Option<SqlRoutineBody> Body;
    public const string NodeName = "CreateMethod";
    /// <summary>
    /// Cached NodeFactory, created on the first read of the Factory property.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to mark this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723485601016L;
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword create, SqlKeyword specific, SqlKeyword method, SqlName methodName, SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> parametersDeclarionList, SqlPunctuator rpar, SqlKeyword @for, SqlName schemaResolvedUserDefinedTypeName) {
      // The chain tests children in declaration order, so only the first null is reported. For
      // example, if Create and Specific are set but Method and Rpar are null, the name is
      // "Method".
      string memberName = create == null ? "Create" :
        specific == null ? "Specific" :
        method == null ? "Method" :
        methodName == null ? "MethodName" :
        lpar == null ? "Lpar" :
        parametersDeclarionList == null ? "ParametersDeclarionList" :
        rpar == null ? "Rpar" :
        @for == null ? "For" :
        schemaResolvedUserDefinedTypeName == null ? "SchemaResolvedUserDefinedTypeName" : null;
      if (memberName != null)
        throw new ArgumentNullException(memberName, "SqlCreateMethod must not contain null members.");
      return true;
    }

    /// <summary>
    /// Validation runs in the argument list of the chained call, before any field is assigned.
    /// Because MemberValidation either returns true or throws, the conditional always passes create
    /// through unchanged. The trailing 0 selects the unchecked protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlCreateMethod(SqlKeyword create, SqlKeyword specific, Option<SqlInstanceStaticConstructorKeyword> instanceStaticConstructor, SqlKeyword method, SqlName methodName, SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> parametersDeclarionList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause, SqlKeyword @for, SqlName schemaResolvedUserDefinedTypeName, Option<SqlRoutineBody> body)
      : this(MemberValidation(create, specific, method, methodName, lpar, parametersDeclarionList, rpar, @for, schemaResolvedUserDefinedTypeName) ? create : null, specific, instanceStaticConstructor, method, methodName, lpar, parametersDeclarionList, rpar, returnsClause, @for, schemaResolvedUserDefinedTypeName, body, 0)
    {}

    /// <summary>
    /// Assigns every child without null checks. The unused __filler parameter exists only to give
    /// this overload a signature distinct from the checked internal one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateMethod(SqlKeyword create, SqlKeyword specific, Option<SqlInstanceStaticConstructorKeyword> instanceStaticConstructor, SqlKeyword method, SqlName methodName, SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> parametersDeclarionList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause, SqlKeyword @for, SqlName schemaResolvedUserDefinedTypeName, Option<SqlRoutineBody> body, int __filler)
      : base(0) {
      Create = create;
      Specific = specific;
      InstanceStaticConstructor = instanceStaticConstructor;
      Method = method;
      MethodName = methodName;
      Lpar = lpar;
      ParametersDeclarionList = parametersDeclarionList;
      Rpar = rpar;
      ReturnsClause = returnsClause;
      For = @for;
      SchemaResolvedUserDefinedTypeName = schemaResolvedUserDefinedTypeName;
      Body = body;
    }

    /// <summary>
    /// Same check as the location-free internal constructor; the location is forwarded by ref to
    /// the unchecked overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlCreateMethod(SqlKeyword create, SqlKeyword specific, Option<SqlInstanceStaticConstructorKeyword> instanceStaticConstructor, SqlKeyword method, SqlName methodName, SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> parametersDeclarionList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause, SqlKeyword @for, SqlName schemaResolvedUserDefinedTypeName, Option<SqlRoutineBody> body, ref LocationInfo locationInfo)
      :this(ref locationInfo, MemberValidation(create, specific, method, methodName, lpar, parametersDeclarionList, rpar, @for, schemaResolvedUserDefinedTypeName) ? create : null, specific, instanceStaticConstructor, method, methodName, lpar, parametersDeclarionList, rpar, returnsClause, @for, schemaResolvedUserDefinedTypeName, body)
    {}

    /// <summary>
    /// Putting locationInfo first separates this unchecked overload from the checked one with the
    /// same other parameters. It passes false to the base in the position the error-node
    /// constructor fills with true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateMethod(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword specific, Option<SqlInstanceStaticConstructorKeyword> instanceStaticConstructor, SqlKeyword method, SqlName methodName, SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> parametersDeclarionList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause, SqlKeyword @for, SqlName schemaResolvedUserDefinedTypeName, Option<SqlRoutineBody> body)
      : base(ref locationInfo, false) {
      Create = create;
      Specific = specific;
      InstanceStaticConstructor = instanceStaticConstructor;
      Method = method;
      MethodName = methodName;
      Lpar = lpar;
      ParametersDeclarionList = parametersDeclarionList;
      Rpar = rpar;
      ReturnsClause = returnsClause;
      For = @for;
      SchemaResolvedUserDefinedTypeName = schemaResolvedUserDefinedTypeName;
      Body = body;
    }

    /// <summary>
    /// Leaves every child at its default value and passes the error flag through to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateMethod(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error node built from raw text, used by NodeFactory; all children stay at their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlCreateMethod(Sequence<PlainAtom> text)
      : base(text) {}

    /// <summary>
    /// Error node for a location; true is passed as the base's error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlCreateMethod(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected SqlCreateMethod(PlainAtom node)
      : base(node)
    {}

    /// <summary>
    /// Type id shared with Builder.TypeId, so built nodes and builders report the same kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.CreateMethod;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch(index) {
        case 0:
          return slot.Fill(Create);
        case 1:
          return slot.Fill(Specific);
        case 2:
          return InstanceStaticConstructor.Fill(ref slot);
        case 3:
          return slot.Fill(Method);
        case 4:
          return slot.Fill(MethodName);
        case 5:
          return slot.Fill(Lpar);
        case 6:
          return ParametersDeclarionList.Fill(ref slot);
        case 7:
          return slot.Fill(Rpar);
        case 8:
          return ReturnsClause.Fill(ref slot);
        case 9:
          return slot.Fill(For);
        case 10:
          return slot.Fill(SchemaResolvedUserDefinedTypeName);
        case 11:
          return Body.Fill(ref slot);
        default:
          // Any index outside 0 to 11, for example 12, is rejected.
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 12;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlCreateMethod, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    public SqlCreateMethod Copy(Option<SqlInstanceStaticConstructorKeyword>? instanceStaticConstructor = null, SqlName methodName = null, Sequence<SqlParameterDeclaration,SqlComma> parametersDeclarionList = null, Option<SqlReturnsClause>? returnsClause = null, SqlName schemaResolvedUserDefinedTypeName = null, Option<SqlRoutineBody>? body = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      SqlCreateMethod copy = SqlEmit.Instance.CreateCreateMethod(Create, Specific, instanceStaticConstructor == null ? this.InstanceStaticConstructor : instanceStaticConstructor.Value, Method, methodName ?? MethodName, Lpar, parametersDeclarionList ?? ParametersDeclarionList, Rpar, returnsClause == null ? ReturnsClause : returnsClause.Value, For, schemaResolvedUserDefinedTypeName ?? SchemaResolvedUserDefinedTypeName, body == null ? Body : body.Value);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Unlike Copy, the context is applied to every child, tokens included, and the results go
      // through the same emitter that Copy uses.
      return SqlEmit.Instance.CreateCreateMethod(ctx.Apply<SqlKeyword>(Create), ctx.Apply<SqlKeyword>(Specific), ctx.Apply<SqlInstanceStaticConstructorKeyword>(InstanceStaticConstructor), ctx.Apply<SqlKeyword>(Method), ctx.Apply<SqlName>(MethodName), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlParameterDeclaration,SqlComma>(ParametersDeclarionList), ctx.Apply<SqlPunctuator>(Rpar), ctx.Apply<SqlReturnsClause>(ReturnsClause), ctx.Apply<SqlKeyword>(For), ctx.Apply<SqlName>(SchemaResolvedUserDefinedTypeName), ctx.Apply<SqlRoutineBody>(Body));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlCreateMethod, Builder> {
      protected override SqlCreateMethod CreateErrorNode(ref LocationInfo location) {
        return new SqlCreateMethod(ref location);
      }

      protected override SqlCreateMethod CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlCreateMethod(text);
      }

      public override Builder CreateBuilder(SqlCreateMethod node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlCreateMethod> {
      public override long Key => uniqueKey;
      /// <summary>
      /// The write order must match the read order in CreateObject exactly, because the stream
      /// carries no member names. Options and sequences write their own presence and contents.
      /// </summary>
      protected override void WriteChildren(SqlCreateMethod node, SerializerContext ctx) {
        ctx.Write(node.Create);
        ctx.Write(node.Specific);
        node.InstanceStaticConstructor.Serialize(ctx);
        ctx.Write(node.Method);
        ctx.Write(node.MethodName);
        ctx.Write(node.Lpar);
        node.ParametersDeclarionList.Serialize(ctx);
        ctx.Write(node.Rpar);
        node.ReturnsClause.Serialize(ctx);
        ctx.Write(node.For);
        ctx.Write(node.SchemaResolvedUserDefinedTypeName);
        node.Body.Serialize(ctx);
      }

      protected override SqlCreateMethod CreateObject(SerializerContext ctx) {
        // C# evaluates arguments left to right, so the reads happen in the same order as
        // WriteChildren. The trailing 0 selects the unchecked constructor, so MemberValidation
        // does not run on deserialized nodes.
        return new SqlCreateMethod((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlInstanceStaticConstructorKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlParameterDeclaration,SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<SqlReturnsClause>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlRoutineBody>.Read(ctx), 0);
      }
    }
    
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<SqlCreateMethod> {
      /// <summary>
      /// With an origin, the builder starts from that node's values. Optional children are copied
      /// only when present, and the parameter list is stored as a plain sequence whose builder is
      /// created later on demand.
      /// </summary>
      public Builder(SqlCreateMethod origin = null)
        : base(origin) {
        if (origin != null) {
          if (origin.InstanceStaticConstructor.HasValue)
            this.instanceStaticConstructor = origin.InstanceStaticConstructor.Value;
          this.methodName.Value = origin.MethodName;
          this.parametersDeclarionList = origin.ParametersDeclarionList;
          if (origin.ReturnsClause.HasValue)
            this.returnsClause.Value = origin.ReturnsClause.Value;
          this.schemaResolvedUserDefinedTypeName.Value = origin.SchemaResolvedUserDefinedTypeName;
          if (origin.Body.HasValue)
            this.body.Value = origin.Body.Value;
        }
      }

      public override int TypeId => SqlConstants.CreateMethod;
      /// <summary>
      /// Kept as a plain field; BuildImpl passes it to both Copy and SqlEmit as it stands.
      /// </summary>
      private SqlInstanceStaticConstructorKeyword instanceStaticConstructor;
      public SqlInstanceStaticConstructorKeyword InstanceStaticConstructor {
        get => this.instanceStaticConstructor;
        set {
          this.instanceStaticConstructor = value;
          SetModified();
        }
      }

      private BaseBuilder.Member<SqlName> methodName;
      public SqlName MethodName {
        get => this.methodName.Value;
        // Rejects null because the node requires a method name; the exception names the property.
        set => this.methodName.SetValue(value ?? throw new ArgumentNullException("value", "MethodName value can't be null."), this);
      }


      /// <summary>
      /// Hands out a nested builder for the name held in the same member storage that the
      /// MethodName property reads.
      /// </summary>
      public TBuilder GetMethodNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.methodName);
      }

      public void SetMethodNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
        this.methodName.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetMethodNameSlot() {
        // The static lambda returns a ref to the field, so the proxy reads and writes this
        // builder's own storage.
        return CreateMemberProxy(this, static builder => ref builder.methodName);
      }

      private SequenceBuilder<SqlParameterDeclaration,SqlComma> parametersDeclarionListBuilder;
      /// <summary>
      /// Created on first access from whatever list is currently stored. Once it exists, BuildImpl
      /// builds the list from it instead of from the stored sequence.
      /// </summary>
      public SequenceBuilder<SqlParameterDeclaration,SqlComma> ParametersDeclarionListBuilder => this.parametersDeclarionListBuilder ?? (this.parametersDeclarionListBuilder = CreateSequenceBuilder(this.parametersDeclarionList));

      private Sequence<SqlParameterDeclaration,SqlComma> parametersDeclarionList;
      public Sequence<SqlParameterDeclaration,SqlComma> ParametersDeclarionList {
        get => this.parametersDeclarionList;
        set {
          this.parametersDeclarionList = value;
          SetModified();
          // Dropping the builder makes later reads of ParametersDeclarionListBuilder start from
          // the newly assigned list, and keeps BuildImpl from preferring an older builder's
          // result.
          this.parametersDeclarionListBuilder = null;
        }
      }

      private BaseBuilder.Member<SqlReturnsClause> returnsClause;
      public SqlReturnsClause ReturnsClause {
        get => this.returnsClause.Value;
        // Accepts null because the returns clause is optional; BuildImpl wraps whatever is held in
        // an Option.
        set => this.returnsClause.SetValue(value, this);
      }


      public TBuilder GetReturnsClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlReturnsClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.returnsClause);
      }

      public void SetReturnsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturnsClause {
        this.returnsClause.SetBuilder(builder, this);
      }

      public MemberProxy<SqlReturnsClause> GetReturnsClauseSlot() {
        return CreateMemberProxy(this, static builder => ref builder.returnsClause);
      }

      private BaseBuilder.Member<SqlName> schemaResolvedUserDefinedTypeName;
      public SqlName SchemaResolvedUserDefinedTypeName {
        get => this.schemaResolvedUserDefinedTypeName.Value;
        set => this.schemaResolvedUserDefinedTypeName.SetValue(value ?? throw new ArgumentNullException("value", "SchemaResolvedUserDefinedTypeName value can't be null."), this);
      }


      public TBuilder GetSchemaResolvedUserDefinedTypeNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.schemaResolvedUserDefinedTypeName);
      }

      public void SetSchemaResolvedUserDefinedTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
        this.schemaResolvedUserDefinedTypeName.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetSchemaResolvedUserDefinedTypeNameSlot() {
        return CreateMemberProxy(this, static builder => ref builder.schemaResolvedUserDefinedTypeName);
      }

      private BaseBuilder.Member<SqlRoutineBody> body;
      public SqlRoutineBody Body {
        get => this.body.Value;
        // Null is allowed here as well, since the body is optional.
        set => this.body.SetValue(value, this);
      }


      public TBuilder GetBodyBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlRoutineBody where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.body);
      }

      public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRoutineBody {
        this.body.SetBuilder(builder, this);
      }

      public MemberProxy<SqlRoutineBody> GetBodySlot() {
        return CreateMemberProxy(this, static builder => ref builder.body);
      }

      /// <summary>
      /// Without an origin, the node is emitted fresh; otherwise Origin.Copy is used so the
      /// untouched tokens carry over. For the returns clause and body, a nested builder's result
      /// takes precedence over the stored value. Both are wrapped with Option.New, so Copy always
      /// replaces them with the builder's state rather than keeping Origin's.
      /// </summary>
      protected override SqlCreateMethod BuildImpl() {
        if (Origin != null)
          return Origin.Copy(InstanceStaticConstructor, methodName.GetValue(), this.parametersDeclarionListBuilder?.Build() ?? this.parametersDeclarionList, Option.New(this.returnsClause.Builder?.Build() ?? this.returnsClause.Value), schemaResolvedUserDefinedTypeName.GetValue(), Option.New(this.body.Builder?.Build() ?? this.body.Value), CopyTrackerToken);

        try {
          // This path passes the name and type name first and adds Comments. An
          // ArgumentNullException raised for a missing required child is converted by
          // GetMissingMemberException into the builder's own missing-member error.
          return SqlEmit.Instance.CreateMethod(methodName.GetValue(), schemaResolvedUserDefinedTypeName.GetValue(), InstanceStaticConstructor, this.parametersDeclarionListBuilder?.Build() ?? this.parametersDeclarionList, this.returnsClause.Builder?.Build() ?? this.returnsClause.Value, this.body.Builder?.Build() ?? this.body.Value, Comments);
        }
        catch(ArgumentNullException anex) {
          throw GetMissingMemberException(anex);
        }
      }
    }
  }
}
