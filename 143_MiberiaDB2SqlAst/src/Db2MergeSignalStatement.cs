/*
 * Models a MERGE action whose body is a SIGNAL statement, held as the required child SignalStat.
 * The Type property reports MergeAction.SIGNAL. The validating internal constructors reject a null
 * signal, then chain to protected constructors that store it, and each instance constructor reads
 * the static InitToken. Copy takes the signal's own parts, copies the child with them, and wraps
 * the copy in a new node through Db2Emit.Instance, which Replace also uses. The Serializer writes
 * and reads the single child. The Builder holds the signal as a member that may be a plain value
 * or a child builder, and always builds through Db2Emit.Instance.
 */
namespace Miberia.DB2.Sql.Ast
{
  using System;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Miberia.AnsiSql.AST;

  #region Node

  /// <summary>
  /// Represents the ast MergeSignalStatement compund.
  /// </summary>
  /// <remarks>
  /// The class is the syntax node for MergeSignalStatement ast.
  /// It is used to maintain the DB2 application
  /// object model.
  /// </remarks>
  ///
  /// <remarks>The following are the non-optional children:
  /// <li><see cref="Db2MergeSignalStatement.SignalStat" /> - This is the SqlSignal in MergeSignalStatement.</li>
  /// </remarks>
  public class Db2MergeSignalStatement : SqlMergeQuerySpecification
  {
    #region Children Definitions

    /// <summary>
    /// This is the SqlSignal in MergeSignalStatement.
    /// </summary>
    public readonly SqlSignal SignalStat;

    #endregion
    #region Initialization

    /// <summary>
    /// Filled by the static constructor from Db2LanguageServices.InitToken; each instance
    /// constructor reads it through a discard.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Creates an instance of the Db2MergeSignalStatement class.
    /// </summary>
    ///
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="signalStat" /> is null.</para>
    /// </exception>
    [ExcludeFromCodeCoverage]
    internal Db2MergeSignalStatement(SqlSignal signalStat) : this(
      MemberValidation(signalStat) ? signalStat : default, 0)
    { }

    /// <summary>
    /// Returns true or throws ArgumentNullException named "SignalStat", so the constructor
    /// initializer's default branch is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlSignal signalStat)
    {
      var invalidMemberName
        = signalStat is null ? "SignalStat"
        : default;
      if (invalidMemberName != null)
      {
        throw new ArgumentNullException(invalidMemberName,
          $"Db2MergeSignalStatement must not contain null members.");
      }
      return true;
    }

    static Db2MergeSignalStatement()
    {
      // This forces the execution of the Nil's 
      // static ctor which will initialize
      // in order the other classes static members
      // InitTokens and then Nil.Token
      InitToken = Db2LanguageServices.InitToken;
    }

    /// <summary>
    /// Stores the signal without validation, and the base receives only 0. Serializer.CreateObject
    /// uses this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2MergeSignalStatement(
      SqlSignal signalStat,
      int __filler) : base(
      0)
   {
      _ = InitToken;
      SignalStat = signalStat;
    }

    [ExcludeFromCodeCoverage]
    internal Db2MergeSignalStatement(SqlSignal signalStat,
      ref LocationInfo locationInfo) : this(
      ref locationInfo, MemberValidation(signalStat) ? signalStat : default)
    { }

    [ExcludeFromCodeCoverage]
    protected Db2MergeSignalStatement(ref LocationInfo locationInfo,
      SqlSignal signalStat) : base(ref locationInfo,
      false)
   {
      _ = InitToken;
      SignalStat = signalStat;
    }

