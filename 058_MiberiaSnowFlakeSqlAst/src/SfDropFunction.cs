/*
 * An AST node for a Snowflake DROP FUNCTION statement that extends the ANSI SqlDropFunction node
 * with a parenthesized, comma-separated list of argument data types. The internal constructors
 * check the required members with MemberValidation and then chain to protected constructors that
 * set the fields; other constructors create error or text-only nodes, which the nested factory
 * uses. GetSlot, Replace and the nested Serializer all visit the seven children in the same source
 * order, so these must stay aligned. The nested Builder holds editable IfExists and sequence
 * members, and its BuildImpl either copies an origin node or emits a new node through SfEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
  /// <remarks>
  /// Grammar: ( <code>DropFunction := 'DROP' 'FUNCTION' IfExists? FunctionNames Lpar Datatypes Rpar</code> )
  /// </remarks>
  public class SfDropFunction : SqlDropFunction
  {
    #region Members
    /// <summary>
    /// The After attributes name the member each field follows, which places the three new tokens
    /// after the inherited FunctionNames in grammar order.
    /// </summary>
    [After("FunctionNames")] public readonly SqlPunctuator Lpar;
    [After("Lpar")] public readonly Sequence<SqlDataType, SqlComma> Datatypes;
    [After("Datatypes")] public readonly SqlPunctuator Rpar;
    #endregion
    #region Class data acquisition
    /// <summary>Name of the factory method for this production.</summary>
    public const string NodeName = "DropFunction";
    /// <summary>
    /// Set in the static constructor from SfLanguageServices.InitToken; reading that static field
    /// makes the language services type initialize first.
    /// </summary>
    static readonly Nil InitToken;
    /// <summary>
    /// Returned as the serializer Key, which identifies this node type among the exported
    /// serializer delegates.
    /// </summary>
    private const long uniqueKey = 639276724022998657L;

    static SfDropFunction()
    {
      InitToken = SfLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfDropFunction, SfDropFunction.Builder>
    {
      protected override SfDropFunction CreateErrorNode(ref LocationInfo location)
      {
        return new SfDropFunction(ref location);
      }

      protected override SfDropFunction CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfDropFunction(text);
      }
      
      public override SfDropFunction.Builder CreateBuilder(SfDropFunction node)
      {
        return new SfDropFunction.Builder(node);
      }
    }

    /// <summary>
    /// Created on the first read of the Factory property and reused afterwards.
    /// </summary>
    static NodeFactory factory;

    /// <summary>
    /// MemberValidation runs inside the this(...) arguments, so a null member throws before any
    /// base constructor runs; the ternary always yields drop, because validation either returns
    /// true or throws. The trailing 0 selects the unvalidated overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> datatypes, SqlPunctuator rpar) 
      : this(MemberValidation(drop, function, functionNames, lpar, datatypes, rpar) ? drop : null, function, ifExists, functionNames, lpar, datatypes, rpar, 0)
    {
    }
    
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword drop, SqlKeyword function, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> datatypes, SqlPunctuator rpar)
    {
      // Tests the required members in declaration order and reports only the first null one, e.g.
      // a null lpar with everything else set yields "Lpar"; IfExists is not checked because an
      // absent clause is an empty Option.
      var valnull = drop == null ? "Drop" : function == null ? "Function" : functionNames == null ? "FunctionNames" : lpar == null ? "Lpar" : datatypes == null ? "Datatypes" : rpar == null ? "Rpar" : null;
      if (valnull != null) {
        throw new ArgumentNullException(valnull, "SfDropFunction must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// The unused __filler argument only sets this signature apart from the validating one; it does
    /// no null checks and is also what the deserializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> datatypes, SqlPunctuator rpar, int __filler)
      : base(drop, function, ifExists, functionNames, 0)
    {
      _ = SfDropFunction.InitToken;
      this.Lpar = lpar;
      this.Datatypes = datatypes;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Same validation as the location-free overload, then chains to the protected constructor that
    /// takes the location first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> datatypes, SqlPunctuator rpar, ref LocationInfo locationInfo) 
      : this(ref locationInfo, MemberValidation(drop, function, functionNames, lpar, datatypes, rpar) ? drop : null, function, ifExists, functionNames, lpar, datatypes, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfDropFunction(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> datatypes, SqlPunctuator rpar)
      : base(ref locationInfo, drop, function, ifExists, functionNames)
    {
      _ = SfDropFunction.InitToken;
      this.Lpar = lpar;
      this.Datatypes = datatypes;
      this.Rpar = rpar;
    }
    
    /// <summary>
    /// Error-node constructors set none of Lpar, Datatypes or Rpar, so on such nodes these fields
    /// keep their default null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDropFunction(ref 	LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = SfDropFunction.InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SfDropFunction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
      _ = SfDropFunction.InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SfDropFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
    {
      _ = SfDropFunction.InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected SfDropFunction(PlainAtom node) : base(node) 
    {
      _ = SfDropFunction.InitToken;
    }

    /// <summary>Obtains the type identifier of this node.</summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.DropFunction;

    /// <summary>Fills the slots with AST nodes.</summary>
    /// <param name="index">Index of the child to get.</param>
    /// <param name="slot">Slot reference.</param>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Children come out in source order: DROP, FUNCTION, IF EXISTS, names, '(', types, ')'. Any
      // index outside 0 to 6 throws, which matches SlotCount of 7.
      switch (index)
      {
        case 0:
          return slot.Fill(this.Drop);

        case 1:
          return slot.Fill(this.Function);

        // The optional and sequence members fill the slot themselves, since they may be absent or
        // hold several nodes.
        case 2:
          return this.IfExists.Fill(ref slot);

        case 3:
          return this.FunctionNames.Fill(ref slot);

        case 4:
          return slot.Fill(this.Lpar);

        case 5:
          return this.Datatypes.Fill(ref slot);

        case 6:
          return slot.Fill(this.Rpar);

        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>Maximum number of children in this node.</summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;

    /// <summary>Returns the node factory object.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfDropFunction, Builder> Factory 
    {
      get 
      {
        return factory ?? (factory = new NodeFactory());
      }
    }
    #endregion

    #region Node builders
    [ExcludeFromCodeCoverage]
    public SfDropFunction Copy(Option<SqlIfNotExists>? ifExists = default, Sequence<SqlName, SqlComma> functionNames = null, Sequence<SqlDataType, SqlComma> datatypes = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Drop, Function, Lpar and Rpar are always kept from this node. The nullable Option tells
      // "not passed" apart from an explicit empty Option: Copy() keeps the current IfExists, while
      // passing an Option without a value drops the IF EXISTS clause.
      var x = SfEmit.Instance.CreateDropFunction(this.Drop, this.Function, ifExists.HasValue ? ifExists.Value : this.IfExists, functionNames ?? this.FunctionNames, this.Lpar, datatypes ?? this.Datatypes, this.Rpar);
      // Records the new node as a copy of this one, using the caller's tracker token source when
      // given.
      base.TrackCopy(x, trackerTokenSource);
      return x;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each of the seven children goes through the context before a new node is emitted, in the
      // same order as GetSlot.
      return SfEmit.Instance.CreateDropFunction(ctx.Apply(this.Drop), ctx.Apply(this.Function), ctx.Apply(this.IfExists), ctx.Apply(this.FunctionNames), ctx.Apply(this.Lpar), ctx.Apply(this.Datatypes), ctx.Apply(this.Rpar));
    }
    #endregion

    /// <summary>Returns the language services of this node.</summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfDropFunction>
    {
      /// <summary>
      /// Must stay unique across serializers, since it pairs written data with this CreateObject.
      /// </summary>
      public override long Key => uniqueKey;

      protected override void WriteChildren(SfDropFunction node, SerializerContext ctx)
      {
        // The write order here must match the read order in CreateObject exactly, or every later
        // child is read as the wrong type.
        ctx.Write(node.Drop);
        ctx.Write(node.Function);
        node.IfExists.Serialize(ctx);
        node.FunctionNames.Serialize(ctx);
        ctx.Write(node.Lpar);
        node.Datatypes.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      protected override SfDropFunction CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so deserialized nodes skip the null-member check.
        return new SfDropFunction((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<SqlDataType, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
      }
    }
    #endregion

    #region Builder
    /// <summary>Provides a way to create and edit <c>SfDropFunction</c>.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfDropFunction>
    {
      /// <summary>
      /// Holds either a finished SqlIfNotExists value or a child builder for it; BuildImpl prefers
      /// the builder's output.
      /// </summary>
      BaseBuilder.Member<SqlIfNotExists> ifExists;
      Sequence<SqlName, SqlComma> functionNames;
      SequenceBuilder<SqlName, SqlComma> functionNamesBuilder;
      Sequence<SqlDataType, SqlComma> datatypes;
      SequenceBuilder<SqlDataType, SqlComma> datatypesBuilder;
      
      /// <summary>Builder constructor.</summary>
      /// <param name="origin">an optional original node.</param>
      public Builder(SfDropFunction origin = null)
        : base(origin)
      {
        if (origin != null) 
        {
          // Only a present clause is copied, so an origin without IF EXISTS leaves the member
          // empty.
          if (origin.IfExists.HasValue) 
          {
            this.ifExists.Value = origin.IfExists.Value;
          }
          this.functionNames = origin.FunctionNames;
          this.datatypes = origin.Datatypes;
        }
      }

      /// <summary>Obtains the type identifier of the node.</summary>
      public override int TypeId => SfConstants.DropFunction;



      // SqlIfNotExists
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

      public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
      }
      public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
      {
        ifExists.SetBuilder(builder, this);
      }

      public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
      {
        return CreateMemberProxy<Builder, SqlIfNotExists>(this, (builder) => ref builder.ifExists);
      }

      /// <summary>Obtains the builder for the FunctionNames member.</summary>
      public SequenceBuilder<SqlName, SqlComma> FunctionNamesBuilder
      {
        get 
        {
          // Created from the current sequence on first access; BuildImpl then takes its built
          // result over the plain field.
          return functionNamesBuilder ?? (functionNamesBuilder = CreateSequenceBuilder<SqlName, SqlComma>(this.functionNames));
        }
      }

      public Sequence<SqlName, SqlComma> FunctionNames 
      {
        get 
        {
          return this.functionNames;
        }
        set 
        {
          this.functionNames = value;
          SetModified();
          // Dropping the cached builder keeps an older builder from overriding the value just
          // assigned when BuildImpl runs.
          this.functionNamesBuilder = null;
        }
      }

      /// <summary>Obtains the builder for the Datatypes member.</summary>
      public SequenceBuilder<SqlDataType, SqlComma> DatatypesBuilder
      {
        get 
        {
          return datatypesBuilder ?? (datatypesBuilder = CreateSequenceBuilder<SqlDataType, SqlComma>(this.datatypes));
        }
      }

      public Sequence<SqlDataType, SqlComma> Datatypes 
      {
        get 
        {
          return this.datatypes;
        }
        set 
        {
          this.datatypes = value;
          SetModified();
          // Same reason as for FunctionNames: a stale sequence builder would otherwise win over
          // this assignment.
          this.datatypesBuilder = null;
        }
      }

      /// <summary>Performs the construction of the node.</summary>
      /// <returns>Constructed node.</returns>
      protected override SfDropFunction BuildImpl()
      {
        if (base.Origin != null) 
        {
          // With an origin, the node is rebuilt through Copy, so the origin's DROP, FUNCTION and
          // parenthesis tokens are kept. IfExists is always passed as an explicit Option, so the
          // builder's value, even an empty one, replaces the origin's.
          return base.Origin.Copy(ifExists: Option.New<SqlIfNotExists>(((IBuilder<SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value), functionNames: ((BaseBuilder<Sequence<SqlName, SqlComma>>)this.functionNamesBuilder)?.Build() ?? this.functionNames, datatypes: ((BaseBuilder<Sequence<SqlDataType, SqlComma>>)this.datatypesBuilder)?.Build() ?? this.datatypes, trackerTokenSource: base.CopyTrackerToken);
        }
        else 
        {
          try
          {
            // Without an origin, a new node is emitted from the builder's members plus any
            // collected comments.
            return SfEmit.Instance.DropFunction(ifExists: ((IBuilder<SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value, functionNames: ((BaseBuilder<Sequence<SqlName, SqlComma>>)this.functionNamesBuilder)?.Build() ?? this.functionNames, datatypes: ((BaseBuilder<Sequence<SqlDataType, SqlComma>>)this.datatypesBuilder)?.Build() ?? this.datatypes, comments: base.Comments);
          }
          catch (ArgumentNullException ex)
          {
            // An ArgumentNullException raised while building is turned into the base builder's
            // missing-member exception.
            throw base.GetMissingMemberException(ex);
          }
        }
      }
    }
    #endregion
  }
}
