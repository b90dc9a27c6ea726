/*
 * Represents the SYSDATE expression as an immutable syntax-tree node that holds one keyword child.
 * It also supplies what the tree framework uses around that node: validating and unvalidated
 * constructors, error-node constructors, slot access, a lazily created factory, copy and replace,
 * an exported serializer and a mutable Builder. Normal construction runs MemberValidation inside a
 * constructor initializer and then delegates to a protected constructor that only stores the
 * field. The serializer and the error paths skip that check. The Builder either copies an existing
 * node or asks OraEmit to create a fresh one.
 */
using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;

using System.Diagnostics.CodeAnalysis;

using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast {
    #region Base Nodes

    #pragma warning disable 1591 // Ignore "Missing XML comment for publicly visible type or member"

    [CategoryAttribute("Functions & Expressions", true, false)]
    [GrammarElementAttribute("SYSDATE", true, false)]
    public class OraSysdateFunction :
        SqlExpr,
        IOraAst
    {
        public const string NodeName = "SysdateFunction";

        public readonly OraKeyword Sysdate;
        /// <summary>
        /// Every constructor reads this through a discard assignment. Touching the static field
        /// makes sure the class's static initializer, and with it OraLanguageServices.InitToken,
        /// has run before any instance exists.
        /// </summary>
        private static new readonly Nil InitToken = OraLanguageServices.InitToken;
        #region OmCa1035

        /// <summary>
        /// Validating constructor. MemberValidation runs inside the initializer because no
        /// statement may come before the this(...) call. It throws when sysdate is null and
        /// otherwise lets sysdate pass through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSysdateFunction(OraKeyword sysdate)
            : this(MemberValidation(sysdate) ? sysdate : null, 0) { }

        /// <summary>
        /// Reports the first null required member as the ArgumentNullException parameter name. The
        /// true result exists only so the call can sit inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword sysdate) {
            var __pname = sysdate == null ? "Sysdate" : 
                null;
            if (__pname != null) {
                throw new ArgumentNullException(__pname, "OraSysdateFunction must not contain null members.");
            }
            return true;
        }

        #endregion
        /// <summary>
        /// Unvalidated storing constructor. Its int parameter is unused and only separates this
        /// signature from the internal validating one; the serializer calls it directly with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSysdateFunction(OraKeyword sysdate, int __filler)
            : base(0) {
            _ = InitToken;
            Sysdate = sysdate;
        }
        #region OmCa1035

        /// <summary>
        /// Same null check as the plain internal constructor, but it keeps the source location by
        /// forwarding to the protected constructor that takes the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSysdateFunction(OraKeyword sysdate, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sysdate) ? sysdate : null) {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraSysdateFunction(ref LocationInfo locationInfo, OraKeyword sysdate)
            : base(ref locationInfo, false) {
            _ = InitToken;
            Sysdate = sysdate;
        }

        #endregion

        /// <summary>
        /// With isError set, subclasses get a located node whose Sysdate is never assigned and so
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSysdateFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        #region Syntax Error Ctors

        /// <summary>
        /// These constructors leave Sysdate null. NodeFactory uses the text and location forms to
        /// produce error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSysdateFunction(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal OraSysdateFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }
        
        [ExcludeFromCodeCoverage]
        protected OraSysdateFunction(PlainAtom node)
            : base(node) { _ = InitToken; }
        
        #endregion

        #region AST Basic Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.SysdateFunction; } }

        /// <summary>
        /// The keyword is child 0. Any other index throws, which keeps this in step with SlotCount
        /// returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Sysdate);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region NodeFactory
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<OraSysdateFunction, Builder> {
            protected override OraSysdateFunction CreateErrorNode(ref LocationInfo location) {
                return new OraSysdateFunction(ref location);
            }


            protected override OraSysdateFunction CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraSysdateFunction(text);
            }

            public override Builder CreateBuilder(OraSysdateFunction node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created and cached by the Factory getter on its first access.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public new static Factory<OraSysdateFunction, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion


        /// <summary>
        /// Rebuilds the node through OraEmit with the same keyword instead of cloning fields.
        /// TrackCopy then records the link from original to copy, with a null token source when the
        /// caller gives none.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSysdateFunction Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = OraEmit.Instance.CreateSysdateFunction(Sysdate);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// ctx.Apply may substitute the keyword, and the node is then recreated through OraEmit
        /// around the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateSysdateFunction(ctx.Apply(Sysdate));
        }


        private const long uniqueKey = 639276723779821647L;
        
        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            CompoundSerializer<OraSysdateFunction> {
            public override long Key {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Children are written in the order CreateObject reads them back, so the two must
            /// change together.
            /// </summary>
            protected override void WriteChildren(OraSysdateFunction node, SerializerContext ctx) {
                ctx.Write(node.Sysdate);
            }

            /// <summary>
            /// Calls the protected unvalidated constructor, so the keyword read from the stream is
            /// stored without MemberValidation.
            /// </summary>
            protected override OraSysdateFunction CreateObject(SerializerContext ctx) {
                return new OraSysdateFunction((OraKeyword)ctx.Read(), 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        protected override Precedence Precedence { get { return Precedence.Primary; } }


        [ExcludeFromCodeCoverage]
        public new class Builder :
            CompoundBuilder<OraSysdateFunction> {
            public Builder(OraSysdateFunction origin = null)
                : base(origin) {
            }

            public override int TypeId {
                get { return OraConstants.SysdateFunction; }
            }

            /// <summary>
            /// With an origin, the result is a tracked copy of it. Otherwise OraEmit builds a new
            /// node carrying the builder's collected comments, and an ArgumentNullException from
            /// that call becomes the builder's missing-member exception.
            /// </summary>
            protected override OraSysdateFunction BuildImpl() {
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try {
                    return OraEmit.Instance.SysdateFunction(Comments);

                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    #endregion
}
