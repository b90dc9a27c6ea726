/*
 * Represents a parsed FIRST position keyword as an immutable syntax node with a single keyword
 * child. The public constructors check for null through MemberValidation before a protected
 * constructor assigns the field. Generic traversal reaches the child through one slot. Serializer
 * writes and reads that same child. Copy and Replace rebuild the node through SparkEmit, and
 * Builder either copies an origin node or creates a new one from the builder's comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    ///  
    ///<para>
    /// Construction Rule:
    ///<code>
    ///SparkPositionIdentifierFirst : SparkPositionIdentifier = first:Keyword
    /// </code>
    ///</para>
    /// </summary>
    [CategoryAttribute("DDL Content")]
    [GrammarElementAttribute("FIRST")]
    public class SparkPositionIdentifierFirst : SparkPositionIdentifier
    {
    /// <summary>
    /// The only child, assigned once in a constructor. The validating constructors reject null, but
    /// the error-node constructors never set it, so it stays null on error nodes.
    /// </summary>
    public readonly SqlKeyword First;

        #region Public APIs

        public const string NodeName = "PositionIdentifierFirst";

        #region AstType Implementation
        
        protected override int AstType
        {
            get
            {
                return SparkConstants.PositionIdentifierFirst;
            }
        }

        #endregion // AstType Implementation

        #region Slots

        /// <summary>
        /// Index 0 returns First filled as an Atom, and any other index throws ArgumentException.
        /// This must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)First);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion // Slots

        #region Constructors
        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// first. Because the call sits inside the this(...) argument list, the check runs before
        /// the chained constructor assigns anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPositionIdentifierFirst(SqlKeyword first) : this( MemberValidation(first) ? first : null, 0) {}

        /// <summary>
        /// Throws ArgumentNullException, named after the First field, when first is null. It
        /// returns a bool only so it can be used inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword first)
        {
			if(first == null) throw new ArgumentNullException(nameof(First), "SparkPositionIdentifierFirst must not contain null members.");
			return true;
		}
        
        /// <summary>
        /// Assigns without any null check and with no location info. The int argument is never
        /// read: it only keeps this signature distinct from the internal one-argument constructor.
        /// Serializer.CreateObject also uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkPositionIdentifierFirst(SqlKeyword first, int __filler) : base( 0)
        {
            this.First = first;
        }

        /// <summary>
        /// Same check as the other validating constructor, but it keeps location info and passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPositionIdentifierFirst(SqlKeyword first, ref Zenletia.Common.AST.LocationInfo locationInfo) : this( ref locationInfo, MemberValidation(first) ? first : null) {}

        [ExcludeFromCodeCoverage]
        protected SparkPositionIdentifierFirst(ref LocationInfo locationInfo, SqlKeyword first) : base( ref locationInfo, false)
        {
            this.First = first;
        }
        
        /// <summary>
        /// This constructor and the next three set no child, so First stays null. The location-only
        /// one passes isError true, and the text and location ones back the factory's
        /// CreateErrorNode methods.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkPositionIdentifierFirst(ref LocationInfo locationInfo, bool isError) : base( ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkPositionIdentifierFirst(Sequence<PlainAtom> text) : base( text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkPositionIdentifierFirst(ref LocationInfo locationInfo) : base( ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkPositionIdentifierFirst(PlainAtom node) : base( node)
        {
        }

        #endregion // Constructors

        #region Factory
        
        private static Factory1158 factory;
        
        /// <summary>
        /// Created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkPositionIdentifierFirst, SparkPositionIdentifierFirst.Builder> Factory
            =>  factory ?? (factory = new Factory1158());
            
        private class Factory1158 : Factory<SparkPositionIdentifierFirst, SparkPositionIdentifierFirst.Builder>
        {
            protected override SparkPositionIdentifierFirst CreateErrorNode(ref LocationInfo location)
            {
                return new SparkPositionIdentifierFirst(ref location);
            }

            protected override SparkPositionIdentifierFirst CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkPositionIdentifierFirst(text);
            }

            public override SparkPositionIdentifierFirst.Builder CreateBuilder(SparkPositionIdentifierFirst node)
            {
                return new Builder(node);
            }
        }
        
        #endregion // Factory
        
        #region Serializer
        
        private const long uniqueKey = 638411828105970650;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal sealed class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkPositionIdentifierFirst>
        {
            /// <summary>
            /// Unique key for this type. Used for detecting serializer revision changes.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject must read children in the same order they are written here.
            /// </summary>
            protected override void WriteChildren(SparkPositionIdentifierFirst node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.First);
            }

            protected override SparkPositionIdentifierFirst CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The result goes to the non-validating constructor, so a null read back is not
                // rejected here.
                SqlKeyword @first = (SqlKeyword)ctx.Read();
                return new SparkPositionIdentifierFirst( @first, 0);
            }
        }
        
        #endregion // Serializer


        #region Copy
		
		[ExcludeFromCodeCoverage]
        public SparkPositionIdentifierFirst Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SparkEmit.Instance.CreatePositionIdentifierFirst(First );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		[ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes First through the replacer context, so a substituted keyword yields a new
            // node.
            return SparkEmit.Instance.CreatePositionIdentifierFirst(ctx.Apply(First));
        }
        
        #endregion // Copy

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkPositionIdentifierFirst>
        {
            public Builder(SparkPositionIdentifierFirst origin = null):base(origin) {}
	
			public override int TypeId => SparkConstants.PositionIdentifierFirst;

            /// <summary>
            /// With an Origin, returns a tracked copy of it. Otherwise it calls SparkEmit with only
            /// the builder's Comments, since this node has no settable member. Any
            /// ArgumentNullException is replaced by the exception that GetMissingMemberException
            /// returns.
            /// </summary>
            protected override SparkPositionIdentifierFirst BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return SparkEmit.Instance.PositionIdentifierFirst(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }

            }
        }

        #endregion // Builder

        #endregion // Public APIs

    }
}
