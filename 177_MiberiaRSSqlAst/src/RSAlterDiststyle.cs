using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast;
using Buffer = Zenletia.Common.AST.PlainAtom[];
using Miberia.RS.Sql.Ast;

/// <summary>
/// ALTER TABLE action node that sets a distribution style. Alter and DistStyleValue are required.
/// Distkey and ColumnName are Option values and may be empty.
/// </summary>
public class RSAlterDiststyle : SqlAlterTableAction, IRSAst
{
    public readonly SqlKeyword Alter;
    public readonly RSDistStyleOption DistStyleValue;
    public readonly Option<RSKeyword> Distkey;
    public readonly Option<SqlName> ColumnName;

    #region Constructors
    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal RSAlterDiststyle( SqlKeyword alter, RSDistStyleOption distStyleValue, Option<RSKeyword> distkey, Option<SqlName> columnName)
          : this(MemberValidation(alter, distStyleValue)?alter:default(SqlKeyword), distStyleValue, distkey, columnName, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword alter, RSDistStyleOption distStyleValue)
    {
        string paramName;
        // Alter is checked first, so when both are null the exception names Alter.
        if (alter is null) paramName ="Alter";
        else if (distStyleValue is null) paramName ="DistStyleValue";
        else return true;
        throw new System.ArgumentNullException(paramName, "RSAlterDiststyle must not contain null members.");
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSAlterDiststyle( SqlKeyword alter, RSDistStyleOption distStyleValue, Option<RSKeyword> distkey, Option<SqlName> columnName, int __filler)
          : base(0) // text argument is not relevant here
    {
        _ = RSAlterDiststyle.InitToken; // ensure that RSAlterDiststyle is initialized before any RSAlterDiststyle is created.

        this.Alter = alter;
        this.DistStyleValue = distStyleValue;
        this.Distkey = distkey;
        this.ColumnName = columnName;
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal RSAlterDiststyle(
          SqlKeyword alter, RSDistStyleOption distStyleValue, Option<RSKeyword> distkey, Option<SqlName> columnName,
          ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(alter, distStyleValue) ? alter : default, distStyleValue, distkey, columnName)
    {
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSAlterDiststyle(
        ref LocationInfo locationInfo,
        SqlKeyword alter, RSDistStyleOption distStyleValue, Option<RSKeyword> distkey, Option<SqlName> columnName)
        : base(ref locationInfo, false) // isError == false
    {
        _ = RSAlterDiststyle.InitToken; // ensure that RSAlterDiststyle is initialized before any RSAlterDiststyle is created.

        this.Alter = alter;
        this.DistStyleValue = distStyleValue;
        this.Distkey = distkey;
        this.ColumnName = columnName;
    }

    /// <summary>
    /// Constructs an error node with location specified by <paramref name="locationInfo"/>.
    /// </summary>
    /// <param name="locationInfo">The error node location.</param>
    /// <param name="isError">true if error node; otherwise false.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSAlterDiststyle(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = RSAlterDiststyle.InitToken; // ensure that RSAlterDiststyle is initialized before any RSAlterDiststyle is created.
    }

    /// <summary>
    /// Constructs an error node with location of <paramref name="text"/>.
    /// </summary>
    /// <param name="text">The resulting error node text.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal RSAlterDiststyle(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = RSAlterDiststyle.InitToken; // ensure that RSAlterDiststyle is initialized before any RSAlterDiststyle is created.
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal RSAlterDiststyle(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) // error = true
    {
        _ = RSAlterDiststyle.InitToken; // ensure that RSAlterDiststyle is initialized before any RSAlterDiststyle is created.
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSAlterDiststyle(PlainAtom node)
          : base(node)
    {
        _ = RSAlterDiststyle.InitToken; // ensure that RSAlterDiststyle is initialized before any RSAlterDiststyle is created.
    }
    #endregion

    #region IAst.Impl
    /// <summary>
    /// Gets a unique number that identifies this node within <see cref="Miberia.AnsiSql.AST"/> language.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return RSConstants.AlterDiststyle;
      }
    }

    /// <summary>
    /// Gets the slot at specified <paramref name="index"/>.
    /// </summary>
    /// <param name="index">The index to query.</param>
    /// <param name="slot">A <see cref="Zenletia.Common.AST.Slot"/> to be filled with index information.</param>
    /// <returns><see cref="Zenletia.Common.AST.Slot.Empty"/> on error; otherwise an alternative index depending on <paramref name="slot"/> being filled.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slots 2 and 3 are filled through the Option, so an empty Distkey or ColumnName fills the
      // slot differently from a present child. SlotCount must stay at 4.
      switch (index) {
      case 0: return slot.Fill(this.Alter);
      case 1: return slot.Fill(this.DistStyleValue);
      case 2: return this.Distkey.Fill(ref slot);
      case 3: return this.ColumnName.Fill(ref slot);
      default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Gets the number of slots in this node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get
      {
        // Equals the four cases in GetSlot, empty Options included.
        return 4;
      }
    }
    #endregion

    #region Copier
    #region NodeFactory
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<RSAlterDiststyle, RSAlterDiststyle.Builder>
    {
        protected override RSAlterDiststyle CreateErrorNode(ref LocationInfo location)
        {
          return new RSAlterDiststyle(ref location);
        }

        protected override RSAlterDiststyle CreateErrorNode(Sequence<PlainAtom> text)
        {
          return new RSAlterDiststyle(text);
        }

        public override RSAlterDiststyle.Builder CreateBuilder(RSAlterDiststyle node)
        {
          return new RSAlterDiststyle.Builder(node);
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<RSAlterDiststyle, RSAlterDiststyle.Builder> Factory
    {
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get { 
        return RSAlterDiststyle.factory ?? (RSAlterDiststyle.factory = new RSAlterDiststyle.NodeFactory());
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public RSAlterDiststyle Copy(
        RSDistStyleOption distStyleValue = default(RSDistStyleOption),
        bool? distkey = default(bool?),
        Option<SqlName>? columnName = default(Option<SqlName>?),
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
      RSDistStyleOption distStyleValue_copy = distStyleValue ?? this.DistStyleValue;
      // The bool? controls Distkey. null keeps this node's value, true inserts the Distkey
      // keyword, and false removes it. For example, Copy(distkey: false) drops the keyword even if
      // the origin had one.
      Option<RSKeyword> distkey_copy = distkey.HasValue ? ( distkey.Value ? (Option<RSKeyword>)(RSKeyword)Keyword.Distkey : Option.Empty ) : this.Distkey;
      // The outer nullable means "keep the current value". To clear the column, pass an explicit
      // empty Option rather than null.
      Option<SqlName> columnName_copy = columnName ?? this.ColumnName;
      RSAlterDiststyle result = RSEmit.Instance
                          .CreateAlterDiststyle(this.Alter, distStyleValue_copy, distkey_copy, columnName_copy);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child, the Options included, goes through the replacer before the node is
      // re-emitted.
      RSDistStyleOption distStyleValue_copy = ctx.Apply(this.DistStyleValue);
      Option<SqlName> columnName_copy = ctx.Apply(this.ColumnName);
      return RSEmit.Instance.CreateAlterDiststyle(ctx.Apply(this.Alter), distStyleValue_copy, ctx.Apply(this.Distkey), columnName_copy);
    }
    #endregion

    #region Serializer
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<RSAlterDiststyle>
    {
      public override long Key
      {
          get
          {
            return RSAlterDiststyle.uniqueKey;
          }
      }

      protected override void WriteChildren(RSAlterDiststyle node, SerializerContext ctx)
      {
        ctx.Write(node.Alter);
        ctx.Write(node.DistStyleValue);
        // Option members serialize themselves, which lets an empty value round-trip. The order
        // Alter, DistStyleValue, Distkey, ColumnName must match CreateObject.
        node.Distkey.Serialize(ctx);
        node.ColumnName.Serialize(ctx);
      }

      protected override RSAlterDiststyle CreateObject(SerializerContext ctx)
      {
        // Reads in the order WriteChildren writes. This constructor bypasses MemberValidation, so
        // required members coming from the stream are not checked for null.
        return new RSAlterDiststyle(
            (SqlKeyword)ctx.Read(),
            (RSDistStyleOption)ctx.Read(),
            Option<RSKeyword>.Read(ctx),
            Option<SqlName>.Read(ctx),
            0);
      }
    }
    #endregion

    #region Builder
    /// <summary>
    /// Represents a builder for mutable <see cref="RSAlterDiststyle"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSAlterDiststyle>
    {
      private BaseBuilder.Member<RSDistStyleOption> distStyleValue;
      /// <summary>
      /// Builder presence flag for Distkey. null and false both lead to no keyword only on a fresh
      /// build; with an origin, null keeps the origin's value while false removes it.
      /// </summary>
      private bool? distkey;
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> columnName;

      /// <summary>
      /// Constructs a builder from <paramref name="origin"/>.
      /// </summary>
      /// <param name="origin">The origin node.</param>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public Builder(RSAlterDiststyle origin = null)
          : base(origin)
      {
        if (origin is null) return;
        this.distStyleValue.Value = origin.DistStyleValue;
        // When the origin has a Distkey this stores true, otherwise the flag stays null. After
        // construction it is therefore never false.
        if (origin.Distkey.HasValue) this.distkey = origin.Distkey.HasValue;
        // An empty origin ColumnName leaves the member unset. BuildImpl then passes null, for
        // which the emitter decides the result.
        if (origin.ColumnName.HasValue) this.columnName.Value = origin.ColumnName.Value;
      }

      /* TypeId property.*/
      /// <summary>
      ///  Gets the type identifier associated with <see cref="RSAlterDiststyle"/> nodes.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public override int TypeId
      {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        get
        {
          return RSConstants.AlterDiststyle;
        }
      }

      /* DistStyleValue property.*/
      /// <summary>
      /// Gets or sets the value of DistStyleValue member. This property is non-null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public RSDistStyleOption DistStyleValue
      {        
        get { return this.distStyleValue.Value; }
        set { this.distStyleValue.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DistStyleValue value can't be null."), this); }
      }

      /// <summary>
      /// Gets the builder of child DistStyleValue value specialized with node <typeparamref name="TNode"/>
      /// </summary>
      /// <typeparam name="TNode">The type implementing interface <see cref="RSDistStyleOption"/>.</typeparam>
      /// <typeparam name="TBuilder">The type of the builder, which must derive from <see cref="Zenletia.Common.AST.BaseBuilder"/> and implement interface <see cref="Zenletia.Common.AST.IAstBuilder{TNode}"/>.</typeparam>
      /// <param name="factory">The builder factory.</param>
      /// <returns>A builder that is an instance of the given builder type <typeparamref name="TBuilder"/>.</returns>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TBuilder GetDistStyleValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : RSDistStyleOption
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder<RSDistStyleOption, TNode, TBuilder>(factory, ref this.distStyleValue);
      }

      /// <summary>
      /// Sets a builder <paramref name="builder"/> as the DistStyleValue property in this builder.
      /// </summary>
      /// <param name="builder">The builder being assigned to the DistStyleValue property.</param>
      /// <typeparam name="TNode">The type implementing interface <see cref="RSDistStyleOption"/>.</typeparam>

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public void SetDistStyleValueBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : RSDistStyleOption
      {
        this.distStyleValue.SetBuilder(builder, this);
      }

      /// <summary>
      /// Gets a member proxy for DistStyleValue value.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public MemberProxy<RSDistStyleOption> GetDistStyleValueSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, RSDistStyleOption>(this, builder => ref builder.distStyleValue);
      }

      /* Distkey property.*/
      /// <summary>
      /// The flag that indicates the presence of a child node represented by Distkey property.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public bool? Distkey
      {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        get
        {
          return this.distkey;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        set
        {
          this.distkey = value;
          // The flag is a plain field, not a Member, so the change has to be marked as modified by
          // hand.
          this.SetModified();
        }
      }

      /* ColumnName property.*/
      /// <summary>
      /// Gets or sets the value of the optional ColumnName member.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlName ColumnName
      {        
        get { return this.columnName.Value; }
        // Null is accepted here because ColumnName is optional, unlike DistStyleValue.
        set { this.columnName.SetValue(value, this); }
      }

      /// <summary>
      /// Gets the builder of child ColumnName value specialized with node <typeparamref name="TNode"/>
      /// </summary>
      /// <typeparam name="TNode">The type implementing interface <see cref="Miberia.AnsiSql.AST.SqlName"/>.</typeparam>
      /// <typeparam name="TBuilder">The type of the builder, which must derive from <see cref="Zenletia.Common.AST.BaseBuilder"/> and implement interface <see cref="Zenletia.Common.AST.IAstBuilder{TNode}"/>.</typeparam>
      /// <param name="factory">The builder factory.</param>
      /// <returns>A builder that is an instance of the given builder type <typeparamref name="TBuilder"/>.</returns>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlName
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.columnName);
      }

      /// <summary>
      /// Sets a builder <paramref name="builder"/> as the ColumnName property in this builder.
      /// </summary>
      /// <param name="builder">The builder being assigned to the ColumnName property.</param>
      /// <typeparam name="TNode">The type implementing interface <see cref="Miberia.AnsiSql.AST.SqlName"/>.</typeparam>

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlName
      {
        this.columnName.SetBuilder(builder, this);
      }

      /// <summary>
      /// Gets a member proxy for ColumnName value.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumnNameSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.columnName);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override RSAlterDiststyle BuildImpl()
      {
        // A child builder set for ColumnName takes precedence over the stored value. Its built
        // node is wrapped with Option.New before being handed to Copy.
        if (this.Origin is not null) {
            return this.Origin.Copy(
               distStyleValue: this.distStyleValue.GetValue(),
               distkey: this.distkey,
               columnName: Option.New(this.columnName.Builder?.Build() ?? this.columnName.Value),
               trackerTokenSource: this.CopyTrackerToken
            );
        }
        else try {
           // On a fresh build the emitter receives the raw bool? and a possibly null column. A
           // null DistStyleValue surfaces as the missing-member exception below.
           return RSEmit.Instance.AlterDiststyle(this.distStyleValue.GetValue(), this.distkey, this.columnName.Builder?.Build() ?? this.columnName.Value, this.Comments);
        }
        // rethrow if null member (in this case an optional member is missing)
        catch (System.ArgumentNullException argumentNullException) {
          throw this.GetMissingMemberException(argumentNullException);
        }
      }
    }
    #endregion
    #endregion

    #region LanguageServices
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get
      {
        return RSLanguageServices.Instance;
      }
    }
    #endregion

    #region Static Members

    static readonly Nil InitToken = RSLanguageServices.InitToken; // Ensure module initialization.

    /// <summary>
    /// The element name when serialized as XML.
    /// </summary>
    public new const string NodeName = "AlterDiststyle";

    private static RSAlterDiststyle.NodeFactory factory;
    /// <summary>
    /// Serialization key returned by Serializer.Key. Changing it stops data that has already been
    /// written from being matched to this node type.
    /// </summary>
    private const long uniqueKey = 639276723832705754;
    #endregion
}
