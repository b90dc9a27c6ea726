/*
 * Represents a parsed SQL*Plus EXIT command as an immutable node with three members: a required
 * exit keyword, an optional exit argument and an optional commit-or-rollback choice. The internal
 * constructors validate the keyword and then delegate to protected constructors that only assign
 * fields. The slot methods expose the three members by index in that fixed order. Copy and Replace
 * rebuild nodes through OrasEmit.Instance. The nested Builder collects edits and either copies its
 * origin node or emits a new one, and the Serializer writes and reads the members in slot order.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.Ora.Script.Ast
{
  using Compound = Zenletia.Common.AST.Compound;
  
  [Category("SQL*Plus", true, false)]
  [GrammarElement("EXIT", true, false)]
  public class OrasExitClause: OrasScriptTopLevelCommand
  {
    /// <summary>
    /// Required member; both validating constructors reject null here, but the filler constructor
    /// used by deserialization does not check it.
    /// </summary>
    public readonly OrasExitQuitKeyword ExitQuit;
    public readonly Option<OrasExitClauseArgument> ExitArgument;
    public readonly Option<OrasCommitRollbackNone> CommitOrRollback;

    /// <summary>
    /// Node name for this node type.
    /// </summary>
    public const string NodeName = "ExitClause";
    
    /// <summary>Gets the element kind.</summary>
    /// <returns>All Ast nodes return a valid value.</returns>
    /// <remarks>
    /// Node can return a valid element kind even if it has no value.
    /// </remarks>
    public override ElementKind GetElementKind() { return ElementKind.Exit; }

    #region Slots

    /// <summary>Skinny constructor, does not compute hash or text.</summary>
    /// <exclude/>
    [ExcludeFromCodeCoverage]
    internal OrasExitClause(
      OrasExitQuitKeyword exitQuit,
      Option<OrasExitClauseArgument> exitArgument,
      Option<OrasCommitRollbackNone> commitOrRollback)
    : this(MemberValidation(exitQuit) ? exitQuit : null, exitArgument, commitOrRollback, 0){}

    /// <summary>
    /// Returns true or throws, so the null branch of the ternaries in the internal constructors is
    /// never taken. Calling it inside the constructor-initializer argument makes the check run
    /// before the chained constructor assigns the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OrasExitQuitKeyword exitQuit)
    {
      if (exitQuit == null) throw new ArgumentNullException("ExitQuit", nameof(OrasExitClause) + " must not contain null members.");
      return true;
    }
    /// <summary>
    /// The unused int only gives this constructor a signature distinct from the internal validating
    /// one, so the Serializer can build a node without MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasExitClause(OrasExitQuitKeyword exitQuit, Option<OrasExitClauseArgument> exitArgument, Option<OrasCommitRollbackNone> commitOrRollback, int __filler)
    : base(0)
    {
      this.ExitQuit = exitQuit;
      this.ExitArgument = exitArgument;
      this.CommitOrRollback = commitOrRollback;
    }

    /// <summary>Full constructor, with LocationInfo and text</summary>
    /// <exclude/>
    [ExcludeFromCodeCoverage]
    internal OrasExitClause(
      OrasExitQuitKeyword exitQuit,
      Option<OrasExitClauseArgument> exitArgument,
      Option<OrasCommitRollbackNone> commitOrRollback,
      ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(exitQuit) ? exitQuit : null, exitArgument, commitOrRollback) {}
    /// <summary>
    /// Location-taking counterpart; false is passed to the base as the error flag, so the node
    /// counts as valid.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasExitClause(ref LocationInfo locationInfo, OrasExitQuitKeyword exitQuit, Option<OrasExitClauseArgument> exitArgument, Option<OrasCommitRollbackNone> commitOrRollback)
    : base(ref locationInfo, false)
    {
      this.ExitQuit = exitQuit;
      this.ExitArgument = exitArgument;
      this.CommitOrRollback = commitOrRollback;
    }

    /// <summary>
    /// Constructor specifically to create a valid extraction error node with a location
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasExitClause(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}

    /// <summary>
    /// Constructor specifically to create a generic extraction error node
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasExitClause(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// Constructor allows creating an error node with a specific location and kind
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasExitClause(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {}
    /// <summary>
    /// Constructor to create a reparse node representing a valid match
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasExitClause(PlainAtom node) : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.ExitClause; } }
    /// <summary>
    /// Maps indexes to members in declaration order: 0 is the keyword, 1 the argument and 2
    /// commit-or-rollback. SlotCount must stay 3 to match, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill(this.ExitQuit);
        case 1: return this.ExitArgument.Fill(ref slot);
        case 2: return this.CommitOrRollback.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    #endregion
    #region Factory
    /// <summary>
    /// Created on first access and reused afterwards; its overloads build error nodes through the
    /// error constructors and wrap an existing node as a builder's origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OrasExitClause, Builder> Factory { get {
      return factory ?? (factory = new NodeFactory());
    } }
    private static NodeFactory factory = null;
    /// <summary>
    /// Returned as the Serializer's Key so that serialized data can be matched to this node type.
    /// </summary>
    private const long uniqueKey = 639276724018018494L;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasExitClause, Builder>
    {
      protected override OrasExitClause CreateErrorNode(ref LocationInfo location)
      {
        return new OrasExitClause(ref location);
      }

      protected override OrasExitClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OrasExitClause(text);
      }

      public override Builder CreateBuilder(OrasExitClause node)
      {
        return new Builder(node);
      }
    }
    #endregion

    #region Copy

    /// <summary>
    /// A null argument keeps this node's value. For the optional members, a non-null Option with no
    /// value clears the member instead. ExitQuit can never be cleared this way, because null always
    /// keeps the current keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OrasExitClause Copy(
      OrasExitQuitKeyword exitQuit = null,
      Option<OrasExitClauseArgument>? exitArgument = null,
      Option<OrasCommitRollbackNone>? commitOrRollback = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OrasExitClause result = OrasEmit.Instance.CreateExitClause(
        exitQuit == null ? this.ExitQuit : exitQuit,
        exitArgument.HasValue ? exitArgument.Value : this.ExitArgument,
        commitOrRollback.HasValue ? commitOrRollback.Value : this.CommitOrRollback);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer context to each member and emits a new clause from the results; this
    /// node's readonly fields stay as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OrasEmit.Instance.CreateExitClause(
       ctx.Apply(this.ExitQuit),
       ctx.Apply(this.ExitArgument),
       ctx.Apply(this.CommitOrRollback));
    }
    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OrasExitClause>
    {
      /// <summary>
      /// Working copies of the members, seeded from the origin. exitArgument is a Member so it can
      /// hold either a value or a nested builder. commitOrRollback is a plain reference that stays
      /// null when absent.
      /// </summary>
      OrasExitQuitKeyword exitQuit;
      Member<OrasExitClauseArgument> exitArgument;
      OrasCommitRollbackNone commitOrRollback;

      public Builder(OrasExitClause origin = null): base(origin)
      {
        if (origin != null)
        {
          this.exitQuit = origin.ExitQuit;
          if ((origin.ExitArgument.HasValue))
          {
            this.exitArgument.Value = origin.ExitArgument.Value;
          }
          if ((origin.CommitOrRollback.HasValue))
          {
            this.commitOrRollback = origin.CommitOrRollback.Value;
          }
        }
      }

      public override int TypeId { get { return OrasConstants.ExitClause; } }
      public OrasExitQuitKeyword ExitQuit {
        get { return this.exitQuit; }
        set {
          // The null check applies only when there is no origin; with an origin, a null keyword
          // reaches Copy, which then keeps the origin's keyword.
          if(this.Origin == null && value == null) throw new ArgumentNullException("value", "ExitQuit value can't be null.");
          this.exitQuit = value; SetModified();
        }
      }
      public OrasExitClauseArgument ExitArgument { 
        get { return this.exitArgument.Value; }
        set { this.exitArgument.SetValue(value, this); }
      }
      public TBuilder GetExitArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OrasExitClauseArgument where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<OrasExitClauseArgument, TNode, TBuilder>(factory, ref this.exitArgument);
      }
      public OrasExitClauseArgument.Builder GetExitArgumentBuilder()
      {
        return this.GetExitArgumentBuilder(OrasExitClauseArgument.Factory);
      }
      public void SetExitArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OrasExitClauseArgument
      {
        this.exitArgument.SetBuilder((IAstBuilder<OrasExitClauseArgument>)builder, this);
      }

      public MemberProxy<OrasExitClauseArgument> GetExitArgumentSlot()
      {
        return CreateMemberProxy<Builder, OrasExitClauseArgument>(this, member => ref member.exitArgument);
      }

      public OrasCommitRollbackNone CommitOrRollback { 
        get { return this.commitOrRollback; }
        set { commitOrRollback = value; SetModified(); }
      }

      /// <summary>
      /// With an origin, both optional members reach Copy as non-null values, so the origin's
      /// optional parts are replaced by this builder's state, which the constructor seeded from the
      /// origin. A nested argument builder, when present, is built and takes precedence over the
      /// stored argument value.
      /// </summary>
      protected override OrasExitClause BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(
            this.exitQuit,
            Option.New(((IBuilder<OrasExitClauseArgument>)this.exitArgument.Builder)?.Build() ?? this.exitArgument.Value),
            (Option<OrasCommitRollbackNone>)this.commitOrRollback,
            base.CopyTrackerToken);
        }
        // Without an origin, a missing required member surfaces as an ArgumentNullException and is
        // rethrown as the exception from GetMissingMemberException.
        try
        {
          return OrasEmit.Instance.ExitClause(
            this.exitQuit,
            ((IBuilder<OrasExitClauseArgument>)this.exitArgument.Builder)?.Build() ?? this.exitArgument.Value,
            this.commitOrRollback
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

    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<OrasExitClause>
    {
      public override long Key {
        get { return OrasExitClause.uniqueKey; }
      }

      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(OrasExitClause node, SerializerContext ctx)
      {
        // This write order must match the read order in CreateObject: keyword, argument, then
        // commit-or-rollback.
        ctx.Write(node.ExitQuit);
        node.ExitArgument.Serialize(ctx);
        node.CommitOrRollback.Serialize(ctx);
      }

      [ExcludeFromCodeCoverage]
      protected override OrasExitClause CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so deserialized nodes bypass MemberValidation.
        return new OrasExitClause(
          (OrasExitQuitKeyword)ctx.Read(),
          Option<OrasExitClauseArgument>.Read(ctx),
          Option<OrasCommitRollbackNone>.Read(ctx),
          0);
      }
    }
    #endregion
  }
}
