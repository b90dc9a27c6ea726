/*
 * Holds a privileges body as a tree node whose only child is a comma-separated sequence of object
 * privileges. Validating constructors reject a null sequence. Unchecked constructors serve
 * deserialization and error nodes. The node exposes its child through one slot, and new nodes come
 * from Copy, Replace, the Serializer or the nested Builder. The Builder keeps either a plain
 * sequence or a sequence builder, and BuildImpl either copies an origin node or asks
 * RSEmit.Instance for a fresh one.
 */
using System;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    public class RSPrivileges : RSCompound, ISqlPrivilegesBody
    {
        /// <summary>
        /// Read-only after construction; it stays null on nodes made by the error-node
        /// constructors, which never assign it.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma> PrivilegesNode;

        public const string NodeName = "Privileges";

        /// <summary>
        /// Returned by the Serializer's Key property to identify this node type; each node class in
        /// these files has its own value.
        /// </summary>
        private const long uniqueKey = 639276723832910837L;

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer because a this(...) call allows
        /// no statements before it. The method either throws or returns true, so the ternary always
        /// passes privilegesNode on to the unchecked constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSPrivileges(Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma> privilegesNode) : this(MemberValidation(privilegesNode) ? privilegesNode  : null, 0)
        {
          }

        /// <summary>
        /// Throws ArgumentNullException with PrivilegesNode as the parameter name when the sequence
        /// is null; otherwise it returns true so it can sit in a ternary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma> privilegesNode)
        {
              String error = (privilegesNode == null) ? nameof(PrivilegesNode) : null;
          
            if (error != null)
            {
                throw new System.ArgumentNullException(error, "RSPrivileges must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation. The extra int only keeps this signature apart from the validating one,
        /// and the Serializer uses this constructor to rebuild nodes from read data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSPrivileges(Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma> privilegesNode, int __filler) : base(0)
        {
            PrivilegesNode = privilegesNode;
        }

        /// <summary>
        /// Makes the same check as the plain validating constructor but keeps the source location.
        /// The protected target takes its arguments in swapped order, which keeps the two overloads
        /// distinct.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSPrivileges(Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma> privilegesNode, ref Zenletia.Common.AST.LocationInfo locationInfo ) : this(ref   locationInfo, MemberValidation(privilegesNode) ? privilegesNode  : null)
        {
        }

        /// <summary>
        /// Passes false for the same flag that the isError constructor forwards, so the result is a
        /// normal node with a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSPrivileges(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma> privilegesNode) 
                : base(ref  locationInfo, false)
        {
            PrivilegesNode = privilegesNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSPrivileges(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref   locationInfo,   isError)
        {
        }

        /// <summary>
        /// Error-node constructor from raw text atoms, called by NodeFactory; PrivilegesNode stays
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSPrivileges(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true for the error flag and leaves PrivilegesNode
        /// unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSPrivileges(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref   locationInfo,  true)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSPrivileges(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return  RSConstants.Privileges; }
        }

        /// <summary>
        /// Slot 0 is the only slot, matching a SlotCount of 1; any other index, such as 1, throws
        /// ArgumentException. The sequence fills the slot through its own Fill method instead of
        /// being passed to slot.Fill.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return PrivilegesNode.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return 1; }
        }


        /// <summary>
        /// Created on the first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<RSPrivileges, Builder> Factory {
            get {
                return factory ??  ( factory = new NodeFactory());
            }
        }


        /// <summary>
        /// A null argument keeps the current sequence, so a copy cannot clear it; Copy() yields a
        /// node with the same PrivilegesNode. TrackCopy then links the copy to this node through
        /// the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSPrivileges Copy(Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma> privilegesNode = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSPrivileges copy = RSEmit.Instance.CreatePrivileges(privilegesNode ?? PrivilegesNode);
            this.TrackCopy(copy,  trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to the child sequence and wraps the result in a new node;
        /// this node is not modified.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return RSEmit.Instance.CreatePrivileges(ctx.Apply<ISqlObjectPrivileges, SqlComma>( PrivilegesNode));
        }

        /// <summary>
        /// Supplies error nodes and builders for this node type to the Factory base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory     : Factory<RSPrivileges, Builder>
        {
            protected override RSPrivileges CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                   return new RSPrivileges(ref  location);
            }

            protected override RSPrivileges CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new RSPrivileges(text);
            }

            public override Builder CreateBuilder(RSPrivileges node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition as an ISerializerDelegate, so it is found through that
        /// interface and matched to this node type by Key.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSPrivileges>
        {
        
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the sequence as the only child; CreateObject must read it back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren
                (RSPrivileges node, Zenletia.Common.Serialization.SerializerContext ctx) 
            {
                SequenceExt.Serialize< ISqlObjectPrivileges, SqlComma >(node.PrivilegesNode, ctx);
            }

            /// <summary>
            /// Reads the sequence back and uses the unchecked constructor, so no null check runs on
            /// deserialized data.
            /// </summary>
            protected override RSPrivileges CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new RSPrivileges((Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma>.Read(ctx)), 0);
            }
        }
    
        /// <summary>
        /// Mutable counterpart used to change a node: start from an origin node or from nothing,
        /// set or edit the sequence, then build.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<RSPrivileges>
        {
            private Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma> privilegesNode;
        
            /// <summary>
            /// Created lazily from privilegesNode. When present, its Build result takes precedence
            /// over privilegesNode in BuildImpl.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<ISqlObjectPrivileges, SqlComma> privilegesNodeBuilder;
        
            public Builder(RSPrivileges origin = null) : base(origin)
            {
                if (origin != null) {
                    privilegesNode = origin.PrivilegesNode;
                }
            }
            public override int TypeId
            {
                get { return RSConstants.Privileges; }
            }

            public Zenletia.Common.AST.SequenceBuilder< ISqlObjectPrivileges, SqlComma> PrivilegesNodeBuilder {
                get {
                    return privilegesNodeBuilder ?? (privilegesNodeBuilder = this.CreateSequenceBuilder<  ISqlObjectPrivileges, SqlComma>(privilegesNode));
                }
            }

            public Zenletia.Common.AST.Sequence<ISqlObjectPrivileges, SqlComma> PrivilegesNode {
                get {
                    return privilegesNode;
                    
                }
                // Setting a whole sequence drops any pending sequence builder, so earlier edits
                // made through PrivilegesNodeBuilder are discarded and not applied over the new
                // value; SetModified marks the builder as changed.
                set {
                    privilegesNode = value;
                    SetModified();
                    privilegesNodeBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, copies it with the built sequence; if both the builder result and
            /// privilegesNode are null, Copy falls back to the origin's own sequence. Without an
            /// origin, any ArgumentNullException from RSEmit.Instance.Privileges is rethrown as the
            /// exception GetMissingMemberException returns.
            /// </summary>
            protected override RSPrivileges BuildImpl()
            {
                if (Origin != null) 
                    return Origin.Copy(privilegesNodeBuilder?.Build() ?? privilegesNode,  CopyTrackerToken);

                try
                {
                   return RSEmit.Instance.Privileges(privilegesNodeBuilder?.Build() ?? privilegesNode);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
