/*
 * Defines the syntax-tree node for a COPY source or target written as a parenthesised query
 * sequence, plus its factory, serializer and builder. The node holds three children, opening
 * punctuator, query sequence and closing punctuator, and that order is repeated by slot access,
 * serialization and validation. Public constructors reject any null child before chaining to
 * protected constructors that only assign, and the serializer bypasses that check through the
 * filler overload. The builder edits only the query sequence, either as a stored Sequence or
 * through a lazily created SequenceBuilder, and builds by copying an origin or emitting through
 * PgEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
  public class PgCopyQueryOption : PgCompound, IPgCopyTargetOrSource
  {

    #region Members                                   

    public readonly SqlPunctuator Lpar;
    
    /// <summary>
    /// Required child; a sequence reference, distinct from its contents, which the validation does
    /// not inspect.
    /// </summary>
    public readonly Sequence<ISqlQuery> Query;
    
    public readonly SqlPunctuator Rpar;
                                                      
    #endregion
    #region NodeConstants                           

    public new const string NodeName = "CopyQueryOption";

    /// <summary>
    /// Value this type's serializer reports as its Key.
    /// </summary>
    private const long uniqueKey = 639276723731645320L;

    #endregion
    #region Constructors                     

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCopyQueryOption(SqlPunctuator lpar, Sequence<ISqlQuery> query, SqlPunctuator rpar) : this(MemberValidation(lpar, query, rpar) ? lpar : default, query, rpar, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<ISqlQuery> query, SqlPunctuator rpar)
    {
      string memberName = lpar is null ? "Lpar" : query is null ? "Query" : rpar is null ? "Rpar" : null;
      if (memberName is not null)
        throw new ArgumentNullException(memberName, "PgCopyQueryOption must not contain null members.");
      return true;    
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCopyQueryOption(SqlPunctuator lpar, Sequence<ISqlQuery> query, SqlPunctuator rpar, int __filler) : base(0)
    {
      this.Lpar = lpar;
      this.Query = query;
      this.Rpar = rpar;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCopyQueryOption(SqlPunctuator lpar, Sequence<ISqlQuery> query, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, query, rpar) ? lpar : default, query, rpar) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCopyQueryOption(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<ISqlQuery> query, SqlPunctuator rpar) : base(ref locationInfo, false)
    {
      this.Lpar = lpar;
      this.Query = query;
      this.Rpar = rpar;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCopyQueryOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgCopyQueryOption(Sequence<PlainAtom> text) : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgCopyQueryOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCopyQueryOption(PlainAtom node) : base(node) { }
    #endregion
    #region Methods                             

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.CopyQueryOption; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(Lpar);
        case 1:
          return this.Query.Fill(ref slot);
        case 2:
          return slot.Fill(Rpar);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    #endregion // Methods                             
    #region NodeFactory        

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<PgCopyQueryOption, Builder> Factory => factory ?? (factory = new NodeFactory());

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgCopyQueryOption Copy(Sequence<ISqlQuery> query = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = PgEmit.Instance.CreateCopyQueryOption(this.Lpar, query ?? this.Query, this.Rpar);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // All three children pass through the replacer context, including the punctuators that Copy
      // never changes.
      return PgEmit.Instance.CreateCopyQueryOption(ctx.Apply(this.Lpar), ctx.Apply(this.Query), ctx.Apply(this.Rpar));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgCopyQueryOption, Builder>
    {

      protected override PgCopyQueryOption CreateErrorNode(ref LocationInfo location) 
      {
        return new PgCopyQueryOption(ref location);
      }
      protected override PgCopyQueryOption CreateErrorNode(Sequence<PlainAtom> text) 
      {
        return new PgCopyQueryOption(text);
      }

      public override Builder CreateBuilder(PgCopyQueryOption node) 
      {
        return new Builder(node);
      }
    }

    #endregion // NodeFactory        
    #region Builder            

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgCopyQueryOption>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Must write Lpar, Query, Rpar in the same order CreateObject reads them back.
      /// </summary>
      protected override void WriteChildren(PgCopyQueryOption node, SerializerContext ctx)
      {
        ctx.Write(node.Lpar);
        SequenceExt.Serialize<ISqlQuery>(node.Query, ctx);
        ctx.Write(node.Rpar);
      }

      protected override PgCopyQueryOption CreateObject(SerializerContext ctx)
      {
        // Rebuilds through the filler constructor, so deserialized children are not null-checked.
        return new PgCopyQueryOption(
        (SqlPunctuator)ctx.Read(),
        Sequence<ISqlQuery>.Read(ctx),
        (SqlPunctuator)ctx.Read(),
        0
        );
      }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgCopyQueryOption>
    {
      /// <summary>
      /// Assigns the field directly rather than through the Query setter, so a builder made from an
      /// origin does not start out marked modified.
      /// </summary>
      public Builder(PgCopyQueryOption origin = null) : base(origin) {
        if (origin is not null)
        {
          this.query = origin.Query;
        }
      }
      public override int TypeId { get { return PgConstants.CopyQueryOption; } }

      #region Members          

      /// <summary>
      /// Either this stored sequence or queryBuilder supplies the query at build time, with
      /// queryBuilder preferred when it exists.
      /// </summary>
      private Sequence<ISqlQuery> query;
      private SequenceBuilder<ISqlQuery> queryBuilder;
      
      public SequenceBuilder<ISqlQuery> QueryBuilder {
        // Created on first read from the current query and reused after that, so edits made
        // through it accumulate until Query is set again.
        get { return this.queryBuilder ?? (this.queryBuilder = CreateSequenceBuilder<ISqlQuery>(this.query)); }
      
      }
      public Sequence<ISqlQuery> Query {
        get { return this.query; }
        // Setting a new sequence marks the builder modified and drops any existing sequence
        // builder, so pending edits made through QueryBuilder are discarded.
        set { this.query = value; SetModified(); this.queryBuilder = null; }
      }
      #endregion // Members          
      #region Methods            

      /// <summary>
      /// With an origin, the result is a Copy that keeps the origin's punctuators and copy tracker
      /// token and takes only the query from this builder.
      /// </summary>
      protected override PgCopyQueryOption BuildImpl()
      {
        if (this.Origin is not null)
        {
          return this.Origin.Copy(
              this.queryBuilder?.Build() ?? this.query,
             this.CopyTrackerToken);
        }
        try
        {
          return PgEmit.Instance.CopyQueryOption(
              this.queryBuilder?.Build() ?? this.query,
  Comments
          );
        }
        catch (ArgumentNullException ex)
        {
          // Any ArgumentNullException from node creation is rethrown as the builder's
          // missing-member exception.
          throw this.GetMissingMemberException(ex);
        }
      }
      
      #endregion
    }
    #endregion
  }
}
