/*
 * Holds a USING keyword, a parenthesis pair and a sequence of external-table options as an
 * immutable syntax-tree node with four ordered slots: Using, Lpar, Options and Rpar. All four must
 * be non-null, but Options may be empty because only null is rejected. Copy and Replace rebuild
 * nodes through TdEmit, and the Serializer writes and reads the slots in GetSlot order. The
 * Builder edits only the option list, either by replacing the whole Sequence or through a
 * SequenceBuilder that is created on first use.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Miberia.T12Data.Sql.Ast
{
	public class TdUsingExternalTable : TdCompound, ISqlCreateTableOption
	{
	    [NotNull]
		public readonly SqlKeyword Using;
	    [NotNull]
		public readonly SqlPunctuator Lpar;
	    [NotNull]
		public readonly Sequence<TdUsingExternalTableOption> Options;
	    [NotNull]
		public readonly SqlPunctuator Rpar;

		public new const string NodeName = "UsingExternalTable";

		private static readonly Nil InitToken;
		private static TdUsingExternalTable.NodeFactory factory;
		private const long uniqueKey = 639276723623482317L;

		/// <summary>
		/// Validation runs inside the chained constructor argument, so a null member throws before
		/// any field is set. The trailing 0 selects the non-validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdUsingExternalTable(SqlKeyword @using, SqlPunctuator lpar, Sequence<TdUsingExternalTableOption> options, SqlPunctuator rpar)
		    : this((MemberValidation(@using, lpar, options, rpar) ? @using : null), lpar, options, rpar, 0)
		{
		}
	
		/// <summary>
		/// Checks Using, Lpar, Options and Rpar in that order and names only the first null one.
		/// For example, a null Lpar and a null Rpar report "Lpar". An empty Options sequence
		/// passes.
		/// </summary>
		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, SqlPunctuator lpar, Sequence<TdUsingExternalTableOption> options, SqlPunctuator rpar)
		{
            var name =
                @using == null ? "Using" :
                lpar == null ? "Lpar" :
                options == null ? "Options" :
                rpar == null ? "Rpar" :
                 default(string);
			if(name != null) throw new System.ArgumentNullException(name, "TdUsingExternalTable must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Assigns the slots without checks. The Serializer calls it directly with the values it
		/// reads back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdUsingExternalTable(SqlKeyword @using, SqlPunctuator lpar, Sequence<TdUsingExternalTableOption> options, SqlPunctuator rpar, int __filler)
		        : base(0)
		{
            Using = @using;
            Lpar = lpar;
            Options = options;
            Rpar = rpar;
        }

		/// <summary>
		/// Validates as above, also records the location, and passes false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdUsingExternalTable(SqlKeyword @using, SqlPunctuator lpar, Sequence<TdUsingExternalTableOption> options, SqlPunctuator rpar, ref LocationInfo locationInfo)
		    : this(ref locationInfo, (MemberValidation(@using, lpar, options, rpar) ? @using : null), lpar, options, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdUsingExternalTable(ref LocationInfo locationInfo, SqlKeyword @using, SqlPunctuator lpar, Sequence<TdUsingExternalTableOption> options, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
            Using = @using;
            Lpar = lpar;
            Options = options;
            Rpar = rpar;
        }

		
		[ExcludeFromCodeCoverage]
		protected TdUsingExternalTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdUsingExternalTable(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Builds an error node for a location, with the error flag set to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdUsingExternalTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdUsingExternalTable(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.UsingExternalTable; } }

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		/// <summary>
		/// Slot order must match the write and read order in Serializer. The Sequence fills its own
		/// slot. Any index outside 0..3 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
		    {
		        case 0: return slot.Fill(this.Using);
		        case 1: return slot.Fill(this.Lpar);
		        case 2: return this.Options.Fill(ref slot);
		        case 3: return slot.Fill(this.Rpar);
		        default: throw new System.ArgumentException("Index out of bounds");
		    }
		}

		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdUsingExternalTable, Builder> Factory
		    => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdUsingExternalTable, Builder>
		{
			protected override TdUsingExternalTable CreateErrorNode(ref LocationInfo location)
			    => new TdUsingExternalTable(ref location);

		    protected override TdUsingExternalTable CreateErrorNode(Sequence<PlainAtom> text)
			    => new TdUsingExternalTable(text);

		    public override Builder CreateBuilder(TdUsingExternalTable node) => new Builder(node);
		}

		/// <summary>
		/// Only a null options argument falls back to the current Options, so passing an empty
		/// sequence yields a node with no options. The punctuators and the keyword are reused, and
		/// the result goes to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdUsingExternalTable Copy(Sequence<TdUsingExternalTableOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            var result = TdEmit.Instance.CreateUsingExternalTable(Using, Lpar, options ?? Options, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
		}
	
		/// <summary>
		/// Each slot goes through the context in slot order, and TdEmit rebuilds the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateUsingExternalTable(ctx.Apply(this.Using), ctx.Apply(this.Lpar), ctx.Apply(this.Options), ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdUsingExternalTable>
	    {
	        public override long Key => uniqueKey;

	        /// <summary>
	        /// Options serializes itself between the two punctuators, so CreateObject can read the
	        /// four values back in the same sequence.
	        /// </summary>
	        protected override void WriteChildren(TdUsingExternalTable node, SerializerContext ctx)
	        {
	            ctx.Write(node.Using);
                ctx.Write(node.Lpar);
                node.Options.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

	        protected override TdUsingExternalTable CreateObject(SerializerContext ctx)
	        {
			    // Uses the non-validating constructor.
			    return new TdUsingExternalTable(((SqlKeyword)ctx.Read()), ((SqlPunctuator)ctx.Read()), Sequence<TdUsingExternalTableOption>.Read(ctx), ((SqlPunctuator)ctx.Read()),  0);
		    }
		}

        /// <summary>
        /// Reading TdLanguageServices.InitToken forces that type's static initialization before
        /// this type is used.
        /// </summary>
        static TdUsingExternalTable()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdUsingExternalTable>
		{
		    /// <summary>
		    /// Holds the whole option list. Once optionsBuilder exists, its built result takes
		    /// precedence over this field when building.
		    /// </summary>
		    private Sequence<TdUsingExternalTableOption> options;
            private SequenceBuilder<TdUsingExternalTableOption> optionsBuilder;
			public Builder(TdUsingExternalTable origin = null) : base(origin)
			{
                if (origin != null)
                {
                    options = origin.Options;
                }
			}
			public override int TypeId => TdConstants.UsingExternalTable;
			/// <summary>
			/// Created on first access from the current options. Edits then go into the builder,
			/// not into the options field.
			/// </summary>
			public SequenceBuilder<TdUsingExternalTableOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
			public Sequence<TdUsingExternalTableOption> Options
			{
				get => options;
				// Setting Options discards any existing SequenceBuilder, so edits made through
				// OptionsBuilder before the assignment are lost and the new sequence is used.
				set { options = value; SetModified(); optionsBuilder = null; }
			}

			/// <summary>
			/// The option list is the SequenceBuilder's result if one was created, and options
			/// otherwise. With an origin, Copy keeps the origin's Using, Lpar and Rpar, and a null
			/// list keeps the origin's options. Without an origin, TdEmit receives the list and
			/// Comments, and an ArgumentNullException it raises is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override TdUsingExternalTable BuildImpl()
			{
			    if (Origin != null) return Origin.Copy(((BaseBuilder<Sequence<TdUsingExternalTableOption>>)optionsBuilder)?.Build() ?? options, CopyTrackerToken);
			    try
			    {
					return TdEmit.Instance.UsingExternalTable(((BaseBuilder<Sequence<TdUsingExternalTableOption>>)optionsBuilder)?.Build() ?? options, Comments);
			    }
			    catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
