/*
 * Represents a syntax-tree node with one child, Parameters, which holds either a TdsKeyword or a
 * TdsLiteralPunctuatorSequence. The public and internal constructors run MemberValidation before
 * chaining to protected constructors that store the child, while the error constructors leave it
 * unset. GetSlot and SlotCount expose the child as slot 0, and Serializer writes and reads that
 * single child. Copy and Replace build new nodes through TdsEmit.Instance. Builder collects an
 * edited Parameters, optionally through a nested ChoiceBuilder, and BuildImpl either copies its
 * origin node or emits a fresh one.
 */
using System; // for ArgumentNull exception

using System.Collections.Immutable;
using System.ComponentModel.Composition; // for Export attribute
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
namespace Miberia.T12Data.Script.Ast
{
  public class TdsPageBreakParameters: TdsCompound,  IBteqAst
  {
  
    /// <summary>
    /// The choice's Value is the chosen child, and MemberValidation rejects a choice whose Value is
    /// null.
    /// </summary>
    public Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters;
    public const string NodeName = "PageBreakParameters";
    private const long uniqueKey = 639276723738684432L;
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
    {
      string parameterKind = null;
      // The cast to object turns this into a plain null check on whatever the choice currently
      // holds, whichever alternative that is.
      if ((object)parameters.Value == null)
        parameterKind = "Parameters";
  
      if (parameterKind != null)
      {
        throw new ArgumentNullException(parameterKind, "TdsPageBreakParameters must not contain null members.");
      }
  
      // Returning true lets the constructors call this inside a conditional expression, since a
      // failure throws instead of returning false.
      return true;
    }
  
    /// <summary>
    /// Validation runs inside the chained-constructor argument, so a null choice throws
    /// ArgumentNullException before any base constructor runs; the default branch is never taken
    /// because MemberValidation either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsPageBreakParameters(Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters) : this(MemberValidation(parameters) ? parameters : default, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsPageBreakParameters(Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameters) ? parameters : default) { }

    /// <summary>
    /// The __filler argument only gives this overload a signature distinct from the internal one,
    /// and Serializer.CreateObject calls it with 0; the assert repeats validation in debug builds
    /// for callers that reach it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsPageBreakParameters(Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters,  int __filler):
      base(0)
    {
      Debug.Assert(MemberValidation(parameters));
      this.Parameters = parameters;
    }
  
    [ExcludeFromCodeCoverage]
    protected TdsPageBreakParameters(ref LocationInfo locationInfo, Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters) : 
      base(ref locationInfo, false)
    {
      Debug.Assert(MemberValidation(parameters));
      this.Parameters = parameters;
    }
  
    /// <summary>
    /// This and the other error constructors below never assign Parameters, so it keeps its default
    /// value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsPageBreakParameters(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected internal TdsPageBreakParameters(Sequence<PlainAtom> text): base(text)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected internal TdsPageBreakParameters(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected TdsPageBreakParameters(PlainAtom node): base(node)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.PageBreakParameters ; } }
  
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is the only slot, matching SlotCount of 1, and any other index throws
      // ArgumentException.
      switch (index)
      {
        case 0: return Parameters.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
  
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
  
    //
    // Code implementing specific Factory
    //
    [ExcludeFromCodeCoverage]
    private  class NodeFactory : Factory<TdsPageBreakParameters, Builder>
    {
      protected override TdsPageBreakParameters CreateErrorNode(ref LocationInfo location)
        {return new TdsPageBreakParameters(ref location);  }
      protected override TdsPageBreakParameters CreateErrorNode(Sequence<PlainAtom> text)
        {return new TdsPageBreakParameters(text);  }
      public override Builder CreateBuilder(TdsPageBreakParameters node)
        { return new Builder(node);}
    }
  
    /// <summary>
    /// Created on the first access to Factory and reused on later accesses.
    /// </summary>
    private static NodeFactory factory = null;
    [ExcludeFromCodeCoverage]
    public static Factory<TdsPageBreakParameters, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
  
    //
    // Code implementing class node Copy
    //
    [ExcludeFromCodeCoverage]
    public  TdsPageBreakParameters Copy(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // When the passed choice has Kind 0, this node's Parameters is reused; any other choice
      // replaces it in the new node.
      var n = TdsEmit.Instance.CreatePageBreakParameters(parameters.Kind == 0 ? this.Parameters : parameters);
  
      // Links the new node to this one through TrackCopy before it is returned.
      this.TrackCopy(n, trackerTokenSource);
      return n;
    }
  
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // The replacer context is applied to the child and a new node is emitted from the result,
      // while this node's field is left as it was.
      return TdsEmit.Instance.CreatePageBreakParameters(ctx.Apply(this.Parameters));
    }
  
    //
    // Code implementing class node Serializer class based on default ListSeDeSerializer class
    //
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<TdsPageBreakParameters>
    {
      public override long Key { get { return TdsPageBreakParameters.uniqueKey; } }
      protected override void WriteChildren(TdsPageBreakParameters node, SerializerContext ctx)
      {
        // Only the choice is written, and CreateObject reads it back in the same single step
        // through the filler constructor.
        node.Parameters.Serialize(ctx);
      }
      protected override TdsPageBreakParameters CreateObject(SerializerContext ctx)
      {
        return new TdsPageBreakParameters(Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence>.Read(ctx),  0);
      }
    }
  
    //
    // Code implementing class node Builder class based on default ConcreteNodeProvider class.
    //
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsPageBreakParameters>
    {
      public Builder(TdsPageBreakParameters origin = null) : base(origin)
      {
        // Starting from the origin's Parameters means that a build with no edits passes the same
        // child to Copy.
        if (origin != null)
        {
          this.parameters = origin.Parameters;
        }
      }
  
      public override int TypeId { get { return TdsConstants.PageBreakParameters; } }
  
      //
      // Code implementing CompoundID
      //
      private ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> parametersBuilder;
      /// <summary>
      /// The nested builder is created lazily from the current parameters, and once it exists its
      /// result takes precedence in BuildImpl.
      /// </summary>
      public ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence>ParametersBuilder { get { return parametersBuilder ?? (parametersBuilder = base.CreateChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence>(parameters)); } }
      
  
      private Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters;
      public Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters
      {
        get { return parameters; }
        set
        {
          // A choice with a null Value is rejected only when there is no origin; with an origin,
          // it is accepted here.
          if (Origin == null && value.Value == null)
          {
             throw new ArgumentNullException("value", "Parameters value can't be null.");
          }
          parameters = value;
          SetModified();
          // Clearing parametersBuilder makes the assigned value win over edits made through a
          // ParametersBuilder obtained earlier.
          this.parametersBuilder = null;
        }
      }
      //
      // Code implementing Builder builder method
      //
      protected override TdsPageBreakParameters BuildImpl()
      {
        if (Origin != null)
        {
          // The nested builder's result is also stored back into parameters, so later reads of
          // Parameters return what was built.
          return Origin.Copy(parametersBuilder != null ? (parameters = this.parametersBuilder.Build()) : parameters, this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return TdsEmit.Instance.PageBreakParameters(parametersBuilder != null ? (parameters = this.parametersBuilder.Build()) : parameters);
          }
          catch (ArgumentNullException e)
          {
            // A null-argument failure from the emitter is rethrown as the builder's missing-member
            // exception.
            throw GetMissingMemberException(e);
          }
        }
      }
    }
  }
}
