/*
 * Defines a SqlExprName whose only child is a TdLiteralNExpr, letting a literal stand where a name
 * is expected. Its name text comes from the inner literal's Atom text. Construction, slot access,
 * error nodes, the factory and serialization follow the same validate-then-assign, one-child
 * layout as TdLiteralNExpr. The nested Builder keeps its child in a Member wrapper, so the child
 * can be set either as a finished node or as a nested builder. Copy and Replace rebuild both this
 * node and its inner literal expression through TdEmit.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdLiteralNameNExpr : SqlExprName
    {
        /// <summary>
        /// The node's only child. It is exposed through slot 0, serialized, and read by GetName;
        /// error-node constructors leave it null.
        /// </summary>
        public readonly global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr LiteralValue;
        /// <summary>
        /// Hides the base InitToken. The static constructor copies TdLanguageServices.InitToken, so
        /// that class is initialized before this one is used.
        /// </summary>
        static new readonly Nil InitToken;

        public const string NodeName = "LiteralNameNExpr";

        static TdLiteralNameNExpr()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// The format is ignored: Fullname and every other NameFormat return the same token text.
        /// The inner TdLiteralN is read as an Atom. This requires a node whose LiteralValue and its
        /// Literal are both set, so it does not apply to error nodes.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return (((Atom) LiteralValue.Literal)).Text;
        }

        public override IEnumerable<string> Names
        {
            get
            {
                // Yields exactly one entry, the full name, and produces it lazily when enumerated.
                yield return GetName(NameFormat.Fullname);
            }
        }

        [ExcludeFromCodeCoverage]
        internal TdLiteralNameNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr literalValue) : this(MemberValidation(literalValue) ? literalValue : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr literalValue)
        {
            string missingMember = literalValue is null ? "LiteralValue" : null;
            if (missingMember is not null)
            {
              throw new ArgumentNullException(missingMember, "TdLiteralNameNExpr must not contain null members.");
            }
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdLiteralNameNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr literalValue, int __filler) : base(0)
        {
            _ = InitToken;
            LiteralValue=literalValue;;
        }

        [ExcludeFromCodeCoverage]
        internal TdLiteralNameNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr literalValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalValue) ? literalValue : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdLiteralNameNExpr(ref LocationInfo locationInfo, global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr literalValue) : base(ref locationInfo, false)
        {
            _ = InitToken;
            LiteralValue=literalValue;;
        }

        [ExcludeFromCodeCoverage]
        protected TdLiteralNameNExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdLiteralNameNExpr(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
            ;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdLiteralNameNExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
            ;
        }

        [ExcludeFromCodeCoverage]
        protected TdLiteralNameNExpr(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Kept equal to Builder.TypeId, which returns the same TdConstants value.
                return TdConstants.LiteralNameNExpr;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, consistent with SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0) { return slot.Fill(LiteralValue); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<TdLiteralNameNExpr, global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr.Builder> Factory
        {
            get
            {
                // Created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLiteralNameNExpr, global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr.Builder>
        {
            protected override TdLiteralNameNExpr CreateErrorNode(ref LocationInfo location)
            {
                return new TdLiteralNameNExpr(ref location);
            }

            protected override TdLiteralNameNExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLiteralNameNExpr(text);
            }

            public override global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr.Builder CreateBuilder(TdLiteralNameNExpr node)
            {
                return new global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr.Builder(node);
            }
        }

        /// <summary>
        /// Returned as this serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723623585082L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TdLiteralNameNExpr>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdLiteralNameNExpr node, SerializerContext ctx)
            {
                // Writes the inner TdLiteralNExpr as the single child; CreateObject reads it back
                // in the same order.
                ctx.Write(node.LiteralValue);
            }

            protected override TdLiteralNameNExpr CreateObject(SerializerContext ctx)
            {
                // The cast throws if the object read is not a TdLiteralNExpr. The filler
                // constructor skips the null check.
                return new TdLiteralNameNExpr((TdLiteralNExpr) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdLiteralNameNExpr Copy(TdLiteralN? literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdLiteralNameNExpr result = TdEmit.Instance.CreateLiteralNameNExpr(LiteralValue.Copy(literal, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the inner expression, and a new name node is emitted
            // around the result.
            return TdEmit.Instance.CreateLiteralNameNExpr(ctx.Apply(LiteralValue));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr>
        {
            /// <summary>
            /// A Member wrapper holds either a finished TdLiteralNExpr or a nested builder for one.
            /// The Get/Set builder methods and the slot proxy all work on this one field.
            /// </summary>
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr> literalValue;

            public Builder(TdLiteralNameNExpr? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Seeds the member with the origin's existing child node, not with a builder.
                    literalValue.Value = origin.LiteralValue;
                }
            }

            public override int TypeId
            {
                get
                {
                    return global::Miberia.T12Data.Sql.Ast.TdConstants.LiteralNameNExpr;
                }
            }

            public global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr LiteralValue
            {
                get
                {
                    return literalValue.Value;
                }

                set
                {
                    // Rejects null whether or not there is an origin. The builder itself is passed
                    // as owner so the member can report the change back to it.
                    literalValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LiteralValue value can't be null."), this);
                }
            }

            public TBuilder GetLiteralValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdLiteralNExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by ref so the member's stored state can be switched to a
                // nested builder created from the factory.
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder(factory, ref literalValue);
            }

            public void SetLiteralValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLiteralNExpr
            {
                // Replaces whatever value the member held with the given builder.
                literalValue.SetBuilder(builder, this);
            }

            public MemberProxy<TdLiteralNExpr> GetLiteralValueSlot()
            {
                // The static lambda returns a ref to the field without capturing anything, so the
                // proxy reads and writes this builder's member directly.
                return CreateMemberProxy(this, static (builder) => ref builder.literalValue);
            }

            protected override TdLiteralNameNExpr BuildImpl()
            {
                try
                {
                    // Even when there is an origin, the node is always emitted fresh through
                    // TdEmit. An ArgumentNullException raised while building, such as for a child
                    // never set, becomes the builder's missing-member exception.
                    return TdEmit.Instance.LiteralNameNExpr(literalValue.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
