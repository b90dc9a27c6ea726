/*
 * Defines a syntax-tree node made of a keyword, a name and an argument list, ranked at unary
 * precedence. The three readonly children are exposed by position through GetSlot, written in the
 * same order by the serializer, and rebuilt by Copy and Replace through SqlEmit.Instance. The
 * Builder keeps the name and argument list in Member wrappers, each holding either a node or a
 * nested builder. On build it either copies its origin or emits a new node with any collected
 * Comments. The keyword is never set through the Builder.
 */
using System.Diagnostics.CodeAnalysis;


namespace Miberia.AnsiSql.AST
{
  using global::System;
  using global::System.Linq;
  using global::Zenletia.Common.AST;
  using global::Zenletia.Common.Tools;

  public class SqlNewExpr : SqlExpr
  {
    public readonly SqlKeyword New;
    public readonly SqlName Name;
    public readonly SqlArgumentList ArgumentList;
    new public const string NodeName = "NewExpr";

    protected internal override Precedence Precedence => Precedence.Unary;

    [ExcludeFromCodeCoverage]
    internal SqlNewExpr(SqlKeyword @new, SqlName name, SqlArgumentList argumentList) : this(MemberValidation(@new, name, argumentList) ? @new : null, name, argumentList, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword @new, SqlName name, SqlArgumentList argumentList) => (@new == null ? "New" : name == null ? "Name" : argumentList == null ? "ArgumentList" : (string)null) is { } missingMember ?
        throw new ArgumentNullException(missingMember, $"{nameof(SqlNewExpr)} must not contain null members.")
        : true;


    [ExcludeFromCodeCoverage]
    protected SqlNewExpr(SqlKeyword @new, SqlName name, SqlArgumentList argumentList, int __filler) : base(0)
    {
      New = @new;
      Name = name;
      ArgumentList = argumentList;
    }

    #region Constructors
    [ExcludeFromCodeCoverage]
    internal SqlNewExpr(SqlKeyword @new, SqlName name, SqlArgumentList argumentList, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@new, name, argumentList) ? @new : null, name, argumentList) { }

