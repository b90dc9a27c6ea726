/*
 * Represents a DB2 CREATE DISTINCT TYPE start as an AST node. It reuses the base type-start node
 * for Create, StartOptions and Type and adds the Distinct keyword. Slots list the four children in
 * source order, with Distinct placed between StartOptions and Type, and the serializer writes them
 * in that order, handling the sequence through its own Serialize and Read. Copy, Replace and the
 * builder all produce new nodes through Db2Emit.Instance, and the builder holds the start options
 * either as a plain sequence or as a sequence builder it creates when first needed.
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
	// + CreateDistinctTypeStart + 
	//
	// NODE:
	// > [slot 00] Create (1)
	// > [slot 01] StartOptions (Sequence<SqlStartOption>(0..*))
	// > [slot 02] Distinct (1)
	// > [slot 03] Type (1)
	public class Db2CreateDistinctTypeStart : SqlCreateTypeStart
	{
		[AfterAttribute("StartOptions")]
		public readonly SqlKeyword Distinct;
		public new const string NodeName = "CreateDistinctTypeStart";
		static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740254736L;
		
		/// <summary>
		/// MemberValidation runs inside the chained call, so a null member throws before any base
		/// constructor work. An empty StartOptions sequence passes, because only null is rejected.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CreateDistinctTypeStart(
			SqlKeyword create,
			Sequence<SqlStartOption> startOptions,
			SqlKeyword distinct,
			SqlTypeOrDomainKeyword type)
			: this((MemberValidation(create, startOptions, distinct, type)) ? create : null, startOptions, distinct, type, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword create,
			Sequence<SqlStartOption> startOptions,
			SqlKeyword distinct,
			SqlTypeOrDomainKeyword type)
		{
			// The first null in slot order wins: with Create and Type both null, the exception
			// names Create.
			string missingMember =
				(create == null) ? "Create" :
				(startOptions == null) ? "StartOptions" :
				(distinct == null) ? "Distinct" :
				(type == null) ? "Type" :
				null;
			if (missingMember != null) throw new ArgumentNullException(missingMember, "Db2CreateDistinctTypeStart must not contain null members.");
			
			bool validationResult = true;
			return validationResult;
		}

		/// <summary>
		/// Skips validation. The base takes Create, StartOptions and Type while this class stores
		/// only Distinct, and the serializer reaches this overload by passing 0 as the last
		/// argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CreateDistinctTypeStart(
			SqlKeyword create,
			Sequence<SqlStartOption> startOptions,
			SqlKeyword distinct,
			SqlTypeOrDomainKeyword type,
			int __filler)
			: base(create, startOptions, type, 0)
		{
			// Every instance constructor reads InitToken, which the static constructor has already
			// set from Db2LanguageServices.
			var x1 = InitToken;
			Distinct = distinct;
		}
		
		[ExcludeFromCodeCoverage]
		internal Db2CreateDistinctTypeStart(
			SqlKeyword create,
			Sequence<SqlStartOption> startOptions,
			SqlKeyword distinct,
			SqlTypeOrDomainKeyword type,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(create, startOptions, distinct, type)) ? create : null, startOptions, distinct, type)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2CreateDistinctTypeStart(
			ref LocationInfo locationInfo,
			SqlKeyword create,
			Sequence<SqlStartOption> startOptions,
			SqlKeyword distinct,
			SqlTypeOrDomainKeyword type)
			: base(ref locationInfo, create, startOptions, type)
		{
			var x1 = InitToken;
			Distinct = distinct;
			
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2CreateDistinctTypeStart(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var x1 = InitToken;
			
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2CreateDistinctTypeStart(
			Sequence<PlainAtom> text)
			: base(text)
		{
			var x1 = InitToken;
			
		}

		/// <summary>
		/// Builds an error node at a location, with isError set to true; Distinct and the base
		/// children are not assigned here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CreateDistinctTypeStart(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var x1 = InitToken;
			
		}

		[ExcludeFromCodeCoverage]
		protected Db2CreateDistinctTypeStart(PlainAtom node)
			: base(node)
		{
			var x1 = InitToken;
			
		}

		/// <summary>
		/// Copies Db2LanguageServices.InitToken once, so that class is initialized before any node
		/// of this type is constructed.
		/// </summary>
		static Db2CreateDistinctTypeStart()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.CreateDistinctTypeStart;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Case 1 lets the sequence fill the slot itself, since it holds zero or more options
			// rather than a single child.
			switch (index)
			{
				case 0: return slot.Fill(Create);
				
				case 1: return StartOptions.Fill(ref slot);
				
				case 2: return slot.Fill(Distinct);
				
				case 3: return slot.Fill(Type);
				
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}
		
		[ExcludeFromCodeCoverage]
		new public static Factory<Db2CreateDistinctTypeStart, Builder> Factory
		{
			get
			{
				// Made on first access and kept in the static field.
				if (factory==null)
					factory = new NodeFactory();
				return factory;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public Db2CreateDistinctTypeStart Copy(
			Sequence<SqlStartOption> startOptions = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A non-null startOptions argument replaces the current options. Null keeps them, so
			// passing null cannot clear the list.
			var copy = Db2Emit.Instance.CreateCreateDistinctTypeStart(
				Create,
				startOptions ?? StartOptions,
				Distinct,
				Type);
            this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each child, including the whole options sequence, and emits
			// a new node from the results.
			return Db2Emit.Instance.CreateCreateDistinctTypeStart(
				ctx.Apply(Create),
				ctx.Apply(StartOptions),
				ctx.Apply(Distinct),
				ctx.Apply(Type));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory:Factory<Db2CreateDistinctTypeStart, Builder>
		{
			protected override Db2CreateDistinctTypeStart CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CreateDistinctTypeStart(ref location);
			}
			
			protected override Db2CreateDistinctTypeStart CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CreateDistinctTypeStart(text);
			}
			
			public override Builder CreateBuilder(Db2CreateDistinctTypeStart node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<Db2CreateDistinctTypeStart>
		{
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				get { return uniqueKey; }
			}

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Db2CreateDistinctTypeStart node, SerializerContext ctx)
			{
				// Write order must match CreateObject below: Create, then options, then Distinct,
				// then Type.
				ctx.Write(node.Create);
				node.StartOptions.Serialize(ctx);
				ctx.Write(node.Distinct);
				ctx.Write(node.Type);
			}

			[ExcludeFromCodeCoverage]
			protected override Db2CreateDistinctTypeStart CreateObject(SerializerContext ctx)
			{
				return new Db2CreateDistinctTypeStart(
					(SqlKeyword)ctx.Read(),
					Sequence<SqlStartOption>.Read(ctx),
					(SqlKeyword)ctx.Read(),
					(SqlTypeOrDomainKeyword)ctx.Read(), 0);
			}
		}

		// Builder: for Db2CreateDistinctTypeStart
		[ExcludeFromCodeCoverage]
		public class Builder:CompoundBuilder<Db2CreateDistinctTypeStart>
		{
			/// <summary>
			/// The builder keeps the options in two forms: startOptions as given, and a sequence
			/// builder created on demand from it.
			/// </summary>
			private Sequence<SqlStartOption> startOptions;
			private SequenceBuilder<SqlStartOption> startOptionsBuilder;
			
			public Builder(Db2CreateDistinctTypeStart origin=null)
				: base(origin)
			{
				if (origin!=null)
				{
					startOptions = origin.StartOptions;
				}
			}
			
			[ExcludeFromCodeCoverage]
			public override int TypeId
			{
				get { return Db2Constants.CreateDistinctTypeStart; }
			}
			
			public SequenceBuilder<SqlStartOption> StartOptionsBuilder
			{
				get
				{
					// The sequence builder is seeded from the current startOptions on first use,
					// so edits made through it start from the origin's options.
					if (startOptionsBuilder == null) startOptionsBuilder = CreateSequenceBuilder(startOptions);
					return startOptionsBuilder;
				}
			}
			
			[ExcludeFromCodeCoverage]
			public Sequence<SqlStartOption> StartOptions
			{
				get {
					return startOptions; }
				// Setting a new sequence drops any sequence builder, so earlier edits made through
				// StartOptionsBuilder are discarded in favour of this value.
				set { startOptions = value; SetModified(); startOptionsBuilder = null; }
			}

			[ExcludeFromCodeCoverage]
			protected override Db2CreateDistinctTypeStart BuildImpl()
			{
				// The options come from the sequence builder when one exists, and otherwise from
				// the plain field. An origin is copied with them; otherwise the emitter builds a
				// node from them and the comments, and an ArgumentNullException is rethrown as the
				// builder's missing-member exception.
				if (Origin != null)
				{
					return Origin.Copy(
						(startOptionsBuilder?.Build() ?? startOptions),
						CopyTrackerToken);
				}
				else
				{
					try
					{
						return Db2Emit.Instance.CreateDistinctTypeStart(
							(startOptionsBuilder?.Build() ?? startOptions),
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
