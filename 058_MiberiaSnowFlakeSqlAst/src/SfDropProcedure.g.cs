using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast {
  /// <summary>
  ///   Represents 'SfDropProcedure' AST node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class SfDropProcedure : Miberia.AnsiSql.AST.SqlDropProcedure {
    [After("ProcedureNames")]
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
    [After("Lpar")]
    public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> Datatypes;
    [After("Datatypes")]
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
    
    public const string NodeName = "DropProcedure";
    
    private static readonly Zenletia.Common.Nil InitToken;
    
    /// <summary>
    ///   Initializes new instance of converted 'SfDropProcedure' node.
    /// </summary>
    internal SfDropProcedure(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNames, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> datatypes, Miberia.AnsiSql.AST.SqlPunctuator rpar)
      : this(MemberValidation(procedureStart, procedureNames, lpar, datatypes, rpar) ? procedureStart : null, ifExists, procedureNames, lpar, datatypes, rpar, 0) {
    }
    
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNames, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> datatypes, Miberia.AnsiSql.AST.SqlPunctuator rpar) {
      string nullParam = (procedureStart==null)? "ProcedureStart":(procedureNames==null)? "ProcedureNames":(lpar==null)? "Lpar":(datatypes==null)? "Datatypes":(rpar==null)? "Rpar":null;
      if (nullParam!=null) throw new ArgumentNullException(nullParam, "SfDropProcedure must not contain null members.");
      return true; // Only used in base ctor call
    }
    
    protected SfDropProcedure(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNames, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> datatypes, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
      : base(procedureStart, ifExists, procedureNames, 0) {
      _ = InitToken;
      Lpar = lpar;
      Datatypes = datatypes;
      Rpar = rpar;
    }
    
    /// <summary>
    ///   Initializes new instance of converted 'SfDropProcedure' node.
    /// </summary>
    internal SfDropProcedure(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNames, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> datatypes, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(procedureStart, procedureNames, lpar, datatypes, rpar) ? procedureStart : null, ifExists, procedureNames, lpar, datatypes, rpar) {
    }
    
    protected SfDropProcedure(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNames, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> datatypes, Miberia.AnsiSql.AST.SqlPunctuator rpar)
      : base(ref locationInfo, procedureStart, ifExists, procedureNames) {
      _ = InitToken;
      Lpar = lpar;
      Datatypes = datatypes;
      Rpar = rpar;
    }
    
    protected SfDropProcedure(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
      _ = InitToken;
    }
    
    protected internal SfDropProcedure(Zenletia.Common.AST.Sequence<PlainAtom> text)
      : base(text) {
      _ = InitToken;
    }
    
    protected internal SfDropProcedure(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
      _ = InitToken;
    }
    
    protected SfDropProcedure(PlainAtom node)
      : base(node) {
      _ = InitToken;
    }
    
    protected override int AstType { get { return SfConstants.DropProcedure; } }
    
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(ProcedureStart);
        case 1: {
          var temporal_8 = IfExists;
          return temporal_8.Fill(ref slot);
        }
        case 2: return ProcedureNames.Fill(ref slot);
        case 3: return slot.Fill(Lpar);
        case 4: return Datatypes.Fill(ref slot);
        case 5: return slot.Fill(Rpar);
      }
      throw new ArgumentException("Index out of bounds");
    }
    
    protected override int SlotCount { get { return 6; } }
    
    #region Node Factory
    /// <summary>
    ///   Gets the factory object that creates the semantic nodes.
    /// </summary>
    public static Zenletia.Common.AST.Factory<SfDropProcedure, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    private static NodeFactory factory;
    
    private class NodeFactory : Zenletia.Common.AST.Factory<SfDropProcedure, Builder> {
      protected override SfDropProcedure CreateErrorNode(ref LocationInfo location) {
        return new SfDropProcedure(ref location);
      }
      
      protected override SfDropProcedure CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
        return new SfDropProcedure(text);
      }
      
      public override Builder CreateBuilder(SfDropProcedure node) {
        return new Builder(node);
      }
    }
    
    #endregion
    
    private const long uniqueKey = 639276724023000727L;
    
    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<SfDropProcedure> {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(SfDropProcedure node, SerializerContext ctx) {
        ctx.Write(node.ProcedureStart);
        var temporal_9 = node.IfExists;
        temporal_9.Serialize(ctx);
        node.ProcedureNames.Serialize(ctx);
        ctx.Write(node.Lpar);
        node.Datatypes.Serialize(ctx);
        ctx.Write(node.Rpar);
      }
      
      protected override SfDropProcedure CreateObject(SerializerContext ctx) {
        return new SfDropProcedure((Miberia.AnsiSql.AST.SqlProcedureStart)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
      }
    }
    #endregion
    
    #region Copy methods
    [ExcludeFromCodeCoverage]
    public SfDropProcedure Copy(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExists = null, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNames = null, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> datatypes = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      Miberia.AnsiSql.AST.SqlProcedureStart tmp_procedure_start_27 = procedureStart ?? ProcedureStart;
      Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> tmp_if_exists_28 = ifExists.HasValue ? ifExists.Value : IfExists;
      Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tmp_procedure_names_29 = procedureNames ?? ProcedureNames;
      Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> tmp_datatypes_30 = datatypes ?? Datatypes;
      SfDropProcedure node = SfEmit.Instance.CreateDropProcedure(tmp_procedure_start_27, tmp_if_exists_28, tmp_procedure_names_29, Lpar, tmp_datatypes_30, Rpar);
      this.TrackCopy(node, trackerTokenSource);
      return node;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SfEmit.Instance.CreateDropProcedure(
        ctx.Apply(this.ProcedureStart), 
        ctx.Apply(this.IfExists), 
        ctx.Apply(this.ProcedureNames), 
        ctx.Apply(this.Lpar), 
        ctx.Apply(this.Datatypes), 
        ctx.Apply(this.Rpar));
    }
    #endregion
    
    #region Properties
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
    #endregion
    
    static SfDropProcedure() {
      InitToken = SfLanguageServices.InitToken;
    }
    
    #region Builder Class
    
    /// <summary>
    ///   Builder class for <see cref="SfDropProcedure" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SfDropProcedure> {
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlProcedureStart> procedureStart;
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists;
      private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNames;
      private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> procedureNamesBuilder;
      private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> datatypes;
      private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> datatypesBuilder;
      
      public Builder(SfDropProcedure origin = null)
        : base(origin) {
        if (origin!=null) {
          this.procedureStart.Value = origin.ProcedureStart;
          if (origin.IfExists.HasValue)
            this.ifExists.Value = origin.IfExists.Value;
          this.procedureNames = origin.ProcedureNames;
          this.datatypes = origin.Datatypes;
        }
      }
      
      public override int TypeId {
        get { return SfConstants.DropProcedure; }
      }
      
      #region Properties
      #region ProcedureStart
      /// <summary>
      /// Gets or sets the value that builds the 'ProcedureStart' node of this Builder.
      /// </summary>
      /// <value>
      /// <see cref="Miberia.AnsiSql.AST.SqlProcedureStart" /> - Miberia.AnsiSql.AST.SqlProcedureStart
      /// </value>
      public new Miberia.AnsiSql.AST.SqlProcedureStart ProcedureStart {
        get { return this.procedureStart.Value; }
        set {
          this.procedureStart.SetValue(value ?? throw new ArgumentNullException("value", "ProcedureStart value can't be null."), this); 
        }
      }

      /// <summary>
      /// Gets the builder used to build the 'ProcedureStart' node of this builder instance.
      /// </summary>
      public TBuilder GetProcedureStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : Miberia.AnsiSql.AST.SqlProcedureStart
          where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.procedureStart);
      }

      /// <summary>
      /// Sets an <see cref="IAstBuilder{TNode}"/> that will eventually build the 'ProcedureStart' node.
      /// </summary>
      /// <param name="builder"> Miberia.AnsiSql.AST.SqlProcedureStart - SqlProcedureStart builder. </param>
      public void SetProcedureStartBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : Miberia.AnsiSql.AST.SqlProcedureStart {
        this.procedureStart.SetBuilder(builder, this);
      }

      /// <summary>
      /// Gets a member proxy of 'ProcedureStart'.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlProcedureStart> GetProcedureStartSlot() {
        return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlProcedureStart>(this, static (builder) => ref builder.procedureStart);
      }
      #endregion
      #region IfExists
      /// <summary>
      /// Gets or sets the value that builds the 'IfExists' node of this Builder.
      /// </summary>
      /// <value>
      /// <see cref="Miberia.AnsiSql.AST.SqlIfNotExists" /> - Miberia.AnsiSql.AST.SqlIfNotExists
      /// </value>
      public new Miberia.AnsiSql.AST.SqlIfNotExists IfExists {
        get { return this.ifExists.Value; }
        set {
          this.ifExists.SetValue(value, this); 
        }
      }

      /// <summary>
      /// Gets the builder used to build the 'IfExists' node of this builder instance.
      /// </summary>
      public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
          where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.ifExists);
      }

      /// <summary>
      /// Sets an <see cref="IAstBuilder{TNode}"/> that will eventually build the 'IfExists' node.
      /// </summary>
      /// <param name="builder"> Miberia.AnsiSql.AST.SqlIfNotExists - SqlIfNotExists builder. </param>
      public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : Miberia.AnsiSql.AST.SqlIfNotExists {
        this.ifExists.SetBuilder(builder, this);
      }

      /// <summary>
      /// Gets a member proxy of 'IfExists'.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfExistsSlot() {
        return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlIfNotExists>(this, static (builder) => ref builder.ifExists);
      }
      #endregion
      #region ProcedureNames
      public SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> ProcedureNamesBuilder {
        get { return this.procedureNamesBuilder??=CreateSequenceBuilder(this.procedureNames); }
      }

      /// <summary>
      ///   Gets or sets the list of items in the 'ProcedureNames' child.
      /// </summary>
      /// <value>
      ///   <see cref="Miberia.AnsiSql.AST.SqlName" /> - Miberia.AnsiSql.AST.SqlName
      /// </value>
      public new Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> ProcedureNames {
        get { return this.procedureNames; }
        set { 
          this.procedureNames = value; 
          this.SetModified(); 
          this.procedureNamesBuilder=null; 
        }
      }
      #endregion
      #region Datatypes
      public SequenceBuilder<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> DatatypesBuilder {
        get { return this.datatypesBuilder??=CreateSequenceBuilder(this.datatypes); }
      }

      /// <summary>
      ///   Gets or sets the list of items in the 'Datatypes' child.
      /// </summary>
      /// <value>
      ///   <see cref="Miberia.AnsiSql.AST.SqlDataType" /> - Miberia.AnsiSql.AST.SqlDataType
      /// </value>
      public new Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlComma> Datatypes {
        get { return this.datatypes; }
        set { 
          this.datatypes = value; 
          this.SetModified(); 
          this.datatypesBuilder=null; 
        }
      }
      #endregion
      #endregion

      
      protected override SfDropProcedure BuildImpl() {
        try {
          
          return (this.Origin != null) 
            ? this.Origin.Copy(
                
                this.procedureStart.GetValue(), 
                Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlIfNotExists>(this.ifExists.Builder?.Build()??this.ifExists.Value), 
                this.procedureNamesBuilder?.Build() ?? this.procedureNames, 
                this.datatypesBuilder?.Build() ?? this.datatypes, 
                this.CopyTrackerToken)
            : SfEmit.Instance.DropProcedure(
                
                this.procedureStart.GetValue(), 
                this.ifExists.Builder?.Build()??this.ifExists.Value, 
                this.procedureNamesBuilder?.Build() ?? this.procedureNames, 
                this.datatypesBuilder?.Build() ?? this.datatypes, 
                this.Comments);
        } catch (ArgumentNullException ex) {
          throw base.GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
