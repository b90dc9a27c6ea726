/*
 * Holds an immutable tree node made of three keywords (Administer, Database, Trigger) that serves
 * as an ISqlGrant. The internal constructors reject a null keyword before storing any, while the
 * protected overloads either store members unchecked or build member-less error nodes for the
 * factory. GetSlot, the serializer and Replace all walk the members in the same order, index 0 to
 * 2, so that order has to stay aligned everywhere. Copy, Replace and the Builder produce new
 * instances through OraEmit.Instance rather than by calling a constructor.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#pragma warning disable 1591
namespace Miberia.Ora.Sql.Ast
{
    public class OraAdministerDatabaseTriggerGrant : OraCompound, ISqlGrant
    {
        public readonly OraKeyword Administer;
        public readonly SqlKeyword Database;
        public readonly SqlKeyword Trigger;
		public const string NodeName = "AdministerDatabaseTriggerGrant";

        /// <summary>
        /// Validation runs inside the constructor-chaining expression, so a null member throws
        /// before the base constructor or any field assignment runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAdministerDatabaseTriggerGrant(OraKeyword administer, SqlKeyword database, SqlKeyword trigger)
            : this(MemberValidation(administer, database, trigger) ? administer : null, database, trigger, 0) { }

        /// <summary>
        /// Checks members in declaration order and reports only the first null, e.g. a null
        /// database with a null trigger throws with parameter name "Database". It returns true or
        /// throws, so the ternary's null branch in the callers is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword administer, SqlKeyword database, SqlKeyword trigger)
        {
            string name = null;
            if (administer == null) name = "Administer"; else if (database == null) name = "Database"; else if (trigger == null) name = "Trigger";
            if (null != name) throw new ArgumentNullException(name, "OraAdministerDatabaseTriggerGrant must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a signature distinct from the validating
        /// internal one. Serializer.CreateObject calls it, so deserialized members skip the null
        /// check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAdministerDatabaseTriggerGrant(OraKeyword administer, SqlKeyword database, SqlKeyword trigger, int __filler)
            : base(0)
        {
            this.Administer = administer;
            this.Database = database;
            this.Trigger = trigger;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAdministerDatabaseTriggerGrant(OraKeyword administer, SqlKeyword database, SqlKeyword trigger, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(administer, database, trigger) ? administer : null, database, trigger) { }
        /// <summary>
        /// Members are stored here with isError passed as false, unlike the location-only overload
        /// below, which passes true and leaves all three members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAdministerDatabaseTriggerGrant(ref LocationInfo locationInfo, OraKeyword administer, SqlKeyword database, SqlKeyword trigger)
            : base(ref locationInfo, false)
        {
            this.Administer = administer;
            this.Database = database;
            this.Trigger = trigger;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAdministerDatabaseTriggerGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAdministerDatabaseTriggerGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes; Administer, Database and Trigger stay null, so slot
        /// readers can meet null members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAdministerDatabaseTriggerGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAdministerDatabaseTriggerGrant(PlainAtom node)
            : base(node)
        {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AdministerDatabaseTriggerGrant; } }

        /// <summary>
        /// Slot indexes follow declaration order and match SlotCount of 3; any other index,
        /// including a negative one, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Administer);
                case 1: return slot.Fill(Database);
                case 2: return slot.Fill(Trigger);
            
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory<OraAdministerDatabaseTriggerGrant, Builder> factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraAdministerDatabaseTriggerGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Builds the copy from the same three keyword instances through OraEmit, then TrackCopy
		/// records it against the optional token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraAdministerDatabaseTriggerGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraAdministerDatabaseTriggerGrant copy = OraEmit.Instance.CreateAdministerDatabaseTriggerGrant(Administer, Database, Trigger);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		
		/// <summary>
		/// Each member goes through ctx.Apply first, and a new node is built from the results even
		/// if none changed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var administer = ctx.Apply<OraKeyword>(this.Administer);
			var database = ctx.Apply<SqlKeyword>(this.Database);
			var trigger = ctx.Apply<SqlKeyword>(this.Trigger);
			return OraEmit.Instance.CreateAdministerDatabaseTriggerGrant(administer, database, trigger);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAdministerDatabaseTriggerGrant, Builder>
		{
			protected override OraAdministerDatabaseTriggerGrant CreateErrorNode(ref LocationInfo location) { return new OraAdministerDatabaseTriggerGrant(ref location); }
			protected override OraAdministerDatabaseTriggerGrant CreateErrorNode(Sequence<PlainAtom> text) { return new OraAdministerDatabaseTriggerGrant(text); }
			public override Builder CreateBuilder(OraAdministerDatabaseTriggerGrant node) { return new Builder(node); }
		}


		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so it is found by composition rather
		/// than referenced directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAdministerDatabaseTriggerGrant>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(OraAdministerDatabaseTriggerGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
			    ctx.Write(node.Administer);
			    ctx.Write(node.Database);
			    ctx.Write(node.Trigger);
			}
			
			protected override OraAdministerDatabaseTriggerGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
			    // The three reads must follow WriteChildren's order; a type mismatch throws
			    // InvalidCastException.
			    return new OraAdministerDatabaseTriggerGrant ((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Returned as the serializer's Key, so changing it alters the key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723779119869L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAdministerDatabaseTriggerGrant>
		{
			public Builder(OraAdministerDatabaseTriggerGrant origin = null)
				: base(origin)
			{
			}
			public override int TypeId { get { return OraConstants.AdministerDatabaseTriggerGrant; } }
			
			/// <summary>
			/// The builder has no settable members, so a build from an origin is just a copy of it,
			/// and otherwise only the collected comments are passed on.
			/// </summary>
			protected override OraAdministerDatabaseTriggerGrant BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);

				// A missing member reported by OraEmit is rethrown as the builder's missing-member
				// exception.
				try { return OraEmit.Instance.AdministerDatabaseTriggerGrant(Comments); }
				catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
    }
}
#pragma warning restore 1591
