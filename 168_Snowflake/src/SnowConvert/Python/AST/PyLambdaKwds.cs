/*
 * Holds the double-star keyword part of a lambda parameter list as two children: the operator and
 * a parameter without a default. Public constructors check both children before storing them, and
 * error-node constructors store neither. GetSlot exposes the two children in order: operator, then
 * parameter. Copy, Replace and the Builder all create new nodes through PyEmit.Instance. The
 * Builder tracks only the parameter. When it started from an existing node it copies that node and
 * keeps its operator; otherwise it passes the parameter and collected comments to
 * PyEmit.Instance.LambdaKwds.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
   public class PyLambdaKwds: PyCompound
   {
       /// <summary>
       /// The operator child. Copy reuses it unchanged, Replace sends it through the replacer
       /// context, and the Builder has no member for it.
       /// </summary>
       public readonly PyOperator DoubleStar;
       public readonly PyLambdaParamNoDefault LambdaParamNoDefault;
       public const string NodeName = "LambdaKwds";

   /// <summary>
   /// The node's name comes from the parameter, not from the operator.
   /// </summary>
   public override string GetName()
   {
return this.LambdaParamNoDefault.GetName();   }


      
       
       /// <summary>
       /// MemberValidation runs in the chain argument, so null children throw before the base
       /// constructor runs. Only doubleStar goes through the ternary, but validation either throws
       /// or returns true, so both arguments reach the fields unchanged.
       /// </summary>
       [ExcludeFromCodeCoverage]
       internal PyLambdaKwds(
           PyOperator       doubleStar, 
           PyLambdaParamNoDefault       lambdaParamNoDefault
       ) : this(MemberValidation(doubleStar,lambdaParamNoDefault) ? doubleStar : null,lambdaParamNoDefault, 0)
       {               
       }
       [ExcludeFromCodeCoverage]
       private static bool MemberValidation(
           PyOperator       doubleStar, 
           PyLambdaParamNoDefault       lambdaParamNoDefault
       )
       {        
           // DoubleStar is checked first. If both children are null, the exception names
           // "DoubleStar", not "LambdaParamNoDefault".
           var nullMember = doubleStar==null ? "DoubleStar" :  
           lambdaParamNoDefault==null ? "LambdaParamNoDefault" :  
           null;
           if (nullMember!=null)
           {  
               throw new System.ArgumentNullException(nullMember, "PyLambdaKwds must not contain null members.");
           } 
           return true;              
       }                        
       /// <summary>
       /// The filler int only picks this overload. It assigns without validation, and the
       /// serializer relies on that.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected PyLambdaKwds(
           PyOperator       doubleStar, 
           PyLambdaParamNoDefault       lambdaParamNoDefault, 
           int __filler
       ) : base(0)
       {               
           this.DoubleStar=doubleStar;           
           this.LambdaParamNoDefault=lambdaParamNoDefault;
       }
       
       /// <summary>
       /// Validates the same way, then keeps the source location through the overload that passes
       /// isError false.
       /// </summary>
       [ExcludeFromCodeCoverage]
       internal PyLambdaKwds(
           PyOperator       doubleStar, 
           PyLambdaParamNoDefault       lambdaParamNoDefault, 
           ref LocationInfo      locationInfo
       ) : this(ref locationInfo, MemberValidation(doubleStar,lambdaParamNoDefault) ? doubleStar : null,lambdaParamNoDefault)
       {            
       }

       [ExcludeFromCodeCoverage]
       protected PyLambdaKwds(
           ref LocationInfo      locationInfo, 
           PyOperator       doubleStar, 
           PyLambdaParamNoDefault       lambdaParamNoDefault
       ) : base(ref locationInfo,
                 false)
       {
           this.DoubleStar=doubleStar;           
           this.LambdaParamNoDefault=lambdaParamNoDefault;
       }
       
       /// <summary>
       /// The error-node constructors assign neither child, so both fields stay null on error
       /// nodes.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected PyLambdaKwds(ref LocationInfo locationInfo, 
                   bool isError) : base(ref locationInfo,isError)
       {
       }
       [ExcludeFromCodeCoverage]
       protected internal PyLambdaKwds(Sequence<PlainAtom> text) : base(text)
       {
       }
       [ExcludeFromCodeCoverage]
       protected internal PyLambdaKwds(ref LocationInfo locationInfo) : base(ref locationInfo,true)
       {
       }
       [ExcludeFromCodeCoverage]
       protected PyLambdaKwds(PlainAtom node) : base(node)
       {
       }
       [ExcludeFromCodeCoverage]
       protected override int AstType {get { return PyConstants.LambdaKwds; } }
       
       /// <summary>
       /// Slot 0 is the operator and slot 1 the parameter, matching the serializer's write order.
       /// Any other index throws ArgumentException, consistent with SlotCount 2.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected override    int GetSlot(
                             int    index, 
                             ref   Slot    slot)
       {
           switch(index)
           {                
               case 0:  return slot.Fill(this.DoubleStar);
               case 1:  return slot.Fill(this.LambdaParamNoDefault);           
               default: throw new System.ArgumentException("Index out of bounds");
           }                
       } 
       [ExcludeFromCodeCoverage]
       protected override int SlotCount    { get { return 2; } }       
       /// <summary>
       /// Lets shared code make error nodes from a location or raw atoms, and wrap an existing node
       /// in a Builder.
       /// </summary>
       [ExcludeFromCodeCoverage]       
       private class   LambdaKwdsFactory : Factory<PyLambdaKwds, PyLambdaKwds.Builder>
       { 
           protected override PyLambdaKwds CreateErrorNode(ref LocationInfo location)
           {
               return new PyLambdaKwds(ref location);
           } 
           protected override PyLambdaKwds CreateErrorNode(Sequence<PlainAtom> text)
           {
               return new PyLambdaKwds(text);
           }         
           public override PyLambdaKwds.Builder CreateBuilder(PyLambdaKwds node)
           {
               return new PyLambdaKwds.Builder(node);
           }
       }
       private static LambdaKwdsFactory factory;
       /// <summary>
       /// The factory is created on first access and cached in the static field for later calls.
       /// </summary>
       [ExcludeFromCodeCoverage]
       public static Factory<PyLambdaKwds, PyLambdaKwds.Builder> Factory
       {
           get
           {
               return PyLambdaKwds.factory ?? (PyLambdaKwds.factory = new PyLambdaKwds.LambdaKwdsFactory());
           }
       }
      
       
       /// <summary>
       /// A null parameter argument keeps the current one, and DoubleStar is always reused. For
       /// example, Copy() with no arguments gives a new node holding the same two children,
       /// registered through TrackCopy with the given tracker source.
       /// </summary>
       [ExcludeFromCodeCoverage]
       public PyLambdaKwds Copy(
        PyLambdaParamNoDefault lambdaParamNoDefault = null,          
           ICopyTrackerTokenSource trackerTokenSource = null)
       {
           var newNode          = PyEmit.Instance
                 .CreateLambdaKwds(DoubleStar,lambdaParamNoDefault ?? LambdaParamNoDefault);
           TrackCopy(newNode,trackerTokenSource);
           return newNode;
       }

       /// <summary>
       /// Both children pass through the replacer context before a new node is emitted, so an
       /// operator replacement is honoured here even though Copy cannot change it.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected override Compound Replace(ReplacerContext ctx)=>
           PyEmit.Instance.CreateLambdaKwds(ctx.Apply(this.DoubleStar),ctx.Apply(this.LambdaParamNoDefault))
            ;
       private const long uniqueKey = 638309936253182600L;
       /// <summary>
       /// Export makes this class discoverable by MEF as an ISerializerDelegate. Key returns
       /// uniqueKey to tie stored data to this node type.
       /// </summary>
       [ExcludeFromCodeCoverage]       
       [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
       internal class Serializer : Compound.CompoundSerializer<PyLambdaKwds>
       {
           public override long Key { get { return PyLambdaKwds.uniqueKey; } }
           protected override void WriteChildren(PyLambdaKwds node, SerializerContext ctx)
           {             
               ctx.Write(node.DoubleStar)                 ;               
               ctx.Write(node.LambdaParamNoDefault)                 ;                               
           }
           /// <summary>
           /// Reads the operator and then the parameter, the order WriteChildren used. The filler
           /// constructor means no null check on load.
           /// </summary>
           protected override PyLambdaKwds CreateObject(SerializerContext ctx)
           {
               return new PyLambdaKwds(
                   (PyOperator)ctx.Read() ,
                   (PyLambdaParamNoDefault)ctx.Read() , 0
               );
           }           
       }       

       [ExcludeFromCodeCoverage]
       public class Builder:CompoundBuilder<PyLambdaKwds>
       {
           /// <summary>
           /// The only member the builder tracks. The operator comes from Origin when there is one,
           /// and is not passed to LambdaKwds otherwise.
           /// </summary>
           private BaseBuilder.Member<PyLambdaParamNoDefault> lambdaParamNoDefault=
                    new  BaseBuilder.Member<PyLambdaParamNoDefault>();
           /// <summary>
           /// With an origin, the builder preloads its parameter so that building unchanged
           /// reproduces the same children.
           /// </summary>
           public Builder(PyLambdaKwds origin=null):base(origin)
           {
               if(origin!=null)
               {                    
                   (lambdaParamNoDefault ).Value=origin.LambdaParamNoDefault                   ;                           
               }
           }      
           public override int TypeId     { get { return PyConstants.LambdaKwds; } } 
           public PyLambdaParamNoDefault LambdaParamNoDefault
           {
               get
               {
                   return this.lambdaParamNoDefault.Value;
               }
               // Null is rejected with ArgumentNullException before SetValue runs; SetValue also
               // receives this builder.
               set {
                    this.lambdaParamNoDefault.SetValue(value 
                         ??throw new System.ArgumentNullException(
                                      nameof(value), "LambdaParamNoDefault value can't be null.")
                                , this);
               }
           }    
           /// <summary>
           /// Returns a builder for the parameter through the base GetBuilder, passing the field by
           /// ref so it can be updated in place.
           /// </summary>
           public TBuilder GetLambdaParamNoDefaultBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
            where TNode: PyLambdaParamNoDefault
            where TBuilder: BaseBuilder,  IAstBuilder<TNode>
           {
               return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory,ref this.lambdaParamNoDefault);
           }
           public void SetLambdaParamNoDefaultBuilder<TNode>(IAstBuilder<TNode> builder) 
            where TNode: PyLambdaParamNoDefault
            {
              lambdaParamNoDefault.SetBuilder(builder,this);
                
            }
           /// <summary>
           /// The ref-returning lambda lets the proxy read and write this member on any builder it
           /// gets.
           /// </summary>
           public MemberProxy<PyLambdaParamNoDefault> GetLambdaParamNoDefaultSlot() =>
               CreateMemberProxy(        
                   this,
                   builder => ref builder.lambdaParamNoDefault);

           /// <summary>
           /// With an origin, the result is Origin.Copy with the member's value and
           /// CopyTrackerToken, so the origin's DoubleStar carries over. Without one, a new node is
           /// emitted from the parameter and Comments, and an ArgumentNullException from an unset
           /// member becomes the base's missing-member exception.
           /// </summary>
           protected override PyLambdaKwds BuildImpl()
           {
               if(Origin!=null)
               {
                  return Origin.Copy(
                       lambdaParamNoDefault.GetValue(), CopyTrackerToken);
               }
               else
               {                   
                   try
                   {
                       return PyEmit.Instance.LambdaKwds(lambdaParamNoDefault.GetValue()
                                 , Comments
                                 );
                   }
                   catch(System.ArgumentNullException ex)
                   {
                       throw GetMissingMemberException(ex);
                   }
               }
           }

       }
   }
}
