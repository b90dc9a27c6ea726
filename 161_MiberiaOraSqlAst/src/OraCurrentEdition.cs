/*
 * Defines a syntax-tree node that pairs a Current keyword with the Edition keyword held by its
 * base OraEvaluationEditionOption. The internal constructors check both members for null and then
 * pass to protected constructors that do no checking. The protected constructors are also used by
 * the serializer and by the error-node paths. Slots, serialization, Copy and Replace all handle
 * the two children in the same order, Current then Edition. Copies and builder output are produced
 * through OraEmit.Instance rather than by calling constructors directly.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
namespace Miberia.Ora.Sql.Ast
{
	public class OraCurrentEdition : OraEvaluationEditionOption
	{
		[Compound.First]
		public readonly SqlKeyword Current;
		
		public const string NodeName = "CurrentEdition";
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		
		#region Constructors
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCurrentEdition(  SqlKeyword current,  OraKeyword edition)
			: this( MemberValidation(current, edition)?current:null
				,edition
				, 0)
		{
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(  SqlKeyword current,  OraKeyword edition)
		{
			// Current is checked first, so when both members are null the exception names
			// "Current".
			string name =
					current==null?"Current":
					edition==null?"Edition":null;
			if(name!=null)
			{
				throw new ArgumentNullException(name, "OraCurrentEdition must not contain null members.");
			}
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCurrentEdition(  SqlKeyword current,  OraKeyword edition, int __filler) : base(edition, 0)
		{
			Current = current;

		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCurrentEdition(  SqlKeyword current,  OraKeyword edition,  ref LocationInfo locationInfo)
			: this( ref locationInfo, MemberValidation(current, edition)?current:null
				,edition
		){
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCurrentEdition(  ref LocationInfo locationInfo,  SqlKeyword current,  OraKeyword edition)
				: base(ref locationInfo, edition)
		{
			Current = current;

		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCurrentEdition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// For internal use only
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCurrentEdition(Sequence<PlainAtom> text) : base(text) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCurrentEdition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCurrentEdition(PlainAtom node) : base(node) {}
		#endregion
	
		#region Meta Data
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CurrentEdition; } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Current and index 1 is Edition, which matches SlotCount and the
			// Serializer's write order. Any other index throws ArgumentException.
			switch(index)
			{
				case 0:
					return slot.Fill(Current);
				case 1:
					return slot.Fill(Edition);
				default: 
					throw new ArgumentException("Index out of bounds");
			}

		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion


		#region Factory
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraCurrentEdition, OraCurrentEdition.Builder> Factory
		{
			get { return factory??(factory = new NodeFactory()); }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCurrentEdition, OraCurrentEdition.Builder>
		{
			protected override OraCurrentEdition CreateErrorNode(ref LocationInfo location)
			{
				// Both CreateErrorNode overloads map to the error constructors, one from a
				// location and one from raw text atoms.
				return new OraCurrentEdition(ref location);
			}
			protected override OraCurrentEdition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCurrentEdition(text);
			}

			public override Builder CreateBuilder(OraCurrentEdition node)
			{
				return new Builder(node);
			}
		}
		#endregion
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override OraEvaluationEditionOption CopyEvaluationEditionOption ( ICopyTrackerTokenSource trackerTokenSource )
		{
			// Routes a copy requested through the base type to the typed Copy below.
			return Copy ( trackerTokenSource ) ;
		}
		#region Copy
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraCurrentEdition Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Rebuilds the node through OraEmit from the current Current and Edition. It then
			// passes the result and the token source, which may be null, to TrackCopy.
			OraCurrentEdition result = OraEmit.Instance.CreateCurrentEdition(
					Current,
					Edition);
			
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is run through ctx.Apply before the node is rebuilt, so replacements
			// inside either keyword show up in the new node.
			return OraEmit.Instance.CreateCurrentEdition(
					ctx.Apply(Current),
					ctx.Apply(Edition));
		}

		#endregion
		#region Serialization

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCurrentEdition>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraCurrentEdition node, SerializerContext ctx)
			{
				ctx.Write(node.Current);
				ctx.Write(node.Edition);
			}
			
			protected override OraCurrentEdition CreateObject(SerializerContext ctx)
			{
				// Reads the children in the same order WriteChildren wrote them. It uses the
				// unchecked filler constructor, so no null check runs on deserialized members.
				return new OraCurrentEdition(
					(SqlKeyword)ctx.Read(),
				(OraKeyword)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723780004165;

		#endregion
		#region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCurrentEdition>
		{
			/// <summary>
			/// Select the out-most constructor with all the parameters.
			/// </summary>
			/// <param name="origin">Default null to start a new Node. Non-null will help make a copy of that node.</param>
			public Builder(OraCurrentEdition origin = null)
				: base(origin)
			{
			}

			public override int TypeId { get { return OraConstants.CurrentEdition; } }

				protected override OraCurrentEdition BuildImpl()
				{
					// With an Origin set, the builder returns a copy of it. Otherwise it calls
					// OraEmit.Instance.CurrentEdition with only Comments, and any
					// ArgumentNullException is rethrown as the exception from
					// GetMissingMemberException.
					if(Origin != null)
					{
						return Origin.Copy(CopyTrackerToken);
					}
					try
					{
						return OraEmit.Instance.CurrentEdition(
							Comments);
					}
					catch(ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}

		}

		#endregion
	}
}
