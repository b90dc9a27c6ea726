/*
 * Models a Scala variable declaration node as two children: a keyword token and an inner
 * SclVarDcl. Name, type and definition queries all forward to the inner declaration. The internal
 * constructors check that both children are non-null before any field is set, while the serializer
 * and the protected filler constructor store the children without that check. The static factory,
 * the Copy method and the nested builder produce new nodes through SclEmit. The builder edits only
 * the inner declaration, so a copied node keeps the original keyword token.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Plays the ISclDclDef role on top of SclDcl; the inner declaration serves as the definition,
    /// and this node carries no expression of its own.
    /// </summary>
    public class SclDclVarDcl : SclDcl, ISclDclDef
    {
        /// <summary>
        /// First child slot. Copy passes this same token to the new node, and the builder has no
        /// member for it.
        /// </summary>
        public readonly SclKeyword Var;

        /// <summary>
        /// Second child slot and the source of every name and type answer below. A node built
        /// through the validating constructors always has it set.
        /// </summary>
        public readonly SclVarDcl VarDcl;

        public const string NodeName = "DclVarDcl";

        public override string[] GetNames()
        {
            return VarDcl.GetNames();
        }

        public override string GetTypeName()
        {
            return VarDcl.GetTypeName();
        }

        /// <summary>
        /// Returns the stored inner declaration reference itself as the definition part.
        /// </summary>
        public ISclAst GetDclDef()
        {
            return VarDcl;
        }

        /// <summary>
        /// Constant null: the initializer, if any, belongs to the inner declaration and is not
        /// surfaced here.
        /// </summary>
        public SclExpr GetExpression()
        {
            return null;
        }
        public bool IsVarValTupleDcl() => false;

        /// <summary>
        /// Validating entry point. MemberValidation runs in the constructor initializer before any
        /// field is assigned and either throws or returns true, so the ternary always forwards var
        /// unchanged to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclDclVarDcl(SclKeyword var, SclVarDcl varDcl) :
            this(MemberValidation(var, varDcl) ? var : null, varDcl, 0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword var, SclVarDcl varDcl)
        {
            // Var is checked before VarDcl, so when both are null the exception names Var only.
            var paramName = 
                var == null ? nameof(Var) :
                varDcl == null ? nameof(VarDcl) :
            null;
            if (paramName != null) { throw new ArgumentNullException(paramName, $"{nameof(SclDclVarDcl)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor. The int argument only separates this overload from the internal
        /// one with the same child types. Deserialization calls it directly, so restored children
        /// are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDclVarDcl(SclKeyword var, SclVarDcl varDcl, int __filler) : base(0)
        {
            this.Var = var;
            this.VarDcl = varDcl;
        }
        /// <summary>
        /// Same validation as the first constructor, but it keeps the source location. It reorders
        /// the arguments to reach the location-aware constructor below, which passes isError false
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclDclVarDcl(SclKeyword var, SclVarDcl varDcl, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(var, varDcl) ? var : null, varDcl)
        { }

        [ExcludeFromCodeCoverage]
        protected SclDclVarDcl(ref LocationInfo locationInfo, SclKeyword var, SclVarDcl varDcl) : base(ref locationInfo, false)
        {
            this.Var = var;
            this.VarDcl = varDcl;
        }

        /// <summary>
        /// Location-only constructor with a caller-chosen error flag; it leaves Var and VarDcl
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDclVarDcl(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error-node constructors used by Factory34: one wraps raw text, the other marks a
        /// location with isError true. Both leave the children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclDclVarDcl(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SclDclVarDcl(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclDclVarDcl(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.DclVarDcl; } }

        /// <summary>
        /// Positional child access: index 0 is Var and index 1 is VarDcl, matching SlotCount of 2.
        /// Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) { return slot.Fill(this.Var); }
            if (index == 1) { return slot.Fill(this.VarDcl); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Maps both CreateErrorNode overloads to the error constructors above, and wraps an
        /// existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory34 : Factory<SclDclVarDcl, Builder>
        {
            protected override SclDclVarDcl CreateErrorNode(ref LocationInfo location)
            {
                return new SclDclVarDcl(ref location);
            }

            protected override SclDclVarDcl CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclDclVarDcl(text);
            }

            public override SclDclVarDcl.Builder CreateBuilder(SclDclVarDcl node)
            {
                return new Builder(node);
            }
        }

        private static Factory34 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclDclVarDcl, Builder> Factory
        {
            // The factory is created on first access and cached in the static field; later reads
            // return that instance.
            get { return factory ?? (factory = new Factory34()); }
        }

        /// <summary>
        /// Builds a new node through SclEmit. A null varDcl keeps the current VarDcl, and Var is
        /// always the existing token. TrackCopy is called with the new node and the optional token
        /// source before the node is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclDclVarDcl Copy(SclVarDcl varDcl = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateDclVarDcl(
                var: Var,
                varDcl: varDcl ?? VarDcl);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        private const long uniqueKey = 637648912717985054;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclDclVarDcl>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Var before VarDcl. CreateObject reads in the same order, so these two methods
            /// must change together.
            /// </summary>
            protected override void WriteChildren(SclDclVarDcl node, SerializerContext ctx)
            {
                ctx.Write(node.Var);
                ctx.Write(node.VarDcl);
            }
            /// <summary>
            /// Rebuilds through the filler constructor; the literal 0 selects that overload.
            /// </summary>
            protected override SclDclVarDcl CreateObject(SerializerContext ctx)
            {
                return new SclDclVarDcl(
                var: (SclKeyword)ctx.Read(),
                varDcl: (SclVarDcl)ctx.Read(),
                0);
            }
        }

        /// <summary>
        /// Runs ctx.Apply on each child in slot order and emits a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateDclVarDcl(
                var: ctx.Apply(Var),
                varDcl: ctx.Apply(VarDcl));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclDclVarDcl>
        {
            /// <summary>
            /// Seeds the VarDcl member from the origin, so edits start from its current value.
            /// </summary>
            public Builder(SclDclVarDcl origin = null) : base(origin) { if (origin != null) { varDcl.Value = origin.VarDcl; } }
            public override int TypeId { get { return SclConstants.DclVarDcl; } }
            Member<SclVarDcl> varDcl;
            /// <summary>
            /// The setter rejects null with ArgumentNullException, so an assigned member cannot be
            /// cleared back to null.
            /// </summary>
            public SclVarDcl VarDcl { get { return varDcl.Value; } set { varDcl.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(VarDcl)} value can't be null."), this); } }
            /// <summary>
            /// Child-builder helpers. GetVarDclBuilder obtains a builder for the member through the
            /// given factory, and the parameterless overload uses SclVarDcl.Factory.
            /// SetVarDclBuilder attaches an external builder, and GetVarDclSlot returns a proxy
            /// bound to the member by reference.
            /// </summary>
            public TBuilder GetVarDclBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclVarDcl where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref varDcl); }
            public SclVarDcl.Builder GetVarDclBuilder() { return this.GetVarDclBuilder(SclVarDcl.Factory); }
            public void SetVarDclBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclVarDcl { varDcl.SetBuilder(builder, this); }
            public MemberProxy<SclVarDcl> GetVarDclSlot() { return CreateMemberProxy<Builder, SclVarDcl>(this, (Builder builder) => ref builder.varDcl); }

            /// <summary>
            ///      Builds <see cref="SclDclVarDcl"/>
            /// </summary>
            protected override SclDclVarDcl BuildImpl()
            {
                // With an origin, building is a Copy of it with the current member value and the
                // builder's CopyTrackerToken, so the origin's keyword is kept.
                if (Origin != null) { return Origin.Copy(varDcl.GetValue(), CopyTrackerToken); }
                try
                {
                    // Without an origin, a fresh node is emitted from the member and the builder's
                    // Comments. An ArgumentNullException here is rethrown as the exception from
                    // GetMissingMemberException.
                    return SclEmit.Instance.DclVarDcl(
                        varDcl: varDcl.GetValue(),
                        comments: Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
