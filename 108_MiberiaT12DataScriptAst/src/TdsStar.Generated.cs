/*
 * Defines the Star node, the second concrete start-position variant; its single child slot holds a
 * TdsOperator. Construction follows the same pattern as the sibling nodes: a null check before
 * storing, and error or text constructors that leave the child unset. Unlike the other two nodes,
 * its Copy reuses the existing child rather than copying it, and its Builder keeps no member of
 * its own.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.T12Data.Sql.Ast;
    using SnowFlake.Common.Script.Ast;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public partial class TdsStar : TdsStartPosition
    {
        /// <summary>
        /// The sole operator child; error and text constructors never assign it.
        /// </summary>
        public readonly TdsOperator Star;
        
        public const string NodeName = "Star";
        
        
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key; it must match the value used when the data was written.
        /// </summary>
        private const long uniqueKey = 639276723739077023L;

        /// <summary>
        /// The ternary always passes star through because MemberValidation throws on null; it
        /// exists so the check can run in the initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsStar(TdsOperator star) : 
                this( MemberValidation(star) ? star : null, 0)
        {
        }
        
        /// <summary>
        /// Reports a null child as ArgumentNullException with NodeName, "Star", as the parameter
        /// name; otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsOperator star)
        {
            string memberName = 
                    star == null ? NodeName : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "TdsStar must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unchecked storing constructor. The int only selects the overload, and CreateObject uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsStar(TdsOperator star, int __filler) : base(0)
        {
            this.Star = star;
        }
        
        /// <summary>
        /// Checks the child like the constructor above and keeps the location for a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsStar(TdsOperator star, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this( ref locationInfo, MemberValidation(star) ? star : null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsStar(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsOperator star) : base(ref locationInfo, false)
        {
            this.Star = star;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsStar(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsStar(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Error node at a location; Star remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsStar(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsStar(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.Star;
        
        /// <summary>
        /// Index 0 is Star; anything else throws, in line with a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Star);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsStar, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// Creates a new node that shares this node's Star rather than copying it, then registers
        /// the copy through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsStar Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdsEmit.Instance.CreateStar(this.Star);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Wraps the replacer's result for Star in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateStar(ctx.Apply(this.Star));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsStar, Builder>
        {
            protected override TdsStar CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsStar(ref location);
            }


            protected override TdsStar CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsStar( text);
            }


            public override Builder CreateBuilder(TdsStar node)
            {
                return new Builder( node);
            }
        }

        /// <summary>
        /// Exported through MEF. WriteChildren and CreateObject handle exactly one child, cast back
        /// to TdsOperator on read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export (typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsStar>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdsStar node, SerializerContext ctx)
            {
                ctx.Write(node.Star);
            }
            
            protected override TdsStar CreateObject(SerializerContext ctx)
            {
                 return new TdsStar((TdsOperator)ctx.Read(), default(int));
            }
            
        }

        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<TdsStar>
        {
            #region CONSTRUCTORS
            /// <summary>
            /// Keeps no child member; everything BuildImpl needs comes from the origin or from
            /// Comments.
            /// </summary>
            public Builder(TdsStar origin = null) :
                    base(origin)
            {
            }
            #endregion
            
            public override int TypeId => TdsConstants.Star;
            
            /// <summary>
            /// If the builder was started from an existing node, it returns a copy of that node
            /// tied to CopyTrackerToken. Otherwise it emits a new Star from the builder's Comments,
            /// and any ArgumentNullException is turned into a missing-member error.
            /// </summary>
            protected override TdsStar BuildImpl()
            {
                if (Origin is TdsStar origin) return origin.Copy(CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.Star(Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
