/*
 * Models an Oracle grant made of the keywords Analyze, Any and Dictionary as an immutable tree
 * node, with the hooks the AST framework uses to walk, copy, rebuild, serialize and build it.
 * Analyze and Any are SqlKeyword while Dictionary is an OraKeyword, and that split is kept in the
 * casts in Replace and in the serializer's reads. Public-facing constructors validate all three
 * members before assignment, while the filler constructor used by deserialization does not. Child
 * order Analyze, Any, Dictionary is fixed across GetSlot, Copy, Replace and the serializer, and
 * must stay aligned if a member is added.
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
	public class OraAnalyzeAnyDictionaryGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Analyze;
		public readonly SqlKeyword Any;
		public readonly OraKeyword Dictionary;
		public const string NodeName = "AnalyzeAnyDictionaryGrant";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key; it is the value that links serialized data to this node
		/// type.
		/// </summary>
		const long uniqueKey = 639276723779177340L;

		/// <summary>
		/// The conditional always yields analyze because MemberValidation throws rather than return
		/// false, so the chained constructor only sees three non-null members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAnalyzeAnyDictionaryGrant(SqlKeyword analyze, SqlKeyword any, OraKeyword dictionary) : this(MemberValidation(analyze, any, dictionary) ? analyze : null, any, dictionary, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword analyze, SqlKeyword any, OraKeyword dictionary)
		{
			// The nested conditional stops at the first null member in declaration order. With
			// analyze set and both any and dictionary null, the reported name is "Any", not
			// "Dictionary".
			var localVariable = analyze == null ? "Analyze" : any == null ? "Any" : dictionary == null ? "Dictionary" : null;
			if (localVariable != null)
			{
				throw new ArgumentNullException(localVariable, "OraAnalyzeAnyDictionaryGrant must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// __filler only distinguishes this overload from the validating one. No null check happens
		/// here, which lets Serializer.CreateObject construct the node directly from what it reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAnalyzeAnyDictionaryGrant(
			SqlKeyword analyze, 
			SqlKeyword any,
			OraKeyword dictionary,
			int __filler) : base(0)
		{
			Analyze = analyze;
			Any = any;
			Dictionary = dictionary;
		}

		/// <summary>
		/// Validating constructor that also carries the source location; the base call passes
		/// isError as false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAnalyzeAnyDictionaryGrant(SqlKeyword analyze, SqlKeyword any, OraKeyword dictionary, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(analyze, any, dictionary) ? analyze : null, any, dictionary) {}

		[ExcludeFromCodeCoverage]
		protected OraAnalyzeAnyDictionaryGrant(
			ref LocationInfo locationInfo,
			SqlKeyword analyze, 
			SqlKeyword any,
			OraKeyword dictionary) : base(ref locationInfo, false)
		{
			Analyze = analyze;
			Any = any;
			Dictionary = dictionary;
		}

		[ExcludeFromCodeCoverage]
		protected OraAnalyzeAnyDictionaryGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// Error node built from raw text, with all three members left null;
		/// NodeFactory.CreateErrorNode calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAnalyzeAnyDictionaryGrant(Sequence<PlainAtom> text) : base(text){}

		/// <summary>
		/// Error node at a location: isError is true and all three members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAnalyzeAnyDictionaryGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraAnalyzeAnyDictionaryGrant(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AnalyzeAnyDictionaryGrant;

		/// <summary>
		/// Position 0 is Analyze, 1 is Any and 2 is Dictionary. Index 3 or any other value throws,
		/// matching SlotCount of 3.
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
				case 2:
					return slot.Fill(Dictionary);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;


		/// <summary>
		/// The NodeFactory is created lazily on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraAnalyzeAnyDictionaryGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The new node is emitted with the same three child references and then passed with the
		/// optional token source to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAnalyzeAnyDictionaryGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraAnalyzeAnyDictionaryGrant newNode = OraEmit.Instance.CreateAnalyzeAnyDictionaryGrant(Analyze, Any, Dictionary);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Dictionary is applied as OraKeyword and the other two as SqlKeyword. A replacement must
		/// therefore keep those types or the emit call's parameter types will not match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateAnalyzeAnyDictionaryGrant(ctx.Apply<SqlKeyword>(Analyze), ctx.Apply<SqlKeyword>(Any), ctx.Apply<OraKeyword>(Dictionary));

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraAnalyzeAnyDictionaryGrant, Builder>
		{
			protected override OraAnalyzeAnyDictionaryGrant CreateErrorNode(ref LocationInfo location) => new OraAnalyzeAnyDictionaryGrant(ref location);
		
			protected override OraAnalyzeAnyDictionaryGrant CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) => new OraAnalyzeAnyDictionaryGrant(text);
			
			public override Builder CreateBuilder(OraAnalyzeAnyDictionaryGrant node) => new Builder(node);
		}

		/// <summary>
		/// MEF export as ISerializerDelegate lets composition pick this serializer up by contract.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAnalyzeAnyDictionaryGrant>
		{
			public override long Key => OraAnalyzeAnyDictionaryGrant.uniqueKey;
			protected override void WriteChildren(OraAnalyzeAnyDictionaryGrant node, SerializerContext ctx) 
			{
				ctx.Write(node.Analyze);
				ctx.Write(node.Any);
				ctx.Write(node.Dictionary);
			}
		
			/// <summary>
			/// Arguments are evaluated left to right, so the three Reads fill Analyze, Any and
			/// Dictionary in that order, mirroring WriteChildren. The third value is cast to
			/// OraKeyword, so the write order cannot change without breaking the read.
			/// </summary>
			protected override OraAnalyzeAnyDictionaryGrant CreateObject(SerializerContext ctx) => new OraAnalyzeAnyDictionaryGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAnalyzeAnyDictionaryGrant> 
		{
			public Builder(OraAnalyzeAnyDictionaryGrant origin = null) : base(origin) {}

			public override int TypeId => OraConstants.AnalyzeAnyDictionaryGrant;

			/// <summary>
			/// A builder seeded with a node copies it with CopyTrackerToken. Otherwise it emits a
			/// new node from the collected Comments.
			/// </summary>
			protected override OraAnalyzeAnyDictionaryGrant BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.AnalyzeAnyDictionaryGrant(Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}

	}
}
