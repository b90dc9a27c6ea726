/*
 * Defines an immutable syntax-tree node of the SqlSequenceGeneratorMinValueOption kind with two
 * SqlKeyword children, No and Minvalue, kept in that order everywhere. The internal constructors
 * reject a null in either child before delegating to protected constructors that only assign
 * fields. The other constructors create childless error nodes for NodeFactory. GetSlot, Serializer
 * and Replace all walk the children as No then Minvalue, and Builder either copies its origin or
 * asks SqlEmit for a new node.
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
    ///  SqlNoMinValue: SqlSequenceGeneratorMinValueOption
    /// </summary>
    public  class  SqlNoMinValue : SqlSequenceGeneratorMinValueOption
    {
        /// <summary>
        /// First child: it is slot 0, it is written before Minvalue, and it is the first one read
        /// back.
        /// </summary>
        public readonly SqlKeyword No;
        public readonly SqlKeyword Minvalue;
        public const string NodeName = "NoMinValue";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key for this node type; it differs from the constants used by the other
        /// serializers here.
        /// </summary>
        private const long uniqueKey = 639276723485234241L;
        /// <summary>
        /// The conditional only guards no, but validation throws on either null, so minvalue is
        /// also non-null once the protected constructor runs. The 0 selects the int overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNoMinValue(SqlKeyword no,SqlKeyword minvalue)
        : this(MemberValidation(no,minvalue) ? no : null,minvalue,0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword no,SqlKeyword minvalue)
        {
                        // No is tested first, so with both null the exception names No; it names
                        // Minvalue only when No is set and Minvalue is null.
                        string paramName = no==null ? "No": minvalue==null ? "Minvalue": null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "SqlNoMinValue must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns both children without checks. Serializer.CreateObject uses this overload, so
        /// deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNoMinValue(SqlKeyword no,SqlKeyword minvalue
                                 , int __filler)
        	: base( 0)
        {
            this.No = no;
            this.Minvalue = minvalue;
                        
        }

        /// <summary>
        /// Same validation as above, but it keeps the location and tells the base the node is not
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNoMinValue(SqlKeyword no,SqlKeyword minvalue, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(no,minvalue) ? no : null,minvalue)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlNoMinValue(ref LocationInfo locationInfo, SqlKeyword no,SqlKeyword minvalue)
        	: base(ref locationInfo, false)
        {
            this.No = no;
            this.Minvalue = minvalue;
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlNoMinValue(ref LocationInfo locationInfo, bool isError)
        	: base(ref locationInfo, isError)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNoMinValue(Sequence<PlainAtom> text)
        	: base(text)
        {
            
        }

        /// <summary>
        /// Error node returned by NodeFactory for a location: isError is true, and both children
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoMinValue(ref LocationInfo locationInfo)
        	: base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlNoMinValue(PlainAtom node)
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
                return SqlConstants.NoMinValue;
            }
        }


        /// <summary>
        /// Slots follow declaration order, with 0 as No and 1 as Minvalue. Index 2 or any other
        /// value throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           	if (index == 0) return slot.Fill(No);
           	if (index == 1) return slot.Fill(Minvalue);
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
                return 2;
            }
        }

        /// <summary>
        /// Gets the factory object that can be used to create new SqlNoMinValue nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        public static Factory<SqlNoMinValue, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public new SqlNoMinValue Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the same two keyword references, built through SqlEmit, and is then
            // registered via TrackCopy with the optional token source.
            var node = SqlEmit.Instance.CreateNoMinValue( No,Minvalue);
            TrackCopy(node,trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override  Compound Replace(ReplacerContext ctx)
        {

        	// Each child passes through ctx.Apply, No before Minvalue, and the results form the
        	// replacement node.
        	return SqlEmit.Instance.CreateNoMinValue(ctx.Apply(No),ctx.Apply(Minvalue));
        }

        /// <summary>
        /// Concrete NodeFactory class that is used to create new SqlNoMinValue nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNoMinValue, Builder>
        {
            protected override SqlNoMinValue CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNoMinValue(ref location);
            }

            protected override SqlNoMinValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNoMinValue(text);
            }

            public override Builder CreateBuilder(SqlNoMinValue node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Contains methods for serializing and deserializing SqlNoMinValue nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNoMinValue>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(SqlNoMinValue node, SerializerContext ctx)
            {
                // This order fixes the layout: No, then Minvalue.
                ctx.Write(node.No);
                ctx.Write(node.Minvalue);
            }

            protected override SqlNoMinValue CreateObject(SerializerContext ctx)
            {
            				// C# evaluates arguments left to right, so the first Read becomes No
            				// and the second becomes Minvalue, mirroring WriteChildren. A
            				// non-keyword child makes the cast throw.
            				return new SqlNoMinValue(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read()
                , 0);
            			}

        }

        /// <summary>
        ///  Compound builder class that is used to create and edit SqlNoMinValue nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNoMinValue>
        {

            public Builder(SqlNoMinValue origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.NoMinValue;
                }
            }

            protected override SqlNoMinValue BuildImpl()
            {
                // An existing origin yields a tracked copy rather than a new node.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Otherwise SqlEmit builds from Comments only, and a null-argument failure is
                    // converted by GetMissingMemberException.
                    return SqlEmit.Instance.NoMinValue(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }

        }
    }
}
