// ------------------------------------------------------------------------------
//  ------------------------
//  Code generated from file 'OraForceTransactionGrant.cs.t4' and template 'AstNodeClass.t4'
// 
//  Changes to this file may cause incorrect behavior and will be lost if
//  the code is regenerated.
// ------------------------------------------------------------------------------

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.Ora.Sql.Ast 
{
	/// <summary>
	///  class for TypeId: forceTransactionGrant - Type Category  
	/// </summary>
	public class OraForceTransactionGrant:OraCompound, ISqlGrant
	{
		#region Data BindingProperties

		/// <summary>
		///  Child for attribute force
		/// </summary>
		public readonly SqlKeyword Force;
		/// <summary>
		///  Child for attribute any
		/// </summary>
		public readonly Option<SqlKeyword> Any;
		/// <summary>
		///  Child for attribute transaction
		/// </summary>
		public readonly SqlKeyword Transaction;
		#endregion

		/// <summary>
		/// Creates a new instance without location information.
		/// </summary>
		/// <param name='force'>
		///  Child for attribute force
		/// </param>
		/// <param name='any'>
		///  Child for attribute any
		/// </param>
		/// <param name='transaction'>
		///  Child for attribute transaction
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraForceTransactionGrant(SqlKeyword force, Option<SqlKeyword> any, SqlKeyword transaction)
            : this(MemberValidation(force, transaction)? force : null, any, transaction, 0)
		{
		}
		
		/// <summary>
		/// Validates that no mandatory member of the node is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword force, SqlKeyword transaction)
		{
			String nullMember = null;
			// Force is checked before Transaction, so when both are null only "Force" is reported;
			// Any is optional and never checked.
			if (force == null) {nullMember = "Force";} else if (transaction == null) {nullMember = "Transaction";}

			if (nullMember != null) {
				// The member name goes into the exception so the builder's catch can report which
				// member was missing.
				throw new ArgumentNullException(nullMember, "OraForceTransactionGrant must not contain null members.");
			}
			// Always true; it is evaluated as a ternary condition so validation runs before the
			// field-setting constructor.
			return true;
		}
		
		/// <summary>
		/// Creates a new Instance of OraForceTransactionGrant without location information.
		/// </summary>
		/// <remarks>
		/// This method breaks infinite recursion in other constructors.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected OraForceTransactionGrant(SqlKeyword force, Option<SqlKeyword> any, SqlKeyword transaction, int __filler)
			: base(0)
		{
            // The filler overload skips validation; the serializer depends on this to rebuild
            // stored nodes as written.
            this.Force = force;
			this.Any = any;
			this.Transaction = transaction;
		}

		/// <summary>
		/// Creates a new instance with location information.
		/// </summary>
		/// <param name='locationInfo'>
		/// Position in the source code
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraForceTransactionGrant(SqlKeyword force, Option<SqlKeyword> any, SqlKeyword transaction, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(force, transaction)? force : null, any, transaction)
		{}
		
		/// <summary>
		/// Creates a new Instance of OraForceTransactionGrant with location information.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraForceTransactionGrant(ref LocationInfo locationInfo, SqlKeyword force, Option<SqlKeyword> any, SqlKeyword transaction)
			: base(ref locationInfo, false)
		{
			this.Force = force;
			this.Any = any;
			this.Transaction = transaction;
		}

		[ExcludeFromCodeCoverage]
		protected OraForceTransactionGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraForceTransactionGrant(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraForceTransactionGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraForceTransactionGrant(PlainAtom node)
			: base(node)
		{
		}

        /// <summary>
        /// Returns the type identifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.ForceTransactionGrant; }
		}

        /// <summary>
        /// Returns a child slot for a child index. A slot is an element in the graph pointed at by a child index in the compound. This method is also used for enumeration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {

                case 0: return slot.Fill(Force);
                // Any sits between the two mandatory keywords, so an empty Option still holds
                // index 1 and Transaction stays at index 2.
                case 1: return Any.Fill(ref slot);
                case 2: return slot.Fill(Transaction);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Retuns the count of children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must match the case count in GetSlot.
                return 3;
            }
        }

        #region Factory and Copy

		/// <summary>
		/// Gets the AST factory
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraForceTransactionGrant, Builder> Factory
		{
			// Lazy and unsynchronized; a race can only create duplicate stateless factories.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraForceTransactionGrant Copy(bool? any = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Any null keeps the current keyword, true inserts the ANY keyword, false removes it.
			var t = OraEmit.Instance.CreateForceTransactionGrant(Force, (any != null)? (any.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Any : (Option<SqlKeyword>)Option.Empty) : Any, Transaction);
		    this.TrackCopy(t, trackerTokenSource);
			return t;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateForceTransactionGrant(
				ctx.Apply(Force), 
				ctx.Apply(Any), 
				ctx.Apply(Transaction));
		}

		private static NodeFactory factory;

        /// <summary>
        /// Name for this ast type.
        /// </summary>
		public const string NodeName = "ForceTransactionGrant";
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraForceTransactionGrant, Builder>
		{
			protected override OraForceTransactionGrant	CreateErrorNode(ref LocationInfo location)
			{
				return new OraForceTransactionGrant(ref location);
			}

			protected override OraForceTransactionGrant	CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraForceTransactionGrant(text);
			}
			
			public override Builder CreateBuilder(OraForceTransactionGrant node)
			{
				return new Builder(node);
			}
		}
		 /// <summary>
		 ///  Serializer type class for OraForceTransactionGrant
		 /// </summary>
		[ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<OraForceTransactionGrant>
		{
			public override long Key
            {
                get{ return uniqueKey; }
            }
            protected override void WriteChildren(OraForceTransactionGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Force);
                // Optional child written in the middle; CreateObject reads Option before the
                // Transaction keyword to keep the stream aligned.
                node.Any.Serialize(ctx);
                ctx.Write(node.Transaction);
            }

            protected override OraForceTransactionGrant CreateObject(SerializerContext ctx)
            {
                return new OraForceTransactionGrant(
                    (SqlKeyword)ctx.Read(), 
                    Option<SqlKeyword>.Read(ctx), 
                    (SqlKeyword)ctx.Read(), 
                    0
                );
            }
		}
		#endregion


        /// <summary>
        /// Serialization key for this node type; changing it breaks reading previously stored data.
        /// </summary>
        private const long uniqueKey = 639276723779595964L;
        #region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraForceTransactionGrant>
		{
			public Builder(OraForceTransactionGrant origin = null) : base(origin)
			{
				if (origin != null) {
					// A missing ANY leaves the flag null rather than false, so building from an
					// origin keeps it absent without marking a removal.
					if (origin.Any.HasValue) {any = origin.Any.HasValue;}
				}
			}

			public override int TypeId 
			{
				get { return OraConstants.ForceTransactionGrant; }
			}


			private bool? any;
			public bool? Any 
			{
				get
				{
					return this.any;
				}
				set
				{
					this.any = value;
					SetModified();
				}
			}



			protected override OraForceTransactionGrant BuildImpl()
			{
                // With an origin, Copy reuses Force and Transaction and only toggles Any.
                if(this.Origin != null)
                    return this.Origin.Copy(any, this.CopyTrackerToken);
				try
				{		
					// Without an origin, OraEmit builds the node from the flag and the collected
					// comments; a null-member failure is remapped below.
					return OraEmit.Instance.ForceTransactionGrant(any, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			
		}
		#endregion
	}
}
