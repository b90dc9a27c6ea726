/*
 * Represents a script statement that refers to an environment variable through one literal
 * expression, held in DollarStatement. A node can come from the validating constructors, from
 * error constructors that carry only a location or raw text, from the serializer, or from the
 * nested Builder, which passes its member to TdsEmit. Generic tree code reaches the child through
 * a single slot, and the serializer writes and reads that same one child. ExtractBindings reports
 * the literal's text as one shell variable site, so passes that track variables can find it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsEnvVariableCall : TdsStat, IBteqAst, IVisitable<IAst>, ITdsScriptTopLevelStatement, ITdShellVariableBearingNode
    {
        /// <summary>
        /// This is the only child. It is readonly, so a changed node comes from Copy, Replace or
        /// the Builder as a new instance rather than by mutation.
        /// </summary>
        public readonly TdsLiteralExpr DollarStatement;

        public const string NodeName = "EnvVariableCall";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type to the serialization layer. It has
        /// to differ from other node types' keys so stored data maps back to this class.
        /// </summary>
        private const long uniqueKey = 639276723738521979L;

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal TdsEnvVariableCall(TdsLiteralExpr dollarStatement) : this(MemberValidation(dollarStatement) ? dollarStatement : default, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsLiteralExpr dollarStatement)
        {
            string failedArg = null;
            if (dollarStatement == default(TdsLiteralExpr))
                failedArg = "DollarStatement";
            if (failedArg != null)
                throw new ArgumentNullException(failedArg, "TdsEnvVariableCall must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdsEnvVariableCall(TdsLiteralExpr dollarStatement, int __filler) : base(0)
        {
            this.DollarStatement = dollarStatement;
        }

        [ExcludeFromCodeCoverage]
        internal TdsEnvVariableCall(TdsLiteralExpr dollarStatement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dollarStatement) ? dollarStatement : default) { }

        [ExcludeFromCodeCoverage]
        protected TdsEnvVariableCall(ref LocationInfo locationInfo, TdsLiteralExpr dollarStatement) : base(ref locationInfo, false)
        {
            this.DollarStatement = dollarStatement;
        }

        [ExcludeFromCodeCoverage]
        protected TdsEnvVariableCall(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsEnvVariableCall(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the error flag and is the constructor NodeFactory uses for error nodes,
        /// so DollarStatement stays null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsEnvVariableCall(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsEnvVariableCall(PlainAtom node) : base(node) { }

        #endregion

        #region AST

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.EnvVariableCall; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.DollarStatement);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Node Factory

        [ExcludeFromCodeCoverage]
        public static Factory<TdsEnvVariableCall, Builder> Factory
        {
            // The factory is created on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsEnvVariableCall, Builder>
        {
            protected override TdsEnvVariableCall CreateErrorNode(ref LocationInfo location)
            {
                return new TdsEnvVariableCall(ref location);
            }
            protected override TdsEnvVariableCall CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsEnvVariableCall(text);
            }
            public override Builder CreateBuilder(TdsEnvVariableCall node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsEnvVariableCall>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child. CreateObject must read the same number of values in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(TdsEnvVariableCall node, SerializerContext ctx)
            {
                ctx.Write<TdsLiteralExpr>(node.DollarStatement);
            }

            protected override TdsEnvVariableCall CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips the null check and is
                // built without location info.
                return new TdsEnvVariableCall((TdsLiteralExpr)ctx.Read(), 0);
            }
        }

        #endregion

        #region Node Copy

        [ExcludeFromCodeCoverage]
        public TdsEnvVariableCall Copy(TdsLiteral literal = default(TdsLiteral), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copied = TdsEmit.Instance.CreateEnvVariableCall(this.DollarStatement.Copy(literal, trackerTokenSource));
            TrackCopy(copied, trackerTokenSource);
            return copied;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the replacer's result for the child and leaves this node
            // untouched.
            return TdsEmit.Instance.CreateEnvVariableCall(ctx.Apply(this.DollarStatement));
        }

        #endregion

        public IEnumerable<ShellVariableSite> ExtractBindings()
        {
            yield return new ShellVariableSite(DollarStatement.Literal.Text, ShellVariableSitePosition.Start, 0, 0, null);
        }

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsEnvVariableCall>
        {
            /// <summary>
            /// When an origin is given, its DollarStatement seeds the member value, so the builder
            /// starts from the existing node.
            /// </summary>
            public Builder(TdsEnvVariableCall origin = default(TdsEnvVariableCall)) : base(origin)
            {
                if (origin != default(TdsEnvVariableCall))
                {
                    dollarStatement.Value = origin.DollarStatement;
                }
            }

            public override int TypeId { get { return TdsConstants.EnvVariableCall; } }

            #region Members

            private Member<TdsLiteralExpr> dollarStatement;
            public TdsLiteralExpr DollarStatement
            {
                get { return this.dollarStatement.Value; }
                // Null is rejected here, so the member can only be missing if it was never set.
                set { this.dollarStatement.SetValue(value ?? throw new ArgumentNullException("value", "DollarStatement value can't be null."), this); }
            }

            public TBuilder GetDollarStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.dollarStatement); }

            public void SetDollarStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            { this.dollarStatement.SetBuilder((IAstBuilder<TdsLiteralExpr>)builder, this); }

            public MemberProxy<TdsLiteralExpr> GetDollarStatementSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes the
                // builder's own member.
                return CreateMemberProxy(this, (b) => ref b.dollarStatement);
            }

            #endregion

            #region Build

            /// <summary>
            /// Always emits a new node from the member's current value, even when an origin was
            /// supplied. An ArgumentNullException raised while emitting is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdsEnvVariableCall BuildImpl()
            {
                {
                    try
                    {
                        return TdsEmit.Instance.EnvVariableCall(this.dollarStatement.GetValue());
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }

            }

            #endregion
        }

        #endregion
    }

}
