/*
 * Models a BUFFERPOOL keyword followed by a buffer pool name as an immutable syntax node that
 * serves both as a tablespace body option and as a create-index option. Public nodes come from
 * validating internal constructors, Copy, Replace or the nested Builder, which all end in the
 * field-storing constructors, while NodeFactory supplies error nodes. Tree walkers reach the
 * keyword and name through slots 0 and 1, and the serializer writes and reads them in that same
 * order.
 */
#pragma warning disable
using System ;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST ;
using Zenletia.Common.Tools ;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor ;
using System.CodeDom.Compiler ;
using System.Diagnostics.CodeAnalysis ;
using Miberia.AnsiSql.AST ;
namespace Miberia.DB2.Sql.Ast
{
	public class Db2BufferPool: Db2TablespaceBodyOption,global::Miberia.AnsiSql.AST.ISqlCreateIndexOption
	{
		public readonly  Db2Keyword BUFFERPOOL;
		public readonly  Miberia.AnsiSql.AST.SqlName BufferPoolName;
		
		public const string NodeName = "BufferPool";
		
		/// <summary>
		/// MemberValidation runs inside the constructor-chaining expression, so a null child throws
		/// before any field is stored; the ternary can only yield bUFFERPOOL, because validation
		/// either returns true or throws, and the trailing 0 only picks the storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2BufferPool( Db2Keyword bUFFERPOOL, Miberia.AnsiSql.AST.SqlName bufferPoolName): this(
			MemberValidation(bUFFERPOOL, bufferPoolName)? bUFFERPOOL: null, bufferPoolName, 0)
		{}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( Db2Keyword bUFFERPOOL, Miberia.AnsiSql.AST.SqlName bufferPoolName)
		{
		 	// Checks run in declaration order, so if both arguments are null the exception names
		 	// BUFFERPOOL.
		 	string member = bUFFERPOOL == null? "BUFFERPOOL" : bufferPoolName == null? "BufferPoolName" : null;
		 	if (member != null) throw new ArgumentNullException(member, "Db2BufferPool must not contain null members.");
		 	return true;
		}
		
		/// <summary>
		/// Stores the children without checking them; besides the validating constructor,
		/// Serializer.CreateObject calls this overload, so deserialized children are not
		/// null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2BufferPool( Db2Keyword bUFFERPOOL, Miberia.AnsiSql.AST.SqlName bufferPoolName,int __filler) : base(0)
		{
				BUFFERPOOL = bUFFERPOOL; 
				BufferPoolName = bufferPoolName; 
				
		}
		
		/// <summary>
		/// Same validation as the plain internal constructor, but the source location is also kept
		/// and handed to the base with isError set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2BufferPool( Db2Keyword bUFFERPOOL, Miberia.AnsiSql.AST.SqlName bufferPoolName,ref LocationInfo locationInfo): this(ref locationInfo,
			MemberValidation(bUFFERPOOL, bufferPoolName)? bUFFERPOOL: null, bufferPoolName)
		{}
		
		[ExcludeFromCodeCoverage]
		protected Db2BufferPool(ref LocationInfo locationInfo, Db2Keyword bUFFERPOOL, Miberia.AnsiSql.AST.SqlName bufferPoolName) : base(ref locationInfo, false)
		{
				BUFFERPOOL = bUFFERPOOL; 
				BufferPoolName = bufferPoolName; 
				
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2BufferPool(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2BufferPool( Sequence<PlainAtom> text) : base(text)
		{ }
		
		/// <summary>
		/// Builds an error node with no children; NodeFactory uses it when a location is available,
		/// and the constructor above when only raw text is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2BufferPool(ref LocationInfo locationInfo) : base(ref locationInfo,true)
		{}
		
		[ExcludeFromCodeCoverage]
		protected Db2BufferPool( PlainAtom node) : base(node)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get {return Db2Constants.BufferPool;} }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(BUFFERPOOL);
				case 1: return slot.Fill(BufferPoolName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get {return 2;} }
		
		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2BufferPool, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2BufferPool, Builder>
		{
			protected override Db2BufferPool CreateErrorNode(ref LocationInfo location)
			{
				return new Db2BufferPool(ref location);
			}
			
			protected override Db2BufferPool CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2BufferPool( text);
			}
			
			public override Builder CreateBuilder(Db2BufferPool node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2BufferPool>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Children are written in slot order, and CreateObject must read them back in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(Db2BufferPool node, SerializerContext ctx)
			{
				ctx.Write(node.BUFFERPOOL);
				ctx.Write(node.BufferPoolName);
			}
			
			protected override Db2BufferPool CreateObject(SerializerContext ctx)
			{
				return new Db2BufferPool(
				 (Db2Keyword)ctx.Read(),
				 (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
				0);
			}
		}
		private const long uniqueKey = 639276723740759788L;
		
		/// <summary>
		/// A null bufferPoolName keeps the current name, so Copy can replace the name but never
		/// clear it; the keyword is always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2BufferPool Copy(Miberia.AnsiSql.AST.SqlName bufferPoolName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
		
			var node = Db2Emit.Instance.CreateBufferPool(BUFFERPOOL, bufferPoolName ?? BufferPoolName);
			
			TrackCopy(node, trackerTokenSource);
			
			return node;
		}
		
		/// <summary>
		/// Each child is passed through the replacer context and a fresh node is built from the
		/// results, so children the context leaves alone are reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateBufferPool(ctx.Apply(BUFFERPOOL), ctx.Apply(BufferPoolName));
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2BufferPool>
		{
			 /// <summary>
			 /// Only the name is seeded from the origin; the keyword has no builder member and
			 /// comes from the origin or from Db2Emit.BufferPool.
			 /// </summary>
			 public Builder(Db2BufferPool origin = null): base(origin)
			{
				if (origin != null)
				{
					bufferPoolName.Value = origin.BufferPoolName;
				}
			}
			public override int TypeId
			{
				get {
					return Db2Constants.BufferPool;
				}
			}
			
			public Miberia.AnsiSql.AST.SqlName BufferPoolName
			{
				get { return bufferPoolName.Value; }
				set {
					// Null is rejected at assignment time, whereas a name that was never set is
					// reported only when the node is built.
					bufferPoolName.SetValue(value?? throw new ArgumentNullException("value", "BufferPoolName value can't be null."), this);
				}
			}
			public TBuilder GetBufferPoolNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref bufferPoolName);
			}
			
			public void SetBufferPoolNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
			{
				bufferPoolName.SetBuilder(builder, (BaseBuilder)this);
			}
			
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetBufferPoolNameSlot()
			{
				return CreateMemberProxy(this, member => ref member.bufferPoolName);
			}
			
			private BaseBuilder.Member< Miberia.AnsiSql.AST.SqlName> bufferPoolName;
			
			/// <summary>
			/// With an origin, the node is a Copy of it, which keeps the original keyword and
			/// tracks the copy; without one, Db2Emit creates the keyword, and an
			/// ArgumentNullException caused by an unset name is turned into a missing-member
			/// exception.
			/// </summary>
			protected override Db2BufferPool BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(bufferPoolName.GetValue(), CopyTrackerToken);
				
				try {
					return Db2Emit.Instance.BufferPool(bufferPoolName.GetValue(), Comments);
				} 
				catch (ArgumentNullException e)
				{
			 		throw GetMissingMemberException(e);
				}
			}
			
		}
	}
}
