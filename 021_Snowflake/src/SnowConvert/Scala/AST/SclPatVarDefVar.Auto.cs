using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ComponentModel = System.ComponentModel;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Syntax node for a definition introduced by the var keyword. It holds the keyword and a
    /// VarDef, and takes its names, declared type and initializer from that VarDef.
    /// </summary>
    public class SclPatVarDefVar : SclPatVarDef, ISclDclDef
    {
        /// <summary>
        /// Gets the value of the Var member
        /// </summary>
        public readonly SclKeyword Var;

        /// <summary>
        /// Gets the value of the VarDef member
        /// </summary>
        public readonly SclVarDef VarDef;

        /// <summary>
        /// The name of this tree node
        /// </summary>
        public new const string NodeName = "PatVarDefVar";

        /// <inheritdoc />
        public override string GetName()
        {
            // Takes the first declared name from VarDef, or null when it reports none.
            return VarDef.GetNames().FirstOrDefault();
        }
        /// <inheritdoc />
        public override string[] GetNames()
        {
            return VarDef.GetNames();
        }
        /// <inheritdoc />
        public override string GetTypeName()
        {
            return VarDef.GetTypeName();
        }
        public ISclAst GetDclDef() => VarDef;
        /// <summary>
        /// The initializer comes from VarDef.GetExpression rather than a field, so whether a var
        /// without an initializer yields null depends on the VarDef variant.
        /// </summary>
        public SclExpr GetExpression() => VarDef.GetExpression();
        public bool IsVarValTupleDcl()
        {
            // Only the SclVarDefPatDef variant can be tuple-style. It counts when its first
            // pattern is a Pattern3 over a parenthesised pattern list. Any other VarDef, or an
            // empty Pattern2, gives false.
            return VarDef is SclVarDefPatDef varDefPatDef && varDefPatDef.PatDef.Pattern2.FirstOrDefault() is SclPattern2Pattern3 pattern3 && pattern3.Pattern3.SimplePattern is SclSimplePatternPatterns;
        }

        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVar "/>
        /// class.</summary>
        /// <param name="var">
        /// Value to set to Var member</param>
        /// <param name="varDef">
        /// Value to set to VarDef member</param>
        [ExcludeFromCodeCoverage]
        internal SclPatVarDefVar(SclKeyword var, SclVarDef varDef)
            : this(MemberValidation(var, varDef) ? var : null, varDef, 0)
        {

        }
        /// <summary>
        /// Performs null-checks for this type
        /// </summary>
        /// <exception cref="System.ArgumentNullException">This exception is thrown when
        /// any constructor argument is null. The exception always refers to the first
        /// argument in the definition order given to the constructor.</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword var, SclVarDef varDef)
        {
            // Var is checked before VarDef, so when both are null the exception names Var.
            string errorParam =
                var == null ? "Var" :
                varDef == null ? "VarDef" :
                null;
            if (errorParam != null)
            {
                throw new System.ArgumentNullException(errorParam, "SclPatVarDefVar must not contain null members.");
            }

            // It always returns true. It lets the checks run inside the constructor initializer
            // before the fields are assigned.
            return true;
        }

        /// <summary>
        /// Bypasses the normal creation path, overriding the creation action with a NoOp action.
        /// </summary>
        /// <param name="var">A copy of 'Var'.</param>
        /// <param name="varDef">A copy of 'VarDef'.</param>
        /// <param name="__filler">A copy of '0', which doesn't do anything.</param>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDefVar(SclKeyword var, SclVarDef varDef, int __filler)
            : base(0)
        {
            this.Var = var;
            this.VarDef = varDef;
        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVar"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        internal SclPatVarDefVar(SclKeyword var, SclVarDef varDef, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(var, varDef) ? var : null, varDef)
        {
        }



        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVar"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDefVar(ref LocationInfo locationInfo, SclKeyword var, SclVarDef varDef)
            : base(ref locationInfo, false)
        {
            this.Var = var;
            this.VarDef = varDef;
        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVar"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDefVar(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVar"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPatVarDefVar(Sequence<PlainAtom> text)
            : base(text)
        {

        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVar"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPatVarDefVar(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected SclPatVarDefVar(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SclConstants.PatVarDefVar; }
        /// <summary>
        /// Provides access to the node's children
        /// </summary>
        /// <param name="index">The index of the child</param>
        /// <param name="slot">The slot to be filled with the child's data</param>
        /// <returns>One if the child is an atom, zero if it's a node.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The slot order Var then VarDef must match the serializer's write order and
                // SlotCount of 2.
                case 0: return slot.Fill(Var);
                case 1: return slot.Fill(VarDef);
            }
            // Any index other than 0 or 1 throws.
            throw new System.ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Gets the number of children this node has.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected override int SlotCount { get => 2; }


        /// <summary>
        /// The singleton instance used to create nodes of this type with the Builder.
        /// <returns>the 'factory' object.</returns>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclPatVarDefVar, SclPatVarDefVar.Builder> Factory { get => factory ?? (factory = new Factory45()); }
        /// <summary>
        /// Supplies error nodes built through the constructors that pass isError as true, and
        /// builders seeded from existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory45 : Factory<SclPatVarDefVar, SclPatVarDefVar.Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SclPatVarDefVar CreateErrorNode(ref LocationInfo location)
            {
                return new SclPatVarDefVar(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override SclPatVarDefVar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPatVarDefVar(text);
            }
            [ExcludeFromCodeCoverage]
            public override SclPatVarDefVar.Builder CreateBuilder(SclPatVarDefVar node)
            {
                return new SclPatVarDefVar.Builder(node);
            }
        }
        /// <summary>
        /// It is created lazily on first access of Factory without synchronisation.
        /// </summary>
        private static Factory45 factory;
        [ExcludeFromCodeCoverage]
        public SclPatVarDefVar Copy(SclVarDef varDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclPatVarDefVar copy = SclEmit.Instance.CreatePatVarDefVar(Var, varDef ?? VarDef);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children are passed through the replacer so that replacements in either child
            // take effect.
            return SclEmit.Instance.CreatePatVarDefVar(ctx.Apply<SclKeyword>(Var), ctx.Apply<SclVarDef>(VarDef));
        }

        /// <summary>
        /// Defines the serialization routines for this node type
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPatVarDefVar>
        {
            /// <summary>
            /// A unique key which identifies this node type
            /// </summary>
            public override long Key { get => SclPatVarDefVar.uniqueKey; }
            /// <inheritdoc/>
            protected override void WriteChildren(SclPatVarDefVar node, SerializerContext ctx)
            {
                // The write order must stay aligned with the read order in CreateObject.
                ctx.Write(node.Var);
                ctx.Write(node.VarDef);
            }
            /// <inheritdoc/>
            protected override SclPatVarDefVar CreateObject(SerializerContext ctx)
            {
                // The left-to-right argument evaluation reads Var first and then VarDef. The
                // filler constructor bypasses the null checks.
                return new SclPatVarDefVar((SclKeyword)ctx.Read(), (SclVarDef)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Provides an ability to programmatically create an instance of the 
        /// <see cref="SclPatVarDefVar"/>".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPatVarDefVar>
        {
            /// <summary>
            /// The VarDef member of the PatVarDefVar to be built.
            /// </summary>

            private Member<SclVarDef> varDef;
            [ExcludeFromCodeCoverage]
            public Builder(SclPatVarDefVar origin = null)
                : base(origin)
            {
                // Only VarDef is carried over from the origin. The keyword is taken from the
                // origin when it is copied.
                if (origin != null)
                {
                    varDef.Value = origin.VarDef;
                }
            }

            /// <inheritdoc />
            [ExcludeFromCodeCoverage]
            public override int TypeId => SclConstants.PatVarDefVar;

            [ExcludeFromCodeCoverage]
            public SclVarDef VarDef
            {
                get => varDef.Value;
                // Null assignments throw immediately instead of being deferred to the build.
                set => varDef.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "VarDef value can't be null."), this);
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetVarDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclVarDef
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref varDef);
            }

            [ExcludeFromCodeCoverage]
            public void SetVarDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclVarDef
            {
                varDef.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SclVarDef> GetVarDefSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.varDef);
            }
            [ExcludeFromCodeCoverage]
            protected override SclPatVarDefVar BuildImpl()
            {
                // With an origin, the build is a tracked copy that keeps the origin's keyword.
                if (Origin != null)
                {
                    return Origin.Copy(varDef.GetValue(), CopyTrackerToken);
                }

                // A null VarDef reaching the emitter is reported as the builder's missing-member
                // exception.
                try
                {
                    return SclEmit.Instance.PatVarDefVar(varDef.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        private const long uniqueKey = 637661752677204449L;
    }
}
