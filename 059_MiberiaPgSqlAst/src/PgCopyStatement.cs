/*
 * Defines the immutable AST node for a PostgreSQL COPY statement: the COPY keyword, an optional
 * BINARY keyword, the TO or FROM target or source, and a sequence of copy options. It follows the
 * same pattern as the other nodes here. Validating constructors reject null members, GetSlot and
 * the nested Serializer expose the four children in one fixed order, and Copy and Replace return
 * new nodes built through PgEmit. Builder collects the parts, keeping BINARY as a nullable flag
 * and the options either as a sequence or as a nested sequence builder. Each constructor reads the
 * static InitToken so that language-service initialization happens before any instance exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Pg.Sql.Ast
{
  /// <summary>
  /// Represents the COPY statement in PostgreSQL.
  /// </summary>
  [GrammarElement("COPY TABLE", true, false)]
  public class PgCopyStatement : SqlStat
  {
    /// <summary>
    /// Represents the name of the PgCopyStatement AST type.
    /// </summary>
    public const string NodeName = "CopyStatement";

    /// <summary>
    /// Copied from PgLanguageServices.InitToken when the type is initialized. Its value is never
    /// used, only the act of reading it.
    /// </summary>
    private static readonly Nil InitToken;

    private const long uniqueKey = 639276723731647801L;

    /// <summary>
    /// Represents the key 'COPY'.
    /// </summary>
    public readonly SqlKeyword Copy_;

    /// <summary>
    /// Represents the custom option [ BINARY ].
    /// </summary>
    public readonly Option<SqlKeyword> Binary;

    /// <summary>
    /// Represents the option is COPY TO or COPY FROM [ TO .. | FROM .. ]
    /// </summary>
    public readonly IPgCopyTargetOrSource TargetOrSource;

    /// <summary>
    /// Represents the option [ WITH ] ( option ).
    /// </summary>
    public readonly Sequence<IPgCopyOption> CopyOptions;

    /// <summary>
    /// An explicit static constructor makes the runtime initialize this type before its first use.
    /// That runs PgLanguageServices's own type initialization through the read of its InitToken.
    /// </summary>
    static PgCopyStatement()
    {
      InitToken = PgLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    internal PgCopyStatement(SqlKeyword copy_, Option<SqlKeyword> binary, IPgCopyTargetOrSource targetOrSource, Sequence<IPgCopyOption> copyOptions)
      : this(MemberValidation(copy_, targetOrSource, copyOptions) ? copy_ : null, binary, targetOrSource, copyOptions, 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword copy_, IPgCopyTargetOrSource targetOrSource, Sequence<IPgCopyOption> copyOptions)
    {
      // Members are checked in the order Copy_, TargetOrSource, CopyOptions, and only the first
      // null is reported. If both copy_ and copyOptions are null, the exception names Copy_.
      // Binary is an Option and is not checked.
      var nullMember =
            copy_ == null ? nameof(Copy_) :
            targetOrSource == null ? nameof(TargetOrSource) :
            copyOptions == null ? nameof(CopyOptions) : null;

      if (nullMember != null)
      {
        throw new ArgumentNullException(nullMember, nameof(PgCopyStatement) + " must not contain null members.");
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyStatement(SqlKeyword copy_, Option<SqlKeyword> binary, IPgCopyTargetOrSource targetOrSource, Sequence<IPgCopyOption> copyOptions, int __filler)
      : base(0)
    {
      var initToken = InitToken; // Ensures class-init runs before Ctor.
      this.Copy_ = copy_;
      this.Binary = binary;
      this.TargetOrSource = targetOrSource;
      this.CopyOptions = copyOptions;
    }

    #region Error Node Constructors

    [ExcludeFromCodeCoverage]
    internal PgCopyStatement(SqlKeyword copy_, Option<SqlKeyword> binary, IPgCopyTargetOrSource targetOrSource, Sequence<IPgCopyOption> copyOptions, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(copy_, targetOrSource, copyOptions) ? copy_ : null, binary, targetOrSource, copyOptions) { }

    [ExcludeFromCodeCoverage]
    protected PgCopyStatement(ref LocationInfo locationInfo, SqlKeyword copy_, Option<SqlKeyword> binary, IPgCopyTargetOrSource targetOrSource, Sequence<IPgCopyOption> copyOptions)
      : base(ref locationInfo, false)
    {
      var initToken = InitToken; // Ensures class-init runs before Ctor.
      this.Copy_ = copy_;
      this.Binary = binary;
      this.TargetOrSource = targetOrSource;
      this.CopyOptions = copyOptions;
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyStatement(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      var initToken = InitToken; // Ensures class-init runs before Ctor.
    }

    [ExcludeFromCodeCoverage]
    protected internal PgCopyStatement(Sequence<PlainAtom> text)
      : base(text)
    {
      var initToken = InitToken; // Ensures class-init runs before Ctor.
    }

    [ExcludeFromCodeCoverage]
    protected internal PgCopyStatement(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      var initToken = InitToken; // Ensures class-init runs before Ctor.
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyStatement(PlainAtom node)
      : base(node)
    {
      var initToken = InitToken; // Ensures class-init runs before Ctor.
    }
    #endregion

    #region AST

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.CopyStatement; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slots follow field order: 0 Copy_, 1 Binary, 2 TargetOrSource, 3 CopyOptions. The option
      // and sequence fill themselves, and any index outside 0 to 3 throws, matching SlotCount.
      switch (index)
      {
        case 0: return slot.Fill(this.Copy_);
        case 1: return this.Binary.Fill(ref slot);
        case 2: return slot.Fill(this.TargetOrSource);
        case 3: return this.CopyOptions.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }
    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    public static Factory<PgCopyStatement, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgCopyStatement, Builder>
    {
      [ExcludeFromCodeCoverage]
      protected override PgCopyStatement CreateErrorNode(ref LocationInfo location)
      {
        return new PgCopyStatement(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override PgCopyStatement CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgCopyStatement(text);
      }

      [ExcludeFromCodeCoverage]
      public override Builder CreateBuilder(PgCopyStatement node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgCopyStatement>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PgCopyStatement node, SerializerContext ctx)
      {
        // The order Copy_, Binary, TargetOrSource, CopyOptions must match the reads in
        // CreateObject.
        ctx.Write(node.Copy_);
        node.Binary.Serialize(ctx);
        ctx.Write(node.TargetOrSource);
        node.CopyOptions.Serialize(ctx);
      }

      protected override PgCopyStatement CreateObject(SerializerContext ctx)
      {
        // Builds through the filler constructor, so deserialized members are not null-checked.
        return new PgCopyStatement(
          (SqlKeyword)ctx.Read(),
          Option<SqlKeyword>.Read(ctx),
          (IPgCopyTargetOrSource)ctx.Read(),
          Sequence<IPgCopyOption>.Read(ctx),
          0);
      }
    }
    #endregion

    #region Replacers

    [ExcludeFromCodeCoverage]
    public PgCopyStatement Copy(
      bool? binary = null,
      IPgCopyTargetOrSource targetOrSource = null,
      Sequence<IPgCopyOption> copyOptions = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newCopyStatement = PgEmit.Instance.CreateCopyStatement(
        this.Copy_,
        binary.HasValue ? (binary.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Binary : Option.Empty) : this.Binary,
        targetOrSource ?? this.TargetOrSource,
        copyOptions ?? this.CopyOptions
        );

      // Records the result as a tracked copy of this node for the given token source.
      TrackCopy(newCopyStatement, trackerTokenSource);

      return newCopyStatement;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child, including the COPY keyword, goes through the replacer context, so changes
      // below this node produce a rebuilt statement.
      return PgEmit.Instance.CreateCopyStatement(
        ctx.Apply<SqlKeyword>(this.Copy_),
        ctx.Apply(this.Binary),
        ctx.Apply<IPgCopyTargetOrSource>(this.TargetOrSource),
        ctx.Apply(this.CopyOptions)
      );
    }
    #endregion

    /// <summary>
    /// Provides a builder for the PgCopyStatement type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgCopyStatement>
    {
      /// <summary>
      /// Null means BINARY was not requested, and true means it was. The builder has no field for
      /// the COPY keyword itself.
      /// </summary>
      private bool? binary;
      private Member<IPgCopyTargetOrSource> targetOrSource;
      private Sequence<IPgCopyOption> copyOptions;
      /// <summary>
      /// Created on demand from copyOptions. Once it exists, its built result takes precedence over
      /// copyOptions in BuildImpl.
      /// </summary>
      private SequenceBuilder<IPgCopyOption> copyOptionsBuilder;

      #region Constructors

      public Builder(PgCopyStatement origin = null) : base(origin)
      {
        if (origin != null)
        {
          // When the origin has the BINARY keyword the flag becomes true; otherwise it stays null,
          // so Copy keeps the origin's empty option.
          if (origin.Binary.HasValue)
            this.binary = new bool?(origin.Binary.HasValue);
          this.targetOrSource.Value = origin.TargetOrSource;
          this.copyOptions = origin.CopyOptions;
        }
      }
      #endregion //Constructors

      /// <summary>
      /// Gets the type id.
      /// </summary>
      public override int TypeId { get { return PgConstants.CopyStatement; } }

      public bool? Binary
      {
        get { return binary; }
        set
        {
          binary = value;
          SetModified();
        }
      }

      public IPgCopyTargetOrSource TargetOrSource
      {
        get { return targetOrSource.Value; }
        // Null is rejected, so TargetOrSource can only be missing if it was never assigned.
        set { targetOrSource.SetValue(value ?? throw new ArgumentNullException("value", "TargetOrSource value can't be null."), this); }
      }

      public TBuilder GetTargetOrSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : class, IPgCopyTargetOrSource
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<IPgCopyTargetOrSource, TNode, TBuilder>(factory, ref targetOrSource);
      }

      public void SetTargetOrSourceBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : class, IPgCopyTargetOrSource
      {
        targetOrSource.SetBuilder((IAstBuilder<IPgCopyTargetOrSource>)builder, this);
      }

      public MemberProxy<IPgCopyTargetOrSource> GetTargetOrSourceSlot()
      {
        return CreateMemberProxy<Builder, IPgCopyTargetOrSource>(this, new MemberAccessor<IPgCopyTargetOrSource, Builder>(builder => ref builder.targetOrSource));
      }

      public SequenceBuilder<IPgCopyOption> CopyOptionsBuilder
      {
        // The builder starts from the current copyOptions sequence and is kept for later edits.
        get { return copyOptionsBuilder ?? (copyOptionsBuilder = CreateSequenceBuilder<IPgCopyOption>(copyOptions)); }
      }

      public Sequence<IPgCopyOption> CopyOptions
      {
        get { return copyOptions; }
        set
        {
          copyOptions = value;
          SetModified();
          // Dropping the sequence builder makes the newly assigned sequence win. Otherwise
          // BuildImpl would still prefer the stale builder's contents.
          copyOptionsBuilder = null;
        }
      }

      protected override PgCopyStatement BuildImpl()
      {
        if (Origin != null)
        {
          // With an origin, the node is produced through Copy, which keeps the origin's COPY
          // keyword and tracks the result with the builder's token.
          return Origin.Copy(binary, targetOrSource.GetValue(), copyOptionsBuilder?.Build() ?? copyOptions, CopyTrackerToken);
        }

        try
        {
          // Without an origin, PgEmit receives the builder's comments and no COPY keyword. An
          // ArgumentNullException from this call is rethrown as the builder's missing-member
          // exception.
          return PgEmit.Instance.CopyStatement(targetOrSource.GetValue(), binary, copyOptionsBuilder?.Build() ?? copyOptions, Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }

    /// <summary>
    /// Provides services for this type.
    /// </summary>
    public override LanguageServices Services { [ExcludeFromCodeCoverage] get { return PgLanguageServices.Instance; } }
  }
}
