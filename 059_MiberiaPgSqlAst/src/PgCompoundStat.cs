/*
 * Defines a PostgreSQL compound statement node, a BEGIN … END block, that extends the ANSI SQL
 * compound statement with an optional ATOMIC keyword. Some constructors validate the required
 * members, while others build error nodes or nodes from raw text. Slot access, Replace and the
 * serializer all walk the same six members in one order: Begin, Atomic, Statements, Exception,
 * End_, EndLabelName. Copy and Replace produce new nodes through PgEmit instead of changing this
 * one. The nested Builder collects changes and turns them into either a Copy of its origin or a
 * fresh node.
 */
#pragma warning disable CS1591
namespace Miberia.Pg.Sql.Ast {
  
  public class PgCompoundStat : global::Miberia.AnsiSql.AST.SqlCompoundStat
  {
    public const string NodeName = "CompoundStat";
    /// <summary>
    /// Atomic is an Option, so a block without ATOMIC holds an empty option instead of null. It
    /// sits directly after Begin at slot index 1, and also in the serialization and Replace order.
    /// </summary>
    [global::Zenletia.Common.AST.Compound.After("Begin")]
    public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> Atomic;
    /// <summary>
    /// Reading this static field from every constructor makes the runtime run the class's static
    /// initializer, so PgLanguageServices.InitToken is evaluated before any node of this type
    /// exists.
    /// </summary>
    static global::Zenletia.Common.Nil initToken = PgLanguageServices.InitToken;
    /// <summary>
    /// Validating constructor: MemberValidation runs inside the this(...) argument list, so a null
    /// required member throws before any base constructor code runs. When it returns, it always
    /// returns true, which leaves begin unchanged.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCompoundStat(global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> atomic, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> statements, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exception, global::Miberia.AnsiSql.AST.SqlKeyword end_, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> endLabelName) : this(MemberValidation(begin, statements, end_) ? begin : null, atomic, statements, exception, end_, endLabelName, 0) {
    }
    /// <summary>
    /// Checks the three required members in the fixed order Begin, Statements, End_ and reports
    /// only the first null one. For example, with begin set and both statements and end_ null, the
    /// exception's parameter name is "Statements". Atomic, Exception and EndLabelName are options
    /// and are not checked.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static private bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> statements, global::Miberia.AnsiSql.AST.SqlKeyword end_) {
      var missingMemberName = begin == null ? "Begin" : statements == null ? "Statements" : end_ == null ? "End_" : null;
      if (missingMemberName != null)
        throw new global::System.ArgumentNullException(missingMemberName, "PgCompoundStat must not contain null members.");
      return true;
    }
    /// <summary>
    /// Unchecked constructor, used by the validating one and by the deserializer. The extra int
    /// only separates this overload from the internal six-argument one; it is ignored, and 0 is
    /// passed on to the base.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCompoundStat(global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> atomic, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> statements, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exception, global::Miberia.AnsiSql.AST.SqlKeyword end_, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> endLabelName, int __filler) : base(begin, statements, exception, end_, endLabelName, 0) {
      _ = initToken;
      this.Atomic = atomic;
    }
    /// <summary>
    /// Constructs an AST node by specifying all members together with their location information.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCompoundStat(global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> atomic, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> statements, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exception, global::Miberia.AnsiSql.AST.SqlKeyword end_, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> endLabelName, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(begin, statements, end_) ? begin : null, atomic, statements, exception, end_, endLabelName) {
    }
    /// <summary>
    /// Location-carrying counterpart of the unchecked constructor. The internal overload with
    /// locationInfo reaches it only after MemberValidation has passed.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCompoundStat(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> atomic, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> statements, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exception, global::Miberia.AnsiSql.AST.SqlKeyword end_, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> endLabelName) : base(ref locationInfo, begin, statements, exception, end_, endLabelName) {
      _ = initToken;
      this.Atomic = atomic;
    }
    /// <summary>
    /// This error-node constructor and the next three do not set Atomic, so it keeps the default
    /// value of its type.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCompoundStat(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
      _ = initToken;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgCompoundStat(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text) {
      _ = initToken;
    }
    /// <summary>
    /// Always marks the node as an error; NodeFactory uses it to build error nodes from a location.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgCompoundStat(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
      _ = initToken;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCompoundStat(global::Zenletia.Common.AST.PlainAtom node) : base(node) {
      _ = initToken;
    }
    #region Zenletia generated code
    
    /// <summary>
    /// Returns the same type identifier as Builder.TypeId, so a node and its builder report the
    /// same kind.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return global::Miberia.Pg.Sql.Ast.PgConstants.CompoundStat;
      }
    }
    /// <summary>
    /// Maps a slot index to a child. Required members fill the slot directly, while options and the
    /// statement sequence fill it through their own Fill method. The index order must match
    /// SlotCount and the serialization order, and any index outside 0–5 throws ArgumentException.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.Begin);
        case 1: return this.Atomic.Fill(ref slot);
        case 2: return this.Statements.Fill(ref slot);
        case 3: return this.Exception.Fill(ref slot);
        case 4: return slot.Fill(this.End_);
        case 5: return this.EndLabelName.Fill(ref slot);
        default: throw new global::System.ArgumentException("Index out of bounds");
      }
    }
    
    /// <summary>
    /// Must equal the number of cases in GetSlot, so adding a member means updating both.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 6;
      }
    }
    
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Hides the base Factory with one typed for this node and its Builder.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new global::Zenletia.Common.AST.Factory<PgCompoundStat, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override global::Zenletia.Common.AST.LanguageServices Services {
      get { return global::Miberia.Pg.Sql.Ast.PgLanguageServices.Instance; }
    }
    
    /// <summary>
    /// Supplies error nodes built from a location or from raw text, and builders that start from an
    /// existing node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : global::Zenletia.Common.AST.Factory<PgCompoundStat, Builder>
    {
      protected override PgCompoundStat CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
      {
        return new PgCompoundStat(ref location);
      }
      protected override PgCompoundStat CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
      {
        return new PgCompoundStat(text);
      }
      public override Builder CreateBuilder(PgCompoundStat node)
      {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Returns a new node with selected members replaced; Begin and End_ are always taken from this
    /// node, and a null argument keeps the current value. For atomic, true yields an option holding
    /// Keyword.Atomic and false yields an empty option. So Copy(atomic: false) on a BEGIN ATOMIC …
    /// END node drops the keyword but keeps the statements, exception and end label.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgCompoundStat Copy(
      bool? atomic = null,
      global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> statements = null,
      global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection>? exception = null,
      global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>? endLabelName = null,
      global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      var result = global::Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateCompoundStat(
          this.Begin,
          atomic.HasValue ? (atomic.Value ? global::Zenletia.Common.AST.Option.New((global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Atomic) : global::Zenletia.Common.AST.Option.Empty) : this.Atomic,
          statements ?? this.Statements,
          exception ?? this.Exception,
          this.End_,
          endLabelName ?? this.EndLabelName
      );
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    /// <summary>
    /// Rebuilds the node with each of the six members passed through the replacer context, in slot
    /// order. Unlike Copy, this lets Begin and End_ change too.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return global::Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateCompoundStat(
          ctx.Apply(this.Begin),
          ctx.Apply(this.Atomic),
          ctx.Apply(this.Statements),
          ctx.Apply(this.Exception),
          ctx.Apply(this.End_),
          ctx.Apply(this.EndLabelName)
      );
    }
    /// <summary>
    /// Serializer registered through the Export attribute as an ISerializerDelegate; its Key
    /// property returns the constant uniqueKey.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<PgCompoundStat>
    {
      public override long Key {
        get { return uniqueKey; }
      }
      /// <summary>
      /// The write order must stay identical to the read order in CreateObject, because the reader
      /// consumes values by position.
      /// </summary>
      protected override void WriteChildren(PgCompoundStat node, global::Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Begin);
        node.Atomic.Serialize(ctx);
        global::Zenletia.Common.AST.SequenceExt.Serialize(node.Statements, ctx);
        node.Exception.Serialize(ctx);
        ctx.Write(node.End_);
        node.EndLabelName.Serialize(ctx);
      }
      /// <summary>
      /// Uses the unchecked constructor, so nodes read back skip MemberValidation and null required
      /// members are not rejected here.
      /// </summary>
      protected override PgCompoundStat CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new PgCompoundStat((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement>.Read(ctx), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>.Read(ctx), 0);
      }
    }
    
    /// <summary>
    /// Returned by Serializer.Key as this node type's serializer key.
    /// </summary>
    private const long uniqueKey = 639276723732166986L;
    #endregion
    
    /// <summary>
    /// Mutable builder that holds either plain member values or nested builders for Statements,
    /// Exception and EndLabelName. BuildImpl prefers a nested builder's result whenever one exists.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : global::Zenletia.Common.AST.CompoundBuilder<PgCompoundStat>
    {
      /// <summary>
      /// When building from an origin, null leaves Atomic as the origin had it; true and false set
      /// or clear the keyword through Copy.
      /// </summary>
      private bool? atomic;
      private global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> statements;
      private global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlStatement> statementsBuilder;
      private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exception;
      private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> endLabelName;
      
      /// <summary>
      /// Copies the members of an origin. atomic becomes true only when the origin has ATOMIC and
      /// otherwise stays null, and empty Exception or EndLabelName options leave those members
      /// unset.
      /// </summary>
      public Builder(PgCompoundStat origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Atomic.HasValue)
            this.atomic = origin.Atomic.HasValue;
          this.statements = origin.Statements;
          if (origin.Exception is var exceptionOption && exceptionOption.HasValue)
            this.exception.Value = exceptionOption.Value;
          if (origin.EndLabelName is var endLabelNameOption && endLabelNameOption.HasValue)
            this.endLabelName.Value = endLabelNameOption.Value;
        }
      }
      public override int TypeId
      {
        get
        { return global::Miberia.Pg.Sql.Ast.PgConstants.CompoundStat; }
      }
      public bool? Atomic
      {
        get
        {
          return this.atomic;
        }
        set
        {
          this.atomic = value;
          this.SetModified();
        }
      }
      /// <summary>
      /// Created lazily and seeded from the current statements, so changes made through it win over
      /// the Statements property at build time.
      /// </summary>
      public global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsBuilder
      {
        get
        { return this.statementsBuilder ?? (this.statementsBuilder = this.CreateSequenceBuilder<global::Miberia.AnsiSql.AST.ISqlStatement>(this.statements)); }
      }
      public global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> Statements
      {
        get
        {
          return this.statements;
        }
        // Dropping the statement builder makes the newly assigned sequence the one BuildImpl uses.
        set
        {
          this.statements = value;
          this.SetModified();
          this.statementsBuilder = null;
        }
      }
      /// <summary>
      /// Exception and EndLabelName each live in a Member slot that can hold either a value or a
      /// nested builder; the setters pass this builder to SetValue.
      /// </summary>
      public global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection Exception
      {
        get { return this.exception.Value; }
        set
        { this.exception.SetValue(value, this); }
      }
      public TBuilder GetExceptionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection where TBuilder: global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.exception);
      }
      public global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection.Builder GetExceptionBuilder()
      {
        return this.GetExceptionBuilder(global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection.Factory);
      }
      public void SetExceptionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection
      {
        this.exception.SetBuilder(builder, this);
      }
      /// <summary>
      /// The proxy reaches the exception Member through a ref-returning lambda, so edits made
      /// through it land in this builder's own field.
      /// </summary>
      public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> GetExceptionSlot()
      {
        return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection>(this, (builder) => ref builder.exception);
      }
      public global::Miberia.AnsiSql.AST.SqlName EndLabelName
      {
        get { return this.endLabelName.Value; }
        set
        { this.endLabelName.SetValue(value, this); }
      }
      public TBuilder GetEndLabelNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: global::Miberia.AnsiSql.AST.SqlName where TBuilder: global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.endLabelName);
      }
      public void SetEndLabelNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: global::Miberia.AnsiSql.AST.SqlName
      {
        this.endLabelName.SetBuilder(builder, this);
      }
      public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetEndLabelNameSlot()
      {
        return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlName>(this, (builder) => ref builder.endLabelName);
      }
      /// <summary>
      /// With an origin, builds through Copy, so Begin and End_ keep the origin's tokens. Each
      /// member takes a nested builder's result first and falls back to the stored value.
      /// </summary>
      protected override PgCompoundStat BuildImpl() {
        if (this.Origin != null)
        {
          return this.Origin.Copy(
              atomic: this.atomic,
              statements: this.statementsBuilder?.Build() ?? this.statements,
              exception: global::Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection>(this.exception.Builder?.Build() ?? this.exception.Value),
              endLabelName: global::Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlName>(this.endLabelName.Builder?.Build() ?? this.endLabelName.Value),
              trackerTokenSource: this.CopyTrackerToken
          );
        }
        // Without an origin, PgEmit.CompoundStat creates the node along with the builder's
        // comments. An ArgumentNullException from it is turned into the builder's missing-member
        // exception.
        try
        {
          var newNode = global::Miberia.Pg.Sql.Ast.PgEmit.Instance.CompoundStat(
              atomic: this.atomic,
              statements: this.statementsBuilder?.Build() ?? this.statements,
              exception: this.exception.Builder?.Build() ?? this.exception.Value,
              endLabelName: this.endLabelName.Builder?.Build() ?? this.endLabelName.Value,
              comments: this.Comments
          );
          return newNode;
        }
        catch (global::System.ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
#pragma warning restore CS1591
