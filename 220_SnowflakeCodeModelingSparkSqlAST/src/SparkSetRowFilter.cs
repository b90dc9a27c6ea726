/*
 * Models a Spark SQL ALTER TABLE action that sets a row filter, as a syntax node with two readonly
 * children, the Set keyword and a SparkRowFilterStatement. Both children are stored in this class,
 * while the SqlAlterTableAction base receives only a filler value or a location. Validating
 * constructors reject null children, and error constructors keep only a location, text or atom.
 * The Serializer writes and reads the two children in a fixed order. The Builder edits only the
 * row filter statement and builds either by copying its origin or through SparkEmit.
 */
#pragma warning disable system
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [SuppressMessage("StyleCop.CSharp portability", "SA1403:FileMayOnlyContainASingleNamespace", Justification = "At AST generation, generated files with type declaration termina with a partial namespace")]
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "To ensure the __filler has no conflict and the copy constructor don't have any side effects")]
    public class SparkSetRowFilter : SqlAlterTableAction, ISparkAst
    {
        /// <summary>
        /// Slot 0 and the first child written by the Serializer. No builder member exists for it,
        /// so it is either kept from the origin or supplied inside SparkEmit.SetRowFilter.
        /// </summary>
        public readonly SqlKeyword Set;
        /// <summary>
        /// Slot 1, and the only child that Copy or the Builder can replace.
        /// </summary>
        public readonly SparkRowFilterStatement RowFilterStatement;

        public const string NodeName = "SetRowFilter";
        /// <summary>
        /// Set by the static constructor and read into a discarded local by every constructor that
        /// does not chain to another constructor of this class.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Filled by the Factory property on first read and reused after that.
        /// </summary>
        private static Factory1110 factory;

#pragma warning disable SA1310 // Field names should not contain underscore
        /// <summary>
        /// Returned as the Serializer's Key, tying serialized data of this node type to this
        /// constant.
        /// </summary>
        private const long uniqueKey = 638399812967867130L;
#pragma warning restore SA1310 // Field names should not contain underscore

        #region Constructors and Factories

        [ExcludeFromCodeCoverage]
        internal SparkSetRowFilter(
            SqlKeyword @set, 
            SparkRowFilterStatement rowFilterStatement)
            : this(MemberValidation(@set, rowFilterStatement) ? @set : null, rowFilterStatement, 0)
        {			
        }

        /// <summary>
        /// Checks Set before RowFilterStatement and names only the first null one. With both null,
        /// the exception names "Set". It never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @set, 
            SparkRowFilterStatement rowFilterStatement)
        {
            var memberName =
                (@set == null) ? "Set" :
                (rowFilterStatement == null) ? "RowFilterStatement" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SparkSetRowFilter must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Performs no null checks and is shared by the validating constructor and
        /// Serializer.CreateObject. The int only separates this overload's signature, and the base
        /// always gets 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetRowFilter(
            SqlKeyword @set, 
            SparkRowFilterStatement rowFilterStatement, 
            int __filler)
            : 
            base(
                0)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
            Set = @set;
            RowFilterStatement = rowFilterStatement;
        }

        /// <summary>
        /// Validates like the two-argument constructor but keeps a source location through the
        /// location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetRowFilter(
            SqlKeyword @set, 
            SparkRowFilterStatement rowFilterStatement, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set, rowFilterStatement) ? @set : null, rowFilterStatement)
        {
        }

        /// <summary>
        /// Passes isError false to the base, since this path is only reached after validation from
        /// the constructor above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetRowFilter(
            ref LocationInfo locationInfo, 
            SqlKeyword @set, 
            SparkRowFilterStatement rowFilterStatement)
            : base(ref locationInfo, false)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
            Set = @set;
            RowFilterStatement = rowFilterStatement;
		}

        /// <summary>
        /// Neither child is assigned here, so Set and RowFilterStatement stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetRowFilter(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
        }

        /// <summary>
        /// Error node built from raw atom text for Factory1110, with both children left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSetRowFilter(Sequence<PlainAtom> text)
            : base(text)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
        }

        /// <summary>
        /// Always passes isError true. Factory1110 uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSetRowFilter(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
        }

        /// <summary>
        /// Wraps a single atom node, and both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetRowFilter(PlainAtom node)
            : base(node)
        {
            var __dummy = InitToken; // ensure static initialization does not result in access errors
        }

        #endregion     
        #region Accessors

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Builder.TypeId reports the same constant, so a node and its builder agree on kind.
            get { return SparkConstants.SetRowFilter; }
        }

        /// <summary>
        /// The index order Set, then RowFilterStatement, matches SlotCount of 2 and the
        /// Serializer's order. Index 2 or above, or any negative index, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(RowFilterStatement);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on first access and cached in the static field, then used for error nodes and
        /// Builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkSetRowFilter, Builder> Factory { get { return factory ?? (factory = new Factory1110()); } }


        #endregion
        #region Visitors

        #endregion
		#region Methods

        /// <summary>
        /// Copies this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkSetRowFilter Copy(
            SparkRowFilterStatement rowFilterStatement = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current statement, so Copy can swap the row filter
            // statement but never clear it. Set is always reused.
            var result = SparkEmit.Instance.CreateSetRowFilter(
                this.Set,
                rowFilterStatement ?? this.RowFilterStatement);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply before SparkEmit creates the replacement node.
            return SparkEmit.Instance.CreateSetRowFilter(
                ctx.Apply(Set),
                ctx.Apply(RowFilterStatement));
        }

        #endregion
        #region LanguageServices

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        #endregion

        /// <summary>
        /// Runs before first use of the type and copies the shared language-services token that the
        /// constructors read.
        /// </summary>
        static SparkSetRowFilter()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        #region Factory Class

        /// <summary>
        /// The error-node overloads go to the protected constructors, and CreateBuilder makes a
        /// Builder whose origin is the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1110 : 
            Factory<SparkSetRowFilter, Builder>
        {
            protected override SparkSetRowFilter CreateErrorNode(ref LocationInfo location)
            {
                return new SparkSetRowFilter(ref location);
            }

            protected override SparkSetRowFilter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkSetRowFilter(text);
            }

            public override Builder CreateBuilder(SparkSetRowFilter node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Serializer Class

        /// <summary>
        /// Exported as ISerializerDelegate so a MEF container can discover it. It selects data
        /// written under uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : 
            CompoundSerializer<SparkSetRowFilter>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Must match CreateObject's read order of Set then RowFilterStatement. Swapping one
            /// side alone would fail the casts on read.
            /// </summary>
            protected override void WriteChildren(SparkSetRowFilter node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.RowFilterStatement);
            }

            protected override SparkSetRowFilter CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation keeps the reads in write order. The filler
                // constructor skips null checks on the read children.
                return new SparkSetRowFilter(
                    (SqlKeyword)ctx.Read(),
                    (SparkRowFilterStatement)ctx.Read(),
                    0);
            }
        }

        #endregion
        #region Builder Class

        /// <summary>
        /// Only the row filter statement has a member slot. Set is never edited here and comes from
        /// the origin or from SparkEmit.SetRowFilter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : 
            CompoundBuilder<SparkSetRowFilter>
        {
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1642:ConstructorSummaryDocumentationMustBeginWithStandardText", Justification = "This comment is standard for Builder constructor")]
            public Builder(SparkSetRowFilter origin = null)
                : base(origin)
            {                
                // Preloads the statement from the origin. With no origin, the member stays unset
                // until a value or a builder is supplied.
                if (origin != null)
                {
                    this.rowFilterStatement.Value = origin.RowFilterStatement;
                }
            }

            public override int TypeId { get { return SparkConstants.SetRowFilter; } }
                        
			#region Members

            private Member<SparkRowFilterStatement> rowFilterStatement;
            public SparkRowFilterStatement RowFilterStatement
            {
                get { return this.rowFilterStatement.Value; }
                // Null is refused when assigned. To provide the statement through another builder,
                // use SetRowFilterStatementBuilder.
                set { this.rowFilterStatement.SetValue(value ?? throw new ArgumentNullException("value", "RowFilterStatement value can't be null."), this); }
            }

            /// <summary>
            /// This method allows to set a Builder that will provide an AST Node for RowFilterStatement
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "The builders parameters have equals declarations and description.")]
            public TBuilder GetRowFilterStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkRowFilterStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
             {
                // The member is passed by ref so GetBuilder can update the field itself.
                return this.GetBuilder(factory, ref this.rowFilterStatement);
             }

            /// <summary>
            /// This method allows to set a Builder that will provide an AST Node for RowFilterStatement
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "The builders parameters have equals declarations and description.")]
            public SparkRowFilterStatement.Builder GetRowFilterStatementBuilder() 
            {
                // Uses SparkRowFilterStatement.Factory, so the result is that type's own Builder,
                // attached through the generic overload above.
                return this.GetRowFilterStatementBuilder(SparkRowFilterStatement.Factory);
            }

            /// <summary>
            /// This method allows to set a Builder that will provide an AST Node for RowFilterStatement
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "The builders parameters have equals declarations and description.")]
            public void SetRowFilterStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkRowFilterStatement
            {
                // Hands a builder to the member so the statement can be supplied from it.
                this.rowFilterStatement.SetBuilder(builder, this);
            }

            /// <summary>
            /// This method returns a proxy to ease DOM navigation
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1615:ElementReturnValueMustBeDocumented", Justification = "The return types are self descriptive")]
            public MemberProxy<SparkRowFilterStatement> GetRowFilterStatementSlot() 
            {
                // The ref-returning lambda lets the proxy reach this builder's member after this
                // call returns.
                return CreateMemberProxy(this,
                    (Builder t) => ref t.rowFilterStatement);
            }
            #endregion	
			#region Methods

            /// <summary>
            /// This method verifies if the node can be built and contains all the required Members
            /// <summary>
            protected override SparkSetRowFilter BuildImpl()
            {
                // With an origin, building copies it: Set is kept and only the statement comes
                // from the builder. A null value leaves the origin's statement in place because of
                // Copy's null-coalescing.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        rowFilterStatement: this.rowFilterStatement.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }

                // Without an origin, the statement and the collected comments go to SparkEmit,
                // which supplies the rest. An ArgumentNullException from that call becomes the
                // base class's missing-member exception.
                try
                {
                    return SparkEmit.Instance.SetRowFilter(
                        this.rowFilterStatement.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion	
        }

        #endregion
    }
}
