/*
 * Represents the FIRST position marker of Spark DDL as a syntax-tree node with one keyword child,
 * First. The internal constructors reject a null keyword. The protected constructors skip that
 * check and are used by the serializer and the error-node paths. The child is exposed as slot 0,
 * and Copy, Replace and the nested Builder create new nodes through SparkEmit.Instance instead of
 * calling constructors. The nested Serializer writes and reads that single child, and NodeFactory
 * supplies error nodes and builders through the lazily created static Factory.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;



namespace Miberia.Spark.Sql.Ast
{
	/// <summary>
	/// SparkPositionIdentifierFirst
	/// </summary>
	[Category("DDL Content", true, false)]
	[GrammarElement("FIRST", true, false)]
	public class SparkPositionIdentifierFirst: SparkPositionIdentifier
	{
		/// <summary>
		/// The only child. It is readonly, so any change has to go through Copy, Replace or the
		/// Builder, each of which produces a new node.
		/// </summary>
		public readonly SqlKeyword First;

		public const string NodeName = "PositionIdentifierFirst";
		
		/// <summary>
		/// This is the validating entry point. MemberValidation runs inside the constructor
		/// initializer, so it throws before any field is set. Because it returns true, the ternary
		/// always passes first through unchanged, and the trailing 0 selects the unchecked
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkPositionIdentifierFirst (SqlKeyword first)
		  : this(MemberValidation(first)? first: null, 0)
		{
		}
		
		/// <summary>
		/// It either returns true or throws ArgumentNullException naming the First field. It never
		/// returns false, which is what lets callers use it inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SqlKeyword first)
		{
		    string nullMemberName =
		        first == null? nameof(First):
		        null;
		
		    if (nullMemberName != null)
		    {
		        throw new ArgumentNullException(nullMemberName, "SparkPositionIdentifierFirst must not contain null members.");
		    }
		
		    return true;
		}
		
		/// <summary>
		/// Unchecked constructor. The int parameter only tells this overload apart from the
		/// validating one that takes the same keyword. Serializer.CreateObject calls it directly,
		/// so a null read back from a stream is not rejected here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkPositionIdentifierFirst (SqlKeyword first, int __filler): base(0)
		{
		    First = first;
		}
		/// <summary>
		/// Validates like the first constructor, but also keeps the source location and passes
		/// false as the base error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkPositionIdentifierFirst (SqlKeyword first, ref LocationInfo locationInfo)
		  : this(ref locationInfo, MemberValidation(first)? first: null)
	    {
	    }
	    
		[ExcludeFromCodeCoverage]
		protected SparkPositionIdentifierFirst (ref LocationInfo locationInfo, SqlKeyword first)
		  : base(ref locationInfo, false)
		{
		    First = first;
		}
		/// <summary>
		/// Lets a subclass pass its own error flag. First is left null on this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkPositionIdentifierFirst (ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SparkPositionIdentifierFirst (Sequence<PlainAtom> text)
		  : base(text)
	    {
		}
		/// <summary>
		/// Error node built from a location only. It passes true as the error flag and leaves First
		/// null; NodeFactory.CreateErrorNode uses this overload and the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkPositionIdentifierFirst (ref LocationInfo locationInfo)
		  : base(ref locationInfo, true)
	    {
		}
		[ExcludeFromCodeCoverage]
		protected SparkPositionIdentifierFirst (PlainAtom node)
			: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SparkConstants.PositionIdentifierFirst;
			}
		}
		
		/// <summary>
		/// Slot 0 is First, and any other index throws. This matches a SlotCount of 1, so the two
		/// must change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(First);
			else
				throw new System.ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get {return 1;}
		}
		
		/// <summary>
		/// Created on the first read of Factory and reused for every later read.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public	static Factory<SparkPositionIdentifierFirst, Builder> Factory
		{
		    get { return factory ?? (factory = new NodeFactory()); }
		}
                    [ExcludeFromCodeCoverage]
                    private class NodeFactory : Factory<SparkPositionIdentifierFirst, Builder>
                    {
                        protected override SparkPositionIdentifierFirst CreateErrorNode(ref LocationInfo location)
                        {
                            return new SparkPositionIdentifierFirst(ref location);
                        }

                        protected override SparkPositionIdentifierFirst CreateErrorNode(Sequence<PlainAtom> text)
                        {
                            return new SparkPositionIdentifierFirst(text);
                        }

                        public override Builder CreateBuilder(SparkPositionIdentifierFirst node)
                        {
                            return new Builder(node);
                        }
                    }
					
		
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, and Key returns a fixed constant for
		/// this node type.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<SparkPositionIdentifierFirst>
		{
			private const long uniqueKey = 639276723765303751L;
			public override long Key { get {return uniqueKey;} }
			
			protected override void WriteChildren(SparkPositionIdentifierFirst node, SerializerContext ctx)
			{
		        ctx.Write(node.First);
			}
			
			/// <summary>
			/// Rebuilds the node through the unchecked constructor, so no null check runs on the
			/// deserialized keyword.
			/// </summary>
			protected override SparkPositionIdentifierFirst CreateObject (SerializerContext ctx)
			{
		        return new SparkPositionIdentifierFirst(
	                (SqlKeyword) ctx.Read()
									, 0);
			}
		}
		
		/// <summary>
		/// Takes no replacement arguments because the keyword is the only child. The emitter builds
		/// the new node from the same First, and TrackCopy then records it against
		/// trackerTokenSource.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkPositionIdentifierFirst Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SparkEmit.Instance.CreatePositionIdentifierFirst
                (
	                First);

            TrackCopy(result, trackerTokenSource);

            return result;
		}
		
		/// <summary>
		/// Passes the keyword through ctx.Apply before the emitter builds the replacement node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var result = SparkEmit.Instance.CreatePositionIdentifierFirst
                (
	                ctx.Apply(First));

            return result;
		}
		
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkPositionIdentifierFirst>
        {
            public Builder(SparkPositionIdentifierFirst origin = null)
                : base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return SparkConstants.PositionIdentifierFirst;
				}
			}
			
			/// <summary>
			/// With an origin, building returns a copy of it. Otherwise the emitter receives only
			/// the collected Comments, and any ArgumentNullException it throws is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override SparkPositionIdentifierFirst BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
                            CopyTrackerToken);
				}
			    try
			    {
			        return SparkEmit.Instance.PositionIdentifierFirst
				        (Comments);
			    }
			    catch (ArgumentNullException e)
			    {
			        throw GetMissingMemberException(e);
			    }
			}
        }
	}
}
