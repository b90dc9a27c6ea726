/*
 * Defines a within/across variant node with a single required ancestor member. The node has one
 * slot and serializes that one child. Its Copy forwards edits to the ancestor's own Copy and wraps
 * the result in a new node. Public constructors reject a null ancestor, while protected overloads
 * store it unchecked for the serializer and for error nodes. The nested Builder seeds its single
 * member from an origin node and always emits a fresh node when built.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Node factory and serializer
	/// </summary>
	public class OraLeadLagClauseAcross : OraLeadLagClauseWithinAcross
	{
		#region Private Fields
		
		private static NodeFactory factory;
		/// <summary>
		/// Constant returned by Serializer.Key; nothing else in this class reads it.
		/// </summary>
		private const long uniqueKey = 639276723780054107L;

		#endregion

		#region AST Members

		public const string NodeName = "LeadLagClauseAcross";
		/// <summary>
		/// The only member; the public constructors require it to be non-null.
		/// </summary>
		public readonly OraAcrossAncestor AcrossAncestor;

		#endregion
		
		#region Constructors

		// Complete constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLeadLagClauseAcross(OraAcrossAncestor acrossAncestor)
			: this ( MemberValidation(acrossAncestor) ? acrossAncestor : null, 0) 
		{
		}

		/// <summary>
		/// Called inside the constructor initializers, so a null ancestor throws
		/// ArgumentNullException naming AcrossAncestor before the base constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraAcrossAncestor acrossAncestor)
		{	
			string failedNull = (acrossAncestor == null) ? nameof(AcrossAncestor) :
									null;
		
			if (failedNull != null)
			{
				throw new ArgumentNullException(failedNull, $"{nameof(OraLeadLagClauseAcross)} must not contain null members.");
			}
			
			return true;
		}
		
		// Complete constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLeadLagClauseAcross(OraAcrossAncestor acrossAncestor, int __filler) : base(0)
		{
			// The unused int only gives this overload a different signature from the validating
			// one; the value is stored unchecked.
			AcrossAncestor = acrossAncestor;
		}
		
		// Complete constructor with location
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLeadLagClauseAcross(OraAcrossAncestor acrossAncestor, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(acrossAncestor) ? acrossAncestor : null)
		{
		}

		/// <summary>
		/// Target of the validating location constructor; it passes false as the base error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLeadLagClauseAcross(ref LocationInfo locationInfo, OraAcrossAncestor acrossAncestor) : base(ref locationInfo, false)
		{
			AcrossAncestor = acrossAncestor;
		}
		
		/// <summary>
		/// Leaves AcrossAncestor at null and lets derived types choose the error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLeadLagClauseAcross(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		// For error nodes
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLeadLagClauseAcross(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		// For error nodes
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLeadLagClauseAcross(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		/// <summary>
		/// Builds from a single PlainAtom, with AcrossAncestor left null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLeadLagClauseAcross(PlainAtom node) : base(node)
		{
		}

		#endregion
		
		#region Accessor implementations
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.LeadLagClauseAcross;
			}
		}
		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(AcrossAncestor);
			}
			else
			{
				throw new ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}
		
		#endregion
		
		#region Factories
		
		/// <summary>
		/// Created on first access and kept in the static field for later calls.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraLeadLagClauseAcross, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// The parameters belong to the ancestor node and are forwarded to AcrossAncestor.Copy with
		/// the same tracker source. The result is wrapped in a new node, which TrackCopy records
		/// too, so both the inner and the outer copy are tracked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraLeadLagClauseAcross Copy(SqlName levelRef = null, Option<OraPositionFrom>? positionFrom = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateLeadLagClauseAcross(
				AcrossAncestor.Copy(levelRef, positionFrom, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Runs the ancestor through the context and wraps whatever comes back in a new node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLeadLagClauseAcross(
				ctx.Apply(AcrossAncestor));
		}

		/// <summary>
		/// The location-based error node goes through the constructor that passes true as the base
		/// error flag; CreateBuilder seeds a Builder with the given node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLeadLagClauseAcross, Builder>
		{
			protected override OraLeadLagClauseAcross CreateErrorNode(ref LocationInfo location)
			{
				return new OraLeadLagClauseAcross(ref location);
			}

			protected override OraLeadLagClauseAcross CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLeadLagClauseAcross(text);
			}
			
			public override Builder CreateBuilder(OraLeadLagClauseAcross node)
			{
				return new Builder(node);
			}
		}
		
		[ExportAttribute(typeof(ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraLeadLagClauseAcross>
		{
			public override long Key 
			{ 
				get
				{
					return uniqueKey;
				} 
			}
			
			/// <summary>
			/// The single child is written here and read back first in CreateObject; the two must
			/// stay in step.
			/// </summary>
			protected override void WriteChildren(OraLeadLagClauseAcross node, SerializerContext ctx)
			{
				ctx.Write(node.AcrossAncestor);
			}
			
			protected override OraLeadLagClauseAcross CreateObject(SerializerContext ctx)
			{
				// Goes through the unchecked overload, so a null ancestor read back is stored
				// without an exception.
				return new OraLeadLagClauseAcross((OraAcrossAncestor)ctx.Read(), 0);
			}
		}
		
		#endregion
		
		#region AST Builder

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLeadLagClauseAcross>
		{
			//Complete initialization
			public Builder(OraLeadLagClauseAcross origin = null) : base(origin)
			{
				// The origin only seeds the member value; BuildImpl below never reads Origin.
				if (origin != null)
				{
					acrossAncestor.Value = origin.AcrossAncestor;
				}
			} 
			
			public override int TypeId 
			{ 
				get
				{
					return OraConstants.LeadLagClauseAcross;
				}
			}
			
			private Member<OraAcrossAncestor> acrossAncestor;
			public OraAcrossAncestor AcrossAncestor
			{
				get
				{
					return acrossAncestor.Value;
				}
				set
				{
					// The throw expression rejects null before SetValue runs.
					acrossAncestor.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(AcrossAncestor)} value can't be null."), this);
				}
			}
			
			public TBuilder GetAcrossAncestorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAcrossAncestor where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref acrossAncestor);
			}

			public void SetAcrossAncestorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAcrossAncestor
			{
				acrossAncestor.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraAcrossAncestor> GetAcrossAncestorSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.acrossAncestor);

			/// <summary>
			/// This builds through OraEmit even when an origin was given, so the origin's value
			/// reaches the result only through the seeded member.
			/// </summary>
			protected override OraLeadLagClauseAcross BuildImpl()
			{
				try
				{
					return OraEmit.Instance.LeadLagClauseAcross(acrossAncestor.GetValue());
				}
				catch (ArgumentNullException e)
				{
					// A missing ancestor surfaces as ArgumentNullException and is rethrown as the
					// builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		
		#endregion
	}
}
