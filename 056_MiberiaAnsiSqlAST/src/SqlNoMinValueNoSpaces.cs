/*
 * Defines an immutable syntax-tree node of the SqlSequenceGeneratorMinValueOption kind that
 * carries a single SqlKeyword child. Construction first runs MemberValidation, which throws on a
 * null keyword, then stores the keyword through protected constructors. Separate constructors give
 * NodeFactory childless error nodes. Tree traversal uses SlotCount and GetSlot, Copy and Replace
 * rebuild through SqlEmit, the exported Serializer persists the one child, and Builder copies an
 * origin node or creates one via SqlEmit.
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
    ///  SqlNoMinValueNoSpaces: SqlSequenceGeneratorMinValueOption
    /// </summary>
    public  class  SqlNoMinValueNoSpaces : SqlSequenceGeneratorMinValueOption
    {
        /// <summary>
        /// Sole child, reported by GetSlot at index 0 and stored by the serializer as its only
        /// child.
        /// </summary>
        public readonly SqlKeyword NoMinValue;
        public const string NodeName = "NoMinValueNoSpaces";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key for this node type; the other serializers in these files each return a
        /// different constant.
        /// </summary>
        private const long uniqueKey = 639276723485235714L;
        /// <summary>
        /// Validation sits inside the chaining expression so it runs before the chained
        /// constructor. Because it returns true or throws, noMinValue is always what gets
        /// forwarded, and the 0 only picks the int overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNoMinValueNoSpaces(SqlKeyword noMinValue)
        : this(MemberValidation(noMinValue) ? noMinValue : null,0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword noMinValue)
        {
                        // A null keyword produces an ArgumentNullException whose parameter name is
                        // the field name NoMinValue.
                        string paramName = noMinValue==null ? "NoMinValue": null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "SqlNoMinValueNoSpaces must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the keyword without checks and gives the base 0 in place of a location. The
        /// deserializer calls this overload directly, skipping MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNoMinValueNoSpaces(SqlKeyword noMinValue
                                 , int __filler)
        	: base( 0)
        {
            this.NoMinValue = noMinValue;
                        
        }

        /// <summary>
        /// Validated variant that keeps the source location and passes false as the base error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNoMinValueNoSpaces(SqlKeyword noMinValue, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(noMinValue) ? noMinValue : null)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlNoMinValueNoSpaces(ref LocationInfo locationInfo, SqlKeyword noMinValue)
        	: base(ref locationInfo, false)
        {
            this.NoMinValue = noMinValue;
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlNoMinValueNoSpaces(ref LocationInfo locationInfo, bool isError)
        	: base(ref locationInfo, isError)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNoMinValueNoSpaces(Sequence<PlainAtom> text)
        	: base(text)
        {
            
        }

        /// <summary>
        /// Location-only error node used by NodeFactory: the base gets true for isError, and
        /// NoMinValue is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoMinValueNoSpaces(ref LocationInfo locationInfo)
        	: base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlNoMinValueNoSpaces(PlainAtom node)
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
                return SqlConstants.NoMinValueNoSpaces;
            }
        }


        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           	if (index == 0) return slot.Fill(NoMinValue);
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
        /// Gets the factory object that can be used to create new SqlNoMinValueNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        public static Factory<SqlNoMinValueNoSpaces, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public new SqlNoMinValueNoSpaces Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // SqlEmit builds the copy from the same keyword reference, and TrackCopy then receives
            // the new node together with the optional token source.
            var node = SqlEmit.Instance.CreateNoMinValueNoSpaces( NoMinValue);
            TrackCopy(node,trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override  Compound Replace(ReplacerContext ctx)
        {

        	// The replacement node holds whatever ctx.Apply returns for the keyword.
        	return SqlEmit.Instance.CreateNoMinValueNoSpaces(ctx.Apply(NoMinValue));
        }

        /// <summary>
        /// Concrete NodeFactory class that is used to create new SqlNoMinValueNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNoMinValueNoSpaces, Builder>
        {
            protected override SqlNoMinValueNoSpaces CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNoMinValueNoSpaces(ref location);
            }

            protected override SqlNoMinValueNoSpaces CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNoMinValueNoSpaces(text);
            }

            public override Builder CreateBuilder(SqlNoMinValueNoSpaces node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Contains methods for serializing and deserializing SqlNoMinValueNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNoMinValueNoSpaces>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(SqlNoMinValueNoSpaces node, SerializerContext ctx)
            {
                // The count and order written here must match the reads in CreateObject.
                ctx.Write(node.NoMinValue);
            }

            protected override SqlNoMinValueNoSpaces CreateObject(SerializerContext ctx)
            {
            				// Reads one child and casts it; a child of another type throws
            				// InvalidCastException.
            				return new SqlNoMinValueNoSpaces(
                (SqlKeyword)ctx.Read()
                , 0);
            			}

        }

        /// <summary>
        ///  Compound builder class that is used to create and edit SqlNoMinValueNoSpaces nodes.
        /// </summary>

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNoMinValueNoSpaces>
        {

            public Builder(SqlNoMinValueNoSpaces origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.NoMinValueNoSpaces;
                }
            }

            protected override SqlNoMinValueNoSpaces BuildImpl()
            {
                // An origin node short-circuits building and returns its tracked copy.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // With no origin, SqlEmit creates the node from Comments alone, and an
                    // ArgumentNullException becomes the builder's missing-member exception.
                    return SqlEmit.Instance.NoMinValueNoSpaces(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }

        }
    }
}
