/*
 * Models an Oracle DROP TYPE statement as an immutable syntax node with five children: the DROP
 * and TYPE keywords, an optional IF NOT EXISTS clause, the type name, and an optional
 * FORCE/VALIDATE keyword. The public-facing internal constructors check the required children and
 * then hand off to protected constructors that only assign fields. Child order is fixed at slots 0
 * to 4, and that same order is used by slot access, serialization and Replace. A nested Builder
 * collects changes and either copies an origin node through Copy or emits a fresh node through
 * OraEmit.
 */
namespace Miberia.Ora.Sql.Ast {
  #pragma warning disable 1591
  using System.Collections.Immutable;
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Visitor;
  using text = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
  using SnowFlake.Common.Script.Ast;
  using Miberia.AnsiSql.AST;
  using nodes = Zenletia.Common.AST.Factory<OraDropType,OraDropType.Builder>;
  using Miberia.Assessment.AssessmentMode.Attributes;
  
  [GrammarElement("DROP TYPE", true, false)]
  [Category("DDL", true, false)]
  public class OraDropType : SqlDataDefinitionLanguage, ISqlCodeUnit {
    /// <summary>
    /// Drop, Type and TypeName are required, so the checking constructors reject null for them.
    /// IfNotExists and ForceOrValidate are Option wrappers and may be empty.
    /// </summary>
    public readonly SqlKeyword Drop;
    public readonly SqlKeyword Type;
    public readonly Option<SqlIfNotExists> IfNotExists;
    public readonly SqlName TypeName;
    public readonly Option<OraForceValidateKeyword> ForceOrValidate;
    