    [ExcludeFromCodeCoverage]
    protected SqlNewExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword @new, SqlName name, SqlArgumentList argumentList) : base(ref locationInfo, false)
    {
      New = @new;
      Name = name;
      ArgumentList = argumentList;
    }

    [ExcludeFromCodeCoverage]
    protected SqlNewExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// The error-node constructors never assign New, Name or ArgumentList, so all three stay null
    /// on such nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlNewExpr(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlNewExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlNewExpr(PlainAtom node) : base(node) { }

    #endregion
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.NewExpr;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
      0 => slot.Fill(New),
      1 => slot.Fill(Name),
      2 => slot.Fill(ArgumentList),
      _ => throw new ArgumentException("Index out of bounds"),
    };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    static private NodeFactory factory;
    const long uniqueKey = 639276723485762099L;

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SqlNewExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

    #region Copy/Replace
    [ExcludeFromCodeCoverage]
    [return: NotNull]
    public SqlNewExpr Copy(
      SqlName name = null,
      SqlArgumentList argumentList = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlNewExpr result;
      // New is always taken from this node, since Copy has no keyword parameter. A null name or
      // argumentList keeps the current child.
      result = SqlEmit.Instance.CreateNewExpr(New,
                                              name ?? Name,
                                              argumentList ?? ArgumentList);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Every child, the keyword included, goes through the replacer, so a replacement may also
      // change New.
      return SqlEmit.Instance.CreateNewExpr(
            ctx.Apply(New), 
            ctx.Apply(Name), 
            ctx.Apply(ArgumentList));
    }

    #endregion
    [ExcludeFromCodeCoverage]
    class NodeFactory : Zenletia.Common.AST.Factory<SqlNewExpr, Builder>
    {
      protected override SqlNewExpr CreateErrorNode(
        ref LocationInfo location) => new SqlNewExpr(ref location);

      protected override SqlNewExpr CreateErrorNode(
        Sequence<PlainAtom> text) => new SqlNewExpr(text);

      public override Builder CreateBuilder(SqlNewExpr node) => new Builder(node);
    }
    
    [ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))] //ExportAttribute
    internal class Serializer : Compound.CompoundSerializer<SqlNewExpr>
    {

      public override long Key => uniqueKey;

      protected override void WriteChildren(SqlNewExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
          
        // Write order New, Name, ArgumentList must match the three reads in CreateObject, which
        // call the unchecked constructor.
        ctx.Write(node.New);
        ctx.Write(node.Name);
        ctx.Write(node.ArgumentList);
      }

      protected override SqlNewExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
            new SqlNewExpr((SqlKeyword)ctx.Read(),
            (SqlName)ctx.Read(),
            (SqlArgumentList)ctx.Read(),0);
    }

    /// <summary>
    /// Represents a Database Element that can be created from scratch or be copied from an existing one (partially or totally)
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<SqlNewExpr>
    {
      /// <summary>
      /// Holds either a node or a nested builder for the name. GetNameBuilder and SetNameBuilder
      /// work on the builder side, and BuildImpl reads the result through GetValue.
      /// </summary>
      global::Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
      public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => 
              GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);

      public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName =>
              name.SetBuilder(builder, this);

      /// <summary>
      /// The static lambda returns a ref to this builder's field, so the proxy reads and writes the
      /// name slot in place.
      /// </summary>
      public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy(this, static builder => ref builder.name);
      global::Zenletia.Common.AST.BaseBuilder.Member<SqlArgumentList> argumentList;
      public TBuilder GetArgumentListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => 
              GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref argumentList);
      /// <summary>
      /// Shortcut that supplies SqlArgumentList.Factory. The name has no such overload, so callers
      /// of GetNameBuilder must always pass a factory.
      /// </summary>
      public SqlArgumentList.Builder GetArgumentListBuilder() => GetArgumentListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);

      public void SetArgumentListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlArgumentList =>
              argumentList.SetBuilder(builder, this);

      public MemberProxy<SqlArgumentList> GetArgumentListSlot() => CreateMemberProxy(this, static builder => ref builder.argumentList);
      override public int TypeId => SqlConstants.NewExpr;

      /// <summary>
      /// Seeds both members from the origin. The keyword is not tracked, because Copy reuses the
      /// origin's New.
      /// </summary>
      public Builder(SqlNewExpr origin = null) : base(origin)
      {
        if(origin != null)
        {
          name.Value = origin.Name;
          argumentList.Value = origin.ArgumentList;
        }
      }

      public SqlName Name
      {
        get => name.Value;
        // Null always throws here, even when the builder has an origin. The new value is stored
        // through SetValue with this builder passed along.
        set => name.SetValue(value ?? throw new ArgumentNullException("value", $"Name value can't be null."), this);
      }

      public SqlArgumentList ArgumentList
      {
        get => argumentList.Value;
        set => argumentList.SetValue(value ?? throw new ArgumentNullException("value", $"ArgumentList value can't be null."), this);
      }

      protected override SqlNewExpr BuildImpl()
      {
        if (Origin != null)
        {
          // Copy keeps the origin's child for any member whose GetValue returns null.
          return (SqlNewExpr)Origin.Copy(name.GetValue(), argumentList.GetValue(), CopyTrackerToken);
        }

        try
        {
          // A fresh build passes only the name, the argument list and the collected Comments. This
          // builder supplies no keyword.
          return SqlEmit.Instance.NewExpr(name.GetValue(), argumentList.GetValue(), Comments);
        }
        catch (ArgumentNullException e)
        {
          // An ArgumentNullException from the emitter is converted by GetMissingMemberException,
          // and other exceptions propagate as is.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
} // namespace Miberia.AnsiSql.AST
