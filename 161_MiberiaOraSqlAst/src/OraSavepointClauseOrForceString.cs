/*
 * Wraps one choice child, either an ANSI savepoint clause or an OraForceString, as a statement
 * node tagged with the SAVEPOINT grammar element. Internal constructors reject a choice that holds
 * no value and chain to protected constructors that assign, while the error constructors leave the
 * child unset. Each constructor reads a static token, so the static constructor, and through it
 * the initialisation of OraLanguageServices, has run before an instance is made. The Builder holds
 * either a plain choice or a lazily created choice builder, and when it builds it takes the
 * builder's result over the stored choice.
 */
#pragma warning disable 1591

namespace Miberia.Ora.Sql.Ast {
  using System;
  using System.Collections.Immutable;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Miberia.Assessment.AssessmentMode.Attributes;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  
  using SqlAtom = Zenletia.Common.AST.Atom;
  using SqlNode = Zenletia.Common.AST.IAst;
  
  using CommonAST = Zenletia.Common.AST;


  [GrammarElement("SAVEPOINT"), Category("Statement")]
  public class OraSavepointClauseOrForceString: Miberia.AnsiSql.AST.SqlCompound {
    
    /// <summary>
    /// Value is the chosen alternative and Kind tells which one it is; Copy treats a Kind of
    /// default as no choice given.
    /// </summary>
    public readonly Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> SavepointClauseOrForceString;
    public const string NodeName = "SavepointClauseOrForceString";
    
    /// <summary>
    /// Names NodeName rather than a member name, because the node has only this one child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> savepointClauseOrForceString) {
      var missingMember =
        (savepointClauseOrForceString.Value == null) ? NodeName : 
        null;
      
      if (missingMember != null) {
        throw new ArgumentNullException(missingMember, "OraSavepointClauseOrForceString must not contain null members.");
      }
      
      return true;
    }
    
    /// <summary>
    /// Set by the static constructor; it is read in the constructors only so that the read triggers
    /// type initialisation.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    
    /// <summary>
    /// MemberValidation throws when there is no value, so the default branch is never taken and the
    /// choice passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraSavepointClauseOrForceString(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> savepointClauseOrForceString) : this(MemberValidation(savepointClauseOrForceString) ? savepointClauseOrForceString : default, 0) { }

    [ExcludeFromCodeCoverage]
    internal OraSavepointClauseOrForceString(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> savepointClauseOrForceString, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(savepointClauseOrForceString) ? savepointClauseOrForceString : default) { }

    /// <summary>
    /// Assigns without validation and is used by the serializer; the int parameter only separates
    /// this overload from the validating one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSavepointClauseOrForceString(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> savepointClauseOrForceString, int __filler): base(0) {
      var token = InitToken; // ensure static constructor is called
      this.SavepointClauseOrForceString = savepointClauseOrForceString;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraSavepointClauseOrForceString(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> savepointClauseOrForceString): base(ref locationInfo, false) {
      var token = InitToken; // ensure static constructor is called
      this.SavepointClauseOrForceString = savepointClauseOrForceString;
    }
    
    /// <summary>
    /// Error constructors below set no child and still read the token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSavepointClauseOrForceString(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
      var token = InitToken; // ensure static constructor is called
    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraSavepointClauseOrForceString(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text) {
      var token = InitToken; // ensure static constructor is called
    }
    