    public string CodeUnitCategory => "TYPE";
    public ElementKind GetElementKind() => ElementKind.DropType;
    /// <summary>
    /// A constructor initializer cannot run statements first, so MemberValidation runs inside the
    /// argument list. It either throws or returns true, which means drop is always the value passed
    /// on.
    /// </summary>
    internal OraDropType(SqlKeyword drop,SqlKeyword type,Option<SqlIfNotExists> ifNotExists,SqlName typeName,Option<OraForceValidateKeyword> forceOrValidate) : 
        this(MemberValidation(drop,type,typeName)? drop : default,type,ifNotExists,typeName,forceOrValidate,0) {
    }
    static bool MemberValidation(SqlKeyword drop,SqlKeyword type,SqlName typeName) {
      // Nulls are checked in declaration order, so only the first null member is named. For
      // example, a null type together with a null typeName reports "Type".
      var param = 
        drop==null? "Drop" :
        type==null? "Type" :
        typeName==null? "TypeName" : null;
      if (param != null) throw new System.ArgumentNullException(param,"OraDropType must not contain null members.");
      return true;
    }
    /// <summary>
    /// The int parameter only tells this overload apart from the public one. It skips validation,
    /// which the Serializer relies on in CreateObject.
    /// </summary>
    protected OraDropType(SqlKeyword drop,SqlKeyword type,Option<SqlIfNotExists> ifNotExists,SqlName typeName,Option<OraForceValidateKeyword> forceOrValidate,int __filler) : 
        base(0) {
      // Reading the static InitToken makes sure that field, which is loaded from
      // OraLanguageServices, is initialized before any instance field is set.
      var init=InitToken;
      Drop = drop;
      Type = type;
      IfNotExists = ifNotExists;
      TypeName = typeName;
      ForceOrValidate = forceOrValidate;
    }
    internal OraDropType(SqlKeyword drop,SqlKeyword type,Option<SqlIfNotExists> ifNotExists,SqlName typeName,Option<OraForceValidateKeyword> forceOrValidate,ref LocationInfo locationInfo) : 
        this(ref locationInfo,MemberValidation(drop,type,typeName)? drop : default,type,ifNotExists,typeName,forceOrValidate) {
    }
    protected OraDropType(ref LocationInfo locationInfo,SqlKeyword drop,SqlKeyword type,Option<SqlIfNotExists> ifNotExists,SqlName typeName,Option<OraForceValidateKeyword> forceOrValidate) : 
        base(ref locationInfo,false) {
      var init=InitToken;
      Drop = drop;
      Type = type;
      IfNotExists = ifNotExists;
      TypeName = typeName;
      ForceOrValidate = forceOrValidate;
    }
    /// <summary>
    /// isError passes straight to the base class. The overload at 67 always passes true and is the
    /// one the NodeFactory uses for error nodes.
    /// </summary>
    protected OraDropType(ref LocationInfo locationInfo,bool isError) : 
        base(ref locationInfo,isError) {
      var init=InitToken;
    }
    protected internal OraDropType(text text) : base(text) { var init=InitToken; }
    protected internal OraDropType(ref LocationInfo locationInfo) : 
        base(ref locationInfo,true) {
      var init=InitToken;
    }
    protected OraDropType(PlainAtom node) : base(node) { var init=InitToken; }
  
    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.DropType;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index,ref Slot slot) {
      switch (index) { 
      case 0: return slot.Fill(Drop);
      case 1: return slot.Fill(Type);
      case 2: return IfNotExists.Fill(ref slot);
      case 3: return slot.Fill(TypeName);
      case 4: return ForceOrValidate.Fill(ref slot);
      default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;
  
    [ExcludeFromCodeCoverage]
    public static Factory<OraDropType,Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    public OraDropType Copy(Option<SqlIfNotExists>? ifNotExists=default,SqlName typeName=default,Option<OraForceValidateKeyword>? forceOrValidate=default,ICopyTrackerTokenSource trackerTokenSource=null) {
      var newNode = OraEmit.Instance.CreateDropType(Drop,Type,ifNotExists??IfNotExists,typeName??TypeName,forceOrValidate??ForceOrValidate);
      TrackCopy(newNode,trackerTokenSource);return newNode;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateDropType(ctx.Apply(Drop),ctx.Apply(Type),ctx.Apply(IfNotExists),ctx.Apply(TypeName),ctx.Apply(ForceOrValidate));
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;
    /// <summary>
    /// The Serializer returns this as its Key.
    /// </summary>
    const long uniqueKey=639276723779717962L;
    public const string NodeName="DropType";
    static readonly Nil InitToken = OraLanguageServices.InitToken;
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    class NodeFactory : nodes {
      protected override OraDropType CreateErrorNode(ref LocationInfo location) => new OraDropType(ref location);
      protected override OraDropType CreateErrorNode(text text) => new OraDropType(text);
      public override Builder CreateBuilder(OraDropType node) => new Builder(node);
    }
  
    [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraDropType> {
      public override long Key => uniqueKey;
      /// <summary>
      /// The write order must match the read order in CreateObject. C# evaluates arguments left to
      /// right, so the five reads there happen in the same order as these writes.
      /// </summary>
      protected override void WriteChildren(OraDropType node,SerializerContext ctx) {
        ctx.Write(node.Drop);
        ctx.Write(node.Type);
        node.IfNotExists.Serialize(ctx);
        ctx.Write(node.TypeName);
        node.ForceOrValidate.Serialize(ctx);
      }
      protected override OraDropType CreateObject(SerializerContext ctx) => new OraDropType((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),Option<SqlIfNotExists>.Read(ctx),(SqlName)ctx.Read(),Option<OraForceValidateKeyword>.Read(ctx),0);
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraDropType> {
      public Builder(OraDropType origin=default) : 
          base(origin) {
        // IfNotExists is copied only when present, so an empty Option leaves the member unset.
        // ForceOrValidate is copied as its inner value.
        if (origin!=null) {
          if (origin.IfNotExists.HasValue) ifNotExists.Value = origin.IfNotExists.Value;
          typeName.Value = origin.TypeName;
          if (origin.ForceOrValidate.HasValue) forceOrValidate = origin.ForceOrValidate.Value;
        }
      }
      public override int TypeId => OraConstants.DropType;
      Member<SqlIfNotExists> ifNotExists;
      public SqlIfNotExists IfNotExists { 
        get => ifNotExists.Value; 
        set => ifNotExists.SetValue(value,this);
      }
      public TBuilder GetIfNotExistsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : Zenletia.Common.AST.BaseBuilder,IAstBuilder<TNode> => GetBuilder(factory,ref ifNotExists);
      public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists => ifNotExists.SetBuilder(builder,this);
      public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot() => CreateMemberProxy<Builder,SqlIfNotExists>(this,static builder => ref builder.ifNotExists);
  
      Member<SqlName> typeName;
      public SqlName TypeName { 
        get => typeName.Value; 
        // Null is rejected here, because TypeName is required on the built node.
        set => typeName.SetValue(value ?? throw new ArgumentNullException(nameof(value),"TypeName value can't be null."),this);
      }
      public TBuilder GetTypeNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder,IAstBuilder<TNode> => GetBuilder(factory,ref typeName);
      public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => typeName.SetBuilder(builder,this);
      public MemberProxy<SqlName> GetTypeNameSlot() => CreateMemberProxy<Builder,SqlName>(this,static builder => ref builder.typeName);
      /// <summary>
      /// This is a plain field rather than a Member, so it has no nested builder, and the setter
      /// must mark the builder as modified itself.
      /// </summary>
      OraForceValidateKeyword forceOrValidate;
      public OraForceValidateKeyword ForceOrValidate { 
        get => forceOrValidate; 
        set { forceOrValidate = value; SetModified(); }
      }

      protected override OraDropType BuildImpl() {
        if (Origin!=null) {
          // For IfNotExists, a nested builder's result takes priority over the stored value, and
          // Option.New wraps whatever comes out. The tracker token is passed along so the copy is
          // recorded against this builder.
          var result= Origin.Copy(ifNotExists: Option.New(((IBuilder<SqlIfNotExists>)ifNotExists.Builder)?.Build() ?? ifNotExists.Value),typeName: typeName.GetValue(),forceOrValidate: forceOrValidate,trackerTokenSource: CopyTrackerToken);
  
          return result;
        }
        else try { 
          // Without an origin, the node is emitted from the collected members and the builder's
          // Comments.
          return OraEmit.Instance.DropType(typeName.GetValue(),(((IBuilder<SqlIfNotExists>)ifNotExists.Builder)?.Build() ?? ifNotExists.Value),forceOrValidate,Comments);
        }
        catch (System.ArgumentNullException argumentNullException) { 
          // A null required member from the emit call is turned into the builder's missing-member
          // exception.
          throw GetMissingMemberException(argumentNullException);
        }
      }
    }
  }
  #pragma warning restore 1591
}
