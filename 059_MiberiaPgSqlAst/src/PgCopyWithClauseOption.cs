/*
 * Models the parenthesized option list of a COPY WITH clause: an optional WITH keyword, left and
 * right parentheses, and a comma-separated sequence of IPgCopyWithOption nodes. The validating
 * constructors require the parentheses and the sequence but accept an empty With. Copy, Replace,
 * the Builder and the nested Serializer each build new nodes from these four members, with the
 * Serializer writing and reading them in slot order. Copy and the Builder track the keyword as a
 * nullable bool: null keeps the existing one, true supplies a WITH keyword and false removes it.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;


namespace Miberia.Pg.Sql.Ast
{
	public class PgCopyWithClauseOption : PgCompound, IPgCopyOption, IPgCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
	{
		/// <summary>
		/// Empty when no WITH keyword is present; the only member MemberValidation does not check.
		/// </summary>
		public readonly Option<SqlKeyword> With;

		public readonly SqlPunctuator Lpar;

		public readonly Sequence<IPgCopyWithOption, SqlComma> Parameters;

		public readonly SqlPunctuator Rpar;

		public const string NodeName = "CopyWithClauseOption";

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, Sequence<IPgCopyWithOption, SqlComma> parameters, SqlPunctuator rpar)
		{
			// Checked in the order Lpar, Parameters, Rpar, and the first null one names the
			// exception, so a node missing both parentheses reports "Lpar".
			string what =
				 lpar  == null ? "Lpar" :
				parameters  == null ? "Parameters" :
				rpar  == null ? "Rpar" :
				null;

			if (what != null)
			{
				throw new ArgumentNullException(what, "PgCopyWithClauseOption must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		internal PgCopyWithClauseOption(Option<SqlKeyword> @with, SqlPunctuator lpar, Sequence<IPgCopyWithOption, SqlComma> parameters, SqlPunctuator rpar) : this(MemberValidation(lpar, parameters, rpar) ? @with : default, lpar, parameters, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		internal PgCopyWithClauseOption(Option<SqlKeyword> @with, SqlPunctuator lpar, Sequence<IPgCopyWithOption, SqlComma> parameters, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, parameters, rpar) ? @with : default, lpar, parameters, rpar) { }

		[ExcludeFromCodeCoverage]
		protected PgCopyWithClauseOption(Option<SqlKeyword> @with, SqlPunctuator lpar, Sequence<IPgCopyWithOption, SqlComma> parameters, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.With = @with;
			this.Lpar = lpar;
			this.Parameters = parameters;
			this.Rpar = rpar;
			}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithClauseOption(ref LocationInfo locationInfo, Option<SqlKeyword> @with, SqlPunctuator lpar, Sequence<IPgCopyWithOption, SqlComma> parameters, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.With = @with;
			this.Lpar = lpar;
			this.Parameters = parameters;
			this.Rpar = rpar;
			}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithClauseOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PgCopyWithClauseOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithClauseOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithClauseOption(PlainAtom node)
			: base(node)
		{
		}

        [ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
               return PgConstants.CopyWithClauseOption;
			}
		}

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// With and Parameters fill the slot through their own Fill methods, while the
				// punctuators go through slot.Fill; the four cases match SlotCount 4.
				case 0: return With.Fill(ref slot);
				case 1: return slot.Fill(Lpar);
				case 2: return Parameters.Fill(ref slot);
				case 3: return slot.Fill(Rpar);
			}
			throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
		{
			get { return 4; }
		}

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCopyWithClauseOption, Builder>
		{
			protected override PgCopyWithClauseOption CreateErrorNode(ref LocationInfo location)
			{
				return new PgCopyWithClauseOption(ref location);
			}

			protected override PgCopyWithClauseOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCopyWithClauseOption(text);
			}

			public override Builder CreateBuilder(PgCopyWithClauseOption node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgCopyWithClauseOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public PgCopyWithClauseOption Copy(bool? with = null, Sequence<IPgCopyWithOption, SqlComma> parameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The with argument picks the keyword: null keeps this.With, true wraps Keyword.With
			// in an Option, and false gives Option.Empty. The parentheses are always reused, and a
			// null parameters argument keeps the current list. Example: Copy(false) on WITH (a, b)
			// yields (a, b) without WITH.
			PgCopyWithClauseOption copy = PgEmit.Instance.CreateCopyWithClauseOption(with.HasValue ? with.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.With : (Option<SqlKeyword>)Option.Empty : this.With, Lpar, parameters ?? Parameters, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			// All four members go through ctx.Apply before a new node is emitted.
			return PgEmit.Instance.CreateCopyWithClauseOption(ctx.Apply(With), ctx.Apply(Lpar), ctx.Apply(Parameters), ctx.Apply(Rpar));
		}

        private const long uniqueKey = 639276723731639608L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgCopyWithClauseOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(PgCopyWithClauseOption node, SerializerContext ctx)
			{
				// The write order With, Lpar, Parameters, Rpar must match CreateObject; Option and
				// Sequence serialize themselves.
				node.With.Serialize(ctx);
				ctx.Write(node.Lpar);
				node.Parameters.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override PgCopyWithClauseOption CreateObject(SerializerContext ctx)
			{
				// Left-to-right argument evaluation gives the same read order as WriteChildren.
				return new PgCopyWithClauseOption(Option<SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<IPgCopyWithOption, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}

		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgCopyWithClauseOption>
		{
			/// <summary>
			/// null asks for no change, so Copy keeps the origin's With.
			/// </summary>
			private bool? with;

			private Sequence<IPgCopyWithOption, SqlComma> parameters;

			private SequenceBuilder<IPgCopyWithOption, SqlComma> parametersBuilder;

			public Builder(PgCopyWithClauseOption origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// with is set, to true, only when the origin has a WITH keyword. Otherwise it
					// stays null, which Copy treats as keeping the origin's empty With.
					if (origin.With.HasValue)
					{
						this.with = origin.With.HasValue;
					}
					this.parameters = origin.Parameters;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.CopyWithClauseOption; }
			}

			public bool? With
			{
				get { return this.with; }
				set
				{
					this.with = value;
					this.SetModified();
				}
			}

			public SequenceBuilder<IPgCopyWithOption, SqlComma> ParametersBuilder
			{
				// Created from the current parameters on first use; once it exists, BuildImpl
				// builds from it and ignores the parameters field.
				get { return this.parametersBuilder ?? (this.parametersBuilder = this.CreateSequenceBuilder(this.parameters)); }
			}

			public Sequence<IPgCopyWithOption, SqlComma> Parameters
			{
				get { return this.parameters; }
				set
				{
					this.parameters = value;
					this.SetModified();
					// Drops the sequence builder so a stale one cannot override the newly set
					// sequence in BuildImpl.
					this.parametersBuilder = null;
				}
			}

			[ExcludeFromCodeCoverage]
			protected override PgCopyWithClauseOption BuildImpl()
			{
				if (this.Origin != null)
				{
					// A sequence builder's output takes precedence over the parameters field, both
					// here and on the no-origin path.
					return this.Origin.Copy(this.with, this.parametersBuilder?.Build() ?? this.parameters, this.CopyTrackerToken);
				}

				try
				{
					// With no origin, with, the parameters and the comments go to PgEmit, and an
					// ArgumentNullException from it becomes the builder's missing-member
					// exception.
					return PgEmit.Instance.CopyWithClauseOption(this.with, this.parametersBuilder?.Build() ?? this.parameters, this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
	
	
}
