using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast;
using Buffer = Zenletia.Common.AST.PlainAtom[];
using Miberia.RS.Sql.Ast;

/// <summary>
/// ALTER TABLE action node that sets a distribution key column. Alter, Distkey and ColumnName are
/// all required; the constructors that callers use reject null for any of them.
/// </summary>
public class RSAlterDistKey : SqlAlterTableAction, IRSAst
{
    public readonly SqlKeyword Alter;
    public readonly RSKeyword Distkey;
    public readonly SqlName ColumnName;

    #region Constructors
    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal RSAlterDistKey( SqlKeyword alter, RSKeyword distkey, SqlName columnName)
          : this(MemberValidation(alter, distkey, columnName)?alter:default(SqlKeyword), distkey, columnName, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword alter, RSKeyword distkey, SqlName columnName)
    {
        // Members are checked in declaration order, so when several are null the exception names
        // the first one: Alter, then Distkey, then ColumnName.
        string paramName;
        if (alter is null) paramName ="Alter";
        else if (distkey is null) paramName ="Distkey";
        else if (columnName is null) paramName ="ColumnName";
        else return true;
        throw new System.ArgumentNullException(paramName, "RSAlterDistKey must not contain null members.");
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSAlterDistKey( SqlKeyword alter, RSKeyword distkey, SqlName columnName, int __filler)
          : base(0) // text argument is not relevant here
    {
        // Reading InitToken forces the static initializer, which in turn touches
        // RSLanguageServices.InitToken. Module setup therefore runs before the first instance
        // exists, whichever constructor is used.
        _ = RSAlterDistKey.InitToken; // ensure that RSAlterDistKey is initialized before any RSAlterDistKey is created.

        this.Alter = alter;
        this.Distkey = distkey;
        this.ColumnName = columnName;
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal RSAlterDistKey(
          SqlKeyword alter, RSKeyword distkey, SqlName columnName,
          ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(alter, distkey, columnName) ? alter : default, distkey, columnName)
    {
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSAlterDistKey(
        ref LocationInfo locationInfo,
        SqlKeyword alter, RSKeyword distkey, SqlName columnName)
        : base(ref locationInfo, false) // isError == false
    {
        _ = RSAlterDistKey.InitToken; // ensure that RSAlterDistKey is initialized before any RSAlterDistKey is created.

        this.Alter = alter;
        this.Distkey = distkey;
        this.ColumnName = columnName;
    }

    /// <summary>
    /// Constructs an error node with location specified by <paramref name="locationInfo"/>.
    /// </summary>
    /// <param name="locationInfo">The error node location.</param>
    /// <param name="isError">true if error node; otherwise false.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSAlterDistKey(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = RSAlterDistKey.InitToken; // ensure that RSAlterDistKey is initialized before any RSAlterDistKey is created.
    }

    /// <summary>
    /// Constructs an error node with location of <paramref name="text"/>.
    /// </summary>
    /// <param name="text">The resulting error node text.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal RSAlterDistKey(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = RSAlterDistKey.InitToken; // ensure that RSAlterDistKey is initialized before any RSAlterDistKey is created.
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal RSAlterDistKey(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) // error = true
    {
        _ = RSAlterDistKey.InitToken; // ensure that RSAlterDistKey is initialized before any RSAlterDistKey is created.
    }

    /// <summary>
    /// This constructor was generated for convenience only.
    /// Please assign to the public fields directly.
    /// </summary>    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSAlterDistKey(PlainAtom node)
          : base(node)
    {
        _ = RSAlterDistKey.InitToken; // ensure that RSAlterDistKey is initialized before any RSAlterDistKey is created.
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
        return RSConstants.AlterDistKey;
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
      // Slot indexes follow field order: 0 Alter, 1 Distkey, 2 ColumnName. SlotCount must stay
      // equal to the number of cases here.
      switch (index) {
      case 0: return slot.Fill(this.Alter);
      case 1: return slot.Fill(this.Distkey);
      case 2: return slot.Fill(this.ColumnName);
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
        // Must match the number of cases handled in GetSlot.
        return 3;
      }
    }
    #endregion

    #region Copier
    #region NodeFactory
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<RSAlterDistKey, RSAlterDistKey.Builder>
    {
        protected override RSAlterDistKey CreateErrorNode(ref LocationInfo location)
        {
          return new RSAlterDistKey(ref location);
        }

        protected override RSAlterDistKey CreateErrorNode(Sequence<PlainAtom> text)
        {
          return new RSAlterDistKey(text);
        }

        public override RSAlterDistKey.Builder CreateBuilder(RSAlterDistKey node)
        {
          return new RSAlterDistKey.Builder(node);
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<RSAlterDistKey, RSAlterDistKey.Builder> Factory
    {
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get { 
        // The factory is created lazily on first access and the same instance is reused after
        // that.
        return RSAlterDistKey.factory ?? (RSAlterDistKey.factory = new RSAlterDistKey.NodeFactory());
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public RSAlterDistKey Copy(
        SqlName columnName = default(SqlName),
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current column, so Copy() with no arguments reproduces the node.
      // Alter and Distkey are always taken from this node because Copy has no parameters for them.
      SqlName columnName_copy = columnName ?? this.ColumnName;
      RSAlterDistKey result = RSEmit.Instance
                          .CreateAlterDistKey(this.Alter, this.Distkey, columnName_copy);
      // Records result as a copy of this node, using the caller's token source when one is given.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // All three children go through the replacer. A replacement for any of them therefore
      // appears in the rebuilt node, not only a replacement for ColumnName.
      SqlName columnName_copy = ctx.Apply(this.ColumnName);
      return RSEmit.Instance.CreateAlterDistKey(ctx.Apply(this.Alter), ctx.Apply(this.Distkey), columnName_copy);
    }
    #endregion

    #region Serializer
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<RSAlterDistKey>
    {
      public override long Key
      {
          get
          {
            return RSAlterDistKey.uniqueKey;
          }
      }

      protected override void WriteChildren(RSAlterDistKey node, SerializerContext ctx)
      {
        // This write order is the stream format and must match the read order in CreateObject.
        ctx.Write(node.Alter);
        ctx.Write(node.Distkey);
        ctx.Write(node.ColumnName);
      }

      protected override RSAlterDistKey CreateObject(SerializerContext ctx)
      {
        // Children are read in the same order WriteChildren writes them: Alter, Distkey,
        // ColumnName. The protected constructor used here skips MemberValidation, so null values
        // read from the stream are stored as they are.
        return new RSAlterDistKey(
            (SqlKeyword)ctx.Read(),
            (RSKeyword)ctx.Read(),
            (SqlName)ctx.Read(),
            0);
      }
    }
    #endregion

    #region Builder
    /// <summary>
    /// Represents a builder for mutable <see cref="RSAlterDistKey"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSAlterDistKey>
    {
      /// <summary>
      /// Only ColumnName is editable in the builder. A node built without an origin gets Alter and
      /// Distkey from RSEmit.AlterDistKey.
      /// </summary>
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> columnName;

      /// <summary>
      /// Constructs a builder from <paramref name="origin"/>.
      /// </summary>
      /// <param name="origin">The origin node.</param>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public Builder(RSAlterDistKey origin = null)
          : base(origin)
      {
        // With no origin the member stays unset; BuildImpl then fails with a missing-member error
        // unless ColumnName is assigned first.
        if (origin is null) return;
        this.columnName.Value = origin.ColumnName;
      }

      /* TypeId property.*/
      /// <summary>
      ///  Gets the type identifier associated with <see cref="RSAlterDistKey"/> nodes.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public override int TypeId
      {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        get
        {
          return RSConstants.AlterDistKey;
        }
      }

      /* ColumnName property.*/
      /// <summary>
      /// Gets or sets the value of ColumnName member. This property is non-null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlName ColumnName
      {        
        get { return this.columnName.Value; }
        // Null is rejected when assigned, so the missing-member path in BuildImpl is reached only
        // if ColumnName was never set.
        set { this.columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnName value can't be null."), this); }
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
      protected override RSAlterDistKey BuildImpl()
      {
        // With an origin, the build copies it so that Alter, Distkey and the copy tracking come
        // from the origin node. Without one, a new node is emitted together with the collected
        // comments.
        if (this.Origin is not null) {
            return this.Origin.Copy(
               columnName: this.columnName.GetValue(),
               trackerTokenSource: this.CopyTrackerToken
            );
        }
        else try {
           return RSEmit.Instance.AlterDistKey(this.columnName.GetValue(), this.Comments);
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
    public new const string NodeName = "AlterDistKey";

    private static RSAlterDistKey.NodeFactory factory;
    /// <summary>
    /// Serialization key returned by Serializer.Key. Written data is matched to this node type by
    /// this number, so changing it stops existing serialized trees from being read back.
    /// </summary>
    private const long uniqueKey = 639276723832703177;
    #endregion
}
