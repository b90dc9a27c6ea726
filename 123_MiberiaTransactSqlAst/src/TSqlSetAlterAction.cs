/*
 * Models a T-SQL SET action of an alter-index statement as an immutable syntax node: a SET
 * keyword, a left parenthesis, a comma-separated sequence of index options and a right
 * parenthesis. Public constructors reject null members before storing the fields, and protected
 * constructors produce the error nodes that NodeFactory hands out. GetSlot, the Serializer and
 * Replace all visit the four children in the same order. The Builder edits only the option
 * sequence, either as a whole value or through a lazily created SequenceBuilder, and builds
 * through Copy or TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlSetAlterAction : SqlAlterIndexAction, ITSqlAst
	{

		public readonly SqlKeyword Set;
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<TSqlIndexOption, SqlComma> IndexOption;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "SetAlterAction";
		private static readonly Nil InitToken;

		/// <summary>
		/// MemberValidation throws or returns true, so set passes through unchanged once all four
		/// members are known to be non-null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlSetAlterAction(SqlKeyword set, SqlPunctuator lpar, Sequence<TSqlIndexOption, SqlComma> indexOption, SqlPunctuator rpar)
			: this(MemberValidation(set, lpar, indexOption, rpar) ? set : null, lpar, indexOption, rpar, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword set, SqlPunctuator lpar, Sequence<TSqlIndexOption, SqlComma> indexOption, SqlPunctuator rpar)
		{
			string nullMember = null;
			// Only the first null member in the order Set, Lpar, IndexOption, Rpar is reported.
			// For example, if set and rpar are both null, the exception names "Set".
			if (set == null) nullMember = "Set";
			else if (lpar == null) nullMember = "Lpar";
			else if (indexOption == null) nullMember = "IndexOption";
			else if (rpar == null) nullMember = "Rpar";
			if (nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "TSqlSetAlterAction must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlSetAlterAction(
			SqlKeyword set, SqlPunctuator lpar, Sequence<TSqlIndexOption, SqlComma> indexOption, SqlPunctuator rpar,
			int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Set = set;
			this.Lpar = lpar;
			this.IndexOption = indexOption;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Runs the same null checks as the plain constructor, then passes the location to the base
		/// with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlSetAlterAction(SqlKeyword set, SqlPunctuator lpar, Sequence<TSqlIndexOption, SqlComma> indexOption, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(set, lpar, indexOption, rpar) ? set : null, lpar, indexOption, rpar)
		{ }
		[ExcludeFromCodeCoverage]
		protected TSqlSetAlterAction(ref LocationInfo locationInfo, SqlKeyword set, SqlPunctuator lpar, Sequence<TSqlIndexOption, SqlComma> indexOption, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Set = set;
			this.Lpar = lpar;
			this.IndexOption = indexOption;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSetAlterAction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlSetAlterAction(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory: this creates an error node with all four members left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlSetAlterAction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlSetAlterAction(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.SetAlterAction; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots 0 to 3 follow the source order, and slot 2 lets the sequence fill its own
			// slot. Index 4 or higher throws.
			if (index == 0) return slot.Fill(Set);
			if (index == 1) return slot.Fill(Lpar);
			if (index == 2) return IndexOption.Fill(ref slot);
			if (index == 3) return slot.Fill(Rpar);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlSetAlterAction, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlSetAlterAction, Builder>
		{
			protected override TSqlSetAlterAction CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlSetAlterAction(ref location);
			}

			protected override TSqlSetAlterAction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlSetAlterAction(text);
			}
			public override Builder CreateBuilder(TSqlSetAlterAction node)
			{
				return new Builder(node);
			}

		}
		[ExcludeFromCodeCoverage]
		public TSqlSetAlterAction Copy(Sequence<TSqlIndexOption, SqlComma> indexOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null indexOption keeps the current sequence. Set, Lpar and Rpar are always reused
			// from this node.
			TSqlSetAlterAction result = TSqlEmit.Instance.CreateSetAlterAction(Set, Lpar, indexOption ?? this.IndexOption, Rpar);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		const long uniqueKey = 639276723841904503L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<TSqlSetAlterAction>
		{
			public override long Key { get { return TSqlSetAlterAction.uniqueKey; } }

			protected override void WriteChildren(TSqlSetAlterAction node, SerializerContext ctx)
			{
				// CreateObject reads in this same order: keyword, punctuator, sequence,
				// punctuator.
				ctx.Write(node.Set);
				ctx.Write(node.Lpar);
				node.IndexOption.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override TSqlSetAlterAction CreateObject(SerializerContext ctx)
			{
				// The filler constructor is called, so the null checks do not run on deserialized
				// nodes.
				return new TSqlSetAlterAction((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<TSqlIndexOption, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		#region ExtensionBase

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer and the result is a new node emitted through
			// TSqlEmit.
			return TSqlEmit.Instance.CreateSetAlterAction(ctx.Apply(this.Set), ctx.Apply(this.Lpar), ctx.Apply(this.IndexOption), ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

		static TSqlSetAlterAction()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlSetAlterAction>
		{
			public Builder(TSqlSetAlterAction origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// The origin's sequence is held by reference. The keywords and parentheses
					// stay with the origin and are reused by Copy.
					this.indexOption = origin.IndexOption;
				}
			}
			public override int TypeId { get { return TSqlConstants.SetAlterAction; } }

			[ExcludeFromCodeCoverage]

			public SequenceBuilder<TSqlIndexOption, SqlComma> IndexOptionBuilder
			{
				// The first access wraps the current indexOption in a SequenceBuilder and later
				// accesses reuse that builder.
				get { return indexOptionBuilder ?? (indexOptionBuilder = CreateSequenceBuilder(indexOption)); }
			}

			[ExcludeFromCodeCoverage]

			public Sequence<TSqlIndexOption, SqlComma> IndexOption
			{
				get { return indexOption; }
				// Clearing indexOptionBuilder is needed because BuildImpl prefers a pending
				// sequence builder. Without the reset, an older builder would override the newly
				// assigned sequence.
				set { indexOption = value; SetModified(); indexOptionBuilder = null; }
			}

			SequenceBuilder<TSqlIndexOption, SqlComma> indexOptionBuilder;

			Sequence<TSqlIndexOption, SqlComma> indexOption;
			protected override TSqlSetAlterAction BuildImpl()
			{
				if (this.Origin != null)
				{
					// A pending sequence builder's result comes first, then the stored sequence.
					// If both are null, Copy's own null check keeps origin.IndexOption.
					return this.Origin.Copy(
						indexOption: this.indexOptionBuilder?.Build() ?? this.indexOption,
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, TSqlEmit builds the node with the builder's Comments.
						// An ArgumentNullException, such as one caused by a missing sequence, is
						// rethrown as a missing-member exception.
						return TSqlEmit.Instance.SetAlterAction(
							this.indexOptionBuilder?.Build() ?? this.indexOption,
							this.Comments);
					}
					catch (ArgumentNullException exception)
					{
						throw GetMissingMemberException(exception);
					}
				}
			}
		}
		#endregion
	}
}
