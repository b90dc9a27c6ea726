/*
 * Represents a DELETE statement in this SQL dialect as an immutable syntax-tree node. It extends
 * SqlDelete, which holds the DELETE keyword, WHERE and USING, and adds an isolated-loading clause,
 * optional DATABASE and USER keywords, a table name, a FROM clause and an ALL keyword.
 * Constructors, GetSlot, Replace, the Serializer and the Builder all walk the same nine members in
 * one fixed order: Delete, WithIsolatedLoading, Database, User, TableName, From, Where, Using,
 * All. New nodes never change existing ones: Copy, Replace and Builder.BuildImpl produce fresh
 * nodes through TdEmit.Instance. The grammar element and the DML/DDL category are derived from
 * which keyword options are present.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SubArchetype = Miberia.AnsiSql.AST.Keyword;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.Keyword;

namespace Miberia.T12Data.Sql.Ast
{
  public class TdDelete : SqlDelete, IT12DataAst, ITdIsolatedLoadingDml, IDynamicCategory
#region IDynamicGrammarElement
            , IDynamicGrammarElement
#endregion
  {
#pragma warning disable CS1591
    /// <summary>
    /// These overrides give SqlDelete callers the table name and FROM clause by unwrapping the
    /// optional members with Value.
    /// </summary>
    public override ISqlName GetTableName() => TableName.Value;
    public override SqlFromClause GetFromClause() => From.Value;
    [AfterAttribute("Delete")]
    public readonly Option<TdWithIsolatedLoading> WithIsolatedLoading;
    public readonly Option<SqlKeyword> Database;
    public readonly Option<SqlKeyword> User;
    public readonly Option<SqlName> TableName;
    [AfterAttribute("TableName")]
    public readonly Option<SqlFromClause> From;
    [AfterAttribute("Using")]
    public readonly Option<SqlKeyword> All;
#pragma warning restore CS1591

    #region IDynamicGrammarElement
    /// <summary>
    /// Database is checked before User, so a node carrying both keywords reports "DELETE DATABASE".
    /// A node with neither reports plain "DELETE", whatever table or clauses it has.
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext)
    {
      if (Database.HasValue)
      {
        return "DELETE DATABASE";
      }
      else if (User.HasValue)
      {
        return "DELETE USER";
      }
      else
      {
        return "DELETE";
      }
    }
    #endregion

    public bool HasIsolatedLoadingClause() => WithIsolatedLoading.HasValue;

    #region IDynamicCategory implementation
    /// <summary>
    /// Only the DATABASE keyword makes the statement DDL. A DELETE USER node, whose Database option
    /// is empty, is therefore reported as DML.
    /// </summary>
    public string GetCategory(IElementsContext elementsContext)
    {
      return !Database.HasValue
        ? "DML"
        : "DDL";
    }
    #endregion
    /// <summary>
    /// MemberValidation either returns true or throws, so the null branch of the ternary is never
    /// taken. The trailing 0 selects the protected overload that has the __filler parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdDelete(SqlKeyword delete, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> database, Option<SqlKeyword> user, Option<SqlName> tableName, Option<SqlFromClause> from, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<SqlKeyword> all)
      : this(MemberValidation(delete) ? delete : null, withIsolatedLoading, database, user, tableName, from, where, @using, all, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword delete)
    {
      // The exception's parameter name is the NodeName constant, "Delete", not the C# parameter
      // name.
      var argumentNull =
 (delete == null ? NodeName : null);
      if(argumentNull != null)
         throw new ArgumentNullException( argumentNull, "TdDelete must not contain null members.");
      return true;
    }
    /// <summary>
    /// The int __filler only distinguishes this signature from the internal one and is otherwise
    /// unused here. Delete, where and using go to SqlDelete, which owns them; the rest are stored
    /// below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdDelete(SqlKeyword delete, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> database, Option<SqlKeyword> user, Option<SqlName> tableName, Option<SqlFromClause> from, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<SqlKeyword> all, int __filler) : base(delete, @where, @using, 0)
    {
      // The value of InitToken is discarded. The read only references the static field that the
      // static constructor fills.
      _ = InitToken;
      WithIsolatedLoading = withIsolatedLoading;
      Database = database;
      User = user;
      TableName = tableName;
      From = from;
      All = all;
    }

    /// <summary>
    /// Same validation as the first constructor, but it keeps source location through the ref
    /// LocationInfo, chaining to the protected location-aware overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdDelete(SqlKeyword delete, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> database, Option<SqlKeyword> user, Option<SqlName> tableName, Option<SqlFromClause> from, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<SqlKeyword> all, ref LocationInfo locationInfo) 
      : this(ref locationInfo, MemberValidation(delete) ? delete : null, withIsolatedLoading, database, user, tableName, from, where, @using, all)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdDelete(ref LocationInfo locationInfo, SqlKeyword delete, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> database, Option<SqlKeyword> user, Option<SqlName> tableName, Option<SqlFromClause> from, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<SqlKeyword> all) : base(ref locationInfo, delete, @where, @using)
    {
      _ = InitToken;
      WithIsolatedLoading = withIsolatedLoading;
      Database = database;
      User = user;
      TableName = tableName;
      From = from;
      All = all;
    }

    /// <summary>
    /// Builds an error node. None of this type's own options are assigned, so they stay at their
    /// default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdDelete(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdDelete(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory for error nodes created from a location; it always passes isError = true
    /// to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdDelete(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdDelete(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.Delete;

    /// <summary>
    /// Index 8 falls to the discard arm and yields All. Any index below 0 or above 8 throws
    /// ArgumentException. The index order must stay aligned with SlotCount, Replace and the
    /// Serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index >= 0 && index < 9 ? 
      index switch
      {
        0 => slot.Fill(Delete)
        ,1 => WithIsolatedLoading.Fill(ref slot)
        ,2 => Database.Fill(ref slot)
        ,3 => User.Fill(ref slot)
        ,4 => TableName.Fill(ref slot)
        ,5 => From.Fill(ref slot)
        ,6 => Where.Fill(ref slot)
        ,7 => Using.Fill(ref slot)
        , _ => All.Fill(ref slot)
      } : throw new ArgumentException("Index out of bounds");

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 9;

    /// <summary>
    /// Filled on first access through the Factory property and reused afterwards.
    /// </summary>
    private static Factory<TdDelete, Builder> factory;
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdDelete, Builder>
    {
      /// <summary>
      /// The error-node hooks map to the two protected-internal error constructors, and
      /// CreateBuilder seeds a Builder from an existing node.
      /// </summary>
      protected override TdDelete CreateErrorNode(ref LocationInfo location) => new TdDelete(ref location);
      protected override TdDelete CreateErrorNode(Sequence<PlainAtom> text) => new TdDelete(text);
      public override Builder CreateBuilder(TdDelete node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TdDelete, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Serves SqlDelete's copy path, which can only change WHERE and USING. Every other argument is
    /// null, which Copy treats as "keep this node's member".
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlDelete CopyDelete(Option<SqlWhereClause>? where, Option<SqlUsing>? @using, ICopyTrackerTokenSource trackerTokenSource)
      => Copy(withIsolatedLoading: default(Option<TdWithIsolatedLoading>?), database: default(bool?),  user: default(bool?),  tableName: default(Option<SqlName>?),  from: default(Option<SqlFromClause>?),  where: where,  @using: @using,  all: default(bool?), trackerTokenSource: trackerTokenSource);

    /// <summary>
    /// For each Option? parameter, null keeps the current member and a value replaces it. For the
    /// bool? keyword parameters, true inserts a fresh keyword, false clears it and null keeps the
    /// current one. For example, Copy(database: false) on a DELETE DATABASE node gives a node whose
    /// GetCategory returns "DML". The Delete keyword is always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdDelete Copy(Option<TdWithIsolatedLoading>?  withIsolatedLoading = default(Option<TdWithIsolatedLoading>?), bool?  database = default(bool?), bool?  user = default(bool?), Option<SqlName>?  tableName = default(Option<SqlName>?), Option<SqlFromClause>?  from = default(Option<SqlFromClause>?), Option<SqlWhereClause>?  where = default(Option<SqlWhereClause>?), Option<SqlUsing>?  @using = default(Option<SqlUsing>?), bool?  all = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = TdEmit.Instance.CreateDelete(delete: Delete
        ,withIsolatedLoading: withIsolatedLoading ?? WithIsolatedLoading
        ,database: database.HasValue ? database.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Database : (Option<SqlKeyword>)Option.Empty : Database
        ,user: user.HasValue ? user.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.User : (Option<SqlKeyword>)Option.Empty : User
        ,tableName: tableName ?? TableName
        ,from: from ?? From
        ,where: where ?? Where
        ,@using: @using ?? Using
        ,all: all.HasValue ? all.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.All : (Option<SqlKeyword>)Option.Empty : All
      );
      // Records the copy against the supplied tracker token source before it is returned.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Lets the replacer context substitute each of the nine members, then rebuilds the node
    /// through TdEmit rather than mutating this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
      => TdEmit.Instance.CreateDelete(delete: ctx.Apply(Delete)
        ,withIsolatedLoading: ctx.Apply(WithIsolatedLoading)
        ,database: ctx.Apply(Database)
        ,user: ctx.Apply(User)
        ,tableName: ctx.Apply(TableName)
        ,from: ctx.Apply(From)
        ,where: ctx.Apply(Where)
        ,@using: ctx.Apply(Using)
        ,all: ctx.Apply(All)
      );

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    public const string NodeName = "Delete";

    /// <summary>
    /// Copies the language services' InitToken into this type's static field before any instance
    /// can be created.
    /// </summary>
    static TdDelete() 
    {
        InitToken = TdLanguageServices.InitToken;
    }

    private static readonly Nil InitToken;
    /// <summary>
    /// Returned by the Serializer as its Key.
    /// </summary>
    private const long uniqueKey = 639276723624009542L;

    /// <summary>
    /// Exported as an ISerializerDelegate, so a MEF composition container can discover it.
    /// </summary>
    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdDelete>
    {
      public override long Key => uniqueKey;
      /// <summary>
      /// Children are written in slot order, and CreateObject reads them back in exactly this
      /// order. Delete is written directly because it is never optional; the others serialize as
      /// options.
      /// </summary>
      protected override void WriteChildren(TdDelete node, SerializerContext ctx)
      {
          ctx.Write(node.Delete);
          node.WithIsolatedLoading.Serialize(ctx);
          node.Database.Serialize(ctx);
          node.User.Serialize(ctx);
          node.TableName.Serialize(ctx);
          node.From.Serialize(ctx);
          node.Where.Serialize(ctx);
          node.Using.Serialize(ctx);
          node.All.Serialize(ctx);
      }
      /// <summary>
      /// Uses the __filler constructor, so MemberValidation is not run on the keyword read from the
      /// stream.
      /// </summary>
      protected override TdDelete CreateObject(SerializerContext ctx)
        => new TdDelete(
          (SqlKeyword)ctx.Read(),
          Option<TdWithIsolatedLoading>.Read(ctx),
          Option<SqlKeyword>.Read(ctx),
          Option<SqlKeyword>.Read(ctx),
          Option<SqlName>.Read(ctx),
          Option<SqlFromClause>.Read(ctx),
          Option<SqlWhereClause>.Read(ctx),
          Option<SqlUsing>.Read(ctx),
          Option<SqlKeyword>.Read(ctx),
          0
        );
    }

    /// <summary>
    /// Mutable counterpart used to assemble or edit a TdDelete. Node members are held as Member
    /// slots that can carry either a value or a nested builder. The DATABASE, USER and ALL keywords
    /// are held only as bool? flags.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<TdDelete>
    {
      private Member<TdWithIsolatedLoading> withIsolatedLoading;
      private bool? database;
      private bool? user;
      private Member<SqlName> tableName;
      private Member<SqlFromClause> from;
      private Member<SqlWhereClause> where;
      private Member<SqlUsing> @using;
      private bool? all;

      /// <summary>
      /// Only members present on the origin are copied in. Inside each if, HasValue is true, so a
      /// present keyword sets its flag to true, while an absent one leaves the flag null.
      /// </summary>
      public Builder(TdDelete origin = null) : base(origin)
      { 
        if(origin != null)
        {
            if(origin.WithIsolatedLoading.HasValue) withIsolatedLoading.Value = origin.WithIsolatedLoading.Value;
            if(origin.Database.HasValue) database = origin.Database.HasValue;
            if(origin.User.HasValue) user = origin.User.HasValue;
            if(origin.TableName.HasValue) tableName.Value = origin.TableName.Value;
            if(origin.From.HasValue) from.Value = origin.From.Value;
            if(origin.Where.HasValue) where.Value = origin.Where.Value;
            if(origin.Using.HasValue) @using.Value = origin.Using.Value;
            if(origin.All.HasValue) all = origin.All.HasValue;
        }
      }

      #region Properties
      public override int TypeId => TdConstants.Delete;
 
#pragma warning disable CS1591
      public TdWithIsolatedLoading WithIsolatedLoading
      {
        get => withIsolatedLoading.Value;
        set => withIsolatedLoading.SetValue(value, this);
      }
      /// <summary>
      /// Attaches a builder from the given factory to the withIsolatedLoading slot through the base
      /// GetBuilder, which receives the field by ref.
      /// </summary>
      public TBuilder GetWithIsolatedLoadingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdWithIsolatedLoading
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => ((IBaseBuilder)this).GetBuilder(factory, ref withIsolatedLoading);

      public void SetWithIsolatedLoadingBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdWithIsolatedLoading
        => withIsolatedLoading.SetBuilder(builder, this);
      /// <summary>
      /// The accessor returns the field by ref, so the proxy reads and writes this builder's slot
      /// directly.
      /// </summary>
      public MemberProxy<TdWithIsolatedLoading> GetWithIsolatedLoadingSlot()
        => CreateMemberProxy(this, new MemberAccessor<TdWithIsolatedLoading, Builder>(
          (Builder builder) => ref builder.withIsolatedLoading
        ));
      /// <summary>
      /// null means "leave as it is": when building from an origin, Copy keeps the origin's
      /// keyword. true adds the keyword and false removes it. SetModified marks the builder as
      /// changed.
      /// </summary>
      public bool? Database
      {
        get => database;
        set
        {
          database = value;
          SetModified();
        }
      }
      public bool? User
      {
        get => user;
        set
        {
          user = value;
          SetModified();
        }
      }
      public SqlName TableName
      {
        get => tableName.Value;
        set => tableName.SetValue(value, this);
      }
      public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => ((IBaseBuilder)this).GetBuilder(factory, ref tableName);

      public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
        => tableName.SetBuilder(builder, this);
      public MemberProxy<SqlName> GetTableNameSlot()
        => CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(
          (Builder builder) => ref builder.tableName
        ));
      public SqlFromClause From
      {
        get => from.Value;
        set => from.SetValue(value, this);
      }
      public TBuilder GetFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlFromClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => ((IBaseBuilder)this).GetBuilder(factory, ref from);

      /// <summary>
      /// Shortcut that uses SqlFromClause's own factory. GetUsingBuilder() does the same with
      /// SqlUsing.Factory.
      /// </summary>
      public SqlFromClause.Builder GetFromBuilder()
        => GetFromBuilder(SqlFromClause.Factory);

      public void SetFromBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlFromClause
        => from.SetBuilder(builder, this);
      public MemberProxy<SqlFromClause> GetFromSlot()
        => CreateMemberProxy(this, new MemberAccessor<SqlFromClause, Builder>(
          (Builder builder) => ref builder.from
        ));
      public SqlWhereClause Where
      {
        get => where.Value;
        set => where.SetValue(value, this);
      }
      public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlWhereClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => ((IBaseBuilder)this).GetBuilder(factory, ref where);

      public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlWhereClause
        => where.SetBuilder(builder, this);
      public MemberProxy<SqlWhereClause> GetWhereSlot()
        => CreateMemberProxy(this, new MemberAccessor<SqlWhereClause, Builder>(
          (Builder builder) => ref builder.where
        ));
      public SqlUsing Using
      {
        get => @using.Value;
        set => @using.SetValue(value, this);
      }
      public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlUsing
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => ((IBaseBuilder)this).GetBuilder(factory, ref @using);

      public SqlUsing.Builder GetUsingBuilder()
        => GetUsingBuilder(SqlUsing.Factory);

      public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlUsing
        => @using.SetBuilder(builder, this);
      public MemberProxy<SqlUsing> GetUsingSlot()
        => CreateMemberProxy(this, new MemberAccessor<SqlUsing, Builder>(
          (Builder builder) => ref builder.@using
        ));
      /// <summary>
      /// Same three-state meaning as Database and User: null keeps the current keyword, true adds
      /// it, false drops it.
      /// </summary>
      public bool? All
      {
        get => all;
        set
        {
          all = value;
          SetModified();
        }
      }
#pragma warning restore CS1591
      #endregion
       
      #region Build
      /// <summary>
      /// For each node member, a nested builder's result takes precedence over the stored value.
      /// With an origin, members go through Copy. Each is wrapped by Option.New, so Copy replaces
      /// the origin's member, while a null keyword flag keeps the origin's keyword.
      /// CopyTrackerToken lets the copy be tracked.
      /// </summary>
      protected override TdDelete BuildImpl()
      {
        if(Origin != null)
        {
          return Origin.Copy
            (withIsolatedLoading: Option.New<TdWithIsolatedLoading>(((IBuilder<TdWithIsolatedLoading>) withIsolatedLoading.Builder)?.Build() ?? withIsolatedLoading.Value)
            ,database: database
            ,user: user
            ,tableName: Option.New<SqlName>(((IBuilder<SqlName>) tableName.Builder)?.Build() ?? tableName.Value)
            ,from: Option.New<SqlFromClause>(((IBuilder<SqlFromClause>) from.Builder)?.Build() ?? from.Value)
            ,where: Option.New<SqlWhereClause>(((IBuilder<SqlWhereClause>) where.Builder)?.Build() ?? where.Value)
            ,@using: Option.New<SqlUsing>(((IBuilder<SqlUsing>) @using.Builder)?.Build() ?? @using.Value)
            ,all: all
            ,trackerTokenSource: CopyTrackerToken
          );
        }
        // Without an origin, the node is built from scratch and the builder's Comments are
        // attached. An ArgumentNullException from a required member left unset is rethrown as the
        // exception from GetMissingMemberException.
        try
        {
            return TdEmit.Instance.Delete(
               withIsolatedLoading: ((IBuilder<TdWithIsolatedLoading>) withIsolatedLoading.Builder)?.Build() ?? withIsolatedLoading.Value
              ,database: database
              ,user: user
              ,tableName: ((IBuilder<SqlName>) tableName.Builder)?.Build() ?? tableName.Value
              ,from: ((IBuilder<SqlFromClause>) from.Builder)?.Build() ?? from.Value
              ,where: ((IBuilder<SqlWhereClause>) where.Builder)?.Build() ?? where.Value
              ,@using: ((IBuilder<SqlUsing>) @using.Builder)?.Build() ?? @using.Value
              ,all: all
              ,comments: Comments
            );
        } catch (ArgumentNullException e)
        {
            throw GetMissingMemberException(e);
        }
      }
      #endregion
    }
  }
}
