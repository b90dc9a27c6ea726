/*
 * Holds the grammar production With Lpar IndexOption Rpar as a syntax-tree node: a keyword stored
 * by the base class, an opening punctuator, a comma-separated sequence of index options, and a
 * closing punctuator. Internal constructors reject any null child, then chain to protected
 * constructors that only store the values; the error and raw-text constructors build placeholder
 * nodes. GetSlot and SlotCount expose the four children by position; the option sequence fills its
 * own slot and serializes itself. Copy, Replace and the Builder leave the readonly node unchanged
 * and make a new one through TSqlEmit. The Builder keeps either a finished sequence or a sequence
 * builder for the options.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
	///<summary>
    ///Node class for WithIndexOption production
	///<code>WithIndexOption: With Lpar IndexOption Rpar;</code>
	///</summary>
	[Miberia.Assessment.AssessmentMode.Attributes.Category("DDL", true, false)]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("ALTER TABLE index_option", true, false)]
	public class TSqlWithIndexOption : TSqlUniqueColumnConstraintWith, Miberia.AnsiSql.AST.ISqlCreateIndexOption
	{
        /// <summary>
        ///Children field for Lpar
        ///</summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        /// <summary>
        ///Children field for IndexOption
        ///</summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> IndexOption;
        /// <summary>
        ///Children field for Rpar
        ///</summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		/// <summary>
        ///Class node for WithIndexOption production
		///<code>WithIndexOption: With Lpar IndexOption Rpar;</code>
        /// </summary>
        /// <param name="with">Refers to child in original grammar as With</param>
        /// <param name="lpar">Refers to child in original grammar as Lpar</param>
        /// <param name="indexOption">Refers to child in original grammar as IndexOption</param>
        /// <param name="rpar">Refers to child in original grammar as Rpar</param>
		[ExcludeFromCodeCoverage]
		internal TSqlWithIndexOption(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> indexOption, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		    : this(TSqlWithIndexOption.MemberValidation(with, lpar, indexOption, rpar) ? with : default(Miberia.AnsiSql.AST.SqlKeyword), lpar, indexOption, rpar, 0) {
		}
        /// <summary>
        /// Called inside the constructor-chaining expression because no statement can run before ":
        /// this(...)". It returns true or throws, so the ternary's default branch never runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> indexOption, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // Checks in production order and names only the first null; for example, with With set
            // but Lpar and Rpar both null, the exception names "Lpar".
            string argName = with == null ? "With" : lpar == null ? "Lpar" : indexOption == null ? "IndexOption" : rpar == null ? "Rpar" : null;
            if (argName != null) {
                throw new System.ArgumentNullException(argName, "TSqlWithIndexOption must not contain null members.");
            }
            return true;
        }
		/// <summary>
		/// The trailing int only separates this unchecked overload from the validating one with the
		/// same leading parameters; the Serializer uses it, so deserialized children skip the null
		/// check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlWithIndexOption(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> indexOption, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
		    : base (with, 0) {
            this.Lpar = lpar;
            this.IndexOption = indexOption;
            this.Rpar = rpar;
		}
		
		/// <summary>
		/// Validates exactly like the plain internal constructor, then keeps the supplied source
		/// location through the location-first protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlWithIndexOption(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> indexOption, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
		    : this(ref locationInfo, TSqlWithIndexOption.MemberValidation(with, lpar, indexOption, rpar) ? with : default(Miberia.AnsiSql.AST.SqlKeyword), lpar, indexOption, rpar) {
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlWithIndexOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> indexOption, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		    : base (ref locationInfo, with) {
            this.Lpar = lpar;
            this.IndexOption = indexOption;
            this.Rpar = rpar;
		}
		
		/// <summary>
		/// Error-node path: Lpar, IndexOption and Rpar are all left null, so code walking such a
		/// node must not assume the sequence exists.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlWithIndexOption(ref LocationInfo locationInfo, bool isError)
		    : base (ref locationInfo, isError) {
            this.Lpar = default(Miberia.AnsiSql.AST.SqlPunctuator);
            this.IndexOption = default(Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma>);
            this.Rpar = default(Miberia.AnsiSql.AST.SqlPunctuator);
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlWithIndexOption(Sequence<PlainAtom> text)
		    : base (text) {
		}
    
        /// <summary>
        /// Chains to the error constructor with true as the error flag; the factory uses it to
        /// build error nodes from a location only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithIndexOption(ref LocationInfo locationInfo)
             : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithIndexOption(PlainAtom node) : base(node) { }
        
		[ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.WithIndexOption; }
        }
		
		/// <summary>
		/// Positions follow the production: 0 With, 1 Lpar, 2 the option sequence, 3 Rpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(this.With);
				case 1: return slot.Fill(this.Lpar);
				// Unlike the single children, the sequence fills the slot itself, and its return
				// value is passed straight back to the caller.
				case 2: return this.IndexOption.Fill(ref slot);
				case 3: return slot.Fill(this.Rpar);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			// Must match the four indices GetSlot accepts; index 4 or higher throws there.
			get { return 4; }
	    }
        static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlWithIndexOption, TSqlWithIndexOption.Builder> Factory
		{
			// Created on first access and reused afterwards; there is no lock, so concurrent first
			// calls can each create an instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlWithIndexOption, TSqlWithIndexOption.Builder>
		{
			/// <summary>
			/// Both error-node overloads return nodes whose Lpar, IndexOption and Rpar are null.
			/// </summary>
			protected override TSqlWithIndexOption CreateErrorNode(ref LocationInfo location) {
				return new TSqlWithIndexOption(ref location);
			}
			protected override TSqlWithIndexOption CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlWithIndexOption(text);
			}
			
			public override TSqlWithIndexOption.Builder CreateBuilder(TSqlWithIndexOption node)
			{
				return new TSqlWithIndexOption.Builder(node);
			}
		}

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlWithIndexOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlWithIndexOption node, SerializerContext ctx)
            {
                // Children are written by position, so this order must match CreateObject exactly;
                // moving any write breaks reading older output.
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.With);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
                // The sequence writes itself, presumably its items with their separating commas,
                // and is read back with the sequence type's own Read in the same position.
                node.IndexOption.Serialize(ctx);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
            }

            protected override TSqlWithIndexOption CreateObject(SerializerContext ctx)
            {
                // Reads in write order: keyword, punctuator, sequence, punctuator. It uses the
                // filler overload, so values read back are not null-checked.
                return new TSqlWithIndexOption(
                            (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                            (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                            Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                            (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723842198346;

		/// <summary>
		/// Lets callers that hold the base type copy the node; because only the tracker source is
		/// forwarded, the option sequence is kept as is.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override TSqlUniqueColumnConstraintWith CopyUniqueColumnConstraintWith(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlWithIndexOption Copy(
                    Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> indexOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null indexOption keeps the current sequence, so Copy can swap the options but
            // cannot remove them; the keyword and both punctuators are always reused.
            var result = TSqlEmit.Instance.CreateWithIndexOption(
                                                    this.With,
                                                    this.Lpar,
                                                    indexOption != null ? indexOption : this.IndexOption,
                                                    this.Rpar);
            // Links the new node to the tracker source, so code outside this class can relate the
            // copy to its source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        public const string NodeName = "WithIndexOption";
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the whole option sequence, is passed through the replacer, and
            // a new node is built from the results.
            return
                TSqlEmit.Instance.CreateWithIndexOption(
                    ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.With),
                    ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar),
                    ctx.Apply<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma>(this.IndexOption),
                    ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar));
        }

        ///<summary>
        ///Builder class for WithIndexOption
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlWithIndexOption>
        {
            /// <summary>
            /// Seeds the sequence field directly rather than through the setter, so SetModified is
            /// not called and no sequence builder exists yet.
            /// </summary>
            public Builder(TSqlWithIndexOption origin = null) : base(origin) {
			    if (origin != null) {
				    this.indexOption = origin.IndexOption;
				}
			}

            public override int TypeId
            {
                get { return TSqlConstants.WithIndexOption; }
            }



            Zenletia.Common.AST.SequenceBuilder<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> indexOptionBuilder;
            /// <summary>
            /// The sequence builder is created only on first access and starts from whatever
            /// sequence is stored at that moment; later edits go through it.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> IndexOptionBuilder
            {
                get
                {
                    return indexOptionBuilder ?? (indexOptionBuilder = CreateSequenceBuilder(indexOption));
                }
            }
            /// <summary>
            /// The builder keeps two sources for the options, this finished sequence and the
            /// optional sequence builder; BuildImpl prefers the builder when one exists.
            /// </summary>
            Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> indexOption;
            public Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlIndexOption, Miberia.AnsiSql.AST.SqlComma> IndexOption
            {
                get { return this.indexOption; }
                // Assigning a sequence marks the builder modified and drops any sequence builder,
                // so edits made through the old builder are lost and the new value wins.
                set {
                    this.indexOption = value;
                    SetModified();
                    indexOptionBuilder = null;
                }
            }

            /// <summary>
            /// Uses the sequence builder's result when one was created, otherwise the stored
            /// sequence. For example, reading IndexOptionBuilder once and then assigning
            /// IndexOption builds from the assigned sequence.
            /// </summary>
            protected override TSqlWithIndexOption BuildImpl()
            {
                // With an origin, copies it, so With, Lpar and Rpar come from the origin and only
                // the options can change.
                if (Origin != null)
                    return Origin.Copy(
                                indexOptionBuilder?.Build() ?? indexOption, 
                                CopyTrackerToken);

                // Without an origin, builds a fresh node from the options and the builder's
                // comments; the keyword and punctuators are not supplied from this builder.
                try {
                    return TSqlEmit.Instance.WithIndexOption(indexOptionBuilder?.Build() ?? indexOption, Comments);
                } catch (System.ArgumentNullException e) {
                    // Any ArgumentNullException raised while building, for example when no options
                    // were ever set, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}
