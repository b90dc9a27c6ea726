using System;
using System.Collections.Immutable;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
  public partial class PgAlterTableStatement : SqlAlterTableStatement, IPgAst
  {
    /// <summary>
    /// These attributes place the Postgres-only members relative to the inherited members when the
    /// node is laid out.
    /// </summary>
    [AfterAttribute("Table")]
    public readonly Option<SqlIfNotExists> IfExists;
    [AfterAttribute("TableName")]
    public readonly Option<SqlPunctuator> Pointer;
    [AfterAttribute("IfExists")]
    public readonly Option<SqlKeyword> Only;
    public const string NodeName = "AlterTableStatement";
    /// <summary>
    /// The static constructor copies PgLanguageServices.InitToken, so PgLanguageServices is set up
    /// before any node of this type exists.
    /// </summary>
    private static readonly Nil InitToken;
    static PgAlterTableStatement()
    {
      InitToken = PgLanguageServices.InitToken;
    }

    /// <summary>
    /// The null check runs inside the argument list of the chained constructor, so it throws before
    /// the base constructor runs. MemberValidation returns true or throws, so the conditional
    /// always passes alter on.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgAlterTableStatement(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<SqlPunctuator> pointer, Sequence<SqlAlterTableAction> alterTableAction) : this( MemberValidation(alter, table, tableName, alterTableAction)? alter: default(SqlKeyword), table, ifExists, only, tableName, pointer, alterTableAction, default(int))
    {
    }

    /// <summary>
    /// Reports only the first null member, checked in the order Alter, Table, TableName,
    /// AlterTableAction. The optional parts are Option values and are not checked here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword alter, SqlKeyword table, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction> alterTableAction)
    {
      var badMember = alter is null? "Alter": table is null? "Table": tableName is null? "TableName": alterTableAction is null? "AlterTableAction": null;
      if(badMember!=null) throw new ArgumentNullException(badMember, "PgAlterTableStatement must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int parameter keeps this overload apart from the validating one with the same
    /// members. Callers that already hold valid members, such as the serializer, come in here and
    /// skip MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgAlterTableStatement(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<SqlPunctuator> pointer, Sequence<SqlAlterTableAction> alterTableAction, int __filler) : base(alter, table, tableName, alterTableAction, default(int))
    {
      // Reading InitToken in every constructor ties each instance to the static initialization
      // above.
      _ = InitToken;

      this.IfExists = ifExists;
      this.Only = only;
      this.Pointer = pointer;
    }

    /// <summary>
    /// This overload validates the members the same way, then passes the location on to the
    /// protected constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgAlterTableStatement(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<SqlPunctuator> pointer, Sequence<SqlAlterTableAction> alterTableAction, ref LocationInfo locationInfo) : this( ref locationInfo, MemberValidation(alter, table, tableName, alterTableAction)? alter: default(SqlKeyword), table, ifExists, only, tableName, pointer, alterTableAction)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgAlterTableStatement(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<SqlPunctuator> pointer, Sequence<SqlAlterTableAction> alterTableAction) : base( ref locationInfo, alter, table, tableName, alterTableAction)
    {
      _ = InitToken;

      this.IfExists = ifExists;
      this.Only = only;
      this.Pointer = pointer;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgAlterTableStatement(ref LocationInfo locationInfo, bool isError) : base( ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgAlterTableStatement(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Marks the node as an error node at the given location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgAlterTableStatement(ref LocationInfo locationInfo) : base( ref locationInfo, true)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgAlterTableStatement(PlainAtom node): base(node)
    {
      _ = InitToken;

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return PgConstants.AlterTableStatement;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order follows the source order ALTER TABLE [IF EXISTS] [ONLY] name [pointer] actions.
      // It must stay in step with SlotCount and with the serializer.
      switch(index)
      {
        case 0: return slot.Fill(this.Alter);
        case 1: return slot.Fill(this.Table);
        case 2: return this.IfExists.Fill(ref slot);
        case 3: return this.Only.Fill(ref slot);
        case 4: return this.TableName.Fill(ref slot);
        case 5: return this.Pointer.Fill(ref slot);
        case 6: return this.AlterTableAction.Fill(ref slot);
      default: throw new System.ArgumentException($"Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Must equal the number of cases in GetSlot.
        return 7;
      }
    }

    /// <summary>
    /// The factory is created on first use. Two first calls made at the same time may each create
    /// one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<PgAlterTableStatement, Builder> Factory { get { return factory ?? ( factory = new NodeFactory()); } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgAlterTableStatement Copy(Option<SqlIfNotExists>? ifExists=null, bool? only=null, Sequence<SqlName, SqlComma> tableName=null, bool? pointer=null, Sequence<SqlAlterTableAction> alterTableAction=null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // For only and pointer, null keeps the current part, true inserts the ONLY keyword or the
      // POINT punctuator, and false clears the part. For the other members, null keeps the current
      // value.
      var copy = PgEmit.Instance.CreateAlterTableStatement(this.Alter, this.Table, ifExists?? this.IfExists, only== null? this.Only: only.Value? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Only: Option.Empty, (tableName) ?? this.TableName, pointer== null? this.Pointer: pointer.Value? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Pointer: Option.Empty, (alterTableAction) ?? this.AlterTableAction);
      // Records the link between this node and the copy, for the given tracker source.
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each member goes through the replacer context, and the node is rebuilt through PgEmit
      // instead of being mutated.
      return PgEmit.Instance.CreateAlterTableStatement(ctx.Apply(this.Alter), ctx.Apply(this.Table), ctx.Apply(this.IfExists), ctx.Apply(this.Only), ctx.Apply(this.TableName), ctx.Apply(this.Pointer), ctx.Apply(this.AlterTableAction));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        return PgLanguageServices.Instance;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgAlterTableStatement, Builder>
    {
      protected override PgAlterTableStatement CreateErrorNode(ref LocationInfo location)
      {
        return new PgAlterTableStatement(ref location);
      }

      protected override PgAlterTableStatement CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgAlterTableStatement(text);
      }

      public override Builder CreateBuilder(PgAlterTableStatement node)
      {
        return new Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAlterTableStatement>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// The write order here must match the read order in CreateObject one to one. Reordering
      /// either side mixes up members when reading.
      /// </summary>
      protected override void WriteChildren(PgAlterTableStatement node, SerializerContext ctx)
      {
        ctx.Write(node.Alter);
        ctx.Write(node.Table);
        node.IfExists.Serialize(ctx);
        node.Only.Serialize(ctx);
        node.TableName.Serialize(ctx);
        node.Pointer.Serialize(ctx);
        node.AlterTableAction.Serialize(ctx);
      }

      protected override PgAlterTableStatement CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the reads happen in the order the members were
        // written.
        return new PgAlterTableStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists> .Read(ctx), Option<SqlKeyword> .Read(ctx), Sequence<SqlName, SqlComma> .Read(ctx), Option<SqlPunctuator> .Read(ctx), Sequence<SqlAlterTableAction> .Read(ctx), default(int));
      }
    }

    /// <summary>
    /// Identifies this node type in serialized data. Changing it stops earlier serialized trees
    /// from mapping back to this class.
    /// </summary>
    private const long uniqueKey = 639276723731483270L;

    private static NodeFactory factory = null;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<PgAlterTableStatement>
    {
      public Builder(PgAlterTableStatement origin = null) : base(origin)
      {
        if(origin is not null)
        {
          if(origin.IfExists.HasValue) this.ifExists.Value = origin.IfExists.Value;
          if(origin.Only.HasValue) this.only = origin.Only.HasValue;
          this.tableName = origin.TableName;
          if(origin.Pointer.HasValue) this.pointer = origin.Pointer.HasValue;
          this.alterTableAction = origin.AlterTableAction;
        }
      }

      public override int TypeId { get { return PgConstants.AlterTableStatement; } }


      private Member<SqlIfNotExists> ifExists;
      public SqlIfNotExists IfExists
      {
        get
        {
          return ifExists.Value;
        }
        set
        {
          ifExists.SetValue(value, this);
        }
      }

      public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlIfNotExists where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
      }

      public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlIfNotExists
      {
        this.ifExists.SetBuilder(builder, this);
      }

      public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
      {
        return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
      }

      private bool? only;
      public bool? Only
      {
        get
        {
          return this.only;
        }

        // Only holds three states. Null keeps whatever the origin had, true adds ONLY, and false
        // removes it.
        set
        {
          this.only = value;
          this.SetModified();
        }
      }

      private Sequence<SqlName, SqlComma> tableName;
      private SequenceBuilder<SqlName, SqlComma> tableNameBuilder;
      public SequenceBuilder<SqlName, SqlComma> TableNameBuilder
      {
        get
        {
          // The sequence builder is created lazily from the current tableName. Setting TableName
          // drops it, so a later build uses the newly set value.
          return this.tableNameBuilder?? ( this.tableNameBuilder = this.CreateSequenceBuilder<SqlName, SqlComma>(tableName));
        }
      }
      public Sequence<SqlName, SqlComma> TableName
      {
        get
        {
          return this.tableName;
        }

        set
        {
          this.tableName = value;
          this.SetModified();
          this.tableNameBuilder = null;
        }
      }

      private bool? pointer;
      public bool? Pointer
      {
        get
        {
          return this.pointer;
        }

        // Pointer uses the same three states as Only, applied to the POINT punctuator.
        set
        {
          this.pointer = value;
          this.SetModified();
        }
      }

      private Sequence<SqlAlterTableAction> alterTableAction;
      private SequenceBuilder<SqlAlterTableAction> alterTableActionBuilder;
      public SequenceBuilder<SqlAlterTableAction> AlterTableActionBuilder
      {
        get
        {
          // Same lazy scheme as TableNameBuilder. The AlterTableAction setter discards the cached
          // builder.
          return this.alterTableActionBuilder?? ( this.alterTableActionBuilder = this.CreateSequenceBuilder<SqlAlterTableAction>(alterTableAction));
        }
      }
      public Sequence<SqlAlterTableAction> AlterTableAction
      {
        get
        {
          return this.alterTableAction;
        }

        set
        {
          this.alterTableAction = value;
          this.SetModified();
          this.alterTableActionBuilder = null;
        }
      }

      protected override PgAlterTableStatement BuildImpl()
      {
        // A builder made from an existing node builds through Copy, so the copy stays tracked
        // against its origin. A pending sub-builder takes precedence over a stored value.
        if(Origin!=null) return Origin.Copy(Option.New(this.ifExists.Builder?.Build() ?? ifExists.Value), only, tableNameBuilder?.Build() ?? this.tableName, pointer, alterTableActionBuilder?.Build() ?? this.alterTableAction, CopyTrackerToken);
        try
        {
          // Without an origin, the node is emitted from scratch and the builder's comments are
          // attached.
          return PgEmit.Instance.AlterTableStatement(this.ifExists.Builder?.Build() ?? ifExists.Value, only, tableNameBuilder?.Build() ?? this.tableName, pointer, alterTableActionBuilder?.Build() ?? this.alterTableAction, this.Comments);
        }
        catch (ArgumentNullException e)
        {
          // A null required member surfaces as ArgumentNullException, which is turned into the
          // builder's missing-member error.
          throw GetMissingMemberException(e);
        }
      }
    }
  }

}
