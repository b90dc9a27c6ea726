/*
 * Models the SQL TIMESTAMP data type as a syntax-tree node with three members: a TIMESTAMP
 * keyword, an optional precision and an optional WITH/WITHOUT TIME ZONE clause. Both the reported
 * SqlType and the grammar-element text depend on whether the time-zone clause is present and which
 * keyword it holds. The lower-access constructors check the keyword before chaining to protected
 * constructors that store the members, and error constructors serve the nested factory. GetSlot
 * and the serializer both use the order keyword, precision, zone. Copy, Replace and the Builder
 * create new nodes through SqlEmit rather than changing existing ones.
 */
using System; 
using System.Collections.Immutable; 
using System.ComponentModel.Composition; 
using Zenletia.Common; 
using Zenletia.Common.AST; 
using Zenletia.Common.Serialization; 
using Zenletia.Common.Tools; 
using Miberia.Assessment.AssessmentMode.Attributes; 
using Miberia.Assessment.AssessmentMode.Model; 
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST {
  [CategoryAttribute("Data Type", true, false)]
  public  class SqlTimestamp : SqlDateTime, IDynamicGrammarElement {
    /// <summary>
    /// Required member: MemberValidation rejects null here, and this keyword is slot 0 and the
    /// first value serialized.
    /// </summary>
    public SqlKeyword Timestamp;
    
    /// <summary>
    /// Optional member and slot 1; GetSize returns the contained value.
    /// </summary>
    public readonly Option<SqlDataTypeSize> TimePrecision;
    
    /// <summary>
    /// Optional member and slot 2, which drives both Value and GetGrammarElement.
    /// </summary>
    public readonly Option<SqlWithWithoutTimeZone> WithWithoutTimeZone;
    
    /// <summary>
    /// Also passed as the parameter name of the ArgumentNullException thrown when the keyword is
    /// null.
    /// </summary>
    public const string NodeName = "Timestamp";
    
    private static SqlTimestamp.NodeFactory factory;
    
    /// <summary>
    /// Returned as Serializer.Key to tag serialized nodes of this type.
    /// </summary>
    private const long uniqueKey = 639276723486559694;
    
    public override SqlType Value {
      get {
        // With no clause the result is plain Timestamp. A clause whose keyword kind is With gives
        // Timestamptz, and any other kind (WITHOUT) gives Timestampntz.
        if (!this.WithWithoutTimeZone.HasValue) {
          return SqlType.Timestamp;
        }
        if (((this.WithWithoutTimeZone.Value.WithOrWithoutKeyword.Kind == Keyword.With))) {
          return SqlType.Timestamptz;
        }
        return SqlType.Timestampntz;
      }
    }
    
    /// <summary>
    /// The result depends on whether a time-zone clause is present and on its keyword.
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext) {
      // Follows the same three-way split as Value. For example, TIMESTAMP(3) WITH TIME ZONE yields
      // "TIMESTAMP WITH TIME ZONE", and the precision never affects the text.
      if (!this.WithWithoutTimeZone.HasValue) {
        return "TIMESTAMP";
      }
      // Any kind other than With, not only Without, falls into the WITHOUT branch.
      if (this.WithWithoutTimeZone.Value.WithOrWithoutKeyword.Kind != Keyword.With) {
        return "TIMESTAMP WITHOUT TIME ZONE";
      }
      return "TIMESTAMP WITH TIME ZONE";
    }
    
    public override SqlDataTypeSize GetSize() {
      return this.TimePrecision.Value;
    }
    
    /// <summary>
    /// Arguments in a constructor initializer are evaluated first, so a null keyword throws before
    /// the chained constructor stores anything. The null branch of the conditional is never
    /// reached.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlTimestamp(SqlKeyword timestamp, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone) : 
        this(SqlTimestamp.MemberValidation(timestamp)?timestamp:null, timePrecision, withWithoutTimeZone, 0) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private static bool MemberValidation(SqlKeyword timestamp) {
      // A parameter name exists only when the keyword is null, and that is the only case that
      // throws.
      string exceptionMessageOrNull = (timestamp == null)?SqlTimestamp.NodeName:null;
      if (exceptionMessageOrNull != null) {
        throw new System.ArgumentNullException(exceptionMessageOrNull, "SqlTimestamp must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// The unused int parameter only makes this signature distinct. The serializer uses it, so
    /// deserialized nodes skip MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlTimestamp(SqlKeyword timestamp, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone, int __filler) : 
        base(0) {
      this.Timestamp = timestamp;
      this.TimePrecision = timePrecision;
      this.WithWithoutTimeZone = withWithoutTimeZone;
    }
    
    /// <summary>
    /// Checks the keyword the same way and also hands the source location to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlTimestamp(SqlKeyword timestamp, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone, ref LocationInfo locationInfo) : 
        this(ref locationInfo, SqlTimestamp.MemberValidation(timestamp)?timestamp:null, timePrecision, withWithoutTimeZone) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlTimestamp(ref LocationInfo locationInfo, SqlKeyword timestamp, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone) : 
        base(ref locationInfo, false) {
      this.Timestamp = timestamp;
      this.TimePrecision = timePrecision;
      this.WithWithoutTimeZone = withWithoutTimeZone;
    }
    
    /// <summary>
    /// Lets derived types pass the error flag to the base themselves.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlTimestamp(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError) {
    }
    
    /// <summary>
    /// NodeFactory uses this for error nodes built from raw text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlTimestamp(Sequence<PlainAtom> text) : 
        base(text) {
    }
    
    /// <summary>
    /// Passes true as the base error flag; NodeFactory uses this for error nodes built from a
    /// location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlTimestamp(ref LocationInfo locationInfo) : 
        base(ref locationInfo, true) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlTimestamp(PlainAtom node) : 
        base(node) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType {
      get {
        return SqlConstants.Timestamp;
      }
    }
    
    /// <summary>
    /// Indices 0 to 2 follow the same order as serialization, matching SlotCount. The optional
    /// members fill the slot through their Option, and any other index throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(this.Timestamp);
        case 1:
          return this.TimePrecision.Fill(ref slot);
        case 2:
          return this.WithWithoutTimeZone.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount {
      get {
        return 3;
      }
    }
    
    /// <summary>
    /// The first access creates the NodeFactory, and later accesses return the cached instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Factory<SqlTimestamp, SqlTimestamp.Builder> Factory {
      get {
        return SqlTimestamp.factory??(SqlTimestamp.factory=new SqlTimestamp.NodeFactory());
      }
    }
    
    /// <summary>
    /// A null argument keeps this node's value, while a supplied Option replaces it, even an empty
    /// one. For example, Copy(withWithoutTimeZone: an empty Option) yields a plain TIMESTAMP whose
    /// Value is Timestamp. The keyword always comes from this node, and TrackCopy records the copy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public SqlTimestamp Copy(System.Nullable<Option<SqlDataTypeSize>> timePrecision = null, System.Nullable<Option<SqlWithWithoutTimeZone>> withWithoutTimeZone = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      SqlTimestamp node = SqlEmit.Instance.CreateTimestamp(this.Timestamp, timePrecision.HasValue?timePrecision.Value:this.TimePrecision, withWithoutTimeZone.HasValue?withWithoutTimeZone.Value:this.WithWithoutTimeZone);
      this.TrackCopy(node, trackerTokenSource);
      return node;
    }
    
    /// <summary>
    /// Builds a new node from the context's result for each member.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Compound Replace(ReplacerContext ctx) {
      return SqlEmit.Instance.CreateTimestamp(ctx.Apply(this.Timestamp), ctx.Apply(this.TimePrecision), ctx.Apply(this.WithWithoutTimeZone));
    }
    
    /// <summary>
    /// Gives the generic Factory base its error nodes and builders.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class NodeFactory : Factory<SqlTimestamp, SqlTimestamp.Builder> {
      protected override SqlTimestamp CreateErrorNode(ref LocationInfo location) {
        return new SqlTimestamp(ref location);
      }
      
      protected override SqlTimestamp CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlTimestamp(text);
      }
      
      public override SqlTimestamp.Builder CreateBuilder(SqlTimestamp node) {
        return new SqlTimestamp.Builder(node);
      }
    }
    
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlTimestamp> {
      public override long Key {
        get {
          return SqlTimestamp.uniqueKey;
        }
      }
      
      /// <summary>
      /// CreateObject reads the values back in this exact order.
      /// </summary>
      protected override void WriteChildren(SqlTimestamp node, SerializerContext ctx) {
        ctx.Write(node.Timestamp);
        node.TimePrecision.Serialize(ctx);
        node.WithWithoutTimeZone.Serialize(ctx);
      }
      
      protected override SqlTimestamp CreateObject(SerializerContext ctx) {
        return new SqlTimestamp(((SqlKeyword)(ctx.Read())), Option<SqlDataTypeSize>.Read(ctx), Option<SqlWithWithoutTimeZone>.Read(ctx), 0);
      }
    }
    
    /// <summary>
    /// The builder has no field for the TIMESTAMP keyword; copies take it from Origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder : CompoundBuilder<SqlTimestamp> {
      private BaseBuilder.Member<SqlDataTypeSize> timePrecision;
      
      private BaseBuilder.Member<SqlWithWithoutTimeZone> withWithoutTimeZone;
      
      /// <summary>
      /// Copies only the Options that have a value, so absent members stay unset.
      /// </summary>
      public Builder(SqlTimestamp origin = null) : 
          base(origin) {
        if ((origin != null)) {
          if (origin.TimePrecision.HasValue) {
            this.timePrecision.Value = origin.TimePrecision.Value;
          }
          if (origin.WithWithoutTimeZone.HasValue) {
            this.withWithoutTimeZone.Value = origin.WithWithoutTimeZone.Value;
          }
        }
      }
      
      public override int TypeId {
        get {
          return SqlConstants.Timestamp;
        }
      }
      
      public SqlDataTypeSize TimePrecision {
        get {
          return this.timePrecision.Value;
        }
        set {
          this.timePrecision.SetValue(value, this);
        }
      }
      
      /// <summary>
      /// Passes the member by reference so the base builder can get a child builder for it from the
      /// factory.
      /// </summary>
      public TBuilder GetTimePrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)(this)).GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref this.timePrecision);
      }
      
      public void SetTimePrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize {
        this.timePrecision.SetBuilder(builder, this);
      }
      
      /// <summary>
      /// The ref-returning static lambda gives the proxy this builder's own field rather than a
      /// copy.
      /// </summary>
      public MemberProxy<SqlDataTypeSize> GetTimePrecisionSlot() {
        return BaseBuilder.CreateMemberProxy<SqlTimestamp.Builder, SqlDataTypeSize>(this, static (builder) => ref builder.timePrecision);
      }
      
      public SqlWithWithoutTimeZone WithWithoutTimeZone {
        get {
          return this.withWithoutTimeZone.Value;
        }
        set {
          this.withWithoutTimeZone.SetValue(value, this);
        }
      }
      
      public TBuilder GetWithWithoutTimeZoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWithWithoutTimeZone where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)(this)).GetBuilder<SqlWithWithoutTimeZone, TNode, TBuilder>(factory, ref this.withWithoutTimeZone);
      }
      
      public void SetWithWithoutTimeZoneBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithWithoutTimeZone {
        this.withWithoutTimeZone.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlWithWithoutTimeZone> GetWithWithoutTimeZoneSlot() {
        return BaseBuilder.CreateMemberProxy<SqlTimestamp.Builder, SqlWithWithoutTimeZone>(this, static (builder) => ref builder.withWithoutTimeZone);
      }
      
      /// <summary>
      /// For each member, a child builder's Build result takes priority over the stored Value. With
      /// an origin, Copy receives both members through Option.New and keeps the origin's keyword.
      /// Otherwise, SqlEmit builds the node with the builder's comments, and any
      /// ArgumentNullException it throws becomes the builder's missing-member exception.
      /// </summary>
      protected override SqlTimestamp BuildImpl() {
        if ((this.Origin != null)) {
          return this.Origin.Copy(timePrecision: Option.New(this.timePrecision.Builder?.Build()??this.timePrecision.Value), withWithoutTimeZone: Option.New(this.withWithoutTimeZone.Builder?.Build()??this.withWithoutTimeZone.Value), trackerTokenSource: this.CopyTrackerToken);
        }
        try {
          return SqlEmit.Instance.Timestamp(this.timePrecision.Builder?.Build()??this.timePrecision.Value, this.withWithoutTimeZone.Builder?.Build()??this.withWithoutTimeZone.Value, this.Comments);
        }
        catch (System.ArgumentNullException exception) {
          throw this.GetMissingMemberException(exception);
        }
      }
    }
  }
}
