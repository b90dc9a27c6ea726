/*
 * Represents a JSON object content node in the Oracle SQL syntax tree: one required JSON object
 * expression plus four optional parts, namely an on-null clause, a returning clause, a Strict
 * keyword and a with-unique-keys clause. Nodes come into being through the constructors, the Copy
 * method, the nested Builder, the serializer and the Replace override, and every route hands the
 * same five members over in the same order. The internal constructors reject a null expression,
 * while the protected ones store whatever they are given. GetSlot, WriteChildren and CreateObject
 * all use that one member order, so a change to it must be made in all three together.
 */
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
public class OraJsonObjectContent : OraCompound  // JsonObjectContent
{
   /// <summary>
   /// The only member that may not be null; the other four are wrapped in Option and may be empty.
   /// </summary>
   public readonly       IOraJsonObjectExpr                       JsonObjectExpr;
   public readonly Option<OraJsonOnNullClause>                    JsonOnNullClause;
   public readonly Option<OraJsonValueReturningClause>            JsonReturningClause;
   /// <summary>
   /// Holds the Strict keyword itself when present. Copy and Builder expose it only as a nullable
   /// bool and turn true back into this keyword.
   /// </summary>
   public readonly Option<SqlKeyword>                             Strict;
   public readonly Option<OraJsonObjectWithUniqueKeysClause>      WithUniqueKeysClause;
   public const string NodeName = "JsonObjectContent";

   /// <summary>
   /// Cached instance behind the Factory property, created on first access.
   /// </summary>
   private static NodeFactory factory;

   /// <summary>
   /// Initializes a new 'OraJsonObjectContent' instance from its constituting nodes/slots.
   /// </summary>
   /// <exception cref="ArgumentNullException">
   /// Some of the core nodes are null references.
   /// </exception>
   [ExcludeFromCodeCoverage]
   internal OraJsonObjectContent( IOraJsonObjectExpr jsonObjectExpr, Option<OraJsonOnNullClause> jsonOnNullClause, Option<OraJsonValueReturningClause> jsonReturningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause ) : this(MemberValidation(jsonObjectExpr) ? jsonObjectExpr : null, jsonOnNullClause, jsonReturningClause, strict, withUniqueKeysClause, 0)
   {
   }
   
   /// <summary>
   /// Throws when the expression is null and otherwise returns true. This lets the internal
   /// constructors run the check inside their `: this(...)` chaining call, before any field is
   /// assigned.
   /// </summary>
   [ExcludeFromCodeCoverage]
    static bool MemberValidation(IOraJsonObjectExpr jsonObjectExpr)
    {
      if (jsonObjectExpr == null)
      {
         throw new ArgumentNullException("JsonObjectExpr", "OraJsonObjectContent must not contain null members.");
      }
      return true;
   }
   
   /// <summary>
   /// Skips the null check and passes zero to the base constructor. The unused trailing int only
   /// separates this overload from the internal one that has the same first five parameters. The
   /// serializer relies on it.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected OraJsonObjectContent( IOraJsonObjectExpr jsonObjectExpr, Option<OraJsonOnNullClause> jsonOnNullClause, Option<OraJsonValueReturningClause> jsonReturningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause, int __filler ) : base(0)
   {
      JsonObjectExpr = jsonObjectExpr;
      JsonOnNullClause = jsonOnNullClause;
      JsonReturningClause = jsonReturningClause;
      Strict = strict;
      WithUniqueKeysClause = withUniqueKeysClause;
   }

    /// <summary>
    /// Initializes a new 'OraJsonObjectContent' instance from its constituting
    /// nodes/slots.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraJsonObjectContent( IOraJsonObjectExpr jsonObjectExpr, Option<OraJsonOnNullClause> jsonOnNullClause, Option<OraJsonValueReturningClause> jsonReturningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause, ref LocationInfo locationInfo ) : this(ref locationInfo, MemberValidation(jsonObjectExpr) ? jsonObjectExpr : null, jsonOnNullClause, jsonReturningClause, strict, withUniqueKeysClause)
   {
   }

