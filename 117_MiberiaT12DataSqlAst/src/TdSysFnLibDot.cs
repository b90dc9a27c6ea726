/*
 * Represents the SYSFNLIB keyword followed by a dot operator as a syntax-tree node with exactly
 * two child slots. A node can come from the internal constructors, which reject null children, or
 * from the error constructors used by the nested factory. It can also come from the serializer,
 * which reads both children back in the order it wrote them, or from the builder. Copy and Replace
 * both create their result through the shared TdEmit instance, so a change there affects both
 * paths.
 */
using Miberia.AnsiSql;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using System;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// 
	/// <para />Sample EBNF representation: SysFnLibDot (keyword Dot)
	/// </summary>
	public class TdSysFnLibDot : TdCompound
	{
		#region Child nodes
		/// <summary>
		/// Child Keyword. Match keyword 'SYSFNLIB'.
		/// </summary>
		public readonly TdKeyword Td_sysfnlib;
	
		/// <summary>
		/// Child Operator. Match .
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlOperator Dot;
		#endregion
		
		#region Factories
	
		/// <summary>
		/// The node name.
		/// </summary>
		public const string NodeName = "SysFnLibDot";
	
		/// <summary>
		/// Validation runs inside the constructor initializer, before the chained constructor.
		/// MemberValidation either returns true, so td_sysfnlib passes through unchanged, or
		/// throws, so the filler constructor never gets a null child from this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSysFnLibDot(TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot)
			: this(MemberValidation(td_sysfnlib, dot)?td_sysfnlib:null, dot, 0)
		{
		}
		
		/// <summary>
		/// Validates the members of <see cref="TdSysFnLibDot"/>
		/// </summary>
		/// <exception cref="ArgumentNullException">If any of the required members are null.</exception>
		/// <returns><c>true</c> if all members are valid</returns>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot)
		{
			// The first null child decides the name: if both children are null, the exception
			// names Td_sysfnlib, not Dot.
			var memberError = td_sysfnlib==null?"Td_sysfnlib":dot==null?"Dot":null;
			if(memberError!=null)
				throw new ArgumentNullException(memberError, "TdSysFnLibDot must not contain null members.");
			// Never returns false, which is what lets callers put it in a conditional expression
			// inside a constructor initializer.
			return true;
		}
		
		/// <summary>
		/// Constructor for nodes that might contain errors when subfactory validation is disabled.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSysFnLibDot(TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot, int __filler)
			:base(0)
		{
			// Nothing is checked here. The serializer calls this constructor directly, so children
			// read from a stream are stored exactly as read.
			Td_sysfnlib = td_sysfnlib;
			Dot = dot;
		}
		
		/// <summary>
		/// Runs the same null check as the two-argument constructor, but keeps the given location
		/// and passes false for the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSysFnLibDot(TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(td_sysfnlib, dot)?td_sysfnlib:null, dot)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdSysFnLibDot(ref LocationInfo locationInfo, TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot)
			:base(ref locationInfo, false)
		{
			Td_sysfnlib = td_sysfnlib;
			Dot = dot;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdSysFnLibDot(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSysFnLibDot(Sequence<PlainAtom> text)
			:base(text)
		{
		}
		
		/// <summary>
		/// Passes true for the error flag and assigns no children, so both Td_sysfnlib and Dot stay
		/// null on nodes built here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdSysFnLibDot(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdSysFnLibDot(PlainAtom node)
			:base(node)
		{
		}
		#endregion
		
		#region AST contract
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.SysFnLibDot; }
		}
		
		/// <summary>
		/// Gets the child node at the specified slot.
		/// </summary>
		/// <param name="slot">The slot to fill.</param>
		/// <param name="index">The child index.</param>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword and slot 1 is the dot. Any other index, negative ones
			// included, throws, so callers must stay below SlotCount.
			if (index == 0) return slot.Fill(Td_sysfnlib);
			if (index == 1) return slot.Fill(Dot);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		#endregion
	
	
		#region Name mask properties
		#endregion
		
		#region Factory
		/// <summary>
		/// Created on the first read of Factory, while still null, and returned again on later
		/// reads.
		/// </summary>
		static TdSysFnLibDot.NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<TdSysFnLibDot, TdSysFnLibDot.Builder> Factory
		{
			get
			{
				if(factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdSysFnLibDot, TdSysFnLibDot.Builder>
		{
			protected override TdSysFnLibDot CreateErrorNode(ref LocationInfo location)
			{
				return new TdSysFnLibDot(ref location);
			}
			
			protected override TdSysFnLibDot CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSysFnLibDot(text);
			}
			
			public override TdSysFnLibDot.Builder CreateBuilder(TdSysFnLibDot node)
			{
				return new TdSysFnLibDot.Builder(node);
			}
		}
		#endregion
		
		#region Copy
		[ExcludeFromCodeCoverage]
		public TdSysFnLibDot Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds the copy through the emitter from the same child references, then records it
			// against the optional token source, which defaults to null.
			var result = TdEmit.Instance.CreateSysFnLibDot(Td_sysfnlib, Dot);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each child in slot order before emitting the new node;
			// unlike Copy, it does no copy tracking.
			var result = TdEmit.Instance.CreateSysFnLibDot(ctx.Apply(Td_sysfnlib), ctx.Apply(Dot));
			return result;
		}
		#endregion
		
		#region Serializer
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdSysFnLibDot>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			
			protected override void WriteChildren(TdSysFnLibDot node, SerializerContext ctx)
			{
				// The order of these writes must match the order of the reads in CreateObject:
				// keyword first, then dot.
				ctx.Write(node.Td_sysfnlib);
				ctx.Write(node.Dot);
			}
			
			protected override TdSysFnLibDot CreateObject(SerializerContext ctx)
			{
				return new TdSysFnLibDot((TdKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), 0);
			}
		}
		#endregion
		
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdSysFnLibDot>
		{
			public Builder(TdSysFnLibDot origin = null) : base(origin)
			{
			}
			
			public override int TypeId
			{
				get { return TdConstants.SysFnLibDot; }
			}

			protected override TdSysFnLibDot BuildImpl()
			{
				// With an origin, the builder returns a tracked copy of that node. Without one, it
				// asks the emitter to build from Comments and rethrows any null-argument failure
				// as a missing-member exception.
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return TdEmit.Instance.SysFnLibDot(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
		
		/// <summary>
		/// The unique serialization key.
		/// Value: 639.276.723.623.641.757
		/// </summary>
            private const long uniqueKey = 639276723623641757L;	
	}
}
