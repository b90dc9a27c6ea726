/*
 * Defines the Lb node, a SQL syntax node whose single child is a punctuator kept in the shared
 * SqlLbOrLbT base and exposed as Lbracket. Callers create it through SqlEmit, which reaches the
 * validating constructors; the serializer rebuilds it through the unchecked overload. Copy,
 * Replace and the Builder all route back through SqlEmit.Instance, so every new instance takes the
 * same creation path. The nested Serializer writes and reads the punctuator as the only child, in
 * the same order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlLb : SqlLbOrLbT
	{
		public const string NodeName = "Lb";

		private static SqlLb.NodeFactory factory;

		private const long uniqueKey = 639276723486302173L;

		public SqlPunctuator Lbracket
		{
			get
			{
				return Punctuator;
			}
		}

		/// <summary>
		/// Validation runs inside the initializer expression because no statement can run before
		/// the chained constructor. MemberValidation throws rather than returning false, so the
		/// null branch of the ternary is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlLb(SqlPunctuator punctuator)
		: this(MemberValidation(punctuator) ? punctuator : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator punctuator)
		{
			ArgumentNullException exception = punctuator == null ? new ArgumentNullException("Punctuator", "SqlLb must not contain null members.") : null;
			if (exception != null)
				throw exception;
			return true;
		}

		/// <summary>
		/// The unused int only separates this unchecked overload from the validating one with the
		/// same first parameter. The serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLb(SqlPunctuator punctuator, int __filler)
			: base(punctuator, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal SqlLb(SqlPunctuator punctuator, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(punctuator) ? punctuator : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlLb(ref LocationInfo locationInfo, SqlPunctuator punctuator)
			: base(ref locationInfo, punctuator)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlLb(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SqlLb(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Builds an error node at a location, forwarding isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlLb(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SqlLb(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.Lb;
			}
		}

		/// <summary>
		/// Slot 0 is the only child, which agrees with SlotCount of 1; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Punctuator);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlLb, SqlLb.Builder> Factory
		{
			get
			{
				// The factory is created on first access and then reused.
				return factory ?? (factory = new SqlLb.NodeFactory());
			}
		}

		private class NodeFactory : Factory<SqlLb, SqlLb.Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override SqlLb CreateErrorNode(ref LocationInfo location) { return new SqlLb(ref location); }

			[ExcludeFromCodeCoverage]
			protected override SqlLb CreateErrorNode(Sequence<PlainAtom> text) { return new SqlLb(text); }

			[ExcludeFromCodeCoverage]
			public override SqlLb.Builder CreateBuilder(SqlLb node) { return new SqlLb.Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		protected override SqlLbOrLbT CopyLbOrLbT(ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource); }

		/// <summary>
		/// Creates a fresh node over the same punctuator through SqlEmit, then passes it and the
		/// optional token source to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlLb Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var n = SqlEmit.Instance.CreateLb
			(this.Punctuator
			);
			TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Whatever ctx.Apply returns for the punctuator becomes the child of the new node.
			return SqlEmit.Instance.CreateLb
			( ctx.Apply(this.Punctuator)
			);
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SqlLb>
		{
			public override long Key
			{
				get
				{
					return SqlLb.uniqueKey;
				}
			}

			protected override void WriteChildren(SqlLb node, SerializerContext ctx)
			{
				ctx.Write(node.Punctuator);
			}

			protected override SqlLb CreateObject(SerializerContext ctx)
			{
				return new SqlLb((SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlLb>
		{
			public Builder(SqlLb origin = null) : base(origin) { }

			public override int TypeId
			{
				get
				{
					return SqlConstants.Lb;
				}
			}

			/// <summary>
			/// With an origin, the builder only copies it, and comments are not applied on that
			/// path. Otherwise SqlEmit builds a new node, and a null-member ArgumentNullException
			/// is rethrown as a missing-member exception.
			/// </summary>
			protected override SqlLb BuildImpl()
			{
				if (Origin != null) return Origin.Copy(CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.Lb(Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
