/*
 * Models a grant privilege spelled SET CONTAINER, as a two-child syntax-tree node: a SqlKeyword
 * Set followed by an OraKeyword Container. The validating constructors throw when either child is
 * null, while the error-node constructors assign neither child. GetSlot, Replace, Copy and the
 * Serializer all depend on the Set-then-Container order. New nodes come from the emitter, either
 * directly or through Builder, and NodeFactory supplies error nodes.
 */
#pragma warning disable 1591
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using SnowFlake.Common.Script.Ast;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Grammar fragment:<br/><c>
    ///  &lt;OraSetContainerGrant&gt; ::= &lt;Set&gt; &lt;_Container&gt;  <br/></c>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class OraSetContainerGrant :
        OraCompound,
        ISqlGrant
    {                
        /// <summary>
        /// Slot 0. Set and Container are readonly and remain null on error nodes.
        /// </summary>
        public readonly SqlKeyword Set;

        public readonly OraKeyword Container;

        /// <summary>
        /// The conditional lets MemberValidation run before chaining, since a constructor
        /// initializer allows only expressions. A true result passes set through, and the 0 selects
        /// the filler overload.
        /// </summary>
        internal OraSetContainerGrant(SqlKeyword set, OraKeyword container)
            : this(MemberValidation(set, container) ? set : null,container,0)
        {
        }

        private static bool MemberValidation(SqlKeyword set, OraKeyword container)
        {
            // Set is checked first. If both children are null, only "Set" is reported as the
            // ParamName.
            string memberName = set is null ? "Set" : container is null ? "Container" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "OraSetContainerGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns both children without validation. The int only distinguishes this overload from
        /// the internal two-argument constructor, and the Serializer depends on it.
        /// </summary>
        protected OraSetContainerGrant(
            SqlKeyword set, OraKeyword container, int
        	__filler)
            : base(0)
        {
            this.Set = set;
            this.Container = container;
        }

        /// <summary>
        /// Performs the same null check as the location-free constructor, then keeps the location.
        /// </summary>
        internal OraSetContainerGrant(SqlKeyword set, OraKeyword container,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, container) ? set : null,container)
        {
        }

        /// <summary>
        /// Passing false to the base flags the node as not being an error.
        /// </summary>
        protected OraSetContainerGrant(ref LocationInfo locationInfo, 
            SqlKeyword set, OraKeyword container)
            : base(ref locationInfo, false)
        {
            this.Set = set;
            this.Container = container;
        }

        protected OraSetContainerGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal OraSetContainerGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location: true goes to the base as the error flag, and both
        /// children stay null.
        /// </summary>
        protected internal OraSetContainerGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected OraSetContainerGrant(PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "SetContainerGrant";

        protected override int AstType
        {
            get
            {
                return OraConstants.SetContainerGrant;
            }
        }

        /// <summary>
        /// Index 0 is Set and index 1 is Container, and SlotCount returns 2 to match. Any other
        /// index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.Container);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
    
        /// <summary>
        /// The factory is created on the first read and then reused from the static field.
        /// </summary>
        public static Factory<OraSetContainerGrant, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        private class NodeFactory : Factory<OraSetContainerGrant, Builder>
        {
            protected override OraSetContainerGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraSetContainerGrant(ref location);
            }

            protected override OraSetContainerGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSetContainerGrant(text);
            }

            public override Builder CreateBuilder(OraSetContainerGrant node)
            {
                return new Builder(node);                
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Narrows the inherited Copy's return type. The emitter builds the new node from the
        /// current children, and TrackCopy registers it with the token source, if one is given.
        /// </summary>
        public new OraSetContainerGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {            
            var result = OraEmit.Instance.CreateSetContainerGrant(this.Set, this.Container);

            TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// The context is applied to Set and then to Container, and a new node is built from the
        /// results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSetContainerGrant(ctx.Apply<SqlKeyword>(this.Set), ctx.Apply<OraKeyword>(this.Container));
        }
    
        /// <summary>
        /// Used as the Serializer's Key, with a value different from the other node types' keys in
        /// these files.
        /// </summary>
        private const long uniqueKey = 639276723779670778L;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSetContainerGrant>
        {
            public override long Key
            {
                get
                {
                    return OraSetContainerGrant.uniqueKey;
                }
            }

            protected override void WriteChildren(OraSetContainerGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Container);
            }

            /// <summary>
            /// Reads Set and then Container, which mirrors WriteChildren. Values of the wrong type
            /// fail the casts, and the filler constructor adds no null check.
            /// </summary>
            protected override OraSetContainerGrant CreateObject(SerializerContext ctx)
            {
                var set = (SqlKeyword)ctx.Read();
                var container = (OraKeyword)ctx.Read();
                return new OraSetContainerGrant(set, container, 0);
            }
        }

        public class Builder : CompoundBuilder<OraSetContainerGrant>
        {
            public Builder(OraSetContainerGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return OraConstants.SetContainerGrant; }
            }

            /// <summary>
            /// With an Origin, the builder returns a tracked copy. Otherwise the emitter builds
            /// from the comments, and its ArgumentNullException is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraSetContainerGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.SetContainerGrant(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
#pragma warning restore 1591
