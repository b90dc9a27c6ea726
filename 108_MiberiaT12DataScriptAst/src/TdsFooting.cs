/*
 * Models a BTEQ FORMAT-style FOOTING statement as a syntax node with an optional leading point
 * operator, an optional SET keyword, the FOOTING keyword and a literal value, and this class's own
 * fields are readonly. The internal constructors check the required keyword and literal before
 * chaining to protected constructors that store them, while the error-node constructors leave both
 * null. Traversal reads the four children through GetSlot in a fixed order, and the nested
 * Serializer writes and reads them in that same order. Edits go through Copy, Replace or the
 * nested Builder, and each creates a new node through TdsEmit instead of changing this one.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Script.Ast
{
    [Category("BTEQ", true, false)]
    [GrammarElement("FOOTING", true, false)]
    public class TdsFooting: TdsStatWithSet, IBteqAst
    {


     
        /// <summary>
        /// Copy and the Builder have no parameter for this keyword, so every copy reuses this
        /// instance; only Replace can substitute it.
        /// </summary>
        public readonly TdsKeyword  Footing;

        /// <summary>
        /// The internal constructors reject a null literal, but the protected and serializer paths
        /// store whatever they are given.
        /// </summary>
        public readonly TdsLiteral  Value;

        public const string NodeName = "Footing";
        

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword footing, TdsLiteral value)
        {
            string failedMemberName = 
                footing == null ? NodeName : 
                value == null ? "Value" : 
                null;

            if (failedMemberName != null)
            {
                throw new ArgumentNullException(failedMemberName, "TdsFooting must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdsFooting(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword footing, TdsLiteral value) : this(MemberValidation(footing, value) ? point : default, set, footing, value, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsFooting(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword footing, TdsLiteral value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(footing, value) ? point : default, set, footing, value) { }

        [ExcludeFromCodeCoverage]
        protected TdsFooting(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword footing, TdsLiteral value, int __filler)
              : base(point, set, 0)
        {

            this.Footing = footing;
            
            this.Value = value;
            
        }
        

        [ExcludeFromCodeCoverage]
        protected TdsFooting(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword footing, TdsLiteral value)
              : base(ref locationInfo, point, set)
        {
            
            this.Footing = footing;
            
            this.Value = value;
            
        }

        [ExcludeFromCodeCoverage]
        protected TdsFooting(ref LocationInfo locationInfo, bool isError)
              : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal TdsFooting(Sequence<PlainAtom> text)
              : base(text)
        {}


        [ExcludeFromCodeCoverage]
        protected internal TdsFooting(ref LocationInfo locationInfo)
              : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected TdsFooting(PlainAtom node)
              : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.Footing;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
                {
                    
                    case 0:
                    return Point.Fill(ref slot);
                    
                    case 1:
                    return Set.Fill(ref slot);
                    
                    case 2:
                    return slot.Fill(this.Footing);
                    
                    case 3:
                    return slot.Fill(this.Value);
                    
                    default:
                    throw new ArgumentException("Index out of bounds");
                }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<TdsFooting, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdsFooting, Builder>
        {
            protected override TdsFooting CreateErrorNode(ref LocationInfo location)
              {
                return new TdsFooting(ref location);
              }

              protected override TdsFooting CreateErrorNode(Sequence<PlainAtom> text)
              {
                return new TdsFooting(text);
              }

            public override Builder CreateBuilder(TdsFooting node)
            {
              return new Builder(node);
            }

        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, set, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point: point, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdsFooting Copy(bool? point = default (bool? ), bool? set = default (bool? ), TdsLiteral value = default (TdsLiteral), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default (Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            TdsFooting newNode = TdsEmit.Instance.CreateFooting(point != null ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point, set != null ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty) : Set, Footing, value ?? Value);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx){
            return TdsEmit.Instance.CreateFooting(ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply<TdsKeyword>(Footing), ctx.Apply<TdsLiteral>(Value));
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdsFooting>
        {


              bool? point;
            
              bool? set;
            
              TdsLiteral value;
            

            public Builder(TdsFooting origin = null):
              base(origin)
            {
              // Only children that are present get recorded, and always as true. An absent child
              // leaves the field null, and Copy treats null as keep-as-is, so the built node still
              // lacks it.
              if (Origin != null)
              {
                if (origin.Point.HasValue)
                  this.point = origin.Point.HasValue;
                if (origin.Set.HasValue)
                  this.set = origin.Set.HasValue;
                
                this.value = origin.Value;
                
              }
            }


            public override int TypeId
            {
              get
              {
                return TdsConstants.Footing;
              }
            }
            

            public bool? Point
            {
              get
              {
                return point;
              }
              
              set
              {
                this.point = value;
                SetModified();
                
              }
            }
            
            public bool? Set
            {
              get
              {
                return set;
              }
              
              set
              {
                this.set = value;
                SetModified();
                
              }
            }
            
            public TdsLiteral Value
            {
              get
              {
                return value;
              }

              set
              {
                // Null is rejected only when there is no origin. With an origin, a null value
                // makes Copy fall back to the origin's literal.
                if (Origin == null && value == null)
                {
                  throw new ArgumentNullException("value", "Value value can't be null.");
                }
                this.value = value;
                SetModified();
              }
            }
            

            protected override TdsFooting BuildImpl()
            {
              // With an origin, the node is built by Copy so untouched children are reused.
              // Otherwise TdsEmit.Footing builds it from the flags and comments, and any
              // ArgumentNullException for a missing member is turned into the builder's
              // missing-member exception.
              if (Origin != null)
              {
                return Origin.Copy(point: point, set: set, value: value, trackerTokenSource: CopyTrackerToken);
              }
              else
              {
                try
                {
                  return TdsEmit.Instance.Footing(value: value, point: point, set: set, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                  throw GetMissingMemberException(e);
                }
              }
            }
        }
        
        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723738582960L;
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdsFooting>
        {
            public override long Key
            {
              get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsFooting node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
              node.Point.Serialize(ctx);
              
              node.Set.Serialize(ctx);
              
              ctx.Write(node.Footing);
              
              ctx.Write(node.Value);
              
            }

            protected override TdsFooting CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
              return new TdsFooting(Option<TdsOperator>.Read(ctx),Option<TdsKeyword>.Read(ctx),(TdsKeyword)ctx.Read(),(TdsLiteral)ctx.Read(), 0);
            }
        }
        

    }
}
