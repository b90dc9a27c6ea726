/*
 * Defines the syntax-tree node for a grant made of two keywords, Create and Function, with its
 * construction, traversal, copy, rewrite and serialization support. The validating internal
 * constructors reject a null keyword before delegating to protected constructors that store the
 * fields. Other protected constructors build error nodes, which leave both keywords null. Generic
 * tree code reaches the children by index through GetSlot and SlotCount. NodeFactory, Serializer
 * and Builder plug the type into the shared factory, serialization and builder machinery.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST {
    public class SqlCreateFunctionGrant : SqlCompound, ISqlGrant 
    {
        /// <summary>
        /// Readonly children; Copy and Replace produce new nodes instead of changing these.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Function;
        
        public const string NodeName = "CreateFunctionGrant";
        
        /// <summary>
        /// Filled lazily by the Factory getter; the null-coalescing assignment creates the
        /// NodeFactory once and reuses it afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Validation runs inside the constructor chain: it throws on a null keyword, otherwise the
        /// conditional yields create itself, and 0 picks the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCreateFunctionGrant(SqlKeyword create, SqlKeyword function) : 
                this(MemberValidation(create, function) ? create : null, function, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword function)
        {
            // Create is checked before Function, so when both are null the exception names Create.
            string missingMemberName = (create == null ? "Create" : (function == null ? "Function" : null));
            if ((missingMemberName != null))
            {
                throw new System.ArgumentNullException(missingMemberName, "SqlCreateFunctionGrant must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns both keywords as given, with no null check. The unused int only distinguishes
        /// this signature from the two-keyword internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCreateFunctionGrant(SqlKeyword create, SqlKeyword function, int __filler) : 
                base(0)
        {
            this.Create = create;
            this.Function = function;
        }
        
        /// <summary>
        /// Validates like the first constructor, then keeps the location by chaining to the
        /// constructor below, which marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCreateFunctionGrant(SqlKeyword create, SqlKeyword function, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(create, function) ? create : null, function)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlCreateFunctionGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword function) : 
                base(ref locationInfo, false)
        {
            this.Create = create;
            this.Function = function;
        }
        
        /// <summary>
        /// For derived types that choose the error flag; the keywords are left null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCreateFunctionGrant(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text for NodeFactory; neither keyword is set.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCreateFunctionGrant(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error node at a location: true goes to the base as the error flag, and the keywords stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCreateFunctionGrant(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlCreateFunctionGrant(PlainAtom node) : 
                base(node)
        {
        }

        /// <summary>
        /// Shares SqlConstants.CreateFunctionGrant with Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType => SqlConstants.CreateFunctionGrant;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlCreateFunctionGrant, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Create and slot 1 is Function, the same order the serializer uses. An
            // index of 2 throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Create);
                case 1:
                    return slot.Fill(this.Function);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Kept equal to the case count in GetSlot.
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public SqlCreateFunctionGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the current keyword references as arguments to SqlEmit.Instance, and
            // TrackCopy then records the link through the optional token source.
            SqlCreateFunctionGrant copy = SqlEmit.Instance.CreateCreateFunctionGrant(Create, Function);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order and builds a fresh node from the
            // results.
            return SqlEmit.Instance.CreateCreateFunctionGrant(ctx.Apply(this.Create), ctx.Apply(this.Function));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlCreateFunctionGrant, Builder>
        {
            protected override SqlCreateFunctionGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateFunctionGrant(ref location);
            }

            protected override SqlCreateFunctionGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateFunctionGrant(text);
            }

            public override Builder CreateBuilder(SqlCreateFunctionGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// MEF discovers this serializer through the ISerializerDelegate export. Its Key is
        /// uniqueKey, a value distinct from the keys of the sibling grant nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCreateFunctionGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlCreateFunctionGrant node, SerializerContext ctx)
            {
                // Writes Create then Function; CreateObject must read in this same order.
                ctx.Write(node.Create);
                ctx.Write(node.Function);
            }
            
            protected override SqlCreateFunctionGrant CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the first read Create and the second
                // Function. The filler constructor stores them unchecked.
                return new SqlCreateFunctionGrant(((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), 0);
            }
        }

        private const long uniqueKey = 639276723485886698L;

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SqlCreateFunctionGrant>
        {
            public Builder(SqlCreateFunctionGrant origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.CreateFunctionGrant;
                }
            }
            
            protected override SqlCreateFunctionGrant BuildImpl()
            {
                // A builder with an origin node returns a tracked copy of that node.
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.CreateFunctionGrant(Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    // A null-member failure during creation is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
