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
    /// Syntax node for a definition introduced by the val keyword. It holds the keyword and the
    /// definition, and takes its names, declared type and initializer from PatDef.
    /// </summary>
    public class SclPatVarDefVal : SclPatVarDef, ISclDclDef
    {
        /// <summary>
        /// Gets the value of the Val member
        /// </summary>
        public readonly SclKeyword Val;

        /// <summary>
        /// Gets the value of the PatDef member
        /// </summary>
        public readonly SclPatDef PatDef;

        /// <summary>
        /// The name of this tree node
        /// </summary>
        public new const string NodeName = "PatVarDefVal";

        /// <inheritdoc />
        public override string GetName()
        {
            // Takes the first declared name, or null when PatDef reports no names. For a tuple
            // pattern, only the first element's name is returned.
            return PatDef.GetNames().FirstOrDefault();
        }
        /// <inheritdoc />
        public override string[] GetNames()
        {
            return PatDef.GetNames();
        }
        /// <inheritdoc />
        public override string GetTypeName()
        {
            return PatDef.GetTypeName();
        }
        public SclExpr GetExpression() => PatDef.Expr;
        public ISclAst GetDclDef() => PatDef;
        /// <summary>
        /// A val definition counts as tuple-style when its first pattern is a Pattern3 whose simple
        /// pattern is a parenthesised pattern list. Any later patterns in Pattern2 are not
        /// inspected.
        /// </summary>
        public bool IsVarValTupleDcl()
        {
            // FirstOrDefault yields null on an empty Pattern2, and the type test then fails, so an
            // empty pattern list returns false rather than throwing.
            return PatDef.Pattern2.FirstOrDefault() is SclPattern2Pattern3 pattern3 && pattern3.Pattern3.SimplePattern is SclSimplePatternPatterns;
        }

        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVal "/>
        /// class.</summary>
        /// <param name="val">
        /// Value to set to Val member</param>
        /// <param name="patDef">
        /// Value to set to PatDef member</param>
        [ExcludeFromCodeCoverage]
        internal SclPatVarDefVal(SclKeyword val, SclPatDef patDef)
            : this(MemberValidation(val, patDef) ? val : null, patDef, 0)
        {

        }
        /// <summary>
        /// Performs null-checks for this type
        /// </summary>
        /// <exception cref="System.ArgumentNullException">This exception is thrown when
        /// any constructor argument is null. The exception always refers to the first
        /// argument in the definition order given to the constructor.</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword val, SclPatDef patDef)
        {
            // Val is checked before PatDef, so when both are null the exception names Val. This
            // matches the declaration order.
            string errorParam =
                val == null ? "Val" :
                patDef == null ? "PatDef" :
                null;
            if (errorParam != null)
            {
                throw new System.ArgumentNullException(errorParam, "SclPatVarDefVal must not contain null members.");
            }

            // It always returns true, so the conditional in the calling constructor always passes
            // val through. It exists only to run the checks inside a constructor initializer.
            return true;
        }

        /// <summary>
        /// Bypasses the normal creation path, overriding the creation action with a NoOp action.
        /// </summary>
        /// <param name="val">A copy of 'Val'.</param>
        /// <param name="patDef">A copy of 'PatDef'.</param>
        /// <param name="__filler">A copy of '0', which doesn't do anything.</param>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDefVal(SclKeyword val, SclPatDef patDef, int __filler)
            : base(0)
        {
            this.Val = val;
            this.PatDef = patDef;
        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVal"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        internal SclPatVarDefVal(SclKeyword val, SclPatDef patDef, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(val, patDef) ? val : null, patDef)
        {
        }



        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVal"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDefVal(ref LocationInfo locationInfo, SclKeyword val, SclPatDef patDef)
            : base(ref locationInfo, false)
        {
            this.Val = val;
            this.PatDef = patDef;
        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVal"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDefVal(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVal"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPatVarDefVal(Sequence<PlainAtom> text)
            : base(text)
        {

        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDefVal"/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPatVarDefVal(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected SclPatVarDefVal(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SclConstants.PatVarDefVal; }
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
                // The slot order Val then PatDef must match the serializer's write order and the
                // order the replacer uses.
                case 0: return slot.Fill(Val);
                case 1: return slot.Fill(PatDef);
            }
            // Only indices 0 and 1 are valid, matching SlotCount of 2.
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
        public static Factory<SclPatVarDefVal, SclPatVarDefVal.Builder> Factory { get => factory ?? (factory = new Factory44()); }
        /// <summary>
        /// Supplies error nodes and builders for this type. The error nodes are built through the
        /// constructors that pass isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory44 : Factory<SclPatVarDefVal, SclPatVarDefVal.Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SclPatVarDefVal CreateErrorNode(ref LocationInfo location)
            {
                return new SclPatVarDefVal(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override SclPatVarDefVal CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPatVarDefVal(text);
            }
            [ExcludeFromCodeCoverage]
            public override SclPatVarDefVal.Builder CreateBuilder(SclPatVarDefVal node)
            {
                return new SclPatVarDefVal.Builder(node);
            }
        }
        /// <summary>
        /// It is created lazily on first access with no locking, so concurrent first calls may each
        /// create their own instance.
        /// </summary>
        private static Factory44 factory;
        [ExcludeFromCodeCoverage]
        public SclPatVarDefVal Copy(SclPatDef patDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclPatVarDefVal copy = SclEmit.Instance.CreatePatVarDefVal(Val, patDef ?? PatDef);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context, so the result reflects any
            // replacement of either the keyword or the definition.
            return SclEmit.Instance.CreatePatVarDefVal(ctx.Apply<SclKeyword>(Val), ctx.Apply<SclPatDef>(PatDef));
        }

        /// <summary>
        /// Defines the serialization routines for this node type
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPatVarDefVal>
        {
            /// <summary>
            /// A unique key which identifies this node type
            /// </summary>
            public override long Key { get => SclPatVarDefVal.uniqueKey; }
            /// <inheritdoc/>
            protected override void WriteChildren(SclPatVarDefVal node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject. Reordering either one
                // breaks deserialization.
                ctx.Write(node.Val);
                ctx.Write(node.PatDef);
            }
            /// <inheritdoc/>
            protected override SclPatVarDefVal CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so the first Read returns Val and the
                // second returns PatDef. The filler constructor skips the null checks and the
                // normal creation path.
                return new SclPatVarDefVal((SclKeyword)ctx.Read(), (SclPatDef)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Provides an ability to programmatically create an instance of the 
        /// <see cref="SclPatVarDefVal"/>".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPatVarDefVal>
        {
            /// <summary>
            /// The PatDef member of the PatVarDefVal to be built.
            /// </summary>

            private Member<SclPatDef> patDef;
            /// <summary>
            /// When an origin is given, the builder starts from its PatDef. The keyword is never
            /// stored in the builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(SclPatVarDefVal origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    patDef.Value = origin.PatDef;
                }
            }

            /// <inheritdoc />
            [ExcludeFromCodeCoverage]
            public override int TypeId => SclConstants.PatVarDefVal;

            [ExcludeFromCodeCoverage]
            public SclPatDef PatDef
            {
                get => patDef.Value;
                // Null is rejected here with ArgumentNullException, so an unset member can only
                // come from never assigning it.
                set => patDef.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PatDef value can't be null."), this);
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetPatDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclPatDef
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref patDef);
            }

            [ExcludeFromCodeCoverage]
            public SclPatDef.Builder GetPatDefBuilder()
            {
                return GetPatDefBuilder(SclPatDef.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetPatDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPatDef
            {
                patDef.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SclPatDef> GetPatDefSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.patDef);
            }
            [ExcludeFromCodeCoverage]
            protected override SclPatVarDefVal BuildImpl()
            {
                // A builder seeded from an existing node copies that node and passes the copy
                // tracker token, so the copy is tracked.
                if (Origin != null)
                {
                    return Origin.Copy(patDef.GetValue(), CopyTrackerToken);
                }

                // A missing PatDef surfaces as ArgumentNullException from the emitter. It is
                // converted into the builder's missing-member exception.
                try
                {
                    return SclEmit.Instance.PatVarDefVal(patDef.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        private const long uniqueKey = 637660379309313644L;
    }
}
