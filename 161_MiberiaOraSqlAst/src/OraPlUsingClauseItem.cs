/*
 * Defines a syntax-tree node for one item of a using clause: optional IN and OUT keywords, plus an
 * argument expression that is stored by the SqlUsingItem base. Only the argument must be non-null;
 * each keyword is an Option that may be empty. Slots, serialization and Replace visit the children
 * in the order In, Out, Argument. The nested Builder represents each keyword as a nullable bool,
 * and Copy turns that bool back into a keyword or an empty option.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;

    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode.Model;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;


    public partial class OraPlUsingClauseItem : SqlUsingItem
    {
        [Compound.First]
        public readonly Option<SqlKeyword> In;
        [Compound.After("In")]
        public readonly Option<SqlKeyword> Out;
        public const string NodeName = "PlUsingClauseItem";
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723780498190L;

        /// <summary>
        /// In and Out are not checked because an empty Option is a valid value for them; only a
        /// null Argument throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr argument)
        {
            string missingMember = argument is null ? "Argument" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraPlUsingClauseItem must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlUsingClauseItem(Option<SqlKeyword> @in, Option<SqlKeyword> @out, SqlExpr argument) : this(MemberValidation(argument) ? @in : default, @out, argument, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPlUsingClauseItem(Option<SqlKeyword> @in, Option<SqlKeyword> @out, SqlExpr argument, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(argument) ? @in : default, @out, argument) { }

        /// <summary>
        /// The unused int parameter separates this non-validating overload. The argument and a zero
        /// go to the base, which holds Argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlUsingClauseItem(Option<SqlKeyword> @in, Option<SqlKeyword> @out, SqlExpr argument, int __filler)
            : base(argument, 0)
        {
            _ = InitToken;
            In = @in;
            Out = @out;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlUsingClauseItem(ref LocationInfo locationInfo, Option<SqlKeyword> @in, Option<SqlKeyword> @out, SqlExpr argument)
            : base(ref locationInfo, argument)
        {
            _ = InitToken;
            In = @in;
            Out = @out;
        }

        /// <summary>
        /// Error-node constructors leave In and Out at their default values and set no argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlUsingClauseItem(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlUsingClauseItem(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlUsingClauseItem(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlUsingClauseItem(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlUsingClauseItem;
            }
        }

        /// <summary>
        /// Keyword slots are filled through Option.Fill, so an empty option fills its slot in
        /// whatever way Option defines. Argument is a compound child. Any index outside 0 to 2
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return In.Fill(ref slot);
                case 1:
                    return Out.Fill(ref slot);
                case 2:
                    return slot.Fill((ICompound)Argument);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlUsingClauseItem, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public OraPlUsingClauseItem Copy(bool? @in = default, bool? @out = default, SqlExpr argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraPlUsingClauseItem copy = OraEmit.Instance.CreatePlUsingClauseItem(
                @in.HasValue
                    ? (@in.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.In : (Option<SqlKeyword>)Option.Empty)
                    : In,
                @out.HasValue
                    ? (@out.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Out : (Option<SqlKeyword>)Option.Empty)
                    : Out,
                argument ?? Argument);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through the replacer context, and the emitter builds the replacement in
        /// the order In, Out, Argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlUsingClauseItem(ctx.Apply<SqlKeyword>(In), ctx.Apply<SqlKeyword>(Out), ctx.Apply<SqlExpr>(Argument));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        static OraPlUsingClauseItem()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlUsingClauseItem, Builder>
        {
            protected override OraPlUsingClauseItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlUsingClauseItem(ref location);
            }

            protected override OraPlUsingClauseItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlUsingClauseItem(text);
            }

            public override Builder CreateBuilder(OraPlUsingClauseItem node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlUsingClauseItem>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The two options serialize themselves before the argument is written. CreateObject
            /// must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(OraPlUsingClauseItem node, SerializerContext ctx)
            {
                node.In.Serialize(ctx);
                node.Out.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Argument);
            }

            protected override OraPlUsingClauseItem CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so the deserialized argument is not checked
                // for null.
                return new OraPlUsingClauseItem(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Each keyword is a tri-state flag: null leaves it as the origin had it, and true or false
        /// forces it to be present or absent. The argument uses a builder member that can hold a
        /// value or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlUsingClauseItem>
        {
            private bool? @in;
            private bool? @out;
            private BaseBuilder.Member<SqlExpr> argument;

            public Builder(OraPlUsingClauseItem origin = null)
                : base(origin)
            {
                // Each flag is set to true only when the origin has that keyword; otherwise it
                // stays null, never false. Building an unchanged builder therefore keeps the
                // origin's empty options.
                if (origin is not null)
                {
                    if (origin.In.HasValue)
                    {
                        @in = origin.In.HasValue;
                    }
                    if (origin.Out.HasValue)
                    {
                        @out = origin.Out.HasValue;
                    }
                    argument.Value = origin.Argument;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.PlUsingClauseItem;
                }
            }

            /// <summary>
            /// Setting false removes the keyword on build, while null keeps the origin's choice.
            /// With no origin, the value goes to the emitter as it is.
            /// </summary>
            public bool? In
            {
                get
                {
                    return @in;
                }
                set
                {
                    @in = value;
                    SetModified();
                }
            }

            public bool? Out
            {
                get
                {
                    return @out;
                }
                set
                {
                    @out = value;
                    SetModified();
                }
            }

            public SqlExpr Argument
            {
                get
                {
                    return argument.Value;
                }
                set
                {
                    // Null is rejected at once; Argument is the only member that is required to be
                    // present.
                    argument.SetValue(value ?? throw new ArgumentNullException("value", "Argument value can't be null."), this);
                }
            }

            public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref argument);
            }

            public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                argument.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetArgumentSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.argument);
            }

            /// <summary>
            /// With an origin, the flags go through Copy's null, true and false rules. Without one,
            /// the emitter receives the argument first and then the flags and comments. An
            /// ArgumentNullException is turned into a missing-member error.
            /// </summary>
            protected override OraPlUsingClauseItem BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(@in, @out, argument.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlUsingClauseItem(argument.GetValue(), @in, @out, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
