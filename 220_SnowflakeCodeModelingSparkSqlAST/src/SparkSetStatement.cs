/*
 * Models a Spark SQL SET statement as a syntax-tree node that holds the SET keyword and a
 * comma-separated sequence of set items, and exposes them as two numbered slots. Internal
 * constructors run a null check on both members before the field-assigning protected constructors.
 * The error-node constructors are reached through the lazily created factory. Copies and
 * replacements are produced through SparkEmit. The serializer writes the keyword and then the
 * sequence, and reads them back in that order. The nested Builder tracks an edited item sequence
 * and rebuilds either from its origin or from scratch.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Zenletia.Common;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;


    [Category("Statement", true, false)]
    [GrammarElement("SET", true, false)]

    public class SparkSetStatement: SqlStat, ISqlTopLevelStatement, ISparkAst
    {
        public readonly SqlKeyword Set;
        public readonly Sequence<SparkSetItem, SqlComma> Value;
        public const string NodeName = "SetStatement";
        private static readonly Nil InitToken;
        /// <summary>
        /// MemberValidation runs inside the argument list, so a null member throws before any
        /// chained constructor body runs. Because it returns true or throws, the conditional always
        /// passes set through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetStatement(SqlKeyword set, Sequence<SparkSetItem, SqlComma> value) 
            : this((MemberValidation(set,value)? set : null), (value), 0) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, Sequence<SparkSetItem, SqlComma> value)
        {
            string message = null;
            // Set is tested before Value, so when both are null the exception names only "Set".
            if (set == null) message = "Set";
            else if (value == null) message = "Value";
            if(message != null)
            {
                throw new ArgumentNullException(message, "SparkSetStatement must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Does no null check. The serializer's CreateObject uses this overload, so deserialized
        /// nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetStatement(SqlKeyword set, Sequence<SparkSetItem, SqlComma> value, int __filler) : base(0) {
            _ = InitToken;
            this.Set = set;
            this.Value = value;
        }
        [ExcludeFromCodeCoverage]
        internal SparkSetStatement(SqlKeyword set, Sequence<SparkSetItem, SqlComma> value, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(set,value))? set : null,(value))
        {
        }
        [ExcludeFromCodeCoverage]
        protected SparkSetStatement(ref LocationInfo locationInfo, SqlKeyword set, Sequence<SparkSetItem, SqlComma> value) : base(ref locationInfo, false) {
            _ = InitToken;
            this.Set = set;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkSetStatement(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
        
        /// <summary>
        /// A node built from a location alone is always flagged as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSetStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetStatement(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        /// <summary>
        /// Copies the token from SparkLanguageServices, so the first use of this type also
        /// initializes that class's static state.
        /// </summary>
        static SparkSetStatement() {
            InitToken = SparkLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { 
            get {
                return SparkConstants.SetStatement;
            }
        }


        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the item sequence, which fills the slot itself. Any
        /// other index throws, which matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Set);
                case 1: return Value.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return SparkLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Stays null until the Factory property is first read.
        /// </summary>
        private static Factory1163 factory;
        [ExcludeFromCodeCoverage]
        private class Factory1163 : Zenletia.Common.AST.Factory<SparkSetStatement, SparkSetStatement.Builder> {
            protected override SparkSetStatement CreateErrorNode(ref LocationInfo location) {
                return new SparkSetStatement(ref location);
            }

            protected override SparkSetStatement CreateErrorNode(Sequence<PlainAtom> text) {
                return new SparkSetStatement(text);
            }

            public override SparkSetStatement.Builder CreateBuilder(SparkSetStatement node) {
                return new SparkSetStatement.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SparkSetStatement, SparkSetStatement.Builder> Factory {
            get {
                return factory ?? (factory = new SparkSetStatement.Factory1163());
            }
        }
        /// <summary>
        /// The existing Set keyword is always kept. A null value means keep the current Value, so a
        /// copy can never clear it. The result is then registered through TrackCopy with the
        /// optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkSetStatement Copy(Sequence<SparkSetItem, SqlComma> value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = SparkEmit.Instance.CreateSetStatement(this.Set, (value??this.Value));

            base.TrackCopy(result, trackerTokenSource);

            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SparkEmit.Instance.CreateSetStatement(ctx.Apply(Set), ctx.Apply<SparkSetItem, SqlComma>(Value));
        }

        private const long uniqueKey = 628346277992287300L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkSetStatement> {
            public override long Key { 
                get {
                    return SparkSetStatement.uniqueKey;
                }
            }
            /// <summary>
            /// The write order here must match the read order in CreateObject: keyword first, then
            /// the sequence.
            /// </summary>
            protected override void WriteChildren(SparkSetStatement node, SerializerContext ctx) {
                ctx.Write(node.Set);
                node.Value.Serialize(ctx);
            }
            protected override SparkSetStatement CreateObject(SerializerContext ctx) {
                return new SparkSetStatement((SqlKeyword)ctx.Read(), (Sequence<SparkSetItem, SqlComma>.Read(ctx)), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SparkSetStatement> {
            private Sequence<SparkSetItem, SqlComma> value;
            /// <summary>
            /// Created on first access to ValueBuilder from the current value. It is dropped
            /// whenever Value is assigned, so an older builder cannot override the new sequence at
            /// build time.
            /// </summary>
            private SequenceBuilder<SparkSetItem, SqlComma> valueBuilder;

            public Builder(SparkSetStatement origin = null) : base(origin) {
                if(origin != null) {
                    this.value = origin.Value;
                }
            }

            public override int TypeId {
                get {
                    return SparkConstants.SetStatement;
                }
            }

            public SequenceBuilder<SparkSetItem, SqlComma> ValueBuilder {
                get {
                    return this.valueBuilder ?? (this.valueBuilder = this.CreateSequenceBuilder(this.value));
                }
            }
            public Sequence<SparkSetItem, SqlComma> Value {
                get {
                    return this.value;
                }
                set {
                    this.value = value;
                    this.SetModified();
                    this.valueBuilder = null;
                }
            }
            /// <summary>
            /// A built valueBuilder takes precedence over the stored value. With an origin, the
            /// result is a copy that keeps the origin's keyword. Without one, SparkEmit creates the
            /// statement with the builder's comments. For example, a fresh Builder whose Value was
            /// never set passes null there. Any ArgumentNullException thrown in that path is turned
            /// into a missing-member exception.
            /// </summary>
            protected override SparkSetStatement BuildImpl() {
                if(this.Origin != null) {
                    return this.Origin.Copy(this.valueBuilder?.Build()??this.value,this.CopyTrackerToken);
                }
                try {
                    return SparkEmit.Instance.SetStatement(this.valueBuilder?.Build()??this.value,this.Comments);
                } catch (ArgumentNullException nex) {
                    throw this.GetMissingMemberException(nex);
                }
            }
        }
    }
}
