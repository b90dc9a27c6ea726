/*
 * Defines a syntax-tree node that pairs a required top-level script element, Statement, with an
 * optional SqlPunctuator, Semicolon. The validating constructors check only Statement for null,
 * and Semicolon may be empty. Tree walkers see Statement as slot 0 and Semicolon as slot 1, and
 * the nested Serializer writes and reads them in that same order. The nested Builder tracks the
 * semicolon as a nullable bool rather than as a punctuator. On build it either copies its origin
 * through Copy, which maps that bool to a punctuator, or emits a new node through SqlEmit together
 * with its Comments.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using SnowFlake.Common.Script.Ast;
    
    using R = Zenletia.Common.AST;
    using S = Zenletia.Common.Serialization;
    using I = Zenletia.Common.Visitor;
    using T = Zenletia.Common.Tools;
    
    [R.CompoundNodeType(typeof(SqlConstants))]
    public partial class SqlStatementWithTermination : SqlStat
    {
        /// <summary>
        /// Required child; error-node constructors leave it null.
        /// </summary>
        public readonly SnowFlake.Common.Script.Ast.IScriptTopLevelElement Statement;
        /// <summary>
        /// Optional terminator; an empty option means no semicolon.
        /// </summary>
        public readonly R.Option<SqlPunctuator> Semicolon;

        #region Constructors

        /// <summary>
        /// The int argument only selects this overload; neither child is checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStatementWithTermination(SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement, R.Option<SqlPunctuator> semicolon, 
            int __filler)
            : base(0)
        {
            Statement = statement;
            Semicolon = semicolon;
        }

        /// <summary>
        /// MemberValidation throws for a null statement and otherwise returns true; semicolon is
        /// passed on as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlStatementWithTermination(SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement, R.Option<SqlPunctuator> semicolon)
            : this(MemberValidation(statement) ? statement : default, semicolon, 
            0)
        {
        }
        #endregion

        #region Validation

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement)
        {
            var __parameter = statement == null? "Statement": null;
            if (__parameter != null)
            {
                throw new System.ArgumentNullException(__parameter, "SqlStatementWithTermination must not contain null members.");
            }
            
            return true;
        }

        #endregion

        /// <summary>
        /// Builds a located, non-error node and stores both children without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStatementWithTermination(ref R.LocationInfo locationInfo, SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement, R.Option<SqlPunctuator> semicolon)
            : base(ref locationInfo, false)
        {
            Statement = statement;
            Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        protected SqlStatementWithTermination(ref R.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Validates statement, then delegates to the located constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlStatementWithTermination(SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement, R.Option<SqlPunctuator> semicolon, ref R.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(statement) ? statement : default, semicolon)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlStatementWithTermination(R.Sequence<R.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node with both members left at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlStatementWithTermination(ref R.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlStatementWithTermination(R.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// The serialization name for the node kind <see cref="SqlStatementWithTermination"/>.
        /// </summary>
        public const string NodeName = "StatementWithTermination";

        /// <summary>
        /// The type id matches Builder.TypeId; both come from
        /// SqlConstants.StatementWithTermination.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.StatementWithTermination;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref R.Slot slot)
        {
            if (index == 0) return slot.Fill(Statement);
            // Slot 1 is filled from the option, typed as SqlPunctuator; indexes other than 0 and 1
            // throw, matching a SlotCount of 2.
            if (index == 1) return Semicolon.Fill<SqlPunctuator>(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        #region Factory

        /// <summary>
        /// Created on the first read of Factory and cached.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : R.Factory<SqlStatementWithTermination, Builder>
        {
            protected override SqlStatementWithTermination CreateErrorNode(ref R.LocationInfo location)
            {
                return new SqlStatementWithTermination(ref location);
            }
            
            protected override SqlStatementWithTermination CreateErrorNode(R.Sequence<R.PlainAtom> text)
            {
                return new SqlStatementWithTermination(text);
            }
            
            public override Builder CreateBuilder(SqlStatementWithTermination node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static new R.Factory<SqlStatementWithTermination, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Emit/Parse

        [ExcludeFromCodeCoverage]
        public SqlStatementWithTermination Copy(SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement = null, bool? semicolon = default, 
            T.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument left at its default keeps the node's own member. For semicolon, true
            // emits Punctuator.Semicolon, false emits an empty option, and null keeps Semicolon.
            // So Copy(semicolon: false) drops the terminator while keeping Statement.
            var newNode = SqlEmit.Instance.CreateStatementWithTermination(statement ?? Statement, semicolon.HasValue ? (semicolon.Value ? Punctuator.Semicolon : R.Option.Empty) : Semicolon);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override R.Compound Replace(T.ReplacerContext ctx)
        {
            // Both members pass through ctx.Apply before the node is re-emitted.
            return 
                SqlEmit.Instance.CreateStatementWithTermination(ctx.Apply(this.Statement), ctx.Apply(this.Semicolon));
        }

        #endregion
        
        #region Serialization

        [Export(typeof(S.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : SqlStatementWithTermination.CompoundSerializer<SqlStatementWithTermination>
        {
            #region Overrides of CompoundSerializer<SqlStatementWithTermination>

            public override long Key
            {
                get { return SqlStatementWithTermination.uniqueKey; }
            }

            /// <inheritdoc />
            protected override void WriteChildren(SqlStatementWithTermination node, S.SerializerContext ctx)
            {
                // Order matters: Statement is written first and then the option, and CreateObject
                // reads them back in the same order.
                ctx.Write(node.Statement);
                node.Semicolon.Serialize(ctx);
            }

            protected override SqlStatementWithTermination CreateObject(S.SerializerContext ctx)
            {
                // Statement is cast from the value read, so a different type at this position
                // fails with InvalidCastException.
                return new SqlStatementWithTermination((SnowFlake.Common.Script.Ast.IScriptTopLevelElement)ctx.Read(), R.Option<SqlPunctuator>.Read(ctx), 0);
            }
            
            #endregion
        }

        private const long uniqueKey = 639276723486418196L;

        #endregion

        #region Builders

        [ExcludeFromCodeCoverage]
        public new class Builder : R.CompoundBuilder<SqlStatementWithTermination>
        {
            #region Members

            private R.BaseBuilder.Member<SnowFlake.Common.Script.Ast.IScriptTopLevelElement> statement;
            /// <summary>
            /// With an origin, null keeps the origin's semicolon, true adds one and false removes
            /// it, following Copy.
            /// </summary>
            private bool? semicolon;

            #endregion

            #region Constructors
            
            public Builder(SqlStatementWithTermination origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    statement.Value = origin.Statement;
                    // Only a present semicolon is recorded, as true. An origin without one leaves
                    // the field null, which Copy also treats as keeping the origin's empty option.
                    if (origin.Semicolon.HasValue) semicolon = origin.Semicolon.HasValue;
                }
            }

            #endregion

            #region Members Properties

            public override int TypeId
            {
                get { return SqlConstants.StatementWithTermination; }
            }

            public SnowFlake.Common.Script.Ast.IScriptTopLevelElement Statement
            {
                get
                {
                    return statement.Value;
                }

                set
                {
                    // Null is rejected whether or not there is an origin; SetValue also receives
                    // the builder.
                    this.statement.SetValue(value ?? throw new System.ArgumentNullException("value", "Statement value can't be null."), this);

                }
            }

            public TBuilder GetStatementBuilder<TNode, TBuilder>(R.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, SnowFlake.Common.Script.Ast.IScriptTopLevelElement
                where TBuilder : R.BaseBuilder, R.IAstBuilder<TNode>
            {
                // The field is passed by reference so GetBuilder can update it in place.
                return GetBuilder(factory, ref this.statement);
            }

            public void SetStatementBuilder<TNode>(R.IAstBuilder<TNode> builder) where TNode : class, SnowFlake.Common.Script.Ast.IScriptTopLevelElement
            {
                this.statement.SetBuilder(builder, this);
            }

            public R.MemberProxy<SnowFlake.Common.Script.Ast.IScriptTopLevelElement> GetStatementSlot()
            {
                // The static lambda yields a reference to the field on whichever builder it is
                // given, without capturing this.
                return CreateMemberProxy(this, static builder => ref builder.statement);
            }

            public bool? Semicolon
            {
                get
                {
                    return semicolon;
                }

                set
                {
                    this.semicolon = value;
                    // Any value, null included, is accepted, and the builder is marked modified.
                    this.SetModified();
                }
            }

            #endregion

            protected override SqlStatementWithTermination BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy maps semicolon: null keeps the origin's terminator, while true and
                    // false set or clear it.
                    return Origin.Copy(statement.GetValue(), semicolon, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the nullable flag and the builder's Comments go to
                    // SqlEmit directly. An ArgumentNullException raised here is rethrown as the
                    // builder's missing-member exception.
                    return SqlEmit.Instance.StatementWithTermination(statement.GetValue(), semicolon, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
