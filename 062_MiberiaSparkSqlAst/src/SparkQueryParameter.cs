/*
 * Models a query parameter as an expression node with three children: an opening punctuator, a
 * literal and a closing punctuator. They are exposed in that order as slots 0 to 2, and the
 * serializer writes them in the same order. Internal constructors reject any null child, while
 * protected ones skip the check for deserialization and error nodes. Copy and the Builder let a
 * caller supply only the literal, and the two punctuators are never taken from the caller. Every
 * new node is produced through SparkEmit.Instance.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;



namespace Miberia.Spark.Sql.Ast
{
	/// <summary>
	/// SparkQueryParameter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SparkQueryParameter: SparkExpr
	{
		/// <summary>
		/// Opening delimiter, literal and closing delimiter. All three are non-null in nodes built
		/// through the internal constructors.
		/// </summary>
		public readonly SparkPunctuator DoubleLBraces;
		public readonly SqlLiteral Literal;
		public readonly SparkPunctuator DoubleRBraces;

		public const string NodeName = "QueryParameter";
		
		protected override Precedence Precedence
		{
			get
			{
				return Precedence.Atomic;
			}
		}
		
		internal SparkQueryParameter (SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces)
		  : this(MemberValidation(doubleLBraces, literal, doubleRBraces)? doubleLBraces: null, literal, doubleRBraces, 0)
		{
		}
		
		/// <summary>
		/// Checks the children in declaration order and names only the first null one. For example,
		/// if both literal and doubleRBraces are null, the exception names Literal.
		/// </summary>
		private static bool MemberValidation (SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces)
		{
		    string nullMemberName =
		        doubleLBraces == null? nameof(DoubleLBraces):
		        literal == null? nameof(Literal):
		        doubleRBraces == null? nameof(DoubleRBraces):
		        null;
		
		    if (nullMemberName != null)
		    {
		        throw new ArgumentNullException(nullMemberName, "SparkQueryParameter must not contain null members.");
		    }
		
		    return true;
		}
		
		/// <summary>
		/// Unchecked constructor used by the validating overload and the serializer. The int
		/// parameter only distinguishes it from the three-argument overload.
		/// </summary>
		protected SparkQueryParameter (SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces, int __filler): base(0)
		{
		    DoubleLBraces = doubleLBraces;
		    Literal = literal;
		    DoubleRBraces = doubleRBraces;
		}
		internal SparkQueryParameter (SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces, ref LocationInfo locationInfo)
		  : this(ref locationInfo, MemberValidation(doubleLBraces, literal, doubleRBraces)? doubleLBraces: null, literal, doubleRBraces)
	    {
	    }
	    
		/// <summary>
		/// Location-keeping counterpart of the unchecked constructor. It passes false as the base
		/// error flag.
		/// </summary>
		protected SparkQueryParameter (ref LocationInfo locationInfo, SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces)
		  : base(ref locationInfo, false)
		{
		    DoubleLBraces = doubleLBraces;
		    Literal = literal;
		    DoubleRBraces = doubleRBraces;
		}
		/// <summary>
		/// Error-node path: no children are assigned, so all three stay null.
		/// </summary>
		protected SparkQueryParameter (ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{
		}
		protected internal SparkQueryParameter (Sequence<PlainAtom> text)
		  : base(text)
	    {
		}
		protected internal SparkQueryParameter (ref LocationInfo locationInfo)
		  : base(ref locationInfo, true)
	    {
		}
		protected SparkQueryParameter (PlainAtom node)
			: base(node)
		{
		}
		protected override int AstType
		{
			get
			{
				return SparkConstants.QueryParameter;
			}
		}
		
		/// <summary>
		/// Slot order is opening punctuator, literal, closing punctuator. Any other index throws,
		/// so SlotCount must stay equal to the number of cases.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
		    {
                case 0:
                    return slot.Fill(DoubleLBraces);
		        case 1:
		            return slot.Fill(Literal);
                case 2:
                    return slot.Fill(DoubleRBraces);
            }
			throw new System.ArgumentException("Index out of bounds");
		}
		
		protected override int SlotCount
		{
			get {return 3;}
		}
		
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		public	static Factory<SparkQueryParameter, Builder> Factory
		{
		    get { return factory ?? (factory = new NodeFactory()); }
		}
                    private class NodeFactory : Factory<SparkQueryParameter, Builder>
                    {
                        protected override SparkQueryParameter CreateErrorNode(ref LocationInfo location)
                        {
                            return new SparkQueryParameter(ref location);
                        }

                        protected override SparkQueryParameter CreateErrorNode(Sequence<PlainAtom> text)
                        {
                            return new SparkQueryParameter(text);
                        }

                        public override Builder CreateBuilder(SparkQueryParameter node)
                        {
                            return new Builder(node);
                        }
                    }
					
		
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<SparkQueryParameter>
		{
			private const long uniqueKey = 639276723765306130L;
			public override long Key { get {return uniqueKey;} }
			
			/// <summary>
			/// The write order must match the read order in CreateObject. C# evaluates constructor
			/// arguments left to right, so the three ctx.Read calls there return the punctuator,
			/// the literal and the punctuator in the order written here.
			/// </summary>
			protected override void WriteChildren(SparkQueryParameter node, SerializerContext ctx)
			{
		        ctx.Write(node.DoubleLBraces);
		        ctx.Write(node.Literal);
		        ctx.Write(node.DoubleRBraces);
			}
			
			/// <summary>
			/// Goes through the unchecked constructor, so a null child in the stream is not
			/// rejected.
			/// </summary>
			protected override SparkQueryParameter CreateObject (SerializerContext ctx)
			{
		        return new SparkQueryParameter(
	                (SparkPunctuator) ctx.Read()
									,
	                (SqlLiteral) ctx.Read()
									,
	                (SparkPunctuator) ctx.Read()
									, 0);
			}
		}
		
		/// <summary>
		/// A null literal means keep the current one: Copy() clones the node and Copy(x) swaps only
		/// the literal. A copy without a literal therefore cannot be requested. TrackCopy then ties
		/// the new node to trackerTokenSource.
		/// </summary>
		public SparkQueryParameter Copy(SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SparkEmit.Instance.CreateQueryParameter
                (
	                DoubleLBraces,
	                literal==null? Literal: literal,
	                DoubleRBraces);

            TrackCopy(result, trackerTokenSource);

            return result;
		}
		
		/// <summary>
		/// Each of the three children goes through ctx.Apply, in slot order, before the emitter
		/// builds the new node.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			var result = SparkEmit.Instance.CreateQueryParameter
                (
	                ctx.Apply(DoubleLBraces),
	                ctx.Apply(Literal),
	                ctx.Apply(DoubleRBraces));

            return result;
		}
		
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkQueryParameter>
        {
            /// <summary>
            /// Starts as the origin's literal, or as null when building from scratch.
            /// </summary>
            private SqlLiteral literal;
            public Builder(SparkQueryParameter origin = null)
                : base(origin)
			{
                if (origin != null)
                {
                    this.literal = origin.Literal;
                }
			}

			public override int TypeId
			{
				get
				{
					return SparkConstants.QueryParameter;
				}
			}
			
			public SqlLiteral Literal
            {
                get
                {
                    return literal;
                }

                // Null is refused only when there is no origin. With an origin, a null literal
                // reaches Origin.Copy, which keeps the origin's literal instead; SetModified marks
                // the builder as changed either way.
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Literal value can't be null.");
                    }

                    literal = value;

                    SetModified();
                }
            }
			
			/// <summary>
			/// With an origin, the result is a copy carrying the builder's literal and tracker
			/// token. From scratch, the emitter gets only the literal and Comments, and an
			/// ArgumentNullException from it is rethrown through GetMissingMemberException.
			/// </summary>
			protected override SparkQueryParameter BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
					        literal,
                            CopyTrackerToken);
				}
			    try
			    {
			        return SparkEmit.Instance.QueryParameter
				        (literal,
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
