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
   public  class   TdsTptArraySupport : TdsCompound, ITptAst 
   {
      
      public readonly  TdsKeyword  Array  ;
      
      public readonly  TdsKeyword  Support  ;
      
      public readonly  TdsOnOffKeywords  OnOff  ;
      
      public const string NodeName = "TptArraySupport";
      
      #region Construction
      
      [ExcludeFromCodeCoverage]
      internal  TdsTptArraySupport( 
           TdsKeyword  array, 
           TdsKeyword  support, 
           TdsOnOffKeywords  onOff
        ) : this (
            MemberValidation(array, support, onOff)
            ? array
            : null,
            support,
            onOff,
            0)
      {}
      
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(
           TdsKeyword  array, 
           TdsKeyword  support, 
           TdsOnOffKeywords  onOff
        )
      {
         string nullMemberName = array == null ? "Array" : support == null ? "Support" : onOff == null ? "OnOff" : null;
         if (nullMemberName !=  null) throw new ArgumentNullException(nullMemberName, "TdsTptArraySupport must not contain null members.");
         return true;
      }

      [ExcludeFromCodeCoverage]
      protected  TdsTptArraySupport( 
           TdsKeyword  array, 
           TdsKeyword  support, 
           TdsOnOffKeywords  onOff
         ,int __filler) : base (0)
      {
         this.Array = array;
         this.Support = support;
         this.OnOff = onOff;
      }
      [ExcludeFromCodeCoverage]
      internal  TdsTptArraySupport( 
           TdsKeyword  array, 
           TdsKeyword  support, 
           TdsOnOffKeywords  onOff, 
         ref LocationInfo locationInfo) : this (ref locationInfo, 
            MemberValidation(array, support, onOff)
            ? array
            : null,
            support,
            onOff)
      {}

      [ExcludeFromCodeCoverage]
      protected  TdsTptArraySupport( 
         ref LocationInfo locationInfo, 
           TdsKeyword  array, 
           TdsKeyword  support, 
           TdsOnOffKeywords  onOff
        ) : base (ref locationInfo, false)
      {
         this.Array = array;
         this.Support = support;
         this.OnOff = onOff;
      }
      [ExcludeFromCodeCoverage]
      protected TdsTptArraySupport(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
      [ExcludeFromCodeCoverage]
      protected internal  TdsTptArraySupport ( Sequence<PlainAtom> text ) : base(text) 
      {
      }
      [ExcludeFromCodeCoverage]
      protected internal  TdsTptArraySupport ( ref LocationInfo locationInfo ) : base(ref locationInfo, true) {}
      #endregion


      #region IAst implementation
      [ExcludeFromCodeCoverage]
      protected override int AstType  { get {  return TdsConstants.TptArraySupport; } }
      #endregion


      #region Slots support

      [ExcludeFromCodeCoverage]
      protected override int GetSlot ( int index, ref Slot slot )
      {
         switch ( index )
         {
            case 0: return slot.Fill(Array);
            case 1: return slot.Fill(Support);
            case 2: return slot.Fill(OnOff);
            default: throw new ArgumentException("Index out of bounds");
         }
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount { get { return 3; } }

      #endregion

      [ExcludeFromCodeCoverage]
      protected  TdsTptArraySupport ( PlainAtom node ) : base(node) {}

      #region Factory support
      private static NodeFactory factory;

      [ExcludeFromCodeCoverage]
      public static new Factory<TdsTptArraySupport, Builder> Factory
      {
         get { return factory ?? (factory = new NodeFactory()); }
      }

      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<TdsTptArraySupport, Builder>
      {
         protected override TdsTptArraySupport CreateErrorNode(ref LocationInfo location)
         {
            return new TdsTptArraySupport(ref location);
         }

         protected override TdsTptArraySupport CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new TdsTptArraySupport(text);
         }

         public override Builder CreateBuilder(TdsTptArraySupport node)
         {
            return new Builder(node);
         }
      }

      #endregion

      #region Copying support

      [ExcludeFromCodeCoverage]
      public TdsTptArraySupport Copy(
             OnOffKeywords? onOff = default(OnOffKeywords?), 
          ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var copy = Script.Ast.TdsEmit.Instance.CreateTptArraySupport(this.Array, this.Support, !onOff.HasValue ? this.OnOff : Script.Ast.TdsEmit.Instance.OnOffKeywords(onOff.Value, default(Comments)));
         TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         return Script.Ast.TdsEmit.Instance.CreateTptArraySupport(ctx.Apply<TdsKeyword>(this.Array), ctx.Apply<TdsKeyword>(this.Support), ctx.Apply<TdsOnOffKeywords>(this.OnOff));
      }

      #endregion

      #region Serialization

      [ExcludeFromCodeCoverage]
      [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsTptArraySupport>
      {
         public override long Key { get { return TdsTptArraySupport.uniqueKey; } }

         protected override void WriteChildren(TdsTptArraySupport node, Zenletia.Common.Serialization.SerializerContext ctx)
         {
            ctx.Write<TdsKeyword>(node.Array);
            ctx.Write<TdsKeyword>(node.Support);
            ctx.Write<TdsOnOffKeywords>(node.OnOff);
         }

         protected override TdsTptArraySupport CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
         {
            return new TdsTptArraySupport(
              (TdsKeyword)ctx.Read(), 
              (TdsKeyword)ctx.Read(), 
              (TdsOnOffKeywords)ctx.Read(),
             0 );
         }
      }

      private const long uniqueKey = 639276723739123319L; // Identifier for TptArraySupport

      #endregion

      #region Builder

      [ExcludeFromCodeCoverage]
      public  new  class Builder : CompoundBuilder<TdsTptArraySupport>
      {
         private OnOffKeywords onOff;
         
         public Builder(TdsTptArraySupport origin = null) : base(origin) 
         { 
            if (origin != null)
            {
               this.onOff = (OnOffKeywords)origin.OnOff.Kind; 
            }
         }
      
         public override int TypeId { get { return TdsConstants.TptArraySupport; } }
         
         public OnOffKeywords OnOff 
         { 
            get { return this.onOff; }
            
            set {
               this.onOff = value; 
               SetModified();
                    }
         }
         
         protected override TdsTptArraySupport BuildImpl()
         {
            if (this.Origin != null)
            {
               var origin = (TdsTptArraySupport)this.Origin;
               return origin.Copy(new OnOffKeywords?(this.onOff), this.CopyTrackerToken);
            }
            else
            {
               try
               {
                  return TdsEmit.Instance.TptArraySupport(this.onOff, Comments);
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
