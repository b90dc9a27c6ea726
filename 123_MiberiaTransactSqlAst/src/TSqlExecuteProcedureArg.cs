/*
 * Models one argument of a T-SQL EXECUTE procedure call as an immutable syntax node. It holds an
 * optional parameter name and assignment operator, a required value expression, an optional output
 * marker and an optional trailing comma. Internal constructors check the value and then delegate
 * to protected ones that store the fields, while error constructors build placeholder nodes from a
 * location or raw text. Tree walkers read the five children by slot index in source order, and the
 * serializer writes and reads them in that same order. Copy, Replace and the nested Builder each
 * produce a new node through the emitter rather than changing this one.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public class TSqlExecuteProcedureArg : TSqlExecuteArg, ITSqlAst, IAst, IVisitable<IAst>, ILocatable
{
    /// <summary>
    /// Each optional field is empty when its clause is absent; Value is the only member the
    /// validating constructors require.
    /// </summary>
    public readonly Option<SqlName> Name;
    public readonly Option<SqlOperator> Assign;
    public readonly SqlExpr Value;
    public readonly Option<TSqlOutOrOutput> Output;
    public readonly Option<SqlPunctuator> Comma;

    /// <summary>
    /// Returns an empty string for a positional argument with no name, otherwise the name rendered
    /// in the simple format.
    /// </summary>
    public override string GetParameterName()
    {
        if (!Name.HasValue) return string.Empty;
        return Name.Value.GetName(NameFormat.Simple);
    }

    public override SqlExpr GetExpr()
    {
        return Value;
    }

    #region Constructors

    /// <summary>
    /// Throws ArgumentNullException naming Value when the expression is null. It returns true only
    /// so it can sit inside a constructor-chaining expression, where the check runs before the
    /// storing constructor and the ternary passes name through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr value)
    {
      var e = value == null ? "Value" : null;
      if (e != null) throw new System.ArgumentNullException(e, "TSqlExecuteProcedureArg must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlExecuteProcedureArg(Option<SqlName> name, Option<SqlOperator> assign, SqlExpr value, Option<TSqlOutOrOutput> output, Option<SqlPunctuator> comma) : this(MemberValidation(value) ? name : default, assign, value, output, comma, 0) { }

    /// <summary>
    /// Performs the same validation as the constructor above, but records source location info and
    /// marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlExecuteProcedureArg(Option<SqlName> name, Option<SqlOperator> assign, SqlExpr value, Option<TSqlOutOrOutput> output, Option<SqlPunctuator> comma, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? name : default, assign, value, output, comma) { }

    /// <summary>
    /// The int parameter is unused and only separates this overload from the validating one. It
    /// stores the members without any check, and it is the one the serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlExecuteProcedureArg(Option<SqlName> name, Option<SqlOperator> assign, SqlExpr value, Option<TSqlOutOrOutput> output, Option<SqlPunctuator> comma, int __filler)
        : base(0)
    {
      Name = name;
      Assign = assign;
      Value = value;
      Output = output;
      Comma = comma;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlExecuteProcedureArg(ref LocationInfo locationInfo, Option<SqlName> name, Option<SqlOperator> assign, SqlExpr value, Option<TSqlOutOrOutput> output, Option<SqlPunctuator> comma)
        : base(ref locationInfo, false)
    {
      Name = name;
      Assign = assign;
      Value = value;
      Output = output;
      Comma = comma;
    }

    /// <summary>
    /// This and the following constructors leave every field unset, so Value is null on the nodes
    /// they create. The location-only form always sets the error flag, and the text and atom forms
    /// hand raw source to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlExecuteProcedureArg(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlExecuteProcedureArg(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlExecuteProcedureArg(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlExecuteProcedureArg(PlainAtom node) : base(node)
    {
    }

    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.ExecuteProcedureArg;

    /// <summary>
    /// Maps a slot index to a child in source order: 0 name, 1 operator, 2 value, 3 output marker,
    /// 4 comma. Optional members fill the slot through their Option, and any index outside 0 to 4
    /// throws, matching the SlotCount of 5.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
          case 0:
              return Name.Fill(ref slot);

          case 1:
              return Assign.Fill(ref slot);

          case 2:
              return slot.Fill(Value);

          case 3:
              return Output.Fill(ref slot);

          case 4:
              return Comma.Fill(ref slot);

          default:
              throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlExecuteProcedureArg, Builder>
    {
        protected override TSqlExecuteProcedureArg CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlExecuteProcedureArg(ref location);
        }

        protected override TSqlExecuteProcedureArg CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlExecuteProcedureArg(text);
        }

        public override Builder CreateBuilder(TSqlExecuteProcedureArg node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Creates the factory on first access and reuses it afterwards; the factory builds error nodes
    /// and wraps existing nodes in builders.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlExecuteProcedureArg, Builder> Factory => factory ?? (factory = new NodeFactory());
    private static Factory<TSqlExecuteProcedureArg, Builder> factory;

    public const string NodeName = "ExecuteProcedureArg";
    /// <summary>
    /// Returned as the serializer's Key to identify this node type.
    /// </summary>
    private const long uniqueKey = 639276723842288848L;

    #region Copy and Replace

    /// <summary>
    /// A null argument keeps the current member. For assign and comma, true inserts a fresh equals
    /// operator or comma token and false removes it. As a result, Copy(assign: true) on an argument
    /// that already has an operator replaces that token with a new one. For name and output,
    /// passing an Option, even an empty one, overrides the current member. The copy is registered
    /// with the tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlExecuteProcedureArg Copy(Option<SqlName>? name = null, bool? assign = null, SqlExpr value = null, Option<TSqlOutOrOutput>? output = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copiedNode = TSqlEmit.Instance.CreateExecuteProcedureArg((name.HasValue ? name.Value : Name), (assign.HasValue ? assign.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Equal : Option.Empty : Assign), (value ?? Value), (output.HasValue ? output.Value : Output), (comma.HasValue ? comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty : Comma));
      TrackCopy(copiedNode, trackerTokenSource);
      return copiedNode;
    }

    /// <summary>
    /// Builds a replacement node from each child after the replacer context has been applied, in
    /// slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateExecuteProcedureArg(ctx.Apply(Name), ctx.Apply(Assign), ctx.Apply(Value), ctx.Apply(Output), ctx.Apply(Comma));
    }

    #endregion

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlExecuteProcedureArg>
    {
      public override long Key => TSqlExecuteProcedureArg.uniqueKey;

      /// <summary>
      /// Writes children in slot order; CreateObject below reads them back positionally, so both
      /// methods must keep exactly this order.
      /// </summary>
      protected override void WriteChildren(TSqlExecuteProcedureArg node, SerializerContext ctx)
      {
        node.Name.Serialize<SqlName>(ctx);
        node.Assign.Serialize<SqlOperator>(ctx);
        ctx.Write<SqlExpr>(node.Value);
        node.Output.Serialize<TSqlOutOrOutput>(ctx);
        node.Comma.Serialize<SqlPunctuator>(ctx);
      }

      /// <summary>
      /// Uses the unvalidated storing constructor, so a null value read from the stream produces a
      /// node without throwing.
      /// </summary>
      protected override TSqlExecuteProcedureArg CreateObject(SerializerContext ctx)
      {
        return new TSqlExecuteProcedureArg(Option<SqlName>.Read(ctx), Option<SqlOperator>.Read(ctx), (SqlExpr) ctx.Read(), Option<TSqlOutOrOutput>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
      }
    }
    #endregion

    #region Builder
    /// <summary>
    /// Mutable builder in which name and value can be set directly or through nested builders.
    /// Assign and comma are kept as flags that only become tokens at build time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlExecuteProcedureArg>
    {
        public override int TypeId => TSqlConstants.ExecuteProcedureArg;

        private Member<SqlName> name;
        public SqlName Name
        {
          get { return name.Value; }
          set { this.name.SetValue(value, this); }
        }
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
          return GetBuilder(factory, ref name);
        }
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
          name.SetBuilder(builder, this);
        }
        public MemberProxy<SqlName> GetNameSlot()
        {
          return CreateMemberProxy(this, (builder) => ref builder.name);
        }
        private bool? assign;
        public bool? Assign
        {
          get { return assign; }
          set { assign = value; SetModified(); }
        }

        private Member<SqlExpr> value;
        public SqlExpr Value
        {
          get { return this.value.Value; }
          // Rejects null immediately, so a missing value can only surface at build time, when it
          // was never set.
          set { this.value.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Value value can't be null."), this); }
        }
        public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
          return GetBuilder(factory, ref value);
        }
        public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
          value.SetBuilder(builder, this);
        }
        public MemberProxy<SqlExpr> GetValueSlot()
        {
          return CreateMemberProxy(this, (builder) => ref builder.value);
        }
        private TSqlOutOrOutput output;
        public TSqlOutOrOutput Output
        {
          get { return output; }
          set { output = value; SetModified(); }
        }
        private bool? comma;
        public bool? Comma
        {
          get { return comma; }
          set { comma = value; SetModified(); }
        }

        /// <summary>
        /// Copies the origin's members. Assign and comma become true when the origin has those
        /// tokens and stay null otherwise, which Copy treats as keeping the current member.
        /// </summary>
        public Builder(TSqlExecuteProcedureArg origin = null) : base(origin)
        {
          if (origin is null) return;
          if (origin.Name.HasValue) name.Value = origin.Name.Value;
          if (origin.Assign.HasValue) assign = origin.Assign.HasValue;
          value.Value = origin.Value;
          if (origin.Output.HasValue) output = origin.Output.Value;
          if (origin.Comma.HasValue) comma = origin.Comma.HasValue;
        }

        /// <summary>
        /// With an origin, applies the builder's state through Copy, and a nested name builder's
        /// result takes precedence over the stored Name. Without an origin, the emitter creates the
        /// node, and an ArgumentNullException, such as from a Value that was never set, is rethrown
        /// as a missing-member exception.
        /// </summary>
        protected override TSqlExecuteProcedureArg BuildImpl()
        {
          if (Origin != null)
          {
            return Origin.Copy(Option.New(name.Builder?.Build() ?? Name), assign, value.GetValue(), output, comma, CopyTrackerToken);
          }
          try
          {
            return TSqlEmit.Instance.ExecuteProcedureArg(value.GetValue(), name.Builder?.Build() ?? Name, assign, output, comma, Comments);
          }
          catch (System.ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
    }
    #endregion
}
