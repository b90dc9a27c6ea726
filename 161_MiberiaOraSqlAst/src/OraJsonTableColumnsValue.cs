/*
 * An immutable syntax-tree node with two children: a sequence of SqlJsonTableBehavior values and a
 * SqlJsonTableColumnsClause. The internal constructors reject null members and then pass through
 * to protected constructors that only assign, and the error constructors leave both members null.
 * The tree reaches the children through two slots, Copy and Replace rebuild the node through
 * OraEmit, and a keyed serializer writes and reads the two children in a fixed order. The nested
 * Builder edits either the plain member values or child builders, and BuildImpl merges them into a
 * copy of the origin node or into a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraJsonTableColumnsValue : SqlJsonTableColumnsContainer
    {
        public readonly Sequence<SqlJsonTableBehavior> ErrorBehaviour;
        public readonly SqlJsonTableColumnsClause TableColumnsClause;

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes
        /// errorBehaviour through; the trailing 0 picks the protected overload, which does no
        /// checks of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonTableColumnsValue(Sequence<SqlJsonTableBehavior> errorBehaviour, SqlJsonTableColumnsClause tableColumnsClause) : this(MemberValidation(errorBehaviour, tableColumnsClause) ? errorBehaviour : null, tableColumnsClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlJsonTableBehavior> errorBehaviour, SqlJsonTableColumnsClause tableColumnsClause)
        {
            // The members are checked in order, so when both are null the exception names
            // ErrorBehaviour.
            var argName = 
                errorBehaviour == null ? "ErrorBehaviour" :
                tableColumnsClause == null ? "TableColumnsClause" :
                null;
            if (argName != null) throw new ArgumentNullException(argName, "OraJsonTableColumnsValue must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating one;
        /// the serializer's CreateObject also calls it, so deserialized members are not
        /// null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonTableColumnsValue(Sequence<SqlJsonTableBehavior> errorBehaviour, SqlJsonTableColumnsClause tableColumnsClause, int __filler) : base(0)
        {
            // Every constructor reads InitToken so that building any instance depends on the
            // static constructor, which reads OraLanguageServices.InitToken.
            _ = InitToken;
            ErrorBehaviour = errorBehaviour;
            TableColumnsClause = tableColumnsClause;
        }

        /// <summary>
        /// Validates like the constructor above but keeps source location; the protected overload
        /// it calls passes false for the base constructor's isError argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonTableColumnsValue(Sequence<SqlJsonTableBehavior> errorBehaviour, SqlJsonTableColumnsClause tableColumnsClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(errorBehaviour, tableColumnsClause) ? errorBehaviour : null, tableColumnsClause)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonTableColumnsValue(ref LocationInfo locationInfo, Sequence<SqlJsonTableBehavior> errorBehaviour, SqlJsonTableColumnsClause tableColumnsClause) : base(ref locationInfo, false)
        {
            _ = InitToken;
            ErrorBehaviour = errorBehaviour;
            TableColumnsClause = tableColumnsClause;
        }

        /// <summary>
        /// Leaves both members null; only the location and the error flag reach the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonTableColumnsValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text with no members set; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonTableColumnsValue(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node: it passes true as isError, and both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonTableColumnsValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonTableColumnsValue(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.JsonTableColumnsValue; }
        }

        /// <summary>
        /// Slot 0 is filled from the ErrorBehaviour sequence and slot 1 from TableColumnsClause,
        /// matching SlotCount of 2; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return ErrorBehaviour.Fill(ref slot);
            if (index == 1) return slot.Fill(TableColumnsClause);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        public new static Factory<OraJsonTableColumnsValue, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument means keep the current value, so Copy(tableColumnsClause: c) keeps
        /// ErrorBehaviour and replaces only the clause; a member cannot be cleared this way.
        /// TrackCopy links the new node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraJsonTableColumnsValue Copy(Sequence<SqlJsonTableBehavior> errorBehaviour = null, SqlJsonTableColumnsClause tableColumnsClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = OraEmit.Instance.CreateJsonTableColumnsValue(errorBehaviour ?? ErrorBehaviour, tableColumnsClause ?? TableColumnsClause);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Each child goes through the replacer context, and the results are rebuilt through the
        /// same OraEmit call that Copy uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateJsonTableColumnsValue(ctx.Apply(ErrorBehaviour), ctx.Apply(TableColumnsClause));
        }

        /// <summary>
        /// Supplies error nodes from a location or from text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraJsonTableColumnsValue, Builder>
        {
            protected override OraJsonTableColumnsValue CreateErrorNode(ref LocationInfo location)
            {
                return new OraJsonTableColumnsValue(ref location);
            }

            protected override OraJsonTableColumnsValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraJsonTableColumnsValue(text);
            }

            public override Builder CreateBuilder(OraJsonTableColumnsValue node)
            {
                return new Builder(node);
            }
        }

        public const string NodeName = "JsonTableColumnsValue";
        private static readonly Nil InitToken;
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        /// <summary>
        /// The first use of the type reads the language-services token, so those services are
        /// initialized before any node exists.
        /// </summary>
        static OraJsonTableColumnsValue()
        {
            // Trigger initialization of the language services.
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Returned as Serializer.Key to identify this node type to the serialization framework.
        /// </summary>
        private const long uniqueKey = 639276723780769172L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonTableColumnsValue>
        {
            public override long Key 
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The sequence is written first and the clause second; CreateObject reads them back in
            /// this same order.
            /// </summary>
            protected override void WriteChildren(OraJsonTableColumnsValue node, SerializerContext ctx)
            {
                node.ErrorBehaviour.Serialize(ctx);
                ctx.Write(node.TableColumnsClause);
            }

            /// <summary>
            /// Uses the unchecked constructor, so it takes whatever values the stream gives.
            /// </summary>
            protected override OraJsonTableColumnsValue CreateObject(SerializerContext ctx)
            {
                return new OraJsonTableColumnsValue(Sequence<SqlJsonTableBehavior>.Read(ctx), (SqlJsonTableColumnsClause)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraJsonTableColumnsValue>
        {
            /// <summary>
            /// The sequence is held twice: as a plain value and as a builder created lazily from
            /// that value. When the builder exists, its result wins in BuildImpl.
            /// </summary>
            private Sequence<SqlJsonTableBehavior> errorBehaviour;
            private SequenceBuilder<SqlJsonTableBehavior> errorBehaviourBuilder;
            private Member<SqlJsonTableColumnsClause> tableColumnsClause;

            public Builder(OraJsonTableColumnsValue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    errorBehaviour = origin.ErrorBehaviour;
                    tableColumnsClause.Value = origin.TableColumnsClause;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.JsonTableColumnsValue; }
            }

            public SequenceBuilder<SqlJsonTableBehavior> ErrorBehaviourBuilder
            {
                // The first access seeds a sequence builder from the current value, and later
                // edits through it override errorBehaviour at build time.
                get { return errorBehaviourBuilder ?? (errorBehaviourBuilder = CreateSequenceBuilder(errorBehaviour)); }
            }

            public Sequence<SqlJsonTableBehavior> ErrorBehaviour
            {
                get { return errorBehaviour; }
                set 
                {
                    errorBehaviour = value;
                    // Dropping the builder after a direct assignment keeps its older edits from
                    // overriding the new value in BuildImpl.
                    SetModified();
                    errorBehaviourBuilder = null;
                }
            }

            public SqlJsonTableColumnsClause TableColumnsClause
            {
                get { return tableColumnsClause.Value; }
                // Unlike the ErrorBehaviour setter, this one rejects null.
                set { tableColumnsClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableColumnsClause value can't be null."), this); }
            }
            /// <summary>
            /// Gets or creates a child builder of the requested type for the clause, stored in the
            /// same member slot as the plain value.
            /// </summary>
            public TBuilder GetTableColumnsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlJsonTableColumnsClause { return ((IBaseBuilder)this).GetBuilder<SqlJsonTableColumnsClause, TNode, TBuilder>(factory, ref tableColumnsClause); }
            public SqlJsonTableColumnsClause.Builder GetTableColumnsClauseBuilder() { return GetTableColumnsClauseBuilder<SqlJsonTableColumnsClause, SqlJsonTableColumnsClause.Builder>(SqlJsonTableColumnsClause.Factory); }
            public void SetTableColumnsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlJsonTableColumnsClause { tableColumnsClause.SetBuilder(builder, this); }
            /// <summary>
            /// Returns a proxy bound to this builder's clause member, reached through a
            /// ref-returning lambda.
            /// </summary>
            public MemberProxy<SqlJsonTableColumnsClause> GetTableColumnsClauseSlot() { return CreateMemberProxy(this, builder => ref builder.tableColumnsClause); }

            /// <summary>
            /// In each member, a child builder's result takes precedence over the stored value.
            /// </summary>
            protected override OraJsonTableColumnsValue BuildImpl()
            {
                if (Origin != null)
                {
                    // Because Copy treats null as keep, a member that has neither a builder nor a
                    // value keeps the origin's value here.
                    return Origin.Copy(
                        errorBehaviourBuilder?.Build() ?? errorBehaviour,
                        tableColumnsClause.Builder?.Build() ?? tableColumnsClause.Value,
                        CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.JsonTableColumnsValue(
                        errorBehaviourBuilder?.Build() ?? errorBehaviour,
                        tableColumnsClause.Builder?.Build() ?? tableColumnsClause.Value
                    );
                }
                catch (ArgumentNullException e)
                {
                    // A null member reaches this point as ArgumentNullException from the OraEmit
                    // call and is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
