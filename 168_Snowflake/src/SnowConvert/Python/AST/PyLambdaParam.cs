/*
 * Holds a single lambda parameter: a required PyName with an optional backslash punctuator before
 * and after it, each stored as Option<PyPunctuator>. Construction validates only the name; either
 * backslash may be empty. Copy and the Builder treat each backslash as a three-state bool: null
 * keeps the existing value, true puts in Punctuator.BackSlash, and false removes it. GetSlot,
 * Replace and the Serializer all handle the three children in the same order: BackSlash1, Name,
 * BackSlash2.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
   public class PyLambdaParam: PyCompound
   {
       /// <summary>
       /// The optional punctuators around Name; an empty Option means no backslash at that
       /// position.
       /// </summary>
       public readonly Option<PyPunctuator> BackSlash1;
       public readonly PyName Name;
       public readonly Option<PyPunctuator> BackSlash2;
       public const string NodeName = "LambdaParam";

   /// <summary>
   /// The parameter's name is the name of its PyName child.
   /// </summary>
   public override string GetName()
   {
return this.Name.GetName();   }


      
       /// <summary>
       /// Only Name can be null-checked; the two Option fields are value-typed wrappers and are not
       /// validated.
       /// </summary>
       [ExcludeFromCodeCoverage]
       private static bool MemberValidation(
           PyName       name
       )
       {        
           var nullMember = name==null ? "Name" :  
           null;
           if (nullMember!=null)
           {  
               throw new System.ArgumentNullException(nullMember, "PyLambdaParam must not contain null members.");
           } 
           return true;              
       }                        
       /// <summary>
       /// Validation runs in the chain argument, so a null name throws before the base constructor.
       /// The default branch is never reached because validation throws or returns true, so
       /// backSlash1 passes through as given.
       /// </summary>
       [ExcludeFromCodeCoverage]
       internal PyLambdaParam(Option<PyPunctuator> backSlash1, PyName       name, Option<PyPunctuator> backSlash2) : this(MemberValidation(name) ? backSlash1 : default, name, backSlash2, 0) { }

       /// <summary>
       /// Same validation as the plain constructor, but it keeps the source location through the
       /// overload that passes isError false.
       /// </summary>
       [ExcludeFromCodeCoverage]
       internal PyLambdaParam(Option<PyPunctuator> backSlash1, PyName       name, Option<PyPunctuator> backSlash2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? backSlash1 : default, name, backSlash2) { }

       /// <summary>
       /// The filler int only picks this overload; it stores the values without validation, as the
       /// serializer needs.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected PyLambdaParam(
           Option<PyPunctuator> backSlash1, 
           PyName       name, 
           Option<PyPunctuator> backSlash2, 
           int __filler
       ) : base(0)
       {               
           this.BackSlash1=backSlash1;           
           this.Name=name;           
           this.BackSlash2=backSlash2;
       }
       
       [ExcludeFromCodeCoverage]
       protected PyLambdaParam(
           ref LocationInfo      locationInfo, 
           Option<PyPunctuator> backSlash1, 
           PyName       name, 
           Option<PyPunctuator> backSlash2
       ) : base(ref locationInfo,
                 false)
       {
           this.BackSlash1=backSlash1;           
           this.Name=name;           
           this.BackSlash2=backSlash2;
       }
       
       /// <summary>
       /// The error-node constructors assign no members, so Name is null and both options keep
       /// their default value.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected PyLambdaParam(ref LocationInfo locationInfo, 
                   bool isError) : base(ref locationInfo,isError)
       {
       }
       [ExcludeFromCodeCoverage]
       protected internal PyLambdaParam(Sequence<PlainAtom> text) : base(text)
       {
       }
       [ExcludeFromCodeCoverage]
       protected internal PyLambdaParam(ref LocationInfo locationInfo) : base(ref locationInfo,true)
       {
       }
       [ExcludeFromCodeCoverage]
       protected PyLambdaParam(PlainAtom node) : base(node)
       {
       }
       [ExcludeFromCodeCoverage]
       protected override int AstType {get { return PyConstants.LambdaParam; } }
       
       /// <summary>
       /// The options fill the slot themselves, because either may be empty, while Name fills it
       /// directly. Indices outside 0 to 2 throw ArgumentException, matching SlotCount 3.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected override    int GetSlot(
                             int    index, 
                             ref   Slot    slot)
       {
           switch(index)
           {                       
               case 0:  return this.BackSlash1.Fill(ref slot);
               case 1:  return slot.Fill(this.Name);                
               case 2:  return this.BackSlash2.Fill(ref slot);           
               default: throw new System.ArgumentException("Index out of bounds");
           }                
       } 
       [ExcludeFromCodeCoverage]
       protected override int SlotCount    { get { return 3; } }       
       /// <summary>
       /// Lets shared code make error nodes from a location or raw atoms, and wrap an existing node
       /// in a Builder.
       /// </summary>
       [ExcludeFromCodeCoverage]       
       private class   LambdaParamFactory : Factory<PyLambdaParam, PyLambdaParam.Builder>
       { 
           protected override PyLambdaParam CreateErrorNode(ref LocationInfo location)
           {
               return new PyLambdaParam(ref location);
           } 
           protected override PyLambdaParam CreateErrorNode(Sequence<PlainAtom> text)
           {
               return new PyLambdaParam(text);
           }         
           public override PyLambdaParam.Builder CreateBuilder(PyLambdaParam node)
           {
               return new PyLambdaParam.Builder(node);
           }
       }
       private static LambdaParamFactory factory;
       /// <summary>
       /// The factory is created on first access and cached in the static field for later calls.
       /// </summary>
       [ExcludeFromCodeCoverage]
       public static Factory<PyLambdaParam, PyLambdaParam.Builder> Factory
       {
           get
           {
               return PyLambdaParam.factory ?? (PyLambdaParam.factory = new PyLambdaParam.LambdaParamFactory());
           }
       }
      
       
       /// <summary>
       /// Each backslash argument follows the three-state rule, and a null name keeps the current
       /// Name. For example, on a node with both backslashes, Copy(backSlash1: false) gives one
       /// with only the trailing backslash and the same name. Copy(backSlash2: true) adds a
       /// trailing backslash even if none was present.
       /// </summary>
       [ExcludeFromCodeCoverage]
       public PyLambdaParam Copy(
        System.Nullable<bool> backSlash1=default,
        PyName name = null,System.Nullable<bool> backSlash2=default,          
           ICopyTrackerTokenSource trackerTokenSource = null)
       {
           var newNode          = PyEmit.Instance
                 .CreateLambdaParam((backSlash1.HasValue ? backSlash1.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty : BackSlash1),(name ?? Name),(backSlash2.HasValue ? backSlash2.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty : BackSlash2));
           TrackCopy(newNode,trackerTokenSource);
           return newNode;
       }

       /// <summary>
       /// Each child, including each option, goes through the replacer context before a new node is
       /// emitted.
       /// </summary>
       [ExcludeFromCodeCoverage]
       protected override Compound Replace(ReplacerContext ctx)=>
           PyEmit.Instance.CreateLambdaParam(ctx.Apply(this.BackSlash1),ctx.Apply(this.Name),ctx.Apply(this.BackSlash2))
            ;
       private const long uniqueKey = 638309936253183570L;
       [ExcludeFromCodeCoverage]       
       [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
       internal class Serializer : Compound.CompoundSerializer<PyLambdaParam>
       {
           public override long Key { get { return PyLambdaParam.uniqueKey; } }
           /// <summary>
           /// Each option writes itself through Serialize, and CreateObject reads them back with
           /// Option&lt;PyPunctuator&gt;.Read in the same order around the name.
           /// </summary>
           protected override void WriteChildren(PyLambdaParam node, SerializerContext ctx)
           {             
               node.BackSlash1.Serialize(ctx)                 ;               
               ctx.Write(node.Name)                 ;               
               node.BackSlash2.Serialize(ctx)                 ;                               
           }
           protected override PyLambdaParam CreateObject(SerializerContext ctx)
           {
               return new PyLambdaParam(
                   Option<PyPunctuator>.Read(ctx) ,
                   (PyName)ctx.Read() ,
                   Option<PyPunctuator>.Read(ctx)  , 0
               );
           }           
       }       

       [ExcludeFromCodeCoverage]
       public class Builder:CompoundBuilder<PyLambdaParam>
       {
           /// <summary>
           /// Three-state flags in Copy's sense: null means keep, true means add a backslash, false
           /// means remove it.
           /// </summary>
           private System.Nullable<bool> backSlash1;
           private PyName name;
           private System.Nullable<bool> backSlash2;
           /// <summary>
           /// From an origin, a present backslash becomes true and an absent one becomes null,
           /// never false, so an untouched builder reproduces both positions. The origin's name is
           /// copied too.
           /// </summary>
           public Builder(PyLambdaParam origin=null):base(origin)
           {
               if(origin!=null)
               {                    
                   this.backSlash1=(origin.BackSlash1.HasValue ? new System.Nullable<bool>(origin.BackSlash1.HasValue):new System.Nullable<bool>());                                
                   this.name=origin.Name                   ;               
                   this.backSlash2=(origin.BackSlash2.HasValue ? new System.Nullable<bool>(origin.BackSlash2.HasValue):new System.Nullable<bool>());                                
               }
           }      
           public override int TypeId     { get { return PyConstants.LambdaParam; } } 
           /// <summary>
           /// Each setter stores the value and then calls SetModified.
           /// </summary>
           public System.Nullable<bool> BackSlash1
           {
               get
               {
                   return backSlash1;
               }
               set
               {
                   this.backSlash1=value;
                   SetModified();
               }
           }           
           /// <summary>
           /// A null name is only allowed when there is an Origin, where it means "keep the
           /// origin's name" through Copy's name ?? Name. Without an origin it throws
           /// ArgumentNullException at once.
           /// </summary>
           public PyName Name
           {
               get
               {
                   return this.name;
               }
               set
               {
                   if(Origin==null && value==null)
                   {
                       throw new System.ArgumentNullException(
                                  nameof(value), "Name value can't be null.");
                   }
                   this.name=value;
                   SetModified();
               }
           }           
           public System.Nullable<bool> BackSlash2
           {
               get
               {
                   return backSlash2;
               }
               set
               {
                   this.backSlash2=value;
                   SetModified();
               }
           }           

           /// <summary>
           /// With an origin, the node is rebuilt through Origin.Copy using the three-state flags
           /// and CopyTrackerToken. Without one, LambdaParam gets the name first, then both flags
           /// and Comments. A name that was never set surfaces as the base's missing-member
           /// exception.
           /// </summary>
           protected override PyLambdaParam BuildImpl()
           {
               if(Origin!=null)
               {
                  return Origin.Copy(
                       backSlash1, name, backSlash2, CopyTrackerToken);
               }
               else
               {                   
                   try
                   {
                       return PyEmit.Instance.LambdaParam(name, backSlash1, backSlash2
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
