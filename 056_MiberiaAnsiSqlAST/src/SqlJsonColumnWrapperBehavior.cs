/*
 * Defines an immutable syntax-tree node with two children: a wrapper-behavior keyword group and a
 * wrapper keyword. Its internal constructors reject null children. The overloads with an extra
 * int, used by the serializer, skip that check, and the error constructors used by NodeFactory
 * leave both children null. GetSlot, Replace and the serializer all visit BehaviorKeywords first
 * and Wrapper second. Copy, Replace and the builder create new nodes through SqlEmit.Instance
 * rather than by calling constructors directly. The builder edits only BehaviorKeywords, and
 * Wrapper comes from the origin node when there is one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
	public class SqlJsonColumnWrapperBehavior : SqlCompound
	{
		public const string NodeName = "JsonColumnWrapperBehavior";

		public readonly SqlWrapperBehavior BehaviorKeywords;
		public readonly SqlKeyword Wrapper;

		[ExcludeFromCodeCoverage]
		internal SqlJsonColumnWrapperBehavior(SqlWrapperBehavior behaviorKeywords, SqlKeyword wrapper)
			: this(MemberValidation(behaviorKeywords, wrapper) ? behaviorKeywords : null, wrapper, 0)
		{
		}
	
		/// <summary>
		/// Checks BehaviorKeywords before Wrapper and throws ArgumentNullException naming the first
		/// null one, so the message names BehaviorKeywords when both are null. It returns true
		/// otherwise, which lets the calling constructors run it inside their constructor-chain
		/// argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlWrapperBehavior behaviorKeywords, SqlKeyword wrapper)
		{
			var memberName = 
				behaviorKeywords == null ? nameof(BehaviorKeywords):
				wrapper == null ? nameof(Wrapper):
				(string)null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "SqlJsonColumnWrapperBehavior must not contain null members.");
			}
			return true;
		}
	
		/// <summary>
		/// The unused int parameter only separates this unchecked overload from the validating one
		/// with the same child types; the serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlJsonColumnWrapperBehavior(SqlWrapperBehavior behaviorKeywords, SqlKeyword wrapper, int __filler)
			: base(0)
		{
			BehaviorKeywords = behaviorKeywords;
			Wrapper = wrapper;
		}

		[ExcludeFromCodeCoverage]
		internal SqlJsonColumnWrapperBehavior(SqlWrapperBehavior behaviorKeywords, SqlKeyword wrapper, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(behaviorKeywords, wrapper) ? behaviorKeywords : null, 
				wrapper
			)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonColumnWrapperBehavior(ref LocationInfo locationInfo, SqlWrapperBehavior behaviorKeywords, SqlKeyword wrapper)
			: base(ref locationInfo, false)
		{
			BehaviorKeywords = behaviorKeywords;
			Wrapper = wrapper;
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonColumnWrapperBehavior(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected internal SqlJsonColumnWrapperBehavior(Sequence<PlainAtom> text) : base(text)
		{
		}
	
		/// <summary>
		/// NodeFactory uses this for error nodes: the base gets isError true and both readonly
		/// children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlJsonColumnWrapperBehavior(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonColumnWrapperBehavior(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.JsonColumnWrapperBehavior; } }
		/// <summary>
		/// Gives positional access to the children for generic traversal: index 0 is
		/// BehaviorKeywords and 1 is Wrapper, matching SlotCount of 2, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
    	protected override int GetSlot(int index, ref Slot slot)
    	{
			if (index == 0) { return slot.Fill(BehaviorKeywords); }
			if (index == 1) { return slot.Fill(Wrapper); }
    		throw new ArgumentException("Index out of bounds");
    	}

    	[ExcludeFromCodeCoverage]
    	protected override int SlotCount { get { return 2; } }

    	/// <summary>
    	/// Created on the first read of Factory and reused afterwards.
    	/// </summary>
    	static NodeFactory factory;
						 
		[ExcludeFromCodeCoverage]
		public static Factory<SqlJsonColumnWrapperBehavior, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Emits a new node that uses behaviorKeywords when it is non-null and the current
		/// BehaviorKeywords otherwise, and always keeps Wrapper. TrackCopy then records the copy
		/// against the optional token source, so Copy() with no arguments yields a new node with
		/// the same children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlJsonColumnWrapperBehavior Copy(SqlWrapperBehavior behaviorKeywords = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateJsonColumnWrapperBehavior(behaviorKeywords ?? BehaviorKeywords, Wrapper);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Rebuilds the node with ctx.Apply run on each child in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
    	protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
    	{
    	    return SqlEmit.Instance.CreateJsonColumnWrapperBehavior(ctx.Apply(BehaviorKeywords), ctx.Apply(Wrapper));
    	}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlJsonColumnWrapperBehavior, Builder>
		{
			protected override SqlJsonColumnWrapperBehavior CreateErrorNode(ref LocationInfo location)

			{
				return new SqlJsonColumnWrapperBehavior(ref location);
			}
			
			protected override SqlJsonColumnWrapperBehavior CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlJsonColumnWrapperBehavior(text);
			}

			public override Builder CreateBuilder(SqlJsonColumnWrapperBehavior node)
			{
				return new Builder(node);
			}
		}
    	
		/// <summary>
		/// Returned as the serializer's Key to identify this node type.
		/// </summary>
		const long uniqueKey = 639276723485951922L;
    	[ExcludeFromCodeCoverage]
    	[Export(typeof(ISerializerDelegate))]
    	internal class Serializer : CompoundSerializer<SqlJsonColumnWrapperBehavior>
    	{
    		public override long Key { get { return uniqueKey; } }
    			
    	    /// <summary>
    	    /// Children are written in slot order and CreateObject reads them back in the same
    	    /// order, so the two methods must change together.
    	    /// </summary>
    	    protected override void WriteChildren(SqlJsonColumnWrapperBehavior node, SerializerContext ctx)
    	    {
    	    	ctx.Write(node.BehaviorKeywords);
    	    	ctx.Write(node.Wrapper);
    	    }
    	
    	    /// <summary>
    	    /// Goes through the unchecked filler constructor, so null children read from the stream
    	    /// are not rejected here.
    	    /// </summary>
    	    protected override SqlJsonColumnWrapperBehavior CreateObject(SerializerContext ctx)
    	    {
    	        return new SqlJsonColumnWrapperBehavior((SqlWrapperBehavior)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
    	    }
		}

		[ExcludeFromCodeCoverage]
    	public class Builder : CompoundBuilder<SqlJsonColumnWrapperBehavior>
    	{
    		/// <summary>
    		/// Holds either a value or a nested builder for BehaviorKeywords; the builder has no
    		/// member for Wrapper.
    		/// </summary>
    		private Member<SqlWrapperBehavior> behaviorKeywords;
    	
    		public Builder(SqlJsonColumnWrapperBehavior origin = null) : base(origin)
    		{
				if (origin != null)
				{
					behaviorKeywords.Value = origin.BehaviorKeywords;
				}
    		}
    	
    		public override int TypeId
    		{
    			get { return SqlConstants.JsonColumnWrapperBehavior; }
    		}
    	
			/// <summary>
			/// The setter throws ArgumentNullException on null, so a value assigned here is never
			/// null.
			/// </summary>
			public SqlWrapperBehavior BehaviorKeywords
			{
				get { return behaviorKeywords.Value; }
				set
				{
					behaviorKeywords.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BehaviorKeywords value can't be null."), this);
				}
			}
		
			/// <summary>
			/// Hands out a child builder for BehaviorKeywords, obtained from the given factory
			/// through GetBuilder on the member field.
			/// </summary>
			public TBuilder GetBehaviorKeywordsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlWrapperBehavior
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref behaviorKeywords);
			}
		
			public void SetBehaviorKeywordsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlWrapperBehavior
			{
				behaviorKeywords.SetBuilder(builder, this);
			}

			/// <summary>
			/// The static lambda returns a reference to the builder's field, so the proxy reads and
			/// writes that member in place.
			/// </summary>
			public MemberProxy<SqlWrapperBehavior> GetBehaviorKeywordsSlot()
			{
				return CreateMemberProxy<SqlJsonColumnWrapperBehavior.Builder, SqlWrapperBehavior>(
					this,
					static builder => ref builder.behaviorKeywords
			   );
			}
		
			/// <summary>
			/// With an origin, Copy keeps the origin's Wrapper, falls back to the origin's
			/// BehaviorKeywords when the member value is null, and tracks the copy with
			/// CopyTrackerToken. Without an origin, the node is emitted from the member value and
			/// Comments, and an ArgumentNullException is rethrown as the exception
			/// GetMissingMemberException builds.
			/// </summary>
			protected override SqlJsonColumnWrapperBehavior BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(behaviorKeywords.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.JsonColumnWrapperBehavior(behaviorKeywords.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
