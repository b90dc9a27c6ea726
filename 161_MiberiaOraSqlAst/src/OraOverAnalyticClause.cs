/*
 * Represents an OVER ( ... ) construct as an immutable node with four children: the keyword, the
 * two parentheses and an optional analytic clause between them, and it serves as an
 * ISqlPostFunction. The validating constructors require the keyword and both parentheses, while
 * the analytic clause may be an empty Option. GetSlot exposes the children in source order, Copy
 * and Replace rebuild through OraEmit, and the Serializer writes and reads all four in that same
 * order. The Builder holds only the analytic clause, so the keyword and parentheses come from the
 * origin when copying or from OraEmit, together with the builder's Comments, when building new.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast {
	/// ***************************************************************************
	public class OraOverAnalyticClause : OraCompound, Miberia.AnsiSql.AST.ISqlPostFunction {
	  public readonly Miberia.AnsiSql.AST.SqlKeyword Over;
	  public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
	  /// <summary>
	  /// The only optional child, not covered by MemberValidation, and the only member the Builder
	  /// can set.
	  /// </summary>
	  public readonly Zenletia.Common.AST.Option<OraAnalyticClause> AnalaytiClause;
	  public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
	  public const string NodeName = "OverAnalyticClause";
	  private const long uniqueKey = 639276723780700341L;
	  /// <summary>
	  /// Validation runs inside the chained call because no statement may precede a this(...)
	  /// initializer; it throws before any field is stored.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
    internal OraOverAnalyticClause(Miberia.AnsiSql.AST.SqlKeyword over, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<OraAnalyticClause> analaytiClause, Miberia.AnsiSql.AST.SqlPunctuator rpar) : this(MemberValidation(over, lpar, rpar) ? over : null, lpar, analaytiClause, rpar, 0 /*filler*/) {
    }
	  /// <summary>
	  /// Checks the keyword, then the left parenthesis, then the right one, and reports only the
	  /// first that is missing; for example, with both parentheses null the exception names "Lpar".
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword over, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlPunctuator rpar) {
      string paramName = null;
      if(over == null) paramName = "Over";
      else if(lpar == null) paramName = "Lpar";
      else if(rpar == null) paramName = "Rpar";
      if(paramName != null) throw new ArgumentNullException(paramName, "OraOverAnalyticClause must not contain null members.");
      return true;
    }
	  /// <summary>
	  /// Stores all four members unchecked; Serializer.CreateObject and the validating constructor
	  /// reach it through the extra int argument.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
    protected OraOverAnalyticClause(Miberia.AnsiSql.AST.SqlKeyword over, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<OraAnalyticClause> analaytiClause, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0){
      this.Over = over;
      this.Lpar = lpar;
      this.AnalaytiClause = analaytiClause;
      this.Rpar = rpar;
    }
    
    /// <summary>
    /// Validates like the plain internal constructor, then passes the location by reference to the
    /// storing constructor, which marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraOverAnalyticClause(Miberia.AnsiSql.AST.SqlKeyword over, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<OraAnalyticClause> analaytiClause, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(over, lpar, rpar) ? over : null, lpar, analaytiClause, rpar) {
    }
    
    [ExcludeFromCodeCoverage]
    protected OraOverAnalyticClause(ref Zenletia.Common.AST.LocationInfo locationInfo,
      Miberia.AnsiSql.AST.SqlKeyword over,
      Miberia.AnsiSql.AST.SqlPunctuator lpar,
      Zenletia.Common.AST.Option<OraAnalyticClause> analaytiClause,
      Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false) {
      this.Over = over;
      this.Lpar = lpar;
      this.AnalaytiClause = analaytiClause;
      this.Rpar = rpar;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraOverAnalyticClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraOverAnalyticClause(Sequence<PlainAtom> text) : base(text) {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraOverAnalyticClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected OraOverAnalyticClause(PlainAtom node) : base(node) {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return global::Miberia.Ora.Sql.Ast.OraConstants.OverAnalyticClause;
      }
    }

    /// <summary>
    /// Slots follow source order: 0 keyword, 1 left parenthesis, 2 optional analytic clause filled
    /// by its Option, 3 right parenthesis; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
		switch (index) {
			case 0: return slot.Fill(this.Over);
			case 1: return slot.Fill(this.Lpar);
			case 2: return this.AnalaytiClause.Fill(ref slot);
			case 3: return slot.Fill(this.Rpar);
			default: throw new System.ArgumentException("Index out of bounds");
		}
	}

    /// <summary>
    /// Must equal the number of cases GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 4; }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraOverAnalyticClause, OraOverAnalyticClause.Builder> {
      [ExcludeFromCodeCoverage]
      protected override OraOverAnalyticClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new OraOverAnalyticClause(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override OraOverAnalyticClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraOverAnalyticClause(text);
      }

      public override Builder CreateBuilder(OraOverAnalyticClause node) {
        return new Builder(node);
      }
    }

    private static NodeFactory factory = null;

    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<global::Miberia.Ora.Sql.Ast.OraOverAnalyticClause, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// Only the analytic clause can be changed, and the keyword and parentheses are always taken
    /// from this node; a null argument keeps the current clause, while any Option, empty or not,
    /// replaces it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraOverAnalyticClause Copy(System.Nullable<Zenletia.Common.AST.Option<OraAnalyticClause>> analaytiClause = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = OraEmit.Instance.CreateOverAnalyticClause(this.Over,this.Lpar,analaytiClause == null ? this.AnalaytiClause : analaytiClause.Value,this.Rpar);
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    /// <summary>
    /// Runs the replacer context over all four children, the tokens included, and emits a new node
    /// from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
      return global::Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateOverAnalyticClause(ctx.Apply(this.Over)
        ,ctx.Apply(this.Lpar)
        ,ctx.Apply(this.AnalaytiClause)
        ,ctx.Apply(this.Rpar)
        );
    }

   

    ///***************************************************************************
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraOverAnalyticClause> {
      [ExcludeFromCodeCoverage]
      public override long Key {
        get {
          return uniqueKey;
        }
      }
	  
	  /// <summary>
	  /// The four writes must stay in the same order as the reads in CreateObject.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  protected override void WriteChildren(OraOverAnalyticClause node, SerializerContext ctx) {
		ctx.Write(node.Over);
		ctx.Write(node.Lpar);
		node.AnalaytiClause.Serialize(ctx);
		ctx.Write(node.Rpar);
	  }
		
	  /// <summary>
	  /// Reads keyword, left parenthesis, Option and right parenthesis in write order and uses the
	  /// filler constructor, so deserialized tokens are not null-checked.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
      protected override OraOverAnalyticClause CreateObject(SerializerContext ctx) {
        return new global::Miberia.Ora.Sql.Ast.OraOverAnalyticClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),Zenletia.Common.AST.Option<OraAnalyticClause>.Read(ctx),(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
      }
    }

    ///***************************************************************************
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraOverAnalyticClause> {
      /// <summary>
      /// The keyword and parentheses have no builder member; they come from the origin or from
      /// OraEmit.
      /// </summary>
      private BaseBuilder.Member<OraAnalyticClause> analaytiClause;
      [ExcludeFromCodeCoverage]
      public Builder(OraOverAnalyticClause origin = null) : base(origin) {
        if(origin != null) {
          if(origin.AnalaytiClause.HasValue) {
            this.analaytiClause.Value = origin.AnalaytiClause.Value;
          }
        }
      }
      
      [ExcludeFromCodeCoverage]
      public override int TypeId {
        get {
          return global::Miberia.Ora.Sql.Ast.OraConstants.OverAnalyticClause;
        }
      }

      [ExcludeFromCodeCoverage]
      public OraAnalyticClause AnalaytiClause {
        get {
          return this.analaytiClause.Value;
        }
        set {
          this.analaytiClause.SetValue(value, this);
        }
      }

      [ExcludeFromCodeCoverage]
      public TBuilder GetAnalaytiClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAnalyticClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.analaytiClause);
      }

      [ExcludeFromCodeCoverage]
      public OraAnalyticClause.Builder GetAnalaytiClauseBuilder() {
        return GetAnalaytiClauseBuilder<OraAnalyticClause, OraAnalyticClause.Builder>(OraAnalyticClause.Factory);
      }

      [ExcludeFromCodeCoverage]
      public void SetAnalaytiClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAnalyticClause {
        this.analaytiClause.SetBuilder(builder, this);
      }

      [ExcludeFromCodeCoverage]
      public MemberProxy<OraAnalyticClause> GetAnalaytiClauseSlot() {
        return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.analaytiClause);
      }

      /// <summary>
      /// With an origin, Copy keeps the origin's keyword and parentheses, and Option.New wraps the
      /// builder's clause, or its built child, so the nullable argument always replaces the
      /// origin's clause. Without an origin, OraEmit receives the clause and the builder's
      /// Comments, and an ArgumentNullException is rethrown as the builder's missing-member
      /// exception.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override OraOverAnalyticClause BuildImpl() {
        if(this.Origin != null) {
          return this.Origin.Copy((Zenletia.Common.AST.Option.New<OraAnalyticClause>(this.analaytiClause.Builder?.Build() ?? this.analaytiClause.Value)),this.CopyTrackerToken);
        }
        try {
          return OraEmit.Instance.OverAnalyticClause(this.analaytiClause.Builder?.Build() ?? this.analaytiClause.Value,this.Comments);
        }
        catch(System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
      
    }

  }
}
