/*
 * Defines an immutable syntax-tree node for a binary expression of multiplicative precedence,
 * holding a left expression, an operator token and a right expression. Public constructors
 * null-check all three members before chaining to protected ones that only store them. Error
 * constructors leave the members null. GetSlot, the Serializer and Replace all visit the children
 * in the same fixed order: Left, Mod, Right. Copy and the nested Builder produce new nodes through
 * TdEmit rather than changing an existing one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdMod : SqlExpr, IT12DataAst
    {
        public const string NodeName = "Mod";
        public readonly SqlExpr Left;
        public readonly TdOperator Mod;
        public readonly SqlExpr Right;

        #region Initialization Token

        /// <summary>
        /// Each constructor reads this field and discards the value, so the class's static
        /// initialization, and with it TdLanguageServices.InitToken, is in place before any
        /// instance exists.
        /// </summary>
        static private readonly Nil InitToken = TdLanguageServices.InitToken;

        #endregion

        /// <summary>
        /// Gives this node's binding strength as multiplicative, the level at which it is ranked
        /// against surrounding operators.
        /// </summary>
        protected override Precedence Precedence
        {
            get { return Precedence.Multiplicative; }
        }

        /// <summary>
        /// Validation runs inside the constructor initializer because it must happen before
        /// chaining. MemberValidation either returns true or throws, so the conditional always
        /// passes left through. The trailing 0 selects the storing overload without location
        /// information.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMod(SqlExpr left, TdOperator mod, SqlExpr right) : this(MemberValidation(left, mod, right) ? left : default, mod, right, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlExpr left, TdOperator mod, SqlExpr right)
        {
            // The first null member found names the exception, checked as Left, then the operator,
            // then Right. For example, if left is set but mod and right are both null, the
            // parameter name is "Mod", taken from NodeName.
            var argName = left == null ? "Left" : mod == null ? NodeName : right == null ? "Right" : default(string);

            if (argName != null) throw new ArgumentNullException(argName, $"{nameof(TdMod)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. Nothing
        /// here null-checks, so callers such as Serializer.CreateObject can build a node with
        /// whatever they read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMod
        (
            SqlExpr left,
            TdOperator mod,
            SqlExpr right,
            int __filler
        ) : base(0)
        {
            _ = InitToken;
            
            this.Left = left;
            this.Mod = mod;
            this.Right = right;
        }
        
        /// <summary>
        /// Same null check as the location-free constructor, with the location passed through by
        /// reference to the base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMod(SqlExpr left, TdOperator mod, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, mod, right) ? left : default, mod, right)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMod
        (
            ref LocationInfo locationInfo,
            SqlExpr left,
            TdOperator mod,
            SqlExpr right
        ) : base(ref locationInfo, false)
        {
            _ = InitToken;
            
            this.Left = left;
            this.Mod = mod;
            this.Right = right;
        }

        /// <summary>
        /// Error-node constructors assign none of Left, Mod or Right, so code that walks nodes must
        /// expect null members on error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMod
        (
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
            _ = InitToken;
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMod(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }



        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; the base call always marks the node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMod(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMod(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int AstType
        {
            // The same constant is returned by Builder.TypeId, which ties the builder to this node
            // kind.
            get { return TdConstants.Mod; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int GetSlot(int index, ref Slot slot)
        {
            // Index order 0, 1, 2 matches SlotCount and the serializer's write order; any other
            // index, including a negative one, throws.
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Mod);
                case 2: return slot.Fill(Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdMod, TdMod.Builder>
        {
            protected override TdMod CreateErrorNode(ref LocationInfo location)
            {
                return new TdMod(ref location);
            }

            protected override TdMod CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdMod(text);
            }

            public override TdMod.Builder CreateBuilder(TdMod node)
            {
                return new TdMod.Builder(node);
            }
        }

        static private NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdMod, TdMod.Builder> Factory
        {
            get 
            {
                // The factory is created on the first access and reused afterward.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdMod Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateMod(
                left ?? this.Left, this.Mod, right ?? this.Right
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, the replacer context is applied to all three children, the operator
            // token included.
            return TdEmit.Instance.CreateMod(
                ctx.Apply(this.Left),ctx.Apply(this.Mod),ctx.Apply(this.Right)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdMod>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdMod node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or children would be
                // cast to the wrong types on reading.
                ctx.Write(node.Left);
                ctx.Write(node.Mod);
                ctx.Write(node.Right);
            }

            protected override TdMod CreateObject(SerializerContext ctx)
            {
                // Reads the three children back in written order and uses the non-validating
                // constructor, so no null check happens on deserialization.
                return new TdMod((SqlExpr)ctx.Read(),
                    (TdOperator)ctx.Read(),
                    (SqlExpr)ctx.Read(), 0
                );
            }
        }

        /// <summary>
        /// Returned through Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723624134834L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdMod>
        {
            /// <summary>
            /// Only Left and Right are seeded from the origin; the builder has no operator member,
            /// so the operator comes from the origin or from TdEmit when building.
            /// </summary>
            public Builder(TdMod origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.Mod; }
            }

            private Member<SqlExpr> left;

            public SqlExpr Left
            {
                get { return this.left.Value; }
                // The setter rejects null. A member that was never set is only reported when the
                // node is built.
                set { this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlExpr
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.left.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the builder's left member through a ref-returning lambda, so edits
            /// made through it change this builder's own field.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                return CreateMemberProxy(this, (w) => ref w.left);
            }

            private Member<SqlExpr> right;

            public SqlExpr Right
            {
                get { return this.right.Value; }
                set { this.right.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlExpr
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.right.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy(this, (w) => ref w.right);
            }

            protected override TdMod BuildImpl()
            {
                // With an origin, the result is a Copy that keeps the origin's operator token and
                // tracks the copy with this builder's token. Without one, TdEmit.Mod builds a
                // fresh node from the two children and the builder's comments.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(),
                         CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.Mod(this.left.GetValue(), this.right.GetValue(),     Comments
                        );
                    }
                    catch (ArgumentNullException e)
                    {
                        // A null child surfaces from TdEmit as ArgumentNullException and is
                        // rethrown as the builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
