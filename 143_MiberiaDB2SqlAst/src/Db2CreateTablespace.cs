/*
 * Defines the syntax tree node for a DB2 CREATE TABLESPACE statement. It holds the CREATE keyword,
 * an optional mode, the TABLESPACE keyword, the tablespace name and a sequence of body options,
 * and reports itself as a Tablespace element named by that name. The internal constructors
 * null-check every required member and then hand off to protected constructors that only store the
 * fields. Slots, Copy, Replace and the Serializer all use the same member order: Create, Mode,
 * Tablespace, TablespaceName, TablespaceOption. The nested Builder edits the mode, name and
 * options, and BuildImpl either copies the origin node or emits a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
  #region Grammar Definition
  #pragma warning disable 1591
  /// <remarks/>
  /// <grammar>
  /// CreateTablespace: CREATE CreateTablespaceMode?
  /// \t\t\tTABLESPACE TablespaceName TablespaceOption SEMIC
  /// </grammar>
  #pragma warning restore 1591
  #endregion
  /// <summary>
  /// Represents the normalized form of the corresponding non-terminal.
  /// </summary>
  #region Implementation
  public class Db2CreateTablespace : Miberia.AnsiSql.AST.SqlDataDefinitionLanguage, IDb2Ast
  {
    /// <summary>The name of Db2CreateTablespace in the Parse Tree</summary>
    public const string NodeName = "CreateTablespace";

    /// <summary>
    /// Forces the initialization 
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
    /// <summary>
    /// The Serializer returns this constant as its Key, so it must not change or clash with another
    /// node's key.
    /// </summary>
    private const long uniqueKey = 639276723740766581L;
    #region Grammar Elements
    /// <summary>Contains Create.</summary>
    public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
    /// <summary>Contains Mode.</summary>
    public readonly Option<Db2CreateTablespaceMode> Mode;
    /// <summary>Contains Tablespace.</summary>
    public readonly Miberia.AnsiSql.AST.SqlKeyword Tablespace;
    /// <summary>Contains TablespaceName.</summary>
    public readonly Miberia.AnsiSql.AST.SqlName TablespaceName;
    /// <summary>Contains TablespaceOption.</summary>
    public readonly Sequence<Db2TablespaceBodyOption> TablespaceOption;
    #endregion
    /// <summary>
    /// Returns the value of the Name slot, which acts as its identifier. 
    /// </summary>
    public Miberia.AnsiSql.AST.ISqlName GetName()
    {
      {
        // The name member is the node's identifier, so lookups by name see the TablespaceName
        // given at construction.
        return this.TablespaceName;
      }
    }
    /// <summary>
    /// Returns the kind of element this node represents. 
    /// </summary>
    public Miberia.AnsiSql.AST.ElementKind GetElementKind()
    {
      {
        return ElementKind.Tablespace;
      }
    }

    #region Constructors
    /// <exception cref="ArgumentNullException">
    /// A node or token that is a mandatory member in the grammar is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    internal Db2CreateTablespace(
      Miberia.AnsiSql.AST.SqlKeyword create, Option<Db2CreateTablespaceMode> mode, 
      Miberia.AnsiSql.AST.SqlKeyword tablespace, Miberia.AnsiSql.AST.SqlName tablespaceName, 
      Sequence<Db2TablespaceBodyOption> tablespaceOption
      )
      : this(MemberValidation(create, tablespace, tablespaceName, tablespaceOption) ? 
              create : null,
             mode, 
             tablespace, 
             tablespaceName, 
             tablespaceOption,
             0
             )
    {}

    /// <exception cref="ArgumentNullException">
    /// A node or token that is a mandatory member in the grammar is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    private static bool MemberValidation(
        Miberia.AnsiSql.AST.SqlKeyword? create,
        Miberia.AnsiSql.AST.SqlKeyword? tablespace, 
        Miberia.AnsiSql.AST.SqlName? tablespaceName, 
        Sequence<Db2TablespaceBodyOption>? tablespaceOption
        )
    {
      // The checks run in member order and report only the first null; for example, if both
      // tablespace and tablespaceName are null, the exception names "Tablespace". Mode is not
      // checked, matching its optional marker in the grammar. The internal constructors call this
      // inside their chained argument, so the exception is raised before any field is assigned.
      var argumentError = 
        create is null ? "Create" :
        tablespace is null ? "Tablespace" :
        tablespaceName is null ? "TablespaceName" :
        tablespaceOption is null ? "TablespaceOption" :
      null;
      if (argumentError is not null)
        throw new ArgumentNullException(argumentError, "Db2CreateTablespace must not contain null members.");
      // Always true when reached, so the calling ternary always forwards create and never passes
      // null.
      return true;
    }

    /// <summary>Factory constructor.</summary>
    /// <param name="create">Grammar element <c>Create</c> for this node.</param>
    /// <param name="mode">Grammar element <c>Mode</c> for this node.</param>
    /// <param name="tablespace">Grammar element <c>Tablespace</c> for this node.</param>
    /// <param name="tablespaceName">Grammar element <c>TablespaceName</c> for this node.</param>
    /// <param name="tablespaceOption">Grammar element <c>TablespaceOption</c> for this node.</param>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected Db2CreateTablespace(
      Miberia.AnsiSql.AST.SqlKeyword create, Option<Db2CreateTablespaceMode> mode, 
      Miberia.AnsiSql.AST.SqlKeyword tablespace, Miberia.AnsiSql.AST.SqlName tablespaceName, 
      Sequence<Db2TablespaceBodyOption> tablespaceOption, int __filler
      )
      : base(0)
    {
      // Reading the static field makes sure the class's static initializer has run, and with it
      // the read of Db2LanguageServices.InitToken, before the node is used.
      _ = InitToken;
      // This constructor does no null checks of its own; callers such as the serializer's
      // CreateObject reach it directly.
      Create = create; Mode = mode; Tablespace = tablespace; TablespaceName = tablespaceName; TablespaceOption = tablespaceOption;
    }

    /// <exception cref="ArgumentNullException">
    /// A node or token that is a mandatory member in the grammar is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    internal Db2CreateTablespace(
      Miberia.AnsiSql.AST.SqlKeyword create, Option<Db2CreateTablespaceMode> mode, 
      Miberia.AnsiSql.AST.SqlKeyword tablespace, Miberia.AnsiSql.AST.SqlName tablespaceName, 
      Sequence<Db2TablespaceBodyOption> tablespaceOption, ref LocationInfo locationInfo
      )
      : this(ref locationInfo, 
             MemberValidation(create, tablespace, tablespaceName, tablespaceOption) ? 
              create : null,
             mode, 
             tablespace, 
             tablespaceName, 
             tablespaceOption
             )
    {}

    /// <summary>Node constructor.</summary>
    /// <param name="locationInfo">Node location information.</param>
    /// <param name="create">Grammar element <c>Create</c> for this node.</param>
    /// <param name="mode">Grammar element <c>Mode</c> for this node.</param>
    /// <param name="tablespace">Grammar element <c>Tablespace</c> for this node.</param>
    /// <param name="tablespaceName">Grammar element <c>TablespaceName</c> for this node.</param>
    /// <param name="tablespaceOption">Grammar element <c>TablespaceOption</c> for this node.</param>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected Db2CreateTablespace(
      ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, 
      Option<Db2CreateTablespaceMode> mode, Miberia.AnsiSql.AST.SqlKeyword tablespace, 
      Miberia.AnsiSql.AST.SqlName tablespaceName, Sequence<Db2TablespaceBodyOption> tablespaceOption
      )
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      // Same assignment as the factory constructor, but the base receives the location info and a
      // non-error flag.
      Create = create; Mode = mode; Tablespace = tablespace; TablespaceName = tablespaceName; TablespaceOption = tablespaceOption;
    }

    /// <summary>Error constructor.</summary>
    /// <param name="locationInfo">Node location information.</param>
    /// <param name="isError">Ignored.</param>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected Db2CreateTablespace(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    { _ = InitToken; }

    /// <summary>Empty tree constructor.</summary>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected internal Db2CreateTablespace(Sequence<PlainAtom> text)
      : base(text)
    { _ = InitToken; }

    /// <summary>Constructor used by TreeCutter.</summary>
    /// <param name="locationInfo">Node location information.</param>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected internal Db2CreateTablespace(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    { _ = InitToken; }

    /// <summary>Uninitialized constructor.</summary>
    /// <param name="node">Mostly defunct.</param>
    /// <remarks>This is protected because it should only be called by the parser.</remarks>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected Db2CreateTablespace(PlainAtom node)
      : base(node)
    { _ = InitToken; }
    #endregion
    #region Callbacks
    #pragma warning disable 1591
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.CreateTablespace; } }

    /// <exception cref="ArgumentException">
    /// <paramref name="index"/> does not lie in the interval <c>[0, <see cref="SlotCount"/>)</c>
    /// </exception>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes follow the grammar order, and SlotCount must stay equal to the number of
      // cases below.
      switch (index)
      {
        case 0: 
          return slot.Fill(this.Create);
        case 1: 
          // Mode is optional, so the Option fills the slot itself rather than passing a node to
          // slot.Fill.
          return Mode.Fill(ref slot);
        case 2: 
          return slot.Fill(this.Tablespace);
        case 3: 
          return slot.Fill(this.TablespaceName);
        case 4: 
          // The option sequence fills the slot through its own Fill, like Mode.
          return TablespaceOption.Fill(ref slot);
        default:
          // Any index outside 0 to 4, including negative ones, ends up here.
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2CreateTablespace, Db2CreateTablespace.Builder>
    {
      [return: NotNull]
      [ExcludeFromCodeCoverage]
      [DebuggerStepThrough]
      protected override Db2CreateTablespace CreateErrorNode(ref LocationInfo location)
      {
        // Builds an error node through the TreeCutter constructor, which passes true as the base
        // error flag.
        return new Db2CreateTablespace(ref location);
      }

      [return: NotNull]
      [ExcludeFromCodeCoverage]
      [DebuggerStepThrough]
      protected override Db2CreateTablespace CreateErrorNode(Sequence<PlainAtom> text)
      {
        // Builds an error node from raw atoms when no structured members exist.
        return new Db2CreateTablespace(text);
      }

      [return: NotNull]
      [ExcludeFromCodeCoverage]
      [DebuggerStepThrough]
      public override Db2CreateTablespace.Builder CreateBuilder(Db2CreateTablespace node)
      {
        // Seeds the new Builder with this node as origin, so its members start from the node's
        // values.
        return new Db2CreateTablespace.Builder(node);
      }
    }

    [return: NotNull]
    [ExcludeFromCodeCoverage]
    public static Factory<Db2CreateTablespace, Db2CreateTablespace.Builder> Factory
    {
      get
      {
        // The factory is created on first access and then reused from the static field.
        return Db2CreateTablespace.factory ?? (Db2CreateTablespace.factory = new NodeFactory());
      }
    }
    private static Db2CreateTablespace.NodeFactory? factory;

    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    public Db2CreateTablespace Copy(
      Option<Db2CreateTablespaceMode>? mode = default,
      Miberia.AnsiSql.AST.SqlName? tablespaceName = null,
      Sequence<Db2TablespaceBodyOption>? tablespaceOption = null,
      ICopyTrackerTokenSource? trackerTokenSource = null
      )
    {
      // Create and Tablespace are always taken from this node; only mode, name and options can be
      // replaced. Mode is a nullable wrapper, so leaving it out (null) keeps this.Mode, while
      // passing any Option, even an empty one, replaces it.
      var copy = Db2Emit.Instance.CreateCreateTablespace(
        this.Create,
        mode.HasValue ? mode.Value : this.Mode,
        this.Tablespace,
        tablespaceName ?? this.TablespaceName,
        tablespaceOption ?? this.TablespaceOption
        );
      // The copy is registered with the tracker token source before it is returned.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through ctx.Apply in slot order, and a new node is emitted from the
      // results.
      return Db2Emit.Instance.CreateCreateTablespace(
        ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Create),
        ctx.Apply<Db2CreateTablespaceMode>(this.Mode),
        ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Tablespace),
        ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.TablespaceName),
        ctx.Apply<Db2TablespaceBodyOption>(this.TablespaceOption)
        );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

    /// <summary>
    /// The MEF export lets composition find this serializer as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2CreateTablespace>
    {
      public override long Key { get { return uniqueKey; } }

      [DebuggerStepThrough]
      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(Db2CreateTablespace node, SerializerContext ctx)
      {
        // The write order here must match the read order in CreateObject exactly; reordering
        // either one corrupts deserialization.
        ctx.Write(node.Create);
        node.Mode.Serialize(ctx);
        ctx.Write(node.Tablespace); ctx.Write(node.TablespaceName);
        node.TablespaceOption.Serialize(ctx);
      }

      [return: NotNull]
      [ExcludeFromCodeCoverage]
      [DebuggerStepThrough]
      protected override Db2CreateTablespace CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor (0), so members read from the stream are stored without the
        // null checks in MemberValidation.
        return new Db2CreateTablespace(
            (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
            Option<Db2CreateTablespaceMode>.Read(ctx),
            (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
            (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
            Sequence<Db2TablespaceBodyOption>.Read(ctx),
            0
          );
      }
    }
    #pragma warning restore 1591
    #endregion
    #region Builder
    [ExcludeFromCodeCoverage]
 #pragma warning disable 1591
    public class Builder : CompoundBuilder<Db2CreateTablespace>
 #pragma warning restore 1591
    {
      #region Members
      /// <summary>
      /// Member holders keep either a plain value or a child builder for mode and name.
      /// </summary>
      private BaseBuilder.Member<Db2CreateTablespaceMode> mode;
      private  BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> tablespaceName;
      /// <summary>
      /// The options are kept as a sequence, and a builder for them is created lazily only when
      /// asked for.
      /// </summary>
      private Sequence<Db2TablespaceBodyOption> tablespaceOption;
      private SequenceBuilder<Db2TablespaceBodyOption>? tablespaceOptionBuilder;
      #endregion
      #region Constructors
      [DebuggerStepThrough][ExcludeFromCodeCoverage]
      public Builder(Db2CreateTablespace? origin = null) : base(origin)
      {
        if (origin is not null)
      {
        // Mode is copied only when the origin has one, so an origin without a mode leaves this
        // member empty.
        if (origin.Mode.HasValue == true) this.mode.Value = origin.Mode.Value;
        this.tablespaceName.Value = origin.TablespaceName;
        this.tablespaceOption = origin.TablespaceOption;
      }
      }
      #endregion
      #region Public members
      [ExcludeFromCodeCoverage]
      public override int TypeId { get { return Db2Constants.CreateTablespace; } }
      [ExcludeFromCodeCoverage]
      public Db2CreateTablespaceMode Mode
      {
        get 
        { 
          return this.mode.Value; 
        }
        set 
        { 
          // Unlike TablespaceName, the Mode setter does not reject null before SetValue.
          this.mode.SetValue(value, this);
        }
      }
      [DebuggerStepThrough][ExcludeFromCodeCoverage]
      [return: NotNull]
      public TBuilder GetModeBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode: Db2CreateTablespaceMode
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        // Returns the child builder for mode, held in the mode member by reference.
        return GetBuilder<Db2CreateTablespaceMode, TNode, TBuilder>(factory, ref this.mode);
      }
      [DebuggerStepThrough][ExcludeFromCodeCoverage]
      public void SetModeBuilder<TNode>(
        IAstBuilder<TNode> builder)
        where TNode: Db2CreateTablespaceMode
      {
        // Attaches an external builder as the mode source; BuildImpl then prefers it over the
        // stored value.
        this.mode.SetBuilder(builder, this);
      }

      [ExcludeFromCodeCoverage]
      [DebuggerStepThrough]
      public MemberProxy<Db2CreateTablespaceMode> GetModeSlot()
      {
        // The lambda returns the field by reference, so the proxy reads and writes the builder's
        // own member and not a copy.
        return Builder.CreateMemberProxy<Db2CreateTablespace.Builder, Db2CreateTablespaceMode>(this, (Db2CreateTablespace.Builder builder) => ref builder.mode);
      }
      [ExcludeFromCodeCoverage]
      public Miberia.AnsiSql.AST.SqlName TablespaceName
      {
        get 
        { 
          return this.tablespaceName.Value; 
        } 
        set 
        { 
          // Null is rejected here because TablespaceName is required by the node.
          if (value is null)
            throw new ArgumentNullException("value", "TablespaceName value can't be null.");
          this.tablespaceName.SetValue(value, this);
        }
      }
      [DebuggerStepThrough][ExcludeFromCodeCoverage]
      [return: NotNull]
      public TBuilder GetTablespaceNameBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode: Miberia.AnsiSql.AST.SqlName
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        // Returns the child builder for the name, held in the tablespaceName member by reference.
        return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.tablespaceName);
      }
      [DebuggerStepThrough][ExcludeFromCodeCoverage]
      public void SetTablespaceNameBuilder<TNode>(
        IAstBuilder<TNode> builder)
        where TNode: Miberia.AnsiSql.AST.SqlName
      {
        this.tablespaceName.SetBuilder(builder, this);
      }

      [ExcludeFromCodeCoverage]
      [DebuggerStepThrough]
      public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTablespaceNameSlot()
      {
        return Builder.CreateMemberProxy<Db2CreateTablespace.Builder, Miberia.AnsiSql.AST.SqlName>(this, (Db2CreateTablespace.Builder builder) => ref builder.tablespaceName);
      }
      [ExcludeFromCodeCoverage]
      [return: NotNull]
      public SequenceBuilder<Db2TablespaceBodyOption> TablespaceOptionBuilder
      {
        get
        {
          // The builder is created from the options current at first access; later edits go to it
          // until TablespaceOption is set again.
          return tablespaceOptionBuilder
                  ?? (tablespaceOptionBuilder 
                      = CreateSequenceBuilder<Db2TablespaceBodyOption>(tablespaceOption));
        }
      }
      [ExcludeFromCodeCoverage]
      [return: NotNull]
      public Sequence<Db2TablespaceBodyOption> TablespaceOption
      {
        get { return tablespaceOption; }
        set 
        { 
          tablespaceOption = value;
          // Marks the builder modified so the change is carried into the built node.
          SetModified();
          // Dropping the sequence builder makes BuildImpl use the value just assigned instead of
          // stale builder contents.
          tablespaceOptionBuilder = null;
        }
      }
      #endregion
      #region Build/Clone support
      [DebuggerStepThrough][ExcludeFromCodeCoverage]
      protected override Db2CreateTablespace BuildImpl()
      {
        // With an origin, the node is built through Copy, which keeps the origin's keywords; a
        // mode builder's result takes precedence over the stored mode value.
        if (Origin is not null)
          return Origin.Copy(
            Option.New(mode.Builder?.Build() ?? mode.Value),
            this.tablespaceName.GetValue(),
            tablespaceOptionBuilder is null ? this.tablespaceOption : tablespaceOptionBuilder?.Build(),
            CopyTrackerToken
            );
        try
        {
          // Without an origin, a new node is emitted from the name, mode, options and the
          // builder's comments; the keywords are not passed here.
          return Db2Emit.Instance.CreateTablespace(
            this.tablespaceName.GetValue(),
            mode.Builder?.Build() ?? mode.Value,
            tablespaceOptionBuilder is null ? this.tablespaceOption : tablespaceOptionBuilder?.Build(),
            this.Comments
            );
        }
        catch (ArgumentNullException originalException)
        {
          // A null argument while emitting, such as an unset tablespace name, is turned into the
          // builder's missing-member exception.
          throw GetMissingMemberException(originalException);
        }
      }
      #endregion
    }
    #pragma warning restore 1591 
    #endregion
  }
  #endregion
}
