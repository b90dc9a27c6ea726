/*
 * Represents a T-SQL EXECUTE AS body as an immutable syntax-tree node: a keyword, a context
 * specification that is either a TSqlContextSpecification or a SqlExpr, and the execute options
 * inherited from SqlExecuteBody. The public constructors validate members before delegating to
 * protected constructors that store them, and separate constructors produce error nodes from a
 * location or raw text. GetSlot and SlotCount expose the three children by index for generic
 * traversal. The nested serializer, the Copy and Replace methods and the Builder all rebuild nodes
 * from these same three members, with Builder going through the TSqlEmit factory or a copy of its
 * origin.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

using TSqlFactory = Miberia.Transact.Sql.Ast.TSqlEmit;

namespace Miberia.Transact.Sql.Ast
{
  using System.CodeDom.Compiler;
  
  
  /// <summary>
  /// All basic information for nodes that belongs to Sql.
  /// </summary>
  public class TSqlExecuteAsBody : SqlExecuteBody
  {
    /// <summary>
    /// Keyword token of the clause; it is carried unchanged by Copy and has no setter in Builder.
    /// </summary>
    public readonly SqlKeyword Aas;
    
    /// <summary>
    /// Only one of the two alternatives is held at a time; a default Choice has Kind None, which
    /// Copy treats as "keep the current value".
    /// </summary>
    public readonly Choice<TSqlContextSpecification, SqlExpr> ContextSpecification;
    public new const string NodeName = "ExecuteAsBody";
    /// <summary>
    /// Assigned once in the static constructor and read by every instance constructor.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// Returned as the serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723842284205L;
    
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal TSqlExecuteAsBody(SqlKeyword aas, Choice<TSqlContextSpecification, SqlExpr> contextSpecification, Sequence<SqlExecuteBodyOption> executeOptions) : 
            this(((MemberValidation(aas, contextSpecification, executeOptions) ? 
            aas : 
            null)), contextSpecification, executeOptions, 0)
    {
    }
    
        /// <summary>
        /// Checks members in a fixed order and reports only the first null one: with a keyword
        /// present, an empty choice and null options, the exception names "ContextSpecification".
        /// It either throws or returns true, so the caller's ternary always passes aas through.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    private static bool MemberValidation(SqlKeyword aas, Choice<TSqlContextSpecification, SqlExpr> contextSpecification, Sequence<SqlExecuteBodyOption> executeOptions)
    {
      String err
       = (aas == null) ? "Aas" :
      (contextSpecification.Value == null) ? "ContextSpecification" :
      (executeOptions == null) ? "ExecuteOptions" :
      null;
      
      if((err != null ))
        throw new System.ArgumentNullException(err, "TSqlExecuteAsBody must not contain null members.");
      return true;
    }

        /// <summary>
        /// Stores members without validation; the unused int parameter only separates this overload
        /// from the validating one. The serializer uses it directly.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlExecuteAsBody(SqlKeyword aas, Choice<TSqlContextSpecification, SqlExpr> contextSpecification, Sequence<SqlExecuteBodyOption> executeOptions, int __filler) : 
            
            base(executeOptions, 0)
    {
      // Reading the static field guarantees the static constructor, which copies
      // TSqlLanguageServices.InitToken, has run before the node exists.
      _ = InitToken;
      this.Aas = aas;
      this.ContextSpecification = contextSpecification;
    }
    
        /// <summary>
        /// Same validation as the first constructor, but also records source location for the node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal TSqlExecuteAsBody(SqlKeyword aas, Choice<TSqlContextSpecification, SqlExpr> contextSpecification, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo) : 
            this(ref locationInfo, ((MemberValidation(aas, contextSpecification, executeOptions) ? 
            aas : 
            null)), contextSpecification, executeOptions)
    {
    }
    
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlExecuteAsBody(ref LocationInfo locationInfo, SqlKeyword aas, Choice<TSqlContextSpecification, SqlExpr> contextSpecification, Sequence<SqlExecuteBodyOption> executeOptions) : 
            base(ref locationInfo, executeOptions)
    {
      _ = InitToken;
      this.Aas = aas;
      this.ContextSpecification = contextSpecification;
    }

        /// <summary>
        /// Builds a node without members, flagged by isError; Aas and ContextSpecification stay at
        /// their defaults.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlExecuteAsBody(ref LocationInfo locationInfo, bool isError) : 
            
            base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    
        /// <summary>
        /// Error node made from raw text atoms, used by the factory's CreateErrorNode(text).
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal TSqlExecuteAsBody(Sequence<PlainAtom> text) : 
            base(text)
    {
      _ = InitToken;
    }
    
        /// <summary>
        /// Error node for a location only; passes true so the base marks it as an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal TSqlExecuteAsBody(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
      _ = InitToken;
    }

        /// <summary>
        /// Node wrapping a single PlainAtom, with no members set.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlExecuteAsBody(PlainAtom node) : 
            base(node)
    {
      _ = InitToken;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int AstType
    {
      get
      {
        return TSqlConstants.ExecuteAsBody;
      }
    }

    /// <summary>
    /// Maps child indexes 0, 1 and 2 to Aas, ContextSpecification and ExecuteOptions, matching
    /// SlotCount of 3; each child fills the slot and its result is returned as is.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
          return slot.Fill(Aas);
        case 1:
          return ContextSpecification.Fill(ref slot);
        case 2:
          return ExecuteOptions.Fill(ref slot);
      }
      // Any index outside 0..2, such as 3 or -1, reaches this throw.
      throw new System.ArgumentException("Index out of bounds");
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int SlotCount
    {
      get
      {
        return 3;
      }
    }
    
    private static NodeFactory factory = null;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public static Factory<TSqlExecuteAsBody, Builder> Factory
    {
      get
      {
        // Created on first access and reused afterwards.
        return (factory ?? (factory = new NodeFactory()));
      }
    }
    /// <summary>
    /// Supplies error nodes and builders for this node type through the shared Factory base.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<TSqlExecuteAsBody, Builder>
    {
      protected override TSqlExecuteAsBody CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlExecuteAsBody(ref location);
      }

      protected override TSqlExecuteAsBody CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlExecuteAsBody(text);
      }
      
      /// <summary>
      /// Creates a builder of TSqlExecuteAsBody nodes.
      /// </summary>
      /// <returns>A new instance of <see cref="TSqlExecuteAsBody.Builder"/></returns>
      public override Builder CreateBuilder(TSqlExecuteAsBody node)
      {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// The Export attribute registers the serializer with MEF as an ISerializerDelegate.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlExecuteAsBody>
    {

      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Writes Aas, then ContextSpecification, then ExecuteOptions; CreateObject reads them back
      /// in this exact order, so changing one order without the other breaks deserialization.
      /// </summary>
      protected override void WriteChildren(TSqlExecuteAsBody node, SerializerContext ctx)
      {
        ctx.Write(node.Aas);
        node.ContextSpecification.Serialize(ctx);
        node.ExecuteOptions.Serialize(ctx);
      }

      protected override TSqlExecuteAsBody CreateObject(SerializerContext ctx)
      {
        // Goes through the non-validating constructor, so the read values are stored as read.
        return new TSqlExecuteAsBody(((SqlKeyword)(ctx.Read())), Choice<TSqlContextSpecification, SqlExpr>.Read(ctx), Sequence<SqlExecuteBodyOption>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// Override that lets base-class code replace only the options; passing a default choice keeps
    /// the current context specification.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override SqlExecuteBody CopyExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      var temp_executeOptions = executeOptions;
      var temp_trackerTokenSource = trackerTokenSource;
      return this.Copy(default(Choice<TSqlContextSpecification, SqlExpr>), temp_executeOptions, temp_trackerTokenSource);
    }
        
    /// <summary>
    /// Every argument is optional: a default choice or null options keeps the current member, and
    /// Aas is always taken from this node. For example Copy(executeOptions: opts) returns a node
    /// with the same keyword and context but the new options.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public TSqlExecuteAsBody Copy(Choice<TSqlContextSpecification, SqlExpr> contextSpecification = default, Sequence<SqlExecuteBodyOption> executeOptions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = TSqlFactory.Instance.CreateExecuteAsBody(this.Aas, contextSpecification.Kind == ChoiceKind.None ? this.ContextSpecification : contextSpecification, executeOptions ?? this.ExecuteOptions);
      // Links the new node to this one through the tracker token, if one is given.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Rewrites each child through the replacer context and rebuilds the node through the
      // factory, so untouched children are passed as they stand.
      return TSqlEmit.Instance.CreateExecuteAsBody(ctx.Apply(this.Aas), ctx.Apply(this.ContextSpecification), ctx.Apply(this.ExecuteOptions));
    }
    
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public override Zenletia.Common.AST.LanguageServices Services
    {
      get
      {
        return TSqlLanguageServices.Instance;
      }
    }

    static TSqlExecuteAsBody()
    {
      TSqlExecuteAsBody.InitToken = TSqlLanguageServices.InitToken;
    }
    
    /// <summary>
    /// Mutable builder; when made from an origin node it builds by copying that origin, otherwise
    /// it creates a fresh node through the factory.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<TSqlExecuteAsBody>
    {
      private Choice<TSqlContextSpecification, SqlExpr> contextSpecification;
      private ChoiceBuilder<TSqlContextSpecification, SqlExpr> contextSpecificationBuilder;
      private Sequence<SqlExecuteBodyOption> executeOptions;
      private SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder;
      public Builder(TSqlExecuteAsBody origin = null) : 
          base(origin)
      {
        // Without an origin the member fields stay at default, an empty choice and null options.
        if((origin == null))
        {
          return ;
        }
        this.contextSpecification = origin.ContextSpecification;
        this.executeOptions = origin.ExecuteOptions;
      }
      
      public override int TypeId
      {
        get
        {
          return TSqlConstants.ExecuteAsBody;
        }
      }
      
      /// <summary>
      /// Created on first use from the current choice; later edits made through it win over the
      /// stored field at build time.
      /// </summary>
      public ChoiceBuilder<TSqlContextSpecification, SqlExpr> ContextSpecificationBuilder
      {
        get
        {
          if((contextSpecificationBuilder == null))
          {
            contextSpecificationBuilder = this.CreateChoiceBuilder(this.contextSpecification);
          }
          return contextSpecificationBuilder;
        }
      }
      
      public Choice<TSqlContextSpecification, SqlExpr> ContextSpecification
      {
        get
        {
          return contextSpecification;
        }
        set
        {
          // A null value is rejected only when building from scratch; with an origin, Copy would
          // fall back to the origin's value.
          if((Origin == null) && (value.Value == null))
          {
            throw new System.ArgumentNullException("value", "ContextSpecification value can\'t be null.");
          }
          contextSpecification = value;
          this.SetModified();
          // Drops any pending child builder so BuildImpl uses the value just assigned instead of a
          // stale builder's output.
          contextSpecificationBuilder = null;
        }
      }
      
      public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder
      {
        get
        {
          if((executeOptionsBuilder == null))
          {
            executeOptionsBuilder = this.CreateSequenceBuilder(this.executeOptions);
          }
          return executeOptionsBuilder;
        }
      }
      
      /// <summary>
      /// Setting this clears the options child builder for the same reason as ContextSpecification.
      /// </summary>
      public Sequence<SqlExecuteBodyOption> ExecuteOptions
      {
        get
        {
          return executeOptions;
        }
        set
        {
          executeOptions = value;
          this.SetModified();
          executeOptionsBuilder = null;
        }
      }
      
      /// <summary>
      /// Prefers output of a child builder when one exists, and the assignment inside the ternary
      /// also stores the built choice back into the field.
      /// </summary>
      protected override TSqlExecuteAsBody BuildImpl()
      {
        if((Origin != null))
        {
          TSqlExecuteAsBody origin = this.Origin;
          // With an origin, only the context and options are passed; Copy keeps the origin's
          // keyword and records the copy with CopyTrackerToken.
          return origin.Copy(this.contextSpecificationBuilder != null ? this.contextSpecification = this.contextSpecificationBuilder.Build() : this.contextSpecification, this.executeOptionsBuilder?.Build() ?? this.executeOptions, this.CopyTrackerToken);
        }
        try
        {
          TSqlFactory astFactory = TSqlEmit.Instance;
          // Without an origin, the factory builds the node from the collected members and the
          // builder's comments.
          return astFactory.ExecuteAsBody(this.contextSpecificationBuilder != null ? this.contextSpecification = this.contextSpecificationBuilder.Build() : this.contextSpecification, this.executeOptionsBuilder?.Build() ?? this.executeOptions, this.Comments);
        }
        catch(System.ArgumentNullException e)
        {
          // Turns a null-member failure from the factory into the builder's missing-member
          // exception.
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
