using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
   ///<summary>
   ///<para>Represents the Grammar rule:</para>
   ///<para>&lt;The character "SECURE" (<see cref="SfKeyword"/> whose SubType is <see cref="SfConstants.Secure"/>) within an SQL context&gt;</para>
   ///</summary>
   public class SfSecure : SqlStartOption, ISqlRoutineCharacteristic
    {
        /// <summary>
        /// Name of this node (value of field <see cref="Secure"/> { <see cref="SfKeyword"/> (whose SubType is <see cref="SfConstants.Secure"/>) }).
        /// </summary>
        public const string NodeName = "Secure";

       /// <summary>
       /// <para>Represents member "Secure" of <see cref="SfSecure"/> class.</para>
       /// <para>Original SableCC definition: <c>secure_kwd = {c_secure} secure_kwd;</c></para>
       /// </summary>
       /// <remarks>
       /// <para>Also known as:</para><list type="bullet">
       /// <item><description>"Secure" of type <see cref="SfKeyword"/> of <see cref="SfSecure"/> class.</description></item></list>
       /// </remarks>
       public readonly SfKeyword Secure;
        /// <summary>
        /// Read once per node construction so that touching any constructor forces the static
        /// constructor, which pulls the language's init token before a node exists.
        /// </summary>
        static readonly Nil InitToken;

        static SfSecure()
       {
          InitToken = SfLanguageServices.InitToken;
       }

       [ExcludeFromCodeCoverage]
        internal SfSecure(SfKeyword secure)
            : this(MemberValidation(secure) ? secure : null, 0)
       {
       }

       [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword secure )
       {
         // Reports the parameter under the node name, so a null argument surfaces as "Secure" in
         // the exception rather than as the C# parameter name.
         var param = secure == null ? NodeName : null;
         if (param != null)
         {
             // Validation throws rather than returning false, so the conditional in the calling
             // constructor never takes its null branch.
             throw new ArgumentNullException(param, "SfSecure must not contain null members.");
         }
         return true;
       }

       [ExcludeFromCodeCoverage]
        protected SfSecure(SfKeyword secure, int __filler)
         : base(0)
       {
          // Touches the static field so the type initializer has run before the member is
          // assigned.
          var t = InitToken;
           this.Secure = secure;
       }


       [ExcludeFromCodeCoverage]
        internal SfSecure(SfKeyword secure, ref LocationInfo locationInfo)
            : this( ref locationInfo, MemberValidation(secure) ? secure : null)
       {	
       }


       [ExcludeFromCodeCoverage]
        protected SfSecure(ref LocationInfo locationInfo, SfKeyword secure)
         : base(ref locationInfo, false)
       {
          var t = InitToken;
           this.Secure = secure;
       }


       /// <summary>
       /// Error-node constructor: Secure stays null, so code reading members must allow for error
       /// nodes.
       /// </summary>
       [ExcludeFromCodeCoverage]
        protected SfSecure(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
       {
          var t = InitToken;
       }


       [ExcludeFromCodeCoverage]
        protected internal SfSecure(Sequence<PlainAtom> text)
         : base(text)
       {
          var t = InitToken;
       }


       [ExcludeFromCodeCoverage]
        protected internal SfSecure(ref LocationInfo locationInfo)
         : base(ref locationInfo, true)
       {
          var t = InitToken;
       }


       [ExcludeFromCodeCoverage]
        protected SfSecure(PlainAtom node)
         : base(node)
       {
          var t = InitToken;
       }


       ///<summary>
       ///<para>Represents the AST node type code associated with this AST node.</para>
       ///</summary>
       [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.Secure;


       ///<summary>
       ///<para>Append the referenced slot at index <c>index</c> to slot <c>slot</c> and return the corresponding slot index on target slot.</para>
       ///</summary>
       ///<param name="index">Index of child node of this collection for which the slot is being provided.</param>
       ///<param name="slot">The slot where the child node object at <c>index</c> is being packed.</param>
       ///<returns>Index of <c>slot</c> object where the child node object at <c>index</c> was packed.</returns>
       ///<exception cref="ArgumentException">Index is out of bounds of children count.</exception>
       [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
       {
         // Slot 0 is the only child; SlotCount must stay in step with the indexes accepted here.
         if (index == 0)
         {
           return slot.Fill(this.Secure);
         }

        // Any index other than 0 is a caller error, not an empty slot.
        throw new System.ArgumentException("Index out of bounds");		   
       }


       [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;


       [ExcludeFromCodeCoverage]
       private class NodeFactory : Factory<SfSecure, SfSecure.Builder>
       {
          protected override SfSecure CreateErrorNode(ref LocationInfo location)
         {
            return new SfSecure(ref location);
         }

          protected override SfSecure CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SfSecure(text);
         }

          public override SfSecure.Builder CreateBuilder(SfSecure node)
         {
            return new SfSecure.Builder(node);
         }
       }

       /// <summary>
       /// Lazy creation without locking; two threads may each build a factory, which is harmless
       /// since it holds no state.
       /// </summary>
       [ExcludeFromCodeCoverage]
       public static Factory<SfSecure, SfSecure.Builder> Factory => factory ?? (factory = new NodeFactory());


       [ExcludeFromCodeCoverage]
        public SfSecure Copy(ICopyTrackerTokenSource trackerTokenSource = null)
       {
            // Rebuilds through the emitter instead of cloning fields, then records the copy so
            // trackers can map the new node to this one.
            var retVal = SfEmit.Instance.CreateSecure( this.Secure );
            base.TrackCopy(retVal, trackerTokenSource);
            return retVal;
       }


       [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
       {
         // The keyword child goes through the replacer so substitutions inside it reach the new
         // node.
         return SfEmit.Instance.CreateSecure( ctx.Apply(this.Secure) );
       }

       [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

       [ExcludeFromCodeCoverage]
       [Export(typeof(ISerializerDelegate))]
       internal class Serializer : Compound.CompoundSerializer<SfSecure>
       {
         /// <summary>
         /// This key tags the serialized form and must stay fixed or stored trees no longer match
         /// this serializer.
         /// </summary>
         public override long Key => uniqueKey;

         protected override void WriteChildren(SfSecure node, SerializerContext ctx)
         {
            ctx.Write(node.Secure);
         }

         protected override SfSecure CreateObject(SerializerContext ctx)
         {
            // Uses the unvalidated overload; the read order must mirror WriteChildren.
            return new SfSecure((SfKeyword)ctx.Read(), 0);
         }
       }

       private const long uniqueKey = 639276724022778910L;
       private static NodeFactory factory;

       [ExcludeFromCodeCoverage]
       public class Builder : CompoundBuilder<SfSecure>
       {
          public Builder(SfSecure origin = null) : base(origin) { }

          public override int TypeId => SfConstants.Secure;

          protected override SfSecure BuildImpl()
         {
            // With an origin and no editable members, building returns a tracked copy of the
            // origin.
            if (this.Origin != null)
            {
                return this.Origin.Copy( base.CopyTrackerToken );
            }
            try
            {
                return SfEmit.Instance.Secure( comments: this.Comments );
            }
            catch (ArgumentNullException x)
            {
                // Converts the emitter's null-argument failure into the builder's missing-member
                // error.
                throw this.GetMissingMemberException(x); 
            }
         }
       }
    }
}
