/*
 * Represents a Snowflake SQL sequence-generator START WITH option as an AST node, extending the
 * ANSI node with an optional assign operator after the With keyword. The public-facing
 * constructors first run MemberValidation on Startt and GeneratorValue, then hand off to protected
 * constructors that pass everything except Assign to the base and store Assign themselves.
 * GetSlot, Replace and the Serializer all visit the four children in the same order: Startt, With,
 * Assign, GeneratorValue. The Builder keeps With and Assign as tri-state flags and builds either
 * through Copy on an origin node or through SfEmit. Every constructor reads the static InitToken.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using static Zenletia.Common.AST.Compound;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using System;
  using Miberia.AnsiSql.AST;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  public class SfSequenceGeneratorStartWithOption : SqlSequenceGeneratorStartWithOption
  {

    #region Constants
    
    public const string NodeName = "SequenceGeneratorStartWithOption";

    #endregion Constants

    #region Fields

    /// <summary>
    /// With Assign[opt]
    /// </summary>
    [After("With")]
    public readonly Option<SqlOperator> Assign;
    
    #endregion Fields

    #region Constructors

    /// <summary>
    /// Constructs a SfSequenceGeneratorStartWithOption object required members.
    /// </summary>
    /// <param name="startt">Start token.</param>
    /// <param name="with">With [opt]</param>
    /// <param name="assign">Assign [opt]</param>
    /// <param name="generatorValue">GeneratorValue object.</param>
    internal SfSequenceGeneratorStartWithOption (
        SqlKeyword startt,
        Option<SqlKeyword> with,
        Option<SqlOperator> assign,
        SqlSequenceGeneratorStartValue generatorValue)
        : this(MemberValidation(startt, generatorValue)
                ? startt : default(SqlKeyword),
                with, assign, generatorValue, 0 ) {}

    /// <summary>
    /// Returns true so the check can sit inside a constructor initializer, where it runs before the
    /// base constructor. Startt is tested before GeneratorValue, so when both are null the
    /// exception names Startt. The optional With and Assign members are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlKeyword startt,
        SqlSequenceGeneratorStartValue generatorValue)
    {
      var paramName =
          startt is null
          ? nameof(Startt)
          : generatorValue is null
            ? nameof(GeneratorValue)
            : null;
      if (paramName != null)
          throw new ArgumentNullException(
              paramName,
              $"{nameof(SfSequenceGeneratorStartWithOption)} must not contain null members."
          );
      return true;
    }

    /// <summary>
    /// The unused int parameter only gives this constructor a signature distinct from the
    /// validating internal one. It performs no null checks, and the serializer's CreateObject calls
    /// it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfSequenceGeneratorStartWithOption (
        SqlKeyword startt,
        Option<SqlKeyword> with,
        Option<SqlOperator> assign,
        SqlSequenceGeneratorStartValue generatorValue,
        int __filler)
        : base(startt,
                with, generatorValue, 0 )
    {
      // Reading the static field makes sure its initializer, which pulls
      // SfLanguageServices.InitToken, has run before the node is used. Without a static
      // constructor, the runtime may postpone field initializers until a static field is accessed.
      _ = InitToken;
      // The base constructor takes no assign operator, so this subclass-only member is set here
      // after the base has run.
      Assign = assign;
    }


    /// <summary>
    /// Constructs a SfSequenceGeneratorStartWithOption object required members.
    /// </summary>
    /// <param name="startt">Start token.</param>
    /// <param name="with">With [opt]</param>
    /// <param name="assign">Assign [opt]</param>
    /// <param name="generatorValue">GeneratorValue object.</param>
    internal SfSequenceGeneratorStartWithOption (
        SqlKeyword startt,
        Option<SqlKeyword> with,
        Option<SqlOperator> assign,
        SqlSequenceGeneratorStartValue generatorValue,
        ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(startt, generatorValue) ? startt : default(SqlKeyword),
                with, assign, generatorValue) {}

    /// <summary>
    /// Works like the filler constructor but also forwards the parse location to the base by
    /// reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfSequenceGeneratorStartWithOption (
        ref LocationInfo locationInfo,
        SqlKeyword startt,
        Option<SqlKeyword> with,
        Option<SqlOperator> assign,
        SqlSequenceGeneratorStartValue generatorValue)
        : base(ref locationInfo, startt,
                with, generatorValue)
    {
      _ = InitToken;
      Assign = assign;
    }

    /// <summary>
    /// Builds an error node. When isError is true, Assign stays at its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfSequenceGeneratorStartWithOption (ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Constructs a error node from a list of parsing error tokens.
    /// </summary>
    /// <param name="text">List of parsing tokens.</param>
    [ExcludeFromCodeCoverage]
    protected internal SfSequenceGeneratorStartWithOption(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }
    #region Location info constructor

    /// <summary>
    /// Constructs a error node from a location info record.
    /// </summary>
    /// <param name="locationInfo">Error node location info.</param>
    [ExcludeFromCodeCoverage]
    protected internal SfSequenceGeneratorStartWithOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    #endregion Location info constructor


    /// <summary>
    /// Constructs a SfSequenceGeneratorStartWithOption object from an Atom object.
    /// </summary>
    /// <param name="node">Atom object.</param>
    [ExcludeFromCodeCoverage]
    protected SfSequenceGeneratorStartWithOption(PlainAtom node)
        : base(node)
    {
      _ = InitToken;
    }


    #endregion Constructors

    #region Syntactic Structure

    /// <summary>
    /// Identifies the node kind. The Builder's TypeId returns the same SfConstants value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SfConstants.SequenceGeneratorStartWithOption;
      }
    }

    /// <summary>
    /// Option members fill the slot themselves, which allows for the case where the token is
    /// absent, while required members go through slot.Fill. Any index other than 0 to 3, for
    /// example 4, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill(this.Startt);
        case 1: return this.With.Fill(ref slot);
        case 2: return this.Assign.Fill(ref slot);
        case 3: return slot.Fill(this.GeneratorValue);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must match the cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 4; }
    }
    #endregion Syntactic Structure

    #region Factory and Builders

    #region Node Factory
    /// <summary>
    /// Creates error nodes from a location or from token text, and builders from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfSequenceGeneratorStartWithOption, SfSequenceGeneratorStartWithOption.Builder>
    {
      protected override SfSequenceGeneratorStartWithOption CreateErrorNode(ref LocationInfo location)
      { 
        return new SfSequenceGeneratorStartWithOption(ref location);
      }

      protected override SfSequenceGeneratorStartWithOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfSequenceGeneratorStartWithOption(text);
      }

      public override Builder CreateBuilder(SfSequenceGeneratorStartWithOption node)
      {
        return new Builder(node);
      }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SfSequenceGeneratorStartWithOption, Builder> Factory
    {
        // The factory is created on the first access and then reused.
        get { return SfSequenceGeneratorStartWithOption.factory ?? (SfSequenceGeneratorStartWithOption.factory = new NodeFactory()); }
    }
    #endregion Node Factory

    #region Node Builder

    /// <summary>
    /// Each bool? argument is three-way: null keeps this node's token, true puts in a fresh With
    /// keyword or Assign operator, and false clears it. For example, Copy(assign: false) keeps
    /// Startt, With and GeneratorValue but drops Assign. Startt cannot be changed through Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfSequenceGeneratorStartWithOption Copy(
      bool? with = null /* = With */,
      bool? assign = null /* = Assign */,
      SqlSequenceGeneratorStartValue generatorValue = null /* = GeneratorValue */,
      ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      var result = SfEmit.Instance.CreateSequenceGeneratorStartWithOption(
                      Startt, 
                      with.HasValue ? with.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : Option.Empty : this.With, 
                      assign.HasValue ? assign.Value ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Assign : Option.Empty : this.Assign, 
                      generatorValue ?? GeneratorValue
                  );
      // Records the relation between this node and the copy, using the tracker source if one is
      // given.
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer context to each child in slot order and rebuilds the node through
      // SfEmit.
      return SfEmit.Instance.CreateSequenceGeneratorStartWithOption(ctx.Apply<SqlKeyword>(Startt), ctx.Apply<SqlKeyword>(With), ctx.Apply<SqlOperator>(Assign), ctx.Apply<SqlSequenceGeneratorStartValue>(GeneratorValue));
    }

    /// <summary>
    /// Provides a Builder implementation that can be used with this particular node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfSequenceGeneratorStartWithOption> 
    {
      /// <summary>
      /// A null flag means it is unset. BuildImpl passes null to Copy, which keeps the origin's
      /// token.
      /// </summary>
      private bool? @with;
      private bool? assign;
      private BaseBuilder.Member<SqlSequenceGeneratorStartValue> generatorValue;
      public Builder(
        SfSequenceGeneratorStartWithOption origin = null)
        : base(origin)
      {
        // With and Assign are set to true only when the origin has that token. Otherwise they stay
        // null, and Copy then keeps the origin's empty value unchanged.
        if(origin != null)
        {
          {
            var variable = origin.With;
            if(variable.HasValue)
            {
              this.@with = variable.HasValue;
            }
          }
          if(origin.Assign.HasValue)
          {
            this.assign = origin.Assign.HasValue;
          }
          // Stores the node value directly without calling SetModified, so loading from the origin
          // does not count as an edit.
          this.generatorValue.Value = origin.GeneratorValue;
        }
      }
      public override int TypeId
      {
        get { return SfConstants.SequenceGeneratorStartWithOption; }
      }

      public bool? With 
      {
        get { return this.@with; }
        // Any assignment, including null, marks the builder as modified.
        set
        {
          this.@with = value;
          SetModified();
        }
      }

      public bool? Assign 
      {
        get { return this.assign; }
        set
        {
          this.assign = value;
          SetModified();
        }
      }

      public SqlSequenceGeneratorStartValue GeneratorValue
      {
        get { return this.generatorValue.Value; }
        // Rejects null. To clear the member, use the builder or slot members instead.
        set { this.generatorValue.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(GeneratorValue)} value can't be null."), this); }
      }


      /// <summary>
      /// Returns a nested builder for the generator value, created by the given factory, so it can
      /// be edited in place.
      /// </summary>
      public TBuilder GetGeneratorValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlSequenceGeneratorStartValue
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.generatorValue);
      }

      /// <summary>
      /// Replaces the generator value with a nested builder that is resolved when GetValue is
      /// called during build.
      /// </summary>
      public void SetGeneratorValueBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlSequenceGeneratorStartValue
      {
        this.generatorValue.SetBuilder(builder, this);
      }

      /// <summary>
      /// Exposes the generatorValue member by reference through an accessor, so that callers can
      /// read or set it without a copy of the struct.
      /// </summary>
      public MemberProxy<SqlSequenceGeneratorStartValue> GetGeneratorValueSlot()
      {
        return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlSequenceGeneratorStartValue, Builder>((Builder builder) => ref builder.generatorValue));
      }

      /// <summary>
      /// With an origin, builds through Copy, so null flags keep the origin's tokens. Without one,
      /// builds a new node through SfEmit.
      /// </summary>
      protected override SfSequenceGeneratorStartWithOption BuildImpl()
      {
        if(Origin != null)
          return Origin.Copy(
            with: this.@with,
            assign: this.assign,
            generatorValue: this.generatorValue.GetValue(),
            trackerTokenSource : CopyTrackerToken
          );
        try
        {
          // The argument order here differs from the constructors: generator value first, then the
          // With and Assign flags, then the builder's comments.
          return SfEmit.Instance.SequenceGeneratorStartWithOption(this.generatorValue.GetValue(), @with, assign, Comments);
        }catch(ArgumentNullException ex)
        {
          // A null generator value coming from the emit call is turned into the builder's
          // missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion Node Builder

    #region Serializer

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so that serialization can find it. Key ties
    /// it to this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfSequenceGeneratorStartWithOption>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order must match the read order in CreateObject: keyword, With option, Assign
      /// option, then generator value.
      /// </summary>
      protected override void WriteChildren(SfSequenceGeneratorStartWithOption node, SerializerContext ctx)
      {
        ctx.Write(node.Startt);
        node.With.Serialize(ctx);
        node.Assign.Serialize(ctx);
        ctx.Write(node.GeneratorValue);
      }

      protected override SfSequenceGeneratorStartWithOption CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so a null child read from the stream is not rejected here.
        return new SfSequenceGeneratorStartWithOption(
          (SqlKeyword)ctx.Read(),
          Option<SqlKeyword>.Read(ctx),
          Option<SqlOperator>.Read(ctx),
          (SqlSequenceGeneratorStartValue)ctx.Read(),
          0
        );
      }

    };
    #endregion Serializer

    #endregion Factory and Builders

    #region Misc

    /// <summary>
    /// Links the node to the Snowflake language services rather than the base ANSI services.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return SfLanguageServices.Instance; }
    }
    #endregion Misc
    /// <summary>
    /// Returned as Serializer.Key to mark this node type's serialized records.
    /// </summary>
    private const long uniqueKey = 639276724022793943L;

    // static constructor in charge of initializing SnowFlake language services.
    static readonly Nil InitToken = SfLanguageServices.InitToken;
  }  
}
