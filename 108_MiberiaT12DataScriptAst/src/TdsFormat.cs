/*
 * Models a BTEQ FORMAT statement as a syntax node with an optional point operator, an optional SET
 * keyword, the FORMAT keyword and an optional ON/OFF keyword; the point, SET and ON/OFF parts come
 * from its TdsStatWithOnOrOFF base. Only the FORMAT keyword is required, and the internal
 * constructors check it for null before chaining to protected constructors that store it. GetSlot
 * gives traversal the four children in a fixed order, and the nested Serializer writes and reads
 * them in that same order. Copy, Replace and the nested Builder each create a new node through
 * TdsEmit, and the builder exposes only the three optional parts as nullable flags.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Script.Ast
{
    [Category("BTEQ", true, false)]
    [GrammarElement("FORMAT", true, false)]
    public class TdsFormat: TdsStatWithOnOrOFF
    {


        /// <summary>
        /// Unlike the other members, this field is not readonly, so it can be reassigned after
        /// construction.
        /// </summary>
        [Compound.After("Set")]
        
        public TdsKeyword  Format;

        public const string NodeName = "Format";
        

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword format)
        {
            string failedMemberName = 
                format == null ? NodeName : 
                null;

            if (failedMemberName != null)
            {
                throw new ArgumentNullException(failedMemberName, "TdsFormat must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdsFormat(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword format, Option<TdsKeyword> onOrOff) : this(MemberValidation(format) ? point : default, set, format, onOrOff, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsFormat(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword format, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(format) ? point : default, set, format, onOrOff) { }

        [ExcludeFromCodeCoverage]
        protected TdsFormat(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword format, Option<TdsKeyword> onOrOff, int __filler)
              : base(point, set, onOrOff, 0)
        {

            this.Format = format;
            
        }
        

        [ExcludeFromCodeCoverage]
        protected TdsFormat(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword format, Option<TdsKeyword> onOrOff)
              : base(ref locationInfo, point, set, onOrOff)
        {
            
            this.Format = format;
            
        }

        [ExcludeFromCodeCoverage]
        protected TdsFormat(ref LocationInfo locationInfo, bool isError)
              : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal TdsFormat(Sequence<PlainAtom> text)
              : base(text)
        {}


        [ExcludeFromCodeCoverage]
        protected internal TdsFormat(ref LocationInfo locationInfo)
              : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected TdsFormat(PlainAtom node)
              : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.Format;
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
                    return slot.Fill(this.Format);
                    
                    case 3:
                    return OnOrOff.Fill(ref slot);
                    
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
        public static Factory<TdsFormat, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdsFormat, Builder>
        {
            protected override TdsFormat CreateErrorNode(ref LocationInfo location)
              {
                return new TdsFormat(ref location);
              }

              protected override TdsFormat CreateErrorNode(Sequence<PlainAtom> text)
              {
                return new TdsFormat(text);
              }

            public override Builder CreateBuilder(TdsFormat node)
            {
              return new Builder(node);
            }

        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, set, onOrOff, trackerTokenSource);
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
        public TdsFormat Copy(bool? point = default (bool? ), bool? set = default (bool? ), bool? onOrOff = default (bool? ), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default (Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            TdsFormat newNode = TdsEmit.Instance.CreateFormat(point != null ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point, set != null ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty) : Set, Format, onOrOff != null ? (onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : Option.Empty) : OnOrOff);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx){
            return TdsEmit.Instance.CreateFormat(ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply<TdsKeyword>(Format), ctx.Apply<TdsKeyword>(OnOrOff));
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdsFormat>
        {


              bool? point;
            
              bool? set;
            
              bool? onOrOff;
            

            public Builder(TdsFormat origin = null):
              base(origin)
            {
              // Present children are recorded as true; absent ones leave the field null. Copy
              // reads null as keep-as-is, so those children stay absent after the build.
              if (Origin != null)
              {
                if (origin.Point.HasValue)
                  this.point = origin.Point.HasValue;
                if (origin.Set.HasValue)
                  this.set = origin.Set.HasValue;
                if (origin.OnOrOff.HasValue)
                  this.onOrOff = origin.OnOrOff.HasValue;
                
              }
            }


            public override int TypeId
            {
              get
              {
                return TdsConstants.Format;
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
            
            public bool? OnOrOff
            {
              get
              {
                return onOrOff;
              }
              
              set
              {
                this.onOrOff = value;
                SetModified();
                
              }
            }
            

            /// <summary>
            /// With an origin, the node is built by Copy, reusing Format and any child left unset.
            /// Without one, TdsEmit.Format builds it from the flags and comments, and an
            /// ArgumentNullException for a missing member becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdsFormat BuildImpl()
            {
              if (Origin != null)
              {
                return Origin.Copy(point: point, set: set, onOrOff: onOrOff, trackerTokenSource: CopyTrackerToken);
              }
              else
              {
                try
                {
                  return TdsEmit.Instance.Format(point: point, set: set, onOrOff: onOrOff, comments: Comments);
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
        private const long uniqueKey = 639276723738586352L;
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdsFormat>
        {
            public override long Key
            {
              get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsFormat node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
              node.Point.Serialize(ctx);
              
              node.Set.Serialize(ctx);
              
              ctx.Write(node.Format);
              
              node.OnOrOff.Serialize(ctx);
              
            }

            protected override TdsFormat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
              return new TdsFormat(Option<TdsOperator>.Read(ctx),Option<TdsKeyword>.Read(ctx),(TdsKeyword)ctx.Read(),Option<TdsKeyword>.Read(ctx), 0);
            }
        }
        

    }
}
