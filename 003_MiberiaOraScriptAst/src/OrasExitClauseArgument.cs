/*
 * Represents the argument of a SQL*Plus EXIT clause as an immutable node holding one choice
 * between a success/failure/warning node and a SQL expression. The validating constructors reject
 * a choice whose value is null, then delegate to constructors that only assign the field. Slot 0
 * exposes that single member. Copy and Replace rebuild the node through OrasEmit.Instance. The
 * Builder keeps either a plain choice or a lazily created choice builder, and the Serializer
 * round-trips the one choice.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Script.Ast
{
  using Compound = Zenletia.Common.AST.Compound;
  
  public class OrasExitClauseArgument: OrasCompound
  {
    /// <summary>
    /// Required member; only the validating constructors check that its Value is non-null.
    /// </summary>
    public readonly Choice<OrasSuccessFailureWarning, SqlExpr> ArgumentOption;

    /// <summary>
    /// Node name for this node type.
    /// </summary>
    public new const string NodeName = "ExitClauseArgument";
    
    #region Slots

    /// <summary>
    /// Checks the chosen value rather than the Choice itself, and returns true or throws, so the
    /// default branch in the calling constructors is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Choice<OrasSuccessFailureWarning, SqlExpr> argumentOption)
    {
      if (argumentOption.Value == null) throw new ArgumentNullException("ArgumentOption", nameof(OrasExitClauseArgument) + " must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    internal OrasExitClauseArgument(Choice<OrasSuccessFailureWarning, SqlExpr> argumentOption) : this(MemberValidation(argumentOption) ? argumentOption : default, 0) { }

    [ExcludeFromCodeCoverage]
    internal OrasExitClauseArgument(Choice<OrasSuccessFailureWarning, SqlExpr> argumentOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(argumentOption) ? argumentOption : default) { }

    /// <summary>
    /// The unused int separates this signature from the internal validating one, which lets the
    /// Serializer skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasExitClauseArgument(Choice<OrasSuccessFailureWarning, SqlExpr> argumentOption, int __filler)
    : base(0)
    {
      this.ArgumentOption = argumentOption;
    }

    /// <summary>Full constructor, with LocationInfo and text</summary>
    /// <exclude/>
    [ExcludeFromCodeCoverage]
    protected OrasExitClauseArgument(ref LocationInfo locationInfo, Choice<OrasSuccessFailureWarning, SqlExpr> argumentOption)
    : base(ref locationInfo, false)
    {
      this.ArgumentOption = argumentOption;
    }

    /// <summary>
    /// Constructor specifically to create a valid extraction error node with a location
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasExitClauseArgument(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}

    /// <summary>
    /// Constructor specifically to create a generic extraction error node
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasExitClauseArgument(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// Constructor allows creating an error node with a specific location and kind
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasExitClauseArgument(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {}
    /// <summary>
    /// Constructor to create a reparse node representing a valid match
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasExitClauseArgument(PlainAtom node) : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.ExitClauseArgument; } }
    /// <summary>
    /// Exposes the choice as slot 0, the only slot, which matches SlotCount 1; any other index
    /// throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return this.ArgumentOption.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    #endregion
    #region Factory
    /// <summary>
    /// Built on first access and reused; it makes error nodes and wraps existing nodes in a
    /// Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OrasExitClauseArgument, Builder> Factory { get {
      return factory ?? (factory = new NodeFactory());
    } }
    private static NodeFactory factory = null;
    private const long uniqueKey = 639276724018019793L;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasExitClauseArgument, Builder>
    {
      protected override OrasExitClauseArgument CreateErrorNode(ref LocationInfo location)
      {
        return new OrasExitClauseArgument(ref location);
      }

      protected override OrasExitClauseArgument CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OrasExitClauseArgument(text);
      }

      public override Builder CreateBuilder(OrasExitClauseArgument node)
      {
        return new Builder(node);
      }
    }
    #endregion

    #region Copy

    /// <summary>
    /// The Kind == 0 test treats a parameter left at its default as not supplied, so the current
    /// choice is kept. This means Copy cannot produce an empty choice. The copy is registered
    /// through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OrasExitClauseArgument Copy(
      Choice<OrasSuccessFailureWarning, SqlExpr> argumentOption = default(Choice<OrasSuccessFailureWarning, SqlExpr>),
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OrasExitClauseArgument result = OrasEmit.Instance.CreateExitClauseArgument(
        argumentOption.Kind == 0 ? this.ArgumentOption : argumentOption);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer context to the choice and emits a new node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OrasEmit.Instance.CreateExitClauseArgument(
       ctx.Apply(this.ArgumentOption));
    }
    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OrasExitClauseArgument>
    {
      /// <summary>
      /// The plain choice plus an optional choice builder; when the builder exists, BuildImpl
      /// builds from it instead of from the stored choice.
      /// </summary>
      Choice<OrasSuccessFailureWarning, SqlExpr> argumentOption;
      ChoiceBuilder<OrasSuccessFailureWarning, SqlExpr> argumentOptionBuilder;

      public Builder(OrasExitClauseArgument origin = null): base(origin)
      {
        if (origin != null)
        {
          this.argumentOption = origin.ArgumentOption;
        }
      }

      public override int TypeId { get { return OrasConstants.ExitClauseArgument; } }
      public ChoiceBuilder<OrasSuccessFailureWarning, SqlExpr> ArgumentOptionBuilder {
        get
        {
          // Created from the current choice on first use; after that, edits made through it take
          // precedence over argumentOption at build time.
          return argumentOptionBuilder ?? (argumentOptionBuilder = this.CreateChoiceBuilder(this.argumentOption));
        }
      }
      public Choice<OrasSuccessFailureWarning, SqlExpr> ArgumentOption {
        get { return this.argumentOption; }
        set {
          // Null is rejected only when there is no origin. Setting a value also drops any choice
          // builder, so the new value is not overridden at build.
          if(this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "ArgumentOption value can't be null.");
          this.argumentOption = value; SetModified(); argumentOptionBuilder = null;
        }
      }

      /// <summary>
      /// When a choice builder exists, its result is also stored back into argumentOption, so the
      /// field reflects what was built. With an origin, the node is made by Copy; otherwise it is
      /// emitted, and a missing-member ArgumentNullException is rethrown through
      /// GetMissingMemberException.
      /// </summary>
      protected override OrasExitClauseArgument BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(
            argumentOptionBuilder != null ? (argumentOption = argumentOptionBuilder.Build()) : this.argumentOption,
            base.CopyTrackerToken);
        }
        try
        {
          return OrasEmit.Instance.ExitClauseArgument(
            argumentOptionBuilder != null ? (argumentOption = argumentOptionBuilder.Build()) : this.argumentOption
            );
        }
        catch(ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion

    #region Serialization

    /// <summary>
    /// Exported as an ISerializerDelegate. It writes the single choice and reads it back through
    /// the filler constructor, so deserialization skips MemberValidation.
    /// </summary>
    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<OrasExitClauseArgument>
    {
      public override long Key {
        get { return OrasExitClauseArgument.uniqueKey; }
      }

      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(OrasExitClauseArgument node, SerializerContext ctx)
      {
        node.ArgumentOption.Serialize(ctx);
      }

      [ExcludeFromCodeCoverage]
      protected override OrasExitClauseArgument CreateObject(SerializerContext ctx)
      {
        return new OrasExitClauseArgument(
          Choice<OrasSuccessFailureWarning, SqlExpr>.Read(ctx),
          0);
      }
    }
    #endregion
  }
}
