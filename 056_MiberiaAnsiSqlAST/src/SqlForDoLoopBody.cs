/*
 * Represents the DO … END FOR body of a FOR loop as an immutable syntax node. This class holds the
 * Do and For keywords, while the statement list, the optional END keyword and the optional end
 * label are stored by SqlBaseLoopBody. The internal constructors check for null required members
 * and then chain to protected constructors that do no checks; deserialization and error nodes use
 * those protected constructors directly. GetSlot, the Serializer and Replace all handle the five
 * children in one fixed order. The nested Builder makes edited nodes, either by calling Copy on an
 * origin node or by asking SqlEmit to create a fresh one.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlForDoLoopBody : SqlBaseLoopBody
    {   
        /// <summary>
        /// Child slot 0; nodes built through the validating constructors never hold null here.
        /// </summary>
        [FirstAttribute]
        public readonly SqlKeyword Do;
        /// <summary>
        /// Child slot 3, which comes after the optional END keyword in slot 2, as the attribute
        /// records.
        /// </summary>
        [AfterAttribute("End_")]
        public readonly SqlKeyword For;        
        
        public const string NodeName = "ForDoLoopBody";

        /// <summary>
        /// Filled lazily by the Factory property and then reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this constant, so writing and reading are tied to the same value.
        /// </summary>
        private const long uniqueKey = 639276723486453970L;
        /// <summary>
        /// Validation has to run inside the constructor initializer, because the chained
        /// constructor runs before this body. MemberValidation throws on a null member, so the null
        /// branch is never taken and the arguments pass through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlForDoLoopBody(SqlKeyword @do, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword @for, Option<SqlName> endLabelName)
            : this(MemberValidation(@do, statements, @for) ? @do : null, statements, end_, @for, endLabelName, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @do, Sequence<ISqlStatement> statements, SqlKeyword @for)
        {
            // Checks Do, then Statements, then For, and reports only the first null found; if Do
            // and For are both null, the exception names "Do". The Option members end_ and
            // endLabelName are not checked.
            string memberName = @do == null ? "Do" : statements == null ? "Statements" : @for == null ? "For" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SqlForDoLoopBody must not contain null members.");
            }
            // Returns true only so the call can sit inside a conditional in a constructor
            // initializer.
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>
        /// Non validating constructor for internal use only.
        /// </summary>
        protected SqlForDoLoopBody(SqlKeyword @do, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword @for, Option<SqlName> endLabelName, int __filler) : base(statements, end_, endLabelName, 0)
        {
            // Only the members declared here are assigned; the base constructor has already stored
            // statements, end_ and endLabelName.
            Do = @do;
            For = @for;
        }


        /// <summary>
        /// Runs the same validation as the first internal constructor, but keeps the caller's
        /// source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>
        /// Use given locationInfo
        /// </summary>
        internal SqlForDoLoopBody(SqlKeyword @do, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword @for, Option<SqlName> endLabelName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@do, statements, @for) ? @do : null, statements, end_, @for, endLabelName)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlForDoLoopBody(ref LocationInfo locationInfo, SqlKeyword @do, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword @for, Option<SqlName> endLabelName) : base(ref locationInfo, statements, end_, endLabelName)
        {
            Do = @do;
            For = @for;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlForDoLoopBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text atoms.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlForDoLoopBody(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError = true; NodeFactory uses this for error nodes that have only a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlForDoLoopBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlForDoLoopBody(PlainAtom node)
            : base(node)
        {
        }

#region Factory methods
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ForDoLoopBody; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 4 follow the order of the syntax. Optional and sequence children fill
            // the slot through their own Fill methods, not slot.Fill. An index outside this range
            // throws.
            switch (index) {
                case 0: return slot.Fill(this.Do);
                case 1: return this.Statements.Fill(ref slot);
                case 2: return this.End_.Fill(ref slot);
                case 3: return slot.Fill(this.For);
                case 4: return this.EndLabelName.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }


        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlForDoLoopBody, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlBaseLoopBody CopyBaseLoopBody(Sequence<ISqlStatement> statements, bool? end_, Option<SqlName>? endLabelName, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Forwards the base type's copy hook to the typed Copy, so Do and For carry over into
            // the copy.
            return Copy(statements, end_, endLabelName, trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlForDoLoopBody Copy(Sequence<ISqlStatement> statements = null, bool? end_ = default, Option<SqlName>? endLabelName = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument keeps the current member. For end_, true inserts Keyword.End_ and
            // false removes it; for example, Copy(end_: false) gives the same node with no END
            // keyword. Do and For are always taken from this node.
            var result = SqlEmit.Instance.CreateForDoLoopBody(Do, statements ?? Statements, end_.HasValue ? end_.Value ? (Option<SqlKeyword>)Keyword.End_ : Option.Empty : End_, For, endLabelName.HasValue ? endLabelName.Value : EndLabelName);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs every child through ctx.Apply and creates a new node; this node's readonly
            // fields stay unchanged.
            return SqlEmit.Instance.CreateForDoLoopBody(ctx.Apply(this.Do), ctx.Apply(this.Statements), ctx.Apply(this.End_), ctx.Apply(this.For), ctx.Apply(this.EndLabelName));
        }

#endregion
#region Node factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlForDoLoopBody, Builder>
        {
            protected override SqlForDoLoopBody CreateErrorNode(ref LocationInfo location)
            {
                return new SqlForDoLoopBody(ref location);
            }

            protected override SqlForDoLoopBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlForDoLoopBody(text);
            }

            public override Builder CreateBuilder(SqlForDoLoopBody node)
            {
                return new Builder(node);
            }
        }
#endregion

#region Serialization
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlForDoLoopBody>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlForDoLoopBody node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject exactly, or the
                // children would be read into the wrong members.
                ctx.Write(node.Do);
                SequenceExt.Serialize(node.Statements, ctx);
                node.End_.Serialize(ctx);
                ctx.Write(node.For);
                node.EndLabelName.Serialize(ctx);
            }

            protected override SqlForDoLoopBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating constructor (filler 0), so deserialized nodes skip the
                // null checks.
                return new SqlForDoLoopBody((SqlKeyword)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
            }
        }
#endregion
#region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlForDoLoopBody>
        {
            private Sequence<ISqlStatement> statements;
            /// <summary>
            /// Once created, its built sequence takes precedence over statements in BuildImpl.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<ISqlStatement> statementsBuilder;
            /// <summary>
            /// Null means "not set"; in the Origin path this keeps the origin's End_.
            /// </summary>
            private bool? end_;
            private BaseBuilder.Member<SqlName> endLabelName;                
            public Builder(SqlForDoLoopBody origin = null) : base(origin)
            {
                if (origin != null)
                {
                    statements = origin.Statements;
                    // Only the presence of END is recorded, as true. An origin with no END leaves
                    // end_ null, so a copy keeps the origin's empty End_.
                    if (origin.End_.HasValue)
                    end_ = origin.End_.HasValue;
                    if (origin.EndLabelName.HasValue) {
                        this.endLabelName.Value = origin.EndLabelName.Value;
                    }
                }
            }
            public override int TypeId
            {
                get
                {
                    return SqlConstants.ForDoLoopBody;
                }
            }

            public Zenletia.Common.AST.SequenceBuilder<ISqlStatement> StatementsBuilder
            {
                // Created lazily from the current statements on first access.
                get { return statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements)); }
            }

            public Sequence<ISqlStatement> Statements
            {
                get { return statements; }
                set
                {
                    statements = value;
                    SetModified();
                    // Drops any existing sequence builder, so its build output cannot override the
                    // value just set.
                    statementsBuilder = null;
                }
            }

            public bool? End_
            {
                get { return end_; }
                set
                {
                    end_ = value;
                    SetModified();
                }
            }
            public SqlName EndLabelName
            {
                get { return this.endLabelName.Value; }
                set { this.endLabelName.SetValue(value, this); }
            }

            /// <summary>
            /// Get builder for endLabelName factory.
            /// </summary>
            public TBuilder GetEndLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.endLabelName);
            }

            /// <summary>
            /// Sets the builder for this builder.
            /// </summary>
            public void SetEndLabelNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.endLabelName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for the member EndLabelName/
            /// </summary>
            public MemberProxy<SqlName> GetEndLabelNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's
                // endLabelName field directly.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.endLabelName);
            }



            protected override SqlForDoLoopBody BuildImpl()
            {

                if (Origin != null)
                {
                    // Wrapping the label with Option.New gives the nullable argument a value, so
                    // Copy takes the builder's label instead of keeping the origin's.
                    return Origin.Copy(statementsBuilder?.Build() ?? statements, end_, Option.New(endLabelName.Builder?.Build() ?? endLabelName.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, SqlEmit gets no Do or For arguments, only the
                        // statements, the END flag, the label and the builder's comments.
                        return SqlEmit.Instance.ForDoLoopBody(statementsBuilder?.Build() ?? statements, end_, endLabelName.Builder?.Build() ?? endLabelName.Value, this.Comments);
                    }
                    catch (System.ArgumentNullException exp)
                    {
                        // Turns a null-argument failure into the builder's missing-member
                        // exception.
                        throw GetMissingMemberException(exp);
                    }
                }
            }
        }
#endregion
    }
}
