/*
 * Holds a syntax-tree node with three read-only children: an Hv keyword, a SQL keyword and a
 * literal expression. GetSlot, the serializer and the constructors all keep them in that order.
 * The internal constructors validate all three members before the protected constructors store
 * them, while the error constructors build a node from a location or raw atom text and set no
 * children. Nodes are never changed in place: Copy, Replace and the nested Builder each create a
 * new node through HvEmit.Instance, and the builder lets callers supply only the literal.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEscaped:HvCompound
    {
        public readonly HvKeyword Escaped;
        public readonly SqlKeyword By;
        public readonly SqlLiteralExpr Char;
        public new const string NodeName = "Escaped";
        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before any
        /// base constructor runs. Passing escaped through the conditional costs nothing, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvEscaped(HvKeyword escaped, SqlKeyword by, SqlLiteralExpr @char)
            : this(MemberValidation(escaped, by, @char) ? escaped : null, 	 by, 	 @char, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(HvKeyword escaped, SqlKeyword by, SqlLiteralExpr @char)
        {
            // The chained conditional reports only the first null member in declaration order;
            // with escaped set and both by and @char null, the reported name is "By".
            var memberError =  escaped == null ?"Escaped":	 by == null ?"By":	 @char == null ?"Char":             null;
            if (memberError != null)
                throw new ArgumentNullException(memberError, "HvEscaped must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The int only separates this overload from the validating one of the same shape. It
        /// stores the members without checks, which is the path the serializer takes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvEscaped(HvKeyword escaped, SqlKeyword by, SqlLiteralExpr @char, int __filler)
            : base(0)
        {
            this.Escaped = escaped;
            this.By = by;
            this.Char = @char;
        }
    
        [ExcludeFromCodeCoverage]
        internal HvEscaped(HvKeyword escaped, SqlKeyword by, SqlLiteralExpr @char, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(escaped, by, @char) ? escaped : null, 	 by, 	 @char)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected HvEscaped(ref LocationInfo locationInfo, HvKeyword escaped, SqlKeyword by, SqlLiteralExpr @char)
            : base(ref locationInfo, false)
        {
            this.Escaped = escaped;
            this.By = by;
            this.Char = @char;
        }
    
        [ExcludeFromCodeCoverage]
        protected HvEscaped(ref LocationInfo locationInfo, bool isError)
    	    : base(ref locationInfo, isError)
    	{
    	}
    	
        [ExcludeFromCodeCoverage]
        protected internal HvEscaped(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    	
        /// <summary>
        /// NodeFactory uses this to create error nodes; it passes true to the base and leaves all
        /// three members at their default null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvEscaped(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
    	
        [ExcludeFromCodeCoverage]
        protected HvEscaped(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.Escaped; } }
    	
        /// <summary>
        /// Index 0 is Escaped, 1 is By and 2 is Char, matching SlotCount of 3; any other index,
        /// such as 3 or -1, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill( Escaped );
                case 1: return slot.Fill( By );
                case 2: return slot.Fill( Char );
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on the first read of Factory and cached here, so later reads return the same
        /// NodeFactory.
        /// </summary>
        static Factory<HvEscaped, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<HvEscaped, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvEscaped, Builder>
        {
            protected override HvEscaped CreateErrorNode(ref LocationInfo location)
            {
                return new HvEscaped(ref location);
            }
            
            protected override HvEscaped CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvEscaped(text);
            }
            
            public override HvEscaped.Builder CreateBuilder(HvEscaped node)
            {
                return new HvEscaped.Builder(node);
            }
        }

        private const long uniqueKey = 639276723729444154L;   

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvEscaped>
        {
            public override long Key
            {
                get
                {
                    return HvEscaped.uniqueKey;
                }
            }
    
            /// <summary>
            /// The write order must match the reads in CreateObject; C# evaluates the three
            /// ctx.Read() arguments left to right, so Escaped, By and Char come back in the order
            /// they were written.
            /// </summary>
            protected override void WriteChildren(HvEscaped node, SerializerContext ctx)
            {
                ctx.Write(node.Escaped);
                ctx.Write(node.By);
                ctx.Write(node.Char);
            }
    
            protected override HvEscaped CreateObject(SerializerContext ctx)
            {
                return new HvEscaped((HvKeyword)ctx.Read(), 	 (SqlKeyword)ctx.Read(), 	 (SqlLiteralExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public HvEscaped Copy( SqlLiteralExpr @char = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var result = HvEmit.Instance.CreateEscaped(Escaped, 	 By, 	 @char ?? Char);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through ctx.Apply with its declared type, and a new node is built
            // from the results; this node stays as it was.
            return HvEmit.Instance.CreateEscaped(ctx.Apply<HvKeyword>(Escaped), 	 ctx.Apply<SqlKeyword>(By), 	 ctx.Apply<SqlLiteralExpr>(Char));
        }
    

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvEscaped>
        {
            /// <summary>
            /// The builder tracks only the literal; Escaped and By come from Origin when copying,
            /// or from HvEmit.Instance.Escaped otherwise.
            /// </summary>
            private Member<SqlLiteralExpr> @char;

            public Builder(HvEscaped origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    @char.Value = origin.Char;
                }
            }
        
            public override int TypeId { get { return HvConstants.Escaped; } }
        
            public SqlLiteralExpr Char
            {
                get { return @char.Value; }
                // Null is rejected with ArgumentNullException, so the literal cannot be cleared
                // through this property.
                set { @char.SetValue(value ?? throw new ArgumentNullException("value", "Char value can't be null."), this); }
            }

            public TBuilder GetCharBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref @char);
            }
            public void SetCharBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                @char.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetCharSlot()
            {
                return CreateMemberProxy(this, member => ref member.@char);
            }
    		
            /// <summary>
            /// With an Origin, the build is a Copy using the builder's literal and
            /// CopyTrackerToken. Without one, HvEmit.Instance.Escaped builds from the literal and
            /// Comments, and any ArgumentNullException from that call is rethrown as the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override HvEscaped BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        @char.GetValue(),
                        CopyTrackerToken);
    		
                try
                {
                    return HvEmit.Instance.Escaped(
                        @char.GetValue(),
                        Comments);
                } 
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
