/*
 * Wraps any ISqlStatement together with an optional trailing semicolon. The internal constructors
 * reject a null Stat but accept an empty Semicolon option. The protected constructors assign the
 * fields, and the serializer uses the unvalidated filler overload. Both Copy and the Builder treat
 * the semicolon as a nullable bool: true adds a new semicolon punctuator, false removes it, and
 * null keeps whatever is there. The Builder holds Stat as a member that can carry either a node or
 * a nested builder, and this is resolved at build time.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Zenletia.Common;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    

    
    public class SparkStatement: SparkStat
    {
        public readonly ISqlStatement Stat;
        /// <summary>
        /// Empty when the statement has no trailing semicolon.
        /// </summary>
        public readonly Option<SqlPunctuator> Semicolon;
        public const string NodeName = "Statement";
        [ExcludeFromCodeCoverage]
        internal SparkStatement(ISqlStatement stat, Option<SqlPunctuator> semicolon) 
            : this((MemberValidation(stat)? stat : null), (semicolon), 0) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlStatement stat) 
        {
            string message = null;
            // Only Stat is checked. An empty Semicolon option is a valid state.
            if (stat == null) message = "Stat";
            if(message != null)
            {
                throw new ArgumentNullException(message, "SparkStatement must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SparkStatement(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler) : base(0) {
            this.Stat = stat;
            this.Semicolon = semicolon;
        }
        [ExcludeFromCodeCoverage]
        internal SparkStatement(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(stat))? stat : null,(semicolon))
        {
        }
        [ExcludeFromCodeCoverage]
        protected SparkStatement(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon) : base(ref locationInfo, false) {
            this.Stat = stat;
            this.Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        protected SparkStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkStatement(Sequence<PlainAtom> text) : base(text) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected SparkStatement(PlainAtom node) : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { 
            get {
                return SparkConstants.Statement;
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Stat);
                // The Option fills the slot itself, so slot 1 is handled both when a semicolon is
                // present and when it is absent.
                case 1: return Semicolon.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }

        private static Factory1164 factory;
        [ExcludeFromCodeCoverage]
        private class Factory1164 : Zenletia.Common.AST.Factory<SparkStatement, SparkStatement.Builder> {
            protected override SparkStatement CreateErrorNode(ref LocationInfo location) {
                return new SparkStatement(ref location);
            }

            protected override SparkStatement CreateErrorNode(Sequence<PlainAtom> text) {
                return new SparkStatement(text);
            }

            public override SparkStatement.Builder CreateBuilder(SparkStatement node) {
                return new SparkStatement.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SparkStatement, SparkStatement.Builder> Factory {
            get {
                return factory ?? (factory = new SparkStatement.Factory1164());
            }
        }
        [ExcludeFromCodeCoverage]
        public SparkStatement Copy(ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = SparkEmit.Instance.CreateStatement((stat??this.Stat), 
                semicolon.HasValue? (semicolon.Value?(Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Semicolon:Option.Empty) : this.Semicolon);

            base.TrackCopy(result, trackerTokenSource);

            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SparkEmit.Instance.CreateStatement(ctx.Apply(Stat), ctx.Apply(Semicolon));
        }

        private const long uniqueKey = 638361719743187660L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkStatement> {
            public override long Key { 
                get {
                    return SparkStatement.uniqueKey;
                }
            }
            protected override void WriteChildren(SparkStatement node, SerializerContext ctx) {
                ctx.Write(node.Stat);
                node.Semicolon.Serialize(ctx);
            }
            /// <summary>
            /// Uses the filler constructor, so a null Stat read from the stream is not rejected
            /// here.
            /// </summary>
            protected override SparkStatement CreateObject(SerializerContext ctx) {
                return new SparkStatement((ISqlStatement)ctx.Read(), (Option<SqlPunctuator>.Read(ctx)), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SparkStatement> {
            private Zenletia.Common.AST.BaseBuilder.Member<ISqlStatement> stat;
            /// <summary>
            /// Set to true only when the origin has a semicolon. An origin without one leaves this
            /// null rather than false, and BuildImpl relies on that.
            /// </summary>
            private bool? semicolon;

            public Builder(SparkStatement origin = null) : base(origin) {
                if(origin != null) {
                    this.stat.Value = origin.Stat;
                    if(origin.Semicolon.HasValue) {
                        this.semicolon = origin.Semicolon.HasValue;
                    }
                }
            }

            public override int TypeId {
                get {
                    return SparkConstants.Statement;
                }
            }

            public ISqlStatement Stat {
                get {
                    return this.stat.Value;
                }
                set {
                    // The setter cannot clear Stat. A null value throws immediately instead of
                    // surfacing later at build time.
                    this.stat.SetValue(value??throw new ArgumentNullException("value", "Stat value can't be null."), this);
                }
            }
            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> {
                // The member is passed by ref so that the base builder can store the nested
                // builder in this field. GetValue then builds it when BuildImpl runs.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlStatement, TNode, TBuilder>(factory, ref this.stat);
            }

            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlStatement {
                this.stat.SetBuilder(builder, this);
            }
                        
            /// <summary>
            /// The proxy reaches the stat field by ref, so edits made through it affect this
            /// builder directly.
            /// </summary>
            public MemberProxy<ISqlStatement> GetStatSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, ISqlStatement>(this, b => ref b.stat);
            }
            public bool? Semicolon {
                get {
                    return this.semicolon;
                }
                set {
                    this.semicolon = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// With an origin, the result is a copy of that origin. Without one, SparkEmit builds a
            /// new statement from the resolved Stat, the semicolon flag and the comments. An
            /// ArgumentNullException from that path becomes a missing-member exception.
            /// </summary>
            protected override SparkStatement BuildImpl() {
                if(this.Origin != null) {
                    // An unchanged semicolon is passed as null so that Copy keeps the origin's own
                    // token. Origin with ";": the field is true, and true == true yields null, so
                    // the token is kept. If the field is set to false, false is passed and the
                    // semicolon is removed. Origin without ";": the field is null, and null ==
                    // false is false, so null is passed and the option stays empty. If the field
                    // is set to true, a new semicolon is added.
                    return this.Origin.Copy(this.stat.GetValue(), this.semicolon == this.Origin.Semicolon.HasValue ? null : this.semicolon, this.CopyTrackerToken);
                }
                try {
                    return SparkEmit.Instance.Statement(this.stat.GetValue(), this.semicolon,this.Comments);
                } catch (ArgumentNullException nex) {
                    throw this.GetMissingMemberException(nex);
                }
            }
        }
    }
}
