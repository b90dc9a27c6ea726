/*
 * Defines a syntax-tree node for an assignment: a required target identifier, an optional
 * punctuator and a required sequence of identifiers. Internal constructors validate their input
 * and throw ArgumentNullException when the target or the sequence is null. Protected constructors
 * store values unchecked and are used by deserialization and error recovery. The node exposes its
 * three children by index for generic traversal and round-trips them through a MEF-exported
 * serializer in a fixed order. It is changed only by building a new node through Copy, Replace or
 * the nested Builder, which hand the finished values to SfsEmit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.SnowFlake.Script.Ast {
    /// <summary>
    /// Every child is a readonly field, so changing a node means building a new one rather than
    /// editing this instance.
    /// </summary>
    public class SfsAssignmentStatement: SfsCompound {
        public readonly SfsIdent AssigmentTarget;
        /// <summary>
        /// Wrapped in Option, so unlike the other two children it is not checked by
        /// MemberValidation, and an empty value (Option.Empty) is allowed.
        /// </summary>
        public readonly Option<SfsPunctuator> Assign;
        public readonly Sequence<SfsIdent> Expression;
        public const string NodeName = "AssignmentStatement";
        /// <summary>
        /// The ternary in the initializer makes MemberValidation run before the chained constructor
        /// stores anything. Because validation either returns true or throws, the null branch is
        /// never taken. The trailing 0 selects the storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfsAssignmentStatement(SfsIdent assigmentTarget, Option<SfsPunctuator> assign, Sequence<SfsIdent> expression):this(
                MemberValidation(assigmentTarget, expression) ? assigmentTarget : null, assign, expression, 0)
            {}
        /// <summary>
        /// Finds the first null among the target and the sequence, in that order, and throws
        /// ArgumentNullException naming it. When both are null, the exception names
        /// AssigmentTarget.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SfsIdent assigmentTarget, Sequence<SfsIdent> expression)
        {
            string paramName;
            if (null != (paramName =
                    null == assigmentTarget ? "AssigmentTarget" :
                     null == expression ? "Expression" :
                    null))
                throw new ArgumentNullException(paramName,
                    "SfsAssignmentStatement must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the children without checks; the int parameter only separates this signature from
        /// the internal one. The serializer's CreateObject calls it directly, so deserialized nodes
        /// skip validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsAssignmentStatement(SfsIdent assigmentTarget, Option<SfsPunctuator> assign, Sequence<SfsIdent> expression, int __filler):
            base(0)
            {
                this.AssigmentTarget = assigmentTarget;
                this.Assign = assign;
                this.Expression = expression;
            }
        /// <summary>
        /// Runs the same validation as the first constructor, then records the source location
        /// through the location-taking overload below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfsAssignmentStatement(SfsIdent assigmentTarget, Option<SfsPunctuator> assign, Sequence<SfsIdent> expression,
            ref LocationInfo locationInfo):this(ref locationInfo,
                MemberValidation(assigmentTarget, expression) ? assigmentTarget : null, assign, expression)
            {}
        /// <summary>
        /// Passes false as the error flag to the base, marking a well-formed node, then stores the
        /// children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsAssignmentStatement(ref LocationInfo locationInfo,
                SfsIdent assigmentTarget, Option<SfsPunctuator> assign, Sequence<SfsIdent> expression):base(ref locationInfo, false)
            {
                this.AssigmentTarget = assigmentTarget;
                this.Assign = assign;
                this.Expression = expression;
            }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsAssignmentStatement(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
            {}
        /// <summary>
        /// Error-node constructor built from raw text; every child field stays at its default, so
        /// the target and the sequence are null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal
        SfsAssignmentStatement(Sequence<PlainAtom> text):base(text){}
        /// <summary>
        /// Error node for a location: the base gets true as the error flag and no child is
        /// assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfsAssignmentStatement(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
            {
            }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsAssignmentStatement(PlainAtom node):base(node){}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfsConstants.AssignmentStatement;} }
        /// <summary>
        /// Maps child positions for generic traversal: 0 is the target, 1 the optional punctuator
        /// and 2 the identifier sequence. The range must agree with SlotCount of 3, and an index
        /// such as 3 or -1 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override
        int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(AssigmentTarget);
                case 1: return Assign.Fill(ref slot);
                case 2: return Expression.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {get {return 3;}}
        /// <summary>
        /// Exported so a MEF container can discover it as an ISerializerDelegate; Key reports this
        /// node type's fixed uniqueKey.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfsAssignmentStatement> {
            public override long Key { get {return uniqueKey;}}
            /// <summary>
            /// The write order (target, punctuator, sequence) must match the read order in
            /// CreateObject, or deserialization will cast the wrong value.
            /// </summary>
            protected override void WriteChildren(SfsAssignmentStatement node,
                    SerializerContext ctx)
            {
                ctx.Write(node.AssigmentTarget );
                node.Assign.Serialize(ctx);
                node.Expression.Serialize(ctx);
            }
            protected override SfsAssignmentStatement
                CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the three reads consume the stream in
                // the order WriteChildren wrote it.
                return new SfsAssignmentStatement((SfsIdent)ctx.Read(), Option<SfsPunctuator>.Read(ctx), Sequence<SfsIdent>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfsAssignmentStatement, Builder> Factory {
            get {return factory ?? (factory = new NodeFactory());}
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfsAssignmentStatement, Builder> {
            protected override SfsAssignmentStatement
                CreateErrorNode(ref LocationInfo location) {
                return new SfsAssignmentStatement(ref location);
            }
            protected override SfsAssignmentStatement
                CreateErrorNode(Sequence<PlainAtom> text)
            {
                    return new SfsAssignmentStatement(text);
            }
            public override Builder
                CreateBuilder(SfsAssignmentStatement node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        const long uniqueKey = 639276724058058598L;
        /// <summary>
        /// A null argument keeps the current child. The bool? for the punctuator has three cases:
        /// null keeps Assign as is, true sets Punctuator.Assign, and false sets Option.Empty. For
        /// example, Copy(assign: false) on a node that has '=' yields one without it. The new node
        /// is registered with TrackCopy before it is returned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfsAssignmentStatement Copy(
                SfsIdent assigmentTarget = null, bool? assign = default(bool?),
                Sequence<SfsIdent> expression = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var news = SfsEmit.Instance.CreateAssignmentStatement(
                    assigmentTarget ?? AssigmentTarget,
                    assign.HasValue ?
                        (assign.Value ? (Option<SfsPunctuator>) Punctuator.Assign : Option.Empty) : Assign,
                    expression ?? Expression
                );
            TrackCopy(news, trackerTokenSource);
            return news;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SfsEmit.Instance.CreateAssignmentStatement(
                    ctx.Apply(AssigmentTarget),
                    ctx.Apply(Assign),
                    ctx.Apply(Expression));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfsAssignmentStatement>
        {

            /// <summary>
            /// Seeds the builder from an existing node. assign is set only when the origin has a
            /// punctuator, and then always to true. Otherwise it stays null, which Copy treats as
            /// "keep", so the origin's empty value carries over.
            /// </summary>
            public Builder(SfsAssignmentStatement origin = null): base(origin)
            {
                if (origin != null)
                {
                    assigmentTarget = origin.AssigmentTarget;
                    if (origin.Assign.HasValue)
                    {
                        assign = origin.Assign.HasValue;
                    }
                    expression = origin.Expression;
                }
            }
            public override int TypeId { get { return SfsConstants.AssignmentStatement;}}

            /// <summary>
            ///  Gets or sets the value of 
            ///  <see cref="SfsAssignmentStatement.AssigmentTarget">this.AssigmentTarget</see> child.
            /// </summary>
            public SfsIdent AssigmentTarget {
                get {return assigmentTarget;}
                // Null is rejected only when building from scratch. With an Origin, null reaches
                // Copy and means "keep the original target".
                set {
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value",
                            "AssigmentTarget value can't be null.");
                    assigmentTarget = value;
                    SetModified();
                }
            }
            private SfsIdent assigmentTarget;

            /// <summary>
            ///  Gets or sets the value of 
            ///  <see cref="SfsAssignmentStatement.Assign">this.Assign</see> child.
            /// </summary>
            public bool? Assign {
                get { return assign; }
                set {
                    assign = value;
                    SetModified();
                }
            }
            private bool? assign;

            /// <summary>
            /// Provides a SequenceBuilder for 
            /// <see cref="SfsAssignmentStatement.Expression">Expression</see> child.
            /// </summary>
            public SequenceBuilder<SfsIdent> ExpressionBuilder {
                // Created lazily from the current expression on first use. Once it exists,
                // BuildImpl takes its result in preference to the expression field.
                get {
                    return expressionBuilder ?? (expressionBuilder =
                        CreateSequenceBuilder(expression));
                }
            }

            /// <summary>
            ///  Gets or sets the value of 
            ///  <see cref="SfsAssignmentStatement.Expression">this.Expression</see> child.
            /// </summary>
            public Sequence<SfsIdent> Expression {
                get { return expression; }
                // Assigning a whole sequence discards any pending ExpressionBuilder, so its older
                // edits are not built in place of the new value.
                set {
                    expression = value;
                    SetModified();
                    expressionBuilder = null;
                }
            }
            private Sequence<SfsIdent> expression;
            private SequenceBuilder<SfsIdent> expressionBuilder;
            
            /// <summary>
            /// With an Origin, the build is a Copy that keeps untouched children and carries the
            /// CopyTrackerToken. Otherwise SfsEmit creates the node along with the collected
            /// Comments. An ArgumentNullException from a missing child is converted into the
            /// builder's missing-member exception.
            /// </summary>
            protected override SfsAssignmentStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                            assigmentTarget,
                            assign,
                            expressionBuilder?.Build() ?? expression,
                        CopyTrackerToken
                    );
                }
                try {
                    return SfsEmit.Instance.AssignmentStatement(
                            assigmentTarget, assign, expressionBuilder?.Build() ?? expression,
                            Comments
                        );
                }
                catch(ArgumentNullException missing) {
                    throw GetMissingMemberException(missing);
                }
            }
        }
    }
}
