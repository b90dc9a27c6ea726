/*
 * Defines a syntax-tree node made of three children: the inherited Set keyword, a Dateformat
 * keyword and a SqlName value. The public constructors reject null members before delegating to
 * protected constructors that only assign fields, while the error-node constructors build
 * placeholders from a location or raw text and leave the members unset. GetSlot, Serializer and
 * Replace all visit the children in the same order: Set, Dateformat, DateformatValue. The fields
 * are readonly, so Copy, Replace and Builder each create a new node through TSqlEmit.Instance
 * instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
    public class TSqlSetDateformatStatement : TSqlSetStatement {
        [AfterAttribute("Set")]
        public readonly TSqlKeyword Dateformat;
        public readonly SqlName DateformatValue;
        public const string NodeName = "SetDateformatStatement";
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723842574950L;
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null member throws before
        /// the protected or base constructor runs; the ternary always yields set, because
        /// validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetDateformatStatement(SqlKeyword set, TSqlKeyword dateformat, SqlName dateformatValue)
            : this(MemberValidation(set, dateformat, dateformatValue) ? set : null, dateformat, dateformatValue, 0) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, TSqlKeyword dateformat, SqlName dateformatValue) {
            // Reports the first null member in the order Set, Dateformat, DateformatValue; if both
            // dateformat and dateformatValue are null, the exception names "Dateformat".
            var memberName =
                set == null ? "Set" :
                dateformat == null ? "Dateformat" :
                dateformatValue == null ? "DateformatValue" : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "TSqlSetDateformatStatement must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the internal three-argument one; the
        /// Serializer calls it with 0, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetDateformatStatement(SqlKeyword set, TSqlKeyword dateformat, SqlName dateformatValue, int __filler) : base(set, 0) {
                Dateformat = dateformat;
                DateformatValue = dateformatValue;
        }
        /// <summary>
        /// Same validation as the plain internal constructor, but source location is passed on to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetDateformatStatement(SqlKeyword set, TSqlKeyword dateformat, SqlName dateformatValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, dateformat, dateformatValue) ? set : null, dateformat, dateformatValue) {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlSetDateformatStatement(ref LocationInfo locationInfo, SqlKeyword set, TSqlKeyword dateformat, SqlName dateformatValue) : base(ref locationInfo, set) {
            Dateformat = dateformat;
            DateformatValue = dateformatValue;
        }
        /// <summary>
        /// Error-node path: Dateformat and DateformatValue stay null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetDateformatStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetDateformatStatement(Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Always passes true as isError, so the NodeFactory uses it for error nodes built from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetDateformatStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlSetDateformatStatement(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.SetDateformatStatement;
        
        /// <summary>
        /// Valid indexes are 0 to 2, matching SlotCount; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Set);
            case 1: return slot.Fill(Dateformat);
            case 2: return slot.Fill(DateformatValue);

                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlSetDateformatStatement, TSqlSetDateformatStatement.Builder> Factory => factory ?? (factory = new NodeFactory());



        /// <summary>
        /// Lets callers holding the base set-statement type copy this node; passing no value makes
        /// Copy keep the current DateformatValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Set and Dateformat are always reused; a null dateformatValue keeps the existing one.
        /// Copy() gives a node with the same three members, while Copy(otherName) swaps only the
        /// value. TrackCopy then links the new node to this one through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetDateformatStatement Copy(SqlName dateformatValue = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var node = TSqlEmit.Instance.CreateSetDateformatStatement(Set, Dateformat, dateformatValue ?? DateformatValue);
            TrackCopy(node, trackerTokenSource);
            return node;
        }


        /// <summary>
        /// Passes each child through the context in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TSqlEmit.Instance.CreateSetDateformatStatement(ctx.Apply<SqlKeyword>(Set), ctx.Apply<TSqlKeyword>(Dateformat), ctx.Apply<SqlName>(DateformatValue));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSetDateformatStatement, TSqlSetDateformatStatement.Builder> {
            protected override TSqlSetDateformatStatement CreateErrorNode(ref LocationInfo location) {
                return new TSqlSetDateformatStatement(ref location);
            }

            protected override TSqlSetDateformatStatement CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlSetDateformatStatement(text);
            }

            public override Builder CreateBuilder(TSqlSetDateformatStatement node) {
                return new Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSetDateformatStatement> {
            public override long Key => TSqlSetDateformatStatement.uniqueKey;
            /// <summary>
            /// The write order must match the read order in CreateObject below.
            /// </summary>
            protected override void WriteChildren(TSqlSetDateformatStatement node, SerializerContext ctx) {
                ctx.Write(node.Set);
                ctx.Write(node.Dateformat);
                ctx.Write(node.DateformatValue);
            }
            protected override TSqlSetDateformatStatement CreateObject(SerializerContext ctx) {
                // The casts depend on the write order above; the filler overload skips null
                // validation on read.
                return new TSqlSetDateformatStatement((SqlKeyword) ctx.Read(), (TSqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSetDateformatStatement> {
            /// <summary>
            /// The builder holds only the value member, so Set and Dateformat come from the origin
            /// when copying, or from TSqlEmit when building new.
            /// </summary>
            public Builder(TSqlSetDateformatStatement origin = null) : base(origin) {
                if (origin != null) {
                    dateformatValue.Value = origin.DateformatValue;
                }
            }
            public override int TypeId => TSqlConstants.SetDateformatStatement;


            private BaseBuilder.Member<SqlName> dateformatValue;
            public SqlName DateformatValue {
                get { return dateformatValue.Value; }
                set {
                    // A null value is rejected here, before it can reach the member.
                    dateformatValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DateformatValue value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a child builder for the value, created through the given factory.
            /// </summary>
            public TBuilder GetDateformatValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref dateformatValue);
            }
            
            public void SetDateformatValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                dateformatValue.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetDateformatValueSlot() {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's member directly.
                return BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.dateformatValue);
            }
            protected override TSqlSetDateformatStatement BuildImpl() {
            // With an origin, the node is copied; if GetValue yields null, Copy falls back to the
            // origin's value.
            if (Origin != null) {
                return Origin.Copy(dateformatValue.GetValue(), CopyTrackerToken);
            } 
                try {
                        // A null argument from TSqlEmit is turned into the builder's
                        // missing-member exception.
                        return TSqlEmit.Instance.SetDateformatStatement(dateformatValue.GetValue(), this.Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }     
            }
        }
    }
}
