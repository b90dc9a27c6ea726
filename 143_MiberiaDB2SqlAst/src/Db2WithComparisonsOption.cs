/*
 * Represents the DB2 WITH COMPARISONS option as an immutable AST node with two keyword children:
 * With as an SQL keyword and COMPARISONS as a DB2 keyword. Validating constructors reject null
 * children, while the serializer and error paths use unchecked ones. GetSlot exposes the children
 * in source order. Copy and Replace rebuild through Db2Emit.Instance, and the nested serializer
 * writes and reads the children in that fixed order.
 */
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	// DEFINITION:
	// + WithComparisonsOption + 
	//
	// NODE:
	// > [slot 00] With (1)
	// > [slot 01] COMPARISONS (1)
	public class Db2WithComparisonsOption : SqlCreateTypeBaseOption
	{
		public readonly SqlKeyword With;
		public readonly Db2Keyword COMPARISONS;
		public new const string NodeName = "WithComparisonsOption";
		static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740256250L;
		
		[ExcludeFromCodeCoverage]
		internal Db2WithComparisonsOption(
			SqlKeyword @with,
			Db2Keyword cOMPARISONS)
			: this((MemberValidation(@with, cOMPARISONS)) ? @with : null, cOMPARISONS, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword @with,
			Db2Keyword cOMPARISONS)
		{
			// Reports only the first null child: with both children null, the exception names
			// With.
			string missingMember =
				(@with == null) ? "With" :
				(cOMPARISONS == null) ? "COMPARISONS" :
				null;
			if (missingMember != null) throw new ArgumentNullException(missingMember, "Db2WithComparisonsOption must not contain null members.");
			
			bool validationResult = true;
			return validationResult;
		}

		/// <summary>
		/// Unchecked path used by CreateObject; the trailing int does nothing but select this
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2WithComparisonsOption(
			SqlKeyword @with,
			Db2Keyword cOMPARISONS,
			int __filler)
			: base(0)
		{
			// Every instance constructor reads InitToken, which the static constructor below sets.
			var x1 = InitToken;
			With = @with;
			COMPARISONS = cOMPARISONS;
		}
		
		[ExcludeFromCodeCoverage]
		internal Db2WithComparisonsOption(
			SqlKeyword @with,
			Db2Keyword cOMPARISONS,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(@with, cOMPARISONS)) ? @with : null, cOMPARISONS)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2WithComparisonsOption(
			ref LocationInfo locationInfo,
			SqlKeyword @with,
			Db2Keyword cOMPARISONS)
			: base(ref locationInfo, false)
		{
			var x1 = InitToken;
			With = @with;
			COMPARISONS = cOMPARISONS;
			
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2WithComparisonsOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var x1 = InitToken;
			
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2WithComparisonsOption(
			Sequence<PlainAtom> text)
			: base(text)
		{
			var x1 = InitToken;
			
		}

		/// <summary>
		/// Builds an error node at a location: isError goes to the base as true, and neither
		/// keyword is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2WithComparisonsOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var x1 = InitToken;
			
		}

		[ExcludeFromCodeCoverage]
		protected Db2WithComparisonsOption(PlainAtom node)
			: base(node)
		{
			var x1 = InitToken;
			
		}

		/// <summary>
		/// Runs once before the first node of this type is made, reading
		/// Db2LanguageServices.InitToken and so initializing that class first.
		/// </summary>
		static Db2WithComparisonsOption()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.WithComparisonsOption;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only 0 and 1 are valid, matching SlotCount; any other index, negatives included,
			// throws ArgumentException.
			if (index == 0) return slot.Fill(With); else
			if (index == 1) return slot.Fill(COMPARISONS);
			else throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		
		[ExcludeFromCodeCoverage]
		new public static Factory<Db2WithComparisonsOption, Builder> Factory
		{
			get
			{
				// Made on first access and cached in the static field.
				if (factory==null)
					factory = new NodeFactory();
				return factory;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public Db2WithComparisonsOption Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Children are passed to the emitter as they are, then TrackCopy links this node to
			// the copy using the optional token source.
			var copy = Db2Emit.Instance.CreateWithComparisonsOption(
				With,
				COMPARISONS);
            this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each keyword passes through the replacer before the emitter builds the new node;
			// this node's readonly fields stay unchanged.
			return Db2Emit.Instance.CreateWithComparisonsOption(
				ctx.Apply(With),
				ctx.Apply(COMPARISONS));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory:Factory<Db2WithComparisonsOption, Builder>
		{
			protected override Db2WithComparisonsOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2WithComparisonsOption(ref location);
			}
			
			protected override Db2WithComparisonsOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2WithComparisonsOption(text);
			}
			
			public override Builder CreateBuilder(Db2WithComparisonsOption node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute publishes this serializer as an ISerializerDelegate, and Key
		/// ties serialized data to this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<Db2WithComparisonsOption>
		{
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				get { return uniqueKey; }
			}

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Db2WithComparisonsOption node, SerializerContext ctx)
			{
				// With is written before COMPARISONS, the same order in which CreateObject reads
				// them back.
				ctx.Write(node.With);
				ctx.Write(node.COMPARISONS);
			}

			[ExcludeFromCodeCoverage]
			protected override Db2WithComparisonsOption CreateObject(SerializerContext ctx)
			{
				return new Db2WithComparisonsOption(
					(SqlKeyword)ctx.Read(),
					(Db2Keyword)ctx.Read(), 0);
			}
		}

		// Builder: for Db2WithComparisonsOption
		[ExcludeFromCodeCoverage]
		public class Builder:CompoundBuilder<Db2WithComparisonsOption>
		{
			
			public Builder(Db2WithComparisonsOption origin=null)
				: base(origin)
			{
			}
			
			[ExcludeFromCodeCoverage]
			public override int TypeId
			{
				get { return Db2Constants.WithComparisonsOption; }
			}
			
			[ExcludeFromCodeCoverage]
			protected override Db2WithComparisonsOption BuildImpl()
			{
				// An origin is copied using the tracker token. Without one, the emitter is given
				// only Comments, and an ArgumentNullException is rethrown as the builder's
				// missing-member exception.
				if (Origin != null)
				{
					return Origin.Copy(
						CopyTrackerToken);
				}
				else
				{
					try
					{
						return Db2Emit.Instance.WithComparisonsOption(
							Comments);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
