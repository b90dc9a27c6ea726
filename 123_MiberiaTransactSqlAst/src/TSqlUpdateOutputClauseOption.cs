/*
 * Models one option of an UPDATE statement that wraps a single ANSI SQL output clause. The
 * internal constructors check that this child is not null, then pass it to protected constructors
 * that store it. Error constructors take a location or a raw text sequence and leave the child
 * empty. The single child is reachable through slot 0, and copying or replacing always yields a
 * new node made by TSqlEmit. The nested Serializer round-trips the child, and the nested Builder
 * holds the child or a builder for it until BuildImpl produces the node.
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
    public class TSqlUpdateOutputClauseOption : Miberia.AnsiSql.AST.SqlUpdateOption, ITSqlAst
    {
        #region Children
        /// <summary>
        /// The one child. It is null only on nodes made by the error constructors.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlOutputClause OutputClause;
        #endregion
        /// <summary>
        /// The null check runs as part of the constructor initializer, so a null outputClause
        /// raises ArgumentNullException before the base class is constructed. The conditional never
        /// yields null, because MemberValidation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateOutputClauseOption(Miberia.AnsiSql.AST.SqlOutputClause outputClause)
            : this(MemberValidation( outputClause) ? outputClause : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlOutputClause outputClause)
        {
            // Records which member is missing. For a null outputClause it is "OutputClause", which
            // becomes the exception's parameter name; otherwise it stays null and the method
            // returns true.
            var missingMember =
                 (outputClause == null ? "OutputClause" :
                 null);
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "TSqlUpdateOutputClauseOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one-argument
        /// constructor. The child is stored without a null check, and Serializer.CreateObject
        /// relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateOutputClauseOption(Miberia.AnsiSql.AST.SqlOutputClause outputClause, int __filler)
            : base(0)
        {
            // Touching the static InitToken makes sure this class's static initializer, which
            // pulls TSqlLanguageServices.InitToken, has run. The read value is discarded.
            _ = InitToken;
            this.OutputClause = outputClause;
        }

        /// <summary>
        /// Validates like the one-argument constructor and also carries the source location to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateOutputClauseOption(Miberia.AnsiSql.AST.SqlOutputClause outputClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation( outputClause) ? outputClause : null)
        {
        }

        /// <summary>
        /// The false error flag marks this node as a normal, non-error node that holds its child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateOutputClauseOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlOutputClause outputClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.OutputClause = outputClause;
        }

        /// <summary>
        /// The error flag comes from the derived caller, and OutputClause is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateOutputClauseOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateOutputClauseOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passing true gives an error node that has a location but no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateOutputClauseOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateOutputClauseOption(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #region IAst overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.UpdateOutputClauseOption; } }

        /// <summary>
        /// Slot 0 returns the output clause. Any other index throws ArgumentException, which keeps
        /// it consistent with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill( this.OutputClause);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Factory
        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlUpdateOutputClauseOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies error nodes for a location or for raw text, and a Builder seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUpdateOutputClauseOption, Builder>
        {
            protected override TSqlUpdateOutputClauseOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateOutputClauseOption(ref location);
            }

            protected override TSqlUpdateOutputClauseOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateOutputClauseOption(text);
            }

            public override Builder CreateBuilder(TSqlUpdateOutputClauseOption node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// All four clause arguments and the tracker source go straight to OutputClause.Copy. The
        /// nullable parameters default to null, and OutputClause.Copy decides what a null means.
        /// The copied clause is wrapped through TSqlEmit, and TrackCopy records the result against
        /// the same token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateOutputClauseOption Copy(
            Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columnList = null,
            bool? into = default(bool?),
            Option<Miberia.AnsiSql.AST.SqlExpr>? tableVariable = default(Option<Miberia.AnsiSql.AST.SqlExpr>?),
            Option<Miberia.AnsiSql.AST.SqlColumnNameList>? columnNameList = default(Option<Miberia.AnsiSql.AST.SqlColumnNameList>?),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateUpdateOutputClauseOption(
                this.OutputClause.Copy(columnList, into, tableVariable, columnNameList, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// The context rewrites the output clause, and a new option node is emitted around the
        /// rewritten child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateUpdateOutputClauseOption(
                ctx.Apply( this.OutputClause));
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

        public const string NodeName = "UpdateOutputClauseOption";
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlUpdateOutputClauseOption>
        {
            /// <summary>
            /// Returns the type's fixed serialization key. WriteChildren writes exactly one child,
            /// and CreateObject reads exactly one back, so the two must stay in step.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TSqlUpdateOutputClauseOption node, SerializerContext ctx)
            {
                ctx.Write( node.OutputClause);
            }

            /// <summary>
            /// The value read back is cast to SqlOutputClause and stored through the non-validating
            /// constructor.
            /// </summary>
            protected override TSqlUpdateOutputClauseOption CreateObject(SerializerContext ctx)
            {
                return new TSqlUpdateOutputClauseOption((Miberia.AnsiSql.AST.SqlOutputClause)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Serialization key for this node type. Altering it stops stored data of this type from
        /// being matched on read.
        /// </summary>
        const long uniqueKey = 639276723842660217L;
        #region Builder
        /// <summary>
        /// The builder class for TSqlUpdateOutputClauseOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdateOutputClauseOption>
        {
            /// <summary>
            /// Holds either a finished output clause or a builder for one, and BuildImpl checks the
            /// builder first.
            /// </summary>
            Member<Miberia.AnsiSql.AST.SqlOutputClause> outputClause;

            /// <summary>
            /// Without an origin, the member stays empty until a value or builder is set.
            /// </summary>
            public Builder(TSqlUpdateOutputClauseOption origin = null)
                : base(origin)
            {
                if (origin == null) return;
                this.outputClause.Value = origin.OutputClause;
            }

            public override int TypeId { get { return TSqlConstants.UpdateOutputClauseOption; } }

            public Miberia.AnsiSql.AST.SqlOutputClause OutputClause
            {
                get { return this.outputClause.Value; }
                set
                {
                    // A null value throws through the throw expression before SetValue is called.
                    this.outputClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OutputClause value can't be null."), this);
                }
            }

            public TBuilder GetOutputClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlOutputClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so the sub-builder obtained here is kept in
                // outputClause for BuildImpl.
                return GetBuilder(factory, ref this.outputClause);
            }

            public Miberia.AnsiSql.AST.SqlOutputClause.Builder GetOutputClauseBuilder()
            {
                // Uses SqlOutputClause.Factory to create the sub-builder when none is set yet.
                return GetOutputClauseBuilder(Miberia.AnsiSql.AST.SqlOutputClause.Factory);
            }

            public void SetOutputClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlOutputClause
            {
                this.outputClause.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlOutputClause> GetOutputClauseSlot()
            {
                // The ref lambda gives the proxy direct access to this builder's outputClause
                // field.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlOutputClause>(this, member => ref member.outputClause);
            }

            /// <summary>
            /// Uses the sub-builder's result if one is set, else the stored value. Any
            /// ArgumentNullException from building or emitting is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TSqlUpdateOutputClauseOption BuildImpl()
            {
                try
                {

                    return TSqlEmit.Instance.UpdateOutputClauseOption(
                (
                    this.outputClause.Builder?.Build() ?? this.outputClause.Value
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