   /// <summary>
   /// Location-carrying variant with no validation, with the base told the node is not an error
   /// node; the internal ref LocationInfo constructor validates and then delegates here.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected OraJsonObjectContent( ref LocationInfo locationInfo, IOraJsonObjectExpr jsonObjectExpr, Option<OraJsonOnNullClause> jsonOnNullClause, Option<OraJsonValueReturningClause> jsonReturningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause ) : base(ref locationInfo, false)
   {
      JsonObjectExpr = jsonObjectExpr;
      JsonOnNullClause = jsonOnNullClause;
      JsonReturningClause = jsonReturningClause;
      Strict = strict;
      WithUniqueKeysClause = withUniqueKeysClause;
   }
   
   /// <summary>
   /// Leaves all five members unset (null or empty defaults) and passes the caller's error flag to
   /// the base.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected OraJsonObjectContent( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
   {
   }

   /// <summary>
   /// Builds a node from raw text alone, without members; NodeFactory uses it for error nodes
   /// created from text.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal OraJsonObjectContent( Sequence<PlainAtom> text ) : base(text)
   {
   }

   /// <summary>
   /// Always marks the node as an error node at the given location, with every member left at its
   /// default.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal OraJsonObjectContent( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
   {
   }

   /// <summary>
   /// Wraps a single atom through the base constructor and sets none of the five members.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected OraJsonObjectContent( PlainAtom node ) : base(node)
   {
   }

   [ExcludeFromCodeCoverage]
   protected override int AstType => OraConstants.JsonObjectContent;
    /// <summary>
    /// Called by the 'GetSlot' method to retrieve the actual slot 
    /// occupant using the running index.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
   {
      // Index order 0 to 4 has to match SlotCount and the order used by the serializer. Index 0 is
      // filled directly because JsonObjectExpr is not an Option; the others delegate to
      // Option.Fill.
      switch(index)
      {
         case 0:
            return slot.Fill(JsonObjectExpr);
         case 1:
            return JsonOnNullClause.Fill(ref slot);
         case 2:
            return JsonReturningClause.Fill(ref slot);
         case 3:
            return Strict.Fill(ref slot);
         case 4:
            return WithUniqueKeysClause.Fill(ref slot);
         default:
            // Any index outside 0 to 4 is rejected, so callers must stay below SlotCount.
            throw new ArgumentException("Index out of bounds");
      }
   }
   
   /// <summary>
   /// Counts the empty optional members too, so every node reports five slots whichever clauses are
   /// present.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override int SlotCount => 5;

   [ExcludeFromCodeCoverage]
   public static Factory<OraJsonObjectContent, Builder> Factory
   {
      get
      {
         // Assigns the field inside the expression, so later calls return the same cached
         // NodeFactory.
         return factory ?? (factory = new NodeFactory());
      }   
   }
   
   /// <summary>
   /// Returns a new node identical to the current one, with optional
   /// modifications.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public new OraJsonObjectContent Copy( IOraJsonObjectExpr jsonObjectExpr = null, Nullable<Option<OraJsonOnNullClause>> jsonOnNullClause = null, Nullable<Option<OraJsonValueReturningClause>> jsonReturningClause = null, System.Nullable<bool> strict = null, Nullable<Option<OraJsonObjectWithUniqueKeysClause>> withUniqueKeysClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
   {
      // A null argument means keep the current value, and the Nullable wrappers let a caller pass
      // an empty Option on purpose to remove a clause. The bool is mapped to the keyword: for
      // strict: true the copy gets the Strict keyword, for false it gets Option.Empty, and for
      // null it keeps this.Strict. Because of the ?? operator, JsonObjectExpr cannot be cleared
      // through this method.
      var copy = OraEmit.Instance.CreateJsonObjectContent(jsonObjectExpr: jsonObjectExpr ?? this.JsonObjectExpr
                                                                                          , jsonOnNullClause: jsonOnNullClause != null ? jsonOnNullClause.Value : this.JsonOnNullClause
                                                                                          , jsonReturningClause: jsonReturningClause != null ? jsonReturningClause.Value : this.JsonReturningClause
                                                                                          , strict: strict != null ? (strict.Value == true ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Strict : Option.Empty) : this.Strict
                                                                                          , withUniqueKeysClause: withUniqueKeysClause != null ? withUniqueKeysClause.Value : this.WithUniqueKeysClause
                                                                                          );
      // Registers the new node as a copy of this one with the given token source, then returns it.
      base.TrackCopy(copy, trackerTokenSource); return copy;
   }

