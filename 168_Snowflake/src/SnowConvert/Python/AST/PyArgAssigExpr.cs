/*
 * Holds a call argument made of an assignment expression and an optional trailing backslash
 * punctuator, as an immutable syntax node. Nodes come from the validating internal constructors,
 * the serializer, Copy, Replace, or the nested Builder. The Builder's BuildImpl either copies its
 * origin or asks PyEmit to create a fresh node. GetSlot and SlotCount expose the two children in a
 * fixed order, and the serializer writes and reads them in that same order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyArgAssigExpr : PyArgExpr
    {
        public const string NodeName = "ArgAssigExpr";

        /// <summary>
        /// Returned as Serializer.Key, so the serializer is registered under this value.
        /// </summary>
        private const long uniqueKey = 638309936253085430L;

        public readonly PyAssignmentExpr AssignmentExpr;
        /// <summary>
        /// Empty when no backslash follows the assignment; Copy stores Punctuator.BackSlash here
        /// when asked for one.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;

        public override string GetName() =>
            AssignmentExpr.GetName();

        [ExcludeFromCodeCoverage]
        internal PyArgAssigExpr(PyAssignmentExpr assignmentExpr, Option<PyPunctuator> backSlash) : this(MemberValidation(assignmentExpr) ? assignmentExpr : null, backSlash, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyAssignmentExpr assignmentExpr)
        {
            var argumentName = null == assignmentExpr ? "AssignmentExpr" : null;

            if (argumentName != null)
            {
                throw new System.ArgumentNullException(argumentName, "PyArgAssigExpr must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyArgAssigExpr(PyAssignmentExpr assignmentExpr, Option<PyPunctuator> backSlash, int __filler) : base(0)
        {
            AssignmentExpr = assignmentExpr;
            BackSlash = backSlash;
        }

        #region Begin Generated code

        [ExcludeFromCodeCoverage]
        internal PyArgAssigExpr(PyAssignmentExpr assignmentExpr, Option<PyPunctuator> backSlash, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(assignmentExpr) ? assignmentExpr : null, backSlash)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArgAssigExpr(ref LocationInfo locationInfo, PyAssignmentExpr assignmentExpr, Option<PyPunctuator> backSlash) : base(ref locationInfo, false)
        {
            AssignmentExpr = assignmentExpr;
            BackSlash = backSlash;
        }

        [ExcludeFromCodeCoverage]
        protected PyArgAssigExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyArgAssigExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node that knows only its location: isError is passed as true and neither field is
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArgAssigExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyArgAssigExpr(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ArgAssigExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the assignment and slot 1 the optional backslash, matching SlotCount of 2;
            // any other index throws.
            switch(index)
            {
                case 0: return slot.Fill(AssignmentExpr);
                case 1: return BackSlash.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory definition 

        private static Factory255 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyArgAssigExpr, Builder> Factory
        {
            // Created on first access and reused from the static field after that.
            get => factory ?? (factory = new Factory255());
        }

        [ExcludeFromCodeCoverage]
        private class Factory255 : Factory<PyArgAssigExpr, Builder>
        {
            protected override PyArgAssigExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyArgAssigExpr(ref location);
            }

            protected override PyArgAssigExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyArgAssigExpr(text);
            }

            public override Builder CreateBuilder(PyArgAssigExpr node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// The MEF Export lets composition find this serializer as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyArgAssigExpr>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyArgAssigExpr node, SerializerContext ctx)
            {
                // Children are written as assignment then backslash; CreateObject reads them back
                // in that order, so the two methods must change together.
                ctx.Write(node.AssignmentExpr);
                node.BackSlash.Serialize(ctx);
            }

            protected override PyArgAssigExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips the null check.
                return new PyArgAssigExpr((PyAssignmentExpr)ctx.Read(), Option<PyPunctuator>.Read(ctx), 0);
            }
        }
        
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyArgAssigExpr>
        {
            private Builder.Member<PyAssignmentExpr> assignmentExpr;
            /// <summary>
            /// Null means "leave as is": Copy keeps the current punctuator. True adds a backslash
            /// and false removes it.
            /// </summary>
            private bool? backSlash;

            public Builder(PyArgAssigExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    assignmentExpr.Value = origin.AssignmentExpr;
                    // Only a present backslash sets the flag, to true; an absent one leaves null,
                    // which keeps the empty option when the node is copied.
                    if (origin.BackSlash.HasValue)
                        backSlash = origin.BackSlash.HasValue;
                }
            }

            public override int TypeId => PyConstants.ArgAssigExpr;

            public PyAssignmentExpr AssignmentExpr
            {
                get => assignmentExpr.Value;
                set => assignmentExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "AssignmentExpr value can't be null."), this);
            }
            public TBuilder GetAssignmentExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyAssignmentExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyAssignmentExpr, TNode, TBuilder>(factory, ref assignmentExpr);
            public void SetAssignmentExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAssignmentExpr => SetBuilder(builder, ref assignmentExpr);

            public MemberProxy<PyAssignmentExpr> GetAssignmentExprSlot() => CreateMemberProxy(this, b => ref b.assignmentExpr);

            public bool? BackSlash
            {
                get => this.backSlash;
                set 
                {
                     this.backSlash = value;
                     // Flags the builder as modified on every assignment, whether or not the value
                     // changed.
                     SetModified();
                 }
            }

            protected override PyArgAssigExpr BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so members left null come from
                // the origin and the result is tracked with CopyTrackerToken.
                if(Origin != null)
                    return Origin.Copy(assignmentExpr.GetValue(), backSlash, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ArgAssigExpr(assignmentExpr.GetValue(), backSlash, Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // A null member reported by PyEmit is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
            
        }

        #endregion


        #region End Generated code

        [ExcludeFromCodeCoverage]
        public PyArgAssigExpr Copy(PyAssignmentExpr assignmentExpr = null, bool? backSlash = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Trace: backSlash null keeps this.BackSlash; true gives an option holding
            // Punctuator.BackSlash; false gives an empty option. A null assignmentExpr also falls
            // back to the current one, so Copy() with no arguments gives an equal node.
            var res = PyEmit.Instance.CreateArgAssigExpr(assignmentExpr ?? AssignmentExpr, backSlash.HasValue ? backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : (Option<PyPunctuator>)Option.Empty : BackSlash);
            // Records res as a copy of this node against the given tracker token source.
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new node is built from the
            // results.
            return PyEmit.Instance.CreateArgAssigExpr(ctx.Apply(AssignmentExpr), ctx.Apply(BackSlash));
        }
        #endregion
    }
}
