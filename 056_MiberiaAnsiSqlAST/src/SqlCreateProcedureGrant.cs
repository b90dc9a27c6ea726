/*
 * Defines the syntax-tree node for a grant formed from the keywords Create and Procedure, together
 * with the code that builds, traverses, copies, rewrites and serializes it. Internal constructors
 * first reject a null keyword, then hand off to protected constructors that assign the fields.
 * Separate protected constructors produce error nodes whose keywords stay null. GetSlot and
 * SlotCount give generic code indexed access to the two children. The nested NodeFactory,
 * Serializer and Builder connect the node to shared creation, serialization and building support.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST {
    public class SqlCreateProcedureGrant : SqlCompound, ISqlGrant 
    {
        /// <summary>
        /// Both children are readonly, so edits go through Copy, Replace or a Builder, each of
        /// which returns a new node.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Procedure;
        
        public const string NodeName = "CreateProcedureGrant";
        
        /// <summary>
        /// Set on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// MemberValidation throws on a null argument and otherwise returns true, so create is
        /// always forwarded as passed. The 0 only chooses the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCreateProcedureGrant(SqlKeyword create, SqlKeyword procedure) : 
                this(MemberValidation(create, procedure) ? create : null, procedure, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword procedure)
        {
            // Create is checked first: if create is non-null but procedure is null, the exception
            // names Procedure.
            string missingMemberName = (create == null ? "Create" : (procedure == null ? "Procedure" : null));
            if ((missingMemberName != null))
            {
                throw new System.ArgumentNullException(missingMemberName, "SqlCreateProcedureGrant must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Plain assignment with no check. The int parameter is ignored and exists so this overload
        /// differs from the validating two-keyword one.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCreateProcedureGrant(SqlKeyword create, SqlKeyword procedure, int __filler) : 
                base(0)
        {
            this.Create = create;
            this.Procedure = procedure;
        }
        
        /// <summary>
        /// Same validation, then delegation to the location-aware constructor below, which gives
        /// the base false as its error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCreateProcedureGrant(SqlKeyword create, SqlKeyword procedure, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(create, procedure) ? create : null, procedure)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlCreateProcedureGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword procedure) : 
                base(ref locationInfo, false)
        {
            this.Create = create;
            this.Procedure = procedure;
        }
        
        /// <summary>
        /// Lets a derived type set the error flag itself; the keywords remain null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCreateProcedureGrant(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw text for NodeFactory, with both keywords left null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCreateProcedureGrant(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node at a location by passing true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCreateProcedureGrant(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlCreateProcedureGrant(PlainAtom node) : 
                base(node)
        {
        }

        /// <summary>
        /// Identical to the type id reported by Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType => SqlConstants.CreateProcedureGrant;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlCreateProcedureGrant, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 yields Create and 1 yields Procedure, matching the serializer's order. Any
            // other index, such as 2, throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Create);
                case 1:
                    return slot.Fill(this.Procedure);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Has to stay in step with the cases in GetSlot.
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public SqlCreateProcedureGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // SqlEmit.Instance receives the existing keyword references, and TrackCopy ties the
            // copy to this node with the token source, which defaults to null.
            SqlCreateProcedureGrant copy = SqlEmit.Instance.CreateCreateProcedureGrant(Create, Procedure);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs ctx.Apply over Create and Procedure, then builds a new node from the two
            // results.
            return SqlEmit.Instance.CreateCreateProcedureGrant(ctx.Apply(this.Create), ctx.Apply(this.Procedure));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlCreateProcedureGrant, Builder>
        {
            protected override SqlCreateProcedureGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateProcedureGrant(ref location);
            }

            protected override SqlCreateProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateProcedureGrant(text);
            }

            public override Builder CreateBuilder(SqlCreateProcedureGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF collect this serializer as an ISerializerDelegate.
        /// uniqueKey, returned by Key, differs from the keys used by the other grant serializers.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCreateProcedureGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlCreateProcedureGrant node, SerializerContext ctx)
            {
                // Create is written before Procedure; CreateObject depends on this order.
                ctx.Write(node.Create);
                ctx.Write(node.Procedure);
            }
            
            protected override SqlCreateProcedureGrant CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first read becomes Create and the
                // second Procedure. The filler constructor stores them without validation.
                return new SqlCreateProcedureGrant(((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), 0);
            }
        }

        private const long uniqueKey = 639276723485887782L;

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SqlCreateProcedureGrant>
        {
            public Builder(SqlCreateProcedureGrant origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.CreateProcedureGrant;
                }
            }
            
            protected override SqlCreateProcedureGrant BuildImpl()
            {
                // When the builder wraps an existing node, the result is a tracked copy of it.
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.CreateProcedureGrant(Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    // Converts an ArgumentNullException from node creation into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
