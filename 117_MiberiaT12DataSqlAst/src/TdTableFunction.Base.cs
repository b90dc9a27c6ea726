/*
 * Represents a table-function reference as an immutable syntax node with seven children: a table
 * keyword, the left and right punctuators, the function expression, an option sequence, an
 * optional AS clause and optional column names. The internal constructors validate the required
 * members, then hand off to protected constructors that store them. GetSlot, Replace, Serializer
 * and Builder all walk the children in the same order as the constructor parameters, so any added
 * child must be placed consistently in each. Copy and Replace rebuild nodes through
 * TdEmit.CreateTableFunction. Builder gathers changed members and produces a node either by
 * copying its origin or through TdEmit.TableFunction.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
  public partial class TdTableFunction
  {
    
    public const string NodeName="TableFunction";
    /// <summary>
    /// Assigned once in the static constructor from TdLanguageServices.InitToken; each instance
    /// constructor reads it and discards the value.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    /// <summary>
    /// Stays null until the Factory property is first read, which creates and caches a NodeFactory.
    /// </summary>
    private static TdTableFunction.NodeFactory factory = null;
    /// <summary>
    /// Returned as Serializer.Key, so changing it changes the key under which this node type is
    /// serialized.
    /// </summary>
    private const long uniqueKey=639276723623644251;
    /// <summary>
    /// MemberValidation runs inside the this(...) argument list, before any field is set; it throws
    /// ArgumentNullException for the first null required member, otherwise table is passed through
    /// unchanged. asClause and columnNamesSequence are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdTableFunction (Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr function, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> options, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> asClause, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence> columnNamesSequence)
    : this((MemberValidation( table, lpar, function, options, rpar) ? table : default(Miberia.AnsiSql.AST.SqlKeyword)), lpar, function, options, rpar, asClause, columnNamesSequence, 0)
    {
    }
    
    /// <summary>
    /// Implemented in TdTableFunction.cs; returns true or throws, which lets it sit inside the
    /// conditional expression of constructor chaining.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static partial bool MemberValidation( Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr function, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> options, Miberia.AnsiSql.AST.SqlPunctuator rpar);
    
    
    /// <summary>
    /// Stores members without validation; __filler only separates this signature from the
    /// validating internal constructor. Serializer.CreateObject calls it with 0, so deserialized
    /// nodes skip the null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTableFunction(Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr function, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> options, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> asClause, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence> columnNamesSequence, int __filler) : 
        base(0)
    {
      _=InitToken;
      this.Table = table;
      this.Lpar = lpar;
      this.Function = function;
      this.Options = options;
      this.Rpar = rpar;
      this.AsClause = asClause;
      this.ColumnNamesSequence = columnNamesSequence;
    }
    /// <summary>
    /// Same validation as the non-location constructor, then forwards to the protected overload
    /// that records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdTableFunction (Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr function, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> options, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> asClause, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence> columnNamesSequence, ref Zenletia.Common.AST.LocationInfo locationInfo)
    : this(ref locationInfo, (MemberValidation( table, lpar, function, options, rpar) ? table : default(Miberia.AnsiSql.AST.SqlKeyword)), lpar, function, options, rpar, asClause, columnNamesSequence)
    {
    }
    
    /// <summary>
    /// Passes false as the isError argument, marking a well-formed node with a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTableFunction(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr function, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> options, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> asClause, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence> columnNamesSequence)
      : base(ref locationInfo, false)
    {
      _=InitToken;
      this.Table = table;
      this.Lpar = lpar;
      this.Function = function;
      this.Options = options;
      this.Rpar = rpar;
      this.AsClause = asClause;
      this.ColumnNamesSequence = columnNamesSequence;
    }
    /// <summary>
    /// Sets no child members, so every child field stays null or default on nodes built through
    /// this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTableFunction(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _=InitToken;
    }
    /// <summary>
    /// Error node built from raw atoms; NodeFactory.CreateErrorNode(text) uses this, and all child
    /// fields stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdTableFunction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
      _=InitToken;
    }
    /// <summary>
    /// Passes true as isError, giving a located error node with no children;
    /// NodeFactory.CreateErrorNode(location) uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdTableFunction(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _=InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected TdTableFunction(Zenletia.Common.AST.PlainAtom node): base(node)
    {
      _=InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.TableFunction;
    
    /// <summary>
    /// Index order matches constructor parameter order: 0 Table, 1 Lpar, 2 Function, 3 Options, 4
    /// Rpar, 5 AsClause, 6 ColumnNamesSequence. Single nodes go through slot.Fill; the sequence and
    /// optional members fill the slot through their own Fill. For example, index 3 returns Options,
    /// while index 7 or a negative index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Table);
        case 1: return slot.Fill(Lpar);
        case 2: return slot.Fill(Function);
        case 3: return Options.Fill(ref slot);
        case 4: return slot.Fill(Rpar);
        case 5: return AsClause.Fill(ref slot);
        case 6: return ColumnNamesSequence.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    
    /// <summary>
    /// Must equal the number of cases handled in GetSlot (0 through 6).
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;
    
    [ExcludeFromCodeCoverage]
    public static new Zenletia.Common.AST.Factory<Miberia.T12Data.Sql.Ast.TdTableFunction, Miberia.T12Data.Sql.Ast.TdTableFunction.Builder> Factory { get { return factory ?? (factory = new Miberia.T12Data.Sql.Ast.TdTableFunction.NodeFactory()); } }
    
    /// <summary>
    /// A null argument keeps this node's current value, so passing null cannot clear a member.
    /// Table, Lpar and Rpar are always reused from this node. TrackCopy then registers the result
    /// as a copy of this node using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Miberia.T12Data.Sql.Ast.TdTableFunction Copy(Miberia.AnsiSql.AST.SqlExpr function = null, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> options = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause>? asClause = null, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence>? columnNamesSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateTableFunction(this.Table, this.Lpar,function??this.Function,options??this.Options,this.Rpar,asClause??this.AsClause,columnNamesSequence??this.ColumnNamesSequence);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    
    /// <summary>
    /// Applies the context to each of the seven children in slot order and builds a fresh node from
    /// the results, reaching even the children that Copy cannot replace.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateTableFunction(ctx.Apply(this.Table),ctx.Apply(this.Lpar),ctx.Apply(this.Function),ctx.Apply(this.Options),ctx.Apply(this.Rpar),ctx.Apply(this.AsClause),ctx.Apply(this.ColumnNamesSequence));
    }
    
    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services => Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
    
    /// <summary>
    /// Runs once before the first use of the type and fills InitToken that the instance
    /// constructors read.
    /// </summary>
    static TdTableFunction()
    {
      InitToken = TdLanguageServices.InitToken;
    }
    
    /// <summary>
    /// Supplies the generic factory with error-node creation through the two error constructors,
    /// and with builders seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.T12Data.Sql.Ast.TdTableFunction, Miberia.T12Data.Sql.Ast.TdTableFunction.Builder>
    {
      protected override Miberia.T12Data.Sql.Ast.TdTableFunction CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new Miberia.T12Data.Sql.Ast.TdTableFunction(ref location);
      }
      protected override Miberia.T12Data.Sql.Ast.TdTableFunction CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new Miberia.T12Data.Sql.Ast.TdTableFunction(text);
      }
      public override Miberia.T12Data.Sql.Ast.TdTableFunction.Builder CreateBuilder(Miberia.T12Data.Sql.Ast.TdTableFunction node)
      {
        return new Miberia.T12Data.Sql.Ast.TdTableFunction.Builder(node);
      }
    }
    
    /// <summary>
    /// Exported as an ISerializerDelegate so a composition container can discover it.
    /// </summary>
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.T12Data.Sql.Ast.TdTableFunction>
    {
      public override long Key => Miberia.T12Data.Sql.Ast.TdTableFunction.uniqueKey;
      
      /// <summary>
      /// Write order must match the read order in CreateObject exactly; the sequence and optional
      /// members use their own serialization instead of ctx.Write.
      /// </summary>
      protected override void WriteChildren(Miberia.T12Data.Sql.Ast.TdTableFunction node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Table);
        ctx.Write(node.Lpar);
        ctx.Write(node.Function);
        Zenletia.Common.AST.SequenceExt.Serialize(node.Options, ctx);
        ctx.Write(node.Rpar);
        node.AsClause.Serialize(ctx);
        node.ColumnNamesSequence.Serialize(ctx);
      }
      
      /// <summary>
      /// Reads the children in the order WriteChildren wrote them and uses the filler constructor,
      /// so no null validation runs on deserialized input.
      /// </summary>
      protected override Miberia.T12Data.Sql.Ast.TdTableFunction CreateObject (Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new Miberia.T12Data.Sql.Ast.TdTableFunction((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause>.Read(ctx), Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence>.Read(ctx), 0);
      }
    }
    
    /// <summary>
    /// Holds editable copies of Function, Options, AsClause and ColumnNamesSequence only; Table,
    /// Lpar and Rpar are not editable here and come from the origin or from TdEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.T12Data.Sql.Ast.TdTableFunction>
    {
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> function;
      private Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> options;
      private Zenletia.Common.AST.SequenceBuilder<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> optionsBuilder;
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAsClause> asClause;
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence> columnNamesSequence;
      
      /// <summary>
      /// When origin is given, its members are loaded; optional members are set only when present,
      /// so an absent AsClause or ColumnNamesSequence stays unset. optionsBuilder stays null until
      /// OptionsBuilder is read.
      /// </summary>
      public Builder(Miberia.T12Data.Sql.Ast.TdTableFunction origin = null): base(origin)
      {
        if (!(origin is null))
        {
          this.function.Value = origin.Function;
          this.options = origin.Options;
          if (origin.AsClause.HasValue)
          {
            this.asClause.Value = origin.AsClause.Value;
          }
          if (origin.ColumnNamesSequence.HasValue)
          {
            this.columnNamesSequence.Value = origin.ColumnNamesSequence.Value;
          }
        }
      }
      
      public override int TypeId
      {
        [ExcludeFromCodeCoverage]
        get { return Miberia.T12Data.Sql.Ast.TdConstants.TableFunction; }
      }
      
      public Miberia.AnsiSql.AST.SqlExpr Function
      {
        [ExcludeFromCodeCoverage]
        get { return this.function.Value; }
        [ExcludeFromCodeCoverage]
        set { this.function.SetValue(value??throw new System.ArgumentNullException("value", "Function value can't be null."), this); }
      }
      
      public TBuilder GetFunctionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder :Zenletia.Common.AST.BaseBuilder,Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.function);
      }
      [ExcludeFromCodeCoverage]
      public void SetFunctionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
      {
        this.function.SetBuilder(builder, this);
      }
      [ExcludeFromCodeCoverage]
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetFunctionSlot()
      {
        return CreateMemberProxy<Miberia.T12Data.Sql.Ast.TdTableFunction.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, x => ref x.function);
      }
      
      [ExcludeFromCodeCoverage]
      public Zenletia.Common.AST.SequenceBuilder<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> OptionsBuilder
      {
        [ExcludeFromCodeCoverage]
        get
        {
          // Created lazily from the current options; once it exists, BuildImpl takes its Build()
          // output instead of the stored options.
          return this.optionsBuilder??(this.optionsBuilder = base.CreateSequenceBuilder(this.options));
        }
      }
      
      public Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> Options
      {
        [ExcludeFromCodeCoverage]
        get { return this.options; }
        [ExcludeFromCodeCoverage]
        set { this.options = value; this.SetModified(); this.optionsBuilder = null; }
      }
      
      public Miberia.AnsiSql.AST.SqlAsClause AsClause
      {
        [ExcludeFromCodeCoverage]
        get { return this.asClause.Value; }
        [ExcludeFromCodeCoverage]
        set { this.asClause.SetValue(value, this); }
      }
      
      public TBuilder GetAsClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlAsClause where TBuilder :Zenletia.Common.AST.BaseBuilder,Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.asClause);
      }
      [ExcludeFromCodeCoverage]
      public void SetAsClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlAsClause
      {
        this.asClause.SetBuilder(builder, this);
      }
      [ExcludeFromCodeCoverage]
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlAsClause> GetAsClauseSlot()
      {
        return CreateMemberProxy<Miberia.T12Data.Sql.Ast.TdTableFunction.Builder, Miberia.AnsiSql.AST.SqlAsClause>(this, x => ref x.asClause);
      }
      
      public Miberia.T12Data.Sql.Ast.TdColumnNamesSequence ColumnNamesSequence
      {
        [ExcludeFromCodeCoverage]
        get { return this.columnNamesSequence.Value; }
        [ExcludeFromCodeCoverage]
        set { this.columnNamesSequence.SetValue(value, this); }
      }
      
      public TBuilder GetColumnNamesSequenceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.T12Data.Sql.Ast.TdColumnNamesSequence where TBuilder :Zenletia.Common.AST.BaseBuilder,Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.columnNamesSequence);
      }
      /// <summary>
      /// Shortcut that uses TdColumnNamesSequence.Factory as the builder factory.
      /// </summary>
      public Miberia.T12Data.Sql.Ast.TdColumnNamesSequence.Builder GetColumnNamesSequenceBuilder()
      {
        return this.GetColumnNamesSequenceBuilder(Miberia.T12Data.Sql.Ast.TdColumnNamesSequence.Factory);
      }
      [ExcludeFromCodeCoverage]
      public void SetColumnNamesSequenceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.T12Data.Sql.Ast.TdColumnNamesSequence
      {
        this.columnNamesSequence.SetBuilder(builder, this);
      }
      [ExcludeFromCodeCoverage]
      public Zenletia.Common.AST.MemberProxy<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence> GetColumnNamesSequenceSlot()
      {
        return CreateMemberProxy<Miberia.T12Data.Sql.Ast.TdTableFunction.Builder, Miberia.T12Data.Sql.Ast.TdColumnNamesSequence>(this, x => ref x.columnNamesSequence);
      }
      
      /// <summary>
      /// For each member, the output of a pending child builder takes precedence over the stored
      /// value.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Miberia.T12Data.Sql.Ast.TdTableFunction BuildImpl()
      {
        if(!(this.Origin is null))
        {
          // With an origin, the node is rebuilt through Copy, so the origin's Table, Lpar and Rpar
          // are kept and the builder's copy-tracker token is passed along.
          return this.Origin.Copy(this.function.GetValue(), ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption>>)this.optionsBuilder)?.Build()??this.options, Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlAsClause>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlAsClause>)this.asClause.Builder)?.Build()??this.asClause.Value), Zenletia.Common.AST.Option.New<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence>(((Zenletia.Common.AST.IBuilder<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence>)this.columnNamesSequence.Builder)?.Build()??this.columnNamesSequence.Value), this.CopyTrackerToken);
        }
        try
        {
          // Without an origin, TdEmit.TableFunction creates the node from the collected members
          // and the builder's comments.
          return Miberia.T12Data.Sql.Ast.TdEmit.Instance.TableFunction(this.function.GetValue(), ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption>>)this.optionsBuilder)?.Build()??this.options, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlAsClause>)this.asClause.Builder)?.Build()??this.asClause.Value, ((Zenletia.Common.AST.IBuilder<Miberia.T12Data.Sql.Ast.TdColumnNamesSequence>)this.columnNamesSequence.Builder)?.Build()??this.columnNamesSequence.Value, this.Comments);
        }
        catch(System.ArgumentNullException e)
        {
          // Any ArgumentNullException from emitting is rethrown as the exception
          // GetMissingMemberException makes from it.
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
