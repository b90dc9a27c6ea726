/*
 * Holds the optional argument of an UNDERLINE statement as a node with one member, a choice
 * between a keyword and a literal punctuator sequence. It is built by the same routes as the
 * statement node: validating internal constructors, Copy, Replace, NodeFactory error nodes, the
 * Serializer, and a Builder. The Builder either copies its origin or emits a fresh node through
 * TdsEmit. Slot 0 is the choice, and the serializer writes and reads just that member.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Miberia.T12Data.Script.Ast.TdsConstants;


namespace Miberia.T12Data.Script.Ast {

  using SnowFlake.Common.Script.Ast;


  public class TdsUnderLineParameters : TdsCompound, IBteqAst {

    #region Properties

    /// <summary>
    /// One alternative is expected; validation rejects a choice whose Value is null.
    /// </summary>
    public Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters;

    #endregion

    #region Builders and Validation

    public const string NodeName = "UnderLineParameters";

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
      Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters
      )
    {
      // The null check is made on the chosen value, not on the Choice itself.
      var errorMemberName =
        parameters.Value == null ? "Parameters" :
        null;
      if (errorMemberName != null)
        throw new ArgumentNullException(errorMemberName, "TdsUnderLineParameters must not contain null members.");
      return true;
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The conditional only runs MemberValidation inside the initializer; since it returns true or
    /// throws, parameters passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsUnderLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters) : this(MemberValidation(parameters) ? parameters : default, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsUnderLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameters) ? parameters : default) { }

    /// <summary>
    /// Unvalidated overload reached from the internal constructor and from Serializer.CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsUnderLineParameters(
      Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters,
      int __filler
    )
      : base(0)
    {
      
      this.Parameters = parameters;
    }

    [ExcludeFromCodeCoverage]
    protected TdsUnderLineParameters(
      ref LocationInfo locationInfo,
      Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters
    )
      : base(ref locationInfo, false)
    {
      
      this.Parameters = parameters;
    }

    [ExcludeFromCodeCoverage]
    protected TdsUnderLineParameters(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsUnderLineParameters(
      Sequence<PlainAtom> text
    )
      : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor used by NodeFactory; the true flag marks the node as an error and
    /// leaves Parameters unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsUnderLineParameters(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsUnderLineParameters(PlainAtom node)
      : base(node)
    {
    }

    #endregion

    #region IAst implementation

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.UnderLineParameters; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Any index other than 0 throws, matching a SlotCount of 1.
      switch (index)
      {
        case 0: return Parameters.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    #endregion

    #region Factory

    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TdsUnderLineParameters, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// A parameters argument whose Kind is 0, as the default argument has, keeps the current
    /// Parameters; any other choice replaces it, and the copy is tracked before being returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsUnderLineParameters Copy(
      Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters = default(Choice<TdsKeyword, TdsLiteralPunctuatorSequence>),
      ICopyTrackerTokenSource trackerTokenSource = null
      )
    {
      var result = TdsEmit.Instance.CreateUnderLineParameters(
        parameters.Kind == 0 ? Parameters : parameters
        );
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to the choice and emits a new node from the result.
      return TdsEmit.Instance.CreateUnderLineParameters(ctx.Apply(Parameters));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsUnderLineParameters, Builder>
    {

      protected override TdsUnderLineParameters CreateErrorNode(ref LocationInfo location)
      {
        return new TdsUnderLineParameters(ref location);
      }

      protected override TdsUnderLineParameters CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsUnderLineParameters(text);
      }

      public override TdsUnderLineParameters.Builder CreateBuilder(TdsUnderLineParameters node)
      {
        return new TdsUnderLineParameters.Builder(node);
      }
    }

    #endregion

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsUnderLineParameters>
    {
      public override long Key { get { return TdsUnderLineParameters.uniqueKey; } }
      protected override void WriteChildren(TdsUnderLineParameters node, SerializerContext ctx)
      {
        node.Parameters.Serialize(ctx);
      }
      protected override TdsUnderLineParameters CreateObject(SerializerContext ctx)
      {
        return new TdsUnderLineParameters(
          parameters: Choice<TdsKeyword, TdsLiteralPunctuatorSequence>.Read(ctx),
          __filler: 0
        );
      }
    }

    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    const long uniqueKey = 639276723738824656;

    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsUnderLineParameters>
    {

      /// <summary>
      /// Starts from the origin's choice, so an untouched builder rebuilds the same Parameters.
      /// </summary>
      public Builder(TdsUnderLineParameters origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.parameters = origin.Parameters;
        }
      }

      public override int TypeId { get { return TdsConstants.UnderLineParameters; } }

      Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters;

      /// <summary>
      /// Nested builder for the choice, created lazily by ParametersBuilder from the current
      /// parameters; while it exists, its output is used at build time instead of the field.
      /// </summary>
      ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> parametersBuilder;
      public ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> ParametersBuilder
      {
        get
        {
          return this.parametersBuilder ?? (this.parametersBuilder = this.CreateChoiceBuilder(this.parameters));
        }
      }

      public Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters
      {
        get { return parameters; }
        set
        {
          // Null is allowed only when editing an existing node; a fresh node must have a value.
          if (this.Origin == null && value.Value == null)
          {
            throw new ArgumentNullException("value", "Parameters value can't be null.");
          }
          this.parameters = value; SetModified();
          // Drops any nested builder so the value just set is not overwritten by older builder
          // output in BuildImpl.
          this.parametersBuilder = null;
        }
      }

      protected override TdsUnderLineParameters BuildImpl()
      {
        // Building the nested choice builder also stores its result back into parameters, so later
        // reads of Parameters see the built value.
        if (this.Origin != null)
          return Origin.Copy(
            this.parametersBuilder != null ? this.parameters = this.parametersBuilder.Build() : this.parameters
,
            this.CopyTrackerToken
          );
        // Without an origin the node is emitted directly, and an ArgumentNullException from
        // TdsEmit is rethrown as the builder's missing-member exception.
        try
        {
          return TdsEmit.Instance.UnderLineParameters(
            this.parametersBuilder != null ? this.parameters = this.parametersBuilder.Build() : this.parameters
);
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }

    }

    #endregion
  }
}
