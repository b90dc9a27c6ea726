/*
 * Defines an immutable syntax node for a RESTART option, made of a required RESTART keyword, an
 * optional WITH keyword and an optional restart value expression. The internal constructors reject
 * a null Restart and then hand the arguments to protected constructors that only assign them.
 * GetSlot exposes the three children by index for generic traversal. Copy and Replace never change
 * the node; they emit a new one through SqlEmit.Instance. The nested Serializer writes and reads
 * the children in one fixed order, and Builder collects edits and produces either a copy of its
 * origin or a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlAlterSequenceGeneratorRestartOption : SqlAlterIdentityColumnOption, ISqlCommonSequenceGeneratorOption
    {
        /// <summary>
        /// Restart must be non-null on the validated paths, while With and RestartValue are Options
        /// that may be empty, as in a bare RESTART with no value.
        /// </summary>
        public readonly SqlKeyword Restart;
        public readonly Option<SqlKeyword> With;
        public readonly Option<SqlExpr> RestartValue;
    
        public const string NodeName = "AlterSequenceGeneratorRestartOption";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723486202869L;

        /// <summary>
        /// MemberValidation throws before anything is assigned when restart is null; otherwise the
        /// same arguments reach the assigning constructor, and the trailing 0 only selects that
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterSequenceGeneratorRestartOption(SqlKeyword restart, Option<SqlKeyword> @with, Option<SqlExpr> restartValue)
            : this(MemberValidation(restart) ? restart : null, @with, restartValue, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword restart)
        {
            // The exception names the member Restart as the missing parameter, so the caller can
            // see which child was absent.
            string missing = restart == null ? "Restart" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlAlterSequenceGeneratorRestartOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without any null check; the Serializer's CreateObject also goes through here.
        /// The int parameter only gives this overload a signature distinct from the validating
        /// internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterSequenceGeneratorRestartOption(SqlKeyword restart, Option<SqlKeyword> @with, Option<SqlExpr> restartValue, int __filler)
            : base(0)
        {
            Restart = restart;
            With = @with;
            RestartValue = restartValue;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but the source location travels on to
        /// the location-aware base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterSequenceGeneratorRestartOption(SqlKeyword restart, Option<SqlKeyword> @with, Option<SqlExpr> restartValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(restart) ? restart : null, @with, restartValue)
        {
        }

        /// <summary>
        /// Passes false as the base error flag, marking a normal node, while the location-only
        /// constructor below passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterSequenceGeneratorRestartOption(ref LocationInfo locationInfo, SqlKeyword restart, Option<SqlKeyword> @with, Option<SqlExpr> restartValue)
            : base(ref locationInfo, false)
        {
            Restart = restart;
            With = @with;
            RestartValue = restartValue;
        }

        /// <summary>
        /// From here down the constructors build nodes without children: Restart stays null and
        /// both Options keep their defaults. NodeFactory uses the text and location forms for error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterSequenceGeneratorRestartOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterSequenceGeneratorRestartOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterSequenceGeneratorRestartOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterSequenceGeneratorRestartOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SqlConstants.AlterSequenceGeneratorRestartOption; }

        /// <summary>
        /// Slots follow source order: 0 is the RESTART keyword, 1 the optional WITH and 2 the
        /// optional value. An empty Option fills its slot through its own Fill method, and any
        /// index outside 0 to 2 throws, matching SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Restart);
                case 1:
                    return With.Fill(ref slot);
                case 2:
                    return RestartValue.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 3; }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterSequenceGeneratorRestartOption, Builder> Factory
        {
            // The first access creates the factory and stores it in the static field; later reads
            // return that same instance.
            get => factory ?? (factory = new NodeFactory());
        }

        /// <summary>
        /// A parameter left at null keeps this node's value. For with, true inserts a fresh WITH
        /// keyword and false drops it, so Copy(with: false) turns RESTART WITH 5 into RESTART 5.
        /// Restart is always reused, and the new node is registered through TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterSequenceGeneratorRestartOption Copy(bool? @with = default, Option<SqlExpr>? restartValue = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlAlterSequenceGeneratorRestartOption copy = SqlEmit.Instance.CreateAlterSequenceGeneratorRestartOption(
                Restart,
                @with.HasValue ? (@with.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.With : Option.Empty) : With,
                restartValue.HasValue ? restartValue.Value : RestartValue);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including an empty or filled Option, is passed through the replacer
            // context, and a new node is emitted from the results.
            return SqlEmit.Instance.CreateAlterSequenceGeneratorRestartOption(ctx.Apply<SqlKeyword>(Restart), ctx.Apply<SqlKeyword>(With), ctx.Apply<SqlExpr>(RestartValue));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterSequenceGeneratorRestartOption, Builder>
        {
            protected override SqlAlterSequenceGeneratorRestartOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterSequenceGeneratorRestartOption(ref location);
            }

            protected override SqlAlterSequenceGeneratorRestartOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterSequenceGeneratorRestartOption(text);
            }

            public override Builder CreateBuilder(SqlAlterSequenceGeneratorRestartOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAlterSequenceGeneratorRestartOption>
        {
            public override long Key { get => uniqueKey; }

            /// <summary>
            /// Writes Restart, then With, then RestartValue. CreateObject reads them back in
            /// exactly this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlAlterSequenceGeneratorRestartOption node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Restart);
                node.With.Serialize(ctx);
                node.RestartValue.Serialize(ctx);
            }

            protected override SqlAlterSequenceGeneratorRestartOption CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, passing the values in the order they were
                // written.
                return new SqlAlterSequenceGeneratorRestartOption((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterSequenceGeneratorRestartOption>
        {
            /// <summary>
            /// Three-state WITH flag: null leaves the origin's choice alone, while true or false
            /// sets it at build time.
            /// </summary>
            private bool? @with;
            /// <summary>
            /// Holds either a direct expression or a child builder for the restart value.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> restartValue;

            public Builder(SqlAlterSequenceGeneratorRestartOption origin = null)
                : base(origin)
            {
                // When seeded from an origin, with becomes true only if the origin has WITH;
                // otherwise it stays null, which Copy reads as keep. The restart value is copied
                // only when the origin has one.
                if (origin != null)
                {
                    if (origin.With.HasValue)
                    {
                        @with = origin.With.HasValue;
                    }
                    if (origin.RestartValue.HasValue)
                    {
                        restartValue.Value = origin.RestartValue.Value;
                    }
                }
            }

            public override int TypeId { get => SqlConstants.AlterSequenceGeneratorRestartOption; }

            public bool? With
            {
                get => @with;
                // Any assignment, even of the same value, marks the builder as modified.
                set
                {
                    @with = value;
                    SetModified();
                }
            }

            public SqlExpr RestartValue
            {
                get => restartValue.Value;
                set => restartValue.SetValue(value, this);
            }

            public TBuilder GetRestartValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The child builder is created from the factory and bound to the restartValue
                // member, so BuildImpl can pick up its output.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref restartValue);
            }

            public void SetRestartValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                restartValue.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetRestartValueSlot()
            {
                // The lambda returns the field by reference, so writes through the proxy change
                // this builder's own member.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.restartValue);
            }

            protected override SqlAlterSequenceGeneratorRestartOption BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin the result is a copy: the WITH flag goes through as is, while
                    // the restart value is always passed explicitly. A child builder's output is
                    // preferred over the stored expression, so the origin's value survives only
                    // because the constructor seeded it.
                    return Origin.Copy(@with, Option.New<SqlExpr>(((IBuilder<SqlExpr>)restartValue.Builder)?.Build() ?? restartValue.Value), CopyTrackerToken);
                }
                try
                {
                    // With no origin a new node is emitted from the collected parts and comments,
                    // and an ArgumentNullException from that call is rethrown through
                    // GetMissingMemberException.
                    return SqlEmit.Instance.AlterSequenceGeneratorRestartOption(@with, ((IBuilder<SqlExpr>)restartValue.Builder)?.Build() ?? restartValue.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
