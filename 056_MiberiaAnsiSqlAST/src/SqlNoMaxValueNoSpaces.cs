/*
 * Defines an immutable syntax-tree node of the SqlSequenceGeneratorMinValueOption kind that holds
 * exactly one SqlKeyword child. The internal constructors validate that keyword and then hand off
 * to protected constructors that only store it. The remaining constructors build childless error
 * nodes from a location or raw text, for use by NodeFactory. Tree walkers reach the keyword
 * through SlotCount and GetSlot, while Copy and Replace rebuild the node through SqlEmit. The
 * exported Serializer writes and reads the single child, and Builder either copies an origin node
 * or asks SqlEmit for a fresh one.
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
    ///  SqlNoMaxValueNoSpaces: SqlSequenceGeneratorMaxValueOption
    /// </summary>
    public  class  SqlNoMaxValueNoSpaces : SqlSequenceGeneratorMaxValueOption
    {
        /// <summary>
        /// The node's only child: GetSlot exposes it at index 0, and the serializer writes it as
        /// the single child.
        /// </summary>
        public readonly SqlKeyword NoMaxValue;
        public const string NodeName = "NoMaxValueNoSpaces";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type; each serializer in these files returns
        /// a different constant.
        /// </summary>
        private const long uniqueKey = 639276723485232670L;
        /// <summary>
        /// MemberValidation runs inside the this(...) argument, so a null keyword throws before any
        /// chained constructor executes. It either returns true or throws, so the conditional
        /// always forwards noMaxValue, and the trailing 0 only selects the int overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNoMaxValueNoSpaces(SqlKeyword noMaxValue)
        : this(MemberValidation(noMaxValue) ? noMaxValue : null,0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword noMaxValue)
        {
                        // With one member the check is a plain null test, and the exception names
                        // the field NoMaxValue rather than the parameter noMaxValue.
                        string paramName = noMaxValue==null ? "NoMaxValue": null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "SqlNoMaxValueNoSpaces must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the keyword unchecked and passes 0 to the base instead of a location.
        /// Serializer.CreateObject calls this overload, so deserialized nodes never go through
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNoMaxValueNoSpaces(SqlKeyword noMaxValue
                                 , int __filler)
        	: base( 0)
        {
            this.NoMaxValue = noMaxValue;
                        
        }

        /// <summary>
        /// Validated like the location-free constructor, but it keeps the source location and
        /// passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNoMaxValueNoSpaces(SqlKeyword noMaxValue, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(noMaxValue) ? noMaxValue : null)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlNoMaxValueNoSpaces(ref LocationInfo locationInfo, SqlKeyword noMaxValue)
        	: base(ref locationInfo, false)
        {
            this.NoMaxValue = noMaxValue;
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlNoMaxValueNoSpaces(ref LocationInfo locationInfo, bool isError)
        	: base(ref locationInfo, isError)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNoMaxValueNoSpaces(Sequence<PlainAtom> text)
        	: base(text)
        {
            
        }

        /// <summary>
        /// NodeFactory's location-based error node: the base receives true for isError, and
        /// NoMaxValue is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoMaxValueNoSpaces(ref LocationInfo locationInfo)
        	: base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlNoMaxValueNoSpaces(PlainAtom node)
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
                return SqlConstants.NoMaxValueNoSpaces;
            }
        }


        /// <summary>
        /// Any index other than 0, negative ones included, throws, which keeps this in step with
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           	if (index == 0) return slot.Fill(NoMaxValue);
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
        /// Gets the factory object that can be used to create new SqlNoMaxValueNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        public static Factory<SqlNoMaxValueNoSpaces, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public new SqlNoMaxValueNoSpaces Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds through SqlEmit from the same keyword reference, then passes the new node and
            // the optional token source to TrackCopy.
            var node = SqlEmit.Instance.CreateNoMaxValueNoSpaces( NoMaxValue);
            TrackCopy(node,trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override  Compound Replace(ReplacerContext ctx)
        {

        	// The keyword goes through ctx.Apply first, so the new node holds whatever the context
        	// maps it to.
        	return SqlEmit.Instance.CreateNoMaxValueNoSpaces(ctx.Apply(NoMaxValue));
        }

        /// <summary>
        /// Concrete NodeFactory class that is used to create new SqlNoMaxValueNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNoMaxValueNoSpaces, Builder>
        {
            protected override SqlNoMaxValueNoSpaces CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNoMaxValueNoSpaces(ref location);
            }

            protected override SqlNoMaxValueNoSpaces CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNoMaxValueNoSpaces(text);
            }

            public override Builder CreateBuilder(SqlNoMaxValueNoSpaces node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Contains methods for serializing and deserializing SqlNoMaxValueNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNoMaxValueNoSpaces>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(SqlNoMaxValueNoSpaces node, SerializerContext ctx)
            {
                // CreateObject must read back the same number of children in the same order.
                ctx.Write(node.NoMaxValue);
            }

            protected override SqlNoMaxValueNoSpaces CreateObject(SerializerContext ctx)
            {
            				// A stored child that is not a SqlKeyword makes this cast throw
            				// InvalidCastException.
            				return new SqlNoMaxValueNoSpaces(
                (SqlKeyword)ctx.Read()
                , 0);
            			}

        }

        /// <summary>
        ///  Compound builder class that is used to create and edit SqlNoMaxValueNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNoMaxValueNoSpaces>
        {

            public Builder(SqlNoMaxValueNoSpaces origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.NoMaxValueNoSpaces;
                }
            }

            protected override SqlNoMaxValueNoSpaces BuildImpl()
            {
                // When the builder was opened on an existing node, it returns a tracked copy of
                // that node instead of building a new one.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SqlEmit builds the node from the gathered Comments alone,
                    // and an ArgumentNullException on that path is rethrown as the builder's
                    // missing-member exception.
                    return SqlEmit.Instance.NoMaxValueNoSpaces(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }

        }
    }
}
