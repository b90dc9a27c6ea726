/*
 * Represents an Oracle encryption clause as an immutable syntax node with a required encryption
 * keyword and an optional enabled/disabled keyword. The internal constructors check the keyword
 * and then chain to protected constructors that only assign fields; the serializer and the error
 * paths call those protected constructors directly. GetSlot and SlotCount expose the children for
 * generic traversal. Copy and Replace produce changed nodes, and the nested Builder holds an
 * edited EnabledDisabled value that it turns into a new node.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraEncryptionClause : OraCompound, IOraOpaqueFormat
    {
		/// <summary>
		/// Required member. The internal constructors throw ArgumentNullException when it is null.
		/// It is slot 0 and is written first when serialized.
		/// </summary>
		public readonly OraKeyword Encryption;
		public readonly Option<SqlEnabledDisabledKeyword> EnabledDisabled;
		
		
		public const string NodeName = "EncryptionClause";

		/// <summary>
		/// Identifies this node type in serialized data; Serializer.Key returns it.
		/// </summary>
		private const long uniqueKey = 639276723778565557L;

		/// <summary>
		/// MemberValidation runs inside the constructor chain, so the null check happens before the
		/// field-assigning constructor. The ternary always yields encryption, because the method
		/// either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraEncryptionClause(OraKeyword encryption, Option<SqlEnabledDisabledKeyword> enabledDisabled)
			: this(MemberValidation(encryption) ? encryption : default, enabledDisabled, 0)  { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword encryption)
		{
			string errorName = null;
			if(encryption == null) errorName = "Encryption" ;
			
			if(null != errorName)
				throw new ArgumentNullException(errorName, "OraEncryptionClause must not contain null members.");
			return true;
		}


		
		/// <summary>
		/// The unused int parameter only tells this overload apart from the internal one. Callers
		/// that pass 0, such as the serializer, skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraEncryptionClause(OraKeyword encryption, Option<SqlEnabledDisabledKeyword> enabledDisabled, int __filler): base(0)
		{
			this.Encryption = encryption;
			this.EnabledDisabled = enabledDisabled;
        }
		
		[ExcludeFromCodeCoverage]
		internal OraEncryptionClause(OraKeyword encryption, Option<SqlEnabledDisabledKeyword> enabledDisabled, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(encryption) ? encryption : default, enabledDisabled) { }

		[ExcludeFromCodeCoverage]
		protected OraEncryptionClause(ref LocationInfo locationInfo, OraKeyword encryption, Option<SqlEnabledDisabledKeyword> enabledDisabled)
        	: base(ref locationInfo, false)
		{
			this.Encryption = encryption;
			this.EnabledDisabled = enabledDisabled;
		}
        
		[ExcludeFromCodeCoverage]
		protected OraEncryptionClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }
		
		/// <summary>
		/// Error-node constructor. NodeFactory calls this one and the LocationInfo-only one below,
		/// and both leave Encryption and EnabledDisabled unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraEncryptionClause(Sequence<PlainAtom> text)
			: base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal OraEncryptionClause(ref LocationInfo locationInfo)
        	: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected OraEncryptionClause(PlainAtom node) : base(node) { }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
        {
            get { return OraConstants.EncryptionClause; }
        }

		/// <summary>
		/// Slot 0 is Encryption and slot 1 is EnabledDisabled; any other index throws, so SlotCount
		/// must stay equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0:  return slot.Fill(this.Encryption);
			case 1:  return this.EnabledDisabled.Fill(ref slot);
				default  : throw new ArgumentException("Index out of bounds");
			}
        }
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
        {
            get { return 2;}
		}
		
		
		
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<OraEncryptionClause, OraEncryptionClause.Builder> Factory
		{
			get { return  factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps this node's EnabledDisabled, while any supplied Option, even an
		/// empty one, replaces it; Encryption is always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraEncryptionClause Copy(Option<SqlEnabledDisabledKeyword>? enabledDisabled = default(Option<SqlEnabledDisabledKeyword>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateEncryptionClause(this.Encryption, enabledDisabled.HasValue ? enabledDisabled.Value : this.EnabledDisabled);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateEncryptionClause(ctx.Apply(this.Encryption), ctx.Apply(this.EnabledDisabled));
		}
		
		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraEncryptionClause, OraEncryptionClause.Builder>
		{
			protected override OraEncryptionClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraEncryptionClause(ref location);
			}
			
			protected override OraEncryptionClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraEncryptionClause(text);
			}
			
			public override OraEncryptionClause.Builder CreateBuilder(OraEncryptionClause node)
			{
				return new OraEncryptionClause.Builder(node);
			}
			
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraEncryptionClause>
		{
			public override long Key {get{ return uniqueKey; }}

			/// <summary>
			/// Must match the read order in CreateObject: the Encryption keyword first, then the
			/// EnabledDisabled option.
			/// </summary>
			protected override void WriteChildren(OraEncryptionClause node, SerializerContext ctx)
			{
				ctx.Write(node.Encryption);
				node.EnabledDisabled.Serialize(ctx);
			}
			
			protected override OraEncryptionClause CreateObject(SerializerContext ctx)
			{
				return new OraEncryptionClause(
(OraKeyword) ctx.Read() /* Encryption */, 
Option<SqlEnabledDisabledKeyword>.Read(ctx) /* EnabledDisabled */,
0);
			}
		}
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraEncryptionClause>
	    {
			/// <summary>
			/// Seeded from the origin only when the origin's option has a value.
			/// </summary>
			SqlEnabledDisabledKeyword enabledDisabled;
			
			public Builder(OraEncryptionClause origin = null)
			: base(origin)
			{
				if (origin != null)
                {
					if ( origin.EnabledDisabled.HasValue ) this.enabledDisabled =  origin.EnabledDisabled.Value;
				}
			}
			
			public override int TypeId
			{
			    get { return OraConstants.EncryptionClause; }
			}
			
			public SqlEnabledDisabledKeyword EnabledDisabled
			{
                get{ return this.enabledDisabled; }
                set{ this.enabledDisabled = value; this.SetModified();}
            }
			
			/// <summary>
			/// With an origin, the field is always passed to Copy as a value, so Copy never falls
			/// back to the origin's EnabledDisabled; the constructor already copied that value in.
			/// Without an origin, an ArgumentNullException from the emitter is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override OraEncryptionClause BuildImpl()
			{
				if (null != this.Origin)
					return Origin.Copy(enabledDisabled, CopyTrackerToken);
				try { return OraEmit.Instance.EncryptionClause(
					enabledDisabled
					, Comments); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
        #endregion Builder

    }
}