    /// <summary>
    /// Error node with only a location, made by the factory's CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraSavepointClauseOrForceString(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true) {
      var token = InitToken; // ensure static constructor is called
    }
    
    [ExcludeFromCodeCoverage]
    protected OraSavepointClauseOrForceString(Zenletia.Common.AST.PlainAtom node): base(node) {
      var token = InitToken; // ensure static constructor is called
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.SavepointClauseOrForceString; } }
    
    /// <summary>
    /// There is one slot; index 0 is filled through the choice, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch (index) {
        case 0: return SavepointClauseOrForceString.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    
    /// <summary>
    /// Supplies the error nodes and builders for this node type through the static Factory
    /// property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Zenletia.Common.AST.Factory<OraSavepointClauseOrForceString, OraSavepointClauseOrForceString.Builder> {
      protected override OraSavepointClauseOrForceString CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new OraSavepointClauseOrForceString(ref location);
      }
      
      protected override OraSavepointClauseOrForceString CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new OraSavepointClauseOrForceString(text);
      }
      
      public override OraSavepointClauseOrForceString.Builder CreateBuilder(OraSavepointClauseOrForceString node) {
        return new OraSavepointClauseOrForceString.Builder(node);
      }
    }
    
    private static NodeFactory factory;
    
    /// <summary>
    /// Creates the factory on first access and returns that same instance afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<OraSavepointClauseOrForceString, OraSavepointClauseOrForceString.Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// A choice whose Kind is default keeps the current child; any other choice replaces it. Copy()
    /// with no arguments therefore yields an equal node that TrackCopy records against the token
    /// source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraSavepointClauseOrForceString Copy(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> savepointClauseOrForceString = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var newNode = OraEmit.Instance.CreateSavepointClauseOrForceString(savepointClauseOrForceString.Kind != default ? savepointClauseOrForceString : SavepointClauseOrForceString);
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    
    /// <summary>
    /// Runs ctx.Apply on the one child and builds a new node from the result through OraEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return OraEmit.Instance.CreateSavepointClauseOrForceString(ctx.Apply(SavepointClauseOrForceString));
    }
    
    /// <summary>
    /// Gets the language services object used to get grammar element information related to this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services { get { return OraLanguageServices.Instance; } }
    
    /// <summary>
    /// Exported as an ISerializerDelegate; the choice writes and reads its own kind and value.
    /// </summary>
    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<OraSavepointClauseOrForceString> {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(OraSavepointClauseOrForceString node, SerializerContext ctx) {
        node.SavepointClauseOrForceString.Serialize(ctx);
      }
      
      protected override OraSavepointClauseOrForceString CreateObject(SerializerContext ctx) {
        return new OraSavepointClauseOrForceString(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString>.Read(ctx), 0);
      }
    }
    
    private const long uniqueKey = 639276723780648007;
    /// <summary>Term used to build SavepointClauseOrForceString nodes</summary>
    [ExcludeFromCodeCoverage]
    public class Builder: Zenletia.Common.AST.CompoundBuilder<OraSavepointClauseOrForceString> {
      
      /// <summary>
      /// Starts from the origin's choice, so a builder made from a node reproduces it unless it is
      /// changed.
      /// </summary>
      public Builder(OraSavepointClauseOrForceString origin = null): base(origin) {
        if (origin != null) {
          this.savepointClauseOrForceString = origin.SavepointClauseOrForceString;
        }
      }
      
      public override int TypeId { get { return OraConstants.SavepointClauseOrForceString; } }
      
      /// <summary>
      /// Created on first access from the current choice; the setter below drops it so an old
      /// builder can't override a newly set value.
      /// </summary>
      private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> savepointClauseOrForceStringBuilder;
      public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> SavepointClauseOrForceStringBuilder {
        get { return savepointClauseOrForceStringBuilder ?? (savepointClauseOrForceStringBuilder = CreateChoiceBuilder(savepointClauseOrForceString)); }
      }
      
      private Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> savepointClauseOrForceString;
      public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString> SavepointClauseOrForceString {
        get { return savepointClauseOrForceString; }
        set {
          // A valueless choice is allowed only when an origin exists, where Copy then keeps the
          // origin's child.
          if (Origin == null && value.Value == null) {
            throw new ArgumentNullException(nameof(value), "SavepointClauseOrForceString value can't be null.");
          }
          savepointClauseOrForceString = value;
          SetModified();
          savepointClauseOrForceStringBuilder = null;
        }
      }
      
      protected override OraSavepointClauseOrForceString BuildImpl() {
        if (this.Origin != null) {
          var origin = Origin;
          // Writes the built choice back into the field, so the property then returns what was
          // built.
          var savepointClauseOrForceString = this.savepointClauseOrForceStringBuilder != null
            ? this.savepointClauseOrForceString = ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString>>) this.savepointClauseOrForceStringBuilder).Build()
            : this.savepointClauseOrForceString;
          return origin.Copy(savepointClauseOrForceString, CopyTrackerToken);
        }
        
        try {
          
          // Without an origin the choice must hold a value; a null-argument failure from OraEmit
          // becomes the builder's missing-member exception.
          return OraEmit.Instance.SavepointClauseOrForceString(
              this.savepointClauseOrForceStringBuilder != null
                ? this.savepointClauseOrForceString = ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlSavepointClause, OraForceString>>) this.savepointClauseOrForceStringBuilder).Build()
                : this.savepointClauseOrForceString);
        }
        catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
    /// <summary>
    /// Reads OraLanguageServices.InitToken, which triggers that type's initialisation before this
    /// node type is used.
    /// </summary>
    static OraSavepointClauseOrForceString() {
      InitToken = OraLanguageServices.InitToken;
    }
  }
}
