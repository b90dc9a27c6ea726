/*
 * Represents a double-braced query parameter (opening punctuator, literal, closing punctuator) as
 * an immutable expression node. The validating constructors check all three children for null
 * before a protected constructor assigns them. Generic traversal and the serializer both visit the
 * children in source order. Only the literal can be changed: Copy takes an optional replacement,
 * and Builder keeps a literal that it either passes to Copy on an origin or hands to SparkEmit for
 * a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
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
    ///SparkQueryParameter : SparkExpr = doubleLBraces:Punctuator literal:Literal doubleRBraces:Punctuator
    /// </code>
    ///</para>
    /// </summary>
    public class SparkQueryParameter : SparkExpr
    {
    /// <summary>
    /// The three fields hold the children in source order. The validating constructors require all
    /// three to be non-null, while the error-node constructors leave all three null.
    /// </summary>
    public readonly SparkPunctuator DoubleLBraces;
    public readonly SqlLiteral Literal;
    public readonly SparkPunctuator DoubleRBraces;

        #region Public APIs

        public const string NodeName = "QueryParameter";
        
        protected override Precedence Precedence => Precedence.Unary;

        #region AstType Implementation
        
        protected override int AstType
        {
            get
            {
                return SparkConstants.QueryParameter;
            }
        }

        #endregion // AstType Implementation

        #region Slots

        /// <summary>
        /// Maps index 0, 1 and 2 to the opening braces, the literal and the closing braces. Any
        /// other index throws ArgumentException, which matches SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)DoubleLBraces);
                case 1:
                    return slot.Fill((Atom)Literal);
                case 2:
                    return slot.Fill((Atom)DoubleRBraces);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion // Slots

        #region Constructors
        
        /// <summary>
        /// MemberValidation throws or returns true, so doubleLBraces is always forwarded unchanged.
        /// The check finishes before the chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkQueryParameter(SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces) : this( MemberValidation(doubleLBraces, literal, doubleRBraces) ? doubleLBraces : null, literal, doubleRBraces, 0) {}

        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces)
        {
			// The checks run in field order. For example, if both the opening braces and the
			// literal are null, the exception names DoubleLBraces.
			if(doubleLBraces == null) throw new ArgumentNullException(nameof(DoubleLBraces), "SparkQueryParameter must not contain null members.");
			if(literal == null) throw new ArgumentNullException(nameof(Literal), "SparkQueryParameter must not contain null members.");
			if(doubleRBraces == null) throw new ArgumentNullException(nameof(DoubleRBraces), "SparkQueryParameter must not contain null members.");
			return true;
		}
        
        /// <summary>
        /// Assigns all three children without checks. The int argument is unused and only separates
        /// this overload from the internal three-argument one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkQueryParameter(SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces, int __filler) : base( 0)
        {
            this.DoubleLBraces = doubleLBraces;
            this.Literal = literal;
            this.DoubleRBraces = doubleRBraces;
        }

        [ExcludeFromCodeCoverage]
        internal SparkQueryParameter(SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces, ref Zenletia.Common.AST.LocationInfo locationInfo) : this( ref locationInfo, MemberValidation(doubleLBraces, literal, doubleRBraces) ? doubleLBraces : null, literal, doubleRBraces) {}

        [ExcludeFromCodeCoverage]
        protected SparkQueryParameter(ref LocationInfo locationInfo, SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces) : base( ref locationInfo, false)
        {
            this.DoubleLBraces = doubleLBraces;
            this.Literal = literal;
            this.DoubleRBraces = doubleRBraces;
        }
        
        /// <summary>
        /// This constructor and the following ones assign no children, producing error or text-only
        /// nodes whose three fields stay null. The factory uses the text and location-only forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkQueryParameter(ref LocationInfo locationInfo, bool isError) : base( ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkQueryParameter(Sequence<PlainAtom> text) : base( text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkQueryParameter(ref LocationInfo locationInfo) : base( ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkQueryParameter(PlainAtom node) : base( node)
        {
        }

        #endregion // Constructors

        #region Factory
        
        private static Factory1159 factory;
        
        /// <summary>
        /// The factory is built lazily on first access and kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkQueryParameter, SparkQueryParameter.Builder> Factory
            =>  factory ?? (factory = new Factory1159());
            
        private class Factory1159 : Factory<SparkQueryParameter, SparkQueryParameter.Builder>
        {
            protected override SparkQueryParameter CreateErrorNode(ref LocationInfo location)
            {
                return new SparkQueryParameter(ref location);
            }

            protected override SparkQueryParameter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkQueryParameter(text);
            }

            public override SparkQueryParameter.Builder CreateBuilder(SparkQueryParameter node)
            {
                return new Builder(node);
            }
        }
        
        #endregion // Factory
        
        #region Serializer
        
        private const long uniqueKey = 638428282966775490;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal sealed class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkQueryParameter>
        {
            /// <summary>
            /// Unique key for this type. Used for detecting serializer revision changes.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order (opening braces, literal, closing braces) must match the read order
            /// in CreateObject.
            /// </summary>
            protected override void WriteChildren(SparkQueryParameter node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.DoubleLBraces);
                ctx.Write(node.Literal);
                ctx.Write(node.DoubleRBraces);
            }

            protected override SparkQueryParameter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The casts assume the stream holds these types in this order. The node is then
                // made without validation or location info.
                SparkPunctuator @doubleLBraces = (SparkPunctuator)ctx.Read();
                SqlLiteral @literal = (SqlLiteral)ctx.Read();
                SparkPunctuator @doubleRBraces = (SparkPunctuator)ctx.Read();
                return new SparkQueryParameter( @doubleLBraces, @literal, @doubleRBraces, 0);
            }
        }
        
        #endregion // Serializer


        #region Copy
		
		[ExcludeFromCodeCoverage]
        public SparkQueryParameter Copy(SqlLiteral literal = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SparkEmit.Instance.CreateQueryParameter(DoubleLBraces, literal == null ? this.Literal : literal, DoubleRBraces );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		[ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and the results are rebuilt through
            // SparkEmit.
            return SparkEmit.Instance.CreateQueryParameter(ctx.Apply(DoubleLBraces), ctx.Apply(Literal), ctx.Apply(DoubleRBraces));
        }
        
        #endregion // Copy

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkQueryParameter>
        {
            /// <summary>
            /// Seeds the literal from the origin so the Literal getter shows the current value
            /// before any change.
            /// </summary>
            public Builder(SparkQueryParameter origin = null):base(origin) {
		        if(origin != null)
		        {
		            literal = origin.Literal;
		        }
            }
	
			public override int TypeId => SparkConstants.QueryParameter;

            private SqlLiteral literal;
            public SqlLiteral Literal
			{ 
				get { return literal; }
				// A null value is rejected only when there is no Origin. With an Origin, null is
				// allowed and makes BuildImpl's Copy keep the origin's literal. Each set marks the
				// builder as modified.
				set {
					if(Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Literal value can't be null.");
					literal = value;
					SetModified();
				}
			}

            /// <summary>
            /// With an Origin, it copies that node with the builder's literal. Otherwise it asks
            /// SparkEmit for a new node from the literal and Comments only, so this path supplies
            /// no brace punctuators. An ArgumentNullException is turned into the exception that
            /// GetMissingMemberException returns.
            /// </summary>
            protected override SparkQueryParameter BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(literal, CopyTrackerToken);

                try
                {
                    return SparkEmit.Instance.QueryParameter(literal, Comments);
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