    [ExcludeFromCodeCoverage]
    protected Db2MergeSignalStatement(ref LocationInfo locationInfo,
      bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2MergeSignalStatement(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2MergeSignalStatement(ref LocationInfo locationInfo) : base(
      ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2MergeSignalStatement(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }
    /// <summary>
    /// The value is fixed at SIGNAL and does not depend on the child.
    /// </summary>
    public override MergeAction Type => MergeAction.SIGNAL;

    #endregion
    #region Overrides and implementation

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.MergeSignalStatement;

    /// <summary>
    /// Only slot 0, the signal, exists, which agrees with SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) { return slot.Fill(SignalStat); }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    private static Factory<Db2MergeSignalStatement, Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<Db2MergeSignalStatement, Builder> Factory =>
      factory ?? (factory = new NodeFactory());

    public new const string NodeName = "MergeSignalStatement";

    private const long uniqueKey = 639276723740419288L;

    /// <summary>
    /// The parameters belong to the signal child, not to this node: condition and signalSet are
    /// forwarded unchanged to SignalStat.Copy, which decides what their defaults mean. The same
    /// tracker token source is used twice, once for the inner signal copy and once for the new
    /// outer node in TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2MergeSignalStatement Copy(
      SqlConditionNameOrSqlState condition = default,
      Option<SqlSignalSet>? signalSet = default,
      ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var result = Db2Emit.Instance.
        CreateMergeSignalStatement(SignalStat.Copy(
          condition, signalSet, trackerTokenSource));
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer to the signal child and wraps the result in a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.
        CreateMergeSignalStatement(
        ctx.Apply(SignalStat));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services =>
      Db2LanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2MergeSignalStatement, Builder>
    {

      protected override Db2MergeSignalStatement CreateErrorNode(
        ref LocationInfo location)
      {
        return new Db2MergeSignalStatement(ref location);
      }

      protected override Db2MergeSignalStatement CreateErrorNode(
        Sequence<PlainAtom> text)
      {
        return new Db2MergeSignalStatement(text);
      }

      public override Builder CreateBuilder(Db2MergeSignalStatement node)
      {
        return new Builder(node);
      }
    }
    #endregion

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2MergeSignalStatement>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// Writes the one child; CreateObject reads it back and casts it to SqlSignal.
      /// </summary>
      protected override void WriteChildren(Db2MergeSignalStatement node,
        SerializerContext ctx)
      {
        ctx.Write(node.SignalStat);
      }

      protected override Db2MergeSignalStatement CreateObject(SerializerContext ctx)
      {
        return new Db2MergeSignalStatement(
          (SqlSignal)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<Db2MergeSignalStatement>
    {
      /// <summary>
      /// Starts the builder with the origin's signal as a plain value.
      /// </summary>
      public Builder(Db2MergeSignalStatement origin = default) : base(origin)
      {
        if (origin is object)
        {
          signalStat.Value = origin.SignalStat;
        }
      }

      public override int TypeId => Db2Constants.MergeSignalStatement;

      private Member<SqlSignal> signalStat;
      public SqlSignal SignalStat
      {
        get => signalStat.Value;
        set
        {
          // Null is rejected by the throw expression whether or not the builder has an origin.
          signalStat.SetValue(
            value ?? throw new ArgumentNullException(nameof(value),
              $"{nameof(SignalStat)} value can't be null."),
            this);
        }
      }
      /// <summary>
      /// Gets a child builder for the signal from the factory and keeps it in the signalStat
      /// member.
      /// </summary>
      public TBuilder GetSignalStatBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlSignal
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref signalStat);
      }
      public void SetSignalStatBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlSignal
      {
        signalStat.SetBuilder(builder, this);
      }
      /// <summary>
      /// The proxy holds a ref to the field, so edits through it change this builder's member
      /// directly.
      /// </summary>
      public MemberProxy<SqlSignal> GetSignalStatSlot()
      {
        return CreateMemberProxy(this, b => ref b.signalStat);
      }

      /// <summary>
      /// There is no origin branch: every build goes through Db2Emit.Instance.MergeSignalStatement
      /// with the member's current value. An ArgumentNullException is rethrown as a missing-member
      /// exception.
      /// </summary>
      protected override Db2MergeSignalStatement BuildImpl()
      {
        try
        {
          return Db2Emit.Instance.
            MergeSignalStatement(
            signalStat.GetValue());
        }
        catch (ArgumentNullException anex)
        {
          throw GetMissingMemberException(anex);
        }
      }
    }
    #endregion
  }

  #endregion
}
