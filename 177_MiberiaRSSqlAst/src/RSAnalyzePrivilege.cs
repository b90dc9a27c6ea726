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
//// <analyze privilege> ::= ANALYZE
/// 
/// </summary>
namespace Miberia.RS.Sql.Ast {
#if !UseVisitor
    using IVisitor = Object;
#endif
    
    public class RSAnalyzePrivilege : RSCompound, global::Miberia.AnsiSql.AST.ISqlObjectPrivileges {
        public readonly SqlKeyword Analyze;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSAnalyzePrivilege(SqlKeyword analyze) :
            this(MemberValidation(analyze) ? analyze : null, 0) { }

        #region Member Validation

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword analyze) {
            String paramName = null;
            if (analyze == null) paramName = "Analyze";
            if (paramName != null) throw new ArgumentNullException(paramName, "RSAnalyzePrivilege must not contain null members.");
            return true;
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAnalyzePrivilege(SqlKeyword analyze, int __filler) : base(0) {
            this.Analyze = analyze;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSAnalyzePrivilege(SqlKeyword analyze, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(analyze) ? analyze : null) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAnalyzePrivilege(ref LocationInfo locationInfo, SqlKeyword analyze) : base(ref locationInfo, false) {
            this.Analyze = analyze;
        }

        ///<remarks>Exposed for use by the Acceptor</remarks>	
        ///<devdoc>
        ///  This is a special internal constructor use to created error nodes.
        ///</devdoc>  
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAnalyzePrivilege(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        ///<remarks>Exposed for use by the Acceptor</remarks>	
        ///<devdoc>
        ///  This is a special protected/internal constructor for use
        ///  by the parser only.
        ///</devdoc>        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSAnalyzePrivilege(Sequence<PlainAtom> text) : base(text) { }

        ///<summary> For Generated use Only</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSAnalyzePrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAnalyzePrivilege(PlainAtom node) : base(node) { }

        #region Members

        public const string NodeName = "AnalyzePrivilege";

        private static NodeFactory factory = null;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSAnalyzePrivilege> {
            public Builder(global::Miberia.RS.Sql.Ast.RSAnalyzePrivilege origin = null)
                : base(origin) { }

            public override int TypeId => RSConstants.AnalyzePrivilege;

            protected override global::Miberia.RS.Sql.Ast.RSAnalyzePrivilege BuildImpl() {
                if (this.Origin != null) return this.Origin.Copy(CopyTrackerToken);
                try {
                    return RSEmit.Instance.AnalyzePrivilege(Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.AnalyzePrivilege;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            unchecked {
                if (index == 0) return slot.Fill(Analyze);
                throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { unchecked { return 1; } } }

        #endregion

        #region Factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<RSAnalyzePrivilege, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAnalyzePrivilege, Builder> {
            protected override RSAnalyzePrivilege CreateErrorNode(ref LocationInfo location) {
                return new RSAnalyzePrivilege(ref location);
            }

            protected override RSAnalyzePrivilege CreateErrorNode(Sequence<PlainAtom> text) {
                return new RSAnalyzePrivilege(text);
            }

            public override Builder CreateBuilder(RSAnalyzePrivilege node) {
                return new Builder(node);
            }
        }
        #endregion

#if !Composites
        ///<summary>Serializes an instance of RSAnalyzePrivilege</summary>
        ///<remarks>Meant to be called by generated code.</remarks>
        #region Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSAnalyzePrivilege> {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSAnalyzePrivilege node, SerializerContext ctx) {
                ctx.Write<SqlKeyword>(node.Analyze);
            }

            protected override RSAnalyzePrivilege CreateObject(SerializerContext ctx) {
                return new RSAnalyzePrivilege((SqlKeyword)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639276723832878146;
        #endregion
#endif
        #region Copy
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSAnalyzePrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            RSAnalyzePrivilege outNode = RSEmit.Instance.CreateAnalyzePrivilege(Analyze); TrackCopy(outNode, trackerTokenSource);
            return outNode;
        }
        #endregion

        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return RSEmit.Instance.CreateAnalyzePrivilege(ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Analyze));
        }
        #endregion
    }
}
