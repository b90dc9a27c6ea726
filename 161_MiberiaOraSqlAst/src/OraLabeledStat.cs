/*
 * Represents an Oracle labeled statement as an immutable node holding a sequence of label tags
 * followed by a sequence of statements. The two sequences are its only slots, and they are written
 * and read by the serializer in that same order. Copy and Replace rebuild the node through
 * OraEmit. The nested Builder keeps each sequence either as a plain value or as a lazily created
 * sequence builder; the builder output wins when one exists.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Ora labeled statements
    /// </summary>
    /// <remarks>
    /// <code>
    /// Statement: LabeledStat 
    /// 
    ///: Labels+=SqlLabelTagged+ Statement+=SqlStatement+
    ///;
    /// </code>
    /// </remarks>
    public class OraLabeledStat : SqlBaseLabeledStat
    {
        /// <summary>
        /// Null-checks only: an empty Labels or Statement sequence passes. It returns true so
        /// constructors can call it inside their delegation arguments, and reports Labels first
        /// when both are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlLabelTagged> labels, Sequence<ISqlStatement> statement)
        {
            var param = 
              labels            == null ? "Labels" :
            (statement          == null ? "Statement" :
            null);
            if (param != null)
            {
              throw new ArgumentNullException(param,
                "OraLabeledStat must not contain null members.");
            }
            return true;
        }

        #region Node Info
        private static readonly Nil InitToken;

        /// <summary>
        /// Reading OraLanguageServices.InitToken here makes OraLanguageServices run its static
        /// initialization before any OraLabeledStat is created.
        /// </summary>
        static OraLabeledStat()
        {
            InitToken = OraLanguageServices.InitToken;
        }


        /// <summary>
        /// Validating constructor. The ternary always yields `labels`, because MemberValidation
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLabeledStat(Sequence<SqlLabelTagged> labels, Sequence<ISqlStatement> statement)
        : this(MemberValidation(labels,statement) ? labels: null,statement,0)
        {
        }

        /// <summary>
        /// The unused `__filler` separates this unvalidated overload, which the serializer calls,
        /// from the validating one above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLabeledStat(
            Sequence<SqlLabelTagged> labels,
            Sequence<ISqlStatement> statement, 
            int __filler)
        : base(0)
        {
            _ = InitToken;
            this.Labels = labels;
            this.Statement = statement;
        }

        /// <summary>
        /// Validating constructor that also records location; the delegated constructor marks the
        /// node as not in error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLabeledStat(Sequence<SqlLabelTagged> labels,Sequence<ISqlStatement> statement,ref LocationInfo locationInfo)
            : this(ref locationInfo,MemberValidation(labels,statement) ? labels:null,statement)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraLabeledStat(
            ref LocationInfo locationInfo,
            Sequence<SqlLabelTagged> labels,
            Sequence<ISqlStatement> statement)
        : base(ref locationInfo,false)
        {
            _ = InitToken;
            this.Labels = labels;
            this.Statement = statement;
        }

        /// <summary>
        /// Lets derived types set the error flag; the internal location-only constructor always
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLabeledStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
         }
        
        /// <summary>
        /// Error node from raw atoms, made by the factory when the input text could not be parsed
        /// into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLabeledStat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
         }
        
        [ExcludeFromCodeCoverage]
        protected internal OraLabeledStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraLabeledStat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Refers to the member 'Labels' of the node.
        /// </summary>
        public readonly Sequence<SqlLabelTagged> Labels;
        /// <summary>
        /// Refers to the member 'Statement' of the node.
        /// </summary>
        public readonly Sequence<ISqlStatement> Statement;

        /// <summary>
        /// Defines the NodeName property of OraLabeledStat
        /// </summary>
        public const string NodeName = "LabeledStat";

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LabeledStat; } }

        /// <summary>
        /// Slot 0 is Labels and slot 1 is Statement, the same order the serializer uses. Both go
        /// through Sequence.Fill, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) { 
                case 0: return Labels.Fill(ref slot);
                case 1: return Statement.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraLabeledStat,Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<OraLabeledStat,Builder>
        {
            protected override OraLabeledStat CreateErrorNode(ref LocationInfo location)
            {
                return new OraLabeledStat(ref location);
            }

            protected override OraLabeledStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLabeledStat(text);
            }

            public override Builder CreateBuilder(OraLabeledStat node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copies the current OraLabeledStat.
        /// </summary>
        /// <returns>A new OraLabeledStat equivalent to the current one.</returns>
        [ExcludeFromCodeCoverage]
        public OraLabeledStat Copy(
            Sequence<SqlLabelTagged> labels = null,
            Sequence<ISqlStatement> statement = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // Null arguments keep the current sequences, so Copy can replace a sequence but never
            // clear it. The copy is then registered with the optional tracker token source.
            var newNode = OraEmit.Instance.CreateLabeledStat(labels ?? Labels, statement ?? Statement);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer to both sequences and emits a new node from the results.
            return
              OraEmit.Instance.CreateLabeledStat(
                ctx.Apply(this.Labels),ctx.Apply(Statement));
        }

        /// <summary>
        /// The unique key of OraLabeledStat
        /// </summary>
        private const long uniqueKey = 639276723780192612L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and matched by the constant key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraLabeledStat>
        {
            public override long Key { get { return OraLabeledStat.uniqueKey; } }

            protected override void WriteChildren(OraLabeledStat node,
              SerializerContext ctx)
            { 
                node.Labels.Serialize(ctx);
                node.Statement.Serialize(ctx);
            }

            /// <summary>
            /// Reads Labels then Statement, mirroring WriteChildren, and uses the filler
            /// constructor, so no validation runs.
            /// </summary>
            protected override OraLabeledStat CreateObject(SerializerContext ctx)
            {
                var result = new OraLabeledStat(
                    Sequence<SqlLabelTagged>.Read(ctx),
                    Sequence<ISqlStatement>.Read(ctx),0);
                return result;
            }

        }
        #endregion

        /// <summary>
        /// Ties this node to the Oracle language services instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services{ get { return OraLanguageServices.Instance; } }
        #region Builder Details

        /// <summary>
        /// Build an OraLabeledStat object with changes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLabeledStat>
        {
            ///
            /// Create a new <see cref="Builder"/>.
            /// 
            /// @param origin The originating target.Null to create a new object.
            /// 
            public Builder(OraLabeledStat origin = null)
              : base(origin)
            {
                // Copies both sequences from the origin so an unchanged builder rebuilds the same
                // content.
                if (origin != null) {
                    this.labels = origin.Labels;
                    this.statement = origin.Statement;
                }
            }

            ///
            /// <inhettype />
            /// 
            public override int TypeId { get { return OraConstants.LabeledStat; } }


            private Sequence<SqlLabelTagged> labels;
            private SequenceBuilder<SqlLabelTagged> labelsBuilder;
            public SequenceBuilder<SqlLabelTagged> LabelsBuilder
            {
                // Created on first access from the current `labels`. Edits made here take
                // precedence over `labels` in BuildImpl.
                get { return this.labelsBuilder ?? (this.labelsBuilder = this.CreateSequenceBuilder(labels)); }
            }
            public Sequence<SqlLabelTagged> Labels
            {
                get { return this.labels; }
                set
                {
                    this.labels = value;
                    // Dropping the cached builder makes the next LabelsBuilder read start from the
                    // newly assigned sequence instead of the old one.
                    this.SetModified(); this.labelsBuilder = null;
                }
            }
            private Sequence<ISqlStatement> statement;
            private SequenceBuilder<ISqlStatement> statementBuilder;
            public SequenceBuilder<ISqlStatement> StatementBuilder
            {
                // Lazily wraps the current `statement` sequence, just as LabelsBuilder wraps
                // `labels`.
                get { return this.statementBuilder ?? (this.statementBuilder = this.CreateSequenceBuilder(statement)); }
            }
            public Sequence<ISqlStatement> Statement
            {
                get { return this.statement; }
                set
                {
                    this.statement = value;
                    // Discards any sequence builder so a newly assigned Statement is not
                    // overridden by stale builder edits at build time.
                    this.SetModified(); this.statementBuilder = null;
                }
            }

            /// <summary>
            /// For each sequence, a created sequence builder's output is used, otherwise the stored
            /// value. With an origin, nulls then keep the origin's sequences through Copy. Without
            /// one, a null sequence makes the emitter throw ArgumentNullException, which becomes a
            /// missing-member error.
            /// </summary>
            protected override OraLabeledStat BuildImpl()
            {
                if (this.Origin != null)
                  return this.Origin.Copy(
                      labels: labelsBuilder?.Build() ?? labels,
                      statement: statementBuilder?.Build() ?? statement,
                    trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.LabeledStat(
                      labels: labelsBuilder?.Build() ?? labels,
                      statement: statementBuilder?.Build() ?? statement);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }

}
