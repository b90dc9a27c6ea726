/*
 * Models a BTEQ exit-or-quit statement as an immutable syntax node: an optional leading point, the
 * EXIT or QUIT keyword, and an optional argument node. Internal constructors check the keyword for
 * null, then chain to protected constructors that only store the fields. The serializer and error
 * paths use those unchecked constructors directly. Children reach the tree framework through three
 * ordered slots. Copy, Replace and the nested Builder all make new nodes through TdsEmit.Instance
 * and leave this one unchanged.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;


namespace Miberia.T12Data.Script.Ast
{
    using static TdsConstants;


    /// <summary>
    /// This class represents the following grammar rule: <br/>
    /// exitOrQuit : [POINT] &lt;EXIT | QUIT> exitOrQuitArguments? ;
    /// </summary>
    [Category("BTEQ", true, false)]
    public class TdsExitOrQuit : TdsStatWithPoint, IDynamicGrammarElement, ITdsScriptTopLevelStatement
    {
        public const string NodeName = "ExitOrQuit";

        public readonly TdsKeyword ExitOrQuit;
        public readonly Option<TdsExitOrQuitArguments> Argument;

        /// <summary>
        /// Returns the keyword's own text upper-cased with the invariant culture, so a script that
        /// writes exit in lower case still reports EXIT as its grammar element.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return ExitOrQuit.Text.ToUpperInvariant();
        }

        
        /// <summary>
        /// Throws ArgumentNullException, naming NodeName as the parameter, when the keyword is
        /// null. Point and argument are Options and are not checked. It returns true so the call
        /// can sit inside a constructor-chaining expression and run before the chained constructor
        /// stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword exitOrQuit)
        {
            var __compound = exitOrQuit == null ? NodeName : null;
            if (__compound != null) { throw new System.ArgumentNullException(__compound, "TdsExitOrQuit must not contain null members."); }
            return true;
        }
        
        /// <summary>
        /// The ternary's default branch is never taken, because MemberValidation either returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsExitOrQuit(Option<TdsOperator> point, TdsKeyword exitOrQuit, Option<TdsExitOrQuitArguments> argument) : this(MemberValidation(exitOrQuit) ? point : default, exitOrQuit, argument, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsExitOrQuit(Option<TdsOperator> point, TdsKeyword exitOrQuit, Option<TdsExitOrQuitArguments> argument, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exitOrQuit) ? point : default, exitOrQuit, argument) { }

        /// <summary>
        /// Stores the fields with no null check. The int parameter only separates this overload
        /// from the validated internal one, and the serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExitOrQuit(Option<TdsOperator> point, TdsKeyword exitOrQuit, Option<TdsExitOrQuitArguments> argument, int __filler)
            : base(point, 0)
        {
            this.ExitOrQuit = exitOrQuit;
            this.Argument = argument;
        }

        [ExcludeFromCodeCoverage]
        protected TdsExitOrQuit(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword exitOrQuit, Option<TdsExitOrQuitArguments> argument)
            : base(ref locationInfo, point)
        {
            this.ExitOrQuit = exitOrQuit;
            this.Argument = argument;
        }

        /// <summary>
        /// Error-node constructor: ExitOrQuit stays null and Argument stays at its default, so code
        /// reading an error node cannot rely on a keyword being present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExitOrQuit(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsExitOrQuit(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsExitOrQuit(ref LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsExitOrQuit(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.ExitOrQuit; }
        }

        /// <summary>
        /// Slot order is 0 for the point, 1 for the keyword and 2 for the argument, matching
        /// SlotCount and the serializer's write order. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Point.Fill(ref slot);
                case 1:
                    return slot.Fill(this.ExitOrQuit);
                case 2:
                    return this.Argument.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsExitOrQuit, Builder>
        {
            protected override TdsExitOrQuit CreateErrorNode(ref LocationInfo location)
            {
                return new TdsExitOrQuit(ref location);
            }
            protected override TdsExitOrQuit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsExitOrQuit(text);
            }
            public override Builder CreateBuilder(TdsExitOrQuit node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Creates the NodeFactory on first access and returns the same cached instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsExitOrQuit, Builder> Factory
        {
            get
            {
                if (factory == null) { factory = new NodeFactory(); }
                return factory;
            }
        }

        /// <summary>
        /// Routes the base class's point-only copy to Copy. Passing argument as null leaves the
        /// nullable Option without a value, so the existing Argument is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            var __bool = point;
            var __ICopyTrackerTokenSource = trackerTokenSource;
            return Copy(__bool, argument: null, trackerTokenSource: __ICopyTrackerTokenSource);
        }

        private const long uniqueKey = 639276723738544475L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsExitOrQuit>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Writes point, keyword and argument in slot order, and CreateObject must read them
            /// back in exactly this order.
            /// </summary>
            protected override void WriteChildren(TdsExitOrQuit node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.ExitOrQuit);
                node.Argument.Serialize(ctx);
            }
            /// <summary>
            /// Reads in WriteChildren's order and builds through the filler constructor, which
            /// skips MemberValidation.
            /// </summary>
            protected override TdsExitOrQuit CreateObject(SerializerContext ctx)
            {
                return new TdsExitOrQuit(
                    Option<TdsOperator>.Read(ctx),
                    (TdsKeyword) ctx.Read(),
                    Option<TdsExitOrQuitArguments>.Read(ctx),
                    0);
            }
        }
        
        /// <summary>
        /// A null parameter keeps the current value. A point of true becomes Operator.Point, and
        /// false becomes an empty Option. An argument that has a value replaces Argument, even when
        /// that value is an empty Option, which drops the argument. The keyword is always carried
        /// over. For example, Copy(point: false) on a pointed node yields the same keyword and
        /// argument with no point. The new node is registered through TrackCopy before it is
        /// returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdsExitOrQuit Copy(
            bool? point = default,
            Option<TdsExitOrQuitArguments>? argument = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __compound = TdsEmit.Instance.CreateExitOrQuit(
                point.HasValue ? point.Value ? (TdsOperator) Operator.Point : Option.Empty : this.Point ,
                ExitOrQuit ,
                argument.HasValue ? argument.Value : Argument);
            TrackCopy(__compound, trackerTokenSource);
            return __compound;
        }

        /// <summary>
        /// Passes every child through the replacer context and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateExitOrQuit(
                ctx.Apply(this.Point) ,
                ctx.Apply(this.ExitOrQuit) ,
                ctx.Apply(this.Argument));
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsExitOrQuit>
        {
            /// <summary>
            /// Seeds the builder from origin: point becomes true only when origin has one and
            /// otherwise stays null, and the argument is copied only when present. The keyword is
            /// not held in the builder, and BuildImpl takes it from Origin when copying.
            /// </summary>
            public Builder(TdsExitOrQuit origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue) { this.point = origin.Point.HasValue; }
                    if (origin.Argument.HasValue) { this.argument.Value = origin.Argument.Value; }
                }
            }

            public override int TypeId { get { return TdsConstants.ExitOrQuit; } }

            /// <summary>
            /// Tri-state like Copy's point parameter: null means unchanged, true adds the point and
            /// false removes it.
            /// </summary>
            private bool? point;
            public bool? Point
            {
                get { return this.point; }
                set
                {
                    this.point = value;
                    base.SetModified();
                }
            }

            private Member<TdsExitOrQuitArguments> argument;
            public TdsExitOrQuitArguments Argument
            {
                get { return this.argument.Value; }
                set { this.argument.SetValue(value, this); }
            }
            /// <summary>
            /// Returns a nested builder kept in the argument member. When BuildImpl runs, a nested
            /// builder's result is used in preference to a plain Argument value.
            /// </summary>
            public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsExitOrQuitArguments
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder<TdsExitOrQuitArguments, TNode, TBuilder>(factory, ref this.argument); }
            public TdsExitOrQuitArguments.Builder GetArgumentBuilder()
            { return this.GetArgumentBuilder(TdsExitOrQuitArguments.Factory); }
            public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsExitOrQuitArguments
            { this.argument.SetBuilder((IAstBuilder<TdsExitOrQuitArguments>)builder, this); }
            public MemberProxy<TdsExitOrQuitArguments> GetArgumentSlot() { return CreateMemberProxy<Builder, TdsExitOrQuitArguments>(this, s => ref s.argument); }

            /// <summary>
            /// With an Origin, the result is a copy of it carrying this builder's point and
            /// argument. Without one, a new node is emitted, and an ArgumentNullException from the
            /// emitter is turned into the builder's missing-member exception.
            /// </summary>
            protected override TdsExitOrQuit BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.point,
                        Option.New<TdsExitOrQuitArguments>((this.argument.Builder)?.Build() ?? this.argument.Value),
                        CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.ExitOrQuit(
                        this.point,
                        (this.argument.Builder)?.Build() ?? this.argument.Value,
                        Comments);
                }
                catch (System.ArgumentNullException __argex) { throw GetMissingMemberException(__argex); }
            }
        }
    }
}
