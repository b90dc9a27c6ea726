/*
 * Holds the start of a CREATE PROCEDURE statement as a node with four children in a fixed order:
 * the Create keyword, a StartOptions sequence, the Procedure keyword and an optional IfNotExists
 * clause. The internal constructors check the three required members and then chain to protected
 * constructors that assign the fields. The error-node constructors skip that check. GetSlot, the
 * serializer and Replace all visit the children in the same order 0 to 3. Copy, Replace and the
 * Builder never change a node; they make a new one through BQEmit, and the Builder calls Copy when
 * it was seeded from an existing node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.Serialization;

namespace Miberia.BQ.Sql.Ast
{
    public class BQCreateProcedureStart : SqlCreateProcedureStart, IBQAst
    {
        public const string NodeName = "CreateProcedureStart";
        
        /// <summary>
        /// Kept as an Option so that a missing IF NOT EXISTS clause needs no null; it is slot 3 and
        /// is the last child the serializer writes.
        /// </summary>
        [Last]
        public readonly Option<SqlIfNotExists> IfNotExists;

        private static readonly Nil InitToken;

        /// <summary>
        /// Reading BQLanguageServices.InitToken here ties the first use of this type to
        /// BQLanguageServices' static initialization; every instance constructor touches InitToken
        /// as well.
        /// </summary>
        static BQCreateProcedureStart()
        {
            InitToken = BQLanguageServices.InitToken;
        }
        

        /// <summary>
        /// MemberValidation runs inside the chained call, so a null Create, StartOptions or
        /// Procedure throws ArgumentNullException before any base constructor runs. The ternary
        /// always yields create, because validation either returns true or throws. IfNotExists is
        /// not checked, since an empty Option is a legal value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQCreateProcedureStart(
            SqlKeyword create,
            Sequence<SqlStartOption> startOptions,
            SqlKeyword procedure,
            Option<SqlIfNotExists> ifNotExists)
            : this(MemberValidation(create, startOptions, procedure) ? create : null, startOptions, procedure, ifNotExists, 0)
        {

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword create,
            Sequence<SqlStartOption> startOptions,
            SqlKeyword procedure)
        {
            // Only the first null member is reported, tested in the order Create, StartOptions,
            // Procedure; for example, a null create together with a null procedure is reported as
            // "Create".
            var missingMember = create == null        ? "Create" :
                                startOptions == null  ? "StartOptions" :
                                procedure == null     ? "Procedure" : null;

            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "BQCreateProcedureStart must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// This constructor differs from the validated one only by the unused __filler parameter,
        /// and it skips validation; the serializer rebuilds nodes through it, and the validated
        /// constructor calls it after its check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQCreateProcedureStart(
            SqlKeyword create,
            Sequence<SqlStartOption> startOptions,
            SqlKeyword procedure,
            Option<SqlIfNotExists> ifNotExists,
            int __filler) : base(create, startOptions, procedure, 0)
        {
            _ = InitToken;
            this.IfNotExists = ifNotExists;
        }

        /// <summary>
        /// This is the validated path for nodes that carry source location; it applies the same
        /// null check before the location-aware protected constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQCreateProcedureStart(
            SqlKeyword create,
            Sequence<SqlStartOption> startOptions,
            SqlKeyword procedure,
            Option<SqlIfNotExists> ifNotExists,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, startOptions, procedure) ? create : null, startOptions, procedure, ifNotExists)
        {

        }

        [ExcludeFromCodeCoverage]
        protected BQCreateProcedureStart(
            ref LocationInfo locationInfo,
            SqlKeyword create,
            Sequence<SqlStartOption> startOptions,
            SqlKeyword procedure,
            Option<SqlIfNotExists> ifNotExists) : base(ref locationInfo, create, startOptions, procedure)
        {
            _ = InitToken;
            this.IfNotExists = ifNotExists;
        }
        
        /// <summary>
        /// Error-node constructors such as this one assign no children, so IfNotExists keeps its
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQCreateProcedureStart(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQCreateProcedureStart(Sequence<PlainAtom> text):
            base(text) 
        {
            _ = InitToken;
        }
      
        /// <summary>
        /// This always passes isError: true; NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQCreateProcedureStart(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
      
        [ExcludeFromCodeCoverage]
        protected BQCreateProcedureStart(PlainAtom node) : 
            base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.CreateProcedureStart;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot numbers match the serializer's write order and the Builder's docs: 0
            // Create, 1 StartOptions, 2 Procedure, 3 IfNotExists; any other index throws. The
            // Sequence and Option members fill the slot themselves.
            switch (index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return StartOptions.Fill(ref slot);
                case 2: return slot.Fill(this.Procedure);
                case 3: return IfNotExists.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQCreateProcedureStart, BQCreateProcedureStart.Builder>
        {
            protected override BQCreateProcedureStart CreateErrorNode(ref LocationInfo location)
            {
                return new BQCreateProcedureStart(ref location);
            }

            protected override BQCreateProcedureStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQCreateProcedureStart(text);
            }

            public override BQCreateProcedureStart.Builder CreateBuilder(BQCreateProcedureStart node)
            {
                return new BQCreateProcedureStart.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<BQCreateProcedureStart, BQCreateProcedureStart.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public BQCreateProcedureStart Copy(
            Sequence<SqlStartOption> startOptions = null,
            Option<SqlIfNotExists>? ifNotExists = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreateCreateProcedureStart(
                this.Create,
                startOptions ?? this.StartOptions,
                this.Procedure,
                ifNotExists.HasValue ? ifNotExists.Value: this.IfNotExists);

            TrackCopy(copy, trackerTokenSource);
            
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The replacer context is applied to each child in slot order, and a new node is
            // emitted from the results.
            return BQEmit.Instance.CreateCreateProcedureStart(
                ctx.Apply(this.Create), 
                ctx.Apply(this.StartOptions), 
                ctx.Apply(this.Procedure), 
                ctx.Apply(this.IfNotExists));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => BQLanguageServices.Instance;

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQCreateProcedureStart>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(BQCreateProcedureStart node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.StartOptions.Serialize(ctx);
                ctx.Write(node.Procedure);
                node.IfNotExists.Serialize(ctx);
            }

            protected override BQCreateProcedureStart CreateObject(SerializerContext ctx)
            {
                // Children are read in exactly the order WriteChildren wrote them, and the
                // constructor used is the one that skips validation.
                return new BQCreateProcedureStart(
                    (SqlKeyword)ctx.Read(),
                    Sequence<SqlStartOption>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    __filler: 0);
            }
        }

        private const long uniqueKey = 639276723730182864L;

        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQCreateProcedureStart>
        {
            /// <summary>
            /// startOptions holds a sequence that was set directly, while startOptionsBuilder is
            /// made from it lazily; BuildImpl prefers the builder's result when a builder exists.
            /// </summary>
            private Sequence<SqlStartOption> startOptions;
            private SequenceBuilder<SqlStartOption> startOptionsBuilder;
            private BaseBuilder.Member<SqlIfNotExists> ifNotExists;
            
            
            public Builder(BQCreateProcedureStart origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.startOptions = origin.StartOptions;
                    // The origin's IfNotExists is copied only when present, so for an origin
                    // without the clause the member stays unset.
                    if(origin.IfNotExists.HasValue) this.ifNotExists.Value = origin.IfNotExists.Value;
                }
            }
            
            public override int TypeId => BQConstants.CreateProcedureStart;

            #region Properties
            
            /// <summary>
            /// Gets a sequence builder for <see cref="StartOptions"/>
            /// </summary>
            public SequenceBuilder<SqlStartOption> StartOptionsBuilder => startOptionsBuilder ?? (startOptionsBuilder = CreateSequenceBuilder(this.startOptions));

            /// <summary>
            /// Gets or sets a <see cref="Sequence{SqlStartOption}" /> node, assigned to 1 (StartOptions) slot.
            /// </summary>
            /// <value>A <see cref="Sequence{SqlStartOption}" />.</value>
            /// <remarks>
            /// <para>
            /// By setting this property you will automatically reset the <see cref="StartOptionsBuilder" /> member.
            /// </para>
            /// <para>
            /// By getting this property you may receive null if it has not been explicitely set,
            /// in this case you should get the value from the corresponding <see cref="StartOptionsBuilder" />.
            /// </para>
            /// </remarks>
            public Sequence<SqlStartOption> StartOptions { get => startOptions; set { startOptions = value; SetModified(); startOptionsBuilder = null; } }

      
            /// <summary>
            /// Gets or sets a <see cref="SqlIfNotExists"/> node, assigned to 3 (IfNotExists) slot.
            /// By getting this property you may receive null if it has not been previously built 
            /// </summary>
            /// <value>A <see cref="SqlIfNotExists"/>.</value>
            public SqlIfNotExists IfNotExists
            {
                get => this.ifNotExists.Value;
                set => this.ifNotExists.SetValue(value, this);  
            }

            /// <summary>
            /// Gets a Builder for <see cref="IfNotExists"/>
            /// </summary>
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref ifNotExists);

            /// <summary>
            /// Sets a Builder for <see cref="IfNotExists"/>
            /// </summary>
            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
                => this.ifNotExists.SetBuilder(builder, this);

            /// <summary>
            /// Gets a proxy object to set a member on <see cref="IfNotExists"/>
            /// <para>Accessing the member may also get the proxy out of sync. This must be prevented.</para>
            /// </summary>
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
                => CreateMemberProxy(this, b => ref b.ifNotExists);


            #endregion

            protected override BQCreateProcedureStart BuildImpl()
            {
                // A nested builder's result takes precedence over a stored value. With an origin,
                // the IfNotExists value is wrapped in Option.New, so Copy takes it as an explicit
                // value and does not keep the origin's. Without an origin, the node is emitted
                // through BQEmit together with Comments.
                if (Origin != null)
                {
                    return Origin.Copy(
                        startOptionsBuilder?.Build() ?? startOptions,
                        Option.New(ifNotExists.Builder?.Build() ?? ifNotExists.Value),
                        CopyTrackerToken
                        );
                }
                else
                {
                    try
                    {
                       return BQEmit.Instance.CreateProcedureStart(
                            startOptionsBuilder?.Build() ?? startOptions,
                            ifNotExists.Builder?.Build() ?? ifNotExists.Value,
                            Comments
                            );
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // This turns an ArgumentNullException from a missing member into the
                        // builder's own missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}
