namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// T-SQL: Assignment AST Type
    /// </summary>
    [Category("Operator", true, false)]
    public class TSqlAssignment : TSqlCompound, ISqlColumnDefinitionOption, IDynamicGrammarElement
    {
        public readonly TSqlCompoundAssignmentOperator Assign;
        public const string NodeName = "Assignment";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723842436169L;

        /// <summary>
        /// Gets the grammar element.
        /// </summary>
        /// <param name="elementsContext">The elements context.</param>
        /// <returns>grammar element</returns>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return this.Assign.GetPartialGrammarElement(elementsContext);
        }

        #region Constructors

        /// <summary>
        /// Minimal initialization constructor
        /// </summary>
#if CONTRACTS_FULL
        ///<param name="assign">Cannot be null.</param>
#endif
        [ExcludeFromCodeCoverage]
        internal TSqlAssignment(TSqlCompoundAssignmentOperator assign) :
            this(MemberValidation(assign) ? assign : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlCompoundAssignmentOperator assign)
        {
            var arg_nullText_assign
                = assign == null ? "Assign" : null;
            if (arg_nullText_assign != null) {
                throw new ArgumentNullException(arg_nullText_assign, "TSqlAssignment must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAssignment(TSqlCompoundAssignmentOperator assign, int __filler) : base(0)
        {
            this.Assign = assign;
        }

        /// <summary>
        /// Full initialization constructor
        /// </summary>
#if CONTRACTS_FULL
        ///<param name="assign">Cannot be null.</param>
#endif
        [ExcludeFromCodeCoverage]
        internal TSqlAssignment(TSqlCompoundAssignmentOperator assign, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(assign) ? assign : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAssignment(ref LocationInfo locationInfo, TSqlCompoundAssignmentOperator assign) :
                base(ref  locationInfo, false)
        {
            this.Assign = assign;
        }

        /// <summary>
        /// Error constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAssignment(ref LocationInfo locationInfo, bool isError) : base(ref  locationInfo, isError)
        {}

        /// <summary>
        /// Error constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAssignment(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Error constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAssignment(ref LocationInfo locationInfo) : base(ref  locationInfo, true)
        {}

        /// <summary>
        /// Error constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAssignment(PlainAtom node) : base(node)
        {}
        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.Assignment; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Assign);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAssignment, TSqlAssignment.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TSqlAssignment Copy(
            CompoundAssignmentOperator? assign = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var nodeCopy = TSqlEmit.Instance.CreateAssignment(
                !assign.HasValue
                    ? this.Assign 
                    : TSqlEmit.Instance.CompoundAssignmentOperator(assign.Value)
            );
            TrackCopy(nodeCopy, trackerTokenSource);
            return nodeCopy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateAssignment(
                ctx.Apply<TSqlCompoundAssignmentOperator>(this.Assign)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlAssignment, Builder>
        {
            protected override TSqlAssignment CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAssignment(ref location);
            }

            protected override TSqlAssignment CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAssignment(text);
            }

            public override Builder CreateBuilder(TSqlAssignment node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
            typeof(Zenletia.Common.Serialization.ISerializerDelegate)
        )]
        internal class Serializer : CompoundSerializer<TSqlAssignment>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(
                TSqlAssignment node, Zenletia.Common.Serialization.SerializerContext ctx
            )
            {
                ctx.Write(node.Assign);
            }
            protected override TSqlAssignment CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlAssignment(
                    (TSqlCompoundAssignmentOperator)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Builder for AST node TSqlAssignment
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAssignment>
        {
            private CompoundAssignmentOperator assign;

            public Builder(TSqlAssignment origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.assign = (CompoundAssignmentOperator)origin.Assign.Kind;
                }
            }

            public override int TypeId { get { return TSqlConstants.Assignment; } }


            /// <summary>
            /// Gets or sets the value.
            /// Cannot be null when built
            /// </summary>
            /// <value>
                /// Required : True
            /// </value>
            public CompoundAssignmentOperator Assign
            {
                get { return this.assign; }
                set
                {
                    var origin = this.Origin;
                    this.assign = value;
                    this.SetModified();
                }
            }
            

            protected override TSqlAssignment BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.assign,
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.Assignment(
                            this.assign, 
                            this.Comments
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
}
