/*
 * Represents an OPTIONS clause node in the BQ SQL syntax tree: an options keyword, left and right
 * parentheses, and a comma-separated sequence of DDL options. GetValue looks up a named option's
 * expression in that sequence. Internal constructors null-check all four children in order, then
 * delegate to protected constructors that store them; the error-node constructors leave the
 * children unset. GetSlot, Replace, Copy and the nested Serializer all visit the children in one
 * order: keyword, left parenthesis, option list, right parenthesis. The Builder lets only the
 * option list be changed, either as a whole sequence or through a lazily created sequence builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// Implements several option and specification interfaces, so the same node can appear wherever
    /// any of them is accepted.
    /// </summary>
    [Category("DDL Content", true, false)]
    [GrammarElement("OPTIONS", true, false)]
    public class BQOptions : BQCompound, ISqlCreateTableOption, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, ISqlViewSpecification, ISqlRoutineCharacteristic, ISqlCreateSchemaOption, ISqlExternalTableOption
    {
        public readonly BQKeyword Options;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<ISqlDdlOption, SqlComma> OptionsList;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Returns the value of the first SqlNameExprValue entry whose Key matches key ignoring
        /// case; for example, an entry keyed "description" is found by GetValue("DESCRIPTION").
        /// Entries of other ISqlDdlOption types are skipped, and with duplicate keys the later
        /// entries are never reached. It returns null when nothing matches or when the match's
        /// Value is not an Option&lt;SqlExpr&gt;.
        /// </summary>
        public SqlExpr GetValue(string key)
        {
            return
                (OptionsList
                .FirstOrDefault(x => x is SqlNameExprValue snev && snev.Key.Equals(key, System.StringComparison.OrdinalIgnoreCase))
                as SqlNameExprValue)?.Value is Option<SqlExpr> value
                ? value.GetValueOrDefault() : null;
        }
        public const string NodeName = "Options";
        /// <summary>
        /// Method form of the OptionsList field; it returns the same sequence.
        /// </summary>
        public Sequence<ISqlDdlOption, SqlComma> GetOptionsList()
        {
            return OptionsList;
        }

        [ExcludeFromCodeCoverage]
        internal BQOptions(BQKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar)
            : this(MemberValidation(options, lpar, optionsList, rpar) ? options : null, lpar, optionsList, rpar, __filler: 0)
        {
        }

        /// <summary>
        /// Checks the children in declaration order and names the first null one: with lpar and
        /// rpar both null, the exception names "Lpar". A null options keyword is reported under
        /// NodeName, which is "Options". An empty option list passes, since only null is rejected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(BQKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar)
        {
            string paramName =
                options == null ? NodeName :
                lpar == null ? "Lpar" :
                optionsList == null ? "OptionsList" :
                rpar == null ? "Rpar" :
                null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, nameof(BQOptions) + " must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated overload, set apart by __filler. The Serializer calls it, so deserialized
        /// children are stored without the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQOptions(BQKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Options = options;
            Lpar = lpar;
            OptionsList = optionsList;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal BQOptions(BQKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(options, lpar, optionsList, rpar) ? options : null, lpar, optionsList, rpar)
        {
        }

        /// <summary>
        /// Stores the same four children as the overload above, but records the location and marks
        /// the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQOptions(ref LocationInfo locationInfo, BQKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            Options = options;
            Lpar = lpar;
            OptionsList = optionsList;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected BQOptions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal BQOptions(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory: isError is true and all four child fields
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQOptions(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQOptions(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.Options;
            }
        }

        /// <summary>
        /// Slot 2 is filled by the sequence itself rather than by slot.Fill, because the option
        /// list holds options and their separating commas, not a single node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(Options),
                1 => slot.Fill(Lpar),
                2 => OptionsList.Fill(ref slot),
                3 => slot.Fill(Rpar),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Builds error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQOptions, Builder>
        {
            protected override BQOptions CreateErrorNode(ref LocationInfo location)
            {
                return new BQOptions(ref location);
            }
            protected override BQOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQOptions(text);
            }
            public override Builder CreateBuilder(BQOptions node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<BQOptions, Builder> Factory
        {
            get
            {
                // Created on first access and cached, so later reads return the same instance.
                return factory ?? (factory = new NodeFactory());
            }
        }


        /// <summary>
        /// Only the option list can be substituted; the keyword and both parentheses come from this
        /// node. Passing null keeps the current list. The new node is created through BQEmit and
        /// linked to this one by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQOptions Copy(Sequence<ISqlDdlOption, SqlComma> optionsList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retNode = BQEmit.Instance.CreateOptions(Options, Lpar, optionsList ?? OptionsList, Rpar);
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and builds a new node, so
        /// this node stays unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return 
                BQEmit.Instance.CreateOptions(
                    ctx.Apply(Options),
                    ctx.Apply(Lpar),
                    ctx.Apply<ISqlDdlOption, SqlComma>(OptionsList),
                    ctx.Apply(Rpar)
                    );
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<BQOptions>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the children in slot order, with the option list serializing itself.
            /// CreateObject must read them back in this exact order: keyword, left parenthesis,
            /// list, right parenthesis.
            /// </summary>
            protected override void WriteChildren(BQOptions node, SerializerContext ctx)
            {
                ctx.Write(node.Options);
                ctx.Write(node.Lpar);
                node.OptionsList.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override BQOptions CreateObject(SerializerContext ctx)
            {
                return new BQOptions((BQKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<ISqlDdlOption, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Constant returned as this serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723729983629L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQOptions>
        {
            /// <summary>
            /// Whole-sequence form of the option list; it is seeded from the origin node when there
            /// is one.
            /// </summary>
            private Sequence<ISqlDdlOption, SqlComma> optionsList;
            /// <summary>
            /// Created from optionsList the first time OptionsListBuilder is read. Once it exists,
            /// BuildImpl uses its result instead of optionsList, even if it was never edited.
            /// </summary>
            private SequenceBuilder<ISqlDdlOption, SqlComma> optionsListBuilder;

            public Builder(BQOptions origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.optionsList = origin.OptionsList;
                }
            }

            public override int TypeId
            {
                get
                {
                    return BQConstants.Options;
                }
            }

            /// <summary>
            /// Creates the sequence builder from the current optionsList on first access, so edits
            /// made through it start from that list.
            /// </summary>
            public SequenceBuilder<ISqlDdlOption, SqlComma> OptionsListBuilder
            {
                get
                {
                    return optionsListBuilder ?? (optionsListBuilder = base.CreateSequenceBuilder<ISqlDdlOption, SqlComma>(optionsList));
                }
            }

            /// <summary>
            /// Setting the list marks the builder as modified and discards any sequence builder.
            /// Edits made through an earlier OptionsListBuilder are lost, and the next read of
            /// OptionsListBuilder starts from the new value.
            /// </summary>
            public Sequence<ISqlDdlOption, SqlComma> OptionsList
            {
                get { return optionsList; }
                set
                {
                    this.optionsList = value;
                    SetModified();
                    optionsListBuilder = null;
                }
            }

            /// <summary>
            /// An existing sequence builder takes precedence over optionsList. With an origin, only
            /// the list is replaced and the other children are copied from the origin. Without one,
            /// BQEmit receives just the list and Comments, and any ArgumentNullException is
            /// rethrown via GetMissingMemberException.
            /// </summary>
            protected override BQOptions BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(optionsListBuilder?.Build() ?? optionsList, CopyTrackerToken);
                }

                try
                {
                    return BQEmit.Instance.Options(
                        optionsListBuilder?.Build() ?? optionsList,
                        Comments
                    );
                }
                catch (System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }

        }
    }
}
