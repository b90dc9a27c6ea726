/*
 * Models the FOR XML item of a T-SQL result-sets definition: an optional AS keyword from the base
 * class, followed by the FOR and XML keywords. Both keywords are required and fixed, so Copy, the
 * Builder and the base Copy can only change Aas. Replace, GetSlot and the serializer all walk the
 * children in the order Aas, For, Xml. Nodes are immutable, and every change produces a new node
 * through TSqlEmit.
 */
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlResultSetsDefinitionForXml : TSqlResultSetsDefinitionItem
	{

		public readonly SqlKeyword For;
		public const string NodeName = "ResultSetsDefinitionForXml";
		public readonly SqlKeyword Xml;
		private static NodeFactory factory;
		/// <summary>
		/// Value handed to the serialization layer through Serializer.Key to tag this node type.
		/// </summary>
		private const long uniqueKey = 639276723842300645L;
		
		/// <summary>
		/// Returns true or throws, which lets it run inside a constructor-chaining expression. For
		/// is checked before Xml, so ParamName is "For" if both are null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @for, SqlKeyword xml)
		{
			var paramName = @for == null ? "For" : xml == null ? "Xml" : null;
			if (paramName != null)
				throw new System.ArgumentNullException(paramName, "TSqlResultSetsDefinitionForXml must not contain null members.");
			return true;
		}
			
		/// <summary>
		/// The ternary always yields aas, because MemberValidation returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlResultSetsDefinitionForXml(Option<SqlKeyword> aas, SqlKeyword @for, SqlKeyword xml) : this(MemberValidation(@for, xml) ? aas : default, @for, xml, 0) { }

		/// <summary>
		/// Performs the same validation, and also records the source location through the
		/// location-aware base constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlResultSetsDefinitionForXml(Option<SqlKeyword> aas, SqlKeyword @for, SqlKeyword xml, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, xml) ? aas : default, @for, xml) { }

		/// <summary>
		/// Stores the members without null checks. The unused __filler argument only separates this
		/// signature from the internal three-argument constructor. Serializer.CreateObject uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionForXml(Option<SqlKeyword> aas, SqlKeyword @for, SqlKeyword xml, int __filler)
			: base(aas, 0)
		{
			this.For = @for;
			this.Xml = xml;

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionForXml(ref LocationInfo locationInfo, Option<SqlKeyword> aas, SqlKeyword @for, SqlKeyword xml)
			: base(ref locationInfo, aas)
		{
			
			this.For = @for;
			this.Xml = xml;
		}

		/// <summary>
		/// Error-node constructor; For, Xml and Aas stay at their defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionForXml(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}


		/// <summary>
		/// Builds an error node from raw text atoms; NodeFactory uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlResultSetsDefinitionForXml(Sequence<PlainAtom> text)
			: base(text)
		{

		}



		/// <summary>
		/// Location-only error node, which passes isError as true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlResultSetsDefinitionForXml(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		
		protected TSqlResultSetsDefinitionForXml(PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.ResultSetsDefinitionForXml;
			}
		}

		

		/// <summary>
		/// Maps each index to a child in source order: 0 is Aas, 1 is For and 2 is Xml. Any other
		/// index throws, so SlotCount must stay at 3.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		switch(index)
			{
				case 0:
					return this.Aas.Fill(ref slot);
				case 1:
					return slot.Fill(this.For);
				case 2:
					return slot.Fill(this.Xml);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Created on first access and cached in the static factory field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlResultSetsDefinitionForXml, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlResultSetsDefinitionForXml, Builder>
		{
			protected override TSqlResultSetsDefinitionForXml CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlResultSetsDefinitionForXml(ref location);
			}

			protected override TSqlResultSetsDefinitionForXml CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlResultSetsDefinitionForXml(text);
			}

			public override Builder CreateBuilder(TSqlResultSetsDefinitionForXml node)
			{
				return new Builder(node);
			}
		}


		/// <summary>
		/// Handles the base-class Copy. There are no other editable members to forward.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlResultSetsDefinitionItem CopyResultSetsDefinitionItem(bool? aas, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(aas, trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlResultSetsDefinitionForXml Copy(bool? aas = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// aas true gives an Option holding the AS keyword, false gives Option.Empty, and null
			// keeps this.Aas. For and Xml are always taken from this node.
			var newNode = TSqlEmit.Instance.CreateResultSetsDefinitionForXml(aas.HasValue ? aas.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Option.Empty : this.Aas, this.For, this.Xml);
			base.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each child and rebuilds the node through the emitter.
			return TSqlEmit.Instance.CreateResultSetsDefinitionForXml((ctx.Apply(this.Aas)), (ctx.Apply(this.For)), (ctx.Apply(this.Xml)));
		}

		/// <summary>
		/// The MEF Export attribute registers this serializer as an ISerializerDelegate for
		/// discovery.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlResultSetsDefinitionForXml>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the reads in CreateObject: Aas, then For, then Xml.
			/// </summary>
			protected override void WriteChildren(TSqlResultSetsDefinitionForXml node, SerializerContext ctx)
			{
				node.Aas.Serialize(ctx);
				ctx.Write(node.For);
				ctx.Write(node.Xml);
			}

			protected override TSqlResultSetsDefinitionForXml CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the first keyword read becomes For and
				// the second becomes Xml.
				return new TSqlResultSetsDefinitionForXml(Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Exposes only Aas, because For and Xml admit no other value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlResultSetsDefinitionForXml>
		{
			bool? aas;
				
			public Builder(TSqlResultSetsDefinitionForXml origin=null) : base(origin)
			{
				if (origin != null)
				{
					if(origin.Aas.HasValue)
					{
						// aas is set to true only when the origin has AS. Otherwise it stays null,
						// which Copy reads as keeping the origin's value.
						this.aas = origin.Aas.HasValue;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return TSqlConstants.ResultSetsDefinitionForXml;
				}
			}

			public bool? Aas
			{
				get{return this.aas;}
				set
				{
					this.aas = value;
					base.SetModified();
				}
			}
				

			protected override TSqlResultSetsDefinitionForXml BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, the node is copied, and For and Xml are taken from the
					// origin.
					return this.Origin.Copy(this.aas, this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter receives only aas and Comments.
					return TSqlEmit.Instance.ResultSetsDefinitionForXml(this.aas, Comments);
				}
				catch(System.ArgumentNullException argEx)
				{
					// Converts a null-member failure into the builder's missing-member exception.
					throw GetMissingMemberException(argEx);
				}
			}
		}

	}
}
