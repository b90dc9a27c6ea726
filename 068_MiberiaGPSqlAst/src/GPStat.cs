#pragma warning disable 1591

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.Pg.Sql.Ast.PgEmit;
using static Miberia.Pg.Sql.Ast.PgLanguageServices;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// Enacapsulates the AST representation of Stat
    /// </summary>
    public class GPStat : PgStat, IGPAst
    {

        /// <summary>
        /// Name of the Stat node.
        /// </summary>
        public new const string NodeName = "Stat";
    
        /// <summary>
        /// Read in every constructor so the static constructor runs, and with it the GP language
        /// services initialization, before any instance exists.
        /// </summary>
        readonly static Nil InitToken;

        /// <summary>
        /// The factory used to instantiate this node.
        /// </summary>
        static NodeFactory factory;

        static GPStat()
        {
            InitToken = GPLanguageServices.InitToken;
        }

        /// <summary>
        /// Validates first, then forwards to the unchecked constructor; the int argument only
        /// selects that overload, and the ternary never yields null because validation throws
        /// instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPStat(ISqlStatement stat, Option<SqlPunctuator> semicolon) : this(MemberValidation(stat) ? stat : null, semicolon, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(ISqlStatement stat)
        {
            // Only Stat is required; a missing semicolon is an empty Option rather than null, so
            // it is never rejected here.
            var invalidMember =
                stat == null ? NodeName : null;

            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, $"GPStat must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected GPStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler) : base(stat, semicolon, 0)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal GPStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stat) ? stat : null, semicolon) {}
        [ExcludeFromCodeCoverage]
        protected GPStat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon) : base(ref locationInfo, stat, semicolon)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected GPStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
          _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal GPStat(Sequence<PlainAtom> text) : base(text)
        {
          _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal GPStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
          _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected GPStat(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.Stat;

        /// <summary>
        /// Slot order must match the serializer's write order and the Replace argument order:
        /// statement at 0, optional semicolon at 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Stat),
            1 => Semicolon.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The public node factory that produces the Stat ast node or its builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<GPStat, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Factory that produces an instance of ast node: Stat or its builder using predefined production rules.
        /// </summary>
        class NodeFactory : Factory<GPStat, Builder> {
            protected override GPStat CreateErrorNode(ref LocationInfo location) => new GPStat(ref location);
            protected override GPStat CreateErrorNode(Sequence<PlainAtom> text) => new GPStat(text);
            public override Builder CreateBuilder(GPStat node) => new Builder(node);
        }

        /// <summary>
        /// Serializer used by the seserializer plugin to write and read this node.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPStat>
        {
            /// <summary>
            /// The key identifies this node type in a serialized stream; changing it makes
            /// previously written data unreadable as this type.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(GPStat node, SerializerContext ctx)
            {
                ctx.Write(node.Stat);
                node.Semicolon.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unchecked constructor, so a null statement read from the stream is not
            /// rejected here. Reads must follow the write order: statement, then semicolon.
            /// </summary>
            protected override GPStat CreateObject(SerializerContext ctx)
            {
                return new GPStat(
                    (ISqlStatement)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx), 0
                );
            }
        }

        const long uniqueKey = 639276723828076626L;

        /// <summary>
        /// Builder class used to produce stat ast nodes under a controlled step by step assembly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<GPStat>
        {
            BaseBuilder.Member<ISqlStatement> stat;
            /// <summary>
            /// Tri-state: null leaves the choice to inference, true forces a semicolon, false omits
            /// it.
            /// </summary>
            bool? semicolon;

            public Builder(GPStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    stat.Value = origin.Stat;
                    // Only a present semicolon is recorded as true; an origin without one leaves
                    // the value null rather than false.
                    if(origin.Semicolon.HasValue) semicolon = origin.Semicolon.HasValue;
                }
            }

            public override int TypeId => GPConstants.Stat;

            /// <summary>
            /// Gets or sets the value for the Stat child of the Stat node under construction.
            /// </summary>
            /// <value>The builder for the Stat child of the Stat node under construction.</value>
            public ISqlStatement Stat
            {
                get => stat.Value;
                set => stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this);
            }

            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:class, ISqlStatement where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref stat);

            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:class, ISqlStatement => stat.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the member by reference, so writes through it change this
            /// builder's state directly.
            /// </summary>
            public MemberProxy<ISqlStatement> GetStatSlot() => CreateMemberProxy(this, static builder => ref builder.stat);

            /// <summary>
            /// Gets or sets the presence or absence of of a <see cref="SqlPunctuator"/> representing a semicolon in code generation.
            /// </summary>
            /// <value><c>true</c>: includes the semicolon. <c>false</c>: omits the semicolon. <c>null</c>: auto-infer.</value>
            public bool? Semicolon
            {
                get => semicolon;
                set
                {
                    semicolon = value;
                    SetModified();
                }
            }

            protected override GPStat BuildImpl()
            {
                // With an origin the node is rebuilt through Copy, so unset members keep the
                // origin's values and the copy is tracked.
                if (Origin != null) return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
                try
                {
                    return GPEmit.Instance.Stat(stat.GetValue(), semicolon, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-member failure from the emitter into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Produces a copy with all of the provided replaced children.
        /// </summary>

        [ExcludeFromCodeCoverage]
        public GPStat Copy(ISqlStatement stat = null,bool? semicolon=null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null semicolon argument keeps the current one; true supplies a fresh semicolon
            // punctuator and false an empty Option. For example, Copy(semicolon: false) drops the
            // semicolon while keeping Stat.
            var newNode = GPEmit.Instance.CreateStat(stat ?? Stat, semicolon.HasValue?(semicolon.Value?(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Semicolon:(Option<SqlPunctuator>)Option.Empty):Semicolon);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => GPEmit.Instance.CreateStat(
            ctx.Apply(Stat),
            ctx.Apply(Semicolon)
        );

        /// <summary>
        /// Language services used by this node to support language operations.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => GPLanguageServices.Instance;
    }
}
#pragma warning restore 1591
