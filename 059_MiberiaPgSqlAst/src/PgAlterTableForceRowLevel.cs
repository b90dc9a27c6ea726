/*
 * Models an ALTER TABLE action made of an optional NO keyword, a FORCE keyword and a
 * row-level-security node as one immutable node in the Pg syntax tree. The children always appear
 * in the order No, Force, RowLevel in slots, serialization and Replace. The internal constructors
 * check Force and RowLevel for null before handing off to protected constructors that store the
 * fields. The error-node constructors leave those fields unset. New instances come from PgEmit by
 * way of Copy, Replace or the nested Builder, which rebuilds from an existing node through Copy or
 * builds from scratch.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    public class PgAlterTableForceRowLevel : SqlAlterTableAction, IPgAst
    {
        public const string NodeName = "AlterTableForceRowLevel";
        public readonly Option<SqlKeyword> No;
        public readonly SqlKeyword Force;
        public readonly PgRowLevelSecurity RowLevel;

        // Loading token.
        private static readonly Nil InitToken;

        /// <summary>
        /// Reading PgLanguageServices.InitToken here makes that class finish its static
        /// initialization first. Each instance constructor reads InitToken, so this static
        /// constructor has run before any node exists.
        /// </summary>
        static PgAlterTableForceRowLevel()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Checks Force before RowLevel, so when both are null the exception names Force. It either
        /// throws ArgumentNullException or returns true, never false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword force, PgRowLevelSecurity rowLevel)
        {
            var parameter = force == null ? "Force" : rowLevel == null ? "RowLevel" : null;
            if (parameter != null)
            {
                throw new ArgumentNullException(parameter, "PgAlterTableForceRowLevel must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validation runs in the chained-constructor arguments, so it throws before any field is
        /// assigned. It can only return true, so the conditional always passes no through and
        /// default is never chosen. The trailing 0 picks the protected overload that takes no
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableForceRowLevel(Option<SqlKeyword> no, SqlKeyword force, PgRowLevelSecurity rowLevel) : this(MemberValidation(force, rowLevel) ? no : default, force, rowLevel, 0) { }

        /// <summary>
        /// Runs the same validation, then forwards the location to the protected constructor that
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableForceRowLevel(Option<SqlKeyword> no, SqlKeyword force, PgRowLevelSecurity rowLevel, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(force, rowLevel) ? no : default, force, rowLevel) { }

        /// <summary>
        /// The unused __filler only makes this signature differ from the internal three-argument
        /// one. The children are stored unchecked, and the Serializer calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableForceRowLevel(Option<SqlKeyword> no, SqlKeyword force, PgRowLevelSecurity rowLevel, int __filler)
            : base(0)
        {
            // Preventing unused member access.
            _ = InitToken;

            this.No = no;
            this.Force = force;
            this.RowLevel = rowLevel;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableForceRowLevel(ref LocationInfo locationInfo, Option<SqlKeyword> no, SqlKeyword force, PgRowLevelSecurity rowLevel)
            : base(ref locationInfo, false)
        {
            // Preventing unused member access.
            _ = InitToken;

            this.No = no;
            this.Force = force;
            this.RowLevel = rowLevel;
        }

        /// <summary>
        /// Sets no children and passes isError straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableForceRowLevel(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Preventing unused member access.
            _ = InitToken;
        }

        /// <summary>
        /// Error node over raw text, used by NodeFactory. No, Force and RowLevel keep their default
        /// values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableForceRowLevel(Sequence<PlainAtom> text)
            : base(text)
        {
            // Preventing unused member access.
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location. It passes isError as true and leaves the children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableForceRowLevel(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Preventing unused member access.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableForceRowLevel(PlainAtom node)
            : base(node)
        {
            // Preventing unused member access.
            _ = PgAlterTableForceRowLevel.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableForceRowLevel;

        /// <summary>
        /// Slot 0 is No, 1 is Force and 2 is RowLevel, the same order the Serializer and Replace
        /// use. Any other index throws. No fills its slot through the Option itself, so an empty No
        /// is handled there rather than by slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.No.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Force);
                case 2:
                    return slot.Fill(this.RowLevel);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterTableForceRowLevel, Builder>
        {
            protected override PgAlterTableForceRowLevel CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableForceRowLevel(ref location);
            }

            protected override PgAlterTableForceRowLevel CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableForceRowLevel(text);
            }

            public override Builder CreateBuilder(PgAlterTableForceRowLevel node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterTableForceRowLevel, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null no keeps the current No, true sets it to a keyword made from keyword code 365,
        /// and false makes it empty. For example, Copy(false) on a node that has NO returns a node
        /// without it and with the same Force and RowLevel. Force can't be changed here, and a null
        /// rowLevel keeps the existing one. The new node is registered with the tracker source
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterTableForceRowLevel Copy(bool? no = default, PgRowLevelSecurity rowLevel = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var returnValue = PgEmit.Instance.CreateAlterTableForceRowLevel(
                no.HasValue ? (no.Value ? (Option<SqlKeyword>)(SqlKeyword)(AnsiSql.AST.Keyword)365 : (Option<SqlKeyword>)Option.Empty) : this.No
                , this.Force
                , rowLevel ?? this.RowLevel
            );

            TrackCopy(returnValue, trackerTokenSource);

            return returnValue;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a fresh node from
        /// the results through PgEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterTableForceRowLevel(
                ctx.Apply(this.No)
                , ctx.Apply(this.Force)
                , ctx.Apply(this.RowLevel)
            );
        }

        /// <summary>
        /// Reported as Key by the Serializer. The value differs from the key of
        /// PgAlterTableInheritTable.
        /// </summary>
        private const long uniqueKey = 639276723731462009L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren writes No, Force and
        /// RowLevel, and CreateObject must read them back in exactly that order. CreateObject uses
        /// the __filler constructor, so nothing is null-checked on read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableForceRowLevel>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAlterTableForceRowLevel node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.No.Serialize(ctx);
                ctx.Write(node.Force);
                ctx.Write(node.RowLevel);
            }

            protected override PgAlterTableForceRowLevel CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PgAlterTableForceRowLevel(
                    Option<SqlKeyword>.Read(ctx)
                    , (SqlKeyword)ctx.Read()
                    , (PgRowLevelSecurity)ctx.Read()
                , 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterTableForceRowLevel>
        {
            /// <summary>
            /// Starting from a node, no becomes true only when that node has NO; otherwise it stays
            /// null. RowLevel is copied as the stored value. The builder holds no Force, because
            /// the rebuild through Copy keeps the origin's.
            /// </summary>
            public Builder(PgAlterTableForceRowLevel origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.No.HasValue)
                    {
                        this.no = new bool?(origin.No.HasValue);
                    }

                    this.rowLevel.Value = origin.RowLevel;
                }
            }

            public override int TypeId => PgConstants.AlterTableForceRowLevel;

            /// <summary>
            /// Null means unset. With an origin, Copy then keeps the origin's No; without one,
            /// PgEmit receives the null.
            /// </summary>
            private bool? no;
            public bool? No
            {
                get { return this.no; }
                set
                {
                    this.no = value;
                    SetModified();
                }
            }

            private BaseBuilder.Member<PgRowLevelSecurity> rowLevel;
            public PgRowLevelSecurity RowLevel
            {
                get { return this.rowLevel.Value; }
                // Null is refused at assignment rather than at build time.
                set { this.rowLevel.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RowLevel value can't be null."), this); }
            }
            /// <summary>
            /// Creates a nested builder for RowLevel with the given factory and passes the rowLevel
            /// member by reference, so BuildImpl can build from it later.
            /// </summary>
            public TBuilder GetRowLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgRowLevelSecurity where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PgRowLevelSecurity, TNode, TBuilder>(factory, ref this.rowLevel);
            }

            public void SetRowLevelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgRowLevelSecurity
            {
                this.rowLevel.SetBuilder((IAstBuilder<PgRowLevelSecurity>)builder, this);
            }
            /// <summary>
            /// Returns a proxy over the rowLevel member through a static ref accessor, so callers
            /// can reach the member without the field itself.
            /// </summary>
            public MemberProxy<PgRowLevelSecurity> GetRowLevelSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.rowLevel);
            }

            /// <summary>
            /// A nested RowLevel builder, if one was set, takes precedence over the stored value.
            /// With an origin the node is rebuilt through Copy, so Force comes from the origin.
            /// Otherwise PgEmit builds it with the builder's comments, and an ArgumentNullException
            /// caused by a missing member becomes the builder's missing-member exception.
            /// </summary>
            protected override PgAlterTableForceRowLevel BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.no, ((IBuilder<PgRowLevelSecurity>)this.rowLevel.Builder)?.Build() ?? this.rowLevel.Value, CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.AlterTableForceRowLevel(this.no, ((IBuilder<PgRowLevelSecurity>)this.rowLevel.Builder)?.Build() ?? this.rowLevel.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
