/*
 * Models one option of an UPDATE statement that carries a single T-SQL option clause as its only
 * child. The internal constructors reject a null child through MemberValidation, then hand off to
 * protected constructors that store it. The remaining constructors build error nodes from a
 * location or from raw text, and these leave the child unset. The node exposes its child as one
 * slot and makes new nodes through TSqlEmit when copied or replaced. A nested Serializer writes
 * and reads the child, and a nested Builder gathers the child as a value or a sub-builder before
 * building the node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlUpdateOptionsClauseOption : Miberia.AnsiSql.AST.SqlUpdateOption, ITSqlAst
    {
        #region Children
        /// <summary>
        /// The only child. It is null only on nodes made by the error constructors, because those
        /// never assign it.
        /// </summary>
        public readonly TSqlOptionClause OptionClause;
        #endregion
        /// <summary>
        /// Validation runs inside the constructor initializer, so a null child throws before any
        /// base constructor runs. The null branch of the conditional is never taken, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateOptionsClauseOption(TSqlOptionClause optionClause)
            : this(MemberValidation( optionClause) ? optionClause : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlOptionClause optionClause)
        {
            // Holds the name of the first null member, or null when every member is present. With
            // one member, a null optionClause yields "OptionClause", which becomes the exception's
            // parameter name.
            var missingMember =
                 (optionClause == null ? "OptionClause" :
                 null);
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "TSqlUpdateOptionsClauseOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only sets this signature apart from the one-argument internal
        /// constructor. This path skips null validation and is the one Serializer.CreateObject
        /// uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateOptionsClauseOption(TSqlOptionClause optionClause, int __filler)
            : base(0)
        {
            // Reading the static field makes sure this class's static initializer, which reads
            // TSqlLanguageServices.InitToken, has run before the instance is used. The value
            // itself is discarded.
            _ = InitToken;
            this.OptionClause = optionClause;
        }

        /// <summary>
        /// Same validation as the one-argument constructor, but the source location is kept and
        /// passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateOptionsClauseOption(TSqlOptionClause optionClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation( optionClause) ? optionClause : null)
        {
        }

        /// <summary>
        /// Passes false to the base as the error flag, so the node counts as a valid parse carrying
        /// its child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateOptionsClauseOption(ref LocationInfo locationInfo, TSqlOptionClause optionClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.OptionClause = optionClause;
        }

        /// <summary>
        /// Lets derived types choose the error flag. OptionClause stays null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateOptionsClauseOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from the raw text sequence. NodeFactory uses it when parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateOptionsClauseOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag, giving an error node with a location but no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateOptionsClauseOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateOptionsClauseOption(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #region IAst overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.UpdateOptionsClauseOption; } }

        /// <summary>
        /// Index 0 is the only valid slot and fills it with OptionClause. Any other index throws,
        /// which matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.OptionClause);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Factory
        /// <summary>
        /// Created on the first read of Factory and cached in this field afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlUpdateOptionsClauseOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUpdateOptionsClauseOption, Builder>
        {
            protected override TSqlUpdateOptionsClauseOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateOptionsClauseOption(ref location);
            }

            protected override TSqlUpdateOptionsClauseOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateOptionsClauseOption(text);
            }

            public override Builder CreateBuilder(TSqlUpdateOptionsClauseOption node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// queryHints and trackerTokenSource are passed unchanged to OptionClause.Copy. The copied
        /// child is wrapped through TSqlEmit, and TrackCopy then records the new node with the same
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateOptionsClauseOption Copy(
            Sequence<TSqlQueryHint, Miberia.AnsiSql.AST.SqlComma> queryHints = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateUpdateOptionsClauseOption(
                this.OptionClause.Copy(queryHints, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// The replacer is applied to the child first, and its result is wrapped in a fresh node
        /// through TSqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateUpdateOptionsClauseOption(
                ctx.Apply(this.OptionClause));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }

        public const string NodeName = "UpdateOptionsClauseOption";
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlUpdateOptionsClauseOption>
        {
            /// <summary>
            /// The key identifies this node type to the serializer. WriteChildren and CreateObject
            /// must handle the same child in the same order.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TSqlUpdateOptionsClauseOption node, SerializerContext ctx)
            {
                ctx.Write<TSqlOptionClause>(node.OptionClause);
            }

            protected override TSqlUpdateOptionsClauseOption CreateObject(SerializerContext ctx)
            {
                return new TSqlUpdateOptionsClauseOption((TSqlOptionClause)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Fixed serialization key for this node type. Changing it breaks reading data that is
        /// already stored.
        /// </summary>
        const long uniqueKey = 639276723842658302L;
        #region Builder
        /// <summary>
        /// The builder class for TSqlUpdateOptionsClauseOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdateOptionsClauseOption>
        {
            /// <summary>
            /// Holds either a finished child value or a sub-builder for it. BuildImpl prefers the
            /// sub-builder.
            /// </summary>
            Member<TSqlOptionClause> optionClause;

            /// <summary>
            /// With an origin node, the builder starts from that node's child; without one, the
            /// member stays empty.
            /// </summary>
            public Builder(TSqlUpdateOptionsClauseOption origin = null)
                : base(origin)
            {
                if (origin == null) return;
                this.optionClause.Value = origin.OptionClause;
            }

            public override int TypeId { get { return TSqlConstants.UpdateOptionsClauseOption; } }

            public TSqlOptionClause OptionClause
            {
                get { return this.optionClause.Value; }
                set
                {
                    // The throw expression rejects null before SetValue runs, so the member is
                    // never set to null this way.
                    this.optionClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OptionClause value can't be null."), this);
                }
            }

            public TBuilder GetOptionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlOptionClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // GetBuilder works on the member by reference, so the builder it returns is stored
                // in optionClause.
                return GetBuilder(factory, ref this.optionClause);
            }

            public TSqlOptionClause.Builder GetOptionClauseBuilder()
            {
                return GetOptionClauseBuilder(TSqlOptionClause.Factory);
            }

            public void SetOptionClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlOptionClause
            {
                this.optionClause.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlOptionClause> GetOptionClauseSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own
                // optionClause field rather than a copy.
                return CreateMemberProxy<Builder, TSqlOptionClause>(this, member => ref member.optionClause);
            }

            /// <summary>
            /// If a sub-builder is set, its build result is used; otherwise the stored value is
            /// used. An ArgumentNullException from either path is turned by
            /// GetMissingMemberException into the builder's missing-member error.
            /// </summary>
            protected override TSqlUpdateOptionsClauseOption BuildImpl()
            {
                try
                {

                    return TSqlEmit.Instance.UpdateOptionsClauseOption(
                (
                    this.optionClause.Builder?.Build() ?? this.optionClause.Value
                ));
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
