/*
 * Defines the syntax-tree node for a grant made of three keywords, held as Create, External and
 * Procedure, along with the helpers that create, walk, copy, rewrite and serialize it. Internal
 * constructors check that no keyword is null before storing them. Protected ones either store the
 * values directly or build error nodes from a location or from raw text. GetSlot and SlotCount
 * expose the three keywords by index to generic tree code, and Copy and Replace rebuild the node
 * through SqlEmit.Instance. The nested NodeFactory, Serializer and Builder connect the type to
 * shared factory, serialization and building code.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST {
    public class SqlCreateExternalProcedureGrant : SqlCompound, ISqlGrant 
    {
        /// <summary>
        /// The three keyword children are readonly, so changing one means building a new node, as
        /// Copy and Replace do.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword External;
        public readonly SqlKeyword Procedure;
        
        public const string NodeName = "CreateExternalProcedureGrant";
        
        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property and returned on
        /// every later read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// create unchanged. The trailing 0 only selects the storing overload below.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCreateExternalProcedureGrant(SqlKeyword create, SqlKeyword external, SqlKeyword procedure) : 
                this(MemberValidation(create, external, procedure) ? create : null, external, procedure, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword external, SqlKeyword procedure)
        {
            // Members are tested in declaration order and only the first null one is named. With
            // create set but external and procedure both null, the exception names External.
            string missingMemberName = (create == null ? "Create" : (external == null ? "External" : (procedure == null ? "Procedure" : null)));
            if ((missingMemberName != null))
            {
                throw new System.ArgumentNullException(missingMemberName, "SqlCreateExternalProcedureGrant must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the keywords without checking them. The int argument carries no value and only
        /// tells this overload apart from the validating three-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCreateExternalProcedureGrant(SqlKeyword create, SqlKeyword external, SqlKeyword procedure, int __filler) : 
                base(0)
        {
            this.Create = create;
            this.External = external;
            this.Procedure = procedure;
        }
        
        /// <summary>
        /// Runs the same null check as the first constructor, then forwards the location to the
        /// constructor below, which passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCreateExternalProcedureGrant(SqlKeyword create, SqlKeyword external, SqlKeyword procedure, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(create, external, procedure) ? create : null, external, procedure)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlCreateExternalProcedureGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword external, SqlKeyword procedure) : 
                base(ref locationInfo, false)
        {
            this.Create = create;
            this.External = external;
            this.Procedure = procedure;
        }
        
        /// <summary>
        /// Lets derived types pass the error flag themselves. No keywords are set here, so they
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCreateExternalProcedureGrant(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; the keyword fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCreateExternalProcedureGrant(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Used by NodeFactory to build an error node at a location: it passes true as the error
        /// flag and leaves the keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCreateExternalProcedureGrant(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlCreateExternalProcedureGrant(PlainAtom node) : 
                base(node)
        {
        }

        /// <summary>
        /// Same constant that Builder.TypeId returns, so a node and its builder report one type id.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType => SqlConstants.CreateExternalProcedureGrant;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlCreateExternalProcedureGrant, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order matches the fields and the serializer: 0 is Create, 1 is External, 2 is
            // Procedure. For example, index 2 fills the slot with Procedure, while 3 or a negative
            // index reaches the throw.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Create);
                case 1:
                    return slot.Fill(this.External);
                case 2:
                    return slot.Fill(this.Procedure);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot, so valid indices run from 0 to 2.
                return 3;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public SqlCreateExternalProcedureGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the new node from the current keyword references through SqlEmit.Instance,
            // then links it to this node with TrackCopy. The token source may be left null.
            SqlCreateExternalProcedureGrant copy = SqlEmit.Instance.CreateCreateExternalProcedureGrant(Create, External, Procedure);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child passes through ctx.Apply before a new node is built; this node's readonly
            // fields stay as they were.
            return SqlEmit.Instance.CreateCreateExternalProcedureGrant(ctx.Apply(this.Create), ctx.Apply(this.External), ctx.Apply(this.Procedure));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlCreateExternalProcedureGrant, Builder>
        {
            protected override SqlCreateExternalProcedureGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateExternalProcedureGrant(ref location);
            }

            protected override SqlCreateExternalProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateExternalProcedureGrant(text);
            }

            public override Builder CreateBuilder(SqlCreateExternalProcedureGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported with MEF as an ISerializerDelegate so a composition container can find it. Key
        /// returns uniqueKey, which differs from the keys of the other grant nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCreateExternalProcedureGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlCreateExternalProcedureGrant node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject, or the keywords
                // come back in the wrong fields.
                ctx.Write(node.Create);
                ctx.Write(node.External);
                ctx.Write(node.Procedure);
            }
            
            protected override SqlCreateExternalProcedureGrant CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads return Create, External
                // and Procedure in the order they were written. The filler constructor stores them
                // without the null check.
                return new SqlCreateExternalProcedureGrant(((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), 0);
            }
        }

        private const long uniqueKey = 639276723485885557L;

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SqlCreateExternalProcedureGrant>
        {
            public Builder(SqlCreateExternalProcedureGrant origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.CreateExternalProcedureGrant;
                }
            }
            
            protected override SqlCreateExternalProcedureGrant BuildImpl()
            {
                // A builder made from an existing node returns a tracked copy of that node instead
                // of building a new one.
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.CreateExternalProcedureGrant(Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    // An ArgumentNullException thrown while creating the node is turned into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
