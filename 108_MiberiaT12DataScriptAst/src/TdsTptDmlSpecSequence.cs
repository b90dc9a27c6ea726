/*
 * Models a syntax-tree node whose only child is a comma-separated sequence of
 * TdsTptDmlSpecification items, held in Statements. The internal constructors reject a null
 * sequence; the protected int-filler constructor skips that check and is what deserialization
 * uses. Copy, Replace and the Builder each create new nodes through TdsEmit.Instance, because
 * Statements is readonly. The Serializer writes and reads just that one sequence.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	[ExcludeFromCodeCoverage]
	public class TdsTptDmlSpecSequence : TdsCompound
	{
		/// <summary>
		/// The only child, exposed as slot 0; the validating constructors require it to be
		/// non-null.
		/// </summary>
		public readonly Sequence<TdsTptDmlSpecification, TdsComma> Statements;
		public const string NodeName = "TptDmlSpecSequence";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739187117;
		/// <summary>
		/// Validation runs inside the chained argument list, so a null sequence throws
		/// ArgumentNullException before any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDmlSpecSequence(Sequence<TdsTptDmlSpecification, TdsComma> statements)
			: this(MemberValidation(statements) ? statements : null, 0)
		{
		}
		/// <summary>
		/// Returns true only so it can sit inside a constructor initializer's conditional; a null
		/// sequence throws, naming Statements.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<TdsTptDmlSpecification, TdsComma> statements)
		{
			string argName = ((statements == null) ? "Statements" : null);
			if (argName != null)
			{
				throw new ArgumentNullException(argName, "TdsTptDmlSpecSequence must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Stores the sequence with no null check; the int only picks this overload, and the
		/// Serializer relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlSpecSequence(Sequence<TdsTptDmlSpecification, TdsComma> statements, int __filler)
				: base(0)
		{
			Statements = statements;
		}
		[ExcludeFromCodeCoverage]
		internal TdsTptDmlSpecSequence(Sequence<TdsTptDmlSpecification, TdsComma> statements, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(statements) ? statements : null)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlSpecSequence(ref LocationInfo locationInfo, Sequence<TdsTptDmlSpecification, TdsComma> statements)
				: base(ref locationInfo, isError: false)
		{
			Statements = statements;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlSpecSequence(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlSpecSequence(Sequence<PlainAtom> text)
				: base(text)
		{
		}
		/// <summary>
		/// Error node with no Statements assigned, so the field stays null; NodeFactory creates
		/// these.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlSpecSequence(ref LocationInfo locationInfo)
				: base(ref locationInfo, isError: true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlSpecSequence(PlainAtom node)
				: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TptDmlSpecSequence;
		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1. The sequence fills the slot itself; any
		/// other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return Statements.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDmlSpecSequence, Builder> Factory => factory ?? (factory = new NodeFactory());
		/// <summary>
		/// A null argument means keep this node's Statements, through the ?? fallback. TrackCopy
		/// then links the new node to the optional tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptDmlSpecSequence Copy(Sequence<TdsTptDmlSpecification, TdsComma> statements = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptDmlSpecSequence tdsTptDmlSpecSequence = TdsEmit.Instance.CreateTptDmlSpecSequence(statements ?? Statements);
			TrackCopy(tdsTptDmlSpecSequence, trackerTokenSource);
			return tdsTptDmlSpecSequence;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes the sequence through the replacer context and builds a new node from the
			// result.
			return TdsEmit.Instance.CreateTptDmlSpecSequence(ctx.Apply(Statements));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDmlSpecSequence, Builder>
		{
			protected override TdsTptDmlSpecSequence CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDmlSpecSequence(ref location);
			}
			protected override TdsTptDmlSpecSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDmlSpecSequence(text);
			}
			public override Builder CreateBuilder(TdsTptDmlSpecSequence node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptDmlSpecSequence>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdsTptDmlSpecSequence node, SerializerContext ctx)
			{
				node.Statements.Serialize(ctx);
			}
			/// <summary>
			/// Reads with the unchecked filler constructor, so a null sequence from the stream is
			/// not rejected here.
			/// </summary>
			protected override TdsTptDmlSpecSequence CreateObject(SerializerContext ctx)
			{
				return new TdsTptDmlSpecSequence(Sequence<TdsTptDmlSpecification, TdsComma>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptDmlSpecSequence>
		{
			private Sequence<TdsTptDmlSpecification, TdsComma> statements;
			private SequenceBuilder<TdsTptDmlSpecification, TdsComma> statementsBuilder;
			/// <summary>
			/// With an origin, the builder starts from the origin's sequence, so an unchanged build
			/// copies it.
			/// </summary>
			public Builder(TdsTptDmlSpecSequence origin = null)
					: base(origin)
			{
				if (origin != null)
				{
					statements = origin.Statements;
				}
			}
			public override int TypeId => TdsConstants.TptDmlSpecSequence;
			/// <summary>
			/// Created lazily from the current sequence; once it exists, BuildImpl uses its Build
			/// result first.
			/// </summary>
			public SequenceBuilder<TdsTptDmlSpecification, TdsComma> StatementsBuilder => statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements));
			public Sequence<TdsTptDmlSpecification, TdsComma> Statements
			{
				get
				{
					return statements;
				}
				// Unlike the other builders shown, this setter accepts null even without an
				// origin; the null then reaches TdsEmit at build time.
				set
				{
					statements = value;
					SetModified();
					// Clearing the sub-builder stops a stale one from overriding the value just
					// set.
					statementsBuilder = null;
				}
			}
			protected override TdsTptDmlSpecSequence BuildImpl()
			{
				if (base.Origin != null)
				{
					// If the sub-builder is absent or builds null, the field is used. The built
					// result is not written back to the field, so the Statements getter keeps the
					// earlier value.
					return base.Origin.Copy(((BaseBuilder<Sequence<TdsTptDmlSpecification, TdsComma>>)statementsBuilder)?.Build() ?? statements, base.CopyTrackerToken);
				}
				try
				{
					// An ArgumentNullException from TdsEmit, for example when Statements is null,
					// is turned into a missing-member error by GetMissingMemberException.
					return TdsEmit.Instance.TptDmlSpecSequence(((BaseBuilder<Sequence<TdsTptDmlSpecification, TdsComma>>)statementsBuilder)?.Build() ?? statements);
				}
				catch (ArgumentNullException innerException)
				{
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}
}
