/*
 * Extends the base procedure grant, which holds Alter and Procedure, with an Any keyword placed
 * after Alter, giving a three-keyword node. Constructors validate all three keywords, pass Alter
 * and Procedure to the base constructor and store Any here. Slot order, Copy, Replace and
 * serialization all interleave the inherited and own members as Alter, Any, Procedure. The node
 * reports OraLanguageServices as its language services, and a static constructor reads that
 * class's InitToken when this type is initialized.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Alter and Procedure are inherited and only Any is declared here. The After attribute ties
	/// Any's position to follow Alter.
	/// </summary>
	public class OraAlterAnyProcedureGrant : SqlAlterProcedureGrant
	{
		/* start AfterAttribute: Alter; */
		[Compound.After("Alter")]
		public readonly SqlKeyword Any;
		/* finish AfterAttribute: Alter; */
		public const string NodeName = "AlterAnyProcedureGrant";

		#region OraAlterAnyProcedureGrant () ** Errors
		/// <summary>
		/// MemberValidation runs in the chaining expression, so a null among the three keywords
		/// throws before the base constructor sees any value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterAnyProcedureGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword procedure) // Validation for parameters
            : this((MemberValidation(alter, any, procedure) ? alter : null), any, procedure, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword procedure)
		{
			// Reports the first null in the order Alter, Any, Procedure. For example, alter null
			// and procedure null gives "Alter".
			var paramName = alter == null ? "Alter" 
			               : any == null ? "Any" 
			               : procedure == null ? "Procedure" 
			               : null;
			if(paramName != null)
				throw new ArgumentNullException(paramName, "OraAlterAnyProcedureGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Hands alter and procedure to the base filler constructor and keeps only any in this
		/// class. No check is made for null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterAnyProcedureGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword procedure, int __filler) : base(alter, procedure, 0) // No validation for fillers (NIL)
		{
			
			this.Any = any;

		}

		[ExcludeFromCodeCoverage]
		internal OraAlterAnyProcedureGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword procedure, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(alter, any, procedure) ? alter : null, any, procedure)
		{
		}

		/// <summary>
		/// Forwards the location, alter and procedure to the base class and sets Any afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterAnyProcedureGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword procedure)
			: base(ref locationInfo, alter, procedure)
		{
			this.Any = any;

		}

		[ExcludeFromCodeCoverage]
        protected OraAlterAnyProcedureGrant(ref LocationInfo locationInfo, bool isError) // Empty error node
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterAnyProcedureGrant(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes true as the error flag, so the result is an error node carrying only a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterAnyProcedureGrant(ref LocationInfo locationInfo) // Genuine error node
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterAnyProcedureGrant(PlainAtom node) // Mono-member expression
			: base(node)
		{
		}
		#endregion

		#region int AstType ** AST identifier
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.AlterAnyProcedureGrant; } }
		#endregion

		#region GetSlot(index, Slot) ** Members recognition
		/// <summary>
		/// Interleaves inherited and own members: 0 is the base Alter, 1 is this class's Any and 2
		/// is the base Procedure. SlotCount returns 3 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Alter);
				case 1: return slot.Fill(this.Any);
				case 2: return slot.Fill(this.Procedure);
			}
			// Thrown for any index other than 0, 1 or 2.
			throw new ArgumentException("Index out of bounds");
		}
		#endregion

		#region int SlotCount ** Members count
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		#endregion

		#region Factory
		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterAnyProcedureGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterAnyProcedureGrant, Builder>
		{
			protected override OraAlterAnyProcedureGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterAnyProcedureGrant(ref location);
			}
			protected override OraAlterAnyProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterAnyProcedureGrant(text);
			}
			public override Builder CreateBuilder(OraAlterAnyProcedureGrant node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Data (Copy and Serialization)
		/// <summary>
		/// Emits a new node from Alter, Any and Procedure and records it through TrackCopy with the
		/// optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAlterAnyProcedureGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = OraEmit.Instance.CreateAlterAnyProcedureGrant(Alter, Any, Procedure);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <summary>
		/// Runs ctx.Apply over each of the three keywords in slot order and emits a new node from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateAlterAnyProcedureGrant(ctx.Apply(this.Alter), ctx.Apply(this.Any), ctx.Apply(this.Procedure));
		}

		/// <summary>
		/// Exposed as the serializer Key to mark data as belonging to this node type.
		/// </summary>
		private const long uniqueKey = 639276723779129606;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterAnyProcedureGrant>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order Alter, Any, Procedure must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(OraAlterAnyProcedureGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Any);
				ctx.Write(node.Procedure);
			}

			protected override OraAlterAnyProcedureGrant CreateObject(SerializerContext ctx)
			{
				// Left-to-right argument evaluation hands the reads to alter, any and procedure in
				// written order. The filler constructor skips validation.
				return new OraAlterAnyProcedureGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterAnyProcedureGrant>
		{
			public Builder(OraAlterAnyProcedureGrant origin = null)
				: base(origin)
			{
			}

		public override int TypeId { get { return OraConstants.AlterAnyProcedureGrant; } }
			/// <summary>
			/// With an Origin set, a copy is returned. Otherwise a node is emitted from Comments,
			/// and a null-argument failure becomes the builder's missing-member exception.
			/// </summary>
			protected override OraAlterAnyProcedureGrant BuildImpl()
			{
				if(this.Origin != null)	
					return Origin.Copy(CopyTrackerToken);

				try
				{
				return OraEmit.Instance.AlterAnyProcedureGrant(Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
		#endregion

		#region LanguageServices
		/// <summary>
		/// Overrides the inherited services so this node reports the Ora language services
		/// instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
		static readonly Nil InitToken;
		#endregion

		/// <summary>
		/// Reading OraLanguageServices.InitToken here means OraLanguageServices is initialized no
		/// later than this type.
		/// </summary>
		static OraAlterAnyProcedureGrant()
		{
			InitToken = OraLanguageServices.InitToken;
		}
	}
}