   /// <summary>
   /// Mutable counterpart of the node; each member is held either as a value or as a nested builder
   /// that is built only when BuildImpl runs.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public class Builder : CompoundBuilder<OraJsonObjectContent>
   {
      Member<IOraJsonObjectExpr>                     jsonObjectExpr;
      Member<OraJsonOnNullClause>                    jsonOnNullClause;
      Member<OraJsonValueReturningClause>            jsonReturningClause;
      /// <summary>
      /// A plain nullable bool rather than a Member, so it has no nested builder or slot proxy, and
      /// its setter has to flag the change itself.
      /// </summary>
      Nullable<bool>                                 strict;
      Member<OraJsonObjectWithUniqueKeysClause>      withUniqueKeysClause;
      
      /// <summary>
      /// When an origin is given, its members are loaded into the builder. An empty optional member
      /// stays unset, and strict stays null unless the origin has the keyword.
      /// </summary>
      public Builder(OraJsonObjectContent origin = null) : base(origin)
      {
         if(origin != null)
         {
            this.jsonObjectExpr.Value = origin.JsonObjectExpr;
            if(origin.JsonOnNullClause.HasValue) { this.jsonOnNullClause.Value = origin.JsonOnNullClause.Value; }
            if(origin.JsonReturningClause.HasValue) { this.jsonReturningClause.Value = origin.JsonReturningClause.Value; }
            // Inside this branch HasValue is always true, so strict becomes true; an origin
            // without Strict leaves it null, which BuildImpl later reads as "keep".
            if(origin.Strict.HasValue) { this.strict = origin.Strict.HasValue; }
            if(origin.WithUniqueKeysClause.HasValue) { this.withUniqueKeysClause.Value = origin.WithUniqueKeysClause.Value; }
         }
      }
      
      public override int TypeId => OraConstants.JsonObjectContent;

      /// <summary>
      /// The setter throws on null, unlike the optional members' setters, because the node cannot
      /// exist without this expression.
      /// </summary>
      public IOraJsonObjectExpr JsonObjectExpr { get => this.jsonObjectExpr.Value; set => this.jsonObjectExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "JsonObjectExpr value can't be null."), this); }
      /// <summary>
      /// Gets a nested builder for the expression from the given factory through the jsonObjectExpr
      /// member; GetBuilder receives the member by ref.
      /// </summary>
      public TBuilder GetJsonObjectExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, IOraJsonObjectExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
         return GetBuilder<IOraJsonObjectExpr, TNode, TBuilder>(factory, ref jsonObjectExpr);
      }

      /// <summary>
      /// Attaches an existing builder so that BuildImpl builds the expression from it.
      /// </summary>
      public void SetJsonObjectExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IOraJsonObjectExpr
      {
         jsonObjectExpr.SetBuilder(builder, this);
      }
      
      /// <summary>
      /// Returns a proxy bound by ref to the builder's own jsonObjectExpr field, so changes made
      /// through the proxy land in this builder.
      /// </summary>
      public MemberProxy<IOraJsonObjectExpr> GetJsonObjectExprSlot()
      {
          return CreateMemberProxy<OraJsonObjectContent.Builder, IOraJsonObjectExpr>(this, x => ref x.jsonObjectExpr);
      }

      /// <summary>
      /// Unlike JsonObjectExpr, this setter and the other optional clause setters pass the value on
      /// without a null check.
      /// </summary>
      public OraJsonOnNullClause JsonOnNullClause { get => this.jsonOnNullClause.Value; set => this.jsonOnNullClause.SetValue(value, this); }
      public TBuilder GetJsonOnNullClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraJsonOnNullClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
         return GetBuilder<OraJsonOnNullClause, TNode, TBuilder>(factory, ref jsonOnNullClause);
      }

      public void SetJsonOnNullClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraJsonOnNullClause
      {
         jsonOnNullClause.SetBuilder(builder, this);
      }
      
      public MemberProxy<OraJsonOnNullClause> GetJsonOnNullClauseSlot()
      {
          return CreateMemberProxy<OraJsonObjectContent.Builder, OraJsonOnNullClause>(this, x => ref x.jsonOnNullClause);
      }

      public OraJsonValueReturningClause JsonReturningClause { get => this.jsonReturningClause.Value; set => this.jsonReturningClause.SetValue(value, this); }
      public TBuilder GetJsonReturningClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraJsonValueReturningClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
         return GetBuilder<OraJsonValueReturningClause, TNode, TBuilder>(factory, ref jsonReturningClause);
      }

      public void SetJsonReturningClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraJsonValueReturningClause
      {
         jsonReturningClause.SetBuilder(builder, this);
      }
      
      public MemberProxy<OraJsonValueReturningClause> GetJsonReturningClauseSlot()
      {
          return CreateMemberProxy<OraJsonObjectContent.Builder, OraJsonValueReturningClause>(this, x => ref x.jsonReturningClause);
      }

      /// <summary>
      /// SetModified is called by hand because this field bypasses Member.SetValue, which takes the
      /// builder for the other members.
      /// </summary>
      public Nullable<bool> Strict { get => strict; set { this.strict = value; base.SetModified(); } }

      public OraJsonObjectWithUniqueKeysClause WithUniqueKeysClause { get => this.withUniqueKeysClause.Value; set => this.withUniqueKeysClause.SetValue(value, this); }
      public TBuilder GetWithUniqueKeysClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraJsonObjectWithUniqueKeysClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
         return GetBuilder<OraJsonObjectWithUniqueKeysClause, TNode, TBuilder>(factory, ref withUniqueKeysClause);
      }

      public void SetWithUniqueKeysClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraJsonObjectWithUniqueKeysClause
      {
         withUniqueKeysClause.SetBuilder(builder, this);
      }
      
      public MemberProxy<OraJsonObjectWithUniqueKeysClause> GetWithUniqueKeysClauseSlot()
      {
          return CreateMemberProxy<OraJsonObjectContent.Builder, OraJsonObjectWithUniqueKeysClause>(this, x => ref x.withUniqueKeysClause);
      }

      /// <summary>
      /// Builds an 'OraJsonObjectContent' instance from the values currently stored in the builder.
      /// </summary>
      /// <exception cref="System.InvalidOperationException">
      /// The required value for <see name="JsonObjectExpr"/> hasn't been set.
      /// </exception>
      protected override OraJsonObjectContent BuildImpl()
      {
         // A builder made from an existing node builds through Copy, so unchanged members carry
         // over. For example, a strict left at null keeps the origin's keyword.
         if (this.Origin != null)
         {
            // For each clause a nested builder, when one is present, takes priority over the
            // stored value. Option.New wraps the result because Copy expects Option values.
            return Origin.Copy(jsonObjectExpr: this.jsonObjectExpr.GetValue()
                                  , jsonOnNullClause: Option.New((jsonOnNullClause.Builder as IBuilder<OraJsonOnNullClause>)?.Build() ?? jsonOnNullClause.Value)
                                  , jsonReturningClause: Option.New((jsonReturningClause.Builder as IBuilder<OraJsonValueReturningClause>)?.Build() ?? jsonReturningClause.Value)
                                  , strict: strict /* Primitive */
                                  , withUniqueKeysClause: Option.New((withUniqueKeysClause.Builder as IBuilder<OraJsonObjectWithUniqueKeysClause>)?.Build() ?? withUniqueKeysClause.Value)
                                  , trackerTokenSource: CopyTrackerToken
                                  );
        }
        // The fresh-build path also passes the builder's Comments on, which the Copy path does not
        // do.
        try {
            return OraEmit.Instance.JsonObjectContent(jsonObjectExpr: this.jsonObjectExpr.GetValue()
                                  , jsonOnNullClause: (jsonOnNullClause.Builder as IBuilder<OraJsonOnNullClause>)?.Build() ?? jsonOnNullClause.Value
                                  , jsonReturningClause: (jsonReturningClause.Builder as IBuilder<OraJsonValueReturningClause>)?.Build() ?? jsonReturningClause.Value
                                  , strict: strict /* Primitive */
                                  , withUniqueKeysClause: (withUniqueKeysClause.Builder as IBuilder<OraJsonObjectWithUniqueKeysClause>)?.Build() ?? withUniqueKeysClause.Value
                                  , comments: Comments
                                  );
        }
        catch (ArgumentNullException e)
        {
            // An ArgumentNullException from the creation call, for example when JsonObjectExpr was
            // never set, is turned into the builder's missing-member exception; the Origin branch
            // above is not inside this try.
            throw this.GetMissingMemberException(e);
        }
      }
   }

   /// <summary>
   /// Returned as Key by the nested Serializer.
   /// </summary>
   const long uniqueKey = 639276723779740178;

   /// <summary>
   /// Supplies the error nodes and the builders that the Factory property gives to callers.
   /// </summary>
   [ExcludeFromCodeCoverage]
   private class NodeFactory : Factory<OraJsonObjectContent, Builder>
   {
      /// <summary>
      /// Uses the constructor that always sets the error flag.
      /// </summary>
      protected override OraJsonObjectContent CreateErrorNode(ref LocationInfo location) => new OraJsonObjectContent(ref location);
      protected override OraJsonObjectContent CreateErrorNode( Sequence<PlainAtom> text ) => new OraJsonObjectContent(text);
      public override Builder CreateBuilder(OraJsonObjectContent node) => new Builder(node);
   }

   /// <summary>
   /// The Export attribute makes this class available through MEF composition as an
   /// ISerializerDelegate.
   /// </summary>
   [ExcludeFromCodeCoverage]
   [Export(typeof(ISerializerDelegate))]
   internal class Serializer : CompoundSerializer<OraJsonObjectContent>
   {
      public override long Key { get => OraJsonObjectContent.uniqueKey; }

      /// <summary>
      /// The write order here is the read order in CreateObject, and it follows the slot order in
      /// GetSlot.
      /// </summary>
      protected override void WriteChildren(OraJsonObjectContent node, SerializerContext ctx)
      {
         // The required expression is written directly, and each optional member writes itself
         // through Option.Serialize.
         ctx.Write(node.JsonObjectExpr);
         node.JsonOnNullClause.Serialize(ctx);
         node.JsonReturningClause.Serialize(ctx);
         node.Strict.Serialize(ctx);
         node.WithUniqueKeysClause.Serialize(ctx);
      }
      
      /// <summary>
      /// Reads the members back in the order they were written and uses the filler constructor, so
      /// a deserialized node skips the null check on JsonObjectExpr.
      /// </summary>
      protected override OraJsonObjectContent CreateObject(SerializerContext ctx) => new OraJsonObjectContent((IOraJsonObjectExpr) ctx.Read()
                  , Option<OraJsonOnNullClause>.Read(ctx)
                  , Option<OraJsonValueReturningClause>.Read(ctx)
                  , Option<SqlKeyword>.Read(ctx)
                  , Option<OraJsonObjectWithUniqueKeysClause>.Read(ctx), 0);
   }
   
   /// <summary>
   /// Returns a copy of the subtree with some replacements made.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateJsonObjectContent(jsonObjectExpr: ctx.Apply(this.JsonObjectExpr)
                                                                                          , jsonOnNullClause: ctx.Apply(this.JsonOnNullClause)
                                                                                          , jsonReturningClause: ctx.Apply(this.JsonReturningClause)
                                                                                          , strict: ctx.Apply(this.Strict)
                                                                                          , withUniqueKeysClause: ctx.Apply(this.WithUniqueKeysClause)
                                                                                          );
   
}


} // end namespace Miberia.Ora.Sql.Ast
