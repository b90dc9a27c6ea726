/*
 * Models an Oracle grant made of the keywords Analyze and Any as an immutable tree node, together
 * with the hooks the AST framework uses to traverse, copy, rewrite, serialize and build it.
 * Constructors taking both keywords run MemberValidation, so a null member throws before fields
 * are assigned. The serializer goes through the unvalidated filler constructor. The order Analyze
 * then Any is shared by GetSlot, Copy, Replace and the serializer, so all of them must change
 * together.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;


//Auto generated code
namespace Miberia.Ora.Sql.Ast
{
	public class OraAnalyzeAnyGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Analyze;
		public readonly SqlKeyword Any;
		public const string NodeName = "AnalyzeAnyGrant";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to bind serialized data to this node type.
		/// </summary>
		const long uniqueKey = 639276723779179573L;

		/// <summary>
		/// MemberValidation throws on a null member and otherwise returns true, so analyze is
		/// always what reaches the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAnalyzeAnyGrant(SqlKeyword analyze, SqlKeyword any) : this(MemberValidation(analyze, any) ? analyze : null, any, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword analyze, SqlKeyword any)
		{
			// Only the first null member is named. If analyze is null the name is "Analyze"
			// whatever any holds; if only any is null it is "Any".
			var localVariable = analyze == null ? "Analyze" : any == null ? "Any" : null;
			if (localVariable != null)
			{
				throw new ArgumentNullException(localVariable, "OraAnalyzeAnyGrant must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one. It performs no
		/// null check, so Serializer.CreateObject can build the node straight from the values it
		/// reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAnalyzeAnyGrant(
			SqlKeyword analyze, 
			SqlKeyword any,
			int __filler) : base(0)
		{
			Analyze = analyze;
			Any = any;
		}

		/// <summary>
		/// Validates both members, then stores the location via base(ref locationInfo, false),
		/// where false means not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAnalyzeAnyGrant(SqlKeyword analyze, SqlKeyword any, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(analyze, any) ? analyze : null, any) {}

		[ExcludeFromCodeCoverage]
		protected OraAnalyzeAnyGrant(
			ref LocationInfo locationInfo,
			SqlKeyword analyze, 
			SqlKeyword any) : base(ref locationInfo, false)
		{
			Analyze = analyze;
			Any = any;
		}

		[ExcludeFromCodeCoverage]
		protected OraAnalyzeAnyGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// Error node built from raw text; both members remain null. NodeFactory.CreateErrorNode
		/// uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAnalyzeAnyGrant(Sequence<PlainAtom> text) : base(text){}

		/// <summary>
		/// Error node at a location, passing isError as true, with both members null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAnalyzeAnyGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraAnalyzeAnyGrant(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AnalyzeAnyGrant;

		/// <summary>
		/// Index 0 yields Analyze and 1 yields Any. Any other index throws, consistent with
		/// SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) 
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Analyze);
				case 1:
					return slot.Fill(Any);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;


		/// <summary>
		/// The NodeFactory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraAnalyzeAnyGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Emits a node with the same Analyze and Any references and passes it with the optional
		/// token source to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAnalyzeAnyGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraAnalyzeAnyGrant newNode = OraEmit.Instance.CreateAnalyzeAnyGrant(Analyze, Any);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Each child goes through ctx.Apply as SqlKeyword, and the results feed a newly emitted
		/// node, leaving this one as it was.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateAnalyzeAnyGrant(ctx.Apply<SqlKeyword>(Analyze), ctx.Apply<SqlKeyword>(Any));

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraAnalyzeAnyGrant, Builder>
		{
			protected override OraAnalyzeAnyGrant CreateErrorNode(ref LocationInfo location) => new OraAnalyzeAnyGrant(ref location);
		
			protected override OraAnalyzeAnyGrant CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) => new OraAnalyzeAnyGrant(text);
			
			public override Builder CreateBuilder(OraAnalyzeAnyGrant node) => new Builder(node);
		}

		/// <summary>
		/// The MEF export under ISerializerDelegate makes this serializer discoverable through
		/// composition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAnalyzeAnyGrant>
		{
			public override long Key => OraAnalyzeAnyGrant.uniqueKey;
			protected override void WriteChildren(OraAnalyzeAnyGrant node, SerializerContext ctx) 
			{
				ctx.Write(node.Analyze);
				ctx.Write(node.Any);
			}
		
			/// <summary>
			/// Left-to-right argument evaluation makes the first Read become Analyze and the second
			/// Any, the same order WriteChildren used.
			/// </summary>
			protected override OraAnalyzeAnyGrant CreateObject(SerializerContext ctx) => new OraAnalyzeAnyGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAnalyzeAnyGrant> 
		{
			public Builder(OraAnalyzeAnyGrant origin = null) : base(origin) {}

			public override int TypeId => OraConstants.AnalyzeAnyGrant;

			/// <summary>
			/// With an origin node the builder returns its copy tagged with CopyTrackerToken.
			/// Otherwise it emits a fresh node carrying the collected Comments.
			/// </summary>
			protected override OraAnalyzeAnyGrant BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.AnalyzeAnyGrant(Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}

	}
}
