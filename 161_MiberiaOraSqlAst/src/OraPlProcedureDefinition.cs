/*
 * Represents a nested PL procedure definition: a routine heading, a list of property clauses and
 * an optional routine body. The three values are stored by the OraPlRoutineElement base class. The
 * hand-written members at the top expose this node to code that consumes nested procedures: its
 * name, its parameters, its body and the single package-body parent kind it may appear under. The
 * generated region below validates on construction, enumerates the three children in source order,
 * and serializes and deserializes them in that same order. It also supports copying through Copy
 * and through the CopyPlRoutineElement override. The nested Builder lets the heading and body be
 * set either as values or as child builders.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast;

/// <summary>
/// PlProcedureDefinition: 
/// Syntactic category: PLProcedureDefinition
/// Syntax:
///       ORA_PL_ROUTINE_HEADING
///       PLPropertyClauseList
///       PLRoutineBody
/// Returns a Compound
/// </summary>
[Category("DDL Content", true, false)]
[GrammarElement("NESTED PROCEDURE", true, false)]
public class OraPlProcedureDefinition : OraPlRoutineElement, IOraTypeDeclElement, ISqlNestedProcedureDefinition{
   public const string NodeName = "PlProcedureDefinition";

   /// <summary>
   /// Builds a new set on every call, holding only ElementKind.CreatePackageBody.
   /// </summary>
   public ISet<ElementKind?> ValidParentTypes { get { return ImmutableHashSet.Create<ElementKind?>().Add(ElementKind.CreatePackageBody); } }

   /// <summary>
   /// Yields the declaration list of the heading's parameter list, or null when that list's Value
   /// is null.
   /// </summary>
   public IEnumerable<ITypedParameter> StatementParameters { get => Heading.ParametersList.Value?.ParametersDeclarionList; }

   public string CodeUnitCategory => "PROCEDURE";
   public SqlParameterList ParameterList {
      get {

         // A heading without parameters still yields a list. It is a new one from
         // SqlEmit.Instance.ParameterList on each call, so callers never get null here, and each
         // call without parameters returns a distinct object.
         if (!Heading.ParametersList.HasValue)
            return SqlEmit.Instance.ParameterList(true, null, true);
         else
            return Heading.ParametersList.Value;
      }
   }

   /// <summary>
   /// Reads the optional routine body's Value directly, without checking HasValue first.
   /// </summary>
   public SqlRoutineBody Body { get => RoutineBody.Value; }


   /// <summary>
   /// The null-conditional returns null for a node whose Heading is null, such as an error node.
   /// </summary>
   public ISqlName GetName() => Heading?.Name;

   public ElementKind GetElementKind()
   {
      // The same kind is returned for every instance, whatever the heading contains.
      return ElementKind.CreatePackageBodyProcedure;
   }


    #region Node Implementation for OraPlProcedureDefinition
    /// <summary>
    /// Only the heading and the properties are required. routineBody is an Option, so an empty one
    /// is accepted.
    /// </summary>
    [ExcludeFromCodeCoverage]
   internal OraPlProcedureDefinition(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody)
      : this(MemberValidation(heading, properties)? heading : null, properties, routineBody, 0)
   { }

    [ExcludeFromCodeCoverage]
   static bool MemberValidation(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties)
   {
        // Reports the first null member in order, heading before properties.
        string missingName = heading == null? "Heading":
            properties == null? "Properties": null;
        if(missingName != null)
            throw new ArgumentNullException(missingName, $"{nameof(OraPlProcedureDefinition)} must not contain null members.");
      return true;
   }

    /// <summary>
    /// Skips validation; Serializer.CreateObject calls this constructor. The 0 passed to the base
    /// also selects its non-validating overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
   protected OraPlProcedureDefinition(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody, int __filler)
      : base(heading, properties, routineBody, 0)
   { }

    [ExcludeFromCodeCoverage]
   internal OraPlProcedureDefinition(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(heading, properties)? heading : null, properties, routineBody)
   { }

    /// <summary>
    /// Validation already ran in the internal constructor above, and the location is handed to the
    /// base along with the members.
    /// </summary>
    [ExcludeFromCodeCoverage]
   protected OraPlProcedureDefinition(ref LocationInfo locationInfo, OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody)
      : base(ref locationInfo, heading, properties, routineBody)
   { }

    [ExcludeFromCodeCoverage]
   protected OraPlProcedureDefinition(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
   { }

    [ExcludeFromCodeCoverage]
    protected internal OraPlProcedureDefinition(Sequence<PlainAtom> text)
      : base(text: text)
   { }

    /// <summary>
    /// Error-node constructor used by NodeFactory. It sets isError to true and has no heading,
    /// properties or body.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlProcedureDefinition(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
   { }

    [ExcludeFromCodeCoverage]
    protected OraPlProcedureDefinition(PlainAtom node)
      : base(node: node)
   { }

    [ExcludeFromCodeCoverage]
   protected override int AstType => OraConstants.PlProcedureDefinition;

    [ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      // Three slots in source order, matching SlotCount. Both Properties and RoutineBody fill
      // their slots through their own Fill methods.
      switch(index)
      {
         case 0: return slot.Fill(Heading);
         case 1: return Properties.Fill(ref slot);
         case 2: return RoutineBody.Fill(ref slot);
         default: throw new ArgumentException("Index out of bounds");
      }
   }

    [ExcludeFromCodeCoverage]
   protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
   public static new Factory<OraPlProcedureDefinition, OraPlProcedureDefinition.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Lets code that only knows the base OraPlRoutineElement type copy this node while still
    /// getting an OraPlProcedureDefinition back.
    /// </summary>
    [ExcludeFromCodeCoverage]
   protected override OraPlRoutineElement CopyPlRoutineElement(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody>? routineBody, ICopyTrackerTokenSource trackerTokenSource)
   {
      return Copy(heading, properties, routineBody, trackerTokenSource);
   }

    /// <summary>
    /// routineBody is a nullable Option, so null means "keep the current body". Passing an empty
    /// Option instead replaces the body with that empty option. Heading and properties fall back to
    /// the current values when null.
    /// </summary>
    [ExcludeFromCodeCoverage]
   public new OraPlProcedureDefinition Copy(OraPlRoutineHeading heading = null, Sequence<IOraPropertyClause> properties = null, Option<SqlRoutineBody>? routineBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
   {
      var retNode = OraEmit.Instance.CreatePlProcedureDefinition(heading ?? Heading, properties ?? Properties, routineBody.HasValue? routineBody.Value : RoutineBody);
      TrackCopy(retNode, trackerTokenSource);
      return retNode;
   }

    [ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx) 
   {
      // Every child, including the optional body, is passed through the replacer before the node
      // is rebuilt.
      return OraEmit.Instance.CreatePlProcedureDefinition(ctx.Apply<OraPlRoutineHeading>(Heading), ctx.Apply<IOraPropertyClause>(Properties), ctx.Apply<SqlRoutineBody>(RoutineBody));
   }

    [ExcludeFromCodeCoverage]
   class NodeFactory : Factory<OraPlProcedureDefinition, Builder>
   {
      protected override OraPlProcedureDefinition CreateErrorNode(ref LocationInfo location)
      {
         return new OraPlProcedureDefinition(ref location);
      }
      
      protected override OraPlProcedureDefinition CreateErrorNode(Sequence<PlainAtom> text)
      {
         return new OraPlProcedureDefinition(text);
      }
      
      public override Builder CreateBuilder(OraPlProcedureDefinition node)
      {
         return new Builder(node);
      }
   }

    [ExcludeFromCodeCoverage]
   [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
   internal class Serializer : Compound.CompoundSerializer<OraPlProcedureDefinition>
   {
      public override long Key { get { return OraPlProcedureDefinition.uniqueKey; } }
      /// <summary>
      /// The write order of heading, properties and then the body option must match the read order
      /// in CreateObject.
      /// </summary>
      protected override void WriteChildren(OraPlProcedureDefinition node, SerializerContext ctx)
      {
         ctx.Write(node.Heading);
         SequenceExt.Serialize(node.Properties, ctx);
         node.RoutineBody.Serialize(ctx);
      }
      protected override OraPlProcedureDefinition CreateObject(SerializerContext ctx)
      {
         return new OraPlProcedureDefinition((OraPlRoutineHeading)ctx.Read(), Sequence<IOraPropertyClause>.Read(ctx), Option<SqlRoutineBody>.Read(ctx), 0);
      }
   }

    [ExcludeFromCodeCoverage]
   public new class Builder : CompoundBuilder<OraPlProcedureDefinition>
   {
   /// <summary>
   /// The heading and body are Member slots that can hold either a value or a child builder.
   /// Properties use the plain-value-plus-lazy-SequenceBuilder pattern instead.
   /// </summary>
   BaseBuilder.Member<OraPlRoutineHeading> heading;
   Sequence<IOraPropertyClause> properties;
   SequenceBuilder<IOraPropertyClause> propertiesBuilder;
   BaseBuilder.Member<SqlRoutineBody> routineBody;

      public Builder(OraPlProcedureDefinition origin = null) 
         : base(origin)
      {
         if (origin != null)
         {
            // The body is copied only when the origin has one, so an absent body leaves the
            // routineBody member unset.
            heading.Value = origin.Heading;
            properties = origin.Properties;
            if (origin.RoutineBody.HasValue)
               routineBody.Value = origin.RoutineBody.Value;
         }
      }
      
      public override int TypeId { get { return OraConstants.PlProcedureDefinition; } }
      /// <summary>
      /// The Heading setter rejects null at assignment time, while the RoutineBody setter below
      /// accepts null.
      /// </summary>
      public OraPlRoutineHeading Heading { get { return heading.Value; } set { heading.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Heading value can't be null."), this); } }
      public TBuilder GetHeadingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlRoutineHeading where TBuilder : BaseBuilder, IAstBuilder<TNode> { return base.GetBuilder(factory, ref this.heading); }
      public void SetHeadingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlRoutineHeading { heading.SetBuilder(builder, this); }
      public MemberProxy<OraPlRoutineHeading> GetHeadingSlot(){ return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.heading); }
      public SequenceBuilder<IOraPropertyClause> PropertiesBuilder { get { return propertiesBuilder ?? ( propertiesBuilder = CreateSequenceBuilder(properties) ); } }
      /// <summary>
      /// Assigning a sequence discards any pending PropertiesBuilder, so its edits are no longer
      /// used by BuildImpl.
      /// </summary>
      public Sequence<IOraPropertyClause> Properties { get { return properties; } set { properties = value; this.SetModified();propertiesBuilder = null;} }
      public SqlRoutineBody RoutineBody { get { return routineBody.Value; } set { routineBody.SetValue(value, this); } }
      public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlRoutineBody where TBuilder : BaseBuilder, IAstBuilder<TNode> { return base.GetBuilder(factory, ref this.routineBody); }
      public void SetRoutineBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRoutineBody { routineBody.SetBuilder(builder, this); }
      public MemberProxy<SqlRoutineBody> GetRoutineBodySlot(){ return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.routineBody); }
      protected override OraPlProcedureDefinition BuildImpl()
      {
         // The origin path always wraps the body in Option.New, so Copy never sees null here. The
         // body therefore comes from the builder's member, which the constructor seeded from the
         // origin, instead of Copy's fallback.
         if (Origin != null)
            return Origin.Copy(heading: heading.GetValue(), properties: propertiesBuilder?.Build() ?? properties, routineBody: Option.New<SqlRoutineBody>(
               routineBody.Builder?.Build() ?? routineBody.Value), trackerTokenSource: CopyTrackerToken);

         try
         {
            // Without an origin, a missing heading or properties surfaces as an
            // ArgumentNullException. That exception is converted by GetMissingMemberException into
            // a missing-member error.
            return OraEmit.Instance.PlProcedureDefinition(heading: heading.GetValue(), properties: propertiesBuilder?.Build() ?? properties, routineBody: routineBody.Builder?.Build() ?? routineBody.Value);
         }
         catch(ArgumentNullException ex)
         {
            throw GetMissingMemberException(ex);
         }
      }
   }
   
   static NodeFactory factory;
   const long uniqueKey = 639276723780439573;
    #endregion
}
