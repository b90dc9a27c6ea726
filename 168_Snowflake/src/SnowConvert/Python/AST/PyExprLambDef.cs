/*
 * Wraps one PyLambDef child so that a lambda definition can stand where an expression is expected,
 * and passes naming and copying on to that child. Public constructors check the child first, then
 * chain to protected constructors that store it. Error-node constructors leave it unset. Tree
 * walks read the child through GetSlot and SlotCount, and Replace rebuilds the node from
 * transformed children. The MEF-exported Serializer writes the child and reads it back, and
 * Builder gathers the child before BuildImpl hands it to PyEmit.Instance.ExprLambDef.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
   public class PyExprLambDef: PyExpr
   {
       /// <summary>
       /// The wrapped lambda. Every non-error constructor assigns it, but the error-node
       /// constructors further down never do, so it stays null on error nodes.
       /// </summary>
       public readonly PyLambDef LambDef;
       public const string NodeName = "ExprLambDef";

   /// <summary>
   /// The wrapper has no name of its own and reports whatever the wrapped lambda returns.
   /// </summary>
   public override string GetName()
   {
return this.LambDef.GetName();   }


      
       
       /// <summary>
       /// MemberValidation runs inside the constructor-chain argument, so a null lambda throws
       /// ArgumentNullException before any base constructor runs. The ": null" branch is never
       /// taken, because validation either returns true or throws. The trailing 0 only selects the
       /// filler overload.
       /// </summary>
       [ExcludeFromCodeCoverage]
       internal PyExprLambDef(
           PyLambDef       lambDef
       ) : this(MemberValidation(lambDef) ? lambDef : null, 0)
       {               
       }
       [ExcludeFromCodeCoverage]
       private static bool MemberValidation(
           PyLambDef       lambDef
       )
       {        
           // Holds the name of the null member, which becomes the exception's parameter name; with
           // one member it is either "LambDef" or null.
           var nullMember = lambDef==null ? "LambDef" :  
           null;
           if (nullMember!=null)
           {  
               throw new System.ArgumentNullException(nullMember, "PyExprLambDef must not contain null members.");
           } 
           return true;              
       }                        
       /// <summary>
       /// The int parameter exists only to tell this overload apart from the public one. It skips
       /// validation, which is why the serializer can call it directly.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected PyExprLambDef(
           PyLambDef       lambDef, 
           int __filler
       ) : base(0)
       {               
           this.LambDef=lambDef;
       }
       
       /// <summary>
       /// Does the same validation as the plain constructor, but keeps the parsed source location
       /// by chaining to the overload that passes isError false to the base.
       /// </summary>
       [ExcludeFromCodeCoverage]
       internal PyExprLambDef(
           PyLambDef       lambDef, 
           ref LocationInfo      locationInfo
       ) : this(ref locationInfo, MemberValidation(lambDef) ? lambDef : null)
       {            
       }

       [ExcludeFromCodeCoverage]
       protected PyExprLambDef(
           ref LocationInfo      locationInfo, 
           PyLambDef       lambDef
       ) : base(ref locationInfo,
                 false)
       {
           this.LambDef=lambDef;
       }
       
       /// <summary>
       /// The error-node constructors pass an error flag, a location or raw atoms to the base and
       /// assign no child.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected PyExprLambDef(ref LocationInfo locationInfo, 
                   bool isError) : base(ref locationInfo,isError)
       {
       }
       [ExcludeFromCodeCoverage]
       protected internal PyExprLambDef(Sequence<PlainAtom> text) : base(text)
       {
       }
       [ExcludeFromCodeCoverage]
       protected internal PyExprLambDef(ref LocationInfo locationInfo) : base(ref locationInfo,true)
       {
       }
       [ExcludeFromCodeCoverage]
       protected PyExprLambDef(PlainAtom node) : base(node)
       {
       }
       [ExcludeFromCodeCoverage]
       protected override int AstType {get { return PyConstants.ExprLambDef; } }
       
       /// <summary>
       /// Exposes children by position: index 0 is LambDef, and any other index throws
       /// ArgumentException. This must agree with SlotCount returning 1.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected override    int GetSlot(
                             int    index, 
                             ref   Slot    slot)
       {
           switch(index)
           {                
               case 0:  return slot.Fill(this.LambDef);           
               default: throw new System.ArgumentException("Index out of bounds");
           }                
       } 
       [ExcludeFromCodeCoverage]
       protected override int SlotCount    { get { return 1; } }       
       /// <summary>
       /// Used by shared code to make error nodes from a location or from raw atom text, and to
       /// wrap an existing node in a Builder.
       /// </summary>
       [ExcludeFromCodeCoverage]       
       private class   ExprLambDefFactory : Factory<PyExprLambDef, PyExprLambDef.Builder>
       { 
           protected override PyExprLambDef CreateErrorNode(ref LocationInfo location)
           {
               return new PyExprLambDef(ref location);
           } 
           protected override PyExprLambDef CreateErrorNode(Sequence<PlainAtom> text)
           {
               return new PyExprLambDef(text);
           }         
           public override PyExprLambDef.Builder CreateBuilder(PyExprLambDef node)
           {
               return new PyExprLambDef.Builder(node);
           }
       }
       private static ExprLambDefFactory factory;
       /// <summary>
       /// The factory instance is created on first access and cached in the static field for later
       /// calls.
       /// </summary>
       [ExcludeFromCodeCoverage]
       public static Factory<PyExprLambDef, PyExprLambDef.Builder> Factory
       {
           get
           {
               return PyExprLambDef.factory ?? (PyExprLambDef.factory = new PyExprLambDef.ExprLambDefFactory());
           }
       }
      
       
       /// <summary>
       /// Copies by calling LambDef.Copy with the given params and body expression and wrapping the
       /// result in a new node. The default arguments leave the choice of what to keep to
       /// LambDef.Copy. The same tracker source goes to the inner copy and to TrackCopy on the new
       /// wrapper.
       /// </summary>
       [ExcludeFromCodeCoverage]
       public PyExprLambDef Copy(
        System.Nullable<Option<PyLambdaParams>> lambdaParams=default,
        PyExpr pyExpr=null,
           ICopyTrackerTokenSource trackerTokenSource = null)
       {
           var newNode          = PyEmit.Instance
                 .CreateExprLambDef(LambDef.Copy(lambdaParams,pyExpr,trackerTokenSource))
                 ;
           TrackCopy(newNode,trackerTokenSource);
           return newNode;
       }

       /// <summary>
       /// Builds a fresh wrapper around whatever the replacer context returns for the current
       /// LambDef.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected override Compound Replace(ReplacerContext ctx)=>
           PyEmit.Instance.CreateExprLambDef(ctx.Apply(this.LambDef))
            ;
       private const long uniqueKey = 638309936253181310L;
       /// <summary>
       /// Export lets MEF composition find this class as an ISerializerDelegate. Key returns
       /// uniqueKey, which ties stored data to this node type.
       /// </summary>
       [ExcludeFromCodeCoverage]       
       [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
       internal class Serializer : Compound.CompoundSerializer<PyExprLambDef>
       {
           public override long Key { get { return PyExprLambDef.uniqueKey; } }
           protected override void WriteChildren(PyExprLambDef node, SerializerContext ctx)
           {             
               ctx.Write(node.LambDef)                 ;                               
           }
           /// <summary>
           /// Reads the child in the same order WriteChildren wrote it. It uses the filler
           /// constructor, so no null check runs on load.
           /// </summary>
           protected override PyExprLambDef CreateObject(SerializerContext ctx)
           {
               return new PyExprLambDef(
                   (PyLambDef)ctx.Read() , 0
               );
           }           
       }       

       [ExcludeFromCodeCoverage]
       public class Builder:CompoundBuilder<PyExprLambDef>
       {
           /// <summary>
           /// Holds the lambda value, or a child builder if GetLambDefBuilder or SetLambDefBuilder
           /// was used.
           /// </summary>
           private BaseBuilder.Member<PyLambDef> lambDef=
                    new  BaseBuilder.Member<PyLambDef>();
           /// <summary>
           /// When started from an existing node, the builder preloads that node's LambDef; with no
           /// origin the member starts empty.
           /// </summary>
           public Builder(PyExprLambDef origin=null):base(origin)
           {
               if(origin!=null)
               {                    
                   (lambDef ).Value=origin.LambDef                   ;                           
               }
           }      
           public override int TypeId     { get { return PyConstants.ExprLambDef; } } 
           public PyLambDef LambDef
           {
               get
               {
                   return this.lambDef.Value;
               }
               // A null value is rejected with ArgumentNullException before SetValue is reached.
               // SetValue also receives this builder.
               set {
                    this.lambDef.SetValue(value 
                         ??throw new System.ArgumentNullException(
                                      nameof(value), "LambDef value can't be null.")
                                , this);
               }
           }    
           /// <summary>
           /// Returns a builder for the child through the base GetBuilder. The field is passed by
           /// ref so the member can be switched in place.
           /// </summary>
           public TBuilder GetLambDefBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
            where TNode: PyLambDef
            where TBuilder: BaseBuilder,  IAstBuilder<TNode>
           {
               return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory,ref this.lambDef);
           }
           public void SetLambDefBuilder<TNode>(IAstBuilder<TNode> builder) 
            where TNode: PyLambDef
            {
              lambDef.SetBuilder(builder,this);
                
            }
           /// <summary>
           /// The ref-returning lambda lets the proxy read and write the lambDef field of whichever
           /// builder it is handed.
           /// </summary>
           public MemberProxy<PyLambDef> GetLambDefSlot() =>
               CreateMemberProxy(        
                   this,
                   builder => ref builder.lambDef);

           /// <summary>
           /// There is no Origin branch, so a new node is always emitted from the member's value.
           /// An ArgumentNullException from an unset member is turned into the base class's
           /// missing-member exception.
           /// </summary>
           protected override PyExprLambDef BuildImpl()
           {
               try
               {
                   return PyEmit.Instance.ExprLambDef(lambDef.GetValue()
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
