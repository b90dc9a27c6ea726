/*
 * Models a restore option built from a comma-separated sequence of TSqlMoveTo clauses plus the
 * optional recovery option that the TSqlRestoreOption base holds. As in TSqlMoveTo, the internal
 * constructors validate before the protected ones assign. Only the sequence is null-checked,
 * because the recovery option is an Option value passed to the base constructor. The node exposes
 * two slots, and the Serializer writes and reads them in the same order: the sequence, then the
 * option. The Builder keeps the sequence either as a plain value or as a lazily created
 * SequenceBuilder, while the recovery option is held in a Member.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlMoveToSequence : TSqlRestoreOption
  {
    [FirstAttribute]
    public readonly Sequence<TSqlMoveTo, SqlComma> MoveTo;
    public const string NodeName = "MoveToSequence";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723842371229L;

    /// <summary>
    /// Only moveTo is validated; the conditional always passes it through unchanged once validation
    /// returns.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlMoveToSequence(
        Sequence<TSqlMoveTo, SqlComma> moveTo,
        Option<TSqlRestoreRecoveryOption> recoveryOption)
        : this(
          MemberValidation(moveTo) ? moveTo : default,
          recoveryOption,
          0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        Sequence<TSqlMoveTo, SqlComma> moveTo)
    {
      // Has a single candidate, so any failure names "MoveTo".
      var arg =
         moveTo == null ? "MoveTo" :
         default;

      if (arg != null)
      {
        throw new System.ArgumentNullException(arg, "TSqlMoveToSequence must not contain null members.");
      }

      return true;
    }
    /// <summary>
    /// Stores only MoveTo itself; the recovery option is handed to the base. CreateObject uses this
    /// constructor, so deserialized nodes skip validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlMoveToSequence(
        Sequence<TSqlMoveTo, SqlComma> moveTo,
        Option<TSqlRestoreRecoveryOption> recoveryOption,
        int __filler)
        : base(recoveryOption, 0)
    {

      MoveTo = moveTo;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlMoveToSequence(
           Sequence<TSqlMoveTo, SqlComma> moveTo,
           Option<TSqlRestoreRecoveryOption> recoveryOption,
          ref LocationInfo locationInfo)
           : this(
              ref locationInfo,
        MemberValidation(moveTo) ? moveTo : default,
        recoveryOption)
    { }

    [ExcludeFromCodeCoverage]
    protected TSqlMoveToSequence(
            ref LocationInfo locationInfo,
            Sequence<TSqlMoveTo, SqlComma> moveTo,
            Option<TSqlRestoreRecoveryOption> recoveryOption)
            : base(ref locationInfo, recoveryOption)
    {

      MoveTo = moveTo;
    }

    /// <summary>
    /// The error and text constructors leave MoveTo null and are reached through
    /// NodeFactory.CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlMoveToSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlMoveToSequence(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlMoveToSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TSqlMoveToSequence(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TSqlConstants.MoveToSequence;
      }
    }

    /// <summary>
    /// Each slot is filled by the sequence or the Option itself rather than by slot.Fill. Index 1
    /// reads the RecoveryOption inherited from the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
                    return MoveTo.Fill(ref slot);
      if (index == 1)
                    return RecoveryOption.Fill(ref slot);

      throw new System.ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlMoveToSequence, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// The parameter is a nullable Option, so leaving it out (null) keeps the current recovery
    /// option, while passing an Option without a value removes it. moveTo likewise falls back to
    /// MoveTo when null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlMoveToSequence Copy(
      Sequence<TSqlMoveTo, SqlComma> moveTo = default,
      Option<TSqlRestoreRecoveryOption>? recoveryOption = default,
      Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var result = TSqlEmit.Instance.CreateMoveToSequence(
        moveTo ?? MoveTo,
        recoveryOption.HasValue ? recoveryOption.Value : RecoveryOption);

      TrackCopy(result, trackerTokenSource);

      return result;
    }
    /// <summary>
    /// Lets base-typed code change the recovery option. No moveTo is passed, so the sequence is
    /// always kept.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TSqlRestoreOption CopyRestoreOption(
      Option<TSqlRestoreRecoveryOption>? recoveryOption,
  Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(recoveryOption: recoveryOption, trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// The context is applied to both the sequence and the option, producing a new node through
    /// TSqlEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateMoveToSequence(
        ctx.Apply(MoveTo),
        ctx.Apply(RecoveryOption));
    }


    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlMoveToSequence, Builder>
    {
      protected override TSqlMoveToSequence CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlMoveToSequence(ref location);
      }

      protected override TSqlMoveToSequence CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlMoveToSequence(text);
      }

      public override Builder CreateBuilder(TSqlMoveToSequence node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlMoveToSequence>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Writes the sequence, then the option; CreateObject reads them back with Read in the same
      /// order.
      /// </summary>
      protected override void WriteChildren(TSqlMoveToSequence node,
                                          SerializerContext ctx)
      {
        node.MoveTo.Serialize(ctx);
        node.RecoveryOption.Serialize(ctx);
      }

      protected override TSqlMoveToSequence CreateObject(
               SerializerContext ctx)
      {
        return new TSqlMoveToSequence(
              Sequence<TSqlMoveTo, SqlComma>.Read(ctx),
              Option<TSqlRestoreRecoveryOption>.Read(ctx),
              0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlMoveToSequence>
    {
      /// <summary>
      /// The sequence reference is copied straight into the field. The recovery option is only
      /// seeded when the origin actually has one.
      /// </summary>
      public Builder(TSqlMoveToSequence origin = default)
          : base(origin)
      {
        if (origin != null)
        {
          moveTo = origin.MoveTo;
            if (origin.RecoveryOption.HasValue)
          {
            recoveryOption.Value = origin.RecoveryOption.Value;
          }
        }
      }
      public override int TypeId { get { return TSqlConstants.MoveToSequence; } }
      private Sequence<TSqlMoveTo, SqlComma> moveTo;
      private SequenceBuilder<TSqlMoveTo, SqlComma> moveToBuilder;
      public SequenceBuilder<TSqlMoveTo, SqlComma> MoveToBuilder
      {
        // The SequenceBuilder is made from the current moveTo on first access. Once it exists,
        // BuildImpl uses its result instead of moveTo.
        get { return moveToBuilder ?? (moveToBuilder = CreateSequenceBuilder<TSqlMoveTo, SqlComma>(moveTo)); }
      }
      public Sequence<TSqlMoveTo, SqlComma> MoveTo
      {
        get { return moveTo; }
        // Assigning a sequence throws away any existing SequenceBuilder so the new value wins.
        // SetModified is called because moveTo is a plain field, not a Member.
        set { moveTo = value; SetModified(); moveToBuilder = default; }
      }
      private Member<TSqlRestoreRecoveryOption> recoveryOption;
      public TSqlRestoreRecoveryOption RecoveryOption
      {
        get { return recoveryOption.Value; }
        // Unlike TSqlMoveTo's expression setters, this one does not reject null.
        set { recoveryOption.SetValue(value, this); }
      }

      public TBuilder GetRecoveryOptionBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode: TSqlRestoreRecoveryOption
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref recoveryOption);
      }

      public void SetRecoveryOptionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: TSqlRestoreRecoveryOption
      {
        recoveryOption.SetBuilder(builder, this);
      }

      public MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot()
      {
        return CreateMemberProxy(this, b => ref b.recoveryOption);
      }

      /// <summary>
      /// For both members, a pending builder takes precedence over the stored value. With an
      /// Origin, the recovery value is always wrapped in Option.New, so Copy's "keep current" path
      /// for it is never used. A null sequence still falls back to the origin's. Without an Origin,
      /// the raw values go to TSqlEmit.MoveToSequence, and an ArgumentNullException is converted by
      /// GetMissingMemberException.
      /// </summary>
      protected override TSqlMoveToSequence BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(
                  moveToBuilder?.Build() ?? moveTo,
                  Option.New(recoveryOption.Builder?.Build() ?? recoveryOption.Value),
                  CopyTrackerToken);
        }
        try
        {
          return TSqlEmit.Instance.MoveToSequence(
                  moveToBuilder?.Build() ?? moveTo,
                  recoveryOption.Builder?.Build() ?? recoveryOption.Value);
        }
        catch (System.ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
