/*
 * Models a T-SQL name written with a double dot, where the schema left out between the dots is
 * filled in as "dbo". Names, GetName and ToNameExpr each place that schema between the optional
 * Left prefix and Right. The node has three slots, Left, DoubleDot and Right, and GetSlot,
 * Replace, Copy and the Serializer all visit them in that order. The internal constructors reject
 * a null DoubleDot or Right, while the protected constructors used for serialization, error nodes
 * and derived types skip that check. The nested Builder collects Left and Right, then either
 * copies its origin or emits a fresh node through TSqlEmit.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDoubleDotIdentifier : SqlName, ITSqlAst
    {
        /// <summary>
        /// Used by Names and ToNameExpr. GetName writes the literal "dbo" itself rather than
        /// reading this constant, so the two must be changed together.
        /// </summary>
        const string DefaultSchema = "dbo";
        /// <summary>
        /// Optional prefix before the double dot. When it is absent, every name form starts at the
        /// schema.
        /// </summary>
        public readonly Option<SqlSimpleName> Left;
        public readonly SqlOperator DoubleDot;
        public readonly SqlSimpleName Right;

        public override IEnumerable<string> Names
        {
            get
            {
                // Example: a Left whose Names are "db" with Right "t" yields "db", "dbo", "t";
                // with no Left the sequence is "dbo", "t".
                if (this.Left.HasValue)
                    foreach (var name in this.Left.Value.Names)
                        yield return name;
                yield return DefaultSchema;
                yield return this.Right.Name.Text;
            }
        }

        public override string GetName(NameFormat format)
        {
            // When the Qualified flag is clear, only Right's name is returned.
            if ((format & NameFormat.Qualified) == 0)
                return this.Right.GetName(format);

            else if ((format & NameFormat.Fullname) == NameFormat.Fullname)
            {
                // Example with Fullname: Left "db" and Right "t" give "db.dbo.t"; no Left gives
                // "dbo.t". A Left whose GetName returns an empty string is treated the same as no
                // Left.
                string prefixName = !this.Left.HasValue
                    ? string.Empty
                    : this.Left.Value.GetName(format);
                return prefixName
                    + (string.IsNullOrEmpty(prefixName) ? "dbo." : ".dbo.")
                    + this.Right.GetName(format);
            }
            else
                return this.Right.GetName(format);
        }

        public override SqlExprName ToNameExpr()
        {
            // Builds a left-nested qualified expression. Without Left the result is (dbo).t; with
            // Left it is ((left).dbo).t.
            SqlEmit emit = SqlEmit.Instance;
            SqlSingleNameExpr schema = emit.SingleNameExpr(DefaultSchema);
            SqlExprName name = this.Right.ToNameExpr();
            if (!Left.HasValue)
                return emit.QualifiedNameExpr(schema, name);

            return emit.QualifiedNameExpr(
                emit.QualifiedNameExpr(this.Left.Value.ToNameExpr(), schema),
                name);
        }

        [ExcludeFromCodeCoverage()]
        static bool MemberValidation(SqlOperator doubleDot, SqlSimpleName right)
        {
            // DoubleDot is checked first, so when both are null the exception names DoubleDot.
            // Left is not checked because it is an Option.
            var fails = doubleDot == null ? "DoubleDot" : right == null ? "Right" : null;
            if (fails != null)
                throw new ArgumentNullException(fails, "TSqlDoubleDotIdentifier must not contain null members.");
            return true;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer and either throws or returns
        /// true, so the conditional always passes left through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDoubleDotIdentifier(Option<SqlSimpleName> left, SqlOperator doubleDot, SqlSimpleName right) : this(MemberValidation(doubleDot, right) ? left : default, doubleDot, right, 0) { }

        [ExcludeFromCodeCoverage]
        internal TSqlDoubleDotIdentifier(Option<SqlSimpleName> left, SqlOperator doubleDot, SqlSimpleName right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(doubleDot, right) ? left : default, doubleDot, right) { }

        /// <summary>
        /// The unused int parameter keeps this overload apart from the internal one with the same
        /// first three parameters. It does no null validation and is the one the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlDoubleDotIdentifier(Option<SqlSimpleName> left, SqlOperator doubleDot, SqlSimpleName right, int __filler)
            : base(0)
        {
            // Reads InitToken, which the static constructor sets from
            // TSqlLanguageServices.InitToken; the value itself is discarded.
            _ = InitToken;
            this.Left = left;
            this.DoubleDot = doubleDot;
            this.Right = right;
        }

        [ExcludeFromCodeCoverage()]
        protected TSqlDoubleDotIdentifier(ref LocationInfo locationInfo, Option<SqlSimpleName> left, SqlOperator doubleDot, SqlSimpleName right)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Left = left;
            this.DoubleDot = doubleDot;
            this.Right = right;
        }

        /// <summary>
        /// Error-node constructor: the members stay at their defaults, and isError is forwarded to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlDoubleDotIdentifier(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected internal TSqlDoubleDotIdentifier(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError as true; NodeFactory uses this overload to create error nodes from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TSqlDoubleDotIdentifier(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected TSqlDoubleDotIdentifier(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return TSqlConstants.DoubleDotIdentifier; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order must match SlotCount (3) and the Serializer's write order. Left fills
            // through its Option, which also covers an absent Left.
            switch (index)
            {
                case 0: return this.Left.Fill(ref slot);
                case 1: return slot.Fill(this.DoubleDot);
                case 2: return slot.Fill(this.Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 3; } }

        public const string NodeName = "DoubleDotIdentifier";
        static readonly Zenletia.Common.Nil InitToken;
        static NodeFactory factory;

        [ExcludeFromCodeCoverage()]
        public static Factory<TSqlDoubleDotIdentifier, Builder> Factory
        {
            // The factory is created on the first access to this property and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage()]
        public TSqlDoubleDotIdentifier Copy(Option<SqlSimpleName>? left = default(Option<SqlSimpleName>?), SqlSimpleName right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlEmit emit = TSqlEmit.Instance;
            TSqlDoubleDotIdentifier result = emit.CreateDoubleDotIdentifier(left ?? Left, this.DoubleDot, right ?? Right);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            TSqlEmit emit = TSqlEmit.Instance;
            // Applies the replacer to each member in slot order and emits a new node from the
            // results.
            return emit.CreateDoubleDotIdentifier(
                ctx.Apply(Left),
                ctx.Apply(DoubleDot),
                ctx.Apply(Right));
        }

        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        static TSqlDoubleDotIdentifier()
        {
            // Runs before the first instance is constructed, so every constructor's read of
            // InitToken sees the assigned value.
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage()]
        class NodeFactory : Factory<TSqlDoubleDotIdentifier, Builder>
        {
            protected override TSqlDoubleDotIdentifier CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDoubleDotIdentifier(ref location);
            }

            protected override TSqlDoubleDotIdentifier CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDoubleDotIdentifier(text);
            }

            public override TSqlDoubleDotIdentifier.Builder CreateBuilder(TSqlDoubleDotIdentifier node)
            {
                return new TSqlDoubleDotIdentifier.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDoubleDotIdentifier>
        {
            const long uniqueKey = 639276723842484360L;

            [ExcludeFromCodeCoverage()]
            public override long Key
            {
                get { return uniqueKey; }
            }

            [ExcludeFromCodeCoverage()]
            protected override void WriteChildren(TSqlDoubleDotIdentifier node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // CreateObject reads in this same order (Option, then operator, then simple name);
                // reordering either side breaks round-tripping.
                node.Left.Serialize(ctx);
                ctx.Write<SqlOperator>(node.DoubleDot);
                ctx.Write<SqlSimpleName>(node.Right);
            }

            [ExcludeFromCodeCoverage()]
            protected override TSqlDoubleDotIdentifier CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unvalidated filler constructor, so deserialized nulls are not
                // rejected here.
                return new TSqlDoubleDotIdentifier(
                    Option<SqlSimpleName>.Read(ctx),
                    (SqlOperator)ctx.Read(),
                    (SqlSimpleName)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TSqlDoubleDotIdentifier>
        {
            /// <summary>
            /// Copies Left only when the origin has one, plus Right. DoubleDot is not stored in the
            /// builder: BuildImpl either reuses the origin's operator through Copy or leaves it to
            /// TSqlEmit.
            /// </summary>
            [ExcludeFromCodeCoverage()]
            public Builder(TSqlDoubleDotIdentifier origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Left.HasValue)
                        left.Value = origin.Left.Value;
                    right.Value = origin.Right;
                }
            }

            [ExcludeFromCodeCoverage()]
            public override int TypeId
            {
                get { return TSqlConstants.DoubleDotIdentifier; }
            }

            Member<SqlSimpleName> left;

            [ExcludeFromCodeCoverage()]
            public SqlSimpleName Left
            {
                get { return left.Value; }
                // Left accepts null, whereas the Right setter throws on null.
                set { this.left.SetValue(value, this); }
            }

            [ExcludeFromCodeCoverage()]
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSimpleName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref this.left);
            }

            [ExcludeFromCodeCoverage()]
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSimpleName
            {
                this.left.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage()]
            public MemberProxy<SqlSimpleName> GetLeftSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's left field
                // in place.
                return CreateMemberProxy(this, (builder) => ref builder.left);
            }

            Member<SqlSimpleName> right;

            [ExcludeFromCodeCoverage()]
            public SqlSimpleName Right
            {
                get { return right.Value; }
                set { this.right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage()]
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSimpleName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref this.right);
            }

            [ExcludeFromCodeCoverage()]
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSimpleName
            {
                this.right.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage()]
            public MemberProxy<SqlSimpleName> GetRightSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.right);
            }

            [ExcludeFromCodeCoverage()]
            protected override TSqlDoubleDotIdentifier BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A nested Left builder takes priority over a stored Left value: its Build
                    // result is wrapped with Option.New and passed to Copy together with Right and
                    // the copy-tracker token.
                    TSqlDoubleDotIdentifier result = this.Origin.Copy(Option.New((this.left.Builder as IBuilder<SqlSimpleName>)?.Build() ?? this.left.Value), this.right.GetValue(), this.CopyTrackerToken);
                    return result;
                }
                else
                {
                    TSqlEmit emit = TSqlEmit.Instance;
                    try
                    {
                        // Without an origin, a new node is emitted from Right, Left and the
                        // builder's comments. Any ArgumentNullException from a missing member is
                        // rethrown as the builder's missing-member exception.
                        return emit.DoubleDotIdentifier(this.right.GetValue(), (this.left.Builder as IBuilder<SqlSimpleName>)?.Build() ?? this.left.Value, this.Comments);
                    }
                    catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
                }
            }
        }
    }
}
