/*
 * Wraps an ordered list of materialized view enable or disable clauses as an immutable AST node
 * with a single child. Two lookups pick out the first query rewrite clause and the first
 * on-query-computation clause from that list. Validating internal constructors reject a null list
 * before chaining to protected constructors that just assign it, while the serializer and error
 * paths skip that check. GetSlot, Replace and the serializer all treat the list as the one child
 * at slot 0. Edits go through Copy or the nested Builder, whose sequence editor, when requested,
 * overrides the plain list at build time.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast {
    /// <summary>
    /// This is the AST node for the Sql Compound element OraMaterializedViewEnableDisableClause
    /// </summary>
    public class OraMaterializedViewEnableDisableClause:OraCompound,ISqlViewSpecification,ISqlDdlOption
    {
    
        /// <summary>
        /// Clauses in source order, child slot 0. The element type is the general SqlClause, so any
        /// clause kind can appear. Error nodes leave this null.
        /// </summary>
        public readonly Sequence<SqlClause> EnableDisableClauses;
        
        /// <summary>
        /// The new modifier hides the inherited NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "MaterializedViewEnableDisableClause";
        /// <summary>
        /// Cached factory, set on the first read of Factory.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Type key returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723778458390L;

/// <summary>
/// Scans the list on every read and returns the first OraQueryRewriteClause, or null when none is
/// present; later clauses of that type are ignored. For clauses [other, rewrite1, rewrite2] it
/// returns rewrite1.
/// </summary>
public OraQueryRewriteClause QueryRewriteClause {
            get {
                return EnableDisableClauses.FirstOrDefault(clause => clause is OraQueryRewriteClause) as OraQueryRewriteClause;
            }
        }

        /// <summary>
        /// Same first-match lookup for OraOnQueryComputationClause, returning null if none is
        /// present.
        /// </summary>
        public OraOnQueryComputationClause OnQueryComputationClause {
            get {
                return EnableDisableClauses.FirstOrDefault(clause => clause is OraOnQueryComputationClause) as OraOnQueryComputationClause;
            }
        }

        #region Constructor
        
        /// <summary>
        /// Validation runs inside the initializer. The conditional always passes the list through
        /// because MemberValidation throws rather than returning false, and 0 selects the
        /// non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraMaterializedViewEnableDisableClause (Sequence<SqlClause> enableDisableClauses)
            : this((MemberValidation(enableDisableClauses) ? enableDisableClauses : null), 0)
        {
        }
        
        /// <summary>
        /// Only a null list is rejected. An empty sequence passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation (Sequence<SqlClause> enableDisableClauses)
        {
            string errorMember = null;
            if (enableDisableClauses == null)
                errorMember = "EnableDisableClauses";

            if (errorMember != null)
                throw new System.ArgumentNullException(errorMember, "OraMaterializedViewEnableDisableClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without checks. The __filler parameter only separates this overload from the
        /// validating one, and deserialization calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMaterializedViewEnableDisableClause (Sequence<SqlClause> enableDisableClauses, int __filler)
             : base(0)
        {
                    this.EnableDisableClauses = enableDisableClauses;
            
        }
        
        /// <summary>
        /// Validates, then records the source location on a node that is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraMaterializedViewEnableDisableClause (Sequence<SqlClause> enableDisableClauses,ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(enableDisableClauses) ? enableDisableClauses : null))
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraMaterializedViewEnableDisableClause (ref LocationInfo locationInfo,Sequence<SqlClause> enableDisableClauses)
            : base(ref locationInfo, false)
        {
                    this.EnableDisableClauses = enableDisableClauses;
            
        }

        /// <summary>
        /// Sets only the location and the error flag, leaving EnableDisableClauses null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMaterializedViewEnableDisableClause (ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a node in error, with some preexisting content.
        /// </summary>
        /// <param name="text">Original text that was being parsed.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraMaterializedViewEnableDisableClause (Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates a node in error, without content.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraMaterializedViewEnableDisableClause (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
               
        /// <summary>
        /// Copy constructor: creates a copy of a given node, wrapping it as an "error type" node. Only for internal use.
        /// </summary>
        /// <param name="node">Node to be copied.</param>
        [ExcludeFromCodeCoverage]
        protected OraMaterializedViewEnableDisableClause (PlainAtom node)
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
                return OraConstants.MaterializedViewEnableDisableClause;
            }
        }

        /// <summary>
        /// The single child maps to index 0, and the sequence fills the slot itself. Any other
        /// index throws, consistent with a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return EnableDisableClauses.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }


        #endregion
		
        #region Public API Properties/Methods

        /// <summary>
        /// Factory to create nodes or builders of type OraMaterializedViewEnableDisableClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraMaterializedViewEnableDisableClause, Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Creates a copy of this node, optionally replacing some of its subtrees.
        /// </summary>
        /// <param name="enableDisableClauses">Replacement to the EnableDisableClauses subtree.</param>
        /// <param name="trackerTokenSource">Source used to track the links between this node and the new one.</param>
        /// <returns>A copy of the current instance where some nodes are replaced.</returns>
        [ExcludeFromCodeCoverage]
        public OraMaterializedViewEnableDisableClause Copy (Sequence<SqlClause> enableDisableClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null keeps the current clauses, so Copy cannot set the list to null.
            var result = OraEmit.Instance.CreateMaterializedViewEnableDisableClause (enableDisableClauses ?? this.EnableDisableClauses);
            // Records the link between this node and its copy through the optional token source.
            this.TrackCopy (result, trackerTokenSource);
            return result;
        }
       
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Rebuilds the node from the replacer's result for the clause list.
            return OraEmit.Instance.CreateMaterializedViewEnableDisableClause (ctx.Apply<SqlClause>(this.EnableDisableClauses));
        }
        #endregion
        
        /// <summary>
        /// Builds nodes of type OraMaterializedViewEnableDisableClause.
        /// </summary>
        #region NodeFactory
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraMaterializedViewEnableDisableClause, Builder>
        {
            protected override OraMaterializedViewEnableDisableClause CreateErrorNode (ref LocationInfo location)
            {
                return new OraMaterializedViewEnableDisableClause(ref location);
            }

            protected override OraMaterializedViewEnableDisableClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraMaterializedViewEnableDisableClause(text);
            }

            /// <summary>
            /// Builders created here start from the given node, so building one produces a copy of
            /// that node.
            /// </summary>
            public override Builder CreateBuilder (OraMaterializedViewEnableDisableClause node)
            {
                return new Builder (node);
            }
        }
        #endregion
        
        /// <summary>
        /// Serializes and deserializes nodes of type OraMaterializedViewEnableDisableClause.
        /// </summary>
        #region Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export (typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraMaterializedViewEnableDisableClause>
        {
            public override long Key
            {
                get
                {
                    return OraMaterializedViewEnableDisableClause.uniqueKey;
                }
            }

            /// <summary>
            /// Writes only the clause sequence. CreateObject reads it back with
            /// Sequence&lt;SqlClause&gt;.Read.
            /// </summary>
            protected override void WriteChildren (OraMaterializedViewEnableDisableClause node, SerializerContext ctx)
            {
                node.EnableDisableClauses.Serialize(ctx);
            }

            protected override OraMaterializedViewEnableDisableClause CreateObject (SerializerContext ctx)
            {
                 // Uses the non-validating constructor, so no null check runs on the deserialized
                 // list.
                 return new OraMaterializedViewEnableDisableClause (Sequence<SqlClause>.Read(ctx),0);
            }
        }
        #endregion
        
        /// <summary>
        /// Builder for instances of type OraMaterializedViewEnableDisableClause.
        /// </summary>
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraMaterializedViewEnableDisableClause>
        {
            /// <summary>
            /// Clause list, taken from the origin or set through the EnableDisableClauses setter.
            /// </summary>
            Sequence<SqlClause> enableDisableClauses;
            /// <summary>
            /// Editor for the clause list, created on demand. When it exists, its output wins at
            /// build time.
            /// </summary>
            SequenceBuilder<SqlClause> enableDisableClausesBuilder;
            public Builder (OraMaterializedViewEnableDisableClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
            	    this.enableDisableClauses = origin.EnableDisableClauses;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.MaterializedViewEnableDisableClause;
                }
            }

            public SequenceBuilder<SqlClause> EnableDisableClausesBuilder
            {
                get
                {
                    // Seeds the editor with the current list on first access.
                    return enableDisableClausesBuilder ?? (enableDisableClausesBuilder = this.CreateSequenceBuilder<SqlClause>(enableDisableClauses));
                }
            }
			
			public Sequence<SqlClause> EnableDisableClauses
			{
				get
				{
					return enableDisableClauses;
				}
				set
				{
					enableDisableClauses = value;
					SetModified();
					// Dropping the editor makes the next build use the assigned list instead of
					// edits made through the old editor.
					enableDisableClausesBuilder = null;
				}
			}

            /// <summary>
            /// The editor's output takes precedence over the field whenever
            /// EnableDisableClausesBuilder has been requested.
            /// </summary>
            protected override OraMaterializedViewEnableDisableClause BuildImpl ()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a tracked copy carrying this builder's token.
                    return Origin.Copy(enableDisableClausesBuilder?.Build() ?? enableDisableClauses, this.CopyTrackerToken);
                }
                try {
                    // Without an origin, only the clause list is passed. The builder's comments
                    // are not.
                    return OraEmit.Instance.MaterializedViewEnableDisableClause(enableDisableClausesBuilder?.Build() ?? enableDisableClauses);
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
