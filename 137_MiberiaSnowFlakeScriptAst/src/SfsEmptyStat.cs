/*
 * Defines the syntax node for an empty statement, whose only child is its statement termination.
 * Nodes come from SfsEmit, the validating constructors or the nested Serializer, and are never
 * edited in place: Copy, Replace and the nested Builder each produce a new node. A Builder that
 * wraps an existing node builds through that node's Copy. Error nodes made by the NodeFactory
 * leave Termination unassigned.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using SnowFlake.Common.Script.Ast;
using System.Runtime.CompilerServices;

namespace Miberia.SnowFlake.Script.Ast
{
	public class SfsEmptyStat : SfsStat
	{
		public readonly SfsStatementTermination Termination;
		public const string NodeName = "EmptyStat";
		private static NodeFactory factory;
		private const long uniqueKey = 639276724058050069L;
		
		/// <summary>
		/// MemberValidation runs inside the constructor-chaining argument, so a null termination
		/// throws before any base constructor runs. The conditional never takes its default branch,
		/// because the check either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfsEmptyStat(SfsStatementTermination termination) : this(MemberValidation(termination) ? termination : default(SfsStatementTermination), 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfsStatementTermination termination)
		{
			var nullMember = termination == null? nameof(Termination) : null;
			if (nullMember != null) throw new ArgumentNullException(nullMember, "SfsEmptyStat must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The unused int parameter only tells this unvalidated overload apart from the validating
		/// one. The Serializer uses it when rebuilding a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfsEmptyStat(SfsStatementTermination termination, int __filler)
		  : base(0)
		{
			Termination = termination;
		}
		
		[ExcludeFromCodeCoverage]
		internal SfsEmptyStat(SfsStatementTermination termination, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(termination) ? termination : default(SfsStatementTermination))
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SfsEmptyStat(ref LocationInfo locationInfo, SfsStatementTermination termination)
		  : base(ref locationInfo, false)
		{
			Termination = termination;
		}
		
		[ExcludeFromCodeCoverage]
		protected SfsEmptyStat(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SfsEmptyStat(Sequence<PlainAtom> text)
		  : base(text)
		{
		}
		
		/// <summary>
		/// Builds an error node at the given location. Termination stays null because no
		/// constructor in this chain assigns it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfsEmptyStat(ref LocationInfo locationInfo)
		  : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SfsEmptyStat(PlainAtom node)
		  : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SfsConstants.EmptyStat;
			}
		}
		
		/// <summary>
		/// Exposes the single child by position, so any index other than 0 throws. SlotCount must
		/// stay equal to the number of cases here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Termination);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}
		
		/// <summary>
		/// Created on first access and cached in the static field for later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfsEmptyStat, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// A null termination means keep this node's own, so Copy cannot produce a node without
		/// one. For example, Copy() with no arguments yields a new node with the same Termination,
		/// recorded through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfsEmptyStat Copy(
		  SfsStatementTermination termination = default(SfsStatementTermination),
		  ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var result = SfsEmit.Instance.CreateEmptyStat(termination == null ? this.Termination : termination);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Rebuilds the node from whatever the replacer context maps the termination to, leaving
		/// this node unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfsEmit.Instance.CreateEmptyStat(ctx.Apply(this.Termination));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfsEmptyStat, Builder>
		{
			protected override SfsEmptyStat CreateErrorNode(ref LocationInfo location)
			{
			  return new SfsEmptyStat(ref location);
			}
			
			protected override SfsEmptyStat CreateErrorNode(Sequence<PlainAtom> text)
			{
			  return new SfsEmptyStat(text);
			}
			
			public override Builder CreateBuilder(SfsEmptyStat node)
			{
			  return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer :
		  CompoundSerializer<SfsEmptyStat>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren(
			  SfsEmptyStat node,
			  SerializerContext ctx)
			{
				ctx.Write(node.Termination);
			}
			
			/// <summary>
			/// Reads the child in the same order WriteChildren wrote it; changing one without the
			/// other breaks stored data.
			/// </summary>
			protected override SfsEmptyStat CreateObject(
			  SerializerContext ctx)
			{
				return new SfsEmptyStat((SfsStatementTermination)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfsEmptyStat>
		{
			private SfsStatementTermination termination;
			public Builder(SfsEmptyStat origin = null)
			  : base(origin)
			{
				if (origin != null)
				{
					termination = origin.Termination;
				}
			}

			public override int TypeId
			{
				get
				{
					return SfsConstants.EmptyStat;
				}
			}

			public SfsStatementTermination Termination
			{
				get
				{
					return termination;
				}
				// Null is refused only for a builder without an origin. With an origin, null is
				// accepted, and the Copy call in BuildImpl then keeps the origin's termination.
				set
				{
					if (this.Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "Termination value can't be null.");
					}
					termination = value;
					this.SetModified();
				}
			}
			/// <summary>
			/// With an origin, the node is copied so that copy tracking follows it. Otherwise an
			/// ArgumentNullException from SfsEmit is turned into the builder's missing-member
			/// exception.
			/// </summary>
			protected override SfsEmptyStat BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(termination, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return SfsEmit.Instance.EmptyStat(termination);
					}
					catch (ArgumentNullException ane)
					{
						throw this.GetMissingMemberException(ane);
					}
				}
			}
		}
	}
}
