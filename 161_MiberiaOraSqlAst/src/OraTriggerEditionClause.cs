/*
 * Represents the trigger edition clause as a syntax-tree node with two readonly children, a
 * forward/reverse keyword and a crossedition keyword, which generic tree walkers reach through two
 * slots. Nodes come from validating internal constructors, from an unchecked protected constructor
 * that the nested Serializer uses, or from error constructors that set neither child. Copy,
 * Replace and the nested Builder all create new nodes through OraEmit.Instance instead of calling
 * constructors directly. The Serializer writes and reads the two children in one fixed order.
 */
namespace Miberia.Ora.Sql.Ast
{
    using static Miberia.Ora.Sql.Ast.OraConstants;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using static Zenletia.Common.AST.LanguageServices;
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    
    public class OraTriggerEditionClause: OraCompound, IOraAst
    {
        public readonly OraForwardReverseKeyword ForwardReverse;
        public readonly OraKeyword Crossedition;
        public const string NodeName = "TriggerEditionClause";
        
        /// <summary>
        /// Validating constructor: MemberValidation runs inside the chained call and throws before
        /// any field is set. It returns true whenever it returns, so the conditional just passes
        /// forwardReverse through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTriggerEditionClause(OraForwardReverseKeyword forwardReverse, OraKeyword crossedition)
            : this(MemberValidation(forwardReverse, crossedition) ? forwardReverse : default, crossedition, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraForwardReverseKeyword forwardReverse, OraKeyword crossedition)
        {
            // Takes the name of the first null member, checking ForwardReverse before
            // Crossedition. When both are null, the exception names ForwardReverse.
            var arg =
                forwardReverse is null ? nameof(ForwardReverse) :
                crossedition is null ? nameof(Crossedition) :
                null;

            if (arg != null)
            {
                throw new System.ArgumentNullException(arg, $"{nameof(OraTriggerEditionClause)} must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Assigns both children with no null check. The int parameter only keeps this signature
        /// apart from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTriggerEditionClause(OraForwardReverseKeyword forwardReverse, OraKeyword crossedition, int __filler)
            : base(0)
        {
            this.ForwardReverse = forwardReverse;
            this.Crossedition = crossedition;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraTriggerEditionClause(OraForwardReverseKeyword forwardReverse, OraKeyword crossedition, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(forwardReverse, crossedition) ? forwardReverse : default, crossedition)
        {
        }
        
        /// <summary>
        /// Location-aware assignment, reached from the validating overload above once
        /// MemberValidation has passed. The node is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTriggerEditionClause(ref LocationInfo locationInfo, OraForwardReverseKeyword forwardReverse, OraKeyword crossedition)
            : base(ref locationInfo, isError: false)
        {
            this.ForwardReverse = forwardReverse;
            this.Crossedition = crossedition;
        }
        
        /// <summary>
        /// The constructors from here on set neither field, so ForwardReverse and Crossedition stay
        /// null on the nodes they create.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTriggerEditionClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraTriggerEditionClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraTriggerEditionClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraTriggerEditionClause(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TriggerEditionClause; }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot 0 is ForwardReverse and slot 1 is Crossedition, matching a SlotCount of 2. Any
            // other index, such as 2 or -1, throws.
            if (index == 0) return slot.Fill(this.ForwardReverse);
            if (index == 1) return slot.Fill(this.Crossedition);
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        
        /// <summary>
        /// Gives generic code error nodes and builders for this type through the static Factory
        /// property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTriggerEditionClause, Builder>
        {
            protected override OraTriggerEditionClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraTriggerEditionClause(ref location);
            }
            protected override OraTriggerEditionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTriggerEditionClause(text);
            }
            public override Builder CreateBuilder(OraTriggerEditionClause node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Creates the NodeFactory on the first read and returns the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraTriggerEditionClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTriggerEditionClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Writes ForwardReverse first and then Crossedition. CreateObject reads them back in
            /// the same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraTriggerEditionClause node, SerializerContext ctx)
            {
                ctx.Write(node.ForwardReverse);
                ctx.Write(node.Crossedition);
            }
            /// <summary>
            /// Goes through the unchecked constructor, so deserialized children are not
            /// null-checked here.
            /// </summary>
            protected override OraTriggerEditionClause CreateObject(SerializerContext ctx)
            {
                return new OraTriggerEditionClause((OraForwardReverseKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723778984165L;

        /// <summary>
        /// Only ForwardReverse can be replaced, and a null argument keeps the current value.
        /// Crossedition is always carried over. TrackCopy links the new node to the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTriggerEditionClause Copy(OraForwardReverseKeyword forwardReverse = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateTriggerEditionClause(forwardReverse ?? this.ForwardReverse, this.Crossedition);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Rebuilds the node from each child after the replacer context is applied, taking the
        /// children in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateTriggerEditionClause(ctx.Apply(this.ForwardReverse), ctx.Apply(this.Crossedition));
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTriggerEditionClause>
        {
            /// <summary>
            /// Holds only the forward/reverse child, so this builder offers no setter for
            /// Crossedition.
            /// </summary>
            private OraForwardReverseKeyword forwardReverse;
            
            public Builder(OraTriggerEditionClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    forwardReverse = origin.ForwardReverse;
                }
            }
            
            public override int TypeId
            {
                get { return TriggerEditionClause; }
            }
            
            public OraForwardReverseKeyword ForwardReverse
            {
                get { return forwardReverse; }
                // Null is rejected only when the builder has no Origin. With an Origin, a null
                // value is accepted, and BuildImpl then passes it to Copy, which falls back to the
                // origin's ForwardReverse.
                set { if (Origin == null && value == null) throw new System.ArgumentNullException("value", $"{nameof(ForwardReverse)} value can't be null."); forwardReverse = value; SetModified(); }
            }
            
            /// <summary>
            /// With an Origin, the node is produced by Copy, so the origin's children are reused.
            /// Without one, OraEmit creates the node from the stored value and the builder's
            /// comments.
            /// </summary>
            protected override OraTriggerEditionClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(forwardReverse, CopyTrackerToken);
                }
                else
                {
                    try{
                        return Miberia.Ora.Sql.Ast.OraEmit.Instance.TriggerEditionClause(forwardReverse, this.Comments);
                    }catch(System.ArgumentNullException anex)
                    {
                        // A missing required member comes out of OraEmit as an
                        // ArgumentNullException and is rethrown as the builder's missing-member
                        // exception.
                        throw GetMissingMemberException(anex);
                    }
                }
            }
        }
    }
}
