using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
  /// <summary>
  /// This class describes an SfAlterDynamicTable
  /// </summary>
  public class SfAlterDynamicTable :
        SfAlterStatement
  {
    #region Members

        /// <summary>
    /// A member named Dynamic in this SfAlterDynamicTable
    /// </summary>
    [Zenletia.Common.AST.Compound.After("Alter")]
    public readonly SqlKeyword Dynamic;

    /// <summary>
    /// A member named Table in this SfAlterDynamicTable
    /// </summary>
    [Zenletia.Common.AST.Compound.After("Dynamic")]
    public readonly SqlKeyword Table;
    public const string NodeName = "AlterDynamicTable";
    #endregion

    #region Constructors

        /// <summary>
    /// Initializes a new instance of the <see cref="Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTable">class</see>
    /// defined by its members.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when at least one argument is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
    internal SfAlterDynamicTable(SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction) :
        this(MemberValidation(alter, dynamic, table, name, alterAction)? alter: default, dynamic, table, ifExists, name, alterAction, 0)
    {
    }

    [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, SqlName name, ISfAlterAction alterAction)
    {
      // Finds the first null member, checked in declaration order. Only that one is reported: if
      // Dynamic and Name are both null, the message names "Dynamic". IfExists is optional and is
      // not checked.
      string paramName = null
            ?? (alter == null? "Alter": null)
            ?? (dynamic == null? "Dynamic": null)
            ?? (table == null? "Table": null)
            ?? (name == null? "Name": null)
            ?? (alterAction == null? "AlterAction": null)
            ;
      // When the check passes, the caller's ternary always yields alter. Validation therefore runs
      // before any base constructor call.
      if(paramName != null) throw new ArgumentNullException(paramName, "SfAlterDynamicTable must not contain null members.");
      return true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTable">class</see>
    /// defined by its members: alter, dynamic, table, ifExists, name and alterAction.
    /// </summary>
    /// <param name="alter">
    /// member of type SqlKeyword in this grammar instance in this grammar instance. Can't be null.
    /// <param name="dynamic">
    /// member of type SqlKeyword in this grammar instance in this grammar instance. Can't be null.
    /// <param name="table">
    /// member of type SqlKeyword in this grammar instance in this grammar instance. Can't be null.
    /// <param name="ifExists">
    /// member of type SqlIfNotExists in this grammar instance in this grammar instance. Can be null.
    /// <param name="name">
    /// member of type SqlName in this grammar instance in this grammar instance. Can't be null.
    /// <param name="alterAction">
    /// member of type ISfAlterAction in this grammar instance in this grammar instance. Can't be null.
    /// <param name="__filler">
    /// unused parameter. Helps differentiate constructors with the same parameter types.
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when at least one argument is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
        protected SfAlterDynamicTable(SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction, int __filler) :
        base(alter, ifExists, name, alterAction, 0)
    {
      // The base class stores the Alter keyword and the remaining members. Only the two keywords
      // specific to this statement are kept here.
      Dynamic = dynamic;
      Table = table;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTable">class</see>
    /// defined by its members.
    /// </summary>
    /// <param name="locationInfo">
    /// A <see cref="LocationInfo"> object that indicates where does this node begin and end</see>.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when at least one argument is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
    internal SfAlterDynamicTable(SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, dynamic, table, name, alterAction)?alter:default, dynamic, table, ifExists, name, alterAction)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTable">class</see>
    /// defined by its members.
    /// </summary>
    /// <param name="locationInfo">
    /// A <see cref="LocationInfo"> object that indicates where does this node begin and end</see>.
    /// <param name="alter">
    /// member of type SqlKeyword in this grammar instance in this grammar instance. Can't be null.
    /// <param name="dynamic">
    /// member of type SqlKeyword in this grammar instance in this grammar instance. Can't be null.
    /// <param name="table">
    /// member of type SqlKeyword in this grammar instance in this grammar instance. Can't be null.
    /// <param name="ifExists">
    /// member of type SqlIfNotExists in this grammar instance in this grammar instance. Can be null.
    /// <param name="name">
    /// member of type SqlName in this grammar instance in this grammar instance. Can't be null.
    /// <param name="alterAction">
    /// member of type ISfAlterAction in this grammar instance in this grammar instance. Can't be null.
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when at least one argument is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
    protected SfAlterDynamicTable(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction) : base(ref locationInfo, alter, ifExists, name, alterAction)
    {
      Dynamic = dynamic;
      Table = table;
    }

    /// <summary>
    /// Initializes a new instance of the erroneous <see cref="Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTable">class</see>
    /// defined by its location.
    /// The instance is marked as an error from its creation.
    /// </summary>
    /// <param name="locationInfo">
    /// A <see cref="LocationInfo"> object that indicates where does this node begin and end</see>.
    /// <param name="isError">
    /// Parameter ignored. Used to differentiate constructors that might feel ambiguous.
    /// </param>
    /// </param>
    [ExcludeFromCodeCoverage]
    protected SfAlterDynamicTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Initializes a new instance of the erroneous <see cref="Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTable">class</see>
    /// defined by its plain description.
    /// The instance is marked as an error from its creation.
    /// </summary>
    /// <param name="text">
    /// A sequence of plain atoms that describe the content
    /// that was expected by the parser at this point.
    /// This is typically used when a parser fails.
    /// </param>
    [ExcludeFromCodeCoverage]
    protected internal SfAlterDynamicTable(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Initializes a new instance of the erroneous <see cref="Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTable">class</see>
    /// defined by its location.
    /// The instance is marked as an error from its creation.
    /// </summary>
    /// <param name="locationInfo">
    /// A <see cref="LocationInfo"> object that indicates where does this node begin and end</see>.
    /// </param>
    [ExcludeFromCodeCoverage]
    protected internal SfAlterDynamicTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the erroneous <see cref="Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTable">class</see>
    /// defined by its plain description.
    /// The instance is marked as an error from its creation.
    /// </summary>
    /// <param name="node">
    /// member of type PlainAtom in this grammar instance. Can be null.
    /// </param>
    [ExcludeFromCodeCoverage]
    protected SfAlterDynamicTable(PlainAtom node) : base(node)
    {
    }
    #endregion

    #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
    {
      get
      {
        return SfConstants.AlterDynamicTable;
      }
    }
    #endregion

    #region Methods

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indices follow the source order of the statement. They must stay in step with
      // SlotCount and with the After attributes on the members.
      switch(index)
      {
        case 0:
          return slot.Fill(Alter);
        case 1:
          return slot.Fill(Dynamic);
        case 2:
          return slot.Fill(Table);
        case 3:
          // IfExists is an Option, so it fills the slot itself. This lets an absent value be
          // handled.
          return IfExists.Fill(ref slot);
        case 4:
          return slot.Fill(Name);
        case 5:
          return slot.Fill(AlterAction);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Must equal the number of cases handled in GetSlot.
        return 6;
      }
    }
    #endregion

    #region Static members

        static NodeFactory factory;
    /// <summary>
    /// Gets a factory for creating SfAlterDynamicTable nodes.
    /// </summary>
    /// <value>The Factory used to create SfAlterDynamicTable nodes.</value>
    [ExcludeFromCodeCoverage]
    public static Factory<SfAlterDynamicTable, SfAlterDynamicTable.Builder> Factory
    {
      get
      {
        // Lazily created. Concurrent first calls may create more than one factory, and the last
        // one assigned is kept.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfAlterDynamicTable, SfAlterDynamicTable.Builder>
    {
      protected override SfAlterDynamicTable CreateErrorNode(ref LocationInfo location)
      {
        // Used by the parser for a failed match. The node is marked as an error and has no
        // members.
        return new SfAlterDynamicTable(ref location);
      }

      protected override SfAlterDynamicTable CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfAlterDynamicTable(text);
      }

      public override Builder CreateBuilder(SfAlterDynamicTable node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    protected override SfAlterStatement CopyAlterStatement(Option<SqlIfNotExists>? ifExists, SqlName name, ISfAlterAction alterAction, ICopyTrackerTokenSource trackerTokenSource)
    {
      // Keeps the base-class copy returning this concrete type, so that copying through the base
      // class does not lose the keywords.
      return Copy(ifExists, name, alterAction, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public SfAlterDynamicTable Copy(Option<SqlIfNotExists>? ifExists = null, SqlName name = default, ISfAlterAction alterAction = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // A null argument means "keep the current value". IfExists uses a nullable Option so that
      // callers can tell "keep" (null) apart from "set to absent" (an empty Option). Keywords are
      // always carried over unchanged.
      var result = SfEmit.Instance.CreateAlterDynamicTable(Alter, Dynamic, Table, ifExists.HasValue? ifExists.Value: IfExists, name ?? Name, alterAction ?? AlterAction);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child, including the keywords, is passed through the replacer. Any of them may
      // therefore be substituted in the rebuilt node.
      return SfEmit.Instance.CreateAlterDynamicTable(ctx.Apply(Alter), ctx.Apply(Dynamic), ctx.Apply(Table), ctx.Apply(IfExists), ctx.Apply(Name), ctx.Apply(AlterAction));
    }

    [ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfAlterDynamicTable>
    {
      /// <summary>
      /// The write order here must match the read order in CreateObject. IfExists goes through its
      /// own Serialize call so that an absent value is written too.
      /// </summary>
      protected override void WriteChildren(SfAlterDynamicTable node, SerializerContext ctx)
      {
        ctx.Write(node.Alter);
        ctx.Write(node.Dynamic);
        ctx.Write(node.Table);
        node.IfExists.Serialize(ctx);
        ctx.Write(node.Name);
        ctx.Write(node.AlterAction);
      }

      protected override SfAlterDynamicTable CreateObject(SerializerContext ctx)
      {
        // Arguments are read back in exactly the order WriteChildren writes them: Alter, Dynamic,
        // Table, IfExists, Name, AlterAction. Reordering either method breaks round-tripping. The
        // trailing 0 picks the constructor that skips null validation.
        return new SfAlterDynamicTable((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName) ctx.Read(), (ISfAlterAction) ctx.Read(), 0);
      }

      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
    }
    #endregion

    #region Unique key

        /// <summary>
        /// This key identifies this node's serializer in stored data. Changing it makes previously
        /// serialized nodes of this type unreadable by this serializer.
        /// </summary>
        const long uniqueKey = 639276724022634599L;

    #endregion

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfAlterDynamicTable>
    {

            Member<SqlIfNotExists> ifExists;

      Member<SqlName> name;

      Member<ISfAlterAction> alterAction;

      public Builder(SfAlterDynamicTable origin = default) : base(origin)
      {
        if(origin != null)
        {
          // An absent IfExists on the origin leaves the builder member unset rather than setting
          // it to null.
          if(origin.IfExists.HasValue)
          {
            ifExists.Value = origin.IfExists.Value;
          }

          name.Value = origin.Name;

          alterAction.Value = origin.AlterAction;
        }
      }

      /// <summary>
      /// AST type of the node being built. 
      /// </summary>
      public override int TypeId
      {
        get
        {
          return SfConstants.AlterDynamicTable;
        }
      }

      public SqlIfNotExists IfExists
      {
        get
        {
          return ifExists.Value;
        }
        set
        {
          // IfExists is optional, so null is accepted here. An unset value is built as an absent
          // Option.
          ifExists.SetValue(value, this);
        }
      }

      public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where
        TNode : SqlIfNotExists

      where
        TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref ifExists);
      }

      public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlIfNotExists
      {
        ifExists.SetBuilder(builder, this);
      }

      public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
      {
        return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
      }

      public SqlName Name
      {
        get
        {
          return name.Value;
        }
        set
        {
          // Name is required. Null is rejected here instead of at build time.
          name.SetValue(value?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
        }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where
        TNode : SqlName

      where
        TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlName
      {
        name.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetNameSlot()
      {
        return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
      }

      public ISfAlterAction AlterAction
      {
        get
        {
          return alterAction.Value;
        }
        set
        {
          // AlterAction is required. Null is rejected here instead of at build time.
          alterAction.SetValue(value?? throw new ArgumentNullException(nameof(value), "AlterAction value can't be null."), this);
        }
      }

      public TBuilder GetAlterActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where
        TNode : class, ISfAlterAction

      where
        TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref alterAction);
      }

      public void SetAlterActionBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : class, ISfAlterAction
      {
        alterAction.SetBuilder(builder, this);
      }

      public MemberProxy<ISfAlterAction> GetAlterActionSlot()
      {
        return CreateMemberProxy<Builder, ISfAlterAction>(this, builder => ref builder.alterAction);
      }

      protected override SfAlterDynamicTable BuildImpl()
      {
        // Without an origin, the node is created from scratch and the keywords are supplied by
        // SfEmit.
        if(Origin != null)
        {
          // When built from an existing node, the result is a copy that keeps the origin's Alter,
          // Dynamic and Table keywords. Only IfExists, Name and AlterAction come from the builder.
          // A pending IfExists builder takes precedence over a set IfExists value.
          return Origin.Copy(Option.New(ifExists.Builder?.Build() ?? ifExists.Value), name.GetValue(), alterAction.GetValue(), CopyTrackerToken);
        }

        try
        {
          // A null member found during creation surfaces as ArgumentNullException. It is turned
          // into a missing-member error so callers see which builder slot was left empty.
          return SfEmit.Instance.AlterDynamicTable(name.GetValue(), alterAction.GetValue(), ifExists.Builder?.Build() ?? ifExists.Value, Comments);
        }
        catch(ArgumentNullException ansiException)
        {
          throw GetMissingMemberException(ansiException);
        }
      }
    }
  }
}
