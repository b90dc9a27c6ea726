/*
 * Models the SYSLIB keyword followed by a dot operator as a syntax-tree node with two fixed child
 * slots. Checked construction throws ArgumentNullException when a child is null, while the factory
 * makes error nodes without children. The serializer restores the keyword and the dot in write
 * order through an unchecked constructor. Copy, Replace and the builder all create their result
 * through the shared TdEmit instance.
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
	/// <para />Sample EBNF representation: SysLibDot (keyword Dot)
	/// </summary>
	public class TdSysLibDot : TdCompound
	{
		#region Child nodes
		/// <summary>
		/// Child Keyword. Match keyword 'SYSLIB'.
		/// </summary>
		public readonly TdKeyword TdSyslib;
	
		/// <summary>
		/// Child Operator. Match .
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlOperator Dot;
		#endregion
		
		#region Factories
	
		/// <summary>
		/// The node name.
		/// </summary>
		public const string NodeName = "SysLibDot";
	
		/// <summary>
		/// MemberValidation runs before the chained call. Because it only returns true or throws,
		/// the conditional always forwards tdSyslib itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSysLibDot(TdKeyword tdSyslib, Miberia.AnsiSql.AST.SqlOperator dot)
			: this(MemberValidation(tdSyslib, dot)?tdSyslib:null, dot, 0)
		{
		}
		
		/// <summary>
		/// Validates the members of <see cref="TdSysLibDot"/>
		/// </summary>
		/// <exception cref="ArgumentNullException">If any of the required members are null.</exception>
		/// <returns><c>true</c> if all members are valid</returns>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdKeyword tdSyslib, Miberia.AnsiSql.AST.SqlOperator dot)
		{
			// Checks TdSyslib before Dot. For example, if tdSyslib is null and dot is non-null,
			// the exception names "TdSyslib"; if only dot is null, it names "Dot".
			var memberError = tdSyslib==null?"TdSyslib":dot==null?"Dot":null;
			if(memberError!=null)
				throw new ArgumentNullException(memberError, "TdSysLibDot must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Constructor for nodes that might contain errors when subfactory validation is disabled.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSysLibDot(TdKeyword tdSyslib, Miberia.AnsiSql.AST.SqlOperator dot, int __filler)
			:base(0)
		{
			// Stored without checks, so nodes read by the serializer can hold whatever children
			// the stream supplied, null included.
			TdSyslib = tdSyslib;
			Dot = dot;
		}
		
		/// <summary>
		/// Validates the children like the two-argument constructor, but keeps the caller's
		/// location and marks the node as non-error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSysLibDot(TdKeyword tdSyslib, Miberia.AnsiSql.AST.SqlOperator dot, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(tdSyslib, dot)?tdSyslib:null, dot)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdSysLibDot(ref LocationInfo locationInfo, TdKeyword tdSyslib, Miberia.AnsiSql.AST.SqlOperator dot)
			:base(ref locationInfo, false)
		{
			TdSyslib = tdSyslib;
			Dot = dot;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdSysLibDot(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSysLibDot(Sequence<PlainAtom> text)
			:base(text)
		{
		}
		
		/// <summary>
		/// Error-node constructor: it passes true for the error flag and leaves both children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdSysLibDot(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdSysLibDot(PlainAtom node)
			:base(node)
		{
		}
		#endregion
		
		#region AST contract
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.SysLibDot; }
		}
		
		/// <summary>
		/// Gets the child node at the specified slot.
		/// </summary>
		/// <param name="slot">The slot to fill.</param>
		/// <param name="index">The child index.</param>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is TdSyslib and slot 1 is Dot; any other index throws. This must stay in step
			// with SlotCount, which returns 2.
			if (index == 0) return slot.Fill(TdSyslib);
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
		/// Filled on the first read of Factory while still null; later reads return the same
		/// instance.
		/// </summary>
		static TdSysLibDot.NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<TdSysLibDot, TdSysLibDot.Builder> Factory
		{
			get
			{
				if(factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdSysLibDot, TdSysLibDot.Builder>
		{
			protected override TdSysLibDot CreateErrorNode(ref LocationInfo location)
			{
				return new TdSysLibDot(ref location);
			}
			
			protected override TdSysLibDot CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSysLibDot(text);
			}
			
			public override TdSysLibDot.Builder CreateBuilder(TdSysLibDot node)
			{
				return new TdSysLibDot.Builder(node);
			}
		}
		#endregion
		
		#region Copy
		[ExcludeFromCodeCoverage]
		public TdSysLibDot Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Emits a fresh node from the current child references, then ties it to the caller's
			// tracker token source, which may be null.
			var result = TdEmit.Instance.CreateSysLibDot(TdSyslib, Dot);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, keyword first, and the emitter builds
			// the result without copy tracking.
			var result = TdEmit.Instance.CreateSysLibDot(ctx.Apply(TdSyslib), ctx.Apply(Dot));
			return result;
		}
		#endregion
		
		#region Serializer
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdSysLibDot>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			
			protected override void WriteChildren(TdSysLibDot node, SerializerContext ctx)
			{
				// The read order in CreateObject depends on this write order.
				ctx.Write(node.TdSyslib);
				ctx.Write(node.Dot);
			}
			
			protected override TdSysLibDot CreateObject(SerializerContext ctx)
			{
				return new TdSysLibDot((TdKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), 0);
			}
		}
		#endregion
		
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdSysLibDot>
		{
			public Builder(TdSysLibDot origin = null) : base(origin)
			{
			}
			
			public override int TypeId
			{
				get { return TdConstants.SysLibDot; }
			}

			protected override TdSysLibDot BuildImpl()
			{
				// With an origin, the builder returns a tracked copy; otherwise the emitter builds
				// from Comments, and a null-argument failure is reported as a missing member.
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return TdEmit.Instance.SysLibDot(Comments);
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
		/// Value: 639.276.723.623.642.784
		/// </summary>
            private const long uniqueKey = 639276723623642784L;	
	}
}
