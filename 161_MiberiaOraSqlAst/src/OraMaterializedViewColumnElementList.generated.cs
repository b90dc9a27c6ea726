/*
 * Represents a parenthesized, comma-separated list of materialized view column elements as an
 * immutable AST node that holds an opening punctuator, the element sequence and a closing
 * punctuator. Normal construction goes through the validating internal constructors, which reject
 * any null member before chaining to protected constructors that only assign fields.
 * Deserialization and error recovery use constructors that skip this check. Tree walkers read the
 * three children through GetSlot in a fixed order, and Replace and the serializer follow that same
 * order. Changes go through Copy or the nested Builder, which edit only the element sequence and
 * keep the source node's parentheses.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast {
    /// <summary>
    /// This is the AST node for the Sql Compound element OraMaterializedViewColumnElementList
    /// </summary>
    public class OraMaterializedViewColumnElementList:OraCompound,ISqlViewSpecification,ISqlDdlOption
    {
    
        /// <summary>
        /// Opening punctuator, child slot 0. It is non-null after a validating constructor, but
        /// error constructors leave it null.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Column elements separated by commas, child slot 1. This is the only member that Copy and
        /// the Builder let a caller replace.
        /// </summary>
        public readonly Sequence<OraMaterializedViewColumnElement,SqlComma> TableElements;
        /// <summary>
        /// Closing punctuator, child slot 2. Copy and the Builder always carry it over from the
        /// source node.
        /// </summary>
        public readonly SqlPunctuator Rpar;
        
        /// <summary>
        /// The new modifier hides the inherited NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "MaterializedViewColumnElementList";
        /// <summary>
        /// Cached factory, created by the Factory property on first access and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Type key returned by Serializer.Key, so that serialized data can be matched back to this
        /// node type.
        /// </summary>
        const long uniqueKey = 639276723778457256L;


        #region Constructor
        
        /// <summary>
        /// Validates first, then delegates. The conditional always yields lpar because
        /// MemberValidation either returns true or throws. It exists only to run the check inside
        /// the constructor initializer before the field-assigning constructor runs. The trailing 0
        /// selects the overload that does no validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraMaterializedViewColumnElementList (SqlPunctuator lpar,Sequence<OraMaterializedViewColumnElement,SqlComma> tableElements,SqlPunctuator rpar)
            : this((MemberValidation(lpar, tableElements, rpar) ? lpar : null), tableElements, rpar, 0)
        {
        }
        
        /// <summary>
        /// Checks members in declaration order and reports only the first null one. For example, a
        /// null tableElements together with a null rpar throws naming TableElements. It never
        /// returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation (SqlPunctuator lpar, Sequence<OraMaterializedViewColumnElement,SqlComma> tableElements, SqlPunctuator rpar)
        {
            string errorMember = null;
            if (lpar == null)
                errorMember = "Lpar";
            else if (tableElements == null)
                errorMember = "TableElements";
            else if (rpar == null)
                errorMember = "Rpar";

            if (errorMember != null)
                throw new System.ArgumentNullException(errorMember, "OraMaterializedViewColumnElementList must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields without checks. The unused __filler parameter only distinguishes this
        /// signature from the validating one, and the deserializer calls it directly with children
        /// it has already read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnElementList (SqlPunctuator lpar,Sequence<OraMaterializedViewColumnElement,SqlComma> tableElements,SqlPunctuator rpar, int __filler)
             : base(0)
        {
                    this.Lpar = lpar;
            this.TableElements = tableElements;
            this.Rpar = rpar;
            
        }
        
        /// <summary>
        /// Same validate-then-delegate pattern as the plain constructor, but it also passes the
        /// source location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraMaterializedViewColumnElementList (SqlPunctuator lpar,Sequence<OraMaterializedViewColumnElement,SqlComma> tableElements,SqlPunctuator rpar,ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(lpar, tableElements, rpar) ? lpar : null), tableElements, rpar)
        {
        }

        /// <summary>
        /// Field-assigning counterpart that records the location and passes false so the node is
        /// not marked as in error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnElementList (ref LocationInfo locationInfo,SqlPunctuator lpar,Sequence<OraMaterializedViewColumnElement,SqlComma> tableElements,SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
                    this.Lpar = lpar;
            this.TableElements = tableElements;
            this.Rpar = rpar;
            
        }

        /// <summary>
        /// Sets only the location and the error flag, so all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnElementList (ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a node in error, with some preexisting content.
        /// </summary>
        /// <param name="text">Original text that was being parsed.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraMaterializedViewColumnElementList (Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates a node in error, without content.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraMaterializedViewColumnElementList (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
               
        /// <summary>
        /// Copy constructor: creates a copy of a given node, wrapping it as an "error type" node. Only for internal use.
        /// </summary>
        /// <param name="node">Node to be copied.</param>
        [ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnElementList (PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Internal API Properties/Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.MaterializedViewColumnElementList;
            }
        }



        /// <summary>
        /// Maps slot indexes to children in source order. Index 1 delegates to the sequence, which
        /// fills the slot itself. Any index other than 0 to 2 throws, so this switch must agree
        /// with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return TableElements.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }


        #endregion
		
        #region Public API Properties/Methods

        /// <summary>
        /// Factory to create nodes or builders of type OraMaterializedViewColumnElementList.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraMaterializedViewColumnElementList, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Creates a copy of this node, optionally replacing some of its subtrees.
        /// </summary>
        /// <param name="tableElements">Replacement to the TableElements subtree.</param>
        /// <param name="trackerTokenSource">Source used to track the links between this node and the new one.</param>
        /// <returns>A copy of the current instance where some nodes are replaced.</returns>
        [ExcludeFromCodeCoverage]
        public OraMaterializedViewColumnElementList Copy (Sequence<OraMaterializedViewColumnElement,SqlComma> tableElements = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current elements", so Copy cannot clear them. The
            // parentheses are always taken from this node.
            var result = OraEmit.Instance.CreateMaterializedViewColumnElementList (this.Lpar, tableElements ?? this.TableElements, this.Rpar);
            // Records the link between this node and its copy through the optional token source.
            this.TrackCopy (result, trackerTokenSource);
            return result;
        }
       
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order and rebuilds the node from the
            // results.
            return OraEmit.Instance.CreateMaterializedViewColumnElementList (ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<OraMaterializedViewColumnElement,SqlComma>(this.TableElements), ctx.Apply<SqlPunctuator>(this.Rpar));
        }
        #endregion
        
        /// <summary>
        /// Builds nodes of type OraMaterializedViewColumnElementList.
        /// </summary>
        #region NodeFactory
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraMaterializedViewColumnElementList, Builder>
        {
            /// <summary>
            /// Error node built from a location only, so its members stay null.
            /// </summary>
            protected override OraMaterializedViewColumnElementList CreateErrorNode (ref LocationInfo location)
            {
                return new OraMaterializedViewColumnElementList(ref location);
            }

            protected override OraMaterializedViewColumnElementList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraMaterializedViewColumnElementList(text);
            }

            /// <summary>
            /// Builders created here start from the given node, so building one produces a copy of
            /// that node.
            /// </summary>
            public override Builder CreateBuilder (OraMaterializedViewColumnElementList node)
            {
                return new Builder (node);
            }
        }
        #endregion
        
        /// <summary>
        /// Serializes and deserializes nodes of type OraMaterializedViewColumnElementList.
        /// </summary>
        #region Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export (typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraMaterializedViewColumnElementList>
        {
            public override long Key
            {
                get
                {
                    return OraMaterializedViewColumnElementList.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children in slot order. CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren (OraMaterializedViewColumnElementList node, SerializerContext ctx)
            {
                ctx.Write (node.Lpar);
                node.TableElements.Serialize(ctx);
                ctx.Write (node.Rpar);
            }

            protected override OraMaterializedViewColumnElementList CreateObject (SerializerContext ctx)
            {
                 // Reads Lpar, the sequence and Rpar in write order and uses the non-validating
                 // constructor, so no null check runs on deserialized members.
                 return new OraMaterializedViewColumnElementList ((SqlPunctuator)ctx.Read(),Sequence<OraMaterializedViewColumnElement,SqlComma>.Read(ctx),(SqlPunctuator)ctx.Read(),0);
            }
        }
        #endregion
        
        /// <summary>
        /// Builder for instances of type OraMaterializedViewColumnElementList.
        /// </summary>
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraMaterializedViewColumnElementList>
        {
            /// <summary>
            /// Element sequence, taken from the origin or set through the TableElements setter.
            /// </summary>
            Sequence<OraMaterializedViewColumnElement,SqlComma> tableElements;
            /// <summary>
            /// Editor for the sequence, created on demand. When it exists, its output replaces
            /// tableElements at build time.
            /// </summary>
            SequenceBuilder<OraMaterializedViewColumnElement,SqlComma> tableElementsBuilder;
            public Builder (OraMaterializedViewColumnElementList origin = null)
                : base(origin)
            {
                if (origin != null)
                {
            	    this.tableElements = origin.TableElements;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.MaterializedViewColumnElementList;
                }
            }

            public SequenceBuilder<OraMaterializedViewColumnElement,SqlComma> TableElementsBuilder
            {
                get
                {
                    // Seeds the editor with the current sequence on first access. A later
                    // assignment to TableElements discards it.
                    return tableElementsBuilder ?? (tableElementsBuilder = this.CreateSequenceBuilder<OraMaterializedViewColumnElement,SqlComma>(tableElements));
                }
            }
			
			public Sequence<OraMaterializedViewColumnElement,SqlComma> TableElements
			{
				get
				{
					return tableElements;
				}
				set
				{
					// Discarding the editor after an assignment makes the next build use the
					// assigned sequence instead of edits made through the old editor.
					tableElements = value;
					SetModified();
					tableElementsBuilder = null;
				}
			}

            /// <summary>
            /// Edits made through TableElementsBuilder take precedence over the TableElements field
            /// whenever that editor has been requested.
            /// </summary>
            protected override OraMaterializedViewColumnElementList BuildImpl ()
            {
                if (Origin != null)
                {
                    // With an origin, only the elements can change. The punctuators come from the
                    // origin, and the copy is tracked with this builder's token.
                    return Origin.Copy(tableElementsBuilder?.Build() ?? tableElements, this.CopyTrackerToken);
                }
                try {
                    // Without an origin, only the elements and the builder's comments are passed.
                    // The punctuators are not set through this builder.
                    return OraEmit.Instance.MaterializedViewColumnElementList(tableElementsBuilder?.Build() ?? tableElements, this.Comments);
                }
                catch (System.ArgumentNullException e) {
                     // Converts a null-member failure from construction into the builder's
                     // missing-member exception.
                     throw GetMissingMemberException(e);
                }
            }
        }
        #endregion        
    }
}
