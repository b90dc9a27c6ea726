/*
 * Holds a three-part syntax node (a name expression, a colon punctuator and a value expression)
 * and provides the ways such nodes are made, copied, rewritten and stored. The internal
 * constructors reject null parts and then chain to protected constructors that only assign the
 * fields. The error-node constructors leave every part unset. GetSlot and SlotCount expose the
 * parts as ordered children, Replace and Copy rebuild through TdEmit, and the nested Serializer
 * writes and reads the parts in the same Name, Colon, Value order. The nested Builder edits only
 * Name and Value, so a built node takes its colon from the origin node or from TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAlterValuesExpression : TdCompound
    {
        /// <summary>
        /// These stay null in nodes made by the error constructors, which never assign them.
        /// </summary>
        public readonly SqlExpr Name;
        public readonly SqlPunctuator Colon;
        public readonly SqlExpr Value;
        public const string NodeName = "AlterValuesExpression";

        private static NodeFactory factory;
        /// <summary>
        /// The nested Serializer reports this as its Key.
        /// </summary>
        private const long uniqueKey = 639276723623862575L;
        /// <summary>
        /// Validation runs inside the argument of the chained call because a constructor
        /// initializer cannot run statements first. MemberValidation either throws or returns true,
        /// so the ternary always passes name on.
        /// </summary>
        [ExcludeFromCodeCoverage]
         internal TdAlterValuesExpression(SqlExpr name, SqlPunctuator colon, SqlExpr value) : this(MemberValidation(name, colon, value) ? name : null, colon, value, 0)
        {
        }
        /// <summary>
        /// Tests the parts in order and reports only the first null one: with colon and value both
        /// null, the exception's parameter name is Colon.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr name, SqlPunctuator colon, SqlExpr value)
        {
            string messagePart = null;
            if (name == null) messagePart = $"{nameof(Name)}";
            else if (colon == null) messagePart = $"{nameof(Colon)}";
            else if (value == null) messagePart = $"{nameof(Value)}";
            
            if(messagePart != null) throw new ArgumentNullException(messagePart, $"{nameof(TdAlterValuesExpression)} must not contain null members.");
            
            return true;
        }
        /// <summary>
        /// Assigns the parts without checking them. The int parameter only sets this overload apart
        /// from the validating constructor that takes the same parts, and the Serializer calls it
        /// with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterValuesExpression(SqlExpr name, SqlPunctuator colon, SqlExpr value, int __filler) : base(0)
        {
            this.Name = name;
            this.Colon = colon;
            this.Value = value;
        }
        /// <summary>
        /// Validates the same way as the first constructor, but the node also records a source
        /// location and is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterValuesExpression(SqlExpr name, SqlPunctuator colon, SqlExpr value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, colon, value) ? name : null, colon, value)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdAlterValuesExpression(ref LocationInfo locationInfo, SqlExpr name, SqlPunctuator colon, SqlExpr value) : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Colon = colon;
            this.Value = value;
        }
        /// <summary>
        /// Lets derived types choose the error flag; the parts stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterValuesExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Builds an error node from raw text with no parts assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAlterValuesExpression(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal TdAlterValuesExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdAlterValuesExpression(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.AlterValuesExpression;

        /// <summary>
        /// Returns the children in source order. The index must be 0 to 2 to agree with SlotCount,
        /// so index 3 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Name);
                case 1: return slot.Fill(this.Colon);
                case 2: return slot.Fill(this.Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdAlterValuesExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means keep the current part, so Copy can replace Name or Value but never
        /// clear them, and the colon is always carried over. Example: Copy(value: v) yields this
        /// Name, this Colon and v, then hands the copy and the optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAlterValuesExpression Copy(SqlExpr name = null, SqlExpr value = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateAlterValuesExpression((name ?? this.Name), this.Colon, (value ?? this.Value));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, this passes every part, including the colon, through the replacer context
        /// before rebuilding.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAlterValuesExpression(
                ctx.Apply(this.Name), 
                ctx.Apply(this.Colon), 
                ctx.Apply(this.Value));
        }


        /// <summary>
        /// The Export attribute makes this class discoverable by the composition container as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdAlterValuesExpression>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdAlterValuesExpression node, SerializerContext ctx)
            {
                // This write order must stay in step with the reads in CreateObject.
                ctx.Write(node.Name);
                ctx.Write(node.Colon);
                ctx.Write(node.Value);
            }

            protected override TdAlterValuesExpression CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads arrive as Name, Colon,
                // Value. The unchecked constructor is used, so no null test runs on the values
                // read back.
                return new TdAlterValuesExpression((SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAlterValuesExpression, Builder>
        {
            /// <summary>
            /// Error nodes from the factory carry a location or raw text but no parts.
            /// </summary>
            protected override TdAlterValuesExpression CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterValuesExpression(ref location);
            }

            protected override TdAlterValuesExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterValuesExpression(text);
            }

            public override Builder CreateBuilder(TdAlterValuesExpression node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAlterValuesExpression>
        {
            /// <summary>
            /// There is no colon member here; a built node gets its colon from Origin when copying,
            /// or from inside TdEmit otherwise.
            /// </summary>
            private Member<SqlExpr> name;
            private Member<SqlExpr> value;

            /// <summary>
            /// Seeds the members from an existing node so that parts left untouched carry over into
            /// the build.
            /// </summary>
            public Builder(TdAlterValuesExpression origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId => TdConstants.AlterValuesExpression;

            public SqlExpr Name
            {
                get => name.Value;
                // Null is rejected here, so a member can be replaced but not cleared through the
                // property.
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{ nameof(this.Name) } value can't be null."), this);
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => name.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetNameSlot() => CreateMemberProxy(this, static builder => ref builder.name);
            public SqlExpr Value
            {
                get => value.Value;
                set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{ nameof(this.Value) } value can't be null."), this);
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref value);
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => value.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetValueSlot() => CreateMemberProxy(this, static builder => ref builder.value);

            /// <summary>
            /// With an origin, the build goes through Copy so the colon and copy tracking are kept.
            /// Without one, it builds fresh through TdEmit with the builder's Comments, and an
            /// ArgumentNullException raised there is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdAlterValuesExpression BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(name.GetValue(), value.GetValue(), trackerTokenSource: CopyTrackerToken);
                }

                try 
                {
                    return TdEmit.Instance.AlterValuesExpression(name.GetValue(), value.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
