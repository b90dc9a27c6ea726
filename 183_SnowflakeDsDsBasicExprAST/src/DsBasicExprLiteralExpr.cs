/*
 * Defines the syntax-tree node that wraps a single literal child, along with the parts the shared
 * AST framework needs to handle it generically. Nodes are immutable: the public constructors
 * reject a null child, while the error constructors leave it empty. GetSlot and SlotCount expose
 * the child by index, and Copy and Replace build a new node through DsBasicExprEmit. The nested
 * Serializer writes and reads the child, and the Builder collects an edited value, then either
 * copies an existing node or emits a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.Ds.DsBasicExpr.AST {
    public class DsBasicExprLiteralExpr : DsBasicExprExpression {
        public readonly DsBasicExprLiteral Value;
        public const string NodeName = "LiteralExpr";

        [ExcludeFromCodeCoverage]
        internal DsBasicExprLiteralExpr(DsBasicExprLiteral value)
          : this(MemberValidation(value) ? value : null, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DsBasicExprLiteral value) {
            // With only one member, the exception always names Value.
            string memberName = value is null ? "Value" : null;
            if (memberName is not null) {
                throw new ArgumentNullException(memberName, $"{nameof(DsBasicExprLiteralExpr)} must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprLiteralExpr(DsBasicExprLiteral value, int __filler)
          : base(0) {
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal DsBasicExprLiteralExpr(DsBasicExprLiteral value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(value) ? value : null) {
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprLiteralExpr(ref LocationInfo locationInfo, DsBasicExprLiteral value)
          : base(ref locationInfo, false) {
            this.Value = value;
        }

        /// <summary>
        /// This and the following constructors build nodes with no Value; the location-only one
        /// passes true as the error flag, and NodeFactory uses it and the text form for error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsBasicExprLiteralExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal DsBasicExprLiteralExpr(Sequence<PlainAtom> text)
          : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal DsBasicExprLiteralExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprLiteralExpr(PlainAtom node)
          : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return DsBasicExprConstants.LiteralExpr; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot 0 is the only child, and SlotCount below must stay in step with the indexes
            // accepted here.
            if (index == 0) {
                return slot.Fill(this.Value);
            }
            else {
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        private static Factory<DsBasicExprLiteralExpr, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<DsBasicExprLiteralExpr, Builder> Factory {
            // Created on first access and cached in the static field for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public DsBasicExprLiteralExpr Copy(DsBasicExprLiteral value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument means keep the current Value, so Copy cannot clear the child; for
            // example, Copy() yields a new node holding the same literal.
            var result = DsBasicExprEmit.Instance.CreateLiteralExpr(value is null ? Value : value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Lets the replacer context substitute the child, then builds a new node instead of
            // changing this one.
            return DsBasicExprEmit.Instance.CreateLiteralExpr(ctx.Apply<DsBasicExprLiteral>(Value));
        }

        private const long uniqueKey = 639276723401993125L;

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can discover it; its Key is the
        /// uniqueKey constant above.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<DsBasicExprLiteralExpr> {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(DsBasicExprLiteralExpr node, SerializerContext ctx) {
                ctx.Write(node.Value);
            }
            protected override DsBasicExprLiteralExpr CreateObject(SerializerContext ctx) {
                // Reads the child in the order WriteChildren wrote it, and uses the filler
                // constructor, so a null read back is not rejected.
                return new DsBasicExprLiteralExpr((DsBasicExprLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsBasicExprLiteralExpr, Builder> {
            protected override DsBasicExprLiteralExpr CreateErrorNode(ref LocationInfo location) {
                return new DsBasicExprLiteralExpr(ref location);
            }

            protected override DsBasicExprLiteralExpr CreateErrorNode(Sequence<PlainAtom> text) {
                return new DsBasicExprLiteralExpr(text);
            }

            public override Builder CreateBuilder(DsBasicExprLiteralExpr node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsBasicExprLiteralExpr> {
            private DsBasicExprLiteral value;
            public Builder(DsBasicExprLiteralExpr origin = null)
              : base(origin) {
                if (origin is not null) {
                    this.value = origin.Value;
                }
            }
            public override int TypeId { get { return DsBasicExprConstants.LiteralExpr; } }

            public DsBasicExprLiteral Value {
                get { return this.value; }
                set {
                    // Null is refused only when building from scratch; with an Origin, a null
                    // value falls through to Copy, which keeps the origin's literal.
                    if (Origin is null && value is null) {
                        throw new ArgumentNullException(nameof(value), "Value value can't be null.");
                    }
                    this.value = value;
                    SetModified();
                }
            }
            protected override DsBasicExprLiteralExpr BuildImpl() {
                // An edited existing node is copied so copy tracking links the result to its
                // origin; a fresh node goes through DsBasicExprEmit, and an ArgumentNullException
                // from it is rethrown as the framework's missing-member error.
                if (this.Origin is not null) {
                    return this.Origin.Copy(value, CopyTrackerToken);
                }
                else {
                    try {
                        return DsBasicExprEmit.Instance.LiteralExpr(this.value);
                    } catch (ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
