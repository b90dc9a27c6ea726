/*
 * Models a parenthesized, comma-separated list of container items as an immutable syntax node
 * holding the opening parenthesis, a sequence of items with their separating commas, and the
 * closing parenthesis. Nodes come from validating internal constructors, Copy, Replace or the
 * nested Builder, and NodeFactory supplies error nodes. Tree walkers see three slots, the middle
 * one filled by the sequence itself, and the serializer writes and reads the three parts in that
 * same order. The Builder lets callers either assign a whole sequence or edit it through a lazily
 * created sequence builder, and the sequence builder's output wins when the node is built.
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
	public class Db2ContainerClause: Db2Compound
	{
		public readonly  Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly  Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> Containers;
		public readonly  Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		
		public const string NodeName = "ContainerClause";
		
		/// <summary>
		/// Validation runs in the chaining expression, so a null part throws before any field is
		/// stored; the ternary always yields lpar when it returns, and the trailing 0 selects the
		/// storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ContainerClause( Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> containers, Miberia.AnsiSql.AST.SqlPunctuator rpar): this(
			MemberValidation(lpar, containers, rpar)? lpar: null, containers, rpar, 0)
		{}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> containers, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
		 	// Parts are checked left to right, so with several nulls only the first, Lpar, is
		 	// named.
		 	string member = lpar == null? "Lpar" : containers == null? "Containers" : rpar == null? "Rpar" : null;
		 	if (member != null) throw new ArgumentNullException(member, "Db2ContainerClause must not contain null members.");
		 	return true;
		}
		
		/// <summary>
		/// Stores the three parts without checks; Serializer.CreateObject also uses it, so
		/// deserialized parts are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ContainerClause( Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> containers, Miberia.AnsiSql.AST.SqlPunctuator rpar,int __filler) : base(0)
		{
				Lpar = lpar; 
				Containers = containers; 
				Rpar = rpar; 
				
		}
		
		/// <summary>
		/// Validates like the plain internal constructor and passes the source location to the base
		/// with isError set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ContainerClause( Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> containers, Miberia.AnsiSql.AST.SqlPunctuator rpar,ref LocationInfo locationInfo): this(ref locationInfo,
			MemberValidation(lpar, containers, rpar)? lpar: null, containers, rpar)
		{}
		
		[ExcludeFromCodeCoverage]
		protected Db2ContainerClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> containers, Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
		{
				Lpar = lpar; 
				Containers = containers; 
				Rpar = rpar; 
				
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2ContainerClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2ContainerClause( Sequence<PlainAtom> text) : base(text)
		{ }
		
		/// <summary>
		/// Error node with no parts, used by NodeFactory when a location is known; the text
		/// overload above covers raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ContainerClause(ref LocationInfo locationInfo) : base(ref locationInfo,true)
		{}
		
		[ExcludeFromCodeCoverage]
		protected Db2ContainerClause( PlainAtom node) : base(node)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get {return Db2Constants.ContainerClause;} }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Lpar);
				// The sequence fills the slot itself rather than being stored as a single child,
				// so its items and commas are laid out by the sequence.
				case 1: return Containers.Fill(ref slot);
				case 2: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get {return 3;} }
		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2ContainerClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ContainerClause, Builder>
		{
			protected override Db2ContainerClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ContainerClause(ref location);
			}
			
			protected override Db2ContainerClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ContainerClause( text);
			}
			
			public override Builder CreateBuilder(Db2ContainerClause node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ContainerClause>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The sequence serializes itself between the two punctuators, and CreateObject reads
			/// it back with Sequence.Read in the same position.
			/// </summary>
			protected override void WriteChildren(Db2ContainerClause node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				node.Containers.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			
			protected override Db2ContainerClause CreateObject(SerializerContext ctx)
			{
				return new Db2ContainerClause(
				 (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
				 Zenletia.Common.AST.Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
				 (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
				0);
			}
		}
		/// <summary>
		/// Key that Serializer reports for this node type.
		/// </summary>
		private const long uniqueKey = 639276723740761936L;
		
		/// <summary>
		/// A null containers argument keeps the existing sequence, so Copy cannot remove the list;
		/// both parentheses are always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ContainerClause Copy(Zenletia.Common.AST.Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> containers = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
		
			var node = Db2Emit.Instance.CreateContainerClause(Lpar, containers ?? Containers, Rpar);
			
			TrackCopy(node, trackerTokenSource);
			
			return node;
		}
		
		/// <summary>
		/// Applies the replacer context to each part, the sequence included, and rebuilds the
		/// clause from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateContainerClause(ctx.Apply(Lpar), ctx.Apply(Containers), ctx.Apply(Rpar));
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ContainerClause>
		{
			 /// <summary>
			 /// Only the sequence is seeded from the origin; the parentheses are not editable
			 /// through the builder.
			 /// </summary>
			 public Builder(Db2ContainerClause origin = null): base(origin)
			{
				if (origin != null)
				{
					containers = origin.Containers;
				}
			}
			public override int TypeId
			{
				get {
					return Db2Constants.ContainerClause;
				}
			}
			
			public SequenceBuilder<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> ContainersBuilder
			{
				// Created on first access from the current containers value, so edits made here
				// start from the sequence present at that moment.
				get { return containersBuilder?? (containersBuilder = CreateSequenceBuilder<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma>(containers)); }
			}
			
			public Zenletia.Common.AST.Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> Containers
			{
				get { return containers; }
				// Assigning a sequence drops any sequence builder, otherwise its stale output
				// would override the new value at build time.
				set { containers = value; SetModified(); containersBuilder = null; }
			}
			
			private Zenletia.Common.AST.Sequence<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> containers;
			private SequenceBuilder<Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma> containersBuilder;
			
			/// <summary>
			/// If a sequence builder exists, its result is used, otherwise the assigned sequence;
			/// with an origin the clause is copied so the original parentheses stay, and without
			/// one Db2Emit supplies them, turning a null sequence's ArgumentNullException into a
			/// missing-member exception.
			/// </summary>
			protected override Db2ContainerClause BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(containersBuilder?.Build() ?? containers, CopyTrackerToken);
				
				try {
					return Db2Emit.Instance.ContainerClause(containersBuilder?.Build() ?? containers, Comments);
				} 
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
			
		}
	}
}
