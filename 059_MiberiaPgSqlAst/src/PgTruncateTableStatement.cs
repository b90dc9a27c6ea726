/*
 * Represents a PostgreSQL TRUNCATE statement as an immutable syntax node. It extends the base
 * statement with an optional ONLY keyword and optional parentheses around the name list. The After
 * attributes place each new member relative to the base members: ONLY follows TABLE, the left
 * parenthesis follows ONLY, and the right parenthesis follows the names. GetSlot and the nested
 * Serializer both visit the seven children in one order: Truncate, Table, Only, Lpar, Names, Rpar,
 * Options. The nested Builder keeps each optional token as a bool? flag and each list as a
 * sequence or a sequence builder, and builds either through Copy on the origin or through PgEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgTruncateTableStatement : SqlTruncateTableStatement
	{
		/// <summary>
		/// Each of these optional members is empty when the token is absent from the source.
		/// </summary>
		[After("Table")]
		public readonly Option<SqlKeyword> Only;

		[After("Only")]
		public readonly Option<SqlPunctuator> Lpar;

		[After("Names")]
		public readonly Option<SqlPunctuator> Rpar;

	    /// <summary>
	    /// Validates the required members before chaining to the storing constructor. The optional
	    /// members need no check, because they are Option values that may be empty.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal PgTruncateTableStatement(SqlKeyword truncate, Option<SqlKeyword> table, Option<SqlKeyword> only, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> names, Option<SqlPunctuator> rpar, Sequence<ISqlTruncateTableOption> options)
	        : this(MemberValidation(truncate, names, options) ? truncate : null, table, only, lpar, names, rpar, options, 0)
	    {
	    }

	    /// <summary>
	    /// Tests Truncate, then Names, then Options, and throws for the first null one. The
	    /// optional parameters are not checked.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword truncate, Sequence<SqlName, SqlComma> names, Sequence<ISqlTruncateTableOption> options)
        {
            string name = (truncate is null) ? "Truncate" : ((names is null) ? "Names" : ((options is null) ? "Options" : null));
            if (name != null)
                throw new ArgumentNullException(name, "PgTruncateTableStatement must not contain null members.");
            return true;
        }

	    /// <summary>
	    /// Non-validating overload told apart by the unused int. The base class stores Truncate,
	    /// Table, Names and Options; only the three PostgreSQL additions are assigned here.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgTruncateTableStatement(SqlKeyword truncate, Option<SqlKeyword> table, Option<SqlKeyword> only, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> names, Option<SqlPunctuator> rpar, Sequence<ISqlTruncateTableOption> options, int __filler)
	        : base(truncate, table, names, options, 0)
	    {
	        _ = InitToken;

            Only = only;
            Lpar = lpar;
            Rpar = rpar;
	    }

	    [ExcludeFromCodeCoverage]
	    internal PgTruncateTableStatement(SqlKeyword truncate, Option<SqlKeyword> table, Option<SqlKeyword> only, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> names, Option<SqlPunctuator> rpar, Sequence<ISqlTruncateTableOption> options, ref LocationInfo locationInfo)
	        : this(ref locationInfo, MemberValidation(truncate, names, options) ? truncate : null, table, only, lpar, names, rpar, options)
	    {
	    }

	    /// <summary>
	    /// Location-carrying variant that stores the same members after the base class records
	    /// locationInfo.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgTruncateTableStatement(ref LocationInfo locationInfo, SqlKeyword truncate, Option<SqlKeyword> table, Option<SqlKeyword> only, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> names, Option<SqlPunctuator> rpar, Sequence<ISqlTruncateTableOption> options)
	        : base(ref locationInfo, truncate, table, names, options)
	    {
	        _ = InitToken;

            Only = only;
            Lpar = lpar;
            Rpar = rpar;
	    }

	    /// <summary>
	    /// Error node built from a location and an error flag only; no children are set.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgTruncateTableStatement(ref LocationInfo locationInfo, bool isError)
	        : base(ref locationInfo, isError)
	    {
	        _ = InitToken;
	    }

	    /// <summary>
	    /// Error node built from raw text atoms, used by NodeFactory.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
        protected internal PgTruncateTableStatement(Sequence<PlainAtom> text)
		    : base(text)
		{
            _ = InitToken;

        }

	    /// <summary>
	    /// Location-only error node with isError fixed to true, used by NodeFactory.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected internal PgTruncateTableStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;

        }

	    [ExcludeFromCodeCoverage]
	    protected PgTruncateTableStatement(PlainAtom node)
	        : base(node)
	    {
	        _ = InitToken;
	    }

	    [ExcludeFromCodeCoverage]
		protected override int AstType
		{
            get { return PgConstants.TruncateTableStatement; }
		}

	    /// <summary>
	    /// Slot indexes follow the source order of the statement. Optional and sequence children
	    /// fill the slot themselves, so an empty Option or sequence can report that it has nothing.
	    /// The order must match SlotCount and WriteChildren.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Truncate);
				case 1: return Table.Fill(ref slot);
				case 2: return Only.Fill(ref slot);
				case 3: return Lpar.Fill(ref slot);
				case 4: return Names.Fill(ref slot);
				case 5: return Rpar.Fill(ref slot);
				case 6: return Options.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

	    [ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 7; }
		}

	    /// <summary>
	    /// Creates the NodeFactory on first access and reuses it afterwards.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		public static Factory<PgTruncateTableStatement, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

	    /// <summary>
	    /// Each bool? argument has three outcomes: null keeps the current child, true creates the
	    /// standard token, and false empties the child. For example, Copy(only: false, lpar: true)
	    /// drops ONLY and adds a fresh "(" while keeping everything else. A null names or options
	    /// argument keeps the existing sequence.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		public PgTruncateTableStatement Copy(bool? table = null, bool? only = null, bool? lpar = null, Sequence<SqlName, SqlComma> names = null, bool? rpar = null, Sequence<ISqlTruncateTableOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            PgTruncateTableStatement copy = PgEmit.Instance.CreateTruncateTableStatement(Truncate, (!table.HasValue) ? Table : (table.Value ? ((Option<SqlKeyword>) ((SqlKeyword) AnsiSql.AST.Keyword.Table)) : Option.Empty), (!only.HasValue) ? Only : (only.Value ? ((Option<SqlKeyword>) ((SqlKeyword) AnsiSql.AST.Keyword.Only)) : Option.Empty), (!lpar.HasValue) ? Lpar : (lpar.Value ? ((Option<SqlPunctuator>) ((SqlPunctuator) AnsiSql.AST.Punctuator.Lpar)) : Option.Empty), names ?? Names, (!rpar.HasValue) ? Rpar : (rpar.Value ? ((Option<SqlPunctuator>) ((SqlPunctuator) AnsiSql.AST.Punctuator.Rpar)) : Option.Empty), options ?? Options);
            TrackCopy(copy, trackerTokenSource);
            return copy;
		}

	    /// <summary>
	    /// Applies the replacer to all seven children in slot order and builds a new statement from
	    /// the results.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
            return PgEmit.Instance.CreateTruncateTableStatement(ctx.Apply(Truncate), ctx.Apply(Table), ctx.Apply(Only), ctx.Apply(Lpar), ctx.Apply(Names), ctx.Apply(Rpar), ctx.Apply(Options));
		}

	    [ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
            get { return PgLanguageServices.Instance; }
		}

	    [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgTruncateTableStatement, Builder>
		{
			protected override PgTruncateTableStatement CreateErrorNode(ref LocationInfo location)
			{
				return new PgTruncateTableStatement(ref location);
			}

			protected override PgTruncateTableStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgTruncateTableStatement(text);
			}

			public override Builder CreateBuilder(PgTruncateTableStatement node)
			{
				return new Builder(node);
			}
		}

	    /// <summary>
	    /// Exported for discovery by the serialization framework. Key tags this node type in the
	    /// stream.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgTruncateTableStatement>
		{
			public override long Key
			{
                get { return PgTruncateTableStatement.uniqueKey; }
			}

			/// <summary>
			/// Optional children and sequences serialize themselves, so an empty Option still
			/// writes a marker that CreateObject's Read calls consume in the same order.
			/// </summary>
			protected override void WriteChildren(PgTruncateTableStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Truncate);
				node.Table.Serialize(ctx);
				node.Only.Serialize(ctx);
				node.Lpar.Serialize(ctx);
				node.Names.Serialize<SqlName, SqlComma>(ctx);
				node.Rpar.Serialize(ctx);
				node.Options.Serialize<ISqlTruncateTableOption>(ctx);
			}

			/// <summary>
			/// Reads the children back in write order and uses the non-validating constructor.
			/// </summary>
			protected override PgTruncateTableStatement CreateObject(SerializerContext ctx)
			{
				return new PgTruncateTableStatement((SqlKeyword) ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<ISqlTruncateTableOption>.Read(ctx), 0);
			}
		}

	    [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgTruncateTableStatement>
		{
			/// <summary>
			/// A null flag means "unchanged" when building from an origin, and true or false force
			/// the token on or off. Each setter marks the builder as modified.
			/// </summary>
			bool? table;

			bool? only;

			bool? lpar;

			/// <summary>
			/// The plain sequence and its lazily created builder coexist. When the builder exists,
			/// its output wins at build time.
			/// </summary>
			Sequence<SqlName, SqlComma> names;
			SequenceBuilder<SqlName, SqlComma> namesBuilder;

			bool? rpar;

			Sequence<ISqlTruncateTableOption> options;
			SequenceBuilder<ISqlTruncateTableOption> optionsBuilder;

	        #region Constructors for NodeBuilder

            /// <summary>
            /// A flag is set to true only when the origin has that token. Absent tokens leave the
            /// flag null, which makes Copy keep the origin's empty value.
            /// </summary>
            public Builder(PgTruncateTableStatement origin = null)
		        : base(origin)
		    {
		        if (origin != null)
		        {
		            if (origin.Table.HasValue)
		            {
		                this.table = origin.Table.HasValue;
		            }
		            if (origin.Only.HasValue)
		            {
		                this.only = origin.Only.HasValue;
		            }
		            if (origin.Lpar.HasValue)
		            {
		                this.lpar = origin.Lpar.HasValue;
		            }
		            this.names = origin.Names;
		            if (origin.Rpar.HasValue)
		            {
		                this.rpar = origin.Rpar.HasValue;
		            }
		            this.options = origin.Options;
		        }
		    }

            #endregion

			public override int TypeId
			{
                get { return PgConstants.TruncateTableStatement; }
			}

			public bool? Table
			{
				get { return table; }
				set
				{
					table = value;
					SetModified();
				}
			}

			public bool? Only
			{
				get { return only; }
				set
				{
					only = value;
					SetModified();
				}
			}

			public bool? Lpar
			{
				get { return lpar; }
				set
				{
					lpar = value;
					SetModified();
				}
			}

			/// <summary>
			/// Created on first access from the current names; further edits go through this
			/// builder.
			/// </summary>
			public SequenceBuilder<SqlName, SqlComma> NamesBuilder
			{
				get { return namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names)); }
			}

			/// <summary>
			/// Assigning a sequence discards any builder made earlier, so the assigned value is
			/// what BuildImpl uses.
			/// </summary>
			public Sequence<SqlName, SqlComma> Names
			{
				get { return names; }
				set
				{
					names = value;
                    SetModified();
					namesBuilder = null;
				}
			}

			public bool? Rpar
			{
				get { return rpar; }
				set
				{
					rpar = value;
					SetModified();
				}
			}

			/// <summary>
			/// Created on first access from the current options, like NamesBuilder.
			/// </summary>
			public SequenceBuilder<ISqlTruncateTableOption> OptionsBuilder
			{
				get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
			}

			/// <summary>
			/// Assigning options clears optionsBuilder so that the new sequence takes effect.
			/// </summary>
			public Sequence<ISqlTruncateTableOption> Options
			{
				get { return options; }
				set
				{
					options = value;
                    SetModified();
					optionsBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, a flag that is true makes Copy build a new token instead of reusing
			/// the origin's token. Without an origin, PgEmit builds the whole statement from the
			/// flags, sequences and comments. An ArgumentNullException from PgEmit, such as one for
			/// missing names, is rethrown as a missing-member error.
			/// </summary>
			protected override PgTruncateTableStatement BuildImpl()
			{
				if (Origin != null)
				{
                    return Origin.Copy(table, only, lpar, (namesBuilder?.Build()) ?? names, rpar, (optionsBuilder?.Build()) ?? options, CopyTrackerToken);
				}
                try
                {
                    return PgEmit.Instance.TruncateTableStatement(table, only, lpar, (namesBuilder?.Build()) ?? names, rpar, (optionsBuilder?.Build()) ?? options, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
			}
		}

		public const string NodeName = "TruncateTableStatement";

	    private static readonly Nil InitToken;

	    private static NodeFactory factory;

	    /// <summary>
	    /// Reading PgLanguageServices.InitToken here makes that type initialize before any node of
	    /// this type is created.
	    /// </summary>
	    static PgTruncateTableStatement()
	    {
	        InitToken = PgLanguageServices.InitToken;
	    }

	    /// <summary>
	    /// Serializer.Key returns this value, so it must stay stable for existing serialized data
	    /// to read back.
	    /// </summary>
	    private const long uniqueKey = 639276723732221383L;
	}
}
