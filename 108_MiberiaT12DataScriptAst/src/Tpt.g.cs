using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace  Miberia.T12Data.Script.Ast
{
   public  class   TdsTptApplyToOperator : TdsTptValueExpression 
   {
      
      public readonly  TdsKeyword  Apply  ;
      public readonly  Option<TdsTptDmlExprSequence>  DmlExprSequence  ; // Optional.
      public readonly  TdsKeyword  To  ;
      public readonly  TdsKeyword  Operator  ;
      public readonly  Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>  OperatorSpec  ;
      
      public const string NodeName = "TptApplyToOperator";
      
      #region Construction
      
      [ExcludeFromCodeCoverage]
      internal  TdsTptApplyToOperator( 
           TdsKeyword  apply, 
           Option<TdsTptDmlExprSequence>  dmlExprSequence, 
           TdsKeyword  to, 
           TdsKeyword  @operator, 
           Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>  operatorSpec
        ) : this (
            MemberValidation(apply, to, @operator, operatorSpec)
            ? apply
            : null,
            dmlExprSequence,
            to,
            @operator,
            operatorSpec,
            0)
      {}
      
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(
           TdsKeyword  apply, 
           TdsKeyword  to, 
           TdsKeyword  @operator, 
           Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>  operatorSpec
        )
      {
         string nullMemberName = apply == null ? "Apply" : to == null ? "To" : @operator == null ? "Operator" : operatorSpec.Value == null ? "OperatorSpec" : null;
         if (nullMemberName !=  null) throw new ArgumentNullException(nullMemberName, "TdsTptApplyToOperator must not contain null members.");
         return true;
      }

      [ExcludeFromCodeCoverage]
      protected  TdsTptApplyToOperator( 
           TdsKeyword  apply, 
           Option<TdsTptDmlExprSequence>  dmlExprSequence, 
           TdsKeyword  to, 
           TdsKeyword  @operator, 
           Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>  operatorSpec
         ,int __filler) : base (0)
      {
         this.Apply = apply;
         this.DmlExprSequence = dmlExprSequence;
         this.To = to;
         this.Operator = @operator;
         this.OperatorSpec = operatorSpec;
      }
      [ExcludeFromCodeCoverage]
      internal  TdsTptApplyToOperator( 
           TdsKeyword  apply, 
           Option<TdsTptDmlExprSequence>  dmlExprSequence, 
           TdsKeyword  to, 
           TdsKeyword  @operator, 
           Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>  operatorSpec, 
         ref LocationInfo locationInfo) : this (ref locationInfo, 
            MemberValidation(apply, to, @operator, operatorSpec)
            ? apply
            : null,
            dmlExprSequence,
            to,
            @operator,
            operatorSpec)
      {}

      [ExcludeFromCodeCoverage]
      protected  TdsTptApplyToOperator( 
         ref LocationInfo locationInfo, 
           TdsKeyword  apply, 
           Option<TdsTptDmlExprSequence>  dmlExprSequence, 
           TdsKeyword  to, 
           TdsKeyword  @operator, 
           Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>  operatorSpec
        ) : base (ref locationInfo, false)
      {
         this.Apply = apply;
         this.DmlExprSequence = dmlExprSequence;
         this.To = to;
         this.Operator = @operator;
         this.OperatorSpec = operatorSpec;
      }
      [ExcludeFromCodeCoverage]
      protected TdsTptApplyToOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
      [ExcludeFromCodeCoverage]
      protected internal  TdsTptApplyToOperator ( Sequence<PlainAtom> text ) : base(text) 
      {
      }
      [ExcludeFromCodeCoverage]
      protected internal  TdsTptApplyToOperator ( ref LocationInfo locationInfo ) : base(ref locationInfo, true) {}
      #endregion


      #region IAst implementation
      [ExcludeFromCodeCoverage]
      protected override int AstType  { get {  return TdsConstants.TptApplyToOperator; } }
      #endregion


      #region Slots support

      [ExcludeFromCodeCoverage]
      protected override int GetSlot ( int index, ref Slot slot )
      {
         switch ( index )
         {
            case 0: return slot.Fill(Apply);
            case 1: return DmlExprSequence.Fill(ref slot);
            case 2: return slot.Fill(To);
            case 3: return slot.Fill(Operator);
            case 4: return OperatorSpec.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
         }
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount { get { return 5; } }

      #endregion

      [ExcludeFromCodeCoverage]
      protected  TdsTptApplyToOperator ( PlainAtom node ) : base(node) {}

      #region Factory support
      private static NodeFactory factory;

      [ExcludeFromCodeCoverage]
      public static new Factory<TdsTptApplyToOperator, Builder> Factory
      {
         get { return factory ?? (factory = new NodeFactory()); }
      }

      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<TdsTptApplyToOperator, Builder>
      {
         protected override TdsTptApplyToOperator CreateErrorNode(ref LocationInfo location)
         {
            return new TdsTptApplyToOperator(ref location);
         }

         protected override TdsTptApplyToOperator CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new TdsTptApplyToOperator(text);
         }

         public override Builder CreateBuilder(TdsTptApplyToOperator node)
         {
            return new Builder(node);
         }
      }

      #endregion

      #region Copying support

      [ExcludeFromCodeCoverage]
      public TdsTptApplyToOperator Copy(
             Option<TdsTptDmlExprSequence>? dmlExprSequence = default(Option<TdsTptDmlExprSequence>?), 
             Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> operatorSpec = default(Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>), 
          ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var copy = Script.Ast.TdsEmit.Instance.CreateTptApplyToOperator(this.Apply, dmlExprSequence.HasValue ? dmlExprSequence.Value : this.DmlExprSequence, this.To, this.Operator, operatorSpec.Kind == default(Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>).Kind ? this.OperatorSpec : operatorSpec);
         TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         return Script.Ast.TdsEmit.Instance.CreateTptApplyToOperator(ctx.Apply<TdsKeyword>(this.Apply), ctx.Apply<TdsTptDmlExprSequence>(this.DmlExprSequence), ctx.Apply<TdsKeyword>(this.To), ctx.Apply<TdsKeyword>(this.Operator), ctx.Apply<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>(this.OperatorSpec));
      }

      #endregion

      #region Serialization

      [ExcludeFromCodeCoverage]
      [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsTptApplyToOperator>
      {
         public override long Key { get { return TdsTptApplyToOperator.uniqueKey; } }

         protected override void WriteChildren(TdsTptApplyToOperator node, Zenletia.Common.Serialization.SerializerContext ctx)
         {
            ctx.Write<TdsKeyword>(node.Apply);
            node.DmlExprSequence.Serialize(ctx);
            ctx.Write<TdsKeyword>(node.To);
            ctx.Write<TdsKeyword>(node.Operator);
            node.OperatorSpec.Serialize(ctx);
         }

         protected override TdsTptApplyToOperator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
         {
            return new TdsTptApplyToOperator(
              (TdsKeyword)ctx.Read(), 
              Option<TdsTptDmlExprSequence>.Read(ctx), 
              (TdsKeyword)ctx.Read(), 
              (TdsKeyword)ctx.Read(), 
              Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>.Read(ctx),
             0 );
         }
      }

      private const long uniqueKey = 639276723739121331L; // Identifier for TptApplyToOperator

      #endregion

      #region Builder

      [ExcludeFromCodeCoverage]
      public  new  class Builder : CompoundBuilder<TdsTptApplyToOperator>
      {
         private Member<TdsTptDmlExprSequence> dmlExprSequence;
         private Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> operatorSpec;
         
         public Builder(TdsTptApplyToOperator origin = null) : base(origin) 
         { 
            if (origin != null)
            {
               if (origin.DmlExprSequence.HasValue) this.dmlExprSequence.Value = origin.DmlExprSequence.Value;
               this.operatorSpec = origin.OperatorSpec; 
            }
         }
      
         public override int TypeId { get { return TdsConstants.TptApplyToOperator; } }
         
         public TdsTptDmlExprSequence DmlExprSequence 
         { 
            get { return this.dmlExprSequence.Value; } 
            
            set { this.dmlExprSequence.SetValue(value, this); } 
         }
         
         public TBuilder GetDmlExprSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
         where
            TNode : TdsTptDmlExprSequence
         where
            TBuilder : BaseBuilder, IAstBuilder<TNode>
         { 
            return ((IBaseBuilder)this).GetBuilder(factory, ref this.dmlExprSequence);
         }
         
         public TdsTptDmlExprSequence.Builder GetDmlExprSequenceBuilder()
         {
            return GetDmlExprSequenceBuilder<TdsTptDmlExprSequence, TdsTptDmlExprSequence.Builder>(TdsTptDmlExprSequence.Factory);
         }

         public void SetDmlExprSequenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptDmlExprSequence
         {
            this.dmlExprSequence.SetBuilder(builder, this);
         }

         public MemberProxy<TdsTptDmlExprSequence> GetDmlExprSequenceSlot()
         {
            return CreateMemberProxy<Builder, TdsTptDmlExprSequence>(this, (Builder builder) => ref builder.dmlExprSequence);
         }

         private ChoiceBuilder<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> operatorSpecBuilder;

         public ChoiceBuilder<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> OperatorSpecBuilder
         {
            get { return operatorSpecBuilder ?? (operatorSpecBuilder = CreateChoiceBuilder<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>(operatorSpec)); }
         }

         public Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> OperatorSpec
         { 
            get { return this.operatorSpec; }
            
            set { 
               if (this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "OperatorSpec value can't be null.");
               this.operatorSpec = value; 
               SetModified();
               this.operatorSpecBuilder = null;
                    }
         }
         
         protected override TdsTptApplyToOperator BuildImpl()
         {
            if (this.Origin != null)
            {
               var origin = (TdsTptApplyToOperator)this.Origin;
               return origin.Copy(Option.New<TdsTptDmlExprSequence>(this.dmlExprSequence.Builder?.Build() ?? this.dmlExprSequence.Value), this.operatorSpecBuilder != null ? this.operatorSpec = this.operatorSpecBuilder.Build() : this.operatorSpec, this.CopyTrackerToken);
            }
            else
            {
               try
               {
                  return TdsEmit.Instance.TptApplyToOperator(this.operatorSpecBuilder != null ? this.operatorSpec = this.operatorSpecBuilder.Build() : this.operatorSpec, this.dmlExprSequence.Builder?.Build() ?? this.dmlExprSequence.Value, Comments);
               }
               catch (ArgumentNullException ane)
               {   
                  throw GetMissingMemberException(ane);
               }
            }
         }
         

      }
      
      #endregion
   }
}
