/*
 * Represents a partition argument node that holds a single ALL keyword, together with its
 * validating constructors, error-node constructors, one-slot child access, a lazily created
 * factory, a serializer and a builder. The internal constructors reject a null keyword. The
 * serializer rebuilds nodes through the protected filler constructor, which skips that check. Copy
 * and Replace create new instances through Db2Emit.Instance instead of changing this one.
 */
using static Zenletia.Common.AST.Compound;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast 
{
	public class Db2AllArgument : Db2PartitionArgument
	{
		public readonly SqlKeyword All;

        public const string NodeName = "AllArgument";

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		internal Db2AllArgument ( SqlKeyword all ) : this( MemberValidation( all ) ? all : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation( SqlKeyword all)
		{
			if ( all == null ) { throw new ArgumentNullException ("All", "Db2AllArgument must not contain null members."); }

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AllArgument ( SqlKeyword all, int __filler ) : base (0)
		{
			All = all;
		}

		[ExcludeFromCodeCoverage]
		internal Db2AllArgument ( SqlKeyword all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(all) ? all : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AllArgument ( ref LocationInfo locationInfo, SqlKeyword all) : 
				base(ref locationInfo, false)  
		{  
			All = all;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AllArgument (ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AllArgument ( Sequence<PlainAtom> text) : base(text) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AllArgument (ref LocationInfo locationInfo) : base (ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected Db2AllArgument (PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.AllArgument;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot ( int index, ref Slot slot)
		{
			// Slot 0 is the only child, matching SlotCount of 1; any other index throws.
			if(index == 0)return slot.Fill(this.All); 

			else throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1; 

		public static Factory<Db2AllArgument, Builder> Factory
		{
			[ExcludeFromCodeCoverage]
			get => factory ?? (factory = new NodeFactory());
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2AllArgument, Builder>
		{
			protected override Db2AllArgument CreateErrorNode ( ref LocationInfo location) 
			{
				return new Db2AllArgument(ref location); 
			}

			protected override Db2AllArgument CreateErrorNode ( Sequence<PlainAtom> text)
			{
				return new Db2AllArgument(text); 
			}

			public override Builder CreateBuilder ( Db2AllArgument node)
			{
				return new Builder(node);
			}
		} // NodeFactory

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AllArgument>
		{

			const long uniqueKey = 639276723740301202L;
			public override long Key => uniqueKey;

			protected override void WriteChildren ( Db2AllArgument node, SerializerContext ctx)
			{  
				ctx.Write(node.All);
			}

			protected override Db2AllArgument CreateObject ( SerializerContext ctx)
			{
				// Reads back the one child that WriteChildren wrote and uses the filler
				// constructor, so a stored null keyword is not rejected here.
				return new Db2AllArgument ( (SqlKeyword)ctx.Read(), 0);
			}    
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AllArgument>
		{
			public Builder ( Db2AllArgument origin = null) : base(origin)
			{
			}

			public override int TypeId => Db2Constants.AllArgument;

			protected override Db2AllArgument BuildImpl()
			{
				// A builder made from an existing node returns a tracked copy of it; otherwise
				// Db2Emit builds the node from the comments alone, and an ArgumentNullException is
				// rethrown through GetMissingMemberException.
				if (Origin != null) return Origin.Copy ( CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.AllArgument(this.Comments); 
				} 
				catch (ArgumentNullException ex) { throw this.GetMissingMemberException (ex); }
			}
		} 

		[ExcludeFromCodeCoverage]
		public Db2AllArgument Copy (ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Rebuilds through Db2Emit with the same All keyword, then records the copy against
			// the optional tracker token source.
			Db2AllArgument result = Db2Emit.Instance.CreateAllArgument ( this.All);
			base.TrackCopy ( result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to the keyword and builds a new node from the result.
			return Db2Emit.Instance.CreateAllArgument ( ctx.Apply ( this.All));
		}
	} // Db2AllArgument
}
