/*
 * Holds a node with two required keyword children, Rollback and Immediate, and registers it as
 * both an ITSqlTermination and an ITSqlOptionSpec. The internal constructors validate both
 * keywords before chaining to protected constructors that store them. The remaining constructors
 * build error nodes whose children are null. GetSlot, Replace, the Serializer and Copy all handle
 * the children in the same Rollback-then-Immediate order. NodeFactory supplies error nodes and
 * builders, and the Builder either copies its origin or asks TSqlEmit for a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;


using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	#region TSql XML Nodes
	/// <summary>
	/// Represents the element kind RollbackImmediate.
	/// </summary>
    public class TSqlRollbackImmediate : TSqlCompound, ITSqlTermination, ITSqlOptionSpec
	{
		#region Members

		#region Instance members
		/// <summary>
		/// Nodes made through the validating constructors always have both keywords set; error
		/// nodes leave them null.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Rollback;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Immediate;
		#endregion

		#region Instance msre
		#endregion
		#endregion

		#region static information
		public const string NodeName= "RollbackImmediate";
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Reported by Serializer.Key as the identifier this node type is written under.
		/// </summary>
		private const long uniqueKey = 639276723841998036L;
		#endregion

		#region Constructors
		/// <summary>
		/// Validation runs in the chained-constructor argument, so bad input is rejected before any
		/// base constructor runs. MemberValidation returns true or throws, so the ternary always
		/// forwards rollback and never null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlRollbackImmediate(
            Miberia.AnsiSql.AST.SqlKeyword rollback,
            Miberia.AnsiSql.AST.SqlKeyword immediate) :
			this((MemberValidation(rollback,immediate) ? (rollback) : (null)), (immediate), 0)
        {
		}

		/// <summary>
		/// Rollback is checked first, so when both are null the exception names Rollback. The
		/// object casts force a reference comparison, bypassing any == overload on SqlKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword rollback,
            Miberia.AnsiSql.AST.SqlKeyword immediate)
		{
			if((object)rollback == null)
			{
				throw new ArgumentNullException("Rollback", "TSqlRollbackImmediate must not contain null members.");
			}
			else if((object)immediate == null)
			{
				throw new ArgumentNullException("Immediate", "TSqlRollbackImmediate must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// __filler is unused; it only gives this unchecked constructor a signature distinct from
		/// the internal two-keyword one, and the Serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlRollbackImmediate(
            Miberia.AnsiSql.AST.SqlKeyword rollback,
            Miberia.AnsiSql.AST.SqlKeyword immediate,
            int __filler) : base(0)
		{
            this.Rollback = rollback;
            this.Immediate = immediate;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlRollbackImmediate(
            Miberia.AnsiSql.AST.SqlKeyword rollback,
            Miberia.AnsiSql.AST.SqlKeyword immediate, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
			this(ref locationInfo, (MemberValidation(rollback,immediate) ? (rollback) : (null)), (immediate))
        {
		}

		/// <summary>
		/// Passes false as the base error flag, marking a regular node that carries location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlRollbackImmediate(ref Zenletia.Common.AST.LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword rollback,
            Miberia.AnsiSql.AST.SqlKeyword immediate) : base(ref locationInfo, false)
		{
            this.Rollback = rollback;
            this.Immediate = immediate;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlRollbackImmediate(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
            this.Rollback = null;
            this.Immediate = null;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlRollbackImmediate(Sequence<PlainAtom> text) : base(text)
		{
            this.Rollback = null;
            this.Immediate = null;
		}

		/// <summary>
		/// Passes true as the error flag; NodeFactory.CreateErrorNode uses this for an error at a
		/// known location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlRollbackImmediate(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
            this.Rollback = null;
            this.Immediate = null;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlRollbackImmediate(PlainAtom node) : base(node)
		{
            this.Rollback = null;
            this.Immediate = null;
		}
		#endregion

		#region Methods
		#region Instance methods
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get{return TSqlConstants.RollbackImmediate;}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
            // Index 0 is Rollback and 1 is Immediate, matching SlotCount, WriteChildren and
            // Replace; any other index throws.
            switch (index)
            {
			case 0:
				return slot.Fill(this.Rollback);
			case 1:
				return slot.Fill(this.Immediate);
                default: throw new ArgumentException("Index out of bounds");
            }
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get{
                return 2;
			}
		}

		#region Generated Code
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlRollbackImmediate, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Builds the new node from the same two keyword references, then records the copy with the
		/// optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlRollbackImmediate Copy(
#region Parameters
			ICopyTrackerTokenSource trackerTokenSource = null
#endregion
)
		{
			var newNode = TSqlEmit.Instance.CreateRollbackImmediate(
#region Arguments
			this.Rollback,
			this.Immediate
#endregion
			);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
		}

		/// <summary>
		/// Passes each child through ctx.Apply in slot order and rebuilds the node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateRollbackImmediate(
#region Arguments
			ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Rollback),
			ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Immediate)
#endregion
			);
		}

		#endregion

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlRollbackImmediate, Builder>
		{
			protected override TSqlRollbackImmediate CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlRollbackImmediate(ref location);
			}

			protected override TSqlRollbackImmediate CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlRollbackImmediate(text);
			}

			public override Builder CreateBuilder(TSqlRollbackImmediate node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlRollbackImmediate>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

            protected override void WriteChildren(TSqlRollbackImmediate node, SerializerContext ctx)
			{
				ctx.Write(node.Rollback);
                ctx.Write(node.Immediate);
			}

			/// <summary>
			/// Arguments evaluate left to right, so the first Read yields Rollback and the second
			/// yields Immediate, matching WriteChildren. The filler constructor stores them without
			/// MemberValidation.
			/// </summary>
			protected override TSqlRollbackImmediate CreateObject(SerializerContext ctx)
			{
				return new TSqlRollbackImmediate(((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())),
					((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), 0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlRollbackImmediate>
		{
			public Builder(TSqlRollbackImmediate origin = null) : base(origin) {}

			public override int TypeId {
				get {
					return TSqlConstants.RollbackImmediate;
				}
			}

			#region Instance Methods
			/// <summary>
			/// With an origin, this returns a copy that carries CopyTrackerToken. Otherwise
			/// TSqlEmit builds the node from Comments alone, because this builder has no member
			/// setters. An ArgumentNullException from that call is rethrown as the result of
			/// GetMissingMemberException.
			/// </summary>
			protected override TSqlRollbackImmediate BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.RollbackImmediate(Comments);
				}
				catch(ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}
			}
			#endregion
		}
		#endregion
		#endregion

		#region XML Documentation
		#endregion
		#endregion
    }
	#endregion
}
