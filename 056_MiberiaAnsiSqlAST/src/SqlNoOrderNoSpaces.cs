/*
 * Defines an immutable syntax-tree node of the SqlOrderIdentityOption kind whose single child is
 * the SqlKeyword NoOrder. The internal constructors reject a null keyword via MemberValidation
 * before chaining to protected constructors that just store it. Other constructors make childless
 * error nodes for NodeFactory. GetSlot and SlotCount expose the one child, Copy and Replace
 * rebuild it through SqlEmit, Serializer writes and reads that child, and Builder copies its
 * origin or requests a fresh node from SqlEmit.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    ///  AST node for the production:
    ///   NoOrderNoSpaces: SqlOrderIdentityOption
    /// </summary>
    public  class  SqlNoOrderNoSpaces : SqlOrderIdentityOption
    {
        /// <summary>
        /// The only child: slot 0 for tree walkers and the single value the serializer writes.
        /// </summary>
        public readonly SqlKeyword NoOrder;
        public const string NodeName = "NoOrderNoSpaces";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key; it differs from the key constants of the other node types
        /// here.
        /// </summary>
        private const long uniqueKey = 639276723485237196L;
        /// <summary>
        /// MemberValidation is evaluated in the this(...) argument, so a null keyword throws before
        /// the chained constructor runs. The conditional always forwards noOrder, since the check
        /// returns true or throws, and the 0 selects the int overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNoOrderNoSpaces(SqlKeyword noOrder)
        : this(MemberValidation(noOrder) ? noOrder : null,0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword noOrder)
        {
                        // The exception carries the field name NoOrder as its parameter name.
                        string paramName = noOrder==null ? "NoOrder": null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "SqlNoOrderNoSpaces must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the keyword unchecked and calls the base with 0 rather than a location.
        /// CreateObject uses this overload, so deserialized nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNoOrderNoSpaces(SqlKeyword noOrder
                                 , int __filler)
        	: base( 0)
        {
            this.NoOrder = noOrder;
                        
        }

        /// <summary>
        /// Validated like the plain constructor, but it keeps the source location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNoOrderNoSpaces(SqlKeyword noOrder, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(noOrder) ? noOrder : null)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlNoOrderNoSpaces(ref LocationInfo locationInfo, SqlKeyword noOrder)
        	: base(ref locationInfo, false)
        {
            this.NoOrder = noOrder;
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlNoOrderNoSpaces(ref LocationInfo locationInfo, bool isError)
        	: base(ref locationInfo, isError)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNoOrderNoSpaces(Sequence<PlainAtom> text)
        	: base(text)
        {
            
        }

        /// <summary>
        /// NodeFactory's location-based error node: isError is true, and NoOrder stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoOrderNoSpaces(ref LocationInfo locationInfo)
        	: base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlNoOrderNoSpaces(PlainAtom node)
        	: base(node)
        {
            
        }


        /// <summary>
        ///  Getter method for the AstType
        /// </summary>

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.NoOrderNoSpaces;
            }
        }


        /// <summary>
        /// Index 0 is the only valid slot, consistent with SlotCount of 1; anything else throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           	if (index == 0) return slot.Fill(NoOrder);
            throw new ArgumentException("Index out of bounds");
        }


        /// <summary>
        ///  Retrieves the number of children nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Gets the factory object that can be used to create new SqlNoOrderNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        public static Factory<SqlNoOrderNoSpaces, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public new SqlNoOrderNoSpaces Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy is created through SqlEmit with the same keyword reference and then handed
            // to TrackCopy with the optional token source.
            var node = SqlEmit.Instance.CreateNoOrderNoSpaces( NoOrder);
            TrackCopy(node,trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override  Compound Replace(ReplacerContext ctx)
        {

        	// ctx.Apply decides which keyword the replacement node receives.
        	return SqlEmit.Instance.CreateNoOrderNoSpaces(ctx.Apply(NoOrder));
        }

        /// <summary>
        /// Concrete NodeFactory class that is used to create new SqlNoOrderNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNoOrderNoSpaces, Builder>
        {
            protected override SqlNoOrderNoSpaces CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNoOrderNoSpaces(ref location);
            }

            protected override SqlNoOrderNoSpaces CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNoOrderNoSpaces(text);
            }

            public override Builder CreateBuilder(SqlNoOrderNoSpaces node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Contains methods for serializing and deserializing SqlNoOrderNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNoOrderNoSpaces>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(SqlNoOrderNoSpaces node, SerializerContext ctx)
            {
                // CreateObject reads back exactly this one child.
                ctx.Write(node.NoOrder);
            }

            protected override SqlNoOrderNoSpaces CreateObject(SerializerContext ctx)
            {
            				// The cast throws InvalidCastException if the stored child is not a
            				// SqlKeyword.
            				return new SqlNoOrderNoSpaces(
                (SqlKeyword)ctx.Read()
                , 0);
            			}

        }

        /// <summary>
        ///  Compound builder class that is used to create and edit SqlNoOrderNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNoOrderNoSpaces>
        {

            public Builder(SqlNoOrderNoSpaces origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.NoOrderNoSpaces;
                }
            }

            protected override SqlNoOrderNoSpaces BuildImpl()
            {
                // A builder created from an existing node returns a tracked copy of it.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SqlEmit builds from Comments only, and an
                    // ArgumentNullException is rethrown through GetMissingMemberException.
                    return SqlEmit.Instance.NoOrderNoSpaces(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }

        }
    }
}
