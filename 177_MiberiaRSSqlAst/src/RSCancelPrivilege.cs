using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

/// <summary>
/// 
///// EBNF Source:
/////
//// <cancel privilege> ::= CANCEL
/// 
/// </summary>
namespace Miberia.RS.Sql.Ast {
#if !UseVisitor
    using IVisitor = Object;
#endif
    
    public class RSCancelPrivilege : RSCompound, global::Miberia.AnsiSql.AST.ISqlObjectPrivileges {
        public readonly RSKeyword Cancel;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSCancelPrivilege(RSKeyword cancel) :
            this(MemberValidation(cancel) ? cancel : null, 0) { }

        #region Member Validation

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(RSKeyword cancel) {
            String paramName = null;
            if (cancel == null) paramName = "Cancel";
            if (paramName != null) throw new ArgumentNullException(paramName, "RSCancelPrivilege must not contain null members.");
            return true;
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCancelPrivilege(RSKeyword cancel, int __filler) : base(0) {
            this.Cancel = cancel;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSCancelPrivilege(RSKeyword cancel, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(cancel) ? cancel : null) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCancelPrivilege(ref LocationInfo locationInfo, RSKeyword cancel) : base(ref locationInfo, false) {
            this.Cancel = cancel;
        }

        ///<remarks>Exposed for use by the Acceptor</remarks>	
        ///<devdoc>
        ///  This is a special internal constructor use to created error nodes.
        ///</devdoc>  
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCancelPrivilege(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        ///<remarks>Exposed for use by the Acceptor</remarks>	
        ///<devdoc>
        ///  This is a special protected/internal constructor for use
        ///  by the parser only.
        ///</devdoc>        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSCancelPrivilege(Sequence<PlainAtom> text) : base(text) { }

        ///<summary> For Generated use Only</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSCancelPrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCancelPrivilege(PlainAtom node) : base(node) { }

        #region Members

        public const string NodeName = "CancelPrivilege";

        private static NodeFactory factory = null;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCancelPrivilege> {
            public Builder(global::Miberia.RS.Sql.Ast.RSCancelPrivilege origin = null)
                : base(origin) { }

            public override int TypeId => RSConstants.CancelPrivilege;

            protected override global::Miberia.RS.Sql.Ast.RSCancelPrivilege BuildImpl() {
                if (this.Origin != null) return this.Origin.Copy(CopyTrackerToken);
                try {
                    return RSEmit.Instance.CancelPrivilege(Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.CancelPrivilege;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            unchecked {
                if (index == 0) return slot.Fill(Cancel);
                throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { unchecked { return 1; } } }

        #endregion

        #region Factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<RSCancelPrivilege, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCancelPrivilege, Builder> {
            protected override RSCancelPrivilege CreateErrorNode(ref LocationInfo location) {
                return new RSCancelPrivilege(ref location);
            }

            protected override RSCancelPrivilege CreateErrorNode(Sequence<PlainAtom> text) {
                return new RSCancelPrivilege(text);
            }

            public override Builder CreateBuilder(RSCancelPrivilege node) {
                return new Builder(node);
            }
        }
        #endregion

#if !Composites
        ///<summary>Serializes an instance of RSCancelPrivilege</summary>
        ///<remarks>Meant to be called by generated code.</remarks>
        #region Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCancelPrivilege> {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSCancelPrivilege node, SerializerContext ctx) {
                ctx.Write<RSKeyword>(node.Cancel);
            }

            protected override RSCancelPrivilege CreateObject(SerializerContext ctx) {
                return new RSCancelPrivilege((RSKeyword)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639276723832879752;
        #endregion
#endif
        #region Copy
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSCancelPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            RSCancelPrivilege outNode = RSEmit.Instance.CreateCancelPrivilege(Cancel); TrackCopy(outNode, trackerTokenSource);
            return outNode;
        }
        #endregion

        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return RSEmit.Instance.CreateCancelPrivilege(ctx.Apply<global::Miberia.RS.Sql.Ast.RSKeyword>(Cancel));
        }
        #endregion
    }
}
