/*
 * Defines three syntax-tree node types that are built the same way: a sysdate function expression
 * holding one keyword, a TOP clause holding a keyword and a literal row count, and an encrypted
 * option holding an inherited option keyword plus an auto keyword. Each node exposes its children
 * through numbered slots. Each rebuilds itself through RSEmit.Instance when it is copied or when a
 * replacer rewrites its children. An exported serializer round-trips each node by writing and
 * reading its children in slot order. Mutable Builder classes start empty or from an existing
 * node, and BuildImpl turns them back into immutable nodes, copying the origin when one is set.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Pg.Sql.Ast;
namespace Miberia.RS.Sql.Ast
{
  /// <summary>
  /// Expression node whose only child is the sysdate keyword; with no arguments, slot 0 is its
  /// whole content.
  /// </summary>
  public class RSSysdateFunction: SqlExpr, IRSAst
  {
    public const string NodeName = "SysdateFunction";
    #region members

    /// <summary>
    /// Required keyword child. The validating constructors reject null here, while the error, text
    /// and atom constructors leave it null.
    /// </summary>
    public readonly RSKeyword Sysdate;

    #endregion

    /// <summary>
    /// Reports primary precedence, so precedence comparisons in the base expression class treat
    /// this keyword-only call as an atomic operand.
    /// </summary>
    protected override Precedence Precedence => Precedence.Primary;

    #region factory

    /// <summary>
    /// Creates a <see cref="RSSysdateFunction"/> object and it's related members.
    /// <returns>new RSSysdateFunction object</returns>
    /// <exception cref="System.ArgumentNullException" cref="System.ArgumentNullException">Thrown when one or mor required arguments are null.</exception>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal RSSysdateFunction(RSKeyword sysdate)
    : this(RSSysdateFunction.MemberValidation(sysdate) ? sysdate : null, 0)
    {
    }


    /// <summary>
    /// Runs inside the constructor initializer, so a null argument throws before any base
    /// constructor work happens. It either throws or returns true, so the ternary in the caller
    /// always passes the argument through unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private static bool MemberValidation(RSKeyword sysdate)
    {
        string name = null;
        if (sysdate == null)  name = "Sysdate";
        
        // The collected name becomes the ParamName of the thrown ArgumentNullException.
        if(name != null)
        {
            throw new System.ArgumentNullException(name, "RSSysdateFunction must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Unvalidated constructor. The int parameter is never read; it only gives this overload a
    /// signature distinct from the validating one, which lets the serializer rebuild a node without
    /// the null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSSysdateFunction(RSKeyword sysdate, int __filler) : base(0)
    {
        // The discarded read of InitToken ties construction to this type's static constructor,
        // which has already fetched RSLanguageServices.InitToken by the time this line runs.
        _ = InitToken;
        this.Sysdate = sysdate;
    }

    /// <summary>
    /// Validating counterpart that also records a source location. The target constructor takes the
    /// same arguments in swapped order so that the two signatures stay distinct.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal RSSysdateFunction(RSKeyword sysdate, ref LocationInfo locationInfo)
    : this(ref locationInfo, RSSysdateFunction.MemberValidation(sysdate) ? sysdate : null)
    {
    }


    /// <summary>
    /// Location-aware constructor marked as non-error; it stores the keyword exactly as given, with
    /// no null check of its own.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSSysdateFunction(ref LocationInfo locationInfo, RSKeyword sysdate)
    : base(ref locationInfo, isError:false)
    {
        _ = InitToken;
        this.Sysdate = sysdate;
    }

    /// <summary>
    /// Leaves Sysdate unassigned, so a node built here has a null child in slot 0 whatever isError
    /// says.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSSysdateFunction(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError:isError)
    {
        _ = InitToken;
    }


    /// <summary>
    /// Builds a node from raw text atoms and leaves Sysdate null; NodeFactory uses it for error
    /// nodes created from text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal RSSysdateFunction(Sequence<PlainAtom> text)
    : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Creates a <see cref="RSSysdateFunction"/> error not.
    /// <param name="locationInfo">Location of the error not</param>
    /// <returns>new RSSysdateFunction object representing an error not</returns>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal RSSysdateFunction(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError:true)
    {
        _ = InitToken;
    }


    /// <summary>
    /// Wraps a single plain atom as the node; Sysdate stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSSysdateFunction(PlainAtom node)
    : base(node)
    {
        _ = InitToken;
    }

    #endregion

    /// <summary>
    /// Type identifier for this node; Builder.TypeId returns the same RSConstants value.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int AstType
    {
      get
      {
        return RSConstants.SysdateFunction;
      }
    }

    /// <summary>
    /// Maps a slot index to a child for generic tree walks. Valid indices run from 0 to SlotCount -
    /// 1, here only 0, and any other index throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
        {
          return slot.Fill(this.Sysdate);
        }
        default:
        {
          throw new System.ArgumentException("Index out of bounds");
        }
      }
    }

    /// <summary>
    /// Agrees with GetSlot: index 1 would throw there, so the count is 1.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int SlotCount
    {
      get
      {
        return 1;
      }
    }

    /// <summary>
    /// The NodeFactory is created on first access and cached in the static factory field; later
    /// reads return that cached instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public static Factory<RSSysdateFunction, Builder> Factory
    {
      get
      {
        return factory != null ? factory : (factory = new NodeFactory());
      }
    }


    /// <summary>
    /// Builds a new node through RSEmit.Instance from the same Sysdate keyword, then TrackCopy
    /// links the copy to this node through the optional tracker token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public RSSysdateFunction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = RSEmit.Instance.CreateSysdateFunction(this.Sysdate);
        this.TrackCopy(result,trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Applies the replacer to the single child and rebuilds the node through RSEmit.Instance. The
    /// cast throws InvalidCastException if the replacement is not an RSKeyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return RSEmit.Instance.CreateSysdateFunction((RSKeyword)ctx.Apply(this.Sysdate));
    }

    /// <summary>
    /// Binds the node to the RS language services singleton.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public override LanguageServices Services 
    {
      get
      {
        return RSLanguageServices.Instance;
      }
    }
#region factory

    /// <summary>
    /// Supplies error nodes for both location-based and text-based failures and wraps existing
    /// nodes in a Builder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private class NodeFactory : Factory<RSSysdateFunction, Builder>
    {
      protected override RSSysdateFunction CreateErrorNode(ref LocationInfo location)
      {
          return new RSSysdateFunction (ref location);
      }

      protected override RSSysdateFunction CreateErrorNode(Sequence<PlainAtom> text)
      {
          return new RSSysdateFunction (text);
      }

      public override Builder CreateBuilder(RSSysdateFunction node)
      {
          return new Builder (node);
      }
    }
#endregion

#region serializer
    /// <summary>
    /// Distinct from the keys of the other two node types here; Serializer.Key returns it.
    /// </summary>
    private const long uniqueKey = 639276723833016504L;
    
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so a composition container can discover it
    /// without explicit registration.
    /// </summary>
    [ExportAttribute(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal class Serializer : CompoundSerializer<RSSysdateFunction>
    {
      public override long Key
      {
        get
        {
          return RSSysdateFunction.uniqueKey;
        }
      }

      /// <summary>
      /// Writes children in slot order; CreateObject must read them back in the same order.
      /// </summary>
      protected override void WriteChildren(RSSysdateFunction node, SerializerContext ctx)
      {
        ctx.Write(node.Sysdate);
      }

      /// <summary>
      /// Uses the unvalidated filler constructor, so whatever ctx.Read returns is stored without
      /// the MemberValidation check.
      /// </summary>
      protected override RSSysdateFunction CreateObject(SerializerContext ctx)
      {
        return new RSSysdateFunction((RSKeyword) ctx.Read(), 0);
      }
    }
#endregion

    #region static initializations
    /// <summary>
    /// Filled once by the static constructor and read, then discarded, by the instance
    /// constructors.
    /// </summary>
    private static readonly Nil InitToken;

    static RSSysdateFunction()
    {
      InitToken = RSLanguageServices.InitToken;
    }
    #endregion
    /// <summary>
    /// Has no settable members. With an origin, BuildImpl copies the origin's keyword; without one,
    /// RSEmit.Instance.SysdateFunction is called with no keyword argument.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class Builder : CompoundBuilder<RSSysdateFunction>
    {

      public Builder(RSSysdateFunction origin = null): base(origin)
      {
      }

      public override int TypeId
      {
        get
        {
          return RSConstants.SysdateFunction;
        }
      }

      protected override RSSysdateFunction BuildImpl()
      {
        // With an origin, the builder has nothing to change, so the result is a copy of the origin
        // tracked with CopyTrackerToken.
        if(this.Origin != null)
        {
            return this.Origin.Copy(this.CopyTrackerToken);
        }
        try
        {
          // Only the builder's Comments are passed to the emitter.
          return RSEmit.Instance.SysdateFunction(Comments);
        }
        catch(System.ArgumentNullException mne)
        {
          // An ArgumentNullException from the emitter is handed to GetMissingMemberException, and
          // the exception that call returns is thrown instead.
          throw this.GetMissingMemberException(mne);
        }
      }
    }

    /// <summary>
    /// Backing field for the lazily created Factory; it stays null until first access.
    /// </summary>
    private static RSSysdateFunction.NodeFactory factory;
  }
}
namespace Miberia.RS.Sql.Ast
{
  /// <summary>
  /// TOP n operator. Represents a limit on number of rows returned.
  /// Operator order in Select statements:
  /// <code>
  /// SELECT TOP &lt;n&gt; col1, col2, ..., colN
  /// FROM Sales
  /// WHERE col1 = val;
  /// </code>
  /// Documentation link:https://docs.aws.amazon.com/redshift/latest/dg/r_SELECT_list.html#SELECT-list-TOP
  /// </summary>
  [GrammarElement("TOP"), Category("Query")]
  public class RSTopClause: SqlCompound, ISqlSelectBodyStartOption, ISqlCompound
  {
    /// <summary>
    /// Node name string, kept separate from the numeric AstType constant.
    /// </summary>
    public const string NodeName = "TopClause";
    #region members

    /// <summary>
    /// Leading TOP keyword. Copy always reuses it, and the Builder has no member for it.
    /// </summary>
    public readonly SqlKeyword Top;
    /// <summary>
    /// Gets the literal value that indicates the maximum number of 
    /// rows to return.
    /// </summary>
    public readonly SqlLiteralExpr Number;

    #endregion

    #region factory

    /// <summary>
    /// Creates a <see cref="RSTopClause"/> object and it's related members.
    /// <returns>new RSTopClause object</returns>
    /// <exception cref="System.ArgumentNullException" cref="System.ArgumentNullException">Thrown when one or mor required arguments are null.</exception>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal RSTopClause(SqlKeyword top, SqlLiteralExpr number)
    : this(RSTopClause.MemberValidation(top, number) ? top : null, number, 0)
    {
    }


    /// <summary>
    /// Checks Top before Number, so only the first missing member is reported. With both null the
    /// exception names Top; with only Number null it names Number.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private static bool MemberValidation(SqlKeyword top, SqlLiteralExpr number)
    {
        string name = null;
        if (top == null)  name = "Top";

        else if (number == null)  name = "Number";
        
        if(name != null)
        {
            throw new System.ArgumentNullException(name, "RSTopClause must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Unvalidated constructor used by the serializer. The int parameter only separates its
    /// signature from the validating two-argument constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSTopClause(SqlKeyword top, SqlLiteralExpr number, int __filler) : base(0)
    {
        _ = InitToken;
        this.Top = top;
        this.Number = number;
    }

    /// <summary>
    /// Validating constructor that also records a source location; MemberValidation runs before the
    /// target constructor receives the arguments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal RSTopClause(SqlKeyword top, SqlLiteralExpr number, ref LocationInfo locationInfo)
    : this(ref locationInfo, RSTopClause.MemberValidation(top, number) ? top : null, number)
    {
    }


    /// <summary>
    /// Stores both children unchecked and marks the node as non-error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSTopClause(ref LocationInfo locationInfo, SqlKeyword top, SqlLiteralExpr number)
    : base(ref locationInfo, isError:false)
    {
        _ = InitToken;
        this.Top = top;
        this.Number = number;
    }

    /// <summary>
    /// Leaves Top and Number null and passes the error flag and location to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSTopClause(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError:isError)
    {
        _ = InitToken;
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal RSTopClause(Sequence<PlainAtom> text)
    : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Creates a <see cref="RSTopClause"/> error not.
    /// <param name="locationInfo">Location of the error not</param>
    /// <returns>new RSTopClause object representing an error not</returns>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal RSTopClause(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError:true)
    {
        _ = InitToken;
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSTopClause(PlainAtom node)
    : base(node)
    {
        _ = InitToken;
    }

    #endregion

    /// <summary>
    /// Same constant as Builder.TypeId.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int AstType
    {
      get
      {
        return RSConstants.TopClause;
      }
    }

    /// <summary>
    /// Slot 0 is Top and slot 1 is Number, matching the constructor parameter order and the
    /// serializer write order; any other index throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
        {
          return slot.Fill(this.Top);
        }
        case 1:
        {
          return slot.Fill(this.Number);
        }
        default:
        {
          throw new System.ArgumentException("Index out of bounds");
        }
      }
    }

    /// <summary>
    /// Two children, so GetSlot accepts only indices 0 and 1.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    /// <summary>
    /// Lazily creates the NodeFactory and caches it in the factory field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public static Factory<RSTopClause, Builder> Factory
    {
      get
      {
        return factory != null ? factory : (factory = new NodeFactory());
      }
    }


    /// <summary>
    /// A null number means keep the current one, so a copy can replace the row count but never
    /// clear it. For example, Copy() yields the same Top and Number, while Copy(n) yields the same
    /// Top with n as Number.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public RSTopClause Copy(SqlLiteralExpr number = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = RSEmit.Instance.CreateTopClause(this.Top, number ?? this.Number);
        this.TrackCopy(result,trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Runs the replacer over Top, then Number, and rebuilds the clause through RSEmit.Instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return RSEmit.Instance.CreateTopClause(ctx.Apply(this.Top), ctx.Apply(this.Number));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public override LanguageServices Services 
    {
      get
      {
        return RSLanguageServices.Instance;
      }
    }
#region factory

    /// <summary>
    /// Error-node and builder factory returned by Factory.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private class NodeFactory : Factory<RSTopClause, Builder>
    {
      protected override RSTopClause CreateErrorNode(ref LocationInfo location)
      {
          return new RSTopClause (ref location);
      }

      protected override RSTopClause CreateErrorNode(Sequence<PlainAtom> text)
      {
          return new RSTopClause (text);
      }

      public override Builder CreateBuilder(RSTopClause node)
      {
          return new Builder (node);
      }
    }
#endregion

#region serializer
    /// <summary>
    /// Serialization key for this type, returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723833018410L;
    
    [ExportAttribute(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal class Serializer : CompoundSerializer<RSTopClause>
    {
      public override long Key
      {
        get
        {
          return RSTopClause.uniqueKey;
        }
      }

      /// <summary>
      /// Writes Top, then Number; CreateObject reads in this order, so the two methods must change
      /// together.
      /// </summary>
      protected override void WriteChildren(RSTopClause node, SerializerContext ctx)
      {
        ctx.Write(node.Top);
        ctx.Write(node.Number);
      }

      /// <summary>
      /// Reads Top, then Number, and builds through the filler constructor, which skips
      /// MemberValidation.
      /// </summary>
      protected override RSTopClause CreateObject(SerializerContext ctx)
      {
        return new RSTopClause((SqlKeyword) ctx.Read(), (SqlLiteralExpr) ctx.Read(), 0);
      }
    }
#endregion

    #region static initializations
    /// <summary>
    /// Set by the static constructor from RSLanguageServices.InitToken and read by each instance
    /// constructor.
    /// </summary>
    private static readonly Nil InitToken;

    static RSTopClause()
    {
      InitToken = RSLanguageServices.InitToken;
    }
    #endregion
    /// <summary>
    /// Exposes only Number for editing. The TOP keyword comes from the origin when copying and is
    /// not passed to RSEmit.Instance.TopClause otherwise.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class Builder : CompoundBuilder<RSTopClause>
    {
      /// <summary>
      /// Holds the row-count literal either as a value through SetValue or as a nested builder
      /// through SetBuilder; BuildImpl reads it with GetValue.
      /// </summary>
      private Member<SqlLiteralExpr> number;

      /// <summary>
      /// Seeds number from the origin by assigning Value directly, so seeding does not go through
      /// the null-checking Number setter.
      /// </summary>
      public Builder(RSTopClause origin = null): base(origin)
      {
        if (origin != null)
        {
          this.number.Value = origin.Number;
        }
      }

      public override int TypeId
      {
        get
        {
          return RSConstants.TopClause;
        }
      }

      /// <summary>
      /// The getter returns the stored value. The setter rejects null with ArgumentNullException
      /// before handing the value and this builder to SetValue.
      /// </summary>
      public SqlLiteralExpr Number
      {
        get
        {
          return this.number.Value;
        }
        set
        {
          this.number.SetValue(value ?? throw new System.ArgumentNullException("value", "Number value can't be null."), this);
        }
      }

      /// <summary>
      /// Returns a nested builder for the Number member, created through the given factory; the
      /// generic constraints limit it to builders of SqlLiteralExpr nodes.
      /// </summary>
      public TBuilder GetNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlLiteralExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return  ((IBaseBuilder)this).GetBuilder(factory, ref this.number);
      }

      /// <summary>
      /// Places a nested builder in the Number member; the constraint limits it to builders of
      /// SqlLiteralExpr nodes.
      /// </summary>
      public void SetNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlLiteralExpr
      {
        this.number.SetBuilder(builder, this);
      }

      /// <summary>
      /// Returns a proxy over the number field. The static lambda returns that field by ref, so the
      /// proxy works on this builder's member in place.
      /// </summary>
      public MemberProxy<SqlLiteralExpr> GetNumberSlot()
      {
        return CreateMemberProxy(this, static (builder) => ref builder.number);
      }

      protected override RSTopClause BuildImpl()
      {
        if(this.Origin != null)
        {
            // number still holds the origin's literal unless it was changed. If GetValue returns
            // null, Copy falls back to the origin's Number.
            return this.Origin.Copy(this.number.GetValue(), this.CopyTrackerToken);
        }
        try
        {
          // Without an origin, only the number and the comments are passed to the emitter; any
          // ArgumentNullException it throws is rethrown below through GetMissingMemberException.
          return RSEmit.Instance.TopClause(this.number.GetValue(), Comments);
        }
        catch(System.ArgumentNullException mne)
        {
          throw this.GetMissingMemberException(mne);
        }
      }
    }

    /// <summary>
    /// Backing field for Factory; it stays null until first access.
    /// </summary>
    private static RSTopClause.NodeFactory factory;
  }
}
namespace Miberia.RS.Sql.Ast
{
  /// <summary>
  /// DDB encrypted option. Amazon S3 supports both server-side encryption and client-side encryption. Documentation describes server-side encryption, which means that Amazon S3 encrypts the data at the object level. When you download objects encrypted using server-side encryption, your client application doesn't need to decrypt the object data because Amazon S3 handles the encryption as it accesses objects.
  /// Syntax: ENCRYPTED [ AUTO ]
  /// Documentation link:https://docs.aws.amazon.com/redshift/latest/dg/r_UNLOAD.html
  /// </summary>
  public class RSEncryptedOption: RSUnloadOptionWithKeyword
  {
    /// <summary>
    /// Node name string. The keyword child comes from RSUnloadOptionWithKeyword, and this class
    /// adds Auto as its second slot.
    /// </summary>
    public const string NodeName = "EncryptedOption";
    #region members

    /// <summary>
    /// Link to the translation of the optional AUTO keyword.
    /// </summary>
    [Last]
    public readonly RSKeyword Auto;

    #endregion

    #region factory

    /// <summary>
    /// Creates a <see cref="RSEncryptedOption"/> object and it's related members.
    /// <returns>new RSEncryptedOption object</returns>
    /// <exception cref="System.ArgumentNullException" cref="System.ArgumentNullException">Thrown when one or mor required arguments are null.</exception>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal RSEncryptedOption(RSUnloadOptionKeyword keyword, RSKeyword auto)
    : this(RSEncryptedOption.MemberValidation(keyword, auto) ? keyword : null, auto, 0)
    {
    }


    /// <summary>
    /// Checks Keyword before Auto, so with both null the exception names Keyword. Auto is required
    /// here as well, and a null Auto on its own gives the name Auto.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private static bool MemberValidation(RSUnloadOptionKeyword keyword, RSKeyword auto)
    {
        string name = null;
        if (keyword == null)  name = "Keyword";

        else if (auto == null)  name = "Auto";
        
        if(name != null)
        {
            throw new System.ArgumentNullException(name, "RSEncryptedOption must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Hands keyword to the base constructor and sets Auto itself. The int is only a signature
    /// separator, and this path skips validation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSEncryptedOption(RSUnloadOptionKeyword keyword, RSKeyword auto, int __filler) : base(keyword, 0)
    {
        this.Auto = auto;
    }

    /// <summary>
    /// Validating constructor that also records a location; both children are checked before the
    /// base constructor runs.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal RSEncryptedOption(RSUnloadOptionKeyword keyword, RSKeyword auto, ref LocationInfo locationInfo)
    : this(ref locationInfo, RSEncryptedOption.MemberValidation(keyword, auto) ? keyword : null, auto)
    {
    }


    /// <summary>
    /// Passes keyword and location to the base constructor and stores Auto unchecked.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSEncryptedOption(ref LocationInfo locationInfo, RSUnloadOptionKeyword keyword, RSKeyword auto)
    : base(ref locationInfo, keyword)
    {
        this.Auto = auto;
    }

    /// <summary>
    /// Takes only a location and an error flag; Auto is not set here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSEncryptedOption(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError:isError)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal RSEncryptedOption(Sequence<PlainAtom> text)
    : base(text)
    {
    }

    /// <summary>
    /// Creates a <see cref="RSEncryptedOption"/> error not.
    /// <param name="locationInfo">Location of the error not</param>
    /// <returns>new RSEncryptedOption object representing an error not</returns>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal RSEncryptedOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError:true)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected RSEncryptedOption(PlainAtom node)
    : base(node)
    {
    }

    #endregion

    /// <summary>
    /// Same constant as Builder.TypeId.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int AstType
    {
      get
      {
        return RSConstants.EncryptedOption;
      }
    }

    /// <summary>
    /// Slot 0 is the inherited Keyword and slot 1 is Auto, the same order that the serializer and
    /// Replace use.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
        {
          return slot.Fill(this.Keyword);
        }
        case 1:
        {
          return slot.Fill(this.Auto);
        }
        default:
        {
          throw new System.ArgumentException("Index out of bounds");
        }
      }
    }

    /// <summary>
    /// Two children, so GetSlot accepts only indices 0 and 1.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    /// <summary>
    /// Lazily creates the NodeFactory and caches it in the factory field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public static Factory<RSEncryptedOption, Builder> Factory
    {
      get
      {
        return factory != null ? factory : (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Hook called through the base option type. Routing it to the typed Copy keeps Auto, a field
    /// the base class cannot see.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override RSUnloadOptionWithKeyword CopyUnloadOptionWithKeyword(RSUnloadOptionKeyword keyword, ICopyTrackerTokenSource trackerTokenSource) 
    {
      return this.Copy(keyword, trackerTokenSource);
    }

    /// <summary>
    /// A null keyword keeps the current Keyword, and Auto is always carried over unchanged. For
    /// example, Copy(k) yields k with the same Auto, while Copy() yields both current children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public RSEncryptedOption Copy(RSUnloadOptionKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = RSEmit.Instance.CreateEncryptedOption((keyword == null ? this.Keyword : keyword), this.Auto);
        this.TrackCopy(result,trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Runs the replacer over Keyword, then Auto, and rebuilds the option. Each result is cast back
    /// to its slot type, which throws InvalidCastException if a replacement has another type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return RSEmit.Instance.CreateEncryptedOption((RSUnloadOptionKeyword)ctx.Apply(this.Keyword), (RSKeyword)ctx.Apply(this.Auto));
    }
#region factory

    /// <summary>
    /// Error-node and builder factory returned by Factory.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private class NodeFactory : Factory<RSEncryptedOption, Builder>
    {
      protected override RSEncryptedOption CreateErrorNode(ref LocationInfo location)
      {
          return new RSEncryptedOption (ref location);
      }

      protected override RSEncryptedOption CreateErrorNode(Sequence<PlainAtom> text)
      {
          return new RSEncryptedOption (text);
      }

      public override Builder CreateBuilder(RSEncryptedOption node)
      {
          return new Builder (node);
      }
    }
#endregion

#region serializer
    /// <summary>
    /// Serialization key for this type, returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723833020843L;
    
    [ExportAttribute(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal class Serializer : CompoundSerializer<RSEncryptedOption>
    {
      public override long Key
      {
        get
        {
          return RSEncryptedOption.uniqueKey;
        }
      }

      /// <summary>
      /// Writes Keyword, then Auto, mirrored by the two reads in CreateObject.
      /// </summary>
      protected override void WriteChildren(RSEncryptedOption node, SerializerContext ctx)
      {
        ctx.Write(node.Keyword);
        ctx.Write(node.Auto);
      }

      /// <summary>
      /// Reads the children in write order and uses the unvalidated filler constructor.
      /// </summary>
      protected override RSEncryptedOption CreateObject(SerializerContext ctx)
      {
        return new RSEncryptedOption((RSUnloadOptionKeyword) ctx.Read(), (RSKeyword) ctx.Read(), 0);
      }
    }
#endregion
    /// <summary>
    /// Lets callers change only the option keyword. Auto is not a builder member: it comes from the
    /// origin when copying and is not passed to RSEmit.Instance.EncryptedOption otherwise.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class Builder : CompoundBuilder<RSEncryptedOption>
    {
      /// <summary>
      /// Plain field rather than a Member wrapper, so it has no nested-builder support; the setter
      /// flags changes through SetModified.
      /// </summary>
      private RSUnloadOptionKeyword keyword;

      /// <summary>
      /// Seeds from the origin by writing the field directly, which bypasses the setter and its
      /// SetModified call.
      /// </summary>
      public Builder(RSEncryptedOption origin = null): base(origin)
      {
        if (origin != null)
        {
          this.keyword = origin.Keyword;
        }
      }

      public override int TypeId
      {
        get
        {
          return RSConstants.EncryptedOption;
        }
      }

      public RSUnloadOptionKeyword Keyword
      {
        get
        {
          return this.keyword;
        }
        set
        {
          // Null is refused only when there is no origin. With an origin, a null keyword makes the
          // Copy in BuildImpl keep the origin's Keyword.
          if (this.Origin == null && value == null)
          {
            throw new System.ArgumentNullException("value", "Keyword value can't be null.");
          }
          this.keyword = value;
          // Marks the builder as changed after every assignment, including a null one accepted
          // while an origin is set.
          this.SetModified();
        }
      }

      protected override RSEncryptedOption BuildImpl()
      {
        if(this.Origin != null)
        {
            // Copy receives the current keyword, which is the origin's unless the setter changed
            // it; null falls back to the origin's Keyword.
            return this.Origin.Copy(this.keyword, this.CopyTrackerToken);
        }
        try
        {
          // Without an origin, only the keyword and the comments are passed to the emitter.
          return RSEmit.Instance.EncryptedOption(this.keyword, Comments);
        }
        catch(System.ArgumentNullException mne)
        {
          // Hands the emitter's ArgumentNullException to GetMissingMemberException and throws the
          // exception that call returns.
          throw this.GetMissingMemberException(mne);
        }
      }
    }

    /// <summary>
    /// Backing field for Factory; it stays null until first access.
    /// </summary>
    private static RSEncryptedOption.NodeFactory factory;
  }
}
